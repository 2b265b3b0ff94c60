using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using VisioForge.Types;
using VisioForge.Tools.MediaInfo;

namespace VisioForge.VideoFingerPrinting
{
    /// <summary>
    /// Input parameters for calculating a fingerprint
    /// </summary>
    public class VFPFingerprintSource
    {
        public string Filename { get; set; }

        /// <summary>
        /// Specifies the region that will not be taken into account when searching
        /// </summary>
        public List<VFRect> IgnoredAreas { get; private set; }

        /// <summary>
        /// Sets start time for fingerprint calculation
        /// </summary>
        public TimeSpan StartTime { get; set; }

        /// <summary>
        /// Sets stop time for fingerprint calculation
        /// </summary>
        public TimeSpan StopTime { get; set; }

        /// <summary>
        /// Selected player engine to build fingerprints
        /// </summary>
        public VFSimplePlayerEngine Engine { get; set; }

        /// <summary>
        /// Specifies a region of video that will be used for fingerprint calculation
        /// </summary>
        public VFRect CustomCropSize { get; set; }

        /// <summary>
        /// Resize video frames to custom resolution before processing
        /// </summary>
        public Size CustomResolution { get; set; }

        /// <summary>
        /// Get calculated duration of file
        /// <remarks>May be unreliable</remarks>
        /// </summary>
        public TimeSpan OriginalDuration { get; set; }

        public VFPFingerprintSource(string filename, VFSimplePlayerEngine engine = VFSimplePlayerEngine.LAV)
        {
            Filename = filename;
            IgnoredAreas = new List<VFRect>();

            // Filename and IgnoredAreas are set before the existence check, but the constructor
            // throws if the file is missing.
            if (!File.Exists(filename))
            {
                throw new FileNotFoundException(filename);
            }

            Engine = engine;
            CustomResolution = Size.Empty;
            CustomCropSize = new VFRect();

            ReadDuration();
        }

        private void ReadDuration()
        {
            var source = new MediaInfoReader
            {
                Filename = Filename
            };
            // Tries ReadFileInfo(true) first and retries with false when no video stream or a zero
            // duration is reported.
            source.ReadFileInfo(true);

            if (source.Video_Streams_Count() == 0 || source.Video_DurationMSec(0) == 0)
            {
                source.ReadFileInfo(false);
                if (source.Video_Streams_Count() == 0)
                {
                    // With no video stream, StopTime and OriginalDuration are left at zero.
                    return;
                }
            }

            // StopTime defaults to the full duration so the whole file is processed unless the
            // caller narrows it.
            StopTime = TimeSpan.FromMilliseconds(source.Video_DurationMSec(0));
            OriginalDuration = TimeSpan.FromMilliseconds(source.Video_DurationMSec(0));
        }
    }
}
