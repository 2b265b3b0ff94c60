namespace VisioForge.Types
{
    using System.Drawing;
    using System.Drawing.Imaging;

    /// <summary>
    /// The frame as the capture slave hands it on: copied into managed memory, so a handler may
    /// change the bytes and set UpdateData to have them written back into the stream.
    /// </summary>
    public partial class VideoFrameBufferEventArgs
    {
        public VideoFrameBufferEventArgs(ref byte[] buffer, int width, int height, PixelFormat pixelFormat, long startTimeMs, long stopTimeMs, ref bool updateData, string sourceName)
        {
            int bits = Image.GetPixelFormatSize(pixelFormat);
            Buffer = buffer;
            PixelFormat = pixelFormat;
            Frame = new RAWImage
            {
                DataSize = buffer?.Length ?? 0,
                Width = width,
                Height = height,
                Stride = ((width * bits) + 31) / 32 * 4,
                ColorSpace = bits == 32 ? RAWImageColorSpace.RGB32 : bits == 24 ? RAWImageColorSpace.RGB24 : RAWImageColorSpace.None,
            };
            Timestamp = System.TimeSpan.FromMilliseconds(startTimeMs);
            StartTime = System.TimeSpan.FromMilliseconds(startTimeMs);
            StopTime = System.TimeSpan.FromMilliseconds(stopTimeMs);
            UpdateData = updateData;
            SourceName = sourceName;
        }

        /// <summary>
        /// The frame's bytes, when the frame was handed on in managed memory.
        /// </summary>
        public byte[] Buffer { get; }

        public PixelFormat PixelFormat { get; }
    }
}
