namespace VisioForge.MediaFramework.Classes
{
    using System.Drawing;
    using System.Drawing.Imaging;

    /// <summary>
    /// One on-screen-display layer of the capture engine: a transparent bitmap drawn on through
    /// Graphics, its place on the screen, whether it is shown, its transparency (0..255) and the
    /// Direct3D surface it is copied to for the renderer.
    /// </summary>
    public partial class VFOSDLayer
    {
        public VFOSDLayer(int width, int height)
        {
            this.Bitmap = new Bitmap(width, height, PixelFormat.Format32bppArgb);
            this.Graphics = Graphics.FromImage(this.Bitmap);
            this.Width = width;
            this.Height = height;
        }

        public Bitmap Bitmap { get; }

        /// <summary>
        /// The layer's picture (its bitmap).
        /// </summary>
        public Image Image => this.Bitmap;

        public Graphics Graphics { get; }

        public bool Enabled { get; set; } = true;

        public int Left { get; set; }

        public int Top { get; set; }

        public int Width { get; set; }

        public int Height { get; set; }

        public byte Transparency { get; set; } = 255;

        public object Surface { get; set; }
    }
}
