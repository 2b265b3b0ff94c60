// Stands in for the DirectShow .NET wrapper (DirectShowLib): the core filter/pin/graph interfaces and
// structures the media SDK calls. DirectShow itself is a Windows host that this machine lacks, so these
// are plain managed declarations; FilterGraph (Graph.cs) is the in-process stand-in for the graph manager.
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Text;

namespace DirectShowLib
{
    public enum PinDirection
    {
        Input = 0,
        Output = 1
    }

    public enum FilterState
    {
        Stopped = 0,
        Paused = 1,
        Running = 2
    }

    public enum OABool
    {
        False = 0,
        True = -1
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct FilterInfo
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
        public string achName;

        public IFilterGraph pGraph;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct PinInfo
    {
        public IBaseFilter filter;

        public PinDirection dir;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
        public string name;
    }

    [StructLayout(LayoutKind.Sequential)]
    public class DsRect
    {
        public int left;
        public int top;
        public int right;
        public int bottom;

        public DsRect()
        {
        }

        public DsRect(int left, int top, int right, int bottom)
        {
            this.left = left;
            this.top = top;
            this.right = right;
            this.bottom = bottom;
        }

        public DsRect(System.Drawing.Rectangle rectangle)
            : this(rectangle.Left, rectangle.Top, rectangle.Right, rectangle.Bottom)
        {
        }

        public static DsRect FromRectangle(System.Drawing.Rectangle r)
        {
            return new DsRect(r);
        }

        public static implicit operator DsRect(System.Drawing.Rectangle r)
        {
            return new DsRect(r);
        }

        public System.Drawing.Rectangle ToRectangle()
        {
            return new System.Drawing.Rectangle(left, top, right - left, bottom - top);
        }

        public int Left { get => left; set => left = value; }

        public int Top { get => top; set => top = value; }

        public int Right { get => right; set => right = value; }

        public int Bottom { get => bottom; set => bottom = value; }
    }

    [StructLayout(LayoutKind.Sequential)]
    public class DsLong
    {
        private long value;

        public DsLong(long value)
        {
            this.value = value;
        }

        public long ToInt64()
        {
            return value;
        }

        public static implicit operator long(DsLong l)
        {
            return l.value;
        }

        public static implicit operator DsLong(long l)
        {
            return new DsLong(l);
        }
    }

    [StructLayout(LayoutKind.Sequential)]
    public class DsGuid
    {
        private Guid guid;

        public DsGuid(Guid g)
        {
            guid = g;
        }

        public Guid ToGuid()
        {
            return guid;
        }

        public override string ToString()
        {
            return guid.ToString();
        }

        public static readonly DsGuid Empty = Guid.Empty;

        public static implicit operator Guid(DsGuid g)
        {
            return g.guid;
        }

        public static implicit operator DsGuid(Guid g)
        {
            return new DsGuid(g);
        }
    }

    /// <summary>Media type: major/sub/format ids plus a native format block the caller owns.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public class AMMediaType
    {
        public Guid majorType;
        public Guid subType;
        [MarshalAs(UnmanagedType.Bool)]
        public bool fixedSizeSamples;
        [MarshalAs(UnmanagedType.Bool)]
        public bool temporalCompression;
        public int sampleSize;
        public Guid formatType;
        public IntPtr unkPtr;
        public int formatSize;
        public IntPtr formatPtr;
    }

    [Guid("0000010c-0000-0000-C000-000000000046")]
    public interface IPersist
    {
        [PreserveSig]
        int GetClassID(out Guid pClassID);
    }

    [Guid("56a86899-0ad4-11ce-b03a-0020af0ba770")]
    public interface IMediaFilter : IPersist
    {
        [PreserveSig]
        new int GetClassID(out Guid pClassID);

        [PreserveSig]
        int Stop();

        [PreserveSig]
        int Pause();

        [PreserveSig]
        int Run(long tStart);

        [PreserveSig]
        int GetState(int dwMilliSecsTimeout, out FilterState filtState);

        [PreserveSig]
        int SetSyncSource(IReferenceClock pClock);

        [PreserveSig]
        int GetSyncSource(out IReferenceClock pClock);
    }

