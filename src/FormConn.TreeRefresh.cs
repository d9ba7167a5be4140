/*
 * Sets up the connection form when it loads and keeps its browser tree of databases, schemas and
 * objects in step with the server. The tree is saved per account and role: it is read into
 * tvOriginal, cloned into the visible dbTreeView, and after a refresh the visible tree is cloned
 * back and saved, so each refresh path ends with CloneUserToOriginalTree followed by
 * SaveTreeToDisk. RefreshDatabases adds and removes database and schema nodes, then hands the scan
 * of each schema's objects to a background task. That task runs up to eight schemas at once and
 * sends each node change back to the UI thread through BeginInvoke and EndInvoke. A running flag
 * and a cancel flag kept on the parent FormMain stop scans from overlapping and let the loops end
 * early.
 */
#define PREVIEW

extern alias ScintillaNETFindReplaceDialog;

using MindFusion.Diagramming;
using MindFusion.Diagramming.Layout;
using MindFusion.Diagramming.WinForms;

using Newtonsoft.Json.Linq;

using ScintillaNETFindReplaceDialog::ScintillaNET;

using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

using static ScintillaNETFindReplaceDialog::ScintillaNET.Style;

namespace PelnoDor {
    public partial class FormConn : Form {

        #region Form Events

        /// <summary>
        /// Loads the form in a fixed order: editors and favorites first, then the saved tree, then
        /// a refresh if one is needed, then warehouses, roles, autocomplete, info panels, Git
        /// tracking and the saved settings. A form cloned from another copies that form's role,
        /// warehouse, database and schema choices instead of asking the server, and it skips the
        /// tree refresh decision entirely.
        /// </summary>
        private void FormConn_Load(object sender, EventArgs e) {
            Cursor.Current = Cursors.WaitCursor;

            EditorFormatter.Format(defBox, true, true);
            EditorFormatter.Format(sqlBox, false, false);
            autoComplete.TargetControlWrapper = new ScintillaWrapper(sqlBox);

            ((FormMain)MdiParent).DisableShortcuts();

            Icon = Icon.Clone() as Icon;
            // Stays true until the last line of this method, so every combo, checkbox and picker
            // value assigned below is set while it is raised.
            loadingIsHappening = true;

            ResizeElements();

            // Both default to an empty string when nothing has been stored yet.
            lastDatabase = Config.GetString("LastDatabase", "");
            lastSchema = Config.GetString("LastSchema", "");

            // A new form asks its own connection for the current warehouse and role, while a clone
            // reuses the source form's role and switches this connection to it with UseRole before
            // anything else runs.
            if (cloningFrom == null) {
                currentWarehouse = sc.GetCurrentWarehouse();
                currentRole = sc.GetCurrentRole();

                // Favorites are keyed by the account taken from the server name together with the
                // role, so the same account under another role has a separate favorites list.
                favorites = AllFavorites.Read(Utils.GetAccountFromServer(myConnectionString.Server), currentRole);
            } else {
                currentRole = cloningFrom.currentRole;
                sc.UseRole(currentRole);

                // The combo items are copied into a new array, so the clone gets its own lists
                // rather than sharing the source combos' collections.
                comboWarehouses.Items.AddRange((from object item in cloningFrom.comboWarehouses.Items select item).ToArray());
                comboWarehouses.Text = cloningFrom.comboWarehouses.Text;
                currentWarehouse = comboWarehouses.Text;

                comboDB.Items.AddRange((from object item in cloningFrom.comboDB.Items select item).ToArray());
                comboDB.Text = cloningFrom.comboDB.Text;
                comboSchema.Items.AddRange((from object item in cloningFrom.comboSchema.Items select item).ToArray());
                comboSchema.Text = cloningFrom.comboSchema.Text;

                favorites = AllFavorites.Read(Utils.GetAccountFromServer(myConnectionString.Server), currentRole);
            }

            // LoadTreeFromDisk returns DateTime.MinValue when nothing was stored, and that value
            // is always earlier than DateTime.Today, so a first run always reaches a refresh
            // below.
            DateTime CurrentDate = LoadTreeFromDisk();

            // Example: the connection names database SALES and SALES is in the favorites. If the
            // tree was saved yesterday, or some schema still shows the refresh icon, the databases
            // are refreshed; if it was saved today and no schema shows that icon, the stored tree
            // is used as it is. If SALES is not a favorite, RefreshDatabases(false, true) opens
            // the favorites dialog first.
            if (cloningFrom == null) {
                if (!string.IsNullOrEmpty(myConnectionString.Database)) {
                    if (favorites.Exists((item) => item.Database == myConnectionString.Database)) {
                        if (CurrentDate < DateTime.Today
                            || SchemaRefreshIconExists()) {
                            RefreshDatabases();
                        }
                    } else {
                        RefreshDatabases(false, true);
                    }
                } else {
                    if (CurrentDate < DateTime.Today
                        || SchemaRefreshIconExists()) {
                        RefreshDatabases();
                    }
                }
                // Runs only for a new form, because a clone already has its database combo filled
                // from the source form.
                FillComboDatabases();
            }

            LoadWarehouses();
            LoadRoles();

            ConfigureAutoComplete();
            // Autocomplete uses the database and schema currently shown in the combos, so it must
            // run after they have been filled above.
            AutoCompleteSchemasAndObjects(comboDB.Text, comboSchema.Text);

            defBox.Text = Environment.NewLine
                          + Environment.NewLine
                          + "/* Press F1 at the different" + Environment.NewLine
                          + "   areas of the screen to " + Environment.NewLine
                          + "   activate context-sensitive" + Environment.NewLine
                          + "   help. */";

            ShowDiagramInfo();
            ShowLineageInfo();
            ShowERDInfo();
            // DDL tracking switched on for this server's repository goes on again.
            SwitchGitIsTracking(GetGitStatus().trackingDDL, true);

            // Cleared only after Git tracking has been restored, near the end of loading.
            ThisFormIsClosed = false;

            ((FormMain)ParentForm).SetConnectionStatus();

            comboTimeout.Text = Config.GetString("QueryTimeout", "5 minutes");

            comboMatch.Text = Config.GetString("BuilderLink", "Auto-link");
            comboAutoRefresh.Text = Config.GetString("AutoRefreshSchemas", "On");

            // The stored boolean is turned into one of two source labels: true gives ACCOUNT_USAGE
            // and false gives INFORMATION_SCHEMA.
            comboQueryHistorySource.Text = Config.GetBoolean("HistoryFromAccountUsage", false) ? "ACCOUNT_USAGE" : "INFORMATION_SCHEMA";
            checkWarehouseCosts.Checked = Config.GetBoolean("HistoryWarehouseCredits", false);
            checkConvertBytes.Checked = Config.GetBoolean("HistoryConvertBytes", false);
            checkConvertRows.Checked = Config.GetBoolean("HistoryConvertRows", false);
            checkConvertTime.Checked = Config.GetBoolean("HistoryConvertTime", false);

            // Both ends of the history range start at today's date in UTC, not local time.
            dateTimePickerFrom.Value = DateTime.UtcNow.Date;
            dateTimePickerTo.Value = DateTime.UtcNow.Date;

            comboHistoryDate.Text = Config.GetString("HistoryPrefilterEndDate", "Last 15 minutes");
            comboHistoryPrefilterLimit.Text = Config.GetString("HistoryPrefilterLimit", "10,000");

            // The stored depth is an integer, defaulting to 3, and it is shown as text in the
            // combo.
            comboLineageDepth.Text = Config.GetInt32("LineageDepth", 3).ToString();
            toggleLineageLayout = Config.GetBoolean("LineageToggleLayout", false);
            comboLineageQueryHistory.Text = Config.GetBoolean("LineageFromAccountUsage", false) ? "ACCOUNT_USAGE" : "INFORMATION_SCHEMA";

            splitterHideDDLWindow = Config.GetBoolean("DDLWindowHide", true);

            loadingIsHappening = false;
        }

