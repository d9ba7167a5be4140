// Stands in for MindFusion diagramming (MindFusion.Diagramming): the diagram model (nodes, tables with rows and
// cells, links, selection, events) with JSON save and load.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Brush = MindFusion.Drawing.Brush;
using Pen = MindFusion.Drawing.Pen;
using Font = System.Drawing.Font;

namespace MindFusion.Diagramming
{
    public enum Relationship { OneToMany }
    public enum ColumnStyle { FixedWidth, AutoWidth }
    public enum Anchoring { Ignore }

    /// <summary>A named set of item appearance settings; the program only names the type.</summary>
    public class Style { }

    public class Diagram
    {
        RectangleF bounds = new RectangleF(0, 0, 210, 297);
        Brush backBrush = new Drawing.SolidBrush(Color.White);
        bool dirty;

        public Diagram()
        {
            Nodes = new DiagramNodeCollection(this);
            Links = new DiagramLinkCollection(this);
            Factory = new Factory(this);
            Selection = new Selection(this);
        }

        public DiagramNodeCollection Nodes { get; }
        public DiagramLinkCollection Links { get; }
        public Factory Factory { get; }
        public Selection Selection { get; }
        /// <summary>Links follow their nodes when these move (always so here).</summary>
        public bool DynamicLinks { get; set; } = true;
        /// <summary>Document area in millimetres.</summary>
        public RectangleF Bounds { get => bounds; set { bounds = value; Changed(); } }
        public Brush BackBrush { get => backBrush; set { backBrush = value; Changed(false); } }
        public bool Dirty
        {
            get => dirty;
            set { if (dirty == value) return; dirty = value; DirtyChanged?.Invoke(this, EventArgs.Empty); }
        }

        public event EventHandler DirtyChanged;
        public event EventHandler SelectionChanged;
        public event EventHandler<NodeEventArgs> NodeClicked;
        public event EventHandler<NodeEventArgs> NodeDoubleClicked;
        public event EventHandler<CellEventArgs> CellDoubleClicked;
        public event EventHandler<NodeEventArgs> NodeModified;
#pragma warning disable CS0067 // The view lets no node be drawn by hand, so NodeCreating is never raised.
        public event EventHandler<NodeValidationEventArgs> NodeCreating;
#pragma warning restore CS0067
        public event EventHandler<NodeValidationEventArgs> NodeModifying;
        public event EventHandler<NodeValidationEventArgs> NodeDeleting;
        public event EventHandler<LinkValidationEventArgs> LinkCreating;
        public event EventHandler<LinkValidationEventArgs> LinkDeleting;
        public event EventHandler<LinkEventArgs> LinkCreated;
        /// <summary>Raised when the user moves a shape node; the node ends at NewValue.</summary>
        public event EventHandler<ControlPointEventArgs> ShapeModified;
        internal event EventHandler Repaint;

        internal void Changed(bool modifies = true)
        {
            if (modifies) Dirty = true;
            Repaint?.Invoke(this, EventArgs.Empty);
        }

        internal void OnSelectionChanged() { SelectionChanged?.Invoke(this, EventArgs.Empty); Changed(false); }
        internal void OnNodeClicked(NodeEventArgs e) => NodeClicked?.Invoke(this, e);
        internal void OnNodeDoubleClicked(NodeEventArgs e) => NodeDoubleClicked?.Invoke(this, e);
        internal void OnCellDoubleClicked(CellEventArgs e) => CellDoubleClicked?.Invoke(this, e);
        internal void OnNodeModified(NodeEventArgs e) => NodeModified?.Invoke(this, e);
        internal void OnShapeModified(ControlPointEventArgs e) => ShapeModified?.Invoke(this, e);
        internal void OnLinkCreated(LinkEventArgs e) => LinkCreated?.Invoke(this, e);
        internal bool Allow(EventHandler<NodeValidationEventArgs> h, DiagramNode n)
        {
            var e = new NodeValidationEventArgs(n);
            h?.Invoke(this, e);
            return !e.Cancel;
        }
        internal bool AllowNodeModifying(DiagramNode n) => Allow(NodeModifying, n);
        internal bool AllowNodeDeleting(DiagramNode n) => Allow(NodeDeleting, n);
        internal bool AllowLink(bool creating, DiagramLink l)
        {
            var e = new LinkValidationEventArgs(l);
            (creating ? LinkCreating : LinkDeleting)?.Invoke(this, e);
            return !e.Cancel;
        }

