namespace VisioForge.Types
{
    using System;
    using System.Drawing;
    using System.Drawing.Imaging;

    /// <summary>
    /// A file of separate capture was opened or closed.
    /// </summary>
    public class SeparateCaptureFileEventArgs : EventArgs
    {
        public SeparateCaptureFileEventArgs(string fileName)
        {
            FileName = fileName;
        }

        public string FileName { get; }
    }

    /// <summary>
    /// The time-shift file the capture writes to was created.
    /// </summary>
    public class TimeshiftFileEventArgs : EventArgs
    {
        public TimeshiftFileEventArgs(string fileName)
        {
            FileName = fileName;
        }

        public string FileName { get; }
    }

    /// <summary>
    /// The source gave its first frame: its size and the time of that frame.
    /// </summary>
    public class SourceConnectedEventArgs : EventArgs
    {
        public SourceConnectedEventArgs(int width, int height, TimeSpan startTime)
        {
            Width = width;
            Height = height;
            StartTime = startTime;
        }

        public int Width { get; }

        public int Height { get; }

        public TimeSpan StartTime { get; }
    }

    /// <summary>
    /// The current settings need a higher edition than the one in use.
    /// </summary>
    public class LicenseEventArgs : EventArgs
    {
        public LicenseEventArgs(LicenseLevel level, string message)
        {
            Level = level;
            Message = message;
        }

        public LicenseLevel Level { get; }

        public string Message { get; }
    }

    /// <summary>
    /// One video frame in unmanaged memory (valid during the call only).
    /// </summary>
    public class VideoFrameBufferIntPtrEventArgs : EventArgs
    {
        public VideoFrameBufferIntPtrEventArgs(IntPtr buffer, int bufferLen, int width, int height, PixelFormat pixelFormat, long startTime, long stopTime, string sourceName)
        {
            Buffer = buffer;
            BufferLen = bufferLen;
            Width = width;
            Height = height;
            PixelFormat = pixelFormat;
            StartTime = startTime;
            StopTime = stopTime;
            SourceName = sourceName;
        }

        public IntPtr Buffer { get; }

        public int BufferLen { get; }

        public int Width { get; }

        public int Height { get; }

        public PixelFormat PixelFormat { get; }

        /// <summary>
        /// Start time, ms.
        /// </summary>
        public long StartTime { get; }

        /// <summary>
        /// Stop time, ms.
        /// </summary>
        public long StopTime { get; }

        public string SourceName { get; }
    }

    /// <summary>
    /// One raw video frame in the sender's memory; handlers may change it in place (the FFMPEG converter encodes it after them).
    /// </summary>
    public class VideoFrameRAWBufferEventArgs : EventArgs
    {
        public VideoFrameRAWBufferEventArgs(IntPtr buffer, int width, int height, PixelFormat pixelFormat, long startTime, long stopTime)
        {
            Buffer = buffer;
            Width = width;
            Height = height;
            PixelFormat = pixelFormat;
            StartTime = startTime;
            StopTime = stopTime;
        }

        public IntPtr Buffer { get; }

        public int Width { get; }

        public int Height { get; }

        public PixelFormat PixelFormat { get; }

        /// <summary>
        /// Start time, seconds.
        /// </summary>
        public double Timestamp => StartTime / 1000.0;

        /// <summary>
        /// Start time, ms.
        /// </summary>
        public long StartTime { get; }

        /// <summary>
        /// Stop time, ms.
        /// </summary>
        public long StopTime { get; }
    }

    /// <summary>
    /// Motion found by the advanced (object counting) detector: the same data the detector itself
    /// reports.
    /// </summary>
    public class MotionDetectionExEventArgs : AFMotionDetectionEventArgs
    {
        public MotionDetectionExEventArgs(float level, int objectsCount, ref Rectangle[] objectRectangles, ref float[,] motionGrid)
            : base(level, objectsCount, ref objectRectangles, ref motionGrid)
        {
        }
    }

    /// <summary>
    /// Faces found (or tracked) in a frame. A handler sets <see cref="Cancel"/> to stop the
    /// processing of this frame.
    /// </summary>
    public class AFFaceDetectionEventArgs : EventArgs
    {
        public AFFaceDetectionEventArgs(Rectangle[] faceRectangles, IntPtr buffer, int bufferLen, int width, int height, PixelFormat pixelFormat, long startTime, long stopTime, ref bool cancel)
        {
            FaceRectangles = faceRectangles;
            Buffer = buffer;
            BufferLen = bufferLen;
            Width = width;
            Height = height;
            PixelFormat = pixelFormat;
            StartTime = startTime;
            StopTime = stopTime;
            Cancel = cancel;
        }

        public Rectangle[] FaceRectangles { get; }

        public IntPtr Buffer { get; }

        public int BufferLen { get; }

        public int Width { get; }

        public int Height { get; }

        public PixelFormat PixelFormat { get; }

        public long StartTime { get; }

        public long StopTime { get; }

        public bool Cancel { get; set; }
    }

    /// <summary>
    /// The audio level of each channel, in dB (0 is full scale).
    /// </summary>
    public class AudioLevelEventArgs : EventArgs
    {
        public AudioLevelEventArgs(double[] channelLevelsDb)
        {
            ChannelLevelsDb = channelLevelsDb;
        }

        public double[] ChannelLevelsDb { get; }
    }

    /// <summary>
    /// A step of a TV tuner channel scan: the channel (or frequency) tried, whether a signal was
    /// found there, and the scan's progress in percent. The last step reports channel -1 and 100.
    /// </summary>
    public class TVTunerTuneChannelsEventArgs : EventArgs
    {
        public TVTunerTuneChannelsEventArgs(bool signalPresent, int channel, int frequency, int progress)
        {
            SignalPresent = signalPresent;
            Channel = channel;
            Frequency = frequency;
            Progress = progress;
        }

        public bool SignalPresent { get; }

        public int Channel { get; }

        public int Frequency { get; }

        public int Progress { get; }
    }

    /// <summary>
    /// A barcode read from a frame.
    /// </summary>
    public class BarcodeEventArgs : EventArgs
    {
        public BarcodeEventArgs(string value, string barcodeType)
        {
            Value = value;
            BarcodeType = barcodeType;
        }

        public string Value { get; }

        /// <summary>
        /// Format of the code read (e.g. QR_CODE, EAN_13).
        /// </summary>
        public string BarcodeType { get; }
    }

    /// <summary>
    /// A service (channel) the digital tuner found in the stream.
    /// </summary>
    public class BDAChannelEventArgs : EventArgs
    {
        public BDAChannelEventArgs(int serviceId, string name, string provider)
        {
            ServiceID = serviceId;
            Name = name;
            Provider = provider;
        }

        public int ServiceID { get; }

        public string Name { get; }

        public string Provider { get; }
    }
}
