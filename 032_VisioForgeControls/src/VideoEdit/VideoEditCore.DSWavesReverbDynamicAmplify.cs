/*
 * Changes the settings of audio effects already placed in the editor's per-stream audio
 * processors: one method tunes a DSWavesReverb filter, the other a DynamicAmplify filter. Each
 * call names a stream, or -1 for all streams, and a filter position. The method then finds the
 * filter at that position in the Filters list of audioProcessor0 to audioProcessor3, and writes
 * the new values only when the filter there has exactly the expected type. Nothing is added to or
 * removed from the lists, so a call has an effect only when a matching filter already sits at that
 * index. Exceptions are caught and passed to coreLogger instead of reaching the caller.
 */
using System;

using VisioForge.MediaFramework.DSP;
using VisioForge.MediaFramework.DSP.DirectSound;
using VisioForge.Types;

namespace VisioForge.Controls.VideoEdit
{
    public sealed partial class VideoEditCore : IDisposable, IVideoEditCore
    {
        /// <summary>
        /// Writes four reverb parameters into the DSWavesReverb at position id. The method returns
        /// no status, so a call that matched no filter looks the same to the caller as one that
        /// changed settings. The float values are passed through unchanged, with no range check in
        /// this method.
        /// </summary>
        public void Audio_Effects_DS_WavesReverb(
          int streamIndex,
          int id,
          float highFreqRTRatio,
          float inGain,
          float reverbMix,
          float reverbTime)
        {
            // One try covers every processor, so an exception stops the processors that follow it.
            // For example, if updating audioProcessor1 throws in the all-streams branch,
            // audioProcessor2 and audioProcessor3 are left untouched, while audioProcessor0 keeps
            // its new values.
            try
            {
                // -1 is the only accepted value outside 0 to audioGroupCount - 1. Any other
                // out-of-range index returns without logging. An index that passes this check but
                // is 4 or more matches no case below and changes nothing.
                if (streamIndex != -1 && (streamIndex < 0 || streamIndex >= this.audioGroupCount))
                {
                    return;
                }

                // With -1 the four processors are visited in turn and audioGroupCount is not
                // consulted, so any non-null processor is updated, even one whose number is at or
                // above audioGroupCount.
                if (streamIndex == -1)
                {
                    // A null processor is skipped without error, so a stream that has no processor
                    // is simply left out.
                    if (this.audioProcessor0 != null)
                    {
                        // A position at or past the end of Filters is skipped silently, and the
                        // caller gets no sign that nothing changed.
                        if (id < this.audioProcessor0.Filters.Count)
                        {
                            // The test compares the exact runtime type, so a filter of a type
                            // derived from DSWavesReverb would not match and keeps its settings.
                            // The properties are written in the order HighFreqRTRatio, InGain,
                            // ReverbMix, ReverbTime, and if one setter throws, the ones already
                            // written stay changed.
                            if (this.audioProcessor0.Filters[id].GetType() == typeof(DSWavesReverb))
                            {
                                ((DSWavesReverb)this.audioProcessor0.Filters[id]).HighFreqRTRatio = highFreqRTRatio;
                                ((DSWavesReverb)this.audioProcessor0.Filters[id]).InGain = inGain;
                                ((DSWavesReverb)this.audioProcessor0.Filters[id]).ReverbMix = reverbMix;
                                ((DSWavesReverb)this.audioProcessor0.Filters[id]).ReverbTime = reverbTime;
                            }
                        }
                    }

                    // The same three checks run for the second processor whether or not the first
                    // was updated, so a missing or mismatched filter on one stream does not block
                    // the others.
                    if (this.audioProcessor1 != null)
                    {
                        if (id < this.audioProcessor1.Filters.Count)
                        {
                            if (this.audioProcessor1.Filters[id].GetType() == typeof(DSWavesReverb))
                            {
                                ((DSWavesReverb)this.audioProcessor1.Filters[id]).HighFreqRTRatio = highFreqRTRatio;
                                ((DSWavesReverb)this.audioProcessor1.Filters[id]).InGain = inGain;
                                ((DSWavesReverb)this.audioProcessor1.Filters[id]).ReverbMix = reverbMix;
                                ((DSWavesReverb)this.audioProcessor1.Filters[id]).ReverbTime = reverbTime;
                            }
                        }
                    }

                    if (this.audioProcessor2 != null)
                    {
                        if (id < this.audioProcessor2.Filters.Count)
                        {
                            if (this.audioProcessor2.Filters[id].GetType() == typeof(DSWavesReverb))
                            {
                                ((DSWavesReverb)this.audioProcessor2.Filters[id]).HighFreqRTRatio = highFreqRTRatio;
                                ((DSWavesReverb)this.audioProcessor2.Filters[id]).InGain = inGain;
                                ((DSWavesReverb)this.audioProcessor2.Filters[id]).ReverbMix = reverbMix;
                                ((DSWavesReverb)this.audioProcessor2.Filters[id]).ReverbTime = reverbTime;
                            }
                        }
                    }

                    // An id can point at a DSWavesReverb on some processors and at another filter
                    // on others; only the matching ones are updated. For example, id 2 with a
                    // reverb on audioProcessor0 and a different filter on audioProcessor3 changes
                    // only audioProcessor0.
                    if (this.audioProcessor3 != null)
                    {
                        if (id < this.audioProcessor3.Filters.Count)
                        {
                            if (this.audioProcessor3.Filters[id].GetType() == typeof(DSWavesReverb))
                            {
                                ((DSWavesReverb)this.audioProcessor3.Filters[id]).HighFreqRTRatio = highFreqRTRatio;
                                ((DSWavesReverb)this.audioProcessor3.Filters[id]).InGain = inGain;
                                ((DSWavesReverb)this.audioProcessor3.Filters[id]).ReverbMix = reverbMix;
                                ((DSWavesReverb)this.audioProcessor3.Filters[id]).ReverbTime = reverbTime;
                            }
                        }
                    }
                }
                else
                {
                    // Streams 0 to 3 map to audioProcessor0, audioProcessor1, audioProcessor2 and audioProcessor3 in
                    // that order. The all-streams branch visits them in the same order.
                    switch (streamIndex)
                    {
                        // Each case repeats the all-streams checks for one processor, so a null
                        // processor, an out-of-range id or a filter of another type ends the call
                        // with no change.
                        case 0:
                            if (this.audioProcessor0 != null)
                            {
                                if (id < this.audioProcessor0.Filters.Count)
                                {
                                    if (this.audioProcessor0.Filters[id].GetType() == typeof(DSWavesReverb))
                                    {
                                        ((DSWavesReverb)this.audioProcessor0.Filters[id]).HighFreqRTRatio = highFreqRTRatio;
                                        ((DSWavesReverb)this.audioProcessor0.Filters[id]).InGain = inGain;
                                        ((DSWavesReverb)this.audioProcessor0.Filters[id]).ReverbMix = reverbMix;
                                        ((DSWavesReverb)this.audioProcessor0.Filters[id]).ReverbTime = reverbTime;
                                    }
                                }
                            }

                            // The break ends the switch after the selected processor, so no other
                            // stream is touched in single-stream mode.
                            break;
                        case 1:
                            if (this.audioProcessor1 != null)
                            {
                                if (id < this.audioProcessor1.Filters.Count)
                                {
                                    if (this.audioProcessor1.Filters[id].GetType() == typeof(DSWavesReverb))
                                    {
                                        ((DSWavesReverb)this.audioProcessor1.Filters[id]).HighFreqRTRatio = highFreqRTRatio;
                                        ((DSWavesReverb)this.audioProcessor1.Filters[id]).InGain = inGain;
                                        ((DSWavesReverb)this.audioProcessor1.Filters[id]).ReverbMix = reverbMix;
                                        ((DSWavesReverb)this.audioProcessor1.Filters[id]).ReverbTime = reverbTime;
                                    }
                                }
                            }

                            break;
                        case 2:
                            if (this.audioProcessor2 != null)
                            {
                                if (id < this.audioProcessor2.Filters.Count)
                                {
                                    if (this.audioProcessor2.Filters[id].GetType() == typeof(DSWavesReverb))
                                    {
                                        ((DSWavesReverb)this.audioProcessor2.Filters[id]).HighFreqRTRatio = highFreqRTRatio;
                                        ((DSWavesReverb)this.audioProcessor2.Filters[id]).InGain = inGain;
                                        ((DSWavesReverb)this.audioProcessor2.Filters[id]).ReverbMix = reverbMix;
                                        ((DSWavesReverb)this.audioProcessor2.Filters[id]).ReverbTime = reverbTime;
                                    }
                                }
                            }

                            break;
                        case 3:
                            if (this.audioProcessor3 != null)
                            {
                                if (id < this.audioProcessor3.Filters.Count)
                                {
                                    if (this.audioProcessor3.Filters[id].GetType() == typeof(DSWavesReverb))
                                    {
                                        ((DSWavesReverb)this.audioProcessor3.Filters[id]).HighFreqRTRatio = highFreqRTRatio;
                                        ((DSWavesReverb)this.audioProcessor3.Filters[id]).InGain = inGain;
                                        ((DSWavesReverb)this.audioProcessor3.Filters[id]).ReverbMix = reverbMix;
                                        ((DSWavesReverb)this.audioProcessor3.Filters[id]).ReverbTime = reverbTime;
                                    }
                                }
                            }

                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                // Because of the null-conditional call, the error is dropped silently when
                // coreLogger is null.
                this.coreLogger?.Error(ex.Message, ex);
            }
        }

        /// <summary>
        /// Sets the attack time, maximum amplification and release time of the DynamicAmplify at
        /// position id. The int arguments are cast to uint; in C#'s default unchecked context a
        /// negative value wraps, so -1 becomes 4294967295.
        /// </summary>
        public void Audio_Effects_DynamicAmplify(
          int streamIndex,
          int id,
          int attackTime,
          int maxAmplification,
          int releaseTime)
        {
            // As in the reverb method, one try covers all processors, so an exception partway
            // through leaves earlier processors changed and later ones untouched.
            try
            {
                // Same range rule as the reverb method: -1 selects all streams, and any other
                // value outside 0 to audioGroupCount - 1 returns silently.
                if (streamIndex != -1 && (streamIndex < 0 || streamIndex >= this.audioGroupCount))
                {
                    // An index outside the accepted range, such as 3 with audioGroupCount 2, ends
                    // the call here, before any processor is read.
                    return;
                }

                // The two branches come in the opposite order to the reverb method, but the result
                // is the same: a single stream goes through the switch and -1 goes through the
                // sequential block.
                if (streamIndex != -1)
                {
                    // Cases 0 to 3 select audioProcessor0 to audioProcessor3. An index that passed
                    // the range check but is 4 or more matches no case and changes nothing.
                    switch (streamIndex)
                    {
                        case 0:
                            if (this.audioProcessor0 != null)
                            {
                                if (id < this.audioProcessor0.Filters.Count)
                                {
                                    // This is again an exact type comparison, so only a filter
                                    // whose runtime type is DynamicAmplify itself is updated. Its
                                    // three properties are set in the order AttackTime,
                                    // MaxAmplification, ReleaseTime.
                                    if (this.audioProcessor0.Filters[id].GetType() ==
                                        typeof(DynamicAmplify))
                                    {
                                        ((DynamicAmplify)this.audioProcessor0.Filters[id]).AttackTime =
                                            (uint)attackTime;
                                        ((DynamicAmplify)this.audioProcessor0.Filters[id]).MaxAmplification =
                                            (uint)maxAmplification;
                                        ((DynamicAmplify)this.audioProcessor0.Filters[id]).ReleaseTime =
                                            (uint)releaseTime;
                                    }
                                }
                            }

                            break;
                        case 1:
                            if (this.audioProcessor1 != null)
                            {
                                if (id < this.audioProcessor1.Filters.Count)
                                {
                                    if (this.audioProcessor1.Filters[id].GetType() == typeof(DynamicAmplify))
                                    {
                                        ((DynamicAmplify)this.audioProcessor1.Filters[id]).AttackTime =
                                            (uint)attackTime;
                                        ((DynamicAmplify)this.audioProcessor1.Filters[id]).MaxAmplification =
                                            (uint)maxAmplification;
                                        ((DynamicAmplify)this.audioProcessor1.Filters[id]).ReleaseTime =
                                            (uint)releaseTime;
                                    }
                                }
                            }

                            break;
                        case 2:
                            if (this.audioProcessor2 != null)
                            {
                                if (id < this.audioProcessor2.Filters.Count)
                                {
                                    if (this.audioProcessor2.Filters[id].GetType() == typeof(DynamicAmplify))
                                    {
                                        ((DynamicAmplify)this.audioProcessor2.Filters[id]).AttackTime =
                                            (uint)attackTime;
                                        ((DynamicAmplify)this.audioProcessor2.Filters[id]).MaxAmplification =
                                            (uint)maxAmplification;
                                        ((DynamicAmplify)this.audioProcessor2.Filters[id]).ReleaseTime =
                                            (uint)releaseTime;
                                    }
                                }
                            }

                            break;
                        case 3:
                            if (this.audioProcessor3 != null)
                            {
                                if (id < this.audioProcessor3.Filters.Count)
                                {
                                    if (this.audioProcessor3.Filters[id].GetType() == typeof(DynamicAmplify))
                                    {
                                        ((DynamicAmplify)this.audioProcessor3.Filters[id]).AttackTime =
                                            (uint)attackTime;
                                        ((DynamicAmplify)this.audioProcessor3.Filters[id]).MaxAmplification =
                                            (uint)maxAmplification;
                                        ((DynamicAmplify)this.audioProcessor3.Filters[id]).ReleaseTime =
                                            (uint)releaseTime;
                                    }
                                }
                            }

                            break;
                    }
                }
                else
                {
                    // For all streams, each of the four processors is tried in order regardless of
                    // audioGroupCount. A processor is skipped if it is null, has too few filters,
                    // or holds another filter type at id.
                    if (this.audioProcessor0 != null)
                    {
                        if (id < this.audioProcessor0.Filters.Count)
                        {
                            if (this.audioProcessor0.Filters[id].GetType() == typeof(DynamicAmplify))
                            {
                                ((DynamicAmplify)this.audioProcessor0.Filters[id]).AttackTime = (uint)attackTime;
                                ((DynamicAmplify)this.audioProcessor0.Filters[id]).MaxAmplification =
                                    (uint)maxAmplification;
                                ((DynamicAmplify)this.audioProcessor0.Filters[id]).ReleaseTime = (uint)releaseTime;
                            }
                        }
                    }

                    // This check does not depend on the outcome for audioProcessor0, so a mismatch
                    // there does not prevent this update.
                    if (this.audioProcessor1 != null)
                    {
                        if (id < this.audioProcessor1.Filters.Count)
                        {
                            if (this.audioProcessor1.Filters[id].GetType() == typeof(DynamicAmplify))
                            {
                                ((DynamicAmplify)this.audioProcessor1.Filters[id]).AttackTime = (uint)attackTime;
                                ((DynamicAmplify)this.audioProcessor1.Filters[id]).MaxAmplification =
                                    (uint)maxAmplification;
                                ((DynamicAmplify)this.audioProcessor1.Filters[id]).ReleaseTime = (uint)releaseTime;
                            }
                        }
                    }

                    if (this.audioProcessor2 != null)
                    {
                        if (id < this.audioProcessor2.Filters.Count)
                        {
                            if (this.audioProcessor2.Filters[id].GetType() == typeof(DynamicAmplify))
                            {
                                ((DynamicAmplify)this.audioProcessor2.Filters[id]).AttackTime = (uint)attackTime;
                                ((DynamicAmplify)this.audioProcessor2.Filters[id]).MaxAmplification =
                                    (uint)maxAmplification;
                                ((DynamicAmplify)this.audioProcessor2.Filters[id]).ReleaseTime = (uint)releaseTime;
                            }
                        }
                    }

                    // When the same id holds a DynamicAmplify on several processors, all of them
                    // receive identical values, because every processor gets the same three casts
                    // of the arguments.
                    if (this.audioProcessor3 != null)
                    {
                        if (id < this.audioProcessor3.Filters.Count)
                        {
                            if (this.audioProcessor3.Filters[id].GetType() == typeof(DynamicAmplify))
                            {
                                ((DynamicAmplify)this.audioProcessor3.Filters[id]).AttackTime = (uint)attackTime;
                                ((DynamicAmplify)this.audioProcessor3.Filters[id]).MaxAmplification =
                                    (uint)maxAmplification;
                                ((DynamicAmplify)this.audioProcessor3.Filters[id]).ReleaseTime = (uint)releaseTime;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // When coreLogger is null, the exception is dropped without trace.
                this.coreLogger?.Error(ex.Message, ex);
            }
        }
    }
}
