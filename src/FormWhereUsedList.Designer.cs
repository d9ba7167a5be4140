namespace PelnoDor
{
    partial class FormWhereUsedList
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
            this.labelSearch = new System.Windows.Forms.Label();
            this.textSearch = new System.Windows.Forms.TextBox();
            this.labelType = new System.Windows.Forms.Label();
            this.groupScope = new System.Windows.Forms.GroupBox();
            this.groupObjects = new System.Windows.Forms.GroupBox();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.radioCurrent = new System.Windows.Forms.RadioButton();
            this.radioFavorites = new System.Windows.Forms.RadioButton();
            this.radioAll = new System.Windows.Forms.RadioButton();
            this.checkTables = new System.Windows.Forms.CheckBox();
            this.checkViews = new System.Windows.Forms.CheckBox();
            this.checkProcedures = new System.Windows.Forms.CheckBox();
            this.checkFunctions = new System.Windows.Forms.CheckBox();
            this.groupScope.SuspendLayout();
            this.groupObjects.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelSearch
            // 
            this.labelSearch.AutoSize = true;
            this.labelSearch.Location = new System.Drawing.Point(12, 12);
            this.labelSearch.Name = "labelSearch";
            this.labelSearch.Size = new System.Drawing.Size(300, 13);
            this.labelSearch.TabIndex = 0;
            this.labelSearch.Text = "Text to search for";
            // 
            // textSearch
            // 
            this.textSearch.Location = new System.Drawing.Point(12, 30);
            this.textSearch.Name = "textSearch";
            this.textSearch.Size = new System.Drawing.Size(396, 20);
            this.textSearch.TabIndex = 1;
            // 
            // labelType
            // 
            this.labelType.Location = new System.Drawing.Point(12, 56);
            this.labelType.Name = "labelType";
            this.labelType.Size = new System.Drawing.Size(396, 13);
            this.labelType.TabIndex = 2;
            // 
            // groupScope
            // 
            this.groupScope.Location = new System.Drawing.Point(12, 76);
            this.groupScope.Name = "groupScope";
            this.groupScope.Size = new System.Drawing.Size(396, 96);
            this.groupScope.TabIndex = 3;
            this.groupScope.Text = "Databases";
            this.groupScope.Controls.Add(this.radioCurrent);
            this.groupScope.Controls.Add(this.radioFavorites);
            this.groupScope.Controls.Add(this.radioAll);
            this.groupScope.TabStop = false;
            // 
            // groupObjects
            // 
            this.groupObjects.Location = new System.Drawing.Point(12, 180);
            this.groupObjects.Name = "groupObjects";
            this.groupObjects.Size = new System.Drawing.Size(396, 72);
            this.groupObjects.TabIndex = 4;
            this.groupObjects.Text = "Search in";
            this.groupObjects.Controls.Add(this.checkTables);
            this.groupObjects.Controls.Add(this.checkViews);
            this.groupObjects.Controls.Add(this.checkProcedures);
            this.groupObjects.Controls.Add(this.checkFunctions);
            this.groupObjects.TabStop = false;
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(182, 264);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(110, 27);
            this.buttonOK.TabIndex = 5;
            this.buttonOK.Text = "Search";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(298, 264);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(110, 27);
            this.buttonCancel.TabIndex = 6;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // radioCurrent
            // 
            this.radioCurrent.AutoSize = true;
            this.radioCurrent.Location = new System.Drawing.Point(12, 20);
            this.radioCurrent.Name = "radioCurrent";
            this.radioCurrent.Size = new System.Drawing.Size(370, 17);
            this.radioCurrent.TabIndex = 7;
            this.radioCurrent.Text = "Current database";
            this.radioCurrent.Checked = true;
            this.radioCurrent.TabStop = true;
            this.radioCurrent.UseVisualStyleBackColor = true;
            // 
            // radioFavorites
            // 
            this.radioFavorites.AutoSize = true;
            this.radioFavorites.Location = new System.Drawing.Point(12, 44);
            this.radioFavorites.Name = "radioFavorites";
            this.radioFavorites.Size = new System.Drawing.Size(370, 17);
            this.radioFavorites.TabIndex = 8;
            this.radioFavorites.Text = "Favorite databases";
            this.radioFavorites.UseVisualStyleBackColor = true;
            // 
            // radioAll
            // 
            this.radioAll.AutoSize = true;
            this.radioAll.Location = new System.Drawing.Point(12, 68);
            this.radioAll.Name = "radioAll";
            this.radioAll.Size = new System.Drawing.Size(370, 17);
            this.radioAll.TabIndex = 9;
            this.radioAll.Text = "All databases";
            this.radioAll.UseVisualStyleBackColor = true;
            // 
            // checkTables
            // 
            this.checkTables.AutoSize = true;
            this.checkTables.Location = new System.Drawing.Point(12, 20);
            this.checkTables.Name = "checkTables";
            this.checkTables.Size = new System.Drawing.Size(180, 17);
            this.checkTables.TabIndex = 10;
            this.checkTables.Text = "Table and view columns";
            this.checkTables.Checked = true;
            this.checkTables.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkTables.UseVisualStyleBackColor = true;
            // 
            // checkViews
            // 
            this.checkViews.AutoSize = true;
            this.checkViews.Location = new System.Drawing.Point(200, 20);
            this.checkViews.Name = "checkViews";
            this.checkViews.Size = new System.Drawing.Size(180, 17);
            this.checkViews.TabIndex = 11;
            this.checkViews.Text = "Views";
            this.checkViews.Checked = true;
            this.checkViews.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkViews.UseVisualStyleBackColor = true;
            // 
            // checkProcedures
            // 
            this.checkProcedures.AutoSize = true;
            this.checkProcedures.Location = new System.Drawing.Point(12, 44);
            this.checkProcedures.Name = "checkProcedures";
            this.checkProcedures.Size = new System.Drawing.Size(180, 17);
            this.checkProcedures.TabIndex = 12;
            this.checkProcedures.Text = "Procedures";
            this.checkProcedures.Checked = true;
            this.checkProcedures.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkProcedures.UseVisualStyleBackColor = true;
            // 
            // checkFunctions
            // 
            this.checkFunctions.AutoSize = true;
            this.checkFunctions.Location = new System.Drawing.Point(200, 44);
            this.checkFunctions.Name = "checkFunctions";
            this.checkFunctions.Size = new System.Drawing.Size(180, 17);
            this.checkFunctions.TabIndex = 13;
            this.checkFunctions.Text = "Functions";
            this.checkFunctions.Checked = true;
            this.checkFunctions.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkFunctions.UseVisualStyleBackColor = true;
            // 
            // FormWhereUsedList
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(420, 303);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.groupObjects);
            this.Controls.Add(this.groupScope);
            this.Controls.Add(this.labelType);
            this.Controls.Add(this.textSearch);
            this.Controls.Add(this.labelSearch);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormWhereUsedList";
            this.ShowInTaskbar = false;
            this.Text = "Where-used List";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormWhereUsedList_KeyDown);
            this.groupScope.ResumeLayout(false);
            this.groupScope.PerformLayout();
            this.groupObjects.ResumeLayout(false);
            this.groupObjects.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label labelSearch;
        private System.Windows.Forms.TextBox textSearch;
        private System.Windows.Forms.Label labelType;
        private System.Windows.Forms.GroupBox groupScope;
        private System.Windows.Forms.GroupBox groupObjects;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.RadioButton radioCurrent;
        private System.Windows.Forms.RadioButton radioFavorites;
        private System.Windows.Forms.RadioButton radioAll;
        private System.Windows.Forms.CheckBox checkTables;
        private System.Windows.Forms.CheckBox checkViews;
        private System.Windows.Forms.CheckBox checkProcedures;
        private System.Windows.Forms.CheckBox checkFunctions;
    }
}
