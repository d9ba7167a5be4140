// Stands in for ScintillaNET's Margin and MarginCollection: the width of each margin is recorded only; the stand-in
// draws no margins.
using System.Collections.Generic;

namespace ScintillaNET
{
    public class Margin
    {
        public int Width { get; set; }
    }

    public class MarginCollection
    {
        private readonly Dictionary<int, Margin> margins = new Dictionary<int, Margin>();

        public Margin this[int index]
        {
            get
            {
                Margin margin;
                if (!margins.TryGetValue(index, out margin))
                    margins[index] = margin = new Margin();
                return margin;
            }
        }
    }
}
