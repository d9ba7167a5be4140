/*
 * Handles the SQL editor toolbar (new, open, save, CSV export, cancel, Git), the tree filter and
 * branch refresh, and the Query Builder diagram. currentFile and sqlIsDirty drive the save prompts
 * and the title. Tables enter the diagram when dragged from the tree and can be auto-linked. A
 * right click records lastClickedPoint, which each context-menu handler later maps to the table
 * and row it acts on. Every field's settings live as a serialized string in the cell Tag, so each
 * edit parses it with QueryColMetadata, changes it, writes it back and refreshes the cell's image
 * or colour. Work done on worker threads returns to the UI through BeginInvoke or through
 * FormMain.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using MindFusion.Diagramming;

namespace PelnoDor
{
    public partial class FormConn : Form
    {
        /// <summary>
        /// Called from worker threads; FormMain's method marshals to the UI itself. Without a
        /// FormMain parent it reports false, like a cancel.
        /// </summary>
        private bool SetProgressStatus(int currNum, int totNum, string message)
        {
            try
            {
                // An exception thrown by the call itself is also swallowed and ends in false.
                return ((FormMain)ParentForm).SetProgressStatus(currNum, totNum, message);
            }
            catch (Exception) { }

            return false;
        }

        /// <summary>
        /// Runs on a worker thread: reads the object's columns and adds the new ones to the
        /// autocomplete list on the UI thread.
        /// </summary>
        private void AutoCompleteFieldsForObject(string fullyQualifiedObject)
        {
            try
            {
                // The fetch runs on the calling worker thread; only the list update is posted, so
                // fieldsForObject and autoComplete are touched on the UI thread.
                DataTable dt = sc.GetFields(fullyQualifiedObject);
                BeginInvoke(new MyDelegateMain(() =>
                {
                    int attrImageIndex = imageList.Images.IndexOfKey("attr");
                    foreach (DataRow dr in dt.Rows)
                    {
                        string field = dr["ColumnName"].ToString();
                        // Deduplication is by column name alone, so an ID column found in two
                        // objects is added once.
                        if (fieldsForObject.Contains(field))
                            continue;

                        fieldsForObject.Add(field);
                        AutocompleteMenuNS.AutocompleteItem auto = new AutocompleteMenuNS.AutocompleteItem();
                        auto.Text = field;
                        auto.ImageIndex = attrImageIndex;
                        auto.Tag = "FIELD";
                        autoComplete.AddItem(auto);
                    }
                }));
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Opens the DDL of the selected procedure or function in an empty SQL tab; forEdition
        /// qualifies the names with the node's database and schema.
        /// </summary>
        private void OpenDDLSQLProc(bool forEdition)
        {
            TreeNode node = dbTreeView.SelectedNode;
            // Same depth as a procedure call: the object's folder, then schema, then database.
            string database = node.Parent.Parent.Parent.Text;
            string schema = node.Parent.Parent.Text;
            string objectType = Utils.RemoveMetadata(node.Tag.ToString());

            Cursor.Current = Cursors.WaitCursor;
            string errorMessage = "";
            string resultDDL = sc.GetDDL(database + "." + schema + "." + node.Text, objectType, ref errorMessage);
            if (!String.IsNullOrWhiteSpace(errorMessage))
            {
                Cursor.Current = Cursors.Default;
                MessageBox.Show("Error running GET_DDL: " + errorMessage, "Error");
                return;
            }

            // Whichever branch runs, the DDL then passes through
            // Parser.GetDollarSymbolProcedureOrFunction before it is pushed.
            if (forEdition)
            {
                resultDDL = Parser.GetFullyQualifiedDDLProcOrFunc(resultDDL, database, schema);
            }
            PushSQLToEmptyWindow(Parser.GetDollarSymbolProcedureOrFunction(resultDDL));

            comboDB.Text = database;
            comboSchema.Text = schema;
            tabControl.SelectTab(tabSQL);
            Cursor.Current = Cursors.Default;
        }

        private void OpenDefinitionSQLProc_Click(object sender, EventArgs e)
        {
            OpenDDLSQLProc(false);
        }

        private void executeSelectedStatements_Click(object sender, EventArgs e)
        {
            buttonExecute_Click(sender, e);
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            try
            {
                // The flag is set before Cancel, so it stays set even when lastCommand is null or
                // Cancel throws; that exception is swallowed.
                sc.cancelRequested = true;
                sc.lastCommand.Cancel();
            }
            catch (Exception) { }
        }

        private void buttonTracking_Click(object sender, EventArgs e)
        {
            SwitchGitIsTracking(!GitIsTracking);
        }

        private void buttonClone_Click(object sender, EventArgs e)
        {
            ((FormMain)MdiParent).GenerateSQLWindow(myConnectionString, myLicenseStatus, this);
        }

        /// <summary>
        /// Refreshes the selected database or schema in the background.
        /// </summary>
        private void RefreshThisBranch_Click(object sender, EventArgs e)
        {
            TreeNode node = dbTreeView.SelectedNode;
            if (node == null)
                return;

            // While another background operation runs, the refresh is refused, so this handler
            // never starts a second one.
            if (BackgroundIsRunning())
            {
                MessageBox.Show("A background operation is running. Refreshing is not possible at this moment.");
                return;
            }

            string tagType = Utils.RemoveMetadata(node.Tag.ToString());
            if (tagType.Equals(".DATABASE"))
            {
                // The node is captured by the lambda and refreshed on a pool thread; folder and
                // object nodes match neither tag and are ignored.
                Task.Run(() => RefreshDatabase(node));
            }
            else if (tagType.Equals(".SCHEMA"))
            {
                Task.Run(() => RefreshSchema(node));
            }
        }

        private void comboDB_SelectedIndexChanged(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            // The database switch comes first so the schema list matches it; if filling the
            // schemas fails, the error is swallowed.
            sc.UseDatabase(comboDB.Text);
            try
            {
                FillComboSchemas();
            }
            catch (Exception) { }
            Cursor.Current = Cursors.Default;
        }

        // SQL TOOLBAR

        private void buttonNew_Click(object sender, EventArgs e)
        {
            // Only a changed, non-blank script prompts; Cancel, or a save that fails or is
            // cancelled, keeps the text.
            if (sqlIsDirty && !string.IsNullOrWhiteSpace(sqlBox.Text))
            {
                DialogResult dr = MessageBox.Show("Script was changed. Save the file before closing?", "Confirm action", MessageBoxButtons.YesNoCancel);
                if (dr == DialogResult.Cancel)
                    return;
                if (dr == DialogResult.Yes && !SaveSQL(false))
                    return;
            }
            sqlBox.Text = "";
            // Clearing the undo buffer stops Undo from bringing back the discarded script.
            sqlBox.EmptyUndoBuffer();
            // With no file name, the next save opens the dialog.
            currentFile = "";
            sqlIsDirty = false;
            RefreshTitle();
        }

        private void buttonOpen_Click(object sender, EventArgs e)
        {
            // Utils.GetPath picks the starting folder from currentFile, the stored sqlPath and the
            // download folder.
            openScript.InitialDirectory = Utils.GetPath(currentFile, "sqlPath", ApiUtils.GetDownloadFolderPath());
            openScript.Filter = "SQL files (*.sql)|*.sql|All files (*.*)|*.*";
            openScript.FileName = "";
            openScript.DefaultExt = "sql";
            if (openScript.ShowDialog() != DialogResult.OK || openScript.FileName.Equals(""))
                return;
            try
            {
                // The file goes to an empty SQL tab, and the name and clean state are set only
                // after the read succeeds; a failed read leaves currentFile as it was.
                PushSQLToEmptyWindow(File.ReadAllText(openScript.FileName));
                currentFile = openScript.FileName;
                Config.SetString("sqlPath", Path.GetDirectoryName(currentFile));
                sqlIsDirty = false;
                RefreshTitle();
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error opening file " + openScript.FileName + Environment.NewLine + ex.Message, "Error");
            }
        }

        private void buttonSave_Click(object sender, EventArgs e)
        {
            SaveSQL(false);
        }

        /// <summary>
        /// Writes the editor to currentFile; asks for a name when there is none or saveAs is set.
        /// </summary>
        private bool SaveSQL(bool saveAs)
        {
            // Save As, or a script never saved, goes through the dialog; a cancelled dialog
            // returns false, which buttonNew_Click treats as an abort.
            if (saveAs || string.IsNullOrWhiteSpace(currentFile))
            {
                saveScript.InitialDirectory = Utils.GetPath(currentFile, "sqlPath", ApiUtils.GetDownloadFolderPath());
                saveScript.Filter = "SQL files (*.sql)|*.sql|All files (*.*)|*.*";
                saveScript.FileName = "";
                saveScript.DefaultExt = "sql";
                if (saveScript.ShowDialog() != DialogResult.OK || saveScript.FileName.Equals(""))
                    return false;
                // currentFile and sqlPath are updated before the write, so they hold the new name
                // even when the write below fails.
                currentFile = saveScript.FileName;
                Config.SetString("sqlPath", Path.GetDirectoryName(currentFile));
            }
            try
            {
                File.WriteAllText(currentFile, sqlBox.Text);
                sqlIsDirty = false;
                RefreshTitle();
                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error saving file " + currentFile + Environment.NewLine + ex.Message, "Error");
                return false;
            }
        }

        private void buttonSearch_Click(object sender, EventArgs e)
        {
            sqlFindReplace.ShowFind();
        }

        /// <summary>
        /// Saves the result shown in the grid as a CSV file.
        /// </summary>
        private void buttonExport_Click(object sender, EventArgs e)
        {
            // showingResults indexes listResults; when no result exists at that index, nothing is
            // exported.
            if (listResults.Count <= showingResults)
                return;
            DataTable dt = listResults[showingResults].dt;

            saveScript.InitialDirectory = ApiUtils.GetDownloadFolderPath();
            saveScript.Filter = "CSV files (*.csv)|*.csv";
            saveScript.FileName = "";
            saveScript.DefaultExt = "csv";
            if (saveScript.ShowDialog() != DialogResult.OK || saveScript.FileName.Equals(""))
                return;

            StringBuilder csv = new StringBuilder();
            List<string> values = new List<string>();
            // The header row uses the column names, escaped like the values.
            foreach (DataColumn col in dt.Columns)
                values.Add(CsvValue(col.ColumnName));
            csv.AppendLine(string.Join(",", values));
            foreach (DataRow row in dt.Rows)
            {
                values.Clear();
                foreach (object value in row.ItemArray)
                    values.Add(CsvValue(Convert.ToString(value, american)));
                csv.AppendLine(string.Join(",", values));
            }
            try
            {
                // The whole CSV is built in memory and written once; File.WriteAllText writes
                // UTF-8 without a byte order mark.
                File.WriteAllText(saveScript.FileName, csv.ToString());
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error saving file " + saveScript.FileName + Environment.NewLine + ex.Message, "Error");
            }
        }

        private static string CsvValue(string value)
        {
            // Quotes are added only when needed, e.g. a"b,c is written as "a""b,c": wrapped, with
            // inner quotes doubled.
            if (value.IndexOfAny(new char[] { ',', '"', '\r', '\n' }) < 0)
                return value;
            return "\"" + value.Replace("\"", "\"\"") + "\"";
        }

        /// <summary>
        /// Adds the selected statements (or the whole script) to the Git repository without
        /// running them.
        /// </summary>
        private void addStatementsToGit_Click(object sender, EventArgs e)
        {
            // An empty selection means the whole script.
            string selection = sqlBox.SelectedText == "" ? sqlBox.Text : sqlBox.SelectedText;
            List<ResultSet> statements = new List<ResultSet>();
            foreach (string statement in Parser.SplitStatements(selection))
            {
                // Blank fragments are dropped, and each kept statement is trimmed and wrapped in a
                // ResultSet holding only its query.
                if (!string.IsNullOrWhiteSpace(statement))
                    statements.Add(new ResultSet() { query = statement.Trim() });
            }

            GitStatus status = GetGitStatus();
            // A missing status counts as an uninitialized repository.
            if (status == null || !status.initialized)
            {
                MessageBox.Show("The Git Repository is not initialized yet, click 'Source Control' and set it up", "Information");
                return;
            }
            int count = TrackInGit(statements, true);
            MessageBox.Show(count.ToString() + (count == 1 ? " statement" : " statements") + " added to Git Repository.", "Information");
        }

        /// <summary>
        /// Appends the statements that create and select the database to a new Git script.
        /// </summary>
        private void ScriptDatabase(string database, string file)
        {
            // Appends rather than overwrites, so successive calls build the script in order; the
            // name is written as given, followed by a blank line.
            File.AppendAllText(file, "create database if not exists " + database + ";" + Environment.NewLine +
                "use database " + database + ";" + Environment.NewLine + Environment.NewLine);
        }

        private void ScriptSchema(string schema, string file)
        {
            File.AppendAllText(file, "create schema if not exists " + schema + ";" + Environment.NewLine +
                "use schema " + schema + ";" + Environment.NewLine + Environment.NewLine);
        }

        // SOURCE CONTROL MENU

        private void manageSourceControl_Click(object sender, EventArgs e)
        {
            FormSourceControl frmSC = new FormSourceControl(myConnectionString.Server);
            frmSC.StartPosition = FormStartPosition.CenterParent;
            frmSC.ShowDialog();
        }

        private void openGitFolder_Click(object sender, EventArgs e)
        {
            Utils.OpenWithDesktop(GetGitStatus().folder);
        }

        private void openGitFolderInCMD_Click(object sender, EventArgs e)
        {
            // /K keeps the console open, starting in the repository folder.
            System.Diagnostics.ProcessStartInfo proc = new System.Diagnostics.ProcessStartInfo("cmd.exe", "/K");
            proc.WorkingDirectory = GetGitStatus().folder;
            System.Diagnostics.Process.Start(proc);
        }

        // TREE FILTER

        private void buttonFilter_Click(object sender, EventArgs e)
        {
            FilterTree(false);
        }

        private void textFilter_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                // Suppressing the key keeps Enter from reaching the text box.
                e.SuppressKeyPress = true;
                FilterTree(false);
            }
        }

        /// <summary>
        /// Rebuilds the tree from tvOriginal and keeps only the nodes matching textFilter. Returns
        /// false, leaving the tree as it is, while a background operation changes the tree.
        /// </summary>
        private bool FilterTree(bool silent)
        {
            if (BackgroundIsRunning())
            {
                if (!silent)
                    MessageBox.Show("A background operation is running. Filtering the tree is not possible at this moment.");
                return false;
            }

            // The tree is rebuilt from tvOriginal each time, so a new filter applies to the full
            // tree instead of narrowing the previous result.
            CloneOriginalToUserTree();
            // A blank filter leaves the full tree and marks it unfiltered.
            treeIsFiltered = !string.IsNullOrWhiteSpace(textFilter.Text);
            if (treeIsFiltered)
            {
                SearchForText(textFilter.Text.Trim());
            }
            // SetRefreshThisBranch receives true only for the unfiltered tree.
            SetRefreshThisBranch(!treeIsFiltered);
            return true;
        }

        /// <summary>
        /// Removes the leaves under node (and node itself) whose text does not contain text, and
        /// expands what is left.
        /// </summary>
        private void ShowNodesWithText(TreeNode node, string text)
        {
            // The loop runs backwards because a child may remove itself; going forward would skip
            // the node that moves into its index.
            for (int i = node.Nodes.Count - 1; i >= 0; i--)
            {
                ShowNodesWithText(node.Nodes[i], text);
            }

            // With filter "ord", a folder Tables holding ORDERS and CUSTOMERS loses CUSTOMERS and
            // is expanded; a folder left with no children is then tested as a leaf, so Views with
            // no match disappears. The match ignores case.
            if (node.Nodes.Count > 0)
                node.Expand();
            else if (node.Text.IndexOf(text, StringComparison.OrdinalIgnoreCase) < 0)
                node.Remove();
        }

        // QUERY BUILDER

        private void buttonNewBuilder_Click(object sender, EventArgs e)
        {
            RemoveDiagramInfo();
            DialogResult dr;
            // A diagram tied to a file offers saving to that file; a diagram never saved only asks
            // for confirmation when it has nodes and changes.
            if ((!string.IsNullOrWhiteSpace(currentFileDiagram)) && (diagramControl.Dirty))
            {
                dr = MessageBox.Show("Query Builder diagram was changed. Save the file before closing?", "Confirm action", MessageBoxButtons.YesNoCancel);
                if (dr == DialogResult.Cancel)
                    return;
                if (dr == DialogResult.Yes)
                {
                    SaveDiagram(true);
                }
            }
            else if ((diagramControl.Nodes.Count > 0) && (diagramControl.Dirty))
            {
                dr = MessageBox.Show("Clear Query Builder diagram?", "Confirmation required", MessageBoxButtons.YesNoCancel);
                // No and Cancel both keep the diagram.
                if (dr != DialogResult.Yes) return;
            }
            diagramControl.ClearAll();
            currentFileDiagram = "";
            RefreshTitle();
            // Dirty is reset after ClearAll, so the empty diagram does not count as changed.
            diagramControl.Dirty = false;
        }

        /// <summary>
        /// Builds the query of the diagram and runs it like the SQL tab does.
        /// </summary>
        private void buttonExecuteBuilder_Click(object sender, EventArgs e)
        {
            RemoveDiagramInfo();
            string query = "";
            string errors = "";
            var builder = new QueryBuilder(diagramControl);
            // A diagram that does not build shows its errors and leaves the current results
            // untouched.
            if (!builder.BuildQuery(ref query, ref errors))
            {
                MessageBox.Show(errors, "Error");
                return;
            }

            Cursor.Current = Cursors.WaitCursor;
            // Only the builder's Cancel stays usable while the query runs.
            buttonExecute.Enabled = false;
            buttonExecuteBuilder.Enabled = false;
            buttonCancelBuilder.Enabled = true;
            ClearResults();
            // The combo values are copied before the task starts, so the worker never reads the
            // controls.
            string localDB = comboDB.Text;
            string localSchema = comboSchema.Text;

            Task task = Task.Run(() => ExecuteQuery(query, localDB, localSchema));
            // The handler waits here, polling every 100 ms; DoEvents keeps the window responsive
            // so Cancel can be clicked, and each pass sets the wait cursor again.
            while (!task.IsCompleted)
            {
                Thread.Sleep(100);
                Application.DoEvents();
                Cursor.Current = Cursors.WaitCursor;
            }

            if (listResults.Count > 0)
            {
                ShowResult(0, false);
            }

            Cursor.Current = Cursors.Default;
            buttonExecute.Enabled = true;
            buttonExecuteBuilder.Enabled = true;
            buttonCancelBuilder.Enabled = false;
        }

        private void buttonCancelBuilder_Click(object sender, EventArgs e)
        {
            buttonCancel_Click(sender, e);
        }

        private void buttonZoomIn_Click(object sender, EventArgs e)
        {
            RemoveDiagramInfo();
            // Steps of 10 stop once the factor reaches 155 or more: from 100, zooming in goes 110
            // … 160 and then stops.
            if (diagramView.ZoomFactor < 155)
            {
                diagramView.ZoomFactor += 10;
            }
        }

        private void buttonZoomOut_Click(object sender, EventArgs e)
        {
            RemoveDiagramInfo();
            // From 100, zooming out goes 90 … 30, since 40 is still above 35.
            if (diagramView.ZoomFactor > 35)
            {
                diagramView.ZoomFactor -= 10;
            }
        }

        private void buttonInfo_Click(object sender, EventArgs e)
        {
            // With the info shape in the diagram the button hides it; otherwise it shows it.
            if (shapeInfo != null && shapeInfo.Parent != null)
            {
                RemoveDiagramInfo();
                return;
            }
            ShowDiagramInfo();
        }

        /// <summary>
        /// Saves the Query Builder diagram to a *.qbr file. toCurrentFile writes to the current
        /// file without asking when there is one.
        /// </summary>
        private void SaveDiagram(bool toCurrentFile)
        {
            // Passing "" makes SaveDiagramFile open the dialog (Save As); the current file is
            // still passed so the dialog opens in its folder.
            string file = SaveDiagramFile(diagramControl, toCurrentFile ? currentFileDiagram : "", currentFileDiagram,
                "diagramPath", "Query Builder files (*.qbr)|*.qbr", "qbr");
            // null means cancelled or failed, so the previous file name stays.
            if (file == null)
                return;
            currentFileDiagram = file;
            RefreshTitle();
        }

        private void SaveERD(bool toCurrentFile)
        {
            string file = SaveDiagramFile(diagramERD, toCurrentFile ? currentFileERD : "", currentFileERD,
                "erdPath", "Entity-Relationship Diagram files (*.erd)|*.erd", "erd");
            if (file == null)
                return;
            currentFileERD = file;
            RefreshTitle();
        }

        /// <summary>
        /// Writes the diagram as JSON to file, or to a file chosen in the dialog when file is
        /// empty. Returns the file written, or null.
        /// </summary>
        private string SaveDiagramFile(Diagram diagram, string file, string lastFile, string configKey, string filter, string extension)
        {
            if (string.IsNullOrWhiteSpace(file))
            {
                saveScript.InitialDirectory = Utils.GetPath(lastFile, configKey, ApiUtils.GetDownloadFolderPath());
                saveScript.Filter = filter;
                saveScript.FileName = "";
                saveScript.DefaultExt = extension;
                if (saveScript.ShowDialog() != DialogResult.OK || saveScript.FileName.Equals(""))
                    return null;
                file = saveScript.FileName;
            }
            try
            {
                File.WriteAllText(file, diagram.SaveToJson());
                // The folder is stored and Dirty cleared only after a successful write.
                Config.SetString(configKey, Path.GetDirectoryName(file));
                diagram.Dirty = false;
                return file;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error saving file " + file + Environment.NewLine + ex.Message, "Error");
                return null;
            }
        }

        private void SetOuterJoin(bool outer)
        {
            // lastClickedPoint is in screen coordinates; it is converted to client, then to
            // document coordinates to find the table.
            var point = diagramView.PointToClient(lastClickedPoint);
            var docPoint = diagramView.ClientToDoc(point);
            TableNode table = diagramControl.GetNodeAt(docPoint) as TableNode;
            if (table == null)
                return;

            // The table's Tag is parsed, changed and serialized again, and the image is updated
            // from the same metadata so it shows the join state.
            TableNodeMetadata meta = new TableNodeMetadata(table.Tag.ToString());
            meta.ApplyOuterJoin = outer;
            table.ImageAlign = MindFusion.Drawing.ImageAlign.TopLeft;
            table.Image = meta.GetImage(imageList);
            table.Tag = meta.Serialize();
        }

        /// <summary>
        /// Links the table added last with each table already in the diagram: a column named
        /// after the other table (ORDER_ITEMS.ORDER_ID for ORDERS.ID) is joined from the other
        /// table's column; without such a pair, columns of the same name are joined from the
        /// older table. pkOnly takes only pairs of the same name with a key (bold) column.
        /// Each link is validated, so none makes a cycle.
        /// </summary>
        private void TriggerAutoLink(bool pkOnly)
        {
            // A link needs at least two tables.
            if (diagramControl.Nodes.Count < 2)
                return;
            // The last node in Nodes is taken as the table just added.
            TableNode added = diagramControl.Nodes[diagramControl.Nodes.Count - 1] as TableNode;
            if (added == null)
                return;

            QueryBuilder builder = new QueryBuilder(diagramControl);
            // Each earlier node is paired with the new one; the last index is left out because it
            // is the new table itself.
            for (int n = 0; n < diagramControl.Nodes.Count - 1; n++)
            {
                TableNode existing = diagramControl.Nodes[n] as TableNode;
                if (existing == null)
                    continue;

                // Both calls always run, since + does not short-circuit; when either direction
                // keeps a link, the same-name pass is skipped for this pair.
                if (AutoLinkSimilar(builder, existing, added) + AutoLinkSimilar(builder, added, existing) > 0)
                    continue;
                for (int i = 0; i < existing.Rows.Count; i++)
                {
                    // For example, existing ORDERS.ID and added ORDER_ITEMS.ID: with pkOnly they
                    // are joined only if either ID is bold; without pkOnly they are joined in any
                    // case.
                    int j = FindBuilderRow(added, existing[0, i].PlainText);
                    if (j >= 0 && (!pkOnly || IsBold(existing[0, i].Font) || IsBold(added[0, j].Font)))
                        AutoLink(builder, existing, i, added, j);
                }
            }
        }

        /// <summary>
        /// Joins each key (bold) column of origin to the column of destination named after
        /// origin's table and that column, unless that column is destination's own whole key.
        /// Returns the number of links kept.
        /// </summary>
        private int AutoLinkSimilar(QueryBuilder builder, TableNode origin, TableNode destination)
        {
            // The table name handed to GetSimilarColumn, with double quotes removed.
            string originTable = Utils.GetObjectFromPossibleQualified(new TableNodeMetadata(origin.Tag.ToString()).FullyQualifiedName).Replace("\"", "");
            int count = 0;
            for (int i = 0; i < origin.Rows.Count; i++)
            {
                if (!IsBold(origin[0, i].Font))
                    continue;
                string similar = DiagUtils.GetSimilarColumn(destination, originTable, origin[0, i].PlainText);
                int row = FindBuilderRow(destination, similar);
                // A candidate must exist, must not have the origin column's own name (those pairs
                // belong to the same-name pass) and must not be the destination's only key; only
                // links that pass validation are counted.
                if (similar.Length > 0 && !similar.Equals(origin[0, i].PlainText) && !IsOwnKey(destination, row) && AutoLink(builder, origin, i, destination, row))
                    count++;
            }
            return count;
        }

        private bool AutoLink(QueryBuilder builder, TableNode origin, int originRow, TableNode destination, int destinationRow)
        {
            // The link is created first and then handed to ValidateLink; the return value is that
            // check's result.
            DiagramLink link = origin.AddRelation(originRow, Relationship.OneToMany, destination, destinationRow);
            string error = "";
            return builder.ValidateLink(link, origin, originRow, destination, destinationRow, ref error);
        }

        private static int FindBuilderRow(TableNode table, string column)
        {
            // The first row whose text matches exactly, case included, wins.
            for (int i = 0; i < table.Rows.Count; i++)
                if (table[0, i].PlainText.Equals(column))
                    return i;
            return -1;
        }

        private static bool IsBold(Font font)
        {
            // A cell without a font counts as not a key.
            return font != null && font.Bold;
        }

        /// <summary>Whether the row is the table's whole key: its only key (bold) column.</summary>
        private static bool IsOwnKey(TableNode table, int row)
        {
            // A composite key such as ORDER_ID plus LINE gives keys = 2, so neither bold row
            // counts as the whole key.
            int keys = 0;
            for (int i = 0; i < table.Rows.Count; i++)
                if (IsBold(table[0, i].Font))
                    keys++;
            return keys == 1 && IsBold(table[0, row].Font);
        }

        private void diagramControl_LinkCreated(object sender, LinkEventArgs e)
        {
            var error = "";
            var builder = new QueryBuilder(diagramControl);
            // Links drawn by hand get the same check; an error only shows a message here.
            if (!builder.ValidateLink(e.Link, (TableNode)e.Link.Origin, e.Link.OriginIndex, (TableNode)e.Link.Destination, e.Link.DestinationIndex, ref error))
            {
                MessageBox.Show(error, "Error");
            }
        }

        /// <summary>
        /// A right click on a table keeps the point for the menu items and shows the builder menu.
        /// </summary>
        private void diagramControl_NodeClicked(object sender, NodeEventArgs e)
        {
            if (!(e.Node is TableNode) || e.MouseButton != MouseButtons.Right)
                return;
            // The screen position is saved at click time because the menu items run later, after
            // the mouse has moved onto the menu.
            lastClickedPoint = new Point(Control.MousePosition.X, Control.MousePosition.Y);
            // The filter and aggregation items appear only on a field row, not on the caption.
            bool onField = GetBuilderField(out TableNode table) >= 0;
            changeFieldFilter.Visible = onField;
            changeFieldAggregation.Visible = onField;
            contextMenuBuilder.Show(lastClickedPoint);
        }

        /// <summary>
        /// The table and the field row under lastClickedPoint; -1 on the caption or off a table.
        /// </summary>
        private int GetBuilderField(out TableNode table)
        {
            PointF docPoint = diagramView.ClientToDoc(diagramView.PointToClient(lastClickedPoint));
            table = diagramControl.GetNodeAt(docPoint) as TableNode;
            return table == null ? -1 : table.RowAt(docPoint);
        }

        /// <summary>
        /// Longer operators come before their prefixes, so "&lt;= 5" matches "&lt;=" and not
        /// "&lt;", and "not like" matches before "like". Singleline lets the value span lines. For
        /// example, "between 1 and 5" gives op "between" and value "1 and 5"; the spacing inside
        /// "not  in" is kept as typed.
        /// </summary>
        private static readonly System.Text.RegularExpressions.Regex builderCondition = new System.Text.RegularExpressions.Regex(
            @"^(not\s+like|not\s+in|is|like|ilike|in|between|<>|!=|>=|<=|=|>|<)\s*(.+)$",
            System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.Singleline);

        /// <summary>
        /// Asks for an operator and a value, such as "= 'A'" or "> 10". Returns false when the
        /// user cancels or the text does not start with an operator; empty text gives op "".
        /// </summary>
        private bool AskBuilderCondition(string prompt, string title, string current, out string op, out string value)
        {
            op = "";
            value = "";
            FormInputBox input = new FormInputBox(prompt, title, false, current);
            if (input.ShowDialog() != DialogResult.OK)
                return false;
            // Blank input succeeds with an empty op, which the callers treat as removing the
            // condition.
            if (input.Result.Trim().Length == 0)
                return true;
            var m = builderCondition.Match(input.Result.Trim());
            if (!m.Success)
            {
                MessageBox.Show("A condition starts with an operator (=, <>, >, >=, <, <=, like, in, is, between) followed by the value.", "Error");
                return false;
            }
            op = m.Groups[1].Value;
            value = m.Groups[2].Value;
            return true;
        }

        private void changeFieldFilter_Click(object sender, EventArgs e)
        {
            int row = GetBuilderField(out TableNode table);
            if (row < 0)
                return;
            QueryColMetadata meta = new QueryColMetadata(table[0, row].Tag.ToString());
            if (!AskBuilderCondition("Filter on " + table[0, row].PlainText + ", such as = 'A', > 10, like 'A%' or is null (empty removes it):",
                "Field filter", meta.FilterExists ? meta.FilterOperator + " " + meta.FilterValue : "", out string op, out string value))
                return;
            // The old filter is cleared first, so blank input removes it and new input replaces
            // it.
            meta.RemoveFilter();
            if (op.Length > 0)
            {
                meta.FilterExists = true;
                meta.FilterOperator = op;
                meta.FilterValue = value;
            }
            SetBuilderField(table, row, meta);
        }

        /// <summary>
        /// Asks for the aggregate expression of the field, then for an optional having condition
        /// on it. An aggregated field is always selected.
        /// </summary>
        private void changeFieldAggregation_Click(object sender, EventArgs e)
        {
            int row = GetBuilderField(out TableNode table);
            if (row < 0)
                return;
            QueryColMetadata meta = new QueryColMetadata(table[0, row].Tag.ToString());
            // QuotesIf supplies the column name used in the prompt and in the default sum(...).
            string column = QueryBuilder.QuotesIf(table[0, row].PlainText);
            FormInputBox input = new FormInputBox("Aggregation of " + column + ", such as sum(" + column + "), max(" + column + ") or count(distinct " + column + ") (empty removes it):",
                "Field aggregation", false, meta.AggregationExists ? meta.AggregationFunction : "sum(" + column + ")");
            if (input.ShowDialog() != DialogResult.OK)
                return;
            // Blank input only removes the aggregate and skips the having prompt.
            if (input.Result.Trim().Length == 0)
            {
                meta.RemoveAggregate();
                SetBuilderField(table, row, meta);
                return;
            }
            // Cancelling the having prompt, or an entry without an operator, abandons the whole
            // edit, including the aggregate just typed.
            if (!AskBuilderCondition("Having condition on " + input.Result.Trim() + ", such as > 100 (empty for none):",
                "Having", meta.HavingExists ? meta.HavingOperator + " " + meta.HavingValue : "", out string op, out string value))
                return;
            meta.FieldSelected = true;
            meta.AggregationExists = true;
            meta.AggregationFunction = input.Result.Trim();
            // The old having is cleared first, so blank input leaves none.
            meta.RemoveHaving();
            if (op.Length > 0)
            {
                meta.HavingExists = true;
                meta.HavingOperator = op;
                meta.HavingValue = value;
            }
            SetBuilderField(table, row, meta);
        }

        private void SetBuilderField(TableNode table, int row, QueryColMetadata meta)
        {
            // Tag, image and colour are set together, so the cell always shows its metadata.
            table[0, row].Tag = meta.Serialize();
            table[0, row].ImageAlign = MindFusion.Drawing.ImageAlign.MiddleRight;
            table[0, row].Image = meta.GetImage(imageList);
            table[0, row].TextBrush = meta.GetTextColor();
        }

        /// <summary>
        /// A double click on a field adds it to the report or takes it out.
        /// </summary>
        private void diagramControl_CellDoubleClicked(object sender, CellEventArgs e)
        {
            TableNode table = e.Table;
            QueryColMetadata meta = new QueryColMetadata(table[0, e.Row].Tag.ToString());
            // Only the Tag and text colour change here; the image is left as it was.
            meta.FieldSelected = !meta.FieldSelected;
            table[0, e.Row].Tag = meta.Serialize();
            table[0, e.Row].TextBrush = meta.GetTextColor();
        }

        private void builderSelectAll_Click(object sender, EventArgs e)
        {
            SelectAllBuilderFields(true);
        }

        private void builderDeselectAll_Click(object sender, EventArgs e)
        {
            SelectAllBuilderFields(false);
        }

        private void SelectAllBuilderFields(bool selected)
        {
            // The table under the right-click point; every one of its rows is set.
            TableNode table = diagramControl.GetNodeAt(diagramView.ClientToDoc(diagramView.PointToClient(lastClickedPoint))) as TableNode;
            if (table == null)
                return;
            for (int i = 0; i < table.Rows.Count; i++)
            {
                QueryColMetadata meta = new QueryColMetadata(table[0, i].Tag.ToString());
                meta.FieldSelected = selected;
                table[0, i].Tag = meta.Serialize();
                table[0, i].TextBrush = meta.GetTextColor();
            }
        }

        private void removeAllFilters_Click(object sender, EventArgs e)
        {
            TableNode table = diagramControl.GetNodeAt(diagramView.ClientToDoc(diagramView.PointToClient(lastClickedPoint))) as TableNode;
            if (table == null)
                return;
            for (int i = 0; i < table.Rows.Count; i++)
            {
                QueryColMetadata meta = new QueryColMetadata(table[0, i].Tag.ToString());
                // Only the image is refreshed, since a filter changes nothing else the cell shows.
                meta.RemoveFilter();
                table[0, i].Tag = meta.Serialize();
                table[0, i].Image = meta.GetImage(imageList);
            }
        }

        private void builderInvertOutgoing_Click(object sender, EventArgs e)
        {
            var builder = new QueryBuilder(diagramControl);
            builder.InvertOutgoingLinks(diagramView.ClientToDoc(diagramView.PointToClient(lastClickedPoint)), imageList);
        }

        private void diagramView_DragEnter(object sender, DragEventArgs e)
        {
            // Only TABLE and VIEW drags are accepted; any other dragTag leaves the effect at None,
            // so the drop is refused.
            if (!(dragTag.Equals("TABLE") || dragTag.Equals("VIEW")))
                return;
            RemoveDiagramInfo();
            if (e.Data.GetDataPresent(DataFormats.Text))
            {
                e.Effect = DragDropEffects.Move;
            }
        }

        /// <summary>
        /// A table or view dropped from the tree is added at the drop point, then auto-linked as
        /// comboMatch says.
        /// </summary>
        private void diagramView_DragDrop(object sender, DragEventArgs e)
        {
            // The dragged text is "database.schema.object", e.g. "SALES.PUBLIC.ORDERS" gives the
            // caption "TABLE ORDERS" through obj[2].
            string fqName = (string)e.Data.GetData(DataFormats.Text);
            // The cursor's screen position is mapped to document coordinates so the table lands
            // under the drop point.
            var docPoint = diagramView.ClientToDoc(diagramView.PointToClient(new Point(Cursor.Position.X, Cursor.Position.Y)));
            string[] obj = fqName.Split('.');

            Cursor.Current = Cursors.WaitCursor;
            QueryBuilder b = new QueryBuilder(diagramControl);
            b.AddTable(sc, this.Font, fqName, dragTag + " " + obj[2], docPoint, 0f);
            // "Auto-link PK" sets pkOnly; any other text starting with "Auto-link" links all
            // same-name pairs, and any other setting adds no links.
            if (comboMatch.Text.StartsWith("Auto-link"))
            {
                TriggerAutoLink(comboMatch.Text == "Auto-link PK");
            }
            Cursor.Current = Cursors.Default;
        }
    }
}
