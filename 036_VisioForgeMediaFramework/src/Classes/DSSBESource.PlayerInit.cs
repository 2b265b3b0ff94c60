namespace VisioForge.MediaFramework.Classes
{
    using System;
    using System.Runtime.InteropServices;

    using DirectShowLib;
    using DirectShowLib.SBE;

    using VisioForge.MediaFramework.Interfaces;

    /// <summary>
    /// The time-shift source as the player core (032) builds it: in the player's own graph, with a video decoder
    /// after it, and a seek in milliseconds.
    /// </summary>
    public partial class DSSBESource
    {
        /// <summary>Adds a video decoder after the source's video output (Init).</summary>
        public bool UseVideoDecoder { get; set; }

        /// <summary>The decoder Init added, when <see cref="UseVideoDecoder"/> is on.</summary>
        public DSSimpleBaseFilter VideoDecoder { get; private set; }

        /// <summary>
        /// Opens the recording <paramref name="filename"/> in <paramref name="filterGraph"/> (the caller's graph,
        /// which the caller runs and releases) and, with <see cref="UseVideoDecoder"/>, connects the decoder named
        /// <paramref name="videoDecoderName"/> (the system's DTV decoder when null) to its video output. Returns 0
        /// or the failing HRESULT.
        /// </summary>
        public int Init(string filename, IStreamBufferSink sink, string regKeyName, string videoDecoderName, IFilterGraph2 filterGraph, IMediaControl mediaControl)
        {
            this.mediaControl = mediaControl;
            this.mediaSeeking = filterGraph as IMediaSeeking;

            if (filterGraph == null || !this.InitCLSID(filterGraph, StreamBufferSource))
            {
                return -1;
            }

            int hr = (this.Filter as IFileSourceFilter)?.Load(filename, null) ?? -1;
            if (hr < 0)
            {
                this.Logger?.Error("Unable to open timeshift file " + filename);
                return hr;
            }

            if (!this.UseVideoDecoder)
            {
                return 0;
            }

            DSSimpleBaseFilter decoder;
            bool added;
            if (videoDecoderName == null)
            {
                var filter = new DSBaseFilter(this.Logger);
                added = filter.InitCLSID(filterGraph, DSFilterInitInfoConsts.MSWin7DTVVideoDecoder);
                decoder = filter;
            }
            else
            {
                var filter = new DSCatFilter(this.Logger) { FilterCategory = FilterCategory.LegacyAmFilterCategory, Name = videoDecoderName };
                added = filter.Init(filterGraph);
                decoder = filter;
            }

            if (!added)
            {
                this.Logger?.Error("Unable to add timeshift video decoder.");
                return -1;
            }

            this.VideoDecoder = decoder;
            var output = VisioForge.Shared.Helpers.FilterHelper.GetFreePinWithMediaType(this.Filter, PinDirection.Output, MediaType.Video);
            var input = VisioForge.Shared.Helpers.FilterHelper.GetFreePin(decoder.Filter, PinDirection.Input);
            hr = output != null && input != null ? filterGraph.Connect(output, input) : -1;
            if (hr < 0)
            {
                this.Logger?.Error("Unable to connect timeshift video decoder.");
            }

            VisioForge.Shared.ComHelper.ReleaseComObject(output);
            VisioForge.Shared.ComHelper.ReleaseComObject(input);
            return hr < 0 ? hr : 0;
        }

        /// <summary>Seeks to <paramref name="positionMs"/> milliseconds.</summary>
        public bool Position_Set(long positionMs)
        {
            return this.mediaSeeking != null && this.mediaSeeking.SetPositions(positionMs * 10000, AMSeekingSeekingFlags.AbsolutePositioning, 0, AMSeekingSeekingFlags.NoPositioning) >= 0;
        }
    }
}
