// Stands in for MindFusion diagramming (MindFusion.Diagramming.Serialization): saves the whole diagram model
// (bounds, nodes, table rows and cells, links, pens, brushes, fonts, images, tags) as JSON and reads it back.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Brush = MindFusion.Drawing.Brush;
using Pen = MindFusion.Drawing.Pen;
using SolidBrush = MindFusion.Drawing.SolidBrush;
using Font = System.Drawing.Font;

namespace MindFusion.Diagramming.Serialization
{
    public static class DiagramJson
    {
        class DiagramData { public float[] Bounds; public int? BackBrush; public List<NodeData> Nodes = new List<NodeData>(); public List<LinkData> Links = new List<LinkData>(); }
        class FontData { public string Name; public float Size; public FontStyle Style; public GraphicsUnit Unit; }
        class ShapeData { public string Id; public bool IsArrowhead; public List<float[]> Lines; }
        class ColumnData { public float Width; public ColumnStyle Style; }
        class CellData { public string Text; public object Tag; public FontData Font; public string Image; public Drawing.ImageAlign ImageAlign; public int? TextBrush; }
        class NodeData
        {
            public string Type; public float[] Bounds; public object Tag; public string Text; public int? Brush, Pen, TextBrush;
            public ShapeData Shape; public bool PolygonalTextLayout; public FontData Font;
            public string Caption; public float CaptionHeight; public int? CaptionBrush; public bool EnableStyledText, Scrollable;
            public string Image; public Drawing.ImageAlign ImageAlign; public List<ColumnData> Columns; public List<List<CellData>> Rows;
        }
        class LinkData
        {
            public int Origin, Destination, OriginIndex, DestinationIndex; public object Tag; public string Text;
            public int? Brush, Pen, TextBrush, HeadPen, HeadBrush, BaseBrush; public ShapeData HeadShape;
        }

        static readonly JsonSerializerSettings settings = new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore };

        public static string Save(Diagram d)
        {
            var data = new DiagramData { Bounds = Rect(d.Bounds), BackBrush = Argb(d.BackBrush) };
            foreach (DiagramNode n in d.Nodes)
            {
                var nd = new NodeData { Bounds = Rect(n.GetBounds()), Tag = n.Tag, Text = n.Text, Brush = Argb(n.Brush), Pen = Argb(n.Pen), TextBrush = Argb(n.TextBrush) };
                // Only shape and table nodes are told apart; a node of any other kind is saved
                // without a Type and comes back as a shape node, while MindFusion's own
                // serialization keeps each node's type.
                if (n is ShapeNode s)
                {
                    nd.Type = "Shape"; nd.Shape = ShapeOf(s.Shape); nd.PolygonalTextLayout = s.PolygonalTextLayout; nd.Font = FontOf(s.Font);
                }
                else if (n is TableNode t)
                {
                    nd.Type = "Table"; nd.Caption = t.Caption; nd.CaptionHeight = t.CaptionHeight; nd.CaptionBrush = Argb(t.CaptionBrush);
                    nd.EnableStyledText = t.EnableStyledText; nd.Scrollable = t.Scrollable; nd.Image = ImageOf(t.Image); nd.ImageAlign = t.ImageAlign;
                    nd.Columns = t.Columns.Select(c => new ColumnData { Width = c.Width, Style = c.ColumnStyle }).ToList();
                    nd.Rows = Enumerable.Range(0, t.RowCount).Select(r => Enumerable.Range(0, t.Columns.Count).Select(c => t[c, r]).Select(c => new CellData
                    {
                        Text = c.Text, Tag = c.Tag, Font = FontOf(c.Font), Image = ImageOf(c.Image), ImageAlign = c.ImageAlign, TextBrush = Argb(c.TextBrush)
                    }).ToList()).ToList();
                }
                data.Nodes.Add(nd);
            }
            // A link keeps only its end nodes, anchor indexes, tag, text and colours; its control
            // points and route are not stored, so loading rebuilds it between its nodes, unlike
            // MindFusion's serialization, which restores them.
            foreach (DiagramLink l in d.Links)
                data.Links.Add(new LinkData
                {
                    Origin = d.Nodes.IndexOf(l.Origin), Destination = d.Nodes.IndexOf(l.Destination), OriginIndex = l.OriginIndex, DestinationIndex = l.DestinationIndex,
                    Tag = l.Tag, Text = l.Text, Brush = Argb(l.Brush), Pen = Argb(l.Pen), TextBrush = Argb(l.TextBrush),
                    HeadPen = Argb(l.HeadPen), HeadBrush = Argb(l.HeadBrush), BaseBrush = Argb(l.BaseBrush), HeadShape = ShapeOf(l.HeadShape)
                });
            return JsonConvert.SerializeObject(data, Formatting.Indented, settings);
        }

