namespace VisioForge.Controls.VideoCapture
{
    /// <summary>
    /// Something that holds a video capture core: the core itself, or a control forwarding to it.
    /// </summary>
    public interface IVideoCaptureCore
    {
        /// <summary>
        /// Gets the core that does the capture.
        /// </summary>
        VideoCaptureCore GetCore();
    }
}
