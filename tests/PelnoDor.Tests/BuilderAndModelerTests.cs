/*
 * Exercises the Query Builder and Data Modeler tabs of a shared connection window by calling its
 * private event handlers through reflection, then checks the diagrams, the generated SQL or DDL,
 * and the warehouse results. The constructor takes both diagrams and their views from the window
 * and empties them, so every test starts from blank diagrams with "Auto-link" matching. Modal
 * dialogs raised by a handler are answered by a timer in Answer, which hands each newly shown
 * dialog the next scripted step. RightClick plants the screen point that table and field menu
 * handlers read from lastClickedPoint, so it must run before those handlers. Tests that create
 * warehouse tables drop them and refresh the tree in finally blocks, so later tests see the
 * original schemas.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using MindFusion.Diagramming;
using MindFusion.Diagramming.WinForms;
using PelnoDor;
using Xunit;

namespace PelnoDor.Tests
{
    /// <summary>
    /// The jobs of the Query Builder and Data Modeler tabs, run through the connection window's
    /// own handlers on the warehouse stand-in. No file dialog is opened: a diagram is saved to its
    /// current file as saving before opening another does.
    /// </summary>
    [Collection("SqlWindow")]
    public class BuilderAndModelerTests
    {
        /// <summary>
        /// Every reflective lookup uses these flags, so private handlers and fields of the window,
        /// its dialogs and FileDialog can be reached.
        /// </summary>
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
        /// <summary>
        /// Expected query text is built with this separator, so the comparisons hold whatever
        /// newline the platform uses.
        /// </summary>
        static readonly string n = Environment.NewLine;
        readonly SqlWindow w;
        readonly Diagram builder, erd;
        readonly DiagramView builderView, erdView;

        /// <summary>
        /// xUnit builds a new instance for each test, but the window comes from the "SqlWindow"
        /// collection and is shared by all of them.
        /// </summary>
        public BuilderAndModelerTests(SqlWindow window)
        {
            w = window;
            builder = w.Get<Diagram>("diagramControl");
            builderView = w.Get<DiagramView>("diagramView");
            erd = w.Get<Diagram>("diagramERD");
            erdView = w.Get<DiagramView>("diagramViewERD");
            // Because the window outlives each test, leftover nodes would change the auto-linking
            // and the node and link counts asserted below.
            builder.ClearAll();
            erd.ClearAll();
            // One test switches the match mode to "Auto-link PK", and without this reset that mode
            // would carry into the next test.
            w.Get<ToolStripComboBox>("comboMatch").Text = "Auto-link";
        }

        /// <summary>
        /// Finds the named method on FormConn, public or not, and invokes it on the window's
        /// connection form. A misspelled name yields a null method, and the call then throws.
        /// </summary>
        object Run(string method, params object[] args) => typeof(FormConn).GetMethod(method, Any).Invoke(w.Conn, args);

        /// <summary>
        /// Handlers get a null sender and empty EventArgs, as happens for any click raised this
        /// way.
        /// </summary>
        void Click(string handler) => Run(handler, null, EventArgs.Empty);

        /// <summary>
        /// Reads a field by name from the object's runtime type. It reaches the grids, boxes and
        /// lists of dialog forms that expose no public accessor.
        /// </summary>
        static T Field<T>(object o, string name) => (T)o.GetType().GetField(name, Any).GetValue(o);

        /// <summary>
        /// Calls the form's button handler directly instead of clicking the button, so visibility
        /// and focus don't matter.
        /// </summary>
        static void Press(Form f, string handler) => f.GetType().GetMethod(handler, Any).Invoke(f, new object[] { null, EventArgs.Empty });

        /// <summary>
        /// Runs the action while the modal dialogs it opens get the given steps in turn; a dialog
        /// beyond the steps is cancelled (so nothing hangs) and fails the test.
        /// </summary>
        List<string> Answer(Action run, params Action<Form>[] steps)
        {
            // Steps are consumed in order, one for each distinct dialog that appears.
            Queue<Action<Form>> queue = new Queue<Action<Form>>(steps);
            List<string> titles = new List<string>(), unexpected = new List<string>();
            Form last = null;
            // A WinForms timer ticks through the UI message loop, which keeps pumping inside a
            // modal dialog's own loop. Because of that, ticks arrive while run() is still blocked
            // showing the dialog.
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                // Takes the most recently opened form that is both modal and visible, which is the
                // dialog currently on top.
                Form dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible);
                // A dialog stays open across several ticks, and comparing it with the last one
                // seen gives each dialog exactly one step.
                if (dialog == null || dialog == last)
                    return;
                last = dialog;
                titles.Add(dialog.Text);
                if (queue.Count > 0)
                {
                    Action<Form> step = queue.Dequeue();
                    // Posting the step defers it until after this tick handler has returned.
                    dialog.BeginInvoke((Action)(() => step(dialog)));
                }
                else
                {
                    unexpected.Add(dialog.Text);
                    // Setting DialogResult on a modal form closes it, so an unscripted dialog
                    // cannot hang the test; its title is kept so the test fails afterwards.
                    dialog.DialogResult = DialogResult.Cancel;
                }
            };
            timer.Start();
            // The timer is stopped even when run throws, so no stray tick closes a dialog that
            // belongs to a later test.
            try { run(); }
            finally { timer.Stop(); timer.Dispose(); }
            Assert.Empty(unexpected);
            // A step left in the queue means a dialog the test expected never appeared.
            Assert.Empty(queue);
            // Titles come back in order of appearance, so a caller can check, for instance, that
            // the last dialog was an error box.
            return titles;
        }

        static Action<Form> Ok => f => f.DialogResult = DialogResult.OK;

        /// <summary>
        /// The cast assumes the dialog is a FormInputBox. The step stores the text as its Result
        /// and closes it with OK.
        /// </summary>
        static Action<Form> Input(string text) => f => { ((FormInputBox)f).Result = text; f.DialogResult = DialogResult.OK; };

        /// <summary>Where a right click on the row of the table (-1: its caption) leaves lastClickedPoint.</summary>
        void RightClick(DiagramView view, TableNode table, int row)
        {
            // The document point at client pixel (0,0), set against the one 100 pixels to the
            // right, gives document units per pixel at the current zoom. For example, if those
            // points are 0 and 26.46 units, the scale is 0.2646.
            PointF origin = view.ClientToDoc(Point.Empty);
            float unitsPerPixel = (view.ClientToDoc(new Point(100, 0)).X - origin.X) / 100f;
            RectangleF b = table.GetBounds();
            // The caption (-1) is hit 2 units below the table's top, and a row at 3 units into its
            // 6-unit band below the caption. For example, with a caption height of 5, row 2 is hit
            // at Top + 5 + 12 + 3 = Top + 20, always 5 units in from the left edge.
            float y = row < 0 ? b.Top + 2 : b.Top + table.CaptionHeight + 6 * row + 3;
            // The document point is turned back into client pixels and then into screen
            // coordinates. The connection form's handlers read it from lastClickedPoint in place
            // of a real mouse position.
            w.Conn.GetType().GetField("lastClickedPoint", Any).SetValue(w.Conn,
                view.PointToScreen(new Point((int)((b.X + 5 - origin.X) / unitsPerPixel), (int)((y - origin.Y) / unitsPerPixel))));
        }

        /// <summary>
        /// Gives the index of the first row whose first cell reads the column name; First throws
        /// when no row matches.
        /// </summary>
        static int Row(TableNode table, string column) => Enumerable.Range(0, table.Rows.Count).First(i => table[0, i].PlainText == column);

        // QUERY BUILDER

        /// <summary>Adds the table from the tree's menu, as "Add to Query Builder" does.</summary>
        TableNode Add(string name, string schema = "SALES")
        {
            // Selects the tree node DEMO_DB > schema > Tables > name, because the handler acts on
            // the selected node; the added table is the last node in the diagram.
            w.Select("DEMO_DB", schema, "Tables", name);
            Click("AddObjToQueryBuilder_Click");
            return (TableNode)builder.Nodes[builder.Nodes.Count - 1];
        }

        string Query()
        {
            string query = "", error = "";
            // BuildQuery returns false and fills error on failure; the error text becomes the
            // assertion message.
            Assert.True(new QueryBuilder(builder).BuildQuery(ref query, ref error), error);
            return query;
        }

        /// <summary>
        /// Simulates a left double click on the column's cell, the builder's gesture for choosing
        /// that field for the query.
        /// </summary>
        void Select(TableNode table, string column) =>
            Run("diagramControl_CellDoubleClicked", builder, new CellEventArgs(table, Row(table, column), MouseButtons.Left));

        [Fact]
        public void TablesFromTheTreeAreAutoLinkedByTheirMatchingColumns()
        {
            TableNode orders = Add("ORDERS");
            TableNode items = Add("ORDER_ITEMS");

            // Auto-linking two tables that share a key column gives exactly one link, from
            // ORDERS.ID to ORDER_ITEMS.ORDER_ID.
            DiagramLink link = Assert.Single(builder.Links);
            Assert.Same(orders, link.Origin);
            Assert.Equal("ID", orders[0, link.OriginIndex].PlainText);
            Assert.Equal("ORDER_ID", items[0, link.DestinationIndex].PlainText);

            // The other table's own key is not "named after" this one: ORD_LINE.LINE_ID is not joined to ORD_HEAD.ORD_ID.
            SnowflakeConnection other = w.Warehouse();
            other.UseDatabase("DEMO_DB");
            other.ExecuteQuery("create table PUBLIC.ORD_HEAD (ORD_ID number primary key, CLIENT varchar)");
            other.ExecuteQuery("create table PUBLIC.ORD_LINE (LINE_ID number primary key, ORD_ID number, QTY number)");
            other.ExecuteQuery("insert into PUBLIC.ORD_HEAD values (1, 'A'), (2, 'B')");
            // Each of the three ORD_LINE rows matches one ORD_HEAD row. A join on ORD_ID therefore
            // returns 3 rows, while a join on the keys or a cross join would not.
            other.ExecuteQuery("insert into PUBLIC.ORD_LINE values (10, 1, 5), (11, 1, 6), (12, 2, 7)");
            try
            {
                // Add picks tables from the tree, so the test waits until the refreshed tree lists
                // ORD_LINE and no background task is still running.
                w.RefreshBranch("DEMO_DB");
                w.WaitFor(() => w.Conn.tvOriginal.Nodes["DEMO_DB"].Nodes["PUBLIC"].Nodes["Tables"]?.Nodes["ORD_LINE"] != null && !w.Main.BackgroundTaskIsRunning);
                // Both matching modes must pick the shared ORD_ID columns and build a query that
                // runs.
                foreach (string mode in new[] { "Auto-link", "Auto-link PK" })
                {
                    // Each mode starts from an empty diagram, so the single link asserted next
                    // comes from that mode alone.
                    builder.ClearAll();
                    w.Get<ToolStripComboBox>("comboMatch").Text = mode;
                    TableNode head = Add("ORD_HEAD", "PUBLIC");
                    TableNode line = Add("ORD_LINE", "PUBLIC");
                    link = Assert.Single(builder.Links);
                    Assert.Same(head, link.Origin);
                    Assert.Equal("ORD_ID ORD_ID", head[0, link.OriginIndex].PlainText + " " + line[0, link.DestinationIndex].PlainText);
                    Select(head, "CLIENT");
                    Select(line, "QTY");
                    Assert.Equal(3, other.ExecuteQuery(Query()).dt.Rows.Count);
                }
            }
            finally
            {
                // The drops run in finally so the extra tables never leak into other tests, even
                // when an assertion above fails.
                other.ExecuteQuery("drop table PUBLIC.ORD_LINE");
                other.ExecuteQuery("drop table PUBLIC.ORD_HEAD");
                w.RefreshBranch("DEMO_DB");
                // Waits until the tree no longer lists ORD_LINE, so later tests don't pick the
                // dropped table from a stale tree.
                w.WaitFor(() => w.Conn.tvOriginal.Nodes["DEMO_DB"].Nodes["PUBLIC"].Nodes["Tables"]?.Nodes["ORD_LINE"] == null && !w.Main.BackgroundTaskIsRunning);
            }
        }

        [Fact]
        public void LinkClosingACycleIsRemovedAndTheQueryStillBuilds()
        {
            TableNode orders = Add("ORDERS");
            TableNode items = Add("ORDER_ITEMS");
            Select(orders, "AMOUNT");
            // With auto-linking already joining ORDERS to ORDER_ITEMS, this link back from
            // ORDER_ITEMS to ORDERS closes a cycle.
            DiagramLink back = items.AddRelation(0, Relationship.OneToMany, orders, 0);

            // Unlike Answer, this closes any modal dialog the handler raises without checking its
            // title or counting it.
            Timer answer = new Timer { Interval = 100 };
            answer.Tick += (s, e) => Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible)?.Close();
            answer.Start();
            // The link-created handler is invoked directly with the new link, as the diagram would
            // invoke it for a link a user draws.
            try { Run("diagramControl_LinkCreated", builder, new LinkEventArgs(back)); }
            finally { answer.Dispose(); }

            // Only the auto-link remains once the handler removes the link that closed the cycle.
            Assert.Single(builder.Links);
            Assert.Contains("FROM" + n + "      DEMO_DB.SALES.ORDERS T1", Query());
        }

        [Fact]
        public void SelectingAllAndNoFieldsOfATable()
        {
            TableNode orders = Add("ORDERS");
            // A caption click (-1) makes the table-level menu handlers act on ORDERS as a whole.
            RightClick(builderView, orders, -1);
            Click("builderSelectAll_Click");
            // Select all marks every column in table order, so ID and then CUSTOMER_ID come first
            // under alias T1.
            Assert.StartsWith("SELECT" + n + "      T1.ID," + n + "      T1.CUSTOMER_ID,", Query());

            Click("builderDeselectAll_Click");
            string query = "", error = "";
            // With no field selected, BuildQuery fails, and its error text explains why.
            Assert.False(new QueryBuilder(builder).BuildQuery(ref query, ref error));
            Assert.StartsWith("No fields selected", error);
        }

        [Fact]
        public void FilterAggregationAndHavingSetFromTheFieldMenu()
        {
            TableNode orders = Add("ORDERS");
            Select(orders, "CUSTOMER_ID");
            // The filter handler acts on the row under the planted point, here ORDERED_ON, and
            // takes the condition from one input box.
            RightClick(builderView, orders, Row(orders, "ORDERED_ON"));
            Answer(() => Click("changeFieldFilter_Click"), Input("> '2024-01-31'"));
            RightClick(builderView, orders, Row(orders, "AMOUNT"));
            // Aggregation asks twice, first for the expression and then for the HAVING condition.
            Answer(() => Click("changeFieldAggregation_Click"), Input("sum(AMOUNT)"), Input(">= 50"));

            // CUSTOMER_ID is grouped because it is the only selected field not aggregated.
            // ORDERED_ON appears only in WHERE, and every column, even inside sum(), is qualified
            // with alias T1.
            Assert.Equal("SELECT" + n + "      T1.CUSTOMER_ID," + n + "      sum(T1.AMOUNT)" + n + "FROM" + n + "      DEMO_DB.SALES.ORDERS T1" + n +
                         "WHERE" + n + "      T1.ORDERED_ON > '2024-01-31'" + n + "GROUP BY" + n + "      T1.CUSTOMER_ID" + n +
                         "HAVING" + n + "      sum(T1.AMOUNT) >= 50" + n + ";", Query());
        }

        [Fact]
        public void OuterJoinAndCountStarFromTheTableMenu()
        {
            TableNode orders = Add("ORDERS");
            TableNode items = Add("ORDER_ITEMS");
            Select(items, "PRODUCT");
            RightClick(builderView, items, -1);
            // Setting outer join on ORDER_ITEMS turns its join into a LEFT OUTER JOIN from ORDERS.
            Click("setOuterJoin_Click");
            RightClick(builderView, orders, -1);
            Click("addCountStar_Click");

            string query = Query();
            Assert.Contains("LEFT OUTER JOIN DEMO_DB.SALES.ORDER_ITEMS T2 ON", query);
            Assert.Contains("count(*)", query);
            // count(*) makes the query aggregate, so the selected PRODUCT field lands in GROUP BY.
            Assert.Contains("GROUP BY" + n + "      T2.PRODUCT", query);
        }

        [Fact]
        public void InvertingOutgoingLinksSwapsTheStartingTable()
        {
            TableNode orders = Add("ORDERS");
            TableNode items = Add("ORDER_ITEMS");
            Select(orders, "ID");
            RightClick(builderView, orders, -1);
            // Inverting the outgoing links of ORDERS reverses the only link, so ORDER_ITEMS
            // becomes the origin and the first table, T1.
            Click("builderInvertOutgoing_Click");

            Assert.Same(items, Assert.Single(builder.Links).Origin);
            Assert.Contains("DEMO_DB.SALES.ORDER_ITEMS T1", Query());
        }

        [Fact]
        public void QueryGoesToTheSqlTabAndRunsIntoTheResults()
        {
            Add("ORDERS");
            TableNode items = Add("ORDER_ITEMS");
            Select(items, "PRODUCT");
            Click("buttonMoveScriptToSQL_Click");
            // Moving the script copies the built query text unchanged into the SQL editor and
            // switches to the SQL tab.
            Assert.Equal(Query(), w.Get<ScintillaNET.Scintilla>("sqlBox").Text);
            Assert.Same(w.Get<TabPage>("tabSQL"), w.Get<TabControl>("tabControl").SelectedTab);

            Click("buttonExecuteBuilder_Click");
            // Only real result rows are counted; the grid's new-row placeholder is left out.
            Assert.Equal(4, w.Get<DataGridView>("dataGridResult").Rows.Cast<DataGridViewRow>().Count(r => !r.IsNewRow));
        }

        [Fact]
        public void BuilderDiagramIsSavedAndReadBack()
        {
            TableNode orders = Add("ORDERS");
            Add("ORDER_ITEMS");
            Select(orders, "AMOUNT");
            string expected = Query();
            // A unique temporary file name keeps parallel or repeated runs apart.
            string file = Path.Combine(Path.GetTempPath(), "builder-" + Guid.NewGuid() + ".qbr");
            // With a current file set, SaveDiagram writes to it without showing a save dialog.
            w.Conn.GetType().GetField("currentFileDiagram", Any).SetValue(w.Conn, file);
            Run("SaveDiagram", true);
            Assert.False(builder.Dirty);

            builder.ClearAll();
            // The saved JSON is loaded straight into the diagram. An identical query shows that
            // the tables, link and field choices all survive the round trip.
            builder.LoadFromJson(File.ReadAllText(file));
            File.Delete(file);
            Assert.Equal(expected, Query());

            // A file that is not a diagram is reported when opened; the diagram and its file name stay.
            string broken = Path.Combine(Path.GetTempPath(), "builder-" + Guid.NewGuid() + ".qbr");
            File.WriteAllText(broken, "not a diagram");
            // A clean diagram keeps the dialogs to exactly the two scripted below, the file dialog
            // and the error box.
            builder.Dirty = false;
            OpenFileDialog open = w.Get<OpenFileDialog>("openScript");
            // The first step types the broken file's path into the dialog's file name box and
            // presses its open button, and the second acknowledges the error.
            List<string> titles = Answer(() => Click("buttonOpenBuilder_Click"), f =>
            {
                ((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", Any).GetValue(open)).Text = broken;
                ((Button)typeof(FileDialog).GetField("openSaveButton", Any).GetValue(open)).PerformClick();
            }, f => f.DialogResult = DialogResult.OK);
            File.Delete(broken);
            Assert.Equal("Error", titles.Last());
            Assert.Equal(expected, Query());
            // The failed open leaves the current file name as it was, so a later save still goes
            // to the earlier file.
            Assert.Equal(file, w.Get<string>("currentFileDiagram"));
        }

        [Fact]
        public void RefreshDropsATableGoneFromTheWarehouseWithItsLinks()
        {
            TableNode orders = Add("ORDERS");
            Add("ORDER_ITEMS");
            Assert.Same(orders, Assert.Single(builder.Links).Origin);
            // ORDERS, with its outgoing link, stands for a table dropped since it was added.
            TableNodeMetadata meta = new TableNodeMetadata(orders.Tag.ToString());
            meta.FullyQualifiedName = "DEMO_DB.SALES.ORDERS_DROPPED";
            orders.Tag = meta.Serialize();

            Click("buttonRefreshBuilder_Click");

            // Refresh removes the missing table together with its link, leaving ORDER_ITEMS alone.
            Assert.Equal("DEMO_DB.SALES.ORDER_ITEMS", new TableNodeMetadata(Assert.Single(builder.Nodes).Tag.ToString()).FullyQualifiedName);
            Assert.Empty(builder.Links);
        }

        [Fact]
        public void ExportedPdfIsOpenedWithTheDesktopViewer()
        {
            Add("ORDERS");
            // A fresh directory for each run means the export never meets an existing file of the
            // same name.
            string pdf = Path.Combine(Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "pelnodor-pdf-" + Guid.NewGuid().ToString("N"))).FullName, "builder.pdf");
            using (var desktop = new DesktopOpener())
            {
                SaveFileDialog save = w.Get<SaveFileDialog>("saveScript");
                // The steps fill in the save dialog with the PDF path, then answer Yes to the
                // confirmation that follows the export.
                List<string> titles = Answer(() => Click("buttonPDFBuilder_Click"), f =>
                {
                    ((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", Any).GetValue(save)).Text = pdf;
                    ((Button)typeof(FileDialog).GetField("openSaveButton", Any).GetValue(save)).PerformClick();
                }, f => f.DialogResult = DialogResult.Yes);
                Assert.Equal("Confirmation required", titles.Last());
                // The test polls until the opener records a path and then expects it to be the
                // exported file.
                w.WaitFor(() => desktop.Opened != "");
                Assert.Equal(pdf, desktop.Opened);
            }
        }

        /// <summary>Runs the refresh handler with Cancel pressed once the diagram first changes.</summary>
        void RefreshCancelled(Diagram diagram, string handler)
        {
            // The refresh starts only after earlier background work ends. Dirty is reset so that
            // the first change this refresh makes is what sets the cancel flag.
            w.WaitFor(() => !w.Main.BackgroundTaskIsRunning);
            diagram.Dirty = false;
            // The flag is set on the first change, and the finally block clears it so later
            // operations in the shared window aren't cancelled.
            EventHandler cancel = (s, e) => { if (diagram.Dirty) w.Main.cancelNow = true; };
            diagram.DirtyChanged += cancel;
            try { Click(handler); }
            finally { diagram.DirtyChanged -= cancel; w.Main.cancelNow = false; }
        }

        [Fact]
        public void CancelledRefreshKeepsEveryTableAndJoin()
        {
            TableNode orders = Add("ORDERS");
            Add("ORDER_ITEMS");
            Select(orders, "AMOUNT");
            string expected = Query();
            RefreshCancelled(builder, "buttonRefreshBuilder_Click");
            // A refresh cancelled after its first change keeps both tables and the selected field,
            // so the query is unchanged.
            Assert.Equal(2, builder.Nodes.Count);
            Assert.Equal(expected, Query());
        }

        [Fact]
        public void ZoomAndRightClickMenu()
        {
            float zoom = builderView.ZoomFactor;
            Click("buttonZoomIn_Click");
            // Each zoom step changes the factor by exactly 10, and zooming out returns to the
            // start.
            Assert.Equal(zoom + 10, builderView.ZoomFactor);
            Click("buttonZoomOut_Click");
            Assert.Equal(zoom, builderView.ZoomFactor);

            TableNode orders = Add("ORDERS");
            RightClick(builderView, orders, 1);
            // Moves the real cursor to the planted point, or to (0,0) if the field holds no Point,
            // so the click position and lastClickedPoint agree on row 1.
            Cursor.Position = w.Conn.GetType().GetField("lastClickedPoint", Any).GetValue(w.Conn) is Point p ? p : Point.Empty;
            Run("diagramControl_NodeClicked", builder, new NodeEventArgs(orders, MouseButtons.Right));
            ContextMenuStrip menu = w.Get<ContextMenuStrip>("contextMenuBuilder");
            Assert.True(menu.Visible);
            // A click on a field row rather than the caption shows the field items, such as the
            // filter entry.
            Assert.True(w.Get<ToolStripMenuItem>("changeFieldFilter").Visible);
            // Closing the menu keeps it from staying open into the next test.
            menu.Close();
        }

        // DATA MODELER

        /// <summary>Adds the schema's tables from the tree's menu, as "Add to Data Modeler" does.</summary>
        TableNode Table(string name) => erd.Nodes.OfType<TableNode>().First(t => new TableNodeMetadata(t.Tag.ToString()).GetTableName() == name);

        /// <summary>
        /// Selects the SALES schema node and runs "Add to Data Modeler", which brings in all its
        /// tables and their foreign key links.
        /// </summary>
        void AddSales()
        {
            w.Select("DEMO_DB", "SALES");
            Click("AddToERD_Click");
        }

        string Ddl()
        {
            string ddl = "", error = "";
            // BuildDDL returns false and fills error on failure; the error text becomes the
            // assertion message.
            Assert.True(new ErdBuilder(erd).BuildDDL(ref ddl, ref error), error);
            return ddl;
        }

        [Fact]
        public void SchemaFromTheTreeBringsItsTablesAndForeignKeyLinksWithTheirTexts()
        {
            AddSales();
            Assert.Same(w.Get<TabPage>("tabDataModeler"), w.Get<TabControl>("tabControl").SelectedTab);
            // SALES carries one foreign key, from ORDER_ITEMS to ORDERS, so exactly one link is
            // drawn.
            DiagramLink link = Assert.Single(erd.Links);
            Assert.Same(Table("ORDER_ITEMS"), link.Origin);
            Assert.Same(Table("ORDERS"), link.Destination);

            // The first toggle labels the link with its join columns. The second toggle, after an
            // orthogonal layout, clears the label again, so the toggle state survives the layout.
            Click("ButtonToggleLink_Click");
            Assert.Equal("ORDER_ID=ID", link.Text);
            Click("buttonOrthogonalLayout_Click");
            Click("ButtonToggleLink_Click");
            Assert.Equal("", link.Text);
        }

        [Fact]
        public void CancelledModelerRefreshKeepsTheTablesNotYetRead()
        {
            AddSales();
            // A refresh cancelled at its first change still leaves both SALES tables and the
            // foreign key link into ORDERS.
            RefreshCancelled(erd, "buttonRefreshERD_Click");
            Assert.Equal(new[] { "ORDERS", "ORDER_ITEMS" }, erd.Nodes.OfType<TableNode>().Select(t => new TableNodeMetadata(t.Tag.ToString()).GetTableName()).OrderBy(t => t, StringComparer.Ordinal));
            Assert.Same(Table("ORDERS"), Assert.Single(erd.Links).Destination);
        }

        /// <summary>Fills the new or edit table dialog: name, then rows of name, type, length, not null.</summary>
        static Action<Form> FillTable(string name, params (string column, string type, string length, bool notNull)[] rows) => f =>
        {
            // Grid columns as used here: 0 name, 1 primary key, 2 not null, 3 type, 4 length, 5
            // comment, 6 autoincrement.
            Field<TextBox>(f, "textTableName").Text = name;
            DataGridView grid = Field<DataGridView>(f, "dataGridTable");
            foreach (var r in rows)
            {
                int i = grid.Rows.Add();
                grid[0, i].Value = r.column;
                grid[3, i].Value = r.type;
                grid[4, i].Value = r.length;
                grid[2, i].Value = r.notNull;
            }
            // Pressing OK through its handler ends the dialog as a click would.
            Press(f, "buttonOK_Click");
        };

        [Fact]
        public void NewTableIsDrawnAndATakenNameIsRefused()
        {
            AddSales();
            // The name ORDERS is taken, so OK raises an error box, answered with OK; the table
            // dialog stays open and is closed by the third step. The error box is the second
            // dialog shown.
            List<string> titles = Answer(() => Click("buttonAddTable_Click"), FillTable("ORDERS", ("ID", "NUMBER", "10", true)), Ok, f => f.Close());
            Assert.Equal("Error", titles[1]);
            // The refused table adds no node, so only the two SALES tables remain.
            Assert.Equal(2, erd.Nodes.Count);

            Answer(() => Click("buttonAddTable_Click"), FillTable("RETURNS", ("ID", "NUMBER", "10", true), ("REASON", "VARCHAR", "100", false)));
            Assert.Contains("CREATE TABLE DEMO_DB.SALES.RETURNS", Ddl().ToUpper());
        }
        [Fact]
        public void EditedTableGivesItsAlterDdlInTheSqlTab()
        {
            AddSales();
            RightClick(erdView, Table("ORDERS"), -1);
            // Editing ORDERS renames it to PURCHASES and adds a NOTE column; the model turns both
            // changes into ALTER statements.
            Answer(() => Click("erdEditTable_Click"), FillTable("PURCHASES", ("NOTE", "VARCHAR", "200", false)));
            Click("buttonMoveDDLScriptToSQL_Click");

            string sql = w.Get<ScintillaNET.Scintilla>("sqlBox").Text.ToUpper();
            Assert.Same(w.Get<TabPage>("tabSQL"), w.Get<TabControl>("tabControl").SelectedTab);
            Assert.Contains("RENAME TO DEMO_DB.SALES.PURCHASES", sql);
            Assert.Contains("ADD COLUMN NOTE VARCHAR(200)", sql);
        }

        [Fact]
        public void EditedColumnsKeepTheirMarksAndCancelKeepsTheDiagram()
        {
            AddSales();
            TableNode orders = Table("ORDERS");
            RightClick(erdView, orders, -1);
            Answer(() => Click("erdEditTable_Click"), FillTable("ORDERS", ("NOTE", "VARCHAR", "200", false)));
            // NOTE becomes the fifth row of ORDERS, at index 4.
            Assert.Equal(5, orders.Rows.Count);

            // The user deletes the new column's row, then cancels.
            Exception error = null;
            Action<Form> deleteNote = f =>
            {
                DataGridView grid = Field<DataGridView>(f, "dataGridTable");
                // Runs the dialog's row-deleting handler as the grid would before a user deletes a
                // row. It must not cancel, and the row is then removed as the grid would remove
                // it.
                DataGridViewRowCancelEventArgs e = new DataGridViewRowCancelEventArgs(grid.Rows[4]);
                f.GetType().GetMethod("dataGridTable_UserDeletingRow", Any).Invoke(f, new object[] { grid, e });
                Assert.False(e.Cancel);
                grid.Rows.RemoveAt(4);
            };
            RightClick(erdView, orders, -1);
            Answer(() => Click("erdEditTable_Click"), f => { deleteNote(f); Press(f, "buttonCancel_Click"); });
            // Cancelling the dialog discards the deletion, so NOTE is still the fifth row of the
            // node.
            Assert.Equal("NOTE", orders[0, 4].PlainText);

            // Renamed CUSTOMER_ID, its comment and length cells entered and left unchanged; AMOUNT marked
            // deleted, its length changed and set back; Up pressed on the empty new row.
            RightClick(erdView, orders, -1);
            Answer(() => Click("erdEditTable_Click"), f =>
            {
                try
                {
                    DataGridView grid = Field<DataGridView>(f, "dataGridTable");
                    // Entering and leaving a cell without changing it exercises the edit handlers
                    // with unchanged values.
                    Action<int, int> enterAndLeave = (col, row) => { grid.CurrentCell = grid[col, row]; grid.BeginEdit(false); grid.EndEdit(); };
                    grid[0, 1].Value = "CUST_ID";
                    enterAndLeave(0, 1);
                    enterAndLeave(5, 1);
                    enterAndLeave(4, 1);
                    // Row 2 (AMOUNT) goes through the deleting handler only; the row stays in the
                    // grid but is marked deleted.
                    f.GetType().GetMethod("dataGridTable_UserDeletingRow", Any).Invoke(f, new object[] { grid, new DataGridViewRowCancelEventArgs(grid.Rows[2]) });
                    string length = grid[4, 2].Value.ToString();
                    // The length is changed and then set back, so the marks must reflect the final
                    // value.
                    grid[4, 2].Value = "12,2";
                    grid[4, 2].Value = length;
                    deleteNote(f);
                    int count = grid.Rows.Count;
                    // The last grid row is the empty new row. Up there must neither add nor remove
                    // rows, so the count stays the same.
                    grid.CurrentCell = grid[0, count - 1];
                    Press(f, "buttonUp_Click");
                    Assert.Equal(count, grid.Rows.Count);
                    Press(f, "buttonOK_Click");
                }
                catch (Exception ex)
                {
                    error = ex;
                    f.DialogResult = DialogResult.Cancel;
                }
            });
            Assert.Null(error);
            // Removing NOTE takes the node back to 4 rows.
            Assert.Equal(4, orders.Rows.Count);
            string ddl = Ddl().ToUpper();
            Assert.Contains("RENAME COLUMN CUSTOMER_ID TO CUST_ID;", ddl);
            Assert.Contains("DROP COLUMN AMOUNT;", ddl);
            // NOTE was added and removed within the model before any DDL was run, so no statement
            // mentions it.
            Assert.DoesNotContain("NOTE", ddl);
        }

        [Fact]
        public void ModelerDdlRunsInTheSqlTabWithAutoincrementCommentsAndKeys()
        {
            // Eight hex characters from a new GUID give each run its own table name, so a leftover
            // table cannot collide with it.
            string name = "RETURNS_" + Guid.NewGuid().ToString("N").Substring(0, 8).ToUpper(), table = "DEMO_DB.SALES." + name;
            AddSales();
            Answer(() => Click("buttonAddTable_Click"), f =>
            {
                DataGridView grid = Field<DataGridView>(f, "dataGridTable");
                int i = grid.Rows.Add();
                grid[0, i].Value = "ID";
                grid[3, i].Value = "NUMBER";
                // ID is marked primary key, not null and autoincrement. Its comment contains a
                // quote and a backslash, which the describe check below expects back exactly as
                // typed.
                grid[1, i].Value = grid[2, i].Value = grid[6, i].Value = true;
                grid[5, i].Value = "Return's key \\ id";
                // After the ID row, FillTable sets the table name, adds REASON and presses OK
                // within the same dialog step.
                FillTable(name, ("REASON", "VARCHAR", "100", false))(f);
            });
            Click("buttonMoveDDLScriptToSQL_Click");
            w.Click("buttonExecute");
            try
            {
                // Every statement of the generated script must run without an error message.
                Assert.All(w.Results, r => Assert.Equal("", r.exceptionMessage));
                Assert.Equal("", w.Conn.sc.ExecuteQuery("insert into " + table + " (REASON) values ('late')").exceptionMessage);
                // Inserting only REASON must produce ID 1 through autoincrement; the NUMBER value
                // comes back as a decimal, hence 1m.
                Assert.Equal(new object[] { 1m }, w.Conn.sc.ExecuteQuery("select ID from " + table).dt.Select().Select(r => r["ID"]));
                // The first row of the table description is the ID column.
                DataRow id = w.Conn.sc.DescribeTable(table).Select()[0];
                Assert.Equal(new object[] { "NUMBER(38,0)", "Y", "Return's key \\ id" }, new[] { id["type"], id["primary key"], id["comment"] });

                // The table, read back into the modeler from the tree, gets a new comment and primary key.
                erd.ClearAll();
                // The refreshed tree must list the new table before it can be selected and added
                // to the modeler.
                w.RefreshBranch("DEMO_DB", "SALES");
                w.WaitFor(() => w.Conn.tvOriginal.Nodes["DEMO_DB"].Nodes["SALES"].Nodes["Tables"]?.Nodes[name] != null && !w.Main.BackgroundTaskIsRunning);
                w.Select("DEMO_DB", "SALES", "Tables", name);
                Click("AddObjToERD_Click");
                RightClick(erdView, Table(name), -1);
                Answer(() => Click("erdEditTable_Click"), f =>
                {
                    DataGridView grid = Field<DataGridView>(f, "dataGridTable");
                    // Row 0 (ID) gets a new comment, and row 1 (REASON) is also marked as primary
                    // key.
                    grid[5, 0].Value = "Key";
                    grid[1, 1].Value = true;
                    Press(f, "buttonOK_Click");
                });
                Click("buttonMoveDDLScriptToSQL_Click");
                w.Click("buttonExecute");
                Assert.All(w.Results, r => Assert.Equal("", r.exceptionMessage));
                // The pairs of primary key flag and comment flatten to ID (Y, "Key") then REASON
                // (Y, no comment), so both changes reached the warehouse.
                Assert.Equal(new object[] { "Y", "Key", "Y", DBNull.Value }, w.Conn.sc.DescribeTable(table).Select().SelectMany(r => new[] { r["primary key"], r["comment"] }));
            }
            finally
            {
                // The table is dropped in finally, and the tree is refreshed until it no longer
                // lists the table.
                w.Conn.sc.ExecuteQuery("drop table " + table);
                w.RefreshBranch("DEMO_DB", "SALES");
                w.WaitFor(() => w.Conn.tvOriginal.Nodes["DEMO_DB"].Nodes["SALES"].Nodes["Tables"]?.Nodes[name] == null && !w.Main.BackgroundTaskIsRunning);
            }
        }

        [Fact]
        public void PrimaryKeyIsSetFromTheTableMenu()
        {
            AddSales();
            RightClick(erdView, Table("ORDERS"), -1);
            // Checks the second field, CUSTOMER_ID, alongside the key already chosen, which gives
            // a composite key of ID and CUSTOMER_ID.
            Answer(() => Click("setPrimaryKey_Click"), f => { Field<ListView>(f, "listFields").Items[1].Checked = true; Press(f, "buttonOK_Click"); });

            Assert.Contains("PRIMARY KEY (ID, CUSTOMER_ID)", Ddl().ToUpper());
        }

        [Fact]
        public void LinkDrawnByHandTakesItsColumnsFromTheDetails()
        {
            AddSales();
            w.Select("DEMO_DB", "PUBLIC", "Tables", "CUSTOMERS");
            Click("AddObjToERD_Click");
            // Adding CUSTOMERS brings a second foreign key link into the diagram.
            Assert.Equal(2, erd.Links.Count);
            DiagramLink link = Table("ORDER_ITEMS").AddRelation(0, Relationship.OneToMany, Table("CUSTOMERS"), 0);

            // The link dialog's first column pair gets ORDER_ID as its referencing column, and the
            // DDL then declares a foreign key from ORDER_ITEMS to CUSTOMERS(ID).
            Answer(() => Run("diagramERD_LinkCreated", erd, new LinkEventArgs(link)), f => { Field<DataGridView>(f, "gridColumns")[1, 0].Value = "ORDER_ID"; Press(f, "buttonOK_Click"); });
            Assert.Contains(link, erd.Links);
            Assert.Contains("FOREIGN KEY (ORDER_ID) REFERENCES DEMO_DB.PUBLIC.CUSTOMERS (ID)", Ddl().ToUpper());
        }

        [Fact]
        public void TablesAreRemovedSearchedAndResized()
        {
            AddSales();
            // Ticking the first table and confirming removes it together with the only link.
            Answer(() => Click("buttonRemoveERD_Click"), f => { Field<CheckedListBox>(f, "listTables").SetItemChecked(0, true); Press(f, "buttonOK_Click"); });
            TableNode left = (TableNode)Assert.Single(erd.Nodes);
            Assert.Empty(erd.Links);

            Color found = Color.Empty;
            // The search for "ORDER" paints the remaining table light blue. Its colour is read
            // while the follow-up dialog is still open, and the dialog is then closed.
            Answer(() => Click("buttonSearchERD_Click"), Input("ORDER"), f => { found = ((MindFusion.Drawing.SolidBrush)left.Brush).Color; f.Close(); });
            Assert.Equal(Color.LightBlue.ToArgb(), found.ToArgb());

            // Shrinking the table to a height of 12 makes sure the height change that follows is
            // the handler's work.
            left.Resize(left.GetBounds().Width, 12);
            RightClick(erdView, left, -1);
            Click("increaseTableHeightERD_Click");
            // The handler sets the height to 6 plus 6 for each row; for example, 4 rows give 30.
            Assert.Equal(6 + 6 * left.Rows.Count, left.GetBounds().Height);
        }

        [Fact]
        public void DarkModeFromTheMainMenuReachesTheOpenWindowAndIsUndone()
        {
            TabControl tabs = w.Get<TabControl>("tabControl");
            TabPage was = tabs.SelectedTab;
            // The first pass switches to the opposite of the current mode and the second switches
            // back, so the window ends as it began.
            foreach (bool dark in new[] { !FormMain.darkMode, FormMain.darkMode })
            {
                typeof(FormMain).GetMethod("toggleDarkMode_Click", Any).Invoke(w.Main, new object[] { null, EventArgs.Empty });
                // Dark mode shows as a professional renderer using CustomColorTable on the
                // modeler's tool strip, and the absence of that renderer shows light mode.
                Assert.Equal(dark, w.Get<ToolStrip>("toolStripERD").Renderer is ToolStripProfessionalRenderer r && r.ColorTable is CustomColorTable);
                // Each tab paints in either mode.
                foreach (TabPage page in tabs.TabPages)
                {
                    tabs.SelectTab(page);
                    // Painting the whole form into a bitmap with each tab selected fails the test
                    // if any painting throws.
                    using (Bitmap bmp = new Bitmap(w.Conn.Width, w.Conn.Height))
                        w.Conn.DrawToBitmap(bmp, new Rectangle(Point.Empty, bmp.Size));
                }
            }
            tabs.SelectTab(was);
        }
    }
}
