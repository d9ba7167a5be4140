/*
 * Supplies a fixed dark palette to the WinForms professional renderer. Every gradient, border and
 * state colour it is asked for comes from five static colours. The begin, middle and end of each
 * gradient are the same colour, so strips, menus and buttons are drawn flat. The table keeps no
 * per-instance state, so one instance can serve any number of renderers.
 */
using System.Drawing;
using System.Windows.Forms;

namespace PelnoDor
{
    /// <summary>
    /// Colours of menus, context menus and tool strips in dark mode, used through
    /// new ToolStripProfessionalRenderer(new CustomColorTable()).
    /// </summary>
    public class CustomColorTable : ProfessionalColorTable
    {
        /// <summary>
        /// Grey levels from darkest to lightest are border 48, drop-down 64, pressed 90, background
        /// 105 (DimGray) and selected 128 (Gray), so a hovered item is lighter than its strip and a
        /// pressed one darker.
        /// </summary>
        private static readonly Color background = Color.DimGray;
        private static readonly Color dropDown = Color.FromArgb(64, 64, 64);
        private static readonly Color selected = Color.Gray;
        private static readonly Color pressed = Color.FromArgb(90, 90, 90);
        private static readonly Color border = Color.FromArgb(48, 48, 48);

        public CustomColorTable()
        {
            // Colours not overridden here come from the base table, and with this off they follow
            // the visual style rather than the system colours.
            UseSystemColors = false;
        }

        public override Color ToolStripGradientBegin => background;
        public override Color ToolStripGradientMiddle => background;
        public override Color ToolStripGradientEnd => background;
        public override Color ToolStripBorder => border;
        public override Color ToolStripDropDownBackground => dropDown;
        public override Color ToolStripContentPanelGradientBegin => background;
        public override Color ToolStripContentPanelGradientEnd => background;
        public override Color MenuStripGradientBegin => background;
        public override Color MenuStripGradientEnd => background;
        public override Color MenuBorder => border;
        /// <summary>
        /// This is the same colour as the selected fill, so a highlighted menu item shows no
        /// separate outline.
        /// </summary>
        public override Color MenuItemBorder => selected;
        public override Color MenuItemSelected => selected;
        public override Color MenuItemSelectedGradientBegin => selected;
        public override Color MenuItemSelectedGradientEnd => selected;
        public override Color MenuItemPressedGradientBegin => pressed;
        public override Color MenuItemPressedGradientMiddle => pressed;
        public override Color MenuItemPressedGradientEnd => pressed;
        /// <summary>
        /// The icon column matches the drop-down background, so drop-down menus show no separate
        /// margin strip.
        /// </summary>
        public override Color ImageMarginGradientBegin => dropDown;
        public override Color ImageMarginGradientMiddle => dropDown;
        public override Color ImageMarginGradientEnd => dropDown;
        public override Color ButtonSelectedHighlight => selected;
        public override Color ButtonSelectedGradientBegin => selected;
        public override Color ButtonSelectedGradientMiddle => selected;
        public override Color ButtonSelectedGradientEnd => selected;
        public override Color ButtonSelectedBorder => border;
        public override Color ButtonPressedGradientBegin => pressed;
        public override Color ButtonPressedGradientMiddle => pressed;
        public override Color ButtonPressedGradientEnd => pressed;
        /// <summary>
        /// Checked buttons reuse the pressed colour, so a toggled-on button looks held down.
        /// </summary>
        public override Color ButtonCheckedGradientBegin => pressed;
        public override Color ButtonCheckedGradientMiddle => pressed;
        public override Color ButtonCheckedGradientEnd => pressed;
        public override Color SeparatorDark => border;
        public override Color SeparatorLight => selected;
        public override Color StatusStripGradientBegin => background;
        public override Color StatusStripGradientEnd => background;
    }
}
