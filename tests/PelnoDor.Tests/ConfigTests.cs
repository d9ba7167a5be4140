/*
 * Checks that settings written through Config are read back: a text, a date whose time of day is
 * dropped, a flag, and the default returned for a missing key. A second case points
 * XDG_CONFIG_HOME at a folder that does not exist yet, restoring it afterwards, and expects the
 * first write there to be kept.
 */
using System;
using System.IO;
using PelnoDor;
using Xunit;

namespace PelnoDor.Tests
{
    public class ConfigTests
    {
        [Fact]
        public void SettingsWrittenAreReadBack()
        {
            Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\PelnoDor");
            // A fresh key each run, so values from earlier runs cannot satisfy the asserts.
            string key = "Test" + Guid.NewGuid().ToString("N");

            Config.SetString(key, "Daily");
            Config.SetDate(key + "Date", new DateTime(2026, 12, 13, 15, 30, 0));
            Config.SetBoolean(key + "Bool", true);

            Assert.Equal("Daily", Config.GetString(key));
            // The time written is dropped: only the date part is read back.
            Assert.Equal(new DateTime(2026, 12, 13), Config.GetDate(key + "Date"));
            Assert.True(Config.GetBoolean(key + "Bool"));
            // A key never written gives the default passed in.
            Assert.Equal("none", Config.GetString(key + "Missing", "none"));
        }

        [Fact]
        public void SettingsAreKeptOnAFirstRunBeforeTheFolderExists()
        {
            // The old value is kept to restore it; the new folder is never created by the test, so
            // SetString has to make it.
            string config = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
            string fresh = Path.Combine(Path.GetTempPath(), "pelnodor-first-run-" + Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", fresh);
            try
            {
                Config.SetString("CheckForUpdates", "Weekly");

                Assert.Equal("Weekly", Config.GetString("CheckForUpdates"));
            }
            finally
            {
                // Restored even on failure, so later tests write to the usual place.
                Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", config);
                if (Directory.Exists(fresh))
                    Directory.Delete(fresh, true);
            }
        }
    }
}
