/*
 * Carries where an image was clicked, as a System.Drawing Point with integer coordinates.
 */
using System.Drawing;
using Falcon.Core.Device;

namespace Falcon.Core.Interfaces.View
{
    public class ImageClicked
    {
        public Point ClickedPoint { get; set; }

        public ImageClicked(Point clickedPoint)
        {
            ClickedPoint = clickedPoint;
        }

    }
}