    [Guid("56a86895-0ad4-11ce-b03a-0020af0ba770")]
    public interface IBaseFilter : IMediaFilter
    {
        [PreserveSig]
        new int GetClassID(out Guid pClassID);

        [PreserveSig]
        new int Stop();

        [PreserveSig]
        new int Pause();

        [PreserveSig]
        new int Run(long tStart);

        [PreserveSig]
        new int GetState(int dwMilliSecsTimeout, out FilterState filtState);

        [PreserveSig]
        new int SetSyncSource(IReferenceClock pClock);

        [PreserveSig]
        new int GetSyncSource(out IReferenceClock pClock);

        [PreserveSig]
        int EnumPins(out IEnumPins ppEnum);

        [PreserveSig]
        int FindPin(string Id, out IPin ppPin);

        [PreserveSig]
        int QueryFilterInfo(out FilterInfo pInfo);

        [PreserveSig]
        int JoinFilterGraph(IFilterGraph pGraph, string pName);

        [PreserveSig]
        int QueryVendorInfo(out string pVendorInfo);
    }

    [Guid("56a86891-0ad4-11ce-b03a-0020af0ba770")]
    public interface IPin
    {
        [PreserveSig]
        int Connect(IPin pReceivePin, AMMediaType pmt);

        [PreserveSig]
        int ReceiveConnection(IPin pReceivePin, AMMediaType pmt);

        [PreserveSig]
        int Disconnect();

        [PreserveSig]
        int ConnectedTo(out IPin ppPin);

        [PreserveSig]
        int ConnectionMediaType(AMMediaType pmt);

        [PreserveSig]
        int QueryPinInfo(out PinInfo pInfo);

        [PreserveSig]
        int QueryDirection(out PinDirection pPinDir);

        [PreserveSig]
        int QueryId(out string Id);

        [PreserveSig]
        int QueryAccept(AMMediaType pmt);

        [PreserveSig]
        int EnumMediaTypes(out IEnumMediaTypes ppEnum);

        [PreserveSig]
        int QueryInternalConnections(IntPtr ppPins, ref int nPin);

        [PreserveSig]
        int EndOfStream();

        [PreserveSig]
        int BeginFlush();

        [PreserveSig]
        int EndFlush();

        [PreserveSig]
        int NewSegment(long tStart, long tStop, double dRate);
    
        DirectShowLib.PinDirection dir { get; set; }
        void Dispose();

        void Clear(System.Collections.Generic.List<System.IntPtr> dllCache);

}

    [Guid("56a86892-0ad4-11ce-b03a-0020af0ba770")]
    public interface IEnumPins
    {
        [PreserveSig]
        int Next(int cPins, [Out, MarshalAs(UnmanagedType.LPArray)] IPin[] ppPins, IntPtr pcFetched);

        [PreserveSig]
        int Skip(int cPins);

        [PreserveSig]
        int Reset();

        [PreserveSig]
        int Clone(out IEnumPins ppEnum);
    }

    [Guid("56a86893-0ad4-11ce-b03a-0020af0ba770")]
    public interface IEnumFilters
    {
        [PreserveSig]
        int Next(int cFilters, [Out, MarshalAs(UnmanagedType.LPArray)] IBaseFilter[] ppFilter, IntPtr pcFetched);

        [PreserveSig]
        int Skip(int cFilters);

        [PreserveSig]
        int Reset();

        [PreserveSig]
        int Clone(out IEnumFilters ppEnum);
    }

    [Guid("89c31040-846b-11ce-97d3-00aa0055595a")]
    public interface IEnumMediaTypes
    {
        [PreserveSig]
        int Next(int cMediaTypes, [Out, MarshalAs(UnmanagedType.LPArray)] AMMediaType[] ppMediaTypes, IntPtr pcFetched);

        [PreserveSig]
        int Skip(int cMediaTypes);

        [PreserveSig]
        int Reset();

        [PreserveSig]
        int Clone(out IEnumMediaTypes ppEnum);
    }

    [Guid("56a86897-0ad4-11ce-b03a-0020af0ba770")]
    public interface IReferenceClock
    {
        [PreserveSig]
        int GetTime(out long pTime);
    }

