// Private helpers of VideoCaptureCore that the source, PIP, grabber and call proxy pieces use and no piece held: the picture-in-picture
// mixer's source entries, the log level converter, and the proxies and handlers written from their uses.
namespace VisioForge.Controls.VideoCapture
{
    using System;
    using System.Drawing;
    using System.Drawing.Imaging;

    using DirectShowLib;

    using Serilog;

    using VisioForge.MediaFramework;

    using VisioForge.MediaFramework.Classes;
    using VisioForge.Types;
    using VisioForge.Types.Sources;

    public partial class VideoCaptureCore
    {
        /// <summary>
        /// Errors the engine logs while the error event is on (public: the Core lacked it; added
        /// here, as the Slave has it).
        /// </summary>
        public event EventHandler<ErrorsEventArgs> OnError;

        private void OnErrorCall(object sender, ErrorsEventArgs e)
        {
            this.OnError?.Invoke(sender, e);
        }

        /// <summary>
        /// Telemetry options: the SDK's release. No DSN is set here, so Sentry sends nothing.
        /// </summary>
        private void ConfigureSentry(Sentry.SentryOptions options)
        {
            options.Release = SDK_Version?.ToString();
        }

        /// <summary>
        /// The engine's debug level of a log event level.
        /// </summary>
        private static class SerilogConverters
        {
            public static DebugLevel To(Serilog.Events.LogEventLevel level)
            {
                switch (level)
                {
                    case Serilog.Events.LogEventLevel.Fatal:
                    case Serilog.Events.LogEventLevel.Error:
                        return DebugLevel.Error;
                    case Serilog.Events.LogEventLevel.Warning:
                        return DebugLevel.Warning;
                    default:
                        return DebugLevel.Debug;
                }
            }
        }

        /// <summary>
        /// The effects filter's 24-bit frames (times in 100 ns units) go through the frame
        /// processing of the stream the filter serves; the frame is written back.
        /// </summary>
        private void VideoFrameBufferCB24(object sender, VideoFrameBufferEventArgs2 e)
        {
            var stream = (sender as DSVideoEffectsPro)?.SourceStream ?? VFVideoStreamType.VideoPreview;
            var start = TimeSpan.FromTicks(e.StartTime);
            this.ProcessVideoRGB(e.Buffer, e.BufferLen, false, e.Width, e.Height, VisioForge.Shared.MFP.ImageHelper.GetStrideRGB24(e.Width), start, TimeSpan.FromTicks(e.StopTime), start, stream);
            e.UpdateData = true;
        }

        /// <summary>
        /// Sample grabber frames (sample time in seconds) go through the frame processing of their
        /// stream; a frame lasts the last measured frame duration.
        /// </summary>
        private void VideoFrameBufferCB24SG(object sender, SampleGrabberBufferCBEventArgs e)
        {
            var start = TimeSpan.FromSeconds(e.SampleTime);
            this.ProcessVideoRGB(e.Buffer, e.BufferLen, false, e.Width, e.Height, VisioForge.Shared.MFP.ImageHelper.GetStrideRGB24(e.Width), start, start + this._frameDuration, start, e.SourceStream);
        }

        /// <summary>
        /// Frames of the device's still pin go to the frame buffer handlers as the still stream.
        /// </summary>
        private void FrameBufferCB24Still(object sender, SampleGrabberBufferCBEventArgs e)
        {
            var handler = this.OnVideoFrameBuffer;
            if (handler == null || e.Buffer == IntPtr.Zero)
            {
                return;
            }

            bool updateData = false;
            var start = TimeSpan.FromSeconds(e.SampleTime);
            handler(this, new VideoFrameBufferEventArgs(e.Buffer, e.BufferLen, e.Width, e.Height, VisioForge.Shared.MFP.ImageHelper.GetStrideRGB24(e.Width), RAWImageColorSpace.RGB24, 0, start, start, start, ref updateData, VFVideoStreamType.Still));
        }

        /// <summary>
        /// Sets whether the screen source settings capture the mouse cursor.
        /// </summary>
        private void SetScreenGrabMouseCursor(ScreenCaptureSourceSettings settings, bool grabMouseCursor)
        {
            settings.GrabMouseCursor = grabMouseCursor;
        }

        /// <summary>
        /// Moves the screen source's capture area to <paramref name="left"/>.
        /// </summary>
        private void SetScreenLeft(object screenSource, int left)
        {
            ((DSScreenSource)screenSource).Left = left;
        }

        /// <summary>
        /// The frame colour space of a pixel format.
        /// </summary>
        internal static class RAWImageColorSpaceHelper
        {
            public static RAWImageColorSpace ToColorSpace(PixelFormat pixelFormat)
            {
                switch (pixelFormat)
                {
                    case PixelFormat.Format24bppRgb:
                        return RAWImageColorSpace.RGB24;
                    case PixelFormat.Format32bppRgb:
                    case PixelFormat.Format32bppArgb:
                    case PixelFormat.Format32bppPArgb:
                        return RAWImageColorSpace.RGB32;
                    default:
                        return RAWImageColorSpace.None;
                }
            }
        }

        /// <summary>
        /// The low and high 16-bit words of a 32-bit value.
        /// </summary>
        internal static class MathHelper
        {
            public static uint LowWord(uint value) => value & 0xFFFF;

            public static uint HighWord(uint value) => value >> 16;
        }

