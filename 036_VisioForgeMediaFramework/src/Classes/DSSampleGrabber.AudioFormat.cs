namespace VisioForge.MediaFramework.Classes
{
    /// <summary>
    /// The audio format of the grabbed stream in the terms the level meters take.
    /// </summary>
    public partial class DSSampleGrabber
    {
        /// <summary>
        /// Bytes of one sample frame (all channels).
        /// </summary>
        public int BlockAlign => Channels * BitsPerSample / 8;

        public int BytesPerSecond => SampleRate * BlockAlign;
    }
}
