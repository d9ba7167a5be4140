using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using MindFusion.Diagramming;

namespace PelnoDor
{
    /// <summary>
    /// Details of a new link on the data model: pairs each key column of the destination table
    /// with a column of the origin table. On OK the pairs are stored as a foreign key of the
    /// origin table (its metadata in Tag); on Cancel the caller drops the link.
    /// </summary>
    public partial class FormERDLinkDetails : Form
    {
        TableNode origin;
        TableNode destination;

        public FormERDLinkDetails(TableNode origin, TableNode destination)
        {
            InitializeComponent();
            this.origin = origin;
            this.destination = destination;
            if (FormMain.darkMode)
            {
                BackColor = Color.DarkGray;
                gridColumns.BackgroundColor = Color.LightGray;
            }
        }

        private void FormERDLinkDetails_Load(object sender, EventArgs e)
        {
            TableNodeMetadata originMeta = new TableNodeMetadata(origin.Tag.ToString());
            TableNodeMetadata destMeta = new TableNodeMetadata(destination.Tag.ToString());
            labelTables.Text = originMeta.GetTableName() + "  ->  " + destMeta.GetTableName();
            textName.Text = originMeta.GetTableName().Replace("\"", "") + "_" + destMeta.GetTableName().Replace("\"", "") + "_FK";

            List<string> originColumns = ReadColumns(origin);
            List<string> destColumns = ReadColumns(destination);
            columnOrigin.Items.Add("");
            foreach (string c in originColumns)
                columnOrigin.Items.Add(c);

            // The destination's key columns are offered; a table without a key offers all its
            // columns. A column of the same name in the origin is proposed.
            List<string> keys = destColumns.FindAll(c => destMeta.IsColumnPK(c));
            if (keys.Count == 0)
                keys = destColumns;
            foreach (string key in keys)
                gridColumns.Rows.Add(key, originColumns.Contains(key) ? key : "");
        }

        private static List<string> ReadColumns(TableNode table)
        {
            List<string> columns = new List<string>();
            for (int i = 0; i < table.Rows.Count; i++)
                columns.Add(new ErdColMetadata(table[0, i].Tag.ToString()).Column);
            return columns;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            gridColumns.EndEdit();
            TableNodeMetadata originMeta = new TableNodeMetadata(origin.Tag.ToString());
            TableNodeMetadata destMeta = new TableNodeMetadata(destination.Tag.ToString());

            TableFKConstraint fk = new TableFKConstraint();
            fk.ConstraintName = textName.Text.Trim();
            fk.DestTable = destMeta.FullyQualifiedName;
            fk.Logical = true;
            foreach (DataGridViewRow row in gridColumns.Rows)
            {
                string originColumn = Convert.ToString(row.Cells[1].Value);
                if (String.IsNullOrEmpty(originColumn))
                    continue;
                TableRelationship rel = new TableRelationship();
                rel.OriginColumn = originColumn;
                rel.DestColumn = Convert.ToString(row.Cells[0].Value);
                fk.Relationships.Add(rel);
            }
            if (fk.Relationships.Count == 0 || String.IsNullOrEmpty(fk.ConstraintName))
            {
                MessageBox.Show("Please give the constraint a name and pick at least one origin column.", "Error");
                return;
            }

            originMeta.FKConstraints.RemoveAll(f => f.DestTable == fk.DestTable);
            originMeta.FKConstraints.Add(fk);
            origin.Tag = originMeta.Serialize();
            DialogResult = DialogResult.OK;
            Close();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void FormERDLinkDetails_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F1)
                Utils.InvokeHelp("datamodelertab.html");
        }
    }
}
