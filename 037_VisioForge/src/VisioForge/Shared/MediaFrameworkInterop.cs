// Interop declarations of VisioForge.Shared that 036 names: the NDI runtime wrapper (VisioForge.Shared.NDI), the DeckLink SDK interfaces and enums (VisioForge.Shared.Decklink.SDK), the filter registration interface.

namespace VisioForge.Shared.NDI
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;
    using System.Text;
    using VisioForge.Shared.NDI.Pinvoke;

    // Stands in for the NDI runtime's managed wrapper. The NDI runtime is not on this machine: the
    // finder lists no sources and a sender has no receivers connected. Frames own real buffers.
    public class Sender : IDisposable
    {
        public Sender(string sourceName, bool clockVideo, bool clockAudio, string[] groups, string failoverName)
        {
            Name = sourceName;
        }

        public string Name { get; private set; }

        /// <summary>Number of receivers connected; none without the runtime.</summary>
        public int GetConnections(int waitTime)
        {
            return 0;
        }

        /// <summary>With no runtime the frame goes nowhere; the caller keeps and frees it.</summary>
        public void Send(VideoFrame videoFrame)
        {
        }

        public void SendAudioInterleaved(AudioFrame audioFrame)
        {
        }

        public void Dispose()
        {
        }
    }

    public class Source
    {
        public Source(string name, string address)
        {
            Name = name;
            Address = address;
            Uri = new Uri("ndi://" + address);
        }

        public string Address { get; private set; }

        public string Name { get; private set; }

        public Uri Uri { get; private set; }
    }

    public static class FinderSync
    {
        /// <summary>Sources found on the network; the runtime that searches is absent, so none.</summary>
        public static List<Source> ListSources(bool showLocalSources, string[] groups, string[] extraIPs)
        {
            return new List<Source>();
        }
    }

    public static class UTF
    {
        /// <summary>Copies a string as zero-terminated UTF-8 into memory from AllocHGlobal.</summary>
        public static IntPtr StringToUtf8(string text)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(text ?? string.Empty);
            IntPtr ptr = Marshal.AllocHGlobal(bytes.Length + 1);
            Marshal.Copy(bytes, 0, ptr, bytes.Length);
            Marshal.WriteByte(ptr, bytes.Length, 0);
            return ptr;
        }
    }

    /// <summary>Interleaved 32-bit float audio of samples x channels.</summary>
    public class AudioFrame : IDisposable
    {
        public AudioFrame(int samples, int sampleRate, int channels)
        {
            Samples = samples;
            SampleRate = sampleRate;
            Channels = channels;
            AudioBuffer = Marshal.AllocHGlobal(Math.Max(1, samples * channels * sizeof(float)));
        }

        public int Samples { get; private set; }

        public int SampleRate { get; private set; }

        public int Channels { get; private set; }

        public IntPtr AudioBuffer { get; private set; }

        public void Dispose()
        {
            if (AudioBuffer != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(AudioBuffer);
                AudioBuffer = IntPtr.Zero;
            }
        }
    }

    /// <summary>A video frame of 4 bytes per pixel.</summary>
    public class VideoFrame : IDisposable
    {
        public VideoFrame(int width, int height, float aspectRatio, int frameRateNumerator, int frameRateDenominator, NDIlib.FourCC_type_e fourCC, NDIlib.frame_format_type_e format)
        {
            Width = width;
            Height = height;
            AspectRatio = aspectRatio;
            FrameRateNumerator = frameRateNumerator;
            FrameRateDenominator = frameRateDenominator;
            FourCC = fourCC;
            Format = format;
            Stride = width * 4;
            BufferPtr = Marshal.AllocHGlobal(Math.Max(1, Stride * height));
        }

        public int Width { get; private set; }

        public int Height { get; private set; }

        public int Stride { get; private set; }

        public float AspectRatio { get; private set; }

        public int FrameRateNumerator { get; private set; }

        public int FrameRateDenominator { get; private set; }

        public NDIlib.FourCC_type_e FourCC { get; private set; }

        public NDIlib.frame_format_type_e Format { get; private set; }

        public IntPtr BufferPtr { get; private set; }

        public long TimeStamp { get; set; }

        public void Dispose()
        {
            if (BufferPtr != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(BufferPtr);
                BufferPtr = IntPtr.Zero;
            }
        }
    }
}

namespace VisioForge.Shared.NDI.Pinvoke
{
    using System;
    using System.Runtime.InteropServices;

    // Stands in for the NDI runtime's receive calls. No runtime: a receiver can't be created
    // (recv_create_v3 gives a null handle) and capture reports no frame.
    public static class NDIlib
    {
        public enum frame_type_e
        {
            frame_type_none = 0,
            frame_type_video = 1,
            frame_type_audio = 2,
            frame_type_metadata = 3,
            frame_type_error = 4,
            frame_type_status_change = 100
        }

