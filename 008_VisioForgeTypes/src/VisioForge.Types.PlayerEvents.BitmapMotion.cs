namespace VisioForge.Types
{
    using System;
    using System.Drawing;

    /// <summary>
    /// The capture and edit engines' frames: with their times, rate and source.
    /// </summary>
    public partial class VideoFrameBitmapEventArgs
    {
        /// <summary>
        /// Frame with start and stop times in milliseconds, named by its source.
        /// </summary>
        public VideoFrameBitmapEventArgs(ref Bitmap frame, ref bool updateData, long startTime, long stopTime, string sourceName)
        {
            Frame = frame;
            UpdateData = updateData;
            StartTime = TimeSpan.FromMilliseconds(startTime);
            StopTime = TimeSpan.FromMilliseconds(stopTime);
            SourceName = sourceName;
        }

        /// <summary>
        /// Frame of a stream, with its times as time spans.
        /// </summary>
        public VideoFrameBitmapEventArgs(ref Bitmap frame, double frameRate, ref bool updateData, TimeSpan startTime, TimeSpan stopTime, VFVideoStreamType sourceStream)
        {
            Frame = frame;
            FrameRate = frameRate;
            UpdateData = updateData;
            StartTime = startTime;
            StopTime = stopTime;
            SourceStream = sourceStream;
        }

        /// <summary>
        /// Frame of a stream, with its times in seconds.
        /// </summary>
        public VideoFrameBitmapEventArgs(ref Bitmap frame, double frameRate, ref bool updateData, double startTime, double stopTime, VFVideoStreamType sourceStream)
            : this(ref frame, frameRate, ref updateData, TimeSpan.FromSeconds(startTime), TimeSpan.FromSeconds(stopTime), sourceStream)
        {
        }

        public double FrameRate { get; }

        public TimeSpan StartTime { get; }

        public TimeSpan StopTime { get; }

        public string SourceName { get; }

        public VFVideoStreamType SourceStream { get; }
    }

    /// <summary>
    /// Motion found by the frame comparison, with a matrix the sender doesn't reuse.
    /// </summary>
    public partial class MotionDetectionEventArgs
    {
        public MotionDetectionEventArgs(int level, byte[] matrix)
        {
            Level = level;
            Matrix = matrix;
        }
    }
}
