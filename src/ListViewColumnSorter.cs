using System;
using System.Collections;
using System.Globalization;
using System.Windows.Forms;

namespace PelnoDor
{
    /// <summary>
    /// Sorts the items of a ListView by the text of one column (SortColumn) in the given Order.
    /// Texts that are both numbers (such as the ordinal position) compare as numbers.
    /// </summary>
    public class ListViewColumnSorter : IComparer
    {
        public int SortColumn { get; set; }
        public SortOrder Order { get; set; }

        public ListViewColumnSorter()
        {
            SortColumn = 0;
            Order = SortOrder.None;
        }

        public int Compare(object x, object y)
        {
            if (Order == SortOrder.None)
            {
                return 0;
            }
            string textX = GetText((ListViewItem)x);
            string textY = GetText((ListViewItem)y);

            int result;
            if (decimal.TryParse(textX, NumberStyles.Any, CultureInfo.InvariantCulture, out decimal numX) &&
                decimal.TryParse(textY, NumberStyles.Any, CultureInfo.InvariantCulture, out decimal numY))
            {
                result = numX.CompareTo(numY);
            }
            else
            {
                result = string.Compare(textX, textY, StringComparison.OrdinalIgnoreCase);
            }
            return Order == SortOrder.Descending ? -result : result;
        }

        private string GetText(ListViewItem item)
        {
            return SortColumn < item.SubItems.Count ? item.SubItems[SortColumn].Text : "";
        }
    }
}
