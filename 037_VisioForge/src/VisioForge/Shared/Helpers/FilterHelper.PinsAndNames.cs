using System;
using DirectShowLib;

namespace VisioForge.Shared.Helpers
{
    /// <summary>
    /// Filter helpers the player core (032) calls: a filter's video output by stream index, a free pin by media
    /// subtype, and a filter's name in its graph.
    /// </summary>
    public static partial class FilterHelper
    {
        /// <summary>The output pin of the <paramref name="index"/>-th video stream (0 is the first); false when there is none.</summary>
        public static bool GetFilterVideoOutputPin(IBaseFilter filter, out IPin pin, int index)
        {
            pin = null;
            int found = 0;
            foreach (var candidate in GetPins(filter, PinDirection.Output))
            {
                if (pin == null && PinHasType(candidate, MediaType.Video, Guid.Empty, true) && found++ == index)
                {
                    pin = candidate;
                }
                else
                {
                    Release(candidate);
                }
            }

            return pin != null;
        }

        public static bool GetFilterVideoOutputPin(IBaseFilter filter, out IPin pin)
        {
            return GetFilterVideoOutputPin(filter, out pin, 0);
        }

        /// <summary>First free pin of the direction that offers a type of the subtype, or null.</summary>
        public static IPin GetFreePinWithMediaSubType(IBaseFilter filter, PinDirection direction, Guid subType)
        {
            IPin result = null;
            foreach (var pin in GetPins(filter, direction))
            {
                if (result == null && !IsConnected(pin) && GetPinFormats(pin).Exists(mt => mt.subType == subType))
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

        /// <summary>The filter's name in its graph; empty when it has none.</summary>
        public static string GetName(IBaseFilter filter)
        {
            if (filter == null || filter.QueryFilterInfo(out FilterInfo info) != 0)
            {
                return string.Empty;
            }

            Release(info.pGraph);
            return info.achName ?? string.Empty;
        }
    }
}
