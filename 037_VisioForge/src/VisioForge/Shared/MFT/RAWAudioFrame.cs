using System;

namespace VisioForge.Shared.MFT
{
    /// <summary>
    /// RAW_AUDIO_FRAME
    /// </summary>
    public struct RAWAudioFrame
    {
        /// <summary>
        /// Audio data buffer
        /// </summary>
        public IntPtr Buffer;

        /// <summary>
        /// Audio data buffer size
        /// </summary>
        public int BufferSize;

        /// <summary>
        /// Audio info
        /// </summary>
        public VFMFBaseAudioInfo Info;

        /// <summary>
        /// Audio frame timestamp
        /// </summary>
        public long Timestamp;

        /// <summary>
        /// Audio frame duration
        /// </summary>
        public long Duration;
    }
}
