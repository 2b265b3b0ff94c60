namespace VisioForge.MediaFramework
{
    using System;
    using System.Collections.Generic;

    using DirectShowLib;

    using Serilog;

    using VisioForge.MediaFramework.Helpers;
    using VisioForge.Types;

    /// <summary>
    /// Pin helpers the capture core (032) calls besides: the media type test with the subtype switch, and the
    /// video formats an output pin offers.
    /// </summary>
    public static partial class PinHelper
    {
        /// <summary>
        /// Whether the pin offers the major type (and, with <paramref name="checkSubType"/>, the subtype too).
        /// </summary>
        public static bool PinHaveThisType(IPin pin, Guid majorType, Guid subType, bool checkSubType)
        {
            return DSHelper.PinHaveThisType(pin, majorType, subType, checkSubType);
        }

        /// <summary>
        /// The video formats the output pin offers (for video; empty for another media type or on an error,
        /// which is logged).
        /// </summary>
        public static void GetVideoFilterOutputFormats(IPin pin, Guid mediaType, out List<VFVideoCaptureFormat> formats, ILogger logger)
        {
            formats = new List<VFVideoCaptureFormat>();
            if (pin == null || mediaType != MediaType.Video)
            {
                return;
            }

            try
            {
                var names = new List<string>();
                var rates = new List<string>();
                new MediaFormatsEnumerator().GetVideoFormatsAndFrameRates(pin, ref names, ref formats, ref rates);
            }
            catch (Exception ex)
            {
                logger?.Error("Unable to read video formats: " + ex.Message);
            }
        }

        /// <summary>
        /// Show debug information about pin (as the DirectShow helper's copy does: the pin's information is read
        /// and let go).
        /// </summary>
        public static void DebugPinInfo(IPin pin)
        {
            try
            {
                if (pin == null || pin.QueryPinInfo(out PinInfo info) != 0)
                {
                    return;
                }

                DsUtils.FreePinInfo(ref info);
            }
            catch
            {
            }
        }
    }
}
