// Stands in for DirectShowLib: the tuner and graph event enums the capture core uses, with the DirectShow SDK's values.
namespace DirectShowLib
{
    public enum AMTunerModeType
    {
        Default = 0x0000,
        TV = 0x0001,
        FMRadio = 0x0002,
        AMRadio = 0x0004,
        Dss = 0x0008,
    }

    public enum AMTunerSignalStrength
    {
        NoSignal = 0,
        SignalPresent = 1,
    }

    public enum AMTunerSubChannel
    {
        NoTune = -2,
        Default = -1,
    }

    public enum TunerInputType
    {
        Cable = 0,
        Antenna = 1,
    }

    public enum EventCode
    {
        Complete = 0x01,
        UserAbort = 0x02,
        ErrorAbort = 0x03,
        VideoSizeChanged = 0x0A,
        DvdDomainChange = 0x101,
        DvdTitleChange = 0x102,
        DvdChapterStart = 0x103,
        DvdError = 0x10C,
        DvdWarning = 0x10D,
        DvdNoFpPgc = 0x10F,
        DvdParentalLevelChange = 0x111,
        DvdCurrentHmsfTime = 0x11A,
    }
}
