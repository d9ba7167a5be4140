/*
 * Applies or removes the form's dark theme, and lets the user edit a query result in the grid and
 * write the changes back to its source table. It also holds the handlers for query history,
 * data-model scanning and the where-used list. ConfigureDarkMode reads FormMain.darkMode,
 * recolours the controls and tool strips, and then redraws the content that paints its own
 * colours. Data editing depends on buttonEdit.Checked: RowEnter takes a snapshot of the row, and
 * RowLeave compares the row with that snapshot to decide whether to update or insert. Delete
 * removes the selected records while dataRowSuspendUpdate keeps RowLeave from writing. Query
 * history runs on a worker task while the UI thread pumps messages until it finishes.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using MindFusion.Diagramming;

namespace PelnoDor
{
    public partial class FormConn : Form
    {
        /// <summary>
        /// Both branches set the same set of controls, so a control themed in only one branch keeps
        /// its previous colours after a toggle. Light mode mostly assigns Color.Empty, so each
        /// control falls back to its inherited or default colour. The group boxes, the credits text
        /// box, the status label and the grids get explicit colours instead.
        /// </summary>
        public void ConfigureDarkMode()
        {
            // The wait cursor covers the redraw calls at the end, and it is reset to the default
            // as the last step.
            Cursor.Current = Cursors.WaitCursor;

            if (FormMain.darkMode)
            {
                //Main Window
                BackColor = Color.DarkGray;
                // The tree view, the analysis list, the status label and the result grid share one
                // HTML colour pair for dark background and light text.
                dbTreeView.BackColor = ColorTranslator.FromHtml("#121212");
                dbTreeView.ForeColor = ColorTranslator.FromHtml("#eeeeee");
                comboRoles.BackColor = Color.LightGray;
                comboWarehouses.BackColor = Color.LightGray;
                comboDB.BackColor = Color.LightGray;
                comboSchema.BackColor = Color.LightGray;
                comboTimeout.BackColor = Color.LightGray;
                textFilter.BackColor = Color.LightGray;
                comboAutoRefresh.BackColor = Color.LightGray;
                comboMatch.BackColor = Color.LightGray;
                comboDataDB.BackColor = Color.LightGray;
                comboDataSchema.BackColor = Color.LightGray;
                comboDataObject.BackColor = Color.LightGray;
                comboDataDistinctLimit.BackColor = Color.LightGray;
                comboLineageQueryHistory.BackColor = Color.LightGray;
                comboLineageDepth.BackColor = Color.LightGray;
                tabSQL.BackColor = Color.DimGray;
                tabQueryBuilder.BackColor = Color.DimGray;
                tabHistory.BackColor = Color.DimGray;
                tabDataAnalysis.BackColor = Color.DimGray;
                tabDataLineage.BackColor = Color.DimGray;
                tabDataModeler.BackColor = Color.DimGray;
                groupFilters.BackColor = Color.LightGray;
                groupWarehouseCredits.BackColor = Color.LightGray;
                groupConversions.BackColor = Color.LightGray;
                groupPreFilters.BackColor = Color.LightGray;
                groupHistory.BackColor = Color.DimGray;
                textWarehouseCredits.BackColor = Color.LightGray;
                listViewAnalysis.BackColor = ColorTranslator.FromHtml("#121212");
                listViewAnalysis.ForeColor = ColorTranslator.FromHtml("#eeeeee");
                dataGridAnalysis.BackgroundColor = SystemColors.ControlDarkDark;
                // Each context menu and tool strip gets a new renderer built on CustomColorTable.
                // The light branch undoes this by setting RenderMode, not by clearing Renderer.
                contextMenuBranch.Renderer = new ToolStripProfessionalRenderer(new CustomColorTable());
                contextMenuTable.Renderer = new ToolStripProfessionalRenderer(new CustomColorTable());
                contextMenuProc.Renderer = new ToolStripProfessionalRenderer(new CustomColorTable());
                contextMenuSQL.Renderer = new ToolStripProfessionalRenderer(new CustomColorTable());
                contextMenuBuilder.Renderer = new ToolStripProfessionalRenderer(new CustomColorTable());
                contextMenuLineage.Renderer = new ToolStripProfessionalRenderer(new CustomColorTable());
                contextMenuERD.Renderer = new ToolStripProfessionalRenderer(new CustomColorTable());
                contextMenuEmptyERD.Renderer = new ToolStripProfessionalRenderer(new CustomColorTable());
                toolStripMain.Renderer = new ToolStripProfessionalRenderer(new CustomColorTable());
                toolStripScreen.Renderer = new ToolStripProfessionalRenderer(new CustomColorTable());
                toolStripSQL.Renderer = new ToolStripProfessionalRenderer(new CustomColorTable());
                toolStripBottom.Renderer = new ToolStripProfessionalRenderer(new CustomColorTable());
                toolStripBuilder.Renderer = new ToolStripProfessionalRenderer(new CustomColorTable());
                toolStripHistory.Renderer = new ToolStripProfessionalRenderer(new CustomColorTable());
                toolStripAnalysis.Renderer = new ToolStripProfessionalRenderer(new CustomColorTable());
                toolStripAnalysisInput.Renderer = new ToolStripProfessionalRenderer(new CustomColorTable());
                toolStripAnalysisOutput.Renderer = new ToolStripProfessionalRenderer(new CustomColorTable());
                toolStripLineage.Renderer = new ToolStripProfessionalRenderer(new CustomColorTable());
                toolStripERD.Renderer = new ToolStripProfessionalRenderer(new CustomColorTable());
                toolStripBottom.BackColor = Color.DimGray;
                labelStatus.BackColor = Color.DimGray;
                labelStatus.ForeColor = ColorTranslator.FromHtml("#eeeeee");
                labelNumberOfQueries.ForeColor = ColorTranslator.FromHtml("#eeeeee");
                dataGridResult.BackgroundColor = Color.DimGray;
                dataGridResult.ForeColor = ColorTranslator.FromHtml("#eeeeee");
            }
            else
            {
                //Main Window
                BackColor = Color.Empty;
                dbTreeView.BackColor = Color.Empty;
                dbTreeView.ForeColor = Color.Empty;
                comboRoles.BackColor = Color.Empty;
                comboWarehouses.BackColor = Color.Empty;
                comboDB.BackColor = Color.Empty;
                comboSchema.BackColor = Color.Empty;
                comboTimeout.BackColor = Color.Empty;
                textFilter.BackColor = Color.Empty;
                comboAutoRefresh.BackColor = Color.Empty;
                comboMatch.BackColor = Color.Empty;
                comboDataDB.BackColor = Color.Empty;
                comboDataSchema.BackColor = Color.Empty;
                comboDataObject.BackColor = Color.Empty;
                comboDataDistinctLimit.BackColor = Color.Empty;
                comboLineageQueryHistory.BackColor = Color.Empty;
                comboLineageDepth.BackColor = Color.Empty;
                tabSQL.BackColor = Color.Empty;
                tabQueryBuilder.BackColor = Color.Empty;
                tabHistory.BackColor = Color.Empty;
                tabDataAnalysis.BackColor = Color.Empty;
                tabDataLineage.BackColor = Color.Empty;
                tabDataModeler.BackColor = Color.Empty;
                // The four group boxes and the credits text box return to
                // SystemColors.ControlLight rather than Color.Empty, while groupHistory goes back
                // to Color.Empty.
                groupFilters.BackColor = SystemColors.ControlLight;
                groupWarehouseCredits.BackColor = SystemColors.ControlLight;
                groupConversions.BackColor = SystemColors.ControlLight;
                groupPreFilters.BackColor = SystemColors.ControlLight;
                groupHistory.BackColor = Color.Empty;
                textWarehouseCredits.BackColor = SystemColors.ControlLight;
                listViewAnalysis.BackColor = Color.Empty;
                listViewAnalysis.ForeColor = Color.Empty;
                dataGridAnalysis.BackgroundColor = SystemColors.ButtonFace;
                // Back to the manager's renderer (a null Renderer leaves Mono's strips with none),
                // which undoes the custom colour table set in the dark branch.
                contextMenuBranch.RenderMode = ToolStripRenderMode.ManagerRenderMode;
                contextMenuTable.RenderMode = ToolStripRenderMode.ManagerRenderMode;
                contextMenuProc.RenderMode = ToolStripRenderMode.ManagerRenderMode;
                contextMenuSQL.RenderMode = ToolStripRenderMode.ManagerRenderMode;
                contextMenuBuilder.RenderMode = ToolStripRenderMode.ManagerRenderMode;
                contextMenuLineage.RenderMode = ToolStripRenderMode.ManagerRenderMode;
                contextMenuERD.RenderMode = ToolStripRenderMode.ManagerRenderMode;
                contextMenuEmptyERD.RenderMode = ToolStripRenderMode.ManagerRenderMode;
                toolStripMain.RenderMode = ToolStripRenderMode.ManagerRenderMode;
                toolStripScreen.RenderMode = ToolStripRenderMode.ManagerRenderMode;
                toolStripSQL.RenderMode = ToolStripRenderMode.ManagerRenderMode;
                toolStripBottom.RenderMode = ToolStripRenderMode.ManagerRenderMode;
                toolStripBuilder.RenderMode = ToolStripRenderMode.ManagerRenderMode;
                toolStripHistory.RenderMode = ToolStripRenderMode.ManagerRenderMode;
                toolStripAnalysis.RenderMode = ToolStripRenderMode.ManagerRenderMode;
                toolStripAnalysisInput.RenderMode = ToolStripRenderMode.ManagerRenderMode;
                toolStripAnalysisOutput.RenderMode = ToolStripRenderMode.ManagerRenderMode;
                toolStripLineage.RenderMode = ToolStripRenderMode.ManagerRenderMode;
                toolStripERD.RenderMode = ToolStripRenderMode.ManagerRenderMode;
                toolStripBottom.BackColor = Color.Empty;
                labelStatus.BackColor = Color.WhiteSmoke;
                labelStatus.ForeColor = Color.Empty;
                // The query-count label takes the form's DefaultForeColor instead of Color.Empty.
                labelNumberOfQueries.ForeColor = DefaultForeColor;
                dataGridResult.BackgroundColor = SystemColors.ButtonFace;
                dataGridResult.ForeColor = Color.Empty;
            }

            // After the colours change, content that paints its own colours is rebuilt: both
            // editors are reformatted, ShowResult is called again, the analysis grid and the info
            // shapes are redrawn, and each of the three diagrams is reconfigured with its
            // DiagType.
            EditorFormatter.Format(sqlBox, false, false);
            EditorFormatter.Format(defBox, true, true);
            ShowResult(0, true);
            RenderDataGridAnalysis();
            RenderShapeInfos();
            DiagUtils.ConfigureDarkDiagram(diagramControl, DiagUtils.DiagType.Builder, false);
            DiagUtils.ConfigureDarkDiagram(diagramLineage, DiagUtils.DiagType.Lineage, false);
            DiagUtils.ConfigureDarkDiagram(diagramERD, DiagUtils.DiagType.ERD, false);
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// An analysis grid with no columns is left untouched; otherwise the distribution view is
        /// rebuilt from qrDataAnalysis.dt.
        /// </summary>
        private void RenderDataGridAnalysis()
        {
            if (dataGridAnalysis.Columns.Count == 0)
            {
                return;
            }

            ShowDataDistribution(qrDataAnalysis.dt);
        }

        /// <summary>
        /// Each of the three info shapes is redrawn only when it exists and still has a Parent.
        /// Removing it and showing it again builds it afresh after the theme change, while shapes
        /// that are not on a diagram are not added.
        /// </summary>
        private void RenderShapeInfos()
        {
            if (shapeInfo != null)
            {
                if (shapeInfo.Parent != null)
                {
                    RemoveDiagramInfo();
                    ShowDiagramInfo();
                }
            }

            if (shapeInfoLineage != null)
            {
                if (shapeInfoLineage.Parent != null)
                {
                    RemoveLineageInfo();
                    ShowLineageInfo();
                }
            }

            if (shapeInfoERD != null)
            {
                if (shapeInfoERD.Parent != null)
                {
                    RemoveERDInfo();
                    ShowERDInfo();
                }
            }
        }

        /// <summary>
        /// The type check is exact, so only nodes whose runtime type is TableNode itself react, and
        /// only to the left button. The screen mouse position is stored in lastClickedPoint before
        /// erdEditTable_Click is called with a null sender and null arguments.
        /// </summary>
        private void diagramERD_NodeDoubleClicked(object sender, MindFusion.Diagramming.NodeEventArgs e)
        {
            if ((e.Node.GetType() != typeof(TableNode)))
            {
                return;
            }

            if (e.MouseButton == MouseButtons.Left)
            {
                lastClickedPoint = new Point(Control.MousePosition.X, Control.MousePosition.Y);
                erdEditTable_Click(null, null);
            }
        }

        private void buttonEdit_Click(object sender, EventArgs e)
        {
            // Turning edit mode on asks for confirmation with No as the default button, and
            // answering No unchecks the button again. In every case ConfigureDataEdition then
            // applies the button's final state, so switching edit mode off needs no prompt.
            if (buttonEdit.Checked)
            {
                MessageBoxButtons buttons = MessageBoxButtons.YesNo;

                if (DialogResult.Yes.Equals(MessageBox.Show("You are switching to DATA EDIT mode for table " + listResults[showingResults].editionFullyTable + ".\n\nPlease consider the following:\n\n* Changes are persisted to the database as soon as you move from one record to the other or if you just click outside of the record set.\n\n* Edit the last empty row to add a new record. Select a full row and press <DEL> to delete an existing record.\n\n* If duplicate records exist and you try to modify just one of them you will modify all of them. This feature cannot be used to eliminate duplicates. Use the 'Script > De-deduplicate' feature for the table if you need to de-duplicate records.\n\nPlease be careful when using this feature.\n\nProceed anyway?",
                                                            "Warning",
                                                            buttons,
                                                            MessageBoxIcon.Warning,
                                                            MessageBoxDefaultButton.Button2)))
                {
                    // Do nothing
                }
                else
                {
                    buttonEdit.Checked = false;
                }
            }
            ConfigureDataEdition();
        }

        private void dataGridResult_RowEnter(object sender, DataGridViewCellEventArgs e)
        {
            // Each row entered is copied so that RowLeave can tell whether values changed and can
            // pass the original values to the update. The last grid row counts as new; in edit
            // mode, with AllowUserToAddRows on, that is the empty entry row, so a record typed
            // there is later inserted rather than updated.
            dataRowPrevResult = DataGridUtils.CloneWithValues(dataGridResult.Rows[e.RowIndex]);

            if (e.RowIndex == dataGridResult.Rows.Count - 1)
            {
                dataRowIsNewRow = true;
            }
            else
            {
                dataRowIsNewRow = false;
            }
        }

        private void dataGridResult_RowLeave(object sender, DataGridViewCellEventArgs e)
        {
            // Nothing is written outside edit mode, while DeleteSelectedFromGrid has set
            // dataRowSuspendUpdate, or for the empty placeholder row itself.
            if (!buttonEdit.Checked)
            {
                return;
            }

            if (dataRowSuspendUpdate)
            {
                return;
            }

            if (dataGridResult.Rows[e.RowIndex].IsNewRow)
            {
                return;
            }

            // EndEdit commits the cell still being edited, so the comparison and the write below
            // see its latest value.
            dataGridResult.EndEdit();

            string errorMessage = "";

            if (!dataRowIsNewRow)
            {
                // Update existing record
                if (!DataGridUtils.CompareRows(dataRowPrevResult, dataGridResult.Rows[e.RowIndex]))
                {
                    // Only update if values changed
                    if (!DataGridUtils.UpdateRecordInDB(sc, listResults[showingResults].editionFullyTable, dataRowPrevResult, dataGridResult.Rows[e.RowIndex], dataGridResult.Columns, out errorMessage))
                    {
                        // When an update fails, the row's values are copied back from the
                        // snapshot, so the grid again shows what the table holds. The NULL display
                        // text is then reapplied to that row.
                        MessageBox.Show("Error updating table " + listResults[showingResults].editionFullyTable + ": " + errorMessage, "Error");
                        DataGridUtils.CopyValues(dataRowPrevResult, dataGridResult.Rows[e.RowIndex]);
                        dataGridResult.Rows[e.RowIndex].DefaultCellStyle.NullValue = "NULL";
                        return;
                    }
                }
            }
            else
            {
                // Insert new record
                if (!DataGridUtils.InsertRecordInDB(sc, listResults[showingResults].editionFullyTable, dataGridResult.Rows[e.RowIndex], dataGridResult.Columns, out errorMessage))
                {
                    MessageBox.Show("Error inserting to table " + listResults[showingResults].editionFullyTable + ": " + errorMessage, "Error");
                    // Don't erase the row here. It messes up the row index. We'll do it at a convenient point when it's safe to do so.
                    dataRowDeleteQueue.Enqueue(e.RowIndex);
                    return;
                }
            }
        }

        /// <summary>
        /// Removes at most one queued row per call, the oldest first, after clearing the selection.
        /// Any exception from the removal is swallowed.
        /// </summary>
        private void RemoveDataRowResults()
        {
            try
            {
                if (dataRowDeleteQueue.Count > 0)
                {
                    int rowIdx = dataRowDeleteQueue.Dequeue();
                    dataGridResult.ClearSelection();
                    dataGridResult.Rows.RemoveAt(rowIdx);
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Edit mode shows null cells as the text NULL, adds the "DATA EDIT. " prefix to the status
        /// label, and shows the editOn image. Leaving edit mode strips that exact prefix, shows
        /// nulls as empty text again and restores the editOff image.
        /// </summary>
        private void ConfigureDataEdition()
        {
            if (buttonEdit.Checked)
            {
                dataGridResult.DefaultCellStyle.NullValue = "NULL";
                labelStatus.Text = "DATA EDIT. " + labelStatus.Text;
                buttonEdit.Image = imageList.Images["editOn"];
                dataGridResult.ClearSelection();
                dataRowIsNewRow = false;
            }
            else
            {
                dataGridResult.DefaultCellStyle.NullValue = string.Empty;
                labelStatus.Text = labelStatus.Text.Replace("DATA EDIT. ", "");
                buttonEdit.Image = imageList.Images["editOff"];
            }

            // ReadOnly and AllowUserToAddRows both follow the button. The F1 handler reads
            // ReadOnly to choose which help page to open.
            dataGridResult.ReadOnly = !buttonEdit.Checked;

            dataGridResult.AllowUserToAddRows = buttonEdit.Checked;
        }

        /// <summary>
        /// F1 opens the help page for the grid's current mode, Delete removes the selected records,
        /// and Ctrl+R toggles between results and SQL. Each handled key is marked handled and
        /// suppressed, so the grid does not also act on it.
        /// </summary>
        private void dataGridResult_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F1)
            {
                if (dataGridResult.ReadOnly)
                {
                    Utils.InvokeHelp("userinterface.html");
                }
                else
                {
                    Utils.InvokeHelp("dataeditmode.html");
                }

                e.Handled = true;
                e.SuppressKeyPress = true;
                return;
            }

            if (e.KeyCode == Keys.Delete)
            {
                DeleteSelectedFromGrid();
                e.Handled = true;
                e.SuppressKeyPress = true;
                return;
            }

            // KeyData must equal Control plus R exactly, so Ctrl+Shift+R or Ctrl+Alt+R does not
            // match.
            if (e.KeyData == (Keys.R | Keys.Control))
            {
                buttonToggleResultsSQL_Click(null, null);
                e.Handled = true;
                e.SuppressKeyPress = true;
                return;
            }
        }

        /// <summary>
        /// Works only in edit mode with at least one selected row. The count in the prompt includes
        /// a selected placeholder row, which the loop then skips.
        /// </summary>
        private void DeleteSelectedFromGrid()
        {
            string errorMessage = "";

            if (!buttonEdit.Checked)
            {
                return;
            }

            int count = dataGridResult.SelectedRows.Count;

            if (count == 0)
            {
                return;
            }

            // With a count of 1 the prompt reads "1 record", and with 3 it reads "3 records"; any
            // answer but Yes leaves the grid and the table untouched.
            if (!DialogResult.Yes.Equals(MessageBox.Show($"You are about to delete {count} record{(count > 1 ? "s" : "")}. Confirm?", "Confirm action", MessageBoxButtons.YesNo)))
            {
                return;
            }

            // The flag keeps RowLeave from writing while rows are removed and the current row
            // moves. It is cleared after the loop even when an exception was swallowed.
            dataRowSuspendUpdate = true;

            try
            {
                foreach (DataGridViewRow row in dataGridResult.SelectedRows)
                {
                    if (dataGridResult.Rows[row.Index].IsNewRow)
                    {
                        continue;
                    }

                    if (!DataGridUtils.DeleteRecordInDB(sc, listResults[showingResults].editionFullyTable, dataGridResult.Rows[row.Index], dataGridResult.Columns, out errorMessage))
                    {
                        MessageBox.Show("Error deleting from table " + listResults[showingResults].editionFullyTable + ": " + errorMessage, "Error");
                        // The first failed delete shows its error and stops the loop; rows already
                        // deleted stay removed, and the remaining selected rows stay in the grid.
                        break;
                    }

                    // A row leaves the grid only after DeleteRecordInDB has reported success for
                    // it.
                    dataGridResult.Rows.RemoveAt(row.Index);
                }
            }
            catch (Exception) { }

            dataRowSuspendUpdate = false;
        }

        private void dataGridResult_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            try
            {
                // Interestingly, this event occurs twice. Control this from displaying the error twice //

                if (!dataRowErrorDisplayed && buttonEdit.Checked)
                {
                    MessageBox.Show($"Invalid data for column {dataGridResult.Columns[e.ColumnIndex].HeaderText}.\nPress <ESC> to restore the previous value.", "Error");
                }

                // The flag flips on every call, so when the event arrives twice for one error the
                // message box appears on the first call and is skipped on the second. Outside edit
                // mode no box is shown, but the flag still flips.
                dataRowErrorDisplayed = !dataRowErrorDisplayed;

                e.Cancel = true;
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Splits the name on dots and walks tvOriginal by node keys for database, schema, folder
        /// and table. A name with fewer than three parts throws inside the try, which makes the
        /// method return false.
        /// </summary>
        private bool TableExistsInTree(string fullyQualifiedTable)
        {
            try
            {
                string[] parts = fullyQualifiedTable.Split('.');
                if (!tvOriginal.Nodes.ContainsKey(parts[0])) { return false; }
                if (!tvOriginal.Nodes[parts[0]].Nodes.ContainsKey(parts[1])) { return false; }
                if (!tvOriginal.Nodes[parts[0]].Nodes[parts[1]].Nodes.ContainsKey("Tables")) { return false; }
                if (!tvOriginal.Nodes[parts[0]].Nodes[parts[1]].Nodes["TABLES"].Nodes.ContainsKey(parts[2])) { return false; }
                return true;
            }
            catch (Exception) { }

            return false;
        }

        /// <summary>
        /// The table name joins the selected node's text with the texts of its grandparent and
        /// great-grandparent. This expects a table node inside a folder, inside a schema, inside a
        /// database; any other shape throws and the whole click is swallowed.
        /// </summary>
        private void editData_Click(object sender, EventArgs e)
        {
            string table = "";

            try
            {
                table = dbTreeView.SelectedNode.Parent.Parent.Parent.Text + "." + dbTreeView.SelectedNode.Parent.Parent.Text + "." + dbTreeView.SelectedNode.Text;
                // The query reads at most 1000 rows and goes into an empty SQL window. Field
                // autocomplete for the table loads on a worker task and is not awaited.
                string sql = "select top 1000 * from " + table + ";";
                PushSQLToEmptyWindow(sql);

                Task.Run(() => { AutoCompleteFieldsForObject(table); });

                // The database and schema combos are set to the table's own location before the
                // query runs.
                comboDB.Text = dbTreeView.SelectedNode.Parent.Parent.Parent.Text;
                comboSchema.Text = dbTreeView.SelectedNode.Parent.Parent.Text;

                tabControl.SelectTab(tabSQL);
                buttonExecute_Click(sender, e);

                // Checked is set before buttonEdit_Click is called, so the user still sees the
                // edit-mode warning; declining it unchecks the button again.
                buttonEdit.Checked = true;
                buttonEdit_Click(sender, e);
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Any ERD info shape is removed before the scan dialog opens. The dialog is modal and is
        /// disposed once it closes.
        /// </summary>
        private void buttonScanModel_Click(object sender, EventArgs e)
        {
            RemoveERDInfo();

            // The dialog receives the connection values, the ERD diagram and its view, the
            // database and schema combos, tvOriginal, the font and the image list, so it can work
            // on these shared form objects.
            FormScanModel frm = new FormScanModel(myConnectionString, sc, diagramERD, diagramViewERD, comboDB, comboSchema, tvOriginal, Font, imageList, myLicenseStatus.BlobSasScannedImagesReadKey);
            frm.StartPosition = FormStartPosition.CenterParent;
            frm.ShowDialog();
            frm.Dispose();
        }

        /// <summary>
        /// A selected database node presets the database combo, and a selected schema node presets
        /// both combos. Other node kinds, or an exception while reading the tag, leave the combos
        /// as they are, and the scan dialog still opens.
        /// </summary>
        private void ScanDataModel_Click(object sender, EventArgs e)
        {
            try
            {
                if (dbTreeView.SelectedNode == null)
                {
                    return;
                }

                // The tag first goes through Utils.RemoveMetadata, and only the exact results
                // .DATABASE and .SCHEMA are matched.
                switch (Utils.RemoveMetadata(dbTreeView.SelectedNode.Tag.ToString()))
                {
                    case ".DATABASE":
                        comboDB.Text = dbTreeView.SelectedNode.Text;
                        break;
                    case ".SCHEMA":
                        comboDB.Text = dbTreeView.SelectedNode.Parent.Text;
                        comboSchema.Text = dbTreeView.SelectedNode.Text;
                        break;
                }
            }
            catch (Exception) { }

            tabControl.SelectTab(tabDataModeler);
            buttonScanModel_Click(sender, e);
        }

        private void labelQueryStatus_Click(object sender, EventArgs e)
        {

        }

        private void comboQueryStatus_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// The comparison with ACCOUNT_USAGE is exact and case-sensitive. In that mode the account
        /// group replaces the pre-filter group and the run button moves to the pre-filter group's
        /// left edge; otherwise it lines up with the warehouse credits group. The explanatory
        /// message is skipped while loadingIsHappening is set.
        /// </summary>
        private void comboQueryHistorySource_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (comboQueryHistorySource.Text.Equals("ACCOUNT_USAGE"))
            {
                groupAccount.Visible = true;
                groupPreFilters.Visible = false;
                buttonExecuteQueryHistory.Left = groupPreFilters.Left;
                if (!loadingIsHappening) { MessageBox.Show("Query History from ACCOUNT_USAGE schema contains 365 days of queries. Querying this schema may require additional permissions and it's a bit slower."); }
            }
            else
            {
                groupAccount.Visible = false;
                groupPreFilters.Visible = true;
                buttonExecuteQueryHistory.Left = groupWarehouseCredits.Left;
                if (!loadingIsHappening) { MessageBox.Show("Query History from INFORMATION_SCHEMA contains 7 days of queries. Querying this schema is a bit faster and usually it doesn't require special permissions."); }
            }
        }

        /// <summary>
        /// The other run buttons are disabled and cancel is enabled for the whole run, and earlier
        /// results are cleared first.
        /// </summary>
        private void buttonExecuteHistory_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            buttonExecute.Enabled = false;
            buttonExecuteBuilder.Enabled = false;
            buttonExecuteHistory.Enabled = false;
            buttonCancelHistory.Enabled = true;
            ClearResults();

            // Every input is read into locals on the UI thread before the worker task starts,
            // because ExecuteQueryHistory receives only these values and not the controls.
            string queryId = textHistoryQueryId.Text;
            // The SQL text filter goes through Utils.EscapeLiteral, and an empty box passes an
            // empty string.
            string queryText = !string.IsNullOrEmpty(textHistorySQL.Text) ? Utils.EscapeLiteral(textHistorySQL.Text) : "";
            string database = comboHistoryDB.Text;
            string schema = comboHistorySchema.Text;
            string queryType = comboHistoryQueryType.Text;
            string sessionId = textHistorySessionId.Text;
            string userName = textHistoryUser.Text;
            string roleName = comboHistoryRole.Text;
            string warehouseName = comboHistoryWarehouse.Text;
            string warehouseSize = comboHistoryWhSize.Text;
            string queryTag = textHistoryTag.Text;
            string executionStatus = comboHistoryStatus.Text;
            string duration = comboHistoryDuration.Text;
            string dateRange = comboHistoryDate.Text;
            bool fromAccountUsage = comboQueryHistorySource.Text.Equals("ACCOUNT_USAGE");
            bool caseSensitiveSqlText = checkHistoryCaseSensitive.Checked;

            DateTime endFrom = dateTimePickerFrom.Value;
            DateTime endTo = dateTimePickerTo.Value;

            bool enableWarehouseCosts = checkWarehouseCosts.Checked;
            bool convertBytes = checkConvertBytes.Checked;
            bool convertRows = checkConvertRows.Checked;
            bool convertTime = checkConvertTime.Checked;

            // The default is 1000 when the limit box is empty or not a number. Thousands
            // separators are stripped, so "5,000" becomes 5000.
            int rowsLimit = 1000;
            if (!int.TryParse(comboHistoryPrefilterLimit.Text.Replace(",", ""), out rowsLimit)) { rowsLimit = 1000; }

            long minSize = 0;
            // An empty byte box means a minimum of 0; otherwise Utils.GetSizeOfBytes turns the
            // text into a byte count.
            if (!string.IsNullOrEmpty(comboHistoryQueryBytes.Text)) { minSize = Utils.GetSizeOfBytes(comboHistoryQueryBytes.Text); }

            // A minimum that is not a number counts as 0, as an unreadable size does.
            int minRows = 0;
            if (!string.IsNullOrEmpty(comboHistoryRows.Text)) { int.TryParse(comboHistoryRows.Text.Replace(",", ""), out minRows); }

            Task task = Task.Run(() => { ExecuteQueryHistory(queryId, queryText, caseSensitiveSqlText, database, schema, queryType, sessionId, userName, roleName, warehouseName, warehouseSize, queryTag, minSize, minRows, executionStatus, duration, dateRange, rowsLimit, fromAccountUsage, endFrom, endTo, enableWarehouseCosts, convertBytes, convertRows, convertTime); });

            // The UI thread checks the task every 100 ms and pumps messages with DoEvents, so the
            // cancel button still responds while the query runs. The wait cursor is set again on
            // each pass.
            while (!task.IsCompleted)
            {
                Thread.Sleep(100);
                Application.DoEvents();
                Cursor.Current = Cursors.WaitCursor;
            }

            // The first result set is shown only when the run produced at least one.
            if (listResults.Count > 0)
            {
                ShowResult(0, false);
            }

            Cursor.Current = Cursors.Default;
            buttonExecute.Enabled = true;
            buttonExecuteBuilder.Enabled = true;
            buttonExecuteHistory.Enabled = true;
            buttonCancelHistory.Enabled = false;
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Sets cancelRequested on sc and then calls Cancel on sc.lastCommand; an exception from
        /// either step is swallowed.
        /// </summary>
        private void buttonCancelHistory_Click(object sender, EventArgs e)
        {
            try
            {
                sc.cancelRequested = true;
                sc.lastCommand.Cancel();
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Choosing a history database refills the schema list for it.
        /// </summary>
        private void comboHistoryDB_SelectedIndexChanged(object sender, EventArgs e)
        {
            FillComboHistorySchemas();
        }

        private void comboHistorySchema_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The chosen history schema is kept in lastSchemaHistory.
            lastSchemaHistory = comboHistorySchema.Text;
        }

        /// <summary>
        /// The run button beside the filters shares the main history execute handler.
        /// </summary>
        private void buttonExecuteQueryHistory_Click(object sender, EventArgs e)
        {
            buttonExecuteHistory_Click(sender, e);
        }

        /// <summary>
        /// The two pickers keep From no later than To: moving From past To pulls To forward to
        /// match. The assignment fires the other picker's handler, which then finds the range in
        /// order and stops.
        /// </summary>
        private void dateTimePickerFrom_ValueChanged(object sender, EventArgs e)
        {
            if (dateTimePickerTo.Value < dateTimePickerFrom.Value)
            {
                dateTimePickerTo.Value = dateTimePickerFrom.Value;
            }
        }

        /// <summary>
        /// Moving To before From pulls From back to the same value; the mirror handler then sees an
        /// ordered range and does nothing.
        /// </summary>
        private void dateTimePickerTo_ValueChanged(object sender, EventArgs e)
        {
            if (dateTimePickerTo.Value < dateTimePickerFrom.Value)
            {
                dateTimePickerFrom.Value = dateTimePickerTo.Value;
            }
        }

        private void comboHistoryQueryType_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Each typed character is upper-cased as it is entered into the query-type combo.
            e.KeyChar = Char.ToUpper(e.KeyChar);
        }

        private void buttonToggleResultsHistory_Click(object sender, EventArgs e)
        {
            ToggleSplitterResultsDistance();
        }

        /// <summary>
        /// Refused while a background operation runs. Otherwise the editor's selected text is taken
        /// as the object name and passed with an empty second argument.
        /// </summary>
        private void whereUsedList_Click(object sender, EventArgs e)
        {
            if (BackgroundIsRunning())
            {
                MessageBox.Show("A background operation is running. Creating the Where-used List is not possible at this moment.");
                return;
            }

            string objectName = sqlBox.SelectedText;
            CreateWhereUsedList(objectName, "");
        }


    }
}
