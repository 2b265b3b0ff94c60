namespace VisioForge.MediaFramework.Classes
{
    using System;

    /// <summary>
    /// Arguments class of motion source event.
    /// </summary>
    public class MotionDetectionInternalEventArgs : EventArgs
    {
        /// <summary>
        /// Gets the handle.
        /// </summary>
        /// <value>
        /// The handle.
        /// </value>
        public IntPtr Handle { get; private set; }

        /// <summary>
        /// Gets the buffer.
        /// </summary>
        /// <value>
        /// The buffer.
        /// </value>
        public IntPtr Buffer { get; private set; }

        /// <summary>
        /// Gets the length of the buffer.
        /// </summary>
        /// <value>
        /// The length of the buffer.
        /// </value>
        public int BufferLen { get; private set; }

        /// <summary>
        /// Gets the similarity.
        /// </summary>
        /// <value>
        /// The similarity.
        /// </value>
        public int Similarity { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="MotionDetectionInternalEventArgs" /> class.
        /// </summary>
        /// <param name="handle">The handle.</param>
        /// <param name="buffer">The buffer.</param>
        /// <param name="bufferLen">Length of the buffer.</param>
        /// <param name="similarity">The similarity.</param>
        public MotionDetectionInternalEventArgs(IntPtr handle, IntPtr buffer, int bufferLen, int similarity)
        {
            // Only the pointer values are stored. Nothing here copies or frees the memory behind
            // Buffer, and BufferLen is not checked against it. Handle and similarity pass through
            // unchanged.
            this.Handle = handle;
            this.Buffer = buffer;
            this.BufferLen = bufferLen;
            this.Similarity = similarity;
        }
    }
}
