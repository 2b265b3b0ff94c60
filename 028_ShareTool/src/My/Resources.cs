using System.Drawing;

namespace ShareTool.My.Resources
{
    // The VB My.Resources images; the art is missing, so each is a blank (transparent) placeholder.
    internal static class Resources
    {
        private static Bitmap Blank(int width, int height)
        {
            return new Bitmap(width, height);
        }

        internal static Bitmap accountinfo_32 => Blank(32, 32);

        internal static Bitmap browse_32 => Blank(32, 32);

        internal static Bitmap clipboard_32 => Blank(32, 32);

        internal static Bitmap dorleza_sharetool => Blank(265, 63);

        internal static Bitmap login_32 => Blank(32, 32);

        internal static Bitmap logout_32 => Blank(32, 32);

        internal static Bitmap refresh_32 => Blank(32, 32);

        internal static Bitmap send_email_32 => Blank(32, 32);

        internal static Bitmap trash_32 => Blank(32, 32);

        internal static Bitmap upload_32 => Blank(32, 32);
    }
}
