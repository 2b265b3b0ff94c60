/*
 * Updates settings of audio effects already placed in the player's four per-stream effect chains,
 * audioProcessor0 to audioProcessor3: equalizer band gains in one method and flanger settings in
 * the other. Both methods take a stream index and a filter position id. A stream index of -1 walks
 * all four chains, while 0 to 3 picks one chain after a check against totalAudioStreams. In each
 * chain, the filter at position id is changed only when its runtime type is exactly the expected
 * effect type, so a different effect at that slot is left alone. Neither method adds or removes
 * filters, so the chains must already hold the effects at those positions, and exceptions raised
 * inside are caught and logged instead of thrown.
 */
namespace VisioForge.Controls.MediaPlayer
{
    using System;
    using System.Windows.Forms;

    using VisioForge.MediaFramework;
    using VisioForge.MediaFramework.DSP;
    using VisioForge.Shared;
    using Serilog;
    using VisioForge.Types;

    /// <summary>
    ///     Media Player SDK main component.
    /// </summary>
    public partial class MediaPlayerCore : IDisposable, IMediaPlayerCore
    {
        /// <summary>
        ///     Set equalizer gain for specified index.
        /// </summary>
        /// <param name="streamIndex">Specified stream. Use -1 to apply to all streams.</param>
        /// <param name="id">Filter's ID. Use GenerateID() method to get ID.</param>
        /// <param name="index">Index: 0..9.</param>
        /// <param name="value">Gain.</param>
        public void Audio_Effects_Equalizer_Band_Set(int streamIndex, int id, int index, int value)
        {
            // Everything below runs inside one try block. An exception from the indexer or from
            // SetGain stops the rest of the call, including any chains not yet reached when
            // streamIndex is -1, and goes to the catch.
            try
            {
                // Indices at or above totalAudioStreams end the call with no change. Other negative
                // values such as -2 pass this test but match neither -1 nor any case below, so
                // they also change nothing.
                if (streamIndex >= this.totalAudioStreams && streamIndex != -1)
                {
                    return;
                }

                // For -1, totalAudioStreams is not consulted. Each of the four chains that is
                // non-null gets the update, even when totalAudioStreams is zero.
                if (streamIndex == -1)
                {
                    // A null chain, or one with id or fewer filters, is skipped and the code goes
                    // on to the next chain. Example: with id 2, chain 0 holding three filters and
                    // chain 1 holding two, only chain 0's third filter can change and chain 1 is
                    // passed over.
                    if (this.audioProcessor0 != null && id < this.audioProcessor0.Filters.Count)
                    {
                        // GetType() equality matches the exact EqualizerEffect type only. A
                        // subclass instance or any other effect at this position is left unchanged
                        // without error. Here index and value go to SetGain unchecked.
                        if (this.audioProcessor0.Filters[id].GetType() == typeof(EqualizerEffect))
                        {
                            ((EqualizerEffect)this.audioProcessor0.Filters[id]).SetGain(index, value);
                        }
                    }

                    // Chain 1 is tested on its own, whatever happened with chain 0.
                    if (this.audioProcessor1 != null && id < this.audioProcessor1.Filters.Count)
                    {
                        if (this.audioProcessor1.Filters[id].GetType() == typeof(EqualizerEffect))
                        {
                            ((EqualizerEffect)this.audioProcessor1.Filters[id]).SetGain(index, value);
                        }
                    }

                    if (this.audioProcessor2 != null && id < this.audioProcessor2.Filters.Count)
                    {
                        if (this.audioProcessor2.Filters[id].GetType() == typeof(EqualizerEffect))
                        {
                            ((EqualizerEffect)this.audioProcessor2.Filters[id]).SetGain(index, value);
                        }
                    }

                    if (this.audioProcessor3 != null && id < this.audioProcessor3.Filters.Count)
                    {
                        if (this.audioProcessor3.Filters[id].GetType() == typeof(EqualizerEffect))
                        {
                            ((EqualizerEffect)this.audioProcessor3.Filters[id]).SetGain(index, value);
                        }
                    }

                    // Returning here keeps the -1 case from reaching the switch, which has no case
                    // for it.
                    return;
                }

                // Only indices 0 to 3 map to a chain. An index below totalAudioStreams but above 3
                // matches no case and changes nothing.
                switch (streamIndex)
                {
                    // Each case reads only its own chain. A null chain goes straight to break with
                    // nothing changed.
                    case 0:
                        if (this.audioProcessor0 != null)
                        {
                            // In single-stream mode a chain with too few filters ends the call at
                            // once. Nothing follows the switch, so this acts the same as break.
                            if (id >= this.audioProcessor0.Filters.Count)
                            {
                                return;
                            }

                            // As in the -1 path, only an exact EqualizerEffect at position id
                            // receives the gain.
                            if (this.audioProcessor0.Filters[id].GetType() == typeof(EqualizerEffect))
                            {
                                ((EqualizerEffect)this.audioProcessor0.Filters[id]).SetGain(index, value);
                            }
                        }

                        break;
                    case 1:
                        if (this.audioProcessor1 != null)
                        {
                            if (id >= this.audioProcessor1.Filters.Count)
                            {
                                return;
                            }

                            if (this.audioProcessor1.Filters[id].GetType() == typeof(EqualizerEffect))
                            {
                                ((EqualizerEffect)this.audioProcessor1.Filters[id]).SetGain(index, value);
                            }
                        }

                        break;
                    case 2:
                        if (this.audioProcessor2 != null)
                        {
                            if (id >= this.audioProcessor2.Filters.Count)
                            {
                                return;
                            }

                            if (this.audioProcessor2.Filters[id].GetType() == typeof(EqualizerEffect))
                            {
                                ((EqualizerEffect)this.audioProcessor2.Filters[id]).SetGain(index, value);
                            }
                        }

                        break;
                    case 3:
                        if (this.audioProcessor3 != null)
                        {
                            if (id >= this.audioProcessor3.Filters.Count)
                            {
                                return;
                            }

                            if (this.audioProcessor3.Filters[id].GetType() == typeof(EqualizerEffect))
                            {
                                ((EqualizerEffect)this.audioProcessor3.Filters[id]).SetGain(index, value);
                            }
                        }

                        break;
                }
            }
            catch (Exception ex)
            {
                // The error is written only when Logger is set. In either case it is not rethrown,
                // so a caller cannot tell a failed update from a skipped one.
                this.Logger?.Error(ex.Message, ex);
            }
        }

