using VisioForge.Types;
namespace VisioForge.Controls.VideoCaptureX
{
    /// <summary>
    /// The capture core of the newer engine, drawing its preview in a video view (only what its wrapper calls).
    /// </summary>
    public class VideoCaptureCoreX
    {
        private readonly IVideoView videoView;

        /// <summary>
        /// Creates the core without a view.
        /// </summary>
        public VideoCaptureCoreX()
        {
        }

        /// <summary>
        /// Creates the core for the view its preview is drawn in.
        /// </summary>
        public VideoCaptureCoreX(IVideoView videoView)
        {
            this.videoView = videoView;
        }
    }
}
