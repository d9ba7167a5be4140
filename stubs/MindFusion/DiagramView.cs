// Stands in for MindFusion diagramming (MindFusion.Diagramming.WinForms): the control that shows a Diagram and
// lets the user select, move, link and delete its items.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MindFusion.Diagramming.WinForms
{
    /// <summary>
    /// Mouse: a click selects (Ctrl adds), a drag on a node's caption or on a shape moves it, a drag from a table
    /// row to a row of another table links the two rows, a drag on empty space or with Alt scrolls, the wheel
    /// scrolls (Ctrl+wheel zooms). Delete removes the selection. Node and link events are raised on the Diagram.
    /// </summary>
    public class DiagramView : Control
    {
        /// <summary>
        /// The mouse handling below is fixed. MindFusion's DiagramView chooses what a drag does
        /// through its Behavior property, which this stub lacks.
        /// </summary>
        enum Mode { None, Move, Link, Pan }

        Diagram diagram;
        float zoom = 100;
        PointF scroll;
        Mode mode;
        DiagramNode dragNode;
        int dragRow;
        PointF dragStart, dragOffset, dragNow;
        bool moved;

        public DiagramView()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint |
                     ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
        }

        public Diagram Diagram
        {
            get => diagram;
            set
            {
                if (diagram != null) diagram.Repaint -= OnRepaint;
                diagram = value;
                if (diagram != null) { diagram.Repaint += OnRepaint; scroll = diagram.Bounds.Location; }
                Invalidate();
            }
        }

        /// <summary>Zoom in percent (100 shows a millimetre of the document as a millimetre on screen).</summary>
        public float ZoomFactor
        {
            get => zoom;
            set { zoom = Math.Max(5, Math.Min(1000, value)); Invalidate(); }
        }

        /// <summary>
        /// Units here are always millimetres, as if the diagram's MeasureUnit were Millimeter. At
        /// zoom 100 one millimetre is 96 / 25.4 ≈ 3.78 pixels.
        /// </summary>
        float PixelsPerUnit => 96 / 25.4f * zoom / 100f;

        public PointF ClientToDoc(Point point) => new PointF(scroll.X + point.X / PixelsPerUnit, scroll.Y + point.Y / PixelsPerUnit);

        /// <summary>Scrolls so that the item is in sight, if it is not already.</summary>
        public void BringIntoView(DiagramItem item)
        {
            if (item == null) return;
            var r = item.Extent();
            var seen = new RectangleF(scroll, new SizeF(ClientSize.Width / PixelsPerUnit, ClientSize.Height / PixelsPerUnit));
            if (seen.Contains(r)) return;
            scroll = new PointF(r.Width > seen.Width ? r.X - 5 : Math.Max(r.Right + 5 - seen.Width, Math.Min(r.X - 5, scroll.X)),
                                r.Height > seen.Height ? r.Y - 5 : Math.Max(r.Bottom + 5 - seen.Height, Math.Min(r.Y - 5, scroll.Y)));
            Invalidate();
        }

        void OnRepaint(object sender, EventArgs e) => Invalidate();

        protected override void OnPaint(PaintEventArgs e)
        {
            var g = e.Graphics;
            g.Clear(diagram?.BackBrush?.Color ?? BackColor);
            if (diagram == null) return;
            g.ScaleTransform(PixelsPerUnit, PixelsPerUnit);
            g.TranslateTransform(-scroll.X, -scroll.Y);
            Painter.Paint(g, diagram, true);
            if (mode == Mode.Link)
                using (var pen = new Pen(Color.Gray, 0.3f) { DashStyle = System.Drawing.Drawing2D.DashStyle.Dash })
                    g.DrawLine(pen, dragStart, dragNow);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Focus();
            if (diagram == null) return;
            var p = ClientToDoc(e.Location);
            dragStart = dragNow = p;
            moved = false;
            dragNode = diagram.GetNodeAt(p);
            DiagramItem hit = (DiagramItem)dragNode ?? diagram.GetLinkAt(p, 1.5f);
            bool ctrl = (ModifierKeys & Keys.Control) != 0;
            if (hit != null && !(ctrl && e.Button != MouseButtons.Left)) diagram.Selection.Toggle(hit, ctrl);
            else if (hit == null && !ctrl) diagram.Selection.Clear();
            if (e.Button != MouseButtons.Left) { mode = Mode.None; return; }
            if ((ModifierKeys & Keys.Alt) != 0 || hit == null) mode = Mode.Pan;
            else if (dragNode is TableNode t && (dragRow = t.RowAt(p)) >= 0) mode = Mode.Link;
            else if (dragNode != null && diagram.AllowNodeModifying(dragNode))
            {
                mode = Mode.Move;
                dragOffset = new PointF(p.X - dragNode.GetBounds().X, p.Y - dragNode.GetBounds().Y);
            }
            else mode = Mode.None;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (diagram == null || mode == Mode.None) return;
            var p = ClientToDoc(e.Location);
            moved |= Math.Abs(p.X - dragStart.X) + Math.Abs(p.Y - dragStart.Y) > 1;
            if (mode == Mode.Pan)
            {
                scroll = new PointF(scroll.X - (p.X - dragStart.X), scroll.Y - (p.Y - dragStart.Y));
                Invalidate();
                return;
            }
            dragNow = p;
            if (mode == Mode.Move && moved)
            {
                var b = dragNode.GetBounds();
                dragNode.SetBounds(new RectangleF(p.X - dragOffset.X, p.Y - dragOffset.Y, b.Width, b.Height));
            }
            Invalidate();
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (diagram != null)
            {
                var p = ClientToDoc(e.Location);
                var node = dragNode;
                if (mode == Mode.Move && moved)
                {
                    var b = node.GetBounds();
                    if (node is ShapeNode)
                    {
                        var cp = new ControlPointEventArgs(node, new PointF(dragStart.X - dragOffset.X, dragStart.Y - dragOffset.Y)) { NewValue = b.Location };
                        diagram.OnShapeModified(cp);
                        node.SetBounds(new RectangleF(cp.NewValue, b.Size));
                    }
                    diagram.OnNodeModified(new NodeEventArgs(node, e.Button));
                }
                else if (mode == Mode.Link && moved)
                {
                    if (diagram.GetNodeAt(p) is TableNode dest && dest != node && dest.RowAt(p) >= 0)
                    {
                        var link = new DiagramLink(node, dragRow, dest, dest.RowAt(p));
                        if (diagram.AllowLink(true, link))
                        {
                            diagram.Links.Add(link);
                            diagram.OnLinkCreated(new LinkEventArgs(link));
                        }
                    }
                }
                else if (node != null && !moved)
                    diagram.OnNodeClicked(new NodeEventArgs(node, e.Button));
            }
            mode = Mode.None;
            dragNode = null;
            Invalidate();
            base.OnMouseUp(e);
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            var p = ClientToDoc(e.Location);
            var node = diagram?.GetNodeAt(p);
            if (node is TableNode t && t.RowAt(p) >= 0) diagram.OnCellDoubleClicked(new CellEventArgs(t, t.RowAt(p), e.Button));
            if (node != null) diagram.OnNodeDoubleClicked(new NodeEventArgs(node, e.Button));
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            if ((ModifierKeys & Keys.Control) != 0) ZoomFactor += e.Delta / 12f;
            else { scroll = new PointF(scroll.X, scroll.Y - e.Delta / 12f); Invalidate(); }
        }

        /// <summary>Delete removes the selected links and nodes, each as its Deleting event allows.</summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (diagram == null || e.KeyCode != Keys.Delete) return;
            foreach (var item in new System.Collections.Generic.List<DiagramItem>(diagram.Selection.Items))
            {
                if (item is DiagramLink l && l.Parent != null && diagram.AllowLink(false, l)) diagram.Links.Remove(l);
                else if (item is DiagramNode n && n.Parent != null && diagram.AllowNodeDeleting(n)) diagram.Nodes.Remove(n);
            }
        }

        protected override bool IsInputKey(Keys keyData) => keyData == Keys.Delete || base.IsInputKey(keyData);
    }
}
