/*
 * Fills the combo box with the servers of the saved connections first, then those of the known
 * repositories, skipping blanks and repeats. It preselects the first entry. OK also accepts a name
 * typed into the box. The trimmed name is stored in server and the dialog closes with OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PelnoDor
{
    /// <summary>
    /// Picks the Snowflake server whose repository is opened in Source Control, from the servers
    /// of the saved connections and of the known repositories. The choice is read from server
    /// after an OK result.
    /// </summary>
    public partial class FormSelectRepo : Form
    {
        /// <summary>
        /// Stays empty unless the dialog closes with OK.
        /// </summary>
        public string server = "";

        public FormSelectRepo()
        {
            InitializeComponent();

            ConnectionStrings connStrings = new ConnectionStrings();
            connStrings.LoadConnStrings();
            foreach (var cs in connStrings.connectionStrings)
                AddServer(cs.Server);

            Repositories repos = new Repositories();
            repos.LoadRepositories();
            foreach (var repo in repos.repositories)
                AddServer(repo.Server);

            // Setting SelectedIndex to 0 on an empty list would throw, so the guard leaves nothing
            // selected when no server is known.
            if (comboServer.Items.Count > 0)
                comboServer.SelectedIndex = 0;

            if (FormMain.darkMode)
            {
                BackColor = Color.DarkGray;
                comboServer.BackColor = Color.LightGray;
            }
        }

        private void AddServer(string name)
        {
            // Contains compares strings exactly, so "Acct" and "acct" are both added as separate
            // entries.
            if (!String.IsNullOrWhiteSpace(name) && !comboServer.Items.Contains(name))
                comboServer.Items.Add(name);
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // The text may be typed rather than picked, so blank or whitespace-only input is
            // refused here; "  srv " is later stored as "srv".
            if (String.IsNullOrWhiteSpace(comboServer.Text))
            {
                MessageBox.Show("Please select a server.", "Error");
                return;
            }
            server = comboServer.Text.Trim();
            DialogResult = DialogResult.OK;
            Close();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void FormSelectRepo_KeyDown(object sender, KeyEventArgs e)
        {
            // F1 opens the help page for the repository step.
            if (e.KeyCode == Keys.F1)
                Utils.InvokeHelp("sourcecontrol.html");
        }
    }
}
