using System;
using System.IO;

namespace VisioForge.Kinect
{
    /// <summary>
    /// Passes the Kinect microphone's audio (16-bit mono PCM, as the speech recognizer reads it) through unchanged
    /// and works out the energy of what each read brought: the mean square of its samples, full scale 1.
    /// </summary>
    public class EnergyCalculatingPassThroughStream : Stream
    {
        private readonly Stream baseStream;

        /// <summary>
        /// The low byte of a sample whose high byte comes with the next read, or -1.
        /// </summary>
        private int pendingByte = -1;

        public EnergyCalculatingPassThroughStream(Stream stream)
        {
            this.baseStream = stream;
        }

        /// <summary>
        /// The energy of the samples of the last read that completed any (0 before that).
        /// </summary>
        public double Energy { get; private set; }

        public override bool CanRead => true;

        public override bool CanSeek => false;

        public override bool CanWrite => false;

        public override long Length => throw new NotSupportedException();

        public override long Position
        {
            get => throw new NotSupportedException();
            set => throw new NotSupportedException();
        }

        public override int Read(byte[] buffer, int offset, int count)
        {
            int read = this.baseStream.Read(buffer, offset, count);

            double sum = 0;
            int samples = 0;
            for (int i = offset; i < offset + read; i++)
            {
                if (this.pendingByte < 0)
                {
                    this.pendingByte = buffer[i];
                    continue;
                }

                double sample = (short)(this.pendingByte | (buffer[i] << 8)) / 32768.0;
                sum += sample * sample;
                samples++;
                this.pendingByte = -1;
            }

            if (samples > 0)
            {
                this.Energy = sum / samples;
            }

            return read;
        }

        public override void Flush()
        {
        }

        public override long Seek(long offset, SeekOrigin origin) => throw new NotSupportedException();

        public override void SetLength(long value) => throw new NotSupportedException();

        public override void Write(byte[] buffer, int offset, int count) => throw new NotSupportedException();

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.baseStream.Dispose();
            }

            base.Dispose(disposing);
        }
    }
}