        /// <summary>
        /// Fills the warehouse combo and the query history warehouse combo from the NAME column of
        /// ReadWarehouses. The history combo gets an extra empty first entry, so it can show no
        /// warehouse at all.
        /// </summary>
        private void LoadWarehouses() {
            try {
                DataTable dt = sc.ReadWarehouses();

                comboWarehouses.Items.Clear();

                comboHistoryWarehouse.Items.Clear();
                comboHistoryWarehouse.Items.Add("");

                foreach (DataRow dr in dt.Rows) {
                    string warehouseName = dr["NAME"].ToString();

                    comboWarehouses.Items.Add(warehouseName);
                    comboHistoryWarehouse.Items.Add(warehouseName);
                }

                // With no current warehouse the first entry is selected; if the server returned no
                // warehouses, SelectedIndex = 0 throws and the empty catch leaves both combos as
                // they are.
                if (string.IsNullOrEmpty(currentWarehouse)) {
                    comboWarehouses.SelectedIndex = 0;
                } else {
                    comboWarehouses.Text = currentWarehouse;
                }
            } catch (Exception) { }
        }

        /// <summary>
        /// The key is account plus "." plus role, the same key SaveTreeToDisk writes with, and the
        /// three context menus are handed to the loader along with tvOriginal. Only a real date
        /// copies the loaded nodes into the visible tree; with MinValue the visible tree is left
        /// untouched.
        /// </summary>
        private DateTime LoadTreeFromDisk() {
            DateTime currentDate = TreeviewPersist.Load(Utils.GetAccountFromServer(myConnectionString.Server) + "." + currentRole, tvOriginal, contextMenuBranch, contextMenuTable, contextMenuProc);

            if (currentDate.Equals(DateTime.MinValue)) {
                return DateTime.MinValue;
            } else {
                CloneOriginalToUserTree();

                return currentDate;
            }
        }

