namespace VisioForge.Types
{
    using System;

    /// <summary>
    /// Raw closed captions data of one sample.
    /// </summary>
    public class ClosedCaptionsBufferEventArgs : EventArgs
    {
        public ClosedCaptionsBufferEventArgs(IntPtr buffer, int bufferLen, long startTime, long stopTime)
        {
            this.Buffer = buffer;
            this.BufferLen = bufferLen;
            this.StartTime = startTime;
            this.StopTime = stopTime;
        }

        public IntPtr Buffer { get; }

        public int BufferLen { get; }

        /// <summary>Start time in milliseconds.</summary>
        public long StartTime { get; }

        /// <summary>Stop time in milliseconds (0 when not known).</summary>
        public long StopTime { get; }
    }

    /// <summary>
    /// Text decoded from one closed captions pair.
    /// </summary>
    public class ClosedCaptionsTextEventArgs : EventArgs
    {
        public ClosedCaptionsTextEventArgs(string text, long startTime, long stopTime)
        {
            this.Text = text;
            this.StartTime = startTime;
            this.StopTime = stopTime;
        }

        public string Text { get; }

        /// <summary>Start time in milliseconds.</summary>
        public long StartTime { get; }

        /// <summary>Stop time in milliseconds (0 when not known).</summary>
        public long StopTime { get; }
    }
}
