namespace PelnoDor
{
  partial class FormManageSubscription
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
      System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormManageSubscription));
      System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
      this.dataGridSubscriptions = new System.Windows.Forms.DataGridView();
      this.groupEmail = new System.Windows.Forms.GroupBox();
      this.buttonSearch = new System.Windows.Forms.Button();
      this.textBoxEmail = new System.Windows.Forms.TextBox();
      this.label1 = new System.Windows.Forms.Label();
      this.groupEntries = new System.Windows.Forms.GroupBox();
      this.labelCount = new System.Windows.Forms.Label();
      this.buttonSendPin = new System.Windows.Forms.Button();
      this.textBoxPin = new System.Windows.Forms.TextBox();
      this.label3 = new System.Windows.Forms.Label();
      this.groupPin = new System.Windows.Forms.GroupBox();
      this.buttonPinOK = new System.Windows.Forms.Button();
      this.groupSubscriptions = new System.Windows.Forms.GroupBox();
      this.buttonStartOver = new System.Windows.Forms.Button();
      this.groupStart = new System.Windows.Forms.GroupBox();
      this.tabSubscriptions = new System.Windows.Forms.TabControl();
      this.tabContact = new System.Windows.Forms.TabPage();
      this.label15 = new System.Windows.Forms.Label();
      this.textBoxPostal = new System.Windows.Forms.TextBox();
      this.linkEmail = new System.Windows.Forms.LinkLabel();
      this.label20 = new System.Windows.Forms.Label();
      this.label19 = new System.Windows.Forms.Label();
      this.label18 = new System.Windows.Forms.Label();
      this.buttonSaveCustomer = new System.Windows.Forms.Button();
      this.textBoxCountry = new System.Windows.Forms.TextBox();
      this.label17 = new System.Windows.Forms.Label();
      this.textBoxRegion = new System.Windows.Forms.TextBox();
      this.label16 = new System.Windows.Forms.Label();
      this.textBoxCity = new System.Windows.Forms.TextBox();
      this.label14 = new System.Windows.Forms.Label();
      this.textBoxContactEmailAddress = new System.Windows.Forms.TextBox();
      this.label13 = new System.Windows.Forms.Label();
      this.textBoxAddressLine2 = new System.Windows.Forms.TextBox();
      this.label12 = new System.Windows.Forms.Label();
      this.textBoxAddressLine1 = new System.Windows.Forms.TextBox();
      this.label11 = new System.Windows.Forms.Label();
      this.textBoxContactPerson = new System.Windows.Forms.TextBox();
      this.label10 = new System.Windows.Forms.Label();
      this.textBoxCustomer = new System.Windows.Forms.TextBox();
      this.label4 = new System.Windows.Forms.Label();
      this.tabAdmins = new System.Windows.Forms.TabPage();
      this.buttonCorpRemoveAdmin = new System.Windows.Forms.Button();
      this.listCorpAdmins = new System.Windows.Forms.ListBox();
      this.textCorpAdminDesc = new System.Windows.Forms.TextBox();
      this.buttonCorpAddAdmin = new System.Windows.Forms.Button();
      this.textCorpAdmin = new System.Windows.Forms.TextBox();
      this.label6 = new System.Windows.Forms.Label();
      this.tabAccounts = new System.Windows.Forms.TabPage();
      this.buttonCorpRemoveAccount = new System.Windows.Forms.Button();
      this.listCorpAccounts = new System.Windows.Forms.ListBox();
      this.textCorpAccountDesc = new System.Windows.Forms.TextBox();
      this.buttonCorpAddAccount = new System.Windows.Forms.Button();
      this.textCorpAccount = new System.Windows.Forms.TextBox();
      this.label5 = new System.Windows.Forms.Label();
      this.tabDomains = new System.Windows.Forms.TabPage();
      this.buttonConsRemoveDomain = new System.Windows.Forms.Button();
      this.listConsDomains = new System.Windows.Forms.ListBox();
      this.textConsDomainDesc = new System.Windows.Forms.TextBox();
      this.buttonConsAddDomain = new System.Windows.Forms.Button();
      this.textConsDomain = new System.Windows.Forms.TextBox();
      this.label7 = new System.Windows.Forms.Label();
      this.tabConnections = new System.Windows.Forms.TabPage();
      this.textBoxCorpConnectionsDesc = new System.Windows.Forms.TextBox();
      this.checkDB = new System.Windows.Forms.CheckBox();
      this.checkRole = new System.Windows.Forms.CheckBox();
      this.checkWH = new System.Windows.Forms.CheckBox();
      this.listCorpConnections = new System.Windows.Forms.ListBox();
      this.buttonCorpRemoveConnection = new System.Windows.Forms.Button();
      this.buttonImportConnStrings = new System.Windows.Forms.Button();
      this.tabMyAccounts = new System.Windows.Forms.TabPage();
      this.textMemberUser = new System.Windows.Forms.TextBox();
      this.label9 = new System.Windows.Forms.Label();
      this.buttonMemberRemoveUsernames = new System.Windows.Forms.Button();
      this.listMemberUsernames = new System.Windows.Forms.ListBox();
      this.textMemberUsernamesDesc = new System.Windows.Forms.TextBox();
      this.buttonMemberAddUsername = new System.Windows.Forms.Button();
      this.textMemberAccount = new System.Windows.Forms.TextBox();
      this.label8 = new System.Windows.Forms.Label();
      this.tabEmailAddress = new System.Windows.Forms.TabPage();
      this.textIndividualEmailDesc = new System.Windows.Forms.TextBox();
      this.textIndividualEmailAddress = new System.Windows.Forms.TextBox();
      this.label2 = new System.Windows.Forms.Label();
      this.tabAdoption = new System.Windows.Forms.TabPage();
      this.textAdoptionFilter = new System.Windows.Forms.TextBox();
      this.labelAdoptionCount = new System.Windows.Forms.Label();
      this.groupBox2 = new System.Windows.Forms.GroupBox();
      this.checkDate = new System.Windows.Forms.CheckBox();
      this.checkVersion = new System.Windows.Forms.CheckBox();
      this.checkUsername = new System.Windows.Forms.CheckBox();
      this.checkAccount = new System.Windows.Forms.CheckBox();
      this.buttonRefreshReport = new System.Windows.Forms.Button();
      this.groupBox1 = new System.Windows.Forms.GroupBox();
      this.radioYear = new System.Windows.Forms.RadioButton();
      this.radioMonth = new System.Windows.Forms.RadioButton();
      this.radioWeek = new System.Windows.Forms.RadioButton();
      this.radioDay = new System.Windows.Forms.RadioButton();
      this.dataGridAdoption = new System.Windows.Forms.DataGridView();
      this.buttonClose = new System.Windows.Forms.Button();
      this.labelCompanyAndRole = new System.Windows.Forms.Label();
      this.panelActions = new System.Windows.Forms.Panel();
      this.buttonDiscard = new System.Windows.Forms.Button();
      this.buttonSave = new System.Windows.Forms.Button();
      this.buttonManageBilling = new System.Windows.Forms.Button();
      ((System.ComponentModel.ISupportInitialize)(this.dataGridSubscriptions)).BeginInit();
      this.groupEmail.SuspendLayout();
      this.groupEntries.SuspendLayout();
      this.groupPin.SuspendLayout();
      this.groupSubscriptions.SuspendLayout();
      this.groupStart.SuspendLayout();
      this.tabSubscriptions.SuspendLayout();
      this.tabContact.SuspendLayout();
      this.tabAdmins.SuspendLayout();
      this.tabAccounts.SuspendLayout();
      this.tabDomains.SuspendLayout();
      this.tabConnections.SuspendLayout();
      this.tabMyAccounts.SuspendLayout();
      this.tabEmailAddress.SuspendLayout();
      this.tabAdoption.SuspendLayout();
      this.groupBox2.SuspendLayout();
      this.groupBox1.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.dataGridAdoption)).BeginInit();
      this.panelActions.SuspendLayout();
      this.SuspendLayout();
      // 
      // dataGridSubscriptions
      // 
      this.dataGridSubscriptions.AllowUserToAddRows = false;
      this.dataGridSubscriptions.AllowUserToDeleteRows = false;
      this.dataGridSubscriptions.AllowUserToOrderColumns = true;
      this.dataGridSubscriptions.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.dataGridSubscriptions.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
      dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
      dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
      dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
      dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Control;
      dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
      dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
      this.dataGridSubscriptions.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
      this.dataGridSubscriptions.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
      this.dataGridSubscriptions.EnableHeadersVisualStyles = false;
      this.dataGridSubscriptions.Location = new System.Drawing.Point(21, 31);
      this.dataGridSubscriptions.Margin = new System.Windows.Forms.Padding(4);
      this.dataGridSubscriptions.Name = "dataGridSubscriptions";
      this.dataGridSubscriptions.ReadOnly = true;
      this.dataGridSubscriptions.RowHeadersWidth = 51;
      this.dataGridSubscriptions.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
      this.dataGridSubscriptions.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
      this.dataGridSubscriptions.Size = new System.Drawing.Size(1168, 113);
      this.dataGridSubscriptions.TabIndex = 5;
      this.dataGridSubscriptions.TabStop = false;
      this.dataGridSubscriptions.RowEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridSubscriptions_RowEnter);
      // 
      // groupEmail
      // 
      this.groupEmail.Controls.Add(this.buttonSearch);
      this.groupEmail.Controls.Add(this.textBoxEmail);
      this.groupEmail.Controls.Add(this.label1);
      this.groupEmail.Location = new System.Drawing.Point(12, 12);
      this.groupEmail.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
      this.groupEmail.Name = "groupEmail";
      this.groupEmail.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
      this.groupEmail.Size = new System.Drawing.Size(924, 94);
      this.groupEmail.TabIndex = 4;
      this.groupEmail.TabStop = false;
      // 
      // buttonSearch
      // 
      this.buttonSearch.Location = new System.Drawing.Point(488, 46);
      this.buttonSearch.Margin = new System.Windows.Forms.Padding(4);
      this.buttonSearch.Name = "buttonSearch";
      this.buttonSearch.Size = new System.Drawing.Size(287, 28);
      this.buttonSearch.TabIndex = 1;
      this.buttonSearch.Text = "Search for subscriptions";
      this.buttonSearch.UseVisualStyleBackColor = true;
      this.buttonSearch.Click += new System.EventHandler(this.buttonSearch_Click);
      // 
      // textBoxEmail
      // 
      this.textBoxEmail.Location = new System.Drawing.Point(21, 49);
      this.textBoxEmail.Margin = new System.Windows.Forms.Padding(4);
      this.textBoxEmail.Name = "textBoxEmail";
      this.textBoxEmail.Size = new System.Drawing.Size(459, 22);
      this.textBoxEmail.TabIndex = 0;
      this.textBoxEmail.Enter += new System.EventHandler(this.textBoxEmail_Enter);
      // 
      // label1
      // 
      this.label1.AutoSize = true;
      this.label1.Location = new System.Drawing.Point(19, 30);
      this.label1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(297, 16);
      this.label1.TabIndex = 3;
      this.label1.Text = "Enter email address associated to subscription/s";
      // 
      // groupEntries
      // 
      this.groupEntries.Controls.Add(this.labelCount);
      this.groupEntries.Location = new System.Drawing.Point(12, 112);
      this.groupEntries.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
      this.groupEntries.Name = "groupEntries";
      this.groupEntries.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
      this.groupEntries.Size = new System.Drawing.Size(377, 94);
      this.groupEntries.TabIndex = 6;
      this.groupEntries.TabStop = false;
      this.groupEntries.Visible = false;
      // 
      // labelCount
      // 
      this.labelCount.AutoSize = true;
      this.labelCount.Font = new System.Drawing.Font("Microsoft Sans Serif", 13.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.labelCount.Location = new System.Drawing.Point(97, 34);
      this.labelCount.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
      this.labelCount.Name = "labelCount";
      this.labelCount.Size = new System.Drawing.Size(171, 29);
      this.labelCount.TabIndex = 3;
      this.labelCount.Text = "0 entries found";
      // 
      // buttonSendPin
      // 
      this.buttonSendPin.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.buttonSendPin.Location = new System.Drawing.Point(568, 39);
      this.buttonSendPin.Margin = new System.Windows.Forms.Padding(4);
      this.buttonSendPin.Name = "buttonSendPin";
      this.buttonSendPin.Size = new System.Drawing.Size(239, 28);
      this.buttonSendPin.TabIndex = 4;
      this.buttonSendPin.Text = "Send me a new pin";
      this.buttonSendPin.UseVisualStyleBackColor = true;
      this.buttonSendPin.Click += new System.EventHandler(this.buttonSendPin_Click);
      // 
      // textBoxPin
      // 
      this.textBoxPin.Location = new System.Drawing.Point(293, 42);
      this.textBoxPin.Margin = new System.Windows.Forms.Padding(4);
      this.textBoxPin.Name = "textBoxPin";
      this.textBoxPin.Size = new System.Drawing.Size(99, 22);
      this.textBoxPin.TabIndex = 2;
      this.textBoxPin.UseSystemPasswordChar = true;
      this.textBoxPin.Enter += new System.EventHandler(this.textBoxPin_Enter);
      // 
      // label3
      // 
      this.label3.Location = new System.Drawing.Point(5, 46);
      this.label3.Name = "label3";
      this.label3.Size = new System.Drawing.Size(280, 22);
      this.label3.TabIndex = 6;
      this.label3.Text = "Enter pin to manage subscriptions";
      this.label3.TextAlign = System.Drawing.ContentAlignment.TopRight;
      // 
      // groupPin
      // 
      this.groupPin.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.groupPin.Controls.Add(this.buttonPinOK);
      this.groupPin.Controls.Add(this.buttonSendPin);
      this.groupPin.Controls.Add(this.label3);
      this.groupPin.Controls.Add(this.textBoxPin);
      this.groupPin.Location = new System.Drawing.Point(395, 112);
      this.groupPin.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
      this.groupPin.Name = "groupPin";
      this.groupPin.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
      this.groupPin.Size = new System.Drawing.Size(829, 94);
      this.groupPin.TabIndex = 7;
      this.groupPin.TabStop = false;
      this.groupPin.Visible = false;
      // 
      // buttonPinOK
      // 
      this.buttonPinOK.Location = new System.Drawing.Point(400, 39);
      this.buttonPinOK.Margin = new System.Windows.Forms.Padding(4);
      this.buttonPinOK.Name = "buttonPinOK";
      this.buttonPinOK.Size = new System.Drawing.Size(61, 28);
      this.buttonPinOK.TabIndex = 3;
      this.buttonPinOK.Text = "OK";
      this.buttonPinOK.UseVisualStyleBackColor = true;
      this.buttonPinOK.Click += new System.EventHandler(this.buttonPinOK_Click);
      // 
      // groupSubscriptions
      // 
      this.groupSubscriptions.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.groupSubscriptions.Controls.Add(this.dataGridSubscriptions);
      this.groupSubscriptions.Location = new System.Drawing.Point(12, 228);
      this.groupSubscriptions.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
      this.groupSubscriptions.Name = "groupSubscriptions";
      this.groupSubscriptions.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
      this.groupSubscriptions.Size = new System.Drawing.Size(1212, 167);
      this.groupSubscriptions.TabIndex = 8;
      this.groupSubscriptions.TabStop = false;
      this.groupSubscriptions.Text = "Select subscription / role";
      this.groupSubscriptions.Visible = false;
      // 
      // buttonStartOver
      // 
      this.buttonStartOver.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.buttonStartOver.Location = new System.Drawing.Point(21, 30);
      this.buttonStartOver.Margin = new System.Windows.Forms.Padding(4);
      this.buttonStartOver.Name = "buttonStartOver";
      this.buttonStartOver.Size = new System.Drawing.Size(239, 46);
      this.buttonStartOver.TabIndex = 26;
      this.buttonStartOver.Text = "Start over";
      this.buttonStartOver.UseVisualStyleBackColor = true;
      this.buttonStartOver.Click += new System.EventHandler(this.buttonStartOver_Click);
      // 
      // groupStart
      // 
      this.groupStart.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.groupStart.Controls.Add(this.buttonStartOver);
      this.groupStart.Location = new System.Drawing.Point(941, 12);
      this.groupStart.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
      this.groupStart.Name = "groupStart";
      this.groupStart.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
      this.groupStart.Size = new System.Drawing.Size(283, 94);
      this.groupStart.TabIndex = 5;
      this.groupStart.TabStop = false;
      this.groupStart.Visible = false;
      // 
      // tabSubscriptions
      // 
      this.tabSubscriptions.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.tabSubscriptions.Controls.Add(this.tabContact);
      this.tabSubscriptions.Controls.Add(this.tabAdmins);
      this.tabSubscriptions.Controls.Add(this.tabAccounts);
      this.tabSubscriptions.Controls.Add(this.tabDomains);
      this.tabSubscriptions.Controls.Add(this.tabConnections);
      this.tabSubscriptions.Controls.Add(this.tabMyAccounts);
      this.tabSubscriptions.Controls.Add(this.tabEmailAddress);
      this.tabSubscriptions.Controls.Add(this.tabAdoption);
      this.tabSubscriptions.ItemSize = new System.Drawing.Size(58, 25);
      this.tabSubscriptions.Location = new System.Drawing.Point(15, 439);
      this.tabSubscriptions.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
      this.tabSubscriptions.Name = "tabSubscriptions";
      this.tabSubscriptions.SelectedIndex = 0;
      this.tabSubscriptions.Size = new System.Drawing.Size(1004, 390);
      this.tabSubscriptions.TabIndex = 10;
      this.tabSubscriptions.Visible = false;
      // 
      // tabContact
      // 
      this.tabContact.BackColor = System.Drawing.SystemColors.Control;
      this.tabContact.Controls.Add(this.label15);
      this.tabContact.Controls.Add(this.textBoxPostal);
      this.tabContact.Controls.Add(this.linkEmail);
      this.tabContact.Controls.Add(this.label20);
      this.tabContact.Controls.Add(this.label19);
      this.tabContact.Controls.Add(this.label18);
      this.tabContact.Controls.Add(this.buttonSaveCustomer);
      this.tabContact.Controls.Add(this.textBoxCountry);
      this.tabContact.Controls.Add(this.label17);
      this.tabContact.Controls.Add(this.textBoxRegion);
      this.tabContact.Controls.Add(this.label16);
      this.tabContact.Controls.Add(this.textBoxCity);
      this.tabContact.Controls.Add(this.label14);
      this.tabContact.Controls.Add(this.textBoxContactEmailAddress);
      this.tabContact.Controls.Add(this.label13);
      this.tabContact.Controls.Add(this.textBoxAddressLine2);
      this.tabContact.Controls.Add(this.label12);
      this.tabContact.Controls.Add(this.textBoxAddressLine1);
      this.tabContact.Controls.Add(this.label11);
      this.tabContact.Controls.Add(this.textBoxContactPerson);
      this.tabContact.Controls.Add(this.label10);
      this.tabContact.Controls.Add(this.textBoxCustomer);
      this.tabContact.Controls.Add(this.label4);
      this.tabContact.Location = new System.Drawing.Point(4, 29);
      this.tabContact.Margin = new System.Windows.Forms.Padding(4);
      this.tabContact.Name = "tabContact";
      this.tabContact.Padding = new System.Windows.Forms.Padding(4);
      this.tabContact.Size = new System.Drawing.Size(996, 357);
      this.tabContact.TabIndex = 10;
      this.tabContact.Text = "Contact Information";
      // 
      // label15
      // 
      this.label15.AutoSize = true;
      this.label15.Location = new System.Drawing.Point(41, 199);
      this.label15.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
      this.label15.Name = "label15";
      this.label15.Size = new System.Drawing.Size(81, 16);
      this.label15.TabIndex = 44;
      this.label15.Text = "Postal Code";
      // 
      // textBoxPostal
      // 
      this.textBoxPostal.Location = new System.Drawing.Point(253, 196);
      this.textBoxPostal.Margin = new System.Windows.Forms.Padding(4);
      this.textBoxPostal.Name = "textBoxPostal";
      this.textBoxPostal.Size = new System.Drawing.Size(261, 22);
      this.textBoxPostal.TabIndex = 35;
      this.textBoxPostal.Enter += new System.EventHandler(this.textBoxPostal_Enter);
      // 
      // linkEmail
      // 
      this.linkEmail.AutoSize = true;
      this.linkEmail.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.linkEmail.Location = new System.Drawing.Point(629, 185);
      this.linkEmail.Name = "linkEmail";
      this.linkEmail.Size = new System.Drawing.Size(176, 22);
      this.linkEmail.TabIndex = 42;
      this.linkEmail.TabStop = true;
      this.linkEmail.Text = "info@vendor.example";
      this.linkEmail.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkEmail_LinkClicked);
      // 
      // label20
      // 
      this.label20.AutoSize = true;
      this.label20.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.label20.ForeColor = System.Drawing.Color.DarkBlue;
      this.label20.Location = new System.Drawing.Point(549, 162);
      this.label20.Name = "label20";
      this.label20.Size = new System.Drawing.Size(364, 44);
      this.label20.TabIndex = 41;
      this.label20.Text = "If you have any questions please send us an\r\nemail to: ";
      // 
      // label19
      // 
      this.label19.AutoSize = true;
      this.label19.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.label19.ForeColor = System.Drawing.Color.DarkBlue;
      this.label19.Location = new System.Drawing.Point(549, 78);
      this.label19.Name = "label19";
      this.label19.Size = new System.Drawing.Size(386, 66);
      this.label19.TabIndex = 40;
      this.label19.Text = "Please review -and modify- the Company name\r\nand Contact Information, then click\r\n\"Save\" to finish setting up your account.";
      // 
      // label18
      // 
      this.label18.AutoSize = true;
      this.label18.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.label18.ForeColor = System.Drawing.Color.DarkBlue;
      this.label18.Location = new System.Drawing.Point(549, 30);
      this.label18.Name = "label18";
      this.label18.Size = new System.Drawing.Size(384, 22);
      this.label18.TabIndex = 39;
      this.label18.Text = "Thank you subscribing a license of PelnoDor.";
      // 
      // buttonSaveCustomer
      // 
      this.buttonSaveCustomer.Location = new System.Drawing.Point(555, 281);
      this.buttonSaveCustomer.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
      this.buttonSaveCustomer.Name = "buttonSaveCustomer";
      this.buttonSaveCustomer.Size = new System.Drawing.Size(127, 49);
      this.buttonSaveCustomer.TabIndex = 39;
      this.buttonSaveCustomer.Text = "Save";
      this.buttonSaveCustomer.UseVisualStyleBackColor = true;
      this.buttonSaveCustomer.Click += new System.EventHandler(this.buttonSaveCustomer_Click);
      // 
      // textBoxCountry
      // 
      this.textBoxCountry.Location = new System.Drawing.Point(253, 226);
      this.textBoxCountry.Margin = new System.Windows.Forms.Padding(4);
      this.textBoxCountry.Name = "textBoxCountry";
      this.textBoxCountry.ReadOnly = true;
      this.textBoxCountry.Size = new System.Drawing.Size(64, 22);
      this.textBoxCountry.TabIndex = 36;
      this.textBoxCountry.TabStop = false;
      // 
      // label17
      // 
      this.label17.AutoSize = true;
      this.label17.Location = new System.Drawing.Point(41, 226);
      this.label17.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
      this.label17.Name = "label17";
      this.label17.Size = new System.Drawing.Size(52, 16);
      this.label17.TabIndex = 16;
      this.label17.Text = "Country";
      // 
      // textBoxRegion
      // 
      this.textBoxRegion.Location = new System.Drawing.Point(253, 166);
      this.textBoxRegion.Margin = new System.Windows.Forms.Padding(4);
      this.textBoxRegion.Name = "textBoxRegion";
      this.textBoxRegion.Size = new System.Drawing.Size(261, 22);
      this.textBoxRegion.TabIndex = 34;
      this.textBoxRegion.Enter += new System.EventHandler(this.textBoxRegion_Enter);
      // 
      // label16
      // 
      this.label16.AutoSize = true;
      this.label16.Location = new System.Drawing.Point(41, 170);
      this.label16.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
      this.label16.Name = "label16";
      this.label16.Size = new System.Drawing.Size(51, 16);
      this.label16.TabIndex = 14;
      this.label16.Text = "Region";
      // 
      // textBoxCity
      // 
      this.textBoxCity.Location = new System.Drawing.Point(253, 135);
      this.textBoxCity.Margin = new System.Windows.Forms.Padding(4);
      this.textBoxCity.Name = "textBoxCity";
      this.textBoxCity.Size = new System.Drawing.Size(261, 22);
      this.textBoxCity.TabIndex = 33;
      this.textBoxCity.Enter += new System.EventHandler(this.textBoxCity_Enter);
      // 
      // label14
      // 
      this.label14.AutoSize = true;
      this.label14.Location = new System.Drawing.Point(41, 139);
      this.label14.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
      this.label14.Name = "label14";
      this.label14.Size = new System.Drawing.Size(29, 16);
      this.label14.TabIndex = 10;
      this.label14.Text = "City";
      // 
      // textBoxContactEmailAddress
      // 
      this.textBoxContactEmailAddress.Location = new System.Drawing.Point(253, 311);
      this.textBoxContactEmailAddress.Margin = new System.Windows.Forms.Padding(4);
      this.textBoxContactEmailAddress.Name = "textBoxContactEmailAddress";
      this.textBoxContactEmailAddress.Size = new System.Drawing.Size(261, 22);
      this.textBoxContactEmailAddress.TabIndex = 38;
      this.textBoxContactEmailAddress.Enter += new System.EventHandler(this.textBoxContactEmailAddress_Enter);
      // 
      // label13
      // 
      this.label13.AutoSize = true;
      this.label13.Location = new System.Drawing.Point(41, 314);
      this.label13.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
      this.label13.Name = "label13";
      this.label13.Size = new System.Drawing.Size(143, 16);
      this.label13.TabIndex = 8;
      this.label13.Text = "Contact Email Address";
      // 
      // textBoxAddressLine2
      // 
      this.textBoxAddressLine2.Location = new System.Drawing.Point(253, 106);
      this.textBoxAddressLine2.Margin = new System.Windows.Forms.Padding(4);
      this.textBoxAddressLine2.Name = "textBoxAddressLine2";
      this.textBoxAddressLine2.Size = new System.Drawing.Size(261, 22);
      this.textBoxAddressLine2.TabIndex = 32;
      this.textBoxAddressLine2.Enter += new System.EventHandler(this.textBoxAddressLine2_Enter);
      // 
      // label12
      // 
      this.label12.AutoSize = true;
      this.label12.Location = new System.Drawing.Point(41, 110);
      this.label12.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
      this.label12.Name = "label12";
      this.label12.Size = new System.Drawing.Size(96, 16);
      this.label12.TabIndex = 6;
      this.label12.Text = "Address Line 2";
      // 
      // textBoxAddressLine1
      // 
      this.textBoxAddressLine1.Location = new System.Drawing.Point(253, 79);
      this.textBoxAddressLine1.Margin = new System.Windows.Forms.Padding(4);
      this.textBoxAddressLine1.Name = "textBoxAddressLine1";
      this.textBoxAddressLine1.Size = new System.Drawing.Size(261, 22);
      this.textBoxAddressLine1.TabIndex = 31;
      this.textBoxAddressLine1.Enter += new System.EventHandler(this.textBoxAddressLine1_Enter);
      // 
      // label11
      // 
      this.label11.AutoSize = true;
      this.label11.Location = new System.Drawing.Point(41, 79);
      this.label11.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
      this.label11.Name = "label11";
      this.label11.Size = new System.Drawing.Size(96, 16);
      this.label11.TabIndex = 4;
      this.label11.Text = "Address Line 1";
      // 
      // textBoxContactPerson
      // 
      this.textBoxContactPerson.Location = new System.Drawing.Point(253, 281);
      this.textBoxContactPerson.Margin = new System.Windows.Forms.Padding(4);
      this.textBoxContactPerson.Name = "textBoxContactPerson";
      this.textBoxContactPerson.Size = new System.Drawing.Size(261, 22);
      this.textBoxContactPerson.TabIndex = 37;
      this.textBoxContactPerson.Enter += new System.EventHandler(this.textBoxContactPerson_Enter);
      // 
      // label10
      // 
      this.label10.AutoSize = true;
      this.label10.Location = new System.Drawing.Point(41, 284);
      this.label10.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
      this.label10.Name = "label10";
      this.label10.Size = new System.Drawing.Size(98, 16);
      this.label10.TabIndex = 2;
      this.label10.Text = "Contact Person";
      // 
      // textBoxCustomer
      // 
      this.textBoxCustomer.Location = new System.Drawing.Point(253, 31);
      this.textBoxCustomer.Margin = new System.Windows.Forms.Padding(4);
      this.textBoxCustomer.Name = "textBoxCustomer";
      this.textBoxCustomer.Size = new System.Drawing.Size(261, 22);
      this.textBoxCustomer.TabIndex = 30;
      this.textBoxCustomer.Enter += new System.EventHandler(this.textBoxCustomer_Enter);
      // 
      // label4
      // 
      this.label4.AutoSize = true;
      this.label4.Location = new System.Drawing.Point(41, 34);
      this.label4.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
      this.label4.Name = "label4";
      this.label4.Size = new System.Drawing.Size(196, 16);
      this.label4.TabIndex = 0;
      this.label4.Text = "Company Name (or Subscriber)";
      // 
      // tabAdmins
      // 
      this.tabAdmins.BackColor = System.Drawing.SystemColors.Control;
      this.tabAdmins.Controls.Add(this.buttonCorpRemoveAdmin);
      this.tabAdmins.Controls.Add(this.listCorpAdmins);
      this.tabAdmins.Controls.Add(this.textCorpAdminDesc);
      this.tabAdmins.Controls.Add(this.buttonCorpAddAdmin);
      this.tabAdmins.Controls.Add(this.textCorpAdmin);
      this.tabAdmins.Controls.Add(this.label6);
      this.tabAdmins.Location = new System.Drawing.Point(4, 29);
      this.tabAdmins.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
      this.tabAdmins.Name = "tabAdmins";
      this.tabAdmins.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
      this.tabAdmins.Size = new System.Drawing.Size(996, 357);
      this.tabAdmins.TabIndex = 1;
      this.tabAdmins.Text = "Admins";
      // 
      // buttonCorpRemoveAdmin
      // 
      this.buttonCorpRemoveAdmin.Location = new System.Drawing.Point(668, 151);
      this.buttonCorpRemoveAdmin.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
      this.buttonCorpRemoveAdmin.Name = "buttonCorpRemoveAdmin";
      this.buttonCorpRemoveAdmin.Size = new System.Drawing.Size(75, 52);
      this.buttonCorpRemoveAdmin.TabIndex = 9;
      this.buttonCorpRemoveAdmin.Text = "Remove selected";
      this.buttonCorpRemoveAdmin.UseVisualStyleBackColor = true;
      this.buttonCorpRemoveAdmin.Click += new System.EventHandler(this.buttonCorpRemoveAdmin_Click);
      // 
      // listCorpAdmins
      // 
      this.listCorpAdmins.FormattingEnabled = true;
      this.listCorpAdmins.ItemHeight = 16;
      this.listCorpAdmins.Location = new System.Drawing.Point(244, 151);
      this.listCorpAdmins.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
      this.listCorpAdmins.Name = "listCorpAdmins";
      this.listCorpAdmins.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
      this.listCorpAdmins.Size = new System.Drawing.Size(417, 164);
      this.listCorpAdmins.Sorted = true;
      this.listCorpAdmins.TabIndex = 8;
      // 
      // textCorpAdminDesc
      // 
      this.textCorpAdminDesc.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this.textCorpAdminDesc.Location = new System.Drawing.Point(244, 79);
      this.textCorpAdminDesc.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
      this.textCorpAdminDesc.Multiline = true;
      this.textCorpAdminDesc.Name = "textCorpAdminDesc";
      this.textCorpAdminDesc.ReadOnly = true;
      this.textCorpAdminDesc.Size = new System.Drawing.Size(415, 68);
      this.textCorpAdminDesc.TabIndex = 19;
      this.textCorpAdminDesc.Text = "Admin email addresses can manage the subscription. This subscription supports up to N administrators. Only use email addresses that belong to your organization.";
      // 
      // buttonCorpAddAdmin
      // 
      this.buttonCorpAddAdmin.Location = new System.Drawing.Point(668, 48);
      this.buttonCorpAddAdmin.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
      this.buttonCorpAddAdmin.Name = "buttonCorpAddAdmin";
      this.buttonCorpAddAdmin.Size = new System.Drawing.Size(75, 26);
      this.buttonCorpAddAdmin.TabIndex = 7;
      this.buttonCorpAddAdmin.Text = "Add";
      this.buttonCorpAddAdmin.UseVisualStyleBackColor = true;
      this.buttonCorpAddAdmin.Click += new System.EventHandler(this.buttonCorpAddAdmin_Click);
      // 
      // textCorpAdmin
      // 
      this.textCorpAdmin.Location = new System.Drawing.Point(244, 49);
      this.textCorpAdmin.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
      this.textCorpAdmin.Name = "textCorpAdmin";
      this.textCorpAdmin.Size = new System.Drawing.Size(417, 22);
      this.textCorpAdmin.TabIndex = 6;
      this.textCorpAdmin.Enter += new System.EventHandler(this.textCorpAdmin_Enter);
      // 
      // label6
      // 
      this.label6.AutoSize = true;
      this.label6.Location = new System.Drawing.Point(241, 31);
      this.label6.Name = "label6";
      this.label6.Size = new System.Drawing.Size(134, 16);
      this.label6.TabIndex = 16;
      this.label6.Text = "Admin email address";
      // 
      // tabAccounts
      // 
      this.tabAccounts.BackColor = System.Drawing.SystemColors.Control;
      this.tabAccounts.Controls.Add(this.buttonCorpRemoveAccount);
      this.tabAccounts.Controls.Add(this.listCorpAccounts);
      this.tabAccounts.Controls.Add(this.textCorpAccountDesc);
      this.tabAccounts.Controls.Add(this.buttonCorpAddAccount);
      this.tabAccounts.Controls.Add(this.textCorpAccount);
      this.tabAccounts.Controls.Add(this.label5);
      this.tabAccounts.Location = new System.Drawing.Point(4, 29);
      this.tabAccounts.Margin = new System.Windows.Forms.Padding(4);
      this.tabAccounts.Name = "tabAccounts";
      this.tabAccounts.Padding = new System.Windows.Forms.Padding(4);
      this.tabAccounts.Size = new System.Drawing.Size(996, 357);
      this.tabAccounts.TabIndex = 6;
      this.tabAccounts.Text = "Accounts";
      // 
      // buttonCorpRemoveAccount
      // 
      this.buttonCorpRemoveAccount.Location = new System.Drawing.Point(668, 151);
      this.buttonCorpRemoveAccount.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
      this.buttonCorpRemoveAccount.Name = "buttonCorpRemoveAccount";
      this.buttonCorpRemoveAccount.Size = new System.Drawing.Size(75, 52);
      this.buttonCorpRemoveAccount.TabIndex = 13;
      this.buttonCorpRemoveAccount.Text = "Remove selected";
      this.buttonCorpRemoveAccount.UseVisualStyleBackColor = true;
      this.buttonCorpRemoveAccount.Click += new System.EventHandler(this.buttonCorpRemoveAccount_Click);
      // 
      // listCorpAccounts
      // 
      this.listCorpAccounts.FormattingEnabled = true;
      this.listCorpAccounts.ItemHeight = 16;
      this.listCorpAccounts.Location = new System.Drawing.Point(244, 151);
      this.listCorpAccounts.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
      this.listCorpAccounts.Name = "listCorpAccounts";
      this.listCorpAccounts.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
      this.listCorpAccounts.Size = new System.Drawing.Size(417, 164);
      this.listCorpAccounts.Sorted = true;
      this.listCorpAccounts.TabIndex = 12;
      // 
      // textCorpAccountDesc
      // 
      this.textCorpAccountDesc.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this.textCorpAccountDesc.Location = new System.Drawing.Point(244, 79);
      this.textCorpAccountDesc.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
      this.textCorpAccountDesc.Multiline = true;
      this.textCorpAccountDesc.Name = "textCorpAccountDesc";
      this.textCorpAccountDesc.ReadOnly = true;
      this.textCorpAccountDesc.Size = new System.Drawing.Size(368, 68);
      this.textCorpAccountDesc.TabIndex = 30;
      this.textCorpAccountDesc.Text = "By adding a Snowflake account you are granting usage of PelnoDor to users connecting to that account. Include up to N accounts managed by your organization.";
      // 
      // buttonCorpAddAccount
      // 
      this.buttonCorpAddAccount.Location = new System.Drawing.Point(668, 48);
      this.buttonCorpAddAccount.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
      this.buttonCorpAddAccount.Name = "buttonCorpAddAccount";
      this.buttonCorpAddAccount.Size = new System.Drawing.Size(75, 26);
      this.buttonCorpAddAccount.TabIndex = 11;
      this.buttonCorpAddAccount.Text = "Add";
      this.buttonCorpAddAccount.UseVisualStyleBackColor = true;
      this.buttonCorpAddAccount.Click += new System.EventHandler(this.buttonCorpAddAccount_Click);
      // 
      // textCorpAccount
      // 
      this.textCorpAccount.Location = new System.Drawing.Point(244, 49);
      this.textCorpAccount.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
      this.textCorpAccount.Name = "textCorpAccount";
      this.textCorpAccount.Size = new System.Drawing.Size(417, 22);
      this.textCorpAccount.TabIndex = 10;
      this.textCorpAccount.Enter += new System.EventHandler(this.textCorpAccount_Enter);
      // 
      // label5
      // 
      this.label5.AutoSize = true;
      this.label5.Location = new System.Drawing.Point(241, 31);
      this.label5.Name = "label5";
      this.label5.Size = new System.Drawing.Size(119, 16);
      this.label5.TabIndex = 29;
      this.label5.Text = "Snowflake account";
      // 
      // tabDomains
      // 
      this.tabDomains.BackColor = System.Drawing.SystemColors.Control;
      this.tabDomains.Controls.Add(this.buttonConsRemoveDomain);
      this.tabDomains.Controls.Add(this.listConsDomains);
      this.tabDomains.Controls.Add(this.textConsDomainDesc);
      this.tabDomains.Controls.Add(this.buttonConsAddDomain);
      this.tabDomains.Controls.Add(this.textConsDomain);
      this.tabDomains.Controls.Add(this.label7);
      this.tabDomains.Location = new System.Drawing.Point(4, 29);
      this.tabDomains.Margin = new System.Windows.Forms.Padding(4);
      this.tabDomains.Name = "tabDomains";
      this.tabDomains.Size = new System.Drawing.Size(996, 357);
      this.tabDomains.TabIndex = 7;
      this.tabDomains.Text = "Domains";
      // 
      // buttonConsRemoveDomain
      // 
      this.buttonConsRemoveDomain.Location = new System.Drawing.Point(668, 153);
      this.buttonConsRemoveDomain.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
      this.buttonConsRemoveDomain.Name = "buttonConsRemoveDomain";
      this.buttonConsRemoveDomain.Size = new System.Drawing.Size(75, 52);
      this.buttonConsRemoveDomain.TabIndex = 17;
      this.buttonConsRemoveDomain.Text = "Remove selected";
      this.buttonConsRemoveDomain.UseVisualStyleBackColor = true;
      this.buttonConsRemoveDomain.Click += new System.EventHandler(this.buttonConsRemoveDomain_Click);
      // 
      // listConsDomains
      // 
      this.listConsDomains.FormattingEnabled = true;
      this.listConsDomains.ItemHeight = 16;
      this.listConsDomains.Location = new System.Drawing.Point(244, 153);
      this.listConsDomains.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
      this.listConsDomains.Name = "listConsDomains";
      this.listConsDomains.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
      this.listConsDomains.Size = new System.Drawing.Size(417, 164);
      this.listConsDomains.Sorted = true;
      this.listConsDomains.TabIndex = 16;
      // 
      // textConsDomainDesc
      // 
      this.textConsDomainDesc.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this.textConsDomainDesc.Location = new System.Drawing.Point(244, 80);
      this.textConsDomainDesc.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
      this.textConsDomainDesc.Multiline = true;
      this.textConsDomainDesc.Name = "textConsDomainDesc";
      this.textConsDomainDesc.ReadOnly = true;
      this.textConsDomainDesc.Size = new System.Drawing.Size(419, 68);
      this.textConsDomainDesc.TabIndex = 43;
      this.textConsDomainDesc.Text = "User email domains grant each of your consultants access to add up to N combinations of third-party accounts & usernames for them. Include up to M email domains managed by your organization.";
      // 
      // buttonConsAddDomain
      // 
      this.buttonConsAddDomain.Location = new System.Drawing.Point(668, 49);
      this.buttonConsAddDomain.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
      this.buttonConsAddDomain.Name = "buttonConsAddDomain";
      this.buttonConsAddDomain.Size = new System.Drawing.Size(75, 26);
      this.buttonConsAddDomain.TabIndex = 15;
      this.buttonConsAddDomain.Text = "Add";
      this.buttonConsAddDomain.UseVisualStyleBackColor = true;
      this.buttonConsAddDomain.Click += new System.EventHandler(this.buttonConsAddDomain_Click);
      // 
      // textConsDomain
      // 
      this.textConsDomain.Location = new System.Drawing.Point(244, 50);
      this.textConsDomain.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
      this.textConsDomain.Name = "textConsDomain";
      this.textConsDomain.Size = new System.Drawing.Size(417, 22);
      this.textConsDomain.TabIndex = 14;
      this.textConsDomain.Enter += new System.EventHandler(this.textConsDomain_Enter);
      // 
      // label7
      // 
      this.label7.AutoSize = true;
      this.label7.Location = new System.Drawing.Point(240, 31);
      this.label7.Name = "label7";
      this.label7.Size = new System.Drawing.Size(89, 16);
      this.label7.TabIndex = 42;
      this.label7.Text = "Email domain";
      // 
      // tabConnections
      // 
      this.tabConnections.BackColor = System.Drawing.SystemColors.Control;
      this.tabConnections.Controls.Add(this.textBoxCorpConnectionsDesc);
      this.tabConnections.Controls.Add(this.checkDB);
      this.tabConnections.Controls.Add(this.checkRole);
      this.tabConnections.Controls.Add(this.checkWH);
      this.tabConnections.Controls.Add(this.listCorpConnections);
      this.tabConnections.Controls.Add(this.buttonCorpRemoveConnection);
      this.tabConnections.Controls.Add(this.buttonImportConnStrings);
      this.tabConnections.Location = new System.Drawing.Point(4, 29);
      this.tabConnections.Margin = new System.Windows.Forms.Padding(4);
      this.tabConnections.Name = "tabConnections";
      this.tabConnections.Size = new System.Drawing.Size(996, 357);
      this.tabConnections.TabIndex = 8;
      this.tabConnections.Text = "Connections";
      // 
      // textBoxCorpConnectionsDesc
      // 
      this.textBoxCorpConnectionsDesc.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this.textBoxCorpConnectionsDesc.Location = new System.Drawing.Point(457, 22);
      this.textBoxCorpConnectionsDesc.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
      this.textBoxCorpConnectionsDesc.Multiline = true;
      this.textBoxCorpConnectionsDesc.Name = "textBoxCorpConnectionsDesc";
      this.textBoxCorpConnectionsDesc.ReadOnly = true;
      this.textBoxCorpConnectionsDesc.Size = new System.Drawing.Size(519, 76);
      this.textBoxCorpConnectionsDesc.TabIndex = 53;
      this.textBoxCorpConnectionsDesc.Text = resources.GetString("textBoxCorpConnectionsDesc.Text");
      // 
      // checkDB
      // 
      this.checkDB.AutoSize = true;
      this.checkDB.Checked = true;
      this.checkDB.CheckState = System.Windows.Forms.CheckState.Checked;
      this.checkDB.Location = new System.Drawing.Point(36, 121);
      this.checkDB.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
      this.checkDB.Name = "checkDB";
      this.checkDB.Size = new System.Drawing.Size(135, 20);
      this.checkDB.TabIndex = 21;
      this.checkDB.Text = "Include Database";
      this.checkDB.UseVisualStyleBackColor = true;
      // 
      // checkRole
      // 
      this.checkRole.AutoSize = true;
      this.checkRole.Checked = true;
      this.checkRole.CheckState = System.Windows.Forms.CheckState.Checked;
      this.checkRole.Location = new System.Drawing.Point(36, 95);
      this.checkRole.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
      this.checkRole.Name = "checkRole";
      this.checkRole.Size = new System.Drawing.Size(104, 20);
      this.checkRole.TabIndex = 20;
      this.checkRole.Text = "Include Role";
      this.checkRole.UseVisualStyleBackColor = true;
      // 
      // checkWH
      // 
      this.checkWH.AutoSize = true;
      this.checkWH.Checked = true;
      this.checkWH.CheckState = System.Windows.Forms.CheckState.Checked;
      this.checkWH.Location = new System.Drawing.Point(36, 69);
      this.checkWH.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
      this.checkWH.Name = "checkWH";
      this.checkWH.Size = new System.Drawing.Size(145, 20);
      this.checkWH.TabIndex = 19;
      this.checkWH.Text = "Include Warehouse";
      this.checkWH.UseVisualStyleBackColor = true;
      // 
      // listCorpConnections
      // 
      this.listCorpConnections.FormattingEnabled = true;
      this.listCorpConnections.ItemHeight = 16;
      this.listCorpConnections.Location = new System.Drawing.Point(15, 160);
      this.listCorpConnections.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
      this.listCorpConnections.Name = "listCorpConnections";
      this.listCorpConnections.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
      this.listCorpConnections.Size = new System.Drawing.Size(961, 164);
      this.listCorpConnections.Sorted = true;
      this.listCorpConnections.TabIndex = 22;
      // 
      // buttonCorpRemoveConnection
      // 
      this.buttonCorpRemoveConnection.Location = new System.Drawing.Point(744, 114);
      this.buttonCorpRemoveConnection.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
      this.buttonCorpRemoveConnection.Name = "buttonCorpRemoveConnection";
      this.buttonCorpRemoveConnection.Size = new System.Drawing.Size(232, 30);
      this.buttonCorpRemoveConnection.TabIndex = 23;
      this.buttonCorpRemoveConnection.Text = "Remove selected";
      this.buttonCorpRemoveConnection.UseVisualStyleBackColor = true;
      this.buttonCorpRemoveConnection.Click += new System.EventHandler(this.buttonCorpRemoveConnection_Click);
      // 
      // buttonImportConnStrings
      // 
      this.buttonImportConnStrings.Location = new System.Drawing.Point(13, 22);
      this.buttonImportConnStrings.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
      this.buttonImportConnStrings.Name = "buttonImportConnStrings";
      this.buttonImportConnStrings.Size = new System.Drawing.Size(399, 31);
      this.buttonImportConnStrings.TabIndex = 18;
      this.buttonImportConnStrings.Text = "Import my SSO connections into the Subscription";
      this.buttonImportConnStrings.UseVisualStyleBackColor = true;
      this.buttonImportConnStrings.Click += new System.EventHandler(this.buttonImportConnStrings_Click);
      // 
      // tabMyAccounts
      // 
      this.tabMyAccounts.BackColor = System.Drawing.SystemColors.Control;
      this.tabMyAccounts.Controls.Add(this.textMemberUser);
      this.tabMyAccounts.Controls.Add(this.label9);
      this.tabMyAccounts.Controls.Add(this.buttonMemberRemoveUsernames);
      this.tabMyAccounts.Controls.Add(this.listMemberUsernames);
      this.tabMyAccounts.Controls.Add(this.textMemberUsernamesDesc);
      this.tabMyAccounts.Controls.Add(this.buttonMemberAddUsername);
      this.tabMyAccounts.Controls.Add(this.textMemberAccount);
      this.tabMyAccounts.Controls.Add(this.label8);
      this.tabMyAccounts.Location = new System.Drawing.Point(4, 29);
      this.tabMyAccounts.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
      this.tabMyAccounts.Name = "tabMyAccounts";
      this.tabMyAccounts.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
      this.tabMyAccounts.Size = new System.Drawing.Size(996, 357);
      this.tabMyAccounts.TabIndex = 4;
      this.tabMyAccounts.Text = "My Accounts";
      // 
      // textMemberUser
      // 
      this.textMemberUser.Location = new System.Drawing.Point(409, 41);
      this.textMemberUser.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
      this.textMemberUser.Name = "textMemberUser";
      this.textMemberUser.Size = new System.Drawing.Size(305, 22);
      this.textMemberUser.TabIndex = 26;
      this.textMemberUser.Enter += new System.EventHandler(this.textMemberUser_Enter);
      // 
      // label9
      // 
      this.label9.AutoSize = true;
      this.label9.Location = new System.Drawing.Point(405, 22);
      this.label9.Name = "label9";
      this.label9.Size = new System.Drawing.Size(132, 16);
      this.label9.TabIndex = 34;
      this.label9.Text = "Snowflake username";
      // 
      // buttonMemberRemoveUsernames
      // 
      this.buttonMemberRemoveUsernames.Location = new System.Drawing.Point(721, 140);
      this.buttonMemberRemoveUsernames.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
      this.buttonMemberRemoveUsernames.Name = "buttonMemberRemoveUsernames";
      this.buttonMemberRemoveUsernames.Size = new System.Drawing.Size(75, 52);
      this.buttonMemberRemoveUsernames.TabIndex = 29;
      this.buttonMemberRemoveUsernames.Text = "Remove selected";
      this.buttonMemberRemoveUsernames.UseVisualStyleBackColor = true;
      this.buttonMemberRemoveUsernames.Click += new System.EventHandler(this.buttonMemberRemoveUsernames_Click);
      // 
      // listMemberUsernames
      // 
      this.listMemberUsernames.FormattingEnabled = true;
      this.listMemberUsernames.ItemHeight = 16;
      this.listMemberUsernames.Location = new System.Drawing.Point(95, 140);
      this.listMemberUsernames.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
      this.listMemberUsernames.Name = "listMemberUsernames";
      this.listMemberUsernames.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
      this.listMemberUsernames.Size = new System.Drawing.Size(620, 196);
      this.listMemberUsernames.TabIndex = 28;
      // 
      // textMemberUsernamesDesc
      // 
      this.textMemberUsernamesDesc.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this.textMemberUsernamesDesc.Location = new System.Drawing.Point(97, 70);
      this.textMemberUsernamesDesc.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
      this.textMemberUsernamesDesc.Multiline = true;
      this.textMemberUsernamesDesc.Name = "textMemberUsernamesDesc";
      this.textMemberUsernamesDesc.ReadOnly = true;
      this.textMemberUsernamesDesc.Size = new System.Drawing.Size(619, 65);
      this.textMemberUsernamesDesc.TabIndex = 31;
      this.textMemberUsernamesDesc.Text = resources.GetString("textMemberUsernamesDesc.Text");
      // 
      // buttonMemberAddUsername
      // 
      this.buttonMemberAddUsername.Location = new System.Drawing.Point(721, 41);
      this.buttonMemberAddUsername.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
      this.buttonMemberAddUsername.Name = "buttonMemberAddUsername";
      this.buttonMemberAddUsername.Size = new System.Drawing.Size(75, 25);
      this.buttonMemberAddUsername.TabIndex = 27;
      this.buttonMemberAddUsername.Text = "Add";
      this.buttonMemberAddUsername.UseVisualStyleBackColor = true;
      this.buttonMemberAddUsername.Click += new System.EventHandler(this.buttonMemberAddUsername_Click);
      // 
      // textMemberAccount
      // 
      this.textMemberAccount.Location = new System.Drawing.Point(97, 41);
      this.textMemberAccount.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
      this.textMemberAccount.Name = "textMemberAccount";
      this.textMemberAccount.Size = new System.Drawing.Size(305, 22);
      this.textMemberAccount.TabIndex = 25;
      this.textMemberAccount.Enter += new System.EventHandler(this.textMemberAccount_Enter);
      this.textMemberAccount.KeyUp += new System.Windows.Forms.KeyEventHandler(this.textMemberAccount_KeyUp);
      this.textMemberAccount.Leave += new System.EventHandler(this.textMemberAccount_Leave);
      // 
      // label8
      // 
      this.label8.AutoSize = true;
      this.label8.Location = new System.Drawing.Point(93, 22);
      this.label8.Name = "label8";
      this.label8.Size = new System.Drawing.Size(119, 16);
      this.label8.TabIndex = 28;
      this.label8.Text = "Snowflake account";
      // 
      // tabEmailAddress
      // 
      this.tabEmailAddress.BackColor = System.Drawing.SystemColors.Control;
      this.tabEmailAddress.Controls.Add(this.textIndividualEmailDesc);
      this.tabEmailAddress.Controls.Add(this.textIndividualEmailAddress);
      this.tabEmailAddress.Controls.Add(this.label2);
      this.tabEmailAddress.Location = new System.Drawing.Point(4, 29);
      this.tabEmailAddress.Margin = new System.Windows.Forms.Padding(4);
      this.tabEmailAddress.Name = "tabEmailAddress";
      this.tabEmailAddress.Padding = new System.Windows.Forms.Padding(4);
      this.tabEmailAddress.Size = new System.Drawing.Size(996, 357);
      this.tabEmailAddress.TabIndex = 5;
      this.tabEmailAddress.Text = "Email Address";
      // 
      // textIndividualEmailDesc
      // 
      this.textIndividualEmailDesc.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this.textIndividualEmailDesc.Location = new System.Drawing.Point(185, 150);
      this.textIndividualEmailDesc.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
      this.textIndividualEmailDesc.Multiline = true;
      this.textIndividualEmailDesc.Name = "textIndividualEmailDesc";
      this.textIndividualEmailDesc.ReadOnly = true;
      this.textIndividualEmailDesc.Size = new System.Drawing.Size(413, 84);
      this.textIndividualEmailDesc.TabIndex = 40;
      this.textIndividualEmailDesc.Text = "For individual subscriptions it is convenient to use a personal email address. You will need access to the email address inbox to receive the pin and manage your subscription.";
      // 
      // textIndividualEmailAddress
      // 
      this.textIndividualEmailAddress.Location = new System.Drawing.Point(185, 121);
      this.textIndividualEmailAddress.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
      this.textIndividualEmailAddress.Name = "textIndividualEmailAddress";
      this.textIndividualEmailAddress.Size = new System.Drawing.Size(413, 22);
      this.textIndividualEmailAddress.TabIndex = 24;
      this.textIndividualEmailAddress.TextChanged += new System.EventHandler(this.textIndividualEmailAddress_TextChanged);
      // 
      // label2
      // 
      this.label2.AutoSize = true;
      this.label2.Location = new System.Drawing.Point(181, 102);
      this.label2.Name = "label2";
      this.label2.Size = new System.Drawing.Size(170, 16);
      this.label2.TabIndex = 41;
      this.label2.Text = "Subscription email address";
      // 
      // tabAdoption
      // 
      this.tabAdoption.BackColor = System.Drawing.SystemColors.Control;
      this.tabAdoption.Controls.Add(this.textAdoptionFilter);
      this.tabAdoption.Controls.Add(this.labelAdoptionCount);
      this.tabAdoption.Controls.Add(this.groupBox2);
      this.tabAdoption.Controls.Add(this.buttonRefreshReport);
      this.tabAdoption.Controls.Add(this.groupBox1);
      this.tabAdoption.Controls.Add(this.dataGridAdoption);
      this.tabAdoption.Location = new System.Drawing.Point(4, 29);
      this.tabAdoption.Margin = new System.Windows.Forms.Padding(4);
      this.tabAdoption.Name = "tabAdoption";
      this.tabAdoption.Padding = new System.Windows.Forms.Padding(4);
      this.tabAdoption.Size = new System.Drawing.Size(996, 357);
      this.tabAdoption.TabIndex = 9;
      this.tabAdoption.Text = "Adoption";
      // 
      // textAdoptionFilter
      // 
      this.textAdoptionFilter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.textAdoptionFilter.Location = new System.Drawing.Point(839, 269);
      this.textAdoptionFilter.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
      this.textAdoptionFilter.Name = "textAdoptionFilter";
      this.textAdoptionFilter.Size = new System.Drawing.Size(148, 22);
      this.textAdoptionFilter.TabIndex = 19;
      this.textAdoptionFilter.Enter += new System.EventHandler(this.textAdoptionFilter_Enter);
      // 
      // labelAdoptionCount
      // 
      this.labelAdoptionCount.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.labelAdoptionCount.AutoSize = true;
      this.labelAdoptionCount.Location = new System.Drawing.Point(839, 297);
      this.labelAdoptionCount.Name = "labelAdoptionCount";
      this.labelAdoptionCount.Size = new System.Drawing.Size(54, 16);
      this.labelAdoptionCount.TabIndex = 49;
      this.labelAdoptionCount.Text = "Count: 0";
      // 
      // groupBox2
      // 
      this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.groupBox2.Controls.Add(this.checkDate);
      this.groupBox2.Controls.Add(this.checkVersion);
      this.groupBox2.Controls.Add(this.checkUsername);
      this.groupBox2.Controls.Add(this.checkAccount);
      this.groupBox2.Location = new System.Drawing.Point(839, 144);
      this.groupBox2.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
      this.groupBox2.Name = "groupBox2";
      this.groupBox2.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
      this.groupBox2.Size = new System.Drawing.Size(148, 121);
      this.groupBox2.TabIndex = 15;
      this.groupBox2.TabStop = false;
      this.groupBox2.Text = "Group by";
      // 
      // checkDate
      // 
      this.checkDate.AutoSize = true;
      this.checkDate.Location = new System.Drawing.Point(28, 96);
      this.checkDate.Margin = new System.Windows.Forms.Padding(4);
      this.checkDate.Name = "checkDate";
      this.checkDate.Size = new System.Drawing.Size(58, 20);
      this.checkDate.TabIndex = 18;
      this.checkDate.Text = "Date";
      this.checkDate.UseVisualStyleBackColor = true;
      this.checkDate.CheckedChanged += new System.EventHandler(this.checkDate_CheckedChanged);
      // 
      // checkVersion
      // 
      this.checkVersion.AutoSize = true;
      this.checkVersion.Location = new System.Drawing.Point(28, 72);
      this.checkVersion.Margin = new System.Windows.Forms.Padding(4);
      this.checkVersion.Name = "checkVersion";
      this.checkVersion.Size = new System.Drawing.Size(75, 20);
      this.checkVersion.TabIndex = 17;
      this.checkVersion.Text = "Version";
      this.checkVersion.UseVisualStyleBackColor = true;
      this.checkVersion.CheckedChanged += new System.EventHandler(this.checkVersion_CheckedChanged);
      // 
      // checkUsername
      // 
      this.checkUsername.AutoSize = true;
      this.checkUsername.Checked = true;
      this.checkUsername.CheckState = System.Windows.Forms.CheckState.Checked;
      this.checkUsername.Location = new System.Drawing.Point(28, 23);
      this.checkUsername.Margin = new System.Windows.Forms.Padding(4);
      this.checkUsername.Name = "checkUsername";
      this.checkUsername.Size = new System.Drawing.Size(92, 20);
      this.checkUsername.TabIndex = 15;
      this.checkUsername.Text = "Username";
      this.checkUsername.UseVisualStyleBackColor = true;
      this.checkUsername.CheckedChanged += new System.EventHandler(this.checkUsername_CheckedChanged);
      // 
      // checkAccount
      // 
      this.checkAccount.AutoSize = true;
      this.checkAccount.Checked = true;
      this.checkAccount.CheckState = System.Windows.Forms.CheckState.Checked;
      this.checkAccount.Location = new System.Drawing.Point(28, 48);
      this.checkAccount.Margin = new System.Windows.Forms.Padding(4);
      this.checkAccount.Name = "checkAccount";
      this.checkAccount.Size = new System.Drawing.Size(77, 20);
      this.checkAccount.TabIndex = 16;
      this.checkAccount.Text = "Account";
      this.checkAccount.UseVisualStyleBackColor = true;
      this.checkAccount.CheckedChanged += new System.EventHandler(this.checkAccount_CheckedChanged);
      // 
      // buttonRefreshReport
      // 
      this.buttonRefreshReport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.buttonRefreshReport.Location = new System.Drawing.Point(839, 319);
      this.buttonRefreshReport.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
      this.buttonRefreshReport.Name = "buttonRefreshReport";
      this.buttonRefreshReport.Size = new System.Drawing.Size(148, 31);
      this.buttonRefreshReport.TabIndex = 20;
      this.buttonRefreshReport.Text = "Refresh";
      this.buttonRefreshReport.UseVisualStyleBackColor = true;
      this.buttonRefreshReport.Click += new System.EventHandler(this.buttonRefreshReport_Click);
      // 
      // groupBox1
      // 
      this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.groupBox1.Controls.Add(this.radioYear);
      this.groupBox1.Controls.Add(this.radioMonth);
      this.groupBox1.Controls.Add(this.radioWeek);
      this.groupBox1.Controls.Add(this.radioDay);
      this.groupBox1.Location = new System.Drawing.Point(839, 9);
      this.groupBox1.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
      this.groupBox1.Name = "groupBox1";
      this.groupBox1.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
      this.groupBox1.Size = new System.Drawing.Size(148, 131);
      this.groupBox1.TabIndex = 11;
      this.groupBox1.TabStop = false;
      this.groupBox1.Text = "Get data from";
      // 
      // radioYear
      // 
      this.radioYear.AutoSize = true;
      this.radioYear.Location = new System.Drawing.Point(28, 103);
      this.radioYear.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
      this.radioYear.Name = "radioYear";
      this.radioYear.Size = new System.Drawing.Size(83, 20);
      this.radioYear.TabIndex = 14;
      this.radioYear.Text = "Last year";
      this.radioYear.UseVisualStyleBackColor = true;
      this.radioYear.CheckedChanged += new System.EventHandler(this.radioYear_CheckedChanged);
      // 
      // radioMonth
      // 
      this.radioMonth.AutoSize = true;
      this.radioMonth.Location = new System.Drawing.Point(28, 77);
      this.radioMonth.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
      this.radioMonth.Name = "radioMonth";
      this.radioMonth.Size = new System.Drawing.Size(92, 20);
      this.radioMonth.TabIndex = 13;
      this.radioMonth.Text = "Last month";
      this.radioMonth.UseVisualStyleBackColor = true;
      this.radioMonth.CheckedChanged += new System.EventHandler(this.radioMonth_CheckedChanged);
      // 
      // radioWeek
      // 
      this.radioWeek.AutoSize = true;
      this.radioWeek.Location = new System.Drawing.Point(28, 51);
      this.radioWeek.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
      this.radioWeek.Name = "radioWeek";
      this.radioWeek.Size = new System.Drawing.Size(88, 20);
      this.radioWeek.TabIndex = 12;
      this.radioWeek.Text = "Last week";
      this.radioWeek.UseVisualStyleBackColor = true;
      this.radioWeek.CheckedChanged += new System.EventHandler(this.radioWeek_CheckedChanged);
      // 
      // radioDay
      // 
      this.radioDay.AutoSize = true;
      this.radioDay.Location = new System.Drawing.Point(28, 25);
      this.radioDay.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
      this.radioDay.Name = "radioDay";
      this.radioDay.Size = new System.Drawing.Size(79, 20);
      this.radioDay.TabIndex = 11;
      this.radioDay.Text = "Last day";
      this.radioDay.UseVisualStyleBackColor = true;
      this.radioDay.CheckedChanged += new System.EventHandler(this.radioDay_CheckedChanged);
      // 
      // dataGridAdoption
      // 
      this.dataGridAdoption.AllowUserToAddRows = false;
      this.dataGridAdoption.AllowUserToDeleteRows = false;
      this.dataGridAdoption.AllowUserToOrderColumns = true;
      this.dataGridAdoption.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.dataGridAdoption.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
      dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
      dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
      dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
      dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Control;
      dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
      dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
      this.dataGridAdoption.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
      this.dataGridAdoption.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
      this.dataGridAdoption.EnableHeadersVisualStyles = false;
      this.dataGridAdoption.Location = new System.Drawing.Point(15, 9);
      this.dataGridAdoption.Margin = new System.Windows.Forms.Padding(4);
      this.dataGridAdoption.Name = "dataGridAdoption";
      this.dataGridAdoption.ReadOnly = true;
      this.dataGridAdoption.RowHeadersWidth = 51;
      this.dataGridAdoption.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
      this.dataGridAdoption.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
      this.dataGridAdoption.Size = new System.Drawing.Size(817, 340);
      this.dataGridAdoption.TabIndex = 25;
      // 
      // buttonClose
      // 
      this.buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.buttonClose.Location = new System.Drawing.Point(1024, 790);
      this.buttonClose.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
      this.buttonClose.Name = "buttonClose";
      this.buttonClose.Size = new System.Drawing.Size(200, 34);
      this.buttonClose.TabIndex = 40;
      this.buttonClose.Text = "Close";
      this.buttonClose.UseVisualStyleBackColor = true;
      this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
      // 
      // labelCompanyAndRole
      // 
      this.labelCompanyAndRole.AutoSize = true;
      this.labelCompanyAndRole.Font = new System.Drawing.Font("Arial Rounded MT Bold", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.labelCompanyAndRole.Location = new System.Drawing.Point(16, 406);
      this.labelCompanyAndRole.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
      this.labelCompanyAndRole.Name = "labelCompanyAndRole";
      this.labelCompanyAndRole.Size = new System.Drawing.Size(156, 22);
      this.labelCompanyAndRole.TabIndex = 45;
      this.labelCompanyAndRole.Text = "Company (Role)";
      this.labelCompanyAndRole.Visible = false;
      // 
      // panelActions
      // 
      this.panelActions.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.panelActions.Controls.Add(this.buttonDiscard);
      this.panelActions.Controls.Add(this.buttonSave);
      this.panelActions.Enabled = false;
      this.panelActions.Location = new System.Drawing.Point(1021, 658);
      this.panelActions.Margin = new System.Windows.Forms.Padding(4);
      this.panelActions.Name = "panelActions";
      this.panelActions.Size = new System.Drawing.Size(211, 91);
      this.panelActions.TabIndex = 46;
      this.panelActions.Visible = false;
      // 
      // buttonDiscard
      // 
      this.buttonDiscard.Location = new System.Drawing.Point(3, 46);
      this.buttonDiscard.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
      this.buttonDiscard.Name = "buttonDiscard";
      this.buttonDiscard.Size = new System.Drawing.Size(200, 38);
      this.buttonDiscard.TabIndex = 31;
      this.buttonDiscard.Text = "Discard changes";
      this.buttonDiscard.UseVisualStyleBackColor = true;
      this.buttonDiscard.Click += new System.EventHandler(this.buttonDiscard_Click);
      // 
      // buttonSave
      // 
      this.buttonSave.Location = new System.Drawing.Point(3, 4);
      this.buttonSave.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
      this.buttonSave.Name = "buttonSave";
      this.buttonSave.Size = new System.Drawing.Size(200, 38);
      this.buttonSave.TabIndex = 30;
      this.buttonSave.Text = "Save changes";
      this.buttonSave.UseVisualStyleBackColor = true;
      this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
      // 
      // buttonManageBilling
      // 
      this.buttonManageBilling.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.buttonManageBilling.Location = new System.Drawing.Point(1021, 473);
      this.buttonManageBilling.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
      this.buttonManageBilling.Name = "buttonManageBilling";
      this.buttonManageBilling.Size = new System.Drawing.Size(200, 62);
      this.buttonManageBilling.TabIndex = 32;
      this.buttonManageBilling.Text = "Manage Billing";
      this.buttonManageBilling.UseVisualStyleBackColor = true;
      this.buttonManageBilling.Visible = false;
      this.buttonManageBilling.Click += new System.EventHandler(this.buttonManageBilling_Click);
      // 
      // FormManageSubscription
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this.buttonClose;
      this.ClientSize = new System.Drawing.Size(1236, 848);
      this.Controls.Add(this.buttonManageBilling);
      this.Controls.Add(this.panelActions);
      this.Controls.Add(this.labelCompanyAndRole);
      this.Controls.Add(this.buttonClose);
      this.Controls.Add(this.tabSubscriptions);
      this.Controls.Add(this.groupStart);
      this.Controls.Add(this.groupSubscriptions);
      this.Controls.Add(this.groupPin);
      this.Controls.Add(this.groupEntries);
      this.Controls.Add(this.groupEmail);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.Margin = new System.Windows.Forms.Padding(4);
      this.MinimizeBox = false;
      this.Name = "FormManageSubscription";
      this.ShowInTaskbar = false;
      this.Text = "Manage Subscription";
      this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormManageSubscription_FormClosing);
      this.Load += new System.EventHandler(this.FormManageSubscription_Load);
      ((System.ComponentModel.ISupportInitialize)(this.dataGridSubscriptions)).EndInit();
      this.groupEmail.ResumeLayout(false);
      this.groupEmail.PerformLayout();
      this.groupEntries.ResumeLayout(false);
      this.groupEntries.PerformLayout();
      this.groupPin.ResumeLayout(false);
      this.groupPin.PerformLayout();
      this.groupSubscriptions.ResumeLayout(false);
      this.groupStart.ResumeLayout(false);
      this.tabSubscriptions.ResumeLayout(false);
      this.tabContact.ResumeLayout(false);
      this.tabContact.PerformLayout();
      this.tabAdmins.ResumeLayout(false);
      this.tabAdmins.PerformLayout();
      this.tabAccounts.ResumeLayout(false);
      this.tabAccounts.PerformLayout();
      this.tabDomains.ResumeLayout(false);
      this.tabDomains.PerformLayout();
      this.tabConnections.ResumeLayout(false);
      this.tabConnections.PerformLayout();
      this.tabMyAccounts.ResumeLayout(false);
      this.tabMyAccounts.PerformLayout();
      this.tabEmailAddress.ResumeLayout(false);
      this.tabEmailAddress.PerformLayout();
      this.tabAdoption.ResumeLayout(false);
      this.tabAdoption.PerformLayout();
      this.groupBox2.ResumeLayout(false);
      this.groupBox2.PerformLayout();
      this.groupBox1.ResumeLayout(false);
      this.groupBox1.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.dataGridAdoption)).EndInit();
      this.panelActions.ResumeLayout(false);
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    private System.Windows.Forms.DataGridView dataGridSubscriptions;
    private System.Windows.Forms.GroupBox groupEmail;
    private System.Windows.Forms.Button buttonSearch;
    private System.Windows.Forms.TextBox textBoxEmail;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.GroupBox groupEntries;
    private System.Windows.Forms.Label label3;
    private System.Windows.Forms.Button buttonSendPin;
    private System.Windows.Forms.TextBox textBoxPin;
    private System.Windows.Forms.Label labelCount;
    private System.Windows.Forms.GroupBox groupPin;
    private System.Windows.Forms.GroupBox groupSubscriptions;
    private System.Windows.Forms.Button buttonPinOK;
    private System.Windows.Forms.Button buttonStartOver;
    private System.Windows.Forms.GroupBox groupStart;
    private System.Windows.Forms.TabControl tabSubscriptions;
    private System.Windows.Forms.TabPage tabAdmins;
    private System.Windows.Forms.TabPage tabMyAccounts;
    private System.Windows.Forms.Button buttonCorpRemoveAdmin;
    private System.Windows.Forms.ListBox listCorpAdmins;
    private System.Windows.Forms.TextBox textCorpAdminDesc;
    private System.Windows.Forms.Button buttonCorpAddAdmin;
    private System.Windows.Forms.TextBox textCorpAdmin;
    private System.Windows.Forms.Label label6;
    private System.Windows.Forms.TextBox textMemberUser;
    private System.Windows.Forms.Label label9;
    private System.Windows.Forms.Button buttonMemberRemoveUsernames;
    private System.Windows.Forms.ListBox listMemberUsernames;
    private System.Windows.Forms.TextBox textMemberUsernamesDesc;
    private System.Windows.Forms.Button buttonMemberAddUsername;
    private System.Windows.Forms.TextBox textMemberAccount;
    private System.Windows.Forms.Label label8;
    private System.Windows.Forms.TabPage tabEmailAddress;
    private System.Windows.Forms.TabPage tabAccounts;
    private System.Windows.Forms.TabPage tabDomains;
    private System.Windows.Forms.Button buttonCorpRemoveAccount;
    private System.Windows.Forms.ListBox listCorpAccounts;
    private System.Windows.Forms.TextBox textCorpAccountDesc;
    private System.Windows.Forms.Button buttonCorpAddAccount;
    private System.Windows.Forms.TextBox textCorpAccount;
    private System.Windows.Forms.Label label5;
    private System.Windows.Forms.Button buttonConsRemoveDomain;
    private System.Windows.Forms.ListBox listConsDomains;
    private System.Windows.Forms.TextBox textConsDomainDesc;
    private System.Windows.Forms.Button buttonConsAddDomain;
    private System.Windows.Forms.TextBox textConsDomain;
    private System.Windows.Forms.Label label7;
    private System.Windows.Forms.TabPage tabConnections;
    private System.Windows.Forms.TextBox textBoxCorpConnectionsDesc;
    private System.Windows.Forms.CheckBox checkDB;
    private System.Windows.Forms.CheckBox checkRole;
    private System.Windows.Forms.CheckBox checkWH;
    private System.Windows.Forms.ListBox listCorpConnections;
    private System.Windows.Forms.Button buttonCorpRemoveConnection;
    private System.Windows.Forms.Button buttonImportConnStrings;
    private System.Windows.Forms.TextBox textIndividualEmailDesc;
    private System.Windows.Forms.TextBox textIndividualEmailAddress;
    private System.Windows.Forms.Label label2;
    private System.Windows.Forms.Button buttonClose;
    private System.Windows.Forms.Label labelCompanyAndRole;
    private System.Windows.Forms.Panel panelActions;
    private System.Windows.Forms.Button buttonDiscard;
    private System.Windows.Forms.Button buttonSave;
    private System.Windows.Forms.TabPage tabAdoption;
    private System.Windows.Forms.DataGridView dataGridAdoption;
    private System.Windows.Forms.GroupBox groupBox1;
    private System.Windows.Forms.RadioButton radioYear;
    private System.Windows.Forms.RadioButton radioMonth;
    private System.Windows.Forms.RadioButton radioWeek;
    private System.Windows.Forms.RadioButton radioDay;
    private System.Windows.Forms.Button buttonRefreshReport;
    private System.Windows.Forms.TabPage tabContact;
    private System.Windows.Forms.GroupBox groupBox2;
    private System.Windows.Forms.CheckBox checkUsername;
    private System.Windows.Forms.CheckBox checkAccount;
    private System.Windows.Forms.Label labelAdoptionCount;
    private System.Windows.Forms.Label label4;
    private System.Windows.Forms.TextBox textBoxContactPerson;
    private System.Windows.Forms.Label label10;
    private System.Windows.Forms.TextBox textBoxCustomer;
    private System.Windows.Forms.TextBox textBoxCountry;
    private System.Windows.Forms.Label label17;
    private System.Windows.Forms.TextBox textBoxRegion;
    private System.Windows.Forms.Label label16;
    private System.Windows.Forms.TextBox textBoxCity;
    private System.Windows.Forms.Label label14;
    private System.Windows.Forms.TextBox textBoxContactEmailAddress;
    private System.Windows.Forms.Label label13;
    private System.Windows.Forms.TextBox textBoxAddressLine2;
    private System.Windows.Forms.Label label12;
    private System.Windows.Forms.TextBox textBoxAddressLine1;
    private System.Windows.Forms.Label label11;
    private System.Windows.Forms.Button buttonSaveCustomer;
    private System.Windows.Forms.LinkLabel linkEmail;
    private System.Windows.Forms.Label label20;
    private System.Windows.Forms.Label label19;
    private System.Windows.Forms.Label label18;
    private System.Windows.Forms.Button buttonManageBilling;
    private System.Windows.Forms.Label label15;
    private System.Windows.Forms.TextBox textBoxPostal;
    private System.Windows.Forms.CheckBox checkVersion;
    private System.Windows.Forms.CheckBox checkDate;
    private System.Windows.Forms.TextBox textAdoptionFilter;
  }
}
