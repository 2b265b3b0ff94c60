/*
 * Wraps a DirectShow legacy FFMPEG encoder filter and feeds it output settings held in plain
 * properties. Init creates the filter in the given graph, InitIntf then obtains the encoder's
 * settings interface into FilterA, and Update copies the properties into one settings struct and
 * hands it to that interface. Update and ChangeFilename do nothing to the filter until InitIntf
 * has succeeded. Clear, also run by Dispose, releases the interface and resets IntfAvailable.
 */
namespace VisioForge.MediaFramework.Classes
{
    using System.Collections.Generic;
    using System.Runtime.InteropServices;

    using VisioForge.MediaFramework.Interfaces;
    using VisioForge.MediaFramework.Classes;
    using DirectShowLib;
    using Serilog;
    using VisioForge.Types;

    /// <summary>
    /// Direct Show FFMPEG encoder.
    /// </summary>
    public class DSFFMPEGLegacyEncoder : DSBaseFilter, IVFAVEncoder
    {
        public bool AudioAvailable { get; set; }

        public int AudioBitrate { get; set; }

        public int AudioChannels { get; set; }

        public int AudioSampleRate { get; set; }

        public string Filename { get; set; }

        // interface
        public bool IntfAvailable { get; private set; }

        public int VideoBitrate { get; set; }

        public int VideoWidth { get; set; }

        public int VideoHeight { get; set; }

        public int AspectRatioW { get; set; }

        public int AspectRatioH { get; set; }

        public int VideoMaxRate { get; set; }

        public int VideoMinRate { get; set; }

        public int VideoBufferSize { get; set; }

        public bool Interlace { get; set; }

        public VFFFMPEGDLLTVSystem TVSystem { get; set; }

        public FFMPEGOutputFormat OutputFormat { get; set; }

        /// <summary>
        /// Makes repeated Dispose calls run Clear only once.
        /// </summary>
        private bool disposed;

        /// <summary>
        /// Initializes a new instance of the <see cref="DSFFMPEGLegacyEncoder"/> class.
        /// </summary>
        /// <param name="logger">Logger.</param>
        public DSFFMPEGLegacyEncoder(ILogger logger)
            : base(logger)
        {
            Name = "DS FFMPEG Encoder";
        }

        /// <summary>
        /// Dispose the filter.
        /// </summary>
        /// <param name="disposing">True when called from Dispose.</param>
        protected override void Dispose(bool disposing)
        {
            // Any exception from Clear is swallowed so that base.Dispose below still runs.
            try
            {
                if (!disposed)
                {
                    Clear(null);

                    disposed = true;
                }
            }
            catch
            {
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Release allocated resources by the filter.
        /// </summary>
        public void Clear(List<nint> dllCache)
        {
            if (FilterA != null)
            {
                // FilterA is nulled after release so a later Clear does not release it twice and
                // Update becomes a no-op.
                Marshal.ReleaseComObject(FilterA);
                FilterA = null;
            }

            IntfAvailable = false;

            base.Clear(dllCache);
        }

        /// <summary>
        /// Initialize the component.
        /// </summary>
        public bool Init(IFilterGraph2 filterGraph)
        {
            return InitCLSID(filterGraph, DSFilterInitInfoConsts.VFFFMPEGLegacyEncoder);
        }

        /// <summary>
        /// Init the internal Encoder Interface
        /// </summary>
        /// <returns>
        /// Returns true if the interface is available.
        /// </returns>
        public bool InitIntf()
        {
            IntfAvailable = false;

            // Get the interface
            FilterA = Filter as IVFFFMPEGEncoderLegacy;
            // The as-cast yields null when the filter is missing or does not expose the legacy
            // encoder interface, so IntfAvailable stays false.
            if (FilterA == null)
            {
                return false;
            }
            else
            {
                IntfAvailable = true;
                return true;
            }
        }

        /// <summary>
        /// Set only by InitIntf and cleared by Clear; Update and ChangeFilename depend on it being
        /// non-null.
        /// </summary>
        internal IVFFFMPEGEncoderLegacy FilterA;

        public void Update()
        {
            // Returning here also skips the bitrate defaults below, so the properties keep their
            // zero values.
            if (FilterA == null)
            {
                return;
            }

            // The defaults are written back into the properties, so later reads see them. With
            // VideoMinRate, VideoBitrate and VideoMaxRate all 0, the result is min 1,000,000,
            // bitrate 3,000,000 and max raised to 3,000,000.
            if (VideoMinRate == 0)
            {
                VideoMinRate = 1000000;
            }

            if (VideoBitrate == 0)
            {
                VideoBitrate = 3000000;
            }

            // Runs after the bitrate default, so the maximum rate is never below the bitrate sent
            // to the filter.
            if (VideoMaxRate < VideoBitrate)
            {
                VideoMaxRate = VideoBitrate;
            }

            // Every other property is passed through as set, including zero audio or size values.
            LegacyFFMPEGOutputSettings settings = new LegacyFFMPEGOutputSettings
            {
                Filename = Filename,
                AudioAvailable = AudioAvailable,
                AudioChannels = AudioChannels,
                AudioBitrate = AudioBitrate,
                AudioSamplerate = AudioSampleRate,
                VideoWidth = VideoWidth,
                VideoHeight = VideoHeight,
                VideoMaxRate = VideoMaxRate,
                VideoMinRate = VideoMinRate,
                VideoBitrate = VideoBitrate,
                AspectRatioH = AspectRatioH,
                AspectRatioW = AspectRatioW,
                VideoBufferSize = VideoBufferSize,
                Interlace = Interlace,
                TVSystem = TVSystem,
                OutputFormat = OutputFormat
            };

            FilterA.set_settings(settings);
        }

        /// <summary>
        /// Change output filename and update the encoder settings.
        /// </summary>
        /// <param name="filename">Filename for the output file.</param>
        /// <returns>Always returns -1.</returns>
        public int ChangeFilename(string filename)
        {
            try
            {
                // The new name is stored even when Update returns early or throws, so it will be
                // sent on the next successful Update.
                Filename = filename;
                Update();

                return -1;
            }
            catch
            {
                return -1;
            }
        }
    }
}