    [Guid("56a8689f-0ad4-11ce-b03a-0020af0ba770")]
    public interface IFilterGraph
    {
        [PreserveSig]
        int AddFilter(IBaseFilter pFilter, string pName);

        [PreserveSig]
        int RemoveFilter(IBaseFilter pFilter);

        [PreserveSig]
        int EnumFilters(out IEnumFilters ppEnum);

        [PreserveSig]
        int FindFilterByName(string pName, out IBaseFilter ppFilter);

        [PreserveSig]
        int ConnectDirect(IPin ppinOut, IPin ppinIn, AMMediaType pmt);

        [PreserveSig]
        int Reconnect(IPin ppin);

        [PreserveSig]
        int Disconnect(IPin ppin);

        [PreserveSig]
        int SetDefaultSyncSource();
    }

    [Guid("56a868a9-0ad4-11ce-b03a-0020af0ba770")]
    public interface IGraphBuilder : IFilterGraph
    {
        [PreserveSig]
        new int AddFilter(IBaseFilter pFilter, string pName);

        [PreserveSig]
        new int RemoveFilter(IBaseFilter pFilter);

        [PreserveSig]
        new int EnumFilters(out IEnumFilters ppEnum);

        [PreserveSig]
        new int FindFilterByName(string pName, out IBaseFilter ppFilter);

        [PreserveSig]
        new int ConnectDirect(IPin ppinOut, IPin ppinIn, AMMediaType pmt);

        [PreserveSig]
        new int Reconnect(IPin ppin);

        [PreserveSig]
        new int Disconnect(IPin ppin);

        [PreserveSig]
        new int SetDefaultSyncSource();

        [PreserveSig]
        int Connect(IPin ppinOut, IPin ppinIn);

        [PreserveSig]
        int Render(IPin ppinOut);

        [PreserveSig]
        int RenderFile(string lpcwstrFile, string lpcwstrPlayList);

        [PreserveSig]
        int AddSourceFilter(string lpcwstrFileName, string lpcwstrFilterName, out IBaseFilter ppFilter);

        [PreserveSig]
        int SetLogFile(IntPtr hFile);

        [PreserveSig]
        int Abort();

        [PreserveSig]
        int ShouldOperationContinue();
    }

    [Guid("36b73882-c2c8-11cf-8b46-00805f6cef60")]
    public interface IFilterGraph2 : IGraphBuilder
    {
        [PreserveSig]
        new int AddFilter(IBaseFilter pFilter, string pName);

        [PreserveSig]
        new int RemoveFilter(IBaseFilter pFilter);

        [PreserveSig]
        new int EnumFilters(out IEnumFilters ppEnum);

        [PreserveSig]
        new int FindFilterByName(string pName, out IBaseFilter ppFilter);

        [PreserveSig]
        new int ConnectDirect(IPin ppinOut, IPin ppinIn, AMMediaType pmt);

        [PreserveSig]
        new int Reconnect(IPin ppin);

        [PreserveSig]
        new int Disconnect(IPin ppin);

        [PreserveSig]
        new int SetDefaultSyncSource();

        [PreserveSig]
        new int Connect(IPin ppinOut, IPin ppinIn);

        [PreserveSig]
        new int Render(IPin ppinOut);

        [PreserveSig]
        new int RenderFile(string lpcwstrFile, string lpcwstrPlayList);

        [PreserveSig]
        new int AddSourceFilter(string lpcwstrFileName, string lpcwstrFilterName, out IBaseFilter ppFilter);

        [PreserveSig]
        new int SetLogFile(IntPtr hFile);

        [PreserveSig]
        new int Abort();

        [PreserveSig]
        new int ShouldOperationContinue();

        [PreserveSig]
        int AddSourceFilterForMoniker(IMoniker pMoniker, IBindCtx pCtx, string lpcwstrFilterName, out IBaseFilter ppFilter);

        [PreserveSig]
        int ReconnectEx(IPin ppin, AMMediaType pmt);

        [PreserveSig]
        int RenderEx(IPin pPinOut, int dwFlags, IntPtr pvContext);
    }

