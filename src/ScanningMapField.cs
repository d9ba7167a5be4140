namespace PelnoDor
{
    public class ScanningMapField
    {
        public string text = "";
        /// <summary>
        /// Coordinates grow right and down from the page's top-left corner.
        /// </summary>
        public double x1;                   // X riferita all'angolo NW (della pagina)
        public double y1;                   // Y riferita all'angolo NW (della pagina)
        public double x2;
        public double y2;
        public double centerX;
        public double centerY;
        /// <summary>
        /// 0 means not clustered; groups are numbered from 1.
        /// </summary>
        public int proximityGroup;

        public ScanningMapField()
        {
        }
    }
}
