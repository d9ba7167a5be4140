/*
 * Handles the connection form's diagram events: the data-modeling (ERD) diagram, the query-builder
 * diagram, and the list of SQL script windows. Each table node keeps its state as a serialized
 * TableNodeMetadata string in its Tag. Handlers rebuild the metadata from Tag, change flags, then
 * write it back with Serialize and refresh the node's image or decoration. Context-menu actions
 * find their node by converting the screen point in lastClickedPoint to client and then document
 * coordinates. The two refresh handlers add fresh copies of every table, mark the originals, and
 * delete the marked nodes in a backward pass.
 */
using System;
using System.Collections.Generic;
using Microsoft.Win32;
using System.Drawing;
using System.Windows.Forms;
using System.Data.Common;
using MindFusion.Diagramming.WinForms;
using MindFusion.Diagramming;
using MindFusion.Drawing;
using MindFusion.Diagramming.Jsml.Dgml;
using System.Data.SqlTypes;
using ScintillaNET;
using ScintillaNET.FindReplaceDialog;
using System.Threading.Tasks;
using System.Threading;
using MindFusion.Common;



namespace PelnoDor
{
    public partial class FormConn : Form
    {

        /// <summary>
        /// Rebuilds the label of each ERD link from the foreign-key constraints of its origin table
        /// whose destination matches the destination table's fully qualified name. When
        /// toggleERDLinkTexts is on, each column pair is listed: a pair with equal names appears
        /// once ("CustId"), otherwise as "OrderCust=CustId". A logically deleted constraint adds
        /// "(deleted)" whether or not the toggle is on.
        /// </summary>
        private void ApplyLinkTexts()
        {
            RemoveERDInfo();
            for (int i = 0; i < diagramERD.Links.Count; i++)
            {
                string text = "";
                TableNodeMetadata tb1 = new TableNodeMetadata(diagramERD.Links[i].Origin.Tag.ToString());
                TableNodeMetadata tb2 = new TableNodeMetadata(diagramERD.Links[i].Destination.Tag.ToString());

                for (int j = 0; j < tb1.FKConstraints.Count; j++)
                {
                    // Several constraints toward the same table all feed the same text, so their
                    // column lists run together.
                    if (tb1.FKConstraints[j].DestTable.Equals(tb2.FullyQualifiedName))
                    {
                        for (int k = 0; k < tb1.FKConstraints[j].Relationships.Count; k++)
                        {
                            if (toggleERDLinkTexts)
                            {
                                // The separator goes only before the second and later entries,
                                // because text starts empty for each link.
                                if (!text.Equals(""))
                                {
                                    text += ", " + Environment.NewLine;
                                }
                                if (tb1.FKConstraints[j].Relationships[k].OriginColumn == tb1.FKConstraints[j].Relationships[k].DestColumn)
                                {
                                    text += tb1.FKConstraints[j].Relationships[k].OriginColumn;
                                }
                                else
                                {
                                    text += tb1.FKConstraints[j].Relationships[k].OriginColumn + "=" + tb1.FKConstraints[j].Relationships[k].DestColumn;
                                }


                            }
                        }
                        if (tb1.FKConstraints[j].LogicalDeletion)
                        {
                            text += Environment.NewLine + "(deleted)";
                        }
                    }
                }

                // Every link's text is overwritten, so a link with no matching constraint, or with
                // the toggle off and nothing deleted, ends up with an empty label.
                diagramERD.Links[i].Text = text;
            }
        }
        private void ButtonToggleLink_Click(object sender, EventArgs e)
        {
            // Flips the mode first so that ApplyLinkTexts renders the new state for all links.
            toggleERDLinkTexts = !toggleERDLinkTexts;
            ApplyLinkTexts();
        }
        private void buttonSpringLayout_Click(object sender, EventArgs e)
        {
            RemoveERDInfo();
            // The field records the last layout choice, and the same value is passed to
            // ApplyERDLayout.
            toggleERDLayout = false;
            ErdBuilder builder = new ErdBuilder(diagramERD);
            builder.ApplyERDLayout(toggleERDLayout);


        }
        private void buttonOrthogonalLayout_Click(object sender, EventArgs e)
        {
            RemoveERDInfo();
            // Same as the spring handler but with the flag set to true.
            toggleERDLayout = true;
            ErdBuilder builder = new ErdBuilder(diagramERD);
            builder.ApplyERDLayout(toggleERDLayout);


        }

