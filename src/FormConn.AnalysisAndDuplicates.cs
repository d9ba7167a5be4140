/*
 * Drives the connection form's data analysis tab and its duplicate primary key scan, plus smaller
 * handlers for ERD table actions, builder diagram export and keyboard shortcuts. Data analysis
 * moves from the database combo to the schema combo, the object combo, the column list, grouped
 * value counts and then sampled rows, each step refilling the next control from tvOriginal or from
 * a query. listAnalysisType stays index-aligned with comboDataObject's items, and the grid's value
 * columns follow the order of the selected column items. Queries run through Task.Run while the UI
 * thread polls with Application.DoEvents. Duplicate scans run on a worker with their own
 * connection.
 */
using AutocompleteMenuNS;
using LibGit2Sharp;
using MindFusion.Common;
using MindFusion.Diagramming;
using MindFusion.Diagramming.Export;
using System;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using static PelnoDor.DiagUtils;
using MindFusion.Diagramming.WinForms;

namespace PelnoDor
{
    #region PelnoDor - Connection Class
    public partial class FormConn : Form
    {
        /// <summary>
        /// Opens the DDL of the table under the last right-click. lastClickedPoint is in screen
        /// coordinates, so it is mapped to client and then to diagram coordinates before the hit
        /// test.
        /// </summary>
        private void erdEditDDL_Click(object sender, EventArgs e)
        {
            Point pClient = diagramViewERD.PointToClient(lastClickedPoint);
            PointF pDoc = diagramViewERD.ClientToDoc(pClient);

            DiagramNode n = diagramERD.GetNodeAt(pDoc);
            // The node is cast to TableNode, and its Tag string is parsed into TableNodeMetadata;
            // metadata marked Logical gets no DDL window.
            TableNodeMetadata tm = new TableNodeMetadata(((TableNode)n).Tag.ToString());
            if(!tm.Logical)
            {
                // A logical deletion, a logical primary key or a rename lives only in the diagram,
                // so the user is warned that the DDL will not show it and may cancel.
                if(tm.LogicalDeletion || tm.PKConstraint.Logical || !string.IsNullOrEmpty(tm.FullyQualifiedRename))
                {
                    if (MessageBox.Show("Changes made in the diagram will not be reflected in the DDL until you generate the script and run it.", "Information", MessageBoxButtons.OKCancel) == DialogResult.Cancel)
                    {
                        return;
                    }
                }
                OpenDDLForTableOrView(tm.FullyQualifiedName, "TABLE", true, true);
            }
        }

