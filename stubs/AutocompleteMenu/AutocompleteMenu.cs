// Stands in for AutocompleteMenu (AutocompleteMenuNS): the popup that offers the items matching the word being
// typed in its target controls and inserts the chosen one.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace AutocompleteMenuNS
{
    public class AutocompleteMenu : Component
    {
        private readonly List<AutocompleteItem> items = new List<AutocompleteItem>();
        private readonly Dictionary<Control, ITextBoxWrapper> targets = new Dictionary<Control, ITextBoxWrapper>();
        private ITextBoxWrapper current;
        private ToolStripDropDown popup;
        private ListBox list;
        private int fragmentStart;

        public AutocompleteMenu()
        {
            Colors = new Colors();
            Font = new Font("Segoe UI", 9f);
            MaximumSize = new Size(180, 200);
        }

        public bool AllowsTabKey { get; set; }
        public Colors Colors { get; set; }
        public Font Font { get; set; }
        public ImageList ImageList { get; set; }
        public Size MaximumSize { get; set; }

        // Letters typed before the menu opens by itself; Ctrl+Space opens it at once.
        private const int MinFragmentLength = 2;

        public event EventHandler<SelectedEventArgs> Selected;

        /// <summary>Replaces all items by plain ones with these texts; null empties the menu.</summary>
        public string[] Items
        {
            get { lock (items) return items.Select(i => i.Text).ToArray(); }
            set
            {
                lock (items)
                {
                    items.Clear();
                    if (value != null)
                        items.AddRange(value.Select(t => new AutocompleteItem(t)));
                }
            }
        }

        public void AddItem(AutocompleteItem item)
        {
            lock (items)
                items.Add(item);
        }

        /// <summary>The control being completed; assigning a wrapper attaches the menu to its control.</summary>
        public ITextBoxWrapper TargetControlWrapper
        {
            get { return current; }
            set
            {
                if (value != null)
                    Attach(value);
                current = value;
            }
        }

        /// <summary>Attaches menu to a TextBox or RichTextBox, or with null detaches this menu from it.</summary>
        public void SetAutocompleteMenu(Control control, AutocompleteMenu menu)
        {
            if (menu != null)
            {
                menu.Attach(new TextBoxWrapper((TextBoxBase)control));
                return;
            }
            ITextBoxWrapper wrapper;
            if (control == null || !targets.TryGetValue(control, out wrapper))
                return;
            targets.Remove(control);
            control.KeyDown -= Target_KeyDown;
            control.KeyUp -= Target_KeyUp;
            control.LostFocus -= Target_LostFocus;
            control.MouseDown -= Target_MouseDown;
            if (current == wrapper)
                current = null;
            Close();
        }

        private void Attach(ITextBoxWrapper wrapper)
        {
            Control control = wrapper.TargetControl;
            if (targets.ContainsKey(control))
            {
                targets[control] = wrapper;
                return;
            }
            targets[control] = wrapper;
            control.KeyDown += Target_KeyDown;
            control.KeyUp += Target_KeyUp;
            control.LostFocus += Target_LostFocus;
            control.MouseDown += Target_MouseDown;
        }

        private bool Visible
        {
            get { return popup != null && popup.Visible; }
        }

        private void Close()
        {
            if (popup != null)
                popup.Close();
        }

        private void Target_KeyDown(object sender, KeyEventArgs e)
        {
            current = targets[(Control)sender];
            if (e.KeyData == (Keys.Control | Keys.Space))
            {
                ShowMatches(0);
                e.Handled = e.SuppressKeyPress = true;
                return;
            }
            if (!Visible)
                return;
            switch (e.KeyCode)
            {
                case Keys.Up:
                    list.SelectedIndex = Math.Max(0, list.SelectedIndex - 1);
                    break;
                case Keys.Down:
                    list.SelectedIndex = Math.Min(list.Items.Count - 1, list.SelectedIndex + 1);
                    break;
                case Keys.Enter:
                    Choose();
                    break;
                case Keys.Tab:
                    if (!AllowsTabKey)
                        return;
                    Choose();
                    break;
                case Keys.Escape:
                    Close();
                    break;
                default:
                    return;
            }
            e.Handled = e.SuppressKeyPress = true;
        }

        private void Target_KeyUp(object sender, KeyEventArgs e)
        {
            Keys key = e.KeyCode;
            bool typing = (key >= Keys.A && key <= Keys.Z) || (key >= Keys.D0 && key <= Keys.D9) || (key >= Keys.NumPad0 && key <= Keys.NumPad9)
                || key == Keys.OemPeriod || key == Keys.OemMinus || key == Keys.Back || key == Keys.Delete;
            if (e.Control || e.Alt || !typing)
                return;
            current = targets[(Control)sender];
            // This stub fixes the fragment length at 2, while in the library MinFragmentLength is
            // a settable property that defaults to 2.
            ShowMatches(MinFragmentLength);
        }

        private void Target_LostFocus(object sender, EventArgs e)
        {
            if (list == null || !list.Focused)
                Close();
        }

        private void Target_MouseDown(object sender, MouseEventArgs e)
        {
            Close();
        }

        private static bool IsWordChar(char c)
        {
            return char.IsLetterOrDigit(c) || c == '_' || c == '.';
        }

        /// <summary>Shows the items that match the word before the caret, when it has at least minLength characters.</summary>
        private void ShowMatches(int minLength)
        {
            if (current == null)
                return;
            string text = current.Text;
            int caret = Math.Min(current.SelectionStart, text.Length);
            int start = caret;
            while (start > 0 && IsWordChar(text[start - 1]))
                start--;
            string fragment = text.Substring(start, caret - start);
            if (fragment.Length < minLength)
            {
                Close();
                return;
            }

            List<AutocompleteItem> matches = new List<AutocompleteItem>();
            int selected = 0;
            lock (items)
            {
                foreach (AutocompleteItem item in items)
                {
                    CompareResult result = item.Compare(fragment);
                    if (result == CompareResult.Hidden)
                        continue;
                    if (result == CompareResult.VisibleAndSelected)
                        selected = matches.Count;
                    matches.Add(item);
                }
            }
            if (matches.Count == 0)
            {
                Close();
                return;
            }

            fragmentStart = start;
            CreatePopup();
            list.Font = Font;
            list.ItemHeight = Math.Max(Font.Height, ImageList == null ? 0 : ImageList.ImageSize.Height) + 2;
            list.BeginUpdate();
            list.Items.Clear();
            list.Items.AddRange(matches.ToArray());
            list.EndUpdate();
            list.SelectedIndex = selected;
            list.Size = new Size(MaximumSize.Width, Math.Min(MaximumSize.Height, matches.Count * list.ItemHeight + 4));

            Control target = current.TargetControl;
            Point position = current.GetPositionFromCharIndex(start);
            // Shown through Visible: Show() would give the popup the keyboard under Mono, away from the target.
            popup.Location = target.PointToScreen(new Point(position.X, position.Y + target.Font.Height + 2));
            popup.Visible = true;
            target.Focus();
        }

        private void CreatePopup()
        {
            if (popup != null)
                return;
            list = new ListBox
            {
                DrawMode = DrawMode.OwnerDrawFixed,
                IntegralHeight = false,
                BorderStyle = BorderStyle.None,
            };
            list.DrawItem += List_DrawItem;
            list.MouseDoubleClick += (s, e) => Choose();
            ToolStripControlHost host = new ToolStripControlHost(list) { AutoSize = false, Margin = Padding.Empty, Padding = Padding.Empty, ControlAlign = ContentAlignment.TopLeft };
            list.SizeChanged += (s, e) => host.Size = list.Size;
            popup = new ToolStripDropDown { AutoClose = false, Padding = Padding.Empty };
            popup.Items.Add(host);
        }

        private void List_DrawItem(object sender, DrawItemEventArgs e)
        {
            if (e.Index < 0)
                return;
            bool isSelected = (e.State & DrawItemState.Selected) != 0;
            using (Brush back = new SolidBrush(isSelected ? Colors.SelectedBackColor : Colors.BackColor))
                e.Graphics.FillRectangle(back, e.Bounds);
            AutocompleteItem item = (AutocompleteItem)list.Items[e.Index];
            int x = e.Bounds.X + 2;
            if (ImageList != null)
            {
                if (item.ImageIndex >= 0 && item.ImageIndex < ImageList.Images.Count)
                    e.Graphics.DrawImage(ImageList.Images[item.ImageIndex], x, e.Bounds.Y + 1);
                x += ImageList.ImageSize.Width + 3;
            }
            TextRenderer.DrawText(e.Graphics, item.ToString(), list.Font, new Point(x, e.Bounds.Y + 1),
                isSelected ? Colors.SelectedForeColor : Colors.ForeColor);
        }

        /// <summary>Replaces the fragment by the selected item and raises Selected.</summary>
        private void Choose()
        {
            AutocompleteItem item = list.SelectedItem as AutocompleteItem;
            ITextBoxWrapper target = current;
            Close();
            if (item == null || target == null)
                return;
            int caret = Math.Max(fragmentStart, target.SelectionStart);
            target.SelectionStart = fragmentStart;
            target.SelectionLength = caret - fragmentStart;
            target.SelectedText = item.GetTextForReplace();
            Selected?.Invoke(this, new SelectedEventArgs { Item = item });
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && popup != null)
                popup.Dispose();
            base.Dispose(disposing);
        }
    }
}
