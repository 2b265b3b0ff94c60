// Stand-in for Emgu.CV (camera capture, Mat/Image, JPEG encode, resize). There is no camera
// device here: VideoCapture draws a moving test pattern; the image work is done with System.Drawing.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;

namespace Emgu.CV.CvEnum
{
    public enum Inter
    {
        Nearest = 0,
        Linear = 1,
        Cubic = 2,
        Area = 3
    }
}

namespace Emgu.CV.Structure
{
    public interface IColor { }

    public struct Bgr : IColor
    {
        public double Blue, Green, Red;
        public Bgr(double blue, double green, double red) { Blue = blue; Green = green; Red = red; }
    }
}

namespace Emgu.CV
{
    using Emgu.CV.CvEnum;
    using Emgu.CV.Structure;

    public interface IInputArray { Bitmap Bitmap { get; } }
    public interface IOutputArray : IInputArray { void SetBitmap(Bitmap b); }

    /// <summary>A frame as it comes from the camera.</summary>
    public class Mat : IOutputArray, IDisposable
    {
        public Bitmap Bitmap { get; private set; }
        public Mat(Bitmap b) { Bitmap = b; }
        public void SetBitmap(Bitmap b) { Bitmap = b; }
        public Image<TColor, TDepth> ToImage<TColor, TDepth>() where TColor : struct, IColor where TDepth : new()
            => new Image<TColor, TDepth>(new Bitmap(Bitmap));
        public void Dispose() => Bitmap?.Dispose();
    }

    public class Image<TColor, TDepth> : IOutputArray, IDisposable where TColor : struct, IColor where TDepth : new()
    {
        public Bitmap Bitmap { get; private set; }
        public Image(Bitmap b) { Bitmap = b; }
        public void SetBitmap(Bitmap b) { var old = Bitmap; Bitmap = b; if (!ReferenceEquals(old, b)) old?.Dispose(); }
        public int Width => Bitmap.Width;
        public int Height => Bitmap.Height;

        /// <summary>JPEG bytes at the given quality (0-100).</summary>
        public byte[] ToJpegData(int quality = 95)
        {
            var codec = ImageCodecInfo.GetImageEncoders().First(c => c.FormatID == ImageFormat.Jpeg.Guid);
            using (var ps = new EncoderParameters(1))
            using (var ms = new MemoryStream())
            {
                ps.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, Math.Max(0, Math.Min(100, quality)));
                Bitmap.Save(ms, codec, ps);
                return ms.ToArray();
            }
        }

        public void Dispose() => Bitmap?.Dispose();
    }

    public static class CvInvoke
    {
        public static void Resize(IInputArray src, IOutputArray dst, Size dsize, double fx = 0, double fy = 0, Inter interpolation = Inter.Linear)
        {
            if (dsize.Width <= 0 || dsize.Height <= 0)
                dsize = new Size((int)Math.Round(src.Bitmap.Width * fx), (int)Math.Round(src.Bitmap.Height * fy));
            var result = new Bitmap(dsize.Width, dsize.Height, PixelFormat.Format24bppRgb);
            using (var g = Graphics.FromImage(result))
            {
                g.InterpolationMode = interpolation == Inter.Nearest ? InterpolationMode.NearestNeighbor
                    : interpolation == Inter.Cubic ? InterpolationMode.HighQualityBicubic : InterpolationMode.Bilinear;
                g.DrawImage(src.Bitmap, new Rectangle(Point.Empty, dsize));
            }
            dst.SetBitmap(result);
        }
    }

    /// <summary>Camera by index. The stand-in camera yields 640x480 frames of a moving test pattern.</summary>
    public class VideoCapture : IDisposable
    {
        private readonly int index;
        private int frame;
        private bool disposed;

        public VideoCapture(int camIndex = 0) { index = camIndex; }

        public Mat QueryFrame()
        {
            if (disposed) return null;
            frame++;
            var b = new Bitmap(640, 480, PixelFormat.Format24bppRgb);
            using (var g = Graphics.FromImage(b))
            {
                g.Clear(Color.Black);
                Color[] bars = { Color.White, Color.Yellow, Color.Cyan, Color.Lime, Color.Magenta, Color.Red, Color.Blue };
                for (int i = 0; i < bars.Length; i++)
                    using (var br = new SolidBrush(bars[i]))
                        g.FillRectangle(br, i * 640 / bars.Length, 0, 640 / bars.Length + 1, 360);
                int x = (frame * 8) % 600;
                g.FillEllipse(Brushes.Orange, x, 380, 40, 40);
                g.DrawString("CAM " + index + "  #" + frame, SystemFonts.DefaultFont, Brushes.White, 10, 450);
            }
            return new Mat(b);
        }

        public void Dispose() { disposed = true; }
    }
}
