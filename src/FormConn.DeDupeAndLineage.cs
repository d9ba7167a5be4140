/*
 * Event handlers for the connection form that find and script duplicate rows by a user-chosen key,
 * build and explore a data-lineage diagram, and run a few editor and help actions. Most handlers
 * build a "database.schema.object" name from the selected tree node's ancestors and pass it, with
 * the shared connection `sc`, to SQLFunctions, LineageBuilder or ExecuteQuery. Longer queries run
 * on Task.Run while the UI thread polls every 100 ms and pumps messages with Application.DoEvents,
 * so the form stays responsive and the cancel button can be clicked. The field `lastClickedPoint`
 * is saved in screen coordinates by the click handlers and read later by the lineage context-menu
 * actions to find the node under the mouse. The flag `stopLineageRecursion` is set by the cancel
 * button and cleared around each lineage run.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using AutocompleteMenuNS;
using MindFusion.Common;
using MindFusion.Diagramming;
using MindFusion.Diagramming.Export;
using MindFusion.Diagramming.Layout;
using MindFusion.Diagramming.WinForms;
using MindFusion.Drawing;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ScintillaNET;
using ToolTip = System.Windows.Forms.ToolTip;

namespace PelnoDor {
    public partial class FormConn : Form {

        /// <summary>
        /// Prepends a header that switches to the given database and schema, so the script runs in
        /// the right context wherever it is pasted. For example, database SALES and schema PUBLIC
        /// give "use database SALES;" and "use schema PUBLIC;" above the generated statements.
        /// </summary>
        private void ShowDeDupeScript(string result, string database, string schema, int tableCount) {
            string intro = $"-- ***** De-duplication scripts for database {database} and schema {schema} *****" + Environment.NewLine;
            intro += "use database " + database + ";" + Environment.NewLine;
            intro += "use schema " + schema + ";" + Environment.NewLine + Environment.NewLine;
            result = intro + result;

            PushSQLToEmptyWindow(result);
            tabControl.SelectTab(tabSQL);
        }

        /// <summary>
        /// Checks one table or view for duplicate rows under a key the user picks, then reports
        /// either the duplicates found or the key that was checked.
        /// </summary>
        private void FindObjDuplicates_Click(object sender, EventArgs e) {
            Cursor.Current = Cursors.WaitCursor;
            //based on the name of the parent node, decide if this is a table or view. then analyse the keys for the table/view and present a form to select the key columns. then, look for duplicates for the selected keys.
            string errorMessage = "";
            TreeNode selectedNode = dbTreeView.SelectedNode;

            // The tree nests database, schema, a folder node, then the object, so three parents up
            // is the database. For example, SALES > PUBLIC > Tables > ORDERS gives
            // "SALES.PUBLIC.ORDERS".
            string fullyQualifiedObject = selectedNode.Parent.Parent.Parent.Text + "." + selectedNode.Parent.Parent.Text + "." + selectedNode.Text;

            ParsedTable pt = new ParsedTable();
            bool keyResult = false;

            // The folder node's tag decides the route. Tables have DDL to parse for a declared
            // primary key, while any other object is read as a view from its column list.
            if (Utils.RemoveMetadata(selectedNode.Parent.Tag.ToString()).Equals(".TABLES")) {
                keyResult = SetCustomKeyTable(fullyQualifiedObject, ref pt, ref errorMessage);
            }
            else {
                keyResult = SetCustomKeyView(fullyQualifiedObject, ref pt, ref errorMessage);
            }

            // A message is shown whenever one was set, even if a key was still chosen. The run
            // only stops when keyResult is false, which includes the user cancelling the key
            // dialog without any message.
            if (!string.IsNullOrEmpty(errorMessage)) {
                Cursor.Current = Cursors.Default;
                MessageBox.Show(errorMessage, "Error");
            }
            if (!keyResult) {
                return;
            }

            tabControl.SelectTab(tabSQL);
            // The SQL execute button stays off and cancel stays on while the duplicate search
            // runs, and both are put back once the task completes.
            buttonExecute.Enabled = false;
            buttonCancel.Enabled = true;
            Application.DoEvents();
            Cursor.Current = Cursors.WaitCursor;

            // pt and errorMessage are locals captured by the lambda, so the values the task writes
            // through ref are the ones read below once IsCompleted is true.
            Task<string> myTask = Task.Run(() => SQLFunctions.FindDuplicatesForTable(sc, fullyQualifiedObject, ref pt, ref errorMessage));
            while (!myTask.IsCompleted) {
                System.Threading.Thread.Sleep(100);
                Application.DoEvents();
                // The wait cursor is set again on every pass because message pumping can put the
                // default cursor back.
                Cursor.Current = Cursors.WaitCursor;
            }

            string result = myTask.Result;

            buttonExecute.Enabled = true;
            buttonCancel.Enabled = false;
            Cursor.Current = Cursors.Default;

            if (!errorMessage.Equals("")) {
                MessageBox.Show(errorMessage, "Information");
                return;
            }

            // An empty result means no duplicate rows; the message then lists the key columns now
            // held in pt.pkConstraint.
            if (!result.Equals("")) {
                MessageBox.Show(fullyQualifiedObject + ":" + Environment.NewLine + result.Trim());
            }
            else {
                MessageBox.Show("No duplicates found in " + fullyQualifiedObject + " for key [" + pt.pkConstraint.GetFlatFields() + "].", "Information");
            }
        }

        /// <summary>
        /// Loads the table's DDL, parses it into pt, and lets the user confirm or change the key
        /// columns. It returns false when no DDL comes back or the dialog is not closed with OK,
        /// and only the first case sets errorMessage.
        /// </summary>
        private bool SetCustomKeyTable(string fullyQualifiedTable, ref ParsedTable pt, ref string errorMessage) {
            Cursor.Current = Cursors.WaitCursor;
            string ddlText = sc.GetDDL(fullyQualifiedTable, "TABLE", ref errorMessage);

            if (string.IsNullOrEmpty(ddlText)) {
                errorMessage = "Could not load DDL for " + fullyQualifiedTable + ".";
                Cursor.Current = Cursors.Default;
                return false;
            }

            //extract the primary key
            pt = Parser.ParseTableDefinition(ddlText);

            // Columns in the declared primary key are prefixed with "+", the same marker read back
            // from the dialog below. For example, fields ID and NAME with key ID become ["+ID",
            // "NAME"].
            List<string> columnsForCustomKeysForm = new List<string>();
            foreach (var field in pt.fields) {
                if (pt.pkConstraint.listPK.Contains(field.name)) {
                    columnsForCustomKeysForm.Add("+" + field.name);
                }
                else {
                    columnsForCustomKeysForm.Add(field.name);
                }
            }

            var customKeysForm = new FormERDSetPrimaryKey(columnsForCustomKeysForm);
            customKeysForm.StartPosition = FormStartPosition.CenterParent;
            customKeysForm.ShowDialog();

            if (customKeysForm.DialogResult != DialogResult.OK) {
                Cursor.Current = Cursors.Default;
                return false;
            }

            // The parsed key is replaced by the user's choice. If the dialog returns ["+ID",
            // "+NAME"], listPK becomes [ID, NAME]; if no entry has "+", the key is left empty.
            pt.pkConstraint.listPK.Clear();
            foreach (var col in customKeysForm.listOriginalColumns) {
                if (col.StartsWith("+")) {
                    pt.pkConstraint.listPK.Add(col.Substring(1));
                }
            }

            Cursor.Current = Cursors.Default;

            return true;
        }

        /// <summary>
        /// View counterpart of SetCustomKeyTable. A view's column list comes from sc.ReadColumns
        /// instead of parsed DDL, so no column starts out marked with "+".
        /// </summary>
        private bool SetCustomKeyView(string fullyQualifiedView, ref ParsedTable pt, ref string errorMessage) {
            Cursor.Current = Cursors.WaitCursor;

            // The name is split on dots into database, schema and view, in the order the callers
            // build it.
            string[] parts = fullyQualifiedView.Split('.');
            DataTable columns = sc.ReadColumns(parts[0], parts[1], parts[2]);

            if (columns.Rows.Count == 0) {
                errorMessage = "Could not read columns for " + fullyQualifiedView + ".";
                Cursor.Current = Cursors.Default;
                return false;
            }

            List<string> columnsForCustomKeysForm = new List<string>();
            foreach (DataRow row in columns.Rows) {
                columnsForCustomKeysForm.Add(row["COLUMN_NAME"].ToString());
            }

            var customKeysForm = new FormERDSetPrimaryKey(columnsForCustomKeysForm);
            customKeysForm.StartPosition = FormStartPosition.CenterParent;
            customKeysForm.ShowDialog();

            if (customKeysForm.DialogResult != DialogResult.OK) {
                Cursor.Current = Cursors.Default;
                return false;
            }

            pt.pkConstraint.listPK.Clear();
            foreach (var col in customKeysForm.listOriginalColumns) {
                if (col.StartsWith("+")) {
                    pt.pkConstraint.listPK.Add(col.Substring(1));
                }
            }

            // Nothing was parsed for a view, so the table name is set by hand for later use of pt.
            pt.tableName = fullyQualifiedView;

            Cursor.Current = Cursors.Default;

            return true;
        }

        /// <summary>
        /// Stops lineage work in two ways: it raises the flag the lineage code checks and asks the
        /// connection to cancel its last command. Any exception from the cancel call is swallowed,
        /// so the click then only leaves the flags set.
        /// </summary>
        private void buttonCancelLineage_Click(object sender, EventArgs e) {
            stopLineageRecursion = true;

            try {
                sc.cancelRequested = true;
                sc.lastCommand.Cancel();
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Runs a sample query of up to 1000 rows from the object and shows the first result set.
        /// An empty name does nothing.
        /// </summary>
        private void TriggerLineageSample(string fullyQualifiedObject) {
            if (fullyQualifiedObject.Equals("")) {
                return;
            }

            // Remembers whether this call turned the cancel button on. That way a caller that had
            // already enabled it keeps it enabled, and the cursor reset at the end is left to that
            // caller.
            bool enabledCancelHere = false;

            if (!buttonCancelLineage.Enabled) {
                buttonCancelLineage.Enabled = true;
                enabledCancelHere = true;
            }

            ClearResults();

            Application.DoEvents();
            Cursor.Current = Cursors.WaitCursor;

            string query = "select * from " + fullyQualifiedObject + " limit 1000";

            // Database and schema are read on the UI thread before the task starts, since WinForms
            // controls belong to the thread that created them.
            string localDB = comboDB.Text;
            string localSchema = comboSchema.Text;
            Task myTask = Task.Run(() => ExecuteQuery(query, localDB, localSchema));
            while (!myTask.IsCompleted) {
                System.Threading.Thread.Sleep(100);
                Application.DoEvents();
            }

            if (listResults.Count > 0) {
                ShowResult(0, false);
            }

            if (enabledCancelHere) {
                buttonCancelLineage.Enabled = false;
                Cursor.Current = Cursors.Default;
            }
        }

        private void buttonExecuteLineage_Click(object sender, EventArgs e) {
        }

        private void buttonExecuteAnalysis_Click(object sender, EventArgs e) {
            ProcessDataAnalysis();
        }

        private void diagramViewERD_MouseUp(object sender, MouseEventArgs e) {
            // The mouse position is stored in screen coordinates and converted through client to
            // diagram coordinates to test for a node under it. A right-click on empty space opens
            // the menu for creating objects.
            lastClickedPoint = new System.Drawing.Point(Control.MousePosition.X, Control.MousePosition.Y);

            //based on what type of object was clicked, show the a different type of menu
            if (diagramERD.GetNodeAt(diagramViewERD.ClientToDoc(diagramViewERD.PointToClient(lastClickedPoint))) == null) {
                if (e.Button == MouseButtons.Right) {
                    //creating a new object
                    contextMenuEmptyERD.Show(lastClickedPoint);
                }
            }
        }

        private void createERDTable_Click(object sender, EventArgs e) {
            buttonAddTable_Click(sender, e);
        }

        private void buttonToggleDDLPanel_Click(object sender, EventArgs e) {
            ToggleSplitterDDLWindow();
        }

        private void buttonToggleResultsAnalysis_Click(object sender, EventArgs e) {
            ToggleSplitterResultsDistance();
        }

        private void buttonToggleResultsLineage_Click(object sender, EventArgs e) {
            ToggleSplitterResultsDistance();
        }

        /// <summary>
        /// Builds a de-duplication script for a table's key and places it in an empty SQL window.
        /// The object is always treated as a table here, so the key comes from the table DDL route.
        /// </summary>
        private void deduplicateOfPrimaryKeysToolStripMenuItem_Click(object sender, EventArgs e) {
            TreeNode selectedNode = dbTreeView.SelectedNode;

            string fullyQualifiedObject = selectedNode.Parent.Parent.Parent.Text + "." + selectedNode.Parent.Parent.Text + "." + selectedNode.Text;
            
            string errorMessage = "";
            Cursor.Current = Cursors.WaitCursor;

            ParsedTable pt = new ParsedTable();
            bool keyResult = SetCustomKeyTable(fullyQualifiedObject, ref pt, ref errorMessage);

            if (!string.IsNullOrEmpty(errorMessage)) {
                MessageBox.Show(errorMessage, "Error");
            }
            if (!keyResult) {
                return;
            }

            string result = SQLFunctions.ScriptDeduplicate(sc, fullyQualifiedObject, true, pt, ref errorMessage);

            Cursor.Current = Cursors.Default;

            // A message set while choosing the key was already shown above. This check therefore
            // also stops on that same message, not only on an error from ScriptDeduplicate.
            if (!errorMessage.Equals("")) {
                MessageBox.Show(errorMessage, "Error");
                return;
            }

            PushSQLToEmptyWindow(result);
            tabControl.SelectTab(tabSQL);
        }

        /// <summary>
        /// Opens the lineage tab and runs lineage for the selected tree object, passing its own tag
        /// as the object type.
        /// </summary>
        private void OpenDataLineage_Click(object sender, EventArgs e) {
            tabControl.SelectTab(tabDataLineage);

            TreeNode selectedNode = dbTreeView.SelectedNode;

            string fullyQualifiedObject = selectedNode.Parent.Parent.Parent.Text + "." + selectedNode.Parent.Parent.Text + "." + selectedNode.Text;

            RunLineage(fullyQualifiedObject, Utils.RemoveMetadata(dbTreeView.SelectedNode.Tag.ToString()));
        }

        private void recoverReplacedTableToolStripMenuItem_Click(object sender, EventArgs e) {
            TreeNode selectedNode = dbTreeView.SelectedNode;

            string fullyQualifiedObject = selectedNode.Parent.Parent.Parent.Text + "." + selectedNode.Parent.Parent.Text + "." + selectedNode.Text;

            Cursor.Current = Cursors.WaitCursor;
            string script = SQLFunctions.ScriptRecoveryForTable(fullyQualifiedObject);
            Cursor.Current = Cursors.Default;

            PushSQLToEmptyWindow(script);
            tabControl.SelectTab(tabSQL);
        }

        /// <summary>
        /// Starts the duplicate-key search for every table under a schema or a Tables folder. It
        /// runs as a background task that is not awaited, and it is refused while another
        /// background operation is running.
        /// </summary>
        private void MassiveDeDupePKs_Click(object sender, EventArgs e) {
            if (BackgroundIsRunning()) {
                MessageBox.Show("A background operation is running. Finding duplicate PKs for a schema is not possible at this moment.");
                return;
            }

            string objType = Utils.RemoveMetadata(dbTreeView.SelectedNode.Tag.ToString());
            TreeNode folder = null;
            if (objType.Equals(".SCHEMA")) {
                // A schema node's tables are found through its child node keyed "Tables". Any node
                // type other than .SCHEMA or .TABLES leaves folder null, and nothing happens.
                folder = dbTreeView.SelectedNode.Nodes["Tables"];
            }
            else if (objType.Equals(".TABLES")) {
                folder = dbTreeView.SelectedNode;
            }

            if (folder == null) {
                return;
            }

            Task.Run(() => MassiveDeDupeInBackground(folder));
        }

        private void diagramViewLineage_DragEnter(object sender, DragEventArgs e) {
            // The drop is only accepted for tables, views, schemas and table folders, judged by
            // dragTag, and only when the data carries text.
            if (!(dragTag.Equals("TABLE") || dragTag.Equals("VIEW") || dragTag.Equals(".SCHEMA") || dragTag.Equals(".TABLES"))) {
                return;
            }

            RemoveLineageInfo();

            if (e.Data.GetDataPresent(DataFormats.Text)) {
                e.Effect = DragDropEffects.Move;
            }
        }

        private void diagramViewLineage_DragDrop(object sender, DragEventArgs e) {
            // The dragged text is taken as the object name, and dragTag is passed along as its
            // type.
            string fullyQualifiedObject = e.Data.GetData(DataFormats.Text).ToString();
            RunLineage(fullyQualifiedObject, dragTag);
        }

        /// <summary>
        /// Rebuilds the lineage diagram from scratch, with obj as the starting object placed at
        /// (10, 10). Depth comes from the depth combo as an integer, and the query-history source
        /// is true only when ACCOUNT_USAGE is selected.
        /// </summary>
        private void RunLineage(string obj, string objType) {
            //clear all
            diagramLineage.Nodes.Clear();

            Cursor.Current = Cursors.WaitCursor;

            var helper = new LineageBuilder(this, sc, diagramViewLineage, imageList, toggleLineageLayout, Convert.ToInt32(comboLineageDepth.Text), comboLineageQueryHistory.Text.Equals("ACCOUNT_USAGE"));

            // The stop flag is cleared before the run, so an earlier cancel does not end this one.
            // It is cleared again afterwards, so a cancel during this run does not carry into the
            // next.
            stopLineageRecursion = false;
            buttonCancelLineage.Enabled = true;
            helper.AddObjToLineage(obj, objType, new PointF(10f, 10f));
            buttonCancelLineage.Enabled = false;

            stopLineageRecursion = false;

            Cursor.Current = Cursors.Default;
        }

        private void buttonZoomInLineage_Click(object sender, EventArgs e) {
            RemoveLineageInfo();

            // Zoom moves in steps of 10 while the factor stays below 155 going in and above 35
            // going out. Starting from 100, zooming in stops at 160 and zooming out stops at 30.
            if (diagramViewLineage.ZoomFactor < 155) {
                diagramViewLineage.ZoomFactor += 10;
            }
        }

        private void buttonZoomOutLineage_Click(object sender, EventArgs e) {
            RemoveLineageInfo();

            if (diagramViewLineage.ZoomFactor > 35) {
                diagramViewLineage.ZoomFactor -= 10;
            }
        }

        /// <summary>
        /// Asks for a new name and returns currName with everything after its first line break
        /// replaced by the input. For example, "Table" + newline + "OLD" with input NEW becomes
        /// "Table" + newline + "NEW".
        /// </summary>
        private string GetText(string currName) {
            var box = new FormInputBox("Enter new object name", "Object name",false, "");
            box.StartPosition = FormStartPosition.CenterParent;
            box.ShowDialog();
            int pos = currName.IndexOf(Environment.NewLine);
            string postScript = currName.Substring(0,pos) + Environment.NewLine + box.Result;
            return postScript;

        }

        /// <summary>
        /// Double-clicking the info shape only removes it. For INSERT nodes the tag holds SQL and
        /// is shown as is. For other nodes the tag is split into the object name and DDL text, and
        /// nothing opens when the DDL part is empty.
        /// </summary>
        private void diagramLineage_NodeDoubleClicked(object sender, NodeEventArgs e) {
            MindFusion.Diagramming.ShapeNode clickedNode = (MindFusion.Diagramming.ShapeNode)e.Node;

            if ("INFO".Equals(clickedNode.Tag)) {
                RemoveLineageInfo();
                return;
            }

            RemoveLineageInfo();

            if (clickedNode.Tag == null) {
                return;
            }

            if (clickedNode.Text.StartsWith("INSERT")) {
                var frmx = new FormShowSQL((clickedNode.Tag.ToString()), "", "");
                frmx.StartPosition = FormStartPosition.CenterParent;
                frmx.ShowDialog();
            }
            else { 
                string objectName = Utils.RemoveMetadata(clickedNode.Tag.ToString());
                string ddl = Utils.GetMetadata(clickedNode.Tag.ToString());

                if (string.IsNullOrEmpty(ddl)) {
                    return;
                }

                var frm = new FormShowSQL("-- Object name: " + objectName + Environment.NewLine + Environment.NewLine + ddl, "DDL Script", "");
                frm.StartPosition = FormStartPosition.CenterParent;
                frm.ShowDialog();
            }
        }

        private void buttonToggleLayoutLineage_Click(object sender, EventArgs e) {
            RemoveLineageInfo();

            // The layout flag is flipped first, and a new builder is made only to re-apply the
            // layout to the existing diagram in the new direction.
            toggleLineageLayout = !toggleLineageLayout;
            var helper = new LineageBuilder(this, sc, diagramViewLineage, imageList, toggleLineageLayout, Convert.ToInt32(comboLineageDepth.Text), comboLineageQueryHistory.Text.Equals("ACCOUNT_USAGE"));
            helper.ApplyLineageLayout(toggleLineageLayout);
        }

        private void diagramLineage_NodeModifying(object sender, NodeValidationEventArgs e) {

        }

        private void diagramLineage_ShapeModified(object sender, ControlPointEventArgs e) {
            // Sets the new control-point value back to the old one, so dragging a control point
            // does not change the shape.
            e.NewValue = e.OldValue;
        }

        /// <summary>
        /// Repeated search over diagram nodes. OK finds the next match from pos, Retry starts again
        /// from the first node, and any other result ends the loop.
        /// </summary>
        private void buttonSearchLineage_Click(object sender, EventArgs e) {
            RemoveLineageInfo();

            if (diagramLineage.Nodes.Count == 0) {
                return;
            }

            FormInputBox frm;
            int pos = 0;
            int lastPos = -1;
            MindFusion.Drawing.Brush lastFill = new MindFusion.Drawing.SolidBrush(Color.PaleGreen);
            string val = "";

            DialogResult dr = DialogResult.None;

            //originally the diagram is set as not dirty, but it doesn't stay that way when the selection
            //is changed (happens when the name of a matched item is shown). 
            //hack: this is only done after the search concludes
            bool originalDirty = diagramLineage.Dirty;

            do {
                frm = new FormInputBox("Enter search term", "Search for text", true, val);
                frm.StartPosition = FormStartPosition.CenterParent;
                frm.ShowDialog();
                dr = frm.DialogResult;

                // Retry undoes the current highlight, resets the search to the start, and then
                // carries on as a normal OK search.
                if(dr == DialogResult.Retry) {
                    //restore last color
                    if(lastPos >= 0) {
                        diagramLineage.Nodes[lastPos].Brush = lastFill;
                    }

                    pos = 0;
                    lastPos = -1;
                    dr = DialogResult.OK;
                }

                if (dr == DialogResult.OK) {
                    val = frm.Result;
                    //search from the current pos onwards
                    if (!DiagUtils.FindShapeIndex(diagramLineage, val, ref pos)) {
                        MessageBox.Show("Search term not found", "Information");
                        break;
                    }

                    //restore last color
                    if (lastPos >= 0) {
                        diagramLineage.Nodes[lastPos].Brush = lastFill;
                    }

                    //send the item to center
                    lastFill = diagramLineage.Nodes[pos].Brush;
                    diagramViewLineage.BringIntoView(diagramLineage.Nodes[pos]);
                    diagramLineage.Nodes[pos].Brush = new MindFusion.Drawing.SolidBrush(Color.Cyan);

                    lastPos = pos;

                    //set for next search from 1 after
                    pos++;
                }
            } while (dr == DialogResult.OK);

            // Whatever ends the search, the last highlighted node gets its own brush back.
            if (lastPos >= 0) {
                diagramLineage.Nodes[lastPos].Brush = lastFill;
            }

            //restore the dirty flag
            diagramLineage.Dirty = originalDirty;
        }

        /// <summary>
        /// Exports the whole lineage diagram to PDF and then offers to open the file. Dark mode is
        /// switched to its light setting just for the export and switched back afterwards,
        /// including when the export throws.
        /// </summary>
        private void buttonPDFLineage_Click(object sender, EventArgs e) {
            RemoveLineageInfo();

            if (diagramLineage.Nodes.Count == 0) {
                return;
            }

            // The diagram is shrunk to its items with a margin of 10 before export, so the pages
            // hold no empty space beyond the nodes.
            diagramLineage.ResizeToFitItems(10);

            try {
                saveScript.InitialDirectory = ApiUtils.GetDownloadFolderPath();
                saveScript.Filter = "Portable Document Format (*.pdf)|*.pdf";
                saveScript.FileName = "";
                saveScript.DefaultExt = "pdf";
                if (saveScript.ShowDialog() != System.Windows.Forms.DialogResult.OK ||
                    saveScript.FileName.Equals("")) {
                    return;
                }

                Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

                if (FormMain.darkMode) {
                    DiagUtils.ConfigureDarkDiagram(diagramLineage, DiagUtils.DiagType.Lineage, true);
                }

                PdfExporter exporter = new PdfExporter();
                // No background is exported, so the PDF carries only the shapes.
                exporter.EnableBackground = false;
                exporter.Export(diagramLineage, saveScript.FileName);

                if (FormMain.darkMode) {
                    DiagUtils.ConfigureDarkDiagram(diagramLineage, DiagUtils.DiagType.Lineage, false);
                }
            }
            catch (Exception ex) {
                if (FormMain.darkMode) {
                    DiagUtils.ConfigureDarkDiagram(diagramLineage, DiagUtils.DiagType.Lineage, false);
                }

                Cursor.Current = Cursors.Default;
                MessageBox.Show(ex.Message, "Error");
                return;
            }

            Cursor.Current = Cursors.Default;

            if(File.Exists(saveScript.FileName)) {
                if(MessageBox.Show("Open PDF file with default viewer?","Confirmation required", MessageBoxButtons.YesNo) != DialogResult.Yes) {
                    return;
                }

                Utils.OpenWithDesktop(saveScript.FileName);
            }
        }

        /// <summary>
        /// Copies the diagram, or only the selected items if the user agrees, to the clipboard as
        /// an image. A white background and light colours are used for the copy, then the previous
        /// look is restored.
        /// </summary>
        private void copyToClipboardLineage_Click(object sender, EventArgs e) {
            RemoveLineageInfo();

            if (diagramLineage.Nodes.Count == 0) {
                return;
            }

            bool onlySelection = false;
            int selectedSize = diagramLineage.Selection.Items.Count;

            // With a selection, Yes copies only the selection, No copies the whole diagram, and
            // Cancel stops without copying.
            if (selectedSize > 0) {
                var clipRes = MessageBox.Show("You have selected " + selectedSize.ToString() +
                    (selectedSize == 1 ? " item (object or relationship). " : " items (objects or relationships). ") +
                    "Copy the selection? (Yes). Click (No) to copy the whole diagram, or click Cancel and change the selection.",
                    "Information", MessageBoxButtons.YesNoCancel);

                if (clipRes == DialogResult.Yes) {
                    onlySelection = true;
                } 
                else if(clipRes == DialogResult.Cancel) {
                    return;
                }
            }

            var oldColor = diagramLineage.BackBrush;
            diagramLineage.ResizeToFitItems(10);
            diagramLineage.BackBrush = new MindFusion.Drawing.SolidBrush(Color.White);

            if (FormMain.darkMode) {
                DiagUtils.ConfigureDarkDiagram(diagramLineage, DiagUtils.DiagType.Lineage, true);
            }

            System.Drawing.Image selBmp = null;
            if (onlySelection) {
                // The bounds are read before the selection is cleared, so the image covers the
                // chosen items but is drawn with nothing selected. The selection is not restored
                // afterwards.
                var RectSelection = diagramLineage.Selection.GetBounds();
                diagramLineage.Selection.Clear();
                selBmp = diagramLineage.CreateImage(RectSelection, 100f);
            }
            else {
                selBmp = diagramLineage.CreateImage(); 
            }

            if (FormMain.darkMode) {
                DiagUtils.ConfigureDarkDiagram(diagramLineage, DiagUtils.DiagType.Lineage, false);
            }

            diagramLineage.BackBrush = oldColor;
            // The image is not disposed: Mono's clipboard keeps this instance and reads it when pasted.
            Clipboard.SetImage(selBmp);

            if (onlySelection) {
                MessageBox.Show("Selection copied to clipboard.", "Information");
            }
            else {
                MessageBox.Show("Diagram copied to Clipboard. You can also copy part of the diagram by selecting it.", "Information");
            }
        }

        /// <summary>
        /// Toggles the info shape. It is removed when it exists and is still placed in a diagram,
        /// and shown otherwise.
        /// </summary>
        private void buttonInfoLineage_Click(object sender, EventArgs e) {
            if (shapeInfoLineage != null && shapeInfoLineage.Parent != null) {
                RemoveLineageInfo();
            }
            else {
                ShowLineageInfo();
            }
        }

        private void buttonCancelLineage_MouseEnter(object sender, EventArgs e) {

        }

        private void comboLineageQueryHistory_SelectedIndexChanged(object sender, EventArgs e) {
            // The flag suppresses these explanations while the form sets the combo during loading,
            // so they only appear on a user's change.
            if(loadingIsHappening) {
                return;
            }

            if(comboLineageQueryHistory.Text.Equals("ACCOUNT_USAGE")) {
                MessageBox.Show("Query History from ACCOUNT_USAGE schema contains 365 days of queries. Querying this schema improves the chances of finding more objects but it may require additional permissions and it's a bit slower.");
            }
            else {
                MessageBox.Show("Query History from INFORMATION_SCHEMA contains 7 days of queries. Querying this schema is a bit faster and usually it doesn't require special permissions, but it may reduce the chances of finding some objects.");
            }



        }

        private void diagramLineage_NodeClicked(object sender, NodeEventArgs e) {
            // The screen position is kept for the context-menu actions, which turn it back into
            // diagram coordinates to find this node again.
            lastClickedPoint = new System.Drawing.Point(Control.MousePosition.X, Control.MousePosition.Y);
            diagramViewLineage.ClientToDoc(diagramViewLineage.PointToClient(lastClickedPoint));

            // Only exact ShapeNode instances are handled; other node types are ignored.
            if (e.Node.GetType() != typeof(MindFusion.Diagramming.ShapeNode)) {
                return;
            }

            MindFusion.Diagramming.ShapeNode clickedNode = (MindFusion.Diagramming.ShapeNode)e.Node;

            if ("INFO".Equals(clickedNode.Tag)) {
                RemoveLineageInfo();
                return;
            }

            RemoveLineageInfo();

            // A right-click opens the menu for previewing data or re-running lineage, except on
            // INSERT nodes, which stand for statements rather than objects.
            if (e.MouseButton == System.Windows.Forms.MouseButtons.Right) {
                if (clickedNode.Text.StartsWith("INSERT")) {
                    return;
                }

                //context menu to sample data or re-run lineage
                contextMenuLineage.Show(lastClickedPoint);
            }
        }

        /// <summary>
        /// Finds the node under the last right-click and previews up to 100 rows of the object
        /// named in its tag. Nothing happens for empty space or INSERT nodes.
        /// </summary>
        private void lineageDataPreview_Click(object sender, EventArgs e) {
            var lastPosition = diagramViewLineage.ClientToDoc(diagramViewLineage.PointToClient(lastClickedPoint));
            MindFusion.Diagramming.ShapeNode shape = (MindFusion.Diagramming.ShapeNode)diagramLineage.GetNodeAt(lastPosition);
            if(shape == null) {
                return;
            }

            if (shape.Text.StartsWith("INSERT")) {
                return;
            }

            Cursor.Current = Cursors.WaitCursor;
            buttonCancelLineage.Enabled = true;
            ClearResults();

            string query = "select top 100 * from " + Utils.RemoveMetadata(shape.Tag.ToString()) + ";";

            string localDB = comboDB.Text;
            string localSchema = comboSchema.Text;
            Task myTask = Task.Run(() => ExecuteQuery(query, localDB, localSchema));
            while (!myTask.IsCompleted) {
                System.Threading.Thread.Sleep(100);
                Application.DoEvents();
                Cursor.Current = Cursors.WaitCursor;
            }

            if (listResults.Count > 0) {
                ShowResult(0, false);
            }

            Cursor.Current = Cursors.Default;
            buttonCancelLineage.Enabled = false;
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Re-runs lineage from the node under the last right-click. A node whose text starts with
        /// "View" is run as a view, and any other node as a table.
        /// </summary>
        private void reRunLineage_Click(object sender, EventArgs e) {
            var lastPosition = diagramViewLineage.ClientToDoc(diagramViewLineage.PointToClient(lastClickedPoint));
            MindFusion.Diagramming.ShapeNode shape = (MindFusion.Diagramming.ShapeNode)diagramLineage.GetNodeAt(lastPosition);
            if (shape.Text.StartsWith("INSERT")) {
                return;
            }

            string fullyQualifiedObject = Utils.RemoveMetadata(shape.Tag.ToString());
            string type = (shape.Text.StartsWith("View")) ? "VIEW" : "TABLE";
            RunLineage(fullyQualifiedObject, type);
        }

        private void FormConn_KeyDown(object sender, KeyEventArgs e) {
        }

        private void dbTreeView_KeyDown(object sender, KeyEventArgs e) {
            if (e.KeyCode == Keys.F1) {
                Utils.InvokeHelp("tree.html");
                return;
            }
        }

        /// <summary>
        /// F1 opens the help page for the selected tab. A tab not listed in the switch opens no
        /// help.
        /// </summary>
        private void tabControl_KeyDown(object sender, KeyEventArgs e) {
            if (true) {
                if(e.KeyCode == Keys.F1) {
                    string name = tabControl.SelectedTab.Name;

                    switch(name) {
                        case "tabSQL":
                            Utils.InvokeHelp("sqltab.html");
                            break;
                        case "tabQueryBuilder":
                            Utils.InvokeHelp("querybuildertab.html");
                            break;
                        case "tabHistory":
                            Utils.InvokeHelp("queryhistorytab.html");
                            break;
                        case "tabDataAnalysis":
                            Utils.InvokeHelp("dataanalysistab.html");
                            break;
                        case "tabDataLineage":
                            Utils.InvokeHelp("datalineagetab.html");
                            break;
                        case "tabDataModeler":
                            Utils.InvokeHelp("datamodelertab.html");
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// The git folder actions are enabled only when a status is returned and the repository is
        /// initialized.
        /// </summary>
        private void buttonSourceControl_DropDownOpening(object sender, EventArgs e) {
            GitStatus status = GetGitStatus();

            if (status != null && status.initialized) {
                openGitFolder.Enabled = true;
                openGitFolderInCMD.Enabled = true;
            }
            else {
                openGitFolder.Enabled = false;
                openGitFolderInCMD.Enabled = false;
            }
        }

        private void buttonUndo_Click(object sender, EventArgs e) {
            sqlBox.Undo();
        }

        private void buttonRedo_Click(object sender, EventArgs e) {
            sqlBox.Redo();
        }

        private void buttonWordWrap_Click(object sender, EventArgs e) {
            // Toggles between no wrapping and wrapping at word boundaries.
            if (sqlBox.WrapMode == WrapMode.None) {
                sqlBox.WrapMode = WrapMode.Word;
            }
            else {
                sqlBox.WrapMode = WrapMode.None;
            }
        }

        private void sqlBox_DragEnter(object sender, DragEventArgs e) {
            // Only dragged tables and views, judged by dragTag, with text data are accepted as a
            // move into the SQL editor.
            if (!(dragTag.Equals("TABLE") || dragTag.Equals("VIEW"))) {
                return;
            }

            if (e.Data.GetDataPresent(DataFormats.Text)) {
                e.Effect = DragDropEffects.Move;
            }
        }
    }
}
