/*
 * Runs the comparison, where-used and natural-language-to-SQL features through their real forms.
 * Each test opens a main window with one or more connection windows, then arms a timer that will
 * answer the expected dialog. It then clicks a menu item fetched from a private field and reads
 * the result from the SQL editor, the result grid or the captured message box texts. Answer, Done
 * and WaitFor share the messages list and the failure field of the test object. For that reason
 * each Answer must be followed, after the click, by Done, which stops that timer and rethrows the
 * first exception raised inside a dialog action.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using PelnoDor;
using Xunit;

namespace PelnoDor.Tests
{
    /// <summary>
    /// Object and schema comparison, where-used search and SQL from natural language, each run from
    /// connection windows as a user does: menu item, dialog answered, result in the SQL tab or grid.
    /// Needs the warehouse stand-in (port in PGPORT), the web functions stand-in and an X display.
    /// </summary>
    public class ComparisonAndSearchTests
    {
        /// <summary>
        /// Instance members only, public or not: Field and the reflected handler calls reach
        /// private controls of the forms this way.
        /// </summary>
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        /// <summary>
        /// Texts of the message boxes the Answer timers closed, in the order they were met; tests
        /// check the last entry, so a later box would replace what they expect.
        /// </summary>
        readonly List<string> messages = new List<string>();
        /// <summary>
        /// Only the first exception from any dialog action is kept here; Done turns it into the
        /// test's failure.
        /// </summary>
        Exception failure;

        /// <summary>
        /// Called once the click that opened the dialog has returned; stopping the timer ends both
        /// the answering and the message box capture.
        /// </summary>
        void Done(Timer t)
        {
            t.Stop();
            if (failure != null)
                throw new Exception("in dialog", failure);
        }

        /// <summary>
        /// Looks the field up on the object's runtime type; a wrong name leaves GetField with null
        /// and GetValue then throws, and a wrong T fails the cast.
        /// </summary>
        static T Field<T>(object o, string name) { return (T)o.GetType().GetField(name, Any).GetValue(o); }

        /// <summary>
        /// The menu item is fetched by its field name and clicked; an Answer timer armed before
        /// this ticks in the message loop that runs while the item's dialog is up.
        /// </summary>
        static void Click(FormConn conn, string menuItem) { Field<ToolStripItem>(conn, menuItem).PerformClick(); }

        /// <summary>
        /// Polls every 20 ms and pumps messages in between, because timer ticks and work posted to
        /// the forms only run while messages are handled; the default of 60 s allows about 3000
        /// polls.
        /// </summary>
        static void WaitFor(Func<bool> done, int seconds = 60)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!done() && watch.Elapsed < TimeSpan.FromSeconds(seconds))
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
            // done is asked once more after the loop, so a condition met just at the deadline
            // still passes.
            Assert.True(done(), "timed out");
        }

        /// <summary>
        /// Answers the next dialog of type T as the user would; message boxes met on the way are
        /// read into messages and closed.
        /// </summary>
        Timer Answer<T>(Action<T> act) where T : Form
        {
            // The timer is never stopped here; Done does that, so message boxes keep being closed
            // until then.
            Timer timer = new Timer { Interval = 100 };
            // Only the first visible T is answered; later forms of the same type are left open,
            // while message boxes are still closed on every tick.
            bool done = false;
            timer.Tick += (s, e) =>
            {
                // Copied to a list, because closing forms inside the loop changes OpenForms.
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                {
                    // The message box form is matched by type name and its text read from a
                    // private field before it is closed.
                    if (f.GetType().Name == "MessageBoxForm")
                    {
                        messages.Add(Field<string>(f, "msgbox_text"));
                        f.Close();
                    }
                    else if (!done && f is T && f.Visible)
                    {
                        // Set before posting, so the next tick cannot post the action a second
                        // time while the first post waits.
                        done = true;
                        // Posted, so that dialogs the action opens are met by the next ticks.
                        f.BeginInvoke(new Action(() =>
                        {
                            // On an exception the dialog is closed, so the click that opened it
                            // can return and Done can report the error.
                            try { act((T)f); }
                            catch (Exception ex) { failure = failure ?? ex; f.Close(); }
                        }));
                    }
                }
            };
            timer.Start();
            return timer;
        }

        /// <summary>
        /// Walks the path from the roots by node text, ignoring case; a missing step makes First
        /// throw, and an empty path returns null.
        /// </summary>
        static TreeNode Node(TreeView tv, params string[] path)
        {
            TreeNodeCollection nodes = tv.Nodes;
            TreeNode node = null;
            foreach (string p in path)
            {
                node = nodes.Cast<TreeNode>().First(n => n.Text.Equals(p, StringComparison.OrdinalIgnoreCase));
                nodes = node.Nodes;
            }
            return node;
        }

        /// <summary>
        /// Opens one connection window per name behind the licence check, showing DEMO_DB.SALES, and
        /// waits for their trees.
        /// </summary>
        static FormMain OpenWindows(params string[] names)
        {
            // Without PGPORT the port 54329 is used.
            string port = Environment.GetEnvironmentVariable("PGPORT") ?? "54329";
            // Every connection string built here goes through this licence object, as
            // cs.GetConnectionString(license) shows.
            LicensingStatus license = new LicensingStatus
            {
                Ds2 = "Driver={SnowflakeDSIIDriver};Server=<server>;Port=" + port + ";Database=<database>;Uid=<username>;Pwd=<password>;"
            };
            FormMain main = null;
            // Closes every modal form each 100 ms from the first FormMain until all trees are
            // loaded, so nothing the shell shows on start waits for an answer.
            Timer closer = new Timer { Interval = 100 };
            foreach (string name in names)
            {
                ConnectionString cs = new ConnectionString
                {
                    Name = name, Server = "localhost", Database = "", Username = "DEMO_USER",
                    Password = Cripto.Encrypt("Demo-2024", ""), Role = "", Warehouse = ""
                };
                // A direct session asks for the current role, because the favourites and the tree
                // cache are kept per account and role.
                string account = Utils.GetAccountFromServer(cs.Server);
                SnowflakeConnection sc = new SnowflakeConnection(cs.GetConnectionString(license), 30);
                string error = "";
                Assert.True(sc.Connect(ref error), error);
                string role = sc.GetCurrentRole();
                sc.Disconnect();
                // The folder is made first so that the favourites can be written on a clean
                // profile.
                Directory.CreateDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "PelnoDor"));
                // Only DEMO_DB.SALES is a favourite, so the tree scan is limited to that schema.
                AllFavorites.Write(account, role, new List<Favorite> { new Favorite { Database = "DEMO_DB", Schema = "SALES" } });
                // Removing the cached tree makes the window read it from the warehouse;
                // File.Delete does not throw when the file is missing.
                File.Delete(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "PelnoDor", "Cache", "Tree", account + "." + role + ".json"));
                // One FormMain serves every name; the closer is started before it is built so
                // dialogs shown from its constructor or Show are caught too.
                if (main == null)
                {
                    // The shell's own dialogs on start (connect, change log) are closed.
                    closer.Tick += (o, e) => Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList().ForEach(f => f.Close());
                    closer.Start();
                    main = new FormMain();
                    main.Show();
                }
                main.GenerateSQLWindow(cs, license);
            }
            // Nodes[key] gives null for a missing key, so the null-conditional chain stays false
            // until each window has DEMO_DB/SALES/Tables; the wait allows 90 s.
            WaitFor(() => !main.BackgroundTaskIsRunning && main.MdiChildren.OfType<FormConn>().All(c =>
                c.tvOriginal.Nodes["DEMO_DB"]?.Nodes["SALES"]?.Nodes["Tables"] != null), 90);
            // From here on, dialogs are left for the tests to answer.
            closer.Stop();
            return main;
        }

        static string SqlText(FormConn conn) { return Field<ScintillaNET.Scintilla>(conn, "sqlBox").Text; }

        /// <summary>Clicks the Details button of a result row and returns the text it shows.</summary>
        string Details(FormConn conn, int row)
        {
            DataGridView grid = Field<DataGridView>(conn, "dataGridResult");
            string shown = null;
            Timer t = Answer<FormShowSQL>(f => { shown = Field<TextBox>(f, "textSQL").Text; f.Close(); });
            // A click first makes the button's cell current, entering its row.
            grid.CurrentCell = grid.Rows[row].Cells["ACTION"];
            // The private cell-click handler is invoked with the ACTION column's index, as a click
            // on the button cell would raise it.
            typeof(FormConn).GetMethod("dataGridResult_CellClick", Any).Invoke(conn,
                new object[] { grid, new DataGridViewCellEventArgs(grid.Columns["ACTION"].Index, row) });
            Done(t);
            return shown;
        }

        [Fact]
        public void ObjectIsComparedWithAnotherWindowWithAndWithoutQualification()
        {
            // Two windows on the same warehouse: Left is the source and Right the destination.
            FormMain main = OpenWindows("Left", "Right");
            try
            {
                FormConn left = main.MdiChildren.OfType<FormConn>().First(c => c.Text.StartsWith("Left"));
                TreeView tree = Field<TreeView>(left, "dbTreeView");
                tree.SelectedNode = Node(tree, "DEMO_DB", "SALES", "Tables", "ORDERS");

                // The same comparison runs with the ignore box off, then on.
                foreach (bool ignore in new[] { false, true })
                {
                    Timer t = Answer<FormObjectComparison>(f =>
                    {
                        // The dialog is expected to preselect the other window and the object
                        // selected in the tree, compared without case.
                        Assert.StartsWith("Right", Field<ComboBox>(f, "comboConnection").Text);
                        Assert.Equal("ORDERS", Field<ComboBox>(f, "comboObject").Text, true);
                        // ORDERS against ORDER_ITEMS guarantees differences; the item is found
                        // case-insensitively among the dialog's choices.
                        Field<ComboBox>(f, "comboObject").Text = Field<ComboBox>(f, "comboObject").Items.Cast<string>().First(o => o.ToUpper() == "ORDER_ITEMS");
                        Field<CheckBox>(f, "checkIgnore").Checked = ignore;
                        Field<Button>(f, "buttonCompare").PerformClick();
                    });
                    Click(left, "ObjectComparison");
                    Done(t);

                    string report = SqlText(left);
                    Assert.Contains("Summary     : 'Differences found'", report);
                    Assert.Contains("Lines from Source that are not found in Destination", report);
                    // The foreign key to the customers table is on the source side only; its
                    // qualification stays unless it is ignored.
                    string fk = report.Split('\n').First(l => l.Contains("FK_ORDERS_CUSTOMER"));
                    // With ignore false the foreign key line keeps DEMO_DB.PUBLIC.CUSTOMERS, so
                    // Contains is true and equals !ignore; with ignore true both are false.
                    Assert.Equal(!ignore, fk.Contains("DEMO_DB.PUBLIC.CUSTOMERS"));
                    // The editor is cleared so the next report is read on its own.
                    Field<ScintillaNET.Scintilla>(left, "sqlBox").Text = "";
                }

                // The same object in the other window matches; a missing one is an error.
                Timer t2 = Answer<FormObjectComparison>(f => Field<Button>(f, "buttonCompare").PerformClick());
                Click(left, "ObjectComparison");
                Done(t2);
                Assert.Equal("Source and destination objects match.", messages.Last());

                // The node exists only in the tree, with the Tag a table node carries, so fetching
                // its DDL from the warehouse fails.
                TreeNode gone = new TreeNode("NO_SUCH_TABLE") { Name = "NO_SUCH_TABLE", Tag = "TABLE" };
                tree.SelectedNode.Parent.Nodes.Add(gone);
                tree.SelectedNode = gone;
                Timer t3 = Answer<FormObjectComparison>(f =>
                {
                    // The destination is a real table, so only the source side can fail.
                    Field<ComboBox>(f, "comboObject").Text = "ORDERS";
                    Field<Button>(f, "buttonCompare").PerformClick();
                });
                Click(left, "ObjectComparison");
                Done(t3);
                Assert.StartsWith("Error retrieving source DDL: ", messages.Last());
            }
            finally
            {
                main.Dispose();
            }
        }

        [Fact]
        public void SchemaFolderIsComparedInBackgroundWithDetails()
        {
            FormMain main = OpenWindows("Left", "Right");
            try
            {
                FormConn left = main.MdiChildren.OfType<FormConn>().First(c => c.Text.StartsWith("Left"));
                TreeView tree = Field<TreeView>(left, "dbTreeView");
                // The Tables folder is selected, so the comparison covers that folder's objects.
                tree.SelectedNode = Node(tree, "DEMO_DB", "SALES", "Tables");

                Timer t = Answer<FormSchemaComparison>(f =>
                {
                    Assert.Equal("DEMO_DB", Field<ComboBox>(f, "comboDatabase").Text);
                    Field<Button>(f, "buttonCompare").PerformClick();
                });
                Click(left, "MassiveObjectComparison");
                Done(t);
                // The summary is awaited by its Total line, since the comparison finishes as a
                // background task.
                WaitFor(() => !main.BackgroundTaskIsRunning && SqlText(left).Contains("Total"));

                string summary = SqlText(left);
                Assert.Contains("Folder      : Tables", summary);
                Assert.Contains("--> Match found ", summary);
                // SALES holds two tables here, so the grid has one row per object and row 1 is the
                // second.
                Assert.Contains(" 2 objects", summary);
                DataGridView grid = Field<DataGridView>(left, "dataGridResult");
                Assert.Equal(2, grid.Rows.Count);
                Assert.Contains("-- Source and destination objects match.", Details(left, 1));

                // A destination schema the other window does not hold reports every object as
                // missing and frees the background slot.
                Field<ScintillaNET.Scintilla>(left, "sqlBox").Text = "";
                // The schema node is selected this time, instead of a folder.
                tree.SelectedNode = Node(tree, "DEMO_DB", "SALES");
                Timer t2 = Answer<FormSchemaComparison>(f =>
                {
                    // The destination schema is typed over the preset value.
                    Field<ComboBox>(f, "comboSchema").Text = "NO_SUCH_SCHEMA";
                    Field<Button>(f, "buttonCompare").PerformClick();
                });
                Click(left, "MassiveObjectComparison");
                Done(t2);
                WaitFor(() => !main.BackgroundTaskIsRunning && SqlText(left).Contains("Total"));
                Assert.Contains("--> Not found in destination ", SqlText(left));
                Assert.Contains("Not found in destination", Details(left, 0));
            }
            finally
            {
                main.Dispose();
            }
        }

        [Fact]
        public void WhereUsedListFindsColumnsViewsProceduresWithDetails()
        {
            // One window is enough: the search runs inside its own connection.
            FormMain main = OpenWindows("Demo");
            try
            {
                FormConn conn = main.MdiChildren.OfType<FormConn>().Single();
                TreeView tree = Field<TreeView>(conn, "dbTreeView");
                tree.SelectedNode = Node(tree, "DEMO_DB", "SALES", "Tables", "ORDERS");

                Timer t = Answer<FormWhereUsedList>(f =>
                {
                    // The search box is prefilled with the selected table's name, compared without
                    // case, and then replaced.
                    Assert.Equal("ORDERS", Field<TextBox>(f, "textSearch").Text, true);
                    Field<TextBox>(f, "textSearch").Text = "customer";
                    Field<Button>(f, "buttonOK").PerformClick();
                });
                Click(conn, "whereUsedListTable");
                Done(t);
                DataGridView grid = Field<DataGridView>(conn, "dataGridResult");
                // The ACTION column appears with the results, so its presence marks the end of the
                // search.
                WaitFor(() => !main.BackgroundTaskIsRunning && grid.Columns.Contains("ACTION"));

                // Each row becomes "TYPE OBJECT", for example "VIEW CUSTOMER_TOTALS".
                List<string> found = grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells["TYPE"].Value + " " + r.Cells["OBJECT"].Value).ToList();
                Assert.Contains("COLUMN ORDERS", found, StringComparer.OrdinalIgnoreCase);
                Assert.Contains("VIEW CUSTOMER_TOTALS", found, StringComparer.OrdinalIgnoreCase);
                // The procedure's OBJECT text carries its argument list, so only the name and the
                // opening parenthesis are matched.
                int proc = found.FindIndex(s => s.StartsWith("PROCEDURE ADD_CUSTOMER(", StringComparison.OrdinalIgnoreCase));
                Assert.True(proc >= 0, string.Join(", ", found));
                Assert.Contains("insert into public.customers", Details(conn, proc));

                // A table found by the search and dropped before its Details are asked for: the
                // warehouse error is shown instead of a script.
                SnowflakeConnection sc = Field<SnowflakeConnection>(conn, "sc");
                // An empty exceptionMessage means the statement succeeded.
                Assert.Equal("", sc.ExecuteQuery("create table DEMO_DB.HR.WU_GONE (CUSTOMERS_GONE integer)").exceptionMessage);
                Timer t2 = Answer<FormWhereUsedList>(f =>
                {
                    Field<TextBox>(f, "textSearch").Text = "customers_gone";
                    Field<Button>(f, "buttonOK").PerformClick();
                });
                Click(conn, "whereUsedListTable");
                Done(t2);
                // Returns -1 until the grid has an OBJECT column, then the index of the WU_GONE
                // row, or -1 if it is not there.
                Func<int> gone = () => grid.Columns.Contains("OBJECT") ? grid.Rows.Cast<DataGridViewRow>().ToList().FindIndex(r => r.Cells["OBJECT"].Value?.ToString() == "WU_GONE") : -1;
                WaitFor(() => !main.BackgroundTaskIsRunning && grid.Columns.Contains("ACTION") && gone() >= 0);
                // Dropped after the search found it but before Details asks for its script.
                sc.ExecuteQuery("drop table DEMO_DB.HR.WU_GONE");
                // No script window opens, so Details returns null and the warehouse error is the
                // last message box.
                Assert.Null(Details(conn, gone()));
                Assert.Contains("does not exist", messages.Last());
            }
            finally
            {
                main.Dispose();
            }
        }
        [Fact]
        public void SqlIsGeneratedFromNaturalLanguageAndAdopted()
        {
            // Its own window, so the dialog's sessions belong to this test.
            FormMain main = OpenWindows("Nlq");
            try
            {
                FormConn conn = main.MdiChildren.OfType<FormConn>().Single();
                int sessions = 0;
                string ddl = null;
                Timer t = Answer<FormNlqToSql>(f =>
                {
                    // The session count is taken before a session is added; the second run expects
                    // one more.
                    sessions = Field<System.Collections.IList>(f, "listChatSessions").Count;
                    Field<ToolStripButton>(f, "buttonAddSession").PerformClick();
                    // The supporting object is picked from the autocomplete list of the tree with the keyboard.
                    SqlWindow.Type(Field<TextBox>(f, "textSupportingObject"), "O", "R", "D", "{DOWN}", "{ENTER}");
                    Assert.Equal(new[] { "DEMO_DB.SALES.ORDERS (table)" }, Field<ListBox>(f, "listObjects").Items.Cast<string>());
                    ddl = Field<ScintillaNET.Scintilla>(f, "showDDL").Text;
                    // A SELECT request is chosen, the text is appended, then the result is
                    // generated and adopted into the editor.
                    Field<ComboBox>(f, "comboType").SelectedItem = "SELECT";
                    Field<TextBox>(f, "textNlq").Text += "every order";
                    Field<Button>(f, "buttonGenerate").PerformClick();
                    Field<Button>(f, "buttonAdopt").PerformClick();
                });
                Click(conn, "buttonChatGPT");
                Done(t);
                Assert.Contains("create or replace TABLE", ddl);
                Assert.Contains("-- Write a query that returns every order", SqlText(conn));
                Assert.Contains("FROM DEMO_DB.SALES.ORDERS", SqlText(conn));

                // The query windows are there on the next run; a request without objects gets the
                // server's ERROR reply shown.
                Field<ScintillaNET.Scintilla>(conn, "sqlBox").Text = "";
                Timer t2 = Answer<FormNlqToSql>(f =>
                {
                    // The request text of the last session is shown again.
                    Assert.Equal(sessions + 1, Field<System.Collections.IList>(f, "listChatSessions").Count);
                    Assert.EndsWith("every order", Field<TextBox>(f, "textNlq").Text);
                    Field<ToolStripButton>(f, "buttonAddSession").PerformClick();
                    // Generating with no objects chosen shows the reply in a message box; the form
                    // is closed because nothing is adopted.
                    Field<Button>(f, "buttonGenerate").PerformClick();
                    f.Close();
                });
                Click(conn, "buttonChatGPT");
                Done(t2);
                Assert.StartsWith("ERROR", messages.Last());
                // The editor stays empty since no SQL was adopted.
                Assert.Equal("", SqlText(conn));
            }
            finally
            {
                main.Dispose();
            }
        }
    }
}
