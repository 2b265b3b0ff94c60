/*
 * Decides how much setup a capture source gets in the simple initialization path, and supplies
 * static probes that scan a DirectShow filter's pins for particular media types. InitDeviceSimple
 * stops early when a profile already configured the source, otherwise clears DVAvailable and
 * branches on DeviceType; only the VCR branch touches the graph, through InitDevice. The Has*
 * helpers only report whether a matching pin exists, while the Get* helpers return the first
 * matching pin, flag it in the pin list's Used array and then call Clear on the list. Every scan
 * walks pins in list order and, within each pin, media types in order, stopping at the first
 * match.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

using DirectShowLib;

using VisioForge.MediaFramework.Helpers;
using VisioForge.Types;

namespace VisioForge.MediaFramework.Classes
{
    public partial class DSVideoCaptureSource : IDisposable
    {
        /// <summary>
        /// Every path returns true, so the result never signals failure; the work lies in the
        /// DVAvailable flag and, for VCR sources, the call to InitDevice.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool InitDeviceSimple(IFilterGraph2 filterGraph, IMediaControl mediaControl)
        {
            // A source already set up from a profile keeps its state untouched, including
            // DVAvailable.
            if (ConfiguredUsingProfile)
                return true;

            // Reset first, so DVAvailable ends up true only when the DV branch below is reached.
            DVAvailable = false;

            if (DeviceType == VFDeviceType.VCR)
            {
                // The transport interface that InitDevice hands back through the out parameter is
                // not used afterwards.
                IAMExtTransport tr;
                InitDevice(filterGraph, false, out tr);
                return true;
            }

            if (DeviceType == VFDeviceType.DV)
            {
                // DV sources only get the availability flag here and return before any graph work.
                DVAvailable = true;
                return true;
            }

            // An AVCHD source in direct-capture mode with the MPEG2_TS_LIVE555 format, during
            // video capture, needs no further setup in this path.
            if (DeviceType == VFDeviceType.AVCHD && DirectCapture &&
                DirectCaptureFormat == VFDirectCaptureFormat.MPEG2_TS_LIVE555 && VideoCaptureMode)
            {
                return true;
            }

            if (DeviceType == VFDeviceType.DV)
            {
                RenderPreview(filterGraph, mediaControl);
            }

            return true;
        }

        /// <summary>
        /// Scans every media type of every pin and returns true at the first video type whose
        /// subtype is one of the 13 listed. MJPG is accepted here but not by GetSupportedVideoPin,
        /// so a filter that offers only MJPG passes this check yet makes GetSupportedVideoPin
        /// return null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool HasSupportedVideoOutput(IBaseFilter filter)
        {
            VFPinList pins;
            VFEnumMediaType mediaTypes;
            int typeIndex;
            int pinIndex;

            pins = new VFPinList(filter);
            pinIndex = 0;
            while (pinIndex < pins.Count())
            {
                mediaTypes = new VFEnumMediaType(pins[pinIndex]);
                typeIndex = 0;
                while (typeIndex < mediaTypes.Count)
                {
                    if (mediaTypes.Items(typeIndex).majorType == MediaType.Video)
                    {
                        if ((mediaTypes.Items(typeIndex).subType == MediaSubType.MJPG) ||
                            (mediaTypes.Items(typeIndex).subType == MediaSubType.YUY2) ||
                            (mediaTypes.Items(typeIndex).subType == MediaSubType.YUYV) ||
                            (mediaTypes.Items(typeIndex).subType == MediaSubType.YV12) ||
                            (mediaTypes.Items(typeIndex).subType == MediaSubType.I420) ||
                            (mediaTypes.Items(typeIndex).subType == MediaSubType.Y41P) ||
                            (mediaTypes.Items(typeIndex).subType == MediaSubType.YVYU) ||
                            (mediaTypes.Items(typeIndex).subType == MediaSubType.RGB24) ||
                            (mediaTypes.Items(typeIndex).subType == MediaSubType.RGB555) ||
                            (mediaTypes.Items(typeIndex).subType == MediaSubType.RGB565) ||
                            (mediaTypes.Items(typeIndex).subType == MediaSubType.RGB32) ||
                            (mediaTypes.Items(typeIndex).subType == MediaSubType.YVU9) ||
                            (mediaTypes.Items(typeIndex).subType == MediaSubType.NV12))
                        {
                            // The list is cleared on both the early-match return and the no-match
                            // return.
                            pins.Clear();
                            return true;
                        }
                    }

                    typeIndex++;
                }

                pinIndex++;
            }

            pins.Clear();
            return false;
        }

        /// <summary>
        /// Asks FilterHelper for an output pin with major type Stream and subtype Mpeg2Transport;
        /// the answer is only whether one exists.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool HasMpeg2TransportOutput(IBaseFilter filter)
        {
            List<Guid> mediaTypes, subTypes;
            IPin pin;

            mediaTypes = new List<Guid>();
            mediaTypes.Add(MediaType.Stream);
            subTypes = new List<Guid>();
            subTypes.Add(MediaSubType.Mpeg2Transport);
            pin = VisioForge.Shared.Helpers.FilterHelper.GetPinWithMediaTypeAndSubtype(filter, PinDirection.Output, mediaTypes, subTypes, false, false);
            if (pin == null)
                return false;

            // The found pin is released straight away, because the caller receives a bool and
            // never a pin.
            Marshal.ReleaseComObject(pin);

            return true;
        }

        /// <summary>
        /// Same probe as HasMpeg2TransportOutput, but for an output pin with major type Video and
        /// subtype H264.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool HasH264Output(IBaseFilter filter)
        {
            List<Guid> mediaTypes, subTypes;
            IPin pin;

            mediaTypes = new List<Guid>();
            mediaTypes.Add(MediaType.Video);

            subTypes = new List<Guid>();
            subTypes.Add(MediaSubType.H264);

            pin = VisioForge.Shared.Helpers.FilterHelper.GetPinWithMediaTypeAndSubtype(filter, PinDirection.Output, mediaTypes, subTypes, false, false);
            if (pin == null)
                return false;

            Marshal.ReleaseComObject(pin);

            return true;
        }

        /// <summary>
        /// Returns the first pin offering a video type with one of 12 uncompressed subtypes (the
        /// list in HasSupportedVideoOutput minus MJPG), or null when no pin qualifies.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static IPin GetSupportedVideoPin(IBaseFilter filter)
        {
            VFPinList pins;
            bool found;
            IPin result;
            int pinIndex;
            VFEnumMediaType mediaTypes;
            int typeIndex;

            pins = new VFPinList(filter);
            found = false;
            result = null;
            pinIndex = 0;
            while (pinIndex < pins.Count())
            {
                mediaTypes = new VFEnumMediaType(pins[pinIndex]);
                typeIndex = 0;
                while (typeIndex < mediaTypes.Count)
                {
                    if (mediaTypes.Items(typeIndex).majorType == MediaType.Video)
                    {
                        if ((mediaTypes.Items(typeIndex).subType == MediaSubType.RGB24) ||
                            (mediaTypes.Items(typeIndex).subType == MediaSubType.RGB555) ||
                            (mediaTypes.Items(typeIndex).subType == MediaSubType.RGB565) ||
                            (mediaTypes.Items(typeIndex).subType == MediaSubType.RGB32) ||
                            (mediaTypes.Items(typeIndex).subType == MediaSubType.YUY2) ||
                            (mediaTypes.Items(typeIndex).subType == MediaSubType.YUYV) ||
                            (mediaTypes.Items(typeIndex).subType == MediaSubType.YV12) ||
                            (mediaTypes.Items(typeIndex).subType == MediaSubType.I420) ||
                            (mediaTypes.Items(typeIndex).subType == MediaSubType.Y41P) ||
                            (mediaTypes.Items(typeIndex).subType == MediaSubType.YVYU) ||
                            (mediaTypes.Items(typeIndex).subType == MediaSubType.YVU9) ||
                            (mediaTypes.Items(typeIndex).subType == MediaSubType.NV12))
                        {
                            // The pin is flagged in Used before the Clear call below, and that
                            // order is kept in all three Get* scans.
                            result = (IPin)pins[pinIndex];
                            pins.Used[pinIndex] = true;
                            found = true;
                            // This break leaves only the media-type loop; the found flag is what
                            // stops the pin loop.
                            break;
                        }
                    }

                    typeIndex++;
                }

                if (found)
                    break;

                pinIndex++;
            }

            pins.Clear();

            return result;
        }

        /// <summary>
        /// Same scan shape as GetSupportedVideoPin, matching a Stream major type with the
        /// Mpeg2Transport subtype. Unlike HasMpeg2TransportOutput, it passes no pin direction, so
        /// any pin in the list whose media types match is returned.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static IPin GetMpeg2TransportPin(IBaseFilter filter)
        {
            VFPinList pins;
            bool found;
            IPin result;
            int pinIndex;
            VFEnumMediaType mediaTypes;
            int typeIndex;

            pins = new VFPinList(filter);
            found = false;
            result = null;
            pinIndex = 0;
            while (pinIndex < pins.Count())
            {
                mediaTypes = new VFEnumMediaType(pins[pinIndex]);
                typeIndex = 0;
                while (typeIndex < mediaTypes.Count)
                {
                    if (mediaTypes.Items(typeIndex).majorType == MediaType.Stream)
                    {
                        if (mediaTypes.Items(typeIndex).subType == MediaSubType.Mpeg2Transport)
                        {
                            result = pins[pinIndex];
                            pins.Used[pinIndex] = true;
                            found = true;
                            break;
                        }
                    }

                    typeIndex++;
                }

                if (found)
                    break;

                pinIndex++;
            }

            pins.Clear();

            return result;
        }

        /// <summary>
        /// Returns the first pin offering an Audio major type with the PCM subtype, or null when
        /// none does. If the first pin lists only video types and the second lists PCM audio, the
        /// loop moves past pin 0 and returns pin 1.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static IPin GetPcmAudioPin(IBaseFilter filter)
        {
            VFPinList pins;
            bool found;
            IPin result;
            int pinIndex;
            int typeIndex;
            VFEnumMediaType mediaTypes;

            pins = new VFPinList(filter);
            found = false;
            result = null;
            pinIndex = 0;
            while (pinIndex < pins.Count())
            {
                mediaTypes = new VFEnumMediaType((IPin)pins[pinIndex]);
                typeIndex = 0;
                while (typeIndex < mediaTypes.Count)
                {
                    if (mediaTypes.Items(typeIndex).majorType == MediaType.Audio)
                    {
                        if (mediaTypes.Items(typeIndex).subType == MediaSubType.PCM)
                        {
                            result = (IPin)pins[pinIndex];
                            pins.Used[pinIndex] = true;
                            found = true;
                            break;
                        }
                    }

                    typeIndex++;
                }

                if (found)
                    break;

                pinIndex++;
            }

            // Clear runs whether or not a pin was found; when nothing matched, result is still
            // null.
            pins.Clear();

            return result;
        }
    }
}
