/*
 * Edits and drives a git repository bound to one server string, through a Repo record held by a
 * Repositories collection. The constructor loads the collection, and the Load event then fetches
 * or creates the record for the server and calls RefreshScreen. RefreshScreen copies the record's
 * paths, branches and GitStatus into the controls and sets which buttons are enabled. Each action
 * handler calls one Repo method under a wait cursor, usually refreshes on success, and reports the
 * outcome in a message box. The isRefreshing flag is shared between RefreshScreen and the branch
 * combo handler, so that refilling the combo does not switch branches.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime;
using System.Windows.Forms;

namespace PelnoDor
{
    public partial class FormSourceControl : Form
    {

        /// <summary>
        /// Key passed to FindOrCreateRepo when the form loads; it is set from the constructor
        /// argument.
        /// </summary>
        private String server = "";
        private Repositories repos = new Repositories();
        /// <summary>
        /// Replaced in the Load event by the record for server, so handlers and RefreshScreen work
        /// on that record.
        /// </summary>
        private Repo myJsonRepo = new Repo();
        /// <summary>
        /// True only while RefreshScreen runs; comboBranch_SelectedIndexChanged returns early while
        /// it is set.
        /// </summary>
        private Boolean isRefreshing = false;

        public FormSourceControl(String server)
        {
            InitializeComponent();
            this.ConfigureDarkMode();

            this.server = server;

            // Must happen before the Load event, which looks up the server among the loaded
            // repositories.
            repos.LoadRepositories();
        }

        private void FormSourceControl_Load(object sender, EventArgs e)
        {
            myJsonRepo = repos.FindOrCreateRepo(server);
            RefreshScreen();
        }

        private void RefreshScreen()
        {
            // Set before the combo is cleared and its Text assigned, because those steps can raise
            // SelectedIndexChanged; without the flag that would call Switch and start a nested
            // refresh.
            isRefreshing = true;

            // Cleared before AddRange so repeated refreshes do not list each branch more than
            // once.
            comboBranch.Items.Clear();
            textServer.Text = myJsonRepo.Server;

            textLocalRepo.Text = myJsonRepo.LocalRepo;
            textRemoteRepo.Text = myJsonRepo.GetRemoteRepo();
            comboBranch.Items.AddRange(myJsonRepo.GetListOfBranches().ToArray());


            GitStatus gStatus = myJsonRepo.GetStatus();
            // The URL can be typed only while it is empty; once the record returns a remote URL
            // the field is locked.
            textRemoteRepo.Enabled = String.IsNullOrWhiteSpace(textRemoteRepo.Text);

            buttonClone.Enabled = !gStatus.initialized;
            buttonInit.Enabled = !gStatus.initialized;
            buttonCommit.Enabled = gStatus.gitPendingChanges;

            // Sync needs all three conditions: for example, an initialized repository whose head
            // does not track a remote gets Sync disabled and Connect enabled (see below).
            buttonSync.Enabled = gStatus.initialized && gStatus.headIsTracking && !String.IsNullOrWhiteSpace(textRemoteRepo.Text);

            // Assigned after the items are added, so a head branch that is in the list becomes the
            // selection without triggering a switch.
            comboBranch.Text = gStatus.headBranch;
            comboBranch.Enabled = gStatus.initialized;
            labelBranch.Enabled = gStatus.initialized;
            buttonCreateBranch.Enabled = gStatus.initialized;

            // For an initialized repository, Connect and Sync depend on opposite values of
            // headIsTracking.
            buttonConnect.Enabled = !gStatus.headIsTracking && gStatus.initialized;
            labelStatus.Text = gStatus.message;

            // This can open the credentials dialog in the middle of a refresh while isRefreshing
            // is still set. The button states above were computed from the URL as it was before
            // any prompt; a cancelled prompt clears the URL and sets the field and Sync again.
            ObtainCredentials();

            isRefreshing = false;
        }

        /// <summary>
        /// Does nothing for a blank URL; otherwise it prompts only when ReadCredentials returns
        /// false, saves on OK and clears the URL on cancel.
        /// </summary>
        private void ObtainCredentials()
        {
            if (!String.IsNullOrWhiteSpace(textRemoteRepo.Text))
            {
                if (!myJsonRepo.ReadCredentials(textRemoteRepo.Text))
                {
                    FormEnterCredentials dlg = new FormEnterCredentials(textRemoteRepo.Text);
                    dlg.StartPosition = FormStartPosition.CenterParent;
                    if (dlg.ShowDialog() == DialogResult.OK)
                    {
                        myJsonRepo.SaveCredentials(textRemoteRepo.Text, dlg.Username, dlg.Password);
                    }
                    else
                    {
                        // Without a URL the field can be typed again, and there is nothing to sync with.
                        textRemoteRepo.Text = "";
                        textRemoteRepo.Enabled = true;
                        buttonSync.Enabled = false;
                    }
                    // Disposed on both paths, because a form shown with ShowDialog is not disposed
                    // when it closes.
                    dlg.Dispose();
                }
            }
            
        }

        private void buttonClone_Click(object sender, EventArgs e)
        {
            if (String.IsNullOrWhiteSpace(textRemoteRepo.Text))
            {
                MessageBox.Show("Please fill Remote Git Repository.", "Information");
                return;
            }

            Cursor.Current = Cursors.WaitCursor;

            // Clones into the folder currently shown in the local location field.
            bool success = myJsonRepo.CloneRepository(textRemoteRepo.Text, textLocalRepo.Text);

            Cursor.Current = Cursors.Default;

            // Runs before either message, whatever the result, so the status reflects whatever the
            // clone left behind.
            RefreshScreen();

            if (success)
            {
                MessageBox.Show("Remote Repository Clone completed.");
            }
            else
            {
                MessageBox.Show("Error cloning Remote Repository.");
            }

        }

        private void buttonChangeLocation_Click(object sender, EventArgs e)
        {
            // Only the stored path changes; files are not moved.
            if (MessageBox.Show("This action will just re-point the repository to a different folder. The folder contents will have to be moved manually. Continue?", "Confirm action", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                folderBrowserGit.SelectedPath = textLocalRepo.Text;
                // A dialog confirmed with an empty selection is treated like a cancel.
                if (folderBrowserGit.ShowDialog() == DialogResult.OK &&
                    !folderBrowserGit.SelectedPath.Equals(""))
                {
                    myJsonRepo.ChangeLocalRepo(folderBrowserGit.SelectedPath);
                    // Saved right after the path change, before the screen reads the record again.
                    repos.SaveRepositories();
                    RefreshScreen();
                }
            }
        }

        private void groupBox1_Enter(object sender, EventArgs e)
        {

        }

        private void textRemoteRepo_TextChanged(object sender, EventArgs e)
        {

        }

        private void buttonFileExplorer_Click(object sender, EventArgs e)
        {
            Utils.OpenWithDesktop(textLocalRepo.Text);
        }

        private void buttonCMD_Click(object sender, EventArgs e)
        {
            // /K keeps the console open after starting it, leaving a prompt in the local folder
            // for manual git commands.
            string command = "/K";
            System.Diagnostics.ProcessStartInfo proc = new System.Diagnostics.ProcessStartInfo("cmd.exe", command);
            proc.WorkingDirectory = textLocalRepo.Text;
            System.Diagnostics.Process.Start(proc);
        }

        private void FormSourceControl_KeyUp(object sender, KeyEventArgs e)
        {
            // The designer sets KeyPreview, so Escape closes the form even when a child control
            // has focus.
            if (e.KeyCode == Keys.Escape)
            {
                Close();
            }
        }

        private void buttonCommit_Click(object sender, EventArgs e)
        {

            FormInputBox dlg = new FormInputBox("Enter message for commit", "Commit to repository", false, "");
            dlg.StartPosition = FormStartPosition.CenterParent;
            if (dlg.ShowDialog() != DialogResult.OK)
                return;

            Cursor.Current = Cursors.WaitCursor;

            // The Windows user name is passed along with the message.
            bool success = myJsonRepo.Commit(dlg.Result, Environment.UserName);

            Cursor.Current = Cursors.Default;

            // On failure the screen is not refreshed, so the controls keep their previous state.
            if (success)
            {
                RefreshScreen();
                MessageBox.Show("Commit completed.");
            } else
            {
                MessageBox.Show("Error commiting changes.", "Error");
            }
        }

        private void buttonInit_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            // The cursor is reset on both paths before any message box appears.
            if (myJsonRepo.Initialize(Environment.UserName))
            {
                Cursor.Current = Cursors.Default;
                RefreshScreen();
                MessageBox.Show("Repository was initialized.", "Information");
            }
            else
            {
                Cursor.Current = Cursors.Default;
                MessageBox.Show("Error initializing repository.", "Information");
            }
        }

        private void buttonRefresh_Click(object sender, EventArgs e)
        {
            RefreshScreen();
        }

        private void buttonSync_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            bool success = myJsonRepo.SyncToRemote();

            Cursor.Current = Cursors.Default;

            if (success)
            {
                RefreshScreen();
                MessageBox.Show("Sync completed.");
            }
            else
            {
                MessageBox.Show("Error syncing changes.", "Error");
            }
        }

        private void groupBox2_Enter(object sender, EventArgs e)
        {

        }

        private void buttonCreateBranch_Click(object sender, EventArgs e)
        {
            FormInputBox dlg = new FormInputBox("Enter name of new branch", "Create branch", false, "");
            dlg.StartPosition = FormStartPosition.CenterParent;
            if (dlg.ShowDialog() != DialogResult.OK)
                return;

            Cursor.Current = Cursors.WaitCursor;

            bool success = myJsonRepo.CreateBranch(dlg.Result);

            Cursor.Current = Cursors.Default;

            if (success)
            {
                RefreshScreen();
                MessageBox.Show("New branch '" + dlg.Result + "' was created");
            }
            else
            {
                MessageBox.Show("Error creating new branch.", "Error");
            }
        }

        private void comboBranch_SelectedValueChanged(object sender, EventArgs e)
        {

        }

        private void comboBranch_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (isRefreshing)
                return;

            // With no text there is no branch to switch to.
            if (comboBranch.Text == null)
                return;

            // Refreshes even on failure, so the combo goes back to the branch that git reports as
            // head.
            bool success = myJsonRepo.Switch(comboBranch.Text);

            if (!success)
            {
                MessageBox.Show("Error changing branch", "Error");
            }

            RefreshScreen();

        }

        private void buttonConnect_Click(object sender, EventArgs e)
        {
            if (String.IsNullOrWhiteSpace(textRemoteRepo.Text))
            {
                MessageBox.Show("Please fill Remote Git Repository.", "Information");
                return;
            }

            Cursor.Current = Cursors.WaitCursor;

            // On success the wait cursor stays up through RefreshScreen and is reset only before
            // the message.
            bool success = myJsonRepo.AddRemoteRepo(textRemoteRepo.Text);

            if (success)
            {
                RefreshScreen();
                Cursor.Current = Cursors.Default;
                MessageBox.Show("Branch '" + comboBranch.Text + "' is now connected to remote repository.", "Information");
            } else
            {
                Cursor.Current = Cursors.Default;
                MessageBox.Show("Failed to connect branch '" + comboBranch.Text + "' to remote repository.", "Information");
            }
        }

        private void buttonDelBranch_Click(object sender, EventArgs e)
        {
            FormInputBox dlg = new FormInputBox("Enter name of branch to delete", "Delete local branch", false, "");
            dlg.StartPosition = FormStartPosition.CenterParent;
            if (dlg.ShowDialog() != DialogResult.OK)
                return;

            // Compared with the combo text, which RefreshScreen sets to the head branch; the
            // comparison is exact and case-sensitive.
            if (dlg.Result.Equals(comboBranch.Text))
            {
                MessageBox.Show("Cannot delete current branch.", "Error");
                return;
            }
            Cursor.Current = Cursors.WaitCursor;

            bool success = myJsonRepo.DeleteBranch(dlg.Result);

            Cursor.Current = Cursors.Default;

            if (success)
            {
                RefreshScreen();
                MessageBox.Show("Branch " + dlg.Result + " deleted.");
            }
            else
            {
                MessageBox.Show("Error deleting branch.", "Error");
            }
            
        }

        private void textRemoteRepo_Leave(object sender, EventArgs e)
        {
            // Lets a URL just typed into the empty field be checked for stored credentials or
            // prompted for at once.
            ObtainCredentials();
        }

        private void FormSourceControl_KeyDown(object sender, KeyEventArgs e)
        {
            // F1 opens the help page for this form.
            if (e.KeyCode == Keys.F1)
                Utils.InvokeHelp("sourcecontrol.html");
        }

        private void ConfigureDarkMode()
        {
            // Dark mode only changes the form's background colour; the controls keep their own
            // colours.
            if (FormMain.darkMode)
            {
                this.BackColor = Color.DarkGray;
            }
        }
    }
}
