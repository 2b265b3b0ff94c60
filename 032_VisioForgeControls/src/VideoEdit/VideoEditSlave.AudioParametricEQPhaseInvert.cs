/*
 * Sets parametric-equalizer and phase-invert parameters on one filter slot, picked by id, in the
 * audio effect holders of eight streams. Bv9JHJlWTR serves stream 0, and audioStreamEffects1
 * through audioStreamEffects7 serve streams 1 to 7. Both public methods follow the same path: a
 * streamIndex of -1 sends the same values to every holder, while 0 to 7 picks one holder through a
 * switch. A holder is changed only when id is below its Filters_Count(). The methods only write
 * properties on objects returned by Filters_Get, check none of the values, return nothing and
 * swallow every exception, so a caller gets no sign of success or failure.
 */
using System;

using VisioForge.MediaFramework;
using VisioForge.MediaFramework.Classes;
using VisioForge.MediaFramework.AudioEffects;
using VisioForge.Tools;
using VisioForge.Types;
using System.Runtime.CompilerServices;

namespace VisioForge.Controls.VideoEdit
{
    public sealed partial class VideoEditSlave : IDisposable
    {
        #region Audio effects 

        /// <summary>
        /// NoInlining stops the JIT from folding this method into its callers, so it always runs as
        /// its own call. The frequency, gain and q values go through unchanged: no range check or
        /// conversion happens here, so whatever limits apply are left to the filter objects.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Audio_Effects_ParametricEQ(int streamIndex, int id, float frequency, float gain, float q, bool separate)
        {
            // The empty catch at the end takes any exception from the body, such as a null holder
            // or a throwing Filters_Get. The method then returns as if it had worked. In the -1
            // branch, a throw partway through leaves the holders before it updated and the holders
            // after it untouched.
            try
            {
                // A streamIndex of -1 updates all eight holders, from Bv9JHJlWTR to audioStreamEffects7.
                if (streamIndex == -1)
                {
                    // Each holder is checked on its own, so one id can update some holders and
                    // skip others. For example, with id 1 and Bv9JHJlWTR.Filters_Count() returning
                    // 3, stream 0 is updated. If audioStreamEffects1.Filters_Count() returns 1,
                    // the test 1 < 1 fails and stream 1 keeps its old settings without any error.
                    if (id < this.Bv9JHJlWTR.Filters_Count())
                    {
                        // Each of the four writes calls Filters_Get(id) again instead of keeping
                        // one reference. All four properties land on whatever object that call
                        // returns each time. The writes run in a fixed order: frequency, gain, q,
                        // then the separate flag.
                        this.Bv9JHJlWTR.Filters_Get(id).ParametricEQ_Frequency = frequency;
                        this.Bv9JHJlWTR.Filters_Get(id).ParametricEQ_Gain = gain;
                        this.Bv9JHJlWTR.Filters_Get(id).ParametricEQ_Q = q;
                        this.Bv9JHJlWTR.Filters_Get(id).ParametricEQ_Separate = separate;
                    }

                    // This block and the six after it repeat the stream 0 block for holders 1 to
                    // 7. A change to the fields written for one stream must be copied to every
                    // block, and to the matching switch case below, or the streams will drift
                    // apart.
                    if (id < this.audioStreamEffects1.Filters_Count())
                    {
                        this.audioStreamEffects1.Filters_Get(id).ParametricEQ_Frequency = frequency;
                        this.audioStreamEffects1.Filters_Get(id).ParametricEQ_Gain = gain;
                        this.audioStreamEffects1.Filters_Get(id).ParametricEQ_Q = q;
                        this.audioStreamEffects1.Filters_Get(id).ParametricEQ_Separate = separate;
                    }

                    if (id < this.audioStreamEffects2.Filters_Count())
                    {
                        this.audioStreamEffects2.Filters_Get(id).ParametricEQ_Frequency = frequency;
                        this.audioStreamEffects2.Filters_Get(id).ParametricEQ_Gain = gain;
                        this.audioStreamEffects2.Filters_Get(id).ParametricEQ_Q = q;
                        this.audioStreamEffects2.Filters_Get(id).ParametricEQ_Separate = separate;
                    }

                    if (id < this.audioStreamEffects3.Filters_Count())
                    {
                        this.audioStreamEffects3.Filters_Get(id).ParametricEQ_Frequency = frequency;
                        this.audioStreamEffects3.Filters_Get(id).ParametricEQ_Gain = gain;
                        this.audioStreamEffects3.Filters_Get(id).ParametricEQ_Q = q;
                        this.audioStreamEffects3.Filters_Get(id).ParametricEQ_Separate = separate;
                    }

                    if (id < this.audioStreamEffects4.Filters_Count())
                    {
                        this.audioStreamEffects4.Filters_Get(id).ParametricEQ_Frequency = frequency;
                        this.audioStreamEffects4.Filters_Get(id).ParametricEQ_Gain = gain;
                        this.audioStreamEffects4.Filters_Get(id).ParametricEQ_Q = q;
                        this.audioStreamEffects4.Filters_Get(id).ParametricEQ_Separate = separate;
                    }

                    if (id < this.audioStreamEffects5.Filters_Count())
                    {
                        this.audioStreamEffects5.Filters_Get(id).ParametricEQ_Frequency = frequency;
                        this.audioStreamEffects5.Filters_Get(id).ParametricEQ_Gain = gain;
                        this.audioStreamEffects5.Filters_Get(id).ParametricEQ_Q = q;
                        this.audioStreamEffects5.Filters_Get(id).ParametricEQ_Separate = separate;
                    }

                    if (id < this.audioStreamEffects6.Filters_Count())
                    {
                        this.audioStreamEffects6.Filters_Get(id).ParametricEQ_Frequency = frequency;
                        this.audioStreamEffects6.Filters_Get(id).ParametricEQ_Gain = gain;
                        this.audioStreamEffects6.Filters_Get(id).ParametricEQ_Q = q;
                        this.audioStreamEffects6.Filters_Get(id).ParametricEQ_Separate = separate;
                    }

                    // This is the last holder in the fan-out. Its block follows the stream 0
                    // pattern exactly, with the same bound check and the same four writes.
                    if (id < this.audioStreamEffects7.Filters_Count())
                    {
                        this.audioStreamEffects7.Filters_Get(id).ParametricEQ_Frequency = frequency;
                        this.audioStreamEffects7.Filters_Get(id).ParametricEQ_Gain = gain;
                        this.audioStreamEffects7.Filters_Get(id).ParametricEQ_Q = q;
                        this.audioStreamEffects7.Filters_Get(id).ParametricEQ_Separate = separate;
                    }
                }
                else
                {
                    // Only the values 0 to 7 have cases. Any other streamIndex, such as 8 or -2,
                    // matches nothing, so the call changes no filter and still returns normally.
                    switch (streamIndex)
                    {
                        // Stream 0 maps to Bv9JHJlWTR, not to a field numbered 0. The numbered
                        // fields start at audioStreamEffects1 for stream 1.
                        case 0:
                            // Worked case: streamIndex 0 with id 2. If Bv9JHJlWTR.Filters_Count()
                            // returns 2, then 2 < 2 is false and nothing changes. If it returns 5,
                            // filter 2 receives all four values.
                            if (id < this.Bv9JHJlWTR.Filters_Count())
                            {
                                this.Bv9JHJlWTR.Filters_Get(id).ParametricEQ_Frequency = frequency;
                                this.Bv9JHJlWTR.Filters_Get(id).ParametricEQ_Gain = gain;
                                this.Bv9JHJlWTR.Filters_Get(id).ParametricEQ_Q = q;
                                this.Bv9JHJlWTR.Filters_Get(id).ParametricEQ_Separate = separate;
                            }
                            break;
                        case 1:
                            if (id < this.audioStreamEffects1.Filters_Count())
                            {
                                this.audioStreamEffects1.Filters_Get(id).ParametricEQ_Frequency = frequency;
                                this.audioStreamEffects1.Filters_Get(id).ParametricEQ_Gain = gain;
                                this.audioStreamEffects1.Filters_Get(id).ParametricEQ_Q = q;
                                this.audioStreamEffects1.Filters_Get(id).ParametricEQ_Separate = separate;
                            }
                            break;
                        case 2:
                            if (id < this.audioStreamEffects2.Filters_Count())
                            {
                                this.audioStreamEffects2.Filters_Get(id).ParametricEQ_Frequency = frequency;
                                this.audioStreamEffects2.Filters_Get(id).ParametricEQ_Gain = gain;
                                this.audioStreamEffects2.Filters_Get(id).ParametricEQ_Q = q;
                                this.audioStreamEffects2.Filters_Get(id).ParametricEQ_Separate = separate;
                            }
                            break;
                        case 3:
                            if (id < this.audioStreamEffects3.Filters_Count())
                            {
                                this.audioStreamEffects3.Filters_Get(id).ParametricEQ_Frequency = frequency;
                                this.audioStreamEffects3.Filters_Get(id).ParametricEQ_Gain = gain;
                                this.audioStreamEffects3.Filters_Get(id).ParametricEQ_Q = q;
                                this.audioStreamEffects3.Filters_Get(id).ParametricEQ_Separate = separate;
                            }
                            break;
                        case 4:
                            if (id < this.audioStreamEffects4.Filters_Count())
                            {
                                this.audioStreamEffects4.Filters_Get(id).ParametricEQ_Frequency = frequency;
                                this.audioStreamEffects4.Filters_Get(id).ParametricEQ_Gain = gain;
                                this.audioStreamEffects4.Filters_Get(id).ParametricEQ_Q = q;
                                this.audioStreamEffects4.Filters_Get(id).ParametricEQ_Separate = separate;
                            }
                            break;
                        case 5:
                            if (id < this.audioStreamEffects5.Filters_Count())
                            {
                                this.audioStreamEffects5.Filters_Get(id).ParametricEQ_Frequency = frequency;
                                this.audioStreamEffects5.Filters_Get(id).ParametricEQ_Gain = gain;
                                this.audioStreamEffects5.Filters_Get(id).ParametricEQ_Q = q;
                                this.audioStreamEffects5.Filters_Get(id).ParametricEQ_Separate = separate;
                            }
                            break;
                        case 6:
                            if (id < this.audioStreamEffects6.Filters_Count())
                            {
                                this.audioStreamEffects6.Filters_Get(id).ParametricEQ_Frequency = frequency;
                                this.audioStreamEffects6.Filters_Get(id).ParametricEQ_Gain = gain;
                                this.audioStreamEffects6.Filters_Get(id).ParametricEQ_Q = q;
                                this.audioStreamEffects6.Filters_Get(id).ParametricEQ_Separate = separate;
                            }
                            break;
                        // This is the highest stream the switch handles. Its block repeats the
                        // same bound check and the same four writes as the other cases.
                        case 7:
                            if (id < this.audioStreamEffects7.Filters_Count())
                            {
                                this.audioStreamEffects7.Filters_Get(id).ParametricEQ_Frequency = frequency;
                                this.audioStreamEffects7.Filters_Get(id).ParametricEQ_Gain = gain;
                                this.audioStreamEffects7.Filters_Get(id).ParametricEQ_Q = q;
                                this.audioStreamEffects7.Filters_Get(id).ParametricEQ_Separate = separate;
                            }
                            // Once a single stream's case breaks, no other holder is touched. This
                            // differs from -1, which reaches all eight holders.
                            break;
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Follows the same stream selection and id bound rules as Audio_Effects_ParametricEQ, but
        /// writes only two flags: the invert state and the separate flag. It is also marked
        /// NoInlining, so it always runs as its own call.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Audio_Effects_PhaseInvert(int streamIndex, int id, bool invert, bool separate)
        {
            // As in the equalizer method, the empty catch hides every exception from the body. In
            // the fan-out branch, a failure on one holder stops the updates for all later holders
            // and reports nothing.
            try
            {
                // Here -1 means every holder, as in the equalizer method. Each of the eight
                // holders is still compared against its own Filters_Count().
                if (streamIndex == -1)
                {
                    // With id 0, any holder whose Filters_Count() returns at least 1 is updated. A
                    // holder reporting 0 filters is skipped, because 0 < 0 is false.
                    if (id < this.Bv9JHJlWTR.Filters_Count())
                    {
                        // Filters_Get(id) is called once for each flag. Invert is set before
                        // separate, the same order used in the switch cases below.
                        this.Bv9JHJlWTR.Filters_Get(id).PhaseInvert_Invert = invert;
                        this.Bv9JHJlWTR.Filters_Get(id).PhaseInvert_Separate = separate;
                    }

                    if (id < this.audioStreamEffects1.Filters_Count())
                    {
                        this.audioStreamEffects1.Filters_Get(id).PhaseInvert_Invert = invert;
                        this.audioStreamEffects1.Filters_Get(id).PhaseInvert_Separate = separate;
                    }

                    if (id < this.audioStreamEffects2.Filters_Count())
                    {
                        this.audioStreamEffects2.Filters_Get(id).PhaseInvert_Invert = invert;
                        this.audioStreamEffects2.Filters_Get(id).PhaseInvert_Separate = separate;
                    }

                    if (id < this.audioStreamEffects3.Filters_Count())
                    {
                        this.audioStreamEffects3.Filters_Get(id).PhaseInvert_Invert = invert;
                        this.audioStreamEffects3.Filters_Get(id).PhaseInvert_Separate = separate;
                    }

                    if (id < this.audioStreamEffects4.Filters_Count())
                    {
                        this.audioStreamEffects4.Filters_Get(id).PhaseInvert_Invert = invert;
                        this.audioStreamEffects4.Filters_Get(id).PhaseInvert_Separate = separate;
                    }

                    if (id < this.audioStreamEffects5.Filters_Count())
                    {
                        this.audioStreamEffects5.Filters_Get(id).PhaseInvert_Invert = invert;
                        this.audioStreamEffects5.Filters_Get(id).PhaseInvert_Separate = separate;
                    }

                    if (id < this.audioStreamEffects6.Filters_Count())
                    {
                        this.audioStreamEffects6.Filters_Get(id).PhaseInvert_Invert = invert;
                        this.audioStreamEffects6.Filters_Get(id).PhaseInvert_Separate = separate;
                    }

                    if (id < this.audioStreamEffects7.Filters_Count())
                    {
                        this.audioStreamEffects7.Filters_Get(id).PhaseInvert_Invert = invert;
                        this.audioStreamEffects7.Filters_Get(id).PhaseInvert_Separate = separate;
                    }
                }
                else
                {
                    // Only stream values 0 to 7 are matched. Any other value leaves every filter
                    // as it was and returns without error.
                    switch (streamIndex)
                    {
                        // Stream 0 again maps to Bv9JHJlWTR. Streams 1 to 7 map to the numbered
                        // audioStreamEffects fields.
                        case 0:
                            if (id < this.Bv9JHJlWTR.Filters_Count())
                            {
                                this.Bv9JHJlWTR.Filters_Get(id).PhaseInvert_Invert = invert;
                                this.Bv9JHJlWTR.Filters_Get(id).PhaseInvert_Separate = separate;
                            }
                            break;
                        case 1:
                            if (id < this.audioStreamEffects1.Filters_Count())
                            {
                                this.audioStreamEffects1.Filters_Get(id).PhaseInvert_Invert = invert;
                                this.audioStreamEffects1.Filters_Get(id).PhaseInvert_Separate = separate;
                            }
                            break;
                        case 2:
                            if (id < this.audioStreamEffects2.Filters_Count())
                            {
                                this.audioStreamEffects2.Filters_Get(id).PhaseInvert_Invert = invert;
                                this.audioStreamEffects2.Filters_Get(id).PhaseInvert_Separate = separate;
                            }
                            break;
                        case 3:
                            if (id < this.audioStreamEffects3.Filters_Count())
                            {
                                this.audioStreamEffects3.Filters_Get(id).PhaseInvert_Invert = invert;
                                this.audioStreamEffects3.Filters_Get(id).PhaseInvert_Separate = separate;
                            }
                            break;
                        case 4:
                            if (id < this.audioStreamEffects4.Filters_Count())
                            {
                                this.audioStreamEffects4.Filters_Get(id).PhaseInvert_Invert = invert;
                                this.audioStreamEffects4.Filters_Get(id).PhaseInvert_Separate = separate;
                            }
                            break;
                        case 5:
                            if (id < this.audioStreamEffects5.Filters_Count())
                            {
                                this.audioStreamEffects5.Filters_Get(id).PhaseInvert_Invert = invert;
                                this.audioStreamEffects5.Filters_Get(id).PhaseInvert_Separate = separate;
                            }
                            break;
                        case 6:
                            if (id < this.audioStreamEffects6.Filters_Count())
                            {
                                this.audioStreamEffects6.Filters_Get(id).PhaseInvert_Invert = invert;
                                this.audioStreamEffects6.Filters_Get(id).PhaseInvert_Separate = separate;
                            }
                            break;
                        case 7:
                            // This is the last handled stream. Its guard keeps the two writes from
                            // running when id is not below audioStreamEffects7.Filters_Count().
                            if (id < this.audioStreamEffects7.Filters_Count())
                            {
                                this.audioStreamEffects7.Filters_Get(id).PhaseInvert_Invert = invert;
                                this.audioStreamEffects7.Filters_Get(id).PhaseInvert_Separate = separate;
                            }
                            // After this break the method ends. The two flags have been written to
                            // at most one filter in one holder.
                            break;
                    }
                }
            }
            catch
            {
            }
        }
        #endregion
    }
}
