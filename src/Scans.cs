/*
 * Reads and writes DataTables on disk under the roaming application data folder. GetScanList
 * deserializes one scan session's JSON file from a folder named by account and username.
 * SaveToScans and ReadFromScans store tables as XML with their schema under a Cache folder split
 * by group and key. DeleteAll removes the whole Cache folder. Every method swallows exceptions:
 * the readers then return an empty table and DeleteAll returns false.
 */
using Newtonsoft.Json;
using System;
using System.Data;
using System.IO;

namespace PelnoDor
{
    public class Scans
    {
        public string account = "";
        public string username = "";

        public DataTable GetScanList(string scanSession)
        {
            DataTable dt = new DataTable();
            try
            {
                // Example: account A and username U give a folder ending in PelnoDor\Scans\A.U,
                // holding one JSON file per scan session.
                string scansFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) +
                    @"\PelnoDor\Scans\" + account + "." + username;
                string jsonPath = Path.Combine(scansFolder, scanSession + ".json");

                // A missing session file is not an error and yields an empty table.
                if (File.Exists(jsonPath))
                {
                    dt = Newtonsoft.Json.JsonConvert.DeserializeObject<DataTable>(File.ReadAllText(jsonPath));
                }
            }
            catch (Exception)
            {
            }
            return dt;
        }

        public void SaveToScans(string group, string key, DataTable dt)
        {
            try
            {
                string cacheFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\PelnoDor\Cache";
                cacheFolder = Path.Combine(cacheFolder, group);
                // Creating the folder first lets the first save for a new group succeed; the call
                // does nothing if it already exists.
                Directory.CreateDirectory(cacheFolder);

                string xmlPath = Path.Combine(cacheFolder, key) + ".xml";
                // WriteXml refuses a table without a name, and this name matches the one
                // ReadFromScans sets before reading.
                dt.TableName = "DataTable";
                // Writing the schema lets the reader rebuild column types instead of treating
                // every value as a string.
                dt.WriteXml(xmlPath, XmlWriteMode.WriteSchema);
            }
            catch (Exception)
            {
            }
        }

        public DataTable ReadFromScans(string group, string key)
        {
            DataTable dt = new DataTable();
            try
            {
                string cacheFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\PelnoDor\Cache";
                cacheFolder = Path.Combine(cacheFolder, group);

                string xmlPath = Path.Combine(cacheFolder, key) + ".xml";
                if (File.Exists(xmlPath))
                {
                    // The name must match the table name stored in the file for ReadXml to load
                    // its rows into this table.
                    dt.TableName = "DataTable";
                    dt.ReadXml(xmlPath);
                }
            }
            catch (Exception)
            {
            }
            return dt;
        }

        public static bool DeleteAll()
        {
            try
            {
                string cacheFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\PelnoDor\Cache";
                if (!Directory.Exists(cacheFolder))
                {
                    // A cache that does not exist counts as already deleted, so the result is
                    // true.
                    return true;
                }
                return Utils.RecursiveDeleteFolder(new DirectoryInfo(cacheFolder));
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
