/*
 * Classifies a DirectShow video capture filter and computes a centred, shiftable zoom rectangle;
 * the two methods share no state. The classifier first matches the device name against two strings
 * from the string table, then walks the filter's pins with VFPinList and VFEnumMediaType. It sets
 * two flags: one from MPEG subtypes or a matching pin name, one from a non-MPEG video media type.
 * The pair of flags picks the result. GetZoomPos is pure arithmetic on the source size, zoom
 * percentage and shift.
 */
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

            // A null or empty name returns Unknown before any pin is touched, so videoIn is not
            // read in that case.
            if (string.IsNullOrEmpty(deviceName))
            {
                return VFDeviceType.Unknown;
            }

            // Any exception while matching names or enumerating pins and media types returns
            // Unknown instead of propagating.
            try
            {
                // check device name
                if (deviceName.IndexOf(FeatureSwitch.StringTable.esV8IEu2E(22626), StringComparison.InvariantCultureIgnoreCase) != -1)
                    return VFDeviceType.AVI;

                // The name checks run in order, so a name that matches both table strings is
                // classed as AVI.
                if (deviceName.IndexOf(FeatureSwitch.StringTable.esV8IEu2E(22672), StringComparison.InvariantCultureIgnoreCase) != -1)
                    return VFDeviceType.DV;

                // These flags decide the result after all three pin passes. The first and second
                // passes can each set audioFound, and only the third can set videoFound.
                bool videoFound = false;
                bool audioFound = false;

                var pinList = new VFPinList(videoIn);

                // loop over output pins, looking for MPEG streams
                for (int i = 0; i < pinList.Count(); i++)
                {
                    // Input pins are skipped, so only media types offered on output pins count.
                    if (pinList.PinInfo(i).dir == PinDirection.Output)
                    {
                        var mediaTypeEnum = new VFEnumMediaType();

                        // give the media type enumerator the correct pin
                        mediaTypeEnum.Reset(pinList[i]);

                        // loop over media types
                        for (int j = 0; j < mediaTypeEnum.Count; j++)
                        {
                            Guid subType = mediaTypeEnum.Items(j).subType;

                            if (subType == MediaSubType.Mpeg2TransportStride || subType == MediaSubType.Mpeg2Program ||
                                subType == MediaSubType.Mpeg2Transport || subType == MediaSubType.Mpeg2Video ||
                                subType == MediaSubType.Mpeg2Data || subType == MediaSubType.MPEG1Payload ||
                                subType == MediaSubType.MPEG1Packet || subType == MediaSubType.MPEG1System ||
                                subType == MediaSubType.MPEG1Video)
                            {
                                // Any one of the listed MPEG subtypes on an output pin sets
                                // audioFound and ends the search over all pins.
                                audioFound = true;
                                break;
                            }
                        }

                        // Each enumerator is cleared before the next pin is read or the loop is
                        // left.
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
                    // All pins are searched here, both input and output, for a name that contains
                    // the table string.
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

                            if (subType == MediaSubType.Mpeg2TransportStride || subType == MediaSubType.Mpeg2Program ||
                                subType == MediaSubType.Mpeg2Transport || subType == MediaSubType.Mpeg2Video ||
                                subType == MediaSubType.Mpeg2Data || subType == MediaSubType.MPEG1Payload ||
                                subType == MediaSubType.MPEG1Packet || subType == MediaSubType.MPEG1System ||
                                subType == MediaSubType.MPEG1Video)
                            {
                                // MPEG subtypes are skipped, so a pin that offers only MPEG
                                // streams never sets videoFound.
                                continue;
                            }

                            // Only the major type is checked, so any non-MPEG video subtype counts
                            // as video.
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

                // The pin list is cleared only on the normal path. An exception goes straight to
                // the catch block.
                pinList.Clear();

                if (videoFound)
                {
                    // Video together with the other flag gives AV. Video alone gives DXV.
                    videoType = audioFound ? VFDeviceType.AV : VFDeviceType.DXV;
                }
                else if (audioFound)
                {
                    // The flag without any non-MPEG video gives Analog_Crossbar. Neither flag
                    // leaves Unknown in place.
                    videoType = VFDeviceType.Analog_Crossbar;
                }

                return videoType;
            }
            catch
            {
                // Errors are reported as Unknown, the same value as for an unrecognised device.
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
            // The aspect ratio keeps the cropped area proportional to the source. A zero width
            // makes this double division yield infinity or NaN rather than throw.
            double k = (double)srcHeight / (double)srcWidth;
            // zoom is a percentage, and zoom * srcWidth / 100 is integer arithmetic that
            // truncates. For example, with width 640 and zoom 25, the subtracted part is 160 and
            // the part width is 480. A zoom of 100 gives a width of 0.
            double srcPartWidth = srcWidth - zoom * srcWidth / 100;
            double srcPartHeight = srcPartWidth * k;

            // Halving the leftover margin centres the crop. For example, 640x480 at zoom 25 gives
            // a part of 480x360, so startX is 80 and startY is 60.
            double startX = (double)(srcWidth - srcPartWidth) / 2.0;
            double startY = (double)(srcHeight - srcPartHeight) / 2.0;
            // The shift moves the centred window without changing its size. Nothing clamps it to
            // the source bounds.
            int xIn = (int)(startX + shiftX);
            int yIn = (int)(startY + shiftY);
            // DsRect takes left, top, right and bottom, so the third and fourth values are end
            // coordinates, not a width and height. With no shift, the example gives a rectangle
            // from (80, 60) to (560, 420).
            var rect = new DsRect(xIn, yIn, (int)(srcPartWidth + startX + shiftX), (int)(srcPartHeight + startY + shiftY));
            return rect;
        }
    }
}
