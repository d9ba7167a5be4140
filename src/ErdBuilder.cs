using MindFusion.Diagramming;
using MindFusion.Diagramming.Layout;
using MindFusion.Drawing;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using Brush = MindFusion.Drawing.Brush;
using Pen = MindFusion.Drawing.Pen;
using SolidBrush = MindFusion.Drawing.SolidBrush;
using ColumnStyle = MindFusion.Diagramming.ColumnStyle;

namespace PelnoDor
{
    /// <summary>
    /// Engine of the Data Modeler (ERD) tab. Every node is a TableNode whose Tag holds a
    /// TableNodeMetadata JSON; column 0 of each row holds the ErdColMetadata JSON of that column.
    /// Changes made on the diagram stay pending in that metadata until BuildDDL scripts them.
    /// </summary>
    internal class ErdBuilder
    {
        Diagram diagram;
        public ErdBuilder(Diagram diagram)
        {
            this.diagram = diagram;
        }

        /// <summary>
        /// Reads the object's DDL and adds it as a table node. Returns null when the DDL cannot be
        /// read (errorMessage set) or, with skipExisting, when the object is already on the
        /// diagram; oldNode, the node being refreshed, does not count as already there.
        /// </summary>
        public TableNode AddERDTable(SnowflakeConnection sc, Font font, ImageList imageList, PointF docPoint, string table, string objectType,
            ref string errorMessage, bool skipExisting, float setHeight, TableNode oldNode)
        {
            if (skipExisting && DiagUtils.DiagramContainsObject(diagram, table, oldNode))
                return null;
            string ddl = sc.GetDDL(table, objectType, ref errorMessage);
            if (string.IsNullOrWhiteSpace(ddl))
                return null;
            ParsedTable pt = Parser.ParseTableDefinition(ddl);
            if (pt.fields.Count == 0)
            {
                errorMessage = "No columns found in the DDL of " + table + ".";
                return null;
            }
            return AddERDParsedTable(table, pt, (int)setHeight, docPoint, objectType, font, imageList, new List<string>());
        }

        /// <summary>
        /// Adds a table node named table (database.schema.name) from a parsed definition: one row
        /// per field, its keys in the node metadata. Key columns missing from the fields are
        /// reported in notes.
        /// </summary>
        public TableNode AddERDParsedTable(string table, ParsedTable pt, int setHeight, PointF docPoint, string objectType, Font font, ImageList imageList, List<string> notes)
        {
            TableNodeMetadata info = new TableNodeMetadata();
            info.FullyQualifiedName = table;
            info.Logical = pt.logical;
            info.TempType = pt.tempType;
            info.LastRead = DateTime.UtcNow;
            info.NumberOfDBColumns = pt.numberOfDBColumns;
            info.PKConstraint.ConstraintName = pt.pkConstraint.constraintName;
            info.PKConstraint.ExistsOnDB = pt.pkConstraint.existsOnDB;
            info.PKConstraint.Logical = pt.logical;
            info.PKConstraint.ListPK = new List<string>(pt.pkConstraint.listPK);
            string tableName = table.Split('.').Last().Replace("\"", "");
            foreach (ParsedFKConstraint pfk in pt.fkConstraints)
            {
                TableFKConstraint fk = new TableFKConstraint();
                fk.ConstraintName = !string.IsNullOrEmpty(pfk.constraintName) ? pfk.constraintName :
                    DiagUtils.GetEmptyConstraintName(info.FKConstraints, tableName + "_" + pfk.destTable.Split('.').Last() + "_FK");
                fk.DestTable = pfk.destTable;
                fk.Logical = pt.logical;
                foreach (ParsedReference r in pfk.listRef)
                    fk.Relationships.Add(new TableRelationship { OriginColumn = r.originColumn, DestColumn = r.destColumn });
                info.FKConstraints.Add(fk);
            }

            int height = 6 + (pt.fields.Count * 6);
            if (setHeight > 0)
                height = Math.Min(height, setHeight);
            else if (height > 96)
                height = 96;
            TableNode tbl = diagram.Factory.CreateTableNode(new RectangleF(docPoint.X, docPoint.Y, 100, height));
            tbl.EnableStyledText = true;
            tbl.Scrollable = true;
            tbl.Brush = new SolidBrush(FormMain.darkMode ? Color.LightBlue : Color.GhostWhite);
            tbl.CaptionHeight = 6;
            tbl.Tag = info.Serialize();
            ApplyTableDecoration(tbl, info);
            tbl.RedimTable(2, 0);
            tbl.Columns[0].Width = 60; //Column Name
            tbl.Columns[1].Width = 40; //Column Type
            tbl.Columns[0].ColumnStyle = ColumnStyle.AutoWidth;

            int maxWidth = TextRenderer.MeasureText(tbl.CaptionPlainText, font).Width;
            List<string> columns = new List<string>();
            for (int j = 0; j < pt.fields.Count; j++)
            {
                ParsedField f = pt.fields[j];
                ErdColMetadata cm = new ErdColMetadata();
                cm.Logical = pt.logical;
                cm.Column = f.name;
                cm.ColumnModified = f.rename;
                cm.ColType = f.colType;
                cm.ColLength = f.colLength;
                cm.NotNull = f.notNull;
                cm.Comment = f.comment;
                cm.AutoIncrement = f.autoIncrement;
                cm.DefaultValue = f.defaultValue;
                tbl.AddRow();
                tbl[0, j].Tag = cm.Serialize();
                columns.Add(f.name);
                // Leaves room for the type column and the key image, as in the Query Builder.
                int width = TextRenderer.MeasureText(f.name, font).Width + 130;
                if (width > maxWidth)
                    maxWidth = width;
            }
            foreach (string col in info.PKConstraint.ListPK.Where(c => !columns.Contains(c)))
                notes.Add(objectType + " " + table + ": primary key column " + col + " is not among its columns.");
            foreach (TableFKConstraint fk in info.FKConstraints)
                foreach (TableRelationship r in fk.Relationships.Where(r => !columns.Contains(r.OriginColumn)))
                    notes.Add(objectType + " " + table + ": foreign key column " + r.OriginColumn + " is not among its columns.");
            ApplyColumnDecoration(tbl, imageList, font);
            tbl.Resize(maxWidth / 3, height);
            return tbl;
        }

