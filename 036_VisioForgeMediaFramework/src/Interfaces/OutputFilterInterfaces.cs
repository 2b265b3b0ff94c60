// Settings interfaces of the outside output filters (VP8/VP9 encoder, WebM and Media Foundation
// muxers, DV muxer, virtual camera sink, Decklink renderer) as the output wrappers call them. With no
// such filter registered here, the cast of a filter to them gives null and the wrappers keep the
// filters' defaults.
namespace VisioForge.MediaFramework.Interfaces
{
    using System;
    using System.Runtime.InteropServices;

    using VisioForge.Types;

    /// <summary>
    /// Settings of the VP8/VP9 video encoder filter.
    /// </summary>
    public interface IVP8EncoderSettings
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
    /// Settings of the DV multiplexer/encoder filter.
    /// </summary>
    public interface IDVEncoderSettings
    {
        int SetFormat(int type2, int videoFormat, int audioChannels);
    }

    /// <summary>
    /// Audio and video settings of the Decklink video/audio renderer filter.
    /// </summary>
    public interface IDecklinkRendererSettings
    {
        int SetAnalogOutput(int output, int ireUSA, int smpte);

        int SetVideoOutputMode(int mode, int downConversionMode, int downConversionAnalog, int dualLink, int hdtvPulldown, int singleField, int blackToDeck);

        int SetAudioOutput(int connectors, int enabled);
    }
}
