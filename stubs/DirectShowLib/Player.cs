// Stands in for the playback side of DirectShowLib that the media player (020) calls: the audio, frame-step and seeking interfaces, the DVD navigator's commands and codes, the VMR-9
// alpha bitmap, and the Direct3D 9 interop of DirectShowLib.DirectX (the capture core's OSD uses it too, with its own
// names for some enum members). Direct3D is a Windows host: creating it
// fails here (d3d9.dll is not on this machine).
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace DirectShowLib
{
    public interface IBasicAudio
    {
        int put_Volume(int lVolume);

        int put_Balance(int lBalance);
    }

    public interface IBasicVideo2 : IBasicVideo
    {
    }

    public interface IVideoFrameStep
    {
        int Step(int dwFrames, object pStepObject);
    }

    public interface IAMExtendedSeeking
    {
    }

    public interface IAMLine21Decoder
    {
    }

    /// <summary>Time formats of IMediaSeeking.</summary>
    public static class TimeFormat
    {
        public static readonly Guid Frame = new Guid(0x7b785570, 0x8c82, 0x11cf, 0xbc, 0x0c, 0x00, 0xaa, 0x00, 0xac, 0x74, 0xf6);

        public static readonly Guid MediaTime = new Guid(0x7b785574, 0x8c82, 0x11cf, 0xbc, 0x0c, 0x00, 0xaa, 0x00, 0xac, 0x74, 0xf6);
    }

    public enum AMStreamSelectEnableFlags
    {
        Disable = 0,
        Enable = 1,
        EnableAll = 2,
        DisableAll = Disable
    }

    [Flags]
    public enum VMR9AlphaBitmapFlags
    {
        Disable = 0x01,
        hDC = 0x02,
        EntireDDS = 0x04,
        SrcColorKey = 0x08,
        SrcRect = 0x10,
        FilterMode = 0x20,
    }

    /// <summary>A bitmap the VMR-9 mixer blends over the video.</summary>
    public struct VMR9AlphaBitmap
    {
        public VMR9AlphaBitmapFlags dwFlags;
        public IntPtr hdc;
        public DirectX.IDirect3DSurface9 pDDS;
        public DsRect rSrc;
        public NormalizedRect rDest;
        public float fAlpha;
        public int clrSrcKey;
        public int dwFilterMode;
    }
}

namespace DirectShowLib.Dvd
{
    [Flags]
    public enum DvdCmdFlags
    {
        None = 0x00,
        Flush = 0x01,
        SendEvents = 0x02,
        Block = 0x04,
        StartWhenRendered = 0x08,
        EndAfterRendered = 0x10,
    }

    public enum DvdDomain
    {
        FirstPlay = 1,
        VideoManagerMenu = 2,
        VideoTitleSetMenu = 3,
        Title = 4,
        Stop = 5,
    }

    public enum DvdError
    {
        Unexpected = 1,
        CopyProtectFail = 2,
        InvalidDVD1_0Disc = 3,
        InvalidDiscRegion = 4,
        LowParentalLevel = 5,
        MacrovisionFail = 6,
        IncompatibleSystemAndDecoderRegions = 7,
        IncompatibleDiscAndDecoderRegions = 8,
    }

    public enum DvdWarning
    {
        InvalidDVD1_0Disc = 1,
        FormatNotSupported = 2,
        IllegalNavCommand = 3,
        Open = 4,
        Seek = 5,
        Read = 6,
    }

    public enum DvdOptionFlag
    {
        ResetOnStop = 1,
        NotifyParentalLevelChange = 2,
        HMSFTimeCodeEvents = 3,
        AudioDuringFFwdRew = 4,
        EnableNonblockingAPIs = 5,
        DisableStillThrottle = 14,
        HmsfTimeCodeEvents = HMSFTimeCodeEvents
    }

    [Flags]
    public enum DvdTimeCodeFlags
    {
        None = 0,
        FPS25 = 0x01,
        FPS30 = 0x02,
        DropFrame = 0x04,
        Interpolated = 0x08,
    }

    public enum DvdMenuId
    {
        Title = 2,
        Root = 3,
        Subpicture = 4,
        Audio = 5,
        Angle = 6,
        Chapter = 7,
    }

