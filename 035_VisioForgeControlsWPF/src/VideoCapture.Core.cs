using System;
using System.Windows.Controls;
using System.Windows.Media;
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
        /// The image the video is shown in, filling the control as the Core's default stretch mode does.
        /// </summary>
        private readonly Image WPFScreen;

        /// <summary>
        /// The renderer's background colour as last read from or given to the Core.
        /// </summary>
        private Color FVideoRendererBackgroundColor;

        /// <summary>
        /// Makes the capture core the control forwards to, and the image it shows the video in.
        /// </summary>
        public VideoCapture()
        {
            this.Core = new VideoCaptureCore();
            this.WPFScreen = new Image { Stretch = Stretch.Fill };
            this.Children.Add(this.WPFScreen);
        }

        /// <summary>
        /// A WPF colour as the Core's (GDI+) colour, and back.
        /// </summary>
        private static System.Drawing.Color ColorConv(Color color) => System.Drawing.Color.FromArgb(color.A, color.R, color.G, color.B);

        private static Color ColorConv(System.Drawing.Color color) => Color.FromArgb(color.A, color.R, color.G, color.B);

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