        /// <summary>The topmost node under a document point, or null.</summary>
        public DiagramNode GetNodeAt(PointF point)
        {
            for (int i = Nodes.Count - 1; i >= 0; i--)
                if (Nodes[i].GetBounds().Contains(point)) return Nodes[i];
            return null;
        }

        internal DiagramLink GetLinkAt(PointF p, float tolerance)
        {
            for (int i = Links.Count - 1; i >= 0; i--)
            {
                var pts = Links[i].GetPoints();
                for (int j = 1; j < pts.Length; j++)
                    if (Geometry.DistanceToSegment(p, pts[j - 1], pts[j]) <= tolerance) return Links[i];
            }
            return null;
        }

        public void ClearAll()
        {
            Selection.Clear();
            Links.Clear();
            Nodes.Clear();
        }

        /// <summary>Sets Bounds to the rectangle holding every item, widened by margin.</summary>
        public void ResizeToFitItems(float margin)
        {
            RectangleF? all = ItemsBounds();
            if (all.HasValue)
            {
                var r = all.Value;
                r.Inflate(margin, margin);
                Bounds = r;
            }
        }

        internal RectangleF? ItemsBounds()
        {
            RectangleF? all = null;
            foreach (DiagramNode n in Nodes)
                all = all.HasValue ? RectangleF.Union(all.Value, n.GetBounds()) : n.GetBounds();
            return all;
        }

        public Bitmap CreateImage() => CreateImage(Bounds, 100f);

        /// <summary>Renders the part of the document within clip; scale is in percent.</summary>
        public Bitmap CreateImage(RectangleF clip, float scale)
        {
            float k = 96f / 25.4f * scale / 100f;
            var bmp = new Bitmap(Math.Max(1, (int)Math.Ceiling(clip.Width * k)), Math.Max(1, (int)Math.Ceiling(clip.Height * k)));
            bmp.SetResolution(96, 96);
            using (var g = Graphics.FromImage(bmp))
            {
                g.Clear(backBrush?.Color ?? Color.White);
                g.ScaleTransform(k, k);
                g.TranslateTransform(-clip.X, -clip.Y);
                Painter.Paint(g, this, false);
            }
            return bmp;
        }

        /// <summary>The whole model as JSON, read back by LoadFromJson.</summary>
        public string SaveToJson() => Serialization.DiagramJson.Save(this);

        public void LoadFromJson(string json) => Serialization.DiagramJson.Load(this, json);
    }

    public class Factory
    {
        readonly Diagram diagram;
        internal Factory(Diagram diagram) { this.diagram = diagram; }

        public ShapeNode CreateShapeNode(RectangleF bounds, Shape shape)
        {
            var n = new ShapeNode { Shape = shape };
            n.SetBounds(bounds);
            diagram.Nodes.Add(n);
            return n;
        }

        public TableNode CreateTableNode(RectangleF bounds)
        {
            var n = new TableNode();
            n.SetBounds(bounds);
            diagram.Nodes.Add(n);
            return n;
        }

        public DiagramLink CreateDiagramLink(DiagramNode origin, DiagramNode destination)
        {
            var l = new DiagramLink(origin, -1, destination, -1);
            diagram.Links.Add(l);
            return l;
        }
    }

    public abstract class DiagramItem
    {
        object tag;
        string text = "";
        Brush brush, textBrush;
        Pen pen;

