/*
 * Integration tests for lineage building, table data analysis, duplicate-key detection,
 * de-duplication and recovery scripts, run against a live warehouse connection. Some tests call
 * the library classes directly; others invoke private handlers of a connection window through
 * reflection. Each fact in the first class opens its own connection from Warehouse(), creates
 * objects whose names end in the per-run number, asserts on the results and disconnects. The
 * second class shares one connection window, given by the SqlWindow collection fixture, and reads
 * and drives its private fields and handlers by name. Window steps go through a Dialogs scope: its
 * Handler receives the forms that open, and the tests read its Messages and wait with WaitFor.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Windows.Forms;
using MindFusion.Diagramming;
using MindFusion.Diagramming.WinForms;
using PelnoDor;
using Xunit;

namespace PelnoDor.Tests
{
    /// <summary>
    /// Lineage, data analysis, duplicate keys, de-duplication and recovery scripts on the warehouse
    /// stand-in (port in PGPORT); the window tests need an X display.
    /// </summary>
    public class LineageAndAnalysisTests
    {
        /// <summary>
        /// Lets GetField and GetMethod reach private instance members of FormConn by their names.
        /// </summary>
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        /// <summary>
        /// The warehouse port comes from PGPORT, with a fixed default when the variable is unset.
        /// </summary>
        static readonly string port = Environment.GetEnvironmentVariable("PGPORT") ?? "54329";
        // Objects of one run get their own names, so runs on the same warehouse do not meet.
        static readonly string run = (DateTime.Now.Ticks % 100000000).ToString();

        /// <summary>
        /// Opens a new connection to SALES_DB on localhost at the chosen port; each test
        /// disconnects it at its end.
        /// </summary>
        static SnowflakeConnection Warehouse()
        {
            return new SnowflakeConnection("Driver={SnowflakeDSIIDriver};Server=localhost;Port=" + port + ";Database=SALES_DB;Uid=DEMO_USER;Pwd=Demo-2024;", 30);
        }

        /// <summary>
        /// Splits the script into statements and drops blank pieces, such as the empty text after a
        /// trailing semicolon. It asserts that each statement comes back with an empty
        /// exceptionMessage, so the first failing statement stops the test with its message.
        /// </summary>
        static void Run(SnowflakeConnection sc, string script)
        {
            foreach (string statement in Parser.SplitStatements(script).Where(s => !string.IsNullOrWhiteSpace(s)))
                Assert.Equal("", sc.ExecuteQuery(statement).exceptionMessage);
        }

        /// <summary>
        /// Reads a FormConn field by name and casts it to T; a wrong name makes GetField return
        /// null, and the call then fails with a NullReferenceException.
        /// </summary>
        static T Field<T>(object o, string name) { return (T)typeof(FormConn).GetField(name, Any).GetValue(o); }

        /// <summary>
        /// Calls a private event handler the way a click would, with the window itself as sender
        /// and empty event arguments.
        /// </summary>
        static void Handler(FormConn conn, string name) { typeof(FormConn).GetMethod(name, Any).Invoke(conn, new object[] { conn, EventArgs.Empty }); }

        [Fact]
        public void LineageFollowsViewDefinitionAndLastInsertOfTable()
        {
            SnowflakeConnection sc = Warehouse();
            // Both names carry the run number, so the view and table are new on every run and need
            // no cleanup before creation.
            string table = "SALES_DB.STAGING.REGION_SALES_" + run, view = "SALES_DB.STAGING.REGION_REPORT_" + run;
            // An earlier insert into a table whose name only starts with the table's name must not
            // count, and the insert that counts is written in lower case.
            Run(sc, "create table " + table + " (region varchar(40), total numeric(12,2));" +
                    "create table " + table + "_OLD (region varchar(40), total numeric(12,2));" +
                    "insert into " + table + "_OLD select code, 0 from SALES_DB.PUBLIC.REGIONS;" +
                    "insert into " + table.ToLower() + " select r.name, sum(s.total) from SALES_DB.STAGING.RAW_SALES s join SALES_DB.PUBLIC.STORES st on st.id = s.store_id " +
                    "join SALES_DB.PUBLIC.REGIONS r on r.code = st.region_code group by r.name;" +
                    "create view " + view + " as select region, total from " + table + " where total > 0;");

            // GetUninitializedObject creates a FormConn without running its constructor, so no
            // window or controls are built; the builder only receives the object.
            FormConn conn = (FormConn)FormatterServices.GetUninitializedObject(typeof(FormConn));
            DiagramView diagramView = new DiagramView { Diagram = new Diagram() };
            // Lineage starts from the view placed at document point (10, 10), and the builder adds
            // its nodes to the diagram of diagramView.
            new LineageBuilder(conn, sc, diagramView, new ImageList(), false, 3, false).AddObjToLineage(view, "VIEW", new PointF(10f, 10f));

            List<DiagramNode> nodes = diagramView.Diagram.Nodes.Cast<DiagramNode>().ToList();
            // Node texts are compared with line breaks turned into spaces and sorted ordinally, so
            // layout order does not matter. The _OLD table and its insert must not appear, while
            // REGIONS appears only through the join of the counted insert.
            Assert.Equal(new[] { "INSERT statement", "Table RAW_SALES", "Table REGIONS", "Table REGION_SALES_" + run, "Table STORES", "View REGION_REPORT_" + run },
                nodes.Select(n => n.Text.Replace(Environment.NewLine, " ")).OrderBy(t => t, StringComparer.Ordinal));
            // Node details: the view keeps its DDL, the INSERT node the statement that filled the table.
            Assert.Contains("create or replace view REGION_REPORT_" + run, Utils.GetMetadata(nodes[0].Tag.ToString()));
            // The INSERT node's tag keeps the statement as it was run, including the lower-case
            // table name.
            Assert.Contains("insert into " + table.ToLower() + " select", nodes.Single(n => n.Text.StartsWith("INSERT")).Tag.ToString());
            sc.Disconnect();
        }

        [Fact]
        public void LineageWithoutAccessToAccountUsageSaysSo()
        {
            SnowflakeConnection sc = Warehouse();
            // The ANALYST role is expected to lack access to ACCOUNT_USAGE, which this test
            // depends on.
            Assert.True(sc.UseRole("ANALYST"));
            string database = "", schema = "", error = "";
            DateTime end = DateTime.MinValue;
            // With no access the call returns an empty string and reports the reason through the
            // ref error argument.
            Assert.Equal("", sc.GetLastInsertForTable("SALES_DB.STAGING.RAW_SALES", ref database, ref schema, ref end, true, ref error));
            Assert.StartsWith("You are not authorized to read from ACCOUNT_USAGE", error);
            sc.Disconnect();
        }

        [Fact]
        public void DeduplicateScriptLeavesOneRowPerKeyAndRecoveryScriptUndropsReplacedTable()
        {
            SnowflakeConnection sc = Warehouse();
            string copy = "SALES_DB.STAGING.STORES_" + run, replaced = "SALES_DB.STAGING.SALES_" + run;
            // A private copy of STORES is used, so the de-duplication below deletes rows only from
            // a table this run owns.
            Run(sc, "create table " + copy + " as select * from SALES_DB.PUBLIC.STORES;");

            // The key chosen for the table: two stores share region S.
            ParsedTable pt = new ParsedTable();
            // The key is set only on the parsed table, not as a constraint in the warehouse, and
            // both calls below use it.
            pt.pkConstraint.listPK.Add("REGION_CODE");
            pt.tableName = copy;
            string error = "";
            // The report counts distinct duplicate keys and the rows that share them: one
            // REGION_CODE value spread over two rows.
            Assert.Contains("1 keys have been found in 2 records", SQLFunctions.FindDuplicatesForTable(sc, copy, ref pt, ref error));
            Run(sc, SQLFunctions.ScriptDeduplicate(sc, copy, true, pt, ref error));
            Assert.Equal("", error);
            // After the script runs, a second search with the same key finds nothing, and the
            // returned report is empty.
            Assert.Equal("", SQLFunctions.FindDuplicatesForTable(sc, copy, ref pt, ref error));
            // One row per distinct REGION_CODE is left, which is two rows here.
            Assert.Equal(2L, sc.GetCount(copy, ref error));

            // A table replaced by another of the same name comes back; the replacement is kept aside.
            Run(sc, "create table " + replaced + " as select * from SALES_DB.STAGING.RAW_SALES; drop table " + replaced + ";" +
                    "create table " + replaced + " (store_id integer);");
            // The dropped table had two rows and its replacement has none, so a count of 2
            // afterwards shows the dropped table is back under the name.
            Run(sc, SQLFunctions.ScriptRecoveryForTable(replaced));
            Assert.Equal(2L, sc.GetCount(replaced, ref error));
            Assert.Equal("", error);
            sc.Disconnect();
        }

        [Fact]
        public void DuplicatesOfTableWithoutKeyAreRefused()
        {
            SnowflakeConnection sc = Warehouse();
            ParsedTable pt = new ParsedTable();
            string error = "";
            // Without a key on the parsed table, both calls return an empty string and set the
            // same message.
            Assert.Equal("", SQLFunctions.FindDuplicatesForTable(sc, "SALES_DB.STAGING.RAW_SALES", ref pt, ref error));
            Assert.Equal("Table SALES_DB.STAGING.RAW_SALES does not have a defined Primary Key.", error);
            // The error is cleared so that the next assertion checks the message from
            // ScriptDeduplicate and not the earlier one.
            error = "";
            Assert.Equal("", SQLFunctions.ScriptDeduplicate(sc, "SALES_DB.STAGING.RAW_SALES", true, new ParsedTable(), ref error));
            Assert.Equal("Table SALES_DB.STAGING.RAW_SALES does not have a defined Primary Key.", error);
            sc.Disconnect();
        }

        /// <summary>
        /// From the connection window: data analysis of a table from its tree menu, duplicates of a
        /// key picked in the key dialog, and a schema scan that cannot set its role and must free
        /// the background flag.
        /// </summary>
        [Fact]
        public void AnalysisAndDuplicatesRunFromConnectionWindow()
        {
            // The driver template carries the test port, and the connection settings below supply
            // the server and credentials.
            LicensingStatus license = new LicensingStatus
            {
                Ds2 = "Driver={SnowflakeDSIIDriver};Server=<server>;Port=" + port + ";Database=<database>;Uid=<username>;Pwd=<password>;"
            };
            ConnectionString cs = new ConnectionString
            {
                Name = "Analysis", Server = "localhost", Database = "DEMO_DB", Username = "DEMO_USER",
                Password = Cripto.Encrypt("Demo-2024", ""), Role = "", Warehouse = ""
            };
            // A separate connection learns the current role, because the favorites written below
            // are stored per account and role.
            SnowflakeConnection check = new SnowflakeConnection(cs.GetConnectionString(license), 30);
            string error = "";
            Assert.True(check.Connect(ref error), error);
            string role = check.GetCurrentRole();
            check.Disconnect();
            // The data folder is created first, so AllFavorites.Write has somewhere to store the
            // file.
            Directory.CreateDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "PelnoDor"));
            // A favorite for DEMO_DB.SALES makes the window load that schema into its tree.
            AllFavorites.Write(Utils.GetAccountFromServer(cs.Server), role, new List<Favorite> { new Favorite { Database = "DEMO_DB", Schema = "SALES" } });

            FormMain main = new FormMain();
            using (Dialogs dialogs = new Dialogs())
            {
                // The shell's own dialogs on load (connect, changelog) are closed as they come up.
                dialogs.Handler = f => { f.Close(); return true; };
                try
                {
                    main.Show();
                    main.GenerateSQLWindow(cs, license);
                    FormConn conn = main.MdiChildren.OfType<FormConn>().Single();
                    // The null-conditional chain keeps the condition false instead of throwing
                    // while the database, schema or Tables nodes are not yet loaded.
                    dialogs.WaitFor(() => !main.BackgroundTaskIsRunning && conn.tvOriginal.Nodes["DEMO_DB"]?.Nodes["SALES"]?.Nodes["Tables"]?.Nodes.Count >= 2, 90);
                    // Nodes are selected on the displayed dbTreeView, while tvOriginal is only
                    // read while waiting.
                    TreeView tree = Field<TreeView>(conn, "dbTreeView");
                    TreeNode tables = tree.Nodes["DEMO_DB"].Nodes["SALES"].Nodes["Tables"];
                    tree.SelectedNode = tables.Nodes.Cast<TreeNode>().Single(n => n.Text == "ORDERS");

                    // Row count, columns, and the distribution of one column within the distinct limit.
                    Handler(conn, "OpenDataAnalysis_Click");
                    Assert.Equal("Number of rows: 3", Field<ToolStripLabel>(conn, "labelNumberOfRows").Text);
                    ListView columns = Field<ListView>(conn, "listViewAnalysis");
                    Assert.Equal(new[] { "ID", "CUSTOMER_ID", "AMOUNT", "ORDERED_ON" }, columns.Items.Cast<ListViewItem>().Select(i => i.SubItems[1].Text));
                    // A distinct limit of 1 keeps only one value of the column selected next; item
                    // 1 is CUSTOMER_ID.
                    Field<ToolStripComboBox>(conn, "comboDataDistinctLimit").Text = "1";
                    columns.Items[1].Selected = true;
                    DataGridView distribution = Field<DataGridView>(conn, "dataGridAnalysis");
                    dialogs.WaitFor(() => distribution.Rows.Count == 1);
                    // The single row holds the value "1", its count of 2 and a third cell of 100.
                    Assert.Equal(new object[] { "1", 2L, 100d }, distribution.Rows[0].Cells.Cast<DataGridViewCell>().Select(c => c.Value));
                    // Selecting a value's whole row (as a click on its header does) samples its rows; the SQL names the column by position ($2).
                    distribution.CurrentCell = distribution.Rows[0].Cells[0];
                    // Selecting the whole row runs the sample query, and its only result set is
                    // read from listResults.
                    distribution.Rows[0].Selected = true;
                    ResultSet sample = Field<List<ResultSet>>(conn, "listResults").Single();
                    Assert.Equal("", sample.exceptionMessage);
                    Assert.Equal(new object[] { 10, 11 }, sample.dt.Select().Select(r => r["ID"]));

                    // Duplicates of a key chosen in the key dialog.
                    dialogs.Handler = f =>
                    {
                        // Returning false leaves every form other than the key dialog to the
                        // handling Dialogs applies by default.
                        if (!(f is FormERDSetPrimaryKey))
                            return false;
                        // Only CUSTOMER_ID is checked, so it alone becomes the key the search
                        // uses.
                        foreach (ListViewItem item in ((ListView)f.Controls.Find("listFields", true)[0]).Items)
                            item.Checked = item.Text == "CUSTOMER_ID";
                        ((Button)f.Controls.Find("buttonOK", true)[0]).PerformClick();
                        return true;
                    };
                    Handler(conn, "FindObjDuplicates_Click");
                    // The report line names the table, the chosen key and the counts: one key
                    // value shared by two orders.
                    Assert.Contains("DEMO_DB.SALES.ORDERS:" + Environment.NewLine + "Duplicates found for key [CUSTOMER_ID]: 1 keys have been found in 2 records", dialogs.Messages);

                    // A schema scan under a role that may not read one of its tables names that table and
                    // why, in the report and in the de-dupe script, instead of finding no duplicates.
                    string locked = "LOCKED_" + run;
                    // The table is created under the window's own connection and role, so the
                    // ANALYST role set below has no access to it.
                    Assert.Equal("", conn.sc.ExecuteQuery("create table DEMO_DB.SALES." + locked + " (ID integer primary key)").exceptionMessage);
                    try
                    {
                        // A detached tree path DEMO_DB/SALES/Tables is built, and the scans take
                        // the database and schema from the folder's parents. Nodes.Add returns the
                        // new child, so each call in the chain descends one level.
                        TreeNode folder = new TreeNode("DEMO_DB").Nodes.Add("SALES").Nodes.Add("Tables");
                        folder.Nodes.Add("ORDERS");
                        folder.Nodes.Add(locked);
                        // Both scans run under the role stored in this field.
                        typeof(FormConn).GetField("currentRole", Any).SetValue(conn, "ANALYST");
                        ScintillaNET.Scintilla sqlBox = Field<ScintillaNET.Scintilla>(conn, "sqlBox");
                        foreach (string scan in new[] { "FindDuplicatesInBackground", "MassiveDeDupeInBackground" })
                        {
                            // Each scan runs on a pool thread through reflection, and the test
                            // pumps dialogs until the task has completed.
                            System.Threading.Tasks.Task task = System.Threading.Tasks.Task.Run(() => typeof(FormConn).GetMethod(scan, Any).Invoke(conn, new object[] { folder }));
                            dialogs.WaitFor(() => task.IsCompleted);
                            // The test checks that the outcome does not turn into a report of no
                            // duplicates.
                            Assert.DoesNotContain(dialogs.Messages, m => m.StartsWith("No Primary Key duplicates found"));
                            Assert.Contains(locked, sqlBox.Text);
                            // Only the unreadable table is named in the output; ORDERS leaves
                            // nothing there.
                            Assert.DoesNotContain("ORDERS", sqlBox.Text);
                        }
                        // The de-dupe script marks the skipped table with a comment line that
                        // gives the reason.
                        Assert.Contains("-- ***** Table DEMO_DB.SALES." + locked + " was not scripted: ", sqlBox.Text);
                    }
                    finally
                    {
                        // The table is dropped in finally, so a failed assertion does not leave it
                        // behind.
                        conn.sc.ExecuteQuery("drop table DEMO_DB.SALES." + locked);
                    }

                    // A scan whose role cannot be set ends and leaves the next scan free to start.
                    typeof(FormConn).GetField("currentRole", Any).SetValue(conn, "NO_SUCH_ROLE");
                    // Here the scan runs on the test thread itself; the check on the next line
                    // requires that it cleared the background flag before returning.
                    typeof(FormConn).GetMethod("FindDuplicatesInBackground", Any).Invoke(conn, new object[] { tables });
                    Assert.False(main.BackgroundTaskIsRunning);
                    typeof(FormConn).GetMethod("MassiveDeDupeInBackground", Any).Invoke(conn, new object[] { tables });
                    Assert.False(main.BackgroundTaskIsRunning);
                    conn.Close();
                }
                finally
                {
                    main.Dispose();
                }
            }
        }
    }

    /// <summary>The Lineage and Data Analysis tabs of the shared connection window, driven through their handlers.</summary>
    [Collection("SqlWindow")]
    public class LineageTabTests
    {
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        /// <summary>
        /// The fixture is shared by every test in the SqlWindow collection, so each test starts
        /// from the state the previous one left behind.
        /// </summary>
        readonly SqlWindow w;

        public LineageTabTests(SqlWindow window) { w = window; }

        /// <summary>
        /// Invokes a private FormConn method on the shared window with the given arguments passed
        /// as they are.
        /// </summary>
        void Run(string method, params object[] args) => typeof(FormConn).GetMethod(method, Any).Invoke(w.Conn, args);

        [Fact]
        public void LineageFromTheTreeIsLaidOutShownRerunFromANodeAndCopied()
        {
            Diagram diagram = w.Get<Diagram>("diagramLineage");
            DiagramView view = w.Get<DiagramView>("diagramViewLineage");
            using (Dialogs dialogs = new Dialogs())
            {
                List<string> shown = new List<string>();
                // Each form that opens is recorded as its title plus the text of its textSQL
                // control, then closed.
                dialogs.Handler = f => { shown.Add(f.Text + ": " + f.Controls.Find("textSQL", true)[0].Text); f.Close(); return true; };
                w.Select("DEMO_DB", "SALES", "Views", "CUSTOMER_TOTALS");
                Run("OpenDataLineage_Click", null, EventArgs.Empty);
                // Lineage from the view reaches its two source tables, three nodes in all.
                Assert.Equal(new[] { "Table CUSTOMERS", "Table ORDERS", "View CUSTOMER_TOTALS" }, diagram.Nodes.Select(n => n.Text.Replace(Environment.NewLine, " ")).OrderBy(t => t, StringComparer.Ordinal));

                // The other layout moves the nodes, and toggling again puts them back.
                List<RectangleF> layout = diagram.Nodes.Select(n => n.GetBounds()).ToList();
                Run("buttonToggleLayoutLineage_Click", null, EventArgs.Empty);
                Assert.NotEqual(layout, diagram.Nodes.Select(n => n.GetBounds()));
                Run("buttonToggleLayoutLineage_Click", null, EventArgs.Empty);
                // Toggling twice must bring every node back to its exact earlier bounds.
                Assert.Equal(layout, diagram.Nodes.Select(n => n.GetBounds()));

                // Node details: the DDL of the double-clicked table.
                DiagramNode orders = diagram.Nodes.Single(n => n.Text.EndsWith("ORDERS"));
                // Assert.Single also checks that the double-click opened exactly one form.
                Run("diagramLineage_NodeDoubleClicked", diagram, new NodeEventArgs(orders, MouseButtons.Left));
                Assert.StartsWith("DDL Script: -- Object name: DEMO_DB.SALES.ORDERS", Assert.Single(shown));
                Assert.Contains("create or replace TABLE ORDERS", shown[0]);
                // A click on a shape without a tag is taken as any other.
                ShapeNode bare = diagram.Factory.CreateShapeNode(new RectangleF(0, 0, 10, 10), null);
                Run("diagramLineage_NodeClicked", diagram, new NodeEventArgs(bare, MouseButtons.Left));
                diagram.Nodes.Remove(bare);

                // Re-run from the node under the last right click.
                RectangleF b = orders.GetBounds();
                PointF origin = view.ClientToDoc(Point.Empty);
                // Document units per pixel are measured across a 100-pixel span; origin is the
                // document point at client (0, 0).
                float unitsPerPixel = (view.ClientToDoc(new Point(100, 0)).X - origin.X) / 100f;
                typeof(FormConn).GetField("lastClickedPoint", Any).SetValue(w.Conn,
                    view.PointToScreen(new Point((int)((b.X + b.Width / 2 - origin.X) / unitsPerPixel), (int)((b.Y + b.Height / 2 - origin.Y) / unitsPerPixel))));
                Run("reRunLineage_Click", null, EventArgs.Empty);
                // Re-running from ORDERS puts it first, and the view that used it no longer
                // appears.
                Assert.Equal("Table ORDERS", diagram.Nodes[0].Text.Replace(Environment.NewLine, " "));
                Assert.DoesNotContain(diagram.Nodes, n => n.Text.StartsWith("View"));

                // Mono's clipboard keeps the image itself (reading it back in-process gives null).
                Run("copyToClipboardLineage_Click", null, EventArgs.Empty);
                Assert.Contains("Diagram copied to Clipboard. You can also copy part of the diagram by selecting it.", dialogs.Messages);
                Assert.True(Clipboard.ContainsImage());
            }
        }

        [Fact]
        public void ClickingAValueInTheAnalysisGridSamplesItsRows()
        {
            w.Select("DEMO_DB", "SALES", "Tables", "ORDERS");
            Run("OpenDataAnalysis_Click", null, EventArgs.Empty);
            // With a limit of 1000, every distinct CUSTOMER_ID is listed, which is two rows.
            w.Get<ToolStripComboBox>("comboDataDistinctLimit").Text = "1000";
            w.Get<ListView>("listViewAnalysis").Items[1].Selected = true;
            DataGridView grid = w.Get<DataGridView>("dataGridAnalysis");
            Assert.Equal(2, grid.Rows.Count);
            Rectangle cell = grid.GetCellDisplayRectangle(0, 1, false);
            MouseEventArgs click = new MouseEventArgs(MouseButtons.Left, 1, cell.X + 5, cell.Y + 5, 0);
            // OnMouseDown and OnMouseUp are protected, so they are invoked through reflection with
            // a point 5 pixels inside row 1 of the first column.
            typeof(Control).GetMethod("OnMouseDown", Any).Invoke(grid, new object[] { click });
            typeof(Control).GetMethod("OnMouseUp", Any).Invoke(grid, new object[] { click });
            Assert.Same(grid.Rows[1], grid.SelectedRows.Cast<DataGridViewRow>().Single());
            // CUSTOMER_ID is the second column of ORDERS, so the sample query filters on $2.
            Assert.StartsWith("select * from DEMO_DB.SALES.ORDERS where $2 = ", w.Results.Single().query);
        }
    }
}
