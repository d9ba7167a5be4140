/*
 * Adds object comparison and text search to a connection window. One feature compares the DDL of
 * one database object with an object on any open connection. Another compares every object under a
 * schema or folder, and a third searches several databases for text in columns, views, procedures
 * and functions. A single comparison runs on the UI thread and prints a text report. Schema-wide
 * comparisons and where-used searches run on a pool thread: they report progress through
 * SetProgressStatus, stop when it returns false, and hand their DataTable back to the UI thread
 * through BeginInvoke. CompareObjects does the shared work of fetching both DDL texts, normalizing
 * them and listing the lines found on only one side.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Drawing;
using System.Collections.Generic;
using System.Management;
using System.Windows.Forms;
using System.Security;
using System.Text.RegularExpressions;
using ScintillaNET;
using System.Threading.Tasks;
using PelnoDor.Properties;
using System.Drawing.Text;
using MindFusion.Diagramming.WinForms;
using MindFusion.Diagramming;
using MindFusion.Expressions;

using MindFusion.Diagramming.WinForms.Tools;

using static Program;
using static Utils;

namespace PelnoDor
{
    public partial class FormConn : Form
    {
        /// <summary>
        /// Inserts dropped text at the character under the mouse pointer. The cursor's screen
        /// position is converted to editor client coordinates first, because CharPositionFromPoint
        /// expects client coordinates.
        /// </summary>
        private void sqlBox_DragDrop(object sender, DragEventArgs e)
        {
            string txt = e.Data.GetData(DataFormats.Text).ToString();
            System.Drawing.Point mypoint = sqlBox.PointToClient(new System.Drawing.Point(Cursor.Position.X, Cursor.Position.Y));

            int index = sqlBox.CharPositionFromPoint(mypoint.X, mypoint.Y);

            // A drop that lands inside the current selection, or on either edge of it, replaces
            // the selection. A drop anywhere else leaves the selection alone and inserts at the
            // drop point.
            if (index >= sqlBox.SelectionStart && index <= sqlBox.SelectionEnd)
            {
                sqlBox.ReplaceSelection(txt);
            }
            else
            {
                sqlBox.InsertText(index, txt);
            }

            // The dropped text is passed to AutoCompleteFieldsForObject on a pool thread, so the
            // drop handler returns without waiting for it.
            Task.Run(() => {
                AutoCompleteFieldsForObject(txt);
            });

            sqlBox.Focus();
        }

        private void editDDL_Click(object sender, EventArgs e)
        {
            OpenDDL(true, true);
        }

        private void EditDefinitionSQLProc_Click(object sender, EventArgs e)
        {
            OpenDDLSQLProc(true);
        }

        private void ObjectComparison_Click(object sender, EventArgs e)
        {
            ObjectComparer();
        }

        /// <summary>
        /// Compares the DDL of the object selected in the tree with an object the user picks on any
        /// open connection window. It then shows either a match message or a report of the
        /// differing lines in an empty editor window.
        /// </summary>
        private void ObjectComparer()
        {
            List<Connection> connections = new List<Connection>();
            Connection conn = null;

            // The selected node must be an object four levels deep (database, schema, folder,
            // object). The folder level is skipped here, and a shallower node would make one of
            // these Parent reads null.
            string db = dbTreeView.SelectedNode.Parent.Parent.Parent.Text;
            string sch = dbTreeView.SelectedNode.Parent.Parent.Text;
            string obj = dbTreeView.SelectedNode.Text;
            string myType = RemoveMetadata(dbTreeView.SelectedNode.Tag.ToString());

            // Every open connection window, including this one, is offered as a destination and
            // identified by its window title. The dialog returns only the chosen title, in
            // destConnName.
            foreach (Form mf in this.ParentForm.MdiChildren)
            {
                if (mf.Name.Equals("FormConn"))
                {
                    conn = new Connection(mf.Text, ((FormConn)mf).tvOriginal, ((FormConn)mf).sc);
                    connections.Add(conn);
                }
            }

            FormObjectComparison formComp = new FormObjectComparison(Text, db, sch, obj, myType, connections);
            formComp.StartPosition = FormStartPosition.CenterParent;
            formComp.ShowDialog();

            if (formComp.DialogResult == DialogResult.OK)
            {
                Cursor.Current = Cursors.WaitCursor;

                // Because the dialog returns only a title, the connection is looked up again by
                // that title.
                conn = FindConnection(formComp.destConnName, connections);
                if (conn == null)
                {
                    MessageBox.Show("Invalid connection found.", "Error");
                    return;
                }

                string objSource = db + "." + sch + "." + obj;
                string objDest = formComp.destDatabase + "." + formComp.destSchema + "." + formComp.destObject;

                string errorMessage = "";
                string comparisonSummary = "";
                List<string> comparisonLinesSource = new List<string>();
                List<string> comparisonLinesDest = new List<string>();

                // The source qualifier comes from the tree and the destination qualifier from the
                // dialog, so database, schema and object name may all differ between the two
                // sides.
                bool match = CompareObjects(this.sc, objSource, conn.sc, objDest, myType, ref errorMessage, ref comparisonSummary, ref comparisonLinesSource, ref comparisonLinesDest, formComp.ignoreQualification);

                Cursor.Current = Cursors.Default;

                // A DDL fetch failure on either side comes back in errorMessage. It takes
                // precedence over the match result, which is false in that case.
                if (!string.IsNullOrEmpty(errorMessage))
                {
                    MessageBox.Show(errorMessage, "Error");
                    return;
                }

                if (match)
                {
                    MessageBox.Show("Source and destination objects match." , "Information");
                }
                else
                {
                    // The type word is padded to twelve characters so its colon lines up under the
                    // fixed labels. For example, a four-letter word such as View gets eight
                    // trailing spaces, matching 'Source Conn : '.
                    string myMainType = GetCamelWord(myType);

                    string output = Environment.NewLine;
                    output = output + "-- Compare Definition (DDL):" + Environment.NewLine + Environment.NewLine;
                    output = output + "   Source Conn : " + this.Text + Environment.NewLine;
                    output = output + "   Database    : " + db + Environment.NewLine;
                    output = output + "   Schema      : " + sch + Environment.NewLine;
                    output = output + "   " + myMainType.PadRight(12) + ": " + obj + Environment.NewLine + Environment.NewLine;
                    output = output + "   Dest Conn   : " + formComp.destConnName + Environment.NewLine;
                    output = output + "   Database    : " + formComp.destDatabase + Environment.NewLine;
                    output = output + "   Schema      : " + formComp.destSchema + Environment.NewLine;
                    output = output + "   " + myMainType.PadRight(12) + ": " + formComp.destObject + Environment.NewLine + Environment.NewLine;
                    output = output + "   Summary     : '" + comparisonSummary + "'" + Environment.NewLine + Environment.NewLine;

                    // Each section is written only when its list is non-empty. An order-only
                    // difference therefore produces just the header and the summary line.
                    if (comparisonLinesSource.Count > 0)
                    {
                        output = output + "-- Lines from Source that are not found in Destination:" + Environment.NewLine + Environment.NewLine;

                        foreach (string line in comparisonLinesSource)
                        {
                            output = output + "   " + line + Environment.NewLine;
                        }

                        output = output + Environment.NewLine;
                    }


                    if (comparisonLinesDest.Count > 0)
                    {
                        output = output + "-- Lines from Destination that are not found in Source:" + Environment.NewLine + Environment.NewLine;

                        foreach (string line in comparisonLinesDest)
                        {
                            output = output + "   " + line + Environment.NewLine;
                        }
                    }

                    PushSQLToEmptyWindow(output);
                }
            }
        }


        /// <summary>
        /// Returns true only when both DDL texts are equal after normalization. Otherwise it
        /// returns false and either fills the summary and the two ref lists with one-sided lines,
        /// or sets errorMessage when a DDL fetch fails. Both names must split on dots into at least
        /// three parts, with the object name third.
        /// </summary>
        private bool CompareObjects(SnowflakeConnection scSource, string objSource, SnowflakeConnection scDest, string objDest, string objectType, ref string errorMessage, ref string comparisonSummary, ref List<string> comparisonLinesSource, ref List<string> comparisonLinesDest, bool ignoreQualification)
        {
            string[] sourceParts = objSource.Split('.');
            string[] destParts = objDest.Split('.');

            bool renamed = false;

            // Only the object name is compared here. Differences in database or schema are handled
            // by ignoreQualification, not by renaming.
            if (!sourceParts[2].Equals(destParts[2]))
            {
                renamed = true;
            }

            // errorMessage is cleared so that any text present after each GetDDL call can be read
            // as that call's failure.
            errorMessage = "";

            string sourceDDL = scSource.GetDDL(objSource, objectType, ref errorMessage);
            // ddlSource holds the text that is actually compared, while sourceDDL stays the
            // reference used later to number reported lines. The two diverge only through the
            // final whitespace collapse below.
            string ddlSource = "";

            if (!string.IsNullOrEmpty(errorMessage))
            {
                errorMessage = "Error retrieving source DDL: " + errorMessage;
                return false;
            }

            string destDDL = scDest.GetDDL(objDest, objectType, ref errorMessage);
            string ddlDest = "";

            if (!string.IsNullOrEmpty(errorMessage))
            {
                errorMessage = "Error retrieving destination DDL: " + errorMessage;
                return false;
            }

            // Every occurrence of the destination name in its DDL, matched as a plain
            // case-sensitive substring, is replaced by the source name. So comparing ORDERS with
            // ORDERS_COPY does not flag the create line as a difference.
            if (renamed)
            {
                destDDL = destDDL.Replace(destParts[2], sourceParts[2]);
            }

            // Lines are compared as sets, so a trailing comma would make a column line differ only
            // because of its position. For example, adding a column after 'ID NUMBER' turns that
            // line into 'ID NUMBER,'. Commas are stripped before both LF and CRLF line ends so
            // such lines compare equal.
            if (objectType.Equals("TABLE"))
            {
                // remove commas at the end of lines
                sourceDDL = sourceDDL.Replace(",\r\n", "\r\n");
                sourceDDL = sourceDDL.Replace(",\n", "\n");
                destDDL = destDDL.Replace(",\r\n", "\r\n");
                destDDL = destDDL.Replace(",\n", "\n");

                ddlSource = sourceDDL;
                ddlDest = destDDL;
            }
            else
            {
                ddlSource = sourceDDL;
                ddlDest = destDDL;
            }


            // After qualifiers are removed, tabs become spaces, runs of spaces shrink to one and a
            // space before a line feed is dropped. For example, 'a\t  b \n' becomes 'a   b \n',
            // then 'a b \n', then 'a b\n'.
            if (ignoreQualification)
            {
                sourceDDL = Parser.RemoveDatabaseAndSchemaFromStatement(sourceDDL);
                sourceDDL = sourceDDL.Replace("\t", " ");
                sourceDDL = Regex.Replace(sourceDDL, @"( )\1+", "$1");
                sourceDDL = Regex.Replace(sourceDDL, @" \n", "\n");
                // This pass collapses any repeat of the same whitespace character, so '\n\n'
                // becomes '\n' and LF blank lines disappear. A CRLF blank line is not collapsed,
                // because its characters alternate. The result feeds only the compared text.
                ddlSource = Regex.Replace(sourceDDL, @"(\s)\1+", "$1");

                destDDL = Parser.RemoveDatabaseAndSchemaFromStatement(destDDL);
                destDDL = destDDL.Replace("\t", " ");
                destDDL = Regex.Replace(destDDL, @"( )\1+", "$1");
                destDDL = Regex.Replace(destDDL, @" \n", "\n");
                ddlDest = Regex.Replace(destDDL, @"(\s)\1+", "$1");
            }


            if (ddlSource.Equals(ddlDest))
            {
                // same objects, no need to show anything
                return true;
            }


            // different, find out what were the differences, and show if some lines are missing
            string[] linesSource = ddlSource.Split('\n');
            // Splitting on LF leaves any trailing carriage return on each line, and Trim later
            // removes it only from the printed text.
            string[] linesDest = ddlDest.Split('\n');

            // Except is a set difference, so order is ignored and duplicates count once. A line
            // that appears twice in the source and once in the destination yields no entry on
            // either side.
            List<string> onlyInLinesSource = linesSource.Except(linesDest).ToList();
            List<string> onlyInLinesDest = linesDest.Except(linesSource).ToList();

            // Both lists being empty while the texts differ means the same distinct lines appear
            // in another order or with different repeat counts. This still counts as a mismatch.
            if (onlyInLinesSource.Count == 0 && onlyInLinesDest.Count == 0)
            {
                comparisonSummary = "All lines match, but some are in a different order";
                return false;
            }

            comparisonSummary = "Differences found";

            string[] linesSourceExact = sourceDDL.Split('\n');
            string[] linesDestExact = destDDL.Split('\n');

            if (onlyInLinesSource.Count > 0)
            {
                foreach (string line in onlyInLinesSource)
                {
                    int i = Array.FindIndex(linesSourceExact, a => a == line);
                    comparisonLinesSource.Add("Line " + (i+1).ToString().PadLeft(5, '0') + "  : " + line.Trim());
                }
            }

            if (onlyInLinesDest.Count > 0)
            {
                foreach (string line in onlyInLinesDest)
                {
                    // Destination lines are numbered against destDDL, the destination's own
                    // reference text, after any rename substitution.
                    int i = Array.FindIndex(linesDestExact, a => a == line);
                    comparisonLinesDest.Add("Line " + (i + 1).ToString().PadLeft(5, '0') + "  : " + line.Trim());
                }
            }

            return false;
        }

        /// <summary>
        /// Returns the first connection whose name equals connName exactly, with case sensitivity,
        /// or null. If two windows share a title, the earlier one in MdiChildren order wins.
        /// </summary>
        private Connection FindConnection(string connName, List<Connection> connections)
        {
            foreach (Connection conn in connections)
            {
                if (conn.connName.Equals(connName))
                    return conn;
            }

            return null;
        }

        private void ObjectComparisonProc_Click(object sender, EventArgs e)
        {
            ObjectComparer();
        }

        /// <summary>
        /// Compares every object under a selected schema or object-type folder with objects of the
        /// same name on a chosen connection. The dialog runs on the UI thread and the comparison
        /// itself on a pool thread.
        /// </summary>
        private void MassiveObjectComparison_Click(object sender, EventArgs e)
        {
            // Only one background operation may run at a time, because CompareChildren and
            // FindWhereUsed share the progress fields and the cancel flag.
            if (BackgroundIsRunning())
            {
                MessageBox.Show("A background operation is running. Comparing objects from a schema or folder is not possible at this moment.");
                return;
            }

            List<Connection> connections = new List<Connection>();
            Connection conn = null;

            string myDatabase = "";
            string mySchema = "";
            string myFolder = "";

            // Everything up to starting the task sits in a try with an empty catch, so any failure
            // here ends the click without a message.
            try
            {
                if (dbTreeView.SelectedNode == null)
                    return;

                string myObjectType = RemoveMetadata(dbTreeView.SelectedNode.Tag.ToString());

                // A schema node sits directly under its database, and a folder node under its
                // schema. A folder's display name is rebuilt from its tag, so '.TABLES' becomes
                // 'T' plus 'ables', giving 'Tables'. Any other node leaves all three names empty,
                // and the dialog receives empty defaults.
                switch (myObjectType)
                {
                    case ".SCHEMA":
                        myDatabase = dbTreeView.SelectedNode.Parent.Text;
                        mySchema = dbTreeView.SelectedNode.Text;
                        break;
                    case ".TABLES":
                    case ".VIEWS":
                    case ".FUNCTIONS":
                    case ".PROCEDURES":
                        myDatabase = dbTreeView.SelectedNode.Parent.Parent.Text;
                        mySchema = dbTreeView.SelectedNode.Parent.Text;

                        myFolder = myObjectType.Substring(1,1).ToUpper() + myObjectType.Substring(2).ToLower();
                        break;
                    default:
                        break;
                }

                conn = null;

                // Builds the same destination list as the single comparison: each open connection
                // window, keyed by its title.
                foreach (Form mf in this.ParentForm.MdiChildren)
                {
                    if (mf.Name.Equals("FormConn"))
                    {
                        conn = new Connection(mf.Text, ((FormConn)mf).tvOriginal, ((FormConn)mf).sc);
                        connections.Add(conn);
                    }
                }

                FormSchemaComparison formComp = new FormSchemaComparison(Text, myDatabase, mySchema, myFolder, connections);
                formComp.StartPosition = FormStartPosition.CenterParent;
                formComp.ShowDialog();

                if (formComp.DialogResult == DialogResult.OK)
                {
                    conn = FindConnection(formComp.destConnName, connections);
                    if (conn == null)
                    {
                        MessageBox.Show("Invalid connection found.", "Error");
                        return;
                    }

                    bool validNodes = false;

                    // 'All folders' needs only the database and schema to exist, while a specific
                    // folder must also exist under the source schema. These are keyed lookups on
                    // tvOriginal that return null when a key is absent, and they cover the lookups
                    // CompareChildren makes without checking.
                    if (formComp.destFolder.Equals("All folders"))
                    {
                        if (tvOriginal.Nodes[myDatabase] != null && tvOriginal.Nodes[myDatabase].Nodes[mySchema] != null)
                            validNodes = true;
                    }
                    else
                    {
                        if (tvOriginal.Nodes[myDatabase] != null && tvOriginal.Nodes[myDatabase].Nodes[mySchema] != null && tvOriginal.Nodes[myDatabase].Nodes[mySchema].Nodes[formComp.destFolder] != null)
                            validNodes = true;
                    }

                    if (!validNodes)
                    {
                        MessageBox.Show("Invalid selection.", "Error");
                        return;
                    }


                    // The lambda captures formComp and conn, which are read on the pool thread
                    // after this handler has returned.
                    Task.Run(() => {
                        CompareChildren(myDatabase, mySchema, formComp.destFolder, conn, formComp.destDatabase, formComp.destSchema, formComp.ignoreQualification);
                    });
                }
            }
            catch (Exception)
            {

            }

        }

        /// <summary>
        /// Runs on a pool thread. It builds one row per source object with its comparison result,
        /// adds rows for destination-only objects in a second pass, and finally hands a text
        /// summary and the table to the UI thread. folder is either a folder name or 'All folders'.
        /// </summary>
        private void CompareChildren(string database, string schema, string folder, Connection destConn, string destDB, string destSchema, bool ignoreQualification)
        {
            BackgroundIsRunning(true);
            BackgroundCancelRequested(false);
            bool cancelledByUser = false;

            // These columns feed the result grid. SHORTER_SUMMARY serves only as the grouping key
            // for the summary counts and is removed before display.
            DataTable dt = new DataTable();
            dt.Columns.Add("COUNT", typeof(int));
            dt.Columns.Add("TYPE", typeof(string));
            dt.Columns.Add("OBJECT", typeof(string));
            dt.Columns.Add("SOURCE", typeof(string));
            dt.Columns.Add("DESTINATION", typeof(string));
            dt.Columns.Add("MATCH", typeof(bool));
            dt.Columns.Add("SUMMARY", typeof(string));
            dt.Columns.Add("SOURCE_LINES_NOT_IN_DEST", typeof(string));
            dt.Columns.Add("DEST_LINES_NOT_IN_SOURCE", typeof(string));
            dt.Columns.Add("SHORTER_SUMMARY", typeof(string));

            // nodeCount and currNode are form-level progress fields shared with other background
            // work, so they are reset before the run.
            nodeCount = 0;
            currNode = 0;

            ((FormMain)this.ParentForm).cancelNow = false;

            TreeNode selNode = null;
            if (folder.Equals("All folders"))
            {
                selNode = tvOriginal.Nodes[database].Nodes[schema];
            }
            else
            {
                selNode = tvOriginal.Nodes[database].Nodes[schema].Nodes[folder];
            }

            // nodeCount becomes the denominator passed to SetProgressStatus for every object in
            // this run.
            nodeCount = GetNodeCount(selNode, true);

            // count is both the progress numerator and the row number. It keeps rising through the
            // second pass, so destination-only rows continue the numbering.
            int count = 1;

            string output = Environment.NewLine;
            output = output + "-- Compare Definition (DDL):" + Environment.NewLine + Environment.NewLine;
            output = output + "   Source Conn : " + this.Text + Environment.NewLine;
            output = output + "   Database    : " + database + Environment.NewLine;
            output = output + "   Schema      : " + schema + Environment.NewLine;
            output = output + "   Folder      : " + folder + Environment.NewLine + Environment.NewLine;
            output = output + "   Dest Conn   : " + destConn.connName + Environment.NewLine;
            output = output + "   Database    : " + destDB + Environment.NewLine;
            output = output + "   Schema      : " + destSchema + Environment.NewLine + Environment.NewLine;

            bool keepGoing = true;

            // Iterates the schema's folders and filters them by name instead of starting at
            // selNode, so 'All folders' and a single folder share one loop.
            foreach (TreeNode tn in tvOriginal.Nodes[database].Nodes[schema].Nodes)
            {
                if (folder.Equals("All folders") || tn.Text.Equals(folder))
                {
                    foreach (TreeNode tnChild in tn.Nodes)
                    {
                        string objSource = database + "." + schema + "." + tnChild.Text;
                        // The destination object is taken to have the same name as the source
                        // object, re-qualified with the chosen database and schema.
                        string objDest = destDB + "." + destSchema + "." + tnChild.Text;
                        string myType = RemoveMetadata(tnChild.Tag.ToString());
                        string errorMessage = "";
                        string comparisonSummary = "";
                        List<string> comparisonLinesSource = new List<string>();
                        List<string> comparisonLinesDest = new List<string>();
                        bool comparison = false;

                        // SetProgressStatus returns false once the user cancels. The inner break
                        // leaves only the current folder, so keepGoing is checked again after the
                        // inner loop to leave the outer one.
                        keepGoing = SetProgressStatus(count, nodeCount, "Comparing definition for " + myType.ToLower() + " " + tnChild.Text);
                        if (!keepGoing)
                        {
                            cancelledByUser = true;
                            SetNothingIsRunning();
                            break;
                        }

                        // Before any DDL fetch, existence is checked in the destination tree by
                        // key, using the source folder and object names. A missing object gets its
                        // summary without a server call, and MATCH stays false.
                        if (destConn.tv.Nodes[destDB] == null || destConn.tv.Nodes[destDB].Nodes[destSchema] == null || destConn.tv.Nodes[destDB].Nodes[destSchema].Nodes[tn.Text] == null ||  destConn.tv.Nodes[destDB].Nodes[destSchema].Nodes[tn.Text].Nodes[tnChild.Text] == null)
                        {
                            comparisonSummary = "Not found in destination";
                        }
                        else
                        {
                            comparison = CompareObjects(sc, objSource, destConn.sc, objDest, myType, ref errorMessage, ref comparisonSummary, ref comparisonLinesSource, ref comparisonLinesDest, ignoreQualification);
                        }


                        string comparisonSource = "";
                        foreach (string comm in comparisonLinesSource)
                        {
                            if (!comparisonSource.Equals(""))
                                comparisonSource = comparisonSource + "|";

                            comparisonSource = comparisonSource + comm;
                        }

                        string comparisonDest = "";
                        foreach (string comm in comparisonLinesDest)
                        {
                            if (!comparisonDest.Equals(""))
                                comparisonDest = comparisonDest + "|";

                            comparisonDest = comparisonDest + comm;
                        }

                        // Summary priority is a match first, then an error, then the comparison's
                        // own summary, which includes 'Not found in destination'. The error case
                        // works because CompareObjects leaves the summary empty when a DDL fetch
                        // fails.
                        string comparisonSummaryResult = "";
                        if (comparison)
                        {
                            comparisonSummaryResult = "Match found"; // this means match
                        }
                        else if (comparisonSummary == "")
                        {
                            comparisonSummaryResult = errorMessage;
                        }
                        else
                        {
                            comparisonSummaryResult = comparisonSummary;
                        }

                        var row = dt.NewRow();

                        row["COUNT"] = count;
                        row["TYPE"] = myType;
                        row["OBJECT"] = tnChild.Text;
                        row["SOURCE"] = this.Text;
                        row["DESTINATION"] = destConn.connName;
                        row["MATCH"] = comparison;
                        row["SUMMARY"] = comparisonSummaryResult;
                        row["SOURCE_LINES_NOT_IN_DEST"] = comparisonSource;
                        row["DEST_LINES_NOT_IN_SOURCE"] = comparisonDest;
                        // The shortened summary is the grouping key for the counts printed below.
                        row["SHORTER_SUMMARY"] = GetUntilError(comparisonSummaryResult);

                        dt.Rows.Add(row);

                        count++;
                    }
                }

                if (!keepGoing)
                {
                    SetNothingIsRunning();
                    break;
                }
            }

            // Pass two is skipped after a cancel, so a partial run never reports objects as "Not
            // found in source", and when the destination tree lacks the database or schema.
            if (keepGoing && destConn.tv.Nodes[destDB]?.Nodes[destSchema] != null)
            {
                foreach (TreeNode tn in destConn.tv.Nodes[destDB].Nodes[destSchema].Nodes)
                {
                    if (folder.Equals("All folders") || tn.Text.Equals(folder))
                    {
                        foreach (TreeNode tnChild in tn.Nodes)
                        {
                            string myType = RemoveMetadata(tnChild.Tag.ToString());
                            // Any existing row with this object name, of any type, counts as
                            // found. Single quotes are doubled for the filter expression, so
                            // O'NEIL is searched as 'O''NEIL'.
                            DataRow[] dr = dt.Select("OBJECT = '" + tnChild.Text.Replace("'", "''") + "'");
                            if (dr.Length == 0)
                            {
                                var row = dt.NewRow();

                                row["COUNT"] = count;
                                row["TYPE"] = myType;
                                row["OBJECT"] = tnChild.Text;
                                row["SOURCE"] = this.Text;
                                row["DESTINATION"] = destConn.connName;
                                // Destination-only rows never go through CompareObjects, so MATCH
                                // is false and both line columns are empty.
                                row["MATCH"] = false;
                                row["SUMMARY"] = "Not found in source";
                                row["SOURCE_LINES_NOT_IN_DEST"] = "";
                                row["DEST_LINES_NOT_IN_SOURCE"] = "";
                                row["SHORTER_SUMMARY"] = "Not found in source";

                                dt.Rows.Add(row);

                                count++;
                            }
                        }
                    }
                }
            }

            // A call with zero for both counts clears the progress display.
            SetProgressStatus(0, 0, "");

            output = output + "   Summary     : " + (cancelledByUser ? "'process incomplete, manually cancelled'" : "") + Environment.NewLine + Environment.NewLine;

            // Counts rows per shortened summary. For example, three matches and one missing object
            // produce one line per distinct summary, with '3 objects' and '1 object'.
            var summaryCounts = dt.AsEnumerable()
               .GroupBy(p => p.Field<string>("SHORTER_SUMMARY"))
               .ToDictionary(p => p.Key, p => p.Count());

            foreach (KeyValuePair<string, int> pair in summaryCounts)
            {
                // Labels are padded with dots to 54 characters so the counts line up. PadRight
                // does not truncate, so a longer label pushes its count further right.
                output = output + "   --> " + (pair.Key + " ").PadRight(54, '.') + " " + pair.Value.ToString() + (pair.Value == 1 ? " object" : " objects") + Environment.NewLine;
            }

            output = output + "                                                              ------------" + Environment.NewLine;
            // The total includes the second-pass rows, which is why it is labelled as source plus
            // destination.
            output = output + "   --> " + ("Total (source + destination) ").PadRight(54, '.') + " " + dt.Rows.Count.ToString() + (dt.Rows.Count == 1 ? " object" : " objects") + Environment.NewLine;

            dt.Columns.Remove("SHORTER_SUMMARY");

            // The UI update is queued through BeginInvoke, and EndInvoke blocks this pool thread
            // until ShowComparisonOutput has run. The running flag is therefore cleared only after
            // the results are shown.
            IAsyncResult ar = this.BeginInvoke(new MyDelegateComparison(ShowComparisonOutput), new object[] { output, dt, database, schema, destDB, destSchema });
            dbTreeView.EndInvoke(ar);

            SetNothingIsRunning();
        }

        /// <summary>
        /// Searches each listed database for searchText. Columns and views are searched through
        /// FindTextInColumns and FindTextInViews. Procedures and functions are searched by fetching
        /// each one's DDL and matching case-insensitively. The search runs in the background and
        /// hands a sorted table of hits to the UI thread.
        /// </summary>
        private void FindWhereUsed(List<string> databases, string searchText, bool findTables, bool findViews, bool findProcedures, bool findFunctions)
        {
            BackgroundIsRunning(true);
            BackgroundCancelRequested(false);


            // Uses its own connection, built from the stored connection string and global timeout,
            // rather than the form's sc.
            SnowflakeConnection sc = new SnowflakeConnection(myConnectionString.GetConnectionString(myLicenseStatus), globalTimeout);

            DataTable dt = new DataTable();
            dt.Columns.Add("DATABASE", typeof(string));
            dt.Columns.Add("SCHEMA", typeof(string));
            dt.Columns.Add("OBJECT", typeof(string));
            dt.Columns.Add("TYPE", typeof(string));

            nodeCount = 0;
            currNode = 0;

            ((FormMain)this.ParentForm).cancelNow = false;

            bool keepGoing = true;


            // j is the outer progress numerator. The per-procedure and per-function updates below
            // reuse the same display with their own counts.
            for (int j = 0; j < databases.Count; j++)
            {
                string key = databases[j];
                // dtTables is declared outside the table branch so the view search can skip views
                // already reported through a column hit. With table search off it stays empty and
                // nothing is skipped.
                DataTable dtTables = new DataTable();
                if (findTables)
                {
                    // Progress is reported before the search, but a cancel is acted on only after
                    // the rows are added. A step that is running when the user cancels still
                    // contributes its results.
                    keepGoing = SetProgressStatus(j, databases.Count, "Searching for text '" + searchText + "' in " + key + " table or view columns");
                    dtTables = sc.FindTextInColumns(key, searchText);
                    foreach (DataRow drTable in dtTables.Rows)
                    {
                        var row = dt.NewRow();
                        row["DATABASE"] = drTable["TABLE_CATALOG"];
                        row["SCHEMA"] = drTable["TABLE_SCHEMA"];
                        row["OBJECT"] = drTable["TABLE_NAME"];
                        row["TYPE"] = "COLUMN";
                        dt.Rows.Add(row);
                    }

                    if (!keepGoing)
                    {
                        SetNothingIsRunning();
                        break;
                    }
                }

                if (findViews)
                {
                    keepGoing = SetProgressStatus(j, databases.Count, "Searching for text '" + searchText + "' in " + key + " views");
                    DataTable dtViews = sc.FindTextInViews(key, searchText);
                    foreach (DataRow drView in dtViews.Rows)
                    {
                        // A view is added only when no column hit has the same schema and name.
                        // Each object therefore appears once per database, labelled COLUMN when
                        // both searches hit it.
                        if (!dtTables.AsEnumerable().Where(row => row.Field<string>("TABLE_SCHEMA") == drView["TABLE_SCHEMA"].ToString() && row.Field<string>("TABLE_NAME") == drView["TABLE_NAME"].ToString()).Select(row => row.Field<string>("TABLE_NAME")).Any())
                        {
                            var row = dt.NewRow();
                            row["DATABASE"] = drView["TABLE_CATALOG"];
                            row["SCHEMA"] = drView["TABLE_SCHEMA"];
                            row["OBJECT"] = drView["TABLE_NAME"];
                            row["TYPE"] = "VIEW";
                            dt.Rows.Add(row);
                        }
                    }

                    if (!keepGoing)
                    {
                        SetNothingIsRunning();
                        break;
                    }
                }

                if (findProcedures)
                {
                    keepGoing = SetProgressStatus(j, databases.Count, "Searching for text '" + searchText + "' in " + key + " stored procedures");

                    // The procedure list is read before the cancel check, so a cancel during this
                    // step still costs one listing query.
                    DataTable dtProc = sc.ReadProceduresForDatabase(key);
                    if (!keepGoing)
                    {
                        SetNothingIsRunning();
                        break;
                    }

                    for (int i = 0; i < dtProc.Rows.Count; i++)
                    {
                        DataRow myRow = dtProc.Rows[i];
                        string error = "";

                        // The loop checks keepGoing first, so a cancel reported by the previous
                        // iteration's progress call stops it before another DDL fetch.
                        if (!keepGoing)
                            break;

                        keepGoing = SetProgressStatus(i, dtProc.Rows.Count, "Searching for text '" + searchText + "' in " + key + string.Format(" stored procedure {0}.{1}", myRow["PROCEDURE_SCHEMA"], myRow["PROCEDURE_NAME"]));
                        
                        // Names are quoted where needed and given their argument signature, so
                        // each overload is fetched separately. The OBJECT column keeps the
                        // signature for the same reason.
                        string sourceName = Utils.AddQuotesWhenNeeded(myRow["PROCEDURE_CATALOG"].ToString()) + "." + Utils.AddQuotesWhenNeeded(myRow["PROCEDURE_SCHEMA"].ToString()) + "." + Utils.AddQuotesWhenNeeded(myRow["PROCEDURE_NAME"].ToString()) + Utils.GetSignature(myRow["ARGUMENT_SIGNATURE"].ToString());
                        string sourceDDL = sc.GetDDL(sourceName, "PROCEDURE", ref error);

                        // A failed or empty DDL fetch is skipped, and the error text is not used.
                        if (!string.IsNullOrEmpty(sourceDDL))
                        {
                            // Matching is a plain case-insensitive substring test through ToUpper,
                            // so 'cust' also hits CUSTOMER.
                            if (sourceDDL.ToUpper().Contains(searchText.ToUpper()))
                            {
                                var row = dt.NewRow();
                                row["DATABASE"] = myRow["PROCEDURE_CATALOG"];
                                row["SCHEMA"] = myRow["PROCEDURE_SCHEMA"];
                                row["OBJECT"] = myRow["PROCEDURE_NAME"].ToString() + Utils.GetSignature(myRow["ARGUMENT_SIGNATURE"].ToString());
                                row["TYPE"] = "PROCEDURE";
                                dt.Rows.Add(row);
                            }
                        }
                    }

                    if (!keepGoing)
                    {
                        SetNothingIsRunning();
                        break;
                    }
                }

                if (findFunctions)
                {
                    keepGoing = SetProgressStatus(j, databases.Count, "Searching for text '" + searchText + "' in " + key + " functions");

                    DataTable dtFunc = sc.ReadFunctionsForDatabase(key);
                    if (!keepGoing)
                    {
                        SetNothingIsRunning();
                        break;
                    }

                    for (int i = 0; i < dtFunc.Rows.Count; i++)
                    {
                        DataRow myRow = dtFunc.Rows[i];
                        string error = "";

                        if (!keepGoing)
                            break;

                        keepGoing = SetProgressStatus(i, dtFunc.Rows.Count, "Searching for text '" + searchText + "' in " + key + string.Format(" function {0}.{1}", myRow["FUNCTION_SCHEMA"], myRow["FUNCTION_NAME"]));

                        // Functions are fetched per overload in the same way as procedures, with
                        // the signature appended.
                        string sourceName = Utils.AddQuotesWhenNeeded(myRow["FUNCTION_CATALOG"].ToString()) + "." + Utils.AddQuotesWhenNeeded(myRow["FUNCTION_SCHEMA"].ToString()) + "." + Utils.AddQuotesWhenNeeded(myRow["FUNCTION_NAME"].ToString()) + Utils.GetSignature(myRow["ARGUMENT_SIGNATURE"].ToString());
                        string sourceDDL = sc.GetDDL(sourceName, "FUNCTION", ref error);

                        if (!string.IsNullOrEmpty(sourceDDL))
                        {
                            if (sourceDDL.ToUpper().Contains(searchText.ToUpper()))
                            {
                                var row = dt.NewRow();
                                row["DATABASE"] = myRow["FUNCTION_CATALOG"];
                                row["SCHEMA"] = myRow["FUNCTION_SCHEMA"];
                                row["OBJECT"] = myRow["FUNCTION_NAME"].ToString() + Utils.GetSignature(myRow["ARGUMENT_SIGNATURE"].ToString());
                                row["TYPE"] = "FUNCTION";
                                dt.Rows.Add(row);
                            }
                        }
                    }

                    if (!keepGoing)
                    {
                        SetNothingIsRunning();
                        break;
                    }
                }
            }

            // Hits are sorted by database, schema and object, and ToTable copies them out in that
            // order.
            var dv = new DataView(dt);
            dv.Sort = "DATABASE, SCHEMA, OBJECT";

            SetProgressStatus(0, 0, "");

            // keepGoing is false only when a cancel stopped the loops, and in that case the title
            // is marked as partial.
            string mySearchStatement = "Where-used List for text '" + searchText + "'" + (keepGoing ? "" : " (partial)");
            // Uses the same hand-off as the comparison: EndInvoke waits until ShowWhereUsed has
            // finished on the UI thread.
            IAsyncResult ar = this.BeginInvoke(new MyDelegateWhereUsed(ShowWhereUsed), new object[] { dv.ToTable(), mySearchStatement, searchText });
            dbTreeView.EndInvoke(ar);

            SetNothingIsRunning();

        }

        /// <summary>
        /// Runs on the UI thread through BeginInvoke. It replaces any previous results with a
        /// single COMPARISON result set that carries the table and both database and schema pairs.
        /// It then writes the text summary into an empty editor window and shows result 0.
        /// </summary>
        public void ShowComparisonOutput(string output, DataTable dt, string sourceDB, string sourceSchema, string destDB, string destSchema)
        {
            listResults.Clear();

            var result = new ResultSet();

            result.query = "Compare definition (DDL) results";

            // The timer spans only property assignments, so seconds is effectively zero, since
            // there is no query to time.
            var start = DateTime.Now;

            result.dt = dt;
            result.actionType = "COMPARISON";

            result.sourceDB = sourceDB;
            result.sourceSchema = sourceSchema;
            result.destDB = destDB;
            result.destSchema = destSchema;

            result.exceptionMessage = "";

            var elapsed = DateTime.Now - start;
            result.seconds = elapsed.TotalSeconds;

            listResults.Add(result);

            PushSQLToEmptyWindow(output);

            ShowResult(0, false);
        }

        /// <summary>
        /// Follows the same pattern for the where-used search, keeping the raw search text in
        /// additionalInfo alongside the title.
        /// </summary>
        public void ShowWhereUsed(DataTable dt, string searchStatement, string searchText)
        {
            listResults.Clear();

            var result = new ResultSet();

            result.query = searchStatement;
            result.actionType = "WHERE-USED";
            result.additionalInfo = searchText;

            var start = DateTime.Now;

            result.dt = dt;

            result.exceptionMessage = "";

            var elapsed = DateTime.Now - start;
            result.seconds = elapsed.TotalSeconds;

            listResults.Add(result);

            ShowResult(0, false);
        }
    }
}
