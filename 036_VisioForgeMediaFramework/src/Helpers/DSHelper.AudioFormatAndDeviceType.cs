/*
 * Helpers for DirectShow capture pins and filters. ApplyAudioFormat chooses a media type on an
 * audio output pin, either the one whose description equals the format string or the one with the
 * highest bits per sample and channels. It sets that type through IAMStreamConfig and, for a
 * positive latency, suggests an allocator buffer size through IAMBufferNegotiation.
 * DetectVideoCaptureDeviceType classifies a capture filter first by markers in its name, then by
 * scanning its pins' names and media types. GetZoomPos builds a centered, shifted crop rectangle
 * for a zoom percentage, and ReleaseFilterInfo drops the graph reference held in a FilterInfo.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using DirectShowLib;
using VisioForge.Types;

namespace VisioForge.MediaFramework.Helpers
{
    public static partial class DSHelper
    {
        /// <summary>
        /// Apply the audio output pin format.
        /// </summary>
        /// <param name="outputPin">Audio capture output pin.</param>
        /// <param name="format">Format string.</param>
        /// <param name="useBestFormat">Use best audio format from exists.</param>
        /// <param name="latency">Latency</param>
        /// <returns>Error code.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int ApplyAudioFormat(IPin outputPin, string format, bool useBestFormat, int latency)
        {
            // With no named format and no best-format request there is nothing to apply, so 0 is
            // returned and the pin is left untouched.
            if (!useBestFormat && string.IsNullOrEmpty(format))
            {
                return 0;
            }

            // mediaTypes stays null when the pin does not expose IAMStreamConfig, and that null
            // later also skips the latency step.
            VFEnumMediaType mediaTypes = null;
            int avgBytesPerSec = 0;
            int result = 0;

            IAMStreamConfig iAMStreamConfig = outputPin as IAMStreamConfig;
            if (iAMStreamConfig != null)
            {
                mediaTypes = new VFEnumMediaType(outputPin);
                WaveFormatEx waveFormatEx;

                if (useBestFormat)
                {
                    int bestBitsPerSample = 0;
                    int bestChannels = 0;
                    int bestAvgBytesPerSec = 0;
                    int bestIndex = 0;

                    for (int i = 0; i < mediaTypes.Count; i++)
                    {
                        waveFormatEx = (WaveFormatEx)Marshal.PtrToStructure(mediaTypes.Items(i).formatPtr, typeof(WaveFormatEx));
                        // A format replaces the current best only if it is at least as good in
                        // both bits per sample and channels. Because the test uses <=, a later tie
                        // wins. Example: after 16-bit stereo, a 24-bit mono entry fails the
                        // channel test (1 < 2), so 16-bit stereo is kept.
                        if (bestBitsPerSample <= waveFormatEx.wBitsPerSample && bestChannels <= waveFormatEx.nChannels)
                        {
                            bestBitsPerSample = waveFormatEx.wBitsPerSample;
                            bestChannels = waveFormatEx.nChannels;
                            bestAvgBytesPerSec = waveFormatEx.nAvgBytesPerSec;
                            bestIndex = i;
                        }
                    }

                    // A failed SetFormat only records error 47. The method continues so the chosen
                    // format's byte rate can still size the buffer.
                    if (iAMStreamConfig.SetFormat(mediaTypes.Items(bestIndex)) != 0)
                    {
                        result = 47;
                    }

                    avgBytesPerSec = bestAvgBytesPerSec;
                }
                else
                {
                    // The descriptions are added in enumeration order, so a position in this list
                    // is also the index passed to Items. IndexOf needs an exact, case-sensitive
                    // match, and with duplicate descriptions the first one wins.
                    List<string> mediaTypeNames = new List<string>();
                    for (int i = 0; i < mediaTypes.Count; i++)
                    {
                        mediaTypeNames.Add(GetMediaDescription(mediaTypes, i));
                    }

                    int index = mediaTypeNames.IndexOf(format);
                    if (index == -1)
                    {
                        // An unknown format string returns 48 at once, so neither SetFormat nor
                        // the latency step runs.
                        return 48;
                    }

                    if (iAMStreamConfig.SetFormat(mediaTypes.Items(index)) != 0)
                    {
                        // Here a SetFormat failure is reported as 48, the same code as an
                        // unmatched format, and processing continues.
                        result = 48;
                    }

                    waveFormatEx = (WaveFormatEx)Marshal.PtrToStructure(mediaTypes.Items(index).formatPtr, typeof(WaveFormatEx));
                    avgBytesPerSec = waveFormatEx.nAvgBytesPerSec;
                }
            }

            // Latency is taken in milliseconds; zero or a negative value means no buffer
            // suggestion is made.
            if (latency <= 0 || mediaTypes == null)
            {
                return result;
            }

            try
            {
                IAMBufferNegotiation iAMBufferNegotiation = outputPin as IAMBufferNegotiation;
                if (iAMBufferNegotiation != null)
                {
                    AllocatorProperties allocatorProperties = new AllocatorProperties();
                    allocatorProperties.cBuffers = -1;
                    // The buffer size is the byte rate times the latency in seconds. Example:
                    // 176400 bytes/s at 100 ms gives 17640 bytes. The -1 values in the other
                    // fields leave buffer count, alignment and prefix to the allocator.
                    allocatorProperties.cbBuffer = (int)(avgBytesPerSec * (latency / 1000d));
                    allocatorProperties.cbAlign = -1;
                    allocatorProperties.cbPrefix = -1;
                    iAMBufferNegotiation.SuggestAllocatorProperties(allocatorProperties);
                }

                mediaTypes.Clear();
            }
            catch (Exception ex)
            {
                // Errors from negotiation are logged when a logger exists and are otherwise
                // swallowed, and the format step's result is still returned.
                if (logger != null)
                {
                    logger.Error(ex.Message, ex);
                }
            }

            return result;
        }

        /// <summary>
        /// Tries to detect the type of the capture device from a given deviceName
        /// and reference to IBaseFilter or null.
        /// </summary>
        /// <param name="videoIn">Video capture filter (can be null)</param>
        /// <param name="deviceName">Name of the device</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static VFDeviceType DetectVideoCaptureDeviceType(IBaseFilter videoIn, string deviceName)
        {
            if (string.IsNullOrEmpty(deviceName))
            {
                return VFDeviceType.Auto;
            }

            VFDeviceType result = VFDeviceType.Auto;

            try
            {
                // These name markers are compared case-insensitively, and a match decides the type
                // without looking at any pins.
                if (deviceName.IndexOf("(DV/MPEG/Tape Device)", StringComparison.InvariantCultureIgnoreCase) != -1)
                {
                    return VFDeviceType.DVMPEGDeviceType;
                }

                if (deviceName.IndexOf("(DV)", StringComparison.InvariantCultureIgnoreCase) != -1)
                {
                    return VFDeviceType.DVDeviceType;
                }

                bool hasVideo = false;
                bool hasMpeg = false;
                VFPinList vFPinList = new VFPinList(videoIn);

                // First pass: any MPEG-1 or MPEG-2 subtype offered on any output pin marks the
                // device as MPEG, and the scan stops at the first hit.
                for (int i = 0; i < vFPinList.Count(); i++)
                {
                    if (vFPinList.PinInfo(i).dir != PinDirection.Output)
                    {
                        continue;
                    }

                    VFEnumMediaType enumMediaType = new VFEnumMediaType();
                    enumMediaType.Assign(vFPinList[i]);

                    for (int j = 0; j < enumMediaType.Count; j++)
                    {
                        Guid subType = enumMediaType.Items(j).subType;
                        if (subType == MediaSubType.Mpeg2TransportStride || subType == MediaSubType.Mpeg2Program || subType == MediaSubType.Mpeg2Transport || subType == MediaSubType.Mpeg2Video || subType == MediaSubType.Mpeg2Data
                            || subType == MediaSubType.MPEG1Payload || subType == MediaSubType.MPEG1Packet || subType == MediaSubType.MPEG1System || subType == MediaSubType.MPEG1Video)
                        {
                            hasMpeg = true;
                            break;
                        }
                    }

                    enumMediaType.Clear();

                    if (hasMpeg)
                    {
                        break;
                    }
                }

                for (int i = 0; i < vFPinList.Count(); i++)
                {
                    // Second pass: a pin of either direction whose name contains "656" also counts
                    // as MPEG.
                    if (vFPinList.PinInfo(i).name.IndexOf("656", StringComparison.InvariantCultureIgnoreCase) != -1)
                    {
                        hasMpeg = true;
                        break;
                    }
                }

                // Third pass: an output pin offering a video major type counts as video. MPEG
                // subtypes are skipped here, so a pin that offers only MPEG does not also count as
                // video.
                for (int i = 0; i < vFPinList.Count(); i++)
                {
                    if (vFPinList.PinInfo(i).dir != PinDirection.Output)
                    {
                        continue;
                    }

                    VFEnumMediaType enumMediaType = new VFEnumMediaType();
                    enumMediaType.Assign(vFPinList[i]);

                    for (int j = 0; j < enumMediaType.Count; j++)
                    {
                        Guid subType = enumMediaType.Items(j).subType;
                        if (subType == MediaSubType.Mpeg2TransportStride || subType == MediaSubType.Mpeg2Program || subType == MediaSubType.Mpeg2Transport || subType == MediaSubType.Mpeg2Video || subType == MediaSubType.Mpeg2Data
                            || subType == MediaSubType.MPEG1Payload || subType == MediaSubType.MPEG1Packet || subType == MediaSubType.MPEG1System || subType == MediaSubType.MPEG1Video)
                        {
                            continue;
                        }

                        if (enumMediaType.Items(j).majorType == MediaType.Video)
                        {
                            hasVideo = true;
                            break;
                        }
                    }

                    enumMediaType.Clear();

                    if (hasVideo)
                    {
                        break;
                    }
                }

                vFPinList.Clear();

                // Both flags give Hybrid, video alone gives Wdm, MPEG alone gives MPEG, and
                // neither leaves Auto.
                if (hasVideo && hasMpeg)
                {
                    result = VFDeviceType.HybridDeviceType;
                }
                else if (hasVideo)
                {
                    result = VFDeviceType.WdmDeviceType;
                }
                else if (hasMpeg)
                {
                    result = VFDeviceType.MPEGDeviceType;
                }
            }
            catch
            {
                // Any failure while enumerating pins or media types falls back to Auto instead of
                // propagating.
                result = VFDeviceType.Auto;
            }

            return result;
        }

        /// <summary>
        /// Gets the zoomed position.
        /// </summary>
        /// <param name="srcWidth">Width of the SRC.</param>
        /// <param name="srcHeight">Height of the SRC.</param>
        /// <param name="shiftX">The shift X.</param>
        /// <param name="shiftY">The shift Y.</param>
        /// <param name="zoom">The zoom.</param>
        /// <returns>Zoomed rectangle.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DsRect GetZoomPos(int srcWidth, int srcHeight, int shiftX, int shiftY, int zoom)
        {
            // The height-to-width ratio keeps the crop at the source's aspect ratio.
            double ratio = srcHeight / (double)srcWidth;
            // zoom is a percentage of the width to remove, computed with integer division.
            // Example: 640x480 at zoom 25 gives width 480 and height 360, left 80 and top 60. With
            // shift (10, 0) the result is (90, 60, 570, 420).
            double width = (double)(srcWidth - zoom * srcWidth / 100);
            double height = width * ratio;
            double left = (srcWidth - width) / 2.0;
            double top = (srcHeight - height) / 2.0;

            int x = (int)(left + shiftX);
            int y = (int)(top + shiftY);
            // Right and bottom are absolute coordinates, the far edges of the crop, not a width
            // and height.
            int right = (int)(width + left + shiftX);
            int bottom = (int)(height + top + shiftY);
            return new DsRect(x, y, right, bottom);
        }

        /// <summary>
        /// Releases the FilterInfo.
        /// </summary>
        /// <param name="fi">The FilterInfo.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ReleaseFilterInfo(ref FilterInfo fi)
        {
            // pGraph carries a COM reference to the filter graph. It is released and set to null
            // so that calling this again does nothing.
            if (fi.pGraph != null)
            {
                Marshal.ReleaseComObject(fi.pGraph);
                fi.pGraph = null;
            }
        }
    
        /// <summary>
        /// Returns the description of media type i. ApplyAudioFormat compares its format argument
        /// against these strings, so their wording decides what counts as a match.
        /// </summary>
        public static string GetMediaDescription(VisioForge.MediaFramework.Helpers.VFEnumMediaType mediaTypes, int i)
        {
            return mediaTypes.MediaDescription(i);
        }
}
}
