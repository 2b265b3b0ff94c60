// Stand-in for the library's protection helpers (namespace Singletons), whose content is not in the code.
// They decode nothing: each does only the plain work its callers need to run.
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace Singletons
{
    public static class StartupInitializer
    {
        public static void Initialize()
        {
        }
    }

    public static class InstanceHolder0062
    {
        // GunaContextMenuStrip passes itself and its renderer: the menu is drawn with that renderer.
        public static void Invoke(object strip, object renderer)
        {
            ((ToolStrip)strip).Renderer = (ToolStripRenderer)renderer;
        }
    }

    public static class ImageRecolorHelper
    {
        // Draws the image into bounds with every pixel of oldColor drawn as newColor.
        public static void ReplaceColor(Graphics graphics, Image image, Rectangle bounds, Color oldColor, Color newColor)
        {
            using (var attributes = new ImageAttributes())
            {
                attributes.SetRemapTable(new[] { new ColorMap { OldColor = oldColor, NewColor = newColor } });
                graphics.DrawImage(image, bounds, 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, attributes);
            }
        }
    }
}
