// Stands in for AForge.NET's AForge.Vision.Motion: frame-difference motion detectors and motion post-processors
// (own simple implementation written from the callers: grey difference against a previous/background frame,
// threshold, optional 3x3 erosion/dilation; area/border/grid highlighting and blob counting).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using AForge.Imaging;

namespace AForge.Vision.Motion
{
    public interface IMotionDetector
    {
        float MotionLevel { get; }

        /// <summary>Motion mask (one byte per pixel, 255 = motion), width x height.</summary>
        byte[] MotionMask { get; }

        void ProcessFrame(UnmanagedImage videoFrame);

        void Reset();
    }

    public interface IMotionProcessing
    {
        void ProcessFrame(UnmanagedImage videoFrame, byte[] motionMask);

        void Reset();
    }

    /// <summary>Common work of the detectors: grey conversion, thresholded difference, noise suppression.</summary>
    public abstract class FrameDifferenceDetectorBase : IMotionDetector
    {
        protected int Width;
        protected int Height;

        protected FrameDifferenceDetectorBase(bool suppressNoise, bool keepObjectsEdges)
        {
            SuppressNoise = suppressNoise;
            KeepObjectsEdges = keepObjectsEdges;
            DifferenceThreshold = 15;
        }

        public bool SuppressNoise { get; set; }

        public bool KeepObjectsEdges { get; set; }

        public int DifferenceThreshold { get; set; }

        public float MotionLevel { get; private set; }

        public byte[] MotionMask { get; private set; }

        public void ProcessFrame(UnmanagedImage videoFrame)
        {
            byte[] grey = ToGrey(videoFrame);
            if (MotionMask == null || Width != videoFrame.Width || Height != videoFrame.Height)
            {
                Width = videoFrame.Width;
                Height = videoFrame.Height;
                MotionMask = new byte[Width * Height];
                Start(grey);
                MotionLevel = 0;
                return;
            }

            byte[] reference = Reference(grey);
            for (int i = 0; i < grey.Length; i++)
            {
                MotionMask[i] = Math.Abs(grey[i] - reference[i]) >= DifferenceThreshold ? (byte)255 : (byte)0;
            }

            if (SuppressNoise)
            {
                byte[] eroded = Morph(MotionMask, true);
                MotionMask = KeepObjectsEdges ? eroded : Morph(eroded, false);
            }

            int moving = 0;
            foreach (byte b in MotionMask)
            {
                if (b != 0)
                {
                    moving++;
                }
            }

            MotionLevel = (float)moving / MotionMask.Length;
        }

        public virtual void Reset()
        {
            MotionMask = null;
            MotionLevel = 0;
        }

        /// <summary>Takes the first frame of a run.</summary>
        protected abstract void Start(byte[] grey);

        /// <summary>Gives the frame to compare with and updates the model.</summary>
        protected abstract byte[] Reference(byte[] grey);

        internal static byte[] ToGrey(UnmanagedImage image)
        {
            int bpp = image.BytesPerPixel;
            byte[] row = new byte[image.Stride];
            byte[] grey = new byte[image.Width * image.Height];
            for (int y = 0; y < image.Height; y++)
            {
                Marshal.Copy(image.ImageData + y * image.Stride, row, 0, Math.Min(image.Stride, image.Width * bpp));
                for (int x = 0; x < image.Width; x++)
                {
                    int p = x * bpp;
                    grey[y * image.Width + x] = bpp == 1 ? row[p] : (byte)((row[p] * 114 + row[p + 1] * 587 + row[p + 2] * 299) / 1000);
                }
            }

            return grey;
        }

        /// <summary>3x3 erosion (all neighbours set) or dilation (any neighbour set).</summary>
        private byte[] Morph(byte[] mask, bool erode)
        {
            byte[] result = new byte[mask.Length];
            for (int y = 0; y < Height; y++)
            {
                for (int x = 0; x < Width; x++)
                {
                    bool all = true, any = false;
                    for (int dy = -1; dy <= 1; dy++)
                    {
                        for (int dx = -1; dx <= 1; dx++)
                        {
                            int nx = x + dx, ny = y + dy;
                            bool set = nx >= 0 && ny >= 0 && nx < Width && ny < Height && mask[ny * Width + nx] != 0;
                            all &= set;
                            any |= set;
                        }
                    }

                    result[y * Width + x] = (erode ? all : any) ? (byte)255 : (byte)0;
                }
            }

            return result;
        }
    }

