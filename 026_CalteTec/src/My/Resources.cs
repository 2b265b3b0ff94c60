using System.Drawing;
using System.Drawing.Imaging;

namespace CalteTec.My.Resources
{
    /// <summary>
    /// The project's resources. The logo and background art are missing, so each is a blank
    /// placeholder bitmap made here.
    /// </summary>
    internal static class Resources
    {
        private static Bitmap _LavaLogo;
        private static Bitmap _unsplashbackground;

        private static Bitmap blank(int w, int h)
        {
            var b = new Bitmap(w, h, PixelFormat.Format32bppArgb);
            using (var g = Graphics.FromImage(b))
                g.Clear(Color.Transparent);
            return b;
        }

        internal static Bitmap LavaLogo
        {
            get
            {
                if (_LavaLogo == null)
                    _LavaLogo = blank(16, 16);
                return _LavaLogo;
            }
        }

        internal static Bitmap unsplashbackground
        {
            get
            {
                if (_unsplashbackground == null)
                    _unsplashbackground = blank(16, 16);
                return _unsplashbackground;
            }
        }
    }
}
