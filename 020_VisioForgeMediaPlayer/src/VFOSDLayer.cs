namespace VisioForge.MediaPlayer
{
    using System.Drawing;
    using System.Drawing.Imaging;

    /// <summary>
    /// One on-screen-display layer: a transparent bitmap drawn on through Graphics, its place on the
    /// screen, its transparency (0..255) and the Direct3D surface it is copied to for the mixer.
    /// </summary>
    internal sealed class VFOSDLayer
    {
        public VFOSDLayer(int width, int height)
        {
            this.Bitmap = new Bitmap(width, height, PixelFormat.Format32bppArgb);
            this.Graphics = Graphics.FromImage(this.Bitmap);
        }

        public Bitmap Bitmap { get; }

        public Graphics Graphics { get; }

        public int Left { get; set; }

        public int Top { get; set; }

        public int Width { get; set; }

        public int Height { get; set; }

        public byte Transparency { get; set; }

        public object Surface { get; set; }
    }
}
