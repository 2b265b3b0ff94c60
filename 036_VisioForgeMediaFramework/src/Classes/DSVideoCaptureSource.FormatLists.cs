namespace VisioForge.MediaFramework.Classes
{
    using System.Collections.Generic;

    using VisioForge.Types;

    public partial class DSVideoCaptureSource
    {
        // Video formats: format objects, their names and frame rates, kept at the same positions.
        private readonly List<VFVideoCaptureFormat> videoFormatList = new List<VFVideoCaptureFormat>();

        private readonly List<string> videoFormatNameList = new List<string>();

        private readonly List<string> videoFrameRateList = new List<string>();

        private readonly List<string> audioFormats = new List<string>();

        // Infinite tees of the video and audio outputs, and the dump filter of DV/MPEG captures.
        private DSInfTee videoTee;

        private DSInfTee audioTee;

        private DSDump dumpFilter;

        /// <summary>
        /// Names of the video formats the device offers.
        /// </summary>
        public List<string> VideoFormats => this.videoFormatNameList;

        /// <summary>
        /// Frame rates, one for each entry of <see cref="VideoFormats"/>.
        /// </summary>
        public List<string> VideoFrameRates => this.videoFrameRateList;

        /// <summary>
        /// Names of the audio formats the device offers.
        /// </summary>
        public List<string> AudioFormats => this.audioFormats;
    }
}
