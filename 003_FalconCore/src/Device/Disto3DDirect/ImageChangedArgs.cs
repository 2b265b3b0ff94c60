using System;
using System.Drawing;

namespace Falcon.Core.Device.Disto3DDirect
{
    /// <summary>
    /// A new camera image from the device, with the pixel the laser points at.
    /// </summary>
    public class ImageChangedArgs : EventArgs
    {
        public ImageChangedArgs(Image image, PointF crosshair)
        {
            Image = image;
            Crosshair = crosshair;
        }

        public Image Image { get; private set; }

        public PointF Crosshair { get; private set; }
    }
}
