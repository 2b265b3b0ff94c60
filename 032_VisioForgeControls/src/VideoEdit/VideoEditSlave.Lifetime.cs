using System.Windows.Forms;

namespace VisioForge.Controls.VideoEdit
{
    public sealed partial class VideoEditSlave
    {
        /// <summary>
        /// Creates the editor for a screen control: the control the preview is drawn in.
        /// </summary>
        public VideoEditSlave(Control screen)
        {
            this.parentControl = screen;

            this.VideoEditSlaveInit();
        }

        /// <summary>
        /// Creates the editor without a screen control.
        /// </summary>
        public VideoEditSlave()
            : this(null)
        {
        }
    }
}
