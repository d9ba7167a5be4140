namespace PelnoDor
{
    partial class FormERDNewTable
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormERDNewTable));
            this.dataGridTable = new System.Windows.Forms.DataGridView();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonUp = new System.Windows.Forms.Button();
            this.buttonDown = new System.Windows.Forms.Button();
            this.comboDatabases = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.comboSchemas = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.textTableName = new System.Windows.Forms.TextBox();
            this.panelScan = new System.Windows.Forms.Panel();
            this.pictureProgressImage = new System.Windows.Forms.PictureBox();
            this.buttonOkToAll = new System.Windows.Forms.Button();
            this.labelScanModel = new System.Windows.Forms.Label();
            this.pictureProgress = new System.Windows.Forms.PictureBox();
            this.buttonScanSkip = new System.Windows.Forms.Button();
            this.timerOK = new System.Windows.Forms.Timer(this.components);
            this.groupType = new System.Windows.Forms.GroupBox();
            this.radioPermanent = new System.Windows.Forms.RadioButton();
            this.radioTemporary = new System.Windows.Forms.RadioButton();
            this.radioTransient = new System.Windows.Forms.RadioButton();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridTable)).BeginInit();
            this.panelScan.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureProgressImage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureProgress)).BeginInit();
            this.groupType.SuspendLayout();
            this.SuspendLayout();
            // 
            // dataGridTable
            // 
            this.dataGridTable.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridTable.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridTable.Location = new System.Drawing.Point(44, 82);
            this.dataGridTable.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.dataGridTable.Name = "dataGridTable";
            this.dataGridTable.RowHeadersWidth = 51;
            this.dataGridTable.Size = new System.Drawing.Size(1105, 317);
            this.dataGridTable.TabIndex = 6;
            this.dataGridTable.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridTable_CellEndEdit);
            this.dataGridTable.CellMouseUp += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dataGridTable_CellMouseUp);
            this.dataGridTable.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridTable_CellValueChanged);
            this.dataGridTable.UserDeletingRow += new System.Windows.Forms.DataGridViewRowCancelEventHandler(this.dataGridTable_UserDeletingRow);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(973, 407);
            this.buttonCancel.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(176, 36);
            this.buttonCancel.TabIndex = 10;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOK.Location = new System.Drawing.Point(789, 406);
            this.buttonOK.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(176, 37);
            this.buttonOK.TabIndex = 9;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonUp
            // 
            this.buttonUp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonUp.Image = ((System.Drawing.Image)(resources.GetObject("buttonUp.Image")));
            this.buttonUp.Location = new System.Drawing.Point(1155, 169);
            this.buttonUp.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.buttonUp.Name = "buttonUp";
            this.buttonUp.Size = new System.Drawing.Size(39, 49);
            this.buttonUp.TabIndex = 7;
            this.buttonUp.UseVisualStyleBackColor = true;
            this.buttonUp.Click += new System.EventHandler(this.buttonUp_Click);
            // 
            // buttonDown
            // 
            this.buttonDown.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonDown.Image = ((System.Drawing.Image)(resources.GetObject("buttonDown.Image")));
            this.buttonDown.Location = new System.Drawing.Point(1155, 224);
            this.buttonDown.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.buttonDown.Name = "buttonDown";
            this.buttonDown.Size = new System.Drawing.Size(39, 49);
            this.buttonDown.TabIndex = 8;
            this.buttonDown.UseVisualStyleBackColor = true;
            this.buttonDown.Click += new System.EventHandler(this.buttonDown_Click);
            // 
            // comboDatabases
            // 
            this.comboDatabases.DropDownWidth = 200;
            this.comboDatabases.FormattingEnabled = true;
            this.comboDatabases.Location = new System.Drawing.Point(124, 12);
            this.comboDatabases.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.comboDatabases.Name = "comboDatabases";
            this.comboDatabases.Size = new System.Drawing.Size(236, 24);
            this.comboDatabases.TabIndex = 0;
            this.comboDatabases.SelectedIndexChanged += new System.EventHandler(this.comboDatabases_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(48, 16);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(67, 16);
            this.label1.TabIndex = 8;
            this.label1.Text = "Database";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(381, 16);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(57, 16);
            this.label2.TabIndex = 9;
            this.label2.Text = "Schema";
            // 
            // comboSchemas
            // 
            this.comboSchemas.DropDownWidth = 250;
            this.comboSchemas.FormattingEnabled = true;
            this.comboSchemas.Location = new System.Drawing.Point(444, 12);
            this.comboSchemas.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.comboSchemas.Name = "comboSchemas";
            this.comboSchemas.Size = new System.Drawing.Size(235, 24);
            this.comboSchemas.TabIndex = 1;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(35, 47);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(83, 16);
            this.label3.TabIndex = 11;
            this.label3.Text = "Table Name";
            // 
            // textTableName
            // 
            this.textTableName.Location = new System.Drawing.Point(124, 44);
            this.textTableName.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.textTableName.Name = "textTableName";
            this.textTableName.Size = new System.Drawing.Size(555, 22);
            this.textTableName.TabIndex = 2;
            this.textTableName.Enter += new System.EventHandler(this.textTableName_Enter);
            this.textTableName.Leave += new System.EventHandler(this.textTableName_Leave);
            // 
            // panelScan
            // 
            this.panelScan.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.panelScan.Controls.Add(this.pictureProgressImage);
            this.panelScan.Controls.Add(this.buttonOkToAll);
            this.panelScan.Controls.Add(this.labelScanModel);
            this.panelScan.Controls.Add(this.pictureProgress);
            this.panelScan.Controls.Add(this.buttonScanSkip);
            this.panelScan.Location = new System.Drawing.Point(44, 406);
            this.panelScan.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.panelScan.Name = "panelScan";
            this.panelScan.Size = new System.Drawing.Size(737, 37);
            this.panelScan.TabIndex = 13;
            this.panelScan.Visible = false;
            // 
            // pictureProgressImage
            // 
            this.pictureProgressImage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureProgressImage.Location = new System.Drawing.Point(300, 7);
            this.pictureProgressImage.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.pictureProgressImage.Name = "pictureProgressImage";
            this.pictureProgressImage.Size = new System.Drawing.Size(154, 12);
            this.pictureProgressImage.TabIndex = 11;
            this.pictureProgressImage.TabStop = false;
            this.pictureProgressImage.Paint += new System.Windows.Forms.PaintEventHandler(this.pictureProgressImage_Paint);
            // 
            // buttonOkToAll
            // 
            this.buttonOkToAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOkToAll.Location = new System.Drawing.Point(600, 0);
            this.buttonOkToAll.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.buttonOkToAll.Name = "buttonOkToAll";
            this.buttonOkToAll.Size = new System.Drawing.Size(133, 37);
            this.buttonOkToAll.TabIndex = 12;
            this.buttonOkToAll.Text = "OK to all";
            this.buttonOkToAll.UseVisualStyleBackColor = true;
            this.buttonOkToAll.Click += new System.EventHandler(this.buttonOkForAll_Click);
            // 
            // labelScanModel
            // 
            this.labelScanModel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelScanModel.Location = new System.Drawing.Point(4, 4);
            this.labelScanModel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelScanModel.Name = "labelScanModel";
            this.labelScanModel.Size = new System.Drawing.Size(288, 26);
            this.labelScanModel.TabIndex = 7;
            this.labelScanModel.Text = "Image 00 (1 of 1) - Object 1 of 4";
            this.labelScanModel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pictureProgress
            // 
            this.pictureProgress.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureProgress.Location = new System.Drawing.Point(300, 18);
            this.pictureProgress.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.pictureProgress.Name = "pictureProgress";
            this.pictureProgress.Size = new System.Drawing.Size(154, 12);
            this.pictureProgress.TabIndex = 8;
            this.pictureProgress.TabStop = false;
            this.pictureProgress.Paint += new System.Windows.Forms.PaintEventHandler(this.pictureProgress_Paint);
            // 
            // buttonScanSkip
            // 
            this.buttonScanSkip.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonScanSkip.Location = new System.Drawing.Point(463, 0);
            this.buttonScanSkip.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.buttonScanSkip.Name = "buttonScanSkip";
            this.buttonScanSkip.Size = new System.Drawing.Size(133, 37);
            this.buttonScanSkip.TabIndex = 11;
            this.buttonScanSkip.Text = "Skip this table";
            this.buttonScanSkip.UseVisualStyleBackColor = true;
            this.buttonScanSkip.Click += new System.EventHandler(this.buttonScanSkip_Click);
            // 
            // timerOK
            // 
            this.timerOK.Tick += new System.EventHandler(this.timerOK_Tick);
            // 
            // groupType
            // 
            this.groupType.Controls.Add(this.radioTransient);
            this.groupType.Controls.Add(this.radioTemporary);
            this.groupType.Controls.Add(this.radioPermanent);
            this.groupType.Location = new System.Drawing.Point(707, 7);
            this.groupType.Name = "groupType";
            this.groupType.Size = new System.Drawing.Size(442, 59);
            this.groupType.TabIndex = 14;
            this.groupType.TabStop = false;
            this.groupType.Text = "Type";
            // 
            // radioPermanent
            // 
            this.radioPermanent.AutoSize = true;
            this.radioPermanent.Checked = true;
            this.radioPermanent.Location = new System.Drawing.Point(57, 22);
            this.radioPermanent.Name = "radioPermanent";
            this.radioPermanent.Size = new System.Drawing.Size(93, 20);
            this.radioPermanent.TabIndex = 3;
            this.radioPermanent.TabStop = true;
            this.radioPermanent.Text = "Permanent";
            this.radioPermanent.UseVisualStyleBackColor = true;
            // 
            // radioTemporary
            // 
            this.radioTemporary.AutoSize = true;
            this.radioTemporary.Location = new System.Drawing.Point(185, 21);
            this.radioTemporary.Name = "radioTemporary";
            this.radioTemporary.Size = new System.Drawing.Size(95, 20);
            this.radioTemporary.TabIndex = 4;
            this.radioTemporary.Text = "Temporary";
            this.radioTemporary.UseVisualStyleBackColor = true;
            // 
            // radioTransient
            // 
            this.radioTransient.AutoSize = true;
            this.radioTransient.Location = new System.Drawing.Point(305, 22);
            this.radioTransient.Name = "radioTransient";
            this.radioTransient.Size = new System.Drawing.Size(84, 20);
            this.radioTransient.TabIndex = 5;
            this.radioTransient.Text = "Transient";
            this.radioTransient.UseVisualStyleBackColor = true;
            // 
            // FormERDNewTable
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(1199, 453);
            this.Controls.Add(this.groupType);
            this.Controls.Add(this.panelScan);
            this.Controls.Add(this.textTableName);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.comboSchemas);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.comboDatabases);
            this.Controls.Add(this.buttonDown);
            this.Controls.Add(this.buttonUp);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.dataGridTable);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.Name = "FormERDNewTable";
            this.ShowInTaskbar = false;
            this.Text = "Create New Table";
            this.Load += new System.EventHandler(this.FormERDNewTable_Load);
            this.Shown += new System.EventHandler(this.FormERDNewTable_Shown);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormERDNewTable_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridTable)).EndInit();
            this.panelScan.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureProgressImage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureProgress)).EndInit();
            this.groupType.ResumeLayout(false);
            this.groupType.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.DataGridView dataGridTable;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonUp;
        private System.Windows.Forms.Button buttonDown;
        private System.Windows.Forms.ComboBox comboDatabases;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox comboSchemas;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox textTableName;
        private System.Windows.Forms.Panel panelScan;
        private System.Windows.Forms.Label labelScanModel;
        private System.Windows.Forms.Button buttonScanSkip;
        private System.Windows.Forms.PictureBox pictureProgress;
        private System.Windows.Forms.Button buttonOkToAll;
        private System.Windows.Forms.Timer timerOK;
        private System.Windows.Forms.PictureBox pictureProgressImage;
        private System.Windows.Forms.GroupBox groupType;
        private System.Windows.Forms.RadioButton radioTransient;
        private System.Windows.Forms.RadioButton radioTemporary;
        private System.Windows.Forms.RadioButton radioPermanent;
    }
}
