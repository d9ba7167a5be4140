/*
 * Styles a ScintillaNET editor as a SQL editor for the current light or dark mode. It sets a
 * Consolas 10 base in the mode's background and text colour, switches on the SQL lexer with two
 * word lists, then recolours each token class. Each call starts again from StyleResetDefault, so a
 * second call after a mode change replaces the earlier colours instead of layering on them. The
 * mode is read from FormMain.darkMode when the call runs, so the flag must be set before calling.
 */
using System.Drawing;
using ScintillaNET;

namespace PelnoDor
{
    /// <summary>
    /// Gives a Scintilla editor the SQL look of the program: SQL lexer, keywords and the colours of the
    /// current mode (FormMain.darkMode). It is called again when the mode changes.
    /// </summary>
    public static class EditorFormatter
    {
        /// <summary>
        /// Set as keyword list 0, so the lexer draws these words in the Word style.
        /// </summary>
        private const string keywords =
            "add all alter and any as asc begin between by call case cast clone cluster column comment commit " +
            "constraint copy create cross current database declare default delete desc describe distinct drop else " +
            "end exception execute exists explain false fetch file first for foreign format from full function grant " +
            "group having identifier if ilike in inner insert intersect into is join key language last lateral left " +
            "like limit merge minus natural not null nulls of offset on or order outer over partition pipe primary " +
            "procedure qualify references rename replace return returns revoke right rlike role rollback row rows " +
            "sample schema select sequence set show stage stream table task then to top transaction transient true " +
            "truncate union unique unset update use user using values view warehouse when where window with";

        /// <summary>
        /// Set as keyword list 1 and drawn in the Word2 style, so type names stand apart from
        /// statement keywords.
        /// </summary>
        private const string dataTypes =
            "array binary bigint boolean char character date datetime decimal double float float4 float8 geography " +
            "geometry int integer number numeric object real smallint string text time timestamp timestamp_ltz " +
            "timestamp_ntz timestamp_tz tinyint varbinary varchar variant";

        /// <summary>
        /// readOnly: the box only shows text (DDL, generated SQL) and takes no typing.
        /// hideLineNumbers: no line-number margin, as in those display boxes.
        /// </summary>
        public static void Format(Scintilla editor, bool readOnly, bool hideLineNumbers)
        {
            bool dark = FormMain.darkMode;
            Color back = dark ? ColorTranslator.FromHtml("#121212") : Color.White;
            Color fore = dark ? ColorTranslator.FromHtml("#eeeeee") : Color.Black;

            // StyleClearAll copies this base font and these colours into every style. The token
            // colours below must therefore be set after it, or they would be overwritten.
            editor.StyleResetDefault();
            editor.Styles[Style.Default].Font = "Consolas";
            editor.Styles[Style.Default].Size = 10;
            editor.Styles[Style.Default].BackColor = back;
            editor.Styles[Style.Default].ForeColor = fore;
            editor.StyleClearAll();

            // The word lists are set after the lexer is chosen, and indexes 0 and 1 feed the Word
            // and Word2 styles coloured below.
            editor.Lexer = Lexer.Sql;
            editor.SetKeywords(0, keywords);
            editor.SetKeywords(1, dataTypes);

            // Plain tokens and identifiers keep the base text colour, so only keywords, literals,
            // operators and comments stand out.
            editor.Styles[Style.Sql.Default].ForeColor = fore;
            editor.Styles[Style.Sql.Identifier].ForeColor = fore;
            editor.Styles[Style.Sql.Comment].ForeColor = dark ? Color.LightGreen : Color.Green;
            editor.Styles[Style.Sql.CommentLine].ForeColor = dark ? Color.LightGreen : Color.Green;
            editor.Styles[Style.Sql.Number].ForeColor = dark ? Color.Khaki : Color.DarkOrange;
            editor.Styles[Style.Sql.String].ForeColor = dark ? Color.LightSalmon : Color.Firebrick;
            editor.Styles[Style.Sql.Character].ForeColor = dark ? Color.LightSalmon : Color.Firebrick;
            editor.Styles[Style.Sql.Operator].ForeColor = dark ? Color.Silver : Color.DimGray;
            editor.Styles[Style.Sql.Word].ForeColor = dark ? Color.LightSkyBlue : Color.Blue;
            editor.Styles[Style.Sql.Word].Bold = true;
            editor.Styles[Style.Sql.Word2].ForeColor = dark ? Color.Plum : Color.DarkMagenta;
            editor.Styles[Style.LineNumber].ForeColor = dark ? Color.DarkGray : Color.Gray;
            editor.Styles[Style.LineNumber].BackColor = dark ? ColorTranslator.FromHtml("#343754") : ColorTranslator.FromHtml("#F0F8FF");

            // A width of 0 hides the line-number margin, and a later call with hideLineNumbers
            // false sets it back to 36.
            editor.Margins[0].Width = hideLineNumbers ? 0 : 36;
            editor.ReadOnly = readOnly;
        }
    }
}
