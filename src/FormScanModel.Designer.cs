namespace PelnoDor
{
    partial class FormScanModel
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormScanModel));
            this.label1 = new System.Windows.Forms.Label();
            this.tabScan = new System.Windows.Forms.TabControl();
            this.tabGathering = new System.Windows.Forms.TabPage();
            this.pictureHelp = new System.Windows.Forms.PictureBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.checkCamelToSnake = new System.Windows.Forms.CheckBox();
            this.numericUpDownProximity = new System.Windows.Forms.NumericUpDown();
            this.label5 = new System.Windows.Forms.Label();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.radioLower = new System.Windows.Forms.RadioButton();
            this.radioUpper = new System.Windows.Forms.RadioButton();
            this.labelProcessing = new System.Windows.Forms.Label();
            this.buttonClose1 = new System.Windows.Forms.Button();
            this.groupDesktop = new System.Windows.Forms.GroupBox();
            this.buttonPaste = new System.Windows.Forms.Button();
            this.buttonUpload = new System.Windows.Forms.Button();
            this.buttonDesktop = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.pictureQR = new System.Windows.Forms.PictureBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.buttonRefresh = new System.Windows.Forms.Button();
            this.textExpires = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.textNumberOfImages = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.textStarted = new System.Windows.Forms.TextBox();
            this.buttonCloseSession = new System.Windows.Forms.Button();
            this.tabImages = new System.Windows.Forms.TabPage();
            this.buttonToggle = new System.Windows.Forms.Button();
            this.buttonDelete = new System.Windows.Forms.Button();
            this.buttonClose = new System.Windows.Forms.Button();
            this.buttonImportSelected = new System.Windows.Forms.Button();
            this.label6 = new System.Windows.Forms.Label();
            this.buttonIncrease = new System.Windows.Forms.Button();
            this.buttonDecrease = new System.Windows.Forms.Button();
            this.labelProximity = new System.Windows.Forms.Label();
            this.labelImageNumber = new System.Windows.Forms.Label();
            this.buttonResetObjects = new System.Windows.Forms.Button();
            this.buttonImportCurrent = new System.Windows.Forms.Button();
            this.buttonRefresh2 = new System.Windows.Forms.Button();
            this.listImages = new System.Windows.Forms.ListView();
            this.item = new System.Windows.Forms.ColumnHeader();
            this.name = new System.Windows.Forms.ColumnHeader();
            this.datetime = new System.Windows.Forms.ColumnHeader();
            this.pictureScan = new System.Windows.Forms.PictureBox();
            this.toolTipScanDataModel = new System.Windows.Forms.ToolTip(this.components);
            this.openImage = new System.Windows.Forms.OpenFileDialog();
            this.tabScan.SuspendLayout();
            this.tabGathering.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureHelp)).BeginInit();
            this.groupBox3.SuspendLayout();
            this.groupBox5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownProximity)).BeginInit();
            this.groupBox4.SuspendLayout();
            this.groupDesktop.SuspendLayout();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureQR)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.tabImages.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureScan)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(507, 30);
            this.label1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(0, 16);
            this.label1.TabIndex = 1;
            // 
            // tabScan
            // 
            this.tabScan.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabScan.Controls.Add(this.tabGathering);
            this.tabScan.Controls.Add(this.tabImages);
            this.tabScan.ItemSize = new System.Drawing.Size(150, 25);
            this.tabScan.Location = new System.Drawing.Point(9, 12);
            this.tabScan.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.tabScan.Name = "tabScan";
            this.tabScan.SelectedIndex = 0;
            this.tabScan.Size = new System.Drawing.Size(1249, 709);
            this.tabScan.TabIndex = 0;
            this.tabScan.SelectedIndexChanged += new System.EventHandler(this.tabScan_SelectedIndexChanged);
            // 
            // tabGathering
            // 
            this.tabGathering.BackColor = System.Drawing.Color.WhiteSmoke;
            this.tabGathering.Controls.Add(this.pictureHelp);
            this.tabGathering.Controls.Add(this.groupBox3);
            this.tabGathering.Controls.Add(this.labelProcessing);
            this.tabGathering.Controls.Add(this.buttonClose1);
            this.tabGathering.Controls.Add(this.groupDesktop);
            this.tabGathering.Controls.Add(this.groupBox2);
            this.tabGathering.Controls.Add(this.groupBox1);
            this.tabGathering.Controls.Add(this.label1);
            this.tabGathering.Location = new System.Drawing.Point(4, 29);
            this.tabGathering.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.tabGathering.Name = "tabGathering";
            this.tabGathering.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.tabGathering.Size = new System.Drawing.Size(1241, 676);
            this.tabGathering.TabIndex = 0;
            this.tabGathering.Text = "Image Gathering";
            // 
            // pictureHelp
            // 
            this.pictureHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureHelp.Image = ((System.Drawing.Image)(resources.GetObject("pictureHelp.Image")));
            this.pictureHelp.Location = new System.Drawing.Point(1185, 15);
            this.pictureHelp.Margin = new System.Windows.Forms.Padding(4);
            this.pictureHelp.Name = "pictureHelp";
            this.pictureHelp.Size = new System.Drawing.Size(35, 32);
            this.pictureHelp.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureHelp.TabIndex = 37;
            this.pictureHelp.TabStop = false;
            this.toolTipScanDataModel.SetToolTip(this.pictureHelp, "Help");
            this.pictureHelp.Click += new System.EventHandler(this.pictureHelp_Click);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.groupBox5);
            this.groupBox3.Controls.Add(this.groupBox4);
            this.groupBox3.Location = new System.Drawing.Point(187, 510);
            this.groupBox3.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.groupBox3.Size = new System.Drawing.Size(787, 142);
            this.groupBox3.TabIndex = 10;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Import Settings";
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.checkCamelToSnake);
            this.groupBox5.Controls.Add(this.numericUpDownProximity);
            this.groupBox5.Controls.Add(this.label5);
            this.groupBox5.Location = new System.Drawing.Point(513, 17);
            this.groupBox5.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.groupBox5.Size = new System.Drawing.Size(260, 111);
            this.groupBox5.TabIndex = 6;
            this.groupBox5.TabStop = false;
            // 
            // checkCamelToSnake
            // 
            this.checkCamelToSnake.AutoSize = true;
            this.checkCamelToSnake.Checked = true;
            this.checkCamelToSnake.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkCamelToSnake.Location = new System.Drawing.Point(27, 30);
            this.checkCamelToSnake.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.checkCamelToSnake.Name = "checkCamelToSnake";
            this.checkCamelToSnake.Size = new System.Drawing.Size(194, 20);
            this.checkCamelToSnake.TabIndex = 5;
            this.checkCamelToSnake.Text = "Camel Case to Snake Case";
            this.checkCamelToSnake.UseVisualStyleBackColor = true;
            // 
            // numericUpDownProximity
            // 
            this.numericUpDownProximity.Location = new System.Drawing.Point(161, 65);
            this.numericUpDownProximity.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.numericUpDownProximity.Name = "numericUpDownProximity";
            this.numericUpDownProximity.Size = new System.Drawing.Size(59, 22);
            this.numericUpDownProximity.TabIndex = 4;
            this.numericUpDownProximity.Value = new decimal(new int[] {
            8,
            0,
            0,
            0});
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(23, 69);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(119, 16);
            this.label5.TabIndex = 3;
            this.label5.Text = "Proximity default %";
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.radioLower);
            this.groupBox4.Controls.Add(this.radioUpper);
            this.groupBox4.Location = new System.Drawing.Point(13, 17);
            this.groupBox4.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.groupBox4.Size = new System.Drawing.Size(489, 111);
            this.groupBox4.TabIndex = 5;
            this.groupBox4.TabStop = false;
            // 
            // radioLower
            // 
            this.radioLower.AutoSize = true;
            this.radioLower.Location = new System.Drawing.Point(13, 66);
            this.radioLower.Margin = new System.Windows.Forms.Padding(4);
            this.radioLower.Name = "radioLower";
            this.radioLower.Size = new System.Drawing.Size(431, 20);
            this.radioLower.TabIndex = 5;
            this.radioLower.Text = "Accept Lower case and Symbols, adding Quotation marks if needed";
            this.radioLower.UseVisualStyleBackColor = true;
            this.radioLower.CheckedChanged += new System.EventHandler(this.radioLower_CheckedChanged);
            // 
            // radioUpper
            // 
            this.radioUpper.AutoSize = true;
            this.radioUpper.Checked = true;
            this.radioUpper.Location = new System.Drawing.Point(13, 30);
            this.radioUpper.Margin = new System.Windows.Forms.Padding(4);
            this.radioUpper.Name = "radioUpper";
            this.radioUpper.Size = new System.Drawing.Size(403, 20);
            this.radioUpper.TabIndex = 4;
            this.radioUpper.TabStop = true;
            this.radioUpper.Text = "Convert texts to Upper case and replace non-standard symbols";
            this.radioUpper.UseVisualStyleBackColor = true;
            this.radioUpper.CheckedChanged += new System.EventHandler(this.radioUpper_CheckedChanged);
            // 
            // labelProcessing
            // 
            this.labelProcessing.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelProcessing.ForeColor = System.Drawing.Color.MidnightBlue;
            this.labelProcessing.Location = new System.Drawing.Point(187, 17);
            this.labelProcessing.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelProcessing.Name = "labelProcessing";
            this.labelProcessing.Size = new System.Drawing.Size(787, 34);
            this.labelProcessing.TabIndex = 10;
            this.labelProcessing.Text = "Processing file(s). Please wait...";
            this.labelProcessing.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelProcessing.Visible = false;
            // 
            // buttonClose1
            // 
            this.buttonClose1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonClose1.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonClose1.Location = new System.Drawing.Point(995, 607);
            this.buttonClose1.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.buttonClose1.Name = "buttonClose1";
            this.buttonClose1.Size = new System.Drawing.Size(223, 44);
            this.buttonClose1.TabIndex = 7;
            this.buttonClose1.Text = "Close";
            this.buttonClose1.UseVisualStyleBackColor = true;
            this.buttonClose1.Click += new System.EventHandler(this.buttonClose1_Click);
            // 
            // groupDesktop
            // 
            this.groupDesktop.Controls.Add(this.buttonPaste);
            this.groupDesktop.Controls.Add(this.buttonUpload);
            this.groupDesktop.Controls.Add(this.buttonDesktop);
            this.groupDesktop.Location = new System.Drawing.Point(187, 375);
            this.groupDesktop.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.groupDesktop.Name = "groupDesktop";
            this.groupDesktop.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.groupDesktop.Size = new System.Drawing.Size(787, 108);
            this.groupDesktop.TabIndex = 9;
            this.groupDesktop.TabStop = false;
            this.groupDesktop.Text = "Desktop";
            // 
            // buttonPaste
            // 
            this.buttonPaste.Location = new System.Drawing.Point(524, 32);
            this.buttonPaste.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.buttonPaste.Name = "buttonPaste";
            this.buttonPaste.Size = new System.Drawing.Size(229, 50);
            this.buttonPaste.TabIndex = 6;
            this.buttonPaste.Text = "Read from Clipboard";
            this.buttonPaste.UseVisualStyleBackColor = true;
            this.buttonPaste.Click += new System.EventHandler(this.buttonPaste_Click);
            // 
            // buttonUpload
            // 
            this.buttonUpload.Location = new System.Drawing.Point(280, 32);
            this.buttonUpload.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.buttonUpload.Name = "buttonUpload";
            this.buttonUpload.Size = new System.Drawing.Size(232, 50);
            this.buttonUpload.TabIndex = 5;
            this.buttonUpload.Text = "Upload file(s)";
            this.buttonUpload.UseVisualStyleBackColor = true;
            this.buttonUpload.Click += new System.EventHandler(this.buttonUpload_Click);
            // 
            // buttonDesktop
            // 
            this.buttonDesktop.Location = new System.Drawing.Point(36, 32);
            this.buttonDesktop.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.buttonDesktop.Name = "buttonDesktop";
            this.buttonDesktop.Size = new System.Drawing.Size(232, 50);
            this.buttonDesktop.TabIndex = 4;
            this.buttonDesktop.Text = "Computer Camera";
            this.buttonDesktop.UseVisualStyleBackColor = true;
            this.buttonDesktop.Click += new System.EventHandler(this.buttonDesktop_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.pictureQR);
            this.groupBox2.Location = new System.Drawing.Point(679, 76);
            this.groupBox2.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.groupBox2.Size = new System.Drawing.Size(295, 284);
            this.groupBox2.TabIndex = 8;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Mobile Phone or Tablet Camera";
            // 
            // pictureQR
            // 
            this.pictureQR.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureQR.Location = new System.Drawing.Point(32, 43);
            this.pictureQR.Margin = new System.Windows.Forms.Padding(4);
            this.pictureQR.Name = "pictureQR";
            this.pictureQR.Size = new System.Drawing.Size(230, 212);
            this.pictureQR.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureQR.TabIndex = 2;
            this.pictureQR.TabStop = false;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.buttonRefresh);
            this.groupBox1.Controls.Add(this.textExpires);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.textNumberOfImages);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.textStarted);
            this.groupBox1.Controls.Add(this.buttonCloseSession);
            this.groupBox1.Location = new System.Drawing.Point(187, 76);
            this.groupBox1.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.groupBox1.Size = new System.Drawing.Size(460, 284);
            this.groupBox1.TabIndex = 7;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Scanning session";
            // 
            // buttonRefresh
            // 
            this.buttonRefresh.Location = new System.Drawing.Point(243, 161);
            this.buttonRefresh.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.buttonRefresh.Name = "buttonRefresh";
            this.buttonRefresh.Size = new System.Drawing.Size(191, 30);
            this.buttonRefresh.TabIndex = 1;
            this.buttonRefresh.Text = "Refresh";
            this.buttonRefresh.UseVisualStyleBackColor = true;
            this.buttonRefresh.Click += new System.EventHandler(this.buttonRefresh_Click);
            // 
            // textExpires
            // 
            this.textExpires.Location = new System.Drawing.Point(156, 100);
            this.textExpires.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.textExpires.Name = "textExpires";
            this.textExpires.ReadOnly = true;
            this.textExpires.Size = new System.Drawing.Size(277, 22);
            this.textExpires.TabIndex = 15;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(33, 100);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(103, 16);
            this.label4.TabIndex = 14;
            this.label4.Text = "Session expires";
            // 
            // textNumberOfImages
            // 
            this.textNumberOfImages.Location = new System.Drawing.Point(156, 166);
            this.textNumberOfImages.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.textNumberOfImages.Name = "textNumberOfImages";
            this.textNumberOfImages.ReadOnly = true;
            this.textNumberOfImages.Size = new System.Drawing.Size(65, 22);
            this.textNumberOfImages.TabIndex = 13;
            this.textNumberOfImages.Text = "0";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(33, 167);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(117, 16);
            this.label3.TabIndex = 12;
            this.label3.Text = "Number of images";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(33, 47);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(100, 16);
            this.label2.TabIndex = 11;
            this.label2.Text = "Session started";
            // 
            // textStarted
            // 
            this.textStarted.Location = new System.Drawing.Point(156, 44);
            this.textStarted.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.textStarted.Name = "textStarted";
            this.textStarted.ReadOnly = true;
            this.textStarted.Size = new System.Drawing.Size(277, 22);
            this.textStarted.TabIndex = 10;
            // 
            // buttonCloseSession
            // 
            this.buttonCloseSession.Location = new System.Drawing.Point(36, 219);
            this.buttonCloseSession.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.buttonCloseSession.Name = "buttonCloseSession";
            this.buttonCloseSession.Size = new System.Drawing.Size(397, 36);
            this.buttonCloseSession.TabIndex = 3;
            this.buttonCloseSession.Text = "Close session";
            this.buttonCloseSession.UseVisualStyleBackColor = true;
            this.buttonCloseSession.Click += new System.EventHandler(this.buttonCloseSession_Click);
            // 
            // tabImages
            // 
            this.tabImages.BackColor = System.Drawing.Color.WhiteSmoke;
            this.tabImages.Controls.Add(this.buttonToggle);
            this.tabImages.Controls.Add(this.buttonDelete);
            this.tabImages.Controls.Add(this.buttonClose);
            this.tabImages.Controls.Add(this.buttonImportSelected);
            this.tabImages.Controls.Add(this.label6);
            this.tabImages.Controls.Add(this.buttonIncrease);
            this.tabImages.Controls.Add(this.buttonDecrease);
            this.tabImages.Controls.Add(this.labelProximity);
            this.tabImages.Controls.Add(this.labelImageNumber);
            this.tabImages.Controls.Add(this.buttonResetObjects);
            this.tabImages.Controls.Add(this.buttonImportCurrent);
            this.tabImages.Controls.Add(this.buttonRefresh2);
            this.tabImages.Controls.Add(this.listImages);
            this.tabImages.Controls.Add(this.pictureScan);
            this.tabImages.Location = new System.Drawing.Point(4, 29);
            this.tabImages.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.tabImages.Name = "tabImages";
            this.tabImages.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.tabImages.Size = new System.Drawing.Size(1241, 676);
            this.tabImages.TabIndex = 1;
            this.tabImages.Text = "Scanned Images";
            // 
            // buttonToggle
            // 
            this.buttonToggle.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonToggle.Image = ((System.Drawing.Image)(resources.GetObject("buttonToggle.Image")));
            this.buttonToggle.Location = new System.Drawing.Point(259, 566);
            this.buttonToggle.Margin = new System.Windows.Forms.Padding(4);
            this.buttonToggle.Name = "buttonToggle";
            this.buttonToggle.Size = new System.Drawing.Size(60, 30);
            this.buttonToggle.TabIndex = 10;
            this.buttonToggle.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.toolTipScanDataModel.SetToolTip(this.buttonToggle, "Select/Deselect All");
            this.buttonToggle.UseVisualStyleBackColor = true;
            this.buttonToggle.Click += new System.EventHandler(this.buttonToggle_Click);
            // 
            // buttonDelete
            // 
            this.buttonDelete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonDelete.Image = ((System.Drawing.Image)(resources.GetObject("buttonDelete.Image")));
            this.buttonDelete.Location = new System.Drawing.Point(327, 566);
            this.buttonDelete.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.buttonDelete.Name = "buttonDelete";
            this.buttonDelete.Size = new System.Drawing.Size(60, 30);
            this.buttonDelete.TabIndex = 11;
            this.toolTipScanDataModel.SetToolTip(this.buttonDelete, "Delete selected rows");
            this.buttonDelete.UseVisualStyleBackColor = true;
            this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
            // 
            // buttonClose
            // 
            this.buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonClose.Location = new System.Drawing.Point(995, 606);
            this.buttonClose.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(225, 46);
            this.buttonClose.TabIndex = 17;
            this.buttonClose.Text = "Close";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // buttonImportSelected
            // 
            this.buttonImportSelected.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonImportSelected.Location = new System.Drawing.Point(23, 606);
            this.buttonImportSelected.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.buttonImportSelected.Name = "buttonImportSelected";
            this.buttonImportSelected.Size = new System.Drawing.Size(364, 44);
            this.buttonImportSelected.TabIndex = 12;
            this.buttonImportSelected.Text = "Import tables from selected images";
            this.buttonImportSelected.UseVisualStyleBackColor = true;
            this.buttonImportSelected.Click += new System.EventHandler(this.buttonImportSelected_Click);
            // 
            // label6
            // 
            this.label6.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(756, 572);
            this.label6.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(61, 16);
            this.label6.TabIndex = 25;
            this.label6.Text = "Proximity";
            // 
            // buttonIncrease
            // 
            this.buttonIncrease.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonIncrease.Location = new System.Drawing.Point(937, 566);
            this.buttonIncrease.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.buttonIncrease.Name = "buttonIncrease";
            this.buttonIncrease.Size = new System.Drawing.Size(43, 31);
            this.buttonIncrease.TabIndex = 15;
            this.buttonIncrease.Text = "+";
            this.buttonIncrease.UseVisualStyleBackColor = true;
            this.buttonIncrease.Click += new System.EventHandler(this.buttonIncrease_Click);
            // 
            // buttonDecrease
            // 
            this.buttonDecrease.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonDecrease.Location = new System.Drawing.Point(827, 566);
            this.buttonDecrease.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.buttonDecrease.Name = "buttonDecrease";
            this.buttonDecrease.Size = new System.Drawing.Size(43, 31);
            this.buttonDecrease.TabIndex = 14;
            this.buttonDecrease.Text = "-";
            this.buttonDecrease.UseVisualStyleBackColor = true;
            this.buttonDecrease.Click += new System.EventHandler(this.buttonDecrease_Click);
            // 
            // labelProximity
            // 
            this.labelProximity.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.labelProximity.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labelProximity.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.labelProximity.Location = new System.Drawing.Point(876, 570);
            this.labelProximity.Name = "labelProximity";
            this.labelProximity.Size = new System.Drawing.Size(55, 23);
            this.labelProximity.TabIndex = 15;
            this.labelProximity.Text = "8%";
            this.labelProximity.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelImageNumber
            // 
            this.labelImageNumber.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.labelImageNumber.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labelImageNumber.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.labelImageNumber.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelImageNumber.Location = new System.Drawing.Point(995, 566);
            this.labelImageNumber.Name = "labelImageNumber";
            this.labelImageNumber.Size = new System.Drawing.Size(225, 32);
            this.labelImageNumber.TabIndex = 21;
            this.labelImageNumber.Text = "No image";
            this.labelImageNumber.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // buttonResetObjects
            // 
            this.buttonResetObjects.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonResetObjects.Location = new System.Drawing.Point(413, 566);
            this.buttonResetObjects.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.buttonResetObjects.Name = "buttonResetObjects";
            this.buttonResetObjects.Size = new System.Drawing.Size(323, 31);
            this.buttonResetObjects.TabIndex = 13;
            this.buttonResetObjects.Text = "Reset to default";
            this.buttonResetObjects.UseVisualStyleBackColor = true;
            this.buttonResetObjects.Click += new System.EventHandler(this.buttonResetObjects_Click);
            // 
            // buttonImportCurrent
            // 
            this.buttonImportCurrent.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonImportCurrent.Location = new System.Drawing.Point(413, 606);
            this.buttonImportCurrent.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.buttonImportCurrent.Name = "buttonImportCurrent";
            this.buttonImportCurrent.Size = new System.Drawing.Size(567, 46);
            this.buttonImportCurrent.TabIndex = 16;
            this.buttonImportCurrent.Text = "Import tables from current image";
            this.buttonImportCurrent.UseVisualStyleBackColor = true;
            this.buttonImportCurrent.Click += new System.EventHandler(this.buttonImportCurrent_Click);
            // 
            // buttonRefresh2
            // 
            this.buttonRefresh2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonRefresh2.Location = new System.Drawing.Point(23, 566);
            this.buttonRefresh2.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.buttonRefresh2.Name = "buttonRefresh2";
            this.buttonRefresh2.Size = new System.Drawing.Size(229, 30);
            this.buttonRefresh2.TabIndex = 9;
            this.buttonRefresh2.Text = "Refresh list";
            this.buttonRefresh2.UseVisualStyleBackColor = true;
            this.buttonRefresh2.Click += new System.EventHandler(this.buttonRefresh2_Click);
            // 
            // listImages
            // 
            this.listImages.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.listImages.CheckBoxes = true;
            this.listImages.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.item,
            this.name,
            this.datetime});
            this.listImages.FullRowSelect = true;
            this.listImages.HideSelection = false;
            this.listImages.Location = new System.Drawing.Point(23, 18);
            this.listImages.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.listImages.MultiSelect = false;
            this.listImages.Name = "listImages";
            this.listImages.Size = new System.Drawing.Size(363, 539);
            this.listImages.TabIndex = 8;
            this.listImages.UseCompatibleStateImageBehavior = false;
            this.listImages.View = System.Windows.Forms.View.Details;
            this.listImages.SelectedIndexChanged += new System.EventHandler(this.listImages_SelectedIndexChanged);
            // 
            // item
            // 
            this.item.Text = "Id";
            this.item.Width = 51;
            // 
            // name
            // 
            this.name.Text = "Name";
            this.name.Width = 90;
            // 
            // datetime
            // 
            this.datetime.Text = "DateTime";
            this.datetime.Width = 140;
            // 
            // pictureScan
            // 
            this.pictureScan.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureScan.Location = new System.Drawing.Point(413, 17);
            this.pictureScan.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.pictureScan.Name = "pictureScan";
            this.pictureScan.Size = new System.Drawing.Size(807, 540);
            this.pictureScan.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureScan.TabIndex = 0;
            this.pictureScan.TabStop = false;
            this.toolTipScanDataModel.SetToolTip(this.pictureScan, "Adjust the objects by using the Mouse");
            this.pictureScan.Paint += new System.Windows.Forms.PaintEventHandler(this.pictureScan_Paint);
            this.pictureScan.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureScan_MouseDown);
            this.pictureScan.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pictureScan_MouseMove);
            this.pictureScan.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureScan_MouseUp);
            // 
            // openImage
            // 
            this.openImage.FileName = "openFileDialog1";
            // 
            // FormScanModel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonClose1;
            this.ClientSize = new System.Drawing.Size(1271, 732);
            this.Controls.Add(this.tabScan);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "FormScanModel";
            this.ShowInTaskbar = false;
            this.Text = "Scan Data Model";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormScanModel_FormClosing);
            this.Load += new System.EventHandler(this.FormScanTable_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormScanModel_KeyDown);
            this.tabScan.ResumeLayout(false);
            this.tabGathering.ResumeLayout(false);
            this.tabGathering.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureHelp)).EndInit();
            this.groupBox3.ResumeLayout(false);
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownProximity)).EndInit();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.groupDesktop.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureQR)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.tabImages.ResumeLayout(false);
            this.tabImages.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureScan)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TabControl tabScan;
        private System.Windows.Forms.TabPage tabGathering;
        private System.Windows.Forms.TabPage tabImages;
        private System.Windows.Forms.GroupBox groupDesktop;
        private System.Windows.Forms.Button buttonDesktop;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.PictureBox pictureQR;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.TextBox textNumberOfImages;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox textStarted;
        private System.Windows.Forms.Button buttonCloseSession;
        private System.Windows.Forms.TextBox textExpires;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.PictureBox pictureScan;
        private System.Windows.Forms.Button buttonRefresh;
        private System.Windows.Forms.Button buttonPaste;
        private System.Windows.Forms.Button buttonUpload;
        private System.Windows.Forms.ListView listImages;
        private System.Windows.Forms.ColumnHeader name;
        private System.Windows.Forms.ColumnHeader datetime;
        private System.Windows.Forms.ColumnHeader item;
        private System.Windows.Forms.Button buttonRefresh2;
        private System.Windows.Forms.Label labelImageNumber;
        private System.Windows.Forms.Button buttonResetObjects;
        private System.Windows.Forms.Button buttonImportCurrent;
        private System.Windows.Forms.Label labelProximity;
        private System.Windows.Forms.Button buttonIncrease;
        private System.Windows.Forms.Button buttonDecrease;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Button buttonImportSelected;
        private System.Windows.Forms.ToolTip toolTipScanDataModel;
        private System.Windows.Forms.Button buttonClose1;
        private System.Windows.Forms.Button buttonClose;
        private System.Windows.Forms.OpenFileDialog openImage;
        private System.Windows.Forms.Button buttonDelete;
        private System.Windows.Forms.Button buttonToggle;
        private System.Windows.Forms.Label labelProcessing;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.PictureBox pictureHelp;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.RadioButton radioLower;
        private System.Windows.Forms.RadioButton radioUpper;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.CheckBox checkCamelToSnake;
        private System.Windows.Forms.NumericUpDown numericUpDownProximity;
        private System.Windows.Forms.Label label5;
    }
}
