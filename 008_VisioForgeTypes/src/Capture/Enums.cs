// Written from the capture code that uses them: only the members its uses show; the numbers are the code's own.
namespace VisioForge.Types
{
    public enum AFCamshiftMode
    {
    }

    public enum AFObjectDetectorScalingMode
    {
        GreaterToSmaller,
    }

    public enum AFObjectDetectorSearchMode
    {
        Single,
    }

    /// <summary>
    /// The one mixer value Audio_CaptureDevice_SetMixerValue sets (named as AudioMixerValues' members).
    /// </summary>
    public enum AudioMixerValueType
    {
        MixLevel,

        Enabled,

        Bass,

        Loudness,

        Mono,

        Pan,
    }

    public enum DecklinkAnalogOutput
    {
    }

    public enum DecklinkBlackToDeckInCapture
    {
    }

    public enum DecklinkDualLinkMode
    {
    }

    public enum DecklinkHDTVPulldownOnOutput
    {
    }

    public enum DecklinkSingleFieldOutputForSynchronousFrames
    {
    }

    public enum DecklinkVideoOutputDownConversionMode
    {
    }

    /// <summary>
    /// The editions a capture feature may require (CheckRequiredLicense, OnLicenseRequest).
    /// </summary>
    public enum LicenseLevel
    {
        Standard,

        Professional,

        Premium,
    }

    public enum NVENCErrorCode
    {
        ErrorUnknown,
    }

    public enum VFAVIInterleaving
    {
        NON_INTERLEAVED,
    }

    public enum VFBDAType
    {
    }

    public enum VFBarcodeType
    {
        Auto,
    }

    public enum VFPIPResizeQuality
    {
    }

    /// <summary>
    /// When separate capture starts the next file: after a time or after a size. The core says ByTime/BySize,
    /// the Slave TimeInterval/FileSize for the same two modes.
    /// </summary>
    public enum VFSeparateCaptureMode
    {
        ByTime,

        BySize,

        TimeInterval = ByTime,

        FileSize = BySize,
    }

    /// <summary>
    /// The tuner's mode: the core casts the DirectShow tuner's AMTunerModeType to it. The names are those the
    /// core's list of the tuner's modes gives.
    /// </summary>
    public enum VFTVTunerMode
    {
        Default = 0,
        TV = 1,
        FMRadio = 2,
        AMRadio = 4,
        DSS = 8,
    }
}