    /// <summary>Compares each frame with the one before it.</summary>
    public class TwoFramesDifferenceDetector : FrameDifferenceDetectorBase
    {
        private byte[] _previous;

        public TwoFramesDifferenceDetector(bool suppressNoise)
            : base(suppressNoise, true)
        {
        }

        protected override void Start(byte[] grey)
        {
            _previous = grey;
        }

        protected override byte[] Reference(byte[] grey)
        {
            byte[] reference = _previous;
            _previous = grey;
            return reference;
        }
    }

    /// <summary>Compares each frame with a fixed background (the first frame, or one set by the caller).</summary>
    public class CustomFrameDifferenceDetector : FrameDifferenceDetectorBase
    {
        private byte[] _background;

        public CustomFrameDifferenceDetector(bool suppressNoise, bool keepObjectsEdges)
            : base(suppressNoise, keepObjectsEdges)
        {
        }

        public void SetBackgroundFrame(UnmanagedImage image)
        {
            Width = image.Width;
            Height = image.Height;
            _background = ToGrey(image);
        }

        protected override void Start(byte[] grey)
        {
            if (_background == null || _background.Length != grey.Length)
            {
                _background = grey;
            }
        }

        protected override byte[] Reference(byte[] grey)
        {
            return _background;
        }

        public override void Reset()
        {
            base.Reset();
            _background = null;
        }
    }

    /// <summary>Compares each frame with a background that moves one grey level per frame toward the current frame.</summary>
    public class SimpleBackgroundModelingDetector : FrameDifferenceDetectorBase
    {
        private byte[] _background;

        public SimpleBackgroundModelingDetector(bool suppressNoise, bool keepObjectsEdges)
            : base(suppressNoise, keepObjectsEdges)
        {
        }

        protected override void Start(byte[] grey)
        {
            _background = (byte[])grey.Clone();
        }

        protected override byte[] Reference(byte[] grey)
        {
            byte[] reference = (byte[])_background.Clone();
            for (int i = 0; i < grey.Length; i++)
            {
                if (_background[i] < grey[i])
                {
                    _background[i]++;
                }
                else if (_background[i] > grey[i])
                {
                    _background[i]--;
                }
            }

            return reference;
        }
    }

    /// <summary>Runs a detector and an optional post-processor on each frame.</summary>
    public class MotionDetector
    {
        public MotionDetector(IMotionDetector detector)
            : this(detector, null)
        {
        }

        public MotionDetector(IMotionDetector detector, IMotionProcessing processing)
        {
            MotionDetectionAlgorithm = detector;
            MotionProcessingAlgorithm = processing;
        }

        public IMotionDetector MotionDetectionAlgorithm { get; set; }

        public IMotionProcessing MotionProcessingAlgorithm { get; set; }

        /// <summary>Returns the share of moving pixels (0..1); 0 without a detector.</summary>
        public float ProcessFrame(UnmanagedImage videoFrame)
        {
            if (MotionDetectionAlgorithm == null)
            {
                return 0;
            }

            MotionDetectionAlgorithm.ProcessFrame(videoFrame);
            if (MotionProcessingAlgorithm != null && MotionDetectionAlgorithm.MotionMask != null)
            {
                MotionProcessingAlgorithm.ProcessFrame(videoFrame, MotionDetectionAlgorithm.MotionMask);
            }

            return MotionDetectionAlgorithm.MotionLevel;
        }

        public void Reset()
        {
            MotionDetectionAlgorithm?.Reset();
            MotionProcessingAlgorithm?.Reset();
        }
    }