        /// <summary>
        /// Edits the table under the last right-click in a modal FormERDNewTable. After the dialog
        /// closes, links coming into the table are adjusted and the table's height is reduced,
        /// since the edit may have changed its rows.
        /// </summary>
        private void erdEditTable_Click(object sender, EventArgs e)
        {
            Point pClient = diagramViewERD.PointToClient(lastClickedPoint);
            PointF pDoc = diagramViewERD.ClientToDoc(pClient);

            TableNode n = (TableNode)diagramERD.GetNodeAt(pDoc);

            FormERDNewTable f = new FormERDNewTable(sc, diagramERD, diagramViewERD, comboDB, comboSchema, tvOriginal, this.Font, imageList, n)
            {
                StartPosition = FormStartPosition.CenterParent
            };
            f.ShowDialog();

            ErdBuilder.AdjustIncomingLinks(diagramERD, n);

            DiagUtils.DecreaseTableHeight(diagramViewERD, diagramERD, lastClickedPoint);
        }
        /// <summary>
        /// Exports the query builder diagram to a PDF file the user picks, then offers to open it.
        /// </summary>
        private void buttonPDFBuilder_Click(object sender, EventArgs e)
        {
            RemoveDiagramInfo();

            if (diagramControl.Nodes.Count == 0)
            {
                return;
            }

            // Shrinks the diagram to its items plus a 10-unit margin so the page holds no empty
            // area.
            diagramControl.ResizeToFitItems(10);
            try
            {
                saveScript.InitialDirectory = ApiUtils.GetDownloadFolderPath();
                saveScript.Filter = "Portable Document Format (*.pdf)|*.pdf";
                saveScript.FileName = "";
                saveScript.DefaultExt = "pdf";
                if (saveScript.ShowDialog() != DialogResult.OK || saveScript.FileName.Equals(""))
                    return;

                Cursor.Current = Cursors.WaitCursor;

                // In dark mode the diagram is reconfigured with true for the export and back with
                // false afterwards. The catch block makes the same reset, so a failed export also
                // returns the diagram to its dark setup.
                if (FormMain.darkMode)
                {
                    DiagUtils.ConfigureDarkDiagram(diagramControl, DiagUtils.DiagType.Builder, true);
                }
                PdfExporter exporter = new PdfExporter
                {
                    EnableBackground = false
                };
                exporter.Export(diagramControl, saveScript.FileName);

                if (FormMain.darkMode)
                {
                    DiagUtils.ConfigureDarkDiagram(diagramControl, DiagUtils.DiagType.Builder,false);
                }
            }
            catch (Exception ex)
            {
                if (FormMain.darkMode)
                {
                    DiagUtils.ConfigureDarkDiagram(diagramControl, DiagUtils.DiagType.Builder, false);
                }

                Cursor.Current = Cursors.Default;
                MessageBox.Show(ex.Message, "Error");
                return;
            }

            Cursor.Current = Cursors.Default;
            // The open prompt appears only if the file exists after the export.
            if (File.Exists(saveScript.FileName))
            {
                if (MessageBox.Show("Open PDF file with default viewer?", "Confirmation required", MessageBoxButtons.YesNo) != DialogResult.Yes)
                    return;
                Utils.OpenWithDesktop(saveScript.FileName);
            }
        }
        /// <summary>
        /// Copies the builder diagram as a bitmap. The diagram is fitted to its items and painted
        /// on white, plus the dark-mode switch, for the capture only; the old brush and mode are
        /// restored before the clipboard is set.
        /// </summary>
        private void copyToClipboardBuilder_Click(object sender, EventArgs e)
        {
            RemoveDiagramInfo();
            if (diagramControl.Nodes.Count == 0)
            {
                return;
            }
            MindFusion.Drawing.Brush oldBrush = diagramControl.BackBrush;
            diagramControl.ResizeToFitItems(10);
            diagramControl.BackBrush = new MindFusion.Drawing.SolidBrush(Color.White);

            if (FormMain.darkMode)
            {
                DiagUtils.ConfigureDarkDiagram(diagramControl, DiagUtils.DiagType.Builder, true);
            }

            System.Drawing.Bitmap b = diagramControl.CreateImage();

            if (FormMain.darkMode)
            {
                DiagUtils.ConfigureDarkDiagram(diagramControl, DiagUtils.DiagType.Builder, false);
            }

            diagramControl.BackBrush = oldBrush;
            // The image is not disposed: Mono's clipboard keeps this instance and reads it when pasted.
            Clipboard.SetImage(b);
            MessageBox.Show("Diagram copied to Clipboard.", "Information");
        }
        private void comboDataDB_SelectedIndexChanged(object sender, EventArgs e)
        {
            FillComboDataSchemas();
        }
        /// <summary>
        /// Refills the analysis schema combo from the child nodes of the chosen database in
        /// tvOriginal. It then reselects lastSchemaData if that schema is still listed, otherwise
        /// the first schema. Setting SelectedIndex raises comboDataSchema_SelectedIndexChanged,
        /// which reloads the objects and stores the new lastSchemaData.
        /// </summary>
        public void FillComboDataSchemas()
        {
            string currentSchemaData = lastSchemaData;
            bool lastSchemaDataExists = false;
            comboDataSchema.Items.Clear();

            foreach (TreeNode no in tvOriginal.Nodes[comboDataDB.Text].Nodes)
            {
                string schemaName = no.Text;
                comboDataSchema.Items.Add(schemaName);
                if(schemaName.Equals(currentSchemaData))
                {
                    lastSchemaDataExists = true;
                }
            }
            if (string.IsNullOrEmpty(currentSchemaData) || !lastSchemaDataExists)
            {
                if (comboDataSchema.Items.Count > 0)
                {
                    comboDataSchema.SelectedIndex = 0;

                }
            } else
            {
                comboDataSchema.Text = currentSchemaData;
            }
        }
        /// <summary>
        /// Works like FillComboDataSchemas for the history tab, with two differences: an empty
        /// database text clears the schema and stops, and a blank first item allows no schema. When
        /// the remembered schema is missing, index 0 selects that blank entry, not the first real
        /// schema.
        /// </summary>
        public void FillComboHistorySchemas()
        {
            string currentSchemaHistory = lastSchemaHistory;
            bool lastSchemaHistoryExists = false;
            comboHistorySchema.Items.Clear();
            if(string.IsNullOrEmpty(comboHistoryDB.Text))
            {
                comboHistorySchema.Text = "";
                return;
            }
            comboHistorySchema.Items.Add("");
            foreach (TreeNode no in tvOriginal.Nodes[comboHistoryDB.Text].Nodes)
            {
                string schemaName = no.Text;
                comboHistorySchema.Items.Add(schemaName);
                if (schemaName.Equals(currentSchemaHistory))
                {
                    lastSchemaHistoryExists = true;
                }
            }
            if (string.IsNullOrEmpty(currentSchemaHistory) || !lastSchemaHistoryExists)
            {
                if (comboHistorySchema.Items.Count > 0)
                {
                    comboHistorySchema.SelectedIndex = 0;

                }
            }
            else
            {
                comboHistorySchema.Text = currentSchemaHistory;
            }
        }
        /// <summary>
        /// Resets the analysis panel; the label's Tag holds the row count as a number next to its
        /// display text.
        /// </summary>
        private void ClearDataAnalysis()
        {
            labelNumberOfRows.Text = "Number of rows: 0";
            labelNumberOfRows.Tag = 0;
            listViewAnalysis.Items.Clear();
            labelDistinctValues.Text = "Distinct values: 0";
            dataGridAnalysis.Columns.Clear();
            dataGridAnalysis.Rows.Clear();
        }
        /// <summary>
        /// Rebuilds the object combo from the Tables and Views folders of the chosen schema. Each
        /// object's type, taken from its node Tag, goes into listAnalysisType at the same index as
        /// its name in comboDataObject, so ProcessDataAnalysis can look the type up by
        /// SelectedIndex.
        /// </summary>
        private void comboDataSchema_SelectedIndexChanged(object sender, EventArgs e)
        {
            ClearDataAnalysis();

            lastSchemaData = comboDataSchema.Text;

            comboDataObject.Items.Clear();
            comboDataObject.Text = "";
            listAnalysisType.Clear();
            foreach (TreeNode foldersNode in tvOriginal.Nodes[comboDataDB.Text].Nodes[comboDataSchema.Text].Nodes)
            {
                if (foldersNode.Text.Equals("Tables") || foldersNode.Text.Equals("Views"))
                {
                    foreach (TreeNode objectNode in foldersNode.Nodes)
                    {
                        string type = Utils.RemoveMetadata(objectNode.Tag.ToString());
                        listAnalysisType.Add(type);
                        comboDataObject.Items.Add(objectNode.Text);
                    }
                }
            }
        }
        private void comboDataObject_SelectedIndexChanged(object sender, EventArgs e)
        {
            ProcessDataAnalysis();
        }
        /// <summary>
        /// Loads the column list and row count for the chosen object. A table takes its count from
        /// the ROW_COUNT metadata; when that read fails, and for every view, a count query runs on
        /// a worker thread instead.
        /// </summary>
        private void ProcessDataAnalysis()
        {
            if (comboDataObject.Text.Equals(""))
                return;

            buttonExecuteAnalysis.Enabled = false;
            buttonCancelAnalysis.Enabled = true;
            // DoEvents lets the new button states paint before the column read blocks the UI
            // thread.
            Application.DoEvents();
            Cursor.Current = Cursors.WaitCursor;
            DataTable dt = sc.ReadColumns(comboDataDB.Text, comboDataSchema.Text, comboDataObject.Text);
            long numberOfRows = 0;
            string errorMessage = "";
            if (listAnalysisType[comboDataObject.SelectedIndex].Equals("TABLE"))
            {
                // Double quotes are stripped from the object name before the metadata lookup.
                DataTable dtt = sc.ReadMetadataForTable(comboDataDB.Text, comboDataSchema.Text, comboDataObject.Text.Replace("\"", ""));
                try
                {
                    // Throws if the metadata has no row or the value cannot be converted, which
                    // sends the table to the count query in the catch.
                    numberOfRows = Convert.ToInt64(dtt.Rows[0]["ROW_COUNT"]);
                }
                catch (Exception)
                {
                    // The name is built on the UI thread before Task.Run, so the worker never
                    // reads the combo boxes.
                    string localFullyQualifiedTable = comboDataDB.Text + "." + comboDataSchema.Text + "." + comboDataObject.Text;

                    // errorMessage is captured by the lambda and passed by ref, so a message set
                    // by GetCount is visible here once the task completes.
                    Task<long> tCount = Task.Run(() => sc.GetCount(localFullyQualifiedTable, ref errorMessage));
                    // Polls every 100 ms while pumping messages so the window repaints and the
                    // cancel button can be clicked; the wait cursor is set again after each pump.
                    while (!tCount.IsCompleted)
                    {
                        Thread.Sleep(100);
                        Application.DoEvents();
                        Cursor.Current = Cursors.WaitCursor;
                    }
                    if (!string.IsNullOrEmpty(errorMessage))
                    {
                        MessageBox.Show(errorMessage, "Error retrieving count");
                    }
                    numberOfRows = tCount.Result;
                }
            } else
            {
                string localFullyQualifiedView = comboDataDB.Text + "." + comboDataSchema.Text + "." + comboDataObject.Text;

                Task<long> tCount = Task.Run(() => sc.GetCount(localFullyQualifiedView, ref errorMessage));
                while (!tCount.IsCompleted)
                {
                    Thread.Sleep(100);
                    Application.DoEvents();
                    Cursor.Current = Cursors.WaitCursor;
                }
                numberOfRows = tCount.Result;
            }
            // Shown with thousands separators in the american culture, e.g. 1234567 as 1,234,567;
            // the Tag keeps the raw number.
            labelNumberOfRows.Text = "Number of rows: " + numberOfRows.ToString("N0", american);
            labelNumberOfRows.Tag = numberOfRows;

            listViewAnalysis.Items.Clear();
            // Each item holds the ordinal position as its text, then the name, data type and
            // nullability as subitems. Later code reads the name from SubItems[1] and the type
            // from SubItems[2], and uses the ordinal as a positional column reference.
            foreach (DataRow dr in dt.Rows)
            {
                ListViewItem item = new ListViewItem();
                item.Text = dr["ORDINAL_POSITION"].ToString();
                item.SubItems.Add(dr["COLUMN_NAME"].ToString());
                item.SubItems.Add(dr["DATA_TYPE"].ToString());
                item.SubItems.Add(dr["IS_NULLABLE"].ToString());
                listViewAnalysis.Items.Add(item);
            }
            labelDistinctValues.Text = "Distinct values: 0";
            dataGridAnalysis.Columns.Clear();
            dataGridAnalysis.Rows.Clear();

            Cursor.Current = Cursors.Default;
            buttonExecuteAnalysis.Enabled = true;
            buttonCancelAnalysis.Enabled = false;

            if (!string.IsNullOrEmpty(errorMessage))
            {
                MessageBox.Show("Query count could not be retrieved: " + errorMessage, "Error");
            }
        }
        /// <summary>
        /// Fills the distribution grid from a grouped result whose last column is the count. The
        /// grid gets one text column per value column, then a Count column and a progress
        /// Distribution column, so it has one more column than dt.
        /// </summary>
        private void ShowDataDistribution(DataTable dt)
        {
            dataGridAnalysis.Columns.Clear();
            dataGridAnalysis.Rows.Clear();

            dataGridAnalysis.EnableHeadersVisualStyles = false;

            if(FormMain.darkMode)
            {
                dataGridAnalysis.DefaultCellStyle.BackColor = ColorTranslator.FromHtml("#121212");
                dataGridAnalysis.DefaultCellStyle.ForeColor = ColorTranslator.FromHtml("#eeeeee");
                dataGridAnalysis.RowHeadersDefaultCellStyle.BackColor = Color.Black;
                dataGridAnalysis.ColumnHeadersDefaultCellStyle.BackColor = Color.Black;
                dataGridAnalysis.ColumnHeadersDefaultCellStyle.ForeColor = ColorTranslator.FromHtml("#eeeeee");
            } else
            {
                dataGridAnalysis.DefaultCellStyle.BackColor = Color.White;
                dataGridAnalysis.DefaultCellStyle.ForeColor = Color.Black;
                dataGridAnalysis.RowHeadersDefaultCellStyle.BackColor = SystemColors.Control;
                dataGridAnalysis.ColumnHeadersDefaultCellStyle.BackColor = SystemColors.Control;
                dataGridAnalysis.ColumnHeadersDefaultCellStyle.ForeColor = Color.Black;
            }

            // Stops one short of the last dt column, which holds the count and is shown in the
            // Count column instead.
            for (int i = 0; i < dt.Columns.Count - 1; i++)
            {
                DataGridViewTextBoxColumn c = new DataGridViewTextBoxColumn();
                c.HeaderText = dt.Columns[i].ColumnName;
                c.Width = 150;
                dataGridAnalysis.Columns.Add(c);
            }
            DataGridViewTextBoxColumn c1 = new DataGridViewTextBoxColumn();
            c1.HeaderText = "Count";
            c1.ValueType = typeof(long);
            c1.Width = 100;
            dataGridAnalysis.Columns.Add(c1);

            DataGridViewProgressColumn c2 = new DataGridViewProgressColumn();
            c2.HeaderText = "Distribution";
            c2.Width = 200;
            dataGridAnalysis.Columns.Add(c2);


            // The total is summed over the returned rows only, so under a distinct limit the
            // percentages are shares of the groups shown. If the sum fails, the total stays 0.
            long totalCount = 0;
            try
            {
                totalCount = Convert.ToInt64(dt.Compute("SUM(COUNT)", string.Empty));
            }
            catch (Exception)
            {
            }
            labelDistinctValues.Text = "Distinct values: " + dt.Rows.Count.ToString("N0", american);
            foreach (DataRow dr in dt.Rows)
            {
                long localCount = Convert.ToInt64(dr["COUNT"]);
                // Worked example: counts 30 and 10 give a total of 40, so the rows show 75 and 25.
                double percentage = Math.Round((100d * localCount) / totalCount, 2);

                dataGridAnalysis.Rows.Add();
                for (int i = 0; i < dt.Columns.Count - 1; i++)
                {
                    // Values become display text. The angle-bracket placeholders are read back by
                    // TriggerDataSampling to rebuild the filter and are sorted first by
                    // dataGridAnalysis_SortCompare, so their spellings must match in all three
                    // places.
                    object localValue = "";
                    if (dr[i] is System.DBNull)
                    {
                        localValue = "<null>";
                    } else if (dr[i].GetType() == typeof(string) && string.IsNullOrWhiteSpace(dr[i].ToString()))
                    {
                        // A whitespace-only string is shown by its length: 0 as <empty>, 1 as
                        // <space>, 3 as <3 spaces>.
                        int l = dr[i].ToString().Length;
                        if(l == 0)
                        {
                            localValue = "<empty>";
                        } else if(l == 1)
                        {
                            localValue = "<space>";
                        } else
                        {
                            localValue = string.Format("<{0} spaces>", l);
                        }
                    } else if (dr[i].GetType() == typeof(DateTime))
                    {
                        // Result column i matches selected item i because the query lists columns
                        // in selection order, so the item's data type picks the format. DATE drops
                        // the time, TIMESTAMP_NTZ drops the offset, and any other type keeps the
                        // offset.
                        if (listViewAnalysis.SelectedItems[i].SubItems[2].Text.Equals("DATE"))
                        {
                            localValue = string.Format("{0:yyyy-MM-dd}", (DateTime)dr[i]);
                        } else if (listViewAnalysis.SelectedItems[i].SubItems[2].Text.Equals("TIMESTAMP_NTZ"))
                        {
                            localValue = string.Format("{0:yyyy-MM-dd HH:mm:ss.fff}", (DateTime)dr[i]);
                        } else
                        {
                            localValue = string.Format("{0:yyyy-MM-dd HH:mm:ss.fff zzz}", (DateTime)dr[i]);
                        }
                    } else if (dr[i].GetType() == typeof(decimal))
                    {
                        // Numbers are written in the american culture so TriggerDataSampling can
                        // put them into SQL as they are and SortCompare can parse them back.
                        localValue = ((decimal)dr[i]).ToString(american);
                    } else if (dr[i].GetType() == typeof(double))
                    {
                        localValue = ((double)dr[i]).ToString(american);
                    } else
                    {
                        localValue = dr[i].ToString();
                    }
                    dataGridAnalysis[i, dataGridAnalysis.RowCount - 1].Value = localValue;
                }
                // The count goes in the column at index dt.Columns.Count - 1 and the percentage in
                // the next one, the progress column.
                dataGridAnalysis[dt.Columns.Count-1, dataGridAnalysis.RowCount - 1].Value = localCount;
                dataGridAnalysis[dt.Columns.Count, dataGridAnalysis.RowCount - 1].Value = percentage;
            }
            // With no current cell, the first check in TriggerDataSampling stops it until the user
            // picks a row.
            dataGridAnalysis.ClearSelection();
            dataGridAnalysis.CurrentCell = null;
        }

