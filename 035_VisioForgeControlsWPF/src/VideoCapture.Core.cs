using System;
using System.Windows.Controls;
using VisioForge.Controls.VideoCapture;
using VisioForge.Types;

namespace VisioForge.Controls.WPF
{
    /// <summary>
    /// Video capture control for WPF: every call and event goes to the capture core made for it.
    /// </summary>
    public sealed partial class VideoCapture : Grid, IDisposable, IVideoCaptureCore
    {
        /// <summary>
        /// VideoCapture core
        /// </summary>
        private readonly VideoCaptureCore Core = new VideoCaptureCore();

        public VideoCaptureCore GetCore()
        {
            return this.Core;
        }

        public event EventHandler<ErrorsEventArgs> OnError
        {
            add { this.Core.OnError += value; }
            remove { this.Core.OnError -= value; }
        }

        public event EventHandler<EventArgs> OnStart
        {
            add { this.Core.OnStart += value; }
            remove { this.Core.OnStart -= value; }
        }

        public event EventHandler<EventArgs> OnStop
        {
            add { this.Core.OnStop += value; }
            remove { this.Core.OnStop -= value; }
        }

        /// <summary>
        /// Starts the capture or preview.
        /// </summary>
        public void Start()
        {
            this.Core.Start();
        }

        /// <summary>
        /// Stops the capture or preview.
        /// </summary>
        public void Stop()
        {
            this.Core.Stop();
        }

        /// <summary>
        /// Stops a running capture and releases the core.
        /// </summary>
        public void Dispose()
        {
            this.Core.Dispose();
        }
    }
}
