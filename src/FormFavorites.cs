using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace PelnoDor
{
    /// <summary>
    /// Picks the favourite databases and schemas of an account and role. On OK the choice is saved
    /// with AllFavorites.Write and the rows that are not favourites are removed from the table of
    /// databases and schemas that was passed in, so the caller loads only the favourites.
    /// </summary>
    public partial class FormFavorites : Form
    {
        string account;
        string role;
        DataTable databasesAndSchemas;
        bool automation = false;

        public FormFavorites(string account, string role, List<Favorite> favorites, DataTable databasesAndSchemas, string defaultDatabase, ImageList imageList)
        {
            InitializeComponent();
            this.account = account;
            this.role = role;
            this.databasesAndSchemas = databasesAndSchemas;
            treeFavorites.ImageList = imageList;

            // With no favourites yet, the schemas of the connection's default database are
            // proposed.
            automation = true;
            foreach (DataRow dr in databasesAndSchemas.Rows)
            {
                string database = dr["DATABASE_NAME"].ToString();
                string schema = dr["NAME"].ToString();
                TreeNode dbNode = treeFavorites.Nodes[database];
                if (dbNode == null)
                {
                    dbNode = treeFavorites.Nodes.Add(database, database, "database", "database");
                }
                TreeNode schemaNode = dbNode.Nodes.Add(schema, schema, "schema", "schema");
                schemaNode.Checked = favorites.Count > 0
                    ? favorites.Exists(f => f.Database == database && f.Schema == schema)
                    : database == defaultDatabase;
                if (schemaNode.Checked)
                {
                    dbNode.Checked = true;
                    dbNode.Expand();
                }
            }
            automation = false;

            if (FormMain.darkMode)
            {
                BackColor = Color.DarkGray;
                treeFavorites.BackColor = Color.LightGray;
            }
        }

        private void treeFavorites_AfterCheck(object sender, TreeViewEventArgs e)
        {
            if (automation)
                return;
            automation = true;
            // A database ticks or clears all its schemas; a schema ticks its database when any
            // of its siblings is ticked.
            if (e.Node.Parent == null)
            {
                foreach (TreeNode schemaNode in e.Node.Nodes)
                    schemaNode.Checked = e.Node.Checked;
            }
            else
            {
                bool any = false;
                foreach (TreeNode schemaNode in e.Node.Parent.Nodes)
                    any |= schemaNode.Checked;
                e.Node.Parent.Checked = any;
            }
            automation = false;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            List<Favorite> list = new List<Favorite>();
            foreach (TreeNode dbNode in treeFavorites.Nodes)
                foreach (TreeNode schemaNode in dbNode.Nodes)
                    if (schemaNode.Checked)
                        list.Add(new Favorite { Database = dbNode.Name, Schema = schemaNode.Name });

            if (list.Count == 0)
            {
                MessageBox.Show("No schemas selected. Please select at least one schema or click Cancel.", "Error");
                return;
            }

            AllFavorites.Write(account, role, list);

            for (int i = databasesAndSchemas.Rows.Count - 1; i >= 0; i--)
            {
                DataRow dr = databasesAndSchemas.Rows[i];
                if (!list.Exists(f => f.Database == dr["DATABASE_NAME"].ToString() && f.Schema == dr["NAME"].ToString()))
                    dr.Delete();
            }
            databasesAndSchemas.AcceptChanges();

            DialogResult = DialogResult.OK;
            Close();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void FormFavorites_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F1)
                Utils.InvokeHelp("tree.html");
        }
    }
}
