using System.Drawing;

namespace VP16.My.Resources
{
    // The VB My.Resources images of the ribbon; the art is missing, so each is a blank (transparent) placeholder.
    internal static class Resources
    {
        internal static Bitmap checkforupdate2 => new Bitmap(32, 32);

        internal static Bitmap help2 => new Bitmap(32, 32);

        internal static Bitmap website2 => new Bitmap(32, 32);
    }
}
