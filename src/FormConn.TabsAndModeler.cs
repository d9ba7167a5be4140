/*
 * Handles the query builder, ERD and lineage diagrams of the form, along with tab switching and
 * the collapsing of its split panes. Builder and ERD handlers first take the zoom-scaled help
 * shape out of its diagram. They then build SQL with QueryBuilder, load or save JSON files, or add
 * tables through ErdBuilder. Context-menu actions find their target by converting the shared
 * lastClickedPoint into document coordinates. Drag-and-drop into the ERD relies on dragTag to
 * decide what is being dropped. Splitter positions are saved when the data modeler tab is entered
 * and restored when it is left, using lastTab. currentFileDiagram and currentFileERD, together
 * with each diagram's Dirty flag, decide when to prompt for saving.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;
using System.IO;
using MindFusion.Diagramming;
using MindFusion.Diagramming.Export;
using MindFusion.Diagramming.WinForms;
using MindFusion.Drawing;
using MindFusion.Diagramming.Layout;
using ScintillaNET;
using System.Drawing;
using AutocompleteMenuNS;
using System.Collections.Generic;
using SolidBrush = MindFusion.Drawing.SolidBrush;
using Pen = MindFusion.Drawing.Pen;

namespace PelnoDor
{
    public partial class FormConn : Form
    {
        // QUERY BUILDER

        private void removeAllAggregates_Click(object sender, EventArgs e)
        {
            // lastClickedPoint is handled as a screen point. It is converted to view client
            // coordinates, then to document coordinates, to find the node under the context-menu
            // click.
            var point = diagramView.PointToClient(lastClickedPoint);
            var docPoint = diagramView.ClientToDoc(point);
            var node = diagramControl.GetNodeAt(docPoint);
            // A click on empty space finds no node, so there is nothing to change.
            if (node == null)
                return;
            var table = (TableNode)node;
            // The table node's Tag holds serialized table metadata, read here only for the
            // qualified name shown in the prompt.
            TableNodeMetadata tableNodeMetadata = new TableNodeMetadata(table.Tag.ToString());
            var confirm = MessageBox.Show("Remove all aggregate functions from table " + tableNodeMetadata.FullyQualifiedName + "?", "Confirm action", MessageBoxButtons.YesNo);
            if (confirm != DialogResult.Yes) return;
            // Every row keeps its own serialized QueryColMetadata in the Tag of its column-0 cell.
            // Each is deserialized, stripped of its aggregate and written back. Text colour and
            // icon are refreshed to match, so a 3-row table updates cells [0,0], [0,1] and [0,2].
            for (int i = 0; i < table.Rows.Count; i++)
            {
                QueryColMetadata qm = new QueryColMetadata(table[0, i].Tag.ToString());
                qm.RemoveAggregate();
                table[0, i].Tag = qm.Serialize();
                table[0, i].TextBrush = qm.GetTextColor();
                table[0, i].Image = qm.GetImage(imageList);
            }
        }

        private void buttonExportSQL_Click(object sender, EventArgs e)
        {
            // The help shape is removed first so it is not part of the diagram handed to
            // QueryBuilder.
            RemoveDiagramInfo();
            string query = "";
            string errors = "";
            var builder = new QueryBuilder(diagramControl);
            // BuildQuery reports through its ref arguments: query is filled on success, and errors
            // explains a false result.
            if (!builder.BuildQuery(ref query, ref errors))
            {
                MessageBox.Show(errors, "Error");
                return;
            }
            FormShowSQL formShowSQL = new FormShowSQL(query, "", "");
            formShowSQL.StartPosition = FormStartPosition.CenterParent;
            formShowSQL.ShowDialog();
        }

        private void buttonOpenBuilder_Click(object sender, EventArgs e)
        {
            RemoveDiagramInfo();
            try
            {
                // The start folder comes from Utils.GetPath, given the current diagram file, the
                // stored "diagramPath" setting and the downloads folder.
                openScript.InitialDirectory = Utils.GetPath(currentFileDiagram, "diagramPath", ApiUtils.GetDownloadFolderPath());
                openScript.Filter = "Query Builder files (*.qbr)|*.qbr";
                openScript.FileName = "";
                openScript.DefaultExt = "qbr";
                DialogResult dr = openScript.ShowDialog();
                // A cancelled dialog or empty file name leaves the current diagram as it is.
                if (dr != DialogResult.OK || openScript.FileName.Equals(""))
                {
                    return;
                }
                // The save prompt appears only for a diagram that has a file name and unsaved
                // changes. An unnamed, edited diagram is replaced without asking.
                if ((!string.IsNullOrWhiteSpace(currentFileDiagram)) && (diagramControl.Dirty))
                {
                    dr = MessageBox.Show("File was changed. Save the previous file before opening the new one?", "Confirm action", MessageBoxButtons.YesNoCancel);
                    if (dr == DialogResult.Cancel) return;
                    // Yes saves before loading, No discards the changes, and Cancel stops before
                    // anything is read.
                    if (dr == DialogResult.Yes)
                    {
                        SaveDiagram(true);
                    }
                }
                Cursor.Current = Cursors.WaitCursor;
                // A load failure is reported; the previous file name and title are kept.
                try
                {
                    string json = File.ReadAllText(openScript.FileName);
                    diagramControl.LoadFromJson(json);
                    // Styling is reapplied after loading, with the export flag false.
                    DiagUtils.ConfigureDarkDiagram(diagramControl, DiagUtils.DiagType.Builder, false);
                    // The file name and the stored folder change only after the JSON has loaded,
                    // so a failed read leaves both as they were.
                    currentFileDiagram = openScript.FileName;
                    Config.SetString("diagramPath", Path.GetDirectoryName(currentFileDiagram));
                    // Dirty is cleared after loading and styling so the newly opened file does not
                    // count as changed.
                    diagramControl.Dirty = false;
                    RefreshTitle();
                } catch (Exception ex)
                {
                    MessageBox.Show("Error opening file " + openScript.FileName + Environment.NewLine + ex.Message, "Error");
                }
                // The cursor is reset whether the load succeeded or was reported as failing.
                Cursor.Current = Cursors.Default;
            } catch (Exception)
            {
                // ignore
            }
        }

        private void buttonSaveBuilder_Click(object sender, EventArgs e)
        {
            RemoveDiagramInfo();
            // The help shape is removed before saving so it is not written into the file.
            SaveDiagram(false);
        }

        private void tabControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            RefreshTitle();
            // AcceptButton is cleared on every tab change. Only the history tab sets one again, so
            // Enter runs a query only there.
            this.AcceptButton = null;
            // WinForms throws when a SplitterDistance falls outside the range its panels allow.
            // Such failures are swallowed so the tab change completes and lastTab is still
            // updated.
            try
            {
                if (tabControl.SelectedTab == tabDataModeler)
                {
                    // On entering the modeler, both current positions are remembered. Each
                    // splitter is then pushed to its control's full height to give the modeler the
                    // space.
                    splitterDistanceTree = splitTree.SplitterDistance;
                    splitterDistanceSQL = splitSQL.SplitterDistance;
                    splitTree.SplitterDistance = splitTree.Height;
                    splitSQL.SplitterDistance = splitSQL.Height;
                } else if ((tabControl.SelectedTab == tabHistory))
                {
                    AcceptButton = buttonExecuteQueryHistory;
                }
                else
                    {
                    // Positions are restored only when the tab being left is the modeler, which
                    // lastTab records.
                    if (lastTab == tabDataModeler)
                    {
                        splitTree.SplitterDistance = splitterDistanceTree;
                        splitSQL.SplitterDistance = splitterDistanceSQL;
                    }
                } 
            } catch (Exception)
            {
                // ignore
            }
            // lastTab is updated last so the next change knows which tab is being left.
            lastTab = tabControl.SelectedTab;
        }

        private void ToggleSplitterDDLWindow()
        {
            // The field keeps the new state so the next call reverses it.
            splitterHideDDLWindow = !splitterHideDDLWindow;
            ToggleSplitterDDLWindowForce(splitterHideDDLWindow);
        }

        /// <summary>
        /// The parameter hides the field of the same name. The requested state is applied without
        /// touching the field, so callers can force a state. Hidden means a distance equal to the
        /// control height, for example 600 on a 600-high split. Shown means
        /// splitterDistanceCanonic. splitterDistanceTree is overwritten either way, which changes
        /// what a later tab switch restores.
        /// </summary>
        private void ToggleSplitterDDLWindowForce(bool splitterHideDDLWindow)
        {
            try
            {
                if (splitterHideDDLWindow)
                    splitterDistanceTree = splitTree.Height;
                else
                    splitterDistanceTree = splitterDistanceCanonic;
                splitTree.SplitterDistance = splitterDistanceTree;
            } catch (Exception)
            {
                // ignore
            }
        }

        private void ToggleSplitterResultsDistance()
        {
            splitterHideResults = !splitterHideResults;
            ToggleSplitterResultsDistanceForce(splitterHideResults);
        }

        /// <summary>
        /// Works like ToggleSplitterDDLWindowForce for the results split: full height hides,
        /// splitterDistanceCanonic shows, and splitterDistanceSQL is overwritten.
        /// </summary>
        private void ToggleSplitterResultsDistanceForce(bool splitterHideResults)
        {
            try
            {
                if (splitterHideResults)
                    splitterDistanceSQL = splitSQL.Height;
                else
                    splitterDistanceSQL = splitterDistanceCanonic;
                splitSQL.SplitterDistance = splitterDistanceSQL;
            }
            catch (Exception)
            {
                // ignore
            }
        }

        private void RemoveDiagramInfo()
        {
            // Dirty is captured and restored so removing the help shape never changes the saved or
            // unsaved state, whatever Remove does to it.
            var prevDirty = diagramControl.Dirty;
            diagramControl.Nodes.Remove(shapeInfo);
            diagramControl.Dirty = prevDirty;
        }

        private void RemoveLineageInfo()
        {
            // Same Dirty-preserving removal as RemoveDiagramInfo, applied to the lineage diagram.
            var prevDirty = diagramLineage.Dirty;
            diagramLineage.Nodes.Remove(shapeInfoLineage);
            diagramLineage.Dirty = prevDirty;
        }

        private void RemoveERDInfo()
        {
            // Same Dirty-preserving removal, applied to the ERD diagram.
            var prevDirty = diagramERD.Dirty;
            diagramERD.Nodes.Remove(shapeInfoERD);
            diagramERD.Dirty = prevDirty;
        }

        private void ShowDiagramInfo()
        {
            var prevDirty = diagramControl.Dirty;
            // The shape is anchored 40 pixels in from the view's top-left corner, converted to
            // document coordinates.
            var point = new Point(40, 40);
            var dPoint = diagramView.ClientToDoc(point);
            // A scale of 75 / ZoomFactor keeps the on-screen size fixed at any zoom. At zoom 75
            // the scale is 1, giving 100×90 document units and a 12-point font. At zoom 150 it is
            // 0.5, giving 50×45 and 6.
            var scale = 75f / diagramView.ZoomFactor;
            var w = Convert.ToInt32(100d * scale);
            var h = Convert.ToInt32(90d * scale);
            var f = Convert.ToInt32(12d * scale);
            shapeInfo = diagramControl.Factory.CreateShapeNode(new RectangleF(dPoint.X, dPoint.Y, w, h), Shape.FromId("Arrow7"));
            diagramControl.Nodes.Add(shapeInfo);
            // The shape is moved to the top of the z-order so it covers any nodes already present.
            shapeInfo.ZTop(false);
            shapeInfo.PolygonalTextLayout = true;
            shapeInfo.Text = "- Drag & Drop Tables and Views from the tree on the left into this area.\r\n\r\n" +
                                "- Link the fields from one object to the other in the desired Join direction.\r\n\r\n" +
                                "- Double-click on fields to add them to the report.\r\n\r\n" +
                                "- Right-click to add or remove filters and for additional options.\r\n\r\n" +
                                "- Use Alt+Click to reposition the diagram. Use Ctrl+Click to select multiple items."; ;
            // The "INFO" tag sets the help shape apart from table nodes, whose Tag holds
            // serialized metadata.
            shapeInfo.Tag = "INFO";
            // The form's font name, style and unit are kept; only the size follows the zoom scale.
            shapeInfo.Font = new Font(Font.Name, f, Font.Style, Font.Unit);
            if (FormMain.darkMode)
            {
                shapeInfo.Brush = new SolidBrush(ColorTranslator.FromHtml("#343754"));
                shapeInfo.TextBrush = new SolidBrush(ColorTranslator.FromHtml("#eeeeee"));
            } else
            {
                shapeInfo.Brush = new SolidBrush(Color.Linen);
                shapeInfo.TextBrush = new SolidBrush(Color.Black);
            }
            // Restoring Dirty keeps the added help shape from counting as an edit.
            diagramControl.Dirty = prevDirty;
        }

        private void ShowERDInfo()
        {
            var prevDirty = diagramERD.Dirty;
            var point = new Point(40, 40);
            var dPoint = diagramViewERD.ClientToDoc(point);
            // Same zoom-relative sizing as the builder help: scale 1 at zoom 75 gives 100×90 units
            // and a 12-point font.
            var scale = 75f / diagramViewERD.ZoomFactor;
            var w = Convert.ToInt32(100d * scale);
            var h = Convert.ToInt32(90d * scale);
            var f = Convert.ToInt32(12d * scale);
            shapeInfoERD = diagramERD.Factory.CreateShapeNode(new RectangleF(dPoint.X, dPoint.Y, w, h), Shape.FromId("Arrow7"));
            diagramERD.Nodes.Add(shapeInfoERD);
            shapeInfoERD.ZTop(false);
            shapeInfoERD.PolygonalTextLayout = true;
            shapeInfoERD.Text = "- Right-click on an empty spot to start creating tables.\r\n\r\n" +               
                                "- Drag & Drop a schema to import all of its tables into the Data Modeler / ERD.\r\n\r\n" +
                                "- Drag & Drop a table to import that table and the tables that are referenced by it.\r\n\r\n" +
                                "- Use the layout buttons to rearrange the diagram layout.\r\n\r\n" +
                                "- Right-click on a table for additional options.\r\n\r\n" +
                                "- Use Alt+Click to reposition the diagram. Use Ctrl+Click to select multiple items.";
            shapeInfoERD.Tag = "INFO";
            shapeInfoERD.Font = new Font(Font.Name, f, Font.Style, Font.Unit);
            if (FormMain.darkMode)
            {
                shapeInfoERD.Brush = new SolidBrush(ColorTranslator.FromHtml("#343754"));
                shapeInfoERD.TextBrush = new SolidBrush(ColorTranslator.FromHtml("#eeeeee"));
            }
            else
            {
                shapeInfoERD.Brush = new SolidBrush(Color.Linen);
                shapeInfoERD.TextBrush = new SolidBrush(Color.Black);
            }
            // Dirty is restored so showing the help does not mark the ERD as changed.
            diagramERD.Dirty = prevDirty;
        }

        private void ShowLineageInfo()
        {
            var prevDirty = diagramLineage.Dirty;
            var point = new Point(40, 40);
            var dPoint = diagramViewLineage.ClientToDoc(point);
            // Same zoom-relative sizing as the other help shapes, based on the lineage view's
            // zoom.
            var scale = 75f / diagramViewLineage.ZoomFactor;
            var w = Convert.ToInt32(100d * scale);
            var h = Convert.ToInt32(90d * scale);
            var f = Convert.ToInt32(12d * scale);
            shapeInfoLineage = diagramLineage.Factory.CreateShapeNode(new RectangleF(dPoint.X, dPoint.Y, w, h), Shape.FromId("Arrow7"));
            shapeInfoLineage.ZTop(false);
            shapeInfoLineage.PolygonalTextLayout = true;
            shapeInfoLineage.Text = "- Drag & Drop a table or view to start the data lineage analysis for the object.\r\n\r\n" +
                                "- Double-click on an object to show the DDL or INSERT statement.\r\n\r\n" +
                                "- Right-click on an object to retrieve a data sample or to run a new data lineage starting from that object.\r\n\r\n" +
                                "- Use Alt+Click to reposition the diagram.";
            shapeInfoLineage.Tag = "INFO";
            shapeInfoLineage.Font = new Font(Font.Name, f, Font.Style, Font.Unit);
            if (FormMain.darkMode)
            {
                shapeInfoLineage.Brush = new SolidBrush(ColorTranslator.FromHtml("#343754"));
                shapeInfoLineage.TextBrush = new SolidBrush(ColorTranslator.FromHtml("#eeeeee"));
            }
            else
            {
                shapeInfoLineage.Brush = new SolidBrush(Color.Linen);
                shapeInfoLineage.TextBrush = new SolidBrush(Color.Black);
            }
            // Dirty is restored so creating the help shape does not mark the lineage diagram as
            // changed.
            diagramLineage.Dirty = prevDirty;
        }


        private void buttonMoveScriptToSQL_Click(object sender, EventArgs e)
        {
            // The help shape is taken out before building, as in the export handler.
            RemoveDiagramInfo();
            string query = "";
            string errors = "";
            var builder = new QueryBuilder(diagramControl);
            if (!builder.BuildQuery(ref query, ref errors))
            {
                MessageBox.Show(errors, "Error");
                return;
            }
            // The built SQL goes into an empty SQL window, and the SQL tab is selected only after
            // a successful build.
            PushSQLToEmptyWindow(query);
            tabControl.SelectTab(tabSQL);
        }

        private void setInnerJoin_Click(object sender, EventArgs e)
        {
            // Inner and outer joins share SetOuterJoin, separated only by its flag.
            SetOuterJoin(false);
        }

        private void setOuterJoin_Click(object sender, EventArgs e)
        {
            SetOuterJoin(true);
        }

        private void builderDeleteOutgoing_Click(object sender, EventArgs e)
        {
            var point = diagramView.PointToClient(lastClickedPoint);
            // The context-menu click is converted from screen to document coordinates to find the
            // node whose outgoing links are deleted.
            var docPoint = diagramView.ClientToDoc(point);
            var builder = new QueryBuilder(diagramControl);
            builder.DeleteOutgoingLinks(docPoint, imageList);
        }

        private void increaseTableSize_Click(object sender, EventArgs e)
        {
            // The table resized is the one under the last right-click, found by DiagUtils from
            // lastClickedPoint.
            DiagUtils.IncreaseTableHeight(diagramView, diagramControl, lastClickedPoint);
        }

        private void decreaseTableHeight_Click(object sender, EventArgs e)
        {
            DiagUtils.DecreaseTableHeight(diagramView, diagramControl, lastClickedPoint);
        }

        private void sqlBox_KeyUp(object sender, KeyEventArgs e)
        {
        }

        private void comboWarehouses_SelectedIndexChanged(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            // Switches sc to the warehouse named in the combo, showing a wait cursor during the
            // call.
            sc.UseWarehouse(comboWarehouses.Text);
            Cursor.Current = Cursors.Default;
        }

        private void diagramControl_LinkCreating(object sender, LinkValidationEventArgs e)
        {
            // While the help shape is still attached to the diagram (Parent set), new links are
            // refused, both as a validation result and as a drag.
            if ((shapeInfo != null) && (shapeInfo.Parent != null))
            {
                e.Cancel = true;
                e.CancelDrag();
            }
        }

        private void buttonFavorites_Click(object sender, EventArgs e)
        {
            // Databases are refreshed first so the combo is refilled from the updated list.
            RefreshDatabases(false, true);
            FillComboDatabases();
        }

        // ERD BUIDLER

        private void diagramViewERD_DragEnter(object sender, DragEventArgs e)
        {
            // dragTag describes the tree item being dragged. Anything other than a table, schema
            // or tables folder returns with the effect left unset, so the drop is refused. The
            // help shape is removed only for accepted drags.
            if ((!dragTag.Equals("TABLE")) && (!dragTag.Equals(".SCHEMA")) && (!dragTag.Equals(".TABLES")))
                return;
            RemoveERDInfo();
            if (e.Data.GetDataPresent(DataFormats.Text))
            {
                e.Effect = DragDropEffects.Move;
            }
        }

        private void diagramViewERD_DragDrop(object sender, DragEventArgs e)
        {
            if (dragTag.Equals("VIEW"))
                return;
            // The drop point is taken from the current cursor position in screen coordinates, then
            // converted to document coordinates.
            var point = diagramViewERD.PointToClient(new Point(Cursor.Position.X, Cursor.Position.Y));
            var docPoint = diagramViewERD.ClientToDoc(point);
            string itemText = (string)e.Data.GetData(DataFormats.Text);
            AddTableOrSchemaToERD(itemText, dragTag, docPoint);
        }

        private void AddTableOrSchemaToERD(string obj, string tag, PointF docPoint)
        {
            // "VIEW" gives the object type "View"; any other tag gives "Table".
            string type = tag.Equals("VIEW") ? "View" : "Table";
            ErdBuilder erd = new ErdBuilder(diagramERD);
            var err = "";
            Cursor.Current = Cursors.WaitCursor;
            // obj is a dotted name whose first two parts are the database and schema. The combos
            // are set from them before anything is added.
            var arr = obj.Split('.');
            comboDB.Text = arr[0];
            comboSchema.Text = arr[1];
            if (tag.Equals("TABLE"))
            {
                // A table already on the ERD is skipped. This return happens before relationships
                // and layout run and before the cursor is reset.
                if (DiagUtils.DiagramContainsObject(diagramERD, obj, null))
                    return;
                erd.AddERDTable(sc, Font, imageList, docPoint, obj, type, ref err, false, 0f, null);
                if (!string.IsNullOrWhiteSpace(err))
                {
                    MessageBox.Show("Error running GET_DDL: " + err, "Error");
                }
            } else if ((tag.Equals(".SCHEMA") || tag.Equals(".TABLES")))
            {
                int j = 0;
                // For a schema drop, the tables are read from the schema's "Tables" folder in the
                // tree, found by node key. Only tables listed there are imported.
                int count = dbTreeView.Nodes[arr[0]].Nodes[arr[1]].Nodes["Tables"].GetNodeCount(false);
                foreach (TreeNode node in dbTreeView.Nodes[arr[0]].Nodes[arr[1]].Nodes["Tables"].Nodes)
                {
                    Cursor.Current = Cursors.WaitCursor;
                    // The name is rebuilt from the tree: the table node's parent is "Tables", then
                    // the schema, then the database. This gives "DB.SCHEMA.TABLE".
                    string objTable = node.Parent.Parent.Parent.Text + "." + node.Parent.Parent.Text + "." + node.Text; ;
                    // A false result from SetProgressStatus stops the import. DoEvents lets the
                    // progress display repaint between tables.
                    var prog = SetProgressStatus(j, count, "Reading " + objTable);
                    Application.DoEvents();
                    if (!prog)
                    {
                        break;
                    }
                    int m;
                    // Tables are laid out four per row, 150 units apart. For j = 6, k = 1 and m =
                    // 2, so the table goes to (X + 300, Y + 150).
                    int k = Math.DivRem(j, 4, out m);
                    erd.AddERDTable(sc, Font, imageList, new PointF(docPoint.X + (m * 150), docPoint.Y + (k * 150)), objTable, "Table", ref err, true, 0f, null);
                    // err is shared across the loop, so the first GET_DDL error is shown and ends
                    // the import.
                    if (!string.IsNullOrWhiteSpace(err))
                    {
                        MessageBox.Show("Error running GET_DDL: " + err, "Error");
                        break;
                    }
                    j = j + 1;
                }
                // Passing 0, 0 and an empty text clears the progress display once the loop ends.
                SetProgressStatus(0, 0, "");
            }
            // Relationships are created only after every table has been added, and layout then
            // runs on the completed diagram.
            erd.CreateERDRelationShips();
            erd.ApplyERDLayout(toggleERDLayout);
            Cursor.Current = Cursors.Default;
        }

        private void diagramERD_NodeCreating(object sender, NodeValidationEventArgs e)
        {
            // Any node the user tries to draw on the ERD is cancelled. Tables reach it only
            // through the code paths above.
            e.Cancel = true;
            e.CancelDrag();
        }

        /// <summary>
        /// Styles each new ERD link with a straight-line head, then validates it. An invalid link
        /// is removed by ValidateLink and reported; a valid one is removed again unless the
        /// details dialog is confirmed with OK.
        /// </summary>
        private void diagramERD_LinkCreated(object sender, LinkEventArgs e)
        {
            // The head is a single horizontal line across the shape's 0–100 box, from (13,75) to
            // (87,75), used as the arrowhead.
            Shape line = new Shape(null, new ElementTemplate[] { new LineTemplate(13, 75, 87, 75) }, null, System.Drawing.Drawing2D.FillMode.Alternate, "Line");
            line.IsArrowhead = true;
            e.Link.HeadShape = line;
            e.Link.BaseBrush = new SolidBrush(Color.White);
            if (FormMain.darkMode)
            {
                e.Link.HeadPen = new Pen(Color.LightBlue);
                e.Link.Pen = new Pen(Color.LightBlue);
            } else
            {
                e.Link.HeadPen = new Pen(Color.Blue);
                e.Link.Pen = new Pen(Color.Blue);
            }
           
            var err = "";
            // Both ends are read as TableNodes to pass to the details dialog after validation.
            TableNode originNode = ((TableNode)e.Link.Origin);
            TableNode destinationNode = ((TableNode)e.Link.Destination);
            if (!ErdBuilder.ValidateLink(diagramERD, e.Link, ref err))
            {
                System.Windows.Forms.MessageBox.Show(err, "Error");
                return;
            }
            FormERDLinkDetails p = new FormERDLinkDetails(originNode, destinationNode);
            p.StartPosition = FormStartPosition.CenterParent;
            p.ShowDialog();
            // Any result other than OK, including closing the dialog, removes the new link.
            if (p.DialogResult != DialogResult.OK)
                diagramERD.Links.Remove(e.Link);
            return;
        }

        private void diagramERD_LinkCreating(object sender, LinkValidationEventArgs e)
        {
        }

        private void buttonNewERD_Click(object sender, EventArgs e)
        {
            RemoveERDInfo();
            DialogResult dr;
            // A named ERD with changes asks whether to save. Yes saves, No discards, and Cancel
            // keeps everything.
            if ((!string.IsNullOrWhiteSpace(currentFileERD)) && (diagramERD.Dirty))
            {
                dr = MessageBox.Show("Entity-Relationship Diagram was changed. Save the file before closing?", "Confirm action", MessageBoxButtons.YesNoCancel);
                if (dr == DialogResult.Cancel)
                    return;
                if (dr == DialogResult.Yes)
                {
                    SaveERD(true);
                }
            }
            else
            {
                // An unnamed ERD that has nodes and changes only asks whether to clear it.
                // Anything but Yes keeps it.
                if ((diagramERD.Nodes.Count > 0) && (diagramERD.Dirty))
                {
                    dr = MessageBox.Show("Clear Entity-Relationship Diagram?", "Confirmation required", MessageBoxButtons.YesNoCancel);
                    if (dr != DialogResult.Yes) return;
                }
            }
            diagramERD.ClearAll();
            currentFileERD = "";
            RefreshTitle();
            // Dirty is reset after ClearAll so the empty diagram starts unchanged.
            diagramERD.Dirty = false;
        }

        private void buttonOpenERD_Click(object sender, EventArgs e)
        {
            RemoveERDInfo();
            try
            {
                // The start folder comes from Utils.GetPath, given the current ERD file, the
                // stored "erdPath" setting and the downloads folder.
                openScript.InitialDirectory = Utils.GetPath(currentFileERD, "erdPath", ApiUtils.GetDownloadFolderPath());
                openScript.Filter = "Entity-Relationship Diagram files (*.erd)|*.erd";
                openScript.FileName = "";
                openScript.DefaultExt = "erd";
                DialogResult dr = openScript.ShowDialog();
                if (dr != DialogResult.OK || openScript.FileName.Equals(""))
                {
                    return;
                }
                // Only a named ERD with unsaved changes gets the save prompt; Cancel aborts before
                // loading.
                if ((!string.IsNullOrWhiteSpace(currentFileERD)) && (diagramERD.Dirty))
                {
                    dr = MessageBox.Show("File was changed. Save the previous file before opening the new one?", "Confirm action", MessageBoxButtons.YesNoCancel);
                    if (dr == DialogResult.Cancel) return;
                    if (dr == DialogResult.Yes)
                    {
                        SaveERD(true);
                    }
                }
                Cursor.Current = Cursors.WaitCursor;
                // A read or parse failure jumps to the catch below, so the file name, stored
                // folder and title keep their earlier values.
                string json = File.ReadAllText(openScript.FileName);
                diagramERD.LoadFromJson(json);
                DiagUtils.ConfigureDarkDiagram(diagramERD, DiagUtils.DiagType.ERD, false);
                // Both toggle flags are reset to false for the newly opened diagram.
                toggleERDLayout = false;
                toggleERDLinkTexts = false;
                currentFileERD = openScript.FileName;
                Config.SetString("erdPath", Path.GetDirectoryName(currentFileERD));
                RefreshTitle();
                // The database and schema combos are set from the first table on the loaded
                // diagram.
                InferDatabaseAndSchemaFromERD();
                // Dirty is cleared last, after styling and combo updates, so the opened file
                // counts as unchanged.
                diagramERD.Dirty = false;
            } catch (Exception ex)
            {
                MessageBox.Show("Error opening file " + openScript.FileName + Environment.NewLine + ex.Message, "Error");
            }
            Cursor.Current = Cursors.Default;
        }

        private void InferDatabaseAndSchemaFromERD()
        {
            try
            {
                if (diagramERD.Nodes.Count > 0)
                {
                    // The first node is read as a TableNode whose Tag holds metadata. Any failure,
                    // such as a name with fewer than two parts, is swallowed and leaves the combos
                    // unchanged.
                    TableNodeMetadata t = new TableNodeMetadata(((TableNode)diagramERD.Nodes[0]).Tag.ToString());
                    var arr = t.FullyQualifiedName.Split('.');
                    comboDB.Text = arr[0];
                    comboSchema.Text = arr[1];
                }
            }
            catch (Exception)
            {

            }
        }

        private void buttonSaveERD_Click(object sender, EventArgs e)
        {
            SaveERD(false);
        }

        private void buttonZoomInERD_Click(object sender, EventArgs e)
        {
            RemoveERDInfo();
            // Zoom changes in steps of 10. Starting from 100, zooming in stops at 160, since 160
            // is not below 155, and zooming out stops at 30.
            if (diagramViewERD.ZoomFactor < 155)
            {
                diagramViewERD.ZoomFactor += 10;
            }
        }

        private void buttonZoomOutERD_Click(object sender, EventArgs e)
        {
            RemoveERDInfo();
            if (diagramViewERD.ZoomFactor > 35)
            {
                diagramViewERD.ZoomFactor -= 10;
            }
        }

        private void buttonPDF_Click(object sender, EventArgs e)
        {
            RemoveERDInfo();
            if (diagramERD.Nodes.Count == 0)
                return;
            // The document bounds are fitted to the items plus a margin of 10, so the PDF covers
            // the content.
            diagramERD.ResizeToFitItems(10);
            try
            {
                saveScript.InitialDirectory = ApiUtils.GetDownloadFolderPath();
                saveScript.Filter = "Portable Document Format (*.pdf)|*.pdf";
                saveScript.FileName = "";
                saveScript.DefaultExt = "pdf";
                if (saveScript.ShowDialog() != DialogResult.OK || saveScript.FileName.Equals(""))
                    return;
                Cursor.Current = Cursors.WaitCursor;
                // In dark mode the diagram is restyled with the export flag for the PDF, then set
                // back. The catch does the same, so a failed export does not leave the on-screen
                // diagram in export styling.
                if (FormMain.darkMode)
                    DiagUtils.ConfigureDarkDiagram(diagramERD, DiagUtils.DiagType.ERD, true);
                PdfExporter p = new PdfExporter();
                // With the background disabled, the PDF has no background fill.
                p.EnableBackground = false;
                p.Export(diagramERD, saveScript.FileName);
                if (FormMain.darkMode)
                    DiagUtils.ConfigureDarkDiagram(diagramERD, DiagUtils.DiagType.ERD, false);
            } catch (Exception ex)
            {
                if (FormMain.darkMode)
                    DiagUtils.ConfigureDarkDiagram(diagramERD, DiagUtils.DiagType.ERD, false);
                Cursor.Current = Cursors.Default;
                MessageBox.Show(ex.Message, "Error");
                return;
            }
            Cursor.Current = Cursors.Default;
            // The viewer is offered only when the exported file exists.
            if (File.Exists(saveScript.FileName))
            {
                DialogResult dr = MessageBox.Show("Open PDF file with default viewer?", "Confirmation required", MessageBoxButtons.YesNo);
                if (dr != DialogResult.Yes)
                    return;
                Utils.OpenWithDesktop(saveScript.FileName);
            }
        }

        private void buttonRemoveERD_Click(object sender, EventArgs e)
        {
            RemoveERDInfo();
            if (diagramERD.Nodes.Count == 0)
                return;
            FormRemoveERD formRemove = new FormRemoveERD(diagramERD);
            formRemove.StartPosition = FormStartPosition.CenterParent;
            formRemove.ShowDialog();
            // The layout is reapplied only when the removal dialog returns OK.
            if (formRemove.DialogResult == DialogResult.OK)
            {
                ErdBuilder erd = new ErdBuilder(diagramERD);
                erd.ApplyERDLayout(toggleERDLayout);
            }
        }
    }
}