        /// <summary>Replaces the diagram's content with the one saved in json.</summary>
        public static void Load(Diagram d, string json)
        {
            var data = JsonConvert.DeserializeObject<DiagramData>(json, settings) ?? throw new FormatException("Empty diagram file.");
            d.ClearAll();
            if (data.Bounds != null) d.Bounds = Rect(data.Bounds);
            if (data.BackBrush.HasValue) d.BackBrush = Brush(data.BackBrush);
            foreach (var nd in data.Nodes)
            {
                DiagramNode n;
                if (nd.Type == "Table")
                {
                    var t = d.Factory.CreateTableNode(Rect(nd.Bounds));
                    t.Caption = nd.Caption; t.CaptionHeight = nd.CaptionHeight; t.CaptionBrush = Brush(nd.CaptionBrush);
                    t.EnableStyledText = nd.EnableStyledText; t.Scrollable = nd.Scrollable; t.Image = Image(nd.Image); t.ImageAlign = nd.ImageAlign;
                    t.RedimTable(nd.Columns.Count, nd.Rows.Count);
                    for (int c = 0; c < nd.Columns.Count; c++) { t.Columns[c].Width = nd.Columns[c].Width; t.Columns[c].ColumnStyle = nd.Columns[c].Style; }
                    for (int r = 0; r < nd.Rows.Count; r++)
                        for (int c = 0; c < nd.Columns.Count; c++)
                        {
                            var cd = nd.Rows[r][c]; var cell = t[c, r];
                            cell.Text = cd.Text; cell.Tag = cd.Tag; cell.Font = Font(cd.Font); cell.Image = Image(cd.Image); cell.ImageAlign = cd.ImageAlign; cell.TextBrush = Brush(cd.TextBrush);
                        }
                    n = t;
                }
                else
                {
                    var s = d.Factory.CreateShapeNode(Rect(nd.Bounds), Shape(nd.Shape));
                    s.PolygonalTextLayout = nd.PolygonalTextLayout; s.Font = Font(nd.Font);
                    n = s;
                }
                n.Tag = nd.Tag; n.Text = nd.Text; n.Brush = Brush(nd.Brush); n.Pen = Pen(nd.Pen); n.TextBrush = Brush(nd.TextBrush);
            }
            foreach (var ld in data.Links)
            {
                DiagramNode o = d.Nodes[ld.Origin], t = d.Nodes[ld.Destination];
                var l = ld.OriginIndex >= 0 || ld.DestinationIndex >= 0
                    ? new DiagramLink(o, ld.OriginIndex, t, ld.DestinationIndex) : d.Factory.CreateDiagramLink(o, t);
                d.Links.Add(l);
                l.Tag = ld.Tag; l.Text = ld.Text; l.Brush = Brush(ld.Brush); l.Pen = Pen(ld.Pen); l.TextBrush = Brush(ld.TextBrush);
                l.HeadPen = Pen(ld.HeadPen); l.HeadBrush = Brush(ld.HeadBrush); l.BaseBrush = Brush(ld.BaseBrush); l.HeadShape = Shape(ld.HeadShape);
            }
        }

        static float[] Rect(RectangleF r) => new[] { r.X, r.Y, r.Width, r.Height };
        static RectangleF Rect(float[] a) => new RectangleF(a[0], a[1], a[2], a[3]);
        /// <summary>
        /// Brushes and pens are reduced to one ARGB colour, so a gradient brush or a pen's width
        /// and dash style is lost and comes back as a solid brush or a pen built from that colour
        /// alone; MindFusion's own serialization keeps them.
        /// </summary>
        static int? Argb(Brush b) => b?.Color.ToArgb();
        static int? Argb(Pen p) => p?.Color.ToArgb();
        static Brush Brush(int? argb) => argb.HasValue ? new SolidBrush(Color.FromArgb(argb.Value)) : null;
        static Pen Pen(int? argb) => argb.HasValue ? new Pen(Color.FromArgb(argb.Value)) : null;
        static FontData FontOf(Font f) => f == null ? null : new FontData { Name = f.Name, Size = f.Size, Style = f.Style, Unit = f.Unit };
        static Font Font(FontData f) => f == null ? null : new Font(f.Name, f.Size, f.Style, f.Unit);

        static ShapeData ShapeOf(Shape s) => s == null ? null : new ShapeData
        {
            Id = s.Id, IsArrowhead = s.IsArrowhead,
            Lines = s.Decorations.OfType<LineTemplate>().Select(t => new[] { t.X1, t.Y1, t.X2, t.Y2 }).ToList()
        };

        static Shape Shape(ShapeData s)
        {
            if (s == null) return null;
            if (s.Lines.Count == 0 && Diagramming.Shape.FromId(s.Id) != null) return Diagramming.Shape.FromId(s.Id);
            return new Shape(null, s.Lines.Select(a => (ElementTemplate)new LineTemplate(a[0], a[1], a[2], a[3])).ToArray(), null, FillMode.Alternate, s.Id)
            { IsArrowhead = s.IsArrowhead };
        }

        static string ImageOf(Image img)
        {
            if (img == null) return null;
            using (var ms = new MemoryStream())
            {
                img.Save(ms, ImageFormat.Png);
                return Convert.ToBase64String(ms.ToArray());
            }
        }

        static Image Image(string base64) => base64 == null ? null : new Bitmap(new MemoryStream(Convert.FromBase64String(base64)));
    }
}