        /// <summary>
        /// Sorts the schemas of each database by name but keeps INFORMATION_SCHEMA last, then sorts
        /// the folders and objects inside each schema. Example: PUBLIC, INFORMATION_SCHEMA, ABC
        /// becomes ABC, PUBLIC, INFORMATION_SCHEMA.
        /// </summary>
        private void SortSchemasInTree() {
            for (int dbCounter = 0; dbCounter < dbTreeView.Nodes.Count; dbCounter++) {
                List<string> schemaNames = new List<string>();
                bool hadInformationSchema = false;

                for (int schemaCounter = 0; schemaCounter < dbTreeView.Nodes[dbCounter].Nodes.Count; schemaCounter++) {
                    TreeNode tnSchema = dbTreeView.Nodes[dbCounter].Nodes[schemaCounter];

                    string name = tnSchema.Text;
                    if (!name.Equals("INFORMATION_SCHEMA")) {
                        schemaNames.Add(name);
                    } else {
                        hadInformationSchema = true;
                    }
                }

                schemaNames.Sort();

                if (hadInformationSchema) {
                    schemaNames.Add("INFORMATION_SCHEMA");
                }

                for (int schemaCounter = 0; schemaCounter < schemaNames.Count; schemaCounter++) {
                    // Nodes are looked up by key, which works because schema nodes are created
                    // with Name equal to their Text.
                    TreeNode tnSchema = dbTreeView.Nodes[dbCounter].Nodes[schemaNames[schemaCounter]];

                    SortFoldersInTreeSchema(tnSchema);

                    // Positions before schemaCounter already hold the earlier sorted names, so
                    // removing a node and inserting it at schemaCounter puts it in its final
                    // place; nodes already in place are not moved.
                    if (tnSchema.Index != schemaCounter) {
                        tnSchema.Remove();
                        dbTreeView.Nodes[dbCounter].Nodes.Insert(schemaCounter, tnSchema);
                    }
                }
            }
        }
        /// <summary>
        /// Puts the folders in the fixed order Tables, Views, Procedures, Functions, sorting each
        /// folder's objects on the way. counter is the next free slot, so a missing folder leaves
        /// no gap: with only Views and Functions present, Views goes to 0 and Functions to 1. Any
        /// folder with another name ends up after these.
        /// </summary>
        private void SortFoldersInTreeSchema(TreeNode schemaNode) {
            int counter = 0;

            //folder 'Tables'

            if (schemaNode.Nodes.ContainsKey("Tables")) {
                SortObjectsInTreeFolders(schemaNode.Nodes["Tables"]);

                if (schemaNode.Nodes["Tables"].Index != counter) {
                    TreeNode tn = schemaNode.Nodes["Tables"];

                    tn.Remove();
                    schemaNode.Nodes.Insert(counter, tn);
                }

                counter++;
            }

            //folder 'Views'

            if (schemaNode.Nodes.ContainsKey("Views")) {
                SortObjectsInTreeFolders(schemaNode.Nodes["Views"]);

                if (schemaNode.Nodes["Views"].Index != counter) {
                    TreeNode tn = schemaNode.Nodes["Views"];

                    tn.Remove();
                    schemaNode.Nodes.Insert(counter, tn);
                }

                counter++;
            }

            //folder Procedures

            if (schemaNode.Nodes.ContainsKey("Procedures")) {
                SortObjectsInTreeFolders(schemaNode.Nodes["Procedures"]);

                if (schemaNode.Nodes["Procedures"].Index != counter) {
                    TreeNode tn = schemaNode.Nodes["Procedures"];

                    tn.Remove();
                    schemaNode.Nodes.Insert(counter, tn);
                }

                counter++;
            }

            //folder Functions

            if (schemaNode.Nodes.ContainsKey("Functions")) {
                SortObjectsInTreeFolders(schemaNode.Nodes["Functions"]);

                if (schemaNode.Nodes["Functions"].Index != counter) {
                    TreeNode tn = schemaNode.Nodes["Functions"];

                    tn.Remove();
                    schemaNode.Nodes.Insert(counter, tn);
                }

                counter++;
            }
        }

        /// <summary>
        /// Sorts a folder's children by their text using the same move-into-place method as the
        /// schemas. Each child is found again by key, so this relies on object nodes having Name
        /// equal to Text, as the refresh methods below create them.
        /// </summary>
        private void SortObjectsInTreeFolders(TreeNode folderNode) {
            List<string> objectNames = new List<string>();

            foreach (TreeNode tn in folderNode.Nodes) {
                objectNames.Add(tn.Text);
            }

            objectNames.Sort();

            for (int objectCounter = 0; objectCounter < objectNames.Count; objectCounter++) {
                TreeNode tnObject = folderNode.Nodes[objectNames[objectCounter]];

                if (tnObject.Index != objectCounter) {
                    tnObject.Remove();
                    folderNode.Nodes.Insert(objectCounter, tnObject);
                }
            }
        }

        /// <summary>
        /// Rebuilds listSchemas as "database.schema" strings taken from node Names, for example
        /// SALES.PUBLIC. RefreshSchemasForDatabase checks this list so that it does not insert a
        /// schema node twice.
        /// </summary>
        private void FillSchemas() {
            listSchemas.Clear();

            foreach (TreeNode tn1 in dbTreeView.Nodes) {
                foreach (TreeNode tn2 in tn1.Nodes) {
                    listSchemas.Add(tn1.Name + "." + tn2.Name);
                }
            }
        }

        /// <summary>
        /// Replaces the visible tree with deep copies of the saved tree, since TreeNode.Clone
        /// copies the whole subtree, so later edits to dbTreeView do not change tvOriginal. It also
        /// resets the script menu text and enables the branch refresh item.
        /// </summary>
        private void CloneOriginalToUserTree() {
            dbTreeView.Nodes.Clear();

            foreach (TreeNode tn in tvOriginal.Nodes) {
                dbTreeView.Nodes.Add((TreeNode)tn.Clone());
            }

            ScriptThisBranch.Text = "Script this branch";

            SetRefreshThisBranch(true);
        }

        private void SetRefreshThisBranch(bool enabled) {
            RefreshThisBranch.Enabled = enabled;
        }

        /// <summary>
        /// The reverse copy, run after each refresh so that tvOriginal holds the snapshot that
        /// SaveTreeToDisk writes.
        /// </summary>
        private void CloneUserToOriginalTree() {
            tvOriginal.Nodes.Clear();

            foreach (TreeNode tn in dbTreeView.Nodes) {
                tvOriginal.Nodes.Add((TreeNode)tn.Clone());
            }
        }

        private void SaveTreeToDisk() {
            TreeviewPersist.Save(Utils.GetAccountFromServer(myConnectionString.Server) + "." + currentRole, tvOriginal);
        }

        /// <summary>
        /// Builds a title like "Prod (USER1)(2) - query.sql*". Only the file of the selected tab is
        /// added, and the star shows that tab's unsaved state.
        /// </summary>
        private void RefreshTitle() {
            string title = myConnectionString.Name + " (" + myConnectionString.Username + ")" + "(" + ThisFormNumber.ToString() + ")";
            if (tabControl.SelectedTab == tabSQL) {
                if (!string.IsNullOrWhiteSpace(currentFile)) {
                    title += " - " + Path.GetFileName(currentFile) + (sqlIsDirty ? "*" : "");
                }
            } else if (tabControl.SelectedTab == tabQueryBuilder) {
                if (!string.IsNullOrWhiteSpace(currentFileDiagram)) {
                    title += " - " + Path.GetFileName(currentFileDiagram) + (diagramControl.Dirty ? "*" : "");
                }
            } else if (tabControl.SelectedTab == tabDataModeler) {
                if (!string.IsNullOrWhiteSpace(currentFileERD)) {
                    title += " - " + Path.GetFileName(currentFileERD) + (diagramERD.Dirty ? "*" : "");
                }
            }

            Text = title;
        }