        /// <summary>
        /// A free spot for a new table: right of the rightmost node, level with the topmost one.
        /// </summary>
        public PointF GetEmptyLocation()
        {
            if (diagram.Nodes.Count == 0)
                return new PointF(20, 20);
            float right = diagram.Nodes.Max(n => n.GetBounds().Right);
            float top = diagram.Nodes.Min(n => n.GetBounds().Top);
            return new PointF(right + 20, top);
        }

        /// <summary>
        /// Draws one link from each table to every table on the diagram its foreign keys point at,
        /// unless such a link is already there.
        /// </summary>
        public void CreateERDRelationShips()
        {
            for (int i = 0; i < diagram.Nodes.Count; i++)
            {
                TableNode tbl = (TableNode)diagram.Nodes[i];
                TableNodeMetadata info = new TableNodeMetadata(tbl.Tag.ToString());
                foreach (TableFKConstraint fk in info.FKConstraints)
                {
                    TableNode dest = DiagUtils.GetDiagramObject(diagram, fk.DestTable);
                    if (dest == null || tbl.GetAllLinks().Any(l => l.Origin == tbl && l.Destination == dest))
                        continue;
                    DiagramLink dl = diagram.Factory.CreateDiagramLink(tbl, dest);
                    FormatLink(dl, fk);
                }
            }
        }

        /// <summary>
        /// false: spring layout; true: layered layout, left to right.
        /// </summary>
        public void ApplyERDLayout(bool toggleLayout)
        {
            if (diagram.Nodes.Count == 0)
                return;
            diagram.DynamicLinks = true;
            diagram.ResizeToFitItems(10);
            if (!toggleLayout)
            {
                var layout = new SpringLayout();
                layout.EnableClusters = true;
                layout.GrowToFit = true;
                layout.RepulsionFactor = 500;
                layout.NodeDistance = 80;
                layout.MinimizeCrossings = true;
                layout.SplitGraph = true;
                layout.Stretch = 500;
                layout.Margins = new SizeF(50, 50);
                layout.MultipleGraphsPlacement = MultipleGraphsPlacement.MinimalArea;
                layout.Arrange(diagram);
            }
            else
            {
                var layout = new LayeredLayout();
                layout.GrowToFit = true;
                layout.Direction = Direction.Reversed;
                layout.LayerDistance = 80;
                layout.NodeDistance = 30;
                layout.Anchoring = Anchoring.Ignore;
                layout.LinkType = LayeredLayoutLinkType.Straight;
                layout.Orientation = MindFusion.Diagramming.Layout.Orientation.Horizontal;
                layout.Arrange(diagram);
            }
            diagram.ResizeToFitItems(10);
        }