        public enum FourCC_type_e
        {
            FourCC_type_UYVY = 0x59565955,
            FourCC_type_BGRA = 0x41524742,
            FourCC_type_BGRX = 0x58524742,
            FourCC_type_RGBA = 0x41424752,
            FourCC_type_RGBX = 0x58424752
        }

        public enum frame_format_type_e
        {
            frame_format_type_interleaved = 0,
            frame_format_type_progressive = 1,
            frame_format_type_field_0 = 2,
            frame_format_type_field_1 = 3
        }

        public enum recv_color_format_e
        {
            recv_color_format_BGRX_BGRA = 0,
            recv_color_format_UYVY_BGRA = 1,
            recv_color_format_RGBX_RGBA = 2,
            recv_color_format_UYVY_RGBA = 3
        }

        public enum recv_bandwidth_e
        {
            recv_bandwidth_metadata_only = -10,
            recv_bandwidth_audio_only = 10,
            recv_bandwidth_lowest = 0,
            recv_bandwidth_highest = 100
        }

        public struct source_t
        {
            public IntPtr p_ndi_name;

            public IntPtr p_url_address;
        }

        public struct recv_create_v3_t
        {
            public source_t source_to_connect_to;

            public recv_color_format_e color_format;

            public recv_bandwidth_e bandwidth;

            public bool allow_video_fields;

            public IntPtr p_ndi_recv_name;
        }

        public struct tally_t
        {
            public bool on_program;

            public bool on_preview;
        }

        public struct video_frame_v2_t
        {
            public int xres;

            public int yres;

            public FourCC_type_e FourCC;

            public int frame_rate_N;

            public int frame_rate_D;

            public float picture_aspect_ratio;

            public frame_format_type_e frame_format_type;

            public long timecode;

            public IntPtr p_data;

            public int line_stride_in_bytes;

            public IntPtr p_metadata;

            public long timestamp;
        }

        /// <summary>Planar float audio: each channel's samples start channel_stride_in_bytes after the last.</summary>
        public struct audio_frame_v2_t
        {
            public int sample_rate;

            public int no_channels;

            public int no_samples;

            public long timecode;

            public IntPtr p_data;

            public int channel_stride_in_bytes;

            public IntPtr p_metadata;

            public long timestamp;
        }

        public struct audio_frame_interleaved_32f_t
        {
            public int sample_rate;

            public int no_channels;

            public int no_samples;

            public long timecode;

            public IntPtr p_data;
        }

        public struct metadata_frame_t
        {
            public int length;

            public long timecode;

            public IntPtr p_data;
        }

        public static IntPtr recv_create_v3(ref recv_create_v3_t recv_create)
        {
            return IntPtr.Zero;
        }

        public static void recv_destroy(IntPtr p_instance)
        {
        }

        public static void recv_set_tally(IntPtr p_instance, ref tally_t p_tally)
        {
        }

        public static frame_type_e recv_capture_v2(IntPtr p_instance, ref video_frame_v2_t p_video_data, ref audio_frame_v2_t p_audio_data, ref metadata_frame_t p_metadata, int timeout_in_ms)
        {
            return frame_type_e.frame_type_none;
        }

        public static void recv_free_video_v2(IntPtr p_instance, ref video_frame_v2_t p_video_data)
        {
        }

        public static void recv_free_audio_v2(IntPtr p_instance, ref audio_frame_v2_t p_audio_data)
        {
        }

        public static void recv_free_metadata(IntPtr p_instance, ref metadata_frame_t p_metadata)
        {
        }

        /// <summary>Interleaves planar float audio into the destination's buffer (samples x channels floats).</summary>
        public static void util_audio_to_interleaved_32f_v2(ref audio_frame_v2_t p_src, ref audio_frame_interleaved_32f_t p_dst)
        {
            p_dst.sample_rate = p_src.sample_rate;
            p_dst.no_channels = p_src.no_channels;
            p_dst.no_samples = p_src.no_samples;
            p_dst.timecode = p_src.timecode;

            float[] channel = new float[p_src.no_samples];
            float[] interleaved = new float[p_src.no_samples * p_src.no_channels];
            for (int c = 0; c < p_src.no_channels; c++)
            {
                Marshal.Copy(p_src.p_data + c * p_src.channel_stride_in_bytes, channel, 0, p_src.no_samples);
                for (int i = 0; i < p_src.no_samples; i++)
                {
                    interleaved[i * p_src.no_channels + c] = channel[i];
                }
            }

            Marshal.Copy(interleaved, 0, p_dst.p_data, interleaved.Length);
        }
    }
}

namespace VisioForge.Shared.Interfaces
{
    using System;

    public interface IVFRegister
    {
    
        void SetLicenseKey(string encryption_LicenseKey);
}
}

namespace VisioForge.Shared.Decklink.SDK
{
    using System;

