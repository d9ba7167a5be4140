/*
 * A dialog that builds a SQL statement from a plain-language request and the DDL of the tables and
 * views the user picks, then hands the chosen statement back through Script. It keeps a list of
 * sessions, each holding its own inputs and output, and showingChat points at the one currently
 * bound to the controls. The constructor loads the saved sessions for the account, and Load fills
 * the autocomplete from the caller's object tree. Picking an object adds it to listObjects and
 * shows its DDL. Generate sends the DDL and the request to NaturalLanguageQueries and shows the
 * cleaned result on the Output tab. ShowSession is the only place where control contents are
 * copied into a session and back, and closing the form flushes and saves all sessions.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using AutocompleteMenuNS;

namespace PelnoDor
{
    public class FormNlqToSql : Form
    {
        /// <summary>
        /// Index into listChatSessions of the session bound to the controls; ShowSession writes the
        /// controls back to this index before moving it.
        /// </summary>
        private int showingChat;
        /// <summary>
        /// The constructor replaces this initial empty list with the sessions read for the account.
        /// </summary>
        private List<ChatGPTSession> listChatSessions = new List<ChatGPTSession>();

        /// <summary>
        /// The caller's object tree. ConfigureAutoComplete reads four levels of it, and the first
        /// two levels supply the name prefix of each object.
        /// </summary>
        private TreeView tvOriginal;
        private SnowflakeConnection sc;
        private string account;
        private string username;
        private System.ComponentModel.IContainer components;

        private AutocompleteMenu autoComplete;
        private TabControl tabControl1;
        private TabPage tabPage1;
        private Button buttonClose1;
        private Button buttonGenerate;
        private GroupBox groupBox2;
        private TextBox textNlq;
        private Label label2;
        private Label label3;
        private ComboBox comboType;
        private GroupBox groupBox1;
        private Label label4;
        private TextBox textSupportingObject;
        private Label label1;
        private ListBox listObjects;
        private TabPage tabPage2;
        private Button buttonClose2;
        private Button buttonAdopt;
        private ScintillaNET.Scintilla showSQL;
        private CheckBox checkAddBeginning;
        private ScintillaNET.Scintilla showDDL;
        private SplitContainer splitGenerate;
        private ToolStrip toolStripChatGPT;
        private ToolStripButton buttonAddSession;
        private ToolStripButton buttonRemoveSQL;
        private ToolStripSeparator toolStripSeparator23;
        private ToolStripButton buttonSessionPrev;
        private ToolStripDropDownButton labelNumberOfSessions;
        private ToolStripButton buttonSessionNext;
        private ToolStripSeparator toolStripSeparator18;
        private ToolStripButton pictureHelp;
        private ImageList imageList;
        private Label labelElapsedTime;

        /// <summary>
        /// Set only by buttonAdopt_Click, so it stays null when the form is closed any other way.
        /// </summary>
        public string Script { get; set; }

        /// <summary>
        /// Fields are assigned before sessions load. ReadChatSessions sets showingChat through ref,
        /// and the first ShowSession uses doNotPersist because the controls hold nothing worth
        /// saving yet. A saved index past the end makes ShowSession return without loading
        /// anything.
        /// </summary>
        public FormNlqToSql(string account, string username, SnowflakeConnection sc, TreeView tvOriginal)
        {
            InitializeComponent();
            
            this.account = account;
            this.username = username;
            this.tvOriginal = tvOriginal;
            this.sc = sc;

            ConfigureDarkMode();

            listChatSessions = Session.ReadChatSessions(account, ref showingChat);
            labelElapsedTime.Text = "";
            // Falls back to checked when the setting has never been stored.
            checkAddBeginning.Checked = Config.GetBoolean("NlqAddBeginning", true);

            if (listChatSessions.Count == 0)
            {
                CreateEmptySession(true);
            }
            else
            {
                ShowSession(showingChat, true);
            }
        }

        private void FormNlqToSql_Load(object sender, EventArgs e)
        {
            ConfigureAutoComplete();

            EditorFormatter.Format(showDDL, true, true);
            EditorFormatter.Format(showSQL, true, true);
        }

        /// <summary>
        /// Rebuilds the menu items from the tree, and only level-3 nodes whose text contains
        /// "Tables" or "Views" contribute. Their children DB, PUBLIC and ORDERS give the item text
        /// "DB.PUBLIC.ORDERS". The tag, with metadata removed and lowercased, picks the image, and
        /// IndexOfKey yields -1 when no key matches.
        /// </summary>
        private void ConfigureAutoComplete()
        {
            autoComplete.Items = null;
            Cursor.Current = Cursors.WaitCursor;

            foreach (TreeNode tvn1 in tvOriginal.Nodes)
            {
                foreach (TreeNode tvn2 in tvn1.Nodes)
                {
                    foreach (TreeNode tvn3 in tvn2.Nodes)
                    {
                        if (!tvn3.Text.Contains("Tables") && !tvn3.Text.Contains("Views"))
                        {
                            continue;
                        }

                        foreach (TreeNode tvn4 in tvn3.Nodes)
                        {
                            var aif = new AutocompleteItemFieldGPT();

                            aif.Text = tvn1.Text + "." + tvn2.Text + "." + tvn4.Text;
                            string s = Utils.RemoveMetadata(tvn4.Tag.ToString());
                            aif.ImageIndex = imageList.Images.IndexOfKey(s.ToLower());
                            aif.Tag = s;

                            autoComplete.AddItem(aif);
                        }
                    }
                }
            }

            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Blank text is ignored. Duplicates are not checked, and each added entry is shown in the
        /// DDL pane at once.
        /// </summary>
        private void ActionAdd(string text)
        {
            if (string.IsNullOrWhiteSpace(text))
            {
                return;
            }

            listObjects.Items.Add(text);
            textSupportingObject.Clear();

            ShowDDL(text);
        }

        private void textSupportingObject_Enter(object sender, EventArgs e)
        {
        }

        private void autoComplete_Selected(object sender, SelectedEventArgs e)
        {
            // Produces the "name (kind)" shape that GetDDL parses, such as "DB.PUBLIC.ORDERS
            // (table)". GetDDL uppercases the kind again.
            ActionAdd(e.Item.Text + " (" + e.Item.Tag.ToString().ToLower() + ")");
        }

        private void listObjects_KeyPress(object sender, KeyPressEventArgs e)
        {
        }

        private void listObjects_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                // Walks backwards because each Remove shrinks SelectedItems, so counting upward
                // would skip items or run past the end.
                for (int i = listObjects.SelectedItems.Count - 1; i >= 0; i--)
                {
                    listObjects.Items.Remove(listObjects.SelectedItems[i]);
                }
            }
        }

        /// <summary>
        /// The prompt is a header, then every line of each object's DDL prefixed with "# ", then
        /// the request after "### ". The statement type goes separately with a trailing newline.
        /// GetDDL runs again for every listed object, so each failure shows its own message box.
        /// </summary>
        private void buttonGenerate_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            DateTime startedTime = DateTime.Now;

            string supportingObjects = "### Snowflake SQL objects, with their definitions:\n";

            foreach (string s in listObjects.Items)
            {
                string ddl = GetDDL(s);

                if (!string.IsNullOrWhiteSpace(ddl))
                {
                    foreach (string ddlLine in ddl.Split('\n'))
                    {
                        supportingObjects += "# " + ddlLine + "\n";
                    }
                }
            }

            supportingObjects += "### " + textNlq.Text + "\n";

            string nlqTrigger = comboType.Text + "\n";
            string result = NaturalLanguageQueries.GetSqlFromNlq(account, username, supportingObjects, nlqTrigger);

            // Strips at most one leading and one trailing double quote from the reply.
            if (result.StartsWith("\""))
            {
                result = result.Substring(1);
            }

            if (result.EndsWith("\""))
            {
                result = result.Substring(0, result.Length - 1);
            }

            // A reply starting with "ERROR", in any letter case, is shown as a message and the
            // Output tab is left as it was.
            if (result.StartsWith("ERROR", System.StringComparison.InvariantCultureIgnoreCase))
            {
                MessageBox.Show(result, "Error");
            }
            else if (!string.IsNullOrWhiteSpace(result))
            {
                if (comboType.Text.Contains("PROCEDURE"))
                {
                    // If the reply has an opening "$$" but no second one, a closing delimiter is
                    // added. For example, "AS $$ BEGIN ... END" gains "\n  $$\n".
                    int p1 = result.IndexOf("$$");

                    if (p1 > -1 && result.Substring(p1 + 2).IndexOf("$$") == -1)
                    {
                        result += "\n  $$\n";
                    }
                }

                // Removes fence lines that sit on their own line, then ensures a terminating
                // semicolon, so "SELECT 1" becomes "SELECT 1;".
                result = result.Replace("\n```\n", "");

                if (!result.EndsWith(";"))
                {
                    result += ";";
                }

                showSQL.Text = result;
                tabControl1.SelectTab(tabPage2);
            }
            else
            {
                MessageBox.Show("Server did not respond.", "Error");
            }

            // Runs on every path, including errors, and rounds to two decimals, so 3.14159 seconds
            // shows as 3.14.
            TimeSpan tsElapsed = DateTime.Now - startedTime;
            labelElapsedTime.Text = "Elapsed time: " + Math.Round(tsElapsed.TotalSeconds, 2).ToString() + " seconds";
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Only when the checkbox is ticked, this replaces the whole request text with the
        /// suggested opening for the chosen type, discarding what was typed.
        /// </summary>
        private void comboType_SelectedIndexChanged(object sender, EventArgs e)
    {
            if (!checkAddBeginning.Checked)
            {
                return;
        }

            textNlq.Text = ChatGPTSession.GetQueryBeginning(comboType.Text, checkAddBeginning.Checked);
        }

        private void listObjects_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedIndex is -1 when nothing is selected, for instance after Delete removes the
            // selection. That indexing exception, and any exception from ShowDDL, is swallowed.
            try
            {
                string s = listObjects.Items[listObjects.SelectedIndex].ToString();
                ShowDDL(s);
            }
            catch (Exception)
            {
                // do nothing
            }
        }

        /// <summary>
        /// Parses "DB.PUBLIC.ORDERS (table)" into the name "DB.PUBLIC.ORDERS" and the kind "TABLE".
        /// The text must contain "(" and the name needs at least two dot-separated parts, because
        /// parts 0 and 1 qualify the returned DDL. An error is reported, but the DDL is still
        /// passed on.
        /// </summary>
        private string GetDDL(string s)
        {
            string objectName = s.Substring(0, s.IndexOf("(")).Trim();
            string[] components = objectName.Split('.');
            string tableOrView = s.Substring(s.IndexOf("(") + 1).Replace(")", "").ToUpper();
            string err = "";
            string ddl = sc.GetDDL(objectName, tableOrView, ref err);
            if (!string.IsNullOrEmpty(err))
            {
                MessageBox.Show(err, "Error");
            }

            ddl = Parser.GetFullyQualifiedDDLTableOrView(ddl, components[0], components[1]);
            return ddl;
        }

        private void ShowDDL(string s)
        {
            Cursor.Current = Cursors.WaitCursor;

            string ddl = GetDDL(s);

            // Blank DDL leaves the previous object's text in the pane.
            if (!string.IsNullOrWhiteSpace(ddl))
            {
                showDDL.Text = ddl;
            }

            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Close still raises FormClosing, so the sessions are saved after the script is taken.
        /// </summary>
        private void buttonAdopt_Click(object sender, EventArgs e)
        {
            Script = showSQL.Text;
            Close();
        }

        /// <summary>
        /// Swallowing every typed character keeps the DDL pane read-only. Delete sends no KeyPress,
        /// so the KeyDown handler blocks it along with Back and Tab.
        /// </summary>
        private void showDDL_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = true;
        }

        private void showDDL_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete || e.KeyCode == Keys.Back || e.KeyCode == Keys.Tab)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Same read-only treatment as the DDL pane, applied to the generated statement.
        /// </summary>
        private void showSQL_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete || e.KeyCode == Keys.Back || e.KeyCode == Keys.Tab)
            {
                e.Handled = true;
            }
        }

        private void showSQL_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = true;
        }

        /// <summary>
        /// KeyPreview is on, so F1 reaches this handler whichever control has focus.
        /// </summary>
        private void FormNlqToSql_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F1)
            {
                Utils.InvokeHelp("generatesql.html");
            }
        }

        private void pictureHelp_Click(object sender, EventArgs e)
        {
            Utils.InvokeHelp("generatesql.html");
        }

        private void buttonAddSession_Click(object sender, EventArgs e)
        {
            CreateEmptySession(false);
        }

        /// <summary>
        /// Appends a session and shows it. Pass doNotPersist when the current controls must not be
        /// written to showingChat, as at startup or after a removal.
        /// </summary>
        private void CreateEmptySession(bool doNotPersist = false)
        {
            ChatGPTSession chatSession = new ChatGPTSession(checkAddBeginning.Checked);
            listChatSessions.Add(chatSession);

            ShowSession(listChatSessions.Count - 1, doNotPersist);
        }

        /// <summary>
        /// Indexes above the last are ignored, while negative ones are not guarded here; the
        /// disabled Prev button keeps them from arriving. Unless doNotPersist is set, control
        /// contents are saved into the old session first. The editor's document object is swapped
        /// rather than its text copied. Calling this with the current index simply flushes and
        /// reloads.
        /// </summary>
        private void ShowSession(int number, bool doNotPersist = false)
    {
            if (number > listChatSessions.Count - 1)
            {
                return;
    }

            if (!doNotPersist)
            {
                listChatSessions[showingChat].listObjects.Items.Clear();
                listChatSessions[showingChat].listObjects.Items.AddRange(listObjects.Items);
                listChatSessions[showingChat].statementType = comboType.Text;
                listChatSessions[showingChat].queryInput = textNlq.Text;
                listChatSessions[showingChat].elapsedTime = labelElapsedTime.Text;
                listChatSessions[showingChat].showSQL.Document = showSQL.Document;
            }

            showingChat = number;

            listObjects.Items.Clear();
            listObjects.Items.AddRange(listChatSessions[showingChat].listObjects.Items);
            comboType.Text = listChatSessions[showingChat].statementType;
            textNlq.Text = listChatSessions[showingChat].queryInput;
            labelElapsedTime.Text = listChatSessions[showingChat].elapsedTime;
            showSQL.Document = listChatSessions[showingChat].showSQL.Document;

            // Shows a one-based position, so index 2 of 5 sessions reads "3 of 5" with both arrows
            // enabled.
            labelNumberOfSessions.Text = (number + 1).ToString() + " of " + listChatSessions.Count.ToString();
            buttonSessionPrev.Enabled = number > 0;
            buttonSessionNext.Enabled = number < listChatSessions.Count - 1;
        }

        private void buttonSessionPrev_Click(object sender, EventArgs e)
        {
            ShowSession(showingChat - 1);
        }

        private void buttonSessionNext_Click(object sender, EventArgs e)
        {
            ShowSession(showingChat + 1);
        }

        private void labelNumberOfSessions_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // The tag holds the zero-based index assigned when the menu was built.
            int session = Convert.ToInt32(e.ClickedItem.Tag);
            ShowSession(session);
        }

        /// <summary>
        /// Rebuilds the menu each time it opens, one entry per session, using up to 150 characters
        /// of the request, for example "(2) select all orders". The current session gets the
        /// checkmark. Any exception leaves the menu partly built.
        /// </summary>
        private void labelNumberOfSessions_DropDownOpening(object sender, EventArgs e)
        {
            try
            {
                labelNumberOfSessions.DropDownItems.Clear();

                for (int i = 0; i < listChatSessions.Count; i++)
                {
                    string s = "<empty>";

                    if (!string.IsNullOrWhiteSpace(listChatSessions[i].queryInput))
                    {
                        s = Utils.CompressText(listChatSessions[i].queryInput.Substring(0, Math.Min(listChatSessions[i].queryInput.Length, 150)));
                    }

                    ToolStripMenuItem item = new ToolStripMenuItem();
                    item.Text = "(" + (i + 1).ToString() + ") " + s;
                    item.Image = i == showingChat ? imageList.Images["checkmark"] : null;
                    item.Tag = i;
                    labelNumberOfSessions.DropDownItems.Add(item);
                }
        }
            catch (Exception)
            {
                // do nothing
        }
        }

        private void FormNlqToSql_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Flushes the visible controls into the current session before everything is saved
            // along with the current index.
            ShowSession(showingChat);
            Session.SaveChatSessions(listChatSessions, account, showingChat);
        }

        private void buttonRemoveSession_Click(object sender, EventArgs e)
        {
            var formRemove = new FormRemoveSQL();
            formRemove.StartPosition = FormStartPosition.CenterParent;
            formRemove.ShowDialog();

            if (formRemove.DialogResult != DialogResult.OK)
            {
                return;
            }

            // Remove-all starts a fresh list. Nothing is persisted because the old index refers to
            // a discarded session.
            if (formRemove.removeAll)
            {
                listChatSessions = new List<ChatGPTSession>();
                CreateEmptySession(true);
                return;
            }
            else
            {
                // After removing the current session the index is clamped. With 3 sessions and
                // index 2 removed, the index becomes 1. An emptied list gives -1, so a new empty
                // session is created.
                listChatSessions.RemoveAt(showingChat);

                if (showingChat > listChatSessions.Count - 1)
                {
                    showingChat = listChatSessions.Count - 1;
                }

                if (showingChat < 0)
                {
                    CreateEmptySession(true);
                }
            }

            // doNotPersist is required because the controls still show the removed session and
            // would otherwise overwrite the neighbour now at this index.
            ShowSession(showingChat, true);
        }

        private void ConfigureDarkMode()
        {
            // Dark colours are applied only when the main form's flag is set; otherwise the
            // designer colours stay.
            if (!FormMain.darkMode)
            {
                return;
            }

            BackColor = Color.DarkGray;
            toolStripChatGPT.Renderer = new ToolStripProfessionalRenderer(new CustomColorTable());
            tabControl1.BackColor = Color.DimGray;
            listObjects.BackColor = ColorTranslator.FromHtml("#121212");
            listObjects.ForeColor = ColorTranslator.FromHtml("#eeeeee");
            tabPage1.BackColor = Color.DimGray;
            tabPage2.BackColor = Color.DimGray;
            textSupportingObject.BackColor = ColorTranslator.FromHtml("#121212");
            textSupportingObject.ForeColor = ColorTranslator.FromHtml("#eeeeee");
            textNlq.BackColor = ColorTranslator.FromHtml("#121212");
            textNlq.ForeColor = ColorTranslator.FromHtml("#eeeeee");
        }

        /// <summary>
        /// Both close buttons go through FormClosing, which saves the sessions.
        /// </summary>
        private void buttonClose1_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void buttonClose2_Click(object sender, EventArgs e)
        {
            Close();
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
        /// Designer layout and event wiring. Only the object field gets the autocomplete menu,
        /// buttonClose1 doubles as the form's cancel button for Escape, and KeyPreview routes F1 to
        /// the form.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormNlqToSql));
            this.autoComplete = new AutocompleteMenuNS.AutocompleteMenu();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.textSupportingObject = new System.Windows.Forms.TextBox();
            this.textNlq = new System.Windows.Forms.TextBox();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.showDDL = new ScintillaNET.Scintilla();
            this.buttonClose1 = new System.Windows.Forms.Button();
            this.buttonGenerate = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.checkAddBeginning = new System.Windows.Forms.CheckBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.comboType = new System.Windows.Forms.ComboBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.listObjects = new System.Windows.Forms.ListBox();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.labelElapsedTime = new System.Windows.Forms.Label();
            this.showSQL = new ScintillaNET.Scintilla();
            this.buttonClose2 = new System.Windows.Forms.Button();
            this.buttonAdopt = new System.Windows.Forms.Button();
            this.splitGenerate = new System.Windows.Forms.SplitContainer();
            this.toolStripChatGPT = new System.Windows.Forms.ToolStrip();
            this.buttonAddSession = new System.Windows.Forms.ToolStripButton();
            this.buttonRemoveSQL = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator23 = new System.Windows.Forms.ToolStripSeparator();
            this.buttonSessionPrev = new System.Windows.Forms.ToolStripButton();
            this.labelNumberOfSessions = new System.Windows.Forms.ToolStripDropDownButton();
            this.buttonSessionNext = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator18 = new System.Windows.Forms.ToolStripSeparator();
            this.pictureHelp = new System.Windows.Forms.ToolStripButton();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitGenerate)).BeginInit();
            this.splitGenerate.Panel1.SuspendLayout();
            this.splitGenerate.Panel2.SuspendLayout();
            this.splitGenerate.SuspendLayout();
            this.toolStripChatGPT.SuspendLayout();
            this.SuspendLayout();
            // 
            // autoComplete
            // 
            this.autoComplete.AllowsTabKey = true;
            this.autoComplete.Colors = ((AutocompleteMenuNS.Colors)(resources.GetObject("autoComplete.Colors")));
            this.autoComplete.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.autoComplete.ImageList = this.imageList;
            this.autoComplete.Items = new string[0];
            this.autoComplete.MaximumSize = new System.Drawing.Size(450, 200);
            this.autoComplete.TargetControlWrapper = null;
            this.autoComplete.Selected += new System.EventHandler<AutocompleteMenuNS.SelectedEventArgs>(this.autoComplete_Selected);
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "database");
            this.imageList.Images.SetKeyName(1, "schema");
            this.imageList.Images.SetKeyName(2, "folderClosed");
            this.imageList.Images.SetKeyName(3, "folderOpened");
            this.imageList.Images.SetKeyName(4, "table");
            this.imageList.Images.SetKeyName(5, "view");
            this.imageList.Images.SetKeyName(6, "proc");
            this.imageList.Images.SetKeyName(7, "func");
            this.imageList.Images.SetKeyName(8, "attr");
            this.imageList.Images.SetKeyName(9, "lock");
            this.imageList.Images.SetKeyName(10, "unlock");
            this.imageList.Images.SetKeyName(11, "databaseRefresh");
            this.imageList.Images.SetKeyName(12, "schemaRefresh");
            this.imageList.Images.SetKeyName(13, "folderRefresh");
            this.imageList.Images.SetKeyName(14, "checkmark");
            this.imageList.Images.SetKeyName(15, "outerJoin");
            this.imageList.Images.SetKeyName(16, "filter");
            this.imageList.Images.SetKeyName(17, "aggregation");
            this.imageList.Images.SetKeyName(18, "aggFilter");
            this.imageList.Images.SetKeyName(19, "key");
            this.imageList.Images.SetKeyName(20, "countStar");
            this.imageList.Images.SetKeyName(21, "logicalKey");
            this.imageList.Images.SetKeyName(22, "editOff");
            this.imageList.Images.SetKeyName(23, "editOn");
            // 
            // textSupportingObject
            // 
            this.autoComplete.SetAutocompleteMenu(this.textSupportingObject, this.autoComplete);
            this.textSupportingObject.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.textSupportingObject.Location = new System.Drawing.Point(13, 46);
            this.textSupportingObject.Name = "textSupportingObject";
            this.textSupportingObject.Size = new System.Drawing.Size(548, 22);
            this.textSupportingObject.TabIndex = 0;
            this.textSupportingObject.Enter += new System.EventHandler(this.textSupportingObject_Enter);
            // 
            // textNlq
            // 
            this.textNlq.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.autoComplete.SetAutocompleteMenu(this.textNlq, null);
            this.textNlq.Location = new System.Drawing.Point(13, 116);
            this.textNlq.Multiline = true;
            this.textNlq.Name = "textNlq";
            this.textNlq.Size = new System.Drawing.Size(1014, 113);
            this.textNlq.TabIndex = 5;
            // 
            // tabControl1
            // 
            this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.ItemSize = new System.Drawing.Size(150, 30);
            this.tabControl1.Location = new System.Drawing.Point(3, 3);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(1082, 641);
            this.tabControl1.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
            this.tabControl1.TabIndex = 8;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.showDDL);
            this.tabPage1.Controls.Add(this.buttonClose1);
            this.tabPage1.Controls.Add(this.buttonGenerate);
            this.tabPage1.Controls.Add(this.groupBox2);
            this.tabPage1.Controls.Add(this.groupBox1);
            this.tabPage1.Location = new System.Drawing.Point(4, 34);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(1074, 603);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Input";
            // 
            // showDDL
            // 
            this.showDDL.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.showDDL.Location = new System.Drawing.Point(602, 17);
            this.showDDL.Margin = new System.Windows.Forms.Padding(4);
            this.showDDL.Name = "showDDL";
            this.showDDL.Size = new System.Drawing.Size(449, 247);
            this.showDDL.TabIndex = 2;
            this.showDDL.TabStop = false;
            this.showDDL.Zoom = -2;
            this.showDDL.KeyDown += new System.Windows.Forms.KeyEventHandler(this.showDDL_KeyDown);
            this.showDDL.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.showDDL_KeyPress);
            // 
            // buttonClose1
            // 
            this.buttonClose1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonClose1.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonClose1.Location = new System.Drawing.Point(904, 548);
            this.buttonClose1.Name = "buttonClose1";
            this.buttonClose1.Size = new System.Drawing.Size(151, 38);
            this.buttonClose1.TabIndex = 7;
            this.buttonClose1.Text = "Close";
            this.buttonClose1.UseVisualStyleBackColor = true;
            this.buttonClose1.Click += new System.EventHandler(this.buttonClose1_Click);
            // 
            // buttonGenerate
            // 
            this.buttonGenerate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonGenerate.Location = new System.Drawing.Point(646, 548);
            this.buttonGenerate.Name = "buttonGenerate";
            this.buttonGenerate.Size = new System.Drawing.Size(252, 38);
            this.buttonGenerate.TabIndex = 6;
            this.buttonGenerate.Text = "Generate statement";
            this.buttonGenerate.UseVisualStyleBackColor = true;
            this.buttonGenerate.Click += new System.EventHandler(this.buttonGenerate_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox2.Controls.Add(this.checkAddBeginning);
            this.groupBox2.Controls.Add(this.textNlq);
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Controls.Add(this.label3);
            this.groupBox2.Controls.Add(this.comboType);
            this.groupBox2.Location = new System.Drawing.Point(15, 284);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(1040, 247);
            this.groupBox2.TabIndex = 5;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Your request";
            // 
            // checkAddBeginning
            // 
            this.checkAddBeginning.AutoSize = true;
            this.checkAddBeginning.Checked = true;
            this.checkAddBeginning.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkAddBeginning.Location = new System.Drawing.Point(436, 61);
            this.checkAddBeginning.Name = "checkAddBeginning";
            this.checkAddBeginning.Size = new System.Drawing.Size(203, 20);
            this.checkAddBeginning.TabIndex = 4;
            this.checkAddBeginning.Text = "Suggest beginning of request";
            this.checkAddBeginning.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(13, 39);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(141, 16);
            this.label2.TabIndex = 6;
            this.label2.Text = "Get this statement type";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(13, 97);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(255, 16);
            this.label3.TabIndex = 5;
            this.label3.Text = "Describe your request in natural language";
            // 
            // comboType
            // 
            this.comboType.BackColor = System.Drawing.SystemColors.Control;
            this.comboType.FormattingEnabled = true;
            this.comboType.ItemHeight = 16;
            this.comboType.Items.AddRange(new object[] {
            "SELECT",
            "INSERT",
            "UPDATE",
            "DELETE",
            "CREATE OR REPLACE PROCEDURE",
            "CREATE OR REPLACE TABLE",
            "CREATE TABLE",
            "CREATE OR REPLACE VIEW",
            "CREATE VIEW",
            "CREATE OR REPLACE MATERIALIZED VIEW",
            "ALTER TABLE"});
            this.comboType.Location = new System.Drawing.Point(13, 58);
            this.comboType.Name = "comboType";
            this.comboType.Size = new System.Drawing.Size(407, 24);
            this.comboType.TabIndex = 3;
            this.comboType.SelectedIndexChanged += new System.EventHandler(this.comboType_SelectedIndexChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.textSupportingObject);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.listObjects);
            this.groupBox1.Location = new System.Drawing.Point(15, 17);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(580, 247);
            this.groupBox1.TabIndex = 3;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Supporting objects (tables/views)";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(10, 218);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(210, 16);
            this.label4.TabIndex = 4;
            this.label4.Text = "Use <DEL> key to remove objects";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(10, 27);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(153, 16);
            this.label1.TabIndex = 2;
            this.label1.Text = "Add supporting object(s)";
            // 
            // listObjects
            // 
            this.listObjects.FormattingEnabled = true;
            this.listObjects.ItemHeight = 16;
            this.listObjects.Location = new System.Drawing.Point(13, 83);
            this.listObjects.Name = "listObjects";
            this.listObjects.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.listObjects.Size = new System.Drawing.Size(548, 132);
            this.listObjects.TabIndex = 1;
            this.listObjects.SelectedIndexChanged += new System.EventHandler(this.listObjects_SelectedIndexChanged);
            this.listObjects.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.listObjects_KeyPress);
            this.listObjects.KeyUp += new System.Windows.Forms.KeyEventHandler(this.listObjects_KeyUp);
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.labelElapsedTime);
            this.tabPage2.Controls.Add(this.showSQL);
            this.tabPage2.Controls.Add(this.buttonClose2);
            this.tabPage2.Controls.Add(this.buttonAdopt);
            this.tabPage2.Location = new System.Drawing.Point(4, 34);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(1074, 603);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Output";
            // 
            // labelElapsedTime
            // 
            this.labelElapsedTime.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.labelElapsedTime.AutoSize = true;
            this.labelElapsedTime.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelElapsedTime.Location = new System.Drawing.Point(15, 558);
            this.labelElapsedTime.Name = "labelElapsedTime";
            this.labelElapsedTime.Size = new System.Drawing.Size(213, 17);
            this.labelElapsedTime.TabIndex = 14;
            this.labelElapsedTime.Text = "Elapsed time: 5.01212 seconds";
            // 
            // showSQL
            // 
            this.showSQL.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.showSQL.Location = new System.Drawing.Point(18, 18);
            this.showSQL.Margin = new System.Windows.Forms.Padding(4);
            this.showSQL.Name = "showSQL";
            this.showSQL.Size = new System.Drawing.Size(1037, 510);
            this.showSQL.TabIndex = 10;
            this.showSQL.TabStop = false;
            this.showSQL.KeyDown += new System.Windows.Forms.KeyEventHandler(this.showSQL_KeyDown);
            this.showSQL.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.showSQL_KeyPress);
            // 
            // buttonClose2
            // 
            this.buttonClose2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonClose2.Location = new System.Drawing.Point(904, 548);
            this.buttonClose2.Name = "buttonClose2";
            this.buttonClose2.Size = new System.Drawing.Size(151, 38);
            this.buttonClose2.TabIndex = 12;
            this.buttonClose2.Text = "Close";
            this.buttonClose2.UseVisualStyleBackColor = true;
            this.buttonClose2.Click += new System.EventHandler(this.buttonClose2_Click);
            // 
            // buttonAdopt
            // 
            this.buttonAdopt.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonAdopt.Location = new System.Drawing.Point(646, 548);
            this.buttonAdopt.Name = "buttonAdopt";
            this.buttonAdopt.Size = new System.Drawing.Size(252, 38);
            this.buttonAdopt.TabIndex = 11;
            this.buttonAdopt.Text = "Adopt statement";
            this.buttonAdopt.UseVisualStyleBackColor = true;
            this.buttonAdopt.Click += new System.EventHandler(this.buttonAdopt_Click);
            // 
            // splitGenerate
            // 
            this.splitGenerate.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitGenerate.Location = new System.Drawing.Point(0, 0);
            this.splitGenerate.Name = "splitGenerate";
            this.splitGenerate.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitGenerate.Panel1
            // 
            this.splitGenerate.Panel1.Controls.Add(this.toolStripChatGPT);
            // 
            // splitGenerate.Panel2
            // 
            this.splitGenerate.Panel2.Controls.Add(this.tabControl1);
            this.splitGenerate.Size = new System.Drawing.Size(1096, 691);
            this.splitGenerate.SplitterDistance = 33;
            this.splitGenerate.TabIndex = 11;
            // 
            // toolStripChatGPT
            // 
            this.toolStripChatGPT.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolStripChatGPT.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.toolStripChatGPT.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.buttonAddSession,
            this.buttonRemoveSQL,
            this.toolStripSeparator23,
            this.buttonSessionPrev,
            this.labelNumberOfSessions,
            this.buttonSessionNext,
            this.toolStripSeparator18,
            this.pictureHelp});
            this.toolStripChatGPT.Location = new System.Drawing.Point(0, 0);
            this.toolStripChatGPT.Name = "toolStripChatGPT";
            this.toolStripChatGPT.Size = new System.Drawing.Size(1096, 33);
            this.toolStripChatGPT.TabIndex = 9;
            this.toolStripChatGPT.Text = "toolStrip1";
            // 
            // buttonAddSession
            // 
            this.buttonAddSession.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.buttonAddSession.Image = ((System.Drawing.Image)(resources.GetObject("buttonAddSession.Image")));
            this.buttonAddSession.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.buttonAddSession.Name = "buttonAddSession";
            this.buttonAddSession.Size = new System.Drawing.Size(29, 30);
            this.buttonAddSession.Text = "New Query Window";
            this.buttonAddSession.Click += new System.EventHandler(this.buttonAddSession_Click);
            // 
            // buttonRemoveSQL
            // 
            this.buttonRemoveSQL.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.buttonRemoveSQL.Image = ((System.Drawing.Image)(resources.GetObject("buttonRemoveSQL.Image")));
            this.buttonRemoveSQL.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.buttonRemoveSQL.Name = "buttonRemoveSQL";
            this.buttonRemoveSQL.Size = new System.Drawing.Size(29, 30);
            this.buttonRemoveSQL.Text = "Remove Query Window(s)";
            this.buttonRemoveSQL.Click += new System.EventHandler(this.buttonRemoveSession_Click);
            // 
            // toolStripSeparator23
            // 
            this.toolStripSeparator23.Name = "toolStripSeparator23";
            this.toolStripSeparator23.Size = new System.Drawing.Size(6, 33);
            // 
            // buttonSessionPrev
            // 
            this.buttonSessionPrev.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.buttonSessionPrev.Image = ((System.Drawing.Image)(resources.GetObject("buttonSessionPrev.Image")));
            this.buttonSessionPrev.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.buttonSessionPrev.Name = "buttonSessionPrev";
            this.buttonSessionPrev.Size = new System.Drawing.Size(29, 30);
            this.buttonSessionPrev.Text = "Previous Query Window";
            this.buttonSessionPrev.Click += new System.EventHandler(this.buttonSessionPrev_Click);
            // 
            // labelNumberOfSessions
            // 
            this.labelNumberOfSessions.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.labelNumberOfSessions.Image = ((System.Drawing.Image)(resources.GetObject("labelNumberOfSessions.Image")));
            this.labelNumberOfSessions.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.labelNumberOfSessions.Name = "labelNumberOfSessions";
            this.labelNumberOfSessions.Size = new System.Drawing.Size(61, 30);
            this.labelNumberOfSessions.Text = "1 of 1";
            this.labelNumberOfSessions.DropDownOpening += new System.EventHandler(this.labelNumberOfSessions_DropDownOpening);
            this.labelNumberOfSessions.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.labelNumberOfSessions_DropDownItemClicked);
            // 
            // buttonSessionNext
            // 
            this.buttonSessionNext.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.buttonSessionNext.Image = ((System.Drawing.Image)(resources.GetObject("buttonSessionNext.Image")));
            this.buttonSessionNext.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.buttonSessionNext.Name = "buttonSessionNext";
            this.buttonSessionNext.Size = new System.Drawing.Size(29, 30);
            this.buttonSessionNext.Text = "Next Query Window";
            this.buttonSessionNext.Click += new System.EventHandler(this.buttonSessionNext_Click);
            // 
            // toolStripSeparator18
            // 
            this.toolStripSeparator18.Name = "toolStripSeparator18";
            this.toolStripSeparator18.Size = new System.Drawing.Size(6, 33);
            // 
            // pictureHelp
            // 
            this.pictureHelp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.pictureHelp.Image = ((System.Drawing.Image)(resources.GetObject("pictureHelp.Image")));
            this.pictureHelp.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.pictureHelp.Name = "pictureHelp";
            this.pictureHelp.Size = new System.Drawing.Size(29, 30);
            this.pictureHelp.Text = "Help";
            this.pictureHelp.Click += new System.EventHandler(this.pictureHelp_Click);
            // 
            // FormNlqToSql
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonClose1;
            this.ClientSize = new System.Drawing.Size(1096, 691);
            this.Controls.Add(this.splitGenerate);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MinimizeBox = false;
            this.Name = "FormNlqToSql";
            this.ShowInTaskbar = false;
            this.Text = "Generate SQL using ChatGPT";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormNlqToSql_FormClosing);
            this.Load += new System.EventHandler(this.FormNlqToSql_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormNlqToSql_KeyDown);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            this.splitGenerate.Panel1.ResumeLayout(false);
            this.splitGenerate.Panel1.PerformLayout();
            this.splitGenerate.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitGenerate)).EndInit();
            this.splitGenerate.ResumeLayout(false);
            this.toolStripChatGPT.ResumeLayout(false);
            this.toolStripChatGPT.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
