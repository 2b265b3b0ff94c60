using System;
using System.Windows.Forms;

namespace VisioForge.Controls.VideoEdit
{
    public sealed partial class VideoEditCore
    {
        /// <summary>
        /// Creates the editor for a host control: the control the preview is drawn in and dialogs are owned by.
        /// </summary>
        public VideoEditCore(Control parentControl)
        {
            this.parentControl = parentControl;

            this.Init();
        }

        /// <summary>
        /// Creates the editor without a host control.
        /// </summary>
        public VideoEditCore()
            : this(null)
        {
        }

        public VideoEditCore GetCore() => this;

        /// <summary>
        /// Stops a running job and releases the graph, the effects and the log.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
