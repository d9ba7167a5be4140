/*
 * Handles clicks on result-grid cells, starts Where-used searches and opens the
 * natural-language-to-SQL dialog for the connection window. A cell click checks the clicked
 * column's Tag: "WHERE-USED" rows fetch and show the DDL of the found object, and "COMPARISON"
 * rows show a text report built from the row and from the result set now on screen. The three
 * tree-view menu handlers take the selected node's text and tag and pass them to
 * CreateWhereUsedList. That method opens a modal parameter dialog, builds a list of databases and
 * then runs FindWhereUsed on a background task.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace PelnoDor
{
    /// <summary>
    /// Connection window
    /// </summary>
    public partial class FormConn : Form
    {
        /// <summary>
        /// Data Grid: user clicked on a cell
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">High level event arguments</param>
        private void dataGridResult_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // Negative indices mean a row or column header was clicked, which has no result cell
            // to act on.
            if (e.ColumnIndex < 0 || e.RowIndex < 0)
            {
                return;
            }

            // The column Tag says what kind of result the grid holds, so all cells in a column
            // share one behaviour.
            string tag = (string)dataGridResult[e.ColumnIndex, e.RowIndex].OwningColumn.Tag;

            // Columns with no Tag, such as those of ordinary query results, do nothing on click.
            if (string.IsNullOrEmpty(tag))
            {
                return;
            }

            #region Where Used List Results

            // This is a Where-used List Result?
            if (tag.Equals("WHERE-USED"))
            {
                // Each part is quoted separately before joining, so one part that needs quotes
                // does not affect the others. The OBJECT cell goes through
                // GetObjectFromPossibleQualified before it is quoted.
                string db = Utils.AddQuotesWhenNeeded((string)dataGridResult["DATABASE", e.RowIndex].Value);
                string sch = Utils.AddQuotesWhenNeeded((string)dataGridResult["SCHEMA", e.RowIndex].Value);
                string objName = Utils.AddQuotesWhenNeeded(Utils.GetObjectFromPossibleQualified((string)dataGridResult["OBJECT", e.RowIndex].Value));
                // For example, SALES, PUBLIC and ORDERS give SALES.PUBLIC.ORDERS when no part
                // needs quotes.
                string qualifiedName = db + "." + sch + "." + objName;

                string ddl = "";
                string err = "";

                // The wait cursor spans the DDL fetch and parsing, and it is reset after the
                // switch.
                Cursor.Current = Cursors.WaitCursor;
                // A COLUMN hit asks for the DDL of the table that holds it. A TYPE value that
                // matches no case leaves both ddl and err empty, so an empty script is shown.
                switch ((string)dataGridResult["TYPE", e.RowIndex].Value)
                {
                    // Get the DDL from the Found column or view and change all fully qualified object names:
                    case "COLUMN":
                        ddl = sc.GetDDL(qualifiedName, "TABLE", ref err);
                        ddl = Parser.GetFullyQualifiedDDLTableOrView(ddl, db, sch);
                        break;
                    case "VIEW":
                        ddl = sc.GetDDL(qualifiedName, "VIEW", ref err);
                        ddl = Parser.GetFullyQualifiedDDLTableOrView(ddl, db, sch);
                        break;
                    // Procedures and functions also pass through
                    // GetDollarSymbolProcedureOrFunction after their names are qualified, which
                    // tables and views skip.
                    case "PROCEDURE":
                        ddl = sc.GetDDL(qualifiedName, "PROCEDURE", ref err);
                        ddl = Parser.GetFullyQualifiedDDLProcOrFunc(ddl, db, sch);
                        ddl = Parser.GetDollarSymbolProcedureOrFunction(ddl);
                        break;
                    case "FUNCTION":
                        ddl = sc.GetDDL(qualifiedName, "FUNCTION", ref err);
                        ddl = Parser.GetFullyQualifiedDDLProcOrFunc(ddl, db, sch);
                        ddl = Parser.GetDollarSymbolProcedureOrFunction(ddl);
                        break;
                }
                Cursor.Current = Cursors.Default;

                // GetDDL reports failure through the ref err string, and any message stops the
                // method before the dialog opens.
                if (!string.IsNullOrEmpty(err))
                {
                    MessageBox.Show(err, "Error");
                    return;
                }

                // The additionalInfo of the result set now on screen (listResults[showingResults])
                // goes to the dialog with the DDL.
                FormShowSQL f = new FormShowSQL(ddl, "DDL Script", listResults[showingResults].additionalInfo);
                f.StartPosition = FormStartPosition.CenterParent;
                f.ShowDialog();
                return;
            }

            #endregion

            #region Comparison of Object between Accounts

            // This is a Comparison Result?
            if (tag.Equals("COMPARISON"))
            {
                // Show comparison summary
                string objectType = Utils.GetCamelWord((string)dataGridResult["TYPE", e.RowIndex].Value);
                // The connection names come from the clicked row, while the databases and schemas
                // come from the result set's own fields, so every row in the set shares them.
                string sum = Environment.NewLine;
                sum += "-- Compare Definition (DDL):" + Environment.NewLine + Environment.NewLine;
                sum += "   Source Conn : " + (string)dataGridResult["SOURCE", e.RowIndex].Value + Environment.NewLine;
                sum += "   Database    : " + listResults[showingResults].sourceDB + Environment.NewLine;
                sum += "   Schema      : " + listResults[showingResults].sourceSchema + Environment.NewLine + Environment.NewLine;
                sum += "   Dest Conn   : " + (string)dataGridResult["DESTINATION", e.RowIndex].Value + Environment.NewLine;
                sum += "   Database    : " + listResults[showingResults].destDB + Environment.NewLine;
                sum += "   Schema      : " + listResults[showingResults].destSchema + Environment.NewLine + Environment.NewLine;
                // PadRight(12) lines the type label up with the other labels. For example, "Table"
                // becomes "Table" plus seven spaces, then ": ".
                sum += "   " + objectType.PadRight(12) + ": " + (string)dataGridResult["OBJECT", e.RowIndex].Value + Environment.NewLine + Environment.NewLine;

                // A matching row gets a one-line confirmation. A row that differs gets its SUMMARY
                // text in quotes instead.
                bool match = (bool)dataGridResult["MATCH", e.RowIndex].Value;
                if (match)
                {
                    sum += "-- Source and destination objects match.";
                }
                else
                {
                    sum += "   Summary     : '" + (string)dataGridResult["SUMMARY", e.RowIndex].Value + "'" + Environment.NewLine + Environment.NewLine;
                }

                string src = (string)dataGridResult["SOURCE_LINES_NOT_IN_DEST", e.RowIndex].Value;
                string dest = (string)dataGridResult["DEST_LINES_NOT_IN_SOURCE", e.RowIndex].Value;

                if (!string.IsNullOrEmpty(src))
                {
                    sum += "-- Lines from Source that are not found in Destination:" + Environment.NewLine + Environment.NewLine;
                    // The differing lines are stored in a single cell joined by '|'. For example,
                    // "a|b" prints as two indented lines.
                    string[] items = src.Split(new char[] { '|' });
                    foreach (string s in items)
                    {
                        sum += "   " + s + Environment.NewLine;
                    }
                    // A blank line separates the source block from the destination block that may
                    // follow it.
                    sum += Environment.NewLine;
                }

                if (!string.IsNullOrEmpty(dest))
                {
                    sum += "-- Lines from Destination that are not found in Source:" + Environment.NewLine + Environment.NewLine;
                    string[] items = dest.Split(new char[] { '|' });
                    foreach (string s in items)
                    {
                        sum += "   " + s + Environment.NewLine;
                    }
                }

                // Unlike the DDL view, the report dialog gets an empty third argument.
                FormShowSQL f = new FormShowSQL(sum, "Details", "");
                f.StartPosition = FormStartPosition.CenterParent;
                f.ShowDialog();
                return;
            }

            #endregion
        }

        /// <summary>
        /// Creates the Where Used List
        /// </summary>
        /// <param name="searchText">Optional text to search on</param>
        /// <param name="objectType">Optional type of the object: TABLE,VIEW,PROCEDURE,FUNCTION</param>
        private void CreateWhereUsedList(string searchText, string objectType = "")
        {
            // Only one background operation may run at a time, so the search is refused while
            // another is busy.
            if (BackgroundIsRunning())
            {
                MessageBox.Show("A background operation is running. Creating the Where-used List is not possible at this moment.");
                return;
            }

            // First build the form with the parameters
            FormWhereUsedList f = new FormWhereUsedList(searchText, comboDB.Text, objectType);
            f.StartPosition = FormStartPosition.CenterParent;
            f.ShowDialog();               

            // Closing the parameter dialog without OK cancels the search before any database work
            // is done.
            if (f.DialogResult != DialogResult.OK)
            {
                return;
            }

            // Build the databases list
            List<string> databases = new List<string>();

            // Based on the 3 options the databases list is populated
            switch (f.scopeDatabaseType)
            {
                // CURRENT searches only the database chosen in comboDB.
                case "CURRENT":
                    {
                        databases.Add(comboDB.Text);
                        break;
                    }

                // The current database stays first. Each favorite's database is then added once,
                // in favorites order, because Contains skips repeats.
                case "FAVORITES":
                    {
                        databases.Add(comboDB.Text);
                        foreach (Favorite f1 in favorites)
                        {
                            if (!databases.Contains(f1.Database))
                            {
                                databases.Add(f1.Database);
                            }
                        }
                        break;
                    }

                // The rows read here can repeat a DATABASE_NAME, so the Contains check keeps each
                // name once. This is the only scope that queries the server before the search
                // starts.
                case "ALL":
                    {
                        databases.Add(comboDB.Text);
                        Cursor.Current = Cursors.WaitCursor;
                        foreach (DataRow dr in sc.ReadDatabasesAndSchemas().Rows)
                        {
                            if (!databases.Contains(dr["DATABASE_NAME"].ToString()))
                            {
                                databases.Add(dr["DATABASE_NAME"].ToString());
                            }
                        }
                        Cursor.Current = Cursors.Default;
                        break;
                    }
                // An unknown scope leaves the list empty, but the background search is still
                // started with it.
                default: break;
            }

            // Fetch the parameters from the parameters form:
            searchText = f.searchText;
            // The options are copied into locals so the background lambda captures plain values
            // instead of reading the dialog.
            bool scopeTables = f.scopeTables;
            bool scopeViews = f.scopeViews;
            bool scopeProcedures = f.scopeProcedures;
            bool scopeFunctions = f.scopeFunctions;

            // Run this in background
            Task.Run(() => FindWhereUsed(databases, searchText, scopeTables, scopeViews, scopeProcedures, scopeFunctions));
        }

        /// <summary>
        /// Menu-click from the database tree view to create a Where-used List for the selection
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">High level event arguments</param>
        private void whereusedListToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string searchText = "";
            // Any failure while reading the selection ends the handler without a message.
            try
            {
                if (dbTreeView.SelectedNode == null)
                {
                    return;
                }
                searchText = dbTreeView.SelectedNode.Text;
            }
            catch (Exception)
            {
                return;
            }

            // The node Tag, after RemoveMetadata, becomes the object type that is preselected in
            // the parameter dialog.
            string t = Utils.RemoveMetadata(dbTreeView.SelectedNode.Tag.ToString());
            CreateWhereUsedList(searchText, t);
        }

        /// <summary>
        /// Menu-click from the database tree view to create a Where-used List for a Table (name)
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">High level event arguments</param>
        private void whereUsedListTable_Click(object sender, EventArgs e)
        {
            // The table variant follows the same steps as the general handler and passes the node
            // text unchanged.
            string searchText = "";
            try
            {
                if (dbTreeView.SelectedNode == null)
                {
                    return;
                }
                searchText = dbTreeView.SelectedNode.Text;
           }
            catch (Exception)
            {
                return;
            }

            string t = Utils.RemoveMetadata(dbTreeView.SelectedNode.Tag.ToString());
            CreateWhereUsedList(searchText, t);
        }

        /// <summary>
        /// Menu-click from the database tree view to create a Where-used List for a Procedure (name)
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">High level event arguments</param>
        private void whereUsedListProcedure_Click(object sender, EventArgs e)
        {
            string searchText = "";
            try
            {
                if (dbTreeView.SelectedNode == null)
                {
                    return;
                }
                searchText = dbTreeView.SelectedNode.Text;  // Get all before the "("
                // Only the part before the first "(" is kept, so "MYPROC(NUMBER)" becomes
                // "MYPROC". The ph > 0 check keeps the whole text when there is no "(" or when it
                // is the first character.
                int ph = searchText.IndexOf("(");
                if (ph > 0)
                {
                    searchText = searchText.Substring(0, ph);
                }
            }
            catch (Exception)
            {
                return;
            }

            string t = Utils.RemoveMetadata(dbTreeView.SelectedNode.Tag.ToString());
            CreateWhereUsedList(searchText, t);
        }

        /// <summary>
        /// Nothing is done when the table context menu opens, so it appears unchanged.
        /// </summary>
        private void contextMenuTable_Opening(object sender, CancelEventArgs e)
        {

        }

        private void buttonChatGPT_Click(object sender, EventArgs e)
        {
            // The dialog receives the account taken from the connection's Server value, the
            // username, the shared sc connection and tvOriginal.
            FormNlqToSql f = new FormNlqToSql(Utils.GetAccountFromServer(myConnectionString.Server), myConnectionString.Username, sc, tvOriginal);
            f.StartPosition = FormStartPosition.CenterParent;
            f.ShowDialog();

            // Fill down there if the user want a script
            if (!string.IsNullOrWhiteSpace(f.Script))
            {
                PushSQLToEmptyWindow(f.Script);
            }
        }
        /// <summary>
        /// The menu entry reuses the button handler, so both open the same dialog.
        /// </summary>
        private void GenerateSQLfromNLQ_Click(object sender, EventArgs e) { buttonChatGPT_Click(sender, e); }

        #region Designer
        /// <summary>
        /// Designer components are disposed only on an explicit Dispose call, not during
        /// finalization, and then the base Form cleans up its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
    }
}
