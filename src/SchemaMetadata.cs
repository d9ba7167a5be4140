using System;
using Newtonsoft.Json;

namespace PelnoDor
{
    /// <summary>
    /// Metadata of a schema node, kept in its tag after ".SCHEMA:". A new one has never been
    /// scanned (LastUpdate is DateTime.MinValue).
    /// </summary>
    public class SchemaMetadata
    {
        public DateTime LastUpdate { get; set; } = DateTime.MinValue;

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
