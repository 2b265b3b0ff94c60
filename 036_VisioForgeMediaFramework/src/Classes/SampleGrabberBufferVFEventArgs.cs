using System;

namespace VisioForge.MediaFramework.Classes
{
    /// <summary>
    /// Class wrapping the arguments for the FilterChain OnBuffer notification
    /// </summary>
    public class SampleGrabberBufferVFEventArgs : EventArgs
    {
        /// <summary>
        /// Start time
        /// </summary>
        public long StartTime { get; private set; }

        /// <summary>
        /// Stop time
        /// </summary>
        public long StopTime { get; private set; }

        /// <summary>
        /// Buffer pointer
        /// </summary>
        public IntPtr Buffer { get; set; }

        /// <summary>
        /// Buffer length
        /// </summary>
        public int BufferLen { get; set; }

        public SampleGrabberBufferVFEventArgs(IntPtr buffer, int bufferLen, long startTime, long stopTime)
        {
            this.Buffer = buffer;
            this.BufferLen = bufferLen;
            this.StartTime = startTime;
            this.StopTime = stopTime;
        }
    }
}
