/*
 * Plain data holders for streamed packets, audio format descriptions and RTSP payload buffers, all
 * rooted in the empty HolderBase through either ProviderBase or RegistryBase. None of them carries
 * behaviour: properties only read or write their backing fields, with no validation and no shared
 * state between instances. The audio types share one default, 8000 Hz mono, set by constructors
 * rather than by field initializers. PcmAudioFormat is fixed once built, while the other types
 * stay mutable through their setters.
 */
namespace App.Streaming
{
    /// <summary>
    /// Until set, the numeric fields read as zero and Payload reads as null. The setters accept any
    /// value, including negatives and null. The array is kept by reference, so later changes the
    /// caller makes to it show through Payload.
    /// </summary>
    internal class StreamPacket : App.Core.ProviderBase
    {
        private byte[] payload;

        private int sequenceNumber;

        private int flags;

        private int channelId;

        public byte[] Payload
        {
            get
            {
                return payload;
            }
            set
            {
                payload = value;
            }
        }

        public int SequenceNumber
        {
            get
            {
                return sequenceNumber;
            }
            set
            {
                sequenceNumber = value;
            }
        }

        public int Flags
        {
            get
            {
                return flags;
            }
            set
            {
                flags = value;
            }
        }

        public int ChannelId
        {
            get
            {
                return channelId;
            }
            set
            {
                channelId = value;
            }
        }
    }

}

namespace App.Core
{
    /// <summary>
    /// Adds no members of its own and only groups the streaming and audio classes beneath
    /// HolderBase.
    /// </summary>
    internal abstract class ProviderBase : App.Common.HolderBase
    {
    }

}

namespace App.Audio.Profiles
{
    internal class DefaultProfile : App.Audio.Formats.AudioFormatBase
    {
    }

}

namespace App.Audio.Formats
{
    using App.Core;

    internal abstract class AudioFormatBase : ProviderBase
    {
        private int sampleRate;

        private int channels;

        public int SampleRate
        {
            get
            {
                return sampleRate;
            }
            set
            {
                sampleRate = value;
            }
        }

        public int Channels
        {
            get
            {
                return channels;
            }
            set
            {
                channels = value;
            }
        }

        /// <summary>
        /// Protected, so only derived classes build it. DefaultProfile and NarrowbandFormat add
        /// nothing, so a new instance of either reports SampleRate 8000 and Channels 1 until a
        /// setter overwrites them.
        /// </summary>
        protected AudioFormatBase()
        {
            sampleRate = 8_000;
            channels = 1;
        }
    }

}

namespace App.Audio.Encoding
{
    using App.Audio.Formats;

    internal class NarrowbandFormat : AudioFormatBase
    {
    }

}

namespace App.Audio.Codecs
{
    /// <summary>
    /// Does not derive from AudioFormatBase, so its 8000 Hz mono default is set separately in its
    /// own constructor.
    /// </summary>
    internal class AudioCodecSettings : App.Core.ProviderBase
    {
        private readonly int bitrate;

        private int sampleRate;

        private int channels;

        public int Bitrate
        {
            get
            {
                return bitrate;
            }
        }

        public int SampleRate
        {
            get
            {
                return sampleRate;
            }
            set
            {
                sampleRate = value;
            }
        }

        public int Channels
        {
            get
            {
                return channels;
            }
            set
            {
                channels = value;
            }
        }

        /// <summary>
        /// Bitrate is readonly and set only here, so changing it needs a new instance. SampleRate
        /// and Channels can still be changed afterwards.
        /// </summary>
        public AudioCodecSettings(int bitrate)
        {
            sampleRate = 8_000;
            channels = 1;
            this.bitrate = bitrate;
        }
    }

}

namespace App.Audio.Pcm
{
    using App.Core;

    /// <summary>
    /// Every field is readonly and has no setter, so a value such as (44100, 16, 2) stays fixed for
    /// the object's lifetime.
    /// </summary>
    internal class PcmAudioFormat : ProviderBase
    {
        private readonly int sampleRate;

        private readonly int bitsPerSample;

        private readonly int channels;

        public int SampleRate
        {
            get
            {
                return sampleRate;
            }
        }

        public int BitsPerSample
        {
            get
            {
                return bitsPerSample;
            }
        }

        public int Channels
        {
            get
            {
                return channels;
            }
        }

        /// <summary>
        /// Stores the arguments as given. Zero or negative values are not rejected.
        /// </summary>
        public PcmAudioFormat(int sampleRate, int bitsPerSample, int channels)
        {
            this.sampleRate = sampleRate;
            this.bitsPerSample = bitsPerSample;
            this.channels = channels;
        }
    }

}

namespace App.Common
{
    internal abstract class HolderBase
    {
    }

}

namespace App.Rtsp.Payloads
{
    using App.Rtsp;

    internal class PayloadBuffer : RegistryBase
    {
        private byte[] payload;

        public byte[] Payload
        {
            get
            {
                return payload;
            }
            set
            {
                payload = value;
            }
        }

        public PayloadBuffer()
        {
            // Unlike StreamPacket, which starts null, Payload begins as the array returned by
            // ArrayExtender.Empty<byte>().
            payload = VisioForge.MediaFramework.RTSPSource.ArrayExtender.Empty<byte>();
        }
    }

}

namespace App.Rtsp.Registry
{
    internal class RtspRegistry : App.Rtsp.RegistryBase
    {
    }

}

namespace App.Rtsp
{
    using App.Common;

    /// <summary>
    /// Adds no members and serves as the common base of PayloadBuffer and RtspRegistry.
    /// </summary>
    internal abstract class RegistryBase : HolderBase
    {
    }

}
