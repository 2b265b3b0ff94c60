using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using DirectShowLib;
using Serilog;

namespace VisioForge.Shared.Helpers
{
    /// <summary>
    /// Helpers for filters, pins and device lists.
    /// </summary>
    public static partial class FilterHelper
    {
        /// <summary>
        /// Releases the monikers of an enumerated device list.
        /// </summary>
        /// <param name="devices">The devices.</param>
        public static void Clear(DsDevice[] devices)
        {
            if (devices == null)
            {
                return;
            }

            foreach (var device in devices)
            {
                device?.Dispose();
            }
        }
    
        /// <summary>
        /// Lists the pins of a filter with the given direction.
        /// </summary>
        private static List<IPin> GetPins(IBaseFilter filter, PinDirection direction)
        {
            var result = new List<IPin>();
            if (filter == null || filter.EnumPins(out IEnumPins pins) != 0 || pins == null)
            {
                return result;
            }

            IPin[] p = new IPin[1];
            while (pins.Next(1, p, IntPtr.Zero) == 0)
            {
                if (p[0] != null && p[0].QueryDirection(out PinDirection dir) == 0 && dir == direction)
                {
                    result.Add(p[0]);
                }
                else
                {
                    Release(p[0]);
                }
            }

            Release(pins);
            return result;
        }

        /// <summary>
        /// Releases a COM reference; managed objects need no release.
        /// </summary>
        private static void Release(object o)
        {
            if (o != null && Marshal.IsComObject(o))
            {
                Marshal.ReleaseComObject(o);
            }
        }

        private static bool IsConnected(IPin pin)
        {
            pin.ConnectedTo(out IPin peer);
            if (peer == null)
            {
                return false;
            }

            Release(peer);
            return true;
        }

        private static List<AMMediaType> GetPinFormats(IPin pin)
        {
            var result = new List<AMMediaType>();
            if (pin.EnumMediaTypes(out IEnumMediaTypes types) != 0 || types == null)
            {
                return result;
            }

            AMMediaType[] mt = new AMMediaType[1];
            while (types.Next(1, mt, IntPtr.Zero) == 0)
            {
                if (mt[0] != null)
                {
                    result.Add(mt[0]);
                }
            }

            Release(types);
            return result;
        }

        private static bool PinHasType(IPin pin, Guid majorType, Guid subType, bool anySubtype)
        {
            foreach (var mt in GetPinFormats(pin))
            {
                if (mt.majorType == majorType && (anySubtype || mt.subType == subType))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Media types offered by all pins of the given direction.
        /// </summary>
        public static void GetFilterFormats(IBaseFilter sourceFilter, PinDirection direction, out List<AMMediaType> mediaTypes)
        {
            mediaTypes = new List<AMMediaType>();
            foreach (var pin in GetPins(sourceFilter, direction))
            {
                mediaTypes.AddRange(GetPinFormats(pin));
                Release(pin);
            }
        }

        public static int GetPinCount(IBaseFilter sourceFilter, PinDirection direction)
        {
            var pins = GetPins(sourceFilter, direction);
            pins.ForEach(Release);
            return pins.Count;
        }

        /// <summary>
        /// First pin of the direction that is not connected, or null.
        /// </summary>
        public static IPin GetFreePin(IBaseFilter filter, PinDirection direction)
        {
            IPin result = null;
            foreach (var pin in GetPins(filter, direction))
            {
                if (result == null && !IsConnected(pin))
                {
                    result = pin;
                }
                else
                {
                    Release(pin);
                }
            }

            return result;
        }

        /// <summary>
        /// The index-th pin (counted from 1) of the direction.
        /// </summary>
        public static bool GetPin(IBaseFilter filter, PinDirection direction, int index, out IPin pin)
        {
            pin = DsFindPin.ByDirection(filter, direction, index - 1);
            return pin != null;
        }

        /// <summary>
        /// First free pin of the direction that offers the major type, or null.
        /// </summary>
        public static IPin GetFreePinWithMediaType(IBaseFilter filter, PinDirection direction, Guid majorType)
        {
            IPin result = null;
            foreach (var pin in GetPins(filter, direction))
            {
                if (result == null && !IsConnected(pin) && PinHasType(pin, majorType, Guid.Empty, true))
                {
                    result = pin;
                }
                else
                {
                    Release(pin);
                }
            }

            return result;
        }

        public static IPin GetFreePinWithMediaType(IBaseFilter filter, PinDirection direction, Guid majorType, ILogger logger)
        {
            var pin = GetFreePinWithMediaType(filter, direction, majorType);
            if (pin == null)
            {
                logger?.Debug("No free " + direction + " pin with media type " + majorType);
            }

            return pin;
        }

        public static IPin GetFreePinByMediaType(IBaseFilter filter, PinDirection direction, Guid majorType)
        {
            return GetFreePinWithMediaType(filter, direction, majorType);
        }

        public static IPin GetPinWithMediaTypeAndSubtype(IBaseFilter filter, PinDirection direction, Guid majorType, Guid subType, bool freePin, bool anySubtype)
        {
            return GetPinWithMediaTypeAndSubtype(filter, direction, new List<Guid> { majorType }, new List<Guid> { subType }, freePin, anySubtype);
        }

        /// <summary>
        /// First pin of the direction offering one of the (major type, subtype) pairs; the lists pair up
        /// by index. With freePin only unconnected pins count.
        /// </summary>
        public static IPin GetPinWithMediaTypeAndSubtype(IBaseFilter filter, PinDirection direction, List<Guid> mediaTypes, List<Guid> subTypes, bool freePin, bool anySubtype)
        {
            if (filter == null || mediaTypes.Count == 0 || mediaTypes.Count != subTypes.Count)
            {
                return null;
            }

            IPin result = null;
            foreach (var pin in GetPins(filter, direction))
            {
                bool match = false;
                if (result == null && (!freePin || !IsConnected(pin)))
                {
                    for (int i = 0; i < mediaTypes.Count && !match; i++)
                    {
                        match = PinHasType(pin, mediaTypes[i], subTypes[i], anySubtype);
                    }
                }

                if (match)
                {
                    result = pin;
                }
                else
                {
                    Release(pin);
                }
            }

            return result;
        }

        /// <summary>
        /// The capture device's first output pin.
        /// </summary>
        public static IPin GetVideoCaptureDeviceOutputPin(IBaseFilter filter)
        {
            return DsFindPin.ByDirection(filter, PinDirection.Output, 0);
        }

        /// <summary>
        /// Whether a pin of the filter is connected: its input pins only, or pins of both directions.
        /// </summary>
        public static bool IsFilterConnected(IBaseFilter filter, bool anyDirection)
        {
            var pins = GetPins(filter, PinDirection.Input);
            if (anyDirection)
            {
                pins.AddRange(GetPins(filter, PinDirection.Output));
            }

            bool connected = false;
            foreach (var pin in pins)
            {
                connected = connected || IsConnected(pin);
                Release(pin);
            }

            return connected;
        }

        public static void CountFilterPins(IBaseFilter filter, out int inPins, out int outPins)
        {
            inPins = GetPinCount(filter, PinDirection.Input);
            outPins = GetPinCount(filter, PinDirection.Output);
        }
}
}
