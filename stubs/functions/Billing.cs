// Stand-in for the billing and subscription service behind https://licensing-functions.example/api/…
// It answers unpaid: no subscription exists until a test writes billing/subscriptions.json in the stand-in's data folder
// (a list of BillingRecord); pins are "sent" by writing billing/pins/<email>.txt there. Every answer comes from that data.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PelnoDor;

namespace FunctionsStandIn
{
    public class UsageRow
    {
        public string Username = "";
        public string Account = "";
        public string Version = "";
        public DateTime Date;
    }

    public class BillingRecord
    {
        public Subscription Subscription = new Subscription();
        public Customer Customer = new Customer();
        public List<string> MemberEmails = new List<string>();
        public string PortalLink = "";
        public List<UsageRow> Usage = new List<UsageRow>();

        // ADMIN when the address is among AdminEmails, MEMBER when it is a member or its domain is a managed domain.
        public string RoleOf(string email)
        {
            email = email.Trim().ToLowerInvariant();
            SubscriptionConfiguration c = Subscription.Configuration;
            if (email == "" || !email.Contains("@"))
                return null;
            if (c.AdminEmails.ToLowerInvariant().Split(',').Contains("#" + email + "#"))
                return "ADMIN";
            if (MemberEmails.Any(m => m.ToLowerInvariant() == email) ||
                c.ManagedEmailDomains.ToLowerInvariant().Split(',').Contains("#" + email.Substring(email.IndexOf('@') + 1) + "#"))
                return "MEMBER";
            return null;
        }
    }

    public static class Billing
    {
        const string RequestKey = "<REQUEST_ENCRYPTION_KEY>", ResponseKey = "<RESPONSE_ENCRYPTION_KEY>";
        static string Folder => Path.Combine(Program.Data, "billing");
        static string RecordsFile => Path.Combine(Folder, "subscriptions.json");
        static string PinFile(string email) => Path.Combine(Folder, "pins", email.Trim().ToLowerInvariant() + ".txt");

        public static Reply Answer(string name, Request r)
        {
            JObject q = JObject.Parse(Cripto.Decrypt(r.Text, RequestKey));
            var records = Files.ReadJson<List<BillingRecord>>(RecordsFile);
            string email = (string)q["email"] ?? (string)q["Email"] ?? "";
            string pin = (string)q["pin"] ?? (string)q["Pin"] ?? "";
            string id = (string)q["subscriptionId"] ?? (string)q["SubscriptionId"] ?? "";
            string role = (string)q["subscriberRole"] ?? (string)q["SubscriberRole"] ?? "";
            string error = CheckAccess(records, email, pin, id, role, out BillingRecord record);

            switch (name)
            {
                case "GeneratePin":
                    if (!email.Contains("@") || email.Contains("/"))
                        return Out("false");
                    Directory.CreateDirectory(Path.Combine(Folder, "pins"));
                    File.WriteAllText(PinFile(email), new Random().Next(100000, 1000000).ToString());
                    return Out("true");
                case "GetManagedSubscriptions":
                    var mine = records.Where(s => s.RoleOf(email) != null).ToList();
                    var list = new JObject { ["SubscriptionCount"] = mine.Count, ["ErrorMessage"] = "", ["Subscriptions"] = new JArray() };
                    if (q["pin"] != null)
                    {
                        if (!PinMatches(email, pin))
                            list["ErrorMessage"] = "The pin is not valid for this email address.";
                        else
                            list["Subscriptions"] = new JArray(mine.Select(s => new JObject
                            {
                                ["ID"] = s.Subscription.SubscriptionId,
                                ["SUBSCRIBER_ROLE"] = s.RoleOf(email),
                                ["CUSTOMER_NAME"] = s.Subscription.CustomerName,
                                ["SUBSCRIPTION_TYPE"] = s.Subscription.Type,
                                ["START_DATE"] = s.Subscription.StartDate,
                                ["END_DATE"] = s.Subscription.EndDate,
                                ["IS_PAID"] = s.Subscription.IsPaid
                            }));
                    }
                    return Out(list.ToString(Formatting.None));
                case "GetSubscriptionDetails":
                    return Out(JsonConvert.SerializeObject(error == null ? record.Subscription : new Subscription { ErrorMessage = error }));
                case "GetCustomerDetails":
                    return Out(JsonConvert.SerializeObject(error == null ? record.Customer : new Customer { ErrorMessage = error }));
                case "SetCustomerDetails":
                    error = error ?? (role == "ADMIN" ? null : "Only an admin can change the contact information.");
                    if (error != null)
                        return Out(error);
                    record.Customer = q["MyCustomer"].ToObject<Customer>();
                    record.Customer.ErrorMessage = "";
                    record.Subscription.CustomerName = record.Customer.CustomerName;
                    Files.WriteJson(RecordsFile, records);
                    return Out("");
                case "ConfigureSubscription":
                    if (error != null)
                        return Out(error);
                    var configuration = q["Configuration"].ToObject<SubscriptionConfiguration>();
                    if (role == "ADMIN")
                        record.Subscription.Configuration = configuration;
                    else
                        record.Subscription.Configuration.ManagedUsernames = configuration.ManagedUsernames;
                    Files.WriteJson(RecordsFile, records);
                    return Out("");
                case "GetPortalLink":
                    error = error ?? (role == "ADMIN" ? null : "Only an admin can manage billing.");
                    return Out(error ?? (record.PortalLink != "" ? record.PortalLink : "No billing account is kept for this subscription."));
                case "GetAdoptionReport":
                    return AdoptionReport(records, q, email, pin);
            }
            return Reply.Text("Not found: " + name, 404);
        }

