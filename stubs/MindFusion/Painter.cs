// Stands in for MindFusion diagramming: draws a diagram in document units (millimetres, through the world
// transform) for the view and for Diagram.CreateImage.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using Font = System.Drawing.Font;

namespace MindFusion.Diagramming
{
    /// <summary>
    /// Paints all links first and then all nodes, taking only the colour from each pen or brush and
    /// stroking everything at a fixed width, whereas MindFusion also honours each pen's width; the
    /// arrowhead is a fixed 4 mm in size.
    /// </summary>
    static class Painter
    {
        internal static readonly Font DefaultFont = new Font(FontFamily.GenericSansSerif, 7.5f);

        /// <summary>The font sized in document units, as the drawing runs under a millimetre world transform.</summary>
        static Font World(Font f, FontStyle extra = 0) => new Font(f.FontFamily, f.SizeInPoints * 25.4f / 72f, f.Style | extra, GraphicsUnit.World);

        static Color Of(Drawing.Brush b, Color dflt) => b?.Color ?? dflt;
        static Color Of(Drawing.Pen p, Color dflt) => p?.Color ?? dflt;

        public static void Paint(Graphics g, Diagram d, bool showSelection)
        {
            g.SmoothingMode = SmoothingMode.AntiAlias;
            foreach (DiagramLink l in d.Links) PaintLink(g, l);
            foreach (DiagramNode n in d.Nodes)
            {
                if (n is TableNode t) PaintTable(g, t); else if (n is ShapeNode s) PaintShape(g, s);
            }
            if (!showSelection) return;
            // Each selected item gets only a dashed frame 1 mm outside its bounds, whereas
            // MindFusion draws the item's adjustment handles.
            using (var sel = new System.Drawing.Pen(Color.DodgerBlue, 0.5f) { DashStyle = DashStyle.Dash })
                foreach (var i in d.Selection.Items)
                {
                    var r = i.Extent();
                    r.Inflate(1, 1);
                    g.DrawRectangle(sel, r.X, r.Y, r.Width, r.Height);
                }
        }

        static void PaintLink(Graphics g, DiagramLink l)
        {
            var pts = l.GetPoints();
            PointF a = pts[pts.Length - 2], b = pts[pts.Length - 1];
            using (var pen = new System.Drawing.Pen(Of(l.Pen, Color.Black), 0.3f))
                g.DrawLines(pen, pts);
            float dx = b.X - a.X, dy = b.Y - a.Y, len = (float)Math.Sqrt(dx * dx + dy * dy);
            if (len > 0)
            {
                // Head space: x across the link (0-100), y from the tip (0) back along it (100), 4 mm square.
                float ux = dx / len, uy = dy / len, size = 4;
                PointF P(float x, float y) => new PointF(b.X + ((x - 50) / 100 * size) * -uy - (y / 100 * size) * ux, b.Y + ((x - 50) / 100 * size) * ux - (y / 100 * size) * uy);
                Color head = Of(l.HeadPen, Of(l.Pen, Color.Black));
                if (l.HeadShape != null && l.HeadShape.Decorations.Length > 0)
                {
                    using (var pen = new System.Drawing.Pen(head, 0.3f))
                        foreach (var t in l.HeadShape.Decorations)
                            if (t is LineTemplate lt) g.DrawLine(pen, P(lt.X1, lt.Y1), P(lt.X2, lt.Y2));
                }
                else
                    using (var br = new System.Drawing.SolidBrush(Of(l.HeadBrush, head)))
                        g.FillPolygon(br, new[] { P(50, 0), P(15, 70), P(85, 70) });
            }
            if (l.Text.Length > 0)
                using (var f = World(DefaultFont))
                using (var br = new System.Drawing.SolidBrush(Of(l.TextBrush, Color.Black)))
                    g.DrawString(l.Text, f, br, Geometry.Middle(pts));
        }

