// Frame helpers of the fingerprint builders (crop, fill, resize of RGB24 buffers; VFRectHelper), written from their callers in VFPAnalyzer.
namespace VisioForge.VideoFingerPrinting.Sources.MFP
{
    using System;

    using VisioForge.Shared.MFP;
    using VisioForge.Types;

    /// <summary>
    /// RGB24 buffer operations. The decoder's frame rows are padded to whole 32-bit words
    /// (<see cref="ImageHelper.GetStrideRGB24"/>); the buffers these methods write are tightly packed
    /// (width × 3 bytes a row).
    /// </summary>
    public static class MFP
    {
        /// <summary>
        /// Copies the frame without the margins given by <paramref name="crop"/> (pixels cut at each side)
        /// into <paramref name="destination"/>.
        /// </summary>
        public static unsafe void Crop24(IntPtr source, uint width, uint height, IntPtr destination, VFRect crop)
        {
            int sourceStride = ImageHelper.GetStrideRGB24((int)width);
            int rowBytes = ((int)width - crop.Left - crop.Right) * 3;
            int rows = (int)height - crop.Top - crop.Bottom;

            for (int y = 0; y < rows; y++)
            {
                byte* src = (byte*)source + ((y + crop.Top) * sourceStride) + (crop.Left * 3);
                Buffer.MemoryCopy(src, (byte*)destination + (y * rowBytes), rowBytes, rowBytes);
            }
        }

        /// <summary>
        /// Fills the area (Left/Top to Right/Bottom, clipped to the frame) with a COLORREF colour.
        /// </summary>
        public static unsafe void FillColor(IntPtr buffer, int width, int height, VFRect area, int color)
        {
            byte r = (byte)color, g = (byte)(color >> 8), b = (byte)(color >> 16);
            int right = Math.Min(area.Right, width);
            int bottom = Math.Min(area.Bottom, height);

            for (int y = Math.Max(area.Top, 0); y < bottom; y++)
            {
                byte* p = (byte*)buffer + (y * width * 3);
                for (int x = Math.Max(area.Left, 0); x < right; x++)
                {
                    p[x * 3] = b;
                    p[(x * 3) + 1] = g;
                    p[(x * 3) + 2] = r;
                }
            }
        }

        /// <summary>
        /// Scales a packed RGB24 image into <paramref name="destination"/>: nearest neighbour, or bilinear for
        /// every other mode. The scratch buffer is kept for the caller to free; this scaler needs none.
        /// </summary>
        public static unsafe void ResizeRGB24(IntPtr source, int sourceWidth, int sourceHeight, IntPtr destination, int width, int height, VFResizeMode mode, ref IntPtr tempBuffer, ref int tempBufferLength)
        {
            byte* src = (byte*)source;
            byte* dst = (byte*)destination;
            double scaleX = (double)sourceWidth / width;
            double scaleY = (double)sourceHeight / height;

            for (int y = 0; y < height; y++)
            {
                double sy = Math.Max(0, ((y + 0.5) * scaleY) - 0.5);
                int y0 = Math.Min((int)sy, sourceHeight - 1), y1 = Math.Min(y0 + 1, sourceHeight - 1);
                double fy = mode == VFResizeMode.NearestNeighbor ? 0 : sy - y0;

                for (int x = 0; x < width; x++)
                {
                    double sx = Math.Max(0, ((x + 0.5) * scaleX) - 0.5);
                    int x0 = Math.Min((int)sx, sourceWidth - 1), x1 = Math.Min(x0 + 1, sourceWidth - 1);
                    double fx = mode == VFResizeMode.NearestNeighbor ? 0 : sx - x0;

                    for (int c = 0; c < 3; c++)
                    {
                        double top = (src[((y0 * sourceWidth) + x0) * 3 + c] * (1 - fx)) + (src[((y0 * sourceWidth) + x1) * 3 + c] * fx);
                        double bottom = (src[((y1 * sourceWidth) + x0) * 3 + c] * (1 - fx)) + (src[((y1 * sourceWidth) + x1) * 3 + c] * fx);
                        dst[((y * width) + x) * 3 + c] = (byte)((top * (1 - fy)) + (bottom * fy) + 0.5);
                    }
                }
            }
        }
    }

    public static class VFRectHelper
    {
        /// <summary>
        /// An empty rectangle (all sides zero) means no crop.
        /// </summary>
        public static bool IsEmpty(VFRect rect)
        {
            return rect.Left == 0 && rect.Top == 0 && rect.Right == 0 && rect.Bottom == 0;
        }
    }
}