    internal static class Paint
    {
        public static void SetPixel(UnmanagedImage image, int x, int y, Color color)
        {
            int bpp = image.BytesPerPixel;
            IntPtr p = image.ImageData + y * image.Stride + x * bpp;
            if (bpp == 1)
            {
                Marshal.WriteByte(p, (byte)((color.R + color.G + color.B) / 3));
                return;
            }

            Marshal.WriteByte(p, color.B);
            Marshal.WriteByte(p + 1, color.G);
            Marshal.WriteByte(p + 2, color.R);
        }
    }

    /// <summary>Paints moving pixels (every other one, in a grid) with the highlight colour.</summary>
    public class MotionAreaHighlighting : IMotionProcessing
    {
        public MotionAreaHighlighting(Color highlightColor)
        {
            HighlightColor = highlightColor;
        }

        public Color HighlightColor { get; set; }

        public void ProcessFrame(UnmanagedImage videoFrame, byte[] motionMask)
        {
            for (int y = 0; y < videoFrame.Height; y += 2)
            {
                for (int x = 0; x < videoFrame.Width; x += 2)
                {
                    if (motionMask[y * videoFrame.Width + x] != 0)
                    {
                        Paint.SetPixel(videoFrame, x, y, HighlightColor);
                    }
                }
            }
        }

        public void Reset()
        {
        }
    }

    /// <summary>Paints the border pixels of moving areas with the highlight colour.</summary>
    public class MotionBorderHighlighting : IMotionProcessing
    {
        public MotionBorderHighlighting(Color highlightColor)
        {
            HighlightColor = highlightColor;
        }

        public Color HighlightColor { get; set; }

        public void ProcessFrame(UnmanagedImage videoFrame, byte[] motionMask)
        {
            int w = videoFrame.Width, h = videoFrame.Height;
            for (int y = 1; y < h - 1; y++)
            {
                for (int x = 1; x < w - 1; x++)
                {
                    int i = y * w + x;
                    if (motionMask[i] != 0 && (motionMask[i - 1] == 0 || motionMask[i + 1] == 0 || motionMask[i - w] == 0 || motionMask[i + w] == 0))
                    {
                        Paint.SetPixel(videoFrame, x, y, HighlightColor);
                    }
                }
            }
        }

        public void Reset()
        {
        }
    }

    /// <summary>Splits the frame into a grid and gives each cell's share of moving pixels.</summary>
    public class GridMotionAreaProcessing : IMotionProcessing
    {
        public GridMotionAreaProcessing(int gridWidth, int gridHeight, bool highlightMotionGrid, float motionAmountToHighlight)
        {
            GridWidth = Math.Max(1, gridWidth);
            GridHeight = Math.Max(1, gridHeight);
            HighlightMotionGrid = highlightMotionGrid;
            MotionAmountToHighlight = motionAmountToHighlight;
            HighlightColor = Color.Red;
            MotionGrid = new float[GridHeight, GridWidth];
        }

        public int GridWidth { get; private set; }

        public int GridHeight { get; private set; }

        public bool HighlightMotionGrid { get; set; }

        public float MotionAmountToHighlight { get; set; }

        public Color HighlightColor { get; set; }

        /// <summary>Share of moving pixels per cell, [row, column].</summary>
        public float[,] MotionGrid { get; private set; }

        public void ProcessFrame(UnmanagedImage videoFrame, byte[] motionMask)
        {
            int w = videoFrame.Width, h = videoFrame.Height;
            float[,] grid = new float[GridHeight, GridWidth];
            int[,] sizes = new int[GridHeight, GridWidth];
            for (int y = 0; y < h; y++)
            {
                int gy = Math.Min(GridHeight - 1, y * GridHeight / h);
                for (int x = 0; x < w; x++)
                {
                    int gx = Math.Min(GridWidth - 1, x * GridWidth / w);
                    sizes[gy, gx]++;
                    if (motionMask[y * w + x] != 0)
                    {
                        grid[gy, gx]++;
                    }
                }
            }

            for (int gy = 0; gy < GridHeight; gy++)
            {
                for (int gx = 0; gx < GridWidth; gx++)
                {
                    grid[gy, gx] = sizes[gy, gx] == 0 ? 0 : grid[gy, gx] / sizes[gy, gx];
                }
            }

            MotionGrid = grid;
            if (!HighlightMotionGrid)
            {
                return;
            }

            for (int y = 0; y < h; y += 2)
            {
                int gy = Math.Min(GridHeight - 1, y * GridHeight / h);
                for (int x = 0; x < w; x += 2)
                {
                    int gx = Math.Min(GridWidth - 1, x * GridWidth / w);
                    if (grid[gy, gx] > MotionAmountToHighlight)
                    {
                        Paint.SetPixel(videoFrame, x, y, HighlightColor);
                    }
                }
            }
        }

