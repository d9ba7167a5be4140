// Stands in for MindFusion diagramming (MindFusion.Diagramming.Export and .Export.Pdf): writes a diagram as a
// one-page PDF with its nodes, captions, rows and links drawn as vector lines and text.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using MindFusion.Diagramming.Export.Pdf;

namespace MindFusion.Diagramming.Export
{
    public class PdfExporter
    {
        /// <summary>Fills the page with the diagram's BackBrush colour.</summary>
        public bool EnableBackground { get; set; } = true;

        public void Export(Diagram diagram, string path)
        {
            var area = diagram.ItemsBounds() ?? diagram.Bounds;
            area.Inflate(10, 10);
            var pdf = new PdfPageWriter(area);
            if (EnableBackground && diagram.BackBrush != null) pdf.Rectangle(area, diagram.BackBrush.Color, null);
            foreach (DiagramLink l in diagram.Links)
            {
                var pts = l.GetPoints();
                PointF a = pts[pts.Length - 2], b = pts[pts.Length - 1], m = Geometry.Middle(pts);
                Color c = l.Pen?.Color ?? Color.Black;
                for (int i = 1; i < pts.Length; i++) pdf.Line(pts[i - 1], pts[i], c);
                float dx = b.X - a.X, dy = b.Y - a.Y, len = (float)Math.Sqrt(dx * dx + dy * dy);
                if (len > 0)
                {
                    float ux = dx / len * 3, uy = dy / len * 3;
                    // The arrowhead is always the same small filled triangle pointing along the
                    // last segment; this stub ignores the link's HeadShape, which MindFusion's
                    // exporter draws as set.
                    pdf.Polygon(new[] { b, new PointF(b.X - ux - uy / 2, b.Y - uy + ux / 2), new PointF(b.X - ux + uy / 2, b.Y - uy - ux / 2) }, l.HeadPen?.Color ?? c);
                }
                if (l.Text.Length > 0) pdf.Text(l.Text, m.X, m.Y, 6, false, l.TextBrush?.Color ?? Color.Black);
            }
            foreach (DiagramNode n in diagram.Nodes)
            {
                var r = n.GetBounds();
                Color pen = n.Pen?.Color ?? Color.Black, fill = n.Brush?.Color ?? Color.White;
                if (n is TableNode t)
                {
                    pdf.Rectangle(r, fill, pen);
                    pdf.Line(new PointF(r.X, r.Y + t.CaptionHeight), new PointF(r.Right, r.Y + t.CaptionHeight), pen);
                    pdf.Text(t.CaptionPlainText, r.X + 1, r.Y + t.CaptionHeight / 2, 7, true, t.CaptionBrush?.Color ?? Color.Black, r.Width - 2);
                    float[] widths = t.ColumnWidths();
                    for (int row = 0; row < t.RowCount; row++)
                    {
                        float y = r.Y + t.CaptionHeight + row * TableNode.RowHeight;
                        if (y + TableNode.RowHeight > r.Bottom + 0.01f) break;
                        float x = r.X;
                        for (int c = 0; c < widths.Length; c++)
                        {
                            var cell = t[c, row];
                            bool bold = cell.Font != null && cell.Font.Bold || cell.Text.Contains("<b>");
                            pdf.Text(cell.PlainText, x + 1, y + TableNode.RowHeight / 2, 6.5f, bold, cell.TextBrush?.Color ?? Color.Black, widths[c] - 2);
                            x += widths[c];
                        }
                    }
                }
                else
                {
                    // Only an Ellipse shape id gets a curved outline here; every other shape,
                    // including polygons and arrows, is drawn as its bounding rectangle, and node
                    // images are not drawn, whereas the library renders each node with its own
                    // geometry and image.
                    if (n is ShapeNode s && s.Shape?.Id == "Ellipse") pdf.Ellipse(r, fill, pen); else pdf.Rectangle(r, fill, pen);
                    var lines = n.Text.Replace("\r", "").Split('\n');
                    for (int i = 0; i < lines.Length; i++)
                    {
                        float y = r.Y + r.Height / 2 + (i - (lines.Length - 1) / 2f) * 3.5f;
                        // Node text is always set in built-in Helvetica at a fixed 7 points in
                        // this stub, ignoring the node's Font, which the library's export uses.
                        pdf.Text(lines[i], r.X + Math.Max(1, (r.Width - PdfPageWriter.TextWidth(lines[i], 7)) / 2), y, 7, false, n.TextBrush?.Color ?? Color.Black, r.Width - 2);
                    }
                }
            }
            File.WriteAllBytes(path, pdf.ToBytes());
        }
    }
}

namespace MindFusion.Diagramming.Export.Pdf
{
    /// <summary>
    /// A minimal PDF 1.4 writer: one page showing a document area given in millimetres (y downwards), with filled
    /// and stroked rectangles, ellipses, polygons, lines and Helvetica text.
    /// </summary>
    public class PdfPageWriter
    {
        const float K = 72f / 25.4f;
        readonly RectangleF area;
        readonly StringBuilder content = new StringBuilder();

        public PdfPageWriter(RectangleF area) { this.area = area; }

