// Written from the capture code that sets and reads them: only the members its uses show.
namespace VisioForge.Types.Sources
{
    using System;
    using DirectShowLib;

    public class IPCameraSourceSettings
    {
        public bool AudioCapture { get; set; }

        public bool Debug_Enabled { get; set; }

        public string Debug_Filename { get; set; }

        public TimeSpan DisconnectEventInterval { get; set; }

        public int ForcedFramerate { get; set; }

        public char ForcedFramerate_InstanceID { get; set; }

        public int FrameRate { get; set; }

        public string Login { get; set; }

        public bool ONVIF_Source { get; set; }

        public string ONVIF_SourceProfile { get; set; }

        public string Password { get; set; }

        public bool RTSP_LowLatency_UseUDP { get; set; }

        public VFIPSource Type { get; set; }

        public string URL { get; set; }

        public bool UseGraphClock { get; set; }

        public int VLC_CustomLatency { get; set; }

        public string[] VLC_CustomParameters { get; set; }

        public int VLC_Latency { get; set; }

        public bool VLC_ZeroClockJitterEnabled { get; set; }
    }

    public class ScreenCaptureSourceSettings
    {
        public bool AllowDesktopDuplicationEngine { get; set; }

        public int Bottom { get; set; }

        public int DisplayIndex { get; set; }

        public double FrameRate { get; set; }

        public bool FullScreen { get; set; }

        public bool GrabMouseCursor { get; set; }

        public int Left { get; set; }

        public VFScreenCaptureMode Mode { get; set; }

        public int Right { get; set; }

        public int Top { get; set; }

        public IntPtr WindowHandle { get; set; }
    }

    public class CustomSourceSettings
    {
        public string AudioFilenameOrURL { get; set; }

        public DirectShowLib.AMMediaType AudioFilterAMMediaType { get; set; }

        public Guid AudioFilterCLSID { get; set; }

        public VFFilterCategory AudioFilterCategory { get; set; }

        public string AudioFilterFormat { get; set; }

        public string AudioFilterName { get; set; }

        public DirectShowLib.AMMediaType AudioFilterPCMConverterAMMediaType { get; set; }

        public ICustomVideoSource SourceInterface { get; set; }

        public string VideoFilenameOrURL { get; set; }

        public DirectShowLib.AMMediaType VideoFilterAMMediaType { get; set; }

        public Guid VideoFilterCLSID { get; set; }

        public VFFilterCategory VideoFilterCategory { get; set; }

        public string VideoFilterFormat { get; set; }

        public double VideoFilterFrameRate { get; set; }

        public string VideoFilterName { get; set; }

        /// <summary>
        /// The name the video filter is found under in its category.
        /// </summary>
        public string GetActualVideoFilterName() => VideoFilterName;
    }

    public class PushSourceSettings
    {
        public float VideoFrameRate { get; set; }

        public int VideoHeight { get; set; }

        public int VideoWidth { get; set; }
    }

    public class BDASourceSettings
    {
        public string ReceiverName { get; set; }

        public string SourceName { get; set; }

        public VFBDAType SourceType { get; set; }
    }

    public class DecklinkSourceSettings
    {
        public string Name { get; set; }

        public string VideoFormat { get; set; }
    }
}
