namespace VisioForge.MediaFramework.Helpers
{
    using System;

    using DirectShowLib;

    using VisioForge.Shared.MFP;

    /// <summary>
    /// The filter a pin leads to and the unregistered-version mark the media player (020) calls.
    /// </summary>
    public static partial class DSHelper
    {
        /// <summary>
        /// The filter on the other side of the first connected pin of the given direction (null when
        /// none); the caller releases it.
        /// </summary>
        public static void FilterConnectedTo(IBaseFilter filter, PinDirection direction, out IBaseFilter connectedFilter)
        {
            connectedFilter = null;
            var pins = new VFPinList(filter);
            for (int i = 0; i < pins.Count() && connectedFilter == null; i++)
            {
                if (pins.PinInfo(i).dir == direction && pins[i].ConnectedTo(out IPin other) == 0 && other != null)
                {
                    other.QueryPinInfo(out PinInfo info);
                    connectedFilter = info.filter;
                }
            }
        }

        /// <summary>
        /// Draws the unregistered-version mark (<see cref="SharedResources.TVMatrix"/>, width x height
        /// RGB24) at the top left of an RGB24 frame.
        /// </summary>
        public static void DrawUncImage(IFilterGraph2 filterGraph, int width, int height, IntPtr frame, int frameWidth, int frameHeight)
        {
            MFP.Draw_RGB24OnRGB24S(SharedResources.TVMatrix(), width, height, ImageHelper.GetStrideRGB24(width), frame, frameWidth, frameHeight, ImageHelper.GetStrideRGB24(frameWidth), 0, 0);
        }
    }
}
