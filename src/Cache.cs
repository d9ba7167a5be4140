/*
 * Keeps DataTables on disk between runs as XML files under the user's application-data folder,
 * with one subfolder per group and one file per key. SaveToCache writes a table together with its
 * schema, ReadFromCache rebuilds it from the same path, and DeleteAll removes the whole cache
 * tree, with every failure swallowed.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Newtonsoft.Json;
using ScintillaNET;

namespace PelnoDor
{
    public class Cache
    {
        public static void SaveToCache(string group, string key, DataTable dt)
        {
            try
            {
                // Folder
                string targetPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\PelnoDor\Cache\" + group;
                System.IO.Directory.CreateDirectory(targetPath);

                // Save
                string filename = targetPath + @"\" + key + ".xml";
                // Writing a DataTable to XML needs a non-empty table name, and this also renames
                // the caller's table.
                dt.TableName = "DataTable";
                // Writing the schema lets ReadXml restore column names and types without the
                // caller defining them first.
                dt.WriteXml(filename, XmlWriteMode.WriteSchema);
            }
            catch (Exception)
            {
            }
            return;
        }

        public static DataTable ReadFromCache(string group, string key)
        {
            // A missing file or a failed read leaves this table empty, so callers get zero rows
            // instead of null or an exception.
            DataTable dt = new DataTable();

            try
            {
                // Folder
                string targetPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\PelnoDor\Cache\" + group;

                string filename = targetPath + @"\" + key + ".xml";
                if(System.IO.File.Exists(filename) )
                {
                    dt.TableName = "DataTable";
                    dt.ReadXml(filename);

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
                // Folder
                string targetPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\PelnoDor\Cache";

                // A missing cache folder counts as already deleted, so true is returned without
                // touching the disk.
                if (!System.IO.Directory.Exists(targetPath))
                    return true;

                return Utils.RecursiveDeleteFolder(new System.IO.DirectoryInfo(targetPath));
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
