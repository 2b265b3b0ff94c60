namespace VisioForge.Types
{
    using System;
    using System.Drawing;

    /// <summary>
    /// Playback stopped at a position (milliseconds).
    /// </summary>
    public class StopEventArgs : EventArgs
    {
        public StopEventArgs(int position)
        {
            Position = position;
        }

        public int Position { get; }
    }

    /// <summary>
    /// A DVD error or warning, as text.
    /// </summary>
    public class DVDEventArgs : EventArgs
    {
        public DVDEventArgs(string message)
        {
            Message = message;
        }

        public string Message { get; }
    }

    /// <summary>
    /// The DVD navigator entered another domain.
    /// </summary>
    public class DVDDomainChangedEventArgs : EventArgs
    {
        public DVDDomainChangedEventArgs(VFDVDDomain domain)
        {
            Domain = domain;
        }

        public VFDVDDomain Domain { get; }
    }

    /// <summary>
    /// The disc asks for another parental level; a handler clears Accept to refuse it.
    /// </summary>
    public class DVDParentalLevelChangedEventArgs : EventArgs
    {
        public DVDParentalLevelChangedEventArgs(ref bool accept)
        {
            Accept = accept;
        }

        public bool Accept { get; set; }
    }

    /// <summary>
    /// The current video frame as a bitmap (reused for the next frame: clone it to keep it).
    /// </summary>
    public partial class VideoFrameBitmapEventArgs : EventArgs
    {
        public VideoFrameBitmapEventArgs(ref Bitmap frame, ref bool updateData)
        {
            Frame = frame;
            UpdateData = updateData;
        }

        public Bitmap Frame { get; }

        public bool UpdateData { get; set; }
    }

    /// <summary>
    /// Motion found by the effects filter: the level and the per-cell motion matrix.
    /// </summary>
    public partial class MotionDetectionEventArgs : EventArgs
    {
        public MotionDetectionEventArgs(int level, ref byte[] matrix)
        {
            Level = level;
            Matrix = matrix;
        }

        public int Level { get; }

        public byte[] Matrix { get; }
    }

    /// <summary>
    /// Horizontal alignment of a text logo.
    /// </summary>
    public enum VFTextAlign
    {
        Left,
        Center,
        Right
    }

    /// <summary>
    /// Text rendering of a text logo (the GDI+ text rendering hints).
    /// </summary>
    public enum VFTextAntialiasingMode
    {
        SystemDefault,
        SingleBitPerPixelGridFit,
        SingleBitPerPixel,
        AntiAliasGridFit,
        AntiAlias,
        ClearTypeGridFit
    }

    /// <summary>
    /// Drawing quality of a text logo.
    /// </summary>
    public enum VFTextDrawMode
    {
        Default,
        HighSpeed,
        HighQuality
    }
}
