/*
 * Client calls for scan sessions held by a remote service: open, read status, upload an image,
 * read and update detail rows, delete items and close. Each call except UploadImage builds a JSON
 * payload, passes it through Cripto.Encrypt, posts it, and passes the reply through Cripto.Decrypt
 * before parsing it; UploadImage posts a multipart form instead. Every call catches all exceptions
 * and returns a default value such as an empty status or false, so callers must detect failure
 * from the return value. DeleteAll works only on local files. ScanSessionStatus and the details
 * classes are plain data shapes for JSON.
 */
using Microsoft.DotNet.PlatformAbstractions;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace PelnoDor {
    public class ScanSession {
        public static ScanSessionStatus OpenSession(string account, string username) {
            string urlScanSessionOpen = "https://functions.example/api/ScanSessionOpen?code=<function-key>";
            ScanSessionStatus ss = new ScanSessionStatus();
            try {
                HttpContent hcontent;
                using HttpClient client = new HttpClient();
                client.DefaultRequestHeaders.Accept.Clear();

                hcontent = new StringContent(Cripto.Encrypt(JsonConvert.SerializeObject(new { account, username }), "<request-key>"), Encoding.UTF8);
                var response = client.PostAsync(urlScanSessionOpen, hcontent);
                // Waits at most 20 seconds for the post; reading the body afterwards has no time
                // limit. On timeout the default status is returned, recognisable by its empty
                // ScanSession.
                if (!response.Wait(20000))
                    return ss;

                var result = response.Result.Content.ReadAsStringAsync();
                result.Wait();

                // Properties missing from the JSON keep the defaults set by the ScanSessionStatus
                // constructor.
                ss = JsonConvert.DeserializeObject<ScanSessionStatus>(Cripto.Decrypt(result.Result, "<response-key>"));
            }
            catch (Exception) {
                // Connection to server failed, return empty status
            }

            return ss;
        }

        /// <summary>
        /// A reply that bool.TryParse cannot read as true or false gives false, as does any
        /// exception.
        /// </summary>
        public static bool CloseSession(string scanSession) {
            string urlScanSessionClose = "https://functions.example/api/ScanSessionClose?code=<function-key>";
            try {
                HttpContent hcontent;
                using HttpClient client = new HttpClient();
                client.DefaultRequestHeaders.Accept.Clear();

                // scanSession is inserted into the JSON text as it stands.
                hcontent = new StringContent(Cripto.Encrypt("{\"scanSession\":\"" + scanSession + "\"}", "<request-key>"), Encoding.UTF8);
                var response = client.PostAsync(urlScanSessionClose, hcontent);
                response.Wait();

                var result = response.Result.Content.ReadAsStringAsync();
                result.Wait();

                return bool.TryParse(Cripto.Decrypt(result.Result, "<response-key>"), out bool output) ? output : false;
            }
            catch (Exception) {
                // Connection to server failed, return false
            }

            return false;
        }

        /// <summary>
        /// items goes into a JSON string field and newCount into a numeric field. The server
        /// signals success with an empty decrypted reply; any non-empty reply returns false.
        /// </summary>
        public static bool DeleteItems(string scanSession, string items, int newCount) {
            string urlScanSessionDeleteItems = "https://functions.example/api/ScanSessionDeleteItems?code=<function-key>";

            try {
                HttpContent hcontent;
                using HttpClient client = new HttpClient();
                client.DefaultRequestHeaders.Accept.Clear();

                hcontent = new StringContent(Cripto.Encrypt("{\"scanSession\":\"" + scanSession + "\", \"items\":\"" + items + "\", \"newCount\":" + newCount.ToString() + "}", "<request-key>"), Encoding.UTF8);
                var response = client.PostAsync(urlScanSessionDeleteItems, hcontent);
                response.Wait();

                var result = response.Result.Content.ReadAsStringAsync();
                result.Wait();

                if (String.IsNullOrEmpty(Cripto.Decrypt(result.Result, "<response-key>")))
                    return true;
            }
            catch (Exception) {
                // Connection to server failed, return false
            }

            return false;
        }

        /// <summary>
        /// Deletes the PelnoDor\Scans folder under the roaming application data folder. Returns
        /// true when that folder does not exist, and otherwise whatever Utils.RecursiveDeleteFolder
        /// returns.
        /// </summary>
        public static bool DeleteAll() {
            try {
                string basePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), @"PelnoDor\Scans");
                if (!Directory.Exists(basePath))
                    return true;
                return Utils.RecursiveDeleteFolder(new DirectoryInfo(basePath));
            }
            catch (Exception) {
            }

            return false;
        }

        /// <summary>
        /// Same exchange as OpenSession, but it waits for the post without a time limit.
        /// </summary>
        public static ScanSessionStatus GetStatus(string scanSession) {
            string urlScanSessionGetStatus = "https://functions.example/api/ScanSessionGetStatus?code=<function-key>";
            ScanSessionStatus ss = new ScanSessionStatus();
            try {
                HttpContent hcontent;
                using HttpClient client = new HttpClient();
                client.DefaultRequestHeaders.Accept.Clear();

                hcontent = new StringContent(Cripto.Encrypt("{\"scanSession\":\"" + scanSession + "\"}", "<request-key>"), Encoding.UTF8);
                var response = client.PostAsync(urlScanSessionGetStatus, hcontent);
                response.Wait();

                var result = response.Result.Content.ReadAsStringAsync();
                result.Wait();

                ss = JsonConvert.DeserializeObject<ScanSessionStatus>(Cripto.Decrypt(result.Result, "<response-key>"));
            }
            catch (Exception) {
                // Connection to server failed, return empty status
            }

            return ss;
        }

        /// <summary>
        /// EnsureSuccessStatusCode turns a non-success HTTP status into an exception, so such
        /// replies return false. The wait cursor is reset on both the success and the failure path.
        /// </summary>
        public static async Task<bool> UploadImage(string scanSession, Image image, string filename) {
            string urlScanSessionUploadImage = "https://functions.example/api/ScanSessionUploadImage?code=<function-key>";
            try {
                Cursor.Current = Cursors.WaitCursor;

                byte[] bytesImage = Utils.GetBytesFromImage(image);
                // Device text joins the operating system name and version reported by
                // RuntimeEnvironment.
                string device = RuntimeEnvironment.OperatingSystem + " " + RuntimeEnvironment.OperatingSystemVersion;

                using HttpClient httpClient = new HttpClient();
                using MultipartFormDataContent form = new MultipartFormDataContent();
                form.Add(new StringContent(scanSession), "ScanSession");
                form.Add(new StringContent(device), "Device");
                // Image bytes come from Utils.GetBytesFromImage and are sent as the form part
                // "File" under the given filename.
                form.Add(new ByteArrayContent(bytesImage, 0, bytesImage.Length), "File", filename);
                var response = await httpClient.PostAsync(urlScanSessionUploadImage, form);
                response.EnsureSuccessStatusCode();
                httpClient.Dispose();
                string sReadresponse = response.Content.ReadAsStringAsync().Result;

                Cursor.Current = Cursors.Default;
                return true;
            }
            catch (Exception) {
                // Connection to server failed, return false
                Cursor.Current = Cursors.Default;
            }
            return false;
        }

        public static DataTable ReadDetails(string scanSession) {
            string urlScanSessionReadDetails = "https://functions.example/api/ScanSessionReadDetails?code=<function-key>";

            int lastRecord = 0;
            // Returned with no columns or rows when the call fails before deserialization.
            DataTable dt = new DataTable();
            try {
                HttpContent hcontent;
                using HttpClient client = new HttpClient();
                client.DefaultRequestHeaders.Accept.Clear();

                // lastRecord is always sent as 0.
                hcontent = new StringContent(Cripto.Encrypt("{\"scanSession\":\"" + scanSession + "\",\"lastRecord\":" + lastRecord.ToString() + "}", "<request-key>"), Encoding.UTF8);
                var response = client.PostAsync(urlScanSessionReadDetails, hcontent);
                response.Wait();

                var result = response.Result.Content.ReadAsStringAsync();
                result.Wait();

                dt = JsonConvert.DeserializeObject<DataTable>(Cripto.Decrypt(result.Result, "<response-key>"));
                // Adding a column to a filled table gives DBNull in this column for every existing
                // row until a value is set.
                dt.Columns.Add("DIRTY", typeof(bool));
            }
            catch (Exception) {
                // Connection to server failed
            }

            return dt;
        }

        /// <summary>
        /// scanDetails is encrypted and sent as given. The result is true only when the decrypted
        /// reply parses as true.
        /// </summary>
        public static bool UpdateDetails(string scanDetails) {
            bool success = false;

            string urlScanSessionUpdateDetails = "https://functions.example/api/ScanSessionUpdateDetails?code=<function-key>";

            try {
                HttpContent hcontent;
                using HttpClient client = new HttpClient();
                client.DefaultRequestHeaders.Accept.Clear();

                hcontent = new StringContent(Cripto.Encrypt(scanDetails, "<request-key>"), Encoding.UTF8);
                var response = client.PostAsync(urlScanSessionUpdateDetails, hcontent);
                response.Wait();

                var result = response.Result.Content.ReadAsStringAsync();
                result.Wait();

                // TryParse leaves success false when the reply is not a boolean.
                bool.TryParse(Cripto.Decrypt(result.Result, "<response-key>"), out success);
            }
            catch (Exception) {
                // Connection to server failed, return false
            }

            return success;
        }
    }

    /// <summary>
    /// Session status returned by the service. The constructor fills empty values, so a status that
    /// was never filled has an empty ScanSession, a zero Counter and DateTime.MinValue for both
    /// times.
    /// </summary>
    public class ScanSessionStatus {
        public string ScanSession {
            get; set;
        }

        public int Counter {
            get; set;
        }

        public DateTime StartedUtc {
            get; set;
        }

        public DateTime EndedUtc {
            get; set;
        }

        public ScanSessionStatus() {
            ScanSession = "";
            Counter = 0;
            StartedUtc = DateTime.MinValue;
            EndedUtc = DateTime.MinValue;
        }
    }

    /// <summary>
    /// Pairs a session ID with a list of detail items; the constructor creates an empty list so
    /// ScanDetails is not null when none are added.
    /// </summary>
    public class ScanSessionDetailsUpdate {
        public string ScanSession {
            get; set;
        }

        public List<ScanSessionDetailsItem> ScanDetails {
            get; set;
        }

        public ScanSessionDetailsUpdate() {
            ScanSession = "";
            ScanDetails = new List<ScanSessionDetailsItem>();
        }
    }

    /// <summary>
    /// One detail row; its fields start at zero or empty until set.
    /// </summary>
    public class ScanSessionDetailsItem {
        public int ScanItem {
            get; set;
        }

        public string ScannedObjects {
            get; set;
        }

        public int ProximityPercent {
            get; set;
        }

        public ScanSessionDetailsItem() {
            ScanItem = 0;
            ScannedObjects = "";
            ProximityPercent = 0;
        }
    }
}
