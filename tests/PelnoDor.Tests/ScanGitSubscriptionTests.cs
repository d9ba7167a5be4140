/*
 * Drives whole windows end to end through their private controls and handlers: model scanning
 * (upload pictures, group recognized texts, import tables into a MindFusion diagram, close the
 * session), source control over Git (init, remote, commit, sync, branches, clone, deletion),
 * subscription management (search, pin, contact, lists, adoption, membership) and DDL tracking in
 * a shared SQL window. Dialogs answers modal windows from a UI-thread timer, while Field, Call and
 * Click reach members by name through reflection, so renaming a control or handler breaks these
 * tests. Random tags keep runs apart, and the settings files that a test changes are restored in
 * finally.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using MindFusion.Diagramming;
using MindFusion.Diagramming.WinForms;
using PelnoDor;
using Xunit;

namespace PelnoDor.Tests
{
    /// <summary>
    /// Answers the modal dialogs a job opens, from a timer on the UI thread: message boxes get Yes
    /// (their texts are kept), other dialogs go to the test's handler.
    /// </summary>
    sealed class Dialogs : IDisposable
    {
        /// <summary>
        /// This is a Windows Forms timer, so Tick runs on the UI thread only while messages are
        /// pumped, either by the modal loop of an open dialog or by WaitFor; a dialog waits about
        /// 100 ms before it is answered.
        /// </summary>
        readonly Timer timer = new Timer { Interval = 100 };
        /// <summary>
        /// Texts of the message boxes answered, in the order they appeared; the tests assert on
        /// them.
        /// </summary>
        public readonly List<string> Messages = new List<string>();
        /// <summary>
        /// By default other dialogs are left open; the timer ignores the value that the handler
        /// returns.
        /// </summary>
        public Func<Form, bool> Handler = f => false;

        public Dialogs()
        {
            timer.Tick += (s, e) =>
            {
                // Only visible modal forms still without a result are handled. ToList copies the
                // set first, because answering or closing a form changes Application.OpenForms
                // while the loop runs.
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible && f.DialogResult == DialogResult.None).ToList())
                {
                    // A message box is recognized by its non-public msgbox_text field, read
                    // through reflection; forms without that field go to Handler.
                    FieldInfo text = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                    if (text != null)
                    {
                        Messages.Add((string)text.GetValue(f));
                        // Setting DialogResult on a modal form ends its ShowDialog, so the code
                        // that opened the box continues as if Yes had been pressed.
                        f.DialogResult = DialogResult.Yes;
                    }
                    else
                    {
                        // Handler is called again on every tick while the form stays open and
                        // unanswered, so a handler that does nothing for a form keeps being
                        // retried.
                        Handler(f);
                    }
                }
            };
            timer.Start();
        }

        /// <summary>
        /// Pumps the message loop so timers and asynchronous completions can run, polling done
        /// every 20 ms for up to seconds; on timeout the assertion lists the messages seen so far.
        /// </summary>
        public void WaitFor(Func<bool> done, int seconds = 60)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!done() && watch.Elapsed < TimeSpan.FromSeconds(seconds))
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
            Assert.True(done(), "Timed out; messages: " + string.Join(" | ", Messages));
        }

        public void Dispose()
        {
            timer.Dispose();
        }
    }

    public class ScanGitSubscriptionTests
    {
        static T Field<T>(object obj, string name)
        {
            // Walks from the runtime type up through its base types, so fields declared in a base
            // class, such as controls of an inherited dialog, are also found.
            for (Type t = obj.GetType(); ; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public);
                if (f != null)
                    return (T)f.GetValue(obj);
            }
        }

        static object Call(object obj, string name, params object[] args)
        {
            MethodInfo m = obj.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public);
            // With no arguments and a two-parameter method, the call is treated as an event
            // handler and receives the object itself and EventArgs.Empty; otherwise args are
            // passed as given, as for the mouse handlers.
            return m.Invoke(obj, args.Length == 0 && m.GetParameters().Length == 2 ? new object[] { obj, EventArgs.Empty } : args);
        }

        static void Click(Form form, string button)
        {
            // PerformClick raises the button's Click as a user click would, running its handler
            // before returning.
            Field<Button>(form, button).PerformClick();
        }

        /// <summary>
        /// Port of the local warehouse, taken from PGPORT or a fixed default.
        /// </summary>
        static string Port => Environment.GetEnvironmentVariable("PGPORT") ?? "54329";

        #region Scan Data Model

        // A picture of table definitions, as a user photographs a model drawn on a board.
        static string Picture(string folder, string name, params string[][] tables)
        {
            using (var bitmap = new Bitmap(1200, 320))
            using (Graphics g = Graphics.FromImage(bitmap))
            using (var font = new Font(FontFamily.GenericSansSerif, 30))
            {
                g.Clear(Color.White);
                for (int t = 0; t < tables.Length; t++)
                    for (int l = 0; l < tables[t].Length; l++)
                        g.DrawString(tables[t][l], font, Brushes.Black, 30 + 650 * t, 30 + 60 * l);
                string file = Path.Combine(folder, name);
                bitmap.Save(file, ImageFormat.Png);
                return file;
            }
        }

        // The upload dialog opens in the remembered picture folder: a folder of the test's own.
        static string PictureFolder()
        {
            // A six-character random suffix keeps the folders of repeated or parallel runs apart.
            string folder = Path.Combine(Path.GetTempPath(), "pelnodor-pictures-" + Guid.NewGuid().ToString("N").Substring(0, 6));
            Directory.CreateDirectory(folder);
            Config.SetString("imagePath", folder);
            return folder;
        }

        [Fact]
        public void ScanDataModelUploadsPicturesAndImportsTheirTablesIntoTheErd()
        {
            string folder = PictureFolder();
            // The tag goes into the picture file names and the username, so each run gets its own
            // scan session.
            string tag = Guid.NewGuid().ToString("N").Substring(0, 6);
            // Each picture holds two tables, a name line followed by column lines: the first gives
            // CUSTOMERS and ORDERS, the second PRODUCTS and BUS_TIMETABLE.
            string first = Picture(folder, "model" + tag + "a.png", new[] { "CUSTOMERS", "ID NUMBER", "NAME VARCHAR" }, new[] { "ORDERS", "ID NUMBER", "TOTAL NUMBER" });
            string second = Picture(folder, "model" + tag + "b.png", new[] { "PRODUCTS", "ID NUMBER", "TITLE VARCHAR" }, new[] { "BUS_TIMETABLE", "ID NUMBER", "CITY VARCHAR" });

            // The same cs is given to the second form below, which is how that form resumes this
            // session.
            var cs = new ConnectionString { Name = "Scan", Server = "localhost", Username = "scan" + tag, Database = "DEMO_DB" };
            var sc = new SnowflakeConnection("Driver={SnowflakeDSIIDriver};Server=localhost;Port=" + Port + ";Database=DEMO_DB;Uid=DEMO_USER;Pwd=Demo-2024;", 30);
            var diagram = new Diagram();
            var databases = new ToolStripComboBox { Text = "DEMO_DB" };
            var schemas = new ToolStripComboBox { Text = "PUBLIC" };
            var images = new ImageList();
            images.Images.Add("key", new Bitmap(16, 16));
            images.Images.Add("logicalKey", new Bitmap(16, 16));

            using (var dialogs = new Dialogs())
            using (var scan = new FormScanModel(cs, sc, diagram, new DiagramView { Diagram = diagram }, databases, schemas, new TreeView(),
                       SystemFonts.DefaultFont, images, Cripto.Encrypt("sas", "")))
            {
                var answers = new Queue<string>();
                // Each FormERDNewTable that opens is answered with the next queued button name;
                // with the queue empty it is left open and retried on later ticks.
                dialogs.Handler = f =>
                {
                    if (f is FormERDNewTable && answers.Count > 0)
                        Click(f, answers.Dequeue());
                    return true;
                };
                scan.Show();
                // Right after Show, the form is expected to display its QR image and report zero
                // pictures.
                Assert.NotNull(Field<PictureBox>(scan, "pictureQR").Image);
                Assert.Equal("0", Field<TextBox>(scan, "textNumberOfImages").Text);

                // Pictures arrive as the upload sends them (the phone page does the same); Refresh shows them.
                string session = Field<ScanSessionStatus>(scan, "sss").ScanSession;
                foreach (string file in new[] { first, second })
                {
                    // UploadImage returns a task; WaitFor pumps messages until it completes, and
                    // its result must be true.
                    var upload = ScanSession.UploadImage(session, Image.FromFile(file), Path.GetFileName(file));
                    dialogs.WaitFor(() => upload.IsCompleted);
                    Assert.True(upload.Result);
                }
                // Pictures uploaded this way appear only after Refresh reloads the list, which
                // then holds both.
                Call(scan, "buttonRefresh_Click");
                ListView list = Field<ListView>(scan, "listImages");
                Assert.Equal(2, list.Items.Count);
                Assert.Equal("2", Field<TextBox>(scan, "textNumberOfImages").Text);

                // The first picture: two groups of texts, one a table.
                Field<TabControl>(scan, "tabScan").SelectedTab = Field<TabPage>(scan, "tabImages");
                // Deselecting first makes sure a selection change is raised even when the item was
                // already selected.
                list.Items[0].Selected = false;
                list.Items[0].Selected = true;
                // The picture is processed asynchronously; the test waits until lastIndex records
                // picture 0 as the one shown.
                dialogs.WaitFor(() => Field<int>(scan, "lastIndex") == 0, 20);
                Assert.NotNull(Field<PictureBox>(scan, "pictureScan").Image);
                ScannedObjects objects = Field<ScannedObjects>(scan, "scannedObjects");
                Assert.Equal(2, objects.items.Count);

                // A large proximity joins both tables into one group; back to the default, two again.
                for (int i = 0; i < 40; i++)
                    Call(scan, "buttonIncrease_Click");
                // After forty presses of Increase, the proximity is wide enough that the 650-pixel
                // gap between the two tables no longer separates them, leaving one group.
                Assert.Single(Field<ScannedObjects>(scan, "scannedObjects").items);
                // Reset replaces the list of groups, which is why scannedObjects is read again
                // afterwards instead of reusing the old reference.
                Call(scan, "buttonResetObjects_Click");
                objects = Field<ScannedObjects>(scan, "scannedObjects");
                Assert.Equal(2, objects.items.Count);

                // A click on a group removes it; dragging a rectangle around its texts draws it again.
                PictureBox picture = Field<PictureBox>(scan, "pictureScan");
                ScanningMap map = Field<ScanningMap>(scan, "scanningMap");
                // px and py scale document coordinates to picture-box pixels by the ratio of
                // control size to docX and docY; a point at half of docX lands at half the box
                // width.
                Func<double, int> px = x => (int)(x * picture.Width / map.docX);
                Func<double, int> py = y => (int)(y * picture.Height / map.docY);
                // Ordered by left edge, the last group is the one drawn on the right, the second
                // table.
                ScannedObject right = objects.items.OrderBy(o => o.x1).Last();
                int cx = px((right.x1 + right.x2) / 2), cy = py((right.y1 + right.y2) / 2);
                // A press and release at the same point, the group's centre, counts as a click and
                // removes that group, leaving one.
                Call(scan, "pictureScan_MouseDown", picture, new MouseEventArgs(MouseButtons.Left, 1, cx, cy, 0));
                Call(scan, "pictureScan_MouseUp", picture, new MouseEventArgs(MouseButtons.Left, 1, cx, cy, 0));
                Assert.Single(objects.items);
                // A drag from 5 pixels above and left of the removed group's corner to 5 pixels
                // below and right of its opposite corner encloses all its texts.
                Call(scan, "pictureScan_MouseDown", picture, new MouseEventArgs(MouseButtons.Left, 1, px(right.x1) - 5, py(right.y1) - 5, 0));
                Call(scan, "pictureScan_MouseMove", picture, new MouseEventArgs(MouseButtons.Left, 1, px(right.x2) + 5, py(right.y2) + 5, 0));
                Call(scan, "pictureScan_MouseUp", picture, new MouseEventArgs(MouseButtons.Left, 1, px(right.x2) + 5, py(right.y2) + 5, 0));
                // The list held in objects now has two groups again.
                Assert.Equal(2, objects.items.Count);

                // Import of the current picture: the first table is skipped, the second one taken.
                answers.Enqueue("buttonScanSkip");
                // The first new-table dialog is skipped and the second confirmed, so of the
                // picture's two tables only ORDERS is imported.
                answers.Enqueue("buttonOK");
                Call(scan, "buttonImportCurrent_Click");
                Assert.Contains("1 table was imported.", dialogs.Messages);
                // Captions may carry a " (new)" suffix, which is removed before comparing.
                Assert.Equal(new[] { "ORDERS" }, diagram.Nodes.OfType<TableNode>().Select(t => t.CaptionPlainText.Replace(" (new)", "")));

                // Import of the selected (second) picture: OK to all takes both tables.
                list.Items[1].Checked = true;
                // Checking the second item marks it for Import Selected, and one OK to all answers
                // every table of that picture.
                answers.Enqueue("buttonOkToAll");
                Call(scan, "buttonImportSelected_Click");
                Assert.Contains("2 tables were imported.", dialogs.Messages);
                // Names are sorted because the order of nodes in the diagram is not part of the
                // check.
                Assert.Equal(new[] { "BUS_TIMETABLE", "ORDERS", "PRODUCTS" }, diagram.Nodes.OfType<TableNode>().Select(t => t.CaptionPlainText.Replace(" (new)", "")).OrderBy(n => n));

                // Closing keeps the groups with the pictures; opening again resumes the session.
                Call(scan, "buttonClose_Click");
                // Close stores the groups with the session, so the details row's SCANNED_OBJECTS
                // holds JSON with an items property.
                Assert.Contains("\"items\"", ScanSession.ReadDetails(session).Rows[0]["SCANNED_OBJECTS"].ToString());
            }
            using (var dialogs = new Dialogs())
            using (var scan = new FormScanModel(cs, sc, diagram, new DiagramView { Diagram = diagram }, databases, schemas, new TreeView(),
                       SystemFonts.DefaultFont, images, Cripto.Encrypt("sas", "")))
            {
                scan.Show();
                string session = Field<ScanSessionStatus>(scan, "sss").ScanSession;
                ListView list = Field<ListView>(scan, "listImages");
                // A new form for the same user resumes the session, listing both pictures again.
                Assert.Equal(2, list.Items.Count);

                // Select all and delete, then close the session.
                Call(scan, "buttonToggle_Click");
                // Toggle selects every item and Delete removes the selected ones, bringing the
                // count to 0.
                Call(scan, "buttonDelete_Click");
                Assert.Empty(list.Items);
                Assert.Equal("0", Field<TextBox>(scan, "textNumberOfImages").Text);
                Call(scan, "buttonCloseSession_Click");
                Assert.Contains("Session closed.", dialogs.Messages);
                // A session opened after closing has a different identifier; the account for it is
                // derived from the server name.
                Assert.NotEqual(session, ScanSession.OpenSession(Utils.GetAccountFromServer(cs.Server), cs.Username).ScanSession);
            }
        }

        // Text copied in place of a picture is not uploaded.
        [Fact]
        public void PasteWithoutAPictureOnTheClipboardIsRefused()
        {
            var cs = new ConnectionString { Name = "Paste", Server = "localhost", Username = "paste" + Guid.NewGuid().ToString("N").Substring(0, 6), Database = "DEMO_DB" };
            var sc = new SnowflakeConnection("Driver={SnowflakeDSIIDriver};Server=localhost;Port=" + Port + ";Database=DEMO_DB;Uid=DEMO_USER;Pwd=Demo-2024;", 30);
            var diagram = new Diagram();
            using (var dialogs = new Dialogs())
            using (var scan = new FormScanModel(cs, sc, diagram, new DiagramView { Diagram = diagram }, new ToolStripComboBox(), new ToolStripComboBox(), new TreeView(),
                       SystemFonts.DefaultFont, new ImageList(), Cripto.Encrypt("sas", "")))
            {
                // Any dialog other than a message box is simply closed.
                dialogs.Handler = f => { f.Close(); return true; };
                scan.Show();

                // The clipboard now holds only text, so the single message recorded is the refusal
                // and the count stays at 0.
                Clipboard.SetText("CUSTOMERS ID NUMBER");
                Call(scan, "buttonPaste_Click");
                Assert.Equal(new[] { "The clipboard does not contain an image." }, dialogs.Messages);
                Assert.Equal("0", Field<TextBox>(scan, "textNumberOfImages").Text);
            }
        }

        // A file that is no picture fails to upload and leaves the dialog usable.
        [Fact]
        public void UploadOfAFileThatIsNoPictureFailsAndEndsProcessing()
        {
            // Kept out of the folder the dialog opens in, whose pictures Mono's dialog would make thumbnails of.
            PictureFolder();
            // The file has a .jpg name but text content, so it looks like a picture only by its
            // extension.
            string notes = Path.Combine(Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "pelnodor-notes-" + Guid.NewGuid().ToString("N"))).FullName, "notes.jpg");
            File.WriteAllText(notes, "not a picture");
            var cs = new ConnectionString { Name = "Upload", Server = "localhost", Username = "upload" + Guid.NewGuid().ToString("N").Substring(0, 6), Database = "DEMO_DB" };
            var sc = new SnowflakeConnection("Driver={SnowflakeDSIIDriver};Server=localhost;Port=" + Port + ";Database=DEMO_DB;Uid=DEMO_USER;Pwd=Demo-2024;", 30);
            var diagram = new Diagram();
            using (var dialogs = new Dialogs())
            using (var scan = new FormScanModel(cs, sc, diagram, new DiagramView { Diagram = diagram }, new ToolStripComboBox(), new ToolStripComboBox(), new TreeView(),
                       SystemFonts.DefaultFont, new ImageList(), Cripto.Encrypt("sas", "")))
            {
                // The file is typed into the open dialog and opened.
                OpenFileDialog open = Field<OpenFileDialog>(scan, "openImage");
                // The handler types the path into the open-file dialog through its non-public
                // fileNameComboBox and openSaveButton, which the dialog class in use provides.
                dialogs.Handler = f =>
                {
                    Field<ComboBox>(open, "fileNameComboBox").Text = notes;
                    Field<Button>(open, "openSaveButton").PerformClick();
                    return true;
                };
                scan.Show();
                Call(scan, "buttonUpload_Click");
                // The failure is reported once; afterwards the desktop group is enabled again and
                // the processing label hidden.
                Assert.Equal(new[] { "Failed to upload files." }, dialogs.Messages);
                Assert.True(Field<GroupBox>(scan, "groupDesktop").Enabled);
                Assert.False(Field<Label>(scan, "labelProcessing").Visible);
            }
        }

        #endregion

        #region Source Control

        [Fact]
        public void SourceControlKeepsTheServerScriptsInGitAndSyncsThemWithTheRemote()
        {
            string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
            string server = "git" + tag + ".snowflakecomputing.com";
            string remote = Path.Combine(Path.GetTempPath(), "pelnodor-remote-" + tag + ".git");
            // A bare repository serves as the remote, which Git reaches through a file URL without
            // any network.
            LibGit2Sharp.Repository.Init(remote, true);
            string url = "file://" + remote;

            using (var dialogs = new Dialogs())
            using (var form = new FormSourceControl(server))
            {
                var inputs = new Queue<string>();
                dialogs.Handler = f =>
                {
                    if (f is FormEnterCredentials)
                    {
                        Field<TextBox>(f, "textUsername").Text = "git" + tag;
                        Field<TextBox>(f, "textPassword").Text = "secret";
                    }
                    else if (f is FormInputBox)
                        Field<TextBox>(f, "textInput").Text = inputs.Dequeue();
                    Click(f, "buttonOK");
                    return true;
                };
                form.Show();
                string folder = Field<TextBox>(form, "textLocalRepo").Text;
                // The local folder defaults to Repositories under the personal folder, named after
                // the server's first label, here git followed by the tag.
                Assert.Equal(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Repositories", "git" + tag), folder);
                Assert.True(Field<Button>(form, "buttonInit").Enabled);

                // Init creates the repository with a README.md and announces it in a message box.
                Call(form, "buttonInit_Click");
                Assert.Contains("Repository was initialized.", dialogs.Messages);
                Assert.True(File.Exists(Path.Combine(folder, "README.md")));

                // The remote is typed; its credentials are asked once and kept in the credential store.
                Field<TextBox>(form, "textRemoteRepo").Text = url;
                // Leaving the remote box asks for credentials; the handler fills both fields, and
                // ReadCredentials afterwards finds them stored for that URL.
                Call(form, "textRemoteRepo_Leave");
                Assert.True(new Repo().ReadCredentials(url));
                // Connect ties the local master branch to the remote.
                Call(form, "buttonConnect_Click");
                Assert.Contains("Branch 'master' is now connected to remote repository.", dialogs.Messages);

                File.WriteAllText(Path.Combine(folder, "orders.sql"), "create table ORDERS (ID NUMBER);");
                // Refresh detects the new file and enables Commit; the commit message is taken
                // from the input queue.
                Call(form, "buttonRefresh_Click");
                Assert.True(Field<Button>(form, "buttonCommit").Enabled);
                inputs.Enqueue("Orders table");
                Call(form, "buttonCommit_Click");
                Assert.Contains("Commit completed.", dialogs.Messages);

                // Sync pushes to the bare remote, whose master tip must then carry the commit
                // message.
                Call(form, "buttonSync_Click");
                Assert.Contains("Sync completed.", dialogs.Messages);
                using (var bare = new LibGit2Sharp.Repository(remote))
                    Assert.Equal("Orders table", bare.Branches["master"].Tip.MessageShort);

                // Branches: create, switch, delete (not the current one).
                inputs.Enqueue("feature");
                // The branch name comes from the queue; selecting a branch in the combo box checks
                // it out, as GetBranch on a fresh Repo confirms.
                Call(form, "buttonCreateBranch_Click");
                ComboBox branches = Field<ComboBox>(form, "comboBranch");
                Assert.Contains("feature", branches.Items.Cast<string>());
                branches.SelectedItem = "feature";
                Assert.Equal("feature", new Repo { LocalRepo = folder }.GetBranch());
                // Back on master, delete asks for the name and removes feature, leaving master as
                // the only branch.
                branches.SelectedItem = "master";
                inputs.Enqueue("feature");
                Call(form, "buttonDelBranch_Click");
                Assert.Equal(new[] { "master" }, new Repo { LocalRepo = folder }.GetListOfBranches());
            }

            // Clone: another server, whose folder is pointed elsewhere, takes the remote.
            string cloneServer = "clone" + tag + ".snowflakecomputing.com";
            // A second server gets its own default folder, which the folder browser then
            // redirects.
            using (var dialogs = new Dialogs())
            using (var form = new FormSourceControl(cloneServer))
            {
                string elsewhere = Path.Combine(Path.GetTempPath(), "pelnodor-clone-" + tag);
                Directory.CreateDirectory(elsewhere);
                // The only dialog here is the folder browser: its SelectedPath is set on the field
                // the form reads, then it is closed with OK.
                dialogs.Handler = f =>
                {
                    Field<FolderBrowserDialog>(form, "folderBrowserGit").SelectedPath = elsewhere;
                    f.DialogResult = DialogResult.OK;
                    return true;
                };
                form.Show();
                Call(form, "buttonChangeLocation_Click");
                Assert.Equal(elsewhere, Field<TextBox>(form, "textLocalRepo").Text);
                Field<TextBox>(form, "textRemoteRepo").Text = url;
                // Clone fills the chosen folder from the remote, bringing the orders.sql committed
                // above.
                Call(form, "buttonClone_Click");
                Assert.Contains("Remote Repository Clone completed.", dialogs.Messages);
                Assert.True(File.Exists(Path.Combine(elsewhere, "orders.sql")));
            }
        }

        /// <summary>
        /// readlink from libc resolves each /proc/self/fd entry to the path it refers to, which
        /// ties this check to Linux.
        /// </summary>
        [DllImport("libc")]
        static extern int readlink(string path, byte[] buffer, int size);

        // The files under a folder that this process still holds open, as /proc lists them.
        static List<string> OpenFilesUnder(string folder)
        {
            var open = new List<string>();
            foreach (string fd in Directory.GetFiles("/proc/self/fd"))
            {
                var buffer = new byte[4096];
                // readlink does not terminate the text, so only the returned number of bytes is
                // decoded, and a failure gives an empty target.
                int length = readlink(fd, buffer, buffer.Length);
                string target = length > 0 ? Encoding.UTF8.GetString(buffer, 0, length) : "";
                // Appending the separator keeps out sibling folders whose names merely begin with
                // the same text.
                if (target.StartsWith(folder + "/"))
                    open.Add(target);
            }
            return open;
        }

        // A cloned repository whose status was shown: deleting it lets go of its files and drops it from the saved list.
        [Fact]
        public void DeletedRepositoryHoldsNoFilesOpenAndIsNoLongerListed()
        {
            string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
            string server = "deleted" + tag + ".snowflakecomputing.com";
            // The saved repository list is read here and written back in finally, because the test
            // adds an entry and deletes it.
            string stored = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "PelnoDor", "repositories.json");
            string saved = File.Exists(stored) ? File.ReadAllText(stored) : null;
            var source = new Repo { Server = "source", LocalRepo = Path.Combine(Path.GetTempPath(), "pelnodor-source-" + tag) };
            source.GetLocalRepoFolder();
            Assert.True(source.Initialize("tester"));
            try
            {
                var repositories = new Repositories();
                repositories.LoadRepositories();
                // For a server not yet listed, FindOrCreateRepo gives a new entry with its own
                // default local folder.
                Repo repo = repositories.FindOrCreateRepo(server);
                string folder = repo.LocalRepo;
                Assert.True(repo.CloneRepository("file://" + source.LocalRepo, folder));
                // Reading the status opens the repository, so the deletion afterwards must release
                // whatever that left open.
                Assert.Equal("master", repo.GetStatus().headBranch);

                // Deletion must remove the .git folder, leave no descriptor open under the folder
                // and save the list without this server, as a fresh load shows.
                Assert.True(repositories.DeleteRepository(repo));
                Assert.Empty(OpenFilesUnder(folder));
                Assert.False(Directory.Exists(Path.Combine(folder, ".git")));
                var reloaded = new Repositories();
                reloaded.LoadRepositories();
                Assert.Null(reloaded.FindRepo(server));
            }
            finally
            {
                if (saved != null)
                    File.WriteAllText(stored, saved);
                else
                    File.Delete(stored);
            }
        }

        [Fact]
        public void PushWithoutRemoteFails()
        {
            string folder = Path.Combine(Path.GetTempPath(), "pelnodor-alone-" + Guid.NewGuid().ToString("N").Substring(0, 8));
            var repo = new Repo { Server = "alone", LocalRepo = folder };
            repo.GetLocalRepoFolder();
            Assert.True(repo.Initialize("tester"));

            // With no remote configured, sync fails and the head tracks no upstream branch.
            Assert.False(repo.SyncToRemote());
            Assert.False(repo.GetStatus().headIsTracking);
        }

        #endregion

        #region Manage Subscription

        /// <summary>
        /// Data folder of the web functions service, from PD_FUNCTIONS_DATA or a fixed default; its
        /// billing folder holds the subscription records and the pins.
        /// </summary>
        static readonly string billing = Path.Combine(Environment.GetEnvironmentVariable("PD_FUNCTIONS_DATA") ?? "/tmp/pelnodor-functions", "billing");

        [Fact]
        public void ManageSubscriptionFindsTheAddressSubscriptionsAndSavesTheirConfiguration()
        {
            string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
            // Both the address and its domain carry the tag, so records left by earlier runs never
            // match.
            string email = "admin" + tag + "@corp" + tag + ".example";
            string appData = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "PelnoDor", "connStrings.json");
            // connStrings.json is changed below and restored in finally.
            string savedConnections = File.Exists(appData) ? File.ReadAllText(appData) : null;

            using (var desktop = new DesktopOpener())
            using (var dialogs = new Dialogs())
            using (var form = new FormManageSubscription())
            {
                try
                {
                    form.Show();
                    Field<TextBox>(form, "textBoxEmail").Text = email;
                    Click(form, "buttonSearch");
                    // Before any record exists for the address, the search finds none and the pin
                    // group stays hidden.
                    Assert.Equal("0 entries found", Field<Label>(form, "labelCount").Text);
                    Assert.False(Field<GroupBox>(form, "groupPin").Visible);

                    // The test's own subscriptions: a consulting one it administers (contact details still to be
                    // confirmed, super admin) and one it is a member of; an SSO connection kept on this machine, and one
                    // whose username names no domain.
                    var admin = new Subscription { SubscriptionId = "A-" + tag, CustomerName = "[TBC] Corp", Type = "CONSULTING", IsSuperAdmin = true,
                        MaxAdminEmails = 3, MaxCorpLicenses = 2, MaxManagedEmailsDomains = 2 };
                    // The admin list here is the address placed between # marks.
                    admin.Configuration.AdminEmails = "#" + email + "#";
                    var member = new Subscription { SubscriptionId = "M-" + tag, CustomerName = "Partner", Type = "SNOWFLAKE", MaxUsersPerMember = 2, MaxUsersPerAccountMember = 1 };
                    Directory.CreateDirectory(billing);
                    string records = Path.Combine(billing, "subscriptions.json");
                    // Records are appended to whatever the file already holds, so entries from
                    // other tests survive.
                    var all = File.Exists(records) ? Newtonsoft.Json.Linq.JArray.Parse(File.ReadAllText(records)) : new Newtonsoft.Json.Linq.JArray();
                    // The administered subscription has a portal link and three usage rows: two
                    // for one user, two and three days old, and one sixty days old, so only the
                    // first user falls within the last week.
                    all.Add(Newtonsoft.Json.Linq.JObject.FromObject(new { Subscription = admin, Customer = new Customer { CustomerName = admin.CustomerName }, PortalLink = "https://billing.example/portal/" + tag,
                        Usage = new[] { new { Username = "JDOE", Account = "xy12345", Version = "1.0", Date = DateTime.UtcNow.AddDays(-2) },
                                        new { Username = "JDOE", Account = "xy12345", Version = "1.0", Date = DateTime.UtcNow.AddDays(-3) },
                                        new { Username = "ASMITH", Account = "xy12345", Version = "1.0", Date = DateTime.UtcNow.AddDays(-60) } } }));
                    // The member subscription lists the address among its member emails, giving
                    // the second match.
                    all.Add(Newtonsoft.Json.Linq.JObject.FromObject(new { Subscription = member, MemberEmails = new[] { email } }));
                    File.WriteAllText(records, all.ToString());
                    var connections = new ConnectionStrings();
                    connections.LoadConnStrings();
                    // This SSO username carries the tagged domain; the next one has no @, so no
                    // domain can be found for it.
                    connections.connectionStrings.Add(new ConnectionString { Name = "Sso" + tag, Server = "xy12345.snowflakecomputing.com", Sso = true,
                        Username = "jdoe@corp" + tag + ".example", Warehouse = "WH", Role = "ANALYST", Database = "SALES_DB" });
                    connections.connectionStrings.Add(new ConnectionString { Name = "NoDomain" + tag, Server = "xy12345.snowflakecomputing.com", Sso = true, Username = "jdoe" });
                    connections.SaveConnStrings();

                    Click(form, "buttonSearch");
                    Assert.Equal("2 entries found", Field<Label>(form, "labelCount").Text);
                    Click(form, "buttonSendPin");
                    Assert.StartsWith("A new pin was generated", dialogs.Messages.Last());
                    // The pin is read from the file that the service writes under pins, named
                    // after the address.
                    Field<TextBox>(form, "textBoxPin").Text = File.ReadAllText(Path.Combine(billing, "pins", email + ".txt")).Trim();
                    Click(form, "buttonPinOK");
                    DataGridView grid = Field<DataGridView>(form, "dataGridSubscriptions");
                    Assert.Equal(2, grid.Rows.Count);

                    // The administered subscription first asks for its contact details; once saved, all its tabs show.
                    TabControl tabs = Field<TabControl>(form, "tabSubscriptions");
                    // A customer name starting with [TBC] limits the form to the contact tab, and
                    // the marker is removed from the name shown.
                    Assert.Equal(new[] { "tabContact" }, tabs.TabPages.Cast<TabPage>().Select(t => t.Name));
                    Assert.Equal("Corp", Field<TextBox>(form, "textBoxCustomer").Text);
                    Field<TextBox>(form, "textBoxCity").Text = "Lisbon";
                    Click(form, "buttonSaveCustomer");
                    // After saving, the five management tabs replace the contact tab, and the
                    // heading names the company and the Consulting type.
                    Assert.Equal(new[] { "tabAdmins", "tabAccounts", "tabDomains", "tabConnections", "tabAdoption" }, tabs.TabPages.Cast<TabPage>().Select(t => t.Name));
                    Assert.StartsWith("Corp (Consulting)", Field<Label>(form, "labelCompanyAndRole").Text);

                    // Admins, accounts, domains and the imported SSO connection are saved, and come back from the service.
                    Field<TextBox>(form, "textCorpAdmin").Text = "second@corp" + tag + ".example";
                    Click(form, "buttonCorpAddAdmin");
                    tabs.SelectedTab = Field<TabPage>(form, "tabAccounts");
                    // An account entered as a full console URL is stored as its first host label,
                    // as the saved list below shows.
                    Field<TextBox>(form, "textCorpAccount").Text = "https://xy12345.snowflakecomputing.com/console";
                    Click(form, "buttonCorpAddAccount");
                    tabs.SelectedTab = Field<TabPage>(form, "tabDomains");
                    Field<TextBox>(form, "textConsDomain").Text = "corp" + tag + ".example";
                    Click(form, "buttonConsAddDomain");
                    tabs.SelectedTab = Field<TabPage>(form, "tabConnections");
                    // Import takes the SSO connections whose domain comes from the username and
                    // warns about the rest; unsaved edits leave the action panel enabled.
                    Click(form, "buttonImportConnStrings");
                    Assert.Contains("Some SSO connections were found but the domain for those could not be determined. Cannot use those connections.", dialogs.Messages);
                    Assert.True(Field<Panel>(form, "panelActions").Enabled);
                    // Saving sends the configuration and disables the action panel; the lists then
                    // show what the service returns.
                    Click(form, "buttonSave");
                    Assert.Contains("Configuration was saved", dialogs.Messages);
                    Assert.Equal(new[] { email, "second@corp" + tag + ".example" }, Field<ListBox>(form, "listCorpAdmins").Items.Cast<string>());
                    Assert.Equal(new[] { "xy12345" }, Field<ListBox>(form, "listCorpAccounts").Items.Cast<string>());
                    Assert.Equal(new[] { "corp" + tag + ".example" }, Field<ListBox>(form, "listConsDomains").Items.Cast<string>());
                    // A connection is listed as name, domain, server, warehouse, role and database
                    // joined by " | ".
                    Assert.Equal(new[] { "Sso" + tag + " | corp" + tag + ".example | xy12345.snowflakecomputing.com | WH | ANALYST | SALES_DB" },
                        Field<ListBox>(form, "listCorpConnections").Items.Cast<string>());
                    Assert.False(Field<Panel>(form, "panelActions").Enabled);

                    // An edit discarded goes back to what is saved.
                    tabs.SelectedTab = Field<TabPage>(form, "tabAccounts");
                    Field<ListBox>(form, "listCorpAccounts").SelectedIndex = 0;
                    Click(form, "buttonCorpRemoveAccount");
                    // Discard restores the saved list, undoing the removal.
                    Click(form, "buttonDiscard");
                    Assert.Equal(new[] { "xy12345" }, Field<ListBox>(form, "listCorpAccounts").Items.Cast<string>());

                    // Adoption of the last week, by username and account; the billing portal opens in the browser.
                    tabs.SelectedTab = Field<TabPage>(form, "tabAdoption");
                    // With Week chosen, one row is counted, and its COUNT of 2 comes from the two
                    // recent usages by the same user and account.
                    Field<RadioButton>(form, "radioWeek").Checked = true;
                    DataGridView report = Field<DataGridView>(form, "dataGridAdoption");
                    Assert.Equal("Count: 1", Field<Label>(form, "labelAdoptionCount").Text);
                    Assert.Equal("2", report.Rows[0].Cells["COUNT"].Value.ToString());
                    // The billing button opens the subscription's portal link; WaitFor pumps
                    // messages until the opener has recorded it.
                    Click(form, "buttonManageBilling");
                    dialogs.WaitFor(() => desktop.Opened != "", 20);
                    Assert.Equal("https://billing.example/portal/" + tag, desktop.Opened);

                    // The membership: the usernames of the member, saved.
                    grid.CurrentCell = grid.Rows[1].Cells["ID"];
                    // Making the member subscription the current row rebuilds the tabs down to
                    // tabMyAccounts and hides the billing button.
                    Assert.Equal(new[] { "tabMyAccounts" }, tabs.TabPages.Cast<TabPage>().Select(t => t.Name));
                    Assert.False(Field<Button>(form, "buttonManageBilling").Visible);
                    Field<TextBox>(form, "textMemberAccount").Text = "xy12345";
                    Field<TextBox>(form, "textMemberUser").Text = "JDOE";
                    Click(form, "buttonMemberAddUsername");
                    Click(form, "buttonSave");
                    // Setting the current cell again reloads the membership, which shows the saved
                    // entry as account / username.
                    grid.CurrentCell = grid.Rows[1].Cells["ID"];
                    Assert.Equal(new[] { "xy12345 / JDOE" }, Field<ListBox>(form, "listMemberUsernames").Items.Cast<string>());
                }
                finally
                {
                    if (savedConnections != null)
                        File.WriteAllText(appData, savedConnections);
                    else
                        File.Delete(appData);
                }
            }
        }

        #endregion
    }

    /// <summary>DDL tracking in a connection window of the shared one on the warehouse stand-in.</summary>
    [Collection("SqlWindow")]
    public class DdlTrackingTests
    {
        private readonly SqlWindow w;

        /// <summary>
        /// The SqlWindow fixture is shared by the whole collection, so the tests in it reuse one
        /// open connection window.
        /// </summary>
        public DdlTrackingTests(SqlWindow window)
        {
            w = window;
        }

        /// <summary>
        /// Loads the repository list from disk again, showing what was actually saved.
        /// </summary>
        static Repo Stored(string server)
        {
            var repositories = new Repositories();
            repositories.LoadRepositories();
            return repositories.FindRepo(server);
        }

        [Fact]
        public void TrackingPutsExecutedDdlInTheServersRepository()
        {
            string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
            string stored = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "PelnoDor", "repositories.json");
            string saved = File.Exists(stored) ? File.ReadAllText(stored) : null;
            var repositories = new Repositories();
            repositories.LoadRepositories();
            // Any stored repository for this server is replaced by one in a temporary folder, so
            // the tracked scripts land there.
            repositories.repositories.RemoveAll(r => r.Server == w.Cs.Server);
            var repo = new Repo { Server = w.Cs.Server, LocalRepo = Path.Combine(Path.GetTempPath(), "pelnodor-tracked-" + tag) };
            repo.GetLocalRepoFolder();
            Assert.True(repo.Initialize("tester"));
            repositories.repositories.Add(repo);
            repositories.SaveRepositories();
            // Tracked statements go to a file under database and schema folders, named with
            // today's date and the user name.
            string script = Path.Combine(repo.LocalRepo, "DEMO_DB", "PUBLIC", DateTime.Today.ToString("yyyy-MM-dd") + "_" + Environment.UserName + ".sql");

            using (var dialogs = new Dialogs())
            {
                try
                {
                    // The toggle turns tracking on for the window and saves TrackingDDL in the
                    // repository list.
                    w.Click("buttonTracking");
                    Assert.True(w.Conn.GitIsTracking);
                    Assert.True(Stored(w.Cs.Server).TrackingDDL);

                    // A window opened later takes the tracking up; what it executes goes to the repository.
                    FormConn second = w.Open();
                    // A window opened after tracking started takes it up, as its button text also
                    // shows.
                    Assert.True(second.GitIsTracking);
                    Assert.Equal("Automatically tracking in Git Repository", w.Get<ToolStripButton>("buttonTracking", second).Text);
                    w.Get<ToolStripItem>("buttonAddSQL", second).PerformClick();
                    ScintillaNET.Scintilla sqlBox = w.Get<ScintillaNET.Scintilla>("sqlBox", second);
                    // Of the three statements only the create and the drop are DDL; the select is
                    // left out, which gives two.
                    sqlBox.Text = "create table DEMO_DB.PUBLIC.TRACKED_" + tag + " (ID integer);\nselect 1;\ndrop table DEMO_DB.PUBLIC.TRACKED_" + tag + ";";
                    w.Get<ToolStripItem>("buttonExecute", second).PerformClick();
                    Assert.Contains("2 statements added to Git Repository.", dialogs.Messages);
                    string tracked = File.ReadAllText(script);
                    Assert.Contains("create table DEMO_DB.PUBLIC.TRACKED_" + tag + " (ID integer);", tracked);
                    Assert.Contains("drop table DEMO_DB.PUBLIC.TRACKED_" + tag + ";", tracked);
                    Assert.DoesNotContain("select 1", tracked);

                    // Statements added without running them, DML included.
                    sqlBox.Text = "delete from DEMO_DB.PUBLIC.TRACKED_" + tag + " where ID = 1";
                    // addStatementsToGit adds statements without running them, DML included, and
                    // the text written ends with a semicolon.
                    w.Get<ToolStripItem>("addStatementsToGit", second).PerformClick();
                    Assert.Contains("1 statement added to Git Repository.", dialogs.Messages);
                    Assert.Contains("delete from DEMO_DB.PUBLIC.TRACKED_" + tag + " where ID = 1;", File.ReadAllText(script));
                    second.Close();

                    // A second toggle turns tracking off and saves that as well.
                    w.Click("buttonTracking");
                    Assert.False(w.Conn.GitIsTracking);
                    Assert.False(Stored(w.Cs.Server).TrackingDDL);
                    Assert.Contains("Tracking Changes in Git has stopped. DDL statements that are executed will not be added to the local repo.", dialogs.Messages);
                }
                finally
                {
                    if (saved != null)
                        File.WriteAllText(stored, saved);
                    else
                        File.Delete(stored);
                    // Tracking is also reset on the shared window, so later tests in the
                    // collection start without it.
                    w.Conn.GitIsTracking = false;
                }
            }
        }
    }
}
