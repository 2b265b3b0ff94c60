namespace VisioForge.MediaFramework.Classes
{
    /// <summary>
    /// What the capture slave's frame handlers add to a grabbed sample.
    /// </summary>
    public partial class SampleGrabberBufferCBEventArgs
    {
        /// <summary>
        /// The source the frame came from ("Main", or a picture-in-picture source), set by the
        /// handler that first takes the frame.
        /// </summary>
        public string SourceName { get; set; }

        /// <summary>
        /// The sample's start time (the same as <see cref="SampleTime"/>).
        /// </summary>
        public double TimeStart => SampleTime;
    }
}
