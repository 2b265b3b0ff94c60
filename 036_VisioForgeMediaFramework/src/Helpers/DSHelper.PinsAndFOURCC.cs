// Members of the DS copy of DSHelper (left out of the build) that callers use and this copy lacked,
// moved here with the logger-taking forms the Classes copy (also left out) held.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using DirectShowLib;

namespace VisioForge.MediaFramework.Helpers
{
    public static partial class DSHelper
    {
        /// <summary>
        /// Returns the string representation of an int based FOURCC.
        /// </summary>
        /// <param name="fourCC"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetFOURCC(uint fourCC)
        {
            // Values 0 to 3 are the standard bitmap compression constants rather than character
            // codes.
            if (fourCC == 0)
            {
                return ("BI_RGB");
            }

            if (fourCC == 1)
            {
                return ("BI_RLE8");
            }

            if (fourCC == 2)
            {
                return ("BI_RLE4");
            }

            if (fourCC == 3)
            {
                return ("BI_BITFIELDS");
            }

            // Codes above 3 are treated as four ASCII characters in little-endian byte order, so
            // the low byte becomes the first character.
            byte[] b = BitConverter.GetBytes(fourCC);
            return (System.Text.Encoding.ASCII.GetString(b));
        }
        /// <summary>
        /// Returns the string representation of an integer based FOURCC.
        /// </summary>
        /// <param name="fourCC"></param>
        /// <returns>FOURCC string representation.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetFOURCC(int fourCC)
        {
            if (fourCC == 0)
            {
                return ("BI_RGB");
            }

            if (fourCC == 1)
            {
                return ("BI_RLE8");
            }

            if (fourCC == 2)
            {
                return ("BI_RLE4");
            }

            if (fourCC == 3)
            {
                return ("BI_BITFIELDS");
            }

            byte[] b = BitConverter.GetBytes(fourCC);
            return (System.Text.Encoding.ASCII.GetString(b));
        }
        /// <summary>
        /// Returns FOURCC from string.
        /// </summary>
        /// <param name="fourCC">String FOURCC.</param>
        /// <returns>Integer FOURCC.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Localizable(false)]
        public static int MakeFOURCC(string fourCC)
        {
            // The string must encode to at least four ASCII bytes or ToInt32 throws; only the
            // first four bytes are used, in little-endian order.
            byte[] b = System.Text.Encoding.ASCII.GetBytes(fourCC);
            return BitConverter.ToInt32(b, 0);
        }
        /// <summary>
        /// Helper method to copy memory.
        /// </summary>
        /// <param name="Destination">Destination memory (pointer to DirectShow object).</param>
        /// <param name="Source">Source memory (pointer to DirectShow object).</param>
        /// <param name="Length">Length of memory to copy.</param>
        [DllImport("KERNEL32.DLL", EntryPoint = "RtlMoveMemory")]
        public static extern void CopyMemory(IntPtr Destination, IntPtr Source, [In] int Length);