        /// <summary>
        /// Clicking the column that is already sorted flips its order; clicking any other column
        /// sorts by it ascending.
        /// </summary>
        private void listViewAnalysis_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            if (e.Column == lvwColumnSorter.SortColumn)
            {
                if (lvwColumnSorter.Order == SortOrder.Ascending)
                {
                    lvwColumnSorter.Order = SortOrder.Descending;
                }
                else
                {
                    lvwColumnSorter.Order = SortOrder.Ascending;
                }
            }
            else
            {
                lvwColumnSorter.SortColumn = e.Column;
                lvwColumnSorter.Order = SortOrder.Ascending;
            }
            listViewAnalysis.Sort();
        }

        /// <summary>
        /// Builds and runs a group-by query over the selected columns and shows the value
        /// distribution. For example, COL_A and MixedCase with a limit of 100 give: select COL_A,
        /// "MixedCase", count(1) as Count from DB.SCH.T group by COL_A, "MixedCase" order by
        /// count(1) desc limit 100.
        /// </summary>
        private void listViewAnalysis_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (listViewAnalysis.SelectedItems.Count == 0)
                return;

            buttonExecuteAnalysis.Enabled = false;
            buttonCancelAnalysis.Enabled = true;
            Application.DoEvents();
            Cursor.Current = Cursors.WaitCursor;

