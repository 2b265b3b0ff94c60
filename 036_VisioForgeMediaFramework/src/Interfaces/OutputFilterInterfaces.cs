// Settings interfaces of the outside output filters (VP8/VP9 encoder, WM ASF writer, DV encoder) as
// the output wrappers call them. With no such filter registered here, the cast of a filter to them
// gives null and the wrappers keep the filters' defaults.
namespace VisioForge.MediaFramework.Interfaces
{
    using System;
    using System.Runtime.InteropServices;

    using VisioForge.Types;

    /// <summary>
    /// Settings of the VP8/VP9 video encoder filter.
    /// </summary>
    public partial interface IVP8EncoderSettings
    {
        int SetDeadline(int deadline);

        int SetThreadCount(int count);

        int SetTargetBitrate(int bitrate);

        int SetEndUsage(int endUsage);

        int SetKeyframeMaxInterval(int interval);

        int SetAutoAltRef(int enabled);

        int SetARNRMaxFrames(int frames);

        int SetARNRStrength(int strength);

        int SetLagInFrames(int frames);

        int SetDecoderBufferSize(int size);

        int SetDecoderBufferInitialSize(int size);

        int SetDecoderBufferOptimalSize(int size);

        int SetResizeAllowed(int allowed);

        int SetResizeUpThreshold(int threshold);
    }

    /// <summary>
    /// Profile settings of the WM ASF Writer filter: a profile as its text (PRX) or a system
    /// profile by its GUID.
    /// </summary>
    public interface IWMAsfWriterConfig
    {
        int ConfigureFilterUsingProfileText(string profile);

        int ConfigureFilterUsingProfileGuid(Guid profile);
    }

    /// <summary>
    /// Format settings of the DV video encoder filter: video standard (0 NTSC, 1 PAL), DV format
    /// (0 SD) and resolution (0 full size).
    /// </summary>
    public interface IDVEncoderFormat
    {
        int put_IFormatResolution(int videoFormat, int dvFormat, int resolution, bool dvInfo);
    }
}
