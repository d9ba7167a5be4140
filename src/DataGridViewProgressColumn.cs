/*
 * Defines an image column whose new cells are created from a DataGridViewProgressCell template.
 */
using System.Windows.Forms;

namespace PelnoDor
{
    /// <summary>
    /// DataGridView "Progress" column
    /// </summary>
    public class DataGridViewProgressColumn : DataGridViewImageColumn
    {
        public DataGridViewProgressColumn() : base()
        {
            CellTemplate = new DataGridViewProgressCell();
        }
    }
}
