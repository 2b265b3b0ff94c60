using DirectShowLib;
using DirectShowLib.Dvd;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using VisioForge.Types;
using VisioForge.MediaFramework.Helpers;

namespace VisioForge.MediaFramework.DS
{
    /// <summary>
    /// DirectShow helper functions.
    /// </summary>
    public static partial class DSHelper
    {
        /// <summary>
        /// Detects video device type.
        /// </summary>
        /// <param name="videoIn">Video capture device.</param>
        /// <param name="deviceName">Name of the device.</param>
        /// <returns>Video capture device type through <see cref="VFDeviceType"/> enum.</returns>
        public static VFDeviceType DetectVideoCaptureDeviceType(IBaseFilter videoIn, string deviceName)
        {
            // no device name - unknown type
            VFDeviceType videoType = VFDeviceType.Unknown;

            // Both the name checks and the pin checks need a name, so an empty name returns at
            // once without touching the filter.
            if (string.IsNullOrEmpty(deviceName))
            {
                return VFDeviceType.Unknown;
            }

            try
            {
                // check device name
                if (deviceName.IndexOf(FeatureSwitch.StringTable.esV8IEu2E(22626), StringComparison.InvariantCultureIgnoreCase) != -1)
                    return VFDeviceType.AVI;

                // The name checks run before the pin scan, and the first match wins, so these two
                // types never depend on the pins.
                if (deviceName.IndexOf(FeatureSwitch.StringTable.esV8IEu2E(22672), StringComparison.InvariantCultureIgnoreCase) != -1)
                    return VFDeviceType.DV;

                bool videoFound = false;
                bool audioFound = false;

                var pinList = new VFPinList(videoIn);

                // loop over output pins, looking for MPEG streams
                for (int i = 0; i < pinList.Count(); i++)
                {
                    if (pinList.PinInfo(i).dir == PinDirection.Output)
                    {
                        var mediaTypeEnum = new VFEnumMediaType();

                        // give the media type enumerator the correct pin
                        mediaTypeEnum.Reset(pinList[i]);

                        // loop over media types
                        for (int j = 0; j < mediaTypeEnum.Count; j++)
                        {
                            Guid subType = mediaTypeEnum.Items(j).subType;

                            // Any MPEG-1 or MPEG-2 subtype on an output pin sets the same flag as
                            // the pin-name check below. A device with such a stream therefore
                            // counts toward AV or Analog_Crossbar.
                            if (subType == MediaSubType.Mpeg2TransportStride || subType == MediaSubType.Mpeg2Program ||
                                subType == MediaSubType.Mpeg2Transport || subType == MediaSubType.Mpeg2Video ||
                                subType == MediaSubType.Mpeg2Data || subType == MediaSubType.MPEG1Payload ||
                                subType == MediaSubType.MPEG1Packet || subType == MediaSubType.MPEG1System ||
                                subType == MediaSubType.MPEG1Video)
                            {
                                audioFound = true;
                                break;
                            }
                        }

                        // Each enumerator is cleared before the next pin is examined, including
                        // when the loop breaks early.
                        mediaTypeEnum.Clear();

                        if (audioFound)
                        {
                            break;
                        }
                    }
                }

                // check pin names
                for (int i = 0; i < pinList.Count(); i++)
                {
                    // Pins of either direction are checked by name, unlike the two media type
                    // scans, which look only at output pins.
                    if (pinList.PinInfo(i).name.IndexOf(FeatureSwitch.StringTable.esV8IEu2E(22684), StringComparison.InvariantCultureIgnoreCase) != -1)
                    {
                        audioFound = true;
                        break;
                    }
                }

                // loop over output pins, looking for a non-MPEG video stream
                for (int i = 0; i < pinList.Count(); i++)
                {
                    if (pinList.PinInfo(i).dir == PinDirection.Output)
                    {
                        var mediaTypeEnum = new VFEnumMediaType();

                        // give the media type enumerator the correct pin
                        mediaTypeEnum.Reset(pinList[i]);

                        // loop over media types
                        for (int j = 0; j < mediaTypeEnum.Count; j++)
                        {
                            Guid subType = mediaTypeEnum.Items(j).subType;

                            // MPEG subtypes are skipped here, so only a video major type with a
                            // non-MPEG subtype sets videoFound.
                            if (subType == MediaSubType.Mpeg2TransportStride || subType == MediaSubType.Mpeg2Program ||
                                subType == MediaSubType.Mpeg2Transport || subType == MediaSubType.Mpeg2Video ||
                                subType == MediaSubType.Mpeg2Data || subType == MediaSubType.MPEG1Payload ||
                                subType == MediaSubType.MPEG1Packet || subType == MediaSubType.MPEG1System ||
                                subType == MediaSubType.MPEG1Video)
                            {
                                continue;
                            }

                            if (mediaTypeEnum.Items(j).majorType == MediaType.Video)
                            {
                                videoFound = true;
                                break;
                            }
                        }

                        mediaTypeEnum.Clear();

                        if (videoFound)
                        {
                            break;
                        }
                    }
                }

                // The pin list is cleared before returning. If an exception is thrown earlier,
                // this step does not run.
                pinList.Clear();

                if (videoFound)
                {
                    // Both flags give AV and video alone gives DXV. The flag set without video
                    // gives Analog_Crossbar, and neither flag leaves Unknown.
                    videoType = audioFound ? VFDeviceType.AV : VFDeviceType.DXV;
                }
                else if (audioFound)
                {
                    videoType = VFDeviceType.Analog_Crossbar;
                }

                return videoType;
            }
            catch
            {
                // Any COM or enumeration failure is reported as Unknown instead of being thrown to
                // the caller.
                return VFDeviceType.Unknown;
            }
        }

        /// <summary>
        /// Gets the zoom position.
        /// </summary>
        /// <param name="srcWidth">Width of the source.</param>
        /// <param name="srcHeight">Height of the source.</param>
        /// <param name="shiftX">The shift X.</param>
        /// <param name="shiftY">The shift Y.</param>
        /// <param name="zoom">The zoom.</param>
        /// <returns>Region.</returns>
        public static DsRect GetZoomPos(int srcWidth, int srcHeight, int shiftX, int shiftY, int zoom)
        {
            // Height-to-width ratio, so the cropped part keeps the source aspect. srcWidth must be
            // nonzero.
            double k = (double)srcHeight / (double)srcWidth;
            // The integer product is divided before the conversion to double, so the cut is
            // truncated. For example, zoom 33 on width 641 gives 21153 / 100 = 211, which leaves
            // 430. Zoom 0 keeps the full width and zoom 100 leaves zero.
            double srcPartWidth = srcWidth - zoom * srcWidth / 100;
            double srcPartHeight = srcPartWidth * k;

            // These offsets centre the cropped part. For a 640x480 source at zoom 25 the part is
            // 480x360, so the start is (80, 60).
            double startX = (double)(srcWidth - srcPartWidth) / 2.0;
            double startY = (double)(srcHeight - srcPartHeight) / 2.0;
            int xIn = (int)(startX + shiftX);
            int yIn = (int)(startY + shiftY);
            // DsRect takes left, top, right and bottom. Right and bottom add the part size to the
            // shifted start. Continuing the example with shiftX 10 and shiftY 0, the result is
            // (90, 60, 570, 420). A shift is not clamped, so the rectangle can leave the source
            // bounds.
            var rect = new DsRect(xIn, yIn, (int)(srcPartWidth + startX + shiftX), (int)(srcPartHeight + startY + shiftY));
            return rect;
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
    }
}