        /// <summary>The diagram holding the item, or null once it is removed.</summary>
        public Diagram Parent { get; internal set; }
        public object Tag { get => tag; set { tag = value; Changed(); } }
        public string Text { get => text; set { text = value ?? ""; Changed(); } }
        public Brush Brush { get => brush; set { brush = value; Changed(); } }
        public Pen Pen { get => pen; set { pen = value; Changed(); } }
        public Brush TextBrush { get => textBrush; set { textBrush = value; Changed(); } }

        internal void Changed() => Parent?.Changed();
        internal abstract RectangleF Extent();
    }

    public abstract class DiagramNode : DiagramItem
    {
        RectangleF bounds;

        public RectangleF GetBounds() => bounds;
        internal void SetBounds(RectangleF r) { bounds = r; Changed(); }
        internal override RectangleF Extent() => bounds;

        public void Resize(float width, float height) => SetBounds(new RectangleF(bounds.X, bounds.Y, width, height));

        /// <summary>Brings the node in front of the others (true: behind the selection too, same here).</summary>
        public void ZTop(bool preserveGroup)
        {
            if (Parent == null) return;
            Parent.Nodes.MoveToTop(this);
            Parent.Changed(false);
        }

        public IEnumerable<DiagramLink> GetAllLinks() =>
            Parent == null ? new DiagramLink[0] : Parent.Links.Where(l => l.Origin == this || l.Destination == this).ToArray();
    }

    public class ShapeNode : DiagramNode
    {
        Font font;
        public Shape Shape { get; set; }
        public bool PolygonalTextLayout { get; set; }
        public Font Font { get => font; set { font = value; Changed(); } }
    }

    public class TableNode : DiagramNode
    {
        readonly List<Column> columns = new List<Column>();
        readonly List<Row> rows = new List<Row>();
        string caption = "";
        Brush captionBrush;
        Image image;
        Drawing.ImageAlign imageAlign;
        internal const float RowHeight = 6;

        public string Caption { get => caption; set { caption = value ?? ""; Changed(); } }
        public string CaptionPlainText => StyledText.Plain(caption);
        public float CaptionHeight { get; set; } = 6;
        public Brush CaptionBrush { get => captionBrush; set { captionBrush = value; Changed(); } }
        /// <summary>Caption and cells may hold &lt;b&gt;, &lt;i&gt; and &lt;u&gt; tags.</summary>
        public bool EnableStyledText { get; set; }
        public bool Scrollable { get; set; }
        public Image Image { get => image; set { image = value; Changed(); } }
        public Drawing.ImageAlign ImageAlign { get => imageAlign; set { imageAlign = value; Changed(); } }
        public IReadOnlyList<Column> Columns => columns;
        public IReadOnlyList<Row> Rows => rows;
        public int RowCount => rows.Count;

        public Cell this[int column, int row] => rows[row].Cells[column];

        /// <summary>Sets the number of columns and rows, keeping the cells that remain.</summary>
        public void RedimTable(int columnCount, int rowCount)
        {
            while (columns.Count > columnCount) columns.RemoveAt(columns.Count - 1);
            while (columns.Count < columnCount) columns.Add(new Column());
            while (rows.Count > rowCount) DeleteRow(rows.Count - 1);
            while (rows.Count < rowCount) rows.Add(new Row(this));
            foreach (var r in rows) r.Fit(columnCount);
            Changed();
        }

        public int AddRow()
        {
            var r = new Row(this);
            r.Fit(columns.Count);
            rows.Add(r);
            Changed();
            return rows.Count - 1;
        }

        /// <summary>Removes the row and its links; links of later rows move up with them.</summary>
        public void DeleteRow(int row)
        {
            foreach (var l in rows[row].IncomingLinks.Concat(rows[row].OutgoingLinks).ToArray())
                if (Parent != null) Parent.Links.Remove(l); else l.Detach();
            rows.RemoveAt(row);
            foreach (var r in rows)
            {
                foreach (var l in r.OutgoingLinks) if (l.OriginIndex > row) l.OriginIndex--;
                foreach (var l in r.IncomingLinks) if (l.DestinationIndex > row) l.DestinationIndex--;
            }
            Changed();
        }

