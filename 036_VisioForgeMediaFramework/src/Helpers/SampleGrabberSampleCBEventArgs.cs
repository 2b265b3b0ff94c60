namespace VisioForge.MediaFramework.Helpers
{
    using System;

    using DirectShowLib;

    /// <summary>
    /// The sample grabber sample cb event args.
    /// </summary>
    public class SampleGrabberSampleCBEventArgs : EventArgs
    {
        /// <summary>
        /// Gets sample media time.
        /// </summary>
        public long MediaTimeStart { get; set; }

        /// <summary>
        /// End media time of the sample, the counterpart of MediaTimeStart.
        /// </summary>
        public long MediaTimeEnd { get; set; }

        /// <summary>
        /// Gets the sample.
        /// </summary>
        public IMediaSample Sample { get; set; }
    }
}
