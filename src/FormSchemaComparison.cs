/*
 * Shows a modal dialog that collects the destination for a schema comparison. The source
 * connection, database and schema are shown read-only, and the user picks a destination
 * connection, database, schema and folder filter. Picking a connection fills the database list
 * from that connection's tree-view top-level nodes, and picking a database fills the schema list
 * from that node's children; each pick clears the lists below it first. Compare needs all four
 * fields filled, copies them into the public dest fields and ignoreQualification, and returns
 * DialogResult.OK for the caller to read them.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace PelnoDor
{
    public class FormSchemaComparison : Form
    {
        /// <summary>
        /// Held by reference from the caller and searched by connection name through
        /// FindConnection.
        /// </summary>
        private List<Connection> connections;

        /// <summary>
        /// These results are meaningful only after the dialog returns OK; otherwise they keep their
        /// empty or false defaults.
        /// </summary>
        public string destConnName = "";
        public string destDatabase = "";
        public string destSchema = "";
        public string destFolder = "";
        public bool ignoreQualification;

        private System.ComponentModel.IContainer components = null;
        private PictureBox pictureHelp;
        private Label label8;
        private TextBox textConnection;
        private TextBox textSchema;
        private Label label7;
        private Label label6;
        private TextBox textDatabase;
        private ComboBox comboDatabase;
        private Label labelDatabase;
        private Button buttonCancel;
        private Button buttonCompare;
        private CheckBox checkIgnore;
        private ComboBox comboSchema;
        private Label label4;
        private Label label2;
        private ComboBox comboConnection;
        private Label label1;
        private ComboBox comboFolder;

        public FormSchemaComparison(string localConnName, string db, string schema, string folder,
            List<Connection> connections)
        {
            // Controls must exist before ConfigureDarkMode and the field assignments below touch
            // them.
            InitializeComponent();
            ConfigureDarkMode();

            this.connections = connections;

            textConnection.Text = localConnName;
            textDatabase.Text = db;
            textSchema.Text = schema;
            
            // An empty folder means no filter, shown as the "All folders" entry; the combo is
            // editable, so any passed text is kept as is.
            if (string.IsNullOrEmpty(folder))
                comboFolder.Text = "All folders";
            else 
                comboFolder.Text = folder;

            checkIgnore.Checked = true;
            // Preselects the first connection that is not the local one, which fills the database
            // list through comboConnection_SelectedIndexChanged; e.g. connections A (local), B, C
            // give B, and the empty-text check stops later ones from replacing it.
            foreach (var c in connections)
            {
                comboConnection.Items.Add(c.connName);
                if (comboConnection.Text.Equals("") && !c.connName.Equals(localConnName))
                    comboConnection.Text = c.connName;
            }

            // With a single connection that is the local one, the loop above picks nothing, so it
            // is selected here to still fill the lists.
            if (comboConnection.Items.Count == 1)
                comboConnection.SelectedIndex = 0;

        }

        private void FormSchemaComparison_Load(object sender, EventArgs e)
        {
        }

        private void comboConnection_SelectedIndexChanged(object sender, EventArgs e)
        {
            comboDatabase.Items.Clear();
            comboDatabase.Text = "";
            comboSchema.Items.Clear();
            comboSchema.Text = "";
            var connection = FindConnection(comboConnection.Text);
            if (connection == null)
                return;

            try
            {
                // A database of the same name as the source is preselected only on a different
                // connection, so comparing within one connection starts with no database chosen.
                foreach (TreeNode db in connection.tv.Nodes)
                {
                    comboDatabase.Items.Add(db.Text);
                    if (db.Text.Equals(textDatabase.Text) && !comboConnection.Text.Equals(textConnection.Text))
                        comboDatabase.Text = db.Text;
                }
            }
            catch (Exception) { }

        }


        /// <summary>
        /// Exact, case-sensitive match; returns null for typed text that names no connection, and
        /// callers then leave the lists empty.
        /// </summary>
        private Connection FindConnection(string connName)
        {
            foreach (var c in connections)
                if (c.connName.Equals(connName))
                    return c;
            return null;
        }

        private void pictureHelp_Click(object sender, EventArgs e)
        {
            Utils.InvokeHelp("objectcomparison.html");
        }

        private void FormSchemaComparison_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F1)
            {
                Utils.InvokeHelp("objectcomparison.html");
            }
        }

        private void comboDatabase_SelectedIndexChanged(object sender, EventArgs e)
        {
            comboSchema.Items.Clear();
            comboSchema.Text = "";
            if (comboDatabase.Text.Equals(""))
                return;
            var connection = FindConnection(comboConnection.Text);
            if (connection == null)
                return;

            try
            {
                // The string indexer looks a child up by node key (Name), not Text; if none
                // matches, the null result throws and the catch leaves the schema list empty.
                foreach (TreeNode tn in connection.tv.Nodes[comboDatabase.Text].Nodes)
                {
                    comboSchema.Items.Add(tn.Text);
                    // Same preselect rule as for databases: source database and schema names match
                    // and the connection differs.
                    if (comboDatabase.Text.Equals(textDatabase.Text) && tn.Text.Equals(textSchema.Text) &&
                        !comboConnection.Text.Equals(textConnection.Text))
                        comboSchema.Text = tn.Text;
                }
            }
            catch (Exception) { }

        }

        private void buttonCompare_Click(object sender, EventArgs e)
        {
            // The folder combo is editable, so any non-empty typed text passes this check.
            if (string.IsNullOrEmpty(comboFolder.Text) || string.IsNullOrEmpty(comboConnection.Text) || string.IsNullOrEmpty(comboDatabase.Text) ||
                string.IsNullOrEmpty(comboSchema.Text))
            {
                MessageBox.Show("Please complete all the fields.", "Error");
                return;
            }
            destConnName =  this.comboConnection.Text ;
            destDatabase = comboDatabase.Text;
            destSchema = comboSchema.Text;
            destFolder = comboFolder.Text;
            ignoreQualification = checkIgnore.Checked;
            // Setting OK is what tells the caller to read the dest fields.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // The designer gives this button DialogResult.Cancel, so ShowDialog returns Cancel and
            // the dest fields stay unset.
            this.Close();
        }

        private void ConfigureDarkMode()
        {
            
            if (FormMain.darkMode)
            {
                this.BackColor = System.Drawing.Color.DarkGray;
                this.textConnection.BackColor = System.Drawing.Color.LightGray;
                this.textDatabase.BackColor = System.Drawing.Color.LightGray;
                this.textSchema.BackColor = System.Drawing.Color.LightGray;
                this.comboFolder.BackColor=System.Drawing.Color.LightGray;
                this.comboConnection.BackColor=System.Drawing.Color.LightGray;
                this.comboDatabase.BackColor=System.Drawing.Color.LightGray;
                this.comboSchema.BackColor=System.Drawing.Color.LightGray;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// KeyPreview lets the form's KeyDown see F1 before the focused control; Enter triggers
        /// Compare and Escape triggers Cancel.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormSchemaComparison));
            this.pictureHelp = new PictureBox();
            this.label8 = new Label();
            this.textConnection = new TextBox();
            this.textSchema = new TextBox();
            this.label7 = new Label();
            this.label6 = new Label();
            this.textDatabase = new TextBox();
            this.comboDatabase = new ComboBox();
            this.labelDatabase = new Label();
            this.buttonCancel = new Button();
            this.buttonCompare = new Button();
            this.checkIgnore = new CheckBox();
            this.comboSchema = new ComboBox();
            this.label4 = new Label();
            this.label2 = new Label();
            this.comboConnection = new ComboBox();
            this.label1 = new Label();
            this.comboFolder = new ComboBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureHelp)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureHelp
            // 
            this.pictureHelp.Image = ((System.Drawing.Image)(resources.GetObject("pictureHelp.Image")));
            this.pictureHelp.Location = new System.Drawing.Point(487, 8);
            this.pictureHelp.Margin = new Padding(4);
            this.pictureHelp.Name = "pictureHelp";
            this.pictureHelp.Size = new System.Drawing.Size(23, 22);
            this.pictureHelp.TabIndex = 57;
            this.pictureHelp.TabStop = false;
            this.pictureHelp.Click += new EventHandler(this.pictureHelp_Click);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(21, 17);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(128, 17);
            this.label8.TabIndex = 56;
            this.label8.Text = "Current connection";
            // 
            // textConnection
            // 
            this.textConnection.Enabled = false;
            this.textConnection.Location = new System.Drawing.Point(25, 36);
            this.textConnection.Margin = new Padding(3, 2, 3, 2);
            this.textConnection.Name = "textConnection";
            this.textConnection.Size = new System.Drawing.Size(483, 22);
            this.textConnection.TabIndex = 55;
            // 
            // textSchema
            // 
            this.textSchema.Enabled = false;
            this.textSchema.Location = new System.Drawing.Point(276, 90);
            this.textSchema.Margin = new Padding(3, 2, 3, 2);
            this.textSchema.Name = "textSchema";
            this.textSchema.Size = new System.Drawing.Size(232, 22);
            this.textSchema.TabIndex = 54;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(272, 71);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(59, 17);
            this.label7.TabIndex = 53;
            this.label7.Text = "Schema";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(21, 71);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(69, 17);
            this.label6.TabIndex = 52;
            this.label6.Text = "Database";
            // 
            // textDatabase
            // 
            this.textDatabase.Enabled = false;
            this.textDatabase.Location = new System.Drawing.Point(25, 90);
            this.textDatabase.Margin = new Padding(3, 2, 3, 2);
            this.textDatabase.Name = "textDatabase";
            this.textDatabase.Size = new System.Drawing.Size(232, 22);
            this.textDatabase.TabIndex = 51;
            // 
            // comboDatabase
            // 
            this.comboDatabase.FormattingEnabled = true;
            this.comboDatabase.Location = new System.Drawing.Point(25, 263);
            this.comboDatabase.Margin = new Padding(3, 2, 3, 2);
            this.comboDatabase.Name = "comboDatabase";
            this.comboDatabase.Size = new System.Drawing.Size(483, 24);
            this.comboDatabase.TabIndex = 50;
            this.comboDatabase.SelectedIndexChanged += new EventHandler(this.comboDatabase_SelectedIndexChanged);
            // 
            // labelDatabase
            // 
            this.labelDatabase.AutoSize = true;
            this.labelDatabase.Location = new System.Drawing.Point(21, 245);
            this.labelDatabase.Name = "labelDatabase";
            this.labelDatabase.Size = new System.Drawing.Size(144, 17);
            this.labelDatabase.TabIndex = 49;
            this.labelDatabase.Text = "Compare to database";
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(367, 402);
            this.buttonCancel.Margin = new Padding(3, 2, 3, 2);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(143, 37);
            this.buttonCancel.TabIndex = 48;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new EventHandler(this.buttonCancel_Click);
            // 
            // buttonCompare
            // 
            this.buttonCompare.Location = new System.Drawing.Point(217, 402);
            this.buttonCompare.Margin = new Padding(3, 2, 3, 2);
            this.buttonCompare.Name = "buttonCompare";
            this.buttonCompare.Size = new System.Drawing.Size(143, 37);
            this.buttonCompare.TabIndex = 47;
            this.buttonCompare.Text = "Compare";
            this.buttonCompare.UseVisualStyleBackColor = true;
            this.buttonCompare.Click += new EventHandler(this.buttonCompare_Click);
            // 
            // checkIgnore
            // 
            this.checkIgnore.AutoSize = true;
            this.checkIgnore.Location = new System.Drawing.Point(25, 364);
            this.checkIgnore.Margin = new Padding(3, 2, 3, 2);
            this.checkIgnore.Name = "checkIgnore";
            this.checkIgnore.Size = new System.Drawing.Size(460, 21);
            this.checkIgnore.TabIndex = 46;
            this.checkIgnore.Text = "Ignore multiple spaces, blank lines or tabs; ignore DBs and schemas";
            this.checkIgnore.UseVisualStyleBackColor = true;
            // 
            // comboSchema
            // 
            this.comboSchema.FormattingEnabled = true;
            this.comboSchema.Location = new System.Drawing.Point(25, 320);
            this.comboSchema.Margin = new Padding(3, 2, 3, 2);
            this.comboSchema.Name = "comboSchema";
            this.comboSchema.Size = new System.Drawing.Size(483, 24);
            this.comboSchema.TabIndex = 43;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(21, 129);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(48, 17);
            this.label4.TabIndex = 41;
            this.label4.Text = "Folder";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(21, 302);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(134, 17);
            this.label2.TabIndex = 38;
            this.label2.Text = "Compare to schema";
            // 
            // comboConnection
            // 
            this.comboConnection.FormattingEnabled = true;
            this.comboConnection.Location = new System.Drawing.Point(25, 204);
            this.comboConnection.Margin = new Padding(3, 2, 3, 2);
            this.comboConnection.Name = "comboConnection";
            this.comboConnection.Size = new System.Drawing.Size(483, 24);
            this.comboConnection.TabIndex = 37;
            this.comboConnection.SelectedIndexChanged += new EventHandler(this.comboConnection_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(21, 186);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(190, 17);
            this.label1.TabIndex = 36;
            this.label1.Text = "Compare to open connection";
            // 
            // comboFolder
            // 
            this.comboFolder.FormattingEnabled = true;
            this.comboFolder.Items.AddRange(new object[] {
            "All folders",
            "Tables",
            "Views",
            "Procedures",
            "Functions"});
            this.comboFolder.Location = new System.Drawing.Point(25, 148);
            this.comboFolder.Margin = new Padding(3, 2, 3, 2);
            this.comboFolder.Name = "comboFolder";
            this.comboFolder.Size = new System.Drawing.Size(483, 24);
            this.comboFolder.TabIndex = 58;
            // 
            // FormSchemaComparison
            // 
            this.AcceptButton = this.buttonCompare;
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(532, 455);
            this.Controls.Add(this.comboFolder);
            this.Controls.Add(this.pictureHelp);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.textConnection);
            this.Controls.Add(this.textSchema);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.textDatabase);
            this.Controls.Add(this.comboDatabase);
            this.Controls.Add(this.labelDatabase);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonCompare);
            this.Controls.Add(this.checkIgnore);
            this.Controls.Add(this.comboSchema);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.comboConnection);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.Margin = new Padding(4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormSchemaComparison";
            this.ShowInTaskbar = false;
            this.Text = "Compare Definition (DDL) for objects in schema";
            this.Load += new EventHandler(this.FormSchemaComparison_Load);
            this.KeyDown += new KeyEventHandler(this.FormSchemaComparison_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.pictureHelp)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
