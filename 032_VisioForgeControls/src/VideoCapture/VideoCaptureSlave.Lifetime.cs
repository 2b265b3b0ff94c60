using System.Windows.Forms;

namespace VisioForge.Controls.VideoCapture
{
    public sealed partial class VideoCaptureSlave
    {
        /// <summary>
        /// Creates the capture object for a screen control: the control the preview is drawn in.
        /// </summary>
        public VideoCaptureSlave(Control screen)
        {
            this.videoRendererWindow = screen;

            this.InitializeDefaults();
        }

        /// <summary>
        /// Creates the capture object without a screen control.
        /// </summary>
        public VideoCaptureSlave()
            : this(null)
        {
        }
    }
}
