using VisioForge.Core.Types;
namespace VisioForge.DotNet.VideoCapture
{
    /// <summary>
    /// VideoCaptureCoreX class.
    /// </summary>
    public class VideoCaptureCoreX : Core.VideoCaptureX.VideoCaptureCoreX
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="VideoCaptureCoreX" /> class.
        /// </summary>
        public VideoCaptureCoreX()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="VideoCaptureCoreX" /> class.
        /// </summary>
        /// <param name="videoView">Video view for preview.</param>
        public VideoCaptureCoreX(IVideoView videoView) : base(videoView)
        {
        }
    }
}
