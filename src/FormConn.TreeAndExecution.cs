/*
 * Keeps a cached tree of databases, schemas, object folders and objects in step with the server,
 * and also handles tree selection, context menus, DDL display and query execution for the
 * connection form. During a schema refresh, RefreshObjectsForSchema runs off the UI thread. It
 * asks IsRefreshNeeded, folder by folder, whether the cache still matches the server's counts and
 * last-altered times. It then wipes the stale folders, opens its own connection and rebuilds them
 * with the Refresh* methods, and every tree edit goes through a BeginInvoke/EndInvoke pair. Folder
 * and schema nodes carry a Tag of the form ".KIND:metadata", whose timestamp is what later
 * freshness checks compare against. buttonExecute_Click runs ExecuteQuery on a task while pumping
 * messages, then shows results, optionally records them in Git and updates auto-refresh.
 */
using LibGit2Sharp;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;



namespace PelnoDor
{
    public partial class FormConn : Form
    {
        /// <summary>
        /// Reads the schema's functions over the given connection and fills a "Functions" folder
        /// under the schema node. It returns true only if at least one function node was added.
        /// With no rows, no folder is created and the result is false. Each BeginInvoke is followed
        /// at once by EndInvoke, so the worker waits for the UI thread. That makes the folder exist
        /// before DelegateFolder looks it up by key to add children.
        /// </summary>
        private bool RefreshFunctions(SnowflakeConnection sc2, TreeNode schemaNode)
        {
            // ImageList.IndexOfKey returns -1 when a key is missing, and the nodes then show no
            // image rather than failing.
            int folderClosed = imageList.Images.IndexOfKey("folderClosed");
            int folderOpened = imageList.Images.IndexOfKey("folderOpened");
            int funcImage = imageList.Images.IndexOfKey("func");
            bool modifiedSomethingInSchema = false;
            DataTable dtFuncs = sc2.ReadFunctionsForSchema(schemaNode.Text);
            if (dtFuncs.Rows.Count > 0)
            {
                FolderMetadata fm = new FolderMetadata();
                // The folder's build time is stored in its Tag metadata, and IsRefreshNeeded
                // compares the server's LAST_ALTERED against it on the next refresh.
                fm.LastUpdate = DateTime.Now;
                string metaData = fm.Serialize();
                TreeNode tnParent = new TreeNode("Functions", folderClosed, folderOpened);
                tnParent.Name = @"Functions";
                // The leading dot marks a folder node; dbTreeView_AfterSelect skips such tags and
                // dbTreeView_NodeMouseClick switches its menu on ".FUNCTIONS".
                tnParent.Tag = ".FUNCTIONS" + ":" + metaData;
                tnParent.ContextMenuStrip = this.contextMenuBranch;
                // Nodes are addressed by Name keys: schemaNode.Parent.Name is the database key and
                // schemaNode.Name the schema key that DelegateSchema resolves.
                IAsyncResult result = dbTreeView.BeginInvoke(new MyDelegateSchema(DelegateSchema), schemaNode.Parent.Name, schemaNode.Name, tnParent);
                dbTreeView.EndInvoke(result);
            }

            foreach (DataRow dr in dtFuncs.Rows)
            {
                // Cancelling stops the loop after the folder already exists, so the folder may
                // hold only some functions, and the result is true if any were added before the
                // break.
                if (BackgroundCancelRequested())
                {
                    break;
                }
                // The node key joins the quoted name with the argument signature, so overloads
                // whose signatures differ get distinct keys under the same folder.
                string functionName = Utils.AddQuotesWhenNeeded((dr["FUNCTION_NAME"]).ToString()) +
                    Utils.GetSignature((dr["ARGUMENT_SIGNATURE"]).ToString());
                TreeNode tnChild = new TreeNode(functionName, funcImage, funcImage);
                tnChild.Name = functionName;
                // A plain "FUNCTION" tag, without a dot, marks a leaf object, which AfterSelect
                // sends to GetDDL as the object type.
                tnChild.Tag = "FUNCTION";
                tnChild.ContextMenuStrip = this.contextMenuProc;
                IAsyncResult result = dbTreeView.BeginInvoke(new MyDelegateFolder(DelegateFolder), schemaNode.Parent.Name, schemaNode.Name, @"Functions", tnChild);
                dbTreeView.EndInvoke(result);
                modifiedSomethingInSchema = true;
            }
            return modifiedSomethingInSchema;
        }

