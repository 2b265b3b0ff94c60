/*
 * Routes video decoder, scaler and muxer calls to one of two native libraries and computes padded
 * row strides for three pixel formats. FfmpegNativeRouter checks the process pointer size once,
 * then sends every call to either the 32-bit or the 64-bit declarations, passing arguments and
 * results through unchanged. The two native classes declare the same exported entry points against
 * different library names, so a decoder, scaler or mux handle is always created and later released
 * by the same library. The router keeps no handle state: callers own every handle and must pass it
 * back to the matching Remove or close call. PixelFormatUtils is separate from the router and
 * rounds each row up to a whole number of 32-bit words.
 */
using System;

namespace FfmpegInteropBridge
{
    /// <summary>
    /// Declared abstract and given only static members, so it works as a static dispatcher and
    /// cannot be instantiated directly.
    /// </summary>
    internal abstract class FfmpegNativeRouter
    {
        /// <summary>
        /// Set once by the static constructor before any wrapper runs, and never changed
        /// afterwards. Every method below branches on it, so all calls in a process go to the same
        /// library.
        /// </summary>
        private static bool is32Bit;

        /// <summary>
        /// Returns the native status code without interpreting it. The decoder handle written to
        /// the out parameter is what SetVideoDecoderExtraData, DecodeVideoFrame,
        /// ScaleDecodedVideoFrame and RemoveVideoDecoder expect.
        /// </summary>
        public static int CreateVideoDecoder(VisioForge.MediaFramework.RTSPSource.FFmpegVideoCodecId videoCodecId, out IntPtr handle)
        {
            if (is32Bit)
            {
                return VisioForgeNative32.NativeMethods32.CreateVideoDecoder(videoCodecId, out handle);
            }
            return VisioForgeNative64.NativeMethods64.CreateVideoDecoder(videoCodecId, out handle);
        }

        /// <summary>
        /// Releases a handle from CreateVideoDecoder. Because is32Bit never changes, the handle
        /// goes back to the library that created it.
        /// </summary>
        public static void RemoveVideoDecoder(IntPtr handle)
        {
            if (is32Bit)
            {
                VisioForgeNative32.NativeMethods32.RemoveVideoDecoder(handle);
                return;
            }
            VisioForgeNative64.NativeMethods64.RemoveVideoDecoder(handle);
        }

        /// <summary>
        /// Passes the pointer and byte count straight to native code, so the memory behind
        /// extradata must stay valid and unmoved for the length of the call.
        /// </summary>
        public static int SetVideoDecoderExtraData(IntPtr handle, IntPtr extradata, int extradataLength)
        {
            if (is32Bit)
            {
                return VisioForgeNative32.NativeMethods32.SetVideoDecoderExtraData(handle, extradata, extradataLength);
            }
            return VisioForgeNative64.NativeMethods64.SetVideoDecoderExtraData(handle, extradata, extradataLength);
        }

        /// <summary>
        /// The reported width, height and pixel format use the same types as CreateVideoScaler's
        /// source parameters. That lets a caller build a scaler that matches the decoded frame;
        /// frame rate comes back as a double.
        /// </summary>
        public static int DecodeVideoFrame(IntPtr handle, IntPtr rawBuffer, int rawBufferLength, out int frameWidth, out int frameHeight, out double frameRate, out VisioForge.MediaFramework.RTSPSource.FFmpegPixelFormat framePixelFormat)
        {
            if (is32Bit)
            {
                return VisioForgeNative32.NativeMethods32.DecodeVideoFrame(handle, rawBuffer, rawBufferLength, out frameWidth, out frameHeight, out frameRate, out framePixelFormat);
            }
            return VisioForgeNative64.NativeMethods64.DecodeVideoFrame(handle, rawBuffer, rawBufferLength, out frameWidth, out frameHeight, out frameRate, out framePixelFormat);
        }

