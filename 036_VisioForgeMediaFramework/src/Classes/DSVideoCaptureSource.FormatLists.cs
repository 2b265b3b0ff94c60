namespace VisioForge.MediaFramework.Classes
{
    using System.Collections.Generic;

    using VisioForge.Types;

    public partial class DSVideoCaptureSource
    {
        // Video formats: format objects, their names and frame rates, kept at the same positions.
        private readonly List<VFVideoCaptureFormat> r9VEqcQT6Xe = new List<VFVideoCaptureFormat>();

        private readonly List<string> lAuEVAgI1Sm = new List<string>();

        private readonly List<string> GnxEVSuUS9o = new List<string>();

        private readonly List<string> audioFormats = new List<string>();

        // Infinite tees of the video and audio outputs, and the dump filter of DV/MPEG captures.
        private DSInfTee CL2EV5Ugxpm;

        private DSInfTee xrqEVkaNUmi;

        private DSDump nKBEVJvtO7F;

        /// <summary>
        /// Names of the video formats the device offers.
        /// </summary>
        public List<string> VideoFormats => this.lAuEVAgI1Sm;

        /// <summary>
        /// Frame rates, one for each entry of <see cref="VideoFormats"/>.
        /// </summary>
        public List<string> VideoFrameRates => this.GnxEVSuUS9o;

        /// <summary>
        /// Names of the audio formats the device offers.
        /// </summary>
        public List<string> AudioFormats => this.audioFormats;
    }
}
