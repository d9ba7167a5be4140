/*
 * The main MDI window. It hosts the connection windows (FormConn children), reports progress of
 * background work in the toolstrip and runs the Connect, Window and Help menu actions. On load it
 * starts an email lookup on a worker task, runs the updater, may show the changelog and then opens
 * the connection dialog. Worker code reports through SetProgressStatus, which hands each UI change
 * to the UI thread with BeginInvoke. The Cancel button sets cancelNow and
 * BackgroundTaskCancelRequested, and the work reads them back. darkMode is read from Config in the
 * constructor and saved again when the form closes.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace PelnoDor
{
    public partial class FormMain : Form
    {
        /// <summary>
        /// Static, so it is read and flipped as FormMain.darkMode; toggled from the Help menu and
        /// only written to Config in FormMain_FormClosing.
        /// </summary>
        public static bool darkMode;
        /// <summary>
        /// Starts as Minimized, so the first Resize that reports another state counts as a change;
        /// with the designer's Maximized state that first event re-lays out the children.
        /// </summary>
        private FormWindowState LastWindowState = FormWindowState.Minimized;
        public volatile bool BackgroundTaskIsRunning;
        /// <summary>
        /// Set by buttonCancel_Click; volatile, so a worker thread polling it sees the UI thread's
        /// write.
        /// </summary>
        public volatile bool BackgroundTaskCancelRequested;
        /// <summary>
        /// Consumed by SetProgressStatus, which returns false once and clears it;
        /// SetMainProgressBar also clears it when the bar goes from hidden to shown, so a stale
        /// cancel cannot stop the next task.
        /// </summary>
        public bool cancelNow;
        /// <summary>
        /// Holds the most recent connection dialog; each ConnectToSnowflake call replaces it.
        /// </summary>
        public FormSetUpConn formSetUpConn;
        public string currentEmail = "";

        public FormMain()
        {
            InitializeComponent();
            // Defaults to false; only the dark case needs work here, because the designer already
            // sets the light look.
            darkMode = Config.GetBoolean("DarkMode", false);
            if (darkMode)
            {
                SetDarkMode();
            }
        }

        private void ConnectButton_Click(object sender, EventArgs e)
        {
            ConnectToSnowflake();
        }

        /// <summary>
        /// MainStatus is visible whenever SetMainMessageOnly or a visible SetMainProgressBar has
        /// run, so it serves as the busy flag; a window opens only when the dialog returns OK.
        /// </summary>
        private void ConnectToSnowflake()
        {
            if (MainStatus.Visible)
            {
                MessageBox.Show("A background process is running. Connecting to a new database is not possible at this moment.");
                return;
            }
            formSetUpConn = new FormSetUpConn();
            formSetUpConn.StartPosition = FormStartPosition.CenterParent;
            if (formSetUpConn.ShowDialog() == DialogResult.OK)
            {
                GenerateSQLWindow(formSetUpConn.MyConnectionString, formSetUpConn.MyLicenseStatus);
            }
        }

        /// <summary>
        /// The FormConn constructor can set DialogResult to Abort to signal that the window should
        /// not open; it is then dropped unshown. Otherwise it becomes an MDI child, is maximized
        /// after Show, and ResizeOnce runs last. cloningFrom is passed straight through.
        /// </summary>
        public void GenerateSQLWindow(ConnectionString cs, LicensingStatus licenseStatus, FormConn cloningFrom=null)
        {
            Cursor.Current = Cursors.WaitCursor;
            int connNumber = GetEmptyConnNumber();

            FormConn xfrm = new FormConn(cs, licenseStatus, connNumber, cloningFrom);
            if (xfrm.DialogResult== DialogResult.Abort)
            {
                xfrm = null;
                return;
            }
            xfrm.MdiParent = this;
            xfrm.Show();
            xfrm.WindowState = FormWindowState.Maximized;
            xfrm.ResizeOnce();
        }

        /// <summary>
        /// The loop stops at the first FormConn not flagged ThisFormIsClosed. With none left, the
        /// empty icon returns and F1 is re-enabled; this method never disables the shortcut.
        /// </summary>
        public void SetConnectionStatus()
        {
            // Check for active connections
            bool bNone = true;
            for (int i = 0; i < MdiChildren.Count() && bNone; i++)
            {
                if (MdiChildren[i].GetType() == typeof(FormConn))
                {
                    if (!((FormConn)MdiChildren[i]).ThisFormIsClosed)
                    {
                        bNone = false;
                    }
                }
            }
            if (bNone)
            {
                ConnectButton.Image = imageList.Images["connectEmpty"];
                EnableShortcuts();
            }
            else
            {
                ConnectButton.Image = imageList.Images["connectFilled"];
            }
        }

        public bool GetProgressVisible()
        {
            return MainProgressBar.Visible;
        }
        /// <summary>
        /// Called from worker threads; the return value tells the caller whether to go on. Case
        /// one: currNum and totNum both 0 with a non-blank message shows only the text. Case two:
        /// the count reached with an empty message, or a pending cancel, hides everything and
        /// returns false. Otherwise a percentage is shown, and message must not be null there.
        /// </summary>
        public bool SetProgressStatus( int currNum, int totNum, string message)
        {
            if (currNum==0 && totNum == 0 && !string.IsNullOrWhiteSpace(message))
            {
                this.BeginInvoke(new DelegateMainProgressBar(SetMainMessageOnly), true, 0, 0, message + "...");
                return true;
            }

            // Note that 0/0 with an empty message lands here and hides the bar; 5/5 with "Done"
            // does not, and shows "100% Done...".
            if ((currNum >= totNum && string.IsNullOrEmpty(message) ) || cancelNow )
            {
                this.BeginInvoke(new DelegateMainProgressBar(SetMainProgressBar), false, 0, 0, "");
                cancelNow = false;
                return false;
            }
            else
            {
                // Floors the fraction: currNum 3, totNum 8 gives 0.375, so 37, and "Scanning"
                // becomes "37% Scanning..."; the message is cut to its first 100 characters.
                int percDone = (int)Math.Floor(((double)currNum / totNum) * 100);
                string visibleText = percDone.ToString() + "% " + message.Substring(0, Math.Min( 100, message.Length)) + "...";
                this.BeginInvoke(new DelegateMainProgressBar(SetMainProgressBar), true, currNum, totNum, visibleText);
                return true;
            }
        }

        
        /// <summary>
        /// One signature for both UI updaters, so BeginInvoke can target either with the same four
        /// arguments.
        /// </summary>
        public delegate void DelegateMainProgressBar(bool visible, int value, int maximum, string text);
        /// <summary>
        /// Ignores the visible argument: the bar and Cancel button are always hidden and only the
        /// label is shown, so text-only phases cannot be cancelled from the toolstrip.
        /// </summary>
        private void SetMainMessageOnly(bool visible, int value, int maximum, string text)
        {
            MainProgressBar.Visible = false;
            MainProgressBar.Minimum = 0;
            MainProgressBar.Maximum = maximum;
            MainProgressBar.Value = value;
            buttonCancel.Visible = false;
            MainStatus.Visible = true;
            MainStatus.Text = text;
            Application.DoEvents();
        }
        /// <summary>
        /// Maximum is set before Value because a ProgressBar throws when Value lies outside
        /// Minimum..Maximum; DoEvents lets the strip repaint while the UI thread is busy.
        /// </summary>
        private void SetMainProgressBar(bool visible, int value, int maximum, string text)
        {
            if (visible && !MainProgressBar.Visible)
            {
                cancelNow = false;
            }

            MainProgressBar.Visible = visible;
            MainProgressBar.Minimum = 0;
            MainProgressBar.Maximum = maximum;
            MainProgressBar.Value = value;
            buttonCancel.Visible = visible;
            MainStatus.Visible = visible;
            MainStatus.Text = text;
            Application.DoEvents();
        }

        /// <summary>
        /// The email lookup runs on the thread pool so the window is not held up. When the updater
        /// returns true the form closes and neither the changelog nor the connection dialog
        /// appears.
        /// </summary>
        private void FormMain_Load(object sender, EventArgs e)
        {
            System.Threading.Tasks.Task.Run(() =>
            {
                Utils.GetCurrentEmail(this);
            });
            this.Text = "PelnoDor " + Utils.GetVersion();

            // Upgrade version?
            Updater upd = new Updater();
            if (upd.CheckAndUpdate(this))
            {
                Close();
                return;
            }

            ShowChangeLog(true);
            ConnectToSnowflake();
        }
        /// <summary>
        /// From the menu the log always shows. On load it shows only when the stored version
        /// differs from the running one; a first run stores "" and so shows it. The version is
        /// recorded before the dialog opens, so it appears once per version.
        /// </summary>
        private void ShowChangeLog(bool onLoad=false)
        {
            if (onLoad)
            {
                string previousVersion = Config.GetString("PreviousExecutionVersion", "");
                string thisVersion = Utils.GetVersion();
                if (previousVersion.Equals(thisVersion))
                {
                    return;
                }
                Config.SetString("PreviousExecutionVersion", thisVersion);
            }
            FormChangeLog formChangeLog = new FormChangeLog();
            formChangeLog.StartPosition = FormStartPosition.CenterParent;
            formChangeLog.ShowDialog();
        }

        /// <summary>
        /// Finds the lowest positive number used by no FormConn child, whether or not it is flagged
        /// closed. After each hit the scan restarts with the next number. With children numbered 2,
        /// 1 and 4 it checks 1, then 2, then 3, and returns 3.
        /// </summary>
        public int GetEmptyConnNumber()
        {
            // Get first availabe conn number
            bool bNameTaken = true;
            int connNumber = 1;
            while (bNameTaken)
            {
                bNameTaken = false;
                foreach (Form mdiForm in MdiChildren)
                {
                    if (mdiForm.GetType() == typeof(FormConn))
                    {
                        if (((FormConn)mdiForm).ThisFormNumber == connNumber)
                        {
                            connNumber++;
                            bNameTaken = true;
                            break;
                        }
                    }
                }
            }
            return connNumber;

        }
        /// <summary>
        /// Matches by exact window title, and the first match wins. The fixed Source Control menu
        /// item also arrives here through DropDownItemClicked. A title that matches no child does
        /// nothing.
        /// </summary>
        private void ShowChildWindow(string child)
        {
            for (int i = 0; i < MdiChildren.Count(); i++)
            {
                if (MdiChildren[i].Text.Equals(child))
                {
                    MdiChildren[i].Activate();
                    return;
                }
            }
        }
        
        /// <summary>
        /// Only FormConn children have ResizeElements, so other MDI children are skipped.
        /// </summary>
        private void ResizeChildrenElements()
        {
            for (int i = 0; i < MdiChildren.Count(); i++)
            {
                if (MdiChildren[i].GetType() == typeof(FormConn))
                {
                    ((FormConn)MdiChildren[i]).ResizeElements();
                }
            }
        }

        /// <summary>
        /// Resize fires for every size change; work is done only when the window state changes, and
        /// children are re-laid out only on a change to Maximized.
        /// </summary>
        private void FormMain_Resize(object sender, EventArgs e)
        {

            if (this.WindowState != LastWindowState)
            {
                LastWindowState = this.WindowState;

                if (this.WindowState == FormWindowState.Maximized)
                {
                    ResizeChildrenElements();
                }
            }
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // A task that finished while the question was open hid the button; nothing is left to cancel.
            if (MessageBox.Show("Are you sure you want to cancel this process?", "Confirm action", MessageBoxButtons.YesNo)== DialogResult.Yes && buttonCancel.Visible)
            {
                // Sets both flags: the work stops when its next SetProgressStatus call returns
                // false or when it polls BackgroundTaskCancelRequested.
                cancelNow = BackgroundTaskCancelRequested = true;
            }
        }


        /// <summary>
        /// Rebuilds the Window menu each time it opens: one entry per child, with a checkmark on
        /// the active one. All added items carry the DYNAMIC tag so the next opening can remove
        /// them.
        /// </summary>
        private void WinSelector_DropDownOpening(object sender, EventArgs e)
        {


            // Remove dynamic elements
            for (int i = windowMenuItem.DropDownItems.Count - 1; i >= 0; i--)
            {
                // Walking backwards keeps RemoveAt from shifting items not yet visited; items with
                // no Tag, such as the fixed Source Control entry, are kept.
                if (windowMenuItem.DropDownItems[i].Tag != null)
                {
                    if (windowMenuItem.DropDownItems[i].Tag.ToString().Equals("DYNAMIC"))
                    {
                        windowMenuItem.DropDownItems.RemoveAt(i);
                    }
                }
            }

            // Add new elements
            if (MdiChildren.Length>0)
            {
                // The separator is added only when at least one child exists, so an empty session
                // shows just the fixed entry.
                ToolStripItem separator = new ToolStripSeparator();
                separator.Tag = "DYNAMIC";
                windowMenuItem.DropDownItems.Add(separator);
            }


            foreach (Form mdiForm in MdiChildren)
            {
                // The item text is the child's title, which ShowChildWindow later uses to find the
                // window.
                var item =
                    windowMenuItem.DropDownItems.Add(
                        mdiForm.Text,
                        ActiveMdiChild == mdiForm ? imageList.Images["checkmark"] : null);
                item.Tag = "DYNAMIC";
            }
        }

        private void WinSelector_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            ShowChildWindow(e.ClickedItem.Text);
        }

        private void connectToSnowflakeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ConnectToSnowflake();
        }

        /// <summary>
        /// FormUpdater is told whether an upgrade exists; a Yes answer starts the upgrade only
        /// after every child window has closed, and a true result from UpgradeVersion closes the
        /// main window.
        /// </summary>
        private void checkForUpdatesToolStripMenuItem_Click(object sender, EventArgs e)
        {

            Cursor.Current = Cursors.WaitCursor;
            Updater upd = new Updater();
            bool isUpgradeAvail = upd.CheckForUpdate();
            Cursor.Current= Cursors.Default;
            
            FormUpdater frmUpd = new FormUpdater(isUpgradeAvail, "");

            frmUpd.ShowDialog();
            if (frmUpd.DialogResult== DialogResult.Yes)
            {
                if (!CloseAllWindows())
                {
                    MessageBox.Show("Upgrade is not possible. There are open Windows that could not be closed", "Error");
                    return;
                }

                if (upd.UpgradeVersion(this))
                {
                    Close();
                    return;
                }
            }

        }
        /// <summary>
        /// Close on a child can be cancelled by that child's own closing handler; any child still
        /// listed afterwards makes this return false.
        /// </summary>
        private bool CloseAllWindows()
        {
            foreach (Form mdiForm in MdiChildren)
            {
                mdiForm.Close();
            }
            if (MdiChildren.Length>0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Nothing is deleted unless every child window closes first. Each chosen category adds one
        /// line saying OK or Error from its DeleteAll result; if nothing was chosen, an empty
        /// message box is shown.
        /// </summary>
        private void restoreDefaultValuesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FormRestoreValues frmRestoreValues = new FormRestoreValues();
            if (frmRestoreValues.ShowDialog() == DialogResult.OK)
            {
                if (!CloseAllWindows())
                {
                    MessageBox.Show("Restoring default values was not possible. There are open Windows that could not be closed", "Error");
                    return;
                }

                string results = "";
                if (frmRestoreValues.RestoreConfiguration)
                {
                    results += "Restore Configuration: " + (Config.DeleteAll() ? "OK" : "Error") + Environment.NewLine;
                }
                if (frmRestoreValues.RemoveSQL)
                {
                    results += "Remove SQL code: " + (Session.DeleteAll() ? "OK" : "Error") + Environment.NewLine;
                }
                if (frmRestoreValues.RemoveFavorites)
                {
                    results += "Remove Favorites: " + (AllFavorites.DeleteAll() ? "OK" : "Error") + Environment.NewLine;
                }
                if (frmRestoreValues.RemoveCache)
                {
                    results += "Remove Cache: " + (Cache.DeleteAll() ? "OK" : "Error") + Environment.NewLine;
                }
                if (frmRestoreValues.RemoveScans)
                {
                    results += "Remove Scanned Data Models: " + (ScanSession.DeleteAll() ? "OK" : "Error") + Environment.NewLine;
                }
                if (frmRestoreValues.RemoveGit)
                {
                    results += "Remove Git Repos: " + (Repositories.DeleteAll() ? "OK" : "Error") + Environment.NewLine;
                }
                if (frmRestoreValues.RemoveConnections)
                {
                    results += "Remove Snowflake Connections: " + (ConnectionStrings.DeleteAll() ? "OK" : "Error") + Environment.NewLine;
                }
                MessageBox.Show(results, "Restoring default values");
            }
        }

        /// <summary>
        /// The repository picked in the first modal dialog is handed to the Source Control dialog;
        /// cancelling the first skips the second.
        /// </summary>
        private void openSourceControlToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FormSelectRepo frmRepo = new FormSelectRepo();
            frmRepo.StartPosition = FormStartPosition.CenterParent;
            frmRepo.ShowDialog();
            if (frmRepo.DialogResult == DialogResult.OK)
            {
                FormSourceControl frmSC = new FormSourceControl(frmRepo.server);
                frmSC.StartPosition = FormStartPosition.CenterParent;
                frmSC.ShowDialog();
            }
        }
        private void viewHelpToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Utils.InvokeHelp("contents.html"); 
        }
        /// <summary>
        /// Paired with EnableShortcuts, which restores F1 once no connection window is open.
        /// </summary>
        public void DisableShortcuts()
        {
            viewHelpToolStripMenuItem.ShortcutKeys = Keys.None;

        }
        /// <summary>
        /// Called from SetConnectionStatus once no connection window is still open.
        /// </summary>
        public void EnableShortcuts()
        {
            viewHelpToolStripMenuItem.ShortcutKeys = Keys.F1;

        }

        private void softwareChangelogToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowChangeLog();
        }

        /// <summary>
        /// Dark mode installs new renderers built on CustomColorTable and colours the MDI
        /// background DimGray. Light mode sets Color.Empty and the manager render mode, and colours
        /// the MDI background DarkGray. In both cases each FormConn child then updates its own
        /// colours.
        /// </summary>
        private void SetDarkMode()
        {
            if (darkMode)
            {
                mainMenuStrip.BackColor = Color.DarkGray;
                mainMenuStrip.Renderer = new ToolStripProfessionalRenderer(new CustomColorTable());
                mainToolStrip.Renderer = new ToolStripProfessionalRenderer(new CustomColorTable());
                SetMdiBackColor(Color.DimGray);
            } else {
                // Color.Empty and the manager's renderer put back the default look.
                mainMenuStrip.BackColor = Color.Empty;
                this.BackColor = Color.Empty;
                mainMenuStrip.RenderMode = ToolStripRenderMode.ManagerRenderMode;
                mainToolStrip.RenderMode = ToolStripRenderMode.ManagerRenderMode;
                SetMdiBackColor(Color.DarkGray);
                // Mono does not repaint a strip when only its RenderMode changes.
                Invalidate(true);
            }
            foreach (Form mdiForm in MdiChildren)
            {
                if (mdiForm.GetType() == typeof(FormConn))
                {
                    ((FormConn)mdiForm).ConfigureDarkMode();
                }
            }
        }
        /// <summary>
        /// With IsMdiContainer set, the children live in an MdiClient inside Controls; its
        /// BackColor is the backdrop behind them.
        /// </summary>
        private void SetMdiBackColor(Color color)
        {
            foreach (Control c in Controls)
            {
                if (c is MdiClient)
                {
                    c.BackColor = color;
                }
            }
        }


        /// <summary>
        /// Flips the shared flag first, because SetDarkMode and the children read it; the new value
        /// is stored only when the form closes.
        /// </summary>
        private void toggleDarkMode_Click(object sender, EventArgs e)
        {
            FormMain.darkMode = !FormMain.darkMode;
            SetDarkMode();
        }
        private void FormMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            Config.SetBoolean("DarkMode", darkMode);
        }

        /// <summary>
        /// Like the About and Support items below, this shows a centred modal dialog and reads no
        /// result.
        /// </summary>
        private void manageSubscription_Click(object sender, EventArgs e)
        {
            FormManageSubscription frmManageSubscription = new FormManageSubscription();
            frmManageSubscription.StartPosition = FormStartPosition.CenterParent;
            frmManageSubscription.ShowDialog();
        }

        private void aboutPelnoDor_Click(object sender, EventArgs e)
        {
            FormAbout frmAbout = new FormAbout();
            frmAbout.StartPosition = FormStartPosition.CenterParent;
            frmAbout.ShowDialog();
        }

        private void requestSupport_Click(object sender, EventArgs e)
        {
            FormRequestSupport frm = new FormRequestSupport();
            frm.StartPosition = FormStartPosition.CenterParent;
            frm.ShowDialog();
        }
    }
}