        /// <summary>
        /// Needs both a decoder handle and a scaler handle. scaledBufferStride is the byte length
        /// of one destination row, and scaledBuffer must be large enough for the scaler's output
        /// height at that stride.
        /// </summary>
        public static int ScaleDecodedVideoFrame(IntPtr handle, IntPtr scalerHandle, IntPtr scaledBuffer, int scaledBufferStride)
        {
            if (is32Bit)
            {
                return VisioForgeNative32.NativeMethods32.ScaleDecodedVideoFrame(handle, scalerHandle, scaledBuffer, scaledBufferStride);
            }
            return VisioForgeNative64.NativeMethods64.ScaleDecodedVideoFrame(handle, scalerHandle, scaledBuffer, scaledBufferStride);
        }

        /// <summary>
        /// Configures a conversion from a source rectangle (left, top, width, height) in one pixel
        /// format to a scaled size in another, using the given quality flags. It returns a status
        /// code and writes the scaler handle to the out parameter.
        /// </summary>
        public static int CreateVideoScaler(int sourceLeft, int sourceTop, int sourceWidth, int sourceHeight, VisioForge.MediaFramework.RTSPSource.FFmpegPixelFormat sourcePixelFormat, int scaledWidth, int scaledHeight, VisioForge.MediaFramework.RTSPSource.FFmpegPixelFormat scaledPixelFormat, VisioForge.MediaFramework.RTSPSource.FFmpegScalingQuality qualityFlags, out IntPtr handle)
        {
            if (is32Bit)
            {
                return VisioForgeNative32.NativeMethods32.CreateVideoScaler(sourceLeft, sourceTop, sourceWidth, sourceHeight, sourcePixelFormat, scaledWidth, scaledHeight, scaledPixelFormat, qualityFlags, out handle);
            }
            return VisioForgeNative64.NativeMethods64.CreateVideoScaler(sourceLeft, sourceTop, sourceWidth, sourceHeight, sourcePixelFormat, scaledWidth, scaledHeight, scaledPixelFormat, qualityFlags, out handle);
        }

        /// <summary>
        /// Releases a handle from CreateVideoScaler, which must not be used again afterwards.
        /// </summary>
        public static void RemoveVideoScaler(IntPtr handle)
        {
            if (is32Bit)
            {
                VisioForgeNative32.NativeMethods32.RemoveVideoScaler(handle);
                return;
            }
            VisioForgeNative64.NativeMethods64.RemoveVideoScaler(handle);
        }

        /// <summary>
        /// Unlike the decoder and scaler factories, this returns the mux pointer directly and gives
        /// no separate status code.
        /// </summary>
        public static IntPtr ffmpeg_mux_create()
        {
            if (is32Bit)
            {
                return VisioForgeNative32.NativeMethods32.ffmpeg_mux_create();
            }
            return VisioForgeNative64.NativeMethods64.ffmpeg_mux_create();
        }

        /// <summary>
        /// The filename and audio flag are marshalled as the native declarations specify: a wide
        /// string and a 4-byte boolean.
        /// </summary>
        public static int ffmpeg_mux_init(IntPtr core, IntPtr decodeContext, string filename, bool audio)
        {
            if (is32Bit)
            {
                return VisioForgeNative32.NativeMethods32.ffmpeg_mux_init(core, decodeContext, filename, audio);
            }
            return VisioForgeNative64.NativeMethods64.ffmpeg_mux_init(core, decodeContext, filename, audio);
        }

        /// <summary>
        /// Frame rate is given as a fraction. For example, 30000 and 1001 give about 29.97 frames
        /// per second, and 25 and 1 give exactly 25. It returns nothing, so the wrapper cannot
        /// report a failure.
        /// </summary>
        public static void ffmpeg_mux_init_video_info(IntPtr core, int width, int height, int frameRateNum, int frameRateDen)
        {
            if (is32Bit)
            {
                VisioForgeNative32.NativeMethods32.ffmpeg_mux_init_video_info(core, width, height, frameRateNum, frameRateDen);
                return;
            }
            VisioForgeNative64.NativeMethods64.ffmpeg_mux_init_video_info(core, width, height, frameRateNum, frameRateDen);
        }

