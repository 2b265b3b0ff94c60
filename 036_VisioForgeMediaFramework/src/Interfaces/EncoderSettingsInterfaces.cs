// Settings interfaces of the outside encoder and decoder filters (FLAC, Vorbis, Speex encoders, the
// LAV video decoder) as the wrappers call them. With no such filter registered here, the cast of a
// filter to them gives null and the wrappers keep the filters' defaults.
namespace VisioForge.MediaFramework
{
    using VisioForge.Types;

    public interface IFLACEncodeSettings
    {
        bool setEncodingLevel(uint level);

        bool setLPCOrder(uint order);

        bool setBlockSize(uint blockSize);

        bool useMidSideCoding(bool use);

        bool useAdaptiveMidSideCoding(bool use);

        bool useExhaustiveModelSearch(bool use);

        bool setRicePartitionOrder(uint min, uint max);
    }

    public interface IXiphVorbisEncodeSettings
    {
        int SetQuality(int quality);

        int SetManaged(int avgBitRate, int minBitRate, int maxBitRate);
    }

    public interface ISpeexEncodeSettings
    {
        bool setMode(SpeexEncodeMode mode);

        bool setComplexity(int complexity);

        bool setupVBRQualityMode(int quality, int maxBitRate);

        bool setupVBRBitrateMode(int bitRate, int maxBitRate);

        bool setupCBRQualityMode(int quality);

        bool setupCBRBitrateMode(int bitRate);

        bool setupABR(int bitRate);

        bool setEncodingFlags(bool useDTX, bool useVAD, bool useAGC, bool useDenoise);
    }

    public partial interface ILAVVideoSettings
    {
        int SetHWAccel(LAVHWAccel hwAccel);
    }
}

namespace VisioForge.MediaFramework
{
    using System;

    /// <summary>
    /// Options interface of the VLC source filter: its command line, one UTF-8 string pointer each.
    /// </summary>
    public interface IVlcSrc2
    {
        int SetCustomCommandLine(IntPtr[] parameters, int count);
    }
}