        static string N(float v) => v.ToString("0.###", CultureInfo.InvariantCulture);
        string X(float x) => N((x - area.X) * K);
        string Y(float y) => N((area.Bottom - y) * K);
        static string Rgb(Color c) => N(c.R / 255f) + " " + N(c.G / 255f) + " " + N(c.B / 255f);
        void Colors(Color? fill, Color? stroke)
        {
            if (fill.HasValue) content.Append(Rgb(fill.Value)).Append(" rg\n");
            if (stroke.HasValue) content.Append(Rgb(stroke.Value)).Append(" RG 0.6 w\n");
        }
        void Paint(Color? fill, Color? stroke) => content.Append(fill.HasValue && stroke.HasValue ? "B\n" : fill.HasValue ? "f\n" : "S\n");

        public void Rectangle(RectangleF r, Color? fill, Color? stroke)
        {
            Colors(fill, stroke);
            content.Append($"{X(r.X)} {Y(r.Bottom)} {N(r.Width * K)} {N(r.Height * K)} re\n");
            Paint(fill, stroke);
        }

        public void Ellipse(RectangleF r, Color? fill, Color? stroke)
        {
            float cx = r.X + r.Width / 2, cy = r.Y + r.Height / 2, rx = r.Width / 2, ry = r.Height / 2, m = 0.5523f;
            Colors(fill, stroke);
            content.Append($"{X(cx + rx)} {Y(cy)} m\n");
            content.Append($"{X(cx + rx)} {Y(cy + m * ry)} {X(cx + m * rx)} {Y(cy + ry)} {X(cx)} {Y(cy + ry)} c\n");
            content.Append($"{X(cx - m * rx)} {Y(cy + ry)} {X(cx - rx)} {Y(cy + m * ry)} {X(cx - rx)} {Y(cy)} c\n");
            content.Append($"{X(cx - rx)} {Y(cy - m * ry)} {X(cx - m * rx)} {Y(cy - ry)} {X(cx)} {Y(cy - ry)} c\n");
            content.Append($"{X(cx + m * rx)} {Y(cy - ry)} {X(cx + rx)} {Y(cy - m * ry)} {X(cx + rx)} {Y(cy)} c h\n");
            Paint(fill, stroke);
        }

        public void Polygon(PointF[] points, Color fill)
        {
            Colors(fill, null);
            content.Append($"{X(points[0].X)} {Y(points[0].Y)} m\n");
            foreach (var p in points.Skip(1)) content.Append($"{X(p.X)} {Y(p.Y)} l\n");
            content.Append("h\n");
            Paint(fill, null);
        }

        public void Line(PointF a, PointF b, Color color)
        {
            Colors(null, color);
            content.Append($"{X(a.X)} {Y(a.Y)} m {X(b.X)} {Y(b.Y)} l\n");
            Paint(null, color);
        }

        /// <summary>Approximate width in millimetres of Helvetica text of the given point size.</summary>
        public static float TextWidth(string text, float size) => text.Length * size * 0.5f / K;

        /// <summary>One line of text starting at x with its middle at y, cut to maxWidth millimetres.</summary>
        public void Text(string text, float x, float y, float size, bool bold, Color color, float maxWidth = float.MaxValue)
        {
            while (text.Length > 0 && TextWidth(text, size) > maxWidth) text = text.Substring(0, text.Length - 1);
            if (text.Length == 0) return;
            var s = new StringBuilder();
            foreach (char ch in text)
                s.Append(ch == '(' || ch == ')' || ch == '\\' ? "\\" + ch : ch < 32 || ch > 255 ? "?" : ch.ToString());
            content.Append($"BT {Rgb(color)} rg /{(bold ? "F2" : "F1")} {N(size)} Tf {X(x)} {N((area.Bottom - y) * K - size * 0.35f)} Td ({s}) Tj ET\n");
        }

        public byte[] ToBytes()
        {
            var latin1 = Encoding.GetEncoding(28591);
            byte[] stream = latin1.GetBytes(content.ToString());
            var objects = new List<string>
            {
                "<< /Type /Catalog /Pages 2 0 R >>",
                "<< /Type /Pages /Kids [3 0 R] /Count 1 >>",
                $"<< /Type /Page /Parent 2 0 R /MediaBox [0 0 {N(area.Width * K)} {N(area.Height * K)}] /Contents 4 0 R /Resources << /Font << /F1 5 0 R /F2 6 0 R >> >> >>",
                null,
                "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica /Encoding /WinAnsiEncoding >>",
                "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica-Bold /Encoding /WinAnsiEncoding >>",
            };
            var ms = new MemoryStream();
            var offsets = new List<long>();
            void Write(string s) { var b = latin1.GetBytes(s); ms.Write(b, 0, b.Length); }
            Write("%PDF-1.4\n");
            for (int i = 0; i < objects.Count; i++)
            {
                offsets.Add(ms.Position);
                if (objects[i] != null) { Write($"{i + 1} 0 obj\n{objects[i]}\nendobj\n"); continue; }
                Write($"{i + 1} 0 obj\n<< /Length {stream.Length} >>\nstream\n");
                ms.Write(stream, 0, stream.Length);
                Write("\nendstream\nendobj\n");
            }
            long xref = ms.Position;
            Write($"xref\n0 {objects.Count + 1}\n0000000000 65535 f \n");
            foreach (var o in offsets) Write(o.ToString("0000000000") + " 00000 n \n");
            Write($"trailer\n<< /Size {objects.Count + 1} /Root 1 0 R >>\nstartxref\n{xref}\n%%EOF\n");
            return ms.ToArray();
        }
    }
}
