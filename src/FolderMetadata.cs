using System;
using Newtonsoft.Json;

namespace PelnoDor
{
    /// <summary>
    /// Metadata of a folder node (".TABLES:", ".VIEWS:", ...): when its objects were last read.
    /// </summary>
    public class FolderMetadata
    {
        public DateTime LastUpdate { get; set; } = DateTime.MinValue;

        public FolderMetadata() { }

        /// <summary>
        /// Unreadable text leaves LastUpdate at DateTime.MinValue.
        /// </summary>
        public FolderMetadata(string serialized)
        {
            try
            {
                JsonConvert.PopulateObject(serialized, this);
            }
            catch (Exception) { }
        }

        public string Serialize()
        {
            return JsonConvert.SerializeObject(this);
        }
    }
}
