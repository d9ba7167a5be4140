using System;
using AutocompleteMenuNS;

namespace PelnoDor
{
    /// <summary>
    /// Autocomplete item of the ChatGPT window: a fully qualified object name (db.schema.object) that is
    /// offered when the typed text is found anywhere in it, so the object name alone finds it.
    /// </summary>
    public class AutocompleteItemFieldGPT : AutocompleteItem
    {
        public override CompareResult Compare(string fragmentText)
        {
            if (string.IsNullOrEmpty(Text) || string.IsNullOrEmpty(fragmentText))
            {
                return CompareResult.Hidden;
            }
            if (Text.Equals(fragmentText, StringComparison.OrdinalIgnoreCase))
            {
                return CompareResult.VisibleAndSelected;
            }
            return Text.IndexOf(fragmentText, StringComparison.OrdinalIgnoreCase) >= 0 ? CompareResult.Visible : CompareResult.Hidden;
        }
    }
}
