/*
 * Shows whether an update is available and stores how often updates are checked automatically. The
 * constructor shows either Yes and No buttons or a single OK button and binds Enter and Escape to
 * match. The caller reads DialogResult: Yes, No or Cancel. Every change to the frequency combo is
 * written straight to Config, including the one made while the constructor runs.
 */
using System;
using System.Windows.Forms;

namespace PelnoDor
{
    public class FormUpdater : Form
    {
        private System.ComponentModel.IContainer components = null;
        private Button buttonYes;
        private Button buttonNo;
        private Label labelStatus;
        private ComboBox comboAutoCheck;
        private Label labelOption;
        private Button buttonClose;

        /// <summary>
        /// An empty checkForUpdates means the stored setting is shown, defaulting to "Daily".
        /// </summary>
        public FormUpdater(bool updateAvailable, string checkForUpdates = "")
        {
            InitializeComponent();
            if (updateAvailable)
            {
                labelStatus.Text = "A newer version of PelnoDor is available. Download and upgrade now?";
                buttonYes.Visible = true;
                buttonNo.Visible = true;
                buttonClose.Visible = false;
                // Enter means upgrade and Escape means decline.
                AcceptButton = buttonYes;
                CancelButton = buttonNo;
            }
            else
            {
                labelStatus.Text = "You are using the latest version of PelnoDor.";
                buttonYes.Visible = false;
                buttonNo.Visible = false;
                buttonClose.Visible = true;
                // Both Enter and Escape close the informational dialog.
                AcceptButton = buttonClose;
                CancelButton = buttonClose;
            }

            // Setting the text selects the matching entry, which raises SelectedIndexChanged and
            // saves it: the stored value is written back, a value passed in is kept.
            if (string.IsNullOrEmpty(checkForUpdates))
                comboAutoCheck.Text = Config.GetString("CheckForUpdates", "Daily");
            else
                comboAutoCheck.Text = checkForUpdates;
            
            ConfigureDarkMode();
            
        }

        private void ConfigureDarkMode()
        {
            
            if (FormMain.darkMode)
            {
                this.BackColor = System.Drawing.Color.DarkGray;
            }
        }
        private void comboAutoCheck_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Runs on every selection change, so no separate save step exists.
            Config.SetString("CheckForUpdates", comboAutoCheck.Text);
        }

        private void buttonYes_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Yes;
            Close();
        }

        private void buttonNo_Click(object sender, EventArgs e)
        {
            // The designer gives this button DialogResult.Cancel, but that is set before Click is
            // raised, so this No is what the caller sees, also when Escape is used.
            DialogResult = DialogResult.No;
            Close();
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// ControlBox is off, so the dialog has no title-bar close button and only its buttons,
        /// Enter or Escape close it.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormUpdater));
            this.buttonYes = new Button();
            this.buttonNo = new Button();
            this.labelStatus = new Label();
            this.comboAutoCheck = new ComboBox();
            this.labelOption = new Label();
            this.buttonClose = new Button();
            this.SuspendLayout();
            // 
            // buttonYes
            // 
            this.buttonYes.Location = new System.Drawing.Point(71, 60);
            this.buttonYes.Name = "buttonYes";
            this.buttonYes.Size = new System.Drawing.Size(217, 32);
            this.buttonYes.TabIndex = 1;
            this.buttonYes.Text = "Yes, update to the latest version";
            this.buttonYes.UseVisualStyleBackColor = true;
            this.buttonYes.Click += new EventHandler(this.buttonYes_Click);
            // 
            // buttonNo
            // 
            this.buttonNo.DialogResult = DialogResult.Cancel;
            this.buttonNo.Location = new System.Drawing.Point(294, 60);
            this.buttonNo.Name = "buttonNo";
            this.buttonNo.Size = new System.Drawing.Size(217, 32);
            this.buttonNo.TabIndex = 2;
            this.buttonNo.Text = "No, continue with this version";
            this.buttonNo.UseVisualStyleBackColor = true;
            this.buttonNo.Click += new EventHandler(this.buttonNo_Click);
            // 
            // labelStatus
            // 
            this.labelStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelStatus.ForeColor = System.Drawing.Color.DarkBlue;
            this.labelStatus.Location = new System.Drawing.Point(9, 9);
            this.labelStatus.Name = "labelStatus";
            this.labelStatus.Size = new System.Drawing.Size(562, 44);
            this.labelStatus.TabIndex = 3;
            this.labelStatus.Text = "You are using the latest version of PelnoDor.";
            this.labelStatus.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // comboAutoCheck
            // 
            this.comboAutoCheck.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboAutoCheck.FormattingEnabled = true;
            this.comboAutoCheck.Items.AddRange(new object[] {
            "Daily",
            "Weekly",
            "Monthly",
            "None"});
            this.comboAutoCheck.Location = new System.Drawing.Point(294, 112);
            this.comboAutoCheck.Name = "comboAutoCheck";
            this.comboAutoCheck.Size = new System.Drawing.Size(70, 21);
            this.comboAutoCheck.TabIndex = 4;
            this.comboAutoCheck.SelectedIndexChanged += new EventHandler(this.comboAutoCheck_SelectedIndexChanged);
            // 
            // labelOption
            // 
            this.labelOption.Location = new System.Drawing.Point(90, 115);
            this.labelOption.Name = "labelOption";
            this.labelOption.Size = new System.Drawing.Size(198, 18);
            this.labelOption.TabIndex = 5;
            this.labelOption.Text = "Automatically check for updates";
            this.labelOption.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // buttonClose
            // 
            this.buttonClose.DialogResult = DialogResult.Cancel;
            this.buttonClose.Location = new System.Drawing.Point(383, 108);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(111, 27);
            this.buttonClose.TabIndex = 6;
            this.buttonClose.Text = "OK";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new EventHandler(this.buttonClose_Click);
            // 
            // FormUpdater
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.buttonNo;
            this.ClientSize = new System.Drawing.Size(580, 145);
            this.ControlBox = false;
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.labelOption);
            this.Controls.Add(this.comboAutoCheck);
            this.Controls.Add(this.buttonNo);
            this.Controls.Add(this.buttonYes);
            this.Controls.Add(this.labelStatus);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormUpdater";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Check for Updates";
            this.ResumeLayout(false);
        }
    }
}
