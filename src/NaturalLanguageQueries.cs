/*
 * Sends a natural-language request to a remote function and returns its reply as text, blocking
 * the calling thread until the call finishes. The account, user name, application version, input
 * and trigger are serialized to JSON, passed through Cripto.Encrypt and posted. The reply body is
 * then passed through Cripto.Decrypt and Regex.Unescape.
 */
using Newtonsoft.Json;
using System;
using System.Reflection;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;

namespace PelnoDor {
    public class NaturalLanguageQueries {
        public static string GetSqlFromNlq(string account, string username, string nlqInput, string nlqTrigger) {
            string urlServerOpenAI = "https://functions.example/api/GetSQLfromNLQ?code=<function-key>";
            string result = "";
            try {
                HttpContent hcontent;

                using HttpClient client = new HttpClient();

                client.DefaultRequestHeaders.Accept.Clear();
                Version version = Assembly.GetEntryAssembly().GetName().Version;
                string fileVersion = version.Major.ToString() + "." + version.Minor.ToString() + "." + version.Build.ToString() + "." + version.Revision.ToString();

                hcontent = new StringContent(Cripto.Encrypt(JsonConvert.SerializeObject(new {
                    account, username, version = fileVersion, nlqInput, nlqTrigger }), "<request-key>"), Encoding.UTF8);
                var response = client.PostAsync(urlServerOpenAI, hcontent);
                response.Wait();

                // The body is read whatever the HTTP status code, since the status is never
                // checked.
                var response2 = response.Result.Content.ReadAsStringAsync();
                response2.Wait();

                result = response2.Result;

                result = Cripto.Decrypt(result, "");
                // Regex.Unescape turns escape sequences in the reply, such as \n, into the
                // characters they stand for.
                result = Regex.Unescape(result);
            }
            catch (Exception) {
                // Any exception, from the network, decryption or unescaping, yields this fixed
                // text in place of a result, so the method always returns a string.
                return "Error connecting to server.";
            }

            return result;
        }
    }
}
