using System;

using VisioForge.MediaFramework.DSP;
using VisioForge.MediaFramework.DSP.DirectSound;

namespace VisioForge.Controls.VideoCapture
{
    public partial class VideoCaptureCore
    {
        /// <summary>
        /// Sets the DirectSound Waves Reverb effect parameters. This effect can be used to enhance the feeling of 'space' in an audio signal. 
        /// It also allows one to control the decay speed of certain frequencies, compared to others.
        /// </summary>
        /// <param name="streamIndex">Stream Index (output stream index)</param>
        /// <param name="id">Effect Index</param>
        /// <param name="highFreqRTRatio">Contains the ratio of fast frequency decay to slow frequency decay, expressed as a percentage. 
        /// A value of 50.0 means that high frequencies decay at half the rate of low frequencies for a given level. 
        /// A value of 100.0 means that the high frequencies decay at the same rate as low frequencies. 
        /// A value below 100.0 means that high frequencies decay faster than low frequencies.</param>
        /// <param name="inGain">Contains the overall input amount to the reverb effect, in decibels. As more gain is applied, higher output levels will be attained without increasing the volume control of the DirectSound buffer. However, output peaking (clipping) is possible at high gain values.</param>
        /// <param name="reverbMix">Contains the reverb 'wet' mix expressed in decibels. Use values from -96.0 to 0.0 to attenuate the effect. Specific attenuation is relative to the input signal.</param>
        /// <param name="reverbTime">Contains the overall time, in milliseconds, to reach -60 decibels.</param>
        public void Audio_Effects_DS_WavesReverb(int streamIndex, int id, float highFreqRTRatio, float inGain, float reverbMix, float reverbTime)
        {
            // Any exception is logged and swallowed, so callers get no failure signal. Streams are
            // updated in order 0 to 3. If one throws, earlier streams keep the new settings and
            // later ones stay as they were.
            try
            {
                // Only the upper bound is checked here. An index below -1 passes this check but
                // matches no branch below, so the call changes nothing.
                if (streamIndex < this.audioEffectsStreamsCount)
                {
                    // Each branch runs for its own index and also for -1. That way -1 updates
                    // every stream whose filter list exists.
                    if (streamIndex == -1 || streamIndex == 0) // all streams
                        if (this.audioEffectsProcessor != null)
                        {
                            // Only the upper bound of id is checked, and anything the indexer
                            // throws for a negative id ends in the catch below. The exact type
                            // comparison skips derived types. An id that points at a different
                            // effect is left untouched without notice.
                            if (id < this.audioEffectsProcessor.Filters.Count)
                                if (this.audioEffectsProcessor.Filters[id].GetType() == typeof(DSWavesReverb))
                                {
                                    ((DSWavesReverb)this.audioEffectsProcessor.Filters[id]).HighFreqRTRatio = highFreqRTRatio;
                                    ((DSWavesReverb)this.audioEffectsProcessor.Filters[id]).InGain = inGain;
                                    ((DSWavesReverb)this.audioEffectsProcessor.Filters[id]).ReverbMix = reverbMix;
                                    ((DSWavesReverb)this.audioEffectsProcessor.Filters[id]).ReverbTime = reverbTime;
                                }
                        }

                    if (streamIndex == -1 || streamIndex == 1) // all streams
                        if (this.audioEffectsProcessor2 != null && this.audioEffectsProcessor2.Filters.Count > id)
                            if (this.audioEffectsProcessor2.Filters[id].GetType() == typeof(DSWavesReverb))
                            {
                                ((DSWavesReverb)this.audioEffectsProcessor2.Filters[id]).HighFreqRTRatio = highFreqRTRatio;
                                ((DSWavesReverb)this.audioEffectsProcessor2.Filters[id]).InGain = inGain;
                                ((DSWavesReverb)this.audioEffectsProcessor2.Filters[id]).ReverbMix = reverbMix;
                                ((DSWavesReverb)this.audioEffectsProcessor2.Filters[id]).ReverbTime = reverbTime;
                            }

                    if (streamIndex == -1 || streamIndex == 2) // all streams
                        if (this.audioEffectsProcessor3 != null && this.audioEffectsProcessor3.Filters.Count > id)
                            if (this.audioEffectsProcessor3.Filters[id].GetType() == typeof(DSWavesReverb))
                            {
                                ((DSWavesReverb)this.audioEffectsProcessor3.Filters[id]).HighFreqRTRatio = highFreqRTRatio;
                                ((DSWavesReverb)this.audioEffectsProcessor3.Filters[id]).InGain = inGain;
                                ((DSWavesReverb)this.audioEffectsProcessor3.Filters[id]).ReverbMix = reverbMix;
                                ((DSWavesReverb)this.audioEffectsProcessor3.Filters[id]).ReverbTime = reverbTime;
                            }

                    if (streamIndex == -1 || streamIndex == 3) // all streams
                        if (this.audioEffectsProcessor4 != null && this.audioEffectsProcessor4.Filters.Count > id)
                            if (this.audioEffectsProcessor4.Filters[id].GetType() == typeof(DSWavesReverb))
                            {
                                ((DSWavesReverb)this.audioEffectsProcessor4.Filters[id]).HighFreqRTRatio = highFreqRTRatio;
                                ((DSWavesReverb)this.audioEffectsProcessor4.Filters[id]).InGain = inGain;
                                ((DSWavesReverb)this.audioEffectsProcessor4.Filters[id]).ReverbMix = reverbMix;
                                ((DSWavesReverb)this.audioEffectsProcessor4.Filters[id]).ReverbTime = reverbTime;
                            }
                }
            }
            catch (Exception ex)
            {
                // When no logger is set, the error is dropped silently.
                this.logger?.Error(ex.Message, ex);
            }
        }

