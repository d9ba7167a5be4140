// Stands in for ScintillaNET's Scintilla editing control: a RichTextBox carrying the editor members the program calls.
// Editors that are handed the same Document share its text, as views of one Scintilla document do.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace ScintillaNET
{
    public enum WrapMode { None, Word, Char, Whitespace }

    public enum Lexer { Null, Sql }

    /// <summary>
    /// The text buffer behind one or more editors. Assigning it to another editor's Document shows (and edits) the
    /// same text there; every editor that holds it is kept in step.
    /// </summary>
    public sealed class Document
    {
        internal string Text = "";
        internal readonly List<Scintilla> Views = new List<Scintilla>();
    }

    public class Scintilla : RichTextBox
    {
        private Document document = new Document();
        private bool loading;
        private bool syncing;
        private int firstVisibleLine;
        private int zoom;
        private WrapMode wrapMode = WrapMode.None;
        private Lexer lexer = Lexer.Null;
        private readonly Dictionary<int, string> keywords = new Dictionary<int, string>();

        public Scintilla()
        {
            AcceptsTab = true;
            DetectUrls = false;
            HideSelection = false;
            WordWrap = false;
            ScrollBars = RichTextBoxScrollBars.Both;
            document.Views.Add(this);
            Styles = new StyleCollection(this);
            ApplyDefaultStyle();
        }

        public Document Document
        {
            get { return document; }
            set
            {
                if (value == null)
                    value = new Document();
                if (value == document)
                    return;
                document.Views.Remove(this);
                document = value;
                document.Views.Add(this);
                // Loading another document is no edit: no TextChanged, no undo history, and the view starts at the top.
                loading = true;
                try { base.Text = document.Text; }
                finally { loading = false; }
                ClearUndo();
                firstVisibleLine = 0;
            }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            if (loading)
                return;
            if (!syncing)
            {
                document.Text = base.Text;
                foreach (Scintilla view in document.Views.ToArray())
                {
                    if (view == this)
                        continue;
                    view.syncing = true;
                    try { view.Text = document.Text; }
                    finally { view.syncing = false; }
                }
            }
            base.OnTextChanged(e);
        }

        public int SelectionEnd
        {
            get { return SelectionStart + SelectionLength; }
            set { SelectionLength = Math.Max(0, value - SelectionStart); }
        }

        public int FirstVisibleLine
        {
            get
            {
                if (!IsHandleCreated || !Visible)
                    return firstVisibleLine;
                return GetLineFromCharIndex(GetCharIndexFromPosition(new Point(1, 1)));
            }
            set
            {
                firstVisibleLine = Math.Max(0, value);
                if (!IsHandleCreated || !Visible)
                    return;
                int index = GetFirstCharIndexFromLine(firstVisibleLine);
                if (index < 0)
                    return;
                int start = SelectionStart, length = SelectionLength;
                Select(index, 0);
                ScrollToCaret();
                Select(start, length);
            }
        }

        public WrapMode WrapMode
        {
            get { return wrapMode; }
            set
            {
                wrapMode = value;
                WordWrap = value != WrapMode.None;
            }
        }

        /// <summary>Points added to the font size of every style.</summary>
        public int Zoom
        {
            get { return zoom; }
            set
            {
                zoom = value;
                ApplyDefaultStyle();
            }
        }

        /// <summary>Ctrl+Add / Ctrl+Subtract and Ctrl+wheel zoom in and out, as Scintilla's own bindings do.</summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (!e.Handled && e.Control && (e.KeyCode == Keys.Add || e.KeyCode == Keys.Subtract))
            {
                Zoom += e.KeyCode == Keys.Add ? 1 : -1;
                e.Handled = true;
            }
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            if ((ModifierKeys & Keys.Control) != 0)
                Zoom += Math.Sign(e.Delta);
            else
                base.OnMouseWheel(e);
        }

        public int CharPositionFromPoint(int x, int y)
        {
            return GetCharIndexFromPosition(new Point(x, y));
        }

        public int PointXFromPosition(int pos)
        {
            return GetPositionFromCharIndex(pos).X;
        }

        public int PointYFromPosition(int pos)
        {
            return GetPositionFromCharIndex(pos).Y;
        }

        public void ReplaceSelection(string text)
        {
            SelectedText = text ?? "";
        }

        /// <summary>Inserts text at position (-1: the caret); a selection after that point moves along with its text.</summary>
        public void InsertText(int position, string text)
        {
            text = text ?? "";
            int start = SelectionStart, length = SelectionLength;
            if (position < 0)
                position = start;
            position = Math.Min(position, TextLength);
            Select(position, 0);
            SelectedText = text;
            if (start > position)
                start += text.Length;
            Select(start, length);
        }

        public void EmptyUndoBuffer()
        {
            ClearUndo();
        }

        /// <summary>Pastes the clipboard as plain text, as the Scintilla editor does.</summary>
        public new void Paste()
        {
            if (Clipboard.ContainsText())
                SelectedText = Clipboard.GetText();
        }

        public StyleCollection Styles { get; private set; }

        public MarginCollection Margins { get; } = new MarginCollection();

        public void StyleResetDefault()
        {
            Styles[Style.Default].Reset();
            ApplyDefaultStyle();
        }

        /// <summary>Gives every style the look of the default style.</summary>
        public void StyleClearAll()
        {
            Styles.CopyDefaultToAll();
            ApplyDefaultStyle();
        }

        /// <summary>The lexer is recorded only; the stand-in draws all text in the default style.</summary>
        public Lexer Lexer
        {
            get { return lexer; }
            set { lexer = value; }
        }

        public void SetKeywords(int set, string keywords)
        {
            this.keywords[set] = keywords ?? "";
        }

        internal void ApplyDefaultStyle()
        {
            Style style = Styles[Style.Default];
            FontStyle fontStyle = (style.Bold ? FontStyle.Bold : FontStyle.Regular) | (style.Italic ? FontStyle.Italic : FontStyle.Regular);
            Font = new Font(style.Font, Math.Max(1f, style.SizeF + zoom), fontStyle);
            ForeColor = style.ForeColor;
            BackColor = style.BackColor;
        }
    }
}
