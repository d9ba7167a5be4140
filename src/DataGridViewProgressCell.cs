using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace PelnoDor
{
    /// <summary>
    /// Cell of the DataGridView "Progress" column: its Value is a percentage (double, 0 to 100),
    /// drawn as a bar with the number on it. NaN or infinity (no total) draws an empty bar.
    /// </summary>
    public class DataGridViewProgressCell : DataGridViewImageCell
    {
        private static readonly Image emptyImage = new Bitmap(1, 1);

        public DataGridViewProgressCell()
        {
            ValueType = typeof(double);
        }

        // The new-row line shows no bar (the image cell default would be an error image).
        public override object DefaultNewRowValue => null;

        protected override object GetFormattedValue(object value, int rowIndex, ref DataGridViewCellStyle cellStyle,
            TypeConverter valueTypeConverter, TypeConverter formattedValueTypeConverter, DataGridViewDataErrorContexts context)
        {
            // The bar is painted in Paint; the image part shows nothing.
            return emptyImage;
        }

        protected override void Paint(Graphics g, Rectangle clipBounds, Rectangle cellBounds, int rowIndex,
            DataGridViewElementStates cellState, object value, object formattedValue, string errorText,
            DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
            base.Paint(g, clipBounds, cellBounds, rowIndex, cellState, value, formattedValue, errorText, cellStyle,
                advancedBorderStyle, paintParts & ~DataGridViewPaintParts.ContentForeground);

            if (!(value is double percentage) || double.IsNaN(percentage) || double.IsInfinity(percentage))
            {
                return;
            }
            percentage = Math.Max(0, Math.Min(100, percentage));

            Rectangle inner = new Rectangle(cellBounds.X + 2, cellBounds.Y + 2, cellBounds.Width - 4, cellBounds.Height - 5);
            int barWidth = (int)Math.Round(inner.Width * percentage / 100);
            if (barWidth > 0)
            {
                using (Brush bar = new SolidBrush(Color.CornflowerBlue))
                {
                    g.FillRectangle(bar, inner.X, inner.Y, barWidth, inner.Height);
                }
            }
            string text = percentage.ToString("0.##", CultureInfo.InvariantCulture) + "%";
            TextRenderer.DrawText(g, text, cellStyle.Font, inner, cellStyle.ForeColor,
                TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis);
        }
    }
}
