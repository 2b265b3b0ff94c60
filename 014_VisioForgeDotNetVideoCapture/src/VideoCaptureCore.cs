using VisioForge.Types;
namespace VisioForge.DotNet.VideoCapture
{
    using Core = VisioForge.Controls;

    /// <summary>
    /// VideoCaptureCore class.
    /// </summary>
    public class VideoCaptureCore : Core.VideoCapture.VideoCaptureCore
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="VideoCaptureCore" /> class.
        /// </summary>
        public VideoCaptureCore() : base()
        {
        }
    }
}