    public enum _BMDDisplayMode
    {
        bmdModeNTSC = 0,
        bmdModeNTSCp = 1,
        bmdModeNTSC2398 = 2,
        bmdModePAL = 3,
        bmdModePALp = 4,
        bmdModeHD1080p2398 = 5,
        bmdModeHD1080p2398d = 6,
        bmdModeHD1080p24 = 7,
        bmdModeHD1080p25 = 8,
        bmdModeHD1080i50 = 9,
        bmdModeHD1080p2997 = 10,
        bmdModeHD1080i5994 = 11,
        bmdModeHD1080p30 = 12,
        bmdModeHD1080i6000 = 13,
        bmdModeHD1080p50 = 14,
        bmdModeHD1080p5994 = 15,
        bmdModeHD1080p6000 = 16,
        bmdModeHD720p50 = 17,
        bmdModeHD720p5994 = 18,
        bmdModeHD720p60 = 19,
        bmdMode2kDCI2398 = 20,
        bmdMode2kDCI24 = 21,
        bmdMode2kDCI25 = 22,
        bmdMode4K2160p2398 = 23,
        bmdMode4K2160p24 = 24,
        bmdMode4K2160p25 = 25,
        bmdMode4K2160p2997 = 26,
        bmdMode4K2160p30 = 27,
        bmdMode4K2160p50 = 28,
        bmdMode4K2160p5994 = 29,
        bmdMode4K2160p60 = 30,
        bmdMode4kDCI2398 = 31,
        bmdMode4kDCI24 = 32,
        bmdMode4kDCI25 = 33,
        bmdModeUnknown = 34,
        bmdMode2k2398 = 35,
        bmdMode2k24 = 36,
        bmdMode2k25 = 37,
        bmdModeRAW12 = 38,
        bmdModeRAW24 = 39,
        bmdModeCintelRAW = 40,
    }

    [Flags]
    public enum _BMDVideoInputFormatChangedEvents
    {
        bmdVideoInputDisplayModeChanged = 1,
        bmdVideoInputFieldDominanceChanged = 2,
        bmdVideoInputColorspaceChanged = 4,
    }

    [Flags]
    public enum _BMDDetectedVideoInputFormatFlags
    {
        bmdDetectedVideoInputYCbCr422 = 1,
        bmdDetectedVideoInputRGB444 = 2,
        bmdDetectedVideoInputDualStream3D = 4,
    }

    [Flags]
    public enum _BMDVideoInputFlags
    {
        bmdVideoInputFlagDefault = 0,
        bmdVideoInputEnableFormatDetection = 1,
        bmdVideoInputDualStream3D = 2,
    }

    /// <summary>
    /// Pixel formats (the numbers are the formats' FOURCCs).
    /// </summary>
    public enum _BMDPixelFormat
    {
        bmdFormat8BitYUV = 0x32767579, // '2vuy'
        bmdFormat10BitYUV = 0x76323130, // 'v210'
        bmdFormat8BitARGB = 32,
        bmdFormat8BitBGRA = 0x42475241, // 'BGRA'
    }

    public enum _BMDDeckLinkAttributeID
    {
        BMDDeckLinkSupportsInputFormatDetection,
    }

    /// <summary>
    /// One capture card.
    /// </summary>
    public interface IDeckLink
    {
        int GetModelName(out string modelName);

        int GetDisplayName(out string displayName);
    }

    /// <summary>
    /// Walks the installed cards: Next returns 0 and a card while there is another.
    /// </summary>
    public interface IDeckLinkIterator
    {
        int Next(out IDeckLink deckLinkInstance);
    }

    public interface IDeckLinkAttributes
    {
        int GetFlag(_BMDDeckLinkAttributeID cfgID, out bool value);
    }

    /// <summary>
    /// Capture side of a card; each call returns 0 on success.
    /// </summary>
    public interface IDeckLinkInput
    {
        int SetCallback(IDeckLinkInputCallback theCallback);

        int EnableVideoInput(_BMDDisplayMode displayMode, _BMDPixelFormat pixelFormat, _BMDVideoInputFlags flags);

        int DisableVideoInput();

        int StartStreams();

        int StopStreams();

        int FlushStreams();
    }

    /// <summary>
    /// Receives the input's format changes and frames.
    /// </summary>
    public interface IDeckLinkInputCallback
    {
        void VideoInputFormatChanged(_BMDVideoInputFormatChangedEvents notificationEvents, IDeckLinkDisplayMode newDisplayMode, _BMDDetectedVideoInputFormatFlags detectedSignalFlags);

        void VideoInputFrameArrived(IDeckLinkVideoInputFrame videoFrame, IDeckLinkAudioInputPacket audioPacket);
    }

    public interface IDeckLinkDisplayMode
    {
    
        void GetFrameRate(out long length, out long fullNumber);

        int GetHeight();

        int GetWidth();

        VisioForge.Shared.Decklink.SDK._BMDDisplayMode GetDisplayMode();

        void GetName(out string name);
}

    public interface IDeckLinkVideoInputFrame
    {
    }

    public interface IDeckLinkAudioInputPacket
    {
    }
}
