/*
 * Thin forwarding helpers that let callers pass DirectShow interfaces, capture-format records, pin
 * and filter lists, devices and strings around as plain object values. Each method casts its
 * arguments to the concrete type and makes one call or member read, handing back whatever that
 * produces. Every method carries NoInlining, so the JIT keeps each one as its own stack frame
 * instead of folding it into the caller. No state is shared and no call order is imposed here. COM
 * calls return their HRESULT as an int for the caller to check, and an argument of the wrong type
 * fails at the cast with an InvalidCastException.
 */
using DirectShowLib;
using NLog;
using System;
using System.Runtime.InteropServices;
using VisioForge.MediaFramework.Interfaces;
using VisioForge.Types;

namespace VisioForge.MediaFramework.Classes
{
    public static partial class DSHelper
    {
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int MediaControlStop(object mediaControl)
        {
            // The HRESULT is returned as is: zero means success and negative values mean failure,
            // so the caller decides how to react.
            return ((IMediaControl)mediaControl).Stop();
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int IntPtrToInt32(IntPtr pointer)
        {
            // This narrows the pointer to 32 bits, so only values inside the Int32 range come back
            // intact; on a 64-bit process a larger address does not fit.
            return (int)pointer;
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static Guid GetFormatMajorType(object format)
        {
            return ((VFVideoCaptureFormat)format).MajorType;
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool GetFormatFixedSizeSamples(object format)
        {
            return ((VFVideoCaptureFormat)format).FixedSizeSamples;
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int GetFormatSampleSize(object format)
        {
            return ((VFVideoCaptureFormat)format).SampleSize;
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int SizeOfObject(object structure)
        {
            // Marshal.SizeOf reports the unmanaged (marshalled) size of the instance, which can
            // differ from its managed size, and it throws on a null argument.
            return Marshal.SizeOf(structure);
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static IntPtr AllocateCoTaskMemory(int size)
        {
            // The block comes from the COM task allocator and is not zeroed; whoever ends up
            // owning it must release it with Marshal.FreeCoTaskMem.
            return Marshal.AllocCoTaskMem(size);
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetFormatVideoInfoHeader(object format)
        {
            return ((VFVideoCaptureFormat)format).VIH;
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int SizeOfType(Type type)
        {
            return Marshal.SizeOf(type);
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static DVInfo GetFormatDVInfo(object format)
        {
            return ((VFVideoCaptureFormat)format).DV;
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void MarshalStructureToPtr(object structure, IntPtr pointer, bool deleteOld)
        {
            // With deleteOld set to true, Marshal first destroys the structure already held at the
            // pointer, so that memory must already hold a valid structure. Freshly allocated
            // memory from AllocateCoTaskMemory should be written with false.
            Marshal.StructureToPtr(structure, pointer, deleteOld);
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int StreamConfigSetFormat(object streamConfig, object mediaType)
        {
            // The media type is passed through as an AMMediaType, and the stream's answer comes
            // back as a raw HRESULT, so a rejected format shows up only as a negative return
            // value.
            return ((IAMStreamConfig)streamConfig).SetFormat((AMMediaType)mediaType);
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static double RoundValue(double value)
        {
            // Math.Round(double) rounds midpoints to the nearest even number, so 2.5 becomes 2 and
            // 3.5 becomes 4, not always upward.
            return Math.Round(value);
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool StringIsNullOrEmpty(object text)
        {
            // A null object casts to a null string, so a null argument returns true here rather
            // than throwing.
            return string.IsNullOrEmpty((string)text);
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int StringIndexOf(object text, object value, StringComparison comparison)
        {
            // Unlike the check above, a null text throws NullReferenceException and a null value
            // throws ArgumentNullException. The result is -1 when the value is absent, and 0 when
            // the value is empty.
            return ((string)text).IndexOf((string)value, comparison);
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static PinInfo GetPinListPinInfo(object pinList, int index)
        {
            return ((VFPinList)pinList).PinInfo(index);
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int GetPinListCount(object pinList)
        {
            return ((VFPinList)pinList).Count();
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void ClearPinList(object pinList)
        {
            ((VFPinList)pinList).Clear();
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int EnumMediaTypesNext(object enumMediaTypes, int count, object mediaTypes, IntPtr fetched)
        {
            // Next fills the array with up to count media types and returns 0 only when all of
            // them were fetched; a return of 1 (S_FALSE) signals that the enumeration ran out
            // early. The array must hold at least count slots.
            return ((IEnumMediaTypes)enumMediaTypes).Next(count, (AMMediaType[])mediaTypes, fetched);
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int EnumMediaTypesReset(object enumMediaTypes)
        {
            // Reset rewinds the enumerator so the next call to Next starts again from the first
            // media type.
            return ((IEnumMediaTypes)enumMediaTypes).Reset();
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool PinHasMediaType(object pin, Guid mediaType)
        {
            return PinHaveThisType((IPin)pin, mediaType);
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int EnumPinsNext(object enumPins, int count, object pins, IntPtr fetched)
        {
            // This follows the same contract as the media-type enumeration: up to count pins are
            // written into the array, and 1 is returned when fewer were available.
            return ((IEnumPins)enumPins).Next(count, (IPin[])pins, fetched);
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetDeviceName(object device)
        {
            // The name string is returned boxed as object, so callers cast it back to string.
            return ((DsDevice)device).Name;
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int EnumPinsReset(object enumPins)
        {
            return ((IEnumPins)enumPins).Reset();
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int EnumFiltersNext(object enumFilters, int count, object filters, IntPtr fetched)
        {
            return ((IEnumFilters)enumFilters).Next(count, (IBaseFilter[])filters, fetched);
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static Guid GetFilterInitInfoCLSID(object initInfo)
        {
            return ((DSFilterInitInfo)initInfo).CLSID;
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetDevicesOfCategory(Guid category, bool flag)
        {
            // The device array comes back typed as object, so callers must cast it before
            // indexing.
            return DsDevice.GetDevicesOfCat(category, flag);
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static Guid GetDeviceCLSIDByCategory(object device, Guid category)
        {
            return ((DsDevice)device).GetCLSID(category);
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static Guid GetDeviceCLSID(object device)
        {
            return ((DsDevice)device).CLSID;
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int DisconnectPin(object pin)
        {
            // This disconnects only this end of the connection; the pin at the other end keeps its
            // own connection state.
            return ((IPin)pin).Disconnect();
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetFilterListItem(object filterList, int index)
        {
            return ((VFFilterList)filterList)[index];
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool StringContains(object text, object value)
        {
            // This is an ordinal, case-sensitive search; an empty value always matches, and a null
            // value throws ArgumentNullException.
            return ((string)text).Contains((string)value);
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int FilterGraphRenderFile(object filterGraph, object fileName, object playList)
        {
            // The graph picks and connects whatever filters it needs to play the named file, and
            // the outcome is returned as an HRESULT.
            return ((IFilterGraph2)filterGraph).RenderFile((string)fileName, (string)playList);
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetCurrentClassLogger()
        {
            // NLog names the logger after the class of the method that calls
            // GetCurrentClassLogger. Because NoInlining keeps this wrapper as its own frame, that
            // method is this one, so the logger is named after DSHelper rather than after the code
            // that called the wrapper.
            return LogManager.GetCurrentClassLogger();
        }
    }
}
