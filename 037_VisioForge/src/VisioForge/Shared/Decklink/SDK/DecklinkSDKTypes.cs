namespace VisioForge.Shared.Decklink.SDK
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Audio codec of a streaming audio packet.
    /// </summary>
    public enum _BMDStreamingAudioCodec
    {
        bmdStreamingAudioCodecAAC = 0x41414320
    }

    /// <summary>
    /// Arguments of an asynchronous raw device command.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct DecklinkRawCommandAsync
    {
        public IntPtr Command;

        public uint LenCommand;

        public IntPtr Response;

        public uint LenResponse;

        public IntPtr CompletionEvent;
    }
}
