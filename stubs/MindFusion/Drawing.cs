// Stands in for MindFusion diagramming (MindFusion.Drawing): the pens and brushes the diagram items carry.
using System.Drawing;

namespace MindFusion.Drawing
{
    /// <summary>Fill of a node, caption, text or arrowhead.</summary>
    public abstract class Brush
    {
        public abstract System.Drawing.Color Color { get; set; }
    }

    public class SolidBrush : Brush
    {
        public SolidBrush(System.Drawing.Color color) { Color = color; }
        public override System.Drawing.Color Color { get; set; }
    }

    /// <summary>Outline of a node or line of a link; its colour may be changed in place.</summary>
    public class Pen
    {
        public Pen(System.Drawing.Color color) { Color = color; }
        public System.Drawing.Color Color { get; set; }
    }

    public enum ImageAlign { TopLeft, MiddleRight }
}

// ScannedTables.cs aliases MindFusion.Drawing.Font without using it, while other files import MindFusion.Drawing next
// to System.Drawing and write Font unqualified: a namespace of that name lets the alias resolve and leaves Font
// unambiguous in those files (a using directive imports types, not namespaces).
namespace MindFusion.Drawing.Font
{
    internal static class FontNamespace { }
}