        /// <summary>
        /// Sets the Dynamic Amlify effect parameters. This effect can be used to dynamically increase the volume of certain audio signals. Signals that are too loud are then reduced in volume.
        /// </summary>
        /// <param name="streamIndex">Stream Index (output stream index)</param>
        /// <param name="id">Effect Index</param>
        /// <param name="attackTime">Is the time in milliseconds to apply the full amount of amplification once the input signal increases.</param>
        /// <param name="maxAmplification">Is the maximum amplification specified as percentage, the range of this value is 10% to 1000%.</param>
        /// <param name="releaseTime">Is the time to remove all amplification once the signal has gone below the level specified. Specified in milliseconds.</param>
        public void Audio_Effects_DynamicAmplify(int streamIndex, int id, int attackTime, int maxAmplification, int releaseTime)
        {
            // Failures are handled as in the reverb method. Exceptions are logged, not rethrown,
            // and a failure part way leaves earlier streams updated and later ones unchanged.
            try
            {
                // Indexes below -1 pass this check and change nothing.
                if (streamIndex < this.audioEffectsStreamsCount)
                {
                    if (streamIndex == -1 || streamIndex == 0) // all streams
                        if (this.audioEffectsProcessor != null)
                        {
                            // In the default unchecked context the uint casts wrap a negative
                            // argument instead of failing, so -1 becomes 4294967295. The
                            // documented 10 to 1000 percent range for maxAmplification is not
                            // enforced here. Each value is passed on as given.
                            if (id < this.audioEffectsProcessor.Filters.Count)
                                if (this.audioEffectsProcessor.Filters[id].GetType() == typeof(DynamicAmplify))
                                {
                                    ((DynamicAmplify)this.audioEffectsProcessor.Filters[id]).AttackTime = (uint)attackTime;
                                    ((DynamicAmplify)this.audioEffectsProcessor.Filters[id]).MaxAmplification = (uint)maxAmplification;
                                    ((DynamicAmplify)this.audioEffectsProcessor.Filters[id]).ReleaseTime = (uint)releaseTime;
                                }
                        }

                    // The null check runs first, so Filters is only read when the stream exists.
                    // As with stream 0, a negative id reaches the indexer.
                    if (streamIndex == -1 || streamIndex == 1) // all streams
                        if (this.audioEffectsProcessor2 != null && this.audioEffectsProcessor2.Filters.Count > id)
                            if (this.audioEffectsProcessor2.Filters[id].GetType() == typeof(DynamicAmplify))
                            {
                                ((DynamicAmplify)this.audioEffectsProcessor2.Filters[id]).AttackTime = (uint)attackTime;
                                ((DynamicAmplify)this.audioEffectsProcessor2.Filters[id]).MaxAmplification = (uint)maxAmplification;
                                ((DynamicAmplify)this.audioEffectsProcessor2.Filters[id]).ReleaseTime = (uint)releaseTime;
                            }

                    if (streamIndex == -1 || streamIndex == 2) // all streams
                        if (this.audioEffectsProcessor3 != null && this.audioEffectsProcessor3.Filters.Count > id)
                            if (this.audioEffectsProcessor3.Filters[id].GetType() == typeof(DynamicAmplify))
                            {
                                ((DynamicAmplify)this.audioEffectsProcessor3.Filters[id]).AttackTime = (uint)attackTime;
                                ((DynamicAmplify)this.audioEffectsProcessor3.Filters[id]).MaxAmplification = (uint)maxAmplification;
                                ((DynamicAmplify)this.audioEffectsProcessor3.Filters[id]).ReleaseTime = (uint)releaseTime;
                            }

                    if (streamIndex == -1 || streamIndex == 3) // all streams
                        if (this.audioEffectsProcessor4 != null && this.audioEffectsProcessor4.Filters.Count > id)
                            if (this.audioEffectsProcessor4.Filters[id].GetType() == typeof(DynamicAmplify))
                            {
                                ((DynamicAmplify)this.audioEffectsProcessor4.Filters[id]).AttackTime = (uint)attackTime;
                                ((DynamicAmplify)this.audioEffectsProcessor4.Filters[id]).MaxAmplification = (uint)maxAmplification;
                                ((DynamicAmplify)this.audioEffectsProcessor4.Filters[id]).ReleaseTime = (uint)releaseTime;
                            }
                }
            }
            catch (Exception ex)
            {
                // When no logger is set, the error is dropped silently.
                this.logger?.Error(ex.Message, ex);
            }
        }
    }
}