        /// <summary>
        /// Previews up to 100 rows of the query-builder table under the last right-click. The query
        /// runs on a worker task while this handler keeps the UI alive, and the builder's
        /// execute/cancel buttons are swapped for the duration.
        /// </summary>
        private void dataPreview_Click(object sender, EventArgs e)
        {
            Point diagX = diagramView.PointToClient(lastClickedPoint);
            System.Drawing.PointF p = diagramView.ClientToDoc(diagX);
            TableNode tableNode = (TableNode)diagramControl.GetNodeAt(p);
            // GetNodeAt gives null on an empty spot, and casting null keeps it null, so this check
            // covers a click on background.
            if (tableNode == null)
            {
                return;
            }
            Cursor.Current = Cursors.WaitCursor;
            buttonExecuteBuilder.Enabled = false;
            buttonCancelBuilder.Enabled = true;
            ClearResults();
            TableNodeMetadata meta = new TableNodeMetadata(tableNode.Tag.ToString());
            // Uses "top 100", and the fully qualified name goes into the text unquoted.
            string SQL = "select top 100 * from " + meta.FullyQualifiedName + ";";
            // The combo texts are read here, on the UI thread, so the worker lambda only touches
            // plain strings.
            string localDB = comboDB.Text;
            string localSchema = comboSchema.Text;

            Task task = Task.Run(() => ExecuteQuery(SQL, localDB, localSchema));
            // Blocks this handler until the task ends, polling every 100 ms. DoEvents lets paint
            // and the now-enabled cancel button be processed, and the wait cursor is set again
            // each pass in case message handling changed it.
            while (!task.IsCompleted)
            {
                Thread.Sleep(100);
                Application.DoEvents();
                Cursor.Current = Cursors.WaitCursor;
            }


            // Only the first result set is shown, and only if the query produced any; ClearResults
            // ran before the query started.
            if (listResults.Count > 0)
            {
                ShowResult(0, false);
            }



            Cursor.Current = Cursors.Default;
            buttonExecuteBuilder.Enabled = true;
            buttonCancelBuilder.Enabled = false;

        }

        private void buttonInfoERD_Click(object sender, EventArgs e)
        {
            // Acts as a toggle: an info shape that exists and is still attached (Parent set) is
            // removed, otherwise it is shown.
            if (shapeInfoERD != null && shapeInfoERD.Parent != null)
            {

                RemoveERDInfo();
                return;
            }
            ShowERDInfo();
        }

        private void increaseTableHeightERD_Click(object sender, EventArgs e)
        {
            DiagUtils.IncreaseTableHeight(diagramViewERD, diagramERD, lastClickedPoint);
        }

        private void decreaseTableHeightERD_Click(object sender, EventArgs e)
        {
            DiagUtils.DecreaseTableHeight(diagramViewERD, diagramERD, lastClickedPoint);
        }

        private void diagramERD_NodeClicked(object sender, NodeEventArgs e)
        {
            // Only table nodes get a context menu; other node types are ignored.
            if (e.Node.GetType() != typeof(TableNode))
            {
                return;
            }
            if (e.MouseButton == MouseButtons.Right)
            {
                // Stores the screen position. The ERD context-menu handlers (set key, rename,
                // height changes) convert it back to document coordinates to find the node.
                lastClickedPoint = new Point(Control.MousePosition.X, Control.MousePosition.Y);
                Point diagX = diagramViewERD.PointToClient(lastClickedPoint);
                System.Drawing.PointF p = diagramViewERD.ClientToDoc(diagX);
                TableNodeMetadata meta = new TableNodeMetadata(((TableNode)e.Node).Tag.ToString());
                // Logical tables hide the Edit DDL entry and its separator; physical tables show
                // them again, because the same menu instance is reused.
                if (meta.Logical)
                {
                    erdEditDDL.Visible = false;
                    erdEditDDLSeparator.Visible = false;
                }
                else
                {
                    erdEditDDL.Visible = true;
                    erdEditDDLSeparator.Visible = true;
                }
                contextMenuERD.Show(lastClickedPoint);
            }
        }