        /// <summary>
        /// Carries the pending changes of a node over to the node just re-read from the database:
        /// deletion and rename marks, a new primary key, new or deleted foreign keys, column
        /// changes (matched by original name) and new columns not yet in the database. A change
        /// the database already shows is not carried over.
        /// </summary>
        public void CopyTableAdditionals(TableNode tblFrom, TableNode tblTo, ImageList imageList, Font font)
        {
            TableNodeMetadata from = new TableNodeMetadata(tblFrom.Tag.ToString());
            TableNodeMetadata to = new TableNodeMetadata(tblTo.Tag.ToString());
            to.LogicalDeletion = from.LogicalDeletion;
            // A rename already run gives the new node the new name.
            if (to.FullyQualifiedName.Equals(from.FullyQualifiedName))
                to.FullyQualifiedRename = from.FullyQualifiedRename;
            TablePKConstraint pkNew = from.PKNewConstraint;
            if ((pkNew.LogicalDeletion && to.PKConstraint.ListPK.Count > 0) ||
                (!pkNew.LogicalDeletion && pkNew.ListPK.Count > 0 && !pkNew.ListPK.SequenceEqual(to.PKConstraint.ListPK)))
                to.PKNewConstraint = pkNew;
            foreach (TableFKConstraint fk in from.FKConstraints)
            {
                TableFKConstraint existing = DiagUtils.GetConstraintForDestination(to.FKConstraints, fk.DestTable);
                if (fk.Logical && existing == null)
                    to.FKConstraints.Add(fk);
                else if (!fk.Logical && fk.LogicalDeletion && existing != null)
                    existing.LogicalDeletion = true;
            }
            tblTo.Tag = to.Serialize();
            ApplyTableDecoration(tblTo, to);

            for (int iFrom = 0; iFrom < tblFrom.Rows.Count; iFrom++)
            {
                ErdColMetadata colFrom = new ErdColMetadata(tblFrom[0, iFrom].Tag.ToString());
                int iTo = FindRow(tblTo, colFrom.Column);
                if (iTo < 0)
                {
                    if (colFrom.Logical)
                    {
                        tblTo.AddRow();
                        tblTo[0, tblTo.Rows.Count - 1].Tag = colFrom.Serialize();
                    }
                    continue;
                }
                if (colFrom.Logical)
                    continue;
                ErdColMetadata colTo = new ErdColMetadata(tblTo[0, iTo].Tag.ToString());
                colTo.LogicalDeletion = colFrom.LogicalDeletion;
                colTo.ColumnModified = colFrom.ColumnModified;
                colTo.NotNullXOR = colFrom.NotNullXOR && colFrom.NotNull == colTo.NotNull;
                colTo.ColLengthModified = colFrom.ColLengthModified.Equals(colTo.ColLength) ? "" : colFrom.ColLengthModified;
                colTo.CommentModified = colFrom.CommentModified;
                colTo.CommentDeleted = colFrom.CommentDeleted;
                tblTo[0, iTo].Tag = colTo.Serialize();
            }
            ApplyColumnDecoration(tblTo, imageList, font);
        }