        /// <summary>
        /// Writes one raw buffer of rawBufferLength bytes through the mux created by
        /// ffmpeg_mux_create. The native status code is returned unchanged.
        /// </summary>
        public static int ffmpeg_mux_write_video_frame(IntPtr core, IntPtr handle, IntPtr rawBuffer, int rawBufferLength)
        {
            if (is32Bit)
            {
                return VisioForgeNative32.NativeMethods32.ffmpeg_mux_write_video_frame(core, handle, rawBuffer, rawBufferLength);
            }
            return VisioForgeNative64.NativeMethods64.ffmpeg_mux_write_video_frame(core, handle, rawBuffer, rawBufferLength);
        }

        /// <summary>
        /// Takes the same core pointer as the other mux calls and returns no status.
        /// </summary>
        public static void ffmpeg_mux_close(IntPtr core)
        {
            if (is32Bit)
            {
                VisioForgeNative32.NativeMethods32.ffmpeg_mux_close(core);
                return;
            }
            VisioForgeNative64.NativeMethods64.ffmpeg_mux_close(core);
        }

        /// <summary>
        /// Runs before the first static member is used, so is32Bit is set before any call is
        /// routed. IntPtr.Size is 4 in a 32-bit process and 8 in a 64-bit one, so an x64 process
        /// gets false and uses NativeMethods64.
        /// </summary>
        static FfmpegNativeRouter()
        {
            is32Bit = (IntPtr.Size == 4);
        }
    }
}