        /// <summary>Links row originRow of this table to row destinationRow of destination.</summary>
        public DiagramLink AddRelation(int originRow, Relationship relationship, TableNode destination, int destinationRow)
        {
            var l = new DiagramLink(this, originRow, destination, destinationRow);
            Parent?.Links.Add(l);
            return l;
        }

        /// <summary>Row under a document point, or -1 on the caption or below the last visible row.</summary>
        public int RowAt(PointF p)
        {
            var b = GetBounds();
            if (!b.Contains(p) || p.Y < b.Top + CaptionHeight) return -1;
            int i = (int)((p.Y - b.Top - CaptionHeight) / RowHeight);
            return i < rows.Count ? i : -1;
        }

        internal float RowCenterY(int row)
        {
            var b = GetBounds();
            float y = b.Top + CaptionHeight + (row + 0.5f) * RowHeight;
            return Math.Min(y, b.Bottom - 1);
        }

        /// <summary>Column widths across the node: AutoWidth columns share what the fixed ones leave.</summary>
        internal float[] ColumnWidths()
        {
            float w = GetBounds().Width, fixedW = columns.Where(c => c.ColumnStyle != ColumnStyle.AutoWidth).Sum(c => c.Width);
            int autos = columns.Count(c => c.ColumnStyle == ColumnStyle.AutoWidth);
            return columns.Select(c => c.ColumnStyle == ColumnStyle.AutoWidth ? Math.Max(0, (w - fixedW) / autos) : c.Width).ToArray();
        }

        public class Column
        {
            public float Width { get; set; } = 20;
            public ColumnStyle ColumnStyle { get; set; }
        }

        public class Row
        {
            internal readonly TableNode Table;
            internal readonly List<Cell> Cells = new List<Cell>();
            internal readonly List<DiagramLink> incoming = new List<DiagramLink>(), outgoing = new List<DiagramLink>();
            internal Row(TableNode table) { Table = table; }

            public IReadOnlyList<DiagramLink> IncomingLinks => incoming;
            public IReadOnlyList<DiagramLink> OutgoingLinks => outgoing;

            internal void Fit(int count)
            {
                while (Cells.Count > count) Cells.RemoveAt(Cells.Count - 1);
                while (Cells.Count < count) Cells.Add(new Cell(Table));
            }
        }

        public class Cell
        {
            readonly TableNode table;
            string text = "";
            object tag;
            Font font;
            Image image;
            Drawing.ImageAlign imageAlign;
            Brush textBrush;
            internal Cell(TableNode table) { this.table = table; }

            public string Text { get => text; set { text = value ?? ""; table.Changed(); } }
            public string PlainText => StyledText.Plain(text);
            public object Tag { get => tag; set { tag = value; table.Changed(); } }
            public Font Font { get => font; set { font = value; table.Changed(); } }
            public Image Image { get => image; set { image = value; table.Changed(); } }
            public Drawing.ImageAlign ImageAlign { get => imageAlign; set { imageAlign = value; table.Changed(); } }
            public Brush TextBrush { get => textBrush; set { textBrush = value; table.Changed(); } }
        }
    }

    public class DiagramLink : DiagramItem
    {
        Pen headPen;
        Brush headBrush, baseBrush;
        Shape headShape;

        internal DiagramLink(DiagramNode origin, int originIndex, DiagramNode destination, int destinationIndex)
        {
            Origin = origin; OriginIndex = originIndex; Destination = destination; DestinationIndex = destinationIndex;
        }

        public DiagramNode Origin { get; }
        public DiagramNode Destination { get; }
        /// <summary>Row of the origin table the link starts at; -1 when it starts at the node.</summary>
        public int OriginIndex { get; internal set; }
        public int DestinationIndex { get; internal set; }
        public Pen HeadPen { get => headPen; set { headPen = value; Changed(); } }
        public Brush HeadBrush { get => headBrush; set { headBrush = value; Changed(); } }
        public Brush BaseBrush { get => baseBrush; set { baseBrush = value; Changed(); } }
        /// <summary>Arrowhead at the destination; null draws a plain triangle.</summary>
        public Shape HeadShape { get => headShape; set { headShape = value; Changed(); } }

