/*
 * Pushes one set of compressor settings (attack, gain, pre-delay, ratio, release, threshold) into
 * the filter at position id, either in one of eight per-stream effect collections or in all of
 * them. Stream 0 maps to the field Bv9JHJlWTR, and streams 1 to 7 map to audioStreamEffects1
 * through audioStreamEffects7. A stream index of -1 sends the same values to every collection,
 * while an index from 0 to 7 touches only its own collection. Each write is guarded by comparing
 * id with that collection's Filters_Count, and any exception is swallowed, so the call never
 * throws to its caller.
 */
namespace VisioForge.Controls.VideoEdit
{
    using System;
    using System.Runtime.CompilerServices;

    using VisioForge.MediaFramework.Classes;

    /// <summary>
    /// Slave video edit control.
    /// </summary>
    public sealed partial class VideoEditSlave : IDisposable
    {
        /// <summary>
        /// Set DS compressor.
        /// </summary>
        /// <param name="streamIndex">
        /// The stream index, or -1 for all streams.
        /// </param>
        /// <param name="id">
        /// The id.
        /// </param>
        /// <param name="attack">
        /// The attack.
        /// </param>
        /// <param name="gain">
        /// The gain.
        /// </param>
        /// <param name="preDelay">
        /// The pre delay.
        /// </param>
        /// <param name="ratio">
        /// The ratio.
        /// </param>
        /// <param name="release">
        /// The release.
        /// </param>
        /// <param name="threshold">
        /// The threshold.
        /// </param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Audio_Effects_DS_Compressor(int streamIndex, int id, float attack, float gain, float preDelay, float ratio, float release, float threshold)
        {
            // The method is marked NoInlining, so the JIT keeps it as its own call. This try
            // covers both the broadcast path and the single-stream path, so a failure in any count
            // or getter call ends the method at that point; with -1, collections later in the
            // sequence keep their old settings once an earlier one has thrown.
            try
            {
                // Negative indices are handled here and never reach the switch below. Only -1 has
                // a meaning, and every other negative value leaves all filters untouched.
                if (streamIndex < 0)
                {
                    // For example, a streamIndex of -2 returns at once, with no collection read or
                    // changed.
                    if (streamIndex != -1)
                    {
                        return;
                    }

                    // On the broadcast path each of the eight collections is checked on its own,
                    // so id only has to exist in some of them. With id 2, a count of 3 for stream
                    // 0 and a count of 1 for stream 1, the third filter of stream 0 is updated and
                    // stream 1 is skipped.
                    if (id < this.Bv9JHJlWTR.Filters_Count())
                    {
                        // Each of the six properties is written through its own Filters_Get(id)
                        // call rather than a held reference, so every setting lands on whatever
                        // that getter returns for the index at that moment.
                        this.Bv9JHJlWTR.Filters_Get(id).DS_Compressor_Attack = attack;
                        this.Bv9JHJlWTR.Filters_Get(id).DS_Compressor_Gain = gain;
                        this.Bv9JHJlWTR.Filters_Get(id).DS_Compressor_PreDelay = preDelay;
                        this.Bv9JHJlWTR.Filters_Get(id).DS_Compressor_Ratio = ratio;
                        this.Bv9JHJlWTR.Filters_Get(id).DS_Compressor_Release = release;
                        this.Bv9JHJlWTR.Filters_Get(id).DS_Compressor_Threshold = threshold;
                    }

                    // These are the same six writes for stream 1. The eight blocks run in stream
                    // order from 0 to 7, and that order also decides how far the update gets if
                    // one of them throws.
                    if (id < this.audioStreamEffects1.Filters_Count())
                    {
                        this.audioStreamEffects1.Filters_Get(id).DS_Compressor_Attack = attack;
                        this.audioStreamEffects1.Filters_Get(id).DS_Compressor_Gain = gain;
                        this.audioStreamEffects1.Filters_Get(id).DS_Compressor_PreDelay = preDelay;
                        this.audioStreamEffects1.Filters_Get(id).DS_Compressor_Ratio = ratio;
                        this.audioStreamEffects1.Filters_Get(id).DS_Compressor_Release = release;
                        this.audioStreamEffects1.Filters_Get(id).DS_Compressor_Threshold = threshold;
                    }

                    if (id < this.audioStreamEffects2.Filters_Count())
                    {
                        this.audioStreamEffects2.Filters_Get(id).DS_Compressor_Attack = attack;
                        this.audioStreamEffects2.Filters_Get(id).DS_Compressor_Gain = gain;
                        this.audioStreamEffects2.Filters_Get(id).DS_Compressor_PreDelay = preDelay;
                        this.audioStreamEffects2.Filters_Get(id).DS_Compressor_Ratio = ratio;
                        this.audioStreamEffects2.Filters_Get(id).DS_Compressor_Release = release;
                        this.audioStreamEffects2.Filters_Get(id).DS_Compressor_Threshold = threshold;
                    }

                    if (id < this.audioStreamEffects3.Filters_Count())
                    {
                        this.audioStreamEffects3.Filters_Get(id).DS_Compressor_Attack = attack;
                        this.audioStreamEffects3.Filters_Get(id).DS_Compressor_Gain = gain;
                        this.audioStreamEffects3.Filters_Get(id).DS_Compressor_PreDelay = preDelay;
                        this.audioStreamEffects3.Filters_Get(id).DS_Compressor_Ratio = ratio;
                        this.audioStreamEffects3.Filters_Get(id).DS_Compressor_Release = release;
                        this.audioStreamEffects3.Filters_Get(id).DS_Compressor_Threshold = threshold;
                    }

                    if (id < this.audioStreamEffects4.Filters_Count())
                    {
                        this.audioStreamEffects4.Filters_Get(id).DS_Compressor_Attack = attack;
                        this.audioStreamEffects4.Filters_Get(id).DS_Compressor_Gain = gain;
                        this.audioStreamEffects4.Filters_Get(id).DS_Compressor_PreDelay = preDelay;
                        this.audioStreamEffects4.Filters_Get(id).DS_Compressor_Ratio = ratio;
                        this.audioStreamEffects4.Filters_Get(id).DS_Compressor_Release = release;
                        this.audioStreamEffects4.Filters_Get(id).DS_Compressor_Threshold = threshold;
                    }

                    if (id < this.audioStreamEffects5.Filters_Count())
                    {
                        this.audioStreamEffects5.Filters_Get(id).DS_Compressor_Attack = attack;
                        this.audioStreamEffects5.Filters_Get(id).DS_Compressor_Gain = gain;
                        this.audioStreamEffects5.Filters_Get(id).DS_Compressor_PreDelay = preDelay;
                        this.audioStreamEffects5.Filters_Get(id).DS_Compressor_Ratio = ratio;
                        this.audioStreamEffects5.Filters_Get(id).DS_Compressor_Release = release;
                        this.audioStreamEffects5.Filters_Get(id).DS_Compressor_Threshold = threshold;
                    }

                    if (id < this.audioStreamEffects6.Filters_Count())
                    {
                        this.audioStreamEffects6.Filters_Get(id).DS_Compressor_Attack = attack;
                        this.audioStreamEffects6.Filters_Get(id).DS_Compressor_Gain = gain;
                        this.audioStreamEffects6.Filters_Get(id).DS_Compressor_PreDelay = preDelay;
                        this.audioStreamEffects6.Filters_Get(id).DS_Compressor_Ratio = ratio;
                        this.audioStreamEffects6.Filters_Get(id).DS_Compressor_Release = release;
                        this.audioStreamEffects6.Filters_Get(id).DS_Compressor_Threshold = threshold;
                    }

                    // Stream 7 is the last broadcast target. After it the method returns whether
                    // or not any collection held a filter at position id, and it does not report
                    // how many were updated.
                    if (id < this.audioStreamEffects7.Filters_Count())
                    {
                        this.audioStreamEffects7.Filters_Get(id).DS_Compressor_Attack = attack;
                        this.audioStreamEffects7.Filters_Get(id).DS_Compressor_Gain = gain;
                        this.audioStreamEffects7.Filters_Get(id).DS_Compressor_PreDelay = preDelay;
                        this.audioStreamEffects7.Filters_Get(id).DS_Compressor_Ratio = ratio;
                        this.audioStreamEffects7.Filters_Get(id).DS_Compressor_Release = release;
                        this.audioStreamEffects7.Filters_Get(id).DS_Compressor_Threshold = threshold;
                    }

                    // Without this return, control would fall into the switch, where -1 matches no
                    // case. The return therefore only ends the method sooner and does not change
                    // the result.
                    return;
                }

                // For a non-negative index, at most one collection is chosen. Values above 7 match
                // no case, and the call then does nothing and reports no error.
                switch (streamIndex)
                {
                    // Stream 0 uses Bv9JHJlWTR, the same field the broadcast path updates first.
                    case 0:
                        // If the collection holds no filter at position id, for example id 4 with
                        // a count of 4, nothing is written and nothing tells the caller that the
                        // settings were dropped.
                        if (id < this.Bv9JHJlWTR.Filters_Count())
                        {
                            // The six values are written in the same order as on the broadcast
                            // path: attack, gain, pre-delay, ratio, release, threshold. None is
                            // range-checked here, so whatever floats the caller passes are stored
                            // as given.
                            this.Bv9JHJlWTR.Filters_Get(id).DS_Compressor_Attack = attack;
                            this.Bv9JHJlWTR.Filters_Get(id).DS_Compressor_Gain = gain;
                            this.Bv9JHJlWTR.Filters_Get(id).DS_Compressor_PreDelay = preDelay;
                            this.Bv9JHJlWTR.Filters_Get(id).DS_Compressor_Ratio = ratio;
                            this.Bv9JHJlWTR.Filters_Get(id).DS_Compressor_Release = release;
                            this.Bv9JHJlWTR.Filters_Get(id).DS_Compressor_Threshold = threshold;
                        }

                        // This break ends the switch after one stream, so a specific index never
                        // touches the other seven collections.
                        break;
                    // Cases 1 to 7 repeat the stream 0 logic, each against its own
                    // audioStreamEffects field. A change to the set of compressor properties has
                    // to be made in all eight cases and in all eight broadcast blocks.
                    case 1:
                        if (id < this.audioStreamEffects1.Filters_Count())
                        {
                            this.audioStreamEffects1.Filters_Get(id).DS_Compressor_Attack = attack;
                            this.audioStreamEffects1.Filters_Get(id).DS_Compressor_Gain = gain;
                            this.audioStreamEffects1.Filters_Get(id).DS_Compressor_PreDelay = preDelay;
                            this.audioStreamEffects1.Filters_Get(id).DS_Compressor_Ratio = ratio;
                            this.audioStreamEffects1.Filters_Get(id).DS_Compressor_Release = release;
                            this.audioStreamEffects1.Filters_Get(id).DS_Compressor_Threshold = threshold;
                        }

                        break;
                    // For example, streamIndex 2 with id 0 updates the first filter of
                    // audioStreamEffects2 if that collection holds at least one filter, and it
                    // updates no other stream.
                    case 2:
                        if (id < this.audioStreamEffects2.Filters_Count())
                        {
                            this.audioStreamEffects2.Filters_Get(id).DS_Compressor_Attack = attack;
                            this.audioStreamEffects2.Filters_Get(id).DS_Compressor_Gain = gain;
                            this.audioStreamEffects2.Filters_Get(id).DS_Compressor_PreDelay = preDelay;
                            this.audioStreamEffects2.Filters_Get(id).DS_Compressor_Ratio = ratio;
                            this.audioStreamEffects2.Filters_Get(id).DS_Compressor_Release = release;
                            this.audioStreamEffects2.Filters_Get(id).DS_Compressor_Threshold = threshold;
                        }

                        break;
                    case 3:
                        if (id < this.audioStreamEffects3.Filters_Count())
                        {
                            this.audioStreamEffects3.Filters_Get(id).DS_Compressor_Attack = attack;
                            this.audioStreamEffects3.Filters_Get(id).DS_Compressor_Gain = gain;
                            this.audioStreamEffects3.Filters_Get(id).DS_Compressor_PreDelay = preDelay;
                            this.audioStreamEffects3.Filters_Get(id).DS_Compressor_Ratio = ratio;
                            this.audioStreamEffects3.Filters_Get(id).DS_Compressor_Release = release;
                            this.audioStreamEffects3.Filters_Get(id).DS_Compressor_Threshold = threshold;
                        }

                        break;
                    case 4:
                        if (id < this.audioStreamEffects4.Filters_Count())
                        {
                            this.audioStreamEffects4.Filters_Get(id).DS_Compressor_Attack = attack;
                            this.audioStreamEffects4.Filters_Get(id).DS_Compressor_Gain = gain;
                            this.audioStreamEffects4.Filters_Get(id).DS_Compressor_PreDelay = preDelay;
                            this.audioStreamEffects4.Filters_Get(id).DS_Compressor_Ratio = ratio;
                            this.audioStreamEffects4.Filters_Get(id).DS_Compressor_Release = release;
                            this.audioStreamEffects4.Filters_Get(id).DS_Compressor_Threshold = threshold;
                        }

                        break;
                    case 5:
                        if (id < this.audioStreamEffects5.Filters_Count())
                        {
                            this.audioStreamEffects5.Filters_Get(id).DS_Compressor_Attack = attack;
                            this.audioStreamEffects5.Filters_Get(id).DS_Compressor_Gain = gain;
                            this.audioStreamEffects5.Filters_Get(id).DS_Compressor_PreDelay = preDelay;
                            this.audioStreamEffects5.Filters_Get(id).DS_Compressor_Ratio = ratio;
                            this.audioStreamEffects5.Filters_Get(id).DS_Compressor_Release = release;
                            this.audioStreamEffects5.Filters_Get(id).DS_Compressor_Threshold = threshold;
                        }

                        break;
                    case 6:
                        if (id < this.audioStreamEffects6.Filters_Count())
                        {
                            this.audioStreamEffects6.Filters_Get(id).DS_Compressor_Attack = attack;
                            this.audioStreamEffects6.Filters_Get(id).DS_Compressor_Gain = gain;
                            this.audioStreamEffects6.Filters_Get(id).DS_Compressor_PreDelay = preDelay;
                            this.audioStreamEffects6.Filters_Get(id).DS_Compressor_Ratio = ratio;
                            this.audioStreamEffects6.Filters_Get(id).DS_Compressor_Release = release;
                            this.audioStreamEffects6.Filters_Get(id).DS_Compressor_Threshold = threshold;
                        }

                        break;
                    // Stream 7 is the highest index handled. Handling another stream means adding
                    // a case here and a matching block in the broadcast path above.
                    case 7:
                        if (id < this.audioStreamEffects7.Filters_Count())
                        {
                            this.audioStreamEffects7.Filters_Get(id).DS_Compressor_Attack = attack;
                            this.audioStreamEffects7.Filters_Get(id).DS_Compressor_Gain = gain;
                            this.audioStreamEffects7.Filters_Get(id).DS_Compressor_PreDelay = preDelay;
                            this.audioStreamEffects7.Filters_Get(id).DS_Compressor_Ratio = ratio;
                            this.audioStreamEffects7.Filters_Get(id).DS_Compressor_Release = release;
                            this.audioStreamEffects7.Filters_Get(id).DS_Compressor_Threshold = threshold;
                        }

                        // After this break, control reaches the end of the try. The empty catch
                        // below discards any exception, so callers cannot tell whether a write
                        // took place.
                        break;
                }
            }
            catch
            {
            }
        }
    }
}
