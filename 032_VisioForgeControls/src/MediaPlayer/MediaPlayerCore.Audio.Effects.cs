/*
 * Changes the settings of DirectSound flanger and gargle effects that already sit in the player's
 * audio processors, without adding or removing any effect. Both methods follow the same path. They
 * check the stream index against internal_filter_voice_count and return early when the chosen
 * processor is null. For index -1 they walk filter_voice, filter_music, filter_pre_output and
 * filter_post_output; for 0 to 3 they pick one of those processors. Inside a processor the effect
 * is found by its position id in Filters and must have exactly the requested type. Exceptions are
 * logged, not rethrown.
 */
using System;

using VisioForge.MediaFramework.DSP;
using VisioForge.MediaFramework.DSP.DirectSound;
using VisioForge.Types;

namespace VisioForge.Controls.MediaPlayer
{
    /// <summary>
    /// Base media player class.
    /// </summary>
    /// <seealso cref="IDisposable" />
    /// <seealso cref="IMediaPlayerCore" />
    public partial class MediaPlayerCore
    {
        /// <summary>
        /// Apply DX flanger effect.
        /// </summary>
        /// <param name="streamIndex">The zero-based index of the input audio stream to apply effect, or -1 for all streams.</param>
        /// <param name="id">Effect Id.</param>
        /// <param name="delay">Delay.</param>
        /// <param name="depth">Depth</param>
        /// <param name="feedback">Feedback</param>
        /// <param name="frequency">Frequency</param>
        /// <param name="phase">Phase</param>
        /// <param name="waveform">Waveform</param>
        /// <param name="wetDryMix">WetDryMix</param>
        public void Audio_Effects_DS_Flanger(int streamIndex, int id, float delay, float depth, float feedback, float frequency, int phase, DSFlangerWaveForm waveform, float wetDryMix)
        {
            // Failures while reading the filter list or setting effect properties are caught at
            // the end. The caller never sees an exception and gets no sign that nothing changed.
            try
            {
                // -1 means every processor; any other index must lie between 0 and
                // internal_filter_voice_count minus one. With a count of 2, the indices -1, 0 and
                // 1 pass, and 2 returns silently.
                if (streamIndex != -1 && (streamIndex < 0 || streamIndex >= this.internal_filter_voice_count))
                {
                    return;
                }

                // Index 0 targets filter_voice; if that processor does not exist, the call changes
                // nothing.
                if (streamIndex == 0 && this.filter_voice == null)
                {
                    return;
                }

                // Index 1 targets filter_music.
                if (streamIndex == 1 && this.filter_music == null)
                {
                    return;
                }

                // Index 2 targets filter_pre_output.
                if (streamIndex == 2 && this.filter_pre_output == null)
                {
                    return;
                }

                // Index 3 targets filter_post_output.
                if (streamIndex == 3 && this.filter_post_output == null)
                {
                    return;
                }

                // The cases follow the same order as the array in the -1 branch: voice, music,
                // pre-output, post-output.
                switch (streamIndex)
                {
                    case -1:
                        // Null processors are skipped one by one, so the broadcast still reaches
                        // the processors that exist when others are absent.
                        foreach (var processor in new[] { this.filter_voice, this.filter_music, this.filter_pre_output, this.filter_post_output })
                        {
                            // The id is a position in each processor's own Filters list, so the
                            // same id can hold a flanger in one processor and another effect in
                            // the next. Only an exact DSFlanger match is changed, and a subclass
                            // fails the GetType comparison. Example: for id 1, voice holding
                            // [gargle, flanger] and music holding [flanger], only voice changes
                            // because music has no slot 1.
                            if (processor != null && id < processor.Filters.Count && processor.Filters[id].GetType() == typeof(DSFlanger))
                            {
                                // All seven settings are written on every call, with no partial
                                // update. A caller who wants to keep a value must pass it again.
                                var flanger = (DSFlanger)processor.Filters[id];
                                flanger.Delay = delay;
                                flanger.Depth = depth;
                                flanger.Feedback = feedback;
                                flanger.Frequency = frequency;
                                flanger.Phase = phase;
                                flanger.Waveform = waveform;
                                flanger.WetDryMix = wetDryMix;
                            }
                        }

                        break;
                    // This case checks filter_voice for null a second time, then checks that id is
                    // below its filter count.
                    case 0:
                        if (this.filter_voice != null)
                        {
                            if (id < this.filter_voice.Filters.Count)
                            {
                                // This uses the same exact-type test as the broadcast branch. If
                                // slot id holds a different effect, it is left untouched.
                                if (this.filter_voice.Filters[id].GetType() == typeof(DSFlanger))
                                {
                                    ((DSFlanger)this.filter_voice.Filters[id]).Delay = delay;
                                    ((DSFlanger)this.filter_voice.Filters[id]).Depth = depth;
                                    ((DSFlanger)this.filter_voice.Filters[id]).Feedback = feedback;
                                    ((DSFlanger)this.filter_voice.Filters[id]).Frequency = frequency;
                                    ((DSFlanger)this.filter_voice.Filters[id]).Phase = phase;
                                    ((DSFlanger)this.filter_voice.Filters[id]).Waveform = waveform;
                                    ((DSFlanger)this.filter_voice.Filters[id]).WetDryMix = wetDryMix;
                                }
                            }
                        }

                        break;
                    // The music processor gets the same count and exact-type checks as the voice
                    // case.
                    case 1:
                        if (this.filter_music != null)
                        {
                            if (id < this.filter_music.Filters.Count)
                            {
                                if (this.filter_music.Filters[id].GetType() == typeof(DSFlanger))
                                {
                                    ((DSFlanger)this.filter_music.Filters[id]).Delay = delay;
                                    ((DSFlanger)this.filter_music.Filters[id]).Depth = depth;
                                    ((DSFlanger)this.filter_music.Filters[id]).Feedback = feedback;
                                    ((DSFlanger)this.filter_music.Filters[id]).Frequency = frequency;
                                    ((DSFlanger)this.filter_music.Filters[id]).Phase = phase;
                                    ((DSFlanger)this.filter_music.Filters[id]).Waveform = waveform;
                                    ((DSFlanger)this.filter_music.Filters[id]).WetDryMix = wetDryMix;
                                }
                            }
                        }

                        break;
                    // The pre-output processor gets the same count and exact-type checks.
                    case 2:
                        if (this.filter_pre_output != null)
                        {
                            if (id < this.filter_pre_output.Filters.Count)
                            {
                                if (this.filter_pre_output.Filters[id].GetType() == typeof(DSFlanger))
                                {
                                    ((DSFlanger)this.filter_pre_output.Filters[id]).Delay = delay;
                                    ((DSFlanger)this.filter_pre_output.Filters[id]).Depth = depth;
                                    ((DSFlanger)this.filter_pre_output.Filters[id]).Feedback = feedback;
                                    ((DSFlanger)this.filter_pre_output.Filters[id]).Frequency = frequency;
                                    ((DSFlanger)this.filter_pre_output.Filters[id]).Phase = phase;
                                    ((DSFlanger)this.filter_pre_output.Filters[id]).Waveform = waveform;
                                    ((DSFlanger)this.filter_pre_output.Filters[id]).WetDryMix = wetDryMix;
                                }
                            }
                        }

                        break;
                    // The post-output processor gets the same count and exact-type checks.
                    case 3:
                        if (this.filter_post_output != null)
                        {
                            if (id < this.filter_post_output.Filters.Count)
                            {
                                if (this.filter_post_output.Filters[id].GetType() == typeof(DSFlanger))
                                {
                                    ((DSFlanger)this.filter_post_output.Filters[id]).Delay = delay;
                                    ((DSFlanger)this.filter_post_output.Filters[id]).Depth = depth;
                                    ((DSFlanger)this.filter_post_output.Filters[id]).Feedback = feedback;
                                    ((DSFlanger)this.filter_post_output.Filters[id]).Frequency = frequency;
                                    ((DSFlanger)this.filter_post_output.Filters[id]).Phase = phase;
                                    ((DSFlanger)this.filter_post_output.Filters[id]).Waveform = waveform;
                                    ((DSFlanger)this.filter_post_output.Filters[id]).WetDryMix = wetDryMix;
                                }
                            }
                        }

                        break;
                }
            }
            catch (Exception ex)
            {
                // Logger is used through a null-conditional call, so with no logger attached the
                // exception is dropped without a trace.
                this.Logger?.Error(ex.Message, ex);
            }
        }

