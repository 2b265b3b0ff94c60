/*
 * Exposes the branding icon and images; each getter here returns null, so callers such as the
 * about image receive no picture.
 */
using System.Drawing;

namespace Falcon.EvneVan.Windows
{
    public static class ImageUtility
    {
        public static Icon GetApplicationIcon
        {
            get { return null; }
        }

        public static Image GetAlrinorBanner
        {
            get { return null; }
        }

        public static Image GetDistoImage
        {
            get { return null; }
        }
    }
}
