/*
 * Static helpers for MindFusion diagrams of database tables: they resize table nodes under a
 * screen point, pick unused foreign-key constraint names, match columns, count and test row-level
 * links, search nodes, and restyle a diagram for dark or light mode. Most helpers cast nodes to
 * TableNode and read each node's Tag text through TableNodeMetadata, or a column cell's Tag
 * through ErdColMetadata. GetNodesToUpdate builds on ReadExistingDatabaseSchemas and a Snowflake
 * connection to compare each node's last-read time with the table's LAST_ALTERED value. No state
 * is kept between calls; each method works only on its arguments.
 */
using MindFusion.Diagramming;
using MindFusion.Diagramming.WinForms;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms.VisualStyles;

namespace PelnoDor
{
    /// <summary>
    /// Stateless holder of static methods; nothing here needs to be created or initialised before
    /// use.
    /// </summary>
    internal class DiagUtils
    {
        /// <summary>
        /// ConfigureDarkDiagram sets node fills only for ERD and Builder, and link head brushes
        /// only for Builder, so Lineage diagrams keep their node fill.
        /// </summary>
        public enum DiagType
        {
            ERD,
            Builder,
            Lineage
        }

        /// <summary>
        /// Sets the clicked table's height to 6 plus 6 per row and keeps its width. For example, 5
        /// rows give 6 + 30 = 36. Unlike DecreaseTableHeight, the height is not capped.
        /// </summary>
        public static void IncreaseTableHeight(DiagramView diagView, Diagram diagram, Point clickedPoint)
        {
            // clickedPoint is in screen coordinates and is first brought into the view's client
            // space.
            Point pt = diagView.PointToClient(clickedPoint);

            // GetNodeAt works in document units, so the client point is converted once more.
            PointF clickPoint = diagView.ClientToDoc(pt);

            TableNode tn = (TableNode)diagram.GetNodeAt(clickPoint);

            // A click on empty space gives null and leaves the diagram unchanged.
            if (tn == null) return;

            int rh = 6 + (tn.Rows.Count * 6);

            RectangleF r = tn.GetBounds();

            tn.Resize(r.Width, rh);

            // Recomputes the diagram bounds around all items with a margin of 10, so a table that
            // grew stays inside the scrollable area.
            diagram.ResizeToFitItems(10);
        }
        /// <summary>
        /// Same height formula as IncreaseTableHeight, but capped at 96 (15 rows). For example, 20
        /// rows give 126, which is cut to 96. A table with 10 rows gets 66, which may be taller
        /// than its current height.
        /// </summary>
        public static void DecreaseTableHeight(DiagramView diagView, Diagram diagram, Point clickedPoint)
        {

            Point pt = diagView.PointToClient(clickedPoint);

            PointF clickPoint = diagView.ClientToDoc(pt);

            TableNode tn = (TableNode)diagram.GetNodeAt(clickPoint);

            if (tn == null) return;

            // header row count plus (row count by font size of 6 =>6*16 = 96)
            int rh = 6 + (tn.Rows.Count * 6);

            // The cap is what makes this a shrink for long tables; shorter tables get their full
            // computed height.
            if (rh > 96) rh = 96;

            RectangleF r = tn.GetBounds();

            tn.Resize(r.Width, rh);

            diagram.ResizeToFitItems(10);
        }

        /// <summary>
        /// Strips double quotes, then returns the name unchanged if it is free, or else appends 1,
        /// 2, … until no constraint has that name. For example, with FK_A and FK_A1 taken, the
        /// result is FK_A2. Matching is case-sensitive, and an empty list returns the stripped name
        /// as it is.
        /// </summary>
        public static string GetEmptyConstraintName(List<TableFKConstraint> fkConstraints, string name)
        {
            name = name.Replace("\"", "");
           
            // simple find first name that does not exist
            if (!ConstraintExists(fkConstraints, name)) return name;

            // otherwise imput a differnet constraint name  
            string cname = "";
            // The counter starts at 1, so the base name itself is never retried inside the loop.
            int i = 1;
            do
            {
                cname = name + i.ToString();
                i++;
            }
            while (ConstraintExists(fkConstraints, cname));

            return cname;

        }

