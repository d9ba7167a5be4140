/*
 * Holds the list of Repo entries as indented JSON in repositories.json, in the same folder as
 * connStrings.json, with only each Repo's public properties stored. FindOrCreateRepo looks entries
 * up by exact Server value and saves new ones at once. DeleteRepository removes an entry only
 * after its local folder is gone.
 */
using System;
using System.Collections.Generic;

using System.IO;
using System.Text.Json;

namespace PelnoDor
{
    public class Repositories
    {
        public List<Repo> repositories { get; set; }
        public Repositories()
        {
            repositories = new List<Repo>();
        }

        public void SaveRepositories()
        {
            try
            {
                var options = new JsonSerializerOptions
                {
                    WriteIndented = true,
                    IgnoreNullValues = true
                };

                // Every save replaces the whole file; errors are caught and dropped, so a failed
                // write goes unreported.
                var text = JsonSerializer.Serialize(repositories, options);

                string root = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "PelnoDor");
                if (!Directory.Exists(root))
                {
                    Directory.CreateDirectory(root);
                }

                File.WriteAllText(Path.Combine(root, "repositories.json"), text);

            }
            catch (Exception e1)
            {
            }
        }

        public void LoadRepositories()
        {

            try
            {
                var root = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "PelnoDor");
                string text = File.ReadAllText(Path.Combine(root, "repositories.json"));
                // On a missing or invalid file the exception is swallowed and the current list
                // stays.
                repositories = JsonSerializer.Deserialize<List<Repo>>(text);
            }
            catch (Exception e1)
            {
            }
        }

        public bool DeleteRepository(Repo myRepo)
        {
            // DeleteLocalRepo shows its own message on failure; the entry is removed and the file
            // saved only on success.
            if (myRepo.DeleteLocalRepo())
            {
                repositories.Remove(myRepo);
                this.SaveRepositories();
                return true;
            }
            return false;
        }

        public Repo FindRepo(string server)
        {
            // Case-sensitive exact match returning the first entry found, or null.
            return repositories.Find(item => item.Server == server);
        }

        public Repo FindOrCreateRepo(string server)
        {
            var myRepo = FindRepo(server);
            if (myRepo == null)
            {
                myRepo = new Repo();
                myRepo.Server = server;
                myRepo.GetLocalRepoFolder();
                repositories.Add(myRepo);
                SaveRepositories();
            }

            // Runs for found entries too, so a missing folder is recreated before the Repo is
            // returned.
            myRepo.GetLocalRepoFolder();
            return myRepo;
        }

        /// <summary>
        /// Deletes only repositories.json; the local Git folders stay on disk.
        /// </summary>
        public static bool DeleteAll()
        {
            try
            {
                var root = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "PelnoDor");

                if (!Directory.Exists(root))
                    return true; // ended

                var filename = Path.Combine(root, "repositories.json");
                if (File.Exists(filename))
                {
                    File.Delete(filename);
                }
            }
            catch (Exception e1)
            {
                return false;
            }

            return true;
        }

    }
}
