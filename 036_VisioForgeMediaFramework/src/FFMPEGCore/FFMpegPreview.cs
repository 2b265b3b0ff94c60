/*
 * Turns FFmpeg raw-video output into preview frames for subscribers. GetArgs supplies output
 * options that make FFmpeg write packed bgr24 frames at the configured size and rate. Start
 * creates a pipe sink over a sliding stream and launches a background reader, so GetSink returns a
 * usable sink only after Start. The reader gathers 4096-byte reads until a whole frame is
 * buffered. It then raises OnBitmap with a new Bitmap and OnBuffer with a stride-padded unmanaged
 * copy, and shifts any leftover bytes to the front. Stop and Dispose set the stop flag and dispose
 * the stream.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Threading.Tasks;

using VisioForge.MediaFramework.FFMPEGCore.Pipes;
using VisioForge.Shared.MFP;
using VisioForge.Types;

namespace VisioForge.MediaFramework.FFMPEGCore
{
    public class FFMpegPreview : IDisposable
    {
        public event EventHandler<Bitmap> OnBitmap;

        public event EventHandler<VideoFrameBufferEventArgs> OnBuffer;

        private SlidingStream stream;

        private StreamPipeSink sink;

        private readonly byte[] buffer = new byte[4096];

        private int frameSize;

        private long streamSize;

        private byte[] localBuffer;

        private bool stop;

        private readonly int width;

        private readonly int height;

        private readonly int frameRate;

        public FFMpegPreview(int width, int height, double frameRate)
        {
            this.stream = new SlidingStream();
            this.width = width;
            this.height = height;
            this.frameRate = (int)frameRate;
        }

        public FFMpegPreview(IMediaAnalysis analysis)
        {
            this.stream = new SlidingStream();
            this.width = analysis.PrimaryVideoStream.Width;
            this.height = analysis.PrimaryVideoStream.Height;
            // Previews built from an analysis ask FFmpeg, through the -r option in GetArgs, for
            // one frame per second.
            this.frameRate = 1;
        }

        public Action<FFMpegArgumentOptions> GetArgs()
        {
            return options => options
             .WithCustomArgument($"-c:v rawvideo -r {this.frameRate} -s {this.width}x{this.height} -pix_fmt bgr24 -f rawvideo");
        }

        /// <summary>
        /// This is null until Start has run, and each Start replaces it with a new sink over the
        /// current stream.
        /// </summary>
        public StreamPipeSink GetSink()
        {
            return this.sink;
        }

        public void Start()
        {
            this.sink = new StreamPipeSink(this.stream);
            this.streamSize = 0;
            this.stop = false;

            // Bytes per packed bgr24 frame are three per pixel with no row padding; for 640x480
            // that is 921,600.
            this.frameSize = this.width * 3 * this.height;
            // The extra buffer.Length bytes absorb a read that crosses a frame boundary.
            // streamSize is below frameSize before each read, so adding at most 4096 bytes never
            // overruns.
            this.localBuffer = new byte[this.frameSize + this.buffer.Length];
            Task.Run(this.MemoryReadThread);
        }

        public void Stop()
        {
            this.stop = true;
            this.stream?.Dispose();
            this.stream = null;
        }

        private void MemoryReadThread()
        {
            while (true)
            {
                // The flag is checked only between reads, so a Read in progress completes before
                // the loop can exit.
                if (this.stop)
                {
                    break;
                }

                int result = this.stream.Read(this.buffer, 0, this.buffer.Length);

                Array.Copy(this.buffer, 0L, this.localBuffer, this.streamSize, result);
                this.streamSize += result;

                if (this.streamSize >= this.frameSize)
                {
                    if (this.OnBitmap != null)
                    {
                        var bmp = new Bitmap(this.width, this.height, PixelFormat.Format24bppRgb);

                        var data = bmp.LockBits(new Rectangle(0, 0, bmp.Width, bmp.Height), ImageLockMode.WriteOnly, PixelFormat.Format24bppRgb);

                        for (int y = 0; y < this.height; y++)
                        {
                            // Source rows are tightly packed at width*3 bytes while Bitmap rows
                            // lie Stride bytes apart, so each row is copied on its own.
                            Marshal.Copy(this.localBuffer, y * this.width * 3, data.Scan0 + (y * data.Stride), this.width * 3);
                        }

                        bmp.UnlockBits(data);

                        this.OnBitmap(this, bmp);
                    }

                    if (this.OnBuffer != null)
                    { 
                        // The unmanaged copy is freed once the handlers return, so subscribers
                        // must copy the data during the call. Its rows are padded to the RGB24 stride.
                        int stride = ImageHelper.GetStrideRGB24(this.width);
                        var ptr = Marshal.AllocCoTaskMem(stride * this.height);
                        bool handled = false;

                        try
                        {
                            for (int y = 0; y < this.height; y++)
                            {
                                Marshal.Copy(this.localBuffer, y * this.width * 3, ptr + (y * stride), this.width * 3);
                            }

                            VideoFrameBufferEventArgs evArg = new VideoFrameBufferEventArgs(
                                ptr, stride * this.height, this.width, this.height, stride,
                                RAWImageColorSpace.RGB24, this.frameRate, TimeSpan.Zero, TimeSpan.Zero, TimeSpan.Zero, ref handled, VFVideoStreamType.Decoder);

                            this.OnBuffer(this, evArg);
                        }
                        finally
                        {
                            Marshal.FreeCoTaskMem(ptr);
                        }
                    }

                    // This keeps the bytes past the completed frame. For example, with frameSize
                    // 12 and streamSize 15, three bytes move to the front and streamSize becomes
                    // 3.
                    this.streamSize -= this.frameSize;
                    Array.Copy(this.localBuffer, this.frameSize, this.localBuffer, 0L, this.streamSize);
                }
            }
        }

        private void ReleaseUnmanagedResources()
        {
            this.stop = true;
        }

        private void Dispose(bool disposing)
        {
            this.ReleaseUnmanagedResources();
            if (disposing)
            {
                this.stream?.Dispose();
                this.stream = null;
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