    [Guid("56a868b1-0ad4-11ce-b03a-0020af0ba770")]
    public interface IMediaControl
    {
        [PreserveSig]
        int Run();

        [PreserveSig]
        int Pause();

        [PreserveSig]
        int Stop();

        [PreserveSig]
        int GetState(int msTimeout, out FilterState pfs);

        [PreserveSig]
        int RenderFile(string strFilename);

        [PreserveSig]
        int AddSourceFilter(string strFilename, [MarshalAs(UnmanagedType.IDispatch)] out object ppUnk);

        [PreserveSig]
        int get_FilterCollection([MarshalAs(UnmanagedType.IDispatch)] out object ppUnk);

        [PreserveSig]
        int get_RegFilterCollection([MarshalAs(UnmanagedType.IDispatch)] out object ppUnk);

        [PreserveSig]
        int StopWhenReady();
    }

    [Guid("56a86a20-0ad4-11ce-b03a-0020af0ba770")]
    public interface IMediaSample
    {
        [PreserveSig]
        int GetPointer(out IntPtr ppBuffer);

        [PreserveSig]
        int GetSize();

        [PreserveSig]
        int GetTime(out long pTimeStart, out long pTimeEnd);

        [PreserveSig]
        int SetTime(DsLong pTimeStart, DsLong pTimeEnd);

        [PreserveSig]
        int IsSyncPoint();

        [PreserveSig]
        int SetSyncPoint(bool bIsSyncPoint);

        [PreserveSig]
        int IsPreroll();

        [PreserveSig]
        int SetPreroll(bool bIsPreroll);

        [PreserveSig]
        int GetActualDataLength();

        [PreserveSig]
        int SetActualDataLength(int len);

        [PreserveSig]
        int GetMediaType(out AMMediaType ppMediaType);

        [PreserveSig]
        int SetMediaType(AMMediaType pMediaType);

        [PreserveSig]
        int IsDiscontinuity();

        [PreserveSig]
        int SetDiscontinuity(bool bDiscontinuity);

        [PreserveSig]
        int GetMediaTime(out long pTimeStart, out long pTimeEnd);

        [PreserveSig]
        int SetMediaTime(DsLong pTimeStart, DsLong pTimeEnd);
    }

    [Guid("4995f511-9ddb-4f12-bd3b-f04611807b79")]
    public interface IAMGraphBuilderCallback
    {
        [PreserveSig]
        int SelectedFilter(IMoniker pMon);

        [PreserveSig]
        int CreatedFilter(IBaseFilter pFil);
    }

    [Guid("FC4801A3-2BA9-11CF-A229-00AA003D7352")]
    public interface IObjectWithSite
    {
        [PreserveSig]
        int SetSite([MarshalAs(UnmanagedType.IUnknown)] object pUnkSite);

        [PreserveSig]
        int GetSite(ref Guid riid, [MarshalAs(UnmanagedType.IUnknown)] out object ppvSite);
    }

    [Guid("55272A00-42CB-11CE-8135-00AA004BB851")]
    public interface IPropertyBag
    {
        [PreserveSig]
        int Read(string pszPropName, out object pVar, object pErrorLog);

        [PreserveSig]
        int Write(string pszPropName, ref object pVar);
    }

    [Guid("31EFAC30-515C-11d0-A9AA-00AA0061BE93")]
    public interface IKsPropertySet
    {
        [PreserveSig]
        int Set(Guid guidPropSet, int dwPropID, IntPtr pInstanceData, int cbInstanceData, IntPtr pPropData, int cbPropData);

        [PreserveSig]
        int Get(Guid guidPropSet, int dwPropID, IntPtr pInstanceData, int cbInstanceData, IntPtr pPropData, int cbPropData, out int pcbReturned);

        [PreserveSig]
        int QuerySupported(Guid guidPropSet, int dwPropID, out KSPropertySupport pTypeSupport);
    }

    [Flags]
    public enum KSPropertySupport
    {
        Get = 1,
        Set = 2
    }

    public enum VideoProcAmpProperty
    {
        Brightness = 0,
        Contrast,
        Hue,
        Saturation,
        Sharpness,
        Gamma,
        ColorEnable,
        WhiteBalance,
        BacklightCompensation,
        Gain
    }

