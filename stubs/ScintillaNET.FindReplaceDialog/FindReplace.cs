// Stands in for the ScintillaNET Find & Replace dialog library (FindReplace): find, find next and replace on a Scintilla.
using System;
using System.ComponentModel;
using ScintillaNET;
using ScintillaNET.FindReplaceDialog;

namespace ScintillaNET_FindReplaceDialog
{
    public class FindReplace : Component
    {
        private FindReplaceForm form;

        public FindReplace()
        {
        }

        public FindReplace(Scintilla scintilla)
        {
            Scintilla = scintilla;
        }

        public Scintilla Scintilla { get; set; }

        public void ShowFind()
        {
            Show(false);
        }

        public void ShowReplace()
        {
            Show(true);
        }

        private void Show(bool replace)
        {
            if (form == null || form.IsDisposed)
                form = new FindReplaceForm(this);
            form.ShowReplace(replace, Scintilla == null ? "" : Scintilla.SelectedText);
            form.Show(Scintilla == null ? null : Scintilla.FindForm());
            form.Activate();
        }

        /// <summary>Selects the next occurrence after the selection, wrapping round to the top; false when there is none.</summary>
        public bool FindNext(string text, bool matchCase)
        {
            if (Scintilla == null || string.IsNullOrEmpty(text))
                return false;
            string all = Scintilla.Text;
            StringComparison comparison = matchCase ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
            int from = Math.Min(Scintilla.SelectionEnd, all.Length);
            int index = all.IndexOf(text, from, comparison);
            if (index < 0)
                index = all.IndexOf(text, 0, comparison);
            if (index < 0)
                return false;
            Scintilla.Select(index, text.Length);
            Scintilla.ScrollToCaret();
            return true;
        }

        /// <summary>Replaces the selection when it is an occurrence, then selects the next one.</summary>
        public bool ReplaceNext(string text, string replacement, bool matchCase)
        {
            if (Scintilla == null || string.IsNullOrEmpty(text))
                return false;
            StringComparison comparison = matchCase ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
            if (string.Equals(Scintilla.SelectedText, text, comparison))
                Scintilla.ReplaceSelection(replacement);
            return FindNext(text, matchCase);
        }

        /// <summary>Replaces every occurrence and returns how many there were.</summary>
        public int ReplaceAll(string text, string replacement, bool matchCase)
        {
            if (Scintilla == null || string.IsNullOrEmpty(text))
                return 0;
            StringComparison comparison = matchCase ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
            string all = Scintilla.Text;
            int count = 0;
            // From the end backwards, so the positions still to visit stay valid.
            int index = all.LastIndexOf(text, all.Length == 0 ? 0 : all.Length - 1, comparison);
            while (index >= 0)
            {
                Scintilla.Select(index, text.Length);
                Scintilla.ReplaceSelection(replacement);
                count++;
                if (index == 0)
                    break;
                index = all.LastIndexOf(text, index - 1, comparison);
            }
            return count;
        }
    }
}
