using System;
using System.Diagnostics;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Windows.Forms;
using Newtonsoft.Json;

namespace PelnoDor
{
    /// <summary>
    /// Asks the update feed for the newest version, honouring the automatic-check interval that
    /// FormUpdater saves ("CheckForUpdates": Daily, Weekly, Monthly or None), and downloads and
    /// starts the installer of a newer version.
    /// </summary>
    public class Updater
    {
        // Request: Cripto-encoded {"version":"<this version>"}; reply: Cripto-encoded (<response-key>) JSON {"Version":"x.y.z","InstallerUrl":"<installer download address>"}.
        private string urlLatestVersion = "https://functions.example/api/GetLatestVersion?code=<function-key>";
        private string latestVersion = "";
        private string installerUrl = "";

        private class LatestVersion
        {
            public string Version { get; set; }
            public string InstallerUrl { get; set; }
        }

        /// <summary>
        /// The automatic check at start-up. It asks the feed only when the interval since the last
        /// answered check is up, offers a newer version with FormUpdater and, on Yes, upgrades.
        /// True means the installer was started and the program must close.
        /// </summary>
        public bool CheckAndUpdate(FormMain owner)
        {
            string interval = Config.GetString("CheckForUpdates", "Daily");
            DateTime lastCheck = Config.GetDate("LastUpdateCheck");
            DateTime nextCheck;
            switch (interval)
            {
                case "None": return false;
                case "Weekly": nextCheck = lastCheck.AddDays(7); break;
                case "Monthly": nextCheck = lastCheck.AddMonths(1); break;
                default: nextCheck = lastCheck.AddDays(1); break;
            }
            if (DateTime.Today < nextCheck)
                return false;

            bool isUpgradeAvail = CheckForUpdate();
            // Only a check that the feed answered counts, so an offline start tries again next time.
            if (!String.IsNullOrEmpty(latestVersion))
                Config.SetDate("LastUpdateCheck", DateTime.Today);
            if (!isUpgradeAvail)
                return false;

            FormUpdater frmUpd = new FormUpdater(true);
            frmUpd.ShowDialog();
            if (frmUpd.DialogResult != DialogResult.Yes)
                return false;
            return UpgradeVersion(owner);
        }

        /// <summary>
        /// True when the feed names a version newer than Utils.GetVersion().
        /// </summary>
        public bool CheckForUpdate()
        {
            latestVersion = "";
            installerUrl = "";
            try
            {
                HttpClient client = new HttpClient();
                client.DefaultRequestHeaders.Accept.Clear();
                HttpContent hcontent = new StringContent(Cripto.Encrypt("{\"version\":\"" + Utils.GetVersion() + "\"}", "<request-key>"), Encoding.UTF8);
                var response = client.PostAsync(urlLatestVersion, hcontent);
                response.Wait(20000);

                var result = response.Result.Content.ReadAsStringAsync();
                result.Wait();

                LatestVersion reply = JsonConvert.DeserializeObject<LatestVersion>(Cripto.Decrypt(result.Result, "<response-key>"));
                latestVersion = reply.Version ?? "";
                installerUrl = reply.InstallerUrl ?? "";
            }
            catch (Exception)
            {
                // Feed not reachable or reply not readable: no update is offered.
                return false;
            }
            Version latest, current;
            if (!Version.TryParse(latestVersion, out latest) || !Version.TryParse(Utils.GetVersion(), out current))
                return false;
            return Normalize(latest) > Normalize(current);
        }

        /// <summary>
        /// Missing parts count as 0, so 1.2.3 equals 1.2.3.0.
        /// </summary>
        private static Version Normalize(Version v)
        {
            return new Version(v.Major, v.Minor, Math.Max(v.Build, 0), Math.Max(v.Revision, 0));
        }

        /// <summary>
        /// Downloads the installer named by the feed into the download folder and starts it. True
        /// means the installer runs and the program must close.
        /// </summary>
        public bool UpgradeVersion(FormMain owner)
        {
            if (String.IsNullOrEmpty(installerUrl))
                CheckForUpdate();
            if (String.IsNullOrEmpty(installerUrl))
            {
                MessageBox.Show("The new version could not be found. Please try again later.", "Error");
                return false;
            }

            Cursor.Current = Cursors.WaitCursor;
            try
            {
                string fileName = Path.GetFileName(new Uri(installerUrl).LocalPath);
                if (String.IsNullOrEmpty(fileName))
                    fileName = "PelnoDorSetup.msi";
                string folder = ApiUtils.GetDownloadFolderPath();
                Directory.CreateDirectory(folder);
                string path = Path.Combine(folder, fileName);

                HttpClient client = new HttpClient();
                var download = client.GetByteArrayAsync(installerUrl);
                download.Wait();
                File.WriteAllBytes(path, download.Result);

                Process.Start(path);
            }
            catch (Exception ex)
            {
                Cursor.Current = Cursors.Default;
                MessageBox.Show("The new version could not be downloaded or started: " + ex.Message, "Error");
                return false;
            }
            Cursor.Current = Cursors.Default;
            return true;
        }
    }
}
