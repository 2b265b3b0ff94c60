namespace VisioForge.Controls.UI
{
    /// <summary>
    /// Contains address to the tutorials, articles, etc..
    /// </summary>
    public static class HelpLinks
    {
        /// <summary>
        /// Video tutorials collection.
        /// </summary>
        /// <remarks>On Support page.</remarks>
        public static string VideoTutorials = "https://support.vendor.example/669676-Video-tutorials";

        /// <summary>
        /// Redist for VideoCaptureX when used with VLC libraries (x86).
        /// </summary>
        public static string RedistVLCx86 = "http://files.vendor.example/redists_net/redist_dotnet_vlc_x86.exe";

        /// <summary>
        /// Redist for VideoCaptureX when used with VLC libraries (x64).
        /// </summary>
        public static string RedistVLCx64 = "http://files.vendor.example/redists_net/redist_dotnet_vlc_x64.exe";

        /// <summary>
        /// Redist for VideoCaptureX when used with VLC libraries (x86, UI).
        /// </summary>
        public static string RedistVLCx86UI = "http://files.vendor.example/redists_net/redist_dotnet_vlc_x86_ui.exe";

        /// <summary>
        /// Redist for VideoCaptureX when used with VLC libraries (x64, UI).
        /// </summary>
        public static string RedistVLCx64UI = "http://files.vendor.example/redists_net/redist_dotnet_vlc_x64_ui.exe";

        /// <summary>
        /// Streaming to Adobe Flash Server via SDK.Net.
        /// </summary>
        public static string StreamingToAdobeFlashServer = "https://www.vendor.example/sdknet-streaming-adobe-flash";

        /// <summary>
        /// Streaming to MS Expression Encoder via SDK.Net.
        /// </summary>
        public static string StreamingMSExpressionEncoder = "https://www.vendor.example/sdknet-expression-encoder";

        /// <summary>
        /// IIS Smooth Streaming SDK.Net Support.
        /// </summary>
        public static string IISSmoothStreaming = "https://www.vendor.example/sdknet-iis-smooth-streaming";

        /// <summary>
        /// Redist for all *.Net SDKs.
        /// </summary>
        public static string RedistFFMPEGx86x64 = "http://files.vendor.example/redists_net/redist_dotnet_ffmpeg_exe_x86_x64.exe";

        /// <summary>
        /// Streaming to YouTube via SDK.Net.
        /// </summary>
        public static string NetworkStreamingToYouTube = "https://www.vendor.example/sdknet-streaming-youtube";

        /// <summary>
        /// HLS Streaming with SDK.NET.
        /// </summary>
        public static string HLSStreaming = "https://www.vendor.example/sdknet-hls-streaming";

        /// <summary>
        /// NewTek NDI Vendor Website.
        /// </summary>
        public static string NDIVendor = "https://www.ndi.tv/sdk/#download";
    }
}