            string localFullyQualifiedTable = comboDataDB.Text + "." + comboDataSchema.Text + "." + comboDataObject.Text;

            DataTable dt = new DataTable();
            string query = "select ";
            string groupByColumns = "";

            for (int i = 0; i < listViewAnalysis.SelectedItems.Count; i++)
            {
                string columnName = listViewAnalysis.SelectedItems[i].SubItems[1].Text;
                // Names that are not all upper case are wrapped in double quotes so the server
                // keeps their case; all-upper names and names ReadColumns already quoted are left
                // as they are.
                if(!columnName.Equals(columnName.ToUpper()) && !columnName.StartsWith("\""))
                {
                    columnName = "\"" + columnName + "\"";
                }
                query += columnName + ", ";
                // The comma is left off after the last column so the group by list ends cleanly.
                groupByColumns += columnName + ((i < listViewAnalysis.SelectedItems.Count - 1) ? ", " : "");
            }

            // count(1) is the last select item, which ShowDataDistribution relies on; the limit
            // text is taken as it stands from comboDataDistinctLimit.
            query += "count(1) as Count from " + localFullyQualifiedTable + " group by " + groupByColumns + " order by count(1) desc limit " + comboDataDistinctLimit.Text;

            Task<QueryResult> tQueryResult = Task.Run(() => sc.ExecuteQuery(query));
            while (!tQueryResult.IsCompleted)
            {
                Thread.Sleep(100);
                Application.DoEvents();
                Cursor.Current = Cursors.WaitCursor;
            }
            qrDataAnalysis = tQueryResult.Result;

