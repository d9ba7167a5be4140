/*
 * Dialog that asks which reset and removal actions to run. Ten checkboxes and buttons come from
 * InitializeComponent, and the automation flag keeps "SELECT ALL" and the seven action boxes in
 * step without their CheckedChanged handlers setting each other off. Only a confirmed Apply copies
 * the box states into the public bool properties and returns OK. Every other way out returns
 * Cancel and leaves the properties as they were.
 */
namespace PelnoDor {
    using System;
    using System.Windows.Forms;

    public partial class FormRestoreValues : Form {
        #region fields
        /// <summary>
        /// True while a handler is changing other checkboxes in code. The CheckedChanged events
        /// those changes raise then return at once instead of running again.
        /// </summary>
        private bool automation = false;
        #endregion
        #region properties
        /// <summary>
        /// Written only by buttonRestore_Click after a Yes. Otherwise they keep their earlier
        /// values, false by default.
        /// </summary>
        public bool RestoreConfiguration { get; set; }
        public bool RemoveSQL { get; set; }
        public bool RemoveFavorites { get; set; }
        public bool RemoveCache { get; set; }
        public bool RemoveScans { get; set; }
        public bool RemoveGit { get; set; }
        public bool RemoveConnections { get; set; }
        #endregion
        /// <summary>
        /// The designer never sets Checked, so every box starts unticked.
        /// </summary>
        public FormRestoreValues() {
            InitializeComponent();
            ConfigureDarkMode();
        }

        private void buttonCancel_Click(object sender, EventArgs e) {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// OK needs at least one ticked box and a Yes in the confirmation. With no box ticked, no
        /// prompt is shown and the result is Cancel. Close runs on every path.
        /// </summary>
        private void buttonRestore_Click(object sender, EventArgs e) {
            if(checkRestoreConfiguration.Checked || checkRemoveSQL.Checked || checkRemoveFavorites.Checked || checkRemoveCache.Checked || checkRemoveScans.Checked || checkRemoveGit.Checked || checkRemoveConnections.Checked) {
                if(MessageBox.Show("Close all open windows and proceed with selected action(s)?", "Confirm actions", MessageBoxButtons.YesNo) == DialogResult.Yes) {
                    RestoreConfiguration = checkRestoreConfiguration.Checked;
                    RemoveSQL = checkRemoveSQL.Checked;
                    RemoveFavorites = checkRemoveFavorites.Checked;
                    RemoveCache = checkRemoveCache.Checked;
                    RemoveScans = checkRemoveScans.Checked;
                    RemoveGit = checkRemoveGit.Checked;
                    RemoveConnections = checkRemoveConnections.Checked;
                    DialogResult = DialogResult.OK;
                }
                else {
                    DialogResult = DialogResult.Cancel;
                }
            }
            else {
                DialogResult = DialogResult.Cancel;
            }
            Close();
        }

        /// <summary>
        /// Copies the "SELECT ALL" state to all seven action boxes. The flag is set first so the
        /// seven events this raises skip SetCheckAll, which would otherwise rewrite checkBoxAll
        /// partway through.
        /// </summary>
        private void checkBoxAll_CheckedChanged(object sender, EventArgs e) {
            if(automation)
                return;
            automation = true;
            checkRestoreConfiguration.Checked = checkBoxAll.Checked;
            checkRemoveSQL.Checked = checkBoxAll.Checked;
            checkRemoveFavorites.Checked = checkBoxAll.Checked;
            checkRemoveCache.Checked = checkBoxAll.Checked;
            checkRemoveScans.Checked = checkBoxAll.Checked;
            checkRemoveGit.Checked = checkBoxAll.Checked;
            checkRemoveConnections.Checked = checkBoxAll.Checked;
            automation = false;
        }

        /// <summary>
        /// Each action box recomputes "SELECT ALL". The flag stops SetCheckAll's write to
        /// checkBoxAll from reaching checkBoxAll_CheckedChanged. Unticking one of seven ticked
        /// boxes would otherwise clear the other six.
        /// </summary>
        private void checkRestoreConfiguration_CheckedChanged(object sender, EventArgs e) {
            if(automation)
                return;
            automation = true;
            SetCheckAll();
            automation = false;
        }

        private void checkRemoveSQL_CheckedChanged(object sender, EventArgs e) {
            if(automation)
                return;
            automation = true;
            SetCheckAll();
            automation = false;
        }

        private void checkRemoveFavorites_CheckedChanged(object sender, EventArgs e) {
            if(automation)
                return;
            automation = true;
            SetCheckAll();
            automation = false;
        }

        private void checkRemoveCache_CheckedChanged(object sender, EventArgs e) {
            if(automation)
                return;
            automation = true;
            SetCheckAll();
            automation = false;
        }

        private void checkRemoveGit_CheckedChanged(object sender, EventArgs e) {
            if(automation)
                return;
            automation = true;
            SetCheckAll();
            automation = false;
        }

        private void checkRemoveConnections_CheckedChanged(object sender, EventArgs e) {
            if(automation)
                return;
            automation = true;
            SetCheckAll();
            automation = false;
        }

        private void checkRemoveScans_CheckedChanged(object sender, EventArgs e) {
            if(automation)
                return;
            automation = true;
            SetCheckAll();
            automation = false;
        }
        /// <summary>
        /// Uses the non-short-circuit &amp; across all seven boxes, so the result is true only when
        /// every one is ticked. Callers set automation before calling.
        /// </summary>
        private void SetCheckAll() {
            checkBoxAll.Checked = checkRestoreConfiguration.Checked & checkRemoveSQL.Checked & checkRemoveFavorites.Checked & checkRemoveCache.Checked & checkRemoveScans.Checked & checkRemoveGit.Checked & checkRemoveConnections.Checked;
        }

        /// <summary>
        /// KeyPreview is on in the designer, so F1 reaches this handler even when a child control
        /// has focus.
        /// </summary>
        private void FormRestoreValues_KeyDown(object sender, KeyEventArgs e) {
            if(e.KeyCode == Keys.F1) {
                Utils.InvokeHelp("menu.html");
            }
        }
        /// <summary>
        /// Reads FormMain.darkMode once, from the constructor. Only the form background changes.
        /// </summary>
        private void ConfigureDarkMode() {
            if(FormMain.darkMode) {
                this.BackColor = System.Drawing.Color.DarkGray;
            }
        }
    }
}
