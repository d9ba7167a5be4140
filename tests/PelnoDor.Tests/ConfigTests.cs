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
            string key = "Test" + Guid.NewGuid().ToString("N");

            Config.SetString(key, "Daily");
            Config.SetDate(key + "Date", new DateTime(2026, 12, 13, 15, 30, 0));
            Config.SetBoolean(key + "Bool", true);

            Assert.Equal("Daily", Config.GetString(key));
            Assert.Equal(new DateTime(2026, 12, 13), Config.GetDate(key + "Date"));
            Assert.True(Config.GetBoolean(key + "Bool"));
            Assert.Equal("none", Config.GetString(key + "Missing", "none"));
        }
    }
}