        static Reply Out(string text)
        {
            return Reply.Encrypted(text, ResponseKey);
        }

        static bool PinMatches(string email, string pin)
        {
            return pin != "" && File.Exists(PinFile(email)) && File.ReadAllText(PinFile(email)).Trim() == pin.Trim();
        }

        static string CheckAccess(List<BillingRecord> records, string email, string pin, string id, string role, out BillingRecord record)
        {
            record = records.FirstOrDefault(s => s.Subscription.SubscriptionId == id);
            if (!PinMatches(email, pin))
                return "The pin is not valid for this email address.";
            if (record == null || record.RoleOf(email) != role)
                return "No subscription " + id + " is managed by " + email + " as " + role + ".";
            return null;
        }

        // Usage rows of the subscriptions this super admin manages, since startDate, matching the filter, counted by the
        // chosen columns.
        static Reply AdoptionReport(List<BillingRecord> records, JObject q, string email, string pin)
        {
            var mine = records.Where(s => s.RoleOf(email) == "ADMIN" && s.Subscription.IsSuperAdmin).ToList();
            if (!PinMatches(email, pin) || mine.Count == 0)
                return Out("ERROR: the adoption report is for super admins only.");
            DateTime since = DateTime.Parse((string)q["startDate"]);
            string filter = ((string)q["filter"] ?? "").ToLowerInvariant();
            var columns = new[] { "Username", "Account", "Version", "Date" }.Where(c => (string)q["by" + c] == "True").ToList();
            Func<UsageRow, string, string> value = (u, c) =>
                c == "Username" ? u.Username : c == "Account" ? u.Account : c == "Version" ? u.Version : u.Date.ToString("yyyy-MM-dd");

            var rows = mine.SelectMany(s => s.Usage)
                .Where(u => u.Date >= since)
                .Where(u => filter == "" || new[] { u.Username, u.Account, u.Version }.Any(v => v.ToLowerInvariant().Contains(filter)))
                .GroupBy(u => string.Join("\t", columns.Select(c => value(u, c))))
                .OrderBy(g => g.Key)
                .Select(g =>
                {
                    var row = new JObject();
                    foreach (string c in columns)
                        row[c.ToUpperInvariant()] = value(g.First(), c);
                    row["COUNT"] = g.Count();
                    return row;
                });
            return Out(new JArray(rows).ToString(Formatting.None));
        }
    }
}