        /// <summary>
        /// Exact, case-sensitive comparison against each ConstraintName; an empty list gives false.
        /// </summary>
        public static bool ConstraintExists(List<TableFKConstraint> fkConstraints, string item)
        {
            foreach (TableFKConstraint tc in fkConstraints)
            {
                if (tc.ConstraintName.Equals(item)) return true;
            }
            return false;
        }

        /// <summary>
        /// Each row's first-cell Tag is parsed as ErdColMetadata, and the lookup matches on the
        /// original Column, not the modified one. The first match returns ColumnModified when it is
        /// set, or else the Column itself. No match gives an empty string.
        /// </summary>
        public static string GetRenamedColumn(TableNode tbl, string column)
        {
            for (int i = 0; i < tbl.Rows.Count; i++)
            {
                ErdColMetadata colMeta = new ErdColMetadata(tbl[0, i].Tag.ToString());

                if (colMeta.Column.Equals(column))
                {
                    if (!string.IsNullOrEmpty(colMeta.ColumnModified))
                        return colMeta.ColumnModified;
                    else
                        return colMeta.Column;
                }
            }
            return "";
        }

        /// <summary>
        /// Looks for any other link of the origin table that ends at dl's destination or starts
        /// from it. In other words, it asks whether the two tables are already joined in either
        /// direction.
        /// </summary>
        public static bool TableLinkExists(DiagramLink dl)
        {
            TableNode tn = (TableNode)dl.Origin;

            foreach (DiagramLink linkItem in tn.GetAllLinks())
            {
                // dl is itself among the origin's links, so it is skipped; otherwise every link
                // would count as existing.
                if (linkItem != dl)
                {
                    if (linkItem.Destination == dl.Destination || linkItem.Origin == dl.Destination)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Compares the displayed first-cell text exactly and case-sensitively; nothing is
        /// stripped, so quotes in the text must match too.
        /// </summary>
        public static bool ColumnExists(TableNode tbl, string columnName) {

            for (int i = 0; i < tbl.Rows.Count; i++)
            {
                if (tbl[0,i].PlainText.Equals(columnName))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Turns each column's text into words (quotes removed, spaces made underscores, camel case
        /// split by Utils.ConvertCamelToSnake, split on '_'). Rule: the first word must occur in
        /// the upper-cased table name. With one word that is enough. Two words need the second in
        /// the column name, three need the second and third, and four or more never match. For
        /// example, words ORDER and ID match table ORDERS and column ORDER_ID.
        /// </summary>
        public static string GetSimilarColumn(TableNode tbl, string tableName, string columnName) 
        {

            tableName = tableName.ToUpper();

            columnName = columnName.ToUpper();

            // Rows are tried in order, and the first qualifying column's displayed text is
            // returned unchanged.
            for (int i = 0; i < tbl.Rows.Count; i++)
            {
                string[] colWords = Utils.ConvertCamelToSnake(tbl[0, i].PlainText.Replace("\"","").Replace(" ","_")).Split('_');

                if (tableName.Contains(colWords[0])){
                    if (colWords.Length == 1)
                        return tbl[0, i].PlainText;
                    else if (colWords.Length == 2 && columnName.Contains(colWords[1]))
                        return tbl[0, i].PlainText;
                    else if (colWords.Length == 3 && columnName.Contains(colWords[1]) && columnName.Contains(colWords[2]))
                        return tbl[0, i].PlainText;
                }
            }

            return "";
        }
        
        // used to translate from sql view to ERD
        public static void FixImages(Diagram diagram, System.Windows.Forms.ImageList imageList)
        {
            // Every node is cast to TableNode, and its icon is rebuilt from the Tag metadata and
            // anchored at the top-left corner.
            for (int i = 0; i < diagram.Nodes.Count; i++)
            {
                TableNode tn = (TableNode)diagram.Nodes[i];

                TableNodeMetadata nmeta = new TableNodeMetadata(tn.Tag.ToString());

                tn.ImageAlign = MindFusion.Drawing.ImageAlign.TopLeft;
                tn.Image = nmeta.GetImage(imageList);
            }
        }

        /// <summary>
        /// Counts only links held in the origin rows' OutgoingLinks that end at destination. Links
        /// running from destination back to origin are not counted.
        /// </summary>
        public static int RowCountLinksBetween(TableNode origin, TableNode destination)
        {
            int count = 0;

            for (int i = 0; i < origin.Rows.Count; i++) 
            {
                for (int j = 0; j < origin.Rows[i].OutgoingLinks.Count; j++)
                {
                    if (origin.Rows[i].OutgoingLinks[j].Destination == destination)
                    { 
                        count++;
                    }
                }
            }

            return count;
        }

        /// <summary>
        /// True only when the row links from dl's origin table to its destination table number
        /// exactly one; zero or several give false.
        /// </summary>
        public static bool RowLinkIsLast(DiagramLink dl)
        {

            TableNode tnFrom = (TableNode)dl.Origin;
            TableNode tnTo = (TableNode)dl.Destination;

            if (RowCountLinksBetween(tnFrom, tnTo) == 1) return true;

            return false;
        }
        /// <summary>
        /// Looks for another link from the same origin row that ends at the same destination table
        /// and row. dl.OriginIndex must name an existing row of the origin table.
        /// </summary>
        public static bool RowLinkIsRepeated(DiagramLink dl)
        {

            TableNode tnFrom = (TableNode)dl.Origin;
            TableNode tnTo = (TableNode)dl.Destination;

            foreach (DiagramLink linkItem in tnFrom.Rows[dl.OriginIndex].OutgoingLinks)
            {
                if (linkItem != dl)
                {
                    if (linkItem.Destination == dl.Destination && linkItem.DestinationIndex == dl.DestinationIndex)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Stops at the first row with an incoming link; a table without rows gives false.
        /// </summary>
        public static bool RowsIncomingLinkExists(TableNode tn)
        {
            for (int i = 0; i < tn.Rows.Count; i++)
            {
                if (tn.Rows[i].IncomingLinks.Count > 0) return true;
            }
            return false;
        }
        /// <summary>
        /// Same scan as RowsIncomingLinkExists, but over outgoing row links.
        /// </summary>
        public static bool RowsOutgoingLinkExists(TableNode tn)
        {
            for (int i = 0; i < tn.Rows.Count; i++)
            {
                if (tn.Rows[i].OutgoingLinks.Count > 0) return true;
            }
            return false;
        }

        /// <summary>
        /// Collects distinct "database.schema" keys from the first two dot-separated parts of each
        /// node's fully qualified name, in first-seen order. For example, DB.SALES.ORDERS gives
        /// DB.SALES. List.Contains is case-sensitive, so differently cased keys are kept
        /// separately.
        /// </summary>
        public static List<string> ReadExistingDatabaseSchemas(Diagram diagram)
        {

            List<string> connList = new List<string>();
            for (int i = 0; i < diagram.Nodes.Count; i++)
            {
                TableNodeMetadata tagObj = new TableNodeMetadata(((TableNode)diagram.Nodes[i]).Tag.ToString());
                string[] fqnsplit = tagObj.FullyQualifiedName.Split('.');
                string databaseSchema = fqnsplit[0] + "." + fqnsplit[1];
                if (!connList.Contains(databaseSchema))
                {
                    connList.Add(databaseSchema);
                }
            }

            return connList;
        }
        
        /// <summary>
        /// Returns names of tables changed since they were last read, and names prefixed with "-"
        /// for tables no longer found. It reads each diagram schema's table list, merges the lists
        /// into one DataTable, then checks every node against it. Results follow node order, and
        /// nodes sharing a name give repeated entries.
        /// </summary>
        public static List<string> GetNodesToUpdate(Diagram diagram, string connString, int timeout)
        {
            SnowflakeConnection snow = new SnowflakeConnection(connString, timeout);

            List<string> items = new List<string>();

            // accumulate table metadata from existing schemas
            var allTables = ReadExistingDatabaseSchemas(diagram);
            DataTable allTablesDataTable = new DataTable();
            foreach (string key in allTables)
            {
                // The key is split on '.', so it gives database then schema only while neither
                // part holds a dot.
                string[] databaseSchema = key.Split('.');                

                // The database is switched before each schema read, since ReadTablesForSchema
                // takes only the schema name.
                snow.UseDatabase(databaseSchema[0]);

                DataTable dt = snow.ReadTablesForSchema(databaseSchema[1]);

                // Each schema's rows, with their columns, are added to those gathered so far.
                allTablesDataTable.Merge(dt);
            }

            for (int i = 0; i < diagram.Nodes.Count; i++)
            {
                TableNodeMetadata tagObj = new TableNodeMetadata(((TableNode)diagram.Nodes[i]).Tag.ToString());
                string[] fqnsplit = tagObj.FullyQualifiedName.Split('.');


                // Schema and table name are matched, the schema without quotes as it was read;
                // single quotes are doubled to keep the filter expression valid.
                DataRow[] rows = allTablesDataTable.Select("TABLE_SCHEMA = '" + fqnsplit[1].Replace("\"", "").Replace("'", "''") + "' AND TABLE_NAME = '" + fqnsplit[2].Replace("'", "''") + "'");

                if (rows.Length > 0)
                {
                    // The filter names no database, so same-named schema and table in two
                    // databases both match, and rows[0] is whichever was merged first.
                    // LAST_ALTERED is parsed with the current culture.
                    if (DateTime.Parse(rows[0]["LAST_ALTERED"].ToString()) > tagObj.LastRead)
                    {
                        items.Add(tagObj.FullyQualifiedName);       
                    }
                }
                else
                {
                    // The "-" prefix tells callers the table is absent from what was read, rather
                    // than altered.
                    items.Add("-" + tagObj.FullyQualifiedName);
                }

            }
            return items;
        }

        /// <summary>
        /// Exact, case-sensitive match on the fully qualified name. It skips ignoreNode, so a node
        /// can be checked against the rest without finding itself, and it also skips nodes whose
        /// metadata marks them as refreshing.
        /// </summary>
        public static bool DiagramContainsObject(Diagram diag, string obj, TableNode ignoreNode = null)
        {
            for (int i = 0; i < diag.Nodes.Count; i++)
            {
                TableNode tn = (TableNode)diag.Nodes[i];

                if (tn != ignoreNode)
                {
                    TableNodeMetadata tmd = new TableNodeMetadata(tn.Tag.ToString());
                    if (!tmd.IsRefreshing && tmd.FullyQualifiedName.Equals(obj))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Dark styling applies when the global dark mode is on and removeDark is false. Link pen
        /// colours are swapped in pairs: black and white go to white in dark mode and to black in
        /// light mode, blue and light blue to LightBlue or Blue. Other colours are left alone.
        /// </summary>
        public static void ConfigureDarkDiagram(Diagram diag, DiagType dtype, bool removeDark = false)
        {
            // The Dirty flag is saved so that restyling alone does not mark the diagram as
            // modified.
            bool isDirty = diag.Dirty;

           bool bDarkMode = FormMain.darkMode && !removeDark;

            if (bDarkMode )
            {
                diag.BackBrush = new MindFusion.Drawing.SolidBrush(System.Drawing.ColorTranslator.FromHtml("#121212"));
            }
            else
            {
                diag.BackBrush = new MindFusion.Drawing.SolidBrush(System.Drawing.ColorTranslator.FromHtml("#F0F8FF"));

            }

            for (int i = 0; i < diag.Links.Count; i++)
            {
                DiagramLink dl = diag.Links[i];

                // change constraint lines

                if (bDarkMode)
                {
                    if (dl.Pen != null)
                    {
                        // Colours are compared by ARGB value, because Color equality also compares
                        // names; a named and an unnamed colour of the same value would otherwise
                        // differ.
                        if (dl.Pen.Color.ToArgb() == Color.Black.ToArgb())
                        {
                            dl.Pen.Color = Color.White;
                        }
                        else if (dl.Pen.Color.ToArgb() == Color.White.ToArgb())
                        {
                            dl.Pen.Color = Color.White;
                        }
                        else if (dl.Pen.Color.ToArgb() == Color.Blue.ToArgb())
                        {
                            dl.Pen.Color = Color.LightBlue;
                        }
                        else if (dl.Pen.Color.ToArgb() == Color.LightBlue.ToArgb())
                        {
                            dl.Pen.Color = Color.LightBlue;
                        }
                    }

                    if (dl.HeadPen != null)
                    {
                        if (dl.HeadPen.Color.ToArgb() == Color.Black.ToArgb())
                        {
                            dl.HeadPen.Color = Color.White;
                        }
                        else if (dl.HeadPen.Color.ToArgb() == Color.White.ToArgb())
                        {
                            dl.HeadPen.Color = Color.White;
                        }
                        else if (dl.HeadPen.Color.ToArgb() == Color.Blue.ToArgb())
                        {
                            dl.HeadPen.Color = Color.LightBlue;
                        }
                        else if (dl.HeadPen.Color.ToArgb() == Color.LightBlue.ToArgb())
                        {
                            dl.HeadPen.Color = Color.LightBlue;
                        }

                    }
                }
                else
                {
                    if (dl.Pen != null)
                    {
                        if (dl.Pen.Color.ToArgb() == Color.White.ToArgb())
                        {
                            dl.Pen.Color = Color.Black;
                        }
                        else if (dl.Pen.Color.ToArgb() == Color.Black.ToArgb())
                        {
                            dl.Pen.Color = Color.Black;
                        }
                        else if (dl.Pen.Color.ToArgb() == Color.LightBlue.ToArgb())
                        {
                            dl.Pen.Color = Color.Blue;
                        }
                        else if (dl.Pen.Color.ToArgb() == Color.Blue.ToArgb())
                        {
                            dl.Pen.Color = Color.Blue;
                        }
                    }

                    if (dl.HeadPen != null)
                    {
                        if (dl.HeadPen.Color.ToArgb() == Color.White.ToArgb())
                        {
                            dl.HeadPen.Color = Color.Black;
                        }
                        else if (dl.HeadPen.Color.ToArgb() == Color.Black.ToArgb())
                        {
                            dl.HeadPen.Color = Color.Black;
                        }
                        else if (dl.HeadPen.Color.ToArgb() == Color.LightBlue.ToArgb())
                        {
                            dl.HeadPen.Color = Color.Blue;
                        }
                        else if (dl.HeadPen.Color.ToArgb() == Color.Blue.ToArgb())
                        {
                            dl.HeadPen.Color = Color.Blue;
                        }
                    }
                }

                // Link text always follows the mode; head fills change only for Builder diagrams.
                if (bDarkMode)
                {
                    dl.TextBrush = new MindFusion.Drawing.SolidBrush(Color.White);
                    if (dtype == DiagType.Builder)
                    {
                        dl.HeadBrush = new MindFusion.Drawing.SolidBrush(Color.CadetBlue);
                    }

                }
                else
                {
                    dl.TextBrush = new MindFusion.Drawing.SolidBrush(Color.Black);
                    if (dtype == DiagType.Builder)
                    {
                        dl.HeadBrush = new MindFusion.Drawing.SolidBrush(Color.LightBlue);
                    }

                }
            }

            for (int i = 0; i < diag.Nodes.Count; i++)
            {
                DiagramNode dn = diag.Nodes[i];

                // An exact type test, so classes derived from TableNode are not restyled.
                if (dn.GetType() == typeof(TableNode))
                {
                    if (dtype == DiagType.ERD)
                    {
                        if (bDarkMode)
                        {
                            dn.Brush = new MindFusion.Drawing.SolidBrush(Color.LightBlue);
                        }
                        else
                        {
                            dn.Brush = new MindFusion.Drawing.SolidBrush(Color.GhostWhite);
                        }
                    }
                    if (dtype == DiagType.Builder)
                    {
                        if (bDarkMode)
                        {
                            dn.Brush = new MindFusion.Drawing.SolidBrush(Color.CadetBlue);
                        }
                        else
                        {
                            dn.Brush = new MindFusion.Drawing.SolidBrush(Color.LightBlue);
                        }

                    }

                    // A black or dark gray node border follows the mode: dark gray in dark mode.
                    if (dn.Pen != null)
                    {
                        if (dn.Pen.Color.ToArgb() == Color.Black.ToArgb() || dn.Pen.Color.ToArgb() == Color.DarkGray.ToArgb())
                        {
                            dn.Pen.Color = bDarkMode ? Color.DarkGray : Color.Black;
                        }
                    }
                }

            }
            // Restores the saved flag after every brush and pen change above.
            diag.Dirty = isDirty;   
        }

        /// <summary>
        /// Case-insensitive search of captions, then of each row's first cell, starting at
        /// fromIndex inclusive. A hit stores the node index in fromIndex; a miss leaves it
        /// unchanged. Passing the found index back finds the same node again, so a find-next caller
        /// must advance it first.
        /// </summary>
        public static bool FindTableIndex(Diagram diagram, string searchTerm, ref int fromIndex)
        {
            for (int i = fromIndex; i < diagram.Nodes.Count; i++)
            {
                TableNode tn = (TableNode)diagram.Nodes[i];

                if (tn.CaptionPlainText.ToUpper().Contains(searchTerm.ToUpper()))
                {
                    fromIndex = i;
                    return true;
                }
                else
                {
                    for (int j = 0; j < tn.Rows.Count; j++)
                    {
                        if (tn[0, j].PlainText.ToUpper().Contains(searchTerm.ToUpper()))
                        {
                            fromIndex = i;
                            return true;
                        }
                    }

                }
            }
            return false;
        }
        /// <summary>
        /// Same scan as FindTableIndex, over ShapeNode text only; every node from fromIndex onward
        /// is cast to ShapeNode.
        /// </summary>
        public static bool FindShapeIndex(Diagram diagram, string searchTerm, ref int fromIndex)
        {
            for (int i = fromIndex; i < diagram.Nodes.Count; i++)
            {
                ShapeNode sn =(ShapeNode)diagram.Nodes[i];

                if (sn.Text.ToUpper().Contains(searchTerm.ToUpper()))
                {
                    fromIndex = i;
                    return true;
                }
            }
            return false;   
        }


        /// <summary>
        /// Returns the first node with an exactly matching name that is not logically deleted, or
        /// null if there is none. Unlike DiagramContainsObject, it filters on LogicalDeletion
        /// rather than IsRefreshing.
        /// </summary>
        public static TableNode GetDiagramObject(Diagram diag, string obj)
        {
            for (int i = 0; i < diag.Nodes.Count; i++)
            {
                TableNode tn = (TableNode)diag.Nodes[i];
                TableNodeMetadata tmd = new TableNodeMetadata(tn.Tag.ToString());
                if (!tmd.LogicalDeletion && tmd.FullyQualifiedName.Equals(obj))
                {
                    return tn;

                }
            }
            return null;
        }

        /// <summary>
        /// The first constraint whose DestTable equals destTable by ordinal comparison is returned;
        /// later ones to the same table are ignored, and no match gives null.
        /// </summary>
        public static TableFKConstraint GetConstraintForDestination(List<TableFKConstraint> listFKConstraints, string destTable)
        {
            foreach (TableFKConstraint constraint in listFKConstraints)
            {
                if (constraint.DestTable == destTable)
                {
                    return constraint;
                }
            }
            return null;
        }
    }
}