        internal TableNode.Row OriginRow => Origin is TableNode t && OriginIndex >= 0 && OriginIndex < t.Rows.Count ? t.Rows[OriginIndex] : null;
        internal TableNode.Row DestinationRow => Destination is TableNode t && DestinationIndex >= 0 && DestinationIndex < t.Rows.Count ? t.Rows[DestinationIndex] : null;

        internal void Attach() { OriginRow?.outgoing.Add(this); DestinationRow?.incoming.Add(this); }
        internal void Detach() { OriginRow?.outgoing.Remove(this); DestinationRow?.incoming.Remove(this); }

        /// <summary>The points of the link's line. Row links leave and enter at the sides of the tables at the
        /// row's height (one table above the other: both on the right, with a bend); node links join the node
        /// centres, cut at the node outlines.</summary>
        internal PointF[] GetPoints()
        {
            RectangleF ro = Origin.GetBounds(), rd = Destination.GetBounds();
            PointF co = Geometry.Center(ro), cd = Geometry.Center(rd);
            if (OriginRow == null || DestinationRow == null)
            {
                PointF a = OriginRow != null ? new PointF(cd.X < co.X ? ro.Left : ro.Right, ((TableNode)Origin).RowCenterY(OriginIndex)) : co;
                PointF b = DestinationRow != null ? new PointF(cd.X < co.X ? rd.Right : rd.Left, ((TableNode)Destination).RowCenterY(DestinationIndex)) : cd;
                return new[] { OriginRow == null ? Geometry.Clip(ro, b, co) : a, DestinationRow == null ? Geometry.Clip(rd, a, cd) : b };
            }
            float ya = ((TableNode)Origin).RowCenterY(OriginIndex), yb = ((TableNode)Destination).RowCenterY(DestinationIndex);
            if (rd.Left >= ro.Right) return new[] { new PointF(ro.Right, ya), new PointF(rd.Left, yb) };
            if (rd.Right <= ro.Left) return new[] { new PointF(ro.Left, ya), new PointF(rd.Right, yb) };
            float x = Math.Max(ro.Right, rd.Right) + 8;
            return new[] { new PointF(ro.Right, ya), new PointF(x, ya), new PointF(x, yb), new PointF(rd.Right, yb) };
        }

        internal override RectangleF Extent()
        {
            var p = GetPoints();
            return RectangleF.FromLTRB(p.Min(q => q.X), p.Min(q => q.Y), p.Max(q => q.X), p.Max(q => q.Y));
        }
    }

    public class DiagramNodeCollection : IEnumerable<DiagramNode>
    {
        readonly Diagram diagram;
        readonly List<DiagramNode> items = new List<DiagramNode>();
        internal DiagramNodeCollection(Diagram diagram) { this.diagram = diagram; }

        public int Count => items.Count;
        public DiagramNode this[int index] => items[index];
        public int IndexOf(DiagramNode node) => items.IndexOf(node);

        /// <summary>Adds the node unless it is already in the diagram.</summary>
        public void Add(DiagramNode node)
        {
            if (node == null || items.Contains(node)) return;
            node.Parent?.Nodes.Remove(node);
            items.Add(node);
            node.Parent = diagram;
            diagram.Changed();
        }

        /// <summary>Removes the node with its links; a node not in the diagram (or null) is ignored.</summary>
        public void Remove(DiagramNode node)
        {
            if (node == null || !items.Contains(node)) return;
            foreach (var l in node.GetAllLinks()) diagram.Links.Remove(l);
            diagram.Selection.Remove(node);
            items.Remove(node);
            node.Parent = null;
            diagram.Changed();
        }

