/*
 * Scales WinForms controls to the font size held in DrawingSurfaceOptions, and does nothing when
 * it is Undefined. The FontSize value itself is used as the point size for a plain control; for
 * grids and tab controls it becomes a factor of value over 10 on the current row or tab height.
 */
using System;
using System.Windows.Forms;
using Falcon.Core.Entities;

namespace Falcon.Windows.Controls.Views
{
    public static class ControlExtensions
    {
        public static void ApplyFontSettings(this Control ctrl, DrawingSurfaceOptions drawingSurfaceOptions)
        {
            if(drawingSurfaceOptions.FontSize== FontSize.Undefined)
                return;

            var height = (float)drawingSurfaceOptions.FontSize;

            // Only the font family is kept, so style such as bold is not carried into the new
            // font.
            ctrl.Font = new System.Drawing.Font(ctrl.Font.FontFamily, height);
        }

        public static void ApplyFontSettingsForGrid(this DataGridView grid, DrawingSurfaceOptions drawingSurfaceOptions)
        {
            if (drawingSurfaceOptions.FontSize == FontSize.Undefined)
                return;

            // For example, FontSize 12 with a row height of 22 gives 1.2 × 22 = 26.4, rounded up
            // to 27. The current height is scaled, so each further call compounds.
            var multiplier = ((double)drawingSurfaceOptions.FontSize) / 10.0;
            var height = multiplier * grid.RowTemplate.Height;

            grid.RowTemplate.Height = (int)Math.Ceiling(height);
        }

        public static void ApplyFontSettingsToTabControl(this TabControl tabcontrol, DrawingSurfaceOptions drawingSurfaceOptions)
        {
            if (drawingSurfaceOptions.FontSize == FontSize.Undefined)
                return;

            var multiplier = ((double)drawingSurfaceOptions.FontSize) / 10.0;
            var height = multiplier * tabcontrol.ItemSize.Height;

            // The control's own height and the tab strip height take the same scaled value.
            tabcontrol.Height  =(int)Math.Ceiling(height);
            tabcontrol.ItemSize = new System.Drawing.Size(tabcontrol.ItemSize.Width, (int)Math.Ceiling(height));
        }
    }
}