        /// <summary>
        /// Release COM object.
        /// </summary>
        /// <param name="com">COM object to release.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ReleaseCOM(object com)
        {
            try
            {
                if (com == null)
                {
                    return;
                }

                // ReleaseComObject decrements the runtime wrapper's count once; other managed
                // references to the same wrapper become unusable after it reaches zero.
                Marshal.ReleaseComObject(com);
                // This only clears the local copy; the caller's reference still points at the
                // released wrapper and must not be used again.
                com = null;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Get video pin information.
        /// </summary>
        /// <param name="pin">Video pin.</param>
        /// <param name="width">Out width.</param>
        /// <param name="height">Out height.</param>
        /// <returns>True if success.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool GetPinVideoInfo(IPin pin, out int width, out int height)
        {
            // Width and height stay 0 when no VideoInfo format is found, so callers must check the
            // return value before using them.
            width = 0;
            height = 0;
            VFEnumMediaType mtypes = new VFEnumMediaType(pin);

            for (int i = 0; i < mtypes.Count; i++)
            {
                AMMediaType mtype = mtypes.Items(i);

                // Only VideoInfo formats are read; a VideoInfo2 or MPEG format is skipped even
                // when it carries a frame size, so such a pin yields false and 0x0.
                if (mtype.formatSize > 0 &&
                            mtype.formatPtr != IntPtr.Zero &&
                            mtype.formatType == FormatType.VideoInfo)
                {
                    // Safe to cast only because formatType is VideoInfo, whose format block starts
                    // with a VideoInfoHeader.
                    VideoInfoHeader vinfo = (VideoInfoHeader)Marshal.PtrToStructure(
                        mtype.formatPtr,
                        typeof(VideoInfoHeader));

                    width = vinfo.BmiHeader.Width;
                    // A negative biHeight marks a top-down bitmap; the magnitude is the frame
                    // height, e.g. -480 gives 480.
                    height = System.Math.Abs(vinfo.BmiHeader.Height);

                    // The list is cleared only on success; on the false path the enumerated types
                    // are left as they are.
                    mtypes.Clear();
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Get filter output pin.
        /// </summary>
        /// <param name="filter">Filter.</param>
        /// <param name="outputPin">Out output pin.</param>
        /// <returns>True if success.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool GetFilterVideoOutputPin(IBaseFilter filter, out IPin outputPin)
        {
            bool result = false;
            bool res;
            VFEnumMediaType mtypes;

            outputPin = null;

            // Any COM failure during enumeration is swallowed and reported only as false, with
            // outputPin possibly still null.
            try
            {
                VFPinList pinList = new VFPinList(filter);
                res = false;
                mtypes = new VFEnumMediaType();

                for (int i = 0; i < pinList.Count(); i++)
                {
                    if (pinList[i].dir != PinDirection.Output)
                    {
                        continue;
                    }

                    mtypes.Assign(pinList[i]);

                    for (int k = 0; k < mtypes.Count; k++)
                    {
                        // The first output pin offering any of these major types wins, and each
                        // pin's types are checked in order; MediaType.Null is accepted, so a pin
                        // that reports no major type still counts.
                        if (mtypes.Items(k).majorType == MediaType.Video ||
                            mtypes.Items(k).majorType == MediaType.Interleaved ||
                            mtypes.Items(k).majorType == MediaType.Stream ||
                            mtypes.Items(k).majorType == MediaType.AnalogVideo ||
                            mtypes.Items(k).majorType == new Guid("73646976-0000-0010-8000-00AA00389B71") ||
                            mtypes.Items(k).majorType == new Guid(FeatureSwitch.StringTable.GetString(8902)) ||
                            mtypes.Items(k).majorType == MediaType.Mpeg2Sections ||
                            mtypes.Items(k).majorType == new Guid(FeatureSwitch.StringTable.GetString(8978)) ||
                            mtypes.Items(k).majorType == MediaType.Null)
                        {
                            outputPin = pinList[i];
                            // Marking the pin as used keeps the clear below from releasing the pin
                            // handed back to the caller.
                            pinList.Used[i] = true;
                            res = true;
                            break;
                        }
                    }

                    // Stops the outer loop once a pin is found so later output pins are never
                    // inspected.
                    if (res)
                    {
                        break;
                    }
                }

                if (outputPin != null)
                {
                    result = true;
                }

                mtypes.Clear();
                pinList.Clear();
            }
            catch
            {
            }

            return result;
        }

        public static IPin FindPin(IBaseFilter filter, PinDirection direction, int index)
        {
            // The index counts only the pins of the given direction.
            return DsFindPin.ByDirection(filter, direction, index);
        }
        /// <summary>
        /// Pin have this type.
        /// </summary>
        /// <param name="pin">The pin.</param>
        /// <param name="mediaType">Type of the media.</param>
        /// <param name="subtype">The subtype.</param>
        /// <returns>True or false.</returns>
        public static bool PinHaveThisType(IPin pin, Guid mediaType, Guid subtype)
        {
            AMMediaType[] mediaTypes = new AMMediaType[1];

            if (pin == null)
            {
                return false;
            }

            try
            {
                bool isFound = false;

                pin.EnumMediaTypes(out IEnumMediaTypes enumMediaTypes);

                if (enumMediaTypes == null)
                {
                    return false;
                }

                enumMediaTypes.Reset();

                // Guid.Empty as the subtype means that any subtype is accepted.
                if (subtype == Guid.Empty)
                {
                    // only the major type must match
                    while (enumMediaTypes.Next(1, mediaTypes, IntPtr.Zero) == 0)
                    {
                        // Next may leave the slot null, so it is checked before it is read.
                        if ((mediaTypes[0] != null) && (mediaTypes[0].majorType == mediaType))
                        {
                            isFound = true;
                            break;
                        }
                    }
                }
                else
                {
                    // both the major type and the subtype must match
                    while (enumMediaTypes.Next(1, mediaTypes, IntPtr.Zero) == 0)
                    {
                        if ((mediaTypes[0] != null) && (mediaTypes[0].majorType == mediaType) && (mediaTypes[0].subType == subtype))
                        {
                            isFound = true;
                            break;
                        }
                    }
                }

                // The enumerator is released only on the normal path. An exception inside the loop
                // goes to the catch and returns false.
                ReleaseCOM(enumMediaTypes);

                return isFound;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Pin have this type: when checkSubType is false, only the major type is compared and subType is not used.
        /// </summary>
        public static bool PinHaveThisType(IPin pin, Guid mediaType, Guid subtype, bool checkSubType)
        {
            return checkSubType ? PinHaveThisType(pin, mediaType, subtype) : PinHaveThisType(pin, mediaType);
        }

        /// <summary>
        /// Pin have this type.
        /// </summary>
        /// <param name="pin">The pin.</param>
        /// <param name="mediaType">Type of the media.</param>
        /// <returns>True or false.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool PinHaveThisType(IPin pin, Guid mediaType)
        {
            // This overload matches only the major type, like the Guid.Empty case of the
            // three-argument version.
            AMMediaType[] mediaTypes = new AMMediaType[1];

            if (pin == null)
            {
                return false;
            }

            try
            {
                var hasMediaType = false;

                pin.EnumMediaTypes(out IEnumMediaTypes pEnumMediaTypes);

                if (pEnumMediaTypes == null)
                {
                    return false;
                }

                pEnumMediaTypes.Reset();

                // scan types for a match
                while (pEnumMediaTypes.Next(1, mediaTypes, IntPtr.Zero) == 0)
                {
                    if ((mediaTypes[0] != null) && (mediaTypes[0].majorType == mediaType))
                    {
                        hasMediaType = true;
                        break;
                    }
                }

                ReleaseCOM(pEnumMediaTypes);

                return hasMediaType;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Get free pin for connects with target media type.
        /// </summary>
        /// <param name="filter">Filter.</param>
        /// <param name="pinDirection">Pin direction.</param>
        /// <param name="mediaTypes">Media types.</param>
        /// <param name="subTypes">Media subtypes.</param>
        /// <returns>Pin.</returns>
        public static IPin GetPinWithMediaTypeAndSubtype(IBaseFilter filter, PinDirection pinDirection, List<Guid> mediaTypes, List<Guid> subTypes)
        {
            // mediaTypes and subTypes are parallel lists, so entry i of one pairs with entry i of
            // the other. Empty lists or lists of different lengths return null.
            if (filter == null || mediaTypes.Count == 0 || (mediaTypes.Count != subTypes.Count || subTypes.Count == 0))
                return null;

            int hr = filter.EnumPins(out IEnumPins pins);
            // A failed EnumPins throws. The null checks that follow cover only the filter and the
            // list arguments.
            DsError.ThrowExceptionForHR(hr);

            IPin pin = null;

            try
            {
                IPin[] p = new IPin[1];
                while (pins.Next(1, p, IntPtr.Zero) == 0)
                {
                    p[0].QueryPinInfo(out PinInfo info);

                    // Only the direction and type are checked here. Unlike
                    // GetFreePinWithMediaType, a pin that is already connected can be returned.
                    if (info.dir == pinDirection)
                    {
                        // pin is good
                        for (int i = 0; i < mediaTypes.Count; i++)
                        {
                            if (PinHaveThisType(p[0], mediaTypes[i], subTypes[i]))
                            {
                                // The matching pin is returned without being released, so the
                                // caller owns that reference. Every other pin is released below.
                                pin = p[0];
                                return pin;
                            }
                        }
                    }

                    Marshal.ReleaseComObject(p[0]);
                }
            }
            finally
            {
                // The finally block releases the pin enumerator whether the method returns a pin,
                // finds none or throws.
                Marshal.ReleaseComObject(pins);
            }

            return pin;
        }

        /// <summary>
        /// Gets a free pin with media type.
        /// </summary>
        /// <param name="filter">The filter.</param>
        /// <param name="pinDirection">The pin direction.</param>
        /// <param name="guid">The GUID.</param>
        /// <returns>Pin.</returns>
        public static IPin GetFreePinWithMediaType(IBaseFilter filter, PinDirection pinDirection, Guid guid)
        {
            if (filter == null)
            {
                return null;
            }

            int hr = filter.EnumPins(out IEnumPins pins);
            DsError.ThrowExceptionForHR(hr);

            IPin pin = null;

            try
            {
                IPin[] p = new IPin[1];
                while (pins.Next(1, p, IntPtr.Zero) == 0)
                {
                    p[0].QueryPinInfo(out PinInfo info);

                    if (info.dir == pinDirection)
                    {
                        // pin is good
                        p[0].ConnectedTo(out IPin pin2);
                        // A pin with no connected peer is free. When the pin is connected, the
                        // peer reference is released below.
                        if (pin2 == null)
                        {
                            // not connected
                            if (PinHaveThisType(p[0], guid))
                            {
                                // type matched
                                pin = p[0];
                                // Breaking here skips the release of p[0], so the caller receives
                                // a live reference. pin2 is null on this path, so nothing is left
                                // unreleased.
                                break;
                            }
                        }

                        ReleaseCOM(pin2);
                    }

                    Marshal.ReleaseComObject(p[0]);
                }
            }
            finally
            {
                Marshal.ReleaseComObject(pins);
            }

            return pin;
        }

        /// <summary>
        /// Gets a free pin with media type.
        /// </summary>
        /// <param name="filter">The filter.</param>
        /// <param name="pinDirection">The pin direction.</param>
        /// <param name="guid">The GUID.</param>
        /// <param name="outputPin">The output pin.</param>
        public static void GetFreePinWithMediaType(IBaseFilter filter, PinDirection pinDirection, Guid guid, ref IPin outputPin)
        {
            if (filter == null)
            {
                return;
            }

            int hr = filter.EnumPins(out IEnumPins pins);
            DsError.ThrowExceptionForHR(hr);

            try
            {
                IPin[] p = new IPin[1];
                while (pins.Next(1, p, IntPtr.Zero) == 0)
                {
                    p[0].QueryPinInfo(out PinInfo info);

                    if (info.dir == pinDirection)
                    {
                        // pin is good
                        p[0].ConnectedTo(out IPin pin2);
                        if (pin2 == null)
                        {
                            // not connected
                            if (PinHaveThisType(p[0], guid))
                            {
                                // type matched
                                outputPin = p[0];
                                // outputPin is set only on a match. If no pin matches, it keeps
                                // whatever the caller passed in.
                                break;
                            }
                        }

                        ReleaseCOM(pin2);
                    }

                    Marshal.ReleaseComObject(p[0]);
                }
            }
            finally
            {
                Marshal.ReleaseComObject(pins);
            }
        }

        /// <summary>
        /// Gets the pin.
        /// </summary>
        /// <param name="filter">The filter.</param>
        /// <param name="pinDirection">The pin direction.</param>
        /// <param name="index">The index.</param>
        /// <param name="pin">The pin.</param>
        /// <returns>True if success.</returns>
        public static bool GetPin(IBaseFilter filter, PinDirection pinDirection, int index, out IPin pin)
        {
            // The index here is one-based and is converted to the zero-based index DsFindPin
            // expects. Index 1 returns the first pin in the given direction.
            pin = DsFindPin.ByDirection(filter, pinDirection, index - 1);
            return pin != null;
        }

        /// <summary>
        /// Logs a failed HRESULT to the caller's logger.
        /// </summary>
        public static void CheckHR(Serilog.ILogger logger, int hr, string customError)
        {
            if (hr != 0 && logger != null)
            {
                logger.Error(customError + ". HRESULT: 0x" + hr.ToString("x8"));
            }
        }

        /// <summary>
        /// <see cref="CheckResolutionDivide(IPin, int, int)"/>, logging a failed check to the caller's logger.
        /// </summary>
        public static bool CheckResolutionDivide(IPin pin, int divideWidth, int divideHeight, Serilog.ILogger logger)
        {
            bool result = CheckResolutionDivide(pin, divideWidth, divideHeight);
            if (!result)
            {
                logger?.Error("Resolution is not divisible by " + divideWidth + "x" + divideHeight);
            }

            return result;
        }
    }

    /// <summary>
    /// OLE entry points.
    /// </summary>
    internal static class OleNative
    {
        internal static class PropertyFrame
        {
            [DllImport("oleaut32.dll", CharSet = CharSet.Unicode)]
            public static extern int OleCreatePropertyFrame(
                IntPtr hwndOwner,
                int x,
                int y,
                string lpszCaption,
                int cObjects,
                [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.IUnknown)] object[] ppUnk,
                int cPages,
                IntPtr lpPageClsID,
                int lcid,
                int dwReserved,
                IntPtr lpvReserved);
        }
    }
}
