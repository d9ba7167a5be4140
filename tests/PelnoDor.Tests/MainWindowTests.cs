/*
 * UI tests for the main window and the connection dialog, run alone in the MainWindow collection
 * because they share the per-user data folder, the update feed file and the static dark-mode flag.
 * The constructor moves the data folder aside, turns update checks off and records the current
 * version as the last run. Dispose restores the feed, resets dark mode and moves the saved folder
 * back. Answering handles modal dialogs raised during an action by polling open forms on a timer,
 * recording each in seen and clicking a chosen button. Pump spins the message loop for work that
 * finishes later.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using PelnoDor;
using Xunit;

namespace PelnoDor.Tests
{
    /// <summary>
    /// Disabling parallelization keeps these tests from running alongside other collections that
    /// use the same folder and settings.
    /// </summary>
    [CollectionDefinition("MainWindow", DisableParallelization = true)]
    public class MainWindowCollection { }

    /// <summary>
    /// The jobs of the main window and the connection dialog, with the program's own data folder
    /// moved aside for the run. Needs an X display, the warehouse stand-in (PGPORT) and the
    /// web-functions stand-in (update feed in its data folder).
    /// </summary>
    [Collection("MainWindow")]
    public class MainWindowTests : IDisposable
    {
        static readonly string appData = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "PelnoDor");
        static readonly string appDataAside = appData + ".mainwindowtests";
        /// <summary>
        /// The feed file lives in the folder named by PD_FUNCTIONS_DATA, with a default when that
        /// variable is unset.
        /// </summary>
        static readonly string feed = Path.Combine(Environment.GetEnvironmentVariable("PD_FUNCTIONS_DATA") ?? "/tmp/pelnodor-functions", "update.json");
        /// <summary>
        /// xUnit creates a new instance for each test, so the feed text is captured before every
        /// test and written back in Dispose.
        /// </summary>
        readonly string feedSaved = File.Exists(feed) ? File.ReadAllText(feed) : null;
        readonly List<string> seen = new List<string>();

        public MainWindowTests()
        {
            // An aside folder that already exists is kept, and the current folder is left in
            // place; Dispose later deletes the current folder and restores the aside one.
            if (Directory.Exists(appData) && !Directory.Exists(appDataAside))
                Directory.Move(appData, appDataAside);
            // With checks off, no update dialog appears unless a test enables it. Matching the
            // stored version to the current one hides the changelog on start.
            Config.SetString("CheckForUpdates", "None");
            Config.SetString("PreviousExecutionVersion", Utils.GetVersion());
        }

        public void Dispose()
        {
            if (feedSaved != null)
                File.WriteAllText(feed, feedSaved);
            FormMain.darkMode = false;
            if (Directory.Exists(appDataAside))
            {
                // Whatever a test wrote to the data folder is deleted before the saved folder
                // returns.
                if (Directory.Exists(appData))
                    Directory.Delete(appData, true);
                Directory.Move(appDataAside, appData);
            }
        }

        /// <summary>
        /// Reads a field by name from the form's runtime type, including private fields.
        /// </summary>
        static T Get<T>(object form, string name) =>
            (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(form);

        /// <summary>
        /// The feed is JSON with a Version and an installer link; only Version is varied by the
        /// tests.
        /// </summary>
        static void WriteFeed(string version) =>
            File.WriteAllText(feed, "{\"Version\":\"" + version + "\",\"InstallerUrl\":\"https://functions.example/downloads/PelnoDorSetup.exe\"}");

        /// <summary>
        /// Runs the action while a timer answers every dialog it opens: `answer` gets each one
        /// (its type name and, for a message box, its text are recorded in `seen`) and the button
        /// whose text starts with the returned word is clicked; null closes the dialog.
        /// </summary>
        void Answering(Action action, Func<Form, string> answer = null)
        {
            // Each form is handled at most once, even though it may stay open across several
            // ticks.
            HashSet<Form> done = new HashSet<Form>();
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                {
                    // Only visible modal forms are answered; the main window and modeless children
                    // are skipped.
                    if (!f.Modal || !f.Visible || done.Contains(f))
                        continue;
                    done.Add(f);
                    // The recorded text joins the string fields declared on the form's own type,
                    // which for a message box includes its message.
                    string text = string.Join(" ", f.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance)
                        .Where(x => x.FieldType == typeof(string) && x.DeclaringType == f.GetType()).Select(x => x.GetValue(f)));
                    seen.Add(f.GetType().Name + ": " + text);
                    // Without an answer from the caller, message boxes get OK and every other form
                    // is closed.
                    string word = answer?.Invoke(f) ?? (f.GetType().Name.Contains("MessageBox") ? "OK" : null);
                    // The button is matched by the start of its text, so "Yes" also matches a
                    // button labelled "Yes, delete"; AllControls searches nested panels too.
                    Button b = word == null ? null : AllControls(f).OfType<Button>().FirstOrDefault(x => x.Visible && x.Text.StartsWith(word));
                    // Answered from the message loop, not inside Tick, so that a dialog it opens is answered too.
                    f.BeginInvoke((Action)(() => { if (b != null) b.PerformClick(); else f.Close(); }));
                }
            };
            timer.Start();
            // The timer is stopped and disposed even when the action throws, so no handler runs
            // into the next test.
            try { action(); }
            finally { timer.Stop(); timer.Dispose(); }
        }

        /// <summary>
        /// Returns every descendant control, each followed by its own children, depth first.
        /// </summary>
        static IEnumerable<Control> AllControls(Control c) =>
            c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(AllControls(x)));

        /// <summary>
        /// Returns once the condition holds or the time runs out, without failing; callers assert
        /// afterwards.
        /// </summary>
        static void Pump(Func<bool> until, int seconds = 30)
        {
            Stopwatch w = Stopwatch.StartNew();
            while (!until() && w.Elapsed < TimeSpan.FromSeconds(seconds))
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
        }

        /// <summary>
        /// Shows the main window as Program does; its Load ends in the connect dialog, closed here.
        /// </summary>
        FormMain ShowMain(Func<Form, string> answer = null)
        {
            FormMain main = new FormMain();
            // Show runs inside Answering because the form's Load opens the connect dialog, which
            // would otherwise block.
            Answering(() => main.Show(), answer);
            return main;
        }

        [Fact]
        public void StartShowsVersionTitleChangelogOnceAndConnectDialog()
        {
            // An older stored version makes the start show the changelog before the connect
            // dialog. The second start then sees the current version and shows only the connect
            // dialog.
            Config.SetString("PreviousExecutionVersion", "0.9");
            FormMain main = ShowMain();
            Assert.Equal("PelnoDor " + Utils.GetVersion(), main.Text);
            Assert.Equal(new[] { "FormChangeLog", "FormSetUpConn" }, seen.Select(s => s.Split(':')[0]));
            main.Close();

            seen.Clear();
            ShowMain().Close();
            Assert.Equal(new[] { "FormSetUpConn" }, seen.Select(s => s.Split(':')[0]));
        }

        [Fact]
        public void AutomaticUpdateCheckFollowsItsInterval()
        {
            WriteFeed("99.0.0.0");
            Config.SetString("CheckForUpdates", "Daily");
            // A check recorded today is within the daily interval, so no updater should open.
            Config.SetDate("LastUpdateCheck", DateTime.Today);
            ShowMain().Close();
            Assert.DoesNotContain(seen, s => s.StartsWith("FormUpdater"));

            // A day later the feed is asked: a newer version is offered, declined, and the date kept.
            Config.SetDate("LastUpdateCheck", DateTime.Today.AddDays(-1));
            // The newer version is declined with No, and the check date still moves to today.
            ShowMain(f => f is FormUpdater ? "No" : null).Close();
            Assert.Contains(seen, s => s.StartsWith("FormUpdater"));
            Assert.Equal(DateTime.Today, Config.GetDate("LastUpdateCheck"));

            // The same version is not offered.
            seen.Clear();
            WriteFeed(Utils.GetVersion());
            Config.SetDate("LastUpdateCheck", DateTime.Today.AddDays(-1));
            ShowMain().Close();
            Assert.DoesNotContain(seen, s => s.StartsWith("FormUpdater"));
            Assert.Equal(DateTime.Today, Config.GetDate("LastUpdateCheck"));

            // An interval handed to the dialog is the one it shows and keeps.
            using (var updater = new FormUpdater(false, "Weekly"))
                Assert.Equal("Weekly", Get<ComboBox>(updater, "comboAutoCheck").Text);
            Assert.Equal("Weekly", Config.GetString("CheckForUpdates", ""));
        }

        [Theory]
        [InlineData("99.0.0.0", true)]
        [InlineData(null, false)]
        public void CheckForUpdatesAsksTheFeed(string version, bool offered)
        {
            // With a null version the feed holds the running version, so nothing is offered and
            // the Yes button stays hidden.
            WriteFeed(version ?? Utils.GetVersion());
            FormMain main = ShowMain();
            bool yesShown = false;
            Answering(() => Get<ToolStripMenuItem>(main, "checkForUpdatesToolStripMenuItem").PerformClick(),
                f => { yesShown = Get<Button>(f, "buttonYes").Visible; return offered ? "No" : "OK"; });
            Assert.Equal(offered, yesShown);
            main.Close();
        }

        [Fact]
        public void ConnectionIsCreatedSelectedClearedAndDeleted()
        {
            FormSetUpConn dlg = new FormSetUpConn();
            dlg.Show();
            string name = "Test " + Guid.NewGuid().ToString("N");
            Get<TextBox>(dlg, "textName").Text = name;
            Get<TextBox>(dlg, "textServer").Text = "localhost";
            Get<RadioButton>(dlg, "radioCredentials").Checked = true;
            Get<TextBox>(dlg, "textUsername").Text = "DEMO_USER";
            Get<TextBox>(dlg, "textPassword").Text = "Demo-2024";
            // Confirmation prompts are answered Yes and all other messages OK.
            Answering(() => Get<Button>(dlg, "buttonCreateOrUpdate").PerformClick(), f => f.Text == "Confirmation required" ? "Yes" : "OK");
            Assert.Contains(seen, s => s.Contains("Connection succeeded"));
            // The stored credential decrypts back to the typed password.
            Assert.Equal("Demo-2024", Cripto.Decrypt(CredentialManager.ReadPassword("d4s", "pelnodor.com", name), ""));

            // Selecting fills the fields and leaves Create disabled; Clear empties them.
            ListBox list = Get<ListBox>(dlg, "listConnections");
            Assert.Equal(name, list.SelectedItem);
            // After creation the new connection is selected, and Create stays disabled until a
            // field changes.
            Assert.False(Get<Button>(dlg, "buttonCreateOrUpdate").Enabled);
            Get<Button>(dlg, "buttonClearFields").PerformClick();
            Assert.Equal("", Get<TextBox>(dlg, "textName").Text);
            dlg.LoadConnStrings(name);
            Assert.Equal("DEMO_USER", Get<TextBox>(dlg, "textUsername").Text);

            Answering(() => Get<Button>(dlg, "buttonDelete").PerformClick(), f => "Yes");
            Assert.Empty(list.Items);
            // Deleting the connection also removes its stored password, which then reads as an
            // empty string.
            Assert.Equal("", CredentialManager.ReadPassword("d4s", "pelnodor.com", name));
            dlg.Close();
        }

        [Fact]
        public void ConnectionMistakesAreRefused()
        {
            FormSetUpConn dlg = new FormSetUpConn();
            dlg.Show();
            Button create = Get<Button>(dlg, "buttonCreateOrUpdate");
            // Each click fills in one more field, so each refusal message appears in turn, ending
            // with a failed test of the wrong password.
            Answering(() =>
            {
                create.PerformClick();
                Get<TextBox>(dlg, "textName").Text = "Mistakes";
                create.PerformClick();
                Get<TextBox>(dlg, "textServer").Text = "localhost";
                create.PerformClick();
                Get<RadioButton>(dlg, "radioCredentials").Checked = true;
                Get<TextBox>(dlg, "textUsername").Text = "DEMO_USER";
                create.PerformClick();
                Get<TextBox>(dlg, "textPassword").Text = "wrong";
                create.PerformClick();
            }, f => f.Text == "Confirmation required" ? "Yes" : "OK");
            string all = string.Join("\n", seen);
            foreach (string message in new[] { "Please specify name.", "Please specify Snowflake Server.", "Please specify Authentication Type.", "Please specify Username and Password.", "Connection test failed" })
                Assert.Contains(message, all);
            // None of the refused attempts saves a connection.
            Assert.Empty(Get<ListBox>(dlg, "listConnections").Items);
            dlg.Close();
        }

        [Fact]
        public void DriverCheckWarnsOnlyWithoutTheRegistryValue()
        {
            FormSetUpConn dlg = new FormSetUpConn();
            Answering(() => { dlg.Show(); Application.DoEvents(); });
            Assert.False(Get<Label>(dlg, "labelWarning").Visible);
            Assert.Empty(seen);
            dlg.Close();

            // Opening the key for writing needs write access to the machine part of the registry.
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\ODBC\ODBCINST.INI\ODBC Drivers", true))
            {
                key.DeleteValue("SnowflakeDSIIDriver");
                try
                {
                    dlg = new FormSetUpConn();
                    // The warning comes up after Show, so the loop is pumped for up to five
                    // seconds until it is recorded.
                    Answering(() => { dlg.Show(); Pump(() => seen.Count > 0, 5); });
                    Assert.True(Get<Label>(dlg, "labelWarning").Visible);
                    Assert.Contains(seen, s => s.Contains("ODBC driver could not be found"));
                    dlg.Close();
                }
                finally
                {
                    // The driver value is written back even if an assertion fails, so later tests
                    // find the driver.
                    key.SetValue("SnowflakeDSIIDriver", "Installed");
                }
            }
        }

        [Fact]
        public void ConnectIsRefusedWithoutLicenceService()
        {
            // A saved connection is needed so that Connect has something selected to use.
            new ConnectionStrings { connectionStrings = { new ConnectionString { Name = "Demo", Server = "localhost", Username = "DEMO_USER", Password = "" } } }.SaveConnStrings();
            FormSetUpConn dlg = new FormSetUpConn();
            dlg.Show();
            Answering(() => Get<Button>(dlg, "buttonConnect").PerformClick());
            Assert.NotEqual(DialogResult.OK, dlg.DialogResult);
            Assert.Null(dlg.MyConnectionString);
            // Exactly one message is shown, and the dialog neither closes with OK nor hands out a
            // connection string.
            Assert.Single(seen);
            dlg.Close();
        }

        [Fact]
        public void WindowMenuConnectStateHelpShortcutAndProgressCancel()
        {
            string port = Environment.GetEnvironmentVariable("PGPORT") ?? "54329";
            LicensingStatus license = new LicensingStatus { Ds2 = "Driver={SnowflakeDSIIDriver};Server=<server>;Port=" + port + ";Database=<database>;Uid=<username>;Pwd=<password>;" };
            ConnectionString cs = new ConnectionString { Name = "Demo", Server = "localhost", Database = "", Username = "DEMO_USER", Password = Cripto.Encrypt("Demo-2024", ""), Role = "", Warehouse = "" };
            SnowflakeConnection sc = new SnowflakeConnection(cs.GetConnectionString(license), 30);
            string error = "";
            Assert.True(sc.Connect(ref error), error);
            // Favorites are stored under the account and role, so the role is read from a live
            // connection first.
            AllFavorites.Write("localhost", sc.GetCurrentRole(), new List<Favorite> { new Favorite { Database = "DEMO_DB", Schema = "SALES" } });
            sc.Disconnect();

            FormMain main = ShowMain();
            ToolStripMenuItem help = Get<ToolStripMenuItem>(main, "viewHelpToolStripMenuItem");
            ToolStripMenuItem window = Get<ToolStripMenuItem>(main, "windowMenuItem");
            Answering(() => main.GenerateSQLWindow(cs, license));
            FormConn conn = main.MdiChildren.OfType<FormConn>().Single();
            Pump(() => !main.BackgroundTaskIsRunning && !main.GetProgressVisible(), 60);
            // While a connection window is open, the Help item has no shortcut; F1 comes back once
            // the window closes.
            Assert.Equal(Keys.None, help.ShortcutKeys);

            window.ShowDropDown();
            Assert.Contains(window.DropDownItems.Cast<ToolStripItem>(), i => i.Text == conn.Text && i.Image != null);
            window.HideDropDown();

            // The shared bar shows progress; its Cancel reaches both the bar and FormConn's loops.
            Assert.True(main.SetProgressStatus(3, 8, "Reading"));
            Pump(() => main.GetProgressVisible(), 5);
            Assert.Equal("37% Reading...", Get<ToolStripLabel>(main, "MainStatus").Text);
            // The cancel confirmation is answered Yes; after that, further progress updates return
            // false.
            Answering(() => Get<ToolStripButton>(main, "buttonCancel").PerformClick(), f => "Yes");
            Assert.True(main.BackgroundTaskCancelRequested);
            Assert.False(main.SetProgressStatus(4, 8, "Reading"));
            Pump(() => !main.GetProgressVisible(), 5);
            Assert.False(main.GetProgressVisible());

            Answering(() => conn.Close());
            Assert.Equal(Keys.F1, help.ShortcutKeys);
            main.Close();
        }

        [Theory]
        [InlineData("requestSupport", "FormRequestSupport")]
        [InlineData("softwareChangelogToolStripMenuItem", "FormChangeLog")]
        [InlineData("aboutPelnoDor", "FormAbout")]
        [InlineData("manageSubscription", "FormManageSubscription")]
        public void HelpMenuOpensItsDialog(string item, string dialog)
        {
            FormMain main = ShowMain();
            seen.Clear();
            Answering(() => Get<ToolStripMenuItem>(main, item).PerformClick());
            // Only the first form recorded counts, since a dialog may open further ones.
            Assert.Equal(dialog, seen.First().Split(':')[0]);
            main.Close();
        }

        [Fact]
        public void FeedbackIsHandedToTheMailProgram()
        {
            // DesktopOpener records the address handed to the desktop instead of opening a mail
            // program.
            using (var desktop = new DesktopOpener())
            {
                FormMain main = ShowMain();
                seen.Clear();
                Answering(() => Get<ToolStripMenuItem>(main, "requestSupport").PerformClick(), f =>
                {
                    if (f is FormRequestSupport)
                    {
                        Get<TextBox>(f, "textMessage").Text = "Hello support";
                        return "Send";
                    }
                    // A message means the mail was not handed over; the dialog is given up.
                    Application.OpenForms.OfType<FormRequestSupport>().Single().DialogResult = DialogResult.Cancel;
                    return "OK";
                });
                // One recorded form means only the support dialog appeared and no error message
                // followed.
                Assert.Single(seen);
                Pump(() => desktop.Opened != "", 20);
                Assert.StartsWith("mailto:info@vendor.example?subject=PelnoDor", desktop.Opened);
                Assert.Contains("&body=Hello%20support", desktop.Opened);
                main.Close();
            }
        }

        [Fact]
        public void DarkModeIsKeptAcrossRuns()
        {
            FormMain main = ShowMain();
            Get<ToolStripMenuItem>(main, "toggleDarkMode").PerformClick();
            main.Close();

            main = new FormMain();
            // A new main window reads the saved choice, and its menu renderer switches to the
            // custom colour table.
            Assert.True(FormMain.darkMode);
            Assert.IsType<CustomColorTable>(((ToolStripProfessionalRenderer)Get<MenuStrip>(main, "mainMenuStrip").Renderer).ColorTable);
            main.Dispose();
        }

        [Fact]
        public void RestoreDefaultValuesClearsEachStore()
        {
            // Each store that the restore should clear is filled first: connections, favorites,
            // four folders, the repositories file and a saved password.
            new ConnectionStrings { connectionStrings = { new ConnectionString { Name = "Restore", Server = "localhost", Username = "U", Password = "secret" } } }.SaveConnStrings();
            AllFavorites.Write("localhost", "PUBLIC", new List<Favorite> { new Favorite { Database = "DEMO_DB", Schema = "SALES" } });
            foreach (string folder in new[] { "Session", "ChatSession", "Cache", "Scans" })
                Directory.CreateDirectory(Path.Combine(appData, folder));
            File.WriteAllText(Path.Combine(appData, "repositories.json"), "[]");
            CredentialManager.SavePassword("d4s", "pelnodor.com", "Restore", "U", "secret");

            FormMain main = ShowMain();
            seen.Clear();
            Answering(() => Get<ToolStripMenuItem>(main, "restoreDefaultValuesToolStripMenuItem").PerformClick(), f =>
            {
                if (f is FormRestoreValues)
                    Get<CheckBox>(f, "checkBoxAll").Checked = true;
                // The restore form gets Apply with every box checked, the final report gets OK,
                // and all confirmations get Yes.
                return f is FormRestoreValues ? "Apply" : f.Text == "Restoring default values" ? "OK" : "Yes";
            });
            string results = seen.Last();
            // Splitting the last recorded report on ": OK" gives one more piece than there are
            // matches, so seven stores reported OK.
            Assert.Equal(7, results.Split(new[] { ": OK" }, StringSplitOptions.None).Length - 1);
            Assert.Empty(Directory.GetFileSystemEntries(appData));
            Assert.Equal("", CredentialManager.ReadPassword("d4s", "pelnodor.com", "Restore"));
            main.Dispose();
        }
    }
}
