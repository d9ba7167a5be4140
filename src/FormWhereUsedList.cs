using System;
using System.Drawing;
using System.Windows.Forms;

namespace PelnoDor
{
    /// <summary>
    /// Parameters of a where-used search: the text, the databases to search (CURRENT, FAVORITES
    /// or ALL) and the kinds of objects to look in. The public fields are read after an OK result.
    /// </summary>
    public partial class FormWhereUsedList : Form
    {
        public string searchText = "";
        public string scopeDatabaseType = "CURRENT";
        public bool scopeTables = true;
        public bool scopeViews = true;
        public bool scopeProcedures = true;
        public bool scopeFunctions = true;

        public FormWhereUsedList(string searchText, string currentDatabase, string objectType)
        {
            InitializeComponent();
            textSearch.Text = searchText ?? "";
            radioCurrent.Text = "Current database (" + currentDatabase + ")";
            // The type of the selected tree node, if any, is only shown.
            if (!String.IsNullOrEmpty(objectType))
                labelType.Text = "Selected object type: " + objectType.TrimStart('.');
            if (FormMain.darkMode)
            {
                BackColor = Color.DarkGray;
                textSearch.BackColor = Color.LightGray;
            }
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            if (String.IsNullOrWhiteSpace(textSearch.Text))
            {
                MessageBox.Show("Please enter the text to search for.", "Error");
                return;
            }
            if (!checkTables.Checked && !checkViews.Checked && !checkProcedures.Checked && !checkFunctions.Checked)
            {
                MessageBox.Show("Please select at least one kind of object.", "Error");
                return;
            }
            searchText = textSearch.Text.Trim();
            scopeDatabaseType = radioAll.Checked ? "ALL" : (radioFavorites.Checked ? "FAVORITES" : "CURRENT");
            scopeTables = checkTables.Checked;
            scopeViews = checkViews.Checked;
            scopeProcedures = checkProcedures.Checked;
            scopeFunctions = checkFunctions.Checked;
            DialogResult = DialogResult.OK;
            Close();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void FormWhereUsedList_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F1)
                Utils.InvokeHelp("tree.html");
        }
    }
}