        public void Clear()
        {
            for (int i = items.Count - 1; i >= 0; i--) Remove(items[i]);
        }

        internal void MoveToTop(DiagramNode node) { items.Remove(node); items.Add(node); }

        public IEnumerator<DiagramNode> GetEnumerator() => items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class DiagramLinkCollection : IEnumerable<DiagramLink>
    {
        readonly Diagram diagram;
        readonly List<DiagramLink> items = new List<DiagramLink>();
        internal DiagramLinkCollection(Diagram diagram) { this.diagram = diagram; }

        public int Count => items.Count;
        public DiagramLink this[int index] => items[index];

        public void Add(DiagramLink link)
        {
            if (link == null || items.Contains(link)) return;
            items.Add(link);
            link.Parent = diagram;
            link.Attach();
            diagram.Changed();
        }

        /// <summary>Removes the link from the diagram and from its rows; one not in the diagram is ignored.</summary>
        public void Remove(DiagramLink link)
        {
            if (link == null || !items.Remove(link)) return;
            link.Detach();
            diagram.Selection.Remove(link);
            link.Parent = null;
            diagram.Changed();
        }

        internal void Clear()
        {
            for (int i = items.Count - 1; i >= 0; i--) Remove(items[i]);
        }

        public IEnumerator<DiagramLink> GetEnumerator() => items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class Selection
    {
        readonly Diagram diagram;
        readonly List<DiagramItem> items = new List<DiagramItem>();
        internal Selection(Diagram diagram) { this.diagram = diagram; }

        public IReadOnlyList<DiagramItem> Items => items;

        /// <summary>The rectangle holding every selected item.</summary>
        public RectangleF GetBounds()
        {
            if (items.Count == 0) return RectangleF.Empty;
            var r = items[0].Extent();
            foreach (var i in items) r = RectangleF.Union(r, i.Extent());
            return r;
        }

        public void Clear()
        {
            if (items.Count == 0) return;
            items.Clear();
            diagram.OnSelectionChanged();
        }

        internal void Toggle(DiagramItem item, bool add)
        {
            if (!add && items.Count == 1 && items[0] == item) return;
            if (!add) items.Clear();
            if (add && items.Contains(item)) items.Remove(item); else items.Add(item);
            diagram.OnSelectionChanged();
        }

        internal void Remove(DiagramItem item)
        {
            if (items.Remove(item)) diagram.OnSelectionChanged();
        }
    }

    /// <summary>Outline of a shape node or link head, found by id.</summary>
    public class Shape
    {
        static readonly Dictionary<string, Shape> byId = new Dictionary<string, Shape>();
        /// <summary>
        /// Only these four ids are predefined in this stub, so FromId gives null for any other
        /// built-in shape name, unlike MindFusion, whose shape library predefines many more.
        /// </summary>
        static Shape()
        {
            foreach (var id in new[] { "Rectangle", "RoundRect", "Ellipse", "Arrow7" })
                new Shape(null, null, null, FillMode.Alternate, id);
        }

        /// <summary>
        /// The outline, text area and fill mode are ignored here, and only the id and decorations
        /// are kept, unlike MindFusion, where the outline defines the form drawn for nodes and
        /// arrowheads that use the shape.
        /// </summary>
        public Shape(ElementTemplate[] outline, ElementTemplate[] decorations, ElementTemplate[] textArea, FillMode fillMode, string id)
        {
            Id = id;
            Decorations = decorations ?? new ElementTemplate[0];
            if (id != null) byId[id] = this;
        }

        public string Id { get; }
        public bool IsArrowhead { get; set; }
        internal ElementTemplate[] Decorations { get; }

        /// <summary>A predefined or previously created shape, or null.</summary>
        public static Shape FromId(string id) => id != null && byId.TryGetValue(id, out Shape s) ? s : null;
    }

    public abstract class ElementTemplate { }

    /// <summary>A line in a shape's 0-100 coordinate space.</summary>
    public class LineTemplate : ElementTemplate
    {
        public LineTemplate(float x1, float y1, float x2, float y2) { X1 = x1; Y1 = y1; X2 = x2; Y2 = y2; }
        internal float X1 { get; }
        internal float Y1 { get; }
        internal float X2 { get; }
        internal float Y2 { get; }
    }

    public class NodeEventArgs : EventArgs
    {
        public NodeEventArgs(DiagramNode node, MouseButtons mouseButton) { Node = node; MouseButton = mouseButton; }
        public DiagramNode Node { get; }
        public MouseButtons MouseButton { get; }
    }

    public class CellEventArgs : EventArgs
    {
        public CellEventArgs(TableNode table, int row, MouseButtons mouseButton) { Table = table; Row = row; MouseButton = mouseButton; }
        public TableNode Table { get; }
        public int Row { get; }
        public MouseButtons MouseButton { get; }
    }

    public class NodeValidationEventArgs : EventArgs
    {
        public NodeValidationEventArgs(DiagramNode node) { Node = node; }
        public DiagramNode Node { get; }
        public bool Cancel { get; set; }
        /// <summary>Stops the mouse operation that raised the event.</summary>
        public void CancelDrag() { Cancel = true; }
    }

    public class LinkEventArgs : EventArgs
    {
        public LinkEventArgs(DiagramLink link) { Link = link; }
        public DiagramLink Link { get; }
    }

    public class LinkValidationEventArgs : EventArgs
    {
        public LinkValidationEventArgs(DiagramLink link) { Link = link; }
        public DiagramLink Link { get; }
        public bool Cancel { get; set; }
        public void CancelDrag() { Cancel = true; }
    }

    public class ControlPointEventArgs : EventArgs
    {
        public ControlPointEventArgs(DiagramItem item, PointF oldValue) { Item = item; OldValue = oldValue; NewValue = oldValue; }
        public DiagramItem Item { get; }
        public PointF OldValue { get; }
        public PointF NewValue { get; set; }
    }

    static class StyledText
    {
        public static string Plain(string s) => Regex.Replace(s ?? "", "<[^>]*>", "");
        public static FontStyle Style(string s) =>
            (s.Contains("<b>") ? FontStyle.Bold : 0) | (s.Contains("<i>") ? FontStyle.Italic : 0) | (s.Contains("<u>") ? FontStyle.Underline : 0);
    }

    static class Geometry
    {
        public static PointF Center(RectangleF r) => new PointF(r.X + r.Width / 2, r.Y + r.Height / 2);

        /// <summary>Where the segment from outside to the centre c of r crosses r's outline.</summary>
        public static PointF Clip(RectangleF r, PointF outside, PointF c)
        {
            float dx = outside.X - c.X, dy = outside.Y - c.Y;
            if (dx == 0 && dy == 0) return c;
            float tx = dx == 0 ? float.MaxValue : (r.Width / 2) / Math.Abs(dx), ty = dy == 0 ? float.MaxValue : (r.Height / 2) / Math.Abs(dy);
            float t = Math.Min(1, Math.Min(tx, ty));
            return new PointF(c.X + dx * t, c.Y + dy * t);
        }

        /// <summary>The middle of the middle segment of a line.</summary>
        public static PointF Middle(PointF[] p)
        {
            PointF a = p[(p.Length - 1) / 2], b = p[(p.Length - 1) / 2 + 1];
            return new PointF((a.X + b.X) / 2, (a.Y + b.Y) / 2);
        }

        public static float DistanceToSegment(PointF p, PointF a, PointF b)
        {
            float dx = b.X - a.X, dy = b.Y - a.Y, len = dx * dx + dy * dy;
            float t = len == 0 ? 0 : Math.Max(0, Math.Min(1, ((p.X - a.X) * dx + (p.Y - a.Y) * dy) / len));
            float x = a.X + t * dx - p.X, y = a.Y + t * dy - p.Y;
            return (float)Math.Sqrt(x * x + y * y);
        }
    }
}
