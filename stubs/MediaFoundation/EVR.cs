// Stands in for the Media Foundation .NET wrapper's EVR interfaces (enhanced video renderer) and the structures
// they take. The renderer itself is a Windows host that this machine lacks: plain declarations only.
using System;
using System.Runtime.InteropServices;

namespace MediaFoundation
{
    [StructLayout(LayoutKind.Sequential)]
    public class MFRect
    {
        public int left;
        public int top;
        public int right;
        public int bottom;

        public MFRect()
        {
        }

        public MFRect(System.Drawing.Rectangle r)
        {
            left = r.Left;
            top = r.Top;
            right = r.Right;
            bottom = r.Bottom;
        }

        public static implicit operator MFRect(System.Drawing.Rectangle r)
        {
            return new MFRect(r);
        }
    }

    public static class MFServices
    {
        public static readonly Guid MR_VIDEO_RENDER_SERVICE = new Guid("1092a86c-ab1a-459a-a336-831fbc4d11ff");
        public static readonly Guid MR_VIDEO_MIXER_SERVICE = new Guid("073cd2fc-6cf4-40b7-8859-e89552c841f8");
    }
}

namespace MediaFoundation.EVR
{
    using MediaFoundation.Misc;

    [StructLayout(LayoutKind.Sequential)]
    public class MFVideoNormalizedRect
    {
        public float left;
        public float top;
        public float right;
        public float bottom;

        public MFVideoNormalizedRect()
        {
        }

        public MFVideoNormalizedRect(float left, float top, float right, float bottom)
        {
            this.left = left;
            this.top = top;
            this.right = right;
            this.bottom = bottom;
        }
    }

    [Flags]
    public enum MFVideoAlphaBitmapFlags
    {
        EntireDDS = 0x01,
        SrcColorKey = 0x02,
        SrcRect = 0x04,
        DestRect = 0x08,
        FilterMode = 0x10,
        Alpha = 0x20,
    }

    [StructLayout(LayoutKind.Sequential)]
    public class MFVideoAlphaBitmapParams
    {
        public MFVideoAlphaBitmapFlags dwFlags;
        public int clrSrcKey;
        public MFRect rcSrc;
        public MFVideoNormalizedRect nrcDest;
        public float fAlpha;
        public int dwFilterMode;
    }

    /// <summary>A bitmap or Direct3D surface the EVR mixer blends over the video.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public class MFVideoAlphaBitmap
    {
        public bool GetBitmapFromDC;
        public object surface;
        public MFVideoAlphaBitmapParams paras;
    }

    [Flags]
    public enum MFVideoAspectRatioMode
    {
        None = 0,
        PreservePicture = 1,
        PreservePixel = 2,
        NonLinearStretch = 4,
    }

    [Flags]
    public enum MFVideoMixPrefs
    {
        None = 0,
        ForceHalfInterlace = 1,
        AllowDropToHalfInterlace = 2,
        AllowDropToBob = 4,
        ForceBob = 8,
    }

    public enum DXVA2ProcAmp
    {
        None = 0,
        Brightness = 1,
        Contrast = 2,
        Hue = 4,
        Saturation = 8,
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct DXVA2ValueRange
    {
        public int MinValue;
        public int MaxValue;
        public int DefaultValue;
        public int StepSize;
    }

    [StructLayout(LayoutKind.Sequential)]
    public class DXVA2ProcAmpValues
    {
        public int Brightness;
        public int Contrast;
        public int Hue;
        public int Saturation;
    }

    [Guid("83E91E85-82C1-4ea7-801D-85DC50B75086")]
    public interface IEVRFilterConfig
    {
        int SetNumberOfStreams(int dwMaxStreams);

        int GetNumberOfStreams(out int pdwMaxStreams);
    }

    [Guid("fa993888-4383-415a-a930-dd472a8cf6f7")]
    public interface IMFGetService
    {
        int GetService(Guid guidService, Guid riid, out object ppvObject);
    }

    [Guid("DFDFD197-A9CA-43d8-B341-6AF3503792CD")]
    public interface IMFVideoRenderer
    {
    }

    [Guid("814C7B20-0FDB-4eec-AF8F-F957C8F69EDC")]
    public interface IMFVideoMixerBitmap
    {
        int ClearAlphaBitmap();

        int SetAlphaBitmap(MFVideoAlphaBitmap pBmpParms);
    }

    [Guid("a490b1e4-ab84-4d31-a1b2-181e03b1077a")]
    public interface IMFVideoDisplayControl
    {
        int SetVideoWindow(IntPtr hwndVideo);

        int SetVideoPosition(MFVideoNormalizedRect pnrcSource, MFRect prcDest);

        int SetAspectRatioMode(MFVideoAspectRatioMode dwAspectRatioMode);

        int RepaintVideo();
    }

    [Guid("8459616d-966e-4930-b658-54fa7e5a16d3")]
    public interface IMFVideoMixerControl2
    {
        int SetMixingPrefs(MFVideoMixPrefs dwMixFlags);

        int GetMixingPrefs(out MFVideoMixPrefs pdwMixFlags);
    }

    [Guid("6AB0000C-FECE-4d1f-A2AC-A9573530656E")]
    public interface IMFVideoProcessor
    {
        int GetProcAmpRange(DXVA2ProcAmp dwProperty, out DXVA2ValueRange pPropRange);

        int GetProcAmpValues(DXVA2ProcAmp dwFlags, out DXVA2ProcAmpValues values);

        int SetProcAmpValues(DXVA2ProcAmp dwFlags, DXVA2ProcAmpValues pValues);

        int SetBackgroundColor(int clrBkg);
    }
}
