using VisioForge.Types;
namespace VisioForge.DotNet.VideoCapture
{
    using Core = VisioForge.Controls;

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