            // On error the buttons and cursor are restored before the message, so the panel stays
            // usable.
            if (!string.IsNullOrEmpty(qrDataAnalysis.exceptionMessage))
            {
                this.buttonExecuteAnalysis.Enabled = true;
                this.buttonCancelAnalysis.Enabled = false;
                Cursor.Current = Cursors.Default;
                MessageBox.Show(qrDataAnalysis.exceptionMessage, "Error");
                return;
            }

            ShowDataDistribution(qrDataAnalysis.dt);

            this.buttonExecuteAnalysis.Enabled = true;
            this.buttonCancelAnalysis.Enabled = false;
            Cursor.Current = Cursors.Default;
        }
        /// <summary>
        /// Loads up to 1000 rows of the object that match the values in the selected distribution
        /// row into the results area. It stops when there is no current cell, no selected row or an
        /// empty first cell.
        /// </summary>
        private void TriggerDataSampling()
        {
            if (dataGridAnalysis.CurrentCell == null)
                return;
            if (dataGridAnalysis.SelectedRows.Count == 0)
                return;
            if (dataGridAnalysis.SelectedRows[0].Cells[0].Value == null)
                return;

            buttonExecuteAnalysis.Enabled = false;
            buttonCancelAnalysis.Enabled = true;
            Application.DoEvents();
            Cursor.Current = Cursors.WaitCursor;

            ClearResults();
            string localFullyQualifiedTable = comboDataDB.Text + "." + comboDataSchema.Text + "." + comboDataObject.Text;

            string query = "select * from " + localFullyQualifiedTable + " where ";

            // Each selected column becomes one filter. Placeholders map back to SQL: <null> to is
            // null, <empty> to = '', <space> to = ' ', and <3 spaces> to a literal of three
            // spaces, the number taken from between < and the first space.
            for (int i = 0; i < listViewAnalysis.SelectedItems.Count; i++)
            {
                string localValue = dataGridAnalysis.SelectedRows[0].Cells[i].Value.ToString();
                if (localValue.Equals("<null>"))
                {
                    localValue = "is null";
                }
                else if (localValue.Equals("<empty>"))
                {
                    localValue = "= ''";
                }
                else if (localValue.Equals("<space>"))
                {
                    localValue = "= ' '";
                }
                else if (localValue.StartsWith("<") && localValue.EndsWith("spaces>"))
                {
                    localValue = "= '" + "".PadLeft(Convert.ToInt32(localValue.Substring(1, localValue.IndexOf(" ") - 1)), ' ') + "'";
                }
                else if (!listViewAnalysis.SelectedItems[i].SubItems[2].Text.Equals("NUMBER") && !listViewAnalysis.SelectedItems[i].SubItems[2].Text.Equals("FLOAT"))
                {
                    localValue = "= '" + localValue.Replace("\\", "\\\\").Replace("'", "''") + "'";
                }
                else
                {
                    localValue = "= " + localValue;
                }
                // Columns are referenced by ordinal position ($1, $2 and so on) from the item's
                // text, so names need no quoting; filters are joined with AND.
                query += "$" + listViewAnalysis.SelectedItems[i].Text + " " + localValue + ((i < listViewAnalysis.SelectedItems.Count - 1) ? " AND " : " ");
            }
            query += "limit 1000";

            // The database and schema come from the SQL tab's combos and are read on the UI thread
            // before the worker starts.
            string localDB = comboDB.Text;
            string localSchema = comboSchema.Text;
            Task tAnalysis = Task.Run(() => ExecuteQuery(query, localDB, localSchema));
            while (!tAnalysis.IsCompleted)
            {
                Thread.Sleep(100);
                Application.DoEvents();
                Cursor.Current = Cursors.WaitCursor;
            }
            // ExecuteQuery fills listResults; the first result is shown if any came back.
            if (listResults.Count > 0)
            {
                ShowResult(0, false);
            }

            Cursor.Current = Cursors.Default;
            buttonExecuteAnalysis.Enabled = true;
            buttonCancelAnalysis.Enabled = false;
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Sets the connection's cancel flag and cancels its last command; any exception from
        /// either step is ignored.
        /// </summary>
        private void buttonCancelAnalysis_Click(object sender, EventArgs e)
        {
            try
            {
                sc.cancelRequested = true;
                sc.lastCommand.Cancel();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// dragTag describes the item being dragged. Only a table or view that carries text gets
        /// the Move effect, which allows the drop.
        /// </summary>
        private void listViewAnalysis_DragEnter(object sender, DragEventArgs e)
        { 
            if (!dragTag.Equals("TABLE") && !dragTag.Equals("VIEW"))
                return;

            if (e.Data.GetDataPresent(DataFormats.Text))
            {
                e.Effect = DragDropEffects.Move;
            }
        }

        /// <summary>
        /// Expects the dropped text as database.schema.object, e.g. DB.SALES.ORDERS, and puts the
        /// three parts into the combos.
        /// </summary>
        private void listViewAnalysis_DragDrop(object sender, DragEventArgs e)
        {
            string data = e.Data.GetData(DataFormats.Text).ToString();
            string[] namePieces = data.Split('.');
            comboDataDB.Text = namePieces[0];
            comboDataSchema.Text = namePieces[1];
            comboDataObject.Text = namePieces[2];
        }

        /// <summary>
        /// The selected tree node is taken as an object under a folder, so its grandparent gives
        /// the schema and its great-grandparent the database.
        /// </summary>
        private void OpenDataAnalysis_Click(object sender, EventArgs e)
        {
            tabControl.SelectTab(tabDataAnalysis);
            comboDataDB.Text = dbTreeView.SelectedNode.Parent.Parent.Parent.Text;
            comboDataSchema.Text = dbTreeView.SelectedNode.Parent.Parent.Text;
            // The object list is read again from the tree, which a scan may have filled since the
            // schema was picked.
            comboDataSchema_SelectedIndexChanged(sender, e);
            comboDataObject.Text = dbTreeView.SelectedNode.Text;
        }

        private void dataGridAnalysis_SelectionChanged(object sender, EventArgs e)
        {
            TriggerDataSampling();
        }

        /// <summary>
        /// Orders only the value columns; Count and Distribution, at or past the selected-column
        /// count, use the default compare. Placeholders sort before any real value and among
        /// themselves as strings. NUMBER and FLOAT compare as doubles, and other types leave
        /// Handled false so the default compare applies.
        /// </summary>
        private void dataGridAnalysis_SortCompare(object sender, DataGridViewSortCompareEventArgs e)
        {
            if (e.Column.Index >= listViewAnalysis.SelectedItems.Count)
            {
                return;
            }

            if(e.CellValue1.ToString().StartsWith("<") && !e.CellValue2.ToString().StartsWith("<"))
            {
                e.SortResult = -1;
                e.Handled = true;
                return;
            }

            if (!e.CellValue1.ToString().StartsWith("<") && e.CellValue2.ToString().StartsWith("<"))
            {
                e.SortResult = 1;
                e.Handled = true;
                return;
            }

            if (e.CellValue1.ToString().StartsWith("<") && e.CellValue2.ToString().StartsWith("<"))
            {
                e.SortResult = string.Compare(e.CellValue1.ToString(), e.CellValue2.ToString());
                e.Handled = true;
                return;
            }

            if (listViewAnalysis.SelectedItems[e.Column.Index].SubItems[2].Text.Equals("NUMBER") || listViewAnalysis.SelectedItems[e.Column.Index].SubItems[2].Text.Equals("FLOAT"))
            {
                double value1;
                double value2;
                // The values are written in US format; a value that fails to parse counts as 0 for
                // ordering.
                double.TryParse(e.CellValue1.ToString(), System.Globalization.NumberStyles.Float | System.Globalization.NumberStyles.AllowThousands, american, out value1);
                double.TryParse(e.CellValue2.ToString(), System.Globalization.NumberStyles.Float | System.Globalization.NumberStyles.AllowThousands, american, out value2);
                e.SortResult = value1.CompareTo(value2);
                e.Handled = true;
            }
        }

        private void CopySQL_Click(object sender, EventArgs e)
        {
            Clipboard.SetText(sqlBox.SelectedText);
        }

        private void PasteSQL_Click(object sender, EventArgs e)
        {
            sqlBox.Paste();
        }

        private void timerBackground_Tick(object sender, EventArgs e)
        {
            RefreshPendingSchemas();
            RemoveDataRowResults();
        }
        private void buttonToggleResultsSQL_Click(object sender, EventArgs e)
        {
            ToggleSplitterResultsDistance();
        }
        private void toggleResultsBuilder_Click(object sender, EventArgs e)
        {
            ToggleSplitterResultsDistance();
        }
        private void sqlBox_KeyDown(object sender, KeyEventArgs e)
        {
        }
        /// <summary>
        /// Ctrl+Enter and F5 run the execute action of the SQL, query builder or history tab, and
        /// on other tabs fall through. Ctrl+R toggles the results splitter on every tab but the
        /// data modeler. Returning true marks the key as handled.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == (Keys.Control | Keys.Enter) || keyData == Keys.F5)
            {
                if(tabControl.SelectedTab == tabSQL)
                {
                    buttonExecute_Click(null, null);
                    return true;
                } else if(tabControl.SelectedTab == tabQueryBuilder)
                {
                    buttonExecuteBuilder_Click(null, null);
                    return true;
                } else if(tabControl.SelectedTab == tabHistory)
                {
                    buttonExecuteHistory_Click(null, null);
                    return true;
                }
            }
            if(tabControl.SelectedTab != tabDataModeler)
            {
                if (keyData == (Keys.Control | Keys.R))
                {
                    ToggleSplitterResultsDistance();
                    return true;
                }
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }
        /// <summary>
        /// Starts the duplicate primary key scan for a schema node, using its Tables child, or for
        /// a Tables folder node; any other node does nothing. The scan runs on a worker thread and
        /// is refused while another background job runs.
        /// </summary>
        private void FindDuplicates_Click(object sender, EventArgs e)
        {

            if (BackgroundIsRunning())
            {
                MessageBox.Show("A background operation is running. Finding duplicates is not possible at this moment.");
                return;
            }

            string text = Utils.RemoveMetadata(dbTreeView.SelectedNode.Tag.ToString());

            TreeNode folder = null;
            if (text.Equals(".SCHEMA"))
            {
                folder = dbTreeView.SelectedNode.Nodes["Tables"];
            } else if (text.Equals(".TABLES"))
            {
                folder = dbTreeView.SelectedNode;
            }
            if (folder == null)
                return;

            Task.Run(() => FindDuplicatesInBackground(folder));
        }
        /// <summary>
        /// Checks each table in the folder for duplicate primary keys and reports through
        /// ShowDuplicates. folder.Parent is the schema node and folder.Parent.Parent the database
        /// node.
        /// </summary>
        private void FindDuplicatesInBackground(TreeNode folder)
        {
            // Marks a background job as running and clears any earlier cancel request before the
            // scan starts.
            BackgroundIsRunning(true);

            BackgroundCancelRequested(false);

            // A separate connection is opened with the current role and database; if either cannot
            // be set the scan ends and frees the background flag.
            SnowflakeConnection localConnection = new SnowflakeConnection(myConnectionString.GetConnectionString(myLicenseStatus), globalTimeout);
            if (!localConnection.UseRole(currentRole) || !localConnection.UseDatabase(folder.Parent.Parent.Text))
            {
                localConnection.Disconnect();
                SetNothingIsRunning();
                return;
            }
            string result = "";
            string errorMessage = "";
            int l = folder.Nodes.Count;
            int dupes = 0;
            string localDatabase = folder.Parent.Parent.Text;
            string localSchema = folder.Parent.Text;

            for (int i = 0; i < folder.Nodes.Count; i++)
            {
                string localFullyQualifiedTable = localDatabase + "." + localSchema + "." + folder.Nodes[i].Text;
                // SetProgressStatus shows progress as i of l; a false result ends the loop, and
                // the report then covers only the tables already scanned.
                bool proceed = SetProgressStatus(i, l, "Scanning for duplicate Primary Keys in table " + localFullyQualifiedTable);
                Application.DoEvents();
                if (!proceed)
                {
                    break;
                }
                ParsedTable myTable = new ParsedTable();
                errorMessage = "";
                // An empty return means no duplicates. errorMessage is reset first so each table
                // reports only its own error.
                string duplicatesInTable = SQLFunctions.FindDuplicatesForTable(localConnection, localFullyQualifiedTable, ref myTable, ref errorMessage);
                if(!duplicatesInTable.Equals(""))
                {
                    dupes++;

                    // Names are padded to 30 characters so the results line up, e.g. ORDERS
                    // followed by 24 spaces.
                    result = result + $"    --> Table {folder.Nodes[i].Text.PadRight(30)} --> " + duplicatesInTable;
                }
                else if (!errorMessage.Equals(""))
                {
                    // A table that could not be checked is listed with the reason, on one line.
                    result = result + $"    --> Table {folder.Nodes[i].Text.PadRight(30)} --> " + Utils.CompressText(errorMessage) + Environment.NewLine;
                }
            }

            // Progress is cleared and the running flag released before the report, so a new job
            // can start.
            SetProgressStatus(0, 0, "");
            SetNothingIsRunning();

            // A table that failed the check also makes result non-empty, so the report is shown
            // even when dupes is 0.
            if (dupes == 0 && result.Equals(""))
            {
                MessageBox.Show($"No Primary Key duplicates found for tables under database {folder.Parent.Parent.Text} and schema {folder.Parent.Text}.");
                return;
            }

            // ShowDuplicates works on controls, so it runs on the UI thread through BeginInvoke;
            // EndInvoke makes this worker wait until it has finished.
            IAsyncResult iar = this.dbTreeView.BeginInvoke(new MyDelegateSQL(this.ShowDuplicates), new object[] { result, localDatabase, localSchema, dupes });
            dbTreeView.EndInvoke(iar);
        }
        /// <summary>
        /// Runs the same scan as FindDuplicatesInBackground, but for each table with duplicates it
        /// also scripts a de-duplication numbered by the running dupes count. The joined script
        /// goes to ShowDeDupeScript.
        /// </summary>
        private void MassiveDeDupeInBackground(TreeNode folder)
        {
            BackgroundIsRunning(true);

            BackgroundCancelRequested(false);

            SnowflakeConnection localConnection = new SnowflakeConnection(myConnectionString.GetConnectionString(myLicenseStatus), globalTimeout);
            if (!localConnection.UseRole(currentRole) || !localConnection.UseDatabase(folder.Parent.Parent.Text))
            {
                localConnection.Disconnect();
                SetNothingIsRunning();
                return;
            }
            string result = "";
            string errorMessage = "";
            int l = folder.Nodes.Count;
            int dupes = 0;
            string localDatabase = folder.Parent.Parent.Text;
            string localSchema = folder.Parent.Text;

            for (int i = 0; i < folder.Nodes.Count; i++)
            {
                string localFullyQualifiedTable = localDatabase + "." + localSchema + "." + folder.Nodes[i].Text;
                bool proceed = SetProgressStatus(i, l, "Scanning for duplicate PKs and scripting de-dupe for table " + localFullyQualifiedTable);
                Application.DoEvents();
                if (!proceed)
                {
                    break;
                }
                ParsedTable myTable = new ParsedTable();
                errorMessage = "";
                string duplicatesInTable = SQLFunctions.FindDuplicatesForTable(localConnection, localFullyQualifiedTable, ref myTable, ref errorMessage);
                if (!duplicatesInTable.Equals(""))
                {
                    dupes++;
                    // errorMessage can be set by either FindDuplicatesForTable or
                    // ScriptDeduplicate. The check below is not an else, so one table can give
                    // both a script and an error note.
                    string deDupe = SQLFunctions.ScriptDeduplicate(localConnection, localFullyQualifiedTable, false, myTable, ref errorMessage, dupes);
                    result += deDupe;
                }
                // A table that could not be checked or scripted gets a comment with the reason.
                if (!errorMessage.Equals(""))
                {
                    // The error is written as a SQL comment, so the script text stays runnable as
                    // a whole.
                    result += "-- ***** Table " + localFullyQualifiedTable + " was not scripted: " + Utils.CompressText(errorMessage) + Environment.NewLine + Environment.NewLine;
                }
            }
            SetProgressStatus(0, 0, "");
            SetNothingIsRunning();

            if (dupes == 0 && result.Equals(""))
            {
                MessageBox.Show($"No Primary Key duplicates found for tables under database {folder.Parent.Parent.Text} and schema {folder.Parent.Text}.");
                return;
            }

            IAsyncResult iar = this.dbTreeView.BeginInvoke(new MyDelegateSQL(this.ShowDeDupeScript), new object[] { result, localDatabase, localSchema, dupes });
            dbTreeView.EndInvoke(iar);
        }
        /// <summary>
        /// Builds the report as SQL comments: a header naming the database and schema, the
        /// per-table lines, which start with --&gt; after their indent, and the table count. The
        /// text goes to an empty SQL window and the SQL tab is brought forward.
        /// </summary>
        private void ShowDuplicates(string result, string database, string schema, int tableCount)
        {
            string msg = "-- Duplicate Primary Keys found in database " + database + " and schema " + schema + ":" + Environment.NewLine + Environment.NewLine;
            msg = msg + result + Environment.NewLine;
            msg += "-- Total tables found with duplicate Primary Keys: " + tableCount.ToString() + Environment.NewLine;
            PushSQLToEmptyWindow(msg);
            tabControl.SelectTab(tabSQL);
        }
    }
    #endregion
}
