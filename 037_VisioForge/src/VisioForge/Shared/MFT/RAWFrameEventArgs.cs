namespace VisioForge.Shared.MFT
{
    using System;

    /// <summary>
    /// Carries a raw video frame to the frame event.
    /// </summary>
    public class RAWVideoFrameEventArgs : EventArgs
    {
        public RAWVideoFrame Frame { get; }

        public RAWVideoFrameEventArgs(RAWVideoFrame frame)
        {
            Frame = frame;
        }
    }

    /// <summary>
    /// Carries a raw audio frame to the frame event.
    /// </summary>
    public class RAWAudioFrameEventArgs : EventArgs
    {
        public RAWAudioFrame Frame { get; }

        public RAWAudioFrameEventArgs(RAWAudioFrame frame)
        {
            Frame = frame;
        }
    }
}