        /// <summary>
        ///     Sets flanger effect parameters.
        /// </summary>
        /// <param name="streamIndex">Stream number. Use -1 to apply to all streams.</param>
        /// <param name="id">Filter's ID.</param>
        /// <param name="delay">Delay.</param>
        /// <param name="frequency">Frequency.</param>
        /// <param name="phaseInvert">Phase invert.</param>
        /// <param name="separate">Separate channels processing.</param>
        public void Audio_Effects_Flanger(int streamIndex, int id, float delay, float frequency, bool phaseInvert, bool separate)
        {
            // Uses the same stream selection and per-chain checks as the equalizer method, but
            // applies four settings to each matching Flanger instead of one gain.
            try
            {
                // Indices at or above totalAudioStreams return with no change. Negative values other than
                // -1 reach the switch and match no case.
                if (streamIndex >= this.totalAudioStreams && streamIndex != -1)
                {
                    return;
                }

                // With -1, each non-null chain is checked on its own. Chains whose slot id holds a
                // Flanger are updated, and the others are passed over silently.
                if (streamIndex == -1)
                {
                    if (this.audioProcessor0 != null && id < this.audioProcessor0.Filters.Count)
                    {
                        // Delay, frequency and phase inversion are set in that order, then
                        // Separate through the BaseAudioEffect type. If a setter throws, the later
                        // settings and any remaining chains are skipped, so one filter can end up
                        // partly updated.
                        if (this.audioProcessor0.Filters[id].GetType() == typeof(Flanger))
                        {
                            ((Flanger)this.audioProcessor0.Filters[id]).SetDelay(delay);
                            ((Flanger)this.audioProcessor0.Filters[id]).SetFrequency(frequency);
                            ((Flanger)this.audioProcessor0.Filters[id]).SetPhaseInvert(phaseInvert);
                            ((BaseAudioEffect)this.audioProcessor0.Filters[id]).Separate = separate;
                        }
                    }

                    // Tested independently of the result for chain 0, the same way as chains 2 and
                    // 3 below.
                    if (this.audioProcessor1 != null && id < this.audioProcessor1.Filters.Count)
                    {
                        if (this.audioProcessor1.Filters[id].GetType() == typeof(Flanger))
                        {
                            ((Flanger)this.audioProcessor1.Filters[id]).SetDelay(delay);
                            ((Flanger)this.audioProcessor1.Filters[id]).SetFrequency(frequency);
                            ((Flanger)this.audioProcessor1.Filters[id]).SetPhaseInvert(phaseInvert);
                            ((BaseAudioEffect)this.audioProcessor1.Filters[id]).Separate = separate;
                        }
                    }

                    if (this.audioProcessor2 != null && id < this.audioProcessor2.Filters.Count)
                    {
                        if (this.audioProcessor2.Filters[id].GetType() == typeof(Flanger))
                        {
                            ((Flanger)this.audioProcessor2.Filters[id]).SetDelay(delay);
                            ((Flanger)this.audioProcessor2.Filters[id]).SetFrequency(frequency);
                            ((Flanger)this.audioProcessor2.Filters[id]).SetPhaseInvert(phaseInvert);
                            ((BaseAudioEffect)this.audioProcessor2.Filters[id]).Separate = separate;
                        }
                    }

                    if (this.audioProcessor3 != null && id < this.audioProcessor3.Filters.Count)
                    {
                        if (this.audioProcessor3.Filters[id].GetType() == typeof(Flanger))
                        {
                            ((Flanger)this.audioProcessor3.Filters[id]).SetDelay(delay);
                            ((Flanger)this.audioProcessor3.Filters[id]).SetFrequency(frequency);
                            ((Flanger)this.audioProcessor3.Filters[id]).SetPhaseInvert(phaseInvert);
                            ((BaseAudioEffect)this.audioProcessor3.Filters[id]).Separate = separate;
                        }
                    }

                    // Ends the all-streams path so it never reaches the switch.
                    return;
                }

                // Indices from 4 up to totalAudioStreams minus one match no case and change
                // nothing.
                switch (streamIndex)
                {
                    case 0:
                        if (this.audioProcessor0 != null)
                        {
                            // A chain with too few filters returns at once. As with break, nothing
                            // else would run after it.
                            if (id >= this.audioProcessor0.Filters.Count)
                            {
                                return;
                            }

                            // Exact type match only, so a Flanger subclass at this slot would not
                            // be updated.
                            if (this.audioProcessor0.Filters[id].GetType() == typeof(Flanger))
                            {
                                ((Flanger)this.audioProcessor0.Filters[id]).SetDelay(delay);
                                ((Flanger)this.audioProcessor0.Filters[id]).SetFrequency(frequency);
                                ((Flanger)this.audioProcessor0.Filters[id]).SetPhaseInvert(phaseInvert);
                                ((BaseAudioEffect)this.audioProcessor0.Filters[id]).Separate = separate;
                            }
                        }

                        break;
                    case 1:
                        if (this.audioProcessor1 != null)
                        {
                            if (id >= this.audioProcessor1.Filters.Count)
                            {
                                return;
                            }

                            if (this.audioProcessor1.Filters[id].GetType() == typeof(Flanger))
                            {
                                ((Flanger)this.audioProcessor1.Filters[id]).SetDelay(delay);
                                ((Flanger)this.audioProcessor1.Filters[id]).SetFrequency(frequency);
                                ((Flanger)this.audioProcessor1.Filters[id]).SetPhaseInvert(phaseInvert);
                                ((BaseAudioEffect)this.audioProcessor1.Filters[id]).Separate = separate;
                            }
                        }

                        break;
                    case 2:
                        if (this.audioProcessor2 != null)
                        {
                            if (id >= this.audioProcessor2.Filters.Count)
                            {
                                return;
                            }

                            if (this.audioProcessor2.Filters[id].GetType() == typeof(Flanger))
                            {
                                ((Flanger)this.audioProcessor2.Filters[id]).SetDelay(delay);
                                ((Flanger)this.audioProcessor2.Filters[id]).SetFrequency(frequency);
                                ((Flanger)this.audioProcessor2.Filters[id]).SetPhaseInvert(phaseInvert);
                                ((BaseAudioEffect)this.audioProcessor2.Filters[id]).Separate = separate;
                            }
                        }

                        break;
                    case 3:
                        if (this.audioProcessor3 != null)
                        {
                            if (id >= this.audioProcessor3.Filters.Count)
                            {
                                return;
                            }

                            if (this.audioProcessor3.Filters[id].GetType() == typeof(Flanger))
                            {
                                ((Flanger)this.audioProcessor3.Filters[id]).SetDelay(delay);
                                ((Flanger)this.audioProcessor3.Filters[id]).SetFrequency(frequency);
                                ((Flanger)this.audioProcessor3.Filters[id]).SetPhaseInvert(phaseInvert);
                                ((BaseAudioEffect)this.audioProcessor3.Filters[id]).Separate = separate;
                            }
                        }

                        break;
                }
            }
            catch (Exception ex)
            {
                // Logged only if Logger is non-null, and never rethrown to the caller.
                this.Logger?.Error(ex.Message, ex);
            }
        }
    }
}
