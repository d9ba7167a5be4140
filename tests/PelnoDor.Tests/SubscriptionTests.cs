/*
 * Checks subscription listing, configuration, details and portal link, all gated by an emailed
 * PIN. PinFor asks the service for a PIN and reads it from the file the service writes under the
 * billing data folder. The admin test first writes subscriptions.json with one subscription naming
 * the test address as admin, and only then fetches a PIN and makes the calls. The wrong-PIN test
 * checks that a mismatched PIN returns an error and no rows.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using PelnoDor;
using Xunit;

namespace PelnoDor.Tests
{
    // Against the billing stand-in (stubs/functions/start): unpaid, and only this test's own file adds a subscription.
    public class SubscriptionTests
    {
        /// <summary>
        /// PD_FUNCTIONS_DATA points at the data folder shared with the functions. It falls back to
        /// /tmp/pelnodor-functions.
        /// </summary>
        static readonly string billing = Path.Combine(Environment.GetEnvironmentVariable("PD_FUNCTIONS_DATA") ?? "/tmp/pelnodor-functions", "billing");

        static string PinFor(string email)
        {
            Assert.True(Subscription.GeneratePin(email));
            // Trim drops any line break or spaces around the PIN in the file.
            return File.ReadAllText(Path.Combine(billing, "pins", email + ".txt")).Trim();
        }

        [Fact]
        public void AdminManagesTheStoredSubscription()
        {
            string email = "admin" + Guid.NewGuid().ToString("N").Substring(0, 8) + "@corp.example";
            // Called without a PIN for a new address, the count is 0.
            Assert.Equal(0, Subscription.GetManagedListCount(email).SubscriptionCount);

            var stored = new Subscription { SubscriptionId = "S-" + email, CustomerName = "Corp", Type = "COMPANY", MaxCorpLicenses = 5 };
            // The address is wrapped in # on both sides, the form in which AdminEmails holds it.
            stored.Configuration.AdminEmails = "#" + email + "#";
            Directory.CreateDirectory(billing);
            // This overwrites the whole file. Each entry pairs a Subscription with the PortalLink
            // that GetPortalLink returns below.
            File.WriteAllText(Path.Combine(billing, "subscriptions.json"), JsonConvert.SerializeObject(new[]
            {
                new { Subscription = stored, PortalLink = "https://billing.example/portal/corp" }
            }));
            string pin = PinFor(email);

            ManagedSubscriptions list = Subscription.GetManagedListCount(email, pin);
            // An empty ErrorMessage means the PIN was accepted.
            Assert.Equal("", list.ErrorMessage);
            Assert.Equal("ADMIN", list.Subscriptions.Rows[0]["SUBSCRIBER_ROLE"]);
            Assert.Equal("COMPANY", list.Subscriptions.Rows[0]["SUBSCRIPTION_TYPE"]);

            var payload = new SubscriptionPayload { SubscriptionId = stored.SubscriptionId, SubscriberRole = "ADMIN", Email = email, Pin = pin };
            payload.Configuration.AdminEmails = stored.Configuration.AdminEmails;
            payload.Configuration.ManagedAccounts = new List<string> { "xy12345" };
            // An empty string means success. The ManagedAccounts set here are read back by
            // GetSubscriptionDetails.
            Assert.Equal("", Subscription.ConfigureSubscription(payload));

            Subscription details = Subscription.GetSubscriptionDetails(stored.SubscriptionId, email, pin, "ADMIN");
            Assert.Equal("Corp", details.CustomerName);
            Assert.False(details.IsPaid);
            Assert.Equal(new[] { "xy12345" }, details.Configuration.ManagedAccounts);
            Assert.Equal("https://billing.example/portal/corp", Subscription.GetPortalLink(stored.SubscriptionId, email, pin, "ADMIN"));
        }

        [Fact]
        public void WrongPinListsNothing()
        {
            string email = "nobody" + Guid.NewGuid().ToString("N").Substring(0, 8) + "@corp.example";
            string pin = PinFor(email);

            // Picks whichever of the two values differs from the real PIN, so the check can never
            // pass by chance.
            ManagedSubscriptions list = Subscription.GetManagedListCount(email, pin == "123456" ? "654321" : "123456");

            Assert.NotEqual("", list.ErrorMessage);
            Assert.Equal(0, list.Subscriptions.Rows.Count);
        }
    }
}
