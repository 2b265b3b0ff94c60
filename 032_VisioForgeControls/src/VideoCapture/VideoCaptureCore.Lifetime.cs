using System;
using System.Windows.Forms;
using VisioForge.Types;

namespace VisioForge.Controls.VideoCapture
{
    public partial class VideoCaptureCore
    {
        /// <summary>
        /// Creates the core for a host control: the control the preview is drawn in and dialogs are owned by.
        /// </summary>
        public VideoCaptureCore(Control parentControl)
        {
            this.parentControl = parentControl;

            this.Init();
        }

        /// <summary>
        /// Creates the core without a host control.
        /// </summary>
        public VideoCaptureCore()
            : this(null)
        {
        }

        public Serilog.ILogger GetLogger() => this.logger;

        /// <summary>
        /// Stops a running capture or preview and releases the event window and the log.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (this.disposed)
            {
                return;
            }

            this.disposed = true;
            if (!disposing)
            {
                return;
            }

            if (this.Status != VFVideoCaptureStatus.Free)
            {
                this.Stop();
            }

            this.eventWorker?.Dispose();
            this.deviceNotifier?.Dispose();
            this.LoggerClose();
        }
    }
}
