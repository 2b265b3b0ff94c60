using System.Drawing;
using System.Windows.Forms;

namespace CalreRa
{
    /// <summary>
    /// Colours and cursors of the tab strip.
    /// </summary>
    static class Constants
    {
        static internal readonly Color COLOR_TAB_ITEM_SELECTED = Color.White;
        static internal readonly Color COLOR_TAB_ITEM_NOT_SELECTED = Color.FromArgb(230, 230, 230);
        static internal readonly Color COLOR_TAB_ITEM_HIGHLIGHT = Color.FromArgb(245, 245, 245);
        static internal readonly Color COLOR_TAB_ITEM_TEXT_SELECTED = Color.Black;
        static internal readonly Color COLOR_TAB_ITEM_TEXT_NOT_SELECTED = Color.DimGray;
        static internal readonly Color COLOR_PANEL_BORDER = Color.Silver;

        static internal readonly Cursor CURSOR_DEFAULT = Cursors.Default;
        static internal readonly Cursor CURSOR_INTERACTIVE = Cursors.Hand;
    }
}