        /// <summary>
        /// Apply DX gargle effect.
        /// </summary>
        /// <param name="streamIndex">The zero-based index of the input audio stream to apply effect, or -1 for all streams.</param>
        /// <param name="id">Effect Id.</param>
        /// <param name="rateHz">Rate (Hz)</param>
        /// <param name="waveForm">WaveForm</param>
        public void Audio_Effects_DS_Gargle(int streamIndex, int id, int rateHz, DSGargleWaveForm waveForm)
        {
            // As with the flanger, any exception raised below ends up in the catch block and the
            // method simply returns.
            try
            {
                // This uses the same index rule as the flanger method: -1, or between 0 and
                // internal_filter_voice_count minus one.
                if (streamIndex != -1 && (streamIndex < 0 || streamIndex >= this.internal_filter_voice_count))
                {
                    return;
                }

                // Each check below returns early when the processor mapped to that index is null.
                if (streamIndex == 0 && this.filter_voice == null)
                {
                    return;
                }

                if (streamIndex == 1 && this.filter_music == null)
                {
                    return;
                }

                if (streamIndex == 2 && this.filter_pre_output == null)
                {
                    return;
                }

                if (streamIndex == 3 && this.filter_post_output == null)
                {
                    return;
                }

                // Indices 0 to 3 map to voice, music, pre-output and post-output, matching the
                // array order in the -1 branch.
                switch (streamIndex)
                {
                    case -1:
                        // This broadcasts to every non-null processor; a missing one does not stop
                        // the others from being updated.
                        foreach (var processor in new[] { this.filter_voice, this.filter_music, this.filter_pre_output, this.filter_post_output })
                        {
                            // Only a slot whose runtime type is exactly DSGargle is changed. A
                            // processor whose list is shorter than id+1, or whose slot id holds
                            // another effect such as a flanger, is skipped.
                            if (processor != null && id < processor.Filters.Count && processor.Filters[id].GetType() == typeof(DSGargle))
                            {
                                var gargle = (DSGargle)processor.Filters[id];
                                // The rate is stored exactly as passed; this method does not clamp
                                // or check its range.
                                gargle.RateHz = rateHz;
                                // The waveForm argument is stored in the WaveShape property. Both
                                // settings are always written together.
                                gargle.WaveShape = waveForm;
                            }
                        }

                        break;
                    // The voice processor is updated only if slot id exists and holds a DSGargle.
                    case 0:
                        if (this.filter_voice != null)
                        {
                            if (id < this.filter_voice.Filters.Count)
                            {
                                if (this.filter_voice.Filters[id].GetType() == typeof(DSGargle))
                                {
                                    ((DSGargle)this.filter_voice.Filters[id]).RateHz = rateHz;
                                    ((DSGargle)this.filter_voice.Filters[id]).WaveShape = waveForm;
                                }
                            }
                        }

                        break;
                    // The music processor gets the same count and exact-type checks.
                    case 1:
                        if (this.filter_music != null)
                        {
                            if (id < this.filter_music.Filters.Count)
                            {
                                if (this.filter_music.Filters[id].GetType() == typeof(DSGargle))
                                {
                                    ((DSGargle)this.filter_music.Filters[id]).RateHz = rateHz;
                                    ((DSGargle)this.filter_music.Filters[id]).WaveShape = waveForm;
                                }
                            }
                        }

                        break;
                    // The pre-output processor gets the same count and exact-type checks.
                    case 2:
                        if (this.filter_pre_output != null)
                        {
                            if (id < this.filter_pre_output.Filters.Count)
                            {
                                if (this.filter_pre_output.Filters[id].GetType() == typeof(DSGargle))
                                {
                                    ((DSGargle)this.filter_pre_output.Filters[id]).RateHz = rateHz;
                                    ((DSGargle)this.filter_pre_output.Filters[id]).WaveShape = waveForm;
                                }
                            }
                        }

                        break;
                    // The post-output processor gets the same count and exact-type checks.
                    case 3:
                        if (this.filter_post_output != null)
                        {
                            if (id < this.filter_post_output.Filters.Count)
                            {
                                if (this.filter_post_output.Filters[id].GetType() == typeof(DSGargle))
                                {
                                    ((DSGargle)this.filter_post_output.Filters[id]).RateHz = rateHz;
                                    ((DSGargle)this.filter_post_output.Filters[id]).WaveShape = waveForm;
                                }
                            }
                        }

                        break;
                }
            }
            catch (Exception ex)
            {
                // With no logger attached, the exception is swallowed and the call ends as if it
                // had succeeded.
                this.Logger?.Error(ex.Message, ex);
            }
        }
    }
}
