namespace PelnoDor
{
    partial class FormMain
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMain));
            this.mainToolStrip = new System.Windows.Forms.ToolStrip();
            this.ConnectButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.MainProgressBar = new System.Windows.Forms.ToolStripProgressBar();
            this.buttonCancel = new System.Windows.Forms.ToolStripButton();
            this.MainStatus = new System.Windows.Forms.ToolStripLabel();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.mainMenuStrip = new System.Windows.Forms.MenuStrip();
            this.connectMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.connectToSnowflakeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.windowMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openSourceControlToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.viewHelpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.requestSupport = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.checkForUpdatesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.softwareChangelogToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.manageSubscription = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.restoreDefaultValuesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toggleDarkMode = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.aboutPelnoDor = new System.Windows.Forms.ToolStripMenuItem();
            this.mainToolStrip.SuspendLayout();
            this.mainMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainToolStrip
            // 
            this.mainToolStrip.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.mainToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ConnectButton,
            this.toolStripSeparator1,
            this.MainProgressBar,
            this.buttonCancel,
            this.MainStatus});
            this.mainToolStrip.Location = new System.Drawing.Point(0, 28);
            this.mainToolStrip.Name = "mainToolStrip";
            this.mainToolStrip.Size = new System.Drawing.Size(1397, 27);
            this.mainToolStrip.TabIndex = 1;
            this.mainToolStrip.Text = "toolStrip1";
            // 
            // ConnectButton
            // 
            this.ConnectButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ConnectButton.Image = ((System.Drawing.Image)(resources.GetObject("ConnectButton.Image")));
            this.ConnectButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ConnectButton.Name = "ConnectButton";
            this.ConnectButton.Size = new System.Drawing.Size(29, 24);
            this.ConnectButton.Text = "Connect to Snowflake";
            this.ConnectButton.Click += new System.EventHandler(this.ConnectButton_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 27);
            // 
            // MainProgressBar
            // 
            this.MainProgressBar.AutoSize = false;
            this.MainProgressBar.Name = "MainProgressBar";
            this.MainProgressBar.Size = new System.Drawing.Size(200, 15);
            this.MainProgressBar.Visible = false;
            // 
            // buttonCancel
            // 
            this.buttonCancel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.buttonCancel.Image = ((System.Drawing.Image)(resources.GetObject("buttonCancel.Image")));
            this.buttonCancel.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(29, 24);
            this.buttonCancel.Text = "Cancel process";
            this.buttonCancel.Visible = false;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // MainStatus
            // 
            this.MainStatus.Name = "MainStatus";
            this.MainStatus.Size = new System.Drawing.Size(29, 24);
            this.MainStatus.Text = "0%";
            this.MainStatus.Visible = false;
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "checkmark");
            this.imageList.Images.SetKeyName(1, "connectEmpty");
            this.imageList.Images.SetKeyName(2, "connectFilled");
            // 
            // mainMenuStrip
            // 
            this.mainMenuStrip.BackColor = System.Drawing.SystemColors.Control;
            this.mainMenuStrip.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.mainMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.connectMenuItem,
            this.windowMenuItem,
            this.helpMenuItem});
            this.mainMenuStrip.Location = new System.Drawing.Point(0, 0);
            this.mainMenuStrip.Name = "mainMenuStrip";
            this.mainMenuStrip.Padding = new System.Windows.Forms.Padding(5, 2, 0, 2);
            this.mainMenuStrip.Size = new System.Drawing.Size(1397, 28);
            this.mainMenuStrip.TabIndex = 3;
            this.mainMenuStrip.Text = "menuStrip1";
            // 
            // connectMenuItem
            // 
            this.connectMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.connectToSnowflakeToolStripMenuItem});
            this.connectMenuItem.Name = "connectMenuItem";
            this.connectMenuItem.Size = new System.Drawing.Size(77, 24);
            this.connectMenuItem.Text = "Connect";
            // 
            // connectToSnowflakeToolStripMenuItem
            // 
            this.connectToSnowflakeToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("connectToSnowflakeToolStripMenuItem.Image")));
            this.connectToSnowflakeToolStripMenuItem.Name = "connectToSnowflakeToolStripMenuItem";
            this.connectToSnowflakeToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.L;
            this.connectToSnowflakeToolStripMenuItem.Size = new System.Drawing.Size(294, 26);
            this.connectToSnowflakeToolStripMenuItem.Text = "Connect to Snowflake...";
            this.connectToSnowflakeToolStripMenuItem.Click += new System.EventHandler(this.connectToSnowflakeToolStripMenuItem_Click);
            // 
            // windowMenuItem
            // 
            this.windowMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.openSourceControlToolStripMenuItem});
            this.windowMenuItem.Name = "windowMenuItem";
            this.windowMenuItem.Size = new System.Drawing.Size(78, 24);
            this.windowMenuItem.Text = "Window";
            this.windowMenuItem.DropDownOpening += new System.EventHandler(this.WinSelector_DropDownOpening);
            this.windowMenuItem.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.WinSelector_DropDownItemClicked);
            // 
            // openSourceControlToolStripMenuItem
            // 
            this.openSourceControlToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("openSourceControlToolStripMenuItem.Image")));
            this.openSourceControlToolStripMenuItem.Name = "openSourceControlToolStripMenuItem";
            this.openSourceControlToolStripMenuItem.Size = new System.Drawing.Size(199, 26);
            this.openSourceControlToolStripMenuItem.Text = "Source Control...";
            this.openSourceControlToolStripMenuItem.Click += new System.EventHandler(this.openSourceControlToolStripMenuItem_Click);
            // 
            // helpMenuItem
            // 
            this.helpMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.viewHelpToolStripMenuItem,
            this.requestSupport,
            this.toolStripSeparator2,
            this.checkForUpdatesToolStripMenuItem,
            this.softwareChangelogToolStripMenuItem,
            this.toolStripSeparator5,
            this.manageSubscription,
            this.toolStripSeparator3,
            this.restoreDefaultValuesToolStripMenuItem,
            this.toggleDarkMode,
            this.toolStripSeparator4,
            this.aboutPelnoDor});
            this.helpMenuItem.Name = "helpMenuItem";
            this.helpMenuItem.Size = new System.Drawing.Size(55, 24);
            this.helpMenuItem.Text = "Help";
            // 
            // viewHelpToolStripMenuItem
            // 
            this.viewHelpToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("viewHelpToolStripMenuItem.Image")));
            this.viewHelpToolStripMenuItem.Name = "viewHelpToolStripMenuItem";
            this.viewHelpToolStripMenuItem.ShortcutKeyDisplayString = "F1";
            this.viewHelpToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F1;
            this.viewHelpToolStripMenuItem.Size = new System.Drawing.Size(250, 26);
            this.viewHelpToolStripMenuItem.Text = "View Help";
            this.viewHelpToolStripMenuItem.Click += new System.EventHandler(this.viewHelpToolStripMenuItem_Click);
            // 
            // requestSupport
            // 
            this.requestSupport.Image = ((System.Drawing.Image)(resources.GetObject("requestSupport.Image")));
            this.requestSupport.Name = "requestSupport";
            this.requestSupport.Size = new System.Drawing.Size(250, 26);
            this.requestSupport.Text = "Feedback && Support";
            this.requestSupport.Click += new System.EventHandler(this.requestSupport_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(247, 6);
            // 
            // checkForUpdatesToolStripMenuItem
            // 
            this.checkForUpdatesToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("checkForUpdatesToolStripMenuItem.Image")));
            this.checkForUpdatesToolStripMenuItem.Name = "checkForUpdatesToolStripMenuItem";
            this.checkForUpdatesToolStripMenuItem.Size = new System.Drawing.Size(250, 26);
            this.checkForUpdatesToolStripMenuItem.Text = "Check for Updates";
            this.checkForUpdatesToolStripMenuItem.Click += new System.EventHandler(this.checkForUpdatesToolStripMenuItem_Click);
            // 
            // softwareChangelogToolStripMenuItem
            // 
            this.softwareChangelogToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("softwareChangelogToolStripMenuItem.Image")));
            this.softwareChangelogToolStripMenuItem.Name = "softwareChangelogToolStripMenuItem";
            this.softwareChangelogToolStripMenuItem.Size = new System.Drawing.Size(250, 26);
            this.softwareChangelogToolStripMenuItem.Text = "Software Changelog";
            this.softwareChangelogToolStripMenuItem.Click += new System.EventHandler(this.softwareChangelogToolStripMenuItem_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(247, 6);
            // 
            // manageSubscription
            // 
            this.manageSubscription.Image = global::PelnoDor.Properties.Resources.EditDocument_16x;
            this.manageSubscription.Name = "manageSubscription";
            this.manageSubscription.Size = new System.Drawing.Size(250, 26);
            this.manageSubscription.Text = "Manage Subscription";
            this.manageSubscription.Click += new System.EventHandler(this.manageSubscription_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(247, 6);
            // 
            // restoreDefaultValuesToolStripMenuItem
            // 
            this.restoreDefaultValuesToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("restoreDefaultValuesToolStripMenuItem.Image")));
            this.restoreDefaultValuesToolStripMenuItem.Name = "restoreDefaultValuesToolStripMenuItem";
            this.restoreDefaultValuesToolStripMenuItem.Size = new System.Drawing.Size(250, 26);
            this.restoreDefaultValuesToolStripMenuItem.Text = "Restore Default Values...";
            this.restoreDefaultValuesToolStripMenuItem.Click += new System.EventHandler(this.restoreDefaultValuesToolStripMenuItem_Click);
            // 
            // toggleDarkMode
            // 
            this.toggleDarkMode.Image = ((System.Drawing.Image)(resources.GetObject("toggleDarkMode.Image")));
            this.toggleDarkMode.Name = "toggleDarkMode";
            this.toggleDarkMode.Size = new System.Drawing.Size(250, 26);
            this.toggleDarkMode.Text = "Toggle Dark Mode";
            this.toggleDarkMode.Click += new System.EventHandler(this.toggleDarkMode_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(247, 6);
            // 
            // aboutPelnoDor
            // 
            this.aboutPelnoDor.Image = ((System.Drawing.Image)(resources.GetObject("aboutPelnoDor.Image")));
            this.aboutPelnoDor.Name = "aboutPelnoDor";
            this.aboutPelnoDor.Size = new System.Drawing.Size(250, 26);
            this.aboutPelnoDor.Text = "About PelnoDor";
            this.aboutPelnoDor.Click += new System.EventHandler(this.aboutPelnoDor_Click);
            // 
            // FormMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1397, 846);
            this.Controls.Add(this.mainToolStrip);
            this.Controls.Add(this.mainMenuStrip);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.IsMdiContainer = true;
            this.MainMenuStrip = this.mainMenuStrip;
            this.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.Name = "FormMain";
            this.Text = "PelnoDor";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormMain_FormClosing);
            this.Load += new System.EventHandler(this.FormMain_Load);
            this.Resize += new System.EventHandler(this.FormMain_Resize);
            this.mainToolStrip.ResumeLayout(false);
            this.mainToolStrip.PerformLayout();
            this.mainMenuStrip.ResumeLayout(false);
            this.mainMenuStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.ToolStrip mainToolStrip;
        private System.Windows.Forms.ToolStripButton ConnectButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ImageList imageList;
        private System.Windows.Forms.ToolStripProgressBar MainProgressBar;
        private System.Windows.Forms.ToolStripButton buttonCancel;
        private System.Windows.Forms.ToolStripLabel MainStatus;
        private System.Windows.Forms.MenuStrip mainMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem helpMenuItem;
        private System.Windows.Forms.ToolStripMenuItem checkForUpdatesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem viewHelpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem restoreDefaultValuesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem connectMenuItem;
        private System.Windows.Forms.ToolStripMenuItem connectToSnowflakeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem windowMenuItem;
        private System.Windows.Forms.ToolStripMenuItem openSourceControlToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem softwareChangelogToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem toggleDarkMode;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripMenuItem manageSubscription;
        private System.Windows.Forms.ToolStripMenuItem aboutPelnoDor;
        private System.Windows.Forms.ToolStripMenuItem requestSupport;
    }
}
