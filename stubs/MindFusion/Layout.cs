// Stands in for MindFusion diagramming (MindFusion.Diagramming.Layout): simple deterministic arrangements that
// place the nodes without overlap.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace MindFusion.Diagramming.Layout
{
    public enum MultipleGraphsPlacement { MinimalArea }
    public enum Direction { Straight, Reversed }
    public enum Orientation { Vertical, Horizontal }
    public enum LayeredLayoutLinkType { Straight }

    /// <summary>
    /// Places linked nodes next to each other: nodes in breadth-first order of their connected groups, laid in rows
    /// of about square overall size, NodeDistance apart.
    /// </summary>
    public class SpringLayout
    {
        public bool EnableClusters { get; set; }
        public bool GrowToFit { get; set; }
        public bool Randomize { get; set; }
        public bool MinimizeCrossings { get; set; }
        public bool SplitGraph { get; set; }
        public float RepulsionFactor { get; set; }
        public float NodeDistance { get; set; } = 50;
        public float Stretch { get; set; }
        public SizeF Margins { get; set; } = new SizeF(10, 10);
        public MultipleGraphsPlacement MultipleGraphsPlacement { get; set; }

        public bool Arrange(Diagram diagram)
        {
            var order = new List<DiagramNode>();
            foreach (DiagramNode start in diagram.Nodes)
            {
                if (order.Contains(start)) continue;
                var queue = new Queue<DiagramNode>(new[] { start });
                order.Add(start);
                while (queue.Count > 0)
                    foreach (var l in queue.Dequeue().GetAllLinks())
                        foreach (var n in new[] { l.Origin, l.Destination })
                            if (!order.Contains(n)) { order.Add(n); queue.Enqueue(n); }
            }
            if (order.Count == 0) return false;
            double area = order.Sum(n => (n.GetBounds().Width + NodeDistance) * (n.GetBounds().Height + NodeDistance));
            float rowWidth = Math.Max(order.Max(n => n.GetBounds().Width), (float)Math.Sqrt(area) * 1.2f);
            float x = Margins.Width, y = Margins.Height, rowHeight = 0;
            foreach (var n in order)
            {
                var b = n.GetBounds();
                if (x > Margins.Width && x + b.Width > Margins.Width + rowWidth) { x = Margins.Width; y += rowHeight + NodeDistance; rowHeight = 0; }
                n.SetBounds(new RectangleF(x, y, b.Width, b.Height));
                x += b.Width + NodeDistance;
                rowHeight = Math.Max(rowHeight, b.Height);
            }
            if (GrowToFit) diagram.ResizeToFitItems(Margins.Width);
            return true;
        }
    }

    /// <summary>
    /// Puts every node in a layer one past the deepest of its link origins. Straight places the layers top down
    /// (left to right when Horizontal) from the origins; Reversed places them the other way, so the final
    /// destinations come first. Within a layer, nodes follow the mean position of their neighbours in the layer
    /// before, NodeDistance apart; layers are LayerDistance apart and centred on each other.
    /// </summary>
    public class LayeredLayout
    {
        public bool GrowToFit { get; set; }
        public bool IgnoreNodeSize { get; set; }
        public bool KeepGroupLayout { get; set; }
        public bool StraightenLongLinks { get; set; }
        public Direction Direction { get; set; }
        public DiagramNode Root { get; set; }
        public float LayerDistance { get; set; } = 20;
        public float NodeDistance { get; set; } = 20;
        public Anchoring Anchoring { get; set; }
        public LayeredLayoutLinkType LinkType { get; set; }
        public Orientation Orientation { get; set; }

        public bool Arrange(Diagram diagram)
        {
            var nodes = diagram.Nodes.ToList();
            if (nodes.Count == 0) return false;
            var layer = nodes.ToDictionary(n => n, n => 0);
            // Longest path from the origins; capped at one pass per node so that cycles end.
            for (int pass = 0; pass < nodes.Count; pass++)
            {
                bool changed = false;
                foreach (DiagramLink l in diagram.Links)
                    if (l.Origin != l.Destination && layer[l.Destination] < layer[l.Origin] + 1 && layer[l.Origin] + 1 < nodes.Count)
                    { layer[l.Destination] = layer[l.Origin] + 1; changed = true; }
                if (!changed) break;
            }
            int last = layer.Values.Max();
            var layers = Enumerable.Range(0, last + 1)
                .Select(i => nodes.Where(n => (Direction == Direction.Reversed ? last - layer[n] : layer[n]) == i).ToList())
                .Where(list => list.Count > 0).ToList();
            bool vertical = Orientation == Orientation.Vertical;
            float Along(DiagramNode n) => vertical ? n.GetBounds().Width : n.GetBounds().Height;
            float Across(DiagramNode n) => vertical ? n.GetBounds().Height : n.GetBounds().Width;
            var pos = new Dictionary<DiagramNode, float>();
            for (int i = 0; i < layers.Count; i++)
            {
                if (i > 0)
                    layers[i] = layers[i].OrderBy(n =>
                    {
                        var near = n.GetAllLinks().Select(l => l.Origin == n ? l.Destination : l.Origin).Where(pos.ContainsKey).ToList();
                        return near.Count > 0 ? near.Average(m => pos[m]) : float.MaxValue;
                    }).ToList();
                float p = 0;
                foreach (var n in layers[i]) { pos[n] = p + Along(n) / 2; p += Along(n) + NodeDistance; }
            }
            float widest = layers.Max(l => l.Sum(Along) + (l.Count - 1) * NodeDistance);
            float depth = 10;
            foreach (var l in layers)
            {
                float shift = 10 + (widest - (l.Sum(Along) + (l.Count - 1) * NodeDistance)) / 2, thick = l.Max(Across);
                foreach (var n in l)
                {
                    var b = n.GetBounds();
                    float a = shift + pos[n] - Along(n) / 2, c = depth + (thick - Across(n)) / 2;
                    n.SetBounds(vertical ? new RectangleF(a, c, b.Width, b.Height) : new RectangleF(c, a, b.Width, b.Height));
                }
                depth += thick + LayerDistance;
            }
            if (GrowToFit) diagram.ResizeToFitItems(10);
            return true;
        }
    }
}
