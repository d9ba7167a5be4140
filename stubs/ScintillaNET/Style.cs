// Stands in for ScintillaNET's Style: the look of one style number, and the style numbers the SQL lexer uses.
using System.Collections.Generic;
using System.Drawing;

namespace ScintillaNET
{
    public class Style
    {
        public const int Default = 32;
        public const int LineNumber = 33;

        /// <summary>Style numbers of the SQL lexer.</summary>
        public static class Sql
        {
            public const int Default = 0;
            public const int Comment = 1;
            public const int CommentLine = 2;
            public const int Number = 4;
            public const int Word = 5;
            public const int String = 6;
            public const int Character = 7;
            public const int Operator = 10;
            public const int Identifier = 11;
            public const int Word2 = 16;
        }

        private readonly Scintilla owner;
        private string font;
        private float sizeF;
        private Color foreColor, backColor;
        private bool bold, italic;

        internal Style(Scintilla owner, int index)
        {
            this.owner = owner;
            Index = index;
            Reset();
        }

        public int Index { get; private set; }

        public string Font { get { return font; } set { font = value; Changed(); } }
        public int Size { get { return (int)sizeF; } set { sizeF = value; Changed(); } }
        public float SizeF { get { return sizeF; } set { sizeF = value; Changed(); } }
        public Color ForeColor { get { return foreColor; } set { foreColor = value; Changed(); } }
        public Color BackColor { get { return backColor; } set { backColor = value; Changed(); } }
        public bool Bold { get { return bold; } set { bold = value; Changed(); } }
        public bool Italic { get { return italic; } set { italic = value; Changed(); } }

        internal void Reset()
        {
            font = FontFamily.GenericMonospace.Name;
            sizeF = 10;
            foreColor = SystemColors.WindowText;
            backColor = SystemColors.Window;
            bold = italic = false;
        }

        internal void CopyFrom(Style other)
        {
            font = other.font;
            sizeF = other.sizeF;
            foreColor = other.foreColor;
            backColor = other.backColor;
            bold = other.bold;
            italic = other.italic;
        }

        // The stand-in paints the whole text in the default style, so only that one shows at once.
        private void Changed()
        {
            if (Index == Default && owner.Styles != null)
                owner.ApplyDefaultStyle();
        }
    }

    public class StyleCollection
    {
        private readonly Scintilla owner;
        private readonly Dictionary<int, Style> styles = new Dictionary<int, Style>();

        internal StyleCollection(Scintilla owner)
        {
            this.owner = owner;
        }

        public Style this[int index]
        {
            get
            {
                Style style;
                if (!styles.TryGetValue(index, out style))
                {
                    style = new Style(owner, index);
                    // A style read for the first time here starts as a copy of the current default
                    // style. In Scintilla every style keeps its own settings and takes the
                    // default's only on StyleClearAll.
                    if (index != Style.Default)
                        style.CopyFrom(this[Style.Default]);
                    styles[index] = style;
                }
                return style;
            }
        }

        internal void CopyDefaultToAll()
        {
            Style defaultStyle = this[Style.Default];
            foreach (Style style in styles.Values)
                if (style != defaultStyle)
                    style.CopyFrom(defaultStyle);
        }
    }
}
