/*
 * Copies one set of DS_Echo_* settings (feedback, left delay, right delay, pan delay with its
 * use-max flag, wet/dry mix) into a filter slot that already exists in one or more of eight
 * per-stream effect holders: Bv9JHJlWTR for stream 0 and audioStreamEffects1 to
 * audioStreamEffects7 for streams 1 to 7. A single public method does the work, and only when a
 * guard call returns true. With streamIndex -1 it writes the same values into slot id of every
 * holder that has that many filters. With 0 to 7 it writes into one holder only. Nothing is
 * created, added or reordered, and no result is returned.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Security.Cryptography;
using System.Windows.Forms;
using VisioForge.MediaFramework.AudioEffects;

namespace VisioForge.Controls.VideoEdit
{
    public sealed partial class VideoEditSlave : IDisposable
    {
        /// <summary>
        /// Writes the six values into the filter as passed, with no range check or conversion on
        /// feedback, the delays, panDelay or wetDryMix, so any limits are left to the filter
        /// objects. The holder must already contain a filter at index id, because this method never
        /// adds one. NoInlining stops the JIT from inlining this method into its callers, so it
        /// always runs as its own stack frame.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Audio_Effects_DS_Echo(int streamIndex, int id, float feedback, float leftDelay, float rightDelay, int panDelay, bool panDelayUseMax, float wetDryMix)
        {
            // Everything below depends on this call, with the argument 1088, returning true. When
            // it returns false, the method returns at once, touches no filter, and gives the
            // caller no exception or other signal.
            if ((Afxh57ORCk2mm46rjt.lb5JcSkILaLw4eC37E.D9MTB6cc7v(1088)))
            {
                // Any exception thrown inside is caught and discarded by the empty catch, whether
                // it comes from Filters_Count, Filters_Get or a property setter. The caller cannot
                // tell a full, partial or failed update apart. If a setter throws partway through,
                // the values already written stay in place.
                try
                {
                    // streamIndex -1 means all streams. The eight holders are checked in order,
                    // stream 0 first and then 1 to 7, and each is updated on its own. Example: id
                    // 2, Bv9JHJlWTR with 3 filters, audioStreamEffects1 with 2 and the rest with
                    // 5. Streams 0 and 2 to 7 get the values, and stream 1 is skipped because 2 <
                    // 2 is false.
                    if (streamIndex == -1)
                    {
                        // Only the upper bound is tested: id is compared with Filters_Count but
                        // not with zero, so a negative id reaches Filters_Get. Each holder's count
                        // is read at the moment its check runs.
                        if (id < Bv9JHJlWTR.Filters_Count())
                        {
                            // Filters_Get(id) is called again for each of the six assignments, so
                            // every setter acts on whatever object is in slot id at that moment.
                            // The same pattern repeats for every holder below.
                            Bv9JHJlWTR.Filters_Get(id).DS_Echo_Feedback = feedback;
                            Bv9JHJlWTR.Filters_Get(id).DS_Echo_LeftDelay = leftDelay;
                            Bv9JHJlWTR.Filters_Get(id).DS_Echo_PanDelay = panDelay;
                            Bv9JHJlWTR.Filters_Get(id).DS_Echo_PanDelay_UseMax = panDelayUseMax;
                            Bv9JHJlWTR.Filters_Get(id).DS_Echo_RightDelay = rightDelay;
                            Bv9JHJlWTR.Filters_Get(id).DS_Echo_WetDryMix = wetDryMix;
                        }

                        // This block makes the same check and the same six assignments for the
                        // stream 1 holder. If stream 1 has no slot at id, the later holders are
                        // still updated.
                        if (id < audioStreamEffects1.Filters_Count())
                        {
                            audioStreamEffects1.Filters_Get(id).DS_Echo_Feedback = feedback;
                            audioStreamEffects1.Filters_Get(id).DS_Echo_LeftDelay = leftDelay;
                            audioStreamEffects1.Filters_Get(id).DS_Echo_PanDelay = panDelay;
                            audioStreamEffects1.Filters_Get(id).DS_Echo_PanDelay_UseMax = panDelayUseMax;
                            audioStreamEffects1.Filters_Get(id).DS_Echo_RightDelay = rightDelay;
                            audioStreamEffects1.Filters_Get(id).DS_Echo_WetDryMix = wetDryMix;
                        }

                        // Streams 2 to 7 follow the identical pattern. Each is guarded by its own
                        // count, so a holder with fewer filters is passed over without affecting
                        // the others.
                        if (id < audioStreamEffects2.Filters_Count())
                        {
                            audioStreamEffects2.Filters_Get(id).DS_Echo_Feedback = feedback;
                            audioStreamEffects2.Filters_Get(id).DS_Echo_LeftDelay = leftDelay;
                            audioStreamEffects2.Filters_Get(id).DS_Echo_PanDelay = panDelay;
                            audioStreamEffects2.Filters_Get(id).DS_Echo_PanDelay_UseMax = panDelayUseMax;
                            audioStreamEffects2.Filters_Get(id).DS_Echo_RightDelay = rightDelay;
                            audioStreamEffects2.Filters_Get(id).DS_Echo_WetDryMix = wetDryMix;
                        }

                        if (id < audioStreamEffects3.Filters_Count())
                        {
                            audioStreamEffects3.Filters_Get(id).DS_Echo_Feedback = feedback;
                            audioStreamEffects3.Filters_Get(id).DS_Echo_LeftDelay = leftDelay;
                            audioStreamEffects3.Filters_Get(id).DS_Echo_PanDelay = panDelay;
                            audioStreamEffects3.Filters_Get(id).DS_Echo_PanDelay_UseMax = panDelayUseMax;
                            audioStreamEffects3.Filters_Get(id).DS_Echo_RightDelay = rightDelay;
                            audioStreamEffects3.Filters_Get(id).DS_Echo_WetDryMix = wetDryMix;
                        }

                        if (id < audioStreamEffects4.Filters_Count())
                        {
                            audioStreamEffects4.Filters_Get(id).DS_Echo_Feedback = feedback;
                            audioStreamEffects4.Filters_Get(id).DS_Echo_LeftDelay = leftDelay;
                            audioStreamEffects4.Filters_Get(id).DS_Echo_PanDelay = panDelay;
                            audioStreamEffects4.Filters_Get(id).DS_Echo_PanDelay_UseMax = panDelayUseMax;
                            audioStreamEffects4.Filters_Get(id).DS_Echo_RightDelay = rightDelay;
                            audioStreamEffects4.Filters_Get(id).DS_Echo_WetDryMix = wetDryMix;
                        }

                        if (id < audioStreamEffects5.Filters_Count())
                        {
                            audioStreamEffects5.Filters_Get(id).DS_Echo_Feedback = feedback;
                            audioStreamEffects5.Filters_Get(id).DS_Echo_LeftDelay = leftDelay;
                            audioStreamEffects5.Filters_Get(id).DS_Echo_PanDelay = panDelay;
                            audioStreamEffects5.Filters_Get(id).DS_Echo_PanDelay_UseMax = panDelayUseMax;
                            audioStreamEffects5.Filters_Get(id).DS_Echo_RightDelay = rightDelay;
                            audioStreamEffects5.Filters_Get(id).DS_Echo_WetDryMix = wetDryMix;
                        }

                        if (id < audioStreamEffects6.Filters_Count())
                        {
                            audioStreamEffects6.Filters_Get(id).DS_Echo_Feedback = feedback;
                            audioStreamEffects6.Filters_Get(id).DS_Echo_LeftDelay = leftDelay;
                            audioStreamEffects6.Filters_Get(id).DS_Echo_PanDelay = panDelay;
                            audioStreamEffects6.Filters_Get(id).DS_Echo_PanDelay_UseMax = panDelayUseMax;
                            audioStreamEffects6.Filters_Get(id).DS_Echo_RightDelay = rightDelay;
                            audioStreamEffects6.Filters_Get(id).DS_Echo_WetDryMix = wetDryMix;
                        }

                        // audioStreamEffects7 is the last holder in both the broadcast path and
                        // the switch below, so no stream above 7 can be changed by this method.
                        if (id < audioStreamEffects7.Filters_Count())
                        {
                            audioStreamEffects7.Filters_Get(id).DS_Echo_Feedback = feedback;
                            audioStreamEffects7.Filters_Get(id).DS_Echo_LeftDelay = leftDelay;
                            audioStreamEffects7.Filters_Get(id).DS_Echo_PanDelay = panDelay;
                            audioStreamEffects7.Filters_Get(id).DS_Echo_PanDelay_UseMax = panDelayUseMax;
                            audioStreamEffects7.Filters_Get(id).DS_Echo_RightDelay = rightDelay;
                            audioStreamEffects7.Filters_Get(id).DS_Echo_WetDryMix = wetDryMix;
                        }

                        // Returning here keeps the broadcast from continuing into the switch,
                        // where -1 would match no case anyway.
                        return;
                    }
                    // Any other streamIndex selects exactly one holder. A value that is neither -1
                    // nor 0 to 7, such as 8 or -2, matches no case, so control leaves the switch
                    // and the method ends with nothing changed.
                    switch (streamIndex)
                    {
                        case 0:
                            // Because only one holder is involved, a failed bound check ends the
                            // method rather than moving on to another holder. Example: with
                            // Bv9JHJlWTR holding 3 filters, id 3 returns with no changes, and id 2
                            // updates the last slot.
                            if (id >= Bv9JHJlWTR.Filters_Count())
                            {
                                return;
                            }
                            else
                            {
                                Bv9JHJlWTR.Filters_Get(id).DS_Echo_Feedback = feedback;
                                Bv9JHJlWTR.Filters_Get(id).DS_Echo_LeftDelay = leftDelay;
                                Bv9JHJlWTR.Filters_Get(id).DS_Echo_PanDelay = panDelay;
                                Bv9JHJlWTR.Filters_Get(id).DS_Echo_PanDelay_UseMax = panDelayUseMax;
                                Bv9JHJlWTR.Filters_Get(id).DS_Echo_RightDelay = rightDelay;
                                Bv9JHJlWTR.Filters_Get(id).DS_Echo_WetDryMix = wetDryMix;
                                // Every case ends in return, so no case falls through into the
                                // next holder's assignments.
                                return;
                            }

                        // Cases 1 to 7 mirror case 0, and each is tied to the holder whose name
                        // carries the same number.
                        case 1:
                            if (id >= audioStreamEffects1.Filters_Count())
                            {
                                return;
                            }
                            else
                            {
                                audioStreamEffects1.Filters_Get(id).DS_Echo_Feedback = feedback;
                                audioStreamEffects1.Filters_Get(id).DS_Echo_LeftDelay = leftDelay;
                                audioStreamEffects1.Filters_Get(id).DS_Echo_PanDelay = panDelay;
                                audioStreamEffects1.Filters_Get(id).DS_Echo_PanDelay_UseMax = panDelayUseMax;
                                audioStreamEffects1.Filters_Get(id).DS_Echo_RightDelay = rightDelay;
                                audioStreamEffects1.Filters_Get(id).DS_Echo_WetDryMix = wetDryMix;
                                return;
                            }

                        case 2:
                            if (id >= audioStreamEffects2.Filters_Count())
                            {
                                return;
                            }
                            else
                            {
                                audioStreamEffects2.Filters_Get(id).DS_Echo_Feedback = feedback;
                                audioStreamEffects2.Filters_Get(id).DS_Echo_LeftDelay = leftDelay;
                                audioStreamEffects2.Filters_Get(id).DS_Echo_PanDelay = panDelay;
                                audioStreamEffects2.Filters_Get(id).DS_Echo_PanDelay_UseMax = panDelayUseMax;
                                audioStreamEffects2.Filters_Get(id).DS_Echo_RightDelay = rightDelay;
                                audioStreamEffects2.Filters_Get(id).DS_Echo_WetDryMix = wetDryMix;
                                return;
                            }

                        case 3:
                            if (id >= audioStreamEffects3.Filters_Count())
                            {
                                return;
                            }
                            else
                            {
                                audioStreamEffects3.Filters_Get(id).DS_Echo_Feedback = feedback;
                                audioStreamEffects3.Filters_Get(id).DS_Echo_LeftDelay = leftDelay;
                                audioStreamEffects3.Filters_Get(id).DS_Echo_PanDelay = panDelay;
                                audioStreamEffects3.Filters_Get(id).DS_Echo_PanDelay_UseMax = panDelayUseMax;
                                audioStreamEffects3.Filters_Get(id).DS_Echo_RightDelay = rightDelay;
                                audioStreamEffects3.Filters_Get(id).DS_Echo_WetDryMix = wetDryMix;
                                return;
                            }

                        case 4:
                            if (id >= audioStreamEffects4.Filters_Count())
                            {
                                return;
                            }
                            else
                            {
                                audioStreamEffects4.Filters_Get(id).DS_Echo_Feedback = feedback;
                                audioStreamEffects4.Filters_Get(id).DS_Echo_LeftDelay = leftDelay;
                                audioStreamEffects4.Filters_Get(id).DS_Echo_PanDelay = panDelay;
                                audioStreamEffects4.Filters_Get(id).DS_Echo_PanDelay_UseMax = panDelayUseMax;
                                audioStreamEffects4.Filters_Get(id).DS_Echo_RightDelay = rightDelay;
                                audioStreamEffects4.Filters_Get(id).DS_Echo_WetDryMix = wetDryMix;
                                return;
                            }

                        case 5:
                            if (id >= audioStreamEffects5.Filters_Count())
                            {
                                return;
                            }
                            else
                            {
                                audioStreamEffects5.Filters_Get(id).DS_Echo_Feedback = feedback;
                                audioStreamEffects5.Filters_Get(id).DS_Echo_LeftDelay = leftDelay;
                                audioStreamEffects5.Filters_Get(id).DS_Echo_PanDelay = panDelay;
                                audioStreamEffects5.Filters_Get(id).DS_Echo_PanDelay_UseMax = panDelayUseMax;
                                audioStreamEffects5.Filters_Get(id).DS_Echo_RightDelay = rightDelay;
                                audioStreamEffects5.Filters_Get(id).DS_Echo_WetDryMix = wetDryMix;
                                return;
                            }

                        case 6:
                            if (id >= audioStreamEffects6.Filters_Count())
                            {
                                return;
                            }
                            else
                            {
                                audioStreamEffects6.Filters_Get(id).DS_Echo_Feedback = feedback;
                                audioStreamEffects6.Filters_Get(id).DS_Echo_LeftDelay = leftDelay;
                                audioStreamEffects6.Filters_Get(id).DS_Echo_PanDelay = panDelay;
                                audioStreamEffects6.Filters_Get(id).DS_Echo_PanDelay_UseMax = panDelayUseMax;
                                audioStreamEffects6.Filters_Get(id).DS_Echo_RightDelay = rightDelay;
                                audioStreamEffects6.Filters_Get(id).DS_Echo_WetDryMix = wetDryMix;
                                return;
                            }

                        case 7:
                            if (id >= audioStreamEffects7.Filters_Count())
                            {
                                return;
                            }
                            else
                            {
                                audioStreamEffects7.Filters_Get(id).DS_Echo_Feedback = feedback;
                                audioStreamEffects7.Filters_Get(id).DS_Echo_LeftDelay = leftDelay;
                                audioStreamEffects7.Filters_Get(id).DS_Echo_PanDelay = panDelay;
                                audioStreamEffects7.Filters_Get(id).DS_Echo_PanDelay_UseMax = panDelayUseMax;
                                audioStreamEffects7.Filters_Get(id).DS_Echo_RightDelay = rightDelay;
                                audioStreamEffects7.Filters_Get(id).DS_Echo_WetDryMix = wetDryMix;
                                // After this last return, control leaves the try; the catch below
                                // runs only if something inside the try threw.
                                return;
                            }
                    }
                }
                catch
                {
                }
            }
        }
    }
}