        /// <summary>
        /// Script, in Snowflake SQL, of the changes pending on the diagram, in an order that runs:
        /// dropped foreign keys, new tables, column and primary key changes, new foreign keys,
        /// table renames and dropped tables. Names are written as the metadata holds them.
        /// </summary>
        public bool BuildDDL(ref string ddl, ref string errorMessage)
        {
            if (diagram.Nodes.Count == 0)
            {
                errorMessage = "No objects found.";
                return false;
            }
            List<string> dropFKs = new List<string>();
            List<string> creates = new List<string>();
            List<string> alters = new List<string>();
            List<string> addFKs = new List<string>();
            List<string> renames = new List<string>();
            List<string> drops = new List<string>();
            for (int i = 0; i < diagram.Nodes.Count; i++)
            {
                TableNode tbl = (TableNode)diagram.Nodes[i];
                TableNodeMetadata info = new TableNodeMetadata(tbl.Tag.ToString());
                string name = info.FullyQualifiedName;
                if (info.LogicalDeletion)
                {
                    if (!info.Logical)
                        drops.Add("DROP TABLE " + name + ";");
                    continue;
                }
                if (info.Logical)
                {
                    string create = CreateTableStatement(tbl, info);
                    if (create == null)
                    {
                        errorMessage = "Table " + name + " has no columns.";
                        return false;
                    }
                    creates.Add(create);
                }
                else
                {
                    alters.AddRange(AlterTableStatements(tbl, info));
                    if (!string.IsNullOrEmpty(info.FullyQualifiedRename))
                        renames.Add("ALTER TABLE " + name + " RENAME TO " + info.FullyQualifiedRename + ";");
                }
                foreach (TableFKConstraint fk in info.FKConstraints)
                {
                    if (!fk.Logical && fk.LogicalDeletion)
                    {
                        dropFKs.Add("ALTER TABLE " + name + " DROP CONSTRAINT " + fk.ConstraintName + ";");
                    }
                    else if (fk.Logical && !fk.LogicalDeletion)
                    {
                        TableNode dest = DiagUtils.GetDiagramObject(diagram, fk.DestTable);
                        if (dest == null)
                            continue;
                        string originCols = string.Join(", ", fk.Relationships.Select(r => LatestColumn(tbl, r.OriginColumn)));
                        string destCols = string.Join(", ", fk.Relationships.Select(r => LatestColumn(dest, r.DestColumn)));
                        addFKs.Add("ALTER TABLE " + name + " ADD CONSTRAINT " + fk.ConstraintName + " FOREIGN KEY (" + originCols +
                                   ") REFERENCES " + fk.DestTable + " (" + destCols + ");");
                    }
                }
            }
            List<string> all = dropFKs.Concat(creates).Concat(alters).Concat(addFKs).Concat(renames).Concat(drops).ToList();
            if (all.Count == 0)
            {
                errorMessage = "No changes found in the data model.";
                return false;
            }
            ddl = string.Join(Environment.NewLine, all) + Environment.NewLine;
            return true;
        }

        private static string CreateTableStatement(TableNode tbl, TableNodeMetadata info)
        {
            List<string> lines = new List<string>();
            for (int i = 0; i < tbl.Rows.Count; i++)
            {
                ErdColMetadata cm = new ErdColMetadata(tbl[0, i].Tag.ToString());
                if (!cm.LogicalDeletion && !string.IsNullOrEmpty(cm.GetLatestColumn()))
                    lines.Add("    " + ColumnDefinition(cm));
            }
            if (lines.Count == 0)
                return null;
            if (info.PKConstraint.ListPK.Count > 0)
                lines.Add("    CONSTRAINT " + info.PKConstraint.ConstraintName + " PRIMARY KEY (" +
                          string.Join(", ", info.PKConstraint.ListPK.Select(c => LatestColumn(tbl, c))) + ")");
            string kind = string.IsNullOrEmpty(info.TempType) ? "" : info.TempType + " ";
            return "CREATE " + kind + "TABLE " + info.FullyQualifiedName + " (" + Environment.NewLine +
                   string.Join("," + Environment.NewLine, lines) + Environment.NewLine + ");";
        }

        /// <summary>
        /// Changes of a table already in the database: new columns, column changes, the new
        /// primary key, then column renames and drops, so each statement still finds the columns
        /// under the names it uses.
        /// </summary>
        private static List<string> AlterTableStatements(TableNode tbl, TableNodeMetadata info)
        {
            string alter = "ALTER TABLE " + info.FullyQualifiedName + " ";
            List<string> adds = new List<string>();
            List<string> changes = new List<string>();
            List<string> renames = new List<string>();
            List<string> dropCols = new List<string>();
            for (int i = 0; i < tbl.Rows.Count; i++)
            {
                ErdColMetadata cm = new ErdColMetadata(tbl[0, i].Tag.ToString());
                if (cm.Logical)
                {
                    if (!cm.LogicalDeletion && !string.IsNullOrEmpty(cm.Column))
                        adds.Add(alter + "ADD COLUMN " + ColumnDefinition(cm) + ";");
                    continue;
                }
                if (cm.LogicalDeletion)
                {
                    dropCols.Add(alter + "DROP COLUMN " + cm.Column + ";");
                    continue;
                }
                if (cm.IsDirtyExceptColName(info))
                {
                    string col = alter + "ALTER COLUMN " + cm.Column + " ";
                    if (cm.NotNullXOR)
                        changes.Add(col + (cm.GetLatestNotNull() ? "SET NOT NULL;" : "DROP NOT NULL;"));
                    if (!string.IsNullOrEmpty(cm.ColLengthModified))
                        changes.Add(col + "SET DATA TYPE " + cm.GetLatestColTypeAndLength() + ";");
                    if (cm.CommentDeleted)
                        changes.Add(col + "UNSET COMMENT;");
                    else if (!string.IsNullOrEmpty(cm.CommentModified))
                        changes.Add(col + "COMMENT " + Literal(cm.CommentModified) + ";");
                }
                if (!string.IsNullOrEmpty(cm.ColumnModified))
                    renames.Add(alter + "RENAME COLUMN " + cm.Column + " TO " + cm.ColumnModified + ";");
            }
            TablePKConstraint pk = info.PKNewConstraint;
            if (pk.ListPK.Count > 0 || pk.LogicalDeletion)
            {
                if (info.PKConstraint.ListPK.Count > 0)
                    changes.Add(alter + "DROP PRIMARY KEY;");
                if (pk.ListPK.Count > 0)
                    changes.Add(alter + "ADD CONSTRAINT " + pk.ConstraintName + " PRIMARY KEY (" + string.Join(", ", pk.ListPK) + ");");
            }
            return adds.Concat(changes).Concat(renames).Concat(dropCols).ToList();
        }