        /// <summary>
        /// Returns at once when the requested state already matches GitIsTracking. With isAutomatic
        /// true, as when loading, the button and flag change but the setting is not written back to
        /// the repository list. Starting only works when the server's repository reports
        /// initialized; otherwise tracking is forced off. Every path that changes state shows a
        /// message box, including the automatic one.
        /// </summary>
        private void SwitchGitIsTracking(bool gitTracking, bool isAutomatic = false) {
            if (gitTracking && GitIsTracking) {
                return;
            }
            else {
                if (!gitTracking && !GitIsTracking) {
                    return;
                }
            }

            if (!gitTracking) { //Stop tracking
                buttonTracking.Image = imageList.Images["unlock"];
                buttonTracking.Text = "Not tracking in Git Repository";
                GitIsTracking = false;

                if (!isAutomatic) {
                    SetGitTracking(false);
                }

                MessageBox.Show("Tracking Changes in Git has stopped. DDL statements that are executed will not be added to the local repo.", "Information");
            } else { //Start tracking
                GitStatus _gitStatus = GetGitStatus();

                if (_gitStatus != null && _gitStatus.initialized) {
                    buttonTracking.Image = imageList.Images["lock"];
                    buttonTracking.Text = "Automatically tracking in Git Repository";
                    GitIsTracking = true;

                    if (!isAutomatic) {
                        SetGitTracking(true);
                    }

                    MessageBox.Show("Tracking Changes in Git has started. All the DDL statements that are executed will be automatically added as scripts to the local repo.", "Information");
                } else {
                    buttonTracking.Image = imageList.Images["unlock"];
                    buttonTracking.Text = "Not tracking in Git Repository";
                    GitIsTracking = false;

                    if (!isAutomatic) {
                        SetGitTracking(false);
                    }
                    
                    MessageBox.Show("Cannot start tracking changes. The Git Repository is not initialized yet, click 'Source Control' and set it up", "Information");
                }
            }
        }

        /// <summary>
        /// Loads the saved repositories and asks the one matching this server for its status. With
        /// no matching repository a default GitStatus is returned instead of null.
        /// </summary>
        private GitStatus GetGitStatus() {
            GitStatus _gitStatus = new GitStatus();

            Repositories repositories = new Repositories();
            repositories.LoadRepositories();

            Repo currentRepo = repositories.FindRepo(myConnectionString.Server);
            if (currentRepo != null) {
                _gitStatus = currentRepo.GetStatus();
            }

            return _gitStatus;
        }

        /// <summary>
        /// Writes the flag into the matching repository and saves the list; when no repository
        /// matches the server, nothing is saved.
        /// </summary>
        private void SetGitTracking(bool gitTracking) {
            Repositories repositories = new Repositories();
            repositories.LoadRepositories();

            Repo currentRepo = repositories.FindRepo(myConnectionString.Server);
            if (currentRepo != null) {
                currentRepo.TrackingDDL = gitTracking;
                repositories.SaveRepositories();
            }
        }

        #region Procedures that manipulate elements

        /// <summary>
        /// The running and cancel flags live on the MDI parent, so all connection forms under the
        /// same FormMain share them. If the parent is not a FormMain the cast throws, the setters
        /// do nothing and the getters below report false.
        /// </summary>
        private void BackgroundIsRunning(bool isRunning) {
            try {
                ((FormMain)ParentForm).BackgroundTaskIsRunning = isRunning;
            } catch (Exception) { }
        }

        private void BackgroundCancelRequested(bool requestCancellation) {
            try {
                ((FormMain)ParentForm).BackgroundTaskCancelRequested = requestCancellation;
            } catch (Exception) { }
        }

        private bool BackgroundIsRunning() {
            bool isRunning = false;

            try {
                isRunning = ((FormMain)ParentForm).BackgroundTaskIsRunning;
            } catch (Exception) { }

            return isRunning;
        }

        private bool BackgroundCancelRequested() {
            bool cancelRequested = false;

            try {
                cancelRequested = ((FormMain)ParentForm).BackgroundTaskCancelRequested;
            } catch (Exception) { }

            return cancelRequested;
        }

