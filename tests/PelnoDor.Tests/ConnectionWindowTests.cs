/*
 * Supplies one shared connection window and the tests of its jobs: tree refresh and filter, editor
 * runs and cancel, edit mode, pickers, query history, autocomplete, DDL preview and favourites.
 * SqlWindow is an xUnit collection fixture, so a single FormMain with its first FormConn is built
 * once and disposed after every test in the collection. Its constructor writes the favourites,
 * last database and schema and start-up settings before FormMain is created, because the form
 * reads them on start. Tests reach private controls through Get and Click, drive dialogs with
 * Answering, and put back what they change (warehouse, role, favourites, settings, objects) so the
 * next test starts from the same state. DesktopOpener swaps the program named in BROWSER for a
 * script that records what it is handed.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using PelnoDor;
using Xunit;

namespace PelnoDor.Tests
{
    /// <summary>
    /// While it lives, what the program hands to the desktop's opener (xdg-open) goes to the program in BROWSER,
    /// which writes it down.
    /// </summary>
    public sealed class DesktopOpener : IDisposable
    {
        /// <summary>
        /// A unique name per instance; the script is the same path with .sh added.
        /// </summary>
        readonly string file = Path.Combine(Path.GetTempPath(), "pelnodor-opened-" + Guid.NewGuid().ToString("N"));

        public DesktopOpener()
        {
            // The script writes its first argument to the file, which Opened then reads.
            File.WriteAllText(file + ".sh", "#!/bin/sh\necho \"$1\" > " + file + "\n");
            // Made executable before BROWSER points at it, since the opener runs it directly.
            Process.Start("chmod", "+x " + file + ".sh").WaitForExit();
            // Process-wide, so every launch through the opener uses the script until Dispose.
            Environment.SetEnvironmentVariable("BROWSER", file + ".sh");
        }

        /// <summary>The document or link handed over; "" until one is.</summary>
        public string Opened => File.Exists(file) ? File.ReadAllText(file).Trim() : "";

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("BROWSER", null);
        }
    }

    /// <summary>
    /// One connection window on the warehouse stand-in (port in PGPORT), opened behind the licence
    /// check as the connect dialog does, shared by the tests of its jobs.
    /// </summary>
    public class SqlWindow : IDisposable
    {
        /// <summary>
        /// License and Cs are kept so Open can add more windows and Warehouse can open side
        /// sessions with the same settings.
        /// </summary>
        public readonly LicensingStatus License;
        public readonly ConnectionString Cs;
        public readonly FormMain Main;
        public readonly FormConn Conn;

        /// <summary>
        /// Order matters: everything FormMain reads on start is written before it is created.
        /// </summary>
        public SqlWindow()
        {
            License = new LicensingStatus
            {
                Ds2 = "Driver={SnowflakeDSIIDriver};Server=<server>;Port=" + (Environment.GetEnvironmentVariable("PGPORT") ?? "54329") + ";Database=<database>;Uid=<username>;Pwd=<password>;"
            };
            Cs = new ConnectionString
            {
                Name = "Demo", Server = "localhost", Database = "", Username = "DEMO_USER",
                Password = Cripto.Encrypt("Demo-2024", ""), Role = "", Warehouse = ""
            };
            string account = Utils.GetAccountFromServer(Cs.Server);
            Directory.CreateDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "PelnoDor"));
            // Favourites are written for the role SYSADMIN, which names this account's favourites
            // and tree cache file.
            AllFavorites.Write(account, "SYSADMIN", new List<Favorite> { new Favorite { Database = "DEMO_DB", Schema = "SALES" }, new Favorite { Database = "DEMO_DB", Schema = "PUBLIC" } });
            File.Delete(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "PelnoDor", "Cache", "Tree", account + ".SYSADMIN.json"));
            // LastDatabase and LastSchema set what the window starts on, here DEMO_DB.SALES.
            Config.SetString("LastDatabase", "DEMO_DB");
            Config.SetString("LastSchema", "SALES");

            // Shown as Program shows it: no update check or change log, the connect dialog closed.
            Config.SetString("CheckForUpdates", "None");
            // Storing the running version as the previous one keeps the change log from showing.
            Config.SetString("PreviousExecutionVersion", Utils.GetVersion());
            Main = new FormMain();
            // Any modal form shown while the main window appears is answered with Cancel.
            Answering(DialogResult.Cancel, () => Main.Show());
            Conn = Open();
        }

        /// <summary>
        /// Adds one more window on the same connection, takes the last MDI child as the new one,
        /// and checks that exactly one was added.
        /// </summary>
        public FormConn Open()
        {
            int before = Main.MdiChildren.Length;
            Main.GenerateSQLWindow(Cs, License);
            FormConn conn = Main.MdiChildren.OfType<FormConn>().Last();
            Assert.Equal(before + 1, Main.MdiChildren.Length);
            // Ready once SALES has its Tables folder and no background task runs.
            WaitFor(() => conn.tvOriginal.Nodes["DEMO_DB"]?.Nodes["SALES"]?.Nodes["Tables"] != null && !Main.BackgroundTaskIsRunning);
            return conn;
        }

        /// <summary>
        /// Has no limit parameter: after 60 s it fails with the MDI child count, the background
        /// flag and each root node of the last window with its children and their child counts, for
        /// example DEMO_DB(SALES3/PUBLIC2).
        /// </summary>
        public void WaitFor(Func<bool> done)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!done())
            {
                Assert.True(watch.Elapsed < TimeSpan.FromSeconds(60), "timed out " + Main.MdiChildren.Length + " " + Main.BackgroundTaskIsRunning + " " + string.Join(",", Main.MdiChildren.OfType<FormConn>().Last().tvOriginal.Nodes.Cast<TreeNode>().Select(n => n.Text + "(" + string.Join("/", n.Nodes.Cast<TreeNode>().Select(c => c.Text + c.Nodes.Count)) + ")")));
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
        }

        /// <summary>
        /// The field is looked up on FormConn itself, so it works for any window passed in, and
        /// Conn is used when none is.
        /// </summary>
        public T Get<T>(string field, FormConn conn = null)
        {
            return (T)typeof(FormConn).GetField(field, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(conn ?? Conn);
        }

        public void Click(string item)
        {
            Get<ToolStripItem>(item).PerformClick();
        }

        /// <summary>
        /// Steps by node key (Nodes[name]), not by text; a missing key gives null and the next step
        /// then throws.
        /// </summary>
        public TreeNode Select(params string[] path)
        {
            TreeView tree = Get<TreeView>("dbTreeView");
            TreeNode node = tree.Nodes[path[0]];
            foreach (string name in path.Skip(1))
                node = node.Nodes[name];
            tree.SelectedNode = node;
            return node;
        }

        /// <summary>Refreshes the branch from the tree's menu once no background task would refuse it.</summary>
        public void RefreshBranch(params string[] path)
        {
            // A refresh asked for while a background task runs could be refused, so the wait comes
            // first.
            WaitFor(() => !Main.BackgroundTaskIsRunning);
            Select(path);
            Click("RefreshThisBranch");
        }

        /// <summary>
        /// Read again on every use, so it always shows the window's current result list.
        /// </summary>
        public List<ResultSet> Results => Get<List<ResultSet>>("listResults");

        /// <summary>Answers the next message boxes with the given result while action runs.</summary>
        public void Answering(DialogResult answer, Action action)
        {
            // Each tick, every visible modal form gets a posted answer: the first visible button
            // with that DialogResult, found depth-first, is clicked; otherwise DialogResult is set
            // directly.
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (!f.Modal || !f.Visible)
                        continue;
                    Button b = Buttons(f).FirstOrDefault(x => x.Visible && x.DialogResult == answer);
                    f.BeginInvoke((Action)(() => { if (b != null) b.PerformClick(); else f.DialogResult = answer; }));
                }
            };
            timer.Start();
            // Stopped and disposed even when action throws; dialogs shown after it returns are no
            // longer answered.
            try { action(); } finally { timer.Stop(); timer.Dispose(); }
        }

        /// <summary>
        /// Depth-first over all child controls, so buttons inside panels are found too.
        /// </summary>
        private static IEnumerable<Button> Buttons(Control c)
        {
            return c.Controls.Cast<Control>().SelectMany(x => (x is Button ? new[] { (Button)x } : new Button[0]).Concat(Buttons(x)));
        }

        [DllImport("libX11")] static extern IntPtr XOpenDisplay(IntPtr name);
        [DllImport("libX11")] static extern int XSetInputFocus(IntPtr display, IntPtr window, int revertTo, IntPtr time);
        [DllImport("libX11")] static extern int XCloseDisplay(IntPtr display);

        /// <summary>
        /// Types keys (SendKeys notation) into target one at a time, each read by a message loop as the program's
        /// own loop reads them; with no window manager on the display, its window is given the X input focus first.
        /// </summary>
        public static void Type(Control target, params string[] keys)
        {
            // With no display name, XOpenDisplay uses the DISPLAY environment variable; the
            // connection is closed right after the focus request.
            IntPtr display = XOpenDisplay(IntPtr.Zero);
            XSetInputFocus(display, target.TopLevelControl.Handle, 2, IntPtr.Zero);
            XCloseDisplay(display);
            // A menu that a test closed by code keeps Mono's keyboard capture, which would swallow the keys: let it go.
            ToolStrip capture = (ToolStrip)typeof(Application).GetProperty("KeyboardCapture", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            if (capture != null)
                typeof(ToolStrip).GetProperty("KeyboardActive", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(capture, false);
            target.Focus();
            // A nested message loop runs until the timer ends it; one key is sent per 150 ms tick
            // and the tick after the last key exits, so five keys take about six ticks, roughly
            // 900 ms.
            ApplicationContext loop = new ApplicationContext();
            Queue<string> left = new Queue<string>(keys);
            Timer timer = new Timer { Interval = 150 };
            timer.Tick += (s, e) => { if (left.Count == 0) loop.ExitThread(); else SendKeys.Send(left.Dequeue()); };
            timer.Start();
            Exception error = null;
            // An exception thrown by an event handler during typing ends the loop; only the first
            // is kept.
            System.Threading.ThreadExceptionEventHandler failed = (s, e) => { error = error ?? e.Exception; loop.ExitThread(); };
            Application.ThreadException += failed;
            Application.Run(loop);
            // The handler and timer are removed before any rethrow, so they cannot act in later
            // tests.
            Application.ThreadException -= failed;
            timer.Dispose();
            if (error != null)
                throw new Exception("while typing", error);
        }

        /// <summary>
        /// Each call gives a new session apart from the window's, used by tests for setup and
        /// cleanup.
        /// </summary>
        public SnowflakeConnection Warehouse()
        {
            return new SnowflakeConnection(Cs.GetConnectionString(License), 30);
        }

        public void Dispose()
        {
            Main.Dispose();
        }
    }

    /// <summary>
    /// xUnit builds one SqlWindow for every class in this collection, disposes it at the end, and
    /// runs those classes one after another.
    /// </summary>
    [CollectionDefinition("SqlWindow")]
    public class SqlWindowCollection : ICollectionFixture<SqlWindow> { }

    [Collection("SqlWindow")]
    public class ConnectionWindowTests
    {
        private readonly SqlWindow w;

        public ConnectionWindowTests(SqlWindow window)
        {
            w = window;
            // The window's jobs start from its SQL tab, whichever tab a test of the shared window left open.
            w.Get<TabControl>("tabControl").SelectedTab = w.Get<TabPage>("tabSQL");
        }

        /// <summary>
        /// Schema changes are made through a separate session, so only a branch refresh can bring
        /// them to the tree.
        /// </summary>
        [Fact]
        public void BranchRefreshFollowsDroppedSchemaAndFilterKeepsMatches()
        {
            w.WaitFor(() => !w.Main.BackgroundTaskIsRunning);
            SnowflakeConnection other = w.Warehouse();
            other.UseDatabase("DEMO_DB");
            Assert.Equal("", other.ExecuteQuery("create schema TMP_BRANCH").exceptionMessage);

            w.RefreshBranch("DEMO_DB");
            // tvOriginal holds the full tree, unaffected by the filter, so the new schema is
            // looked for there.
            w.WaitFor(() => w.Conn.tvOriginal.Nodes["DEMO_DB"].Nodes["TMP_BRANCH"] != null && !w.Main.BackgroundTaskIsRunning);

            Assert.Equal("", other.ExecuteQuery("drop schema TMP_BRANCH").exceptionMessage);
            w.RefreshBranch("DEMO_DB");
            w.WaitFor(() => w.Conn.tvOriginal.Nodes["DEMO_DB"].Nodes["TMP_BRANCH"] == null && !w.Main.BackgroundTaskIsRunning);
            // The refresh after the drop must leave the rest of DEMO_DB intact.
            Assert.NotNull(w.Conn.tvOriginal.Nodes["DEMO_DB"].Nodes["SALES"].Nodes["Tables"].Nodes["ORDERS"]);

            // The filter keeps the matching leaves; an empty filter gives the whole tree back.
            TreeView tree = w.Get<TreeView>("dbTreeView");
            w.Get<ToolStripTextBox>("textFilter").Text = "order";
            w.Click("buttonFilter");
            List<string> leaves = Leaves(tree.Nodes).ToList();
            Assert.Contains("ORDER_ITEMS", leaves);
            // Every leaf still shown, including a folder left with no children, must contain
            // ORDER.
            Assert.All(leaves, l => Assert.Contains("ORDER", l.ToUpperInvariant()));

            w.Get<ToolStripTextBox>("textFilter").Text = "";
            w.Click("buttonFilter");
            // Compared as sequences: the cleared filter must show the same leaves, in the same
            // order, as the unfiltered tree.
            Assert.Equal(Leaves(w.Conn.tvOriginal.Nodes), Leaves(tree.Nodes));
        }

        [Fact]
        public void TableCreatedInASchemaNotInTheTreeLeavesTheTreeAlone()
        {
            w.WaitFor(() => !w.Main.BackgroundTaskIsRunning);
            // A new tab keeps the other tests' editor texts out of this run.
            w.Click("buttonAddSQL");
            w.Get<ScintillaNET.Scintilla>("sqlBox").Text = "use database DEMO_DB;\ncreate schema TMPX;\ncreate table TMPX.T1 (ID integer);";
            w.Click("buttonExecute");
            try
            {
                // Each of the three statements must succeed, so the schema really exists in the
                // warehouse.
                Assert.All(w.Results, r => Assert.Equal("", r.exceptionMessage));
                // The background timer takes the queued schema and finds it is not in the tree.
                w.WaitFor(() => w.Get<Queue<string>>("schemasToRefresh").Count == 0);
                Assert.Null(w.Conn.tvOriginal.Nodes["DEMO_DB"].Nodes["TMPX"]);
            }
            finally
            {
                SnowflakeConnection other = w.Warehouse();
                other.UseDatabase("DEMO_DB");
                // Both error messages are joined, so a single assert checks that both drops
                // succeeded.
                Assert.Equal("", other.ExecuteQuery("drop table TMPX.T1").exceptionMessage + other.ExecuteQuery("drop schema TMPX").exceptionMessage);
            }
        }

        [Fact]
        public void DroppingTheLastViewOfASchemaRemovesItsFolder()
        {
            w.WaitFor(() => !w.Main.BackgroundTaskIsRunning);
            SnowflakeConnection other = w.Warehouse();
            other.UseDatabase("DEMO_DB");
            Assert.Equal("", other.ExecuteQuery("create table PUBLIC.LAST_T (ID integer)").exceptionMessage);
            Assert.Equal("", other.ExecuteQuery("create view PUBLIC.LAST_V as select ID from PUBLIC.LAST_T").exceptionMessage);
            try
            {
                w.RefreshBranch("DEMO_DB", "PUBLIC");
                // The Views folder may not exist before the refresh, hence the null-conditional.
                w.WaitFor(() => w.Conn.tvOriginal.Nodes["DEMO_DB"].Nodes["PUBLIC"].Nodes["Views"]?.Nodes["LAST_V"] != null && !w.Main.BackgroundTaskIsRunning);

                // Auto-refresh takes the schema of the executed drop up again.
                w.Click("buttonAddSQL");
                w.Get<ScintillaNET.Scintilla>("sqlBox").Text = "drop view DEMO_DB.PUBLIC.LAST_V";
                w.Click("buttonExecute");
                w.WaitFor(() => w.Get<Queue<string>>("schemasToRefresh").Count == 0 && !w.Main.BackgroundTaskIsRunning);
                // With its only view gone, PUBLIC has no Views folder at all, not an empty one.
                Assert.Null(w.Conn.tvOriginal.Nodes["DEMO_DB"].Nodes["PUBLIC"].Nodes["Views"]);
            }
            finally
            {
                // The view may already have been dropped by the test, so "if exists" keeps the
                // cleanup from failing.
                other.ExecuteQuery("drop view if exists PUBLIC.LAST_V");
                other.ExecuteQuery("drop table PUBLIC.LAST_T");
            }
        }

        [Fact]
        public void CloneOpensOnTheSourceWarehouseDatabaseAndSchema()
        {
            w.WaitFor(() => !w.Main.BackgroundTaskIsRunning);
            // Warehouse, database and schema are chosen before cloning, so the clone must start on
            // all three.
            w.Get<ToolStripComboBox>("comboWarehouses").SelectedItem = "REPORTING_WH";
            w.Get<ToolStripComboBox>("comboDB").SelectedItem = "DEMO_DB";
            w.Get<ToolStripComboBox>("comboSchema").SelectedItem = "SALES";
            w.Click("buttonClone");
            // The clone is taken as the newest MDI child.
            FormConn clone = w.Main.MdiChildren.OfType<FormConn>().Last();
            try
            {
                Assert.NotSame(w.Conn, clone);
                Assert.Equal("REPORTING_WH", clone.sc.GetCurrentWarehouse());
                Assert.Equal(w.Conn.sc.GetCurrentRole(), clone.sc.GetCurrentRole());
                Assert.Equal("SALES", clone.sc.ExecuteQuery("select current_schema()").dt.Rows[0][0].ToString());
                // The clone's schema picker is filled for the database, not only with SALES.
                Assert.Contains("PUBLIC", w.Get<ToolStripComboBox>("comboSchema", clone).Items.Cast<string>());
            }
            finally
            {
                clone.Close();
                // Set back so later tests start on COMPUTE_WH.
                w.Get<ToolStripComboBox>("comboWarehouses").SelectedItem = "COMPUTE_WH";
            }
        }

        /// <summary>
        /// Pre-order, depth-first: each node is visited before its children, and only nodes without
        /// children are yielded.
        /// </summary>
        private static IEnumerable<string> Leaves(TreeNodeCollection nodes)
        {
            foreach (TreeNode n in nodes)
            {
                if (n.Nodes.Count == 0)
                    yield return n.Text;
                foreach (string l in Leaves(n.Nodes))
                    yield return l;
            }
        }

        [Fact]
        public void TreeMenusQueryAndScriptObjects()
        {
            ScintillaNET.Scintilla sqlBox = w.Get<ScintillaNET.Scintilla>("sqlBox");

            w.Select("DEMO_DB", "SALES", "Tables", "ORDERS");
            w.Click("SelectTopSQLTable");
            // ORDERS has three rows, and the menu item gives exactly one result.
            Assert.Equal(3, w.Results.Single().dt.Rows.Count);

            w.Select("DEMO_DB", "SALES", "Tables", "ORDER_ITEMS");
            w.Click("SelectCountSQLTab");
            // The count comes back as one cell; ORDER_ITEMS has four rows.
            Assert.Equal("4", w.Results.Single().dt.Rows[0][0].ToString());

            w.Select("DEMO_DB", "SALES", "Tables", "ORDERS");
            w.Click("OpenDefinitionSQLTableEmpty");
            Assert.Contains("create or replace TABLE ORDERS", sqlBox.Text);

            w.Select("DEMO_DB", "SALES");
            w.Click("ScriptThisBranch");
            Assert.Contains("create or replace schema SALES", sqlBox.Text);
            Assert.Contains("create or replace view CUSTOMER_TOTALS", sqlBox.Text);

            // The first procedure node is selected by hand, since procedure names carry arguments
            // and are not reached by key.
            TreeNode proc = w.Select("DEMO_DB", "SALES", "Procedures").Nodes[0];
            w.Get<TreeView>("dbTreeView").SelectedNode = proc;
            w.Click("CallSQLProc");
            Assert.StartsWith("call DEMO_DB.SALES.ADD_CUSTOMER(", sqlBox.Text);
        }

        [Fact]
        public void EditorRunsEachStatementAndKeepsTheFailingOne()
        {
            w.Click("buttonAddSQL");
            ScintillaNET.Scintilla sqlBox = w.Get<ScintillaNET.Scintilla>("sqlBox");
            // The middle statement fails.
            sqlBox.Text = "select 1 as A;\nselect * from DEMO_DB.SALES.NO_SUCH_TABLE;\nselect 2 as B;";
            w.Click("buttonExecute");

            // All three statements still run, giving three results, the failed one carrying its
            // error.
            Assert.Equal(3, w.Results.Count);
            Assert.Equal("", w.Results[0].exceptionMessage);
            Assert.Contains("NO_SUCH_TABLE", w.Results[1].exceptionMessage.ToUpperInvariant());
            Assert.Equal("2", w.Results[2].dt.Rows[0][0].ToString());

            // showingResults starts on the first result; two clicks on Next move it from 0 to 2.
            w.Click("buttonQueryNext");
            w.Click("buttonQueryNext");
            Assert.Equal(2, w.Get<int>("showingResults"));
            Assert.Same(w.Results[2].dt, w.Get<DataGridView>("dataGridResult").DataSource);
        }

        [Fact]
        public void EditorRunsSnowflakeDdlOnQualifiedSchemaWithSnowflakeTypes()
        {
            // Eight characters of a new GUID make the schema and table names unique per run.
            string run = Guid.NewGuid().ToString("N").Substring(0, 8), table = "DEMO_DB.PUBLIC.TYPES_" + run;
            w.Click("buttonAddSQL");
            // A table made again under a dropped one's name, with the same key, is dropped too.
            string key = ", constraint PK_" + run + " primary key (ID));\n";
            // Seven statements: create and drop a schema, create the table, desc it, drop it,
            // create it again with the same key name, and drop it; Results[3] is the desc.
            w.Get<ScintillaNET.Scintilla>("sqlBox").Text = "create schema SALES_DB.S" + run + ";\ndrop schema SALES_DB.S" + run + ";\ncreate table " + table +
                " (ID number autoincrement, AMOUNT number(8,2), QTY number, NOTE varchar(16777216), SEEN timestamp_ntz(9)" + key + "desc table " + table +
                ";\ndrop table " + table + ";\ncreate table " + table + " (ID number autoincrement" + key + "drop table " + table + ";";
            w.Click("buttonExecute");

            Assert.Equal(new[] { "", "", "", "", "", "", "" }, w.Results.Select(r => r.exceptionMessage));
            // The desc result gives one row per column; its type column is checked in column
            // order.
            Assert.Equal(new[] { "NUMBER(38,0)", "NUMBER(8,2)", "NUMBER(38,0)", "VARCHAR(16777216)", "TIMESTAMP_NTZ(9)" }, w.Results[3].dt.Rows.Cast<DataRow>().Select(r => r["type"]));
        }

        [Fact]
        public void EditModeWritesRowsAndIsRefusedForJoins()
        {
            SnowflakeConnection other = w.Warehouse();
            other.UseDatabase("DEMO_DB");
            // The primary key gives edit mode a row key; setup results are not checked.
            other.ExecuteQuery("create table PUBLIC.EDIT_ME (ID integer primary key, NAME varchar(20))");
            other.ExecuteQuery("insert into PUBLIC.EDIT_ME values (1, 'one'), (2, 'two')");
            w.RefreshBranch("DEMO_DB");
            w.WaitFor(() => w.Conn.tvOriginal.Nodes["DEMO_DB"].Nodes["PUBLIC"].Nodes["Tables"]?.Nodes["EDIT_ME"] != null && !w.Main.BackgroundTaskIsRunning);
            // The pickers point at the table's database and schema.
            w.Get<ToolStripComboBox>("comboDB").Text = "DEMO_DB";
            w.Get<ToolStripComboBox>("comboSchema").Text = "PUBLIC";

            ScintillaNET.Scintilla sqlBox = w.Get<ScintillaNET.Scintilla>("sqlBox");
            w.Click("buttonAddSQL");
            sqlBox.Text = "select o.ID, c.NAME from DEMO_DB.SALES.ORDERS o join DEMO_DB.PUBLIC.CUSTOMERS c on c.ID = o.CUSTOMER_ID";
            w.Click("buttonExecute");
            Assert.Equal("", w.Results.Single().exceptionMessage);
            // A join is not marked suitable for editing, so Edit stays off.
            Assert.False(w.Results.Single().editionQueryIsSuitable);
            Assert.False(w.Get<ToolStripButton>("buttonEdit").Enabled, "edit offered on a join");

            sqlBox.Text = "select * from DEMO_DB.PUBLIC.EDIT_ME";
            w.Click("buttonExecute");
            ToolStripButton edit = w.Get<ToolStripButton>("buttonEdit");
            Assert.True(edit.Enabled);
            // Turning edit mode on asks for confirmation, answered Yes.
            w.Answering(DialogResult.Yes, () => edit.PerformClick());
            DataGridView grid = w.Get<DataGridView>("dataGridResult");
            Assert.False(grid.ReadOnly, "grid read-only in edit mode: " + edit.Checked + " " + w.Get<Label>("labelStatus").Text);

            // update: change a row, then leave it
            grid.CurrentCell = grid.Rows[0].Cells[1];
            grid.Rows[0].Cells[1].Value = "uno";
            grid.CurrentCell = grid.Rows[1].Cells[1];
            // delete: select a row and press Delete
            grid.ClearSelection();
            grid.Rows[1].Selected = true;
            // Delete is sent through the grid's protected OnKeyDown; its confirmation is answered
            // Yes.
            w.Answering(DialogResult.Yes, () => w.Get<DataGridView>("dataGridResult").GetType()
                .GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(grid, new object[] { new KeyEventArgs(Keys.Delete) }));

            DataTable dt = other.ExecuteQuery("select ID, NAME from PUBLIC.EDIT_ME order by ID").dt;
            // Read back through the other session: row 1 renamed, row 2 deleted.
            Assert.Equal(new[] { "1:uno" }, dt.Rows.Cast<DataRow>().Select(r => r[0] + ":" + r[1]));
            other.ExecuteQuery("drop table PUBLIC.EDIT_ME");
        }

        [Fact]
        public void PickersChangeTheSessionAndSurviveAReconnect()
        {
            ToolStripComboBox warehouses = w.Get<ToolStripComboBox>("comboWarehouses");
            ToolStripComboBox roles = w.Get<ToolStripComboBox>("comboRoles");
            Assert.Contains("REPORTING_WH", warehouses.Items.Cast<string>());
            warehouses.SelectedItem = "REPORTING_WH";
            roles.SelectedItem = "ANALYST";
            w.Get<ToolStripComboBox>("comboTimeout").SelectedItem = "1 minute";

            // After Disconnect, the window's session is expected to show the picked warehouse and
            // role again.
            w.Conn.sc.Disconnect();
            Assert.Equal("REPORTING_WH", w.Conn.sc.GetCurrentWarehouse());
            Assert.Equal("ANALYST", w.Conn.sc.GetCurrentRole());
            // The timeout picked is stored in Config as QueryTimeout.
            Assert.Equal("1 minute", Config.GetString("QueryTimeout", ""));

            // Set back to the defaults the other tests assume.
            warehouses.SelectedItem = "COMPUTE_WH";
            roles.SelectedItem = "SYSADMIN";
            Assert.Equal("SYSADMIN", w.Conn.sc.GetCurrentRole());
        }

        [Fact]
        public void QueryHistoryFiltersAndConvertsUnits()
        {
            // Run on the window's own session so the history shows it.
            w.Conn.sc.ExecuteQuery("select 'history marker' as M");
            w.Get<ToolStripComboBox>("comboQueryHistorySource").Text = "INFORMATION_SCHEMA";
            w.Get<ComboBox>("comboHistoryDate").Text = "Last hour";
            w.Get<TextBox>("textHistorySQL").Text = "history marker";
            // Time conversion adds the _MINS elapsed column; warehouse costs add WH_CREDITS.
            w.Get<CheckBox>("checkConvertTime").Checked = true;
            w.Get<CheckBox>("checkWarehouseCosts").Checked = true;
            w.Click("buttonExecuteHistory");

            DataTable dt = w.Results.Single().dt;
            Assert.True(dt.Rows.Count >= 1, w.Results.Single().exceptionMessage);
            Assert.All(dt.Rows.Cast<DataRow>(), r => Assert.Contains("history marker", r["QUERY_TEXT"].ToString()));
            Assert.Contains("TOTAL_ELAPSED_TIME_MINS", dt.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
            Assert.Contains("WH_CREDITS", dt.Columns.Cast<DataColumn>().Select(c => c.ColumnName));

            // a filter that matches nothing gives an empty result, not an error
            w.Get<TextBox>("textHistorySQL").Text = Guid.NewGuid().ToString("N");
            w.Click("buttonExecuteHistory");
            Assert.Equal("", w.Results.Single().exceptionMessage);
            Assert.Equal(0, w.Results.Single().dt.Rows.Count);

            // a limit or minimum that is not a number is taken as none, and the buttons come back
            ComboBox limit = w.Get<ComboBox>("comboHistoryPrefilterLimit"), rows = w.Get<ComboBox>("comboHistoryRows");
            string limitWas = limit.Text;
            limit.Text = "all";
            rows.Text = "some";
            try
            {
                w.Get<TextBox>("textHistorySQL").Text = "history marker";
                w.Click("buttonExecuteHistory");
                Assert.True(w.Results.Single().dt.Rows.Count >= 1, w.Results.Single().exceptionMessage);
                // The history button must be usable again after the run.
                Assert.True(w.Get<ToolStripItem>("buttonExecuteHistory").Enabled);
            }
            finally
            {
                limit.Text = limitWas;
                rows.Text = "";
            }
        }

        [Fact]
        public void AccountUsageHistoryFindsFailedStatementsByTextWithUnderscores()
        {
            // The name holds underscores, and exactly one row is expected, so the text filter must
            // match only this failed statement.
            string table = "NO_SUCH_" + Guid.NewGuid().ToString("N");
            w.Conn.sc.ExecuteQuery("select * from DEMO_DB.SALES." + table);
            // Switching to ACCOUNT_USAGE shows a message box, answered OK.
            w.Answering(DialogResult.OK, () => w.Get<ToolStripComboBox>("comboQueryHistorySource").Text = "ACCOUNT_USAGE");
            w.Get<ComboBox>("comboHistoryStatus").Text = "FAIL";
            w.Get<TextBox>("textHistorySQL").Text = table;
            try
            {
                w.Click("buttonExecuteHistory");
                Assert.Equal("", w.Results.Single().exceptionMessage);
                // Assert.Single requires one row exactly, and it must be the failed statement.
                Assert.Equal("FAIL", Assert.Single(w.Results.Single().dt.Rows.Cast<DataRow>())["EXECUTION_STATUS"]);
            }
            finally
            {
                w.Get<ComboBox>("comboHistoryStatus").Text = "";
                // The status filter and source are put back, again answering the message box.
                w.Answering(DialogResult.OK, () => w.Get<ToolStripComboBox>("comboQueryHistorySource").Text = "INFORMATION_SCHEMA");
            }
        }

        [Fact]
        public void ClosingKeepsTabsAndSettingsForTheNextWindow()
        {
            // A second window is used, so closing it leaves the shared one open.
            FormConn second = w.Open();
            ScintillaNET.Scintilla sqlBox = w.Get<ScintillaNET.Scintilla>("sqlBox", second);
            w.Get<ToolStripItem>("buttonAddSQL", second).PerformClick();
            sqlBox.Text = "select 'kept across runs';";
            w.Get<ToolStripComboBox>("comboAutoRefresh", second).Text = "Off";
            w.Get<CheckBox>("checkConvertBytes", second).Checked = true;
            // Closing writes the editor tabs and the changed settings.
            second.Close();

            int active = 0;
            // Reads the saved tabs for the account and sets active to the index of the tab that
            // was current.
            List<SqlScript> scripts = Session.ReadSqlScripts(Utils.GetAccountFromServer("localhost"), ref active);
            Assert.Equal("select 'kept across runs';", scripts[active].sqlBox.Text);
            Assert.Equal("Off", Config.GetString("AutoRefreshSchemas", ""));
            Assert.True(Config.GetBoolean("HistoryConvertBytes", false));
            // Set back so later windows start with auto-refresh on and bytes unconverted.
            Config.SetString("AutoRefreshSchemas", "On");
            Config.SetBoolean("HistoryConvertBytes", false);
        }

        [Fact]
        public void CancelStopsARunningQuery()
        {
            w.Click("buttonAddSQL");
            // The first statement sleeps for five seconds, the second would return at once.
            w.Get<ScintillaNET.Scintilla>("sqlBox").Text = "select pg_sleep(5);\nselect 1 as A;";
            // The cancel click comes from a timer tick after 500 ms, so it lands only if the
            // message loop keeps running while Execute runs.
            Timer timer = new Timer { Interval = 500 };
            timer.Tick += (s, e) => { timer.Stop(); w.Click("buttonCancel"); };
            timer.Start();
            Stopwatch watch = Stopwatch.StartNew();
            w.Click("buttonExecute");
            timer.Dispose();

            // Under 4 s, well short of the 5 s sleep, so the sleep was cut off.
            Assert.True(watch.Elapsed < TimeSpan.FromSeconds(4), "ran " + watch.Elapsed);
            // One result only: the cancelled statement reports an error and the next one does not
            // run.
            Assert.NotEqual("", w.Results.Single().exceptionMessage);
            Assert.True(w.Get<ToolStripButton>("buttonExecute").Enabled);
        }

        [Fact]
        public void AutocompleteFollowsTheTypingAndReturnTakesTheName()
        {
            // Picking the schema puts its objects in the list.
            w.Get<ToolStripComboBox>("comboSchema").SelectedItem = "PUBLIC";
            w.Get<ToolStripComboBox>("comboSchema").SelectedItem = "SALES";
            ScintillaNET.Scintilla sqlBox = w.Get<ScintillaNET.Scintilla>("sqlBox");
            w.Click("buttonAddSQL");
            sqlBox.Text = "select * from ";
            // The caret is put at the end, so typed letters continue the statement.
            sqlBox.Select(sqlBox.TextLength, 0);
            SqlWindow.Type(sqlBox, "O", "R", "D", "{DOWN}", "{ENTER}");
            Assert.Equal("select * from ORDERS", sqlBox.Text);
        }

        [Fact]
        public void EditorFindsWrapsAndZooms()
        {
            ScintillaNET.Scintilla sqlBox = w.Get<ScintillaNET.Scintilla>("sqlBox");
            w.Click("buttonAddSQL");
            sqlBox.Text = "select a from t;\nselect b from t;";
            w.Click("buttonSearch");
            // Exactly one find and replace form must be open.
            Form find = Application.OpenForms.OfType<ScintillaNET.FindReplaceDialog.FindReplaceForm>().Single();
            Assert.True(find.Visible);
            // The first two text boxes, in control order, are the find and replace texts.
            TextBox[] boxes = find.Controls.OfType<TextBox>().ToArray();
            boxes[0].Text = "from t";
            boxes[1].Text = "from u";
            find.Controls.OfType<Button>().Single(b => b.Text == "Replace all").PerformClick();
            Assert.Equal("select a from u;\nselect b from u;", sqlBox.Text);
            find.Close();

            w.Click("buttonWordWrap");
            Assert.Equal(ScintillaNET.WrapMode.Word, sqlBox.WrapMode);
            w.Click("buttonWordWrap");
            Assert.Equal(ScintillaNET.WrapMode.None, sqlBox.WrapMode);

            int zoom = sqlBox.Zoom;
            // Ctrl with the numpad plus raises the zoom by one step.
            typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(sqlBox, new object[] { new KeyEventArgs(Keys.Control | Keys.Add) });
            Assert.Equal(zoom + 1, sqlBox.Zoom);
        }

        [Fact]
        public void SelectingAnObjectPreviewsItsDdl()
        {
            ScintillaNET.Scintilla defBox = w.Get<ScintillaNET.Scintilla>("defBox");
            // Shows the DDL panel; it is toggled back in finally so the panel's start state holds
            // for other tests.
            w.Click("buttonToggleDDLPanel");
            try
            {
                // Another table is selected first, so choosing ORDERS is a change of selection.
                w.Select("DEMO_DB", "SALES", "Tables", "ORDER_ITEMS");
                w.Select("DEMO_DB", "SALES", "Tables", "ORDERS");
                // The preview starts with the row count, three for ORDERS.
                Assert.Contains("-- Rows  : 3", defBox.Text);
                Assert.Contains("create or replace TABLE ORDERS", defBox.Text);
            }
            finally
            {
                w.Click("buttonToggleDDLPanel");
            }
        }

        [Fact]
        public void DdlPaneOpensHiddenAsTheSettingSays()
        {
            SplitContainer tree = w.Get<SplitContainer>("splitTree");
            // A second panel no taller than its minimum size is taken as hidden.
            Assert.True(tree.Panel2.Height <= tree.Panel2MinSize, tree.Panel2.Height + " of " + tree.Height);
        }

        [Fact]
        public void EditorAndTreeKeepTheirHeightAfterExecuteAndDdlToggle()
        {
            SplitContainer editor = w.Get<SplitContainer>("splitSQL"), tree = w.Get<SplitContainer>("splitTree");
            w.Click("buttonAddSQL");
            w.Get<ScintillaNET.Scintilla>("sqlBox").Text = "select 1 as A;";
            w.Click("buttonExecute");
            w.Click("buttonToggleDDLPanel");
            try
            {
                // After a run and a DDL toggle, the editor and the tree must each keep more than
                // half of their split.
                Assert.True(editor.Panel1.Height > editor.Height / 2, editor.Panel1.Height + " of " + editor.Height);
                Assert.True(tree.Panel1.Height > tree.Height / 2, tree.Panel1.Height + " of " + tree.Height);
            }
            finally
            {
                w.Click("buttonToggleDDLPanel");
            }
        }

        [Fact]
        public void TypingTheStartOfACurrentSchemaTableOffersIt()
        {
            // A fresh window starts on the saved last schema, SALES, so its tables are offered
            // without qualification.
            FormConn second = w.Open();
            ScintillaNET.Scintilla sqlBox = w.Get<ScintillaNET.Scintilla>("sqlBox", second);
            w.Get<ToolStripItem>("buttonAddSQL", second).PerformClick();
            sqlBox.Text = "select * from ORDER_I";
            sqlBox.SelectionStart = sqlBox.TextLength;
            MethodInfo keyDown = typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance);
            // Ctrl+Space opens the list for the partial name, and Enter takes the single match.
            keyDown.Invoke(sqlBox, new object[] { new KeyEventArgs(Keys.Control | Keys.Space) });
            keyDown.Invoke(sqlBox, new object[] { new KeyEventArgs(Keys.Enter) });
            string typed = sqlBox.Text;
            // Closed before the assert, so a failure does not leave the second window open.
            second.Close();
            Assert.Equal("select * from ORDER_ITEMS", typed);
        }

        [Fact]
        public void FavoritesChooseTheSchemasAndTheScanCanBeCancelled()
        {
            w.WaitFor(() => !w.Main.BackgroundTaskIsRunning);
            string account = Utils.GetAccountFromServer(w.Cs.Server);
            // Kept so the favourites can be written back in finally.
            List<Favorite> before = AllFavorites.Read(account, "SYSADMIN");
            Timer timer = new Timer { Interval = 100 };
            // Waits for the favourites dialog, stops itself, ticks SALES_DB and confirms.
            timer.Tick += (s, e) =>
            {
                FormFavorites dialog = Application.OpenForms.OfType<FormFavorites>().FirstOrDefault(f => f.Visible);
                if (dialog == null)
                    return;
                timer.Stop();
                TreeView choices = (TreeView)dialog.Controls.Find("treeFavorites", true).Single();
                // Nodes are found by key, so the database node's key must be its name.
                choices.Nodes["SALES_DB"].Checked = true;
                ((Button)dialog.Controls.Find("buttonOK", true).Single()).PerformClick();
            };
            timer.Start();
            w.Click("buttonFavorites");
            timer.Dispose();
            try
            {
                Assert.Contains(AllFavorites.Read(account, "SYSADMIN"), f => f.Database == "SALES_DB");
                Assert.NotNull(w.Get<TreeView>("dbTreeView").Nodes["SALES_DB"]);

                // Cancel the scan from the main window's progress bar, as the user does.
                ToolStripItem cancel = (ToolStripItem)typeof(FormMain).GetField("buttonCancel", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(w.Main);
                // Waits for the button or the end of the task; the next assert fails if the scan
                // ended first.
                w.WaitFor(() => cancel.Visible || !w.Main.BackgroundTaskIsRunning);
                Assert.True(w.Main.BackgroundTaskIsRunning, "scan already over");
                // Cancelling asks for confirmation, answered Yes.
                w.Answering(DialogResult.Yes, () => cancel.PerformClick());
                w.WaitFor(() => !w.Main.BackgroundTaskIsRunning);
                // At least one SALES_DB schema node has no Tables folder, showing the scan stopped
                // before reaching it.
                Assert.Contains(w.Get<TreeView>("dbTreeView").Nodes["SALES_DB"].Nodes.Cast<TreeNode>(), n => n.Nodes["Tables"] == null);
            }
            finally
            {
                // The favourites are put back even if an assert failed.
                AllFavorites.Write(account, "SYSADMIN", before);
            }
        }
    }
}
