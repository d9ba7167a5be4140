namespace PelnoDor
{
    partial class FormSourceControl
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormSourceControl));
            this.buttonClone = new System.Windows.Forms.Button();
            this.folderBrowserGit = new System.Windows.Forms.FolderBrowserDialog();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.buttonDelBranch = new System.Windows.Forms.Button();
            this.buttonConnect = new System.Windows.Forms.Button();
            this.buttonCreateBranch = new System.Windows.Forms.Button();
            this.labelBranch = new System.Windows.Forms.Label();
            this.comboBranch = new System.Windows.Forms.ComboBox();
            this.buttonRefresh = new System.Windows.Forms.Button();
            this.buttonSync = new System.Windows.Forms.Button();
            this.buttonCommit = new System.Windows.Forms.Button();
            this.buttonInit = new System.Windows.Forms.Button();
            this.labelStatus = new System.Windows.Forms.Label();
            this.textServer = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.buttonCMD = new System.Windows.Forms.Button();
            this.buttonFileExplorer = new System.Windows.Forms.Button();
            this.buttonChangeLocation = new System.Windows.Forms.Button();
            this.textLocalRepo = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.textRemoteRepo = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.toolTipSource = new System.Windows.Forms.ToolTip(this.components);
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonClone
            // 
            this.buttonClone.Location = new System.Drawing.Point(19, 165);
            this.buttonClone.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.buttonClone.Name = "buttonClone";
            this.buttonClone.Size = new System.Drawing.Size(275, 28);
            this.buttonClone.TabIndex = 3;
            this.buttonClone.Text = "Clone Remote Repository";
            this.toolTipSource.SetToolTip(this.buttonClone, "Use this option if a remote repository already exists");
            this.buttonClone.UseVisualStyleBackColor = true;
            this.buttonClone.Click += new System.EventHandler(this.buttonClone_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.buttonDelBranch);
            this.groupBox1.Controls.Add(this.buttonConnect);
            this.groupBox1.Controls.Add(this.buttonCreateBranch);
            this.groupBox1.Controls.Add(this.labelBranch);
            this.groupBox1.Controls.Add(this.comboBranch);
            this.groupBox1.Controls.Add(this.buttonRefresh);
            this.groupBox1.Controls.Add(this.buttonSync);
            this.groupBox1.Controls.Add(this.buttonCommit);
            this.groupBox1.Controls.Add(this.buttonInit);
            this.groupBox1.Controls.Add(this.labelStatus);
            this.groupBox1.Controls.Add(this.textServer);
            this.groupBox1.Controls.Add(this.buttonClone);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Location = new System.Drawing.Point(13, 14);
            this.groupBox1.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Padding = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.groupBox1.Size = new System.Drawing.Size(875, 245);
            this.groupBox1.TabIndex = 13;
            this.groupBox1.TabStop = false;
            this.groupBox1.Enter += new System.EventHandler(this.groupBox1_Enter);
            // 
            // buttonDelBranch
            // 
            this.buttonDelBranch.Location = new System.Drawing.Point(669, 82);
            this.buttonDelBranch.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.buttonDelBranch.Name = "buttonDelBranch";
            this.buttonDelBranch.Size = new System.Drawing.Size(187, 30);
            this.buttonDelBranch.TabIndex = 2;
            this.buttonDelBranch.Text = "Delete branch...";
            this.buttonDelBranch.UseVisualStyleBackColor = true;
            this.buttonDelBranch.Click += new System.EventHandler(this.buttonDelBranch_Click);
            // 
            // buttonConnect
            // 
            this.buttonConnect.Location = new System.Drawing.Point(584, 165);
            this.buttonConnect.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.buttonConnect.Name = "buttonConnect";
            this.buttonConnect.Size = new System.Drawing.Size(271, 27);
            this.buttonConnect.TabIndex = 5;
            this.buttonConnect.Text = "Connect Branch to Remote Repo";
            this.toolTipSource.SetToolTip(this.buttonConnect, "Use this option to connect the local repo to a remote branch");
            this.buttonConnect.UseVisualStyleBackColor = true;
            this.buttonConnect.Click += new System.EventHandler(this.buttonConnect_Click);
            // 
            // buttonCreateBranch
            // 
            this.buttonCreateBranch.Location = new System.Drawing.Point(669, 57);
            this.buttonCreateBranch.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.buttonCreateBranch.Name = "buttonCreateBranch";
            this.buttonCreateBranch.Size = new System.Drawing.Size(187, 26);
            this.buttonCreateBranch.TabIndex = 1;
            this.buttonCreateBranch.Text = "Create branch...";
            this.buttonCreateBranch.UseVisualStyleBackColor = true;
            this.buttonCreateBranch.Click += new System.EventHandler(this.buttonCreateBranch_Click);
            // 
            // labelBranch
            // 
            this.labelBranch.AutoSize = true;
            this.labelBranch.Location = new System.Drawing.Point(667, 12);
            this.labelBranch.Name = "labelBranch";
            this.labelBranch.Size = new System.Drawing.Size(103, 17);
            this.labelBranch.TabIndex = 23;
            this.labelBranch.Text = "Current branch";
            // 
            // comboBranch
            // 
            this.comboBranch.FormattingEnabled = true;
            this.comboBranch.Location = new System.Drawing.Point(669, 32);
            this.comboBranch.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.comboBranch.Name = "comboBranch";
            this.comboBranch.Size = new System.Drawing.Size(187, 24);
            this.comboBranch.TabIndex = 0;
            this.comboBranch.SelectedIndexChanged += new System.EventHandler(this.comboBranch_SelectedIndexChanged);
            this.comboBranch.SelectedValueChanged += new System.EventHandler(this.comboBranch_SelectedValueChanged);
            // 
            // buttonRefresh
            // 
            this.buttonRefresh.Location = new System.Drawing.Point(584, 202);
            this.buttonRefresh.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.buttonRefresh.Name = "buttonRefresh";
            this.buttonRefresh.Size = new System.Drawing.Size(271, 27);
            this.buttonRefresh.TabIndex = 8;
            this.buttonRefresh.Text = "Refresh";
            this.toolTipSource.SetToolTip(this.buttonRefresh, "Refresh status");
            this.buttonRefresh.UseVisualStyleBackColor = true;
            this.buttonRefresh.Click += new System.EventHandler(this.buttonRefresh_Click);
            // 
            // buttonSync
            // 
            this.buttonSync.Location = new System.Drawing.Point(301, 201);
            this.buttonSync.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.buttonSync.Name = "buttonSync";
            this.buttonSync.Size = new System.Drawing.Size(276, 28);
            this.buttonSync.TabIndex = 7;
            this.buttonSync.Text = "Sync to Remote Repository";
            this.toolTipSource.SetToolTip(this.buttonSync, "Use this option to synchronize the local repo with the remote repository");
            this.buttonSync.UseVisualStyleBackColor = true;
            this.buttonSync.Click += new System.EventHandler(this.buttonSync_Click);
            // 
            // buttonCommit
            // 
            this.buttonCommit.Location = new System.Drawing.Point(19, 201);
            this.buttonCommit.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.buttonCommit.Name = "buttonCommit";
            this.buttonCommit.Size = new System.Drawing.Size(275, 28);
            this.buttonCommit.TabIndex = 6;
            this.buttonCommit.Text = "Commit Changes";
            this.toolTipSource.SetToolTip(this.buttonCommit, "Use this option to commit the changes in the local repo");
            this.buttonCommit.UseVisualStyleBackColor = true;
            this.buttonCommit.Click += new System.EventHandler(this.buttonCommit_Click);
            // 
            // buttonInit
            // 
            this.buttonInit.Location = new System.Drawing.Point(301, 165);
            this.buttonInit.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.buttonInit.Name = "buttonInit";
            this.buttonInit.Size = new System.Drawing.Size(276, 28);
            this.buttonInit.TabIndex = 4;
            this.buttonInit.Text = "Initialize Local Repository";
            this.toolTipSource.SetToolTip(this.buttonInit, "Use this option if you want to create a new repository");
            this.buttonInit.UseVisualStyleBackColor = true;
            this.buttonInit.Click += new System.EventHandler(this.buttonInit_Click);
            // 
            // labelStatus
            // 
            this.labelStatus.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelStatus.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.labelStatus.Location = new System.Drawing.Point(19, 32);
            this.labelStatus.Name = "labelStatus";
            this.labelStatus.Size = new System.Drawing.Size(641, 78);
            this.labelStatus.TabIndex = 17;
            this.labelStatus.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // textServer
            // 
            this.textServer.Enabled = false;
            this.textServer.Location = new System.Drawing.Point(19, 132);
            this.textServer.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.textServer.Name = "textServer";
            this.textServer.Size = new System.Drawing.Size(835, 22);
            this.textServer.TabIndex = 14;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(15, 112);
            this.label3.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(50, 17);
            this.label3.TabIndex = 13;
            this.label3.Text = "Server";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.buttonCMD);
            this.groupBox2.Controls.Add(this.buttonFileExplorer);
            this.groupBox2.Controls.Add(this.buttonChangeLocation);
            this.groupBox2.Controls.Add(this.textLocalRepo);
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Location = new System.Drawing.Point(13, 276);
            this.groupBox2.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Padding = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.groupBox2.Size = new System.Drawing.Size(875, 128);
            this.groupBox2.TabIndex = 14;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Local folder";
            this.groupBox2.Enter += new System.EventHandler(this.groupBox2_Enter);
            // 
            // buttonCMD
            // 
            this.buttonCMD.Location = new System.Drawing.Point(692, 81);
            this.buttonCMD.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.buttonCMD.Name = "buttonCMD";
            this.buttonCMD.Size = new System.Drawing.Size(169, 28);
            this.buttonCMD.TabIndex = 11;
            this.buttonCMD.Text = "Open in CMD";
            this.toolTipSource.SetToolTip(this.buttonCMD, "Open folder in command line. You can use it to run GIT commands manually (requires GIT CLI)");
            this.buttonCMD.UseVisualStyleBackColor = true;
            this.buttonCMD.Click += new System.EventHandler(this.buttonCMD_Click);
            // 
            // buttonFileExplorer
            // 
            this.buttonFileExplorer.Location = new System.Drawing.Point(515, 81);
            this.buttonFileExplorer.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.buttonFileExplorer.Name = "buttonFileExplorer";
            this.buttonFileExplorer.Size = new System.Drawing.Size(169, 28);
            this.buttonFileExplorer.TabIndex = 10;
            this.buttonFileExplorer.Text = "Open in File Explorer";
            this.buttonFileExplorer.UseVisualStyleBackColor = true;
            this.buttonFileExplorer.Click += new System.EventHandler(this.buttonFileExplorer_Click);
            // 
            // buttonChangeLocation
            // 
            this.buttonChangeLocation.Location = new System.Drawing.Point(364, 81);
            this.buttonChangeLocation.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.buttonChangeLocation.Name = "buttonChangeLocation";
            this.buttonChangeLocation.Size = new System.Drawing.Size(143, 28);
            this.buttonChangeLocation.TabIndex = 9;
            this.buttonChangeLocation.Text = "Change location";
            this.buttonChangeLocation.UseVisualStyleBackColor = true;
            this.buttonChangeLocation.Click += new System.EventHandler(this.buttonChangeLocation_Click);
            // 
            // textLocalRepo
            // 
            this.textLocalRepo.Enabled = false;
            this.textLocalRepo.Location = new System.Drawing.Point(17, 49);
            this.textLocalRepo.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.textLocalRepo.Name = "textLocalRepo";
            this.textLocalRepo.Size = new System.Drawing.Size(843, 22);
            this.textLocalRepo.TabIndex = 4;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(15, 30);
            this.label1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(62, 17);
            this.label1.TabIndex = 3;
            this.label1.Text = "Location";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.textRemoteRepo);
            this.groupBox3.Controls.Add(this.label4);
            this.groupBox3.Location = new System.Drawing.Point(13, 421);
            this.groupBox3.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Padding = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.groupBox3.Size = new System.Drawing.Size(875, 98);
            this.groupBox3.TabIndex = 15;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Remote Git repository";
            // 
            // textRemoteRepo
            // 
            this.textRemoteRepo.Location = new System.Drawing.Point(17, 49);
            this.textRemoteRepo.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.textRemoteRepo.Name = "textRemoteRepo";
            this.textRemoteRepo.Size = new System.Drawing.Size(843, 22);
            this.textRemoteRepo.TabIndex = 12;
            this.textRemoteRepo.TextChanged += new System.EventHandler(this.textRemoteRepo_TextChanged);
            this.textRemoteRepo.Leave += new System.EventHandler(this.textRemoteRepo_Leave);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(15, 30);
            this.label4.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(36, 17);
            this.label4.TabIndex = 9;
            this.label4.Text = "URL";
            // 
            // FormSourceControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(903, 533);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormSourceControl";
            this.ShowInTaskbar = false;
            this.Text = "Source Control";
            this.Load += new System.EventHandler(this.FormSourceControl_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormSourceControl_KeyDown);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.FormSourceControl_KeyUp);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Button buttonClone;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserGit;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.TextBox textServer;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Button buttonChangeLocation;
        private System.Windows.Forms.TextBox textLocalRepo;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.TextBox textRemoteRepo;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Button buttonFileExplorer;
        private System.Windows.Forms.Button buttonCMD;
        private System.Windows.Forms.ToolTip toolTipSource;
        private System.Windows.Forms.Label labelStatus;
        private System.Windows.Forms.Button buttonCommit;
        private System.Windows.Forms.Button buttonInit;
        private System.Windows.Forms.Button buttonSync;
        private System.Windows.Forms.Button buttonRefresh;
        private System.Windows.Forms.Label labelBranch;
        private System.Windows.Forms.ComboBox comboBranch;
        private System.Windows.Forms.Button buttonCreateBranch;
        private System.Windows.Forms.Button buttonConnect;
        private System.Windows.Forms.Button buttonDelBranch;
    }
}
