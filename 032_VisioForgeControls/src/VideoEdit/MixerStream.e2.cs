// The video mixer's input streams and graph as Core.32's stream proxies use them (their placement, border,
// replication, scale, colours, times and visibility): only the members those proxies call.
namespace VisioForge.Controls.VideoEdit
{
    using System;
    using System.Drawing;

    /// <summary>
    /// One input of the video mixer: which input it is, where and how it is drawn, and when.
    /// </summary>
    internal class MixerStream
    {
        public int InputIndex { get; private set; }

        public int Width { get; private set; }

        public int Height { get; private set; }

        public Color BackgroundColor { get; private set; } = Color.Black;

        public TimeSpan StartTime { get; private set; }

        public TimeSpan StopTime { get; private set; }

        public bool Visible { get; private set; } = true;

        public Color BorderColor { get; set; } = Color.Black;

        public int BorderSoftness { get; set; }

        public int BorderWidth { get; set; }

        public int OffsetX { get; set; }

        public int OffsetY { get; set; }

        public int ReplicateX { get; set; }

        public int ReplicateY { get; set; }

        public double ScaleX { get; set; } = 1;

        public double ScaleY { get; set; } = 1;

        public void SetInputIndex(int value) => this.InputIndex = value;

        public void SetWidth(int value) => this.Width = value;

        public void SetHeight(int value) => this.Height = value;

        public void SetBackgroundColor(Color value) => this.BackgroundColor = value;

        public void SetStartTime(TimeSpan value) => this.StartTime = value;

        public void SetStopTime(TimeSpan value) => this.StopTime = value;

        public void SetVisible(bool value) => this.Visible = value;
    }

    /// <summary>
    /// The mixer's graph; it holds nothing the proxies release beyond itself.
    /// </summary>
    internal sealed class MixerGraph : IDisposable
    {
        public void Dispose()
        {
        }
    }
}
