namespace PelnoDor
{
    partial class FormObjectComparison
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
            this.labelConnection = new System.Windows.Forms.Label();
            this.textConnection = new System.Windows.Forms.TextBox();
            this.labelDatabase = new System.Windows.Forms.Label();
            this.textDatabase = new System.Windows.Forms.TextBox();
            this.labelSchema = new System.Windows.Forms.Label();
            this.textSchema = new System.Windows.Forms.TextBox();
            this.labelObject = new System.Windows.Forms.Label();
            this.textObject = new System.Windows.Forms.TextBox();
            this.labelDestConnection = new System.Windows.Forms.Label();
            this.comboConnection = new System.Windows.Forms.ComboBox();
            this.labelDestDatabase = new System.Windows.Forms.Label();
            this.comboDatabase = new System.Windows.Forms.ComboBox();
            this.labelDestSchema = new System.Windows.Forms.Label();
            this.comboSchema = new System.Windows.Forms.ComboBox();
            this.labelDestObject = new System.Windows.Forms.Label();
            this.comboObject = new System.Windows.Forms.ComboBox();
            this.checkIgnore = new System.Windows.Forms.CheckBox();
            this.buttonCompare = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labelConnection
            // 
            this.labelConnection.AutoSize = true;
            this.labelConnection.Location = new System.Drawing.Point(21, 12);
            this.labelConnection.Name = "labelConnection";
            this.labelConnection.Size = new System.Drawing.Size(200, 17);
            this.labelConnection.TabIndex = 0;
            this.labelConnection.Text = "Current connection";
            // 
            // textConnection
            // 
            this.textConnection.Enabled = false;
            this.textConnection.Location = new System.Drawing.Point(25, 31);
            this.textConnection.Name = "textConnection";
            this.textConnection.Size = new System.Drawing.Size(483, 22);
            this.textConnection.TabIndex = 1;
            // 
            // labelDatabase
            // 
            this.labelDatabase.AutoSize = true;
            this.labelDatabase.Location = new System.Drawing.Point(21, 60);
            this.labelDatabase.Name = "labelDatabase";
            this.labelDatabase.Size = new System.Drawing.Size(100, 17);
            this.labelDatabase.TabIndex = 2;
            this.labelDatabase.Text = "Database";
            // 
            // textDatabase
            // 
            this.textDatabase.Enabled = false;
            this.textDatabase.Location = new System.Drawing.Point(25, 79);
            this.textDatabase.Name = "textDatabase";
            this.textDatabase.Size = new System.Drawing.Size(232, 22);
            this.textDatabase.TabIndex = 3;
            // 
            // labelSchema
            // 
            this.labelSchema.AutoSize = true;
            this.labelSchema.Location = new System.Drawing.Point(272, 60);
            this.labelSchema.Name = "labelSchema";
            this.labelSchema.Size = new System.Drawing.Size(100, 17);
            this.labelSchema.TabIndex = 4;
            this.labelSchema.Text = "Schema";
            // 
            // textSchema
            // 
            this.textSchema.Enabled = false;
            this.textSchema.Location = new System.Drawing.Point(276, 79);
            this.textSchema.Name = "textSchema";
            this.textSchema.Size = new System.Drawing.Size(232, 22);
            this.textSchema.TabIndex = 5;
            // 
            // labelObject
            // 
            this.labelObject.AutoSize = true;
            this.labelObject.Location = new System.Drawing.Point(21, 108);
            this.labelObject.Name = "labelObject";
            this.labelObject.Size = new System.Drawing.Size(100, 17);
            this.labelObject.TabIndex = 6;
            this.labelObject.Text = "Object";
            // 
            // textObject
            // 
            this.textObject.Enabled = false;
            this.textObject.Location = new System.Drawing.Point(25, 127);
            this.textObject.Name = "textObject";
            this.textObject.Size = new System.Drawing.Size(483, 22);
            this.textObject.TabIndex = 7;
            // 
            // labelDestConnection
            // 
            this.labelDestConnection.AutoSize = true;
            this.labelDestConnection.Location = new System.Drawing.Point(21, 166);
            this.labelDestConnection.Name = "labelDestConnection";
            this.labelDestConnection.Size = new System.Drawing.Size(250, 17);
            this.labelDestConnection.TabIndex = 8;
            this.labelDestConnection.Text = "Compare to open connection";
            // 
            // comboConnection
            // 
            this.comboConnection.FormattingEnabled = true;
            this.comboConnection.Location = new System.Drawing.Point(25, 185);
            this.comboConnection.Name = "comboConnection";
            this.comboConnection.Size = new System.Drawing.Size(483, 24);
            this.comboConnection.TabIndex = 9;
            this.comboConnection.SelectedIndexChanged += new System.EventHandler(this.comboConnection_SelectedIndexChanged);
            // 
            // labelDestDatabase
            // 
            this.labelDestDatabase.AutoSize = true;
            this.labelDestDatabase.Location = new System.Drawing.Point(21, 216);
            this.labelDestDatabase.Name = "labelDestDatabase";
            this.labelDestDatabase.Size = new System.Drawing.Size(250, 17);
            this.labelDestDatabase.TabIndex = 10;
            this.labelDestDatabase.Text = "Compare to database";
            // 
            // comboDatabase
            // 
            this.comboDatabase.FormattingEnabled = true;
            this.comboDatabase.Location = new System.Drawing.Point(25, 235);
            this.comboDatabase.Name = "comboDatabase";
            this.comboDatabase.Size = new System.Drawing.Size(483, 24);
            this.comboDatabase.TabIndex = 11;
            this.comboDatabase.SelectedIndexChanged += new System.EventHandler(this.comboDatabase_SelectedIndexChanged);
            // 
            // labelDestSchema
            // 
            this.labelDestSchema.AutoSize = true;
            this.labelDestSchema.Location = new System.Drawing.Point(21, 266);
            this.labelDestSchema.Name = "labelDestSchema";
            this.labelDestSchema.Size = new System.Drawing.Size(250, 17);
            this.labelDestSchema.TabIndex = 12;
            this.labelDestSchema.Text = "Compare to schema";
            // 
            // comboSchema
            // 
            this.comboSchema.FormattingEnabled = true;
            this.comboSchema.Location = new System.Drawing.Point(25, 285);
            this.comboSchema.Name = "comboSchema";
            this.comboSchema.Size = new System.Drawing.Size(483, 24);
            this.comboSchema.TabIndex = 13;
            this.comboSchema.SelectedIndexChanged += new System.EventHandler(this.comboSchema_SelectedIndexChanged);
            // 
            // labelDestObject
            // 
            this.labelDestObject.AutoSize = true;
            this.labelDestObject.Location = new System.Drawing.Point(21, 316);
            this.labelDestObject.Name = "labelDestObject";
            this.labelDestObject.Size = new System.Drawing.Size(250, 17);
            this.labelDestObject.TabIndex = 14;
            this.labelDestObject.Text = "Compare to object";
            // 
            // comboObject
            // 
            this.comboObject.FormattingEnabled = true;
            this.comboObject.Location = new System.Drawing.Point(25, 335);
            this.comboObject.Name = "comboObject";
            this.comboObject.Size = new System.Drawing.Size(483, 24);
            this.comboObject.TabIndex = 15;
            // 
            // checkIgnore
            // 
            this.checkIgnore.AutoSize = true;
            this.checkIgnore.Location = new System.Drawing.Point(25, 372);
            this.checkIgnore.Name = "checkIgnore";
            this.checkIgnore.Size = new System.Drawing.Size(460, 21);
            this.checkIgnore.TabIndex = 16;
            this.checkIgnore.Text = "Ignore multiple spaces, blank lines or tabs; ignore DBs and schemas";
            this.checkIgnore.UseVisualStyleBackColor = true;
            // 
            // buttonCompare
            // 
            this.buttonCompare.Location = new System.Drawing.Point(217, 406);
            this.buttonCompare.Name = "buttonCompare";
            this.buttonCompare.Size = new System.Drawing.Size(143, 37);
            this.buttonCompare.TabIndex = 17;
            this.buttonCompare.Text = "Compare";
            this.buttonCompare.UseVisualStyleBackColor = true;
            this.buttonCompare.Click += new System.EventHandler(this.buttonCompare_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(367, 406);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(143, 37);
            this.buttonCancel.TabIndex = 18;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // FormObjectComparison
            // 
            this.AcceptButton = this.buttonCompare;
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(532, 458);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonCompare);
            this.Controls.Add(this.checkIgnore);
            this.Controls.Add(this.comboObject);
            this.Controls.Add(this.labelDestObject);
            this.Controls.Add(this.comboSchema);
            this.Controls.Add(this.labelDestSchema);
            this.Controls.Add(this.comboDatabase);
            this.Controls.Add(this.labelDestDatabase);
            this.Controls.Add(this.comboConnection);
            this.Controls.Add(this.labelDestConnection);
            this.Controls.Add(this.textObject);
            this.Controls.Add(this.labelObject);
            this.Controls.Add(this.textSchema);
            this.Controls.Add(this.labelSchema);
            this.Controls.Add(this.textDatabase);
            this.Controls.Add(this.labelDatabase);
            this.Controls.Add(this.textConnection);
            this.Controls.Add(this.labelConnection);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormObjectComparison";
            this.ShowInTaskbar = false;
            this.Text = "Compare Definition (DDL) of object";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormObjectComparison_KeyDown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label labelConnection;
        private System.Windows.Forms.TextBox textConnection;
        private System.Windows.Forms.Label labelDatabase;
        private System.Windows.Forms.TextBox textDatabase;
        private System.Windows.Forms.Label labelSchema;
        private System.Windows.Forms.TextBox textSchema;
        private System.Windows.Forms.Label labelObject;
        private System.Windows.Forms.TextBox textObject;
        private System.Windows.Forms.Label labelDestConnection;
        private System.Windows.Forms.ComboBox comboConnection;
        private System.Windows.Forms.Label labelDestDatabase;
        private System.Windows.Forms.ComboBox comboDatabase;
        private System.Windows.Forms.Label labelDestSchema;
        private System.Windows.Forms.ComboBox comboSchema;
        private System.Windows.Forms.Label labelDestObject;
        private System.Windows.Forms.ComboBox comboObject;
        private System.Windows.Forms.CheckBox checkIgnore;
        private System.Windows.Forms.Button buttonCompare;
        private System.Windows.Forms.Button buttonCancel;
    }
}