namespace VisioForgeNative64
{
    /// <summary>
    /// Declarations for the 64-bit library. EntryPoint maps each managed name to an exported
    /// symbol. P/Invoke resolves a DllImport only on its first call, so a process of one bitness
    /// never loads the other library.
    /// </summary>
    internal static class NativeMethods64
    {
        [System.Runtime.InteropServices.DllImport("VisioForge_MFT64.dll", EntryPoint = "rtsp_source_create_video_decoder", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        public static extern int CreateVideoDecoder(VisioForge.MediaFramework.RTSPSource.FFmpegVideoCodecId videoCodecId, out IntPtr handle);

        [System.Runtime.InteropServices.DllImport("VisioForge_MFT64.dll", EntryPoint = "rtsp_source_remove_video_decoder", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        public static extern void RemoveVideoDecoder(IntPtr handle);

        [System.Runtime.InteropServices.DllImport("VisioForge_MFT64.dll", EntryPoint = "rtsp_source_set_video_decoder_extradata", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        public static extern int SetVideoDecoderExtraData(IntPtr handle, IntPtr extradata, int extradataLength);

        [System.Runtime.InteropServices.DllImport("VisioForge_MFT64.dll", EntryPoint = "rtsp_source_decode_video_frame", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        public static extern int DecodeVideoFrame(IntPtr handle, IntPtr rawBuffer, int rawBufferLength, out int frameWidth, out int frameHeight, out double frameRate, out VisioForge.MediaFramework.RTSPSource.FFmpegPixelFormat framePixelFormat);

        [System.Runtime.InteropServices.DllImport("VisioForge_MFT64.dll", EntryPoint = "rtsp_source_scale_decoded_video_frame", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        public static extern int ScaleDecodedVideoFrame(IntPtr handle, IntPtr scalerHandle, IntPtr scaledBuffer, int scaledBufferStride);

        [System.Runtime.InteropServices.DllImport("VisioForge_MFT64.dll", EntryPoint = "rtsp_source_create_video_scaler", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        public static extern int CreateVideoScaler(int sourceLeft, int sourceTop, int sourceWidth, int sourceHeight, VisioForge.MediaFramework.RTSPSource.FFmpegPixelFormat sourcePixelFormat, int scaledWidth, int scaledHeight, VisioForge.MediaFramework.RTSPSource.FFmpegPixelFormat scaledPixelFormat, VisioForge.MediaFramework.RTSPSource.FFmpegScalingQuality qualityFlags, out IntPtr handle);

        [System.Runtime.InteropServices.DllImport("VisioForge_MFT64.dll", EntryPoint = "rtsp_source_remove_video_scaler", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        public static extern void RemoveVideoScaler(IntPtr handle);

        [System.Runtime.InteropServices.DllImport("VisioForge_MFT64.dll", EntryPoint = "ffmpeg_mux_create", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        public static extern IntPtr ffmpeg_mux_create();

        /// <summary>
        /// LPWStr sends the filename as a null-terminated UTF-16 string, and UnmanagedType.Bool
        /// sends the flag as a 4-byte Win32 BOOL, not a single byte.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("VisioForge_MFT64.dll", EntryPoint = "ffmpeg_mux_init", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        public static extern int ffmpeg_mux_init(IntPtr core, IntPtr decodeContext, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPWStr)] string filename, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Bool)] bool audio);

        [System.Runtime.InteropServices.DllImport("VisioForge_MFT64.dll", EntryPoint = "ffmpeg_mux_init_video_info", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        public static extern void ffmpeg_mux_init_video_info(IntPtr core, int width, int height, int frameRateNum, int frameRateDen);

        [System.Runtime.InteropServices.DllImport("VisioForge_MFT64.dll", EntryPoint = "ffmpeg_mux_write_video_frame", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        public static extern int ffmpeg_mux_write_video_frame(IntPtr core, IntPtr handle, IntPtr rawBuffer, int rawBufferLength);

        [System.Runtime.InteropServices.DllImport("VisioForge_MFT64.dll", EntryPoint = "ffmpeg_mux_close", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        public static extern void ffmpeg_mux_close(IntPtr core);
    }
}

namespace VisioForgeNative32
{
    /// <summary>
    /// Declarations for the 32-bit library. Their entry points and signatures must stay identical
    /// to NativeMethods64, or the router would pass different arguments depending on bitness.
    /// StdCall matters here because it sets who cleans up the stack on x86.
    /// </summary>
    internal static class NativeMethods32
    {
        [System.Runtime.InteropServices.DllImport("VisioForge_MFT.dll", EntryPoint = "rtsp_source_create_video_decoder", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        public static extern int CreateVideoDecoder(VisioForge.MediaFramework.RTSPSource.FFmpegVideoCodecId videoCodecId, out IntPtr handle);

        [System.Runtime.InteropServices.DllImport("VisioForge_MFT.dll", EntryPoint = "rtsp_source_remove_video_decoder", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        public static extern void RemoveVideoDecoder(IntPtr handle);

        [System.Runtime.InteropServices.DllImport("VisioForge_MFT.dll", EntryPoint = "rtsp_source_set_video_decoder_extradata", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        public static extern int SetVideoDecoderExtraData(IntPtr handle, IntPtr extradata, int extradataLength);

        [System.Runtime.InteropServices.DllImport("VisioForge_MFT.dll", EntryPoint = "rtsp_source_decode_video_frame", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        public static extern int DecodeVideoFrame(IntPtr handle, IntPtr rawBuffer, int rawBufferLength, out int frameWidth, out int frameHeight, out double frameRate, out VisioForge.MediaFramework.RTSPSource.FFmpegPixelFormat framePixelFormat);

        [System.Runtime.InteropServices.DllImport("VisioForge_MFT.dll", EntryPoint = "rtsp_source_scale_decoded_video_frame", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        public static extern int ScaleDecodedVideoFrame(IntPtr handle, IntPtr scalerHandle, IntPtr scaledBuffer, int scaledBufferStride);

        [System.Runtime.InteropServices.DllImport("VisioForge_MFT.dll", EntryPoint = "rtsp_source_create_video_scaler", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        public static extern int CreateVideoScaler(int sourceLeft, int sourceTop, int sourceWidth, int sourceHeight, VisioForge.MediaFramework.RTSPSource.FFmpegPixelFormat sourcePixelFormat, int scaledWidth, int scaledHeight, VisioForge.MediaFramework.RTSPSource.FFmpegPixelFormat scaledPixelFormat, VisioForge.MediaFramework.RTSPSource.FFmpegScalingQuality qualityFlags, out IntPtr handle);

        [System.Runtime.InteropServices.DllImport("VisioForge_MFT.dll", EntryPoint = "rtsp_source_remove_video_scaler", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        public static extern void RemoveVideoScaler(IntPtr handle);

        [System.Runtime.InteropServices.DllImport("VisioForge_MFT.dll", EntryPoint = "ffmpeg_mux_create", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        public static extern IntPtr ffmpeg_mux_create();

        /// <summary>
        /// Uses the same marshalling as the 64-bit version: a UTF-16 filename and a 4-byte boolean.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("VisioForge_MFT.dll", EntryPoint = "ffmpeg_mux_init", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        public static extern int ffmpeg_mux_init(IntPtr core, IntPtr decodeContext, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPWStr)] string filename, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Bool)] bool audio);

        [System.Runtime.InteropServices.DllImport("VisioForge_MFT.dll", EntryPoint = "ffmpeg_mux_init_video_info", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        public static extern void ffmpeg_mux_init_video_info(IntPtr core, int width, int height, int frameRateNum, int frameRateDen);

        [System.Runtime.InteropServices.DllImport("VisioForge_MFT.dll", EntryPoint = "ffmpeg_mux_write_video_frame", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        public static extern int ffmpeg_mux_write_video_frame(IntPtr core, IntPtr handle, IntPtr rawBuffer, int rawBufferLength);

        [System.Runtime.InteropServices.DllImport("VisioForge_MFT.dll", EntryPoint = "ffmpeg_mux_close", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        public static extern void ffmpeg_mux_close(IntPtr core);
    }
}

namespace PixelFormatHelpers
{
    /// <summary>
    /// Pixel-format arithmetic for buffers of the managed PixelFormat type. It is unrelated to
    /// FFmpegPixelFormat.
    /// </summary>
    internal static class PixelFormatUtils
    {
        /// <summary>
        /// Gives the byte length of one row padded to a 4-byte boundary. Unsupported formats throw
        /// through GetBitsPerPixel.
        /// </summary>
        public static int GetStride(int width, VisioForge.MediaFramework.RTSPSource.PixelFormat pixelFormat)
        {
            int bitsPerPixel = pixelFormat.GetBitsPerPixel();
            // Because + binds tighter than &, the bit count is rounded up to a multiple of 32 and
            // then shifted right by 3 to get bytes. For example, width 3 in Bgr24 gives 72 bits,
            // 72 + 31 = 103, 103 & -32 = 96, and 96 >> 3 = 12 bytes. Width 5 in Grayscale gives 40
            // bits, which become 64 bits, or 8 bytes.
            return (width * bitsPerPixel + 31 & -32) >> 3;
        }

        /// <summary>
        /// Extension method that covers only three formats: 8 bits for Grayscale, 24 for Bgr24 and
        /// 32 for Bgra32.
        /// </summary>
        public static int GetBitsPerPixel(this VisioForge.MediaFramework.RTSPSource.PixelFormat pixelFormat)
        {
            if (pixelFormat == VisioForge.MediaFramework.RTSPSource.PixelFormat.Grayscale)
            {
                return 8;
            }
            if (pixelFormat == VisioForge.MediaFramework.RTSPSource.PixelFormat.Bgr24)
            {
                return 24;
            }
            if (pixelFormat == VisioForge.MediaFramework.RTSPSource.PixelFormat.Bgra32)
            {
                return 32;
            }
            // Any other PixelFormat value ends here, so GetStride throws the same
            // ArgumentOutOfRangeException for unsupported formats.
            throw new ArgumentOutOfRangeException("pixelFormat");
        }
    }
}