        /// <summary>
        /// Brings the database and schema nodes in line with the server, limited to the favorites,
        /// then starts the object scan in the background. forceFavorites, or an empty favorites
        /// list, opens the favorites dialog first, and cancelling that dialog returns before the
        /// tree is touched and before any scan starts.
        /// </summary>
        private void RefreshDatabases(bool forceRefresh = false, bool forceFavorites = false) {
            ClearFilterTree(true);

            // listSchemas is rebuilt from the tree as it is before this pass.
            FillSchemas();
            BackgroundIsRunning(false);
            BackgroundCancelRequested(false);
            SetProgressStatus(0, 0, "Reading available databases and schemas");
            // Lets the form paint the status text before the server call below blocks the UI
            // thread.
            Application.DoEvents();

            bool modifiedTree = false;

            // The role is read again from the server, because the tree and favorites keys depend
            // on it.
            currentRole = sc.GetCurrentRole();

            int imgDatabase = imageList.Images.IndexOfKey("database");
            // New schemas get the schemaRefresh image, which SchemaRefreshIconExists looks for to
            // tell whether any schema still shows it.
            int imgSchema = imageList.Images.IndexOfKey("schemaRefresh");

            DataTable dtDatabasesAndSchemas = sc.ReadDatabasesAndSchemas();

            if (forceFavorites
                || favorites.Count == 0) {
                SetProgressStatus(0, 0, "");

                FormFavorites FormFavorites = new FormFavorites(Utils.GetAccountFromServer(myConnectionString.Server), currentRole, favorites, dtDatabasesAndSchemas, myConnectionString.Database, imageList) {
                    StartPosition = FormStartPosition.CenterParent
                };

                FormFavorites.ShowDialog();

                if (FormFavorites.DialogResult != DialogResult.OK) {
                    return;
                }

                favorites = AllFavorites.Read(Utils.GetAccountFromServer(myConnectionString.Server), currentRole);
            } else {
                // Drops every row whose database and schema pair is not a favorite, so the loop
                // below and the removal pass only see favorite schemas.
                RestrictDatabases(dtDatabasesAndSchemas, favorites);
            }

            // Update the UI directly
            foreach (DataRow dr in dtDatabasesAndSchemas.Rows) {
                // Only nodes that are missing get created; existing database and schema nodes keep
                // their children and tags. New schema nodes carry an empty serialized
                // SchemaMetadata and a "Last Update" tooltip showing DateTime.MinValue.
                string databaseName = dr["DATABASE_NAME"].ToString();
                string schemaName = dr["NAME"].ToString();

                // Database
                TreeNode tnDatabase = dbTreeView.Nodes[databaseName];
                if (tnDatabase == null) {
                    tnDatabase = new TreeNode(databaseName, imgDatabase, imgDatabase) {
                        Name = databaseName,
                        Tag = ".DATABASE",
                        ContextMenuStrip = contextMenuBranch
                    };

                    InsertDatabase(tnDatabase);
                    modifiedTree = true;
                }

                // Schema
                TreeNode tnSchema = tnDatabase.Nodes[schemaName];
                if (tnSchema == null) {
                    SchemaMetadata sm = new SchemaMetadata();
                    string serializedMetadata = sm.Serialize();

                    tnSchema = new TreeNode(schemaName, imgSchema, imgSchema) {
                        Name = schemaName,
                        Tag = ".SCHEMA:" + serializedMetadata,
                        ToolTipText = "Last Update:" + DateTime.MinValue.ToShortDateString(),
                        ContextMenuStrip = contextMenuBranch
                    };

                    InsertSchema(tnDatabase.Name, tnSchema);
                    modifiedTree = true;
                }
            }

            // Any database or schema in the tree that is no longer in the table is removed; after
            // a favorites restriction, this includes nodes that are no longer favorites.
            bool deletedSomething = RemoveDeletedDatabasesOrSchemas(dtDatabasesAndSchemas);

            // The tree is cloned and saved only when this pass changed it; the background scan
            // saves again when it finishes.
            if (modifiedTree || deletedSomething) {
                CloneUserToOriginalTree();
                SaveTreeToDisk();
            }

            BackgroundIsRunning(false);
            SetProgressStatus(0, 0, "");

            //Start the actual scan
            Task.Run(() => ExpandDatabasesInBackground(dtDatabasesAndSchemas, forceRefresh));
        }

        /// <summary>
        /// Walks backwards and marks rows with Delete, then AcceptChanges removes the marked rows.
        /// Going from the last row down keeps the indices still to be visited valid even when a
        /// Delete removes a row at once.
        /// </summary>
        private void RestrictDatabases(DataTable databasesAndSchemas, List<Favorite> listFavorites) {
            for (int counterDs = (databasesAndSchemas.Rows.Count - 1); counterDs >= 0; counterDs--) {
                if (!listFavorites.Exists((item) => item.Database == databasesAndSchemas.Rows[counterDs]["DATABASE_NAME"].ToString() && item.Schema == databasesAndSchemas.Rows[counterDs]["NAME"].ToString())) {
                    databasesAndSchemas.Rows[counterDs].Delete();
                }
            }

            databasesAndSchemas.AcceptChanges();
        }

        /// <summary>
        /// Walks databases and their schemas backwards, so removing a node never shifts a node that
        /// has yet to be checked. Single quotes are doubled for the DataTable.Select filter, so
        /// O'HARA is matched as 'O''HARA'. If anything throws, the empty catch returns whatever was
        /// recorded so far.
        /// </summary>
        private bool RemoveDeletedDatabasesOrSchemas(DataTable dtDatabasesAndSchemas) {
            bool modified = false;

            try {
                for (int dbCounter = (dbTreeView.Nodes.Count - 1); dbCounter >= 0; dbCounter--) {
                    TreeNode dbNode = dbTreeView.Nodes[dbCounter];

                    if ((dtDatabasesAndSchemas.Select("DATABASE_NAME='" + dbNode.Name.Replace("'", "''") + "'").Length == 0)) {
                        dbNode.Remove();
                        modified = true;
                    } else {
                        for (int schemaCounter = (dbTreeView.Nodes[dbCounter].Nodes.Count - 1); schemaCounter >= 0; schemaCounter--) {
                            TreeNode schemaNode = dbNode.Nodes[schemaCounter];

                            if ((dtDatabasesAndSchemas.Select("DATABASE_NAME='" + dbNode.Name.Replace("'", "''") + "' AND NAME='" + schemaNode.Name.Replace("'", "''") + "'").Length == 0)) {
                                schemaNode.Remove();
                                modified = true;
                            }
                        }
                    }
                }
            } catch (Exception) { }

            return modified;
        }

