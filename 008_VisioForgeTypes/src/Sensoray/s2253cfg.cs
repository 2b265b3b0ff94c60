/*
 * Declares the enums, fixed-layout structs and COM interface that managed code uses to configure
 * and query a capture device's native configuration object. The structs use sequential layout, so
 * their fields are copied in declaration order into the native call. The enums name the integer
 * codes carried in those calls. Every interface method returns the native HRESULT as an int
 * instead of throwing, so callers must check it.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

namespace VisioForge.Types.Sensoray
{
    public enum s2253_audio_input
    {
        S2253_AUDIO_INPUT_MIC,
        S2253_AUDIO_INPUT_LINE
    }

    /// <summary>
    /// The video codes take 0 to 7, the audio codes 16 to 64 in steps of 16, and the container
    /// codes 256 and 512, so the three groups sit in separate bit ranges: 0x7, 0x70 and 0x300.
    /// </summary>
    public enum s2253_format
    {
        S2253_FORMAT_MPEG4 = 0,
        S2253_FORMAT_H264 = 1,
        S2253_FORMAT_JPEG = 2,
        S2253_FORMAT_UYVY = 3,
        S2253_FORMAT_YUV420PSEMI = 4,
        S2253_FORMAT_Y8 = 5,
        S2253_FORMAT_MPEG2 = 6,
        S2253_FORMAT_NOVIDEO = 7,

        S2253_FORMAT_PCM = 16,
        S2253_FORMAT_AAC = 32,
        S2253_FORMAT_G711_ALAW = 48,
        S2253_FORMAT_G711_ULAW = 64,

        S2253_FORMAT_MP4 = 256,
        S2253_FORMAT_MPEG_TS = 512
    }

    public enum s2253_mp4f_type
    {
        MP4F_H264_VIDEO,
        MP4F_H264_AUDIOVIDEO,
        MP4F_MPEG4_VIDEO,
        MP4F_MPEG4_AUDIOVIDEO
    }

    public enum s2253_bitrate_mode
    {
        S2253_BITRATE_MODE_CBR,
        S2253_BITRATE_MODE_VBR
    }

    public enum s2253_output_mode
    {
        S2253_OUTPUT_IDLE = 0,
        S2253_OUTPUT_CAPTURE = 1,
        S2253_OUTPUT_COLORBARS = 2,
        S2253_OUTPUT_FLASH = 3,
        S2253_OUTPUT_STREAM = 4,
        S2253_OUTPUT_RAW = 5
    }

    /// <summary>
    /// Numbering starts at 0x2000, so S2253_DRIVER_USB_STOPS takes 0x2001 by implicit increment.
    /// </summary>
    public enum s2253_getparam_driver
    {
        S2253_DRIVER_VERSION = 0x2000,
        S2253_DRIVER_USB_STOPS
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct s2253_line
    {
        public int x1;
        public int y1;
        public int x2;
        public int y2;
        public int width;
        public int argb;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct s2253_osd
    {
        public int osdOn;
        public int osdChan;
        public int osdBmp;
        public int transparent;
        public int positionTop;
        public int ddmm;
        public int year2;
        public int fraction;
        /// <summary>
        /// Size = 80 with a single sbyte field makes an 80-byte inline block. s2253_osd therefore
        /// lays out as 32 bytes of ints, then this 80-byte area, then the two offsets, 120 bytes in
        /// all. Only the first byte of the block has a field name.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Size = 80)]
        [UnsafeValueType]
        public struct a
        {
            public sbyte FixedElementField;
        }
        public a line;
        public int xOffset;
        public int yOffset;
    }

    /// <summary>
    /// The four sbyte fields pack into the first 4 bytes, which places xOffset at offset 4 and
    /// gives a 16-byte struct.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct s2253_overlay_image
    {
        public sbyte id;
        public sbyte transparent;
        public sbyte update;
        public sbyte reserved;
        public int xOffset;
        public int yOffset;
        public uint length;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct s2253_first_scr
    {
        // the values of first_scr can be interpreted as the raw 33-bit STC at the first video frame start code
        public ulong record;
        public ulong preview;
        public ulong capture;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct s2253_mfg_info
    {
        public uint model_no;
        public uint reserved1;
        public uint features;
        public uint serial_no;
    }

    /// <summary>
    /// With default packing the ulong sits at offset 0 and the uint at offset 8, and the struct is
    /// padded to 16 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct s2253_clock
    {
        public ulong sec;
        public uint usec;
    }

    /// <summary>
    /// Because the interface is IUnknown-based, its vtable slots follow declaration order.
    /// Reordering, inserting or removing methods would make calls land on the wrong native method.
    /// </summary>
    [Guid("38EBBC00-0569-4351-90A7-87EC39EE6126")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [SuppressUnmanagedCodeSecurity]
    public interface IS2253Cfg
    {
        [PreserveSig]
        int SetBitrate(
            int bitrate
            );

        [PreserveSig]
        int GetBitrate(out int bitrate);

        [PreserveSig]
        int SetClock(
            s2253_clock clk
            );

        [PreserveSig]
        int GetClock(
            s2253_clock clk
            );

        [PreserveSig]
        int SetOsd(
            s2253_osd osd
            );

        [PreserveSig]
        int GetOsd(
            s2253_osd osd
            );

        [PreserveSig]
        int SetParam(
            int param,
            int val
            );

        [PreserveSig]
        int GetParam(
            int param,
            out int val
            );

        [PreserveSig]
        int GetSerialNumber(
            [Out, MarshalAs(UnmanagedType.LPWStr)]
            string wsSerialNumber
            );

        /// <summary>
        /// The caller supplies data as a buffer of size bytes and must keep it valid until the call
        /// returns.
        /// </summary>
        [PreserveSig]
        int GetParamExt(
            int param,
            int size,
            IntPtr data
            );
        
        [PreserveSig]
        int WaitGpioHigh(
            int timeout,
            out int res
            );

        [PreserveSig]
        int WaitGpioLow(
            int timeout,
            out int res
            );

        [PreserveSig]
        int WaitGpioChange(
            int timeout,
            out int res
            );

        [PreserveSig]
        int SetMp4fParams(
            int idx,
            s2253_mp4f_type type
            );

        [PreserveSig]
        int SetOverlayImage(
            s2253_overlay_image ovl,
            IntPtr data
            );

        [PreserveSig]
        int SetParamExt(
            int param,
            int size,
            IntPtr data
            );

        [PreserveSig]
        int SetTsAudio(
            int idx,
            s2253_ts_audio aud
            );
    }
}
