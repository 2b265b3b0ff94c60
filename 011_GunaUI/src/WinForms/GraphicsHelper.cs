using System.Drawing;
using System.Drawing.Text;

namespace Guna.UI.WinForms
{
    // Colours and drawing settings shared by the WinForms controls.
    public static class GraphicsHelper
    {
        // Laid over a disabled control's parts, so it is half transparent.
        public static Color DisabledColor = Color.FromArgb(125, 165, 165, 165);

        public static class Colors
        {
            public static Color ButtonHoverStateImageColor = Color.FromArgb(100, 88, 255);
        }

        public static void SetTextRenderingHint(Graphics graphics, DrawingTextRenderingHint hint)
        {
            // The two enums list the same hints in the same order.
            graphics.TextRenderingHint = (TextRenderingHint)hint;
        }
    }
}
