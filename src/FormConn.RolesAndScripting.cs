/*
 * Switches the session role, turns tree branches and procedures into SQL placed in an empty SQL
 * tab, feeds schema and object names to the autocomplete list, and saves the window's settings.
 * Tree nodes keep their type in Tag, which Utils.RemoveMetadata reduces to a type name such as
 * ".DATABASE" or ".SCHEMA". Names are then built from a node's ancestors, since the tree nests
 * database, schema, folder and object. The sets schemasForDatabase and objectsForDatabaseSchema
 * persist between autocomplete calls, so each name is added to the list once.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;

namespace PelnoDor
{
    public partial class FormConn : Form
    {
        private void comboRoles_SelectedIndexChanged(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            // currentRole changes only when sc.UseRole reports success; after a failed switch it
            // keeps the previous role while the combo shows the new text.
            if (sc.UseRole(comboRoles.Text))
            {
                currentRole = comboRoles.Text;
            }
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Puts the DDL of the selected database or schema, or of every object in the selected
        /// folder, into an empty SQL tab.
        /// </summary>
        private void ScriptThisBranch_Click(object sender, EventArgs e)
        {
            TreeNode node = dbTreeView.SelectedNode;
            if (node == null)
                return;

            // Any tag other than the two container types is treated as a folder whose children are
            // the objects; a node without children gives an empty list, and an empty script is
            // still pushed.
            string tagType = Utils.RemoveMetadata(node.Tag.ToString());
            List<string[]> objects = new List<string[]>();
            if (tagType.Equals(".DATABASE"))
            {
                objects.Add(new[] { node.Text, "DATABASE" });
            }
            else if (tagType.Equals(".SCHEMA"))
            {
                // A schema is qualified by its database node, e.g. PUBLIC under SALES becomes
                // "SALES.PUBLIC".
                objects.Add(new[] { node.Parent.Text + "." + node.Text, "SCHEMA" });
            }
            else
            {
                foreach (TreeNode child in node.Nodes)
                {
                    // The folder sits under schema and database, so a child ORDERS in a folder
                    // under PUBLIC under SALES becomes "SALES.PUBLIC.ORDERS", scripted with the
                    // child's own type.
                    objects.Add(new[] { node.Parent.Parent.Text + "." + node.Parent.Text + "." + child.Text, Utils.RemoveMetadata(child.Tag.ToString()) });
                }
            }

            Cursor.Current = Cursors.WaitCursor;
            StringBuilder script = new StringBuilder();
            foreach (string[] obj in objects)
            {
                // Reset for each object, so an earlier call's message cannot stop a later one.
                string errorMessage = "";
                string ddl = sc.GetDDL(obj[0], obj[1], ref errorMessage);
                // The first failure ends the whole command, and nothing is pushed, not even the
                // DDL already collected.
                if (!string.IsNullOrWhiteSpace(errorMessage))
                {
                    Cursor.Current = Cursors.Default;
                    MessageBox.Show("Error running GET_DDL: " + errorMessage, "Error");
                    return;
                }
                script.AppendLine(ddl).AppendLine();
            }

            PushSQLToEmptyWindow(script.ToString());
            tabControl.SelectTab(tabSQL);
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Writes a call of the selected procedure into an empty SQL tab, with the argument types
        /// in place of the values.
        /// </summary>
        private void CallSQLProc_Click(object sender, EventArgs e)
        {
            TreeNode node = dbTreeView.SelectedNode;
            // A procedure node sits three levels under its database: folder, then schema, then
            // database.
            string database = node.Parent.Parent.Parent.Text;
            string schema = node.Parent.Parent.Text;

            // Database and schema go through AddQuotesWhenNeeded, while node.Text is appended
            // unchanged.
            PushSQLToEmptyWindow("call " + Utils.AddQuotesWhenNeeded(database) + "." + Utils.AddQuotesWhenNeeded(schema) + "." + node.Text + ";");
            comboDB.Text = database;
            comboSchema.Text = schema;
            tabControl.SelectTab(tabSQL);
        }

        /// <summary>
        /// Adds the schemas of the database and the objects of the schema, as the cached tree holds
        /// them, to the autocomplete list.
        /// </summary>
        private void AutoCompleteSchemasAndObjects(string database, string schema)
        {
            // tvOriginal is looked up by node key, so a database that is not in the cached tree
            // adds nothing.
            TreeNode dbNode = tvOriginal.Nodes[database];
            if (dbNode == null)
                return;

            int schemaImageIndex = imageList.Images.IndexOfKey("schema");
            foreach (TreeNode schemaNode in dbNode.Nodes)
            {
                // The key includes the database, so a schema name in two databases is added once
                // for each; a repeated call finds every key already present and adds nothing.
                if (schemasForDatabase.Contains(database + "." + schemaNode.Text))
                    continue;
                schemasForDatabase.Add(database + "." + schemaNode.Text);
                AddAutoCompleteItem(schemaNode.Text, schemaImageIndex, "SCHEMA");
            }

            // Objects come only from the given schema, two levels down: schema, folder, object.
            TreeNode schemaOfObjects = dbNode.Nodes[schema];
            if (schemaOfObjects == null)
                return;
            foreach (TreeNode folder in schemaOfObjects.Nodes)
            {
                foreach (TreeNode obj in folder.Nodes)
                {
                    string objectType = Utils.RemoveMetadata(obj.Tag.ToString());
                    if (objectsForDatabaseSchema.Contains(database + "." + schema + "." + obj.Text))
                        continue;
                    objectsForDatabaseSchema.Add(database + "." + schema + "." + obj.Text);
                    // The object keeps its tree icon and its type as the item tag.
                    AddAutoCompleteItem(obj.Text, obj.ImageIndex, objectType);
                }
            }
        }

        private void AddAutoCompleteItem(string text, int imageIndex, string tag)
        {
            AutocompleteMenuNS.AutocompleteItem auto = new AutocompleteMenuNS.AutocompleteItem();
            auto.Text = text;
            auto.ImageIndex = imageIndex;
            auto.Tag = tag;
            autoComplete.AddItem(auto);
        }

        /// <summary>
        /// Keeps the SQL tabs for the next run and writes back the settings the window reads at
        /// load.
        /// </summary>
        private void SaveWindowState()
        {
            // The SQL tabs are stored under the account derived from the server, together with
            // showingSQL.
            Session.SaveSqlScripts(listSQLs, Utils.GetAccountFromServer(myConnectionString.Server), showingSQL);

            Config.SetString("LastDatabase", comboDB.Text);
            Config.SetString("LastSchema", comboSchema.Text);
            Config.SetString("QueryTimeout", comboTimeout.Text);
            Config.SetString("BuilderLink", comboMatch.Text);
            Config.SetString("AutoRefreshSchemas", comboAutoRefresh.Text);
            // Stored as a boolean that is true only when the combo text is exactly
            // "ACCOUNT_USAGE"; any other choice is saved as false.
            Config.SetBoolean("HistoryFromAccountUsage", comboQueryHistorySource.Text.Equals("ACCOUNT_USAGE"));
            Config.SetBoolean("HistoryWarehouseCredits", checkWarehouseCosts.Checked);
            Config.SetBoolean("HistoryConvertBytes", checkConvertBytes.Checked);
            Config.SetBoolean("HistoryConvertRows", checkConvertRows.Checked);
            Config.SetBoolean("HistoryConvertTime", checkConvertTime.Checked);
            Config.SetString("HistoryPrefilterEndDate", comboHistoryDate.Text);
            Config.SetString("HistoryPrefilterLimit", comboHistoryPrefilterLimit.Text);
            // Written only when the text parses as an integer; otherwise the value stored earlier
            // stays.
            int lineageDepth;
            if (int.TryParse(comboLineageDepth.Text, out lineageDepth))
                Config.SetInt32("LineageDepth", lineageDepth);
            Config.SetBoolean("LineageToggleLayout", toggleLineageLayout);
            Config.SetBoolean("LineageFromAccountUsage", comboLineageQueryHistory.Text.Equals("ACCOUNT_USAGE"));
            Config.SetBoolean("DDLWindowHide", splitterHideDDLWindow);
            Config.SetString("AnalysisDistinctLimit", comboDataDistinctLimit.Text);
        }
    }
}
