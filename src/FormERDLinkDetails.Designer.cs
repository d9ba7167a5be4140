namespace PelnoDor
{
    partial class FormERDLinkDetails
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
            this.labelTables = new System.Windows.Forms.Label();
            this.labelName = new System.Windows.Forms.Label();
            this.textName = new System.Windows.Forms.TextBox();
            this.gridColumns = new System.Windows.Forms.DataGridView();
            this.columnDest = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnOrigin = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.gridColumns)).BeginInit();
            this.SuspendLayout();
            // 
            // labelTables
            // 
            this.labelTables.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold);
            this.labelTables.Location = new System.Drawing.Point(12, 9);
            this.labelTables.Name = "labelTables";
            this.labelTables.Size = new System.Drawing.Size(436, 20);
            this.labelTables.TabIndex = 0;
            // 
            // labelName
            // 
            this.labelName.AutoSize = true;
            this.labelName.Location = new System.Drawing.Point(12, 38);
            this.labelName.Name = "labelName";
            this.labelName.Size = new System.Drawing.Size(140, 13);
            this.labelName.TabIndex = 1;
            this.labelName.Text = "Foreign key constraint name";
            // 
            // textName
            // 
            this.textName.Location = new System.Drawing.Point(12, 56);
            this.textName.Name = "textName";
            this.textName.Size = new System.Drawing.Size(436, 20);
            this.textName.TabIndex = 2;
            // 
            // gridColumns
            // 
            this.gridColumns.AllowUserToAddRows = false;
            this.gridColumns.AllowUserToDeleteRows = false;
            this.gridColumns.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.gridColumns.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.columnDest,
            this.columnOrigin});
            this.gridColumns.Location = new System.Drawing.Point(12, 86);
            this.gridColumns.Name = "gridColumns";
            this.gridColumns.RowHeadersVisible = false;
            this.gridColumns.Size = new System.Drawing.Size(436, 200);
            this.gridColumns.TabIndex = 3;
            // 
            // columnDest
            // 
            this.columnDest.HeaderText = "Destination column";
            this.columnDest.Name = "columnDest";
            this.columnDest.ReadOnly = true;
            // 
            // columnOrigin
            // 
            this.columnOrigin.HeaderText = "Origin column";
            this.columnOrigin.Name = "columnOrigin";
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(222, 298);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(110, 27);
            this.buttonOK.TabIndex = 4;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(338, 298);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(110, 27);
            this.buttonCancel.TabIndex = 5;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // FormERDLinkDetails
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(460, 337);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.gridColumns);
            this.Controls.Add(this.textName);
            this.Controls.Add(this.labelName);
            this.Controls.Add(this.labelTables);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormERDLinkDetails";
            this.ShowInTaskbar = false;
            this.Text = "Relationship details";
            this.Load += new System.EventHandler(this.FormERDLinkDetails_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormERDLinkDetails_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.gridColumns)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label labelTables;
        private System.Windows.Forms.Label labelName;
        private System.Windows.Forms.TextBox textName;
        private System.Windows.Forms.DataGridView gridColumns;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnDest;
        private System.Windows.Forms.DataGridViewComboBoxColumn columnOrigin;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
    }
}
