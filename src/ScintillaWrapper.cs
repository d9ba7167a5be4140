/*
 * Adapts a Scintilla editor to ITextBoxWrapper by passing each text, selection and position
 * request straight through to the wrapped editor, which the constructor takes and keeps.
 */
using System.Drawing;
using System.Windows.Forms;
using AutocompleteMenuNS;
using ScintillaNET;

namespace PelnoDor
{
    /// <summary>
    /// Lets the AutocompleteMenu work on a Scintilla editor (AutocompleteMenu.TargetControlWrapper).
    /// </summary>
    public class ScintillaWrapper : ITextBoxWrapper
    {
        private readonly Scintilla target;

        public ScintillaWrapper(Scintilla target)
        {
            this.target = target;
        }

        public Control TargetControl { get { return target; } }

        public string Text { get { return target.Text; } }

        public string SelectedText
        {
            get { return target.SelectedText; }
            set { target.ReplaceSelection(value); }
        }

        public int SelectionStart
        {
            get { return target.SelectionStart; }
            set { target.SelectionStart = value; }
        }

        /// <summary>
        /// Scintilla keeps a selection as start and end positions, so the length is derived from
        /// them.
        /// </summary>
        public int SelectionLength
        {
            get { return target.SelectionEnd - target.SelectionStart; }
            // Setting the length moves only the end and keeps the start; for example, start 10 and
            // length 5 give end 15.
            set { target.SelectionEnd = target.SelectionStart + value; }
        }

        public Point GetPositionFromCharIndex(int position)
        {
            // Builds the point from Scintilla's separate X and Y lookups for the same position.
            return new Point(target.PointXFromPosition(position), target.PointYFromPosition(position));
        }
    }
}
