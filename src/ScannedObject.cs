using System.Linq;

namespace PelnoDor
{
    /// <summary>
    /// A rectangle on a scanned picture (document coordinates) standing for one table.
    /// </summary>
    public class ScannedObject
    {
        public int proximityGroup;
        public double x1;
        public double y1;
        public double x2;
        public double y2;

        /// <summary>
        /// Fits the rectangle to the texts whose centre lies inside it; without any it stays as drawn.
        /// </summary>
        public void FindEdges(ScanningMap map)
        {
            var inside = map.fields.Where(f => Contains(f.centerX, f.centerY)).ToList();
            if (inside.Count == 0)
            {
                return;
            }
            x1 = inside.Min(f => f.x1);
            y1 = inside.Min(f => f.y1);
            x2 = inside.Max(f => f.x2);
            y2 = inside.Max(f => f.y2);
        }

        public bool Contains(double x, double y)
        {
            return x >= x1 && x <= x2 && y >= y1 && y <= y2;
        }

        public bool Overlaps(ScannedObject other)
        {
            return x1 < other.x2 && other.x1 < x2 && y1 < other.y2 && other.y1 < y2;
        }
    }
}