        /// <summary>
        /// Kinds of capture mode.
        /// </summary>
        internal static class VFVideoCaptureModeHelper
        {
            /// <summary>
            /// A preview mode: it shows the source and writes no file.
            /// </summary>
            public static bool IsPreview(VFVideoCaptureMode mode) => mode.ToString().EndsWith("Preview", StringComparison.Ordinal);
        }

        /// <summary>
        /// Pictures of the screen.
        /// </summary>
        internal static class ScreenCaptureHelper
        {
            /// <summary>
            /// A bitmap of the screen area (null when the screen can't be read).
            /// </summary>
            public static Bitmap CaptureScreen(Rectangle area)
            {
                try
                {
                    var bitmap = new Bitmap(area.Width, area.Height, PixelFormat.Format24bppRgb);
                    using (var g = Graphics.FromImage(bitmap))
                    {
                        g.CopyFromScreen(area.Location, Point.Empty, area.Size);
                    }

                    return bitmap;
                }
                catch (Exception)
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// The picture-in-picture mixer's sources.
        /// </summary>
        internal static class PIPSources
        {
            /// <summary>
            /// One source of the mixer: what it is (device, screen, file or IP camera) with its
            /// settings, its layer on the mixed frame, and the filters the graph builds for it, up
            /// to the pin that feeds the mixer.
            /// </summary>
            internal sealed class SourceEntry
            {
                public IPin OutputPin;

                public DSCatFilter ColorSpaceConverter;

                public DSNetworkSourceFFMPEG FFMPEGSource;

                public DSNetworkSourceWMV WMVSource;

                public DSVLCSource VLCSource;

                public DSLAVSource LAVSource;

                public DSRTSPSourceLive555 RTSPLive555Source;

                public DSMJPEGSource MJPEGSource;

                public DSRTSPSourceLowLatency RTSPLowLatencySource;

                public DSNDISourceFilter NDISource;

                public DSNDISource NDISDKSource;

                private readonly VFPIPSource sourceType;

                private readonly DSVideoCaptureSource videoCaptureSource = new DSVideoCaptureSource();

                private readonly DSScreenSource screenSource = new DSScreenSource();

                private readonly DSBaseFilter fileSource = new DSBaseFilter();

                private readonly DSSampleGrabber sampleGrabber = new DSSampleGrabber();

                private string name;

                private string deviceName;

                private string videoFormat;

                private double frameRate;

                private bool useBestFormat;

                private string filename;

                private IPCameraSourceSettings ipCameraSettings;

                private ScreenCaptureSourceSettings screenSettings;

                private int index;

                private int left;

                private int top;

                private int alpha = 255;

                private bool flipX;

                private bool flipY;

                private bool transparent;

                private bool enabled = true;

                private object tag;

                public SourceEntry(VFPIPSource sourceType, string name)
                {
                    this.sourceType = sourceType;
                    this.name = name;
                }

                public int Width { get; set; }

                public int Height { get; set; }

                public VFPIPSource GetSourceType() => this.sourceType;

                public string GetName() => this.name;

                public string GetDeviceName() => this.deviceName;

                public void SetDeviceName(string value) => this.deviceName = value;

                public string GetVideoFormat() => this.videoFormat;

                public void SetVideoFormat(string format, double rate, bool useBest)
                {
                    this.videoFormat = format;
                    this.frameRate = rate;
                    this.useBestFormat = useBest;
                }

                public double GetFrameRate() => this.frameRate;

                public bool GetUseBestFormat() => this.useBestFormat;

                public string GetFilename() => this.filename;

                public string GetFileName() => this.filename;

                public void SetFilename(string value) => this.filename = value;

                public IPCameraSourceSettings GetIPCameraSettings() => this.ipCameraSettings;

                public void SetIPCameraSettings(IPCameraSourceSettings value) => this.ipCameraSettings = value;

                public ScreenCaptureSourceSettings GetScreenSettings() => this.screenSettings;

                public void SetScreenSettings(ScreenCaptureSourceSettings value) => this.screenSettings = value;

                public void SetIndex(int value) => this.index = value;

                public int GetIndex() => this.index;

                public int GetLeft() => this.left;

                public void SetLeft(int value) => this.left = value;

                public int GetTop() => this.top;

                public void SetTop(int value) => this.top = value;

                /// <summary>
                /// Opacity of the layer, 0 (clear) to 255 (solid).
                /// </summary>
                public int GetAlpha() => this.alpha;

                public void SetAlpha(int value) => this.alpha = value;

                public bool GetFlipX() => this.flipX;

                public bool GetFlipY() => this.flipY;

                public void SetFlip(bool x, bool y)
                {
                    this.flipX = x;
                    this.flipY = y;
                }

                public bool GetTransparent() => this.transparent;

                public void SetTransparent(bool value) => this.transparent = value;

                public bool GetEnabled() => this.enabled;

                public void SetEnabled(bool value) => this.enabled = value;

                public object GetTag() => this.tag;

                public void SetTag(object value) => this.tag = value;

                public DSVideoCaptureSource GetVideoCaptureSource() => this.videoCaptureSource;

                public DSScreenSource GetScreenSource() => this.screenSource;

                public DSBaseFilter GetFileSource() => this.fileSource;

                public DSSampleGrabber GetSampleGrabber() => this.sampleGrabber;

                // The same members under the names the screen source update of PIPFrames1To3 gives them.
                public DSScreenSource ScreenSourceFilter => this.screenSource;

                public ScreenCaptureSourceSettings ScreenSettings() => this.screenSettings;

                public DSScreenSource ScreenFilter() => this.screenSource;
            }
        }
    }
}
