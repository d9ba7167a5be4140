/*
 * Pairs a Scintilla editor, formatted through EditorFormatter on creation, with a file path string
 * and an isDirty flag.
 */
using ScintillaNET;

namespace PelnoDor {
    public class SqlScript {
        public bool isDirty = false;
        public string currentFile = "";
        public Scintilla sqlBox = new Scintilla();

        public SqlScript() {
            // Init query box
            EditorFormatter.Format(sqlBox, false, false);
        }
    }
}