        /// <summary>
        /// Runs on a worker thread. It returns at once when a scan is already running, so two
        /// refreshes never scan together. Otherwise it scans every database, sorts the tree on the
        /// UI thread, then clones, saves and clears the running state.
        /// </summary>
        private void ExpandDatabasesInBackground(DataTable dtDatabasesAndSchemas, bool forceRefresh = false) {
            if (BackgroundIsRunning()) {
                return;
            }

            BackgroundIsRunning(true);
            BackgroundCancelRequested(false);

            if (SchemaRefreshIconExists()) {
                forceRefresh = false;
            }

            if (!BackgroundCancelRequested()) {
                // The row count of the table, after any favorites restriction, is the progress
                // total.
                ExpandSchemasInBackground(dtDatabasesAndSchemas.Rows.Count, "", forceRefresh);
            }

            // Sorting touches the control, so it runs on the UI thread; EndInvoke blocks this
            // worker until it finishes, which makes the clone and save below see the sorted tree.
            IAsyncResult invokeResult = dbTreeView.BeginInvoke(new MyDelegateMain(SortSchemasInTree));
            dbTreeView.EndInvoke(invokeResult);

            CloneUserToOriginalTree();
            SaveTreeToDisk();
            SetNothingIsRunning();
        }

        private void SetNothingIsRunning() {
            BackgroundIsRunning(false);
            SetProgressStatus(0, 0, "");
        }

        /// <summary>
        /// Refreshes one database branch: it adds and removes its schemas, rescans their objects,
        /// resets the database icon, then saves. listSchemas is rebuilt first so that only schemas
        /// missing from the tree are inserted.
        /// </summary>
        private void RefreshDatabase(TreeNode root) {
            BackgroundIsRunning(true);
            BackgroundCancelRequested(false);

            FillSchemas();

            int imgDatabase = imageList.Images.IndexOfKey("database");

            // Zero means the role or database could not be used, or the database has no schemas,
            // and in both cases the object scan is skipped.
            int totalSchemas = RefreshSchemasForDatabase(root);
            if (totalSchemas > 0) {
                ExpandSchemasInBackground(totalSchemas, root.Text, true);
            }

            // ChangeIconRoot receives the database name and the plain database image index and
            // runs on the UI thread.
            IAsyncResult invokeResult = dbTreeView.BeginInvoke(new MyIconRoot(ChangeIconRoot), new object[] { root.Text, imgDatabase });
            dbTreeView.EndInvoke(invokeResult);

            CloneUserToOriginalTree();
            SaveTreeToDisk();
            SetNothingIsRunning();
        }

