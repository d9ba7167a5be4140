/*
 * Stores application settings as a flat string-to-string map in a JSON file under the user's
 * application-data folder. Each setter loads the whole file, changes one entry and writes the
 * whole map back, so nothing is cached in memory and the last write wins. Each getter loads the
 * file afresh. The typed setters and getters convert values to and from strings, and read failures
 * fall back to a default.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.Json;
using System.Windows.Forms;

namespace PelnoDor
{
    public class Config
    {
        // Dictionary of key values
        public Dictionary<string, string> KeyValues { get; set; }
        public Config()
        {
            KeyValues = new Dictionary<string, string>();
        }

        // Load and save configuration
        static void Save(Config config)
        {
            try
            {
                string targetPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\PelnoDor\config.json";

                var jsonOptions = new JsonSerializerOptions { WriteIndented = true, IgnoreNullValues = true };
                // The file is written over completely each time, in a folder made when missing.
                string jsonString = JsonSerializer.Serialize(config, jsonOptions);
                System.IO.Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\PelnoDor");

                System.IO.File.WriteAllText(targetPath, jsonString);
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Starts from an empty config, so a missing or unreadable file yields no keys instead of
        /// an exception.
        /// </summary>
        static Config Load()
        {
            Config config = new Config();
            try
            {
                string targetPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\PelnoDor\config.json";
                string jsonString = System.IO.File.ReadAllText(targetPath);

                config = JsonSerializer.Deserialize<Config>(jsonString);
            }
            catch (Exception)
            {
            }
            return config;
        }

        // Favorite databases
        public static void SetFavoriteDatabases(List<string> favoriteDatabases)
        {
            Config config = Load();
            Save(config);
        }

        // Map
        public static void SetString(string key, string value)
        {
            Config config = Load();
            // Indexer assignment adds a new key or overwrites an existing one, so repeated calls
            // with the same key never throw.
            config.KeyValues[key] = value;
            Save(config);
        }

        public static void SetDate(string key, DateTime value)
        {
            Config config = Load();
            // The time of day is dropped, and GetDate parses exactly this pattern back with the
            // invariant culture.
            config.KeyValues[key] = value.ToString("yyyy-MM-dd");
            Save(config);
        }

        public static void SetBoolean(string key, bool value)
        {
            Config config = Load();
            // bool.ToString gives "True" or "False", which Convert.ToBoolean in GetBoolean accepts
            // back.
            config.KeyValues[key] = value.ToString();
            Save(config);
        }

        public static void SetInt32(string key, Int32 value)
        {
            Config config = Load();
            config.KeyValues[key] = value.ToString();
            Save(config);
        }

        // Retrieve mapped value
        public static DateTime GetDate(string key)
        {
            try
            {
                string value = "";
                // A missing key, a value not in yyyy-MM-dd form or a load failure all give
                // DateTime.MinValue, which callers must treat as no date.
                if (Load().KeyValues.TryGetValue(key, out value))
                {
                    DateTime dateTime = DateTime.ParseExact(value, "yyyy-MM-dd", CultureInfo.InvariantCulture);
                    return dateTime;
                }
            }
            catch (Exception)
            {
            }
            return DateTime.MinValue;
        }

        public static string GetString(string key, string defaultValue = null)
        {
            string value = "";
            if (Load().KeyValues.TryGetValue(key, out value))
            {
                return value;
            }
            // The default is returned only when the key is absent, and a stored empty string comes
            // back as it is.
            return defaultValue;
        }

        public static Int32 GetInt32(string key, Int32 defaultValue = 0)
        {
            try
            {
                string value = "";
                if (Load().KeyValues.TryGetValue(key, out value))
                {
                    // A value such as "abc", or one beyond the Int32 range, throws here and is
                    // caught, which gives the default.
                    return Convert.ToInt32(value);
                }
            }
            catch (Exception)
            {
            }
            return defaultValue;
        }

        public static bool GetBoolean(string key, bool defaultValue = false)
        {
            try
            {
                string value = "";
                if (Load().KeyValues.TryGetValue(key, out value))
                {
                    // "True" and "False" are accepted in any letter case, and anything else falls
                    // through the catch to the default.
                    return Convert.ToBoolean(value);
                }
            }
            catch (Exception)
            {
            }
            return defaultValue;
        }

        // Delete config
        public static bool DeleteAll()
        {
            try
            {
                // Folder
                string targetPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\PelnoDor";

                // Only config.json is removed, and the PelnoDor folder with its Cache, Session and
                // ChatSession subfolders is left in place.
                if (!System.IO.Directory.Exists(targetPath))
                    return true;

                string filename = System.IO.Path.Combine(targetPath, "config.json");
                if(System.IO.File.Exists(filename))
                    System.IO.File.Delete(filename);
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }
    }
}
