// Stands in for AutocompleteMenu (AutocompleteMenuNS): the items of the menu, the target wrapper and the event data.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace AutocompleteMenuNS
{
    public enum CompareResult { Hidden, Visible, VisibleAndSelected }

    public class AutocompleteItem
    {
        public AutocompleteItem()
        {
            ImageIndex = -1;
        }

        public AutocompleteItem(string text) : this()
        {
            Text = text;
        }

        public string Text { get; set; }
        public int ImageIndex { get; set; }
        public object Tag { get; set; }

        /// <summary>Whether the item is offered for the fragment typed before the caret: by default when its text starts with it.</summary>
        public virtual CompareResult Compare(string fragmentText)
        {
            if (Text == null || !Text.StartsWith(fragmentText, StringComparison.OrdinalIgnoreCase))
                return CompareResult.Hidden;
            return Text.Length == fragmentText.Length ? CompareResult.VisibleAndSelected : CompareResult.Visible;
        }

        /// <summary>The text that replaces the fragment when the item is chosen.</summary>
        public virtual string GetTextForReplace()
        {
            return Text;
        }

        public override string ToString()
        {
            return Text ?? "";
        }
    }

    public class SelectedEventArgs : EventArgs
    {
        public AutocompleteItem Item { get; internal set; }
    }

    /// <summary>The text control the menu works on.</summary>
    public interface ITextBoxWrapper
    {
        Control TargetControl { get; }
        string Text { get; }
        string SelectedText { get; set; }
        int SelectionStart { get; set; }
        int SelectionLength { get; set; }
        Point GetPositionFromCharIndex(int position);
    }

    /// <summary>The wrapper for TextBox and RichTextBox targets.</summary>
    public class TextBoxWrapper : ITextBoxWrapper
    {
        private readonly TextBoxBase target;

        public TextBoxWrapper(TextBoxBase target)
        {
            this.target = target;
        }

        public Control TargetControl { get { return target; } }
        public string Text { get { return target.Text; } }
        public string SelectedText { get { return target.SelectedText; } set { target.SelectedText = value; } }
        public int SelectionStart { get { return target.SelectionStart; } set { target.SelectionStart = value; } }
        public int SelectionLength { get { return target.SelectionLength; } set { target.SelectionLength = value; } }

        public Point GetPositionFromCharIndex(int position)
        {
            return target.GetPositionFromCharIndex(position);
        }
    }

    [Serializable]
    public class Colors
    {
        public Colors()
        {
            ForeColor = Color.Black;
            BackColor = Color.White;
            SelectedForeColor = Color.Black;
            SelectedBackColor = Color.LightSkyBlue;
        }

        public Color ForeColor { get; set; }
        public Color BackColor { get; set; }
        public Color SelectedForeColor { get; set; }
        public Color SelectedBackColor { get; set; }
    }
}