        /// <summary>
        /// True when at least one schema node still shows the schemaRefresh image that new schema
        /// nodes are created with.
        /// </summary>
        private bool SchemaRefreshIconExists() {
            int imgSchemaRefresh = imageList.Images.IndexOfKey("schemaRefresh");

            foreach (TreeNode database in dbTreeView.Nodes) {
                foreach (TreeNode schema in database.Nodes) {
                    if (schema.ImageIndex == imgSchemaRefresh) {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Uses its own SnowflakeConnection, so USE ROLE and USE DATABASE change only that session
        /// and not the form's main connection sc. Each schema not yet in listSchemas is inserted on
        /// the UI thread and added to the list, so a repeated name is inserted only once. The
        /// return value is the number of schemas read, even when cancelled.
        /// </summary>
        private int RefreshSchemasForDatabase(TreeNode root) {
            int imgSchemaRefresh = imageList.Images.IndexOfKey("schemaRefresh");

            SnowflakeConnection sc2 = new SnowflakeConnection(myConnectionString.GetConnectionString(myLicenseStatus), globalTimeout);
            // If either switch fails, the extra session is closed and 0 is returned, so the caller
            // does not scan.
            if (!sc2.UseRole(currentRole) || !sc2.UseDatabase(root.Text)) {
                sc2.Disconnect();
                return 0;
            }

            DataTable dtSchemas = sc2.ReadSchemas();

            foreach (DataRow dr in dtSchemas.Rows) {
                string schemaName = dr["NAME"].ToString();

                if (!listSchemas.Contains(root.Name + "." + schemaName)) {
                    SchemaMetadata sm = new SchemaMetadata();
                    string serializedMetadata = sm.Serialize();

                    TreeNode tnSchema = new TreeNode(schemaName, imgSchemaRefresh, imgSchemaRefresh) {
                        Name = schemaName,
                        Tag = ".SCHEMA:" + serializedMetadata,
                        ToolTipText = "Last Update:" + DateTime.MinValue.ToShortDateString(),
                        ContextMenuStrip = contextMenuBranch
                    };

                    IAsyncResult invokeResult1 = dbTreeView.BeginInvoke(new MyDelegateRoot(InsertSchema), new object[] { root.Name, tnSchema });
                    dbTreeView.EndInvoke(invokeResult1);

                    listSchemas.Add(root.Name + "." + schemaName);

                    // Cancellation is checked only after an insertion, so a run of schemas that
                    // already exist is never interrupted.
                    if (BackgroundCancelRequested()) {
                        break;
                    }
                }
            }

            sc2.Disconnect();

            // The removal pass is skipped once a cancel has been requested.
            if (!BackgroundCancelRequested()) {
                RemoveDeletedSchemas(root, dtSchemas);
            }

            return dtSchemas.Rows.Count;
        }

        /// <summary>
        /// Checks the database's schema nodes backwards against the schema list and deletes the
        /// missing ones on the UI thread. Going backwards keeps the next index valid after a
        /// removal.
        /// </summary>
        private bool RemoveDeletedSchemas(TreeNode root, DataTable dtSchemas) {
            bool modified = false;

            try {
                for (int schemaCounter = (dbTreeView.Nodes[root.Name].Nodes.Count - 1); schemaCounter >= 0; schemaCounter--) {
                    TreeNode schemaNode = dbTreeView.Nodes[root.Name].Nodes[schemaCounter];

                    // SHOW SCHEMAS names the schema in NAME, as the insert loop above reads it.
                    if ((dtSchemas.Select("NAME='" + schemaNode.Name.Replace("'", "''") + "'").Length == 0)) {
                        IAsyncResult invokeResult = dbTreeView.BeginInvoke(new MyDelegateSchemaGeneric(DeleteSchema), new object[] { schemaNode });
                        dbTreeView.EndInvoke(invokeResult);
                        modified = true;
                    }
                }
            } catch (Exception) { }

            return modified;
        }

        private void DeleteSchema(TreeNode tn) {
            tn.Remove();
        }

        /// <summary>
        /// For each database, or only the one whose Text equals database when it is given, reads
        /// its altered objects into the shared field dtAlteredObjectSchemas and then scans its
        /// schemas in parallel. The field is set before Parallel.For starts, so all schemas of that
        /// database are scanned while it holds that database's table. The return value is true when
        /// any schema scan reported a change.
        /// </summary>
        private bool ExpandSchemasInBackground(int totalSchemas, string database = "", bool forceRefresh = false) {
            bool schemaModified = false;
            int schemaCounter = 0;

            // At most eight schemas of a database are scanned at the same time.
            ParallelOptions poptions = new ParallelOptions {
                MaxDegreeOfParallelism = 8
            };

            foreach (TreeNode dbNode in dbTreeView.Nodes) {
                if (database == "" || dbNode.Text.Equals(database)) {
                    SetProgressStatus(schemaCounter, totalSchemas, "Discovering modified objects in database " + dbNode.Text);
                    dtAlteredObjectSchemas = sc.ReadAlteredObjectSchemas(dbNode.Text);

                    Parallel.For(0, dbNode.Nodes.Count, poptions, (int ctr, ParallelLoopState state) => {
                        // Incremented with Interlocked because several threads update it, and each
                        // thread passes the value it sees as its progress position.
                        Interlocked.Increment(ref schemaCounter);

                        TreeNode schemaNode = dbNode.Nodes[ctr];
                        if (BackgroundCancelRequested()) {
                            // Stop keeps further iterations from starting; the loop over databases
                            // then ends at the cancel check after Parallel.For.
                            state.Stop();
                        }

                        string serializedMetadata = Utils.GetMetadata(schemaNode.Tag.ToString());
                        SchemaMetadata sm = new SchemaMetadata();
                        sm.Deserialize(serializedMetadata);

                        if (RefreshObjectsForSchema(schemaNode, schemaCounter, totalSchemas)) {
                            // This flag is only ever set to true, never back to false, during the
                            // loop.
                            schemaModified = true;
                        }
                    });

                    if (BackgroundCancelRequested()) {
                        break;
                    }
                }
            }

            return schemaModified;
        }

        /// <summary>
        /// Refreshes one schema: it reads the schema's altered objects, rescans the schema with a
        /// zero progress total, sorts its folders on the UI thread, then clones and saves the tree.
        /// </summary>
        private void RefreshSchema(TreeNode schemaNode) {
            BackgroundIsRunning(true);
            BackgroundCancelRequested(false);

            SetProgressStatus(0, 0, "Discovering modified objects in schema " + schemaNode.Text);
            dtAlteredObjectSchemas = sc.ReadAlteredObjectSchemas(schemaNode.Parent.Text, schemaNode.Text);

            RefreshObjectsForSchema(schemaNode, 0, 0, true);

            IAsyncResult invokeResult = dbTreeView.BeginInvoke(new MyDelegateSchemaGeneric(SortFoldersInTreeSchema), new object[] { schemaNode });
            dbTreeView.EndInvoke(invokeResult);

            CloneUserToOriginalTree();
            SaveTreeToDisk();
            SetNothingIsRunning();
        }

        //Returns true if we added objects in this schema
        private bool RefreshTables(SnowflakeConnection sc2, TreeNode schemaNode) {
            // Reads the schema's tables on the given session and adds a Tables folder and one node
            // per table through the UI thread.
            bool modifiedSomethingInSchema = false;

            int imgFolderClosed = imageList.Images.IndexOfKey("folderClosed");
            int imgFolderOpened = imageList.Images.IndexOfKey("folderOpened");
            int imgTable = imageList.Images.IndexOfKey("table");

            DataTable dt = sc2.ReadTablesForSchema(schemaNode.Text);

            // The folder is created only when at least one table came back, and its metadata
            // records the current time as LastUpdate.
            if (dt.Rows.Count > 0) {
                FolderMetadata fm = new FolderMetadata {
                    LastUpdate = DateTime.Now
                };
                string serializedMetadata = fm.Serialize();

                TreeNode tnFolder = new TreeNode("Tables", imgFolderClosed, imgFolderOpened) {
                    Name = "Tables",
                    Tag = ".TABLES:" + serializedMetadata,
                    ContextMenuStrip = contextMenuBranch
                };

                IAsyncResult invokeResult1 = dbTreeView.BeginInvoke(new MyDelegateSchema(DelegateSchema), new object[] { schemaNode.Parent.Name, schemaNode.Name, tnFolder });
                dbTreeView.EndInvoke(invokeResult1);
            }

            foreach (DataRow dr in dt.Rows) {
                if (BackgroundCancelRequested()) {
                    break;
                }

                // Row count, bytes and retention time are stored in the node tag as serialized
                // metadata.
                TableMetadata tm = new TableMetadata {
                    RowCount = Convert.ToInt64(dr["ROW_COUNT"]),
                    Bytes = Convert.ToInt64(dr["BYTES"]),
                    RetentionTime = Convert.ToInt32(dr["RETENTION_TIME"])
                };

                string serializedMetadata = tm.Serialize();

                // The quoted name is used as both Text and Name, so later lookups by key, such as
                // in SortObjectsInTreeFolders, find the node.
                string strDRtableName = Utils.AddQuotesWhenNeeded(dr["TABLE_NAME"].ToString());

                // Object tags such as "TABLE:" start without a dot, unlike branch tags such as
                // ".SCHEMA:" or ".TABLES:".
                TreeNode tnTable = new TreeNode(strDRtableName, imgTable, imgTable) {
                    Name = strDRtableName,
                    Tag = "TABLE:" + serializedMetadata,
                    ContextMenuStrip = contextMenuTable
                };

                // The node is added by database name, schema name and folder name, not by node
                // reference, and EndInvoke makes this worker wait until it is inserted.
                IAsyncResult invokeResult3 = dbTreeView.BeginInvoke(new MyDelegateFolder(DelegateFolder), new object[] { schemaNode.Parent.Name, schemaNode.Name, "Tables", tnTable });
                dbTreeView.EndInvoke(invokeResult3);

                modifiedSomethingInSchema = true;
            }

            return modifiedSomethingInSchema;
        }

        //Returns true if we added objects in this schema
        private bool RefreshViews(SnowflakeConnection sc2, TreeNode schemaNode) {
            // Follows the same pattern as RefreshTables: a Views folder only when rows exist, then
            // one node per view, added on the UI thread. Views are tagged just "VIEW" with no
            // metadata, take their name from the TABLE_NAME column and share the table context
            // menu.
            bool modifiedSomethingInSchema = false;

            int imgFolderClosed = imageList.Images.IndexOfKey("folderClosed");
            int imgFolderOpened = imageList.Images.IndexOfKey("folderOpened");
            int imgView = imageList.Images.IndexOfKey("view");

            DataTable dt = sc2.ReadViewsForSchema(schemaNode.Text);

            if (dt.Rows.Count > 0) {
                FolderMetadata fm = new FolderMetadata {
                    LastUpdate = DateTime.Now
                };
                string serializedMetadata = fm.Serialize();

                TreeNode tnFolder = new TreeNode("Views", imgFolderClosed, imgFolderOpened) {
                    Name = "Views",
                    Tag = ".VIEWS:" + serializedMetadata,
                    ContextMenuStrip = contextMenuBranch
                };

                IAsyncResult invokeResult1 = dbTreeView.BeginInvoke(new MyDelegateSchema(DelegateSchema), new object[] { schemaNode.Parent.Name, schemaNode.Name, tnFolder });
                dbTreeView.EndInvoke(invokeResult1);
            }

            foreach (DataRow dr in dt.Rows) {
                // A cancel request can leave the folder with only part of its views.
                if (BackgroundCancelRequested()) {
                    break;
                }

                string strDRviewName = Utils.AddQuotesWhenNeeded(dr["TABLE_NAME"].ToString());

                TreeNode tnView = new TreeNode(strDRviewName, imgView, imgView) {
                    Name = strDRviewName,
                    Tag = "VIEW",
                    ContextMenuStrip = contextMenuTable
                };

                IAsyncResult invokeResult3 = dbTreeView.BeginInvoke(new MyDelegateFolder(DelegateFolder), new object[] { schemaNode.Parent.Name, schemaNode.Name, "Views", tnView });
                dbTreeView.EndInvoke(invokeResult3);

                modifiedSomethingInSchema = true;
            }

            return modifiedSomethingInSchema;
        }

        //Returns true if we added objects in this schema
        private bool RefreshProcedures(SnowflakeConnection sc2, TreeNode schemaNode) {
            // Follows the same pattern for procedures, using the procedure context menu and the
            // tag "PROCEDURE".
            int imgFolderClosed = imageList.Images.IndexOfKey("folderClosed");
            int imgFolderOpened = imageList.Images.IndexOfKey("folderOpened");
            int imgProc = imageList.Images.IndexOfKey("proc");

            bool modifiedSomethingInSchema = false;
            DataTable dt = sc2.ReadProceduresForSchema(schemaNode.Text);

            if (dt.Rows.Count > 0) {
                FolderMetadata fm = new FolderMetadata {
                    LastUpdate = DateTime.Now
                };

                string serializedMetadata = fm.Serialize();

                TreeNode tnFolder = new TreeNode("Procedures", imgFolderClosed, imgFolderOpened) {
                    Name = "Procedures",
                    Tag = ".PROCEDURES:" + serializedMetadata,
                    ContextMenuStrip = contextMenuBranch
                };

                IAsyncResult invokeResult1 = dbTreeView.BeginInvoke(new MyDelegateSchema(DelegateSchema), new object[] { schemaNode.Parent.Name, schemaNode.Name, tnFolder });
                dbTreeView.EndInvoke(invokeResult1);
            }

            foreach (DataRow dr in dt.Rows) {
                if (BackgroundCancelRequested()) {
                    break;
                }

                // The argument signature is added to the name, so overloaded procedures with the
                // same name get different keys in the folder.
                string procName = Utils.AddQuotesWhenNeeded(dr["PROCEDURE_NAME"].ToString()) + Utils.GetSignature(dr["ARGUMENT_SIGNATURE"].ToString());

                TreeNode tnProc = new TreeNode(procName, imgProc, imgProc) {
                    Name = procName,
                    Tag = "PROCEDURE",
                    ContextMenuStrip = contextMenuProc
                };

                IAsyncResult invokeResult3 = dbTreeView.BeginInvoke(new MyDelegateFolder(DelegateFolder), new object[] { schemaNode.Parent.Name, schemaNode.Name, "Procedures", tnProc });
                dbTreeView.EndInvoke(invokeResult3);

                // Set after each insertion, so the method returns true as soon as one procedure
                // was added, even if a cancel stopped the loop later.
                modifiedSomethingInSchema = true;
            }

            return modifiedSomethingInSchema;
        }

        #endregion Procedures that manipulate elements
        #endregion Form Events
    }
}
