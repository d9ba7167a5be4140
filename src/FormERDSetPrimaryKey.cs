/*
 * Runs a dialog in one of two modes, picked by the constructor used and stored in isForVirtualPK,
 * which the load, OK, help and restore handlers all check. In table mode it lists a diagram table
 * node's columns with checkboxes set from the current primary key, and OK writes the chosen key
 * into the node's serialized metadata and redraws its column decorations. In column mode it shows
 * the caller's string list, where a leading "+" marks a selected column, and OK rewrites that same
 * list in place. The caller reads the result from listOriginalColumns after DialogResult.OK.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using MindFusion.Diagramming;
using System.Drawing;

namespace PelnoDor
{

    public partial class FormERDSetPrimaryKey : Form
    {
        TableNode tbl;
        ImageList imageList;
        Font font;
        bool isForVirtualPK;
        /// <summary>
        /// Index i matches list item i and, in table mode, table row i. Table mode fills it at load
        /// with each row's original column name. Column mode holds the caller's own list object.
        /// </summary>
        public List<String> listOriginalColumns = new List<String>();

        public FormERDSetPrimaryKey(TableNode tbl, ImageList imageList, Font font)
        {
            InitializeComponent();
            ConfigureDarkMode();
            this.tbl = tbl;
            this.imageList = imageList;
            this.font = font;
        }

        /// <summary>
        /// Keeps a reference to the caller's list, so the edits made by ProcessColumnSelection are
        /// visible to the caller.
        /// </summary>
        public FormERDSetPrimaryKey(List<String> listColumns)
        {
            InitializeComponent();
            ConfigureDarkMode();
            Text = "Select key for finding duplicates";
            isForVirtualPK = true;
            listOriginalColumns = listColumns;
        }

        private void FormERDSetPrimaryKey_Load(object sender, EventArgs e)
        {
            if (isForVirtualPK) {
                PopulateFromColumns();
            }
            else {
                PopulateFromTable();
            }
        }

        void PopulateFromColumns()
        {
            listFields.Items.Clear();
            buttonRestorePK.Enabled = false;
            foreach (String col in listOriginalColumns) {
                var item = new ListViewItem();
                // The "+" is stripped for display and turned into a check. For example,
                // ["+id","name"] shows id checked and name unchecked, and enables Restore PK.
                if (col.StartsWith("+")) {
                    item.Checked = true;
                    item.Text = col.Substring(1);
                    buttonRestorePK.Enabled = true;
                }
                else {
                    item.Text = col;
                }
                listFields.Items.Add(item);
            }
        }

        void PopulateFromTable()
        {
            buttonRestorePK.Visible = false;
            // Each row's column metadata is read from the tag of cell (0, i). The item shows the
            // latest column name, but the PK test uses the original name.
            TableNodeMetadata tnm = new TableNodeMetadata(tbl.Tag.ToString());
            for (int i = 0; i < tbl.Rows.Count; i++) {
                ErdColMetadata cmd = new ErdColMetadata(tbl[0, i].Tag.ToString());
                listOriginalColumns.Add(cmd.Column);
                var item = new ListViewItem();
                item.Text = cmd.GetLatestColumn();
                item.Checked = tnm.IsColumnPK(listOriginalColumns[i], false);
                listFields.Items.Add(item);
            }
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            if (isForVirtualPK) {
                ProcessColumnSelection();
            }
            else {
                ProcessPrimaryKeySelection();
            }
        }

        void ProcessColumnSelection()
        {
            // DialogResult is left unset here, so the dialog stays open.
            if (CountChecked() == 0) {
                MessageBox.Show("No columns selected. Please select at least one column or click Cancel.", "Error");
                return;
            }
            for (int i = 0; i < listFields.Items.Count; i++) {
                if (listFields.Items[i].Checked) {
                    // Writes the same "+" format that PopulateFromColumns reads, so the list can
                    // be passed back into this dialog.
                    listOriginalColumns[i] = "+" + listFields.Items[i].Text;
                }
                else {
                    listOriginalColumns[i] = listFields.Items[i].Text;
                }
            }
            DialogResult = DialogResult.OK;
        }

        void ProcessPrimaryKeySelection()
        {
            TableNodeMetadata tnm = new TableNodeMetadata(tbl.Tag.ToString());
            Boolean IsPKChanged = false;
            List<String> checkedCols = new List<String>();
            for (int i = 0; i < tbl.Rows.Count; i++) {
                ErdColMetadata cmd = new ErdColMetadata(tbl[0, i].Tag.ToString());
                // A checkbox that differs from the current key counts as a change only when the
                // existing constraint is not flagged for logical deletion.
                if (!tnm.PKConstraint.LogicalDeletion) {
                    if (listFields.Items[i].Checked != tnm.PKConstraint.ListPK.Contains(listOriginalColumns[i])) { IsPKChanged = true; }
                }
                if (listFields.Items[i].Checked) { checkedCols.Add(listOriginalColumns[i]); }
                tbl[0, i].Tag = cmd.Serialize();
            }
            // For a non-logical table, the new key is staged in PKNewConstraint and PKConstraint
            // is left unchanged. The existing constraint name is reused; otherwise a name is built
            // from the table name with quotes removed, so "Orders" becomes Orders_PK.
            if (!tnm.Logical) {
                if (IsPKChanged) {
                    if (!String.IsNullOrEmpty(tnm.PKConstraint.ConstraintName)) {
                        tnm.PKNewConstraint.ConstraintName = tnm.PKConstraint.ConstraintName;
                    }
                    else {
                        tnm.PKNewConstraint.ConstraintName = tnm.GetTableName().Replace("\"", "") + "_PK";
                    }
                    // Set PKNewConstraint with the new PK constraint
                    tnm.PKNewConstraint.Logical = true;
                    tnm.PKNewConstraint.ListPK = checkedCols;
                    if (checkedCols.Count == 0) {
                        if (tnm.Logical) { tnm.PKConstraint.ListPK.Clear(); }
                        else { tnm.PKNewConstraint.LogicalDeletion = true; }
                    }
                }
                else {
                    // When nothing changed, any earlier staged constraint is replaced by an empty
                    // one.
                    tnm.PKNewConstraint = new TablePKConstraint();
                }
            }
            else {
                // A logical table has its key edited directly. An empty selection replaces it with
                // a fresh constraint.
                tnm.PKConstraint.ConstraintName = tnm.GetTableName().Replace("\"", "") + "_PK";
                tnm.PKConstraint.Logical = true;
                tnm.PKConstraint.ListPK = checkedCols;
                if (checkedCols.Count == 0) { tnm.PKConstraint = new TablePKConstraint(); }
            }
            // The metadata must be serialized into the tag before ApplyColumnDecoration runs, so
            // the decorations reflect the new key.
            tbl.Tag = tnm.Serialize();
            ErdBuilder.ApplyColumnDecoration(tbl, imageList, font);
            DialogResult = DialogResult.OK;
            Close();
        }

        private int CountChecked()
        {
            int count = 0;
            for (int i = 0; i < listFields.Items.Count; i++) {
                if (listFields.Items[i].Checked) { count++; }
            }
            return count;
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            Close();
        }
        private void FormERDSetPrimaryKey_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F1) {
                if (isForVirtualPK) {
                    Utils.InvokeHelp("tree.html");
                }
                else {
                    Utils.InvokeHelp("datamodelertab.html");
                }

            }
        }

        private void buttonRestorePK_Click(object sender, EventArgs e)
        {
            // Reloads the checkboxes from listOriginalColumns, discarding unsaved edits. In table
            // mode the button is hidden.
            if (isForVirtualPK) {
                PopulateFromColumns();
            }
        }

        /// <summary>
        /// Must run after InitializeComponent, because listFields does not exist before that.
        /// </summary>
        void ConfigureDarkMode()
        {
            if (FormMain.darkMode) {
                BackColor = Color.DarkGray;
                listFields.BackColor = Color.LightGray;
            }
        }
    }
}
