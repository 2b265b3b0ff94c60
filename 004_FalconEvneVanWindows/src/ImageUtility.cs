using System.Drawing;
using Falcon.EvneVan.Windows.Properties;

namespace Falcon.EvneVan.Windows
{
    public static class ImageUtility
    {
        public static Icon GetApplicationIcon
        {
            get { return Icon.FromHandle(Resources.icon.GetHicon()); }
        }

        public static Image GetAlrinorBanner
        {
            get
            {
                return null;
            }
        }

        public static Image GetDistoImage
        {
            get
            {
                return Resources.about_logo;
            }
        }
    }
}
