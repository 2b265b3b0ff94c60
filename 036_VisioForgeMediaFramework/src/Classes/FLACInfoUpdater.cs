using System;
using System.IO;

using NLog;

namespace VisioForge.MediaFramework.Classes
{
    /// <summary>
    /// Provides simple update of a stream's metadata.
    /// </summary>
    public class FLACInfoUpdater
    {
        #region Private Fields

        /// <summary>
        /// The logger object.
        /// </summary>
        protected static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Information about the stream.
        /// </summary>
        private FlacStreaminfo streamInfo;

        /// <summary>
        /// The stream we are going to update.
        /// </summary>
        private Stream stream;

        /// <summary>
        /// Metadata block type to read next.
        /// </summary>
        private FlacMetadataBlockType nextBlockType;

        #endregion

        #region Constructors and Destructors
        
        /// <summary>
        /// Initializes the updater object.
        /// </summary>
        /// <param name="stream">The stream we are going to update</param>
        public FLACInfoUpdater(Stream stream)
        {
            this.stream = stream;
            this.nextBlockType = FlacMetadataBlockType.Invalid;
        }
        
        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// Updates the stream's metadata to reflect new duration.
        /// </summary>
        /// <param name="duration">The new duration of the stream in milliseconds.</param>
        public void Update(long duration)
        {
            // The metadata must be read first, because the update reuses every field except the
            // sample count.
            this.ReadMetadata();
            this.UpdateStream(duration);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Reads some bytes from the stream object.
        /// </summary>
        /// <param name="bytes">The number of bytes to read.</param>
        /// <returns>The byte array of read data.</returns>
        private byte[] ReadBytes(int bytes)
        {
            var readBytes = new byte[bytes];
            // A short read is only logged; the rest of the array stays zero and is returned
            // anyway.
            if (this.stream.Read(readBytes, 0, readBytes.Length) != readBytes.Length)
            {
                Logger?.Error("Unexpected end of stream: expected {0} bytes", bytes);
            }

            return readBytes;
        }
        
        /// <summary>
        /// Seeks to the beginning of the stream and reads
        /// and verifies the "fLaC" marker.
        /// </summary>
        private void ReadToCurrentMarker()
        {
            // Seek to the start of the file
            this.stream.Seek(0, SeekOrigin.Begin);

            // Reading to the FLAC marker, which is "fLaC"
            var flacMarker = new byte[GlobalDefinesFLAC.FlacMarker.Length];
            if (this.stream.Read(flacMarker, 0, flacMarker.Length) != flacMarker.Length)
            {
                Logger?.Error("Unexpected end of stream: fLaC is expected");
            }

            // Every mismatching byte is logged, and reading goes on from the position after the
            // marker.
            for (var i = 0; i < flacMarker.Length; ++i)
            {
                if (flacMarker[i] != GlobalDefinesFLAC.FlacMarker[i])
                {
                    Logger?.Error("Invalid stream marker: fLaC is expected");
                }
            }
        }

        /// <summary>
        /// Reads the FLAC STREAMINFO block to the streamInfo.
        /// </summary>
        private void ReadMetadata()
        {
            ReadToCurrentMarker();
            this.ReadMetadataInternal();
        }

        /// <summary>
        /// Reads the first metadata block header and, if it is STREAMINFO, its data.
        /// </summary>
        private void ReadMetadataInternal()
        {
            var blockHeader = this.stream.ReadByte();
            if (blockHeader < 0)
            {
                Logger?.Error("Unexepted end of stream: metadata block expected");
            }

            // The top bit of the header byte marks the last metadata block; only the low 7 bits
            // are the block type.
            this.nextBlockType = (FlacMetadataBlockType)(blockHeader & 0x7f);
            var lengthBytes = this.ReadBytes(3);
            // The block length is a 24-bit big-endian value following the type byte.
            var length = (lengthBytes[0] << 16) | (lengthBytes[1] << 8) | lengthBytes[2];

            // Only a first block of type STREAMINFO is parsed; any other type leaves streamInfo
            // unset, and the later update relies on it.
            if (this.nextBlockType == FlacMetadataBlockType.StreamInfo)
            {
                this.ReadStreamInfo(length);
            }
        }

        /// <summary>
        /// Reads length bytes of metadata and stores it into
        /// the global streamInfo.
        /// </summary>
        /// <param name="length">Number of bytes in the block.</param>
        private void ReadStreamInfo(int length)
        {
            // STREAMINFO needs at least 34 bytes: 18 bytes of fields and a 16-byte MD5.
            if (length < 34)
            {
                Logger?.Error("Invalid STREAMINFO block size");
            }

            byte[] bytes = this.ReadBytes(length);
            this.streamInfo = new FlacStreaminfo
                         {
                             MinBlockSize = (bytes[0] << 8) | bytes[1],
                             MaxBlockSize = (bytes[2] << 8) | bytes[3],
                             MinFrameSize = (bytes[4] << 16) | (bytes[5] << 8) | bytes[6],
                             MaxFrameSize = (bytes[7] << 16) | (bytes[8] << 8) | bytes[9],
                             SampleRate = ((bytes[10] << 16) | (bytes[11] << 8) | bytes[12]) >> 4,
                             ChannelsCount = ((bytes[12] >> 1) & 7) + 1,
                             BitsPerSample = (((bytes[12] & 1) << 4) | (bytes[13] >> 4)) + 1,
                             TotalSampleCount = ((long)(bytes[13] & 0xF) << 32) | ((uint)bytes[14] << 24) | (((uint)bytes[15] << 16) | ((uint)bytes[16] << 8) | bytes[17]),
                             MD5 = new byte[16]
                         };

            // The MD5 signature is bytes 18-33 of the block and is written back unchanged.
            Array.Copy(bytes, 18, this.streamInfo.MD5, 0, 16);
        }

        /// <summary>
        /// Updates the global streamInfo with new duration and
        /// save it to the stream.
        /// </summary>
        /// <param name="duration">New duration of the stream in milliseconds.</param>
        private void UpdateStream(long duration)
        {
            // Seeks back to the start and passes the marker again, so the stream sits on the first
            // block header before the in-place write.
            this.ReadToCurrentMarker();
            this.UpdateInternal(duration);
        }

        /// <summary>
        /// Updates the global streamInfo with new duration and
        ///  saves it to the stream.
        /// </summary>
        /// <param name="duration">New duration of the stream in milliseconds.</param>
        private void UpdateInternal(long duration)
        {
            if (duration > 0)
            {
                // Milliseconds to samples at the stored rate, truncated: 2500 ms at 44100 Hz gives
                // 110250 samples. A zero or negative duration leaves the count read from the file.
                this.streamInfo.TotalSampleCount = (long)((duration / 1000.0) * this.streamInfo.SampleRate);
            }

            var blockHeader = this.stream.ReadByte();
            if (blockHeader < 0)
            {
                Logger?.Error("Unexepted end of stream: metadata block expected");
            }

            this.nextBlockType = (FlacMetadataBlockType)(blockHeader & 0x7f);

            // Skip the block length
            this.ReadBytes(3);

            // The write starts right after the 4-byte block header, so the fixed STREAMINFO layout
            // is overwritten in place; the block length itself is never rewritten.
            this.stream.WriteByte((byte)(this.streamInfo.MinBlockSize >> 8));
            this.stream.WriteByte((byte)this.streamInfo.MinBlockSize);
            this.stream.WriteByte((byte)(this.streamInfo.MaxBlockSize >> 8));
            this.stream.WriteByte((byte)this.streamInfo.MaxBlockSize);
            this.stream.WriteByte((byte)(this.streamInfo.MinFrameSize >> 16));
            this.stream.WriteByte((byte)(this.streamInfo.MinFrameSize >> 8));
            this.stream.WriteByte((byte)this.streamInfo.MinFrameSize);
            this.stream.WriteByte((byte)(this.streamInfo.MaxFrameSize >> 16));
            this.stream.WriteByte((byte)(this.streamInfo.MaxFrameSize >> 8));
            this.stream.WriteByte((byte)this.streamInfo.MaxFrameSize);

            // Packs bytes 10-13 of STREAMINFO: 20-bit sample rate, 3-bit channels-1, 5-bit
            // bits-per-sample-1 and the top 4 bits of the 36-bit sample count. For 44100 Hz, 2
            // channels, 16 bits and a small count this gives 0x0AC44CF0.
            uint channels = (uint)this.streamInfo.SampleRate << 12 | (uint)(this.streamInfo.ChannelsCount - 1) << 9 | (uint)(this.streamInfo.BitsPerSample - 1) << 4 | (byte)(this.streamInfo.TotalSampleCount >> 32);

            this.stream.WriteByte((byte)(channels >> 24));
            this.stream.WriteByte((byte)(channels >> 16));
            this.stream.WriteByte((byte)(channels >> 8));
            this.stream.WriteByte((byte)channels);
            this.stream.WriteByte((byte)(this.streamInfo.TotalSampleCount >> 24));
            this.stream.WriteByte((byte)(this.streamInfo.TotalSampleCount >> 16));
            this.stream.WriteByte((byte)(this.streamInfo.TotalSampleCount >> 8));
            this.stream.WriteByte((byte)this.streamInfo.TotalSampleCount);

            // A missing signature is written as 16 zero bytes so that the block keeps its size.
            byte[] md5sum = this.streamInfo.MD5;
            if (md5sum == null)
            {
                md5sum = new byte[16];
            }

            this.stream.Write(md5sum, 0, 16);
        }

        #endregion
    }
}
