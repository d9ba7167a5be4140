/*
 * Checks a user's license against a remote service in one blocking call. GetLicenseStatus builds a
 * JSON payload of account, username and entry assembly version, passes it through Cripto.Encrypt,
 * and posts it. It then passes the reply through Cripto.Decrypt and deserializes it into a new
 * LicensingStatus. The reply's properties then decide licenseIsValid and licenseMessage, which the
 * caller reads.
 */
using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization;


namespace PelnoDor {
    public class LicensingStatus {
        public const string url = "https://license-service.example/api/ValidateAccess?code=FUNCTION_KEY_PLACEHOLDER";

        /// <summary>
        /// These are plain fields, not properties, so System.Text.Json ignores them by default;
        /// they are derived locally after the reply is parsed rather than read from it.
        /// </summary>
        public bool licenseIsValid;
        public string licenseMessage = "";

        public bool UserLicenseFound { get; set; }
        public bool UserLicenseIsActive { get; set; }
        public string UserLicenseExpiration { get; set; }
        public bool UserLicenseJustGranted { get; set; }

        public bool CorpLicenseFound { get; set; }
        public bool CorpLicenseIsActive { get; set; }
        public string CorpLicenseExpiration { get; set; }

        public string Ds1 { get; set; }
        public string Ds2 { get; set; }
        public string BlobSasScannedImagesReadKey { get; set; }
        public string ErrorMessage { get; set; }


        public static LicensingStatus GetLicenseStatus(string account, string username) {
            // Starts with licenseIsValid false; any exception before a validity assignment leaves
            // it false, and the status is returned as it stood.
            LicensingStatus status = new LicensingStatus();
            try {
                var httpClient = new HttpClient();
                httpClient.DefaultRequestHeaders.Accept.Clear();
                Version dllVersion = Assembly.GetEntryAssembly().GetName().Version;
                // Four dotted parts, Major.Minor.Build.Revision, for example 2.0.15.0.
                string dllVersionStr = dllVersion.Major.ToString() + "." + dllVersion.Minor.ToString()
                    + "." + dllVersion.Build.ToString() + "." + dllVersion.Revision.ToString();
                HttpContent content = new StringContent(Cripto.Encrypt(
                    "{\"account\":\"" + account + "\",\"username\":\"" + username 
                    + "\", \"version\":\"" + dllVersionStr + "\"}", "ENCRYPTION_KEY_PLACEHOLDER"), Encoding.UTF8);
                Task<HttpResponseMessage> httpTask = httpClient.PostAsync(url, content);
                // Wait blocks the caller until the post completes; Result then gives the response.
                httpTask.Wait();
                Task<string> httpTaskContent = httpTask.Result.Content.ReadAsStringAsync();
                httpTaskContent.Wait();
                string result = httpTaskContent.Result;
                if (String.IsNullOrEmpty(result)) {
                    status.licenseMessage = "Could not retrieve licensing information.";
                    status.licenseIsValid = false;
                    return status;
                }
                result = Cripto.Decrypt(result, "");
                // The deserialized reply replaces the initial status object entirely.
                status = JsonSerializer.Deserialize<LicensingStatus>(result);

                if (!String.IsNullOrEmpty(status.ErrorMessage)) {
                    status.licenseMessage = status.ErrorMessage;
                    status.licenseIsValid = false;
                    return status;
                }

                // Checks run in order: service error, no active license, newly granted user
                // license, then otherwise valid with an empty message.
                if (!status.UserLicenseIsActive && !status.CorpLicenseIsActive) {
                    status.licenseMessage = "The software license for account '" + account + "' & user '"
                        + username + "' has expired. Please visit PelnoDor.example to acquire licenses.";
                    status.licenseIsValid = false;
                    return status;
                }

                if (status.UserLicenseJustGranted) {
                    status.licenseMessage = "A free license for account '" + account + "' & user '" + username
                        + "' has been granted. The free license expires on " + Utils.GetDateFromString(status.UserLicenseExpiration).ToShortDateString() + ".";
                    status.licenseIsValid = true;
                    return status;
                } else {
                    if (status.UserLicenseIsActive || status.CorpLicenseIsActive) {
                        status.licenseIsValid = true;
                    }
                }

            } catch (Exception ex) {
                // silent catch
            }
            return status;
        }
    }
}
