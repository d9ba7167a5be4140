using System;
using Newtonsoft.Json;

namespace PelnoDor
{
    /// <summary>
    /// Metadata of a table node, kept in its tag after "TABLE:" and shown above its DDL.
    /// </summary>
    public class TableMetadata
    {
        public long RowCount { get; set; }
        public long Bytes { get; set; }
        /// <summary>
        /// Time Travel retention in days.
        /// </summary>
        public int RetentionTime { get; set; }

        public string Serialize()
        {
            return JsonConvert.SerializeObject(this);
        }

        /// <summary>
        /// Unreadable text leaves the values as they were.
        /// </summary>
        public void Deserialize(string serialized)
        {
            try
            {
                JsonConvert.PopulateObject(serialized, this);
            }
            catch (Exception) { }
        }
    }
}
