using System;
using System.Collections.Generic;
#if DEBUG
using System.Diagnostics;
#endif
using VisioForge.Types;

namespace VisioForge.MediaFramework.DSP
{
    /// <summary>
    /// Audio effect processor
    /// </summary>
    public class AudioProcessor : IDisposable
    {
        /// <summary>
        /// Filters list
        /// </summary>
        public List<BaseAudioEffect> Filters { get; private set; }

        /// <summary>
        /// Get ctatus of initialization
        /// </summary>
        public bool Initiated { get; private set; }

        /// <summary>
        /// Constructor of DSP processor
        /// </summary>
        public AudioProcessor()
        {
            Filters = new List<BaseAudioEffect>();
        }

        private AudioFormat sampleFormat;
        private int sampleRate;
        private byte channels;

        private bool disposing;

        /// <summary>
        /// Initialize effects
        /// </summary>
        public void InitEffects(AudioFormat format, int sampleRate, byte channels)
        {
            if (Initiated)
            {
                return;
            }

            this.sampleRate = sampleRate;
            this.channels = channels;
            this.sampleFormat = format;

            for (int i = 0; i < Filters.Count; i++)
            {
                Filters[i].Init(format, sampleRate, channels);
            }

            Initiated = true;
        }

        /// <summary>
        /// Process effects
        /// </summary>
        /// <param name="buffer">Pointer to buffer</param>
        /// <param name="bufferSize">Buffer size</param>
        /// <param name="currentTime">Time code of current buffer</param>
        public bool Process(IntPtr buffer, int bufferSize, TimeSpan currentTime)
        {
            for (int i = 0; i < Filters.Count; i++)
            {
                if (!Filters[i].Enabled)
                    continue;

                if (!Filters[i].Initiated)
                {
                    Filters[i].Init(this.sampleFormat, this.sampleRate, this.channels);
                }

                Filters[i].Process(buffer, bufferSize, (long)currentTime.TotalMilliseconds);
            }

            return true;
        }

        /// <summary>
        /// Flush all effects
        /// </summary>
        public void Flush()
        {
            for (int i = 0; i < Filters.Count; i++)
            {
                Filters[i].Flush();
            }
        }

        /// <summary>
        /// Add effect
        /// </summary>
        /// <param name="type">Effect type</param>
        /// <param name="enabled">Status of enabling of effect</param>
        /// <param name="startTime">Start time code. -1 for whole file.</param>
        /// <param name="stopTime">Stop time code. -1 for whole file.</param>
        public void AddEffect(VFAudioEffectType type, bool enabled, TimeSpan startTime, TimeSpan stopTime)
        {
            AddEffect(type, enabled, (long)startTime.TotalMilliseconds, (long)stopTime.TotalMilliseconds);
        }

        /// <summary>
        /// Add effect
        /// </summary>
        /// <param name="type">Effect type</param>
        /// <param name="enabled">Status of enabling of effect</param>
        /// <param name="startTime">Start time code. -1 for whole file.</param>
        /// <param name="stopTime">Stop time code. -1 for whole file.</param>
        public void AddEffect(VFAudioEffectType type, bool enabled, long startTime, long stopTime)
        {
            switch (type)
            {
                case VFAudioEffectType.Amplify:
                    Filters.Add(new Amplify(enabled));
                    break;
                case VFAudioEffectType.Bandpass:
                    Filters.Add(new Bandpass(enabled));
                    break;
                case VFAudioEffectType.ChannelOrder:
                    Filters.Add(new ChannelOrder(enabled));
                    break;
                case VFAudioEffectType.Compressor:
                    Filters.Add(new VisioForge.MediaFramework.DSP.DirectSound.DSCompressor(enabled));
                    break;
                case VFAudioEffectType.DynamicAmplify:
                    Filters.Add(new DynamicAmplify(enabled));
                    break;
                case VFAudioEffectType.Echo:
                    Filters.Add(new DirectSound.DSEcho(enabled));
                    break;
                case VFAudioEffectType.DownMix6_1:
                    Filters.Add(new DownMix(enabled));
                    break;
                case VFAudioEffectType.Distortion:
                    Filters.Add(new DirectSound.DSDistortion(enabled));
                    break;
                case VFAudioEffectType.Fade:
                    Filters.Add(new Fade(enabled));
                    break;
                case VFAudioEffectType.Flange:
                    Filters.Add(new Flanger(enabled));
                    break;
                case VFAudioEffectType.Flanger:
                    Filters.Add(new DirectSound.DSFlanger(enabled));
                    break;
                case VFAudioEffectType.Gargle:
                    Filters.Add(new DirectSound.DSGargle(enabled));
                    break;
                case VFAudioEffectType.I3DL2Reverb:
                    Filters.Add(new DirectSound.DSI3DL2Reverb(enabled));
                    break;
                case VFAudioEffectType.Chorus:
                    Filters.Add(new DirectSound.DSChorus(enabled));
                    break;
                case VFAudioEffectType.Highpass:
                    Filters.Add(new Highpass(enabled));
                    break;
                case VFAudioEffectType.LightWeight:
                    throw new Exception("Echo delay effect available only for legacy audio effects");
                case VFAudioEffectType.Lowpass:
                    Filters.Add(new Lowpass(enabled));
                    break;
                case VFAudioEffectType.Notch:
                    Filters.Add(new Notch(enabled));
                    break;
                case VFAudioEffectType.ParamEQ:
                    Filters.Add(new DirectSound.DSParamEQ(enabled));
                    break;
                case VFAudioEffectType.ParametricEQ:
                    Filters.Add(new ParametricEQ(enabled));
                    break;
                case VFAudioEffectType.PhaseInvert:
                    Filters.Add(new PhaseInvert(enabled));
                    break;
                case VFAudioEffectType.Phaser:
                    Filters.Add(new Phaser(enabled));
                    break;
                case VFAudioEffectType.PitchShift:
                    Filters.Add(new PitchShift(enabled));
                    break;
                case VFAudioEffectType.Sound3D:
                    Filters.Add(new VisioForge.MediaFramework.DSP.Sound3D(enabled));
                    break;
                case VFAudioEffectType.TrebleEnhancer:
                    Filters.Add(new TrebleEnhancer(enabled));
                    break;
                case VFAudioEffectType.Tempo:
                    Filters.Add(new Tempo(enabled));
                    break;
                case VFAudioEffectType.TrueBass:
                    Filters.Add(new TrueBass(enabled));
                    break;
                case VFAudioEffectType.WavesReverb:
                    Filters.Add(new DirectSound.DSWavesReverb(enabled));
                    break;
                case VFAudioEffectType.Equalizer:
                    Filters.Add(new EqualizerEffect(enabled));
                    break;
                default:
                    throw new ArgumentOutOfRangeException("type", type, null);
                
            }
            Filters[Filters.Count - 1].StartTime = startTime;
            Filters[Filters.Count - 1].StopTime = stopTime;
        }

        #region IDisposable Members

        /// <summary>
        /// Dispose object
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion

        protected virtual void Dispose(bool disposing)
        {
            if (this.disposing)
            {
                return;
            }

            Clear();

            this.disposing = true;
        }

        /// <summary>
        /// Clear effects list
        /// </summary>
        public void Clear()
        {
            Filters.Clear();

            Initiated = false;
        }
    }
}
