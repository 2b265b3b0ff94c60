// The DSHelper members the player's Slave pieces (032) call and this copy lacked: the pin and connection checks
// forward to 037's FilterHelper, which holds them; the indexed video pin and the splitter lookup are written from
// their callers.
using System;
using DirectShowLib;
using VisioForge.Shared.Helpers;

namespace VisioForge.MediaFramework.Helpers
{
    public static partial class DSHelper
    {
        public static bool IsFilterConnected(IBaseFilter filter, bool anyDirection) => FilterHelper.IsFilterConnected(filter, anyDirection);

        public static void CountFilterPins(IBaseFilter filter, out int inPins, out int outPins) => FilterHelper.CountFilterPins(filter, out inPins, out outPins);

        public static IPin GetFreePinByMediaType(IBaseFilter filter, PinDirection direction, Guid majorType) => FilterHelper.GetFreePinByMediaType(filter, direction, majorType);

        public static IPin GetPinWithMediaTypeAndSubtype(IBaseFilter filter, PinDirection direction, Guid majorType, Guid subType, bool freePin, bool anySubtype)
            => FilterHelper.GetPinWithMediaTypeAndSubtype(filter, direction, majorType, subType, freePin, anySubtype);

        /// <summary>
        /// The filter's video output pin number <paramref name="index"/> (0 the first), for a source with several
        /// video streams; false when it has fewer.
        /// </summary>
        public static bool GetFilterVideoOutputPin(IBaseFilter filter, out IPin outputPin, int index)
        {
            outputPin = null;
            VFPinList pinList = new VFPinList(filter);
            for (int i = 0, found = 0; i < pinList.Count(); i++)
            {
                if (pinList.PinInfo(i).dir == PinDirection.Output && PinHaveThisType(pinList[i], MediaType.Video) && found++ == index)
                {
                    outputPin = pinList[i];
                    pinList.Used[i] = true;
                    break;
                }
            }

            pinList.Clear();
            return outputPin != null;
        }

        /// <summary>
        /// Adds the filter named <paramref name="name"/>: a class identifier in braces, or a filter's name in
        /// <paramref name="category"/>; null when it can't be added.
        /// </summary>
        public static IBaseFilter AddFilterByCLSIDOrName(IFilterGraph2 graph, Guid category, string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return null;
            }

            return name.Trim().StartsWith("{")
                ? FilterGraphTools.AddFilterFromClsid(graph, new Guid(name.Trim()), name)
                : FilterGraphTools.AddFilterByName(graph, category, name);
        }
    }
}
