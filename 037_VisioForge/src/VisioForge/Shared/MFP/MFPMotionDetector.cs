namespace VisioForge.Shared.MFP
{
    using System;
    using System.Runtime.InteropServices;

    using VisioForge.Types;

    /// <summary>
    /// Motion detection on RGB24 frames: the frame is cut into a MatrixX x LinesY grid, each cell's
    /// mean of the compared channels is set against the previous frame's, and the differences (0-255
    /// a cell) and their mean level (0-100) are reported. Cells above the highlight threshold can be
    /// tinted in the highlight colour.
    /// </summary>
    public partial class MFPMotionDetector : IDisposable
    {
        private byte[] previous;

        private int frameCounter;

        public event EventHandler<MotionDetectionEventArgs> OnMotion;

        public int MatrixX { get; set; } = 8;

        public int LinesY { get; set; } = 8;

        public bool CompareRed { get; set; } = true;

        public bool CompareGreen { get; set; } = true;

        public bool CompareBlue { get; set; } = true;

        public bool CompareGreyscale { get; set; }

        public bool CHLEnabled { get; set; }

        public VFMotionCHLColor CHLColor { get; set; }

        public int CHLThreshold { get; set; }

        /// <summary>
        /// Every how many frames one is compared (0 or 1: each).
        /// </summary>
        public int FrameInterval { get; set; }

        /// <summary>
        /// Frames whose level stays under <see cref="DropFramesThreshold"/> are not reported.
        /// </summary>
        public bool DropFrames { get; set; }

        public int DropFramesThreshold { get; set; }

        /// <summary>
        /// Compares the RGB24 frame (rows padded to 4 bytes) with the last one and raises OnMotion.
        /// </summary>
        public void RunFilter(IntPtr frame, int width, int height)
        {
            int cols = Math.Max(1, this.MatrixX), rows = Math.Max(1, this.LinesY);
            if (frame == IntPtr.Zero || width < cols || height < rows)
            {
                return;
            }

            if (this.FrameInterval > 1 && (this.frameCounter++ % this.FrameInterval) != 0)
            {
                return;
            }

            int stride = ImageHelper.GetStrideRGB24(width);
            var data = new byte[stride * height];
            Marshal.Copy(frame, data, 0, data.Length);
            var current = this.CellMeans(data, width, height, stride, cols, rows);
            if (this.previous == null || this.previous.Length != current.Length)
            {
                this.previous = current;
                return;
            }

            var matrix = new byte[current.Length];
            int sum = 0;
            for (int i = 0; i < current.Length; i++)
            {
                matrix[i] = (byte)Math.Abs(current[i] - this.previous[i]);
                sum += matrix[i];
            }

            this.previous = current;
            int level = (sum * 100) / (255 * matrix.Length);
            if (this.CHLEnabled)
            {
                this.Highlight(data, width, height, stride, cols, rows, matrix);
                Marshal.Copy(data, 0, frame, data.Length);
            }

            if (!this.DropFrames || level >= this.DropFramesThreshold)
            {
                this.OnMotion?.Invoke(this, new MotionDetectionEventArgs(level, ref matrix));
            }
        }

        public void Dispose()
        {
            this.previous = null;
            this.OnMotion = null;
        }

        private byte[] CellMeans(byte[] data, int width, int height, int stride, int cols, int rows)
        {
            var sums = new long[cols * rows];
            var counts = new int[cols * rows];
            for (int y = 0; y < height; y++)
            {
                int row = (y * rows) / height;
                for (int x = 0, i = y * stride; x < width; x++, i += 3)
                {
                    int value;
                    if (this.CompareGreyscale)
                    {
                        value = ((data[i + 2] * 299) + (data[i + 1] * 587) + (data[i] * 114)) / 1000;
                    }
                    else
                    {
                        int n = 0;
                        value = 0;
                        if (this.CompareRed) { value += data[i + 2]; n++; }
                        if (this.CompareGreen) { value += data[i + 1]; n++; }
                        if (this.CompareBlue) { value += data[i]; n++; }
                        value = n == 0 ? 0 : value / n;
                    }

                    int cell = (row * cols) + ((x * cols) / width);
                    sums[cell] += value;
                    counts[cell]++;
                }
            }

            var means = new byte[sums.Length];
            for (int i = 0; i < means.Length; i++)
            {
                means[i] = (byte)(counts[i] == 0 ? 0 : sums[i] / counts[i]);
            }

            return means;
        }

        private void Highlight(byte[] data, int width, int height, int stride, int cols, int rows, byte[] matrix)
        {
            // BGR offset of the highlight colour's channel.
            int channel = this.CHLColor == VFMotionCHLColor.Red ? 2 : this.CHLColor == VFMotionCHLColor.Green ? 1 : 0;
            for (int y = 0; y < height; y++)
            {
                int row = (y * rows) / height;
                for (int x = 0, i = y * stride; x < width; x++, i += 3)
                {
                    if (matrix[(row * cols) + ((x * cols) / width)] > this.CHLThreshold)
                    {
                        data[i + channel] = 255;
                    }
                }
            }
        }
    }
}
