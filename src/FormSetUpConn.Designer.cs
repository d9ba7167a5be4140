namespace PelnoDor
{
	partial class FormSetUpConn
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormSetUpConn));
			this.listConnections = new System.Windows.Forms.ListBox();
			this.label1 = new System.Windows.Forms.Label();
			this.buttonDelete = new System.Windows.Forms.Button();
			this.buttonConnect = new System.Windows.Forms.Button();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.pictureHelp = new System.Windows.Forms.PictureBox();
			this.label4 = new System.Windows.Forms.Label();
			this.buttonClearFields = new System.Windows.Forms.Button();
			this.buttonCreateOrUpdate = new System.Windows.Forms.Button();
			this.textDatabase = new System.Windows.Forms.TextBox();
			this.label8 = new System.Windows.Forms.Label();
			this.textWh = new System.Windows.Forms.TextBox();
			this.label7 = new System.Windows.Forms.Label();
			this.textRole = new System.Windows.Forms.TextBox();
			this.label6 = new System.Windows.Forms.Label();
			this.textPassword = new System.Windows.Forms.TextBox();
			this.labelPassword = new System.Windows.Forms.Label();
			this.textUsername = new System.Windows.Forms.TextBox();
			this.labelUsername = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.radioCredentials = new System.Windows.Forms.RadioButton();
			this.radioSSO = new System.Windows.Forms.RadioButton();
			this.textServer = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.textName = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.labelWarning = new System.Windows.Forms.Label();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.labelLink = new System.Windows.Forms.LinkLabel();
			this.toolTipSetupConn = new System.Windows.Forms.ToolTip(this.components);
			this.groupBox2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureHelp)).BeginInit();
			this.groupBox1.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.SuspendLayout();
			// 
			// listConnections
			// 
			this.listConnections.FormattingEnabled = true;
			this.listConnections.ItemHeight = 16;
			this.listConnections.Location = new System.Drawing.Point(23, 42);
			this.listConnections.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.listConnections.Name = "listConnections";
			this.listConnections.Size = new System.Drawing.Size(359, 388);
			this.listConnections.TabIndex = 0;
			this.listConnections.SelectedIndexChanged += new System.EventHandler(this.listConnections_SelectedIndexChanged);
			this.listConnections.DoubleClick += new System.EventHandler(this.listConnections_DoubleClick);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(24, 20);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(198, 16);
			this.label1.TabIndex = 1;
			this.label1.Text = "Connect to Snowflake Database";
			// 
			// buttonDelete
			// 
			this.buttonDelete.Location = new System.Drawing.Point(23, 446);
			this.buttonDelete.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.buttonDelete.Name = "buttonDelete";
			this.buttonDelete.Size = new System.Drawing.Size(147, 33);
			this.buttonDelete.TabIndex = 14;
			this.buttonDelete.Text = "Delete";
			this.buttonDelete.UseVisualStyleBackColor = true;
			this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
			// 
			// buttonConnect
			// 
			this.buttonConnect.Location = new System.Drawing.Point(176, 446);
			this.buttonConnect.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.buttonConnect.Name = "buttonConnect";
			this.buttonConnect.Size = new System.Drawing.Size(207, 33);
			this.buttonConnect.TabIndex = 1;
			this.buttonConnect.Text = "Connect";
			this.buttonConnect.UseVisualStyleBackColor = true;
			this.buttonConnect.Click += new System.EventHandler(this.buttonConnect_Click);
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.pictureHelp);
			this.groupBox2.Controls.Add(this.label4);
			this.groupBox2.Controls.Add(this.buttonClearFields);
			this.groupBox2.Controls.Add(this.buttonCreateOrUpdate);
			this.groupBox2.Controls.Add(this.textDatabase);
			this.groupBox2.Controls.Add(this.label8);
			this.groupBox2.Controls.Add(this.textWh);
			this.groupBox2.Controls.Add(this.label7);
			this.groupBox2.Controls.Add(this.textRole);
			this.groupBox2.Controls.Add(this.label6);
			this.groupBox2.Controls.Add(this.textPassword);
			this.groupBox2.Controls.Add(this.labelPassword);
			this.groupBox2.Controls.Add(this.textUsername);
			this.groupBox2.Controls.Add(this.labelUsername);
			this.groupBox2.Controls.Add(this.groupBox1);
			this.groupBox2.Controls.Add(this.textServer);
			this.groupBox2.Controls.Add(this.label3);
			this.groupBox2.Controls.Add(this.textName);
			this.groupBox2.Controls.Add(this.label2);
			this.groupBox2.Location = new System.Drawing.Point(400, 26);
			this.groupBox2.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.groupBox2.Size = new System.Drawing.Size(451, 464);
			this.groupBox2.TabIndex = 19;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Define new connection";
			// 
			// pictureHelp
			// 
			this.pictureHelp.Image = ((System.Drawing.Image)(resources.GetObject("pictureHelp.Image")));
			this.pictureHelp.Location = new System.Drawing.Point(421, 16);
			this.pictureHelp.Margin = new System.Windows.Forms.Padding(4);
			this.pictureHelp.Name = "pictureHelp";
			this.pictureHelp.Size = new System.Drawing.Size(23, 22);
			this.pictureHelp.TabIndex = 34;
			this.pictureHelp.TabStop = false;
			this.toolTipSetupConn.SetToolTip(this.pictureHelp, "Help");
			this.pictureHelp.Click += new System.EventHandler(this.pictureHelp_Click);
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(264, 377);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(122, 16);
			this.label4.TabIndex = 33;
			this.label4.Text = "(*) Mandatory fields";
			// 
			// buttonClearFields
			// 
			this.buttonClearFields.Location = new System.Drawing.Point(25, 420);
			this.buttonClearFields.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.buttonClearFields.Name = "buttonClearFields";
			this.buttonClearFields.Size = new System.Drawing.Size(197, 33);
			this.buttonClearFields.TabIndex = 13;
			this.buttonClearFields.Text = "New / Clear fields";
			this.buttonClearFields.UseVisualStyleBackColor = true;
			this.buttonClearFields.Click += new System.EventHandler(this.buttonClearFields_Click);
			// 
			// buttonCreateOrUpdate
			// 
			this.buttonCreateOrUpdate.Location = new System.Drawing.Point(236, 420);
			this.buttonCreateOrUpdate.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.buttonCreateOrUpdate.Name = "buttonCreateOrUpdate";
			this.buttonCreateOrUpdate.Size = new System.Drawing.Size(188, 33);
			this.buttonCreateOrUpdate.TabIndex = 12;
			this.buttonCreateOrUpdate.Text = "Create or Update";
			this.buttonCreateOrUpdate.UseVisualStyleBackColor = true;
			this.buttonCreateOrUpdate.Click += new System.EventHandler(this.buttonCreateOrUpdate_Click);
			// 
			// textDatabase
			// 
			this.textDatabase.Location = new System.Drawing.Point(25, 377);
			this.textDatabase.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.textDatabase.Name = "textDatabase";
			this.textDatabase.Size = new System.Drawing.Size(196, 22);
			this.textDatabase.TabIndex = 11;
			this.toolTipSetupConn.SetToolTip(this.textDatabase, "Use double quotes if lower-case or special characters");
			this.textDatabase.TextChanged += new System.EventHandler(this.textDatabase_TextChanged);
			this.textDatabase.Leave += new System.EventHandler(this.textDatabase_Leave);
			// 
			// label8
			// 
			this.label8.AutoSize = true;
			this.label8.Location = new System.Drawing.Point(23, 357);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(132, 16);
			this.label8.TabIndex = 32;
			this.label8.Text = "Snowflake Database";
			// 
			// textWh
			// 
			this.textWh.Location = new System.Drawing.Point(25, 313);
			this.textWh.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.textWh.Name = "textWh";
			this.textWh.Size = new System.Drawing.Size(196, 22);
			this.textWh.TabIndex = 9;
			this.toolTipSetupConn.SetToolTip(this.textWh, "Use double quotes if lower-case or special characters");
			this.textWh.TextChanged += new System.EventHandler(this.textWh_TextChanged);
			this.textWh.Leave += new System.EventHandler(this.textWh_Leave);
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(23, 293);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(77, 16);
			this.label7.TabIndex = 30;
			this.label7.Text = "Warehouse";
			// 
			// textRole
			// 
			this.textRole.Location = new System.Drawing.Point(236, 313);
			this.textRole.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.textRole.Name = "textRole";
			this.textRole.Size = new System.Drawing.Size(187, 22);
			this.textRole.TabIndex = 10;
			this.toolTipSetupConn.SetToolTip(this.textRole, "Use double quotes if lower-case or special characters");
			this.textRole.TextChanged += new System.EventHandler(this.textRole_TextChanged);
			this.textRole.Leave += new System.EventHandler(this.textRole_Leave);
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(236, 293);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(36, 16);
			this.label6.TabIndex = 28;
			this.label6.Text = "Role";
			// 
			// textPassword
			// 
			this.textPassword.Location = new System.Drawing.Point(236, 252);
			this.textPassword.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.textPassword.Name = "textPassword";
			this.textPassword.PasswordChar = '*';
			this.textPassword.Size = new System.Drawing.Size(187, 22);
			this.textPassword.TabIndex = 7;
			this.textPassword.TextChanged += new System.EventHandler(this.textPassword_TextChanged);
			// 
			// labelPassword
			// 
			this.labelPassword.AutoSize = true;
			this.labelPassword.Location = new System.Drawing.Point(236, 233);
			this.labelPassword.Name = "labelPassword";
			this.labelPassword.Size = new System.Drawing.Size(83, 16);
			this.labelPassword.TabIndex = 26;
			this.labelPassword.Text = "Password (*)";
			// 
			// textUsername
			// 
			this.textUsername.Location = new System.Drawing.Point(27, 252);
			this.textUsername.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.textUsername.Name = "textUsername";
			this.textUsername.Size = new System.Drawing.Size(195, 22);
			this.textUsername.TabIndex = 6;
			this.textUsername.TextChanged += new System.EventHandler(this.textUsername_TextChanged);
			// 
			// labelUsername
			// 
			this.labelUsername.AutoSize = true;
			this.labelUsername.Location = new System.Drawing.Point(23, 233);
			this.labelUsername.Name = "labelUsername";
			this.labelUsername.Size = new System.Drawing.Size(86, 16);
			this.labelUsername.TabIndex = 24;
			this.labelUsername.Text = "Username (*)";
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.radioCredentials);
			this.groupBox1.Controls.Add(this.radioSSO);
			this.groupBox1.Location = new System.Drawing.Point(25, 148);
			this.groupBox1.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.groupBox1.Size = new System.Drawing.Size(399, 70);
			this.groupBox1.TabIndex = 23;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Authentication type (*)";
			// 
			// radioCredentials
			// 
			this.radioCredentials.AutoSize = true;
			this.radioCredentials.Location = new System.Drawing.Point(205, 31);
			this.radioCredentials.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.radioCredentials.Name = "radioCredentials";
			this.radioCredentials.Size = new System.Drawing.Size(161, 20);
			this.radioCredentials.TabIndex = 5;
			this.radioCredentials.TabStop = true;
			this.radioCredentials.Text = "Snowflake Credentials";
			this.radioCredentials.UseVisualStyleBackColor = true;
			this.radioCredentials.CheckedChanged += new System.EventHandler(this.radioCredentials_CheckedChanged);
			// 
			// radioSSO
			// 
			this.radioSSO.AutoSize = true;
			this.radioSSO.Location = new System.Drawing.Point(23, 31);
			this.radioSSO.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.radioSSO.Name = "radioSSO";
			this.radioSSO.Size = new System.Drawing.Size(156, 20);
			this.radioSSO.TabIndex = 4;
			this.radioSSO.TabStop = true;
			this.radioSSO.Text = "Single Sign-On (SSO)";
			this.radioSSO.UseVisualStyleBackColor = true;
			this.radioSSO.CheckedChanged += new System.EventHandler(this.radioButtonSSO_CheckedChanged);
			// 
			// textServer
			// 
			this.textServer.Location = new System.Drawing.Point(27, 105);
			this.textServer.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.textServer.Name = "textServer";
			this.textServer.Size = new System.Drawing.Size(396, 22);
			this.textServer.TabIndex = 3;
			this.textServer.TextChanged += new System.EventHandler(this.textServer_TextChanged);
			this.textServer.Leave += new System.EventHandler(this.textServer_Leave);
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(23, 85);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(352, 16);
			this.label3.TabIndex = 21;
			this.label3.Text = "Snowflake Server (*)   <account>.snowflakecomputing.com";
			// 
			// textName
			// 
			this.textName.Location = new System.Drawing.Point(27, 49);
			this.textName.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.textName.Name = "textName";
			this.textName.Size = new System.Drawing.Size(396, 22);
			this.textName.TabIndex = 2;
			this.textName.TextChanged += new System.EventHandler(this.textName_TextChanged);
			this.textName.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textName_KeyDown);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(23, 31);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(138, 16);
			this.label2.TabIndex = 19;
			this.label2.Text = "Name / Description (*)";
			// 
			// labelWarning
			// 
			this.labelWarning.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labelWarning.ForeColor = System.Drawing.Color.Red;
			this.labelWarning.Location = new System.Drawing.Point(12, 524);
			this.labelWarning.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.labelWarning.Name = "labelWarning";
			this.labelWarning.Size = new System.Drawing.Size(880, 32);
			this.labelWarning.TabIndex = 20;
			this.labelWarning.Text = "WARNING: Snowflake 64-bit ODBC driver not installed. Download it from the link below:";
			this.labelWarning.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.groupBox2);
			this.groupBox3.Controls.Add(this.buttonDelete);
			this.groupBox3.Controls.Add(this.label1);
			this.groupBox3.Controls.Add(this.listConnections);
			this.groupBox3.Controls.Add(this.buttonConnect);
			this.groupBox3.Location = new System.Drawing.Point(16, 9);
			this.groupBox3.Margin = new System.Windows.Forms.Padding(4);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Padding = new System.Windows.Forms.Padding(4);
			this.groupBox3.Size = new System.Drawing.Size(876, 506);
			this.groupBox3.TabIndex = 22;
			this.groupBox3.TabStop = false;
			// 
			// labelLink
			// 
			this.labelLink.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labelLink.Location = new System.Drawing.Point(16, 556);
			this.labelLink.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.labelLink.Name = "labelLink";
			this.labelLink.Size = new System.Drawing.Size(876, 31);
			this.labelLink.TabIndex = 23;
			this.labelLink.TabStop = true;
			this.labelLink.Text = "https://sfc-repo.snowflakecomputing.com/odbc/win64/latest/index.html";
			this.labelLink.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.labelLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.labelLink_LinkClicked);
			// 
			// FormSetUpConn
			// 
			this.AcceptButton = this.buttonConnect;
			this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(912, 528);
			this.Controls.Add(this.labelLink);
			this.Controls.Add(this.groupBox3);
			this.Controls.Add(this.labelWarning);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.KeyPreview = true;
			this.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.MaximizeBox = false;
			this.Name = "FormSetUpConn";
			this.ShowInTaskbar = false;
			this.Text = "Connect to Snowflake";
			this.Load += new System.EventHandler(this.FormSetUpConn_Load);
			this.Shown += new System.EventHandler(this.FormSetUpConn_Shown);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormSetUpConn_KeyDown);
			this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.FormSetUpConn_KeyUp);
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureHelp)).EndInit();
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.groupBox3.ResumeLayout(false);
			this.groupBox3.PerformLayout();
			this.ResumeLayout(false);
		}

		private System.Windows.Forms.ListBox listConnections;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button buttonDelete;
		private System.Windows.Forms.Button buttonConnect;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.Button buttonCreateOrUpdate;
		private System.Windows.Forms.TextBox textDatabase;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.TextBox textWh;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.TextBox textRole;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.TextBox textPassword;
		private System.Windows.Forms.Label labelPassword;
		private System.Windows.Forms.TextBox textUsername;
		private System.Windows.Forms.Label labelUsername;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.RadioButton radioCredentials;
		private System.Windows.Forms.RadioButton radioSSO;
		private System.Windows.Forms.TextBox textServer;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox textName;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Button buttonClearFields;
		private System.Windows.Forms.Label labelWarning;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.LinkLabel labelLink;
		private System.Windows.Forms.ToolTip toolTipSetupConn;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.PictureBox pictureHelp;
	}
}