        /// <summary>
        /// Brings one schema's cached folders up to date. It returns true when INFORMATION_SCHEMA
        /// is already cached or nothing is stale, false when the new connection cannot switch role,
        /// database or schema, and otherwise whether any Refresh* call added nodes. On every path
        /// except the connection failure, ChangeIconSchema resets the schema icon to the normal
        /// image and stamps the schema's LastUpdate with today.
        /// </summary>
        private bool RefreshObjectsForSchema(TreeNode schemaNode, int schemaCounter, int totalSchemas, bool showProgressBar = false)
        {
            int schemaRefresh = imageList.Images.IndexOfKey("schemaRefresh");
            int schemaImage = imageList.Images.IndexOfKey("schema");
            IAsyncResult result;
            SnowflakeConnection sc2;
            bool modifiedSomethingInSchema = false;

            // INFORMATION_SCHEMA is loaded only while it has no children; once cached it is never
            // compared with the server again.
            if ((schemaNode.Text.Equals("INFORMATION_SCHEMA")) && (schemaNode.Nodes.Count > 0))
            {
                result = dbTreeView.BeginInvoke(new MyIconSchema(ChangeIconSchema), schemaNode.Parent.Text, schemaNode.Name, schemaImage);
                dbTreeView.EndInvoke(result);
                return true;
            }

            // The TYPE strings "BASE TABLE", "VIEW", "PROC" and "FUNC" must match the TYPE values
            // in dtAlteredObjectSchemas, and the folder names must match the Name keys that the
            // Refresh* methods give their folder nodes.
            bool deleteTables = IsRefreshNeeded(dtAlteredObjectSchemas, schemaNode, "Tables", "BASE TABLE");
            bool deleteViews = IsRefreshNeeded(dtAlteredObjectSchemas, schemaNode, "Views", "VIEW");
            bool deleteProcedures = IsRefreshNeeded(dtAlteredObjectSchemas, schemaNode, "Procedures", "PROC");
            bool deleteFunctions = IsRefreshNeeded(dtAlteredObjectSchemas, schemaNode, "Functions", "FUNC");
            // When all four folders are current, no connection is opened at all; only the schema's
            // icon and timestamp are refreshed.
            if (!deleteTables && !deleteViews & !deleteProcedures && !deleteFunctions)
            {
                result = dbTreeView.BeginInvoke(new MyIconSchema(ChangeIconSchema), schemaNode.Parent.Text, schemaNode.Name, schemaImage);
                dbTreeView.EndInvoke(result);
                return true;
            }

            SetProgressStatus(schemaCounter, totalSchemas, "Caching objects in schema " + schemaNode.Parent.Text + "." + schemaNode.Text);
            // Only the stale folders are removed, on the UI thread, before any reload. The wait on
            // EndInvoke ensures a folder is gone before its replacement is added under the same
            // key; otherwise key lookups could hit the old folder.
            result = dbTreeView.BeginInvoke(new MyDelegateSchemaWipe(DelegateSchemaWipe), schemaNode, deleteTables, deleteViews, deleteProcedures, deleteFunctions);
            dbTreeView.EndInvoke(result);

            // A separate connection is opened per schema and switched to its role, database and
            // schema. If any switch fails the connection is closed and the method returns false,
            // and the wiped folders stay removed.
            sc2 = new SnowflakeConnection(myConnectionString.GetConnectionString(myLicenseStatus), globalTimeout);
            if (!sc2.UseRole(currentRole) || !sc2.UseDatabase(schemaNode.Parent.Text) || !sc2.UseSchema(schemaNode.Text)) { sc2.Disconnect(); return false; }

            // Folders are rebuilt in a fixed order. When showProgressBar is set, each reload
            // reports its own step, 1 to 4 of 4, in place of the per-schema counter set above.
            if (deleteTables)
            {
                if (showProgressBar) { SetProgressStatus(1, 4, "Reading tables"); }
                if (RefreshTables(sc2, schemaNode)) { modifiedSomethingInSchema = true; }
            }
            if (deleteViews)
            {
                if (showProgressBar) { SetProgressStatus(2, 4, "Reading views"); }
                if (RefreshViews(sc2, schemaNode)) { modifiedSomethingInSchema = true; }
            }
            if (deleteProcedures)
            {
                if (showProgressBar) { SetProgressStatus(3, 4, "Reading stored procedures"); }
                if (RefreshProcedures(sc2, schemaNode)) { modifiedSomethingInSchema = true; }
            }
            if (deleteFunctions)
            {
                if (showProgressBar) { SetProgressStatus(4, 4, "Reading functions"); }
                if (RefreshFunctions(sc2, schemaNode)) { modifiedSomethingInSchema = true; }
            }

            // The per-schema connection is closed before the icon update, whatever the Refresh*
            // calls returned.
            sc2.Disconnect();
            result = dbTreeView.BeginInvoke(new MyIconSchema(ChangeIconSchema), schemaNode.Parent.Name, schemaNode.Name, schemaImage);
            dbTreeView.EndInvoke(result);
            return modifiedSomethingInSchema;
        }