        private static string ColumnDefinition(ErdColMetadata cm)
        {
            string def = cm.GetLatestColumn() + " " + cm.GetLatestColTypeAndLength();
            if (cm.GetLatestNotNull()) def += " NOT NULL";
            if (!string.IsNullOrWhiteSpace(cm.DefaultValue)) def += " DEFAULT " + cm.DefaultValue;
            if (cm.AutoIncrement) def += " AUTOINCREMENT";
            if (!string.IsNullOrEmpty(cm.GetLatestComment())) def += " COMMENT " + Literal(cm.GetLatestComment());
            return def;
        }

        private static string Literal(string text)
        {
            return "'" + text.Replace("\\", "\\\\").Replace("'", "''") + "'";
        }

        /// <summary>
        /// The name a column has once the script's renames have run.
        /// </summary>
        private static string LatestColumn(TableNode tbl, string column)
        {
            string renamed = DiagUtils.GetRenamedColumn(tbl, column);
            return string.IsNullOrEmpty(renamed) ? column : renamed;
        }

        private static int FindRow(TableNode tbl, string column)
        {
            for (int i = 0; i < tbl.Rows.Count; i++)
            {
                if (new ErdColMetadata(tbl[0, i].Tag.ToString()).Column.Equals(column)) return i;
            }
            return -1;
        }

        /// <summary>
        /// Runs after the link has been added to the diagram. A link from or to a table marked
        /// for deletion, or between two tables already linked, is removed and refused.
        /// </summary>
        public static bool ValidateLink(Diagram diagram, DiagramLink dl, ref string errorMessage)
        {
            TableNodeMetadata origin = new TableNodeMetadata(dl.Origin.Tag.ToString());
            TableNodeMetadata dest = new TableNodeMetadata(dl.Destination.Tag.ToString());
            if (origin.LogicalDeletion || dest.LogicalDeletion)
                errorMessage = "A table marked for deletion cannot take part in a new relationship.";
            else if (DiagUtils.TableLinkExists(dl))
                errorMessage = "These tables are already linked. Edit or delete the existing relationship instead.";
            else
                return true;
            diagram.Links.Remove(dl);
            return false;
        }

        /// <summary>
        /// Called after a table was edited: foreign keys pointing at it follow a rename of a new
        /// table, and lose the columns it no longer has. A new key left with no column goes with
        /// its link; a key in the database is marked to be dropped.
        /// </summary>
        public static void AdjustIncomingLinks(Diagram diagram, TableNode tbl)
        {
            TableNodeMetadata info = new TableNodeMetadata(tbl.Tag.ToString());
            List<string> columns = new List<string>();
            for (int i = 0; i < tbl.Rows.Count; i++)
            {
                ErdColMetadata cm = new ErdColMetadata(tbl[0, i].Tag.ToString());
                if (!cm.LogicalDeletion) columns.Add(cm.Column);
            }
            foreach (DiagramLink dl in tbl.GetAllLinks().Where(l => l.Destination == tbl).ToList())
            {
                TableNode origin = (TableNode)dl.Origin;
                TableNodeMetadata originInfo = new TableNodeMetadata(origin.Tag.ToString());
                TableFKConstraint fk = DiagUtils.GetConstraintForDestination(originInfo.FKConstraints, info.FullyQualifiedName);
                if (fk == null)
                {
                    // The table took a new name: its key is the one whose destination is gone.
                    fk = originInfo.FKConstraints.FirstOrDefault(f => DiagUtils.GetDiagramObject(diagram, f.DestTable) == null);
                    if (fk == null) continue;
                    fk.DestTable = info.FullyQualifiedName;
                }
                if (fk.Logical)
                {
                    fk.Relationships.RemoveAll(r => !columns.Contains(r.DestColumn));
                    if (fk.Relationships.Count == 0)
                    {
                        originInfo.FKConstraints.Remove(fk);
                        diagram.Links.Remove(dl);
                    }
                }
                else if (fk.Relationships.Any(r => !columns.Contains(r.DestColumn)))
                {
                    fk.LogicalDeletion = true;
                    FormatLink(dl, fk);
                }
                origin.Tag = originInfo.Serialize();
            }
        }

