namespace VisioForge.Controls.VideoCapture
{
    using System;

    /// <summary>
    /// The credentials a camera URL carries (rtsp://user:password@host/...), unescaped.
    /// </summary>
    internal static class UriHelper
    {
        public static string GetUsername(Uri uri)
        {
            string userInfo = uri?.UserInfo ?? string.Empty;
            int colon = userInfo.IndexOf(':');
            return Uri.UnescapeDataString(colon < 0 ? userInfo : userInfo.Substring(0, colon));
        }

        public static string GetPassword(Uri uri)
        {
            string userInfo = uri?.UserInfo ?? string.Empty;
            int colon = userInfo.IndexOf(':');
            return colon < 0 ? string.Empty : Uri.UnescapeDataString(userInfo.Substring(colon + 1));
        }
    }
}
