/*
 * Sets the cut-off value and the separate flag of the high-pass, low-pass and notch settings on
 * filters held by eight audio effect fields of VideoEditSlave. Each of the three public methods
 * takes a stream index, a filter id, a cut-off and a flag. Index 0 selects Bv9JHJlWTR, indexes 1
 * to 7 select audioStreamEffects1 to audioStreamEffects7, and -1 goes through all eight in that
 * order. Before writing, the id is compared with that field's Filters_Count, and the two
 * properties are then assigned on what Filters_Get returns. Exceptions are caught and dropped, so
 * callers get no sign of failure.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;
using VisioForge.MediaFramework;
using VisioForge.MediaFramework.AudioEffects;
using VisioForge.MediaFramework.Classes;
using VisioForge.Types.Sources;

namespace VisioForge.Controls.VideoEdit
{
    public sealed partial class VideoEditSlave : IDisposable
    {
        #region Audio effects

        /// <summary>
        /// Writes HighPass_CutOff and HighPass_Separate on filter number id of one audio stream, or
        /// of all eight when streamIndex is -1. cutOff is passed on exactly as given, with no range
        /// check here, and the LowPass and Notch settings of the same filter are not touched.
        /// Nothing is returned, so a caller cannot tell whether any filter was changed.
        /// </summary>
        public void Audio_Effects_HighPass(int streamIndex, int id, int cutOff, bool separate)
        {
            // The empty catch below swallows every exception raised inside this block, so a
            // failing Filters_Count or Filters_Get call simply ends the method with no error
            // reported.
            try
            {
                // Non-negative indexes go to the switch, which has cases only for 0 to 7. Example:
                // streamIndex 9 matches no case, so the method returns with nothing changed.
                // Negative indexes take the else branch, where only -1 does anything.
                if (streamIndex >= 0)
                {
                    switch (streamIndex)
                    {
                        // Stream 0 is kept in Bv9JHJlWTR, not in an audioStreamEffects field;
                        // cases 1 to 7 follow the field numbers.
                        case 0:
                            // The test only bounds id from above. Example: with Filters_Count()
                            // returning 2, ids 0 and 1 are written and id 2 is skipped with no
                            // error. If a field holds no filters, no id passes the test. A
                            // negative id passes it and goes to Filters_Get as is; anything that
                            // call throws ends in the catch.
                            if (id < this.Bv9JHJlWTR.Filters_Count())
                            {
                                // Filters_Get is called once for each property, so the cut-off and
                                // the flag are set through two separate lookups with the same id.
                                this.Bv9JHJlWTR.Filters_Get(id).HighPass_CutOff = cutOff;
                                this.Bv9JHJlWTR.Filters_Get(id).HighPass_Separate = separate;
                            }
                            break;
                        // Cases 1 to 7 repeat case 0 on their own field; a change to the checks or
                        // properties has to be made in all eight cases.
                        case 1:
                            if (id < this.audioStreamEffects1.Filters_Count())
                            {
                                this.audioStreamEffects1.Filters_Get(id).HighPass_CutOff = cutOff;
                                this.audioStreamEffects1.Filters_Get(id).HighPass_Separate = separate;
                            }
                            break;
                        case 2:
                            if (id < this.audioStreamEffects2.Filters_Count())
                            {
                                this.audioStreamEffects2.Filters_Get(id).HighPass_CutOff = cutOff;
                                this.audioStreamEffects2.Filters_Get(id).HighPass_Separate = separate;
                            }
                            break;
                        case 3:
                            if (id < this.audioStreamEffects3.Filters_Count())
                            {
                                this.audioStreamEffects3.Filters_Get(id).HighPass_CutOff = cutOff;
                                this.audioStreamEffects3.Filters_Get(id).HighPass_Separate = separate;
                            }
                            break;
                        case 4:
                            if (id < this.audioStreamEffects4.Filters_Count())
                            {
                                this.audioStreamEffects4.Filters_Get(id).HighPass_CutOff = cutOff;
                                this.audioStreamEffects4.Filters_Get(id).HighPass_Separate = separate;
                            }
                            break;
                        case 5:
                            if (id < this.audioStreamEffects5.Filters_Count())
                            {
                                this.audioStreamEffects5.Filters_Get(id).HighPass_CutOff = cutOff;
                                this.audioStreamEffects5.Filters_Get(id).HighPass_Separate = separate;
                            }
                            break;
                        case 6:
                            if (id < this.audioStreamEffects6.Filters_Count())
                            {
                                this.audioStreamEffects6.Filters_Get(id).HighPass_CutOff = cutOff;
                                this.audioStreamEffects6.Filters_Get(id).HighPass_Separate = separate;
                            }
                            break;
                        case 7:
                            if (id < this.audioStreamEffects7.Filters_Count())
                            {
                                this.audioStreamEffects7.Filters_Get(id).HighPass_CutOff = cutOff;
                                this.audioStreamEffects7.Filters_Get(id).HighPass_Separate = separate;
                            }
                            break;
                    }
                }
                else
                {
                    // Only -1 acts on every stream. Any other negative value, such as -2, passes
                    // through the else branch without changing any filter.
                    if (streamIndex == -1)
                    {
                        // All eight blocks share one try, so an exception stops the sequence at
                        // that field. Fields before it keep the new settings and fields after it
                        // keep their old ones. Example: a throw while updating audioStreamEffects1 leaves
                        // Bv9JHJlWTR fully updated and the six fields after it unchanged. Each
                        // field is tested against its own count, so one id can reach some streams
                        // and miss others.
                        if (id < this.Bv9JHJlWTR.Filters_Count())
                        {
                            this.Bv9JHJlWTR.Filters_Get(id).HighPass_CutOff = cutOff;
                            this.Bv9JHJlWTR.Filters_Get(id).HighPass_Separate = separate;
                        }

                        if (id < this.audioStreamEffects1.Filters_Count())
                        {
                            this.audioStreamEffects1.Filters_Get(id).HighPass_CutOff = cutOff;
                            this.audioStreamEffects1.Filters_Get(id).HighPass_Separate = separate;
                        }

                        if (id < this.audioStreamEffects2.Filters_Count())
                        {
                            this.audioStreamEffects2.Filters_Get(id).HighPass_CutOff = cutOff;
                            this.audioStreamEffects2.Filters_Get(id).HighPass_Separate = separate;
                        }

                        if (id < this.audioStreamEffects3.Filters_Count())
                        {
                            this.audioStreamEffects3.Filters_Get(id).HighPass_CutOff = cutOff;
                            this.audioStreamEffects3.Filters_Get(id).HighPass_Separate = separate;
                        }

                        if (id < this.audioStreamEffects4.Filters_Count())
                        {
                            this.audioStreamEffects4.Filters_Get(id).HighPass_CutOff = cutOff;
                            this.audioStreamEffects4.Filters_Get(id).HighPass_Separate = separate;
                        }

                        if (id < this.audioStreamEffects5.Filters_Count())
                        {
                            this.audioStreamEffects5.Filters_Get(id).HighPass_CutOff = cutOff;
                            this.audioStreamEffects5.Filters_Get(id).HighPass_Separate = separate;
                        }

                        if (id < this.audioStreamEffects6.Filters_Count())
                        {
                            this.audioStreamEffects6.Filters_Get(id).HighPass_CutOff = cutOff;
                            this.audioStreamEffects6.Filters_Get(id).HighPass_Separate = separate;
                        }

                        // audioStreamEffects7 is updated last, so it is the field most likely to
                        // be left unchanged if an earlier update throws.
                        if (id < this.audioStreamEffects7.Filters_Count())
                        {
                            this.audioStreamEffects7.Filters_Get(id).HighPass_CutOff = cutOff;
                            this.audioStreamEffects7.Filters_Get(id).HighPass_Separate = separate;
                        }
                    }
                }
            }
            catch
            {
                // no errors
            }
        }

        /// <summary>
        /// Writes LowPass_CutOff and LowPass_Separate on filter number id, with the same stream
        /// selection, bound test and error handling as the high-pass method. Only the two low-pass
        /// properties are assigned, so high-pass and notch settings on the same filter remain as
        /// they were.
        /// </summary>
        public void Audio_Effects_LowPass(int streamIndex, int id, int cutOff, bool separate)
        {
            // As in the high-pass method, any exception in this block is swallowed by the empty
            // catch and the method returns normally.
            try
            {
                if (streamIndex >= 0)
                {
                    // Indexes above 7 match no case and leave every filter unchanged; there is no
                    // default branch.
                    switch (streamIndex)
                    {
                        case 0:
                            // Example: streamIndex 0, id 1 and a Filters_Count() of 1 on
                            // Bv9JHJlWTR give 1 < 1, which is false, so no low-pass value is
                            // written.
                            if (id < this.Bv9JHJlWTR.Filters_Count())
                            {
                                this.Bv9JHJlWTR.Filters_Get(id).LowPass_CutOff = cutOff;
                                this.Bv9JHJlWTR.Filters_Get(id).LowPass_Separate = separate;
                            }
                            break;
                        case 1:
                            if (id < this.audioStreamEffects1.Filters_Count())
                            {
                                this.audioStreamEffects1.Filters_Get(id).LowPass_CutOff = cutOff;
                                this.audioStreamEffects1.Filters_Get(id).LowPass_Separate = separate;
                            }
                            break;
                        case 2:
                            if (id < this.audioStreamEffects2.Filters_Count())
                            {
                                this.audioStreamEffects2.Filters_Get(id).LowPass_CutOff = cutOff;
                                this.audioStreamEffects2.Filters_Get(id).LowPass_Separate = separate;
                            }
                            break;
                        case 3:
                            if (id < this.audioStreamEffects3.Filters_Count())
                            {
                                this.audioStreamEffects3.Filters_Get(id).LowPass_CutOff = cutOff;
                                this.audioStreamEffects3.Filters_Get(id).LowPass_Separate = separate;
                            }
                            break;
                        case 4:
                            if (id < this.audioStreamEffects4.Filters_Count())
                            {
                                this.audioStreamEffects4.Filters_Get(id).LowPass_CutOff = cutOff;
                                this.audioStreamEffects4.Filters_Get(id).LowPass_Separate = separate;
                            }
                            break;
                        case 5:
                            if (id < this.audioStreamEffects5.Filters_Count())
                            {
                                this.audioStreamEffects5.Filters_Get(id).LowPass_CutOff = cutOff;
                                this.audioStreamEffects5.Filters_Get(id).LowPass_Separate = separate;
                            }
                            break;
                        case 6:
                            if (id < this.audioStreamEffects6.Filters_Count())
                            {
                                this.audioStreamEffects6.Filters_Get(id).LowPass_CutOff = cutOff;
                                this.audioStreamEffects6.Filters_Get(id).LowPass_Separate = separate;
                            }
                            break;
                        case 7:
                            if (id < this.audioStreamEffects7.Filters_Count())
                            {
                                this.audioStreamEffects7.Filters_Get(id).LowPass_CutOff = cutOff;
                                this.audioStreamEffects7.Filters_Get(id).LowPass_Separate = separate;
                            }
                            break;
                    }
                }
                else
                {
                    // Negative indexes other than -1 end here without any change.
                    if (streamIndex == -1)
                    {
                        // Example trace: id 2, with Bv9JHJlWTR holding 3 filters and
                        // audioStreamEffects1 holding 2. The first test, 2 < 3, passes and filter
                        // 2 of stream 0 is updated, while the second, 2 < 2, fails and stream 1 is
                        // skipped. The other six fields are then tested on their own counts.
                        if (id < this.Bv9JHJlWTR.Filters_Count())
                        {
                            this.Bv9JHJlWTR.Filters_Get(id).LowPass_CutOff = cutOff;
                            this.Bv9JHJlWTR.Filters_Get(id).LowPass_Separate = separate;
                        }

                        if (id < this.audioStreamEffects1.Filters_Count())
                        {
                            this.audioStreamEffects1.Filters_Get(id).LowPass_CutOff = cutOff;
                            this.audioStreamEffects1.Filters_Get(id).LowPass_Separate = separate;
                        }

                        if (id < this.audioStreamEffects2.Filters_Count())
                        {
                            this.audioStreamEffects2.Filters_Get(id).LowPass_CutOff = cutOff;
                            this.audioStreamEffects2.Filters_Get(id).LowPass_Separate = separate;
                        }

                        if (id < this.audioStreamEffects3.Filters_Count())
                        {
                            this.audioStreamEffects3.Filters_Get(id).LowPass_CutOff = cutOff;
                            this.audioStreamEffects3.Filters_Get(id).LowPass_Separate = separate;
                        }

                        if (id < this.audioStreamEffects4.Filters_Count())
                        {
                            this.audioStreamEffects4.Filters_Get(id).LowPass_CutOff = cutOff;
                            this.audioStreamEffects4.Filters_Get(id).LowPass_Separate = separate;
                        }

                        if (id < this.audioStreamEffects5.Filters_Count())
                        {
                            this.audioStreamEffects5.Filters_Get(id).LowPass_CutOff = cutOff;
                            this.audioStreamEffects5.Filters_Get(id).LowPass_Separate = separate;
                        }

                        if (id < this.audioStreamEffects6.Filters_Count())
                        {
                            this.audioStreamEffects6.Filters_Get(id).LowPass_CutOff = cutOff;
                            this.audioStreamEffects6.Filters_Get(id).LowPass_Separate = separate;
                        }

                        // The broadcast goes on in field order through this last block, and every
                        // field is tested on its own count before it is written.
                        if (id < this.audioStreamEffects7.Filters_Count())
                        {
                            this.audioStreamEffects7.Filters_Get(id).LowPass_CutOff = cutOff;
                            this.audioStreamEffects7.Filters_Get(id).LowPass_Separate = separate;
                        }
                    }
                }
            }
            catch
            {
                // no errors
            }
        }

        /// <summary>
        /// Writes Notch_CutOff and Notch_Separate on filter number id, with the same stream
        /// selection, bound test and error handling as the high-pass and low-pass methods. The
        /// parameter is named cutOff here too, and its value is stored in Notch_CutOff unchanged.
        /// </summary>
        public void Audio_Effects_Notch(int streamIndex, int id, int cutOff, bool separate)
        {
            // Any exception in this block ends the method silently through the empty catch.
            try
            {
                if (streamIndex >= 0)
                {
                    switch (streamIndex)
                    {
                        // Stream 0 again refers to Bv9JHJlWTR; an index of 8 or more has no case
                        // and is ignored.
                        case 0:
                            // The id must be below this field's filter count; at or above it, the
                            // notch properties are left as they were.
                            if (id < this.Bv9JHJlWTR.Filters_Count())
                            {
                                this.Bv9JHJlWTR.Filters_Get(id).Notch_CutOff = cutOff;
                                this.Bv9JHJlWTR.Filters_Get(id).Notch_Separate = separate;
                            }
                            break;
                        case 1:
                            if (id < this.audioStreamEffects1.Filters_Count())
                            {
                                this.audioStreamEffects1.Filters_Get(id).Notch_CutOff = cutOff;
                                this.audioStreamEffects1.Filters_Get(id).Notch_Separate = separate;
                            }
                            break;
                        case 2:
                            if (id < this.audioStreamEffects2.Filters_Count())
                            {
                                this.audioStreamEffects2.Filters_Get(id).Notch_CutOff = cutOff;
                                this.audioStreamEffects2.Filters_Get(id).Notch_Separate = separate;
                            }
                            break;
                        case 3:
                            if (id < this.audioStreamEffects3.Filters_Count())
                            {
                                this.audioStreamEffects3.Filters_Get(id).Notch_CutOff = cutOff;
                                this.audioStreamEffects3.Filters_Get(id).Notch_Separate = separate;
                            }
                            break;
                        case 4:
                            if (id < this.audioStreamEffects4.Filters_Count())
                            {
                                this.audioStreamEffects4.Filters_Get(id).Notch_CutOff = cutOff;
                                this.audioStreamEffects4.Filters_Get(id).Notch_Separate = separate;
                            }
                            break;
                        case 5:
                            if (id < this.audioStreamEffects5.Filters_Count())
                            {
                                this.audioStreamEffects5.Filters_Get(id).Notch_CutOff = cutOff;
                                this.audioStreamEffects5.Filters_Get(id).Notch_Separate = separate;
                            }
                            break;
                        case 6:
                            if (id < this.audioStreamEffects6.Filters_Count())
                            {
                                this.audioStreamEffects6.Filters_Get(id).Notch_CutOff = cutOff;
                                this.audioStreamEffects6.Filters_Get(id).Notch_Separate = separate;
                            }
                            break;
                        case 7:
                            if (id < this.audioStreamEffects7.Filters_Count())
                            {
                                this.audioStreamEffects7.Filters_Get(id).Notch_CutOff = cutOff;
                                this.audioStreamEffects7.Filters_Get(id).Notch_Separate = separate;
                            }
                            break;
                    }
                }
                else
                {
                    // Only -1 reaches the eight blocks below; other negative values change
                    // nothing.
                    if (streamIndex == -1)
                    {
                        if (id < this.Bv9JHJlWTR.Filters_Count())
                        {
                            this.Bv9JHJlWTR.Filters_Get(id).Notch_CutOff = cutOff;
                            this.Bv9JHJlWTR.Filters_Get(id).Notch_Separate = separate;
                        }

                        if (id < this.audioStreamEffects1.Filters_Count())
                        {
                            this.audioStreamEffects1.Filters_Get(id).Notch_CutOff = cutOff;
                            this.audioStreamEffects1.Filters_Get(id).Notch_Separate = separate;
                        }

                        if (id < this.audioStreamEffects2.Filters_Count())
                        {
                            this.audioStreamEffects2.Filters_Get(id).Notch_CutOff = cutOff;
                            this.audioStreamEffects2.Filters_Get(id).Notch_Separate = separate;
                        }

                        if (id < this.audioStreamEffects3.Filters_Count())
                        {
                            this.audioStreamEffects3.Filters_Get(id).Notch_CutOff = cutOff;
                            this.audioStreamEffects3.Filters_Get(id).Notch_Separate = separate;
                        }

                        if (id < this.audioStreamEffects4.Filters_Count())
                        {
                            this.audioStreamEffects4.Filters_Get(id).Notch_CutOff = cutOff;
                            this.audioStreamEffects4.Filters_Get(id).Notch_Separate = separate;
                        }

                        if (id < this.audioStreamEffects5.Filters_Count())
                        {
                            this.audioStreamEffects5.Filters_Get(id).Notch_CutOff = cutOff;
                            this.audioStreamEffects5.Filters_Get(id).Notch_Separate = separate;
                        }

                        if (id < this.audioStreamEffects6.Filters_Count())
                        {
                            this.audioStreamEffects6.Filters_Get(id).Notch_CutOff = cutOff;
                            this.audioStreamEffects6.Filters_Get(id).Notch_Separate = separate;
                        }

                        // The last field in the -1 pass; a broadcast that reaches this block and
                        // passes its test has gone through all eight fields in order.
                        if (id < this.audioStreamEffects7.Filters_Count())
                        {
                            this.audioStreamEffects7.Filters_Get(id).Notch_CutOff = cutOff;
                            this.audioStreamEffects7.Filters_Get(id).Notch_Separate = separate;
                        }
                    }
                }
            }
            catch
            {
                // no errors
            }
        }

        #endregion
    }
}