        public void Reset()
        {
            MotionGrid = new float[GridHeight, GridWidth];
        }
    }

    /// <summary>Counts connected moving areas (4-neighbour) at least the minimal size, optionally framing them.</summary>
    public class BlobCountingObjectsProcessing : IMotionProcessing
    {
        public BlobCountingObjectsProcessing(int minObjectsWidth, int minObjectsHeight, bool highlightMotionRegions)
        {
            MinObjectsWidth = minObjectsWidth;
            MinObjectsHeight = minObjectsHeight;
            HighlightMotionRegions = highlightMotionRegions;
            HighlightColor = Color.Red;
            ObjectRectangles = new Rectangle[0];
        }

        public int MinObjectsWidth { get; set; }

        public int MinObjectsHeight { get; set; }

        public bool HighlightMotionRegions { get; set; }

        public Color HighlightColor { get; set; }

        public int ObjectsCount => ObjectRectangles.Length;

        public Rectangle[] ObjectRectangles { get; private set; }

        public void ProcessFrame(UnmanagedImage videoFrame, byte[] motionMask)
        {
            int w = videoFrame.Width, h = videoFrame.Height;
            bool[] seen = new bool[w * h];
            var rectangles = new List<Rectangle>();
            var stack = new Stack<int>();
            for (int start = 0; start < motionMask.Length; start++)
            {
                if (motionMask[start] == 0 || seen[start])
                {
                    continue;
                }

                int minX = w, minY = h, maxX = -1, maxY = -1;
                seen[start] = true;
                stack.Push(start);
                while (stack.Count > 0)
                {
                    int i = stack.Pop();
                    int x = i % w, y = i / w;
                    minX = Math.Min(minX, x);
                    maxX = Math.Max(maxX, x);
                    minY = Math.Min(minY, y);
                    maxY = Math.Max(maxY, y);
                    foreach (int n in new[] { x > 0 ? i - 1 : -1, x < w - 1 ? i + 1 : -1, y > 0 ? i - w : -1, y < h - 1 ? i + w : -1 })
                    {
                        if (n >= 0 && !seen[n] && motionMask[n] != 0)
                        {
                            seen[n] = true;
                            stack.Push(n);
                        }
                    }
                }

                var rect = new Rectangle(minX, minY, maxX - minX + 1, maxY - minY + 1);
                if (rect.Width >= MinObjectsWidth && rect.Height >= MinObjectsHeight)
                {
                    rectangles.Add(rect);
                }
            }

            ObjectRectangles = rectangles.ToArray();
            if (!HighlightMotionRegions)
            {
                return;
            }

            foreach (Rectangle r in ObjectRectangles)
            {
                for (int x = r.Left; x < r.Right; x++)
                {
                    Paint.SetPixel(videoFrame, x, r.Top, HighlightColor);
                    Paint.SetPixel(videoFrame, x, r.Bottom - 1, HighlightColor);
                }

                for (int y = r.Top; y < r.Bottom; y++)
                {
                    Paint.SetPixel(videoFrame, r.Left, y, HighlightColor);
                    Paint.SetPixel(videoFrame, r.Right - 1, y, HighlightColor);
                }
            }
        }

        public void Reset()
        {
            ObjectRectangles = new Rectangle[0];
        }
    }
}
