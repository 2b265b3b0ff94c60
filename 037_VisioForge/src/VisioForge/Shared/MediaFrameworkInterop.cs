// Interop declarations of VisioForge.Shared that 036 names: the NDI runtime wrapper (VisioForge.Shared.NDI), the DeckLink SDK interfaces and enums (VisioForge.Shared.Decklink.SDK), the filter registration interface.

namespace VisioForge.Shared.NDI
{
    using System;

    public class Sender
    {
    }

    public class Source
    {
    }

    public class AudioFrame
    {
    }

    public class VideoFrame
    {
    }
}

namespace VisioForge.Shared.NDI.Pinvoke
{
    using System;

    public static class NDIlib
    {
    }
}

namespace VisioForge.Shared.Interfaces
{
    using System;

    public interface IVFRegister
    {
    }
}

namespace VisioForge.Shared.Decklink.SDK
{
    using System;

    public enum _BMDDisplayMode
    {
        bmdModeNTSC = 0,
        bmdModeNTSCp = 1,
        bmdModeNTSC2398 = 2,
        bmdModePAL = 3,
        bmdModePALp = 4,
        bmdModeHD1080p2398 = 5,
        bmdModeHD1080p2398d = 6,
        bmdModeHD1080p24 = 7,
        bmdModeHD1080p25 = 8,
        bmdModeHD1080i50 = 9,
        bmdModeHD1080p2997 = 10,
        bmdModeHD1080i5994 = 11,
        bmdModeHD1080p30 = 12,
        bmdModeHD1080i6000 = 13,
        bmdModeHD1080p50 = 14,
        bmdModeHD1080p5994 = 15,
        bmdModeHD1080p6000 = 16,
        bmdModeHD720p50 = 17,
        bmdModeHD720p5994 = 18,
        bmdModeHD720p60 = 19,
        bmdMode2kDCI2398 = 20,
        bmdMode2kDCI24 = 21,
        bmdMode2kDCI25 = 22,
        bmdMode4K2160p2398 = 23,
        bmdMode4K2160p24 = 24,
        bmdMode4K2160p25 = 25,
        bmdMode4K2160p2997 = 26,
        bmdMode4K2160p30 = 27,
        bmdMode4K2160p50 = 28,
        bmdMode4K2160p5994 = 29,
        bmdMode4K2160p60 = 30,
        bmdMode4kDCI2398 = 31,
        bmdMode4kDCI24 = 32,
        bmdMode4kDCI25 = 33,
        bmdModeUnknown = 34,
        bmdMode2k2398 = 35,
        bmdMode2k24 = 36,
        bmdMode2k25 = 37,
        bmdModeRAW12 = 38,
        bmdModeRAW24 = 39,
        bmdModeCintelRAW = 40,
    }

    [Flags]
    public enum _BMDVideoInputFormatChangedEvents
    {
    }

    [Flags]
    public enum _BMDDetectedVideoInputFormatFlags
    {
    }

    public interface IDeckLink
    {
    }

    public interface IDeckLinkInputCallback
    {
    }

    public interface IDeckLinkDisplayMode
    {
    }

    public interface IDeckLinkVideoInputFrame
    {
    }

    public interface IDeckLinkAudioInputPacket
    {
    }
}