        /// <summary>
        /// Toggles the count(*) flag on the query-builder table under the last click. The image is
        /// refreshed from the new metadata, and the metadata is serialized back into Tag, because
        /// every handler rebuilds metadata from Tag and would otherwise lose the change.
        /// </summary>
        private void addCountStar_Click(object sender, EventArgs e)
        {
            Point diagX = diagramView.PointToClient(lastClickedPoint);
            System.Drawing.PointF p = diagramView.ClientToDoc(diagX);
            TableNode tableNode = (TableNode)diagramControl.GetNodeAt(p);

            if (tableNode == null)
            {
                return;
            }
            TableNodeMetadata meta = new TableNodeMetadata(tableNode.Tag.ToString());
            meta.AddCountStar = !meta.AddCountStar;

            tableNode.ImageAlign = ImageAlign.TopLeft;
            tableNode.Image = meta.GetImage(imageList);
            tableNode.Tag = meta.Serialize();
        }
        /// <summary>
        /// Same as addCountStar_Click but sets the flag to a given value instead of toggling it.
        /// </summary>
        private void UpdateCountStar(TableNode tbl, bool applyCount)
        {
            TableNodeMetadata meta = new TableNodeMetadata(tbl.Tag.ToString());
            meta.AddCountStar = applyCount;

            tbl.ImageAlign = ImageAlign.TopLeft;
            tbl.Image = meta.GetImage(imageList);
            tbl.Tag = meta.Serialize();
        }

        private void diagramControl_LinkDeleting(object sender, LinkValidationEventArgs e)
        {
            // Deletion of a query-builder link is passed to QueryBuilder.CascadeDeleteLink along
            // with the image list.
            QueryBuilder b = new QueryBuilder(diagramControl);

            b.CascadeDeleteLink(e.Link, imageList);
        }
        /// <summary>
        /// Copies the ERD, or only the selected items, to the clipboard as an image. Yes copies the
        /// selection, No copies the whole diagram, and Cancel aborts. With no selection the whole
        /// diagram is copied without asking.
        /// </summary>
        private void copytoClipboardERD_Click(object sender, EventArgs e)
        {
            RemoveERDInfo();
            if (diagramERD.Nodes.Count == 0)
            {
                return;
            }
            bool copySelection = false;
            int n = diagramERD.Selection.Items.Count;
            if (n > 0)
            {
                DialogResult choice = MessageBox.Show("You have selected " + n.ToString() + (n == 1 ? " item (table or relationship). " : " items (tables or relationships). ") + "Copy the selection? (Yes). Click (No) to copy the whole diagram, or click Cancel and change the selection using Ctrl+Click."
                    , "Information", MessageBoxButtons.YesNoCancel);
                if (choice == DialogResult.Yes)
                {
                    copySelection = true;
                }
                else if (choice == DialogResult.Cancel)
                {
                    return;
                }
            }
            // The background brush is saved so it can be restored after rendering. The image is
            // drawn on white, with dark-mode colours switched off while it is drawn.
            MindFusion.Drawing.Brush bg = diagramERD.BackBrush;
            diagramERD.ResizeToFitItems(10f);
            diagramERD.BackBrush = new MindFusion.Drawing.SolidBrush(Color.White);
            if (FormMain.darkMode) { DiagUtils.ConfigureDarkDiagram(diagramERD, DiagUtils.DiagType.ERD, true); }

            Image i = null;
            if (copySelection)
            {
                // Bounds are taken before clearing, because an empty selection has no useful
                // bounds. Clearing keeps selection handles out of the picture.
                System.Drawing.RectangleF bounds = diagramERD.Selection.GetBounds();
                diagramERD.Selection.Clear();
                i = diagramERD.CreateImage(bounds, 100F);
            }
            else {
                i = diagramERD.CreateImage();

            }
            // Restores dark-mode colours and the saved background once the image exists. The
            // ResizeToFitItems change is not undone.
            if (FormMain.darkMode) { DiagUtils.ConfigureDarkDiagram(diagramERD, DiagUtils.DiagType.ERD, false); }
            diagramERD.BackBrush = bg;

            // The image is not disposed: Mono's clipboard keeps this instance and reads it when pasted.
            System.Windows.Forms.Clipboard.SetImage(i);

            if (copySelection)

            {
                MessageBox.Show("Selection copied to clipboard.", "Information");
            }
            else
            {
                MessageBox.Show("Diagram copied to Clipboard. You can also copy part of the diagram by using Ctrl+Click to select.", "Information");
                return;
            }
        }
        private void diagramERD_SelectionChanged(object sender, EventArgs e)
        {

        }
        private void buttonAddSQL_Click(object sender, EventArgs e)
        {

            // A new empty script is appended and shown; its index is the last one, Count - 1.
            SqlScript script = new SqlScript();
            listSQLs.Add(script);
            ShowSQL(listSQLs.Count - 1, false);
        }

        private void buttonSQLPrev_Click(object sender, EventArgs e)
        {
            // Moves relative to showingSQL; any range handling for the ends of the list is left to
            // ShowSQL.
            ShowSQL(showingSQL - 1, false);
        }

