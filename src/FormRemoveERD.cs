/*
 * Lists every table node of the diagram in a checked list, keeping the nodes in a list in the same
 * order so that a row index also picks its node. Remove refuses an empty selection; otherwise it
 * deletes the ticked nodes from the diagram and closes with an OK result.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using MindFusion.Diagramming;

namespace PelnoDor
{
    /// <summary>
    /// Lists the tables on the data model; OK removes the ticked ones from the diagram.
    /// </summary>
    public partial class FormRemoveERD : Form
    {
        Diagram diagram;
        /// <summary>
        /// Holds one entry per row of listTables at the same position, because both are filled in
        /// the same loop step; node i is row i.
        /// </summary>
        List<TableNode> tables = new List<TableNode>();

        public FormRemoveERD(Diagram diagram)
        {
            InitializeComponent();
            this.diagram = diagram;
            foreach (DiagramNode node in diagram.Nodes)
            {
                TableNode table = node as TableNode;
                if (table == null)
                    continue;
                tables.Add(table);
                // The row text is the table name read from the node's Tag string, not the node
                // itself.
                listTables.Items.Add(new TableNodeMetadata(table.Tag.ToString()).GetTableName());
            }
            if (FormMain.darkMode)
            {
                BackColor = Color.DarkGray;
                listTables.BackColor = Color.LightGray;
            }
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            if (listTables.CheckedIndices.Count == 0)
            {
                MessageBox.Show("No tables selected. Please select at least one table or click Cancel.", "Error");
                return;
            }
            // Removing a node from the diagram changes neither this list nor listTables, so the
            // checked indices stay valid for the whole loop; ticks on rows 0 and 2 remove
            // tables[0] and tables[2].
            foreach (int i in listTables.CheckedIndices)
                diagram.Nodes.Remove(tables[i]);
            DialogResult = DialogResult.OK;
            Close();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
