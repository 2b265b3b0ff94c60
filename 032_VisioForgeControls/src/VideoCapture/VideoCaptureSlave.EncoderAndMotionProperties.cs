using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

using VisioForge.Types;

namespace VisioForge.Controls.VideoCapture
{
    public sealed partial class VideoCaptureSlave : IDisposable
    {
        /// <summary>
        /// Every property in this part reads and writes one private field and nothing else. There
        /// are no range checks, no null checks and no change events, and nothing ties related
        /// properties together. Whatever is assigned comes back unchanged, so the code that
        /// consumes these settings has to validate them.
        /// </summary>
        public string WMV_Custom_Audio_LanguageID
        {
            // NoInlining stops the JIT from folding this accessor into its callers. Each read or
            // write stays a real method call with its own stack frame. Every accessor in this part
            // carries the same attribute.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return xm4XNY8Ek7;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.xm4XNY8Ek7 = value;
            }
        }

        /// <summary>
        /// The audio and video StreamPresent flags are independent of each other and of the stream
        /// settings. Clearing one leaves the matching custom values in place.
        /// </summary>
        public bool WMV_Custom_Audio_StreamPresent
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return tvHXDmLWmY;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.tvHXDmLWmY = value;
            }
        }

        /// <summary>
        /// Only the byte type bounds this, to 0 through 255. An int cast in an unchecked context
        /// wraps instead of failing, so (byte)300 stores 44.
        /// </summary>
        public byte WMV_Custom_Audio_Quality
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return aHaXdZmLpZ;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.aHaXdZmLpZ = value;
            }
        }

        /// <summary>
        /// A null string is stored and later returned as null, the same as for every other string
        /// property here.
        /// </summary>
        public string WMV_Custom_Profile_Description
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return I86XWYME1r;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.I86XWYME1r = value;
            }
        }

        public string WMV_Custom_Profile_Language
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return EeqXIwfJyY;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.EeqXIwfJyY = value;
            }
        }

        public string WMV_Custom_Profile_Name
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return UTmXGQgceW;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.UTmXGQgceW = value;
            }
        }

        public int WMV_Custom_Video_Bitrate
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return Fi0XYZw7BF;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.Fi0XYZw7BF = value;
            }
        }

        public int WMV_Custom_Video_Buffer_Size
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return VRvXEGBTUI;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.VRvXEGBTUI = value;
            }
        }

        /// <summary>
        /// This is stored apart from WMV_Custom_Video_Buffer_Size, and setting one never changes
        /// the other.
        /// </summary>
        public bool WMV_Custom_Video_Buffer_UseDefault
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return yvJXj5qwKa;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.yvJXj5qwKa = value;
            }
        }

        public string WMV_Custom_Video_Codec
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return mofXPdx34e;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.mofXPdx34e = value;
            }
        }

        /// <summary>
        /// Kept as a double, so fractional rates such as 29.97 are stored without rounding.
        /// </summary>
        public double WMV_Custom_Video_FrameRate
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return nptXX8WlOu;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.nptXX8WlOu = value;
            }
        }

        public int WMV_Custom_Video_Height
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return iUDXh430RJ;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.iUDXh430RJ = value;
            }
        }

        /// <summary>
        /// The byte type limits this to 0 through 255, and no other bound is applied. Zero is
        /// stored like any other value.
        /// </summary>
        public byte WMV_Custom_Video_KeyFrameInterval
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return kObXKL3QwA;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.kObXKL3QwA = value;
            }
        }

        /// <summary>
        /// An enum setter accepts any value of the underlying type through a cast, including one
        /// with no named member. Nothing here checks it.
        /// </summary>
        public VFWMVStreamMode WMV_Custom_Video_Mode
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return FffXxB8X7C;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.FffXxB8X7C = value;
            }
        }

        /// <summary>
        /// No ordering against WMV_Custom_Video_Bitrate is enforced, so a peak below the average
        /// bitrate is stored as given.
        /// </summary>
        public int WMV_Custom_Video_PeakBitRate
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return dwUXZLv7SK;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.dwUXZLv7SK = value;
            }
        }

        /// <summary>
        /// The byte type bounds this to 0 through 255, and zero is accepted.
        /// </summary>
        public byte WMV_Custom_Video_PeakBufferSizeSeconds
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return uKqXFN3W6Q;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.uKqXFN3W6Q = value;
            }
        }

        /// <summary>
        /// The byte type limits this to 0 through 255. Nothing relates it to
        /// WMV_Custom_Audio_Quality.
        /// </summary>
        public byte WMV_Custom_Video_Quality
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return ub3XfPX65M;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.ub3XfPX65M = value;
            }
        }

        /// <summary>
        /// This flag is stored apart from WMV_Custom_Video_Width and WMV_Custom_Video_Height, which
        /// keep their values whichever way it is set.
        /// </summary>
        public bool WMV_Custom_Video_SizeSameAsInput
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return FuDXAxHT3M;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.FuDXAxHT3M = value;
            }
        }

        /// <summary>
        /// The byte type bounds this to 0 through 255, with no further check.
        /// </summary>
        public byte WMV_Custom_Video_Smoothness
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return B1dX1NhP8N;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.B1dX1NhP8N = value;
            }
        }

        public bool WMV_Custom_Video_StreamPresent
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return XPCXkfAN8s;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.XPCXkfAN8s = value;
            }
        }

        public VFWMVTVSystem WMV_Custom_Video_TVSystem
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return tdDXrpvIH6;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.tdDXrpvIH6 = value;
            }
        }

        public int WMV_Custom_Video_Width
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return mRVXMxFNVN;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.mRVXMxFNVN = value;
            }
        }

        /// <summary>
        /// The file name and WMV_External_Profile_Text are stored separately. Setting the name
        /// never loads or changes the text.
        /// </summary>
        public string WMV_External_Profile_File_Name
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return QZpXR0kcvT;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.QZpXR0kcvT = value;
            }
        }

        public string WMV_External_Profile_Text
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return ajSXU36MoV;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.ajSXU36MoV = value;
            }
        }

        /// <summary>
        /// Localizable(false) tells the Windows Forms designer not to move this value into
        /// per-culture resources, so it stays one fixed string for every culture.
        /// </summary>
        [Localizable(false)]
        public string WMV_Internal_Profile_Name
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return a9bXSGm0gQ;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.a9bXSGm0gQ = value;
            }
        }

        /// <summary>
        /// WMV_Mode is stored without touching any of the profile or custom fields, which all keep
        /// their values across mode changes.
        /// </summary>
        public VFWMVMode WMV_Mode
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return CkhXgSjAPf;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.CkhXgSjAPf = value;
            }
        }

        public string WMV_V8_Profile_Name
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return X08XsPCFHg;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.X08XsPCFHg = value;
            }
        }

        public bool Audio_Sample_Grabber_Enabled
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return mK7XlIlsZ6;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.mK7XlIlsZ6 = value;
            }
        }

        /// <summary>
        /// These audio values are plain ints, so zero or negative rates, bitrates and channel
        /// counts are stored unchanged.
        /// </summary>
        public int FFMPEG_AudioBitrate
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return V5xXJ7X7cX;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.V5xXJ7X7cX = value;
            }
        }

        public int FFMPEG_AudioSampleRate
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return xxXX9nGeo1;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.xxXX9nGeo1 = value;
            }
        }

        public int FFMPEG_AudioChannels
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return H0NXq2wg7P;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.H0NXq2wg7P = value;
            }
        }

        /// <summary>
        /// This is kept separately from WMV_Custom_Video_Width. Changing either size never touches
        /// the other.
        /// </summary>
        public int FFMPEG_VideoWidth
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return hlyX4h7Pwf;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.hlyX4h7Pwf = value;
            }
        }

        public int FFMPEG_VideoHeight
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return nldXesRWNj;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.nldXesRWNj = value;
            }
        }

        /// <summary>
        /// The two halves of the ratio are separate ints. Zero, negative values and unreduced pairs
        /// such as 32 and 18 are all stored as given.
        /// </summary>
        public int FFMPEG_AspectRatioW
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return s1jX6QN1LY;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.s1jX6QN1LY = value;
            }
        }

        public int FFMPEG_AspectRatioH
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return jAlXm7G3qZ;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.jAlXm7G3qZ = value;
            }
        }

        public int FFMPEG_VideoBitrate
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return YJKXTaRxbD;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.YJKXTaRxbD = value;
            }
        }

        /// <summary>
        /// FFMPEG_VideoMinBitrate, FFMPEG_VideoBitrate and this value are kept separately with no
        /// order enforced among them. A minimum of 5000 with a maximum of 1000 is stored as given.
        /// </summary>
        public int FFMPEG_VideoMaxBitrate
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return f4dXLB0h9W;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.f4dXLB0h9W = value;
            }
        }

        public int FFMPEG_VideoMinBitrate
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return go7Xu5EYDn;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.go7Xu5EYDn = value;
            }
        }

        public int FFMPEG_VideoBufferSize
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return zsPXHn1iEu;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.zsPXHn1iEu = value;
            }
        }

        /// <summary>
        /// Stored independently of FFMPEG_TVSystem.
        /// </summary>
        public bool FFMPEG_Interlace
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return xy9XQVZf8C;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.xy9XQVZf8C = value;
            }
        }

        public VFFFMPEGTVSystem FFMPEG_TVSystem
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return pxcXOGU5E7;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.pxcXOGU5E7 = value;
            }
        }

        public VFFFMPEGOutputFormat FFMPEG_OutputFormat
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return MEFX2nq1H3;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.MEFX2nq1H3 = value;
            }
        }

        /// <summary>
        /// Enabling or disabling detection leaves every other motion setting as it was.
        /// </summary>
        public bool AForge_Motion_Detection_Enabled
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return WxwXbQwdnb;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.WxwXbQwdnb = value;
            }
        }

        public AFMotionProcessorType AForge_Motion_Detection_ProcessorType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return UBjX78HswR;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.UBjX78HswR = value;
            }
        }

        public AFMotionDetectorType AForge_Motion_Detection_DetectorType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return VKLXCHcFwM;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.VKLXCHcFwM = value;
            }
        }

        /// <summary>
        /// Any int is stored, including negative values.
        /// </summary>
        public int AForge_Motion_Detection_DifferenceThreshold
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return EVtX0DmLPn;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.EVtX0DmLPn = value;
            }
        }

        public bool AForge_Motion_Detection_SuppressNoise
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return Pt8X80JCfF;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.Pt8X80JCfF = value;
            }
        }

        public bool AForge_Motion_Detection_KeepObjectsEdges
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return tHQXcBH3aQ;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.tHQXcBH3aQ = value;
            }
        }

        /// <summary>
        /// Color is a struct, so the getter returns a copy of the stored value. Color.Empty is
        /// accepted like any other color.
        /// </summary>
        public Color AForge_Motion_Detection_HighlightColor
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return XEuXvJZGJi;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.XEuXvJZGJi = value;
            }
        }

        public bool AForge_Motion_Detection_HighlightMotionRegions
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return YeJXBAuA4N;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.YeJXBAuA4N = value;
            }
        }

        /// <summary>
        /// The minimum object sizes are separate ints with no lower bound, so zero or negative
        /// values are stored as given.
        /// </summary>
        public int AForge_Motion_Detection_MinObjectsHeight
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return IF6XwMGmkx;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.IF6XwMGmkx = value;
            }
        }

        public int AForge_Motion_Detection_MinObjectsWidth
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return gGnXng0EBH;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.gGnXng0EBH = value;
            }
        }

        /// <summary>
        /// The grid sizes are stored as given, with no check for zero.
        /// </summary>
        public int AForge_Motion_Detection_GridHeight
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return p5nXyTaDD5;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.p5nXyTaDD5 = value;
            }
        }

        public int AForge_Motion_Detection_GridWidth
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return c8LXobtgUF;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.c8LXobtgUF = value;
            }
        }

        /// <summary>
        /// This flag and AForge_Motion_Detection_HighlightMotionRegions are stored separately, so
        /// both can be on at once.
        /// </summary>
        public bool AForge_Motion_Detection_HighlightMotionGrid
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return e2vXt5xwvH;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.e2vXt5xwvH = value;
            }
        }

        /// <summary>
        /// Any float is stored unchanged, including negative values and NaN.
        /// </summary>
        public float AForge_Motion_Detection_MotionAmountToHighlight
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return CbCXicWsX5;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.CbCXicWsX5 = value;
            }
        }

        /// <summary>
        /// This uses the same enum rule as above: any cast value of the underlying type is
        /// accepted.
        /// </summary>
        public VFVorbisMode WebM_Audio_Mode
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return w6MXzD9WsC;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.w6MXzD9WsC = value;
            }
        }
    }
}