    public enum DvdPreferredDisplayMode
    {
        DisplayContentDefault = 0,
        Display16x9 = 1,
        Display4x3PanScanPreferred = 2,
        Display4x3LetterBoxPreferred = 3,
    }

    /// <summary>A DVD time code: hours, minutes, seconds and frames.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public class DvdHMSFTimeCode
    {
        public byte bHours;
        public byte bMinutes;
        public byte bSeconds;
        public byte bFrames;
    }

    /// <summary>A queued navigator command.</summary>
    public interface IDvdCmd
    {
        int WaitForStart();

        int WaitForEnd();
    }
}

namespace DirectShowLib.DirectX
{
    public enum D3DFORMAT
    {
        UNKNOWN = 0,
        A8R8G8B8 = 21,
        X8R8G8B8 = 22,
    }

    public enum D3DPOOL
    {
        DEFAULT = 0,
        MANAGED = 1,
        SYSTEMMEM = 2,
        SCRATCH = 3,
        SystemMem = SYSTEMMEM,
    }

    public enum D3DSWAPEFFECT
    {
        DISCARD = 1,
        FLIP = 2,
        COPY = 3,
        Discard = DISCARD,
    }

    public enum D3DDEVTYPE
    {
        HAL = 1,
        REF = 2,
        SW = 3,
        Hal = HAL,
    }

    [Flags]
    public enum CreateFlags
    {
        SOFTWARE_VERTEXPROCESSING = 0x20,
        HARDWARE_VERTEXPROCESSING = 0x40,
        SoftwareVertexProcessing = SOFTWARE_VERTEXPROCESSING,
    }

    public struct D3DDISPLAYMODE
    {
        public uint Width;
        public uint Height;
        public uint RefreshRate;
        public D3DFORMAT Format;
    }

    public struct D3DPRESENT_PARAMETERS
    {
        public uint BackBufferWidth;
        public uint BackBufferHeight;
        public D3DFORMAT BackBufferFormat;
        public uint BackBufferCount;
        public D3DSWAPEFFECT SwapEffect;
        public IntPtr hDeviceWindow;
        public bool Windowed;
    }

    public struct D3DLOCKED_RECT
    {
        public int Pitch;
        public IntPtr pBits;
    }

    public interface IDirect3D9
    {
        int GetAdapterDisplayMode(uint adapter, out D3DDISPLAYMODE pMode);

        int CreateDevice(uint adapter, D3DDEVTYPE deviceType, IntPtr hFocusWindow, CreateFlags behaviorFlags, ref D3DPRESENT_PARAMETERS pPresentationParameters, out object ppReturnedDeviceInterface);
    }

    public interface IDirect3DDevice9
    {
        int CreateOffscreenPlainSurface(uint width, uint height, D3DFORMAT format, D3DPOOL pool, out object ppSurface, object pSharedHandle);
    }

    public interface IDirect3DSurface9
    {
        int LockRect(out D3DLOCKED_RECT pLockedRect, object pRect, int flags);

        int UnlockRect();
    }

    public static class Direct3D
    {
        [DllImport("d3d9.dll")]
        [return: MarshalAs(UnmanagedType.Interface)]
        public static extern IDirect3D9 Direct3DCreate9(uint sdkVersion);

        /// <summary>Copies a bitmap into a 32-bit surface, row by row.</summary>
        public static void FillD3DSurfaceFromBitmap(IDirect3DSurface9 surface, ref Bitmap bitmap)
        {
            var data = bitmap.LockBits(new Rectangle(0, 0, bitmap.Width, bitmap.Height), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
            try
            {
                surface.LockRect(out D3DLOCKED_RECT locked, null, 0);
                var row = new byte[bitmap.Width * 4];
                for (int y = 0; y < bitmap.Height; y++)
                {
                    Marshal.Copy(data.Scan0 + y * data.Stride, row, 0, row.Length);
                    Marshal.Copy(row, 0, locked.pBits + y * locked.Pitch, row.Length);
                }

                surface.UnlockRect();
            }
            finally
            {
                bitmap.UnlockBits(data);
            }
        }
    }
}
