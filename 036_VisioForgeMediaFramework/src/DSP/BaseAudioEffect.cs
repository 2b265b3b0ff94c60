using System;
using VisioForge.Types;

namespace VisioForge.MediaFramework.DSP
{
    /// <summary>
    /// Base of the managed audio effects: the sample format set by Init, the enabled flag, the
    /// channel the settings apply to (-1 = all) and the time window in milliseconds (0/0 or -1/-1 =
    /// always).
    /// </summary>
    public abstract class BaseAudioEffect : IBaseAudioEffect
    {
        protected bool fEnabled;

        protected int fSampleRate;

        protected byte fBits;

        protected byte fChannels;

        protected bool fFloat;

        /// <summary>
        /// Samples per processing block; 0 processes a whole buffer at once.
        /// </summary>
        protected uint fSampleSize;

        protected int channelToProcess = -1;

        protected BaseAudioEffect(bool enabled)
        {
            fEnabled = enabled;
        }

        public bool Enabled
        {
            get => fEnabled;
            set => fEnabled = value;
        }

        public bool Initiated { get; protected set; }

        public long StartTime { get; set; }

        public long StopTime { get; set; }

        /// <summary>
        /// Whether each channel takes its own settings; when false, channel 0's settings apply to every channel.
        /// </summary>
        public bool Separate { get; set; }

        public int ChannelToProcess
        {
            get => channelToProcess;
            set => channelToProcess = value;
        }

        /// <summary>
        /// Takes the sample format: bits per sample and whether samples are 32-bit floats.
        /// </summary>
        public virtual void Init(AudioFormat format, int sampleRate, byte channels)
        {
            fSampleRate = sampleRate;
            fChannels = channels;
            fFloat = false;
            switch (format)
            {
                case AudioFormat.Byte:
                case AudioFormat.PCM_8:
                    fBits = 8;
                    break;
                case AudioFormat.Short:
                case AudioFormat.PCM_16:
                    fBits = 16;
                    break;
                case AudioFormat.PCM_24:
                    fBits = 24;
                    break;
                case AudioFormat.Int:
                case AudioFormat.PCM_32:
                    fBits = 32;
                    break;
                case AudioFormat.Float:
                case AudioFormat.PCM_Float:
                    fBits = 32;
                    fFloat = true;
                    break;
                default:
                    fBits = 16;
                    break;
            }

            Initiated = true;
        }

        public abstract bool Process(IntPtr buffer, int bufferSize, long currentTime);

        public virtual void Flush()
        {
        }
    }
}
