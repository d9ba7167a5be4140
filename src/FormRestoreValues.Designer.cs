namespace PelnoDor {
    using System.ComponentModel;

    partial class FormRestoreValues {
        #region Inner workings
        private IContainer components = null;

        protected override void Dispose(bool disposing) {
            if(disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormRestoreValues));
            this.checkRestoreConfiguration = new System.Windows.Forms.CheckBox();
            this.checkRemoveConnections = new System.Windows.Forms.CheckBox();
            this.checkRemoveFavorites = new System.Windows.Forms.CheckBox();
            this.checkRemoveGit = new System.Windows.Forms.CheckBox();
            this.checkRemoveSQL = new System.Windows.Forms.CheckBox();
            this.checkRemoveCache = new System.Windows.Forms.CheckBox();
            this.buttonRestore = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.checkBoxAll = new System.Windows.Forms.CheckBox();
            this.checkRemoveScans = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // checkRestoreConfiguration
            // 
            this.checkRestoreConfiguration.AutoSize = true;
            this.checkRestoreConfiguration.Location = new System.Drawing.Point(56, 55);
            this.checkRestoreConfiguration.Margin = new System.Windows.Forms.Padding(4);
            this.checkRestoreConfiguration.Name = "checkRestoreConfiguration";
            this.checkRestoreConfiguration.Size = new System.Drawing.Size(366, 20);
            this.checkRestoreConfiguration.TabIndex = 1;
            this.checkRestoreConfiguration.Text = "Restore Configuration, such as paths && screen selections";
            this.checkRestoreConfiguration.UseVisualStyleBackColor = true;
            this.checkRestoreConfiguration.CheckedChanged += new System.EventHandler(this.checkRestoreConfiguration_CheckedChanged);
            // 
            // checkRemoveConnections
            // 
            this.checkRemoveConnections.AutoSize = true;
            this.checkRemoveConnections.Location = new System.Drawing.Point(56, 225);
            this.checkRemoveConnections.Margin = new System.Windows.Forms.Padding(4);
            this.checkRemoveConnections.Name = "checkRemoveConnections";
            this.checkRemoveConnections.Size = new System.Drawing.Size(223, 20);
            this.checkRemoveConnections.TabIndex = 7;
            this.checkRemoveConnections.Text = "Remove Snowflake Connections";
            this.checkRemoveConnections.UseVisualStyleBackColor = true;
            this.checkRemoveConnections.CheckedChanged += new System.EventHandler(this.checkRemoveConnections_CheckedChanged);
            // 
            // checkRemoveFavorites
            // 
            this.checkRemoveFavorites.AutoSize = true;
            this.checkRemoveFavorites.Location = new System.Drawing.Point(56, 112);
            this.checkRemoveFavorites.Margin = new System.Windows.Forms.Padding(4);
            this.checkRemoveFavorites.Name = "checkRemoveFavorites";
            this.checkRemoveFavorites.Size = new System.Drawing.Size(275, 20);
            this.checkRemoveFavorites.TabIndex = 3;
            this.checkRemoveFavorites.Text = "Remove Favorite Databases && Schemas";
            this.checkRemoveFavorites.UseVisualStyleBackColor = true;
            this.checkRemoveFavorites.CheckedChanged += new System.EventHandler(this.checkRemoveFavorites_CheckedChanged);
            // 
            // checkRemoveGit
            // 
            this.checkRemoveGit.AutoSize = true;
            this.checkRemoveGit.Location = new System.Drawing.Point(56, 197);
            this.checkRemoveGit.Margin = new System.Windows.Forms.Padding(4);
            this.checkRemoveGit.Name = "checkRemoveGit";
            this.checkRemoveGit.Size = new System.Drawing.Size(329, 20);
            this.checkRemoveGit.TabIndex = 6;
            this.checkRemoveGit.Text = "Remove Git repositories, but keep folders and files";
            this.checkRemoveGit.UseVisualStyleBackColor = true;
            this.checkRemoveGit.CheckedChanged += new System.EventHandler(this.checkRemoveGit_CheckedChanged);
            // 
            // checkRemoveSQL
            // 
            this.checkRemoveSQL.AutoSize = true;
            this.checkRemoveSQL.Location = new System.Drawing.Point(56, 84);
            this.checkRemoveSQL.Margin = new System.Windows.Forms.Padding(4);
            this.checkRemoveSQL.Name = "checkRemoveSQL";
            this.checkRemoveSQL.Size = new System.Drawing.Size(369, 20);
            this.checkRemoveSQL.TabIndex = 2;
            this.checkRemoveSQL.Text = "Remove SQL code and ChatGPT requests from sessions";
            this.checkRemoveSQL.UseVisualStyleBackColor = true;
            this.checkRemoveSQL.CheckedChanged += new System.EventHandler(this.checkRemoveSQL_CheckedChanged);
            // 
            // checkRemoveCache
            // 
            this.checkRemoveCache.AutoSize = true;
            this.checkRemoveCache.Location = new System.Drawing.Point(56, 140);
            this.checkRemoveCache.Margin = new System.Windows.Forms.Padding(4);
            this.checkRemoveCache.Name = "checkRemoveCache";
            this.checkRemoveCache.Size = new System.Drawing.Size(150, 20);
            this.checkRemoveCache.TabIndex = 4;
            this.checkRemoveCache.Text = "Remove Cache files";
            this.checkRemoveCache.UseVisualStyleBackColor = true;
            this.checkRemoveCache.CheckedChanged += new System.EventHandler(this.checkRemoveCache_CheckedChanged);
            // 
            // buttonRestore
            // 
            this.buttonRestore.Location = new System.Drawing.Point(236, 263);
            this.buttonRestore.Margin = new System.Windows.Forms.Padding(4);
            this.buttonRestore.Name = "buttonRestore";
            this.buttonRestore.Size = new System.Drawing.Size(199, 28);
            this.buttonRestore.TabIndex = 8;
            this.buttonRestore.Text = "Apply selected actions";
            this.buttonRestore.UseVisualStyleBackColor = true;
            this.buttonRestore.Click += new System.EventHandler(this.buttonRestore_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(29, 263);
            this.buttonCancel.Margin = new System.Windows.Forms.Padding(4);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(199, 28);
            this.buttonCancel.TabIndex = 9;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // checkBoxAll
            // 
            this.checkBoxAll.AutoSize = true;
            this.checkBoxAll.Location = new System.Drawing.Point(29, 27);
            this.checkBoxAll.Margin = new System.Windows.Forms.Padding(4);
            this.checkBoxAll.Name = "checkBoxAll";
            this.checkBoxAll.Size = new System.Drawing.Size(107, 20);
            this.checkBoxAll.TabIndex = 0;
            this.checkBoxAll.Text = "SELECT ALL";
            this.checkBoxAll.UseVisualStyleBackColor = true;
            this.checkBoxAll.CheckedChanged += new System.EventHandler(this.checkBoxAll_CheckedChanged);
            // 
            // checkRemoveScans
            // 
            this.checkRemoveScans.AutoSize = true;
            this.checkRemoveScans.Location = new System.Drawing.Point(56, 168);
            this.checkRemoveScans.Margin = new System.Windows.Forms.Padding(4);
            this.checkRemoveScans.Name = "checkRemoveScans";
            this.checkRemoveScans.Size = new System.Drawing.Size(218, 20);
            this.checkRemoveScans.TabIndex = 5;
            this.checkRemoveScans.Text = "Remove Scanned Data Models";
            this.checkRemoveScans.UseVisualStyleBackColor = true;
            this.checkRemoveScans.CheckedChanged += new System.EventHandler(this.checkRemoveScans_CheckedChanged);
            // 
            // FormRestoreValues
            // 
            this.AcceptButton = this.buttonCancel;
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(469, 306);
            this.Controls.Add(this.checkRemoveScans);
            this.Controls.Add(this.checkBoxAll);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonRestore);
            this.Controls.Add(this.checkRemoveCache);
            this.Controls.Add(this.checkRemoveSQL);
            this.Controls.Add(this.checkRemoveGit);
            this.Controls.Add(this.checkRemoveFavorites);
            this.Controls.Add(this.checkRemoveConnections);
            this.Controls.Add(this.checkRestoreConfiguration);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "FormRestoreValues";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Restore default values";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormRestoreValues_KeyDown);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.CheckBox checkRestoreConfiguration;
        private System.Windows.Forms.CheckBox checkRemoveConnections;
        private System.Windows.Forms.CheckBox checkRemoveFavorites;
        private System.Windows.Forms.CheckBox checkRemoveGit;
        private System.Windows.Forms.CheckBox checkRemoveSQL;
        private System.Windows.Forms.CheckBox checkRemoveCache;
        private System.Windows.Forms.Button buttonRestore;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.CheckBox checkBoxAll;
        private System.Windows.Forms.CheckBox checkRemoveScans;
    }
}