        private void buttonSQLNext_Click(object sender, EventArgs e)
        {
            ShowSQL(showingSQL + 1, false);

        }
        private void buttonRemoveSQL_Click(object sender, EventArgs e)
        {
            // A dialog chooses between removing the current script and removing all of them.
            FormRemoveSQL frm = new FormRemoveSQL();
            frm.StartPosition = FormStartPosition.CenterParent;
            frm.ShowDialog();
            if (frm.DialogResult != DialogResult.OK)
            {
                return;
            }
            if (frm.removeAll)
            {
                // Remove-all replaces the list with a single empty script, so the list never ends
                // up empty.
                listSQLs = new List<SqlScript>();
                SqlScript ds = new SqlScript();
                listSQLs.Add(ds);
                ShowSQL(0, true);
                return;
            }
            // Removes the current script, then clamps the index. Example: with three scripts
            // showing index 2, the count drops to 2 and showingSQL becomes 1.
            listSQLs.RemoveAt(showingSQL);
            if (showingSQL > listSQLs.Count - 1)
            {
                showingSQL = listSQLs.Count - 1;
            }
            // With one script at index 0, removal leaves count 0, so showingSQL is -1; a fresh
            // empty script is added at index 0.
            if (showingSQL < 0)
            {
                SqlScript ds = new SqlScript();
                listSQLs.Add(ds);
                showingSQL = 0;
            }
            ShowSQL(showingSQL, true);
        }

        /// <summary>
        /// Rebuilds the drop-down each time it opens: one item per script, labelled with its
        /// 1-based number and up to 150 compressed characters of its text. The current script gets
        /// a checkmark, and any exception is swallowed so opening the menu never fails.
        /// </summary>
        private void labelNumberOfSQLs_DropDownOpening(object sender, EventArgs e)
        {
            try
            {
                labelNumberOfSQLs.DropDownItems.Clear();
                Document d = sqlBox.Document;
                for (int i = 0; i < listSQLs.Count; i++)
                {
                    string qry = "<empty query window>";
                    if (!string.IsNullOrWhiteSpace(listSQLs[i].sqlBox.Text))
                    {
                        // Math.Min keeps Substring within texts shorter than 150 characters.
                        qry = Utils.CompressText(listSQLs[i].sqlBox.Text.Substring(0, Math.Min(listSQLs[i].sqlBox.Text.Length, 150)));
                    }
                    ToolStripMenuItem newSQL = new ToolStripMenuItem();
                    newSQL.Text = "(" + (i + 1).ToString() + ") " + qry;
                    newSQL.Image = (i == showingSQL ? imageList.Images["checkmark"] : null);
                    // The list index is stored in Tag and read back by the click handler.
                    newSQL.Tag = i;
                    labelNumberOfSQLs.DropDownItems.Add(newSQL);

                }
                sqlBox.Document = d;
            }
            catch (System.Exception)
            { }
        }

        private void labelNumberOfSQLs_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // Converts the index stored in Tag back to an int and shows that script.
            int n = Convert.ToInt32(e.ClickedItem.Tag);
            ShowSQL(n, false);
        }

