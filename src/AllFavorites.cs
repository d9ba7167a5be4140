/*
 * Keeps lists of database and schema favorites, one list per account and role pair, in a JSON file
 * under the user's application data folder. Each public static call builds a fresh instance and
 * loads the whole file. Write then saves the whole file back, so no state is kept between calls.
 * Load and Save swallow every exception, so an unreadable file reads as empty and a failed write
 * is silent.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace PelnoDor
{
    public class AllFavorites
    {
        /// <summary>
        /// The constructor starts this list empty, so Read and Write can still loop over it when
        /// Load fails.
        /// </summary>
        List<Favorites> Favorites { get; set; }

        public AllFavorites()
        {
            Favorites = new List<Favorites>();
        }

        private void Save()
        {
            try
            {

                // Null properties are left out, so an entry whose List is null is written without
                // a List key.
                var options = new JsonSerializerOptions
                {
                    WriteIndented = true,
                    IgnoreNullValues = true
                };
                string json = JsonSerializer.Serialize(Favorites, options);

                string appDataFolderPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "PelnoDor");
                // The folder is created on the first save so that WriteAllText has a place to
                // write.
                if (!System.IO.Directory.Exists(appDataFolderPath))
                {
                    Directory.CreateDirectory(appDataFolderPath);
                }

                // Replaces the file's contents with every entry, including those of other accounts
                // and roles.
                File.WriteAllText(Path.Combine(appDataFolderPath, "favorites.json"), json);
            }
            catch (Exception)
            {
            }
        }


        private void Load()
        {
            try
            {
                string appDataFolderPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "PelnoDor");
                string json = File.ReadAllText(Path.Combine(appDataFolderPath, "favorites.json"));

                // Replaces the constructor's empty list. If reading or parsing throws, the empty
                // list stays.
                Favorites = JsonSerializer.Deserialize<List<Favorites>>(json);
            }
            catch (Exception)
            {
            }
        }

        public static List<Favorite> Read(string account, string role)
        {
            AllFavorites allFavorites = new AllFavorites();
            allFavorites.Load();

            // The first entry that matches both account and role and has a non-null List wins. A
            // match with a null List is skipped and the search goes on, ending in a new empty
            // list.
            for (int c = 0; c < allFavorites.Favorites.Count; c++)
            {
                if (allFavorites.Favorites[c].Account == account && allFavorites.Favorites[c].Role == role)
                {
                    if (allFavorites.Favorites[c].List != null)
                    {
                        return allFavorites.Favorites[c].List;
                    }
                }
            }

            // Not found
            return new List<Favorite>();
        }

        public static void Write(string account, string role, List<Favorite> listFavorites)
        {
            bool found = false;
            AllFavorites allFavorites = new AllFavorites();
            allFavorites.Load();

            // Only the first match is updated and later duplicates stay as they are. The caller's
            // list object is stored as given.
            for (int c = 0; c < allFavorites.Favorites.Count; c++)
            {
                if (allFavorites.Favorites[c].Account == account && allFavorites.Favorites[c].Role == role)
                {
                    allFavorites.Favorites[c].List = listFavorites;
                    found = true;
                    break;
                }
            }

            // With no match, a new entry is appended, e.g. a file with two entries ends up with
            // three.
            if (!found)
            {
                Favorites newFavorites = new Favorites();
                newFavorites.Account = account;
                newFavorites.Role = role;
                newFavorites.List = listFavorites;
                allFavorites.Favorites.Add(newFavorites);
            }

            allFavorites.Save();
        }

        public static bool DeleteAll()
        {
            // In case of error, the user can simply delete the file by hand

            try
            {
                string appDataFolderPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "PelnoDor");

                // A missing folder or file counts as success, so false is returned only when an
                // exception is thrown.
                if (!Directory.Exists(appDataFolderPath))
                {
                    return true;
                }

                if (!File.Exists(Path.Combine(appDataFolderPath, "favorites.json")))
                {
                    return true;
                }

                File.Delete(Path.Combine(appDataFolderPath, "favorites.json"));
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }
    }


    public class Favorites
    {
        public string Account { get; set; }
        public string Role { get; set; }
        public List<Favorite> List { get; set; }

        public Favorites()
        {
        }
    }


    public class Favorite
    {
        public string Database { get; set; }
        public string Schema { get; set; }

        public Favorite()
        {
        }
    }


    public class DBQualification
    {
        public string Database { get; set; }
        public string Schema { get; set; }

        public DBQualification()
        {
        }

        public DBQualification(string database, string schema)
        {
            this.Database = database;
            this.Schema = schema;
        }
    }
}