        /// <summary>
        /// Decides whether one folder of a schema must be reloaded. An empty alteredSchemas table
        /// forces a reload. If a row exists and the server COUNT differs from the cached child
        /// count, it reloads. With equal non-zero counts, it reloads only if LAST_ALTERED is later
        /// than the folder's LastUpdate. Example: 12 and 12 with LAST_ALTERED 10:05 and LastUpdate
        /// 10:00 gives true; a LastUpdate of 10:10 gives false. Equal zero counts, or a folder
        /// without metadata, give false.
        /// </summary>
        public bool IsRefreshNeeded(DataTable alteredSchemas, TreeNode schemaNode, string folderName, string filter)
        {
            if (alteredSchemas.Rows.Count == 0)
            {
                return true;
            }
            // Single quotes in the schema name are doubled for the DataTable.Select filter syntax,
            // so O'HARA becomes 'O''HARA'. Only the first matching row is read.
            DataRow[] rows = alteredSchemas.Select("SCHEMA ='" + schemaNode.Text.Replace("'", "''") + "' and " +
                "TYPE = '" + filter + "'");
            if (rows.GetLength(0) > 0)
            {
                int remoteObjectCount = Convert.ToInt32(rows[0]["COUNT"]);
                // The folder is found by its Name key, such as "Tables"; a missing folder counts
                // as zero cached objects.
                int cachedObjectCount = schemaNode.Nodes[folderName] != null ? schemaNode.Nodes[folderName].Nodes.Count : 0;
                if (remoteObjectCount != cachedObjectCount)
                {
                    return true;
                }
                if (cachedObjectCount > 0)
                {
                    string metaData = Utils.GetMetadata(schemaNode.Nodes[folderName].Tag.ToString());
                    if (!String.IsNullOrEmpty(metaData))
                    {
                        FolderMetadata fm = new FolderMetadata(metaData);
                        DateTime remoteTableLastAltered = (DateTime)rows[0]["LAST_ALTERED"];
                        return (remoteTableLastAltered > fm.LastUpdate);
                    }
                }
            }
            else if (schemaNode.Nodes[folderName] != null && schemaNode.Nodes[folderName].Nodes.Count > 0)
            {
                // No row means the server holds none of these objects, so the cached ones were dropped.
                return true;
            }
            return false;
        }