    [Flags]
    public enum VideoProcAmpFlags
    {
        None = 0,
        Auto = 0x0001,
        Manual = 0x0002
    }

    public enum CameraControlProperty
    {
        Pan = 0,
        Tilt,
        Roll,
        Zoom,
        Exposure,
        Iris,
        Focus
    }

    [Flags]
    public enum CameraControlFlags
    {
        None = 0x0,
        Auto = 0x0001,
        Manual = 0x0002
    }

    [Guid("C6E13360-30AC-11d0-A18C-00A0C9118956")]
    public interface IAMVideoProcAmp
    {
        [PreserveSig]
        int GetRange(VideoProcAmpProperty Property, out int pMin, out int pMax, out int pSteppingDelta, out int pDefault, out VideoProcAmpFlags pCapsFlags);

        [PreserveSig]
        int Set(VideoProcAmpProperty Property, int lValue, VideoProcAmpFlags Flags);

        [PreserveSig]
        int Get(VideoProcAmpProperty Property, out int lValue, out VideoProcAmpFlags Flags);
    }

    [Guid("C6E13370-30AC-11d0-A18C-00A0C9118956")]
    public interface IAMCameraControl
    {
        [PreserveSig]
        int GetRange(CameraControlProperty Property, out int pMin, out int pMax, out int pSteppingDelta, out int pDefault, out CameraControlFlags pCapsFlags);

        [PreserveSig]
        int Set(CameraControlProperty Property, int lValue, CameraControlFlags Flags);

        [PreserveSig]
        int Get(CameraControlProperty Property, out int lValue, out CameraControlFlags Flags);
    }

    public static class KSProperties
    {
        [StructLayout(LayoutKind.Sequential)]
        public struct KSPROPERTY
        {
            public Guid Set;
            public int Id;
            public int Flags;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct KSPROPERTY_VIDEOPROCAMP_S
        {
            public KSPROPERTY Property;
            public int Value;
            public int Flags;
            public int Capabilities;
        }
    }
}

namespace DirectShowLib
{
    [StructLayout(LayoutKind.Sequential, Pack = 2)]
    public class WaveFormatEx
    {
        public short wFormatTag;
        public short nChannels;
        public int nSamplesPerSec;
        public int nAvgBytesPerSec;
        public short nBlockAlign;
        public short wBitsPerSample;
        public short cbSize;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 2)]
    public struct BitmapInfoHeader
    {
        public int Size;
        public int Width;
        public int Height;
        public short Planes;
        public short BitCount;
        public int Compression;
        public int ImageSize;
        public int XPelsPerMeter;
        public int YPelsPerMeter;
        public int ClrUsed;
        public int ClrImportant;
    }

    [StructLayout(LayoutKind.Sequential)]
    public class VideoInfoHeader
    {
        public DsRect SrcRect;
        public DsRect TargetRect;
        public int BitRate;
        public int BitErrorRate;
        public long AvgTimePerFrame;
        public BitmapInfoHeader BmiHeader;
    }

    [StructLayout(LayoutKind.Sequential)]
    public class VideoInfoHeader2
    {
        public DsRect SrcRect;
        public DsRect TargetRect;
        public int BitRate;
        public int BitErrorRate;
        public long AvgTimePerFrame;
        public int InterlaceFlags;
        public int CopyProtectFlags;
        public int PictAspectRatioX;
        public int PictAspectRatioY;
        public int ControlFlags;
        public int Reserved2;
        public BitmapInfoHeader BmiHeader;
    }

    [StructLayout(LayoutKind.Sequential)]
    public class MPEG2VideoInfo
    {
        public VideoInfoHeader2 hdr;
        public int dwStartTimeCode;
        public int cbSequenceHeader;
        public int dwProfile;
        public int dwLevel;
        public int dwFlags;
        public int dwSequenceHeader;
    
        public int SequenceHeader { get; set; }

        public int SequenceHeaderSize { get; set; }

        public int Profile { get; set; }

        public int Level { get; set; }

        public DirectShowLib.VideoInfoHeader2 HDR { get; set; }
}
}
