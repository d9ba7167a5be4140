/*
 * Turns a MindFusion diagram of table nodes into the text of a SQL SELECT, and edits that
 * diagram's nodes and links. Each node's Tag holds serialized TableNodeMetadata, and the Tag of
 * each row's first cell holds serialized QueryColMetadata. Every method reads these back into new
 * instances and saves changes only by serializing them into the Tag again. Links from row to row
 * define joins: BuildQuery takes the one node with no incoming links as T1, orders the rest with
 * GetBuilderOrder and numbers aliases by that order. ValidateLink rejects repeated, reverse and
 * circular links, the delete and invert helpers remove or flip a node's outgoing links while
 * resetting flags, and AddTable, CopyTableAdditionals and CopyLinks build nodes from a
 * DescribeTable result and carry settings and links over to them.
 */
using MindFusion.Diagramming;
using MindFusion.Diagramming.Layout;
using MindFusion.Drawing;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Pen = MindFusion.Drawing.Pen;
using SolidBrush = MindFusion.Drawing.SolidBrush;
using ColumnStyle = MindFusion.Diagramming.ColumnStyle;

namespace PelnoDor
{
    /// <summary>
    /// The only state is the diagram, so every call re-reads node order and Tags. Node indexes used
    /// here are positions in diagramControl.Nodes, so indexes gathered in one call belong to that
    /// state of the diagram.
    /// </summary>
    internal class QueryBuilder
    {
        Diagram diagramControl;
        public QueryBuilder(Diagram diagramControl)
        {
            this.diagramControl = diagramControl;
        }
        /// <summary>
        /// Returns node indexes with startingTableId first. Each pass scans all nodes in index
        /// order and appends one not yet listed when Utils.ListContainsList(processedIds, its
        /// predecessors) holds, so a table appended early in a pass can let a later one in during
        /// the same pass. The loop ends only when the list holds every node, and BuildQuery turns
        /// position p in the result into alias T(p+1).
        /// </summary>
        private List<int> GetBuilderOrder(int startingTableId)
        {
            int tablesCount = diagramControl.Nodes.Count;
            List<int> processedIds = new List<int>();
            processedIds.Add(startingTableId);
            while (processedIds.Count < tablesCount)
            {
                for (int i = 0; i < diagramControl.Nodes.Count; i++)
                {
                    TableNode tbl = (TableNode)diagramControl.Nodes[i];
                    if (!processedIds.Contains(i))
                    {
                        List<int> predecessors = GetPredecessors(tbl);
                        if (Utils.ListContainsList(processedIds, predecessors))
                            processedIds.Add(i);
                    }
                }
            }
            return processedIds;
        }
        /// <summary>
        /// Collects the distinct Nodes indexes of the origin of every link that ends on any row of
        /// tbl. A table linked twice from the same origin appears once, and a table with no
        /// incoming links yields an empty list.
        /// </summary>
        private List<int> GetPredecessors(TableNode tbl)
        {
            List<int> predecessors = new List<int>();
            for (int i = 0; i < tbl.Rows.Count; i++)
                for (int j = 0; j < tbl.Rows[i].IncomingLinks.Count; j++)
                {
                    DiagramLink dl = tbl.Rows[i].IncomingLinks[j];
                    int id = diagramControl.Nodes.IndexOf(dl.Origin);
                    if (!predecessors.Contains(id))
                        predecessors.Add(id);
                }
            return predecessors;
        }
        /// <summary>
        /// With fullyQualifiedTable set, the name must have at least three dot-separated parts.
        /// Each of the first three is quoted on its own and any further parts are dropped, so
        /// MYDB.PUBLIC.Orders becomes MYDB.PUBLIC."Orders".
        /// </summary>
        public static string QuotesIf(string objectName, bool fullyQualifiedTable = false)
        {
            if (fullyQualifiedTable)
            {
                string[] fqns = objectName.Split('.');
                return QuotesIf(fqns[0]) + '.' + QuotesIf(fqns[1]) + '.' + QuotesIf(fqns[2]);
            }
            // A name that already contains a double-quoted run of at least one character is
            // returned untouched, so quoting is not doubled.
            if (Regex.IsMatch(objectName, "\".+\"")) return objectName;

            // Otherwise any character outside A-Z, 0-9, $, _ and | forces quoting: AMOUNT_1 stays
            // bare, while Amount or ORDER ID becomes "Amount" or "ORDER ID".
            if (Regex.IsMatch(objectName, @"[^A-Z|0-9|$|_]+"))
                return '"' + objectName + '"';
            else
                return objectName;
        }
        /// <summary>
        /// Writes the statement into query and returns true, or sets errorMessage and returns
        /// false. It first gathers SELECT, WHERE, GROUP BY and HAVING pieces table by table in
        /// builder order, then appends them together with FROM and the joins. When the no-fields
        /// check fails, query has already been overwritten with the SELECT header.
        /// </summary>
        public bool BuildQuery(ref string query, ref string errorMessage)
        {
            // A node counts as starting when none of its rows has an incoming link, so an extra
            // table that is not linked at all also pushes the count above one.
            List<int> startingTables = GetStartingTables();
            if (startingTables.Count == 0)
            {
                errorMessage = "No objects found.";
                return false;
            }
            if (startingTables.Count > 1)
            {
                errorMessage = "Multiple starting objects founds. You can only have one starting object (table or view with no incoming links).";
                return false;
            }
            TableNode startingTable = (TableNode)diagramControl.Nodes[startingTables[0]];
            TableNodeMetadata startingTableInfo = new TableNodeMetadata(startingTable.Tag.ToString());
            // The starting object becomes the FROM table T1, which cannot take a LEFT OUTER JOIN,
            // so an outer-join flag on it is refused.
            if (startingTableInfo.ApplyOuterJoin)
            {
                errorMessage = "The starting object rows must exist.";
                return false;
            }
            // Position 0 is the starting table, matching the T1 given to it in FROM below.
            List<int> tableBuilderOrder = GetBuilderOrder(startingTables[0]);
            // query is overwritten, not appended to, so any text it held before is discarded.
            query = "SELECT" + Environment.NewLine;

            //Create query fields
            int tableNumber = 1;
            List<string> queryFields = new List<string>();
            List<string> aggQueryFields = new List<string>();
            List<string> whereClauses = new List<string>();
            List<string> groupByFields = new List<string>();
            List<string> havingClauses = new List<string>();

            // When true, every selected non-aggregated column is also added to GROUP BY. A
            // count(*) on the starting table alone is enough to turn this on.
            bool aggregateExists = AggregateExists(startingTableInfo);

            foreach (int tableId in tableBuilderOrder)
            {
                TableNode tbl = (TableNode)diagramControl.Nodes[tableId];
                // tableNumber runs in step with the position in tableBuilderOrder, so the alias
                // given here matches the T(j+1) used for the same table in the join loop below.
                string tableAlias = "T" + tableNumber.ToString() + ".";
                for (int i = 0; i < tbl.Rows.Count; i++)
                {
                    // Each row's settings live in the Tag of its first cell, and the column name
                    // is passed through QuotesIf before any use.
                    QueryColMetadata colInfo = new QueryColMetadata(tbl[0, i].Tag.ToString());
                    string colName = QuotesIf(tbl[0, i].Text);
                    if (colInfo.FieldSelected && !colInfo.AggregationExists)
                        queryFields.Add("      " + tableAlias + colName);
                    if (colInfo.FieldSelected && colInfo.AggregationExists)
                    {
                        // Puts the alias in front of each whole-word use of the column inside the
                        // aggregate expression. With colName "AMOUNT", "sum(AMOUNT)" becomes
                        // "sum(T2.AMOUNT)"; "MAX(A)" becomes "MAX(T1.A)".
                        string aggregate = Regex.Replace(colInfo.AggregationFunction, "(?<![\\w.\"$])" + Regex.Escape(colName) + "(?![\\w\"$])", m => tableAlias + colName);
                        aggQueryFields.Add("      " + aggregate);
                        // HAVING repeats the aliased aggregate expression rather than an output
                        // name, for example sum(T2.AMOUNT) > 100.
                        if (colInfo.HavingExists)
                            havingClauses.Add("      " + aggregate + " " +
                                              colInfo.HavingOperator + " " + colInfo.HavingValue);
                    }
                    // A filter applies whether or not the column is selected. Operator and value
                    // follow the aliased column exactly as stored, for example T1.STATUS = 'OPEN'.
                    if (colInfo.FilterExists)
                        whereClauses.Add("      " + tableAlias + colName + " " + colInfo.FilterOperator + " " + colInfo.FilterValue);
                    //Add non selected, non-aggregated fields to group by
                    if (aggregateExists && colInfo.FieldSelected && !colInfo.AggregationExists)
                        groupByFields.Add("      " + tableAlias + colName);
                }
                tableNumber++;
            }
            // A count(*) on the starting table counts as a selected field, so it alone is enough
            // to pass this check.
            if (queryFields.Count == 0 && aggQueryFields.Count == 0 && !startingTableInfo.AddCountStar)
            {
                errorMessage = "No fields selected. Double-click a field to select it or right-click at the object name to select all.";
                return false;
            }
            // Output order is plain columns, then aggregates, then count(*), each group following
            // the builder order of tables.
            queryFields.AddRange(aggQueryFields);
            if (startingTableInfo.AddCountStar) queryFields.Add("      count(*)");
            for (int i = 0; i < queryFields.Count; i++)
            {
                query += queryFields[i];
                //Separator for all but the last one
                if (i < (queryFields.Count - 1))
                    query += "," + Environment.NewLine;
                else
                    query += Environment.NewLine;
            }
            //Create FROM
            query += "FROM" + Environment.NewLine;
            // The FROM table is the starting table, written with QuotesIf in fully-qualified mode
            // and so needing a name of at least three parts.
            query += "      " + QuotesIf(startingTableInfo.FullyQualifiedName, true) + " T1" + Environment.NewLine;
            //Create Joins
            for (int j = 1; j < tableBuilderOrder.Count; j++)
            {
                int tableId = tableBuilderOrder[j];
                TableNode tbl = (TableNode)diagramControl.Nodes[tableId];
                TableNodeMetadata tblInfo = new TableNodeMetadata(tbl.Tag.ToString());
                query += Environment.NewLine;
                // The join type comes from the outer-join flag (a count(*) image is no outer
                // join). The padding is 2*j spaces, which indents each later join further.
                query += "      " + string.Format("{0," + (2 * j).ToString() + "}", " ") +
                         (!tblInfo.ApplyOuterJoin ? "INNER JOIN " : "LEFT OUTER JOIN ") + QuotesIf(tblInfo.FullyQualifiedName, true) +
                         " T" + (j + 1).ToString() + " ON" + Environment.NewLine;
                // One condition per incoming link into any row of this table, joined with AND. A
                // link from row ID of T1 to row CUST_ID of this table, at j = 1, gives T1.ID =
                // T2.CUST_ID.
                List<string> joinConditions = new List<string>();
                string originColName = "";
                string destColName = "";
                //Get all incoming links (from preceding tables)
                for (int i = 0; i < tbl.Rows.Count; i++)
                    for (int jx = 0; jx < tbl.Rows[i].IncomingLinks.Count; jx++)
                    {
                        DiagramLink dl = tbl.Rows[i].IncomingLinks[jx];
                        TableNode originTbl = (TableNode)dl.Origin;
                        TableNode destTbl = (TableNode)dl.Destination;
                        originColName = originTbl[0, dl.OriginIndex].Text;
                        destColName = destTbl[0, dl.DestinationIndex].Text;
                        int indexOfOrigin = diagramControl.Nodes.IndexOf(dl.Origin);
                        // The origin's alias is the origin node's position in tableBuilderOrder
                        // plus one, the same numbering used for the SELECT list.
                        joinConditions.Add("        " + string.Format("{0," + (2 * j).ToString() + "}", " ") +
                                           "T" + (tableBuilderOrder.FindIndex(x => x == indexOfOrigin) + 1).ToString() + "." + QuotesIf(originColName) +
                                           " = T" + (j + 1).ToString() + "." + QuotesIf(destColName));
                    }
                //Create all join conditions for current table
                for (int i = 0; i < joinConditions.Count; i++)
                {
                    query += joinConditions[i];
                    //Separator for all but the last one
                    if (i < (joinConditions.Count - 1))
                        query += " AND" + Environment.NewLine;
                    else
                        query += Environment.NewLine;
                }
            }
            //Add WHERE
            if (whereClauses.Count > 0)
            {
                query += "WHERE" + Environment.NewLine;
                for (int i = 0; i < whereClauses.Count; i++)
                {
                    //Split where clauses exceeding 80 chars by <,>
                    if (whereClauses[i].Length > 80)
                    {
                        // Pieces are rejoined greedily. Each comma stays on the current line, the
                        // next piece is added if the line stays within 80 characters, and
                        // otherwise the line is flushed and the piece starts a new line indented
                        // by eight spaces. A single piece longer than 80 still stays whole.
                        string[] split = whereClauses[i].Split(',');
                        string formatted = split[0];
                        for (int j = 1; j < split.Length; j++)
                        {
                            formatted += ",";
                            if ((formatted.Length + split[j].Length) <= 80)
                                formatted += split[j];
                            else
                            {
                                query += formatted + Environment.NewLine;
                                formatted = "        " + split[j];
                            }
                        }
                        // The last partial line gets no newline here; the AND or newline below
                        // finishes it.
                        query += formatted;
                    }
                    else
                        query += whereClauses[i];
                    //Separator for all but the last one
                    if (i < (whereClauses.Count - 1))
                        query += " AND" + Environment.NewLine;
                    else
                        query += Environment.NewLine;
                }
            }
            //Add group by
            if (groupByFields.Count > 0)
            {
                // Columns come in the same order as the plain columns of the SELECT list, because
                // both are filled under the same condition in the same loop.
                query += "GROUP BY" + Environment.NewLine;
                for (int i = 0; i < groupByFields.Count; i++)
                {
                    query += groupByFields[i];
                    //Separator for all but the last one
                    if (i < (groupByFields.Count - 1))
                        query += "," + Environment.NewLine;
                    else
                        query += Environment.NewLine;
                }
            }
            //Add Having
            if (havingClauses.Count > 0)
            {
                query += "HAVING" + Environment.NewLine;
                for (int i = 0; i < havingClauses.Count; i++)
                {
                    query += havingClauses[i];
                    //Separator for all but the last one
                    if (i < (havingClauses.Count - 1))
                        query += " AND" + Environment.NewLine;
                    else
                        query += Environment.NewLine;
                }
            }
            // The statement ends with a semicolon right after the final clause's line break.
            query += ";";
            return true;
        }
        /// <summary>
        /// Arranges all nodes with a spring layout that treats separate groups of linked tables as
        /// separate graphs and packs them into minimal area. The diagram is resized to fit its
        /// items before and after Arrange, so its bounds cover the new positions.
        /// </summary>
        public void ApplyQueryBuilderLayout()
        {
            diagramControl.DynamicLinks = true;
            diagramControl.ResizeToFitItems(10);
            var layout = new SpringLayout();
            layout.EnableClusters = true;
            layout.GrowToFit = true;
            layout.RepulsionFactor = 500;
            layout.NodeDistance = 80;
            layout.Randomize = true;
            layout.MinimizeCrossings = true;
            layout.SplitGraph = true;
            layout.Stretch = 500;
            layout.Margins = new SizeF(50, 50);
            layout.MultipleGraphsPlacement = MultipleGraphsPlacement.MinimalArea;
            layout.Arrange(diagramControl);
            diagramControl.ResizeToFitItems(10);
        }
        /// <summary>
        /// Scans every row of every node and returns true at the first aggregated column. count(*)
        /// is checked only on the starting table, as in BuildQuery.
        /// </summary>
        private bool AggregateExists(TableNodeMetadata startingNodeMetadata)
        {
            if (startingNodeMetadata.AddCountStar) return true;
            for (int i = 0; i < diagramControl.Nodes.Count; i++)
            {
                TableNode tbl = (TableNode)diagramControl.Nodes[i];
                for (int j = 0; j < tbl.Rows.Count; j++)
                {
                    QueryColMetadata colMetadata = new QueryColMetadata(tbl[0, j].Tag.ToString());
                    if (colMetadata.AggregationExists) return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Returns the first node, in Nodes order, whose metadata name equals fullyQualifiedTable
        /// exactly (case included), skipping nodes flagged LogicalDeletion. Returns null when none
        /// match.
        /// </summary>
        private TableNode GetTableNode(string fullyQualifiedTable)
        {
            for (int i = 0; i < diagramControl.Nodes.Count; i++)
            {
                TableNode tbl = (TableNode)diagramControl.Nodes[i];
                TableNodeMetadata tblInfo = new TableNodeMetadata(tbl.Tag.ToString());
                if (!tblInfo.LogicalDeletion)
                {
                    if (tblInfo.FullyQualifiedName.Equals(fullyQualifiedTable))
                        return tbl;
                }
            }
            return null;
        }
        /// <summary>
        /// Casts with no range check, so id must be a valid index into Nodes.
        /// </summary>
        private TableNode GetTableNodeById(int id)
        {
            TableNode tbl = (TableNode)diagramControl.Nodes[id];
            return tbl;
        }
        /// <summary>
        /// Returns every node index whose rows have no incoming links; outgoing links do not matter
        /// here.
        /// </summary>
        private List<int> GetStartingTables()
        {
            List<int> startingTables = new List<int>();
            for (int i = 0; i < diagramControl.Nodes.Count; i++)
            {
                TableNode tbl = (TableNode)diagramControl.Nodes[i];
                bool foundLeft = false;
                for (int j = 0; j < tbl.Rows.Count; j++)
                {
                    if (tbl.Rows[j].IncomingLinks.Count > 0)
                    {
                        foundLeft = true;
                        break;
                    }
                }
                if (!foundLeft) startingTables.Add(i);
            }
            return startingTables;
        }
        /// <summary>
        /// Follows outgoing links depth-first from destination and returns true if any chain
        /// reaches origin. With A→B and B→C present, a new link C→A checks (A, C): A leads to B, B
        /// leads to C, so the result is true.
        /// </summary>
        bool CircularReferenceFound(TableNode destination, TableNode origin)
        {
            for (int i = 0; i < destination.Rows.Count; i++)
            {
                foreach (DiagramLink dl in destination.Rows[i].OutgoingLinks)
                {
                    if (dl.Destination == origin) return true;
                    else
                    {
                        TableNode tbl = (TableNode)dl.Destination;
                        if (CircularReferenceFound(tbl, origin)) return true;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Looks one hop only: true when any row of destination already links directly to origin,
        /// whatever the rows involved.
        /// </summary>
        bool CounterArrowFound(TableNode origin, TableNode destination)
        {
            for (int i = 0; i < destination.Rows.Count; i++)
            {
                for (int j = 0; j < destination.Rows[i].OutgoingLinks.Count; j++)
                {
                    if (destination.Rows[i].OutgoingLinks[j].Destination == origin) return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Expects dl to be in the diagram already. Checks run in the order repeated, reverse,
        /// circular, so a direct reverse link gets the more specific message. The first failure
        /// removes dl from diagramControl.Links and sets errorMessage, while success leaves dl in
        /// place.
        /// </summary>
        public bool ValidateLink(DiagramLink dl, TableNode originTbl, int originIndex, TableNode destTbl, int destIndex, ref string errorMessage)
        {
            string originTblName = originTbl.Text.Replace("Table ", "").Replace("View ", "");
            string destTblName = destTbl.Text.Replace("Table ", "").Replace("View ", "");
            //Check that same link is not repeated
            if (DiagUtils.RowLinkIsRepeated(dl))
            {
                errorMessage = "This link already exists. You cannot create it again.";
                diagramControl.Links.Remove(dl);
                return false;
            }
            //If the reverse link exists, link will be defying relationship which is not allowed
            if (CounterArrowFound(originTbl, destTbl))
            {
                errorMessage = "There's already a link in the opposite direction. You can only link in one direction which is defining the order of Joins.";
                diagramControl.Links.Remove(dl);
                return false;
            }
            //Check that link does not create a circular reference
            if (CircularReferenceFound(destTbl, originTbl))
            {
                errorMessage = "Creating this link would cause a circular reference which is not allowed. You can only link in one direction which is defining the order of Joins.";
                diagramControl.Links.Remove(dl);
                return false;
            }
            return true;
        }
        /// <summary>
        /// Acts on the node under docPoint and does nothing on empty space. Each row's links are
        /// walked from last to first because removing a link shrinks OutgoingLinks, and
        /// CascadeDeleteLink runs while the link is still in the diagram.
        /// </summary>
        public void DeleteOutgoingLinks(PointF docPoint, ImageList imageList)
        {
            TableNode tbl = (TableNode)diagramControl.GetNodeAt(docPoint);
            if (tbl == null) return;
            //Get all outgoing links
            for (int i = 0; i < tbl.Rows.Count; i++)
                for (int j = tbl.Rows[i].OutgoingLinks.Count - 1; j >= 0; j--)
                {
                    DiagramLink dl = tbl.Rows[i].OutgoingLinks[j];
                    CascadeDeleteLink(dl, imageList);
                    diagramControl.Links.Remove(dl);
                }
        }
        /// <summary>
        /// Acts only when DiagUtils.RowLinkIsLast(dl) holds. A set outer-join flag on the
        /// destination is then cleared and written back to its Tag and image, because BuildQuery
        /// refuses an outer join on a starting object.
        /// </summary>
        public void CascadeDeleteLink(DiagramLink dl, ImageList imageList)
        {
            if (!DiagUtils.RowLinkIsLast(dl)) return;
            TableNode tbl = (TableNode)dl.Destination;
            TableNodeMetadata tblInfo = new TableNodeMetadata(tbl.Tag.ToString());
            //Only clear Outer Join flag if it was set - Count(*) remains enabled at any position
            if (tblInfo.ApplyOuterJoin)
            {
                tblInfo.ApplyOuterJoin = false;
                tbl.Tag = tblInfo.Serialize();
                tbl.Image = tblInfo.GetImage(imageList);
            }
        }
        /// <summary>
        /// For each outgoing link of the node under docPoint, adds the reverse link from the same
        /// destination row back to row i and colors it for the current theme. It then clears the
        /// count(*) and outer-join flags on both nodes and removes the original link. Like
        /// DeleteOutgoingLinks, it walks each row's links backwards as they are removed.
        /// </summary>
        public void InvertOutgoingLinks(PointF docPoint, ImageList imageList)
        {
            TableNode tbl = (TableNode)diagramControl.GetNodeAt(docPoint);
            if (tbl == null) return;
            //Get all outgoing links
            for (int i = 0; i < tbl.Rows.Count; i++)
                for (int j = tbl.Rows[i].OutgoingLinks.Count - 1; j >= 0; j--)
                {
                    DiagramLink dl = tbl.Rows[i].OutgoingLinks[j];
                    TableNode destTbl = (TableNode)dl.Destination;
                    int destIndex = dl.DestinationIndex;
                    //Move destination node into origin
                    DiagramLink newDl = destTbl.AddRelation(destIndex, Relationship.OneToMany, tbl, i);
                    if (FormMain.darkMode)
                    {
                        newDl.HeadBrush = new SolidBrush(Color.CadetBlue);
                        newDl.Pen = new Pen(Color.White);
                        newDl.HeadPen = new Pen(Color.White);
                    }
                    else
                    {
                        newDl.HeadBrush = new SolidBrush(Color.LightBlue);
                        newDl.Pen = new Pen(Color.Black);
                        newDl.HeadPen = new Pen(Color.Black);
                    }
                    //Clear Outer Join and Count(*) flags if they were set (for both)
                    TableNodeMetadata destTblInfo = new TableNodeMetadata(dl.Destination.Tag.ToString());
                    if (destTblInfo.AddCountStar || destTblInfo.ApplyOuterJoin)
                    {
                        destTblInfo.AddCountStar = false;
                        destTblInfo.ApplyOuterJoin = false;
                        destTbl.Tag = destTblInfo.Serialize();
                        destTbl.Image = destTblInfo.GetImage(imageList);
                    }
                    TableNodeMetadata originTblInfo = new TableNodeMetadata(tbl.Tag.ToString());
                    // The origin is rechecked for every link but rewritten only once, since its
                    // flags are already cleared after the first pass.
                    if (originTblInfo.AddCountStar || originTblInfo.ApplyOuterJoin)
                    {
                        originTblInfo.AddCountStar = false;
                        originTblInfo.ApplyOuterJoin = false;
                        tbl.Tag = originTblInfo.Serialize();
                        tbl.Image = originTblInfo.GetImage(imageList);
                    }
                    diagramControl.Links.Remove(dl);
                }
        }
        /// <summary>
        /// Creates a two-column node (name, type) for table from sc.DescribeTable, reading its
        /// NAME, TYPE and PRIMARY KEY columns. When that result is empty, it returns null before
        /// any node is created.
        /// </summary>
        public TableNode AddTable(SnowflakeConnection sc, Font font, string table, string title, PointF docPoint, float setHeight = 0)
        {
            DataTable dt = sc.DescribeTable(table);
            //If metadata query returns no rows, skip creating table node
            if (dt.Rows.Count == 0)
                return null;
            // Height is 6 plus 6 per column, capped at 96, or at setHeight when one is given. Five
            // columns give 36, twenty give 126 and are cut to 96, and setHeight can lower the
            // height but never raise it.
            int height = 6 + (dt.Rows.Count * 6);
            if (setHeight > 0)
                height = (int)Math.Min(height, setHeight);
            else
                if (height > 96) height = 96;
            TableNode tbl = diagramControl.Factory.CreateTableNode(new RectangleF(docPoint.X, docPoint.Y, 100, height));
            tbl.EnableStyledText = true;
            tbl.Scrollable = true;
            if (FormMain.darkMode)
            {
                tbl.Pen = new Pen(Color.DarkGray);
                tbl.Brush = new SolidBrush(Color.CadetBlue);
            }
            else
            {
                tbl.Pen = new Pen(Color.Black);
                tbl.Brush = new SolidBrush(Color.LightBlue);
            }
            tbl.Caption = "<b>" + title + "</b>";
            tbl.CaptionHeight = 6;
            // Two columns and no rows; one row is added per described column below, and j tracks
            // the new row's index.
            tbl.RedimTable(2, 0);
            TableNodeMetadata info = new TableNodeMetadata();
            info.FullyQualifiedName = table;
            info.LastRead = DateTime.UtcNow;
            // Only the name and the read time are set here; all other metadata keeps its defaults.
            tbl.Tag = info.Serialize();
            tbl.Columns[0].Width = 60; //Column Name
            tbl.Columns[1].Width = 40; //Column Type
            tbl.Columns[0].ColumnStyle = ColumnStyle.AutoWidth;
            int j = 0;
            int maxWidth = TextRenderer.MeasureText(tbl.Caption, font).Width;
            foreach (DataRow dr in dt.Rows)
            {
                tbl.AddRow();
                tbl[0, j].Text = dr["NAME"].ToString();
                // Primary-key columns, marked Y, are shown in bold.
                if (dr["PRIMARY KEY"].ToString().Equals("Y"))
                    tbl[0, j].Font = new Font(font, FontStyle.Bold);
                int width = TextRenderer.MeasureText(dr["NAME"].ToString(), font).Width + 130;
                tbl[1, j].Text = dr["TYPE"].ToString();
                QueryColMetadata metadata = new QueryColMetadata();
                // Every row gets a fresh QueryColMetadata in its name cell's Tag, which is where
                // BuildQuery and AggregateExists read it.
                tbl[0, j].Tag = metadata.Serialize();
                if (width > maxWidth)
                    maxWidth = width;
                j++;
            }
            // Width is the wider of the caption text and the widest name text plus 130, measured
            // in pixels, divided by 3. A 70-pixel name gives 200 and a width of 66.
            tbl.Resize(maxWidth / 3, height);
            return tbl;
        }
        /// <summary>
        /// Carries node and column settings from tblFrom onto tblTo. count(*) always carries over,
        /// but the outer-join flag does so only when DiagUtils.RowsIncomingLinkExists(tblTo) holds,
        /// and other target metadata such as the name is kept.
        /// </summary>
        public void CopyTableAdditionals(TableNode tblFrom, TableNode tblTo, ImageList imagelist)
        {
            TableNodeMetadata metadataFrom = new TableNodeMetadata(tblFrom.Tag.ToString());
            TableNodeMetadata metadataTo = new TableNodeMetadata(tblTo.Tag.ToString());
            metadataTo.AddCountStar = metadataFrom.AddCountStar;
            if (DiagUtils.RowsIncomingLinkExists(tblTo))
                metadataTo.ApplyOuterJoin = metadataFrom.ApplyOuterJoin;
            tblTo.ImageAlign = ImageAlign.TopLeft;
            tblTo.Image = metadataTo.GetImage(imagelist);
            tblTo.Tag = metadataTo.Serialize();

            // Rows are matched by exact name text. The first match is copied field by field and
            // its image and text color are refreshed, while target rows with no match keep their
            // own metadata.
            for (int iTo = 0; iTo < tblTo.Rows.Count; iTo++)
            {
                for (int iFrom = 0; iFrom < tblFrom.Rows.Count; iFrom++)
                {
                    if (tblTo[0, iTo].Text.Equals(tblFrom[0, iFrom].Text))
                    {
                        QueryColMetadata colNewMetadata = new QueryColMetadata(tblTo[0, iTo].Tag.ToString());
                        QueryColMetadata colMetadata = new QueryColMetadata(tblFrom[0, iFrom].Tag.ToString());
                        colNewMetadata.FieldSelected = colMetadata.FieldSelected;
                        colNewMetadata.FilterExists = colMetadata.FilterExists;
                        colNewMetadata.FilterOperator = colMetadata.FilterOperator;
                        colNewMetadata.FilterValue = colMetadata.FilterValue;
                        colNewMetadata.AggregationExists = colMetadata.AggregationExists;
                        colNewMetadata.AggregationFunction = colMetadata.AggregationFunction;
                        colNewMetadata.HavingExists = colMetadata.HavingExists;
                        colNewMetadata.HavingOperator = colMetadata.HavingOperator;
                        colNewMetadata.HavingValue = colMetadata.HavingValue;

                        tblTo[0, iTo].Tag = colNewMetadata.Serialize();
                        tblTo[0, iTo].ImageAlign = ImageAlign.MiddleRight;
                        tblTo[0, iTo].Image = colNewMetadata.GetImage(imagelist);
                        tblTo[0, iTo].TextBrush = colNewMetadata.GetTextColor();
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Recreates links from the first upToCount nodes onto their counterparts found by
        /// GetTableNode, matching by table name and then by column name at both ends. A link is
        /// skipped when either table or either column has no counterpart, and each copy is added as
        /// a OneToMany relation.
        /// </summary>
        public void CopyLinks(int upToCount)
        {
            for (int i = 0; i < upToCount; i++)
            {
                TableNode tbl = (TableNode)diagramControl.Nodes[i];
                TableNodeMetadata tblInfo = new TableNodeMetadata(tbl.Tag.ToString());
                // newTable is null if no live node matches, and then no link is copied from it.
                TableNode newTable = GetTableNode(tblInfo.FullyQualifiedName);
                if (newTable == null)
                {
                    continue;
                }
                for (int j = 0; j < tbl.Rows.Count; j++)
                {
                    for (int k = 0; k < tbl.Rows[j].OutgoingLinks.Count; k++)
                    {
                        // -1 here means the new table lacks this column, so the link is not
                        // copied.
                        int originIndex = FindIndexForColumn(newTable, tbl[0, j].Text);
                        if (originIndex >= 0)
                        {
                            TableNode tblTo = (TableNode)tbl.Rows[j].OutgoingLinks[k].Destination;
                            TableNodeMetadata tblToInfo = new TableNodeMetadata(tblTo.Tag.ToString());
                            TableNode newTableTo = GetTableNode(tblToInfo.FullyQualifiedName);
                            if (newTableTo != null)
                            {
                                int destIndex = FindIndexForColumn(newTableTo, tblTo[0, tbl.Rows[j].OutgoingLinks[k].DestinationIndex].Text);
                                if (destIndex >= 0)
                                {
                                    newTable.AddRelation(originIndex, Relationship.OneToMany, newTableTo, destIndex);
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Compares name against the PlainText of each row's name cell and returns the first
        /// matching row index, or -1.
        /// </summary>
        private int FindIndexForColumn(TableNode tbl, string name)
        {
            for (int k = 0; k < tbl.Rows.Count; k++)
            {
                if (tbl[0, k].PlainText.Equals(name)) return k;
            }
            return -1;
        }
    }
}