        /// <summary>
        /// Deleting a link drops a new foreign key with it. A link of a key in the database stays:
        /// the key is marked to be dropped, or unmarked when it already was (keepLink set).
        /// </summary>
        public static void CascadeDeleteLink(DiagramLink dl, ref bool keepLink)
        {
            TableNode origin = (TableNode)dl.Origin;
            TableNodeMetadata originInfo = new TableNodeMetadata(origin.Tag.ToString());
            TableNodeMetadata destInfo = new TableNodeMetadata(dl.Destination.Tag.ToString());
            TableFKConstraint fk = DiagUtils.GetConstraintForDestination(originInfo.FKConstraints, destInfo.FullyQualifiedName);
            if (fk == null)
                return;
            if (fk.Logical)
            {
                originInfo.FKConstraints.Remove(fk);
            }
            else
            {
                fk.LogicalDeletion = !fk.LogicalDeletion;
                keepLink = true;
                FormatLink(dl, fk);
            }
            origin.Tag = originInfo.Serialize();
        }

        /// <summary>
        /// Writes every row's texts from its metadata (latest name; type and length) and marks
        /// key columns (image, bold; new keys in blue), foreign key columns (italic) and pending
        /// column changes.
        /// </summary>
        public static void ApplyColumnDecoration(TableNode tbl, ImageList imageList, Font font)
        {
            TableNodeMetadata info = new TableNodeMetadata(tbl.Tag.ToString());
            List<string> fkColumns = info.FKConstraints.Where(f => !f.LogicalDeletion)
                .SelectMany(f => f.Relationships).Select(r => r.OriginColumn).ToList();
            for (int i = 0; i < tbl.Rows.Count; i++)
            {
                ErdColMetadata cm = new ErdColMetadata(tbl[0, i].Tag.ToString());
                Image image = null;
                Font textFont = null;
                Brush textColor = null;
                cm.GetColumnDecoration(info, imageList, font, ref image, ref textFont, ref textColor);
                if (fkColumns.Contains(cm.Column))
                    textFont = new Font(textFont, textFont.Style | FontStyle.Italic);
                tbl[0, i].Text = cm.GetLatestColumn();
                tbl[0, i].Font = textFont;
                tbl[0, i].TextBrush = textColor;
                tbl[0, i].ImageAlign = ImageAlign.MiddleRight;
                tbl[0, i].Image = image;
                tbl[1, i].Text = cm.GetLatestColTypeAndLength();
                tbl[1, i].TextBrush = textColor;
            }
        }

        private static void ApplyTableDecoration(TableNode tbl, TableNodeMetadata info)
        {
            Pen pen = null;
            Brush captionBrush = null;
            string caption = "";
            info.GetTableDecoration(ref pen, ref captionBrush, ref caption);
            tbl.Pen = pen ?? new Pen(FormMain.darkMode ? Color.DarkGray : Color.Black);
            tbl.CaptionBrush = captionBrush;
            tbl.Caption = caption;
        }

        /// <summary>
        /// Same head as a link drawn by hand; keys of the database are black, new ones blue, keys
        /// marked to be dropped dark red.
        /// </summary>
        private static void FormatLink(DiagramLink dl, TableFKConstraint fk)
        {
            Shape line = new Shape(null, new ElementTemplate[] { new LineTemplate(13, 75, 87, 75) }, null, FillMode.Alternate, "Line");
            line.IsArrowhead = true;
            dl.HeadShape = line;
            dl.BaseBrush = new SolidBrush(Color.White);
            Color color;
            if (fk.LogicalDeletion)
                color = Color.DarkRed;
            else if (fk.Logical)
                color = FormMain.darkMode ? Color.LightBlue : Color.Blue;
            else
                color = FormMain.darkMode ? Color.White : Color.Black;
            dl.Pen = new Pen(color);
            dl.HeadPen = new Pen(color);
        }
    }
}
