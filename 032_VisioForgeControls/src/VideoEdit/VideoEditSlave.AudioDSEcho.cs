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
        /// Sets the six echo values on filter number id, either in stream streamIndex (0 to 7) or,
        /// when streamIndex is -1, in every stream. The values are passed on exactly as given, with
        /// no range check in this method. NoInlining stops the JIT from inlining this method, so it
        /// always keeps its own stack frame.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Audio_Effects_DS_Echo(int streamIndex, int id, float feedback, float leftDelay, float rightDelay, int panDelay, bool panDelayUseMax, float wetDryMix)
        {
            // Nothing below runs unless this call returns true. When it returns false, the method
            // returns without touching any filter and without reporting anything.
            if ((Afxh57ORCk2mm46rjt.lb5JcSkILaLw4eC37E.D9MTB6cc7v(1088)))
            {
                // Any exception thrown while looking up or setting a filter is caught below and
                // dropped. Assignments made before the throw are not undone, so a filter can be
                // left with some echo values new and some old.
                try
                {
                    // -1 is the all-streams form. Each stream is tested against its own filter
                    // count, so one id can hit some streams and miss others. For example, if the
                    // first three streams have 3, 1 and 5 filters, id 2 updates streams 0 and 2
                    // and skips stream 1.
                    if (streamIndex == -1)
                    {
                        if (id < Bv9JHJlWTR.Filters_Count())
                        {
                            // Each assignment fetches the filter by id again. The six values are
                            // written in this order, and every block below uses the same order.
                            Bv9JHJlWTR.Filters_Get(id).DS_Echo_Feedback = feedback;
                            Bv9JHJlWTR.Filters_Get(id).DS_Echo_LeftDelay = leftDelay;
                            Bv9JHJlWTR.Filters_Get(id).DS_Echo_PanDelay = panDelay;
                            Bv9JHJlWTR.Filters_Get(id).DS_Echo_PanDelay_UseMax = panDelayUseMax;
                            Bv9JHJlWTR.Filters_Get(id).DS_Echo_RightDelay = rightDelay;
                            Bv9JHJlWTR.Filters_Get(id).DS_Echo_WetDryMix = wetDryMix;
                        }

                        // These are separate ifs, not else-ifs, so every stream is checked even
                        // after an earlier stream has been updated.
                        if (id < hn5JQuLQLg.Filters_Count())
                        {
                            hn5JQuLQLg.Filters_Get(id).DS_Echo_Feedback = feedback;
                            hn5JQuLQLg.Filters_Get(id).DS_Echo_LeftDelay = leftDelay;
                            hn5JQuLQLg.Filters_Get(id).DS_Echo_PanDelay = panDelay;
                            hn5JQuLQLg.Filters_Get(id).DS_Echo_PanDelay_UseMax = panDelayUseMax;
                            hn5JQuLQLg.Filters_Get(id).DS_Echo_RightDelay = rightDelay;
                            hn5JQuLQLg.Filters_Get(id).DS_Echo_WetDryMix = wetDryMix;
                        }

                        if (id < sL7JOqs1hb.Filters_Count())
                        {
                            sL7JOqs1hb.Filters_Get(id).DS_Echo_Feedback = feedback;
                            sL7JOqs1hb.Filters_Get(id).DS_Echo_LeftDelay = leftDelay;
                            sL7JOqs1hb.Filters_Get(id).DS_Echo_PanDelay = panDelay;
                            sL7JOqs1hb.Filters_Get(id).DS_Echo_PanDelay_UseMax = panDelayUseMax;
                            sL7JOqs1hb.Filters_Get(id).DS_Echo_RightDelay = rightDelay;
                            sL7JOqs1hb.Filters_Get(id).DS_Echo_WetDryMix = wetDryMix;
                        }

                        if (id < SHqJ2jD3g0.Filters_Count())
                        {
                            SHqJ2jD3g0.Filters_Get(id).DS_Echo_Feedback = feedback;
                            SHqJ2jD3g0.Filters_Get(id).DS_Echo_LeftDelay = leftDelay;
                            SHqJ2jD3g0.Filters_Get(id).DS_Echo_PanDelay = panDelay;
                            SHqJ2jD3g0.Filters_Get(id).DS_Echo_PanDelay_UseMax = panDelayUseMax;
                            SHqJ2jD3g0.Filters_Get(id).DS_Echo_RightDelay = rightDelay;
                            SHqJ2jD3g0.Filters_Get(id).DS_Echo_WetDryMix = wetDryMix;
                        }

                        if (id < G5pJb5kLcw.Filters_Count())
                        {
                            G5pJb5kLcw.Filters_Get(id).DS_Echo_Feedback = feedback;
                            G5pJb5kLcw.Filters_Get(id).DS_Echo_LeftDelay = leftDelay;
                            G5pJb5kLcw.Filters_Get(id).DS_Echo_PanDelay = panDelay;
                            G5pJb5kLcw.Filters_Get(id).DS_Echo_PanDelay_UseMax = panDelayUseMax;
                            G5pJb5kLcw.Filters_Get(id).DS_Echo_RightDelay = rightDelay;
                            G5pJb5kLcw.Filters_Get(id).DS_Echo_WetDryMix = wetDryMix;
                        }

                        if (id < TkdJ7xFR7y.Filters_Count())
                        {
                            TkdJ7xFR7y.Filters_Get(id).DS_Echo_Feedback = feedback;
                            TkdJ7xFR7y.Filters_Get(id).DS_Echo_LeftDelay = leftDelay;
                            TkdJ7xFR7y.Filters_Get(id).DS_Echo_PanDelay = panDelay;
                            TkdJ7xFR7y.Filters_Get(id).DS_Echo_PanDelay_UseMax = panDelayUseMax;
                            TkdJ7xFR7y.Filters_Get(id).DS_Echo_RightDelay = rightDelay;
                            TkdJ7xFR7y.Filters_Get(id).DS_Echo_WetDryMix = wetDryMix;
                        }

                        if (id < eItJCFcx3w.Filters_Count())
                        {
                            eItJCFcx3w.Filters_Get(id).DS_Echo_Feedback = feedback;
                            eItJCFcx3w.Filters_Get(id).DS_Echo_LeftDelay = leftDelay;
                            eItJCFcx3w.Filters_Get(id).DS_Echo_PanDelay = panDelay;
                            eItJCFcx3w.Filters_Get(id).DS_Echo_PanDelay_UseMax = panDelayUseMax;
                            eItJCFcx3w.Filters_Get(id).DS_Echo_RightDelay = rightDelay;
                            eItJCFcx3w.Filters_Get(id).DS_Echo_WetDryMix = wetDryMix;
                        }

                        if (id < GoQJ0eAFvN.Filters_Count())
                        {
                            GoQJ0eAFvN.Filters_Get(id).DS_Echo_Feedback = feedback;
                            GoQJ0eAFvN.Filters_Get(id).DS_Echo_LeftDelay = leftDelay;
                            GoQJ0eAFvN.Filters_Get(id).DS_Echo_PanDelay = panDelay;
                            GoQJ0eAFvN.Filters_Get(id).DS_Echo_PanDelay_UseMax = panDelayUseMax;
                            GoQJ0eAFvN.Filters_Get(id).DS_Echo_RightDelay = rightDelay;
                            GoQJ0eAFvN.Filters_Get(id).DS_Echo_WetDryMix = wetDryMix;
                        }

                        // Returning here keeps the all-streams call from also going through the
                        // switch below.
                        return;
                    }
                    // A streamIndex below -1 or above 7 matches no case and falls out of the
                    // switch, so every filter stays unchanged.
                    switch (streamIndex)
                    {
                        // Stream numbers map to fields in the same order as the blocks of the
                        // all-streams branch above. A change to one list has to be made in the
                        // other as well.
                        case 0:
                            // An id equal to or above this stream's filter count is ignored, and
                            // no filter is added for it.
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
                                return;
                            }

                        case 1:
                            if (id >= hn5JQuLQLg.Filters_Count())
                            {
                                return;
                            }
                            else
                            {
                                hn5JQuLQLg.Filters_Get(id).DS_Echo_Feedback = feedback;
                                hn5JQuLQLg.Filters_Get(id).DS_Echo_LeftDelay = leftDelay;
                                hn5JQuLQLg.Filters_Get(id).DS_Echo_PanDelay = panDelay;
                                hn5JQuLQLg.Filters_Get(id).DS_Echo_PanDelay_UseMax = panDelayUseMax;
                                hn5JQuLQLg.Filters_Get(id).DS_Echo_RightDelay = rightDelay;
                                hn5JQuLQLg.Filters_Get(id).DS_Echo_WetDryMix = wetDryMix;
                                return;
                            }

                        case 2:
                            if (id >= sL7JOqs1hb.Filters_Count())
                            {
                                return;
                            }
                            else
                            {
                                sL7JOqs1hb.Filters_Get(id).DS_Echo_Feedback = feedback;
                                sL7JOqs1hb.Filters_Get(id).DS_Echo_LeftDelay = leftDelay;
                                sL7JOqs1hb.Filters_Get(id).DS_Echo_PanDelay = panDelay;
                                sL7JOqs1hb.Filters_Get(id).DS_Echo_PanDelay_UseMax = panDelayUseMax;
                                sL7JOqs1hb.Filters_Get(id).DS_Echo_RightDelay = rightDelay;
                                sL7JOqs1hb.Filters_Get(id).DS_Echo_WetDryMix = wetDryMix;
                                return;
                            }

                        case 3:
                            if (id >= SHqJ2jD3g0.Filters_Count())
                            {
                                return;
                            }
                            else
                            {
                                SHqJ2jD3g0.Filters_Get(id).DS_Echo_Feedback = feedback;
                                SHqJ2jD3g0.Filters_Get(id).DS_Echo_LeftDelay = leftDelay;
                                SHqJ2jD3g0.Filters_Get(id).DS_Echo_PanDelay = panDelay;
                                SHqJ2jD3g0.Filters_Get(id).DS_Echo_PanDelay_UseMax = panDelayUseMax;
                                SHqJ2jD3g0.Filters_Get(id).DS_Echo_RightDelay = rightDelay;
                                SHqJ2jD3g0.Filters_Get(id).DS_Echo_WetDryMix = wetDryMix;
                                return;
                            }

                        case 4:
                            if (id >= G5pJb5kLcw.Filters_Count())
                            {
                                return;
                            }
                            else
                            {
                                G5pJb5kLcw.Filters_Get(id).DS_Echo_Feedback = feedback;
                                G5pJb5kLcw.Filters_Get(id).DS_Echo_LeftDelay = leftDelay;
                                G5pJb5kLcw.Filters_Get(id).DS_Echo_PanDelay = panDelay;
                                G5pJb5kLcw.Filters_Get(id).DS_Echo_PanDelay_UseMax = panDelayUseMax;
                                G5pJb5kLcw.Filters_Get(id).DS_Echo_RightDelay = rightDelay;
                                G5pJb5kLcw.Filters_Get(id).DS_Echo_WetDryMix = wetDryMix;
                                return;
                            }

                        case 5:
                            if (id >= TkdJ7xFR7y.Filters_Count())
                            {
                                return;
                            }
                            else
                            {
                                TkdJ7xFR7y.Filters_Get(id).DS_Echo_Feedback = feedback;
                                TkdJ7xFR7y.Filters_Get(id).DS_Echo_LeftDelay = leftDelay;
                                TkdJ7xFR7y.Filters_Get(id).DS_Echo_PanDelay = panDelay;
                                TkdJ7xFR7y.Filters_Get(id).DS_Echo_PanDelay_UseMax = panDelayUseMax;
                                TkdJ7xFR7y.Filters_Get(id).DS_Echo_RightDelay = rightDelay;
                                TkdJ7xFR7y.Filters_Get(id).DS_Echo_WetDryMix = wetDryMix;
                                return;
                            }

                        case 6:
                            if (id >= eItJCFcx3w.Filters_Count())
                            {
                                return;
                            }
                            else
                            {
                                eItJCFcx3w.Filters_Get(id).DS_Echo_Feedback = feedback;
                                eItJCFcx3w.Filters_Get(id).DS_Echo_LeftDelay = leftDelay;
                                eItJCFcx3w.Filters_Get(id).DS_Echo_PanDelay = panDelay;
                                eItJCFcx3w.Filters_Get(id).DS_Echo_PanDelay_UseMax = panDelayUseMax;
                                eItJCFcx3w.Filters_Get(id).DS_Echo_RightDelay = rightDelay;
                                eItJCFcx3w.Filters_Get(id).DS_Echo_WetDryMix = wetDryMix;
                                return;
                            }

                        case 7:
                            if (id >= GoQJ0eAFvN.Filters_Count())
                            {
                                return;
                            }
                            else
                            {
                                GoQJ0eAFvN.Filters_Get(id).DS_Echo_Feedback = feedback;
                                GoQJ0eAFvN.Filters_Get(id).DS_Echo_LeftDelay = leftDelay;
                                GoQJ0eAFvN.Filters_Get(id).DS_Echo_PanDelay = panDelay;
                                GoQJ0eAFvN.Filters_Get(id).DS_Echo_PanDelay_UseMax = panDelayUseMax;
                                GoQJ0eAFvN.Filters_Get(id).DS_Echo_RightDelay = rightDelay;
                                GoQJ0eAFvN.Filters_Get(id).DS_Echo_WetDryMix = wetDryMix;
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