        static void PaintShape(Graphics g, ShapeNode s)
        {
            var r = s.GetBounds();
            using (var path = Outline(s.Shape?.Id, r))
            using (var fill = new System.Drawing.SolidBrush(Of(s.Brush, Color.White)))
            using (var pen = new System.Drawing.Pen(Of(s.Pen, Color.Black), 0.3f))
            using (var text = new System.Drawing.SolidBrush(Of(s.TextBrush, Color.Black)))
            using (var fmt = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
            using (var font = World(s.Font ?? DefaultFont))
            {
                g.FillPath(fill, path);
                g.DrawPath(pen, path);
                r.Inflate(-1, -1);
                g.DrawString(s.Text, font, text, r, fmt);
            }
        }

        /// <summary>The outline of a predefined shape; unknown ids draw a rectangle.</summary>
        internal static GraphicsPath Outline(string id, RectangleF r)
        {
            var p = new GraphicsPath();
            float k = Math.Min(r.Width, r.Height) / 4;
            switch (id)
            {
                case "Ellipse": p.AddEllipse(r); break;
                case "RoundRect":
                    p.AddArc(r.X, r.Y, k, k, 180, 90); p.AddArc(r.Right - k, r.Y, k, k, 270, 90);
                    p.AddArc(r.Right - k, r.Bottom - k, k, k, 0, 90); p.AddArc(r.X, r.Bottom - k, k, k, 90, 90);
                    p.CloseFigure();
                    break;
                case "Arrow7": // a box with an arrow point on its left side
                    p.AddPolygon(new[] { new PointF(r.X + k, r.Y), new PointF(r.Right, r.Y), new PointF(r.Right, r.Bottom), new PointF(r.X + k, r.Bottom),
                        new PointF(r.X + k, r.Y + r.Height / 2 + k / 2), new PointF(r.X, r.Y + r.Height / 2), new PointF(r.X + k, r.Y + r.Height / 2 - k / 2) });
                    break;
                // Every other id, such as MindFusion's Decision diamond, is drawn as a plain
                // rectangle here, whereas the library draws each predefined shape's own outline.
                default: p.AddRectangle(r); break;
            }
            return p;
        }

        static void PaintTable(Graphics g, TableNode t)
        {
            var r = t.GetBounds();
            var state = g.Save();
            g.SetClip(r);
            using (var fill = new System.Drawing.SolidBrush(Of(t.Brush, Color.White)))
            using (var caption = new System.Drawing.SolidBrush(Of(t.CaptionBrush, Color.Black)))
            using (var fmt = new StringFormat { LineAlignment = StringAlignment.Center, Trimming = StringTrimming.EllipsisCharacter, FormatFlags = StringFormatFlags.NoWrap })
            {
                g.FillRectangle(fill, r);
                float x = r.X + 1;
                if (t.Image != null) x += DrawImage(g, t.Image, new RectangleF(x, r.Y, r.Width, t.CaptionHeight), false);
                using (var f = World(DefaultFont, StyledText.Style(t.Caption)))
                    g.DrawString(t.CaptionPlainText, f, caption, new RectangleF(x, r.Y, r.Right - x, t.CaptionHeight), fmt);
                float[] widths = t.ColumnWidths();
                using (var grid = new System.Drawing.Pen(Color.FromArgb(90, Of(t.Pen, Color.Black)), 0.1f))
                    for (int row = 0; row < t.RowCount; row++)
                    {
                        float y = r.Y + t.CaptionHeight + row * TableNode.RowHeight;
                        if (y >= r.Bottom) break;
                        g.DrawLine(grid, r.X, y, r.Right, y);
                        float cx = r.X;
                        for (int c = 0; c < widths.Length; c++)
                        {
                            var cell = t[c, row];
                            var cr = new RectangleF(cx + 0.5f, y, widths[c] - 1, TableNode.RowHeight);
                            if (cell.Image != null)
                            {
                                bool right = cell.ImageAlign == Drawing.ImageAlign.MiddleRight;
                                float w = DrawImage(g, cell.Image, cr, right);
                                if (right) cr.Width -= w; else { cr.X += w; cr.Width -= w; }
                            }
                            using (var f = World(cell.Font ?? DefaultFont, StyledText.Style(cell.Text)))
                            using (var tb = new System.Drawing.SolidBrush(Of(cell.TextBrush, Color.Black)))
                                g.DrawString(cell.PlainText, f, tb, cr, fmt);
                            cx += widths[c];
                        }
                    }
            }
            g.Restore(state);
            using (var pen = new System.Drawing.Pen(Of(t.Pen, Color.Black), 0.3f))
            {
                g.DrawRectangle(pen, r.X, r.Y, r.Width, r.Height);
                g.DrawLine(pen, r.X, r.Y + t.CaptionHeight, r.Right, r.Y + t.CaptionHeight);
            }
        }

        /// <summary>Draws an icon at its pixel size (96 dpi) at the left or right of cell; returns the width used.</summary>
        static float DrawImage(Graphics g, Image img, RectangleF cell, bool right)
        {
            float w = img.Width * 25.4f / 96, h = img.Height * 25.4f / 96;
            float x = right ? cell.Right - w : cell.X;
            g.DrawImage(img, x, cell.Y + (cell.Height - h) / 2, w, h);
            return w + 0.5f;
        }
    }
}
