namespace VisioForge.MediaFramework.Classes
{
    using System;
    using System.Drawing;
    using System.IO;
    using System.Net;
    using System.Threading;

    using global::AForge.Video;

    /// <summary>
    /// Reads an MJPEG stream over HTTP (multipart JPEG images) and raises each decoded frame.
    /// </summary>
    public class VFMJPEGStream
    {
        private const int BufferSize = 1024 * 1024;

        private readonly string source;

        private Thread thread;

        private ManualResetEvent stopEvent;

        public VFMJPEGStream(string source)
        {
            this.source = source;
        }

        public event NewFrameEventHandler NewFrame;

        public event VideoSourceErrorEventHandler VideoSourceError;

        public event PlayingFinishedEventHandler PlayingFinished;

        public string Login { get; set; }

        public string Password { get; set; }

        /// <summary>Frames received since the start.</summary>
        public int FramesReceived { get; private set; }

        public bool IsRunning => this.thread != null && this.thread.IsAlive;

        public void Start()
        {
            if (this.IsRunning)
            {
                return;
            }

            this.FramesReceived = 0;
            this.stopEvent = new ManualResetEvent(false);
            this.thread = new Thread(this.WorkerThread) { IsBackground = true, Name = this.source };
            this.thread.Start();
        }

        public void Stop()
        {
            if (!this.IsRunning)
            {
                return;
            }

            this.stopEvent.Set();
            this.thread.Join(3000);
            this.thread = null;
        }

        private void WorkerThread()
        {
            var reason = ReasonToFinishPlaying.StoppedByUser;
            var buffer = new byte[BufferSize];

            try
            {
                var request = (HttpWebRequest)WebRequest.Create(this.source);
                if (!string.IsNullOrEmpty(this.Login))
                {
                    request.Credentials = new NetworkCredential(this.Login, this.Password);
                }

                using (var response = request.GetResponse())
                using (var stream = response.GetResponseStream())
                {
                    int filled = 0;
                    while (!this.stopEvent.WaitOne(0, false))
                    {
                        if (filled == buffer.Length)
                        {
                            filled = 0; // no complete image in a whole buffer: start over
                        }

                        int read = stream.Read(buffer, filled, buffer.Length - filled);
                        if (read == 0)
                        {
                            reason = ReasonToFinishPlaying.EndOfStreamReached;
                            break;
                        }

                        filled += read;
                        filled = this.TakeFrames(buffer, filled);
                    }
                }
            }
            catch (Exception ex)
            {
                this.VideoSourceError?.Invoke(this, new VideoSourceErrorEventArgs(ex.Message));
                reason = ReasonToFinishPlaying.VideoSourceError;
            }

            this.PlayingFinished?.Invoke(this, reason);
        }

        /// <summary>
        /// Raises every complete JPEG (FF D8 ... FF D9) in the buffer; returns the bytes kept.
        /// </summary>
        private int TakeFrames(byte[] buffer, int filled)
        {
            int start = IndexOf(buffer, 0, filled, 0xD8);
            while (start != -1)
            {
                int end = IndexOf(buffer, start + 2, filled, 0xD9);
                if (end == -1)
                {
                    break;
                }

                int length = end + 2 - start;
                using (var ms = new MemoryStream(buffer, start, length))
                using (var bitmap = (Bitmap)Image.FromStream(ms))
                {
                    this.FramesReceived++;
                    this.NewFrame?.Invoke(this, new NewFrameEventArgs(bitmap));
                }

                start = IndexOf(buffer, end + 2, filled, 0xD8);
                if (start == -1)
                {
                    return 0;
                }

                Array.Copy(buffer, start, buffer, 0, filled - start);
                filled -= start;
                start = 0;
            }

            return filled;
        }

        private static int IndexOf(byte[] buffer, int from, int to, byte marker)
        {
            for (int i = from; i < to - 1; i++)
            {
                if (buffer[i] == 0xFF && buffer[i + 1] == marker)
                {
                    return i;
                }
            }

            return -1;
        }
    }
}
