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
        private long MediaTimeStart { get; set; }

        /// <summary>
        /// End media time of the sample, the counterpart of MediaTimeStart.
        /// </summary>
        private long MediaTimeEnd { get; set; }

        /// <summary>
        /// Gets the sample.
        /// </summary>
        private IMediaSample Sample { get; set; }
    }
}
