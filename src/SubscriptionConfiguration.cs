/*
 * Carries subscription data and exchanges it with a remote licensing service. Each static method
 * on Subscription follows one pattern: build a JSON request, either by string concatenation or by
 * serializing a payload object with Newtonsoft; pass it through Cripto.Encrypt with the request
 * key; POST it with a fresh HttpClient; block until the body arrives; pass that through
 * Cripto.Decrypt with the response key; and turn the text into the return type. Any exception is
 * caught, and the method returns a default value instead. The remaining classes are data shapes
 * for those requests and replies, and their constructors set strings and lists to empty so no
 * member begins null.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace PelnoDor
{
    /// <summary>
    /// Subscription details as returned by GetSubscriptionDetails, plus the static service calls;
    /// the instance members are plain data.
    /// </summary>
    public class Subscription
    {
        public string SubscriptionId { get; set; }
        public string CustomerName { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public string Type { get; set; }
        public bool IsPaid { get; set; }
        public SubscriptionConfiguration Configuration { get; set; }

        public int MaxAdminEmails { get; set; }
        public int MaxManagedEmailsDomains { get; set; }
        public int MaxCorpLicenses { get; set; }
        public int MaxUsersPerMember { get; set; }
        public int MaxUsersPerAccountMember { get; set; }
        public bool IsSuperAdmin { get; set; }

        public string ErrorMessage { get; set; }

        /// <summary>
        /// These defaults are also GetSubscriptionDetails' result on failure: empty strings,
        /// DateTime.MinValue for both dates, zero for every limit and an empty configuration.
        /// ErrorMessage starts empty, and no shown code sets it.
        /// </summary>
        public Subscription()
        {
            SubscriptionId = "";
            CustomerName = "";
            StartDate = DateTime.MinValue;
            EndDate = DateTime.MinValue;
            Type = "";
            IsPaid = false;
            Configuration = new SubscriptionConfiguration();
            MaxAdminEmails = 0;
            MaxManagedEmailsDomains = 0;
            MaxCorpLicenses = 0;
            MaxUsersPerMember = 0;
            MaxUsersPerAccountMember = 0;
            IsSuperAdmin = false;
            ErrorMessage = "";
        }

        /// <summary>
        /// Asks the service for the subscriptions managed by the given email. The request carries
        /// the entry assembly's four-part version and, only when pin is not empty, the pin. On any
        /// exception the result is a new ManagedSubscriptions with a count of zero and an empty
        /// table.
        /// </summary>
        public static ManagedSubscriptions GetManagedListCount(string email, string pin = "")
        {
            var result = new ManagedSubscriptions();
            string ams = "https://licensing-functions.example/api/GetManagedSubscriptions?code=<FUNCTION_KEY>";

            try
            {
                var client = new System.Net.Http.HttpClient();
                client.DefaultRequestHeaders.Accept.Clear();

                var version = System.Reflection.Assembly.GetEntryAssembly().GetName().Version;
                var ver = version.Major.ToString() + "." +
                version.Minor.ToString() + "." +
                version.Build.ToString() + "." +
                version.Revision.ToString();

                string payLoad;

                // An empty pin leaves the pin key out altogether rather than sending an empty
                // value. A null pin is not equal to string.Empty, so it produces the key with an
                // empty value.
                if (pin != string.Empty)
                {
                    payLoad = "{\"email\":\"" + email + "\",\"pin\":\"" + pin + "\",\"version\":\"" + ver + "\"}";
                }
                else
                {
                    payLoad = "{\"email\":\"" + email + "\",\"version\":\"" + ver + "\"}";
                }

                // Requests and replies use separate keys, so the service has to use the matching
                // pair for each direction.
                var cripted = Cripto.Encrypt(payLoad, "<REQUEST_ENCRYPTION_KEY>");
                System.Net.Http.HttpContent content = new System.Net.Http.StringContent(cripted, Encoding.UTF8);
                // Wait and Result block the calling thread until the POST completes, and again
                // until the body is read. The status code is not checked, so any body is decrypted
                // the same way and fails only if Decrypt or the JSON parse throws.
                var response = client.PostAsync(ams, content);
                response.Wait();
                var reader = response.Result.Content.ReadAsStringAsync();
                reader.Wait();
                string decryp = Cripto.Decrypt(reader.Result, "<RESPONSE_ENCRYPTION_KEY>");
                // A reply of JSON null makes Newtonsoft return null, and that null is returned
                // instead of the default object.
                result = (ManagedSubscriptions)Newtonsoft.Json.JsonConvert.DeserializeObject(decryp, typeof(ManagedSubscriptions));
            }
            catch (Exception ex)
            {
            }

            return result;
        }

        /// <summary>
        /// Fetches one subscription's details, identified by its id and sent with the email, pin
        /// and role. On failure, the default Subscription from the constructor is returned.
        /// </summary>
        public static Subscription GetSubscriptionDetails(string subscriptionId, string email, string userPin, string subscriberRole)
        {
            var result = new Subscription();
            string ams = "https://licensing-functions.example/api/GetSubscriptionDetails?code=<FUNCTION_KEY>";

            try
            {
                var client = new System.Net.Http.HttpClient();
                client.DefaultRequestHeaders.Accept.Clear();

                // The pin key is always sent here, even when empty, unlike GetManagedListCount,
                // which leaves it out.
                string plainText = "{\"subscriptionId\":\"" + subscriptionId + "\"," +
                    "\"email\":\"" + email + "\"," +
                    "\"pin\":\"" + userPin + "\"," +
                    "\"subscriberRole\":\"" + subscriberRole + "\"}";

                string cripted = Cripto.Encrypt(plainText, "<REQUEST_ENCRYPTION_KEY>");
                System.Net.Http.HttpContent content = new System.Net.Http.StringContent(cripted, Encoding.UTF8);
                var response = client.PostAsync(ams, content);
                response.Wait();
                var reader = response.Result.Content.ReadAsStringAsync();
                reader.Wait();
                string decryp = Cripto.Decrypt(reader.Result, "<RESPONSE_ENCRYPTION_KEY>");
                // Reply keys that match Subscription's properties fill them, including the nested
                // Configuration; properties the reply lacks keep the constructor defaults.
                result = (Subscription)Newtonsoft.Json.JsonConvert.DeserializeObject(decryp, typeof(Subscription));
            }
            catch (Exception ex)
            {
            }

            return result;
        }

        /// <summary>
        /// Same request shape as GetSubscriptionDetails, sent to the customer endpoint. On failure
        /// the caller gets a Customer whose fields are all empty strings.
        /// </summary>
        public static Customer GetCustomerDetails(string subscriptionId, string email, string userPin, string subscriberRole)
        {
            var result = new Customer();
            string ams = "https://licensing-functions.example/api/GetCustomerDetails?code=<FUNCTION_KEY>";

            try
            {
                var client = new System.Net.Http.HttpClient();
                client.DefaultRequestHeaders.Accept.Clear();

                string plainText = "{\"subscriptionId\":\"" + subscriptionId + "\"," +
                    "\"email\":\"" + email + "\"," +
                    "\"pin\":\"" + userPin + "\"," +
                    "\"subscriberRole\":\"" + subscriberRole + "\"}";

                string cripted = Cripto.Encrypt(plainText, "<REQUEST_ENCRYPTION_KEY>");
                System.Net.Http.HttpContent content = new System.Net.Http.StringContent(cripted, Encoding.UTF8);
                var response = client.PostAsync(ams, content);
                response.Wait();
                var reader = response.Result.Content.ReadAsStringAsync();
                reader.Wait();
                string decryp = Cripto.Decrypt(reader.Result, "<RESPONSE_ENCRYPTION_KEY>");
                result = (Customer)Newtonsoft.Json.JsonConvert.DeserializeObject(decryp, typeof(Customer));
            }
            catch (Exception ex)
            {
            }

            return result;
        }

        /// <summary>
        /// Serializes the whole CustomerPayload with Newtonsoft, so its property names become the
        /// JSON keys. Returns the decrypted reply text as it stands, or the fixed error text below
        /// on any exception; callers can tell the two apart only by comparing strings.
        /// </summary>
        public static string SetCustomerDetails(CustomerPayload cp)
        {
            string ams = "https://licensing-functions.example/api/SetCustomerDetails?code=<FUNCTION_KEY>";

            try
            {
                var client = new System.Net.Http.HttpClient();
                client.DefaultRequestHeaders.Accept.Clear();
                var stringPayload = Newtonsoft.Json.JsonConvert.SerializeObject(cp);
                string cripted = Cripto.Encrypt(stringPayload, "<REQUEST_ENCRYPTION_KEY>");
                System.Net.Http.HttpContent content = new System.Net.Http.StringContent(cripted, Encoding.UTF8);
                var response = client.PostAsync(ams, content);
                response.Wait();
                var reader = response.Result.Content.ReadAsStringAsync();
                reader.Wait();
                string decryp = Cripto.Decrypt(reader.Result, "<RESPONSE_ENCRYPTION_KEY>");
                return decryp;
            }
            catch (Exception ex)
            {
            }

            return "Error saving contact information";
        }

        /// <summary>
        /// Requests an adoption report as a DataTable, sending the four by-flags, the filter, the
        /// start date and the caller's email and pin. The table is built by Newtonsoft's DataTable
        /// conversion; on failure an empty table with no columns is returned.
        /// </summary>
        public static System.Data.DataTable GetAdoptionReport(
            DateTime startDate,
            string email, 
            bool byUsername,
            bool byAccount,
            bool byVersion,
            bool byDate,
            string filter,
            string userPin
            )
        {
            var result = new System.Data.DataTable();
            string ams = "https://licensing-functions.example/api/GetAdoptionReport?code=<FUNCTION_KEY>";
            try
            {
                var client = new System.Net.Http.HttpClient();
                client.DefaultRequestHeaders.Accept.Clear();

                // The date goes as text in 24-hour, second-precision form with no time zone. Each
                // bool goes as the quoted string True or False, since bool.ToString gives those
                // capitalized forms.
                string plainText = "{\"startDate\":\"" + startDate.ToString("yyyy-MM-dd HH:mm:ss") + "\"," +
                                  "\"byUsername\":\"" + byUsername.ToString() + "\"," +
                                  "\"byAccount\":\"" + byAccount.ToString() + "\"," +
                                  "\"byVersion\":\"" + byVersion.ToString() + "\"," +
                                  "\"byDate\":\"" + byDate.ToString() + "\"," +
                                  "\"filter\":\"" + filter + "\"," +
                                  "\"email\":\"" + email + "\"," +
                                  "\"pin\":\"" + userPin + "\"}";

                string cripted = Cripto.Encrypt(plainText, "<REQUEST_ENCRYPTION_KEY>");
                System.Net.Http.HttpContent content = new System.Net.Http.StringContent(cripted, Encoding.UTF8);
                var response = client.PostAsync(ams, content);
                response.Wait();
                var reader = response.Result.Content.ReadAsStringAsync();
                reader.Wait();
                string decryp = Cripto.Decrypt(reader.Result, "<RESPONSE_ENCRYPTION_KEY>");
                result = (System.Data.DataTable)Newtonsoft.Json.JsonConvert.DeserializeObject(decryp, typeof(System.Data.DataTable));
            }
            catch (Exception ex)
            {
            }

            return result;
        }

        /// <summary>
        /// Sends a SubscriptionPayload serialized by Newtonsoft, including the full
        /// SubscriptionConfiguration with its lists. Like SetCustomerDetails, it returns the
        /// decrypted reply, or a fixed error text on any exception.
        /// </summary>
        public static string ConfigureSubscription(SubscriptionPayload sp)
        {
            string ams = "https://licensing-functions.example/api/ConfigureSubscription?code=<FUNCTION_KEY>";

            try
            {
                var client = new System.Net.Http.HttpClient();
                client.DefaultRequestHeaders.Accept.Clear();
                var stringPayload = Newtonsoft.Json.JsonConvert.SerializeObject(sp);
                string cripted = Cripto.Encrypt(stringPayload, "<REQUEST_ENCRYPTION_KEY>");
                System.Net.Http.HttpContent content = new System.Net.Http.StringContent(cripted, Encoding.UTF8);
                var response = client.PostAsync(ams, content);
                response.Wait();
                var reader = response.Result.Content.ReadAsStringAsync();
                reader.Wait();
                string decryp = Cripto.Decrypt(reader.Result, "<RESPONSE_ENCRYPTION_KEY>");
                return decryp;
            }
            catch (Exception ex)
            {
            }

            return "Error saving configuration";
        }

        /// <summary>
        /// Reads the SSO connections for a domain; the request holds only the domain. A failure
        /// returns an empty list, while a JSON null reply returns null.
        /// </summary>
        public static List<SubscriptionSsoConnection> ReadSubscriptionConnections(string domain)
        {
            var result = new List<SubscriptionSsoConnection>();
            string ams = "https://licensing-functions.example/api/ReadSubscriptionConnections?code=<FUNCTION_KEY>";

            try
            {
                var client = new System.Net.Http.HttpClient();
                client.DefaultRequestHeaders.Accept.Clear();

                string plainText = "{\"domain\":\"" + domain + "\"}";

                string cripted = Cripto.Encrypt(plainText, "<REQUEST_ENCRYPTION_KEY>");
                System.Net.Http.HttpContent content = new System.Net.Http.StringContent(cripted, Encoding.UTF8);
                var response = client.PostAsync(ams, content);
                response.Wait();
                var reader = response.Result.Content.ReadAsStringAsync();
                reader.Wait();
                string decryp = Cripto.Decrypt(reader.Result, "<RESPONSE_ENCRYPTION_KEY>");
                result = (List<SubscriptionSsoConnection>)Newtonsoft.Json.JsonConvert.DeserializeObject(decryp, typeof(List<SubscriptionSsoConnection>));
            }
            catch (Exception ex)
            {
            }

            return result;
        }

        /// <summary>
        /// Asks the service to create a pin for the email and reports its answer. Convert.ToBoolean
        /// accepts True or False in any letter case; any other reply text throws and, like every
        /// other failure, gives false.
        /// </summary>
        public static bool GeneratePin(string email)
        {
            string ams = "https://licensing-functions.example/api/GeneratePin?code=<FUNCTION_KEY>";

            try
            {
                var client = new System.Net.Http.HttpClient();
                client.DefaultRequestHeaders.Accept.Clear();

                var version = System.Reflection.Assembly.GetEntryAssembly().GetName().Version;
                var ver = version.Major.ToString() + "." +
                          version.Minor.ToString() + "." +
                          version.Build.ToString() + "." +
                          version.Revision.ToString();

                string plainText = "{\"email\":\"" + email + "\"}";

                string cripted = Cripto.Encrypt(plainText, "<REQUEST_ENCRYPTION_KEY>");
                System.Net.Http.HttpContent content = new System.Net.Http.StringContent(cripted, Encoding.UTF8);
                var response = client.PostAsync(ams, content);
                response.Wait();
                var reader = response.Result.Content.ReadAsStringAsync();
                reader.Wait();
                string decryp = Cripto.Decrypt(reader.Result, "<RESPONSE_ENCRYPTION_KEY>");
                return Convert.ToBoolean(decryp);
            }
            catch (Exception ex)
            {
            }
            return false;
        }

        /// <summary>
        /// Requests a portal link with the same four fields as GetSubscriptionDetails. The
        /// decrypted text is returned as is, with no JSON parsing, and failures return the empty
        /// string.
        /// </summary>
        public static string GetPortalLink(string subscriptionId, string email, string userPin, string subscriberRole)
        {
            string ams = "https://licensing-functions.example/api/GetPortalLink?code=<FUNCTION_KEY>";
            var portalLink = "";

            try
            {
                var client = new System.Net.Http.HttpClient();
                client.DefaultRequestHeaders.Accept.Clear();

                string plainText = "{\"subscriptionId\":\"" + subscriptionId + "\"," +
                    "\"email\":\"" + email + "\"," +
                    "\"pin\":\"" + userPin + "\"," +
                    "\"subscriberRole\":\"" + subscriberRole + "\"}";

                string cripted = Cripto.Encrypt(plainText, "<REQUEST_ENCRYPTION_KEY>");
                System.Net.Http.HttpContent content = new System.Net.Http.StringContent(cripted, Encoding.UTF8);
                var response = client.PostAsync(ams, content);
                response.Wait();
                var reader = response.Result.Content.ReadAsStringAsync();
                reader.Wait();
                portalLink = Cripto.Decrypt(reader.Result, "<RESPONSE_ENCRYPTION_KEY>");
            }
            catch (Exception ex)
            {
            }

            return portalLink;
        }
    }

    /// <summary>
    /// Contact and address data for a customer, read by GetCustomerDetails and sent inside
    /// CustomerPayload.
    /// </summary>
    public class Customer
    {
        public string CustomerName { get; set; }
        public string ContactName { get; set; }
        public string PhoneNumber { get; set; }
        public string EmailAddress { get; set; }
        public string AddressLine1 { get; set; }
        public string AddressLine2 { get; set; }
        public string City { get; set; }
        public string Region { get; set; }
        public string PostalCode { get; set; }
        public string Country { get; set; }
        public string ErrorMessage { get; set; }

        public Customer()
        {
            CustomerName = "";
            ContactName = "";
            PhoneNumber = "";
            EmailAddress = "";
            AddressLine1 = "";
            AddressLine2 = "";
            City = "";
            Region = "";
            PostalCode = "";
            Country = "";
            ErrorMessage = "";
        }
    }

    /// <summary>
    /// Body of SetCustomerDetails: the identity fields that the other calls send as separate
    /// values, plus the customer record in MyCustomer.
    /// </summary>
    public class CustomerPayload
    {
        public string SubscriptionId { get; set; }
        public string SubscriberRole { get; set; }
        public string Email { get; set; }
        public string Pin { get; set; }
        public Customer MyCustomer { get; set; }

        public CustomerPayload()
        {
            SubscriptionId = "";
            SubscriberRole = "";
            Email = "";
            Pin = "";
            MyCustomer = new Customer();
        }
    }

    /// <summary>
    /// Body of ConfigureSubscription, pairing the same identity fields with the configuration to
    /// send.
    /// </summary>
    public class SubscriptionPayload
    {
        public string SubscriptionId { get; set; }
        public string SubscriberRole { get; set; }
        public string Email { get; set; }
        public string Pin { get; set; }
        public SubscriptionConfiguration Configuration { get; set; }
        public SubscriptionPayload()
        {
            SubscriptionId = "";
            SubscriberRole = "";
            Email = "";
            Pin = "";
            Configuration = new SubscriptionConfiguration();
        }
    }

    /// <summary>
    /// Configuration held by a Subscription and sent in SubscriptionPayload. Admin emails and
    /// managed domains are single strings, while accounts, usernames and connections are lists.
    /// </summary>
    public class SubscriptionConfiguration
    {
        public string AdminEmails { get; set; }
        public string ManagedEmailDomains { get; set; }
        public List<string> ManagedAccounts { get; set; }
        public List<ManagedUsername> ManagedUsernames { get; set; }
        public List<SubscriptionSsoConnection> SubscriptionConnections { get; set; }

        public SubscriptionConfiguration()
        {
            AdminEmails = "";
            ManagedEmailDomains = "";
            ManagedAccounts = new List<string>();
            ManagedUsernames = new List<ManagedUsername>();
            SubscriptionConnections = new List<SubscriptionSsoConnection>();
        }
    }

    /// <summary>
    /// One account and username pair in ManagedUsernames.
    /// </summary>
    public class ManagedUsername
    {
        public string Account { get; set; }
        public string Username { get; set; }

        public ManagedUsername()
        {
            Account = "";
            Username = "";
        }
    }

    /// <summary>
    /// Reply of GetManagedListCount; its defaults, a zero count and an empty table, are also what
    /// that method returns on failure. SubscriptionCount is read from the reply, not computed from
    /// the table's rows.
    /// </summary>
    public class ManagedSubscriptions
    {
        public int SubscriptionCount { get; set; }
        public string ErrorMessage { get; set; }
        public System.Data.DataTable Subscriptions { get; set; }
        public ManagedSubscriptions()
        {
            SubscriptionCount = 0;
            ErrorMessage = string.Empty;
            Subscriptions = new System.Data.DataTable();
        }
    }

    /// <summary>
    /// One SSO connection entry, as returned by ReadSubscriptionConnections and listed in
    /// SubscriptionConfiguration.
    /// </summary>
    public class SubscriptionSsoConnection
    {
        public string Domain { get; set; }
        public string Name { get; set; }
        public string Server { get; set; }
        public string DbName { get; set; }
        public string Role { get; set; }
        public string Warehouse { get; set; }

        public SubscriptionSsoConnection()
        {
            Domain = "";
            Name = "";
            Server = "";
            DbName = "";
            Role = "";
            Warehouse = "";
        }
    }
}
