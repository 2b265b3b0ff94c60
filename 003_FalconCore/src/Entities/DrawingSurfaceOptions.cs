/*
 * Holds overrides for a drawing surface's view box size, background color and font size; the
 * constructor starts each of these three at None, while EntityWeight keeps its type's default
 * value.
 */
namespace Falcon.Core.Entities
{
    public class DrawingSurfaceOptions
    {
        public DrawingSurfaceOptions()
        {
            BackgroundColorOverride = BackgroundColor.None;
            ViewBoxSizeOverride = ViewBoxSize.None;
            FontSize = FontSize.None;
        }

        public ViewBoxSize ViewBoxSizeOverride { get; set; }
        public BackgroundColor BackgroundColorOverride { get; set; }
        public FontSize FontSize { get; set; }
        public EntityWeight EntityWeight { get; set; }
    }
}