        /// <summary>
        /// Inserts a database node among the roots in sorted order. The scan stops at the first
        /// root whose text sorts after the new one under string.CompareTo, which is
        /// culture-sensitive. Example: with roots ALPHA and DELTA, BRAVO stops at DELTA and goes in
        /// at position 1. Any exception is discarded without notice.
        /// </summary>
        public void InsertDatabase(TreeNode tn)
        {
            try
            {
                int position = 0;
                int count = dbTreeView.Nodes.Count;
                for (int k = 0; k < count; k++)
                {
                    if (dbTreeView.Nodes[k].Text.CompareTo(tn.Text) > 0)
                    {
                        break;
                    }
                    position++;
                }
                dbTreeView.Nodes.Insert(position, tn);
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Places a schema node under the database whose Name key is root. INFORMATION_SCHEMA is
        /// always appended at the end. Other schemas are inserted in sorted order, but the scan
        /// also stops at INFORMATION_SCHEMA so that it stays last. Example: with A, C and
        /// INFORMATION_SCHEMA, inserting Z stops at INFORMATION_SCHEMA and lands at position 2.
        /// </summary>
        public void InsertSchema(string root, TreeNode tn)
        {
            try
            {
                if (tn.Text.Equals("INFORMATION_SCHEMA"))
                {
                    dbTreeView.Nodes[root].Nodes.Add(tn);
                }
                else
                {
                    int position = 0;
                    int count = dbTreeView.Nodes[root].Nodes.Count;
                    for (int k = 0; k < count; k++)
                    {
                        TreeNode tnTmp = dbTreeView.Nodes[root].Nodes[k];
                        if (tnTmp.Text.CompareTo(tn.Text) > 0 || tnTmp.Text.Equals("INFORMATION_SCHEMA"))
                        {
                            break;
                        }
                        position++;
                    }
                    dbTreeView.Nodes[root].Nodes.Insert(position, tn);
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Adds a folder under the schema found by the database and schema keys. A missing key
        /// makes the string indexer return null, and the resulting exception is swallowed, so the
        /// folder is simply not added.
        /// </summary>
        public void DelegateSchema(string root, string schema, TreeNode tn)
        {
            try
            {
                dbTreeView.Nodes[root].Nodes[schema].Nodes.Add(tn);
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Removes the folders chosen by IsRefreshNeeded from the schema node. RemoveByKey does
        /// nothing when a folder is absent.
        /// </summary>
        public void DelegateSchemaWipe(TreeNode tn, bool deleteTables, bool deleteViews, bool deleteProcedures, bool deleteFunctions)
        {
            try
            {
                if (deleteTables) { tn.Nodes.RemoveByKey("Tables"); }
                if (deleteViews) { tn.Nodes.RemoveByKey("Views"); }
                if (deleteProcedures) { tn.Nodes.RemoveByKey("Procedures"); }
                if (deleteFunctions) { tn.Nodes.RemoveByKey("Functions"); }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Adds an object node through three key lookups: database, schema, then folder label. The
        /// folder must already exist, which RefreshFunctions ensures by adding it first and
        /// waiting.
        /// </summary>
        public void DelegateFolder(string root, string schema, string label, TreeNode tn)
        {
            try
            {
                dbTreeView.Nodes[root].Nodes[schema].Nodes[label].Nodes.Add(tn);
            }
            catch (Exception) { }
        }



        /// <summary>
        /// Sets both the normal and the selected image, so the icon stays the same when the node is
        /// selected; this method has no try block, so a missing key throws to the caller.
        /// </summary>
        public void ChangeIconRoot(string root, int imageNumber)
        {
            dbTreeView.Nodes[root].ImageIndex = imageNumber;
            dbTreeView.Nodes[root].SelectedImageIndex = imageNumber;
        }

        /// <summary>
        /// Besides setting the icon, it rewrites the schema's Tag metadata with LastUpdate set to
        /// today's date, with no time part, and shows that date in the tooltip. Folder timestamps
        /// use DateTime.Now instead. There is no try block here, so an exception from a missing key
        /// is rethrown to the worker by Control.EndInvoke.
        /// </summary>
        public void ChangeIconSchema(string root, string schema, int imageNumber)
        {
            string metaData = Utils.GetMetadata(dbTreeView.Nodes[root].Nodes[schema].Tag.ToString());
            SchemaMetadata sm = new SchemaMetadata();
            sm.Deserialize(metaData);
            sm.LastUpdate = DateTime.Today;
            metaData = sm.Serialize();

            dbTreeView.Nodes[root].Nodes[schema].ImageIndex = imageNumber;
            dbTreeView.Nodes[root].Nodes[schema].SelectedImageIndex = imageNumber;
            dbTreeView.Nodes[root].Nodes[schema].ToolTipText = "Last Update: " + sm.LastUpdate.ToShortDateString();
            dbTreeView.Nodes[root].Nodes[schema].Tag = ".SCHEMA" + ":" + metaData;
        }




        /// <summary>
        /// Clears the autocomplete menu and its per-database, per-schema and per-object caches. It
        /// then adds one item tagged "DATABASE" for each root node of tvOriginal, with the database
        /// image.
        /// </summary>
        private void ConfigureAutoComplete()
        {
            autoComplete.Items = null;
            schemasForDatabase.Clear();
            objectsForDatabaseSchema.Clear();
            fieldsForObject.Clear();

            int dbImageIndex = imageList.Images.IndexOfKey("database");
            foreach (TreeNode tn in tvOriginal.Nodes)
            {
                AutocompleteMenuNS.AutocompleteItem auto = new AutocompleteMenuNS.AutocompleteItem();
                auto.Text = tn.Text;
                auto.ImageIndex = dbImageIndex;
                auto.Tag = "DATABASE";
                autoComplete.AddItem(auto);
            }
        }

        public void ResizeElements()
        {
        }


        /// <summary>
        /// Fixes the outer split at 300 pixels and the tree split at 65% of its height; a height of
        /// 800 gives 520. The SQL split is aligned to the same value. The canonic distance is kept
        /// for ToggleSplitterDDLWindowForce, and an exception from an out-of-range distance is
        /// ignored.
        /// </summary>
        public void ResizeOnce()
        {
            try
            {
                splitFull.SplitterDistance = 300;
                splitTree.SplitterDistance = Convert.ToInt32(splitTree.Height * 0.65);
                splitSQL.SplitterDistance = splitTree.SplitterDistance;
                splitterDistanceCanonic = Convert.ToInt32(splitTree.Height * 0.65);
                ToggleSplitterDDLWindowForce(splitterHideDDLWindow);
            }
            catch (Exception) { }
        }


        private void FormConn_Resize(object sender, EventArgs e)
        {
            ResizeElements();
        }

        /// <summary>
        /// Shows the selected object's DDL in defBox only when the DDL pane is visible, the node is
        /// not a folder, database or schema (its tag starts with "."), and the data modeler tab is
        /// not active. Objects sit three levels below their database (object, folder, schema,
        /// database), which is where the database and schema names are read from. Any exception is
        /// swallowed.
        /// </summary>
        private void dbTreeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            string metaData = "";

            string extraMetaData = "";
            TableMetadata tm = new TableMetadata();

            string objectName = e.Node.Text;
            string objectType = Utils.RemoveMetadata(e.Node.Tag.ToString());
            try
            {
                if ((!splitterHideDDLWindow)
                    && (!objectType.StartsWith(".")) && (tabControl.SelectedTab != tabDataModeler))
                {
                    string database = e.Node.Parent.Parent.Parent.Text;
                    string schema = e.Node.Parent.Parent.Text;

                    // Objects under INFORMATION_SCHEMA get no DDL lookup, and defBox is left as it
                    // was.
                    if (schema.Equals("INFORMATION_SCHEMA"))
                    {
                        return;
                    }

                    Cursor.Current = Cursors.WaitCursor;
                    defBox.Clear();
                    // Tables get a comment header built from their Tag metadata. The row count is
                    // formatted with thousands separators and the byte size through SizeSuffix
                    // with one decimal. The retention window ends today; for example, a
                    // RetentionTime of 7 shows the date seven days before today as yyyy-MM-dd.
                    if (objectType.Equals("TABLE"))
                    {
                        metaData = Utils.GetMetadata(e.Node.Tag.ToString());
                        tm.Deserialize(metaData);
                        String tbFormattedSize = Utils.SizeSuffix(tm.Bytes, 1);
                        extraMetaData = "-- Dbase : " + database + Environment.NewLine +
                            "-- Schem : " + schema + Environment.NewLine +
                            "-- Rows  : " + tm.RowCount.ToString("N0", american) + Environment.NewLine +
                            "-- Size  : " + tbFormattedSize + Environment.NewLine +
                            "-- Reten : " + tm.RetentionTime.ToString() + " days, since " + DateTime.Today.AddDays(-tm.RetentionTime).ToString("yyyy-MM-dd") +
                            Environment.NewLine + Environment.NewLine;
                    }

                    string errorMessage = "";
                    // GetDDL reports failure through errorMessage rather than an exception, and
                    // the message is then shown as a "--" comment after any table header.
                    string resultDDL = sc.GetDDL(database + "." + schema + "." + objectName, objectType, ref errorMessage);
                    if (!String.IsNullOrWhiteSpace(errorMessage))
                    {
                        defBox.Text = extraMetaData + "-- Error running GET_DDL: " + errorMessage;
                    }
                    else
                    {
                        // Procedure and function DDL passes through
                        // Parser.GetDollarSymbolProcedureOrFunction before display; other types
                        // are shown as returned.
                        if (objectType.Equals("PROCEDURE") || (objectType.Equals("FUNCTION")))
                        {
                            resultDDL = Parser.GetDollarSymbolProcedureOrFunction(resultDDL);
                        }
                        defBox.Text = extraMetaData + resultDDL;
                    }
                    Cursor.Current = Cursors.Default;
                }
            }
            catch (Exception) { }
        }


        /// <summary>
        /// On close, it saves the window state and sets ThisFormIsClosed before asking the MDI
        /// parent to update its connection status. A failed cast or a missing parent is swallowed.
        /// </summary>
        private void FormConn_FormClosed(object sender, FormClosedEventArgs e)
        {
            try
            {
                SaveWindowState();
                ThisFormIsClosed = true;
                ((FormMain)this.MdiParent).SetConnectionStatus();
            }
            catch (Exception) { }
        }

        private void OpenDefinitionSQLTableEmpty_Click(object sender, EventArgs e)
        {
            OpenDDL(true, false);
        }

        /// <summary>
        /// Builds database.schema.object from the selected node's ancestors, so it is meant for
        /// object nodes three levels below a database. The Tag's metadata is stripped so that only
        /// the object type reaches GetDDL.
        /// </summary>
        private void OpenDDL(bool inEmptyWindow, bool forEdition)
        {
            string fullyQualifiedObject = dbTreeView.SelectedNode.Parent.Parent.Parent.Text + "." +
                dbTreeView.SelectedNode.Parent.Parent.Text + "." +
                dbTreeView.SelectedNode.Text;
            String objectType = Utils.RemoveMetadata(dbTreeView.SelectedNode.Tag.ToString());

            OpenDDLForTableOrView(fullyQualifiedObject, objectType, inEmptyWindow, forEdition);

        }

        /// <summary>
        /// Fetches DDL and either opens it in an empty script or appends it to the current one. On
        /// a GET_DDL error it shows a message box and returns before touching the editor or combos.
        /// tokensFQT[0] and [1] are the database and schema taken from the dotted name. With
        /// forEdition set, Parser.GetFullyQualifiedDDLTableOrView receives those two names. The DB
        /// and schema combos are then set to the object's context and the SQL tab is selected.
        /// </summary>
        private void OpenDDLForTableOrView(string fullyQualifiedObject, string tagType, bool inEmptyWindow, bool forEdition)
        {
            Cursor.Current = Cursors.WaitCursor;
            string errorMessage = "";
            string resultDDL = sc.GetDDL(fullyQualifiedObject, tagType, ref errorMessage);
            string[] tokensFQT = fullyQualifiedObject.Split('.');

            if (!String.IsNullOrWhiteSpace(errorMessage))
            {
                Cursor.Current = Cursors.Default;
                MessageBox.Show("Error running GET_DDL: " + errorMessage, "Error");
                return;
            }

            if (forEdition)
            {
                resultDDL = Parser.GetFullyQualifiedDDLTableOrView(resultDDL, tokensFQT[0], tokensFQT[1]);
            }


            if (inEmptyWindow)
            {
                PushSQLToEmptyWindow(resultDDL);
            }
            else
            {
                AddToSQLBox(resultDDL);
            }

            comboDB.Text = tokensFQT[0];
            comboSchema.Text = tokensFQT[1];
            tabControl.SelectTab(tabSQL);
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Writes into this.sqlBox after the empty-window lookup. It then clears the undo buffer,
        /// so undo cannot bring back the blank state.
        /// </summary>
        private void PushSQLToEmptyWindow(string sql)
        {
            FindOrCreateEmptyQueryWindow();
            this.sqlBox.Text = sql;
            this.sqlBox.EmptyUndoBuffer();
        }

        /// <summary>
        /// Reuses the first script whose box is blank or whitespace only. Failing that, it appends
        /// a new SqlScript and shows it by its index, Count - 1.
        /// </summary>
        private void FindOrCreateEmptyQueryWindow()
        {
            int emptyWindow = -1;
            for (int i = 0; i < listSQLs.Count; i++)
            {
                if (String.IsNullOrWhiteSpace(listSQLs[i].sqlBox.Text))
                {
                    emptyWindow = i;
                    break;
                }
            }

            if (emptyWindow >= 0)
            {
                ShowSQL(emptyWindow, false);
            }
            else
            {
                SqlScript sql = new SqlScript();
                listSQLs.Add(sql);
                ShowSQL(listSQLs.Count - 1, false);
            }


        }



        /// <summary>
        /// An empty editor is replaced outright. Otherwise a ";" is added unless the compressed
        /// text already ends with one, and the new text follows a blank line. Example: "select 1"
        /// plus "select 2" gives "select 1;", an empty line, then "select 2".
        /// </summary>
        private void AddToSQLBox(string text)
        {
            if (String.IsNullOrWhiteSpace(this.sqlBox.Text))
            {
                this.sqlBox.Text = text;
            }
            else
            {
                if (!Utils.CompressText(this.sqlBox.Text).EndsWith(";"))
                {
                    this.sqlBox.Text += ";";
                }
                this.sqlBox.Text += Environment.NewLine + Environment.NewLine + text;
            }

        }

        /// <summary>
        /// Puts a "select top 1000" query into an empty script and starts loading the object's
        /// column autocomplete on a background task without waiting for it. It then sets the DB and
        /// schema combos to the object's context and runs the query at once through
        /// buttonExecute_Click.
        /// </summary>
        private void SelectTopSQLTable_Click(object sender, EventArgs e)
        {
            try
            {
                string fullyName = dbTreeView.SelectedNode.Parent.Parent.Parent.Text + "." +
                    dbTreeView.SelectedNode.Parent.Parent.Text + "." +
                    dbTreeView.SelectedNode.Text;

                string sql = "select top 1000 * from " + fullyName + ";";
                PushSQLToEmptyWindow(sql);
                Task task1 = Task.Run(() =>
                {
                    AutoCompleteFieldsForObject(fullyName);
                });

                this.comboDB.Text = dbTreeView.SelectedNode.Parent.Parent.Parent.Text;
                this.comboSchema.Text = dbTreeView.SelectedNode.Parent.Parent.Text;
                this.tabControl.SelectTab(tabSQL);
                buttonExecute_Click(sender, e);
            }
            catch (Exception) { }

        }



        /// <summary>
        /// Selects the node on any mouse button, so menu handlers that read SelectedNode act on the
        /// clicked node. On a right click it shows or hides menu items by the tag type with
        /// metadata removed. Views go through the table branch first and then hide editing, ERD,
        /// clone, dedup and recovery, with the duplicate item relabelled. Only the database and
        /// schema branches show the refresh-branch option.
        /// </summary>
        private void dbTreeView_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            ((TreeView)sender).SelectedNode = e.Node;
            if (e.Button == MouseButtons.Right)
            {
                SchemaMetadata schemaMetadata = new SchemaMetadata();
                string tagType = Utils.RemoveMetadata(e.Node.Tag.ToString());

                switch (tagType)
                {
                    case "VIEW":
                    case "TABLE":
                        this.editData.Visible = true;
                        this.AddObjToERD.Visible = true;
                        this.FindObjDuplicates.Text = "Find duplicate PKs or custom keys";

                        if (tagType.Equals("VIEW"))
                        {
                            this.editData.Visible = false;
                            this.AddObjToERD.Visible = false;
                            this.FindObjDuplicates.Text = "Find duplicate custom keys";
                        }

                        this.buttonClone.Visible = true;
                        this.deduplicateOfPrimaryKeysToolStripMenuItem.Visible = true;
                        this.dedupSeparator.Visible = true;
                        this.dataRecoveryToolStripMenuItem.Visible = true;

                        if (tagType.Equals("VIEW"))
                        {
                            this.buttonClone.Visible = false;
                            this.deduplicateOfPrimaryKeysToolStripMenuItem.Visible = false;
                            this.dedupSeparator.Visible = false;
                            this.dataRecoveryToolStripMenuItem.Visible = false;
                        }


                        break;
                    case ".DATABASE":
                        SetRefreshOptions(true);
                        this.AddToERD.Visible = false;
                        this.FindDuplicates.Visible = false;
                        this.MassiveDeDupePKs.Visible = false;
                        this.actionToolStripMenuItem.Visible = false;
                        this.ScanSeparator.Visible = true;
                        this.ScanDataModel.Visible = true;
                        this.whereusedListToolStripMenuItem.Visible = true;
                        break;
                    case ".SCHEMA":
                        SetRefreshOptions(true);
                        this.AddToERD.Visible = true;
                        this.FindDuplicates.Visible = true;
                        this.MassiveDeDupePKs.Visible = true;
                        this.MassiveObjectComparison.Visible = true;
                        this.actionToolStripMenuItem.Visible = true;
                        this.ScanSeparator.Visible = true;
                        this.ScanDataModel.Visible = true;
                        this.whereusedListToolStripMenuItem.Visible = true;
                        break;
                    case ".TABLES":
                        this.AddToERD.Visible = true;
                        this.FindDuplicates.Visible = true;
                        this.MassiveDeDupePKs.Visible = true;
                        this.MassiveObjectComparison.Visible = true;
                        this.actionToolStripMenuItem.Visible = true;
                        this.ScanSeparator.Visible = false;
                        this.ScanDataModel.Visible = false;
                        this.whereusedListToolStripMenuItem.Visible = false;
                        SetRefreshOptions(false);
                        break;
                    case ".VIEWS":
                    case ".PROCEDURES":
                    case ".FUNCTIONS":
                        this.AddToERD.Visible = false;
                        this.FindDuplicates.Visible = false;
                        this.MassiveDeDupePKs.Visible = false;
                        this.MassiveObjectComparison.Visible = true;
                        this.actionToolStripMenuItem.Visible = true;
                        this.ScanSeparator.Visible = false;
                        this.ScanDataModel.Visible = false;
                        this.whereusedListToolStripMenuItem.Visible = false;
                        SetRefreshOptions(false);


                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// The refresh separator and the refresh item are always shown or hidden together.
        /// </summary>
        private void SetRefreshOptions(bool activate)
        {
            this.RefreshSeparator1.Visible = activate;
            this.RefreshThisBranch.Visible = activate;
        }

        /// <summary>
        /// Runs the selected text, or the whole editor when nothing is selected. The combo values
        /// are copied into locals before the task starts, so the worker reads no controls. The wait
        /// loop sleeps 100 ms and calls Application.DoEvents, which keeps the UI painting and lets
        /// Cancel be clicked. Execute stays disabled during the wait so that DoEvents cannot start
        /// a second run. Afterwards it shows the first result, reports Git tracking and applies
        /// auto-refresh.
        /// </summary>
        private void buttonExecute_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            this.buttonExecute.Enabled = false;
            this.buttonExecuteBuilder.Enabled = false;
            this.buttonCancel.Enabled = true;
            ClearResults();

            string selection = "";
            if (this.sqlBox.SelectedText == "")
            {
                selection = this.sqlBox.Text;
            }
            else
            {
                selection = this.sqlBox.SelectedText;
            }

            string localDB = this.comboDB.Text;
            string localSchema = this.comboSchema.Text;


            Task task1 = Task.Run(() =>
            {
                ExecuteQuery(selection, localDB, localSchema);
            });

            while (!task1.IsCompleted)
            {
                Thread.Sleep(100);
                Application.DoEvents();
                Cursor.Current = Cursors.WaitCursor;
            }

            if (this.listResults.Count > 0)
            {
                ShowResult(0, false);
            }

            Cursor.Current = Cursors.Default;

            if (GitIsTracking)
            {
                // TrackInGit returns how many statements it recorded: 1 gives the singular
                // message, more gives the count, and 0 shows nothing.
                int count = TrackInGit(this.listResults, false);
                if (count == 1)
                {
                    MessageBox.Show("1 statement added to Git Repository.", "Information");
                }
                else if (count > 1)
                {
                    MessageBox.Show(count.ToString() + " statements added to Git Repository.", "Information");
                }
            }

            // Auto-refresh is applied only when the combo text is exactly "On".
            if (this.comboAutoRefresh.Text.Equals("On"))
            {
                AddOrRemoveRefresh(this.listResults);
            }

            this.buttonExecute.Enabled = true;
            this.buttonExecuteBuilder.Enabled = true;
            this.buttonCancel.Enabled = false;
            Cursor.Current = Cursors.Default;
        }


        /// <summary>
        /// Runs on the worker task. A procedure or function creation anywhere in the selection
        /// makes the whole selection run as one statement after confirmation, so
        /// Parser.SplitStatements never sees it. Declining returns without clearing listResults.
        /// Otherwise, each non-blank split statement runs in order, and a failing statement does
        /// not stop the later ones.
        /// </summary>
        private void ExecuteQuery(string selection, string defaultDatabase, string defaultSchema)
        {
            RegexOptions options = RegexOptions.IgnoreCase | RegexOptions.Singleline;
            // Matching is case-insensitive on whole words with single spaces: "CREATE OR REPLACE
            // FUNCTION f()" matches, but "create  procedure" with two spaces does not.
            Regex regex_CE = new Regex(@"\b(create procedure)\b|\b(create or replace procedure)\b|" +
                @"\b(create function)\b|\b(create or replace function)\b", options);
            Match match_CE_Start = regex_CE.Match(selection);
            List<string> statements;
            ResultSet set;

            // The cancel flag is cleared before each run, so a Cancel from an earlier run cannot
            // stop this one.
            sc.cancelRequested = false;
            if (match_CE_Start.Success)
            {
                if (MessageBox.Show("A Stored Procedure or Function creation was detected in the selection. The whole selection will be treated as a single statement. Continue?", "Confirm action", MessageBoxButtons.OKCancel) != DialogResult.OK)
                {
                    return;
                }

                listResults.Clear();

                set = new ResultSet();
                set.query = Utils.CompressText(selection);
                DateTime timeStart = DateTime.Now;
                QueryResult qr = sc.ExecuteQuery(selection);
                set.dt = qr.dt;
                set.recordsAffected = qr.recordsAffected;
                set.exceptionMessage = qr.exceptionMessage;
                // Elapsed seconds are measured by wall clock around the single ExecuteQuery call,
                // so they include the round trip.
                TimeSpan interval = DateTime.Now - timeStart;
                set.seconds = interval.TotalSeconds;
                listResults.Add(set);
                return;
            }


            statements = Parser.SplitStatements(selection);

            listResults.Clear();
            foreach (string statement in statements)
            {
                // Cancellation is checked only between statements; results already collected stay
                // in listResults.
                if (sc.cancelRequested)
                {
                    return;
                }

                set = new ResultSet();
                // Blank statements add no entry, so result indexes shift against statement indexes
                // when blanks are present.
                if (!String.IsNullOrWhiteSpace(statement))
                {
                    set.query = Utils.CompressText(statement);
                    DateTime timeStart = DateTime.Now;
                    QueryResult qr = sc.ExecuteQuery(statement);
                    set.dt = qr.dt;
                    set.recordsAffected = qr.recordsAffected;
                    set.exceptionMessage = qr.exceptionMessage;
                    TimeSpan interval = DateTime.Now - timeStart;
                    set.seconds = interval.TotalSeconds;

                    // Only statements without an error are checked for editing.
                    // Parser.StatementIsSuitableForEdition gets the default database and schema
                    // and outputs the table name, and the statement is marked editable only if
                    // that table also exists in the tree.
                    if (String.IsNullOrEmpty(qr.exceptionMessage))
                    {
                        set.editionQueryIsSuitable = Parser.StatementIsSuitableForEdition(set.query, defaultDatabase, defaultSchema, out set.editionFullyTable);
                        if (set.editionQueryIsSuitable)
                        {
                            set.editionQueryIsSuitable = TableExistsInTree(set.editionFullyTable);
                        }
                    }
                    listResults.Add(set);
                }
            }
        }
    }

}
