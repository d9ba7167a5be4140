/*
 * Shows the source object's connection, database, schema and name read-only, and fills four
 * cascading combo boxes from the tree views of the open connections. Picking a connection lists
 * its databases, a database lists its schemas, and a schema lists objects of the same type. Each
 * handler first clears the next level, then preselects the entry named like the source. Setting a
 * combo's Text to an item's text selects that item, which raises the next handler, so one choice
 * can fill every level below it. Compare copies the four choices and the checkbox into public
 * fields and closes with OK.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace PelnoDor
{
    /// <summary>
    /// Dialog that picks a target connection, database, schema and object of the same type to
    /// compare an object against; the caller reads the public dest fields only after an OK
    /// result.
    /// </summary>
    public partial class FormObjectComparison : Form
    {
        /// <summary>
        /// Searched by name in FindConnection; each entry's tv tree supplies the databases, schemas
        /// and objects offered.
        /// </summary>
        private List<Connection> connections;
        /// <summary>
        /// Matched against each object node's Tag after Utils.RemoveMetadata, so only objects of
        /// this type are listed.
        /// </summary>
        private string objType;

        /// <summary>
        /// These five fields hold their defaults unless Compare passes its check.
        /// </summary>
        public string destConnName = "";
        public string destDatabase = "";
        public string destSchema = "";
        public string destObject = "";
        public bool ignoreQualification;

        public FormObjectComparison(string localConnName, string db, string schema, string obj, string objType,
            List<Connection> connections)
        {
            InitializeComponent();
            ConfigureDarkMode();

            this.connections = connections;
            this.objType = objType;

            textConnection.Text = localConnName;
            textDatabase.Text = db;
            textSchema.Text = schema;
            textObject.Text = obj;

            checkIgnore.Checked = true;
            // Preselects the first connection whose name differs from the current one.
            foreach (var c in connections)
            {
                comboConnection.Items.Add(c.connName);
                // The Text is empty only until the first match, so only the first connection with
                // another name is preselected. With connections A (current), B and C, B is chosen.
                if (comboConnection.Text.Equals("") && !c.connName.Equals(localConnName))
                    comboConnection.Text = c.connName;
            }

            // A lone connection is selected even when it is the current one, so an object can
            // still be compared within one connection.
            if (comboConnection.Items.Count == 1)
                comboConnection.SelectedIndex = 0;
        }

        private void comboConnection_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Cleared before the lookup, so an unknown connection name leaves no stale databases
            // behind.
            comboDatabase.Items.Clear();
            comboDatabase.Text = "";
            var connection = FindConnection(comboConnection.Text);
            if (connection == null)
                return;

            try
            {
                // Top-level nodes of the connection's tree are databases, listed by their Text.
                foreach (TreeNode db in connection.tv.Nodes)
                {
                    comboDatabase.Items.Add(db.Text);
                    if (db.Text.Equals(textDatabase.Text))
                        comboDatabase.Text = db.Text;
                }
            }
            catch (Exception) { }
        }

        private void comboDatabase_SelectedIndexChanged(object sender, EventArgs e)
        {
            comboSchema.Items.Clear();
            comboSchema.Text = "";
            var connection = FindConnection(comboConnection.Text);
            if (connection == null || comboDatabase.Text.Equals(""))
                return;

            try
            {
                // Nodes[key] looks nodes up by Name, so a database node's Name must equal its
                // shown Text for this lookup to work.
                foreach (TreeNode tn in connection.tv.Nodes[comboDatabase.Text].Nodes)
                {
                    comboSchema.Items.Add(tn.Text);
                    if (tn.Text.Equals(textSchema.Text))
                        comboSchema.Text = tn.Text;
                }
            }
            catch (Exception) { }
        }

        private void comboSchema_SelectedIndexChanged(object sender, EventArgs e)
        {
            comboObject.Items.Clear();
            comboObject.Text = "";
            var connection = FindConnection(comboConnection.Text);
            if (connection == null || comboDatabase.Text.Equals("") || comboSchema.Text.Equals(""))
                return;

            try
            {
                // Objects sit in the folders below the schema; only those of the same type are
                // offered. Their node text carries the signature of procedures and functions.
                foreach (TreeNode folder in connection.tv.Nodes[comboDatabase.Text].Nodes[comboSchema.Text].Nodes)
                {
                    foreach (TreeNode tn in folder.Nodes)
                    {
                        // Nodes with no Tag, or with a Tag of another type, are skipped.
                        if (tn.Tag == null || !Utils.RemoveMetadata(tn.Tag.ToString()).Equals(objType))
                            continue;
                        comboObject.Items.Add(tn.Text);
                        if (tn.Text.Equals(textObject.Text))
                            comboObject.Text = tn.Text;
                    }
                }
            }
            catch (Exception) { }
        }

        private Connection FindConnection(string connName)
        {
            foreach (var c in connections)
                if (c.connName.Equals(connName))
                    return c;
            return null;
        }

        private void FormObjectComparison_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F1)
            {
                Utils.InvokeHelp("objectcomparison.html");
            }
        }

        private void buttonCompare_Click(object sender, EventArgs e)
        {
            // Only emptiness is checked, so text typed into a combo that matches no listed item is
            // still accepted.
            if (string.IsNullOrEmpty(comboConnection.Text) || string.IsNullOrEmpty(comboDatabase.Text) ||
                string.IsNullOrEmpty(comboSchema.Text) || string.IsNullOrEmpty(comboObject.Text))
            {
                MessageBox.Show("Please complete all the fields.", "Error");
                return;
            }
            destConnName = comboConnection.Text;
            destDatabase = comboDatabase.Text;
            destSchema = comboSchema.Text;
            destObject = comboObject.Text;
            ignoreQualification = checkIgnore.Checked;
            // Callers should read the dest fields only when this OK result comes back; Cancel
            // leaves them at their defaults.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void ConfigureDarkMode()
        {
            if (FormMain.darkMode)
            {
                this.BackColor = Color.DarkGray;
                this.textConnection.BackColor = Color.LightGray;
                this.textDatabase.BackColor = Color.LightGray;
                this.textSchema.BackColor = Color.LightGray;
                this.textObject.BackColor = Color.LightGray;
                this.comboConnection.BackColor = Color.LightGray;
                this.comboDatabase.BackColor = Color.LightGray;
                this.comboSchema.BackColor = Color.LightGray;
                this.comboObject.BackColor = Color.LightGray;
            }
        }
    }
}
