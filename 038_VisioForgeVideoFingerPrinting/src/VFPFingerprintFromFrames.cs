/*
 * Builds one fingerprint from frames pushed one at a time instead of from a file. A caller creates
 * it with the frame rate, size and total duration, calls Push for each frame in order, then calls
 * Build once. Every Push overload ends in Push(IntPtr, int), which stamps the frame with a time
 * taken from its index and passes it to VFPSearch.Process, adding to the shared search data. The
 * byte array and Bitmap overloads first copy the frame into one reused unmanaged RGB24 buffer,
 * which is allocated on the first push and freed by the finalizer.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using VisioForge.Shared.WIN32;

namespace VisioForge.VideoFingerPrinting
{
    public class VFPFingerprintFromFrames
    {
        readonly double _frameRate;
        readonly int _width;
        readonly int _height;

        VFPSearchData _data;
        readonly TimeSpan _totalDuration;
        /// <summary>
        /// Number of frames pushed so far, used as the index for the next frame's timestamp.
        /// </summary>
        long _id;
        readonly long _frameDuration;

        private int _tempBufferSize = 0;
        private IntPtr _tempBuffer = IntPtr.Zero;

        public VFPFingerprintFromFrames(double frameRate, int width, int height, TimeSpan totalDuration)
        {
            this._frameRate = frameRate;
            // Whole milliseconds per frame, truncated: 30 fps gives 33 ms. Frame timestamps are
            // computed from the frame rate directly so that they do not drift.
            this._frameDuration = (long)(1000.0 / frameRate);
            this._width = width;
            this._height = height;
            this._totalDuration = totalDuration;

            this._data = new VFPSearchData(totalDuration);
            this._id = 0;
        }

        public void Push(byte[] rgb24frame)
        {
            if (rgb24frame.Length != _width * _height * 3)
            {
                throw new Exception("Wrong RGB24 buffer size.");
            }

            // The buffer is allocated once, on the first push, and reused by every later push of
            // either overload.
            if (this._tempBufferSize == 0)
            {
                this._tempBufferSize = rgb24frame.Length;
                this._tempBuffer = Marshal.AllocCoTaskMem(this._tempBufferSize);
            }

            Marshal.Copy(rgb24frame, 0, this._tempBuffer, this._tempBufferSize);

            Push(this._tempBuffer, this._tempBufferSize);
        }

        public void Push(Bitmap frame)
        {
            if (frame.Width != _width ||
                frame.Height != _height)
            {
                throw new Exception("Wrong frame resolution.");
            }

            if (this._tempBufferSize == 0)
            {
                this._tempBufferSize = _width * _height * 3;
                this._tempBuffer = Marshal.AllocCoTaskMem(this._tempBufferSize);
            }

            if (frame.PixelFormat == PixelFormat.Format24bppRgb)
            {
                BitmapData data = new BitmapData();
                frame.LockBits(new System.Drawing.Rectangle(0, 0, _width, _height), ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb, data);
                
                IntPtr ptr = data.Scan0;
                // Bitmap rows may be padded: at width 101 a row holds 303 bytes of pixels but has
                // a stride of 304. Rows are therefore copied one at a time, so they are packed
                // tightly in the buffer.
                int stride = data.Stride;

                var dataStride = frame.Width * 3;

                // append data line by line
                for (int y = 0; y < frame.Height; y++)
                {
                    IntPtr dest = new IntPtr(_tempBuffer.ToInt64() + dataStride * y);
                    IntPtr src = new IntPtr(ptr.ToInt64() + stride * y);
                    Win32API.CopyMemory(dest, src, dataStride);
                }

                frame.UnlockBits(data);
                data = null;

                Push(this._tempBuffer, this._tempBufferSize);
            }
            else
            {
                // Other pixel formats are converted by wrapping the buffer in a 24-bit Bitmap with
                // packed rows and drawing the frame into it, so the converted pixels land directly
                // in the buffer.
                Bitmap clone = new Bitmap(_width, _height, this._width * 3, PixelFormat.Format24bppRgb, this._tempBuffer);
                using (Graphics gr = Graphics.FromImage(clone))
                {
                    gr.DrawImage(frame, new Point(0, 0));
                }

                Push(this._tempBuffer, this._tempBufferSize);
                clone.Dispose();
            }
        }

        public void Push(IntPtr rgb24frame, int rgb24frameSize)
        {
            // At 25 fps, the frame with index 30 gets 30 * 1000 / 25 = 1200 ms.
            var ts = TimeSpan.FromMilliseconds(_id * 1000.0 / _frameRate);
            VFPSearch.Process(rgb24frame, _width, _height, _width * 3, ts, ref _data);
            _id++;
        }

        /// <summary>
        /// Copies the native result into a managed array and fills the metadata from the
        /// constructor values, with both durations set to the given total duration. The search data
        /// is freed afterward.
        /// </summary>
        public VFPFingerPrint Build()
        {
            long length;
            var data = VFPSearch.Build(out length, ref _data);

            VFPFingerPrint fp = new VFPFingerPrint
            {
                Data = new byte[length],
                OriginalFilename = "",
                OriginalDuration = _totalDuration,
                Duration = _totalDuration,
                ID = Guid.NewGuid(),
                Width = _width,
                Height = _height,
                FrameRate = _frameRate
            };
            Marshal.Copy(data, fp.Data, 0, (int)length);

            _data.Free();
            return fp;
        }

        ~VFPFingerprintFromFrames()
        {
            if (this._tempBuffer != IntPtr.Zero)
            {
                Marshal.FreeCoTaskMem(this._tempBuffer);
                this._tempBuffer = IntPtr.Zero;
            }
        }
    }
}