        /// <summary>
        /// Reloads every ERD table from the database. A replacement is added at the same location
        /// and height, first under the pending rename name and then under the original name.
        /// Additional settings are copied onto the replacement, the old nodes marked IsRefreshing
        /// are removed, and the relationships are rebuilt.
        /// </summary>
        private void buttonRefreshERD_Click(object sender, EventArgs e)
        {
            
            RemoveERDInfo();
            if (diagramERD.Nodes.Count == 0)
            {
                return;
            }
            ErdBuilder b = new ErdBuilder(diagramERD);
            Cursor.Current = Cursors.WaitCursor;
            // n is fixed before the loop, so replacements appended at index n and beyond are never
            // read as originals.
            int n = diagramERD.Nodes.Count;
            string DDL = "";


            for (int i = 0; i < n; i++)
            {
                TableNode tableNode = (TableNode)diagramERD.Nodes[i];
                TableNodeMetadata meta = new TableNodeMetadata(tableNode.Tag.ToString());
                System.Drawing.RectangleF location = tableNode.GetBounds();
                bool keepGoing = SetProgressStatus(i, n, "Reading " + meta.FullyQualifiedName);
                Application.DoEvents();
                // Cancel only stops the reading. Nodes already marked are still removed and
                // relationships still rebuilt below.
                if (!keepGoing)
                {
                    break;
                }
                // A physical table is marked before the read, so the second pass removes it even
                // if no replacement is returned. A logical table is marked only once a replacement
                // exists at 393, so otherwise it stays.
                if (! meta.Logical)
                    { meta.IsRefreshing = true; tableNode.Tag = meta.Serialize(); }
                TableNode newNode = null;

                if (!string.IsNullOrEmpty(meta.FullyQualifiedRename))
                {
                    newNode = b.AddERDTable(sc, this.Font, imageList, location.Location, meta.FullyQualifiedRename, "Table", ref DDL, true, location.Height, null);
                }

                if (newNode == null)
                {
                    newNode = b.AddERDTable(sc, this.Font, imageList, location.Location, meta.FullyQualifiedName, "Table", ref DDL, true, location.Height, tableNode);
                }
                if (newNode != null)
                {
                    if (meta.Logical) { meta.IsRefreshing = true; tableNode.Tag = meta.Serialize(); }
                    b.CopyTableAdditionals(tableNode, newNode, imageList, this.Font);
                }
            }

            // Walks backward so each removal shifts only nodes already visited. Only indexes below
            // n are checked, because the replacements sit after the originals.
            for (int j = Math.Max(0, n - 1); j >= 0; j--)
            {
                TableNode tableNode = (TableNode)diagramERD.Nodes[j];
                TableNodeMetadata meta = new TableNodeMetadata(tableNode.Tag.ToString());
                if (meta.IsRefreshing)
                {
                    diagramERD.Nodes.Remove(tableNode);
                }
            }

            // Relationships are recreated only after the old nodes are gone, so they attach to the
            // replacements.
            b.CreateERDRelationShips();

            // A zero total with empty text clears the progress display.
            SetProgressStatus(0, 0, "");

            RefreshTitle();

            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Reloads every query-builder table by adding a fresh copy with the same caption, location
        /// and height. The original is marked with LogicalDeletion before its copy is added. Links
        /// and additional settings are then copied, and the marked originals are removed.
        /// </summary>
        private void buttonRefreshBuilder_Click(object sender, EventArgs e)
        {
            RemoveDiagramInfo();
            if (diagramControl.Nodes.Count == 0)
            {
                return;
            }
            QueryBuilder b = new QueryBuilder(diagramControl);
            Cursor.Current = Cursors.WaitCursor;
            int n = diagramControl.Nodes.Count; ;

            for (int i = 0; i < n; i++)
            {
                TableNode tableNode = (TableNode)diagramControl.Nodes[i];
                TableNodeMetadata meta = new TableNodeMetadata(tableNode.Tag.ToString());
                bool keepGoing = SetProgressStatus(i, n, "Reading " + meta.FullyQualifiedName);
                Application.DoEvents();
                if (!keepGoing)
                {
                    // A cancel keeps the diagram as it was: the replacements added so far are
                    // removed and the originals already read lose their mark.
                    while (diagramControl.Nodes.Count > n) { diagramControl.Nodes.Remove(diagramControl.Nodes[n]); }
                    for (int j = 0; j < i; j++) { TableNodeMetadata read = new TableNodeMetadata(diagramControl.Nodes[j].Tag.ToString()); read.LogicalDeletion = false; diagramControl.Nodes[j].Tag = read.Serialize(); }
                    Cursor.Current = Cursors.Default;
                    return;
                }
                // The mark is written back into Tag before AddTable, so the final pass can tell
                // originals from copies.
                meta.LogicalDeletion = true;
                tableNode.Tag = meta.Serialize();
                b.AddTable(sc, this.Font, meta.FullyQualifiedName, tableNode.CaptionPlainText, tableNode.GetBounds().Location, tableNode.GetBounds().Height);

            }
            // n is the count of originals, which sit before the copies appended by AddTable.
            b.CopyLinks(n);
            for (int i = 0; i < n; i++)
            {
                TableNode tableNode = (TableNode)diagramControl.Nodes[i];
                TableNodeMetadata meta = new TableNodeMetadata(tableNode.Tag.ToString());
                // The copy is found by fully qualified name; it is skipped if none is found.
                TableNode newNode = DiagUtils.GetDiagramObject(diagramControl, meta.FullyQualifiedName);
                if (newNode != null)
                {
                    b.CopyTableAdditionals(tableNode, newNode, imageList);
                }

            }
            // Removes the marked originals from the end backward so earlier indexes stay valid.
            for (int i = Math.Max(0, n - 1); i >= 0; i--)
            {
                TableNode tableNode = (TableNode)diagramControl.Nodes[i];
                TableNodeMetadata meta = new TableNodeMetadata(tableNode.Tag.ToString());
                if (meta.LogicalDeletion)
                {
                    diagramControl.Nodes.Remove(tableNode);
                }
            }
            // The diagram is resized with a 10-unit margin so it fits the replaced nodes.
            diagramControl.ResizeToFitItems(10f);
            SetProgressStatus(0, 0, "");

            RefreshTitle();

            Cursor.Current = Cursors.Default;
        }

        private void diagramControl_DirtyChanged(object sender, EventArgs e)
        {
            RefreshTitle();
        }

        private void diagramERD_DirtyChanged(object sender, EventArgs e)
        {
            RefreshTitle();
        }



        private void setPrimaryKey_Click(object sender, EventArgs e)
        {
            Point diagX = diagramViewERD.PointToClient(lastClickedPoint);
            System.Drawing.PointF p = diagramViewERD.ClientToDoc(diagX);
            TableNode tableNode = (TableNode)diagramERD.GetNodeAt(p);


            if (tableNode == null)
            {
                return;
            }

            // Opens the primary-key dialog for the table under the last right-click.
            FormERDSetPrimaryKey frm = new FormERDSetPrimaryKey(tableNode, imageList, this.Font);
            frm.StartPosition = FormStartPosition.CenterParent;
            frm.ShowDialog();

            // Links pointing at this table are adjusted after the dialog closes, whatever its
            // result, since its key may have changed.
            ErdBuilder.AdjustIncomingLinks(diagramERD, tableNode);

        }

        private void buttonExportDDL_Click(object sender, EventArgs e)
        {
            RemoveERDInfo();
            string definition = "";
            string errorMessage = "";
            ErdBuilder builder = new ErdBuilder(diagramERD);
            // BuildDDL returns the script or an error text through the ref strings; its return
            // value decides which one is used.
            bool success = builder.BuildDDL(ref definition, ref errorMessage);

            if (!success)
            {
                MessageBox.Show(errorMessage, "Error");
                return;
            }
            // The generated DDL is shown in a dialog with the title "DDL Script".
            FormShowSQL frm = new FormShowSQL(definition, "DDL Script", "");
            frm.StartPosition = FormStartPosition.CenterParent;
            frm.ShowDialog();


        }
        private void buttonMoveDDLScriptToSQL_Click(object sender, EventArgs e)
        {
            RemoveERDInfo();
            string definition = "";
            string errorMessage = "";
            ErdBuilder builder = new ErdBuilder(diagramERD);
            bool success = builder.BuildDDL(ref definition, ref errorMessage);

            if (!success)
            {
                MessageBox.Show(errorMessage, "Error");
                return;
            }
            // Instead of a dialog, the DDL goes into an empty SQL window and the SQL tab is
            // brought forward.
            PushSQLToEmptyWindow(definition);
            tabControl.SelectTab(tabSQL);

        }

        public void diagramERD_LinkDeleting(object sender, LinkValidationEventArgs e)
        {
            bool del = false;
            // CascadeDeleteLink reports through del whether the deletion must be stopped; when it
            // is set, the link stays in the diagram.
            ErdBuilder.CascadeDeleteLink(e.Link, ref del);
            if (del)
            {
                e.Cancel = true;
            }
        }
        private void diagramControl_NodeModified(object sender, NodeEventArgs e)
        {
            // Grows the query-builder canvas with a 20-unit margin whenever a node changes.
            diagramControl.ResizeToFitItems(20f);
        }
        private void AddToERD_Click(object sender, EventArgs e)
        {
            System.Drawing.PointF posPoint = new System.Drawing.PointF(20, 20);
            TreeNode n = dbTreeView.SelectedNode;
            string path = "";
            // The tree node's Tag, stripped of metadata, gives its kind. A schema node's path is
            // parent text + "." + node text, and a tables-group node's path is grandparent text +
            // "." + parent text, e.g. "Shop.sales". Other kinds are ignored.
            string tipo = Utils.RemoveMetadata(n.Tag.ToString());
            if (tipo.Equals(".SCHEMA"))
            {
                path = n.Parent.Text + "." + n.Text;
            }
            else if (tipo.Equals(".TABLES"))
            {
                path = n.Parent.Parent.Text + "." + n.Parent.Text;
            }
            else
            {
                //if not a schema or a group of tables, abort
                return;
            }
            tabControl.SelectTab(tabDataModeler);
            RemoveERDInfo();
            // New objects are placed starting at document point (20, 20).
            AddTableOrSchemaToERD(path, tipo, posPoint);


        }

        /// <summary>
        /// Repeated search dialog over ERD table nodes. OK finds the next match from index i,
        /// scrolls to it and tints it LightBlue, resetting the previous match to GhostWhite. Retry
        /// restarts from index 0. Any other result, or a term not found, ends the loop.
        /// </summary>
        private void buttonSearchERD_Click(object sender, EventArgs e)
        {
            RemoveERDInfo();
            if (diagramERD.Nodes.Count == 0)
            {
                return;
            }
            FormInputBox fib;
            int i = 0;
            int highlighted = -1;
            string text = "";
            DialogResult dr = DialogResult.None;
            // The Dirty flag is saved and restored at the end, so highlight brushes do not mark
            // the diagram as modified.
            bool dirty = diagramERD.Dirty;
            do
            {
                fib = new FormInputBox("Enter search term", "Search for text", true, text);
                fib.StartPosition = FormStartPosition.CenterParent;
                fib.ShowDialog();
                dr = fib.DialogResult;
                if (dr == DialogResult.Retry)
                {
                    if (highlighted >= 0)
                        diagramERD.Nodes[highlighted].Brush = new MindFusion.Drawing.SolidBrush(Color.GhostWhite);
                    i = 0;
                    highlighted = -1;
                    // Retry is turned into OK after the reset, so it runs a fresh search with the
                    // new term in the same pass.
                    dr = DialogResult.OK;
                }
                if (dr == DialogResult.OK)
                {
                    text = fib.Result;

                    // FindTableIndex moves i to the matching index by ref. Example: with matches
                    // at 2 and 5, the first OK highlights 2 and sets i to 3, and the next OK finds
                    // 5.
                    if (!DiagUtils.FindTableIndex(diagramERD, text, ref i))
                    {
                        MessageBox.Show("Search term not found", "Information");
                        break;
                    }
                    if (highlighted >= 0)
                        diagramERD.Nodes[highlighted].Brush = new MindFusion.Drawing.SolidBrush(Color.GhostWhite);

                    diagramViewERD.BringIntoView(diagramERD.Nodes[i]);
                    diagramERD.Nodes[i].Brush = new MindFusion.Drawing.SolidBrush(Color.LightBlue);
                    highlighted = i;
                    i++;
                }


            } while (dr == DialogResult.OK);
            // The last highlight is cleared when the loop ends, whatever ended it.
            if (highlighted >= 0)
                diagramERD.Nodes[highlighted].Brush = new MindFusion.Drawing.SolidBrush(Color.GhostWhite);
            diagramERD.Dirty = dirty;
        }


        private void AddObjToERD_Click(object sender, EventArgs e)
        {
            System.Drawing.PointF posPoint = new System.Drawing.PointF(20, 20);
            TreeNode n = dbTreeView.SelectedNode;
            // The object node sits three levels below its database node, so the name is built from
            // the great-grandparent, grandparent and node texts as database.schema.object.
            string fqName = n.Parent.Parent.Parent.Text + "." + n.Parent.Parent.Text + "." + n.Text;
            string tbl_or_vie = Utils.RemoveMetadata(n.Tag.ToString());
            tabControl.SelectTab(tabDataModeler);
            RemoveERDInfo();
            AddTableOrSchemaToERD(fqName, tbl_or_vie, posPoint);


        }
        /// <summary>
        /// Adds the selected table or view to the query builder. The first object goes at (10, 10);
        /// each later one goes 20 units right of the last node's right edge and 20 units lower. An
        /// object already present is added only after the user confirms.
        /// </summary>
        private void AddObjToQueryBuilder_Click(object sender, EventArgs e)
        {

            RemoveDiagramInfo();
            System.Drawing.PointF posPoint = new System.Drawing.PointF(10, 10);
            if (diagramControl.Nodes.Count > 0)
            {

                TableNode last = (TableNode)diagramControl.Nodes[diagramControl.Nodes.Count - 1];
                posPoint = new System.Drawing.PointF(last.GetBounds().X + last.GetBounds().Width + 20, last.GetBounds().Y + 20);
            }

            TreeNode n = dbTreeView.SelectedNode;
            tabControl.SelectTab(tabQueryBuilder);
            Cursor.Current = Cursors.WaitCursor;

            string fqName = n.Parent.Parent.Parent.Text + "." + n.Parent.Parent.Text + "." + n.Text;
            string tbl_or_vie = Utils.RemoveMetadata(n.Tag.ToString());

            if (DiagUtils.DiagramContainsObject(diagramControl, fqName, null))
            {
                if (MessageBox.Show(tbl_or_vie + " " + fqName + " already exists in the Query Builder. Confirm adding object again?", "Confirm action", MessageBoxButtons.YesNo) == DialogResult.No)
                {
                    return;
                }
            }
            // obj[2] is the third part of the dotted name and is used in the caption after the
            // object kind.
            string[] obj = fqName.Split('.');
            QueryBuilder b = new QueryBuilder(diagramControl);
            b.AddTable(sc, this.Font, fqName, tbl_or_vie + " " + obj[2], posPoint, 0f);

            // A match mode beginning with "Auto-link" links the new table right away. The
            // "Auto-link PK" mode passes true.
            if (comboMatch.Text.StartsWith("Auto-link"))
            {
                TriggerAutoLink(comboMatch.Text == "Auto-link PK");

            }

            Cursor.Current = Cursors.Default;

        }

        private void buttonAddTable_Click(object sender, EventArgs e)
        {

            RemoveERDInfo();
            // The new-table dialog gets the diagram, its view, the database and schema combos, the
            // tree, the font and the images it needs to add a table itself.
            FormERDNewTable frm = new FormERDNewTable(sc, diagramERD, diagramViewERD, comboDB, comboSchema, tvOriginal, this.Font, imageList, null);
            frm.StartPosition = FormStartPosition.CenterParent;
            frm.ShowDialog();
        }



        /// <summary>
        /// Deleting a node that is already marked for logical deletion only removes the mark and
        /// restores its normal look. For a physical table, Yes lets the node go from the diagram,
        /// No keeps it marked for a DROP TABLE script, and Cancel keeps it unchanged. Logical
        /// tables are deleted without asking.
        /// </summary>
        private void diagramERD_NodeDeleting(object sender, NodeValidationEventArgs e)
        {
            TableNode tn = (TableNode)e.Node;
            TableNodeMetadata tnmd = new TableNodeMetadata(tn.Tag.ToString());
            MindFusion.Drawing.Pen p = null;
            MindFusion.Drawing.Brush b = null;
            string s = "";
            if (tnmd.LogicalDeletion)
            {
                tnmd.LogicalDeletion = false;
                // GetTableDecoration gives the pen, caption brush and caption for the current
                // flags, so it is called after the flag changes.
                tnmd.GetTableDecoration(ref p, ref b, ref s);
                tn.Tag = tnmd.Serialize();
                tn.Pen = p;
                tn.CaptionBrush = b;
                tn.Caption = s;
                // Cancelling is what keeps the node in the diagram after the mark is removed.
                e.Cancel = true;
                return;

            }
            if (!tnmd.Logical)
            {
                DialogResult dlg = MessageBox.Show("Delete the table " + tnmd.GetTableName() + " only from the Diagram <YES> ? Select <NO> to script a DROP TABLE for this object.", "Confirm action", MessageBoxButtons.YesNoCancel);
                if (dlg == DialogResult.No)
                {
                    // The mark is serialized into Tag again after the decoration is read, so Tag
                    // matches what is drawn.
                    tnmd.LogicalDeletion = true;
                    tn.Tag = tnmd.Serialize();
                    tnmd.GetTableDecoration(ref p, ref b, ref s);
                    tn.Tag = tnmd.Serialize();
                    tn.Pen = p;
                    tn.CaptionBrush = b;
                    tn.Caption = s;
                    e.Cancel = true;
                    return;

                }
                else if (dlg == DialogResult.Cancel)
                {
                    e.Cancel = true;
                    return;
                }


            }

        }

        /// <summary>
        /// Renames the ERD table under the last right-click through an input box seeded with its
        /// current name. The new decoration is taken from the renamed metadata, which is then
        /// serialized into Tag.
        /// </summary>
        private void renameTableERD_Click(object sender, EventArgs e)
        {

            Point diagX = diagramViewERD.PointToClient(lastClickedPoint);
            System.Drawing.PointF p = diagramViewERD.ClientToDoc(diagX);
            TableNode tableNode = (TableNode)diagramERD.GetNodeAt(p);

            if (tableNode == null)
            {
                return;
            }
            TableNodeMetadata meta = new TableNodeMetadata(tableNode.Tag.ToString());

            FormInputBox frm = new FormInputBox("New table name", "Rename table", false, meta.GetTableName());
            frm.StartPosition = FormStartPosition.CenterParent;
            frm.ShowDialog();
            if (frm.DialogResult == DialogResult.OK)
            {

                meta.Rename(frm.Result);
                MindFusion.Drawing.Pen pen = null;
                MindFusion.Drawing.Brush b = null;
                string caption = "";
                meta.GetTableDecoration(ref pen, ref b, ref caption);
                tableNode.Tag = meta.Serialize();
                tableNode.Pen = pen;
                tableNode.CaptionBrush = b;
                tableNode.Caption = caption;
            }

        }
    }
}
