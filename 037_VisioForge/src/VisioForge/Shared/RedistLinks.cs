namespace VisioForge.Shared
{
    /// <summary>
    /// Download pages of the outside runtimes the filters need; the messages name them and the
    /// redist dialog opens them. Settable, so a deployment can point them elsewhere.
    /// </summary>
    public static class RedistLinks
    {
        public static string NDI { get; set; } = "https://ndi.video/tools/";

        public static string VLCX86 { get; set; } = "https://www.videolan.org/vlc/";

        public static string VLCX64 { get; set; } = "https://www.videolan.org/vlc/";

        public static string VLCX86UI { get; set; } = "https://www.videolan.org/vlc/";

        public static string VLCX64UI { get; set; } = "https://www.videolan.org/vlc/";
    }
}
