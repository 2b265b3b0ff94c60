/*
 * Reads and writes per-filter audio effect settings across eight effect collections, one per audio
 * stream: Bv9JHJlWTR serves stream 0, and audioStreamEffects1 to audioStreamEffects7 serve streams
 * 1 to 7. Both methods choose collections by streamIndex, where -1 means every collection and 0 to
 * 7 means a single one. Within a chosen collection, they address the filter at position id only if
 * id is below that collection's Filters_Count. The getter returns the dynamic amplifier's current
 * amplification, and the setter pushes five echo-delay values onto the filter. Neither method
 * reports failure: any exception is swallowed, so a miss looks like a default 0.0 read or a silent
 * no-op.
 */
using System;
using System.Runtime.CompilerServices;

namespace VisioForge.Controls.VideoEdit
{
    public sealed partial class VideoEditSlave : IDisposable
    {
        /// <summary>
        /// Returns the current dynamic amplification of filter id in the chosen stream's
        /// collection. It returns 0.0 when streamIndex is outside -1 to 7, when no collection in
        /// scope has a filter at id, or when a call throws before any value was read.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public double Audio_Effects_DynamicAmplify_GetCurrentAmp(int streamIndex, int id)
        {
            // Default result, returned unchanged whenever no branch below assigns it.
            double num = 0.0;
            // Any exception from a collection or filter is swallowed by the empty catch, so num
            // keeps whatever it held at that point. Under streamIndex -1, that can be a value
            // already read from an earlier collection.
            try
            {
                // Values with no case, such as -2 or 8, fall through without reading anything, and
                // the method returns 0.0.
                switch (streamIndex)
                {
                    // Reads all eight collections in order and lets each later hit overwrite num,
                    // so the result comes from the highest-numbered stream that has a filter at
                    // id. Example: with id 2, where Bv9JHJlWTR and audioStreamEffects3 hold three
                    // filters each and the rest hold two, the value comes from
                    // audioStreamEffects3.
                    case -1:
                        // The check compares id against the count only from above, so a negative
                        // id reaches Filters_Get unchanged, and that call decides what happens
                        // with it.
                        if (id < this.Bv9JHJlWTR.Filters_Count())
                            num = this.Bv9JHJlWTR.Filters_Get(id).DynamicAmplify_CurrentAmplification;
                        // Checked even if the previous collection already matched, so a later hit
                        // replaces the earlier value instead of the first one winning.
                        if (id < this.audioStreamEffects1.Filters_Count())
                            num = this.audioStreamEffects1.Filters_Get(id).DynamicAmplify_CurrentAmplification;
                        if (id < this.audioStreamEffects2.Filters_Count())
                            num = this.audioStreamEffects2.Filters_Get(id).DynamicAmplify_CurrentAmplification;
                        if (id < this.audioStreamEffects3.Filters_Count())
                            num = this.audioStreamEffects3.Filters_Get(id).DynamicAmplify_CurrentAmplification;
                        if (id < this.audioStreamEffects4.Filters_Count())
                            num = this.audioStreamEffects4.Filters_Get(id).DynamicAmplify_CurrentAmplification;
                        if (id < this.audioStreamEffects5.Filters_Count())
                            num = this.audioStreamEffects5.Filters_Get(id).DynamicAmplify_CurrentAmplification;
                        if (id < this.audioStreamEffects6.Filters_Count())
                            num = this.audioStreamEffects6.Filters_Get(id).DynamicAmplify_CurrentAmplification;
                        if (id < this.audioStreamEffects7.Filters_Count())
                            num = this.audioStreamEffects7.Filters_Get(id).DynamicAmplify_CurrentAmplification;
                        break;
                    // Cases 0 to 7 each consult a single collection; stream 0 maps to Bv9JHJlWTR
                    // rather than to a numbered audioStreamEffects field.
                    case 0:
                        if (id < this.Bv9JHJlWTR.Filters_Count())
                            num = this.Bv9JHJlWTR.Filters_Get(id).DynamicAmplify_CurrentAmplification;
                        break;
                    case 1:
                        if (id < this.audioStreamEffects1.Filters_Count())
                            num = this.audioStreamEffects1.Filters_Get(id).DynamicAmplify_CurrentAmplification;
                        break;
                    case 2:
                        if (id < this.audioStreamEffects2.Filters_Count())
                            num = this.audioStreamEffects2.Filters_Get(id).DynamicAmplify_CurrentAmplification;
                        break;
                    case 3:
                        if (id < this.audioStreamEffects3.Filters_Count())
                            num = this.audioStreamEffects3.Filters_Get(id).DynamicAmplify_CurrentAmplification;
                        break;
                    case 4:
                        if (id < this.audioStreamEffects4.Filters_Count())
                            num = this.audioStreamEffects4.Filters_Get(id).DynamicAmplify_CurrentAmplification;
                        break;
                    case 5:
                        if (id < this.audioStreamEffects5.Filters_Count())
                            num = this.audioStreamEffects5.Filters_Get(id).DynamicAmplify_CurrentAmplification;
                        break;
                    case 6:
                        if (id < this.audioStreamEffects6.Filters_Count())
                            num = this.audioStreamEffects6.Filters_Get(id).DynamicAmplify_CurrentAmplification;
                        break;
                    // Stream 7 is the highest index handled here. Adding a stream means a new case
                    // in each switch of this file plus an extra block in each -1 branch.
                    case 7:
                        if (id < this.audioStreamEffects7.Filters_Count())
                            num = this.audioStreamEffects7.Filters_Get(id).DynamicAmplify_CurrentAmplification;
                        break;
                }
            }
            catch
            {
            }
            // A real reading of 0.0 looks the same to the caller as the default returned on a miss
            // or after a swallowed exception.
            return num;
        }

        /// <summary>
        /// Sets echo delay, delay amplitude, high-pass, kill-main and number of delays on filter id
        /// of the chosen stream. When streamIndex is -1, it does this for filter id of every
        /// collection that has one. Nothing is returned, so an out-of-range stream or id leaves
        /// every filter untouched without any signal.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Audio_Effects_EchoDelay(int streamIndex, int id, int delayAmp, int delay, bool highpass, bool killMain, byte numDelays)
        {
            // The empty catch hides failures mid-update: properties and collections handled before
            // the throw keep their new values, while later ones keep their old ones.
            try
            {
                // streamIndex values outside -1 to 7 match no case and change nothing.
                switch (streamIndex)
                {
                    // Broadcast: the same five values go to filter id in each collection whose
                    // count exceeds id, so collections with fewer filters are skipped rather than
                    // raising an error. Example: id 3 with counts 4, 2 and 5 for the first three
                    // collections updates the first and third and skips the second.
                    case -1:
                        if (id < this.Bv9JHJlWTR.Filters_Count())
                        {
                            // Filters_Get is called anew for each of the five assignments. The
                            // writes land in the order Delay, DelayAmp, Highpass, KillMain,
                            // NumDelays, which differs from the parameter order, where delayAmp
                            // comes before delay.
                            this.Bv9JHJlWTR.Filters_Get(id).EchoDelay_Delay = delay;
                            this.Bv9JHJlWTR.Filters_Get(id).EchoDelay_DelayAmp = delayAmp;
                            this.Bv9JHJlWTR.Filters_Get(id).EchoDelay_Highpass = highpass;
                            this.Bv9JHJlWTR.Filters_Get(id).EchoDelay_KillMain = killMain;
                            // numDelays is a byte, so the parameter type limits the value written
                            // here to 0 through 255.
                            this.Bv9JHJlWTR.Filters_Get(id).EchoDelay_NumDelays = numDelays;
                        }
                        if (id < this.audioStreamEffects1.Filters_Count())
                        {
                            this.audioStreamEffects1.Filters_Get(id).EchoDelay_Delay = delay;
                            this.audioStreamEffects1.Filters_Get(id).EchoDelay_DelayAmp = delayAmp;
                            this.audioStreamEffects1.Filters_Get(id).EchoDelay_Highpass = highpass;
                            this.audioStreamEffects1.Filters_Get(id).EchoDelay_KillMain = killMain;
                            this.audioStreamEffects1.Filters_Get(id).EchoDelay_NumDelays = numDelays;
                        }
                        if (id < this.audioStreamEffects2.Filters_Count())
                        {
                            this.audioStreamEffects2.Filters_Get(id).EchoDelay_Delay = delay;
                            this.audioStreamEffects2.Filters_Get(id).EchoDelay_DelayAmp = delayAmp;
                            this.audioStreamEffects2.Filters_Get(id).EchoDelay_Highpass = highpass;
                            this.audioStreamEffects2.Filters_Get(id).EchoDelay_KillMain = killMain;
                            this.audioStreamEffects2.Filters_Get(id).EchoDelay_NumDelays = numDelays;
                        }
                        if (id < this.audioStreamEffects3.Filters_Count())
                        {
                            this.audioStreamEffects3.Filters_Get(id).EchoDelay_Delay = delay;
                            this.audioStreamEffects3.Filters_Get(id).EchoDelay_DelayAmp = delayAmp;
                            this.audioStreamEffects3.Filters_Get(id).EchoDelay_Highpass = highpass;
                            this.audioStreamEffects3.Filters_Get(id).EchoDelay_KillMain = killMain;
                            this.audioStreamEffects3.Filters_Get(id).EchoDelay_NumDelays = numDelays;
                        }
                        if (id < this.audioStreamEffects4.Filters_Count())
                        {
                            this.audioStreamEffects4.Filters_Get(id).EchoDelay_Delay = delay;
                            this.audioStreamEffects4.Filters_Get(id).EchoDelay_DelayAmp = delayAmp;
                            this.audioStreamEffects4.Filters_Get(id).EchoDelay_Highpass = highpass;
                            this.audioStreamEffects4.Filters_Get(id).EchoDelay_KillMain = killMain;
                            this.audioStreamEffects4.Filters_Get(id).EchoDelay_NumDelays = numDelays;
                        }
                        if (id < this.audioStreamEffects5.Filters_Count())
                        {
                            this.audioStreamEffects5.Filters_Get(id).EchoDelay_Delay = delay;
                            this.audioStreamEffects5.Filters_Get(id).EchoDelay_DelayAmp = delayAmp;
                            this.audioStreamEffects5.Filters_Get(id).EchoDelay_Highpass = highpass;
                            this.audioStreamEffects5.Filters_Get(id).EchoDelay_KillMain = killMain;
                            this.audioStreamEffects5.Filters_Get(id).EchoDelay_NumDelays = numDelays;
                        }
                        if (id < this.audioStreamEffects6.Filters_Count())
                        {
                            this.audioStreamEffects6.Filters_Get(id).EchoDelay_Delay = delay;
                            this.audioStreamEffects6.Filters_Get(id).EchoDelay_DelayAmp = delayAmp;
                            this.audioStreamEffects6.Filters_Get(id).EchoDelay_Highpass = highpass;
                            this.audioStreamEffects6.Filters_Get(id).EchoDelay_KillMain = killMain;
                            this.audioStreamEffects6.Filters_Get(id).EchoDelay_NumDelays = numDelays;
                        }
                        if (id < this.audioStreamEffects7.Filters_Count())
                        {
                            this.audioStreamEffects7.Filters_Get(id).EchoDelay_Delay = delay;
                            this.audioStreamEffects7.Filters_Get(id).EchoDelay_DelayAmp = delayAmp;
                            this.audioStreamEffects7.Filters_Get(id).EchoDelay_Highpass = highpass;
                            this.audioStreamEffects7.Filters_Get(id).EchoDelay_KillMain = killMain;
                            this.audioStreamEffects7.Filters_Get(id).EchoDelay_NumDelays = numDelays;
                        }
                        // The broadcast ends after the last collection, and there is no record of
                        // how many filters were changed.
                        break;
                    // Single-stream cases write to one collection only; stream 0 is Bv9JHJlWTR,
                    // matching the getter's mapping.
                    case 0:
                        if (id < this.Bv9JHJlWTR.Filters_Count())
                        {
                            this.Bv9JHJlWTR.Filters_Get(id).EchoDelay_Delay = delay;
                            this.Bv9JHJlWTR.Filters_Get(id).EchoDelay_DelayAmp = delayAmp;
                            this.Bv9JHJlWTR.Filters_Get(id).EchoDelay_Highpass = highpass;
                            this.Bv9JHJlWTR.Filters_Get(id).EchoDelay_KillMain = killMain;
                            this.Bv9JHJlWTR.Filters_Get(id).EchoDelay_NumDelays = numDelays;
                        }
                        break;
                    // Streams 1 to 7 map one-to-one onto audioStreamEffects1 to
                    // audioStreamEffects7, with the same bound check and write order as the
                    // broadcast branch.
                    case 1:
                        if (id < this.audioStreamEffects1.Filters_Count())
                        {
                            this.audioStreamEffects1.Filters_Get(id).EchoDelay_Delay = delay;
                            this.audioStreamEffects1.Filters_Get(id).EchoDelay_DelayAmp = delayAmp;
                            this.audioStreamEffects1.Filters_Get(id).EchoDelay_Highpass = highpass;
                            this.audioStreamEffects1.Filters_Get(id).EchoDelay_KillMain = killMain;
                            this.audioStreamEffects1.Filters_Get(id).EchoDelay_NumDelays = numDelays;
                        }
                        break;
                    case 2:
                        if (id < this.audioStreamEffects2.Filters_Count())
                        {
                            this.audioStreamEffects2.Filters_Get(id).EchoDelay_Delay = delay;
                            this.audioStreamEffects2.Filters_Get(id).EchoDelay_DelayAmp = delayAmp;
                            this.audioStreamEffects2.Filters_Get(id).EchoDelay_Highpass = highpass;
                            this.audioStreamEffects2.Filters_Get(id).EchoDelay_KillMain = killMain;
                            this.audioStreamEffects2.Filters_Get(id).EchoDelay_NumDelays = numDelays;
                        }
                        break;
                    case 3:
                        if (id < this.audioStreamEffects3.Filters_Count())
                        {
                            this.audioStreamEffects3.Filters_Get(id).EchoDelay_Delay = delay;
                            this.audioStreamEffects3.Filters_Get(id).EchoDelay_DelayAmp = delayAmp;
                            this.audioStreamEffects3.Filters_Get(id).EchoDelay_Highpass = highpass;
                            this.audioStreamEffects3.Filters_Get(id).EchoDelay_KillMain = killMain;
                            this.audioStreamEffects3.Filters_Get(id).EchoDelay_NumDelays = numDelays;
                        }
                        break;
                    case 4:
                        if (id < this.audioStreamEffects4.Filters_Count())
                        {
                            this.audioStreamEffects4.Filters_Get(id).EchoDelay_Delay = delay;
                            this.audioStreamEffects4.Filters_Get(id).EchoDelay_DelayAmp = delayAmp;
                            this.audioStreamEffects4.Filters_Get(id).EchoDelay_Highpass = highpass;
                            this.audioStreamEffects4.Filters_Get(id).EchoDelay_KillMain = killMain;
                            this.audioStreamEffects4.Filters_Get(id).EchoDelay_NumDelays = numDelays;
                        }
                        break;
                    case 5:
                        if (id < this.audioStreamEffects5.Filters_Count())
                        {
                            this.audioStreamEffects5.Filters_Get(id).EchoDelay_Delay = delay;
                            this.audioStreamEffects5.Filters_Get(id).EchoDelay_DelayAmp = delayAmp;
                            this.audioStreamEffects5.Filters_Get(id).EchoDelay_Highpass = highpass;
                            this.audioStreamEffects5.Filters_Get(id).EchoDelay_KillMain = killMain;
                            this.audioStreamEffects5.Filters_Get(id).EchoDelay_NumDelays = numDelays;
                        }
                        break;
                    case 6:
                        if (id < this.audioStreamEffects6.Filters_Count())
                        {
                            this.audioStreamEffects6.Filters_Get(id).EchoDelay_Delay = delay;
                            this.audioStreamEffects6.Filters_Get(id).EchoDelay_DelayAmp = delayAmp;
                            this.audioStreamEffects6.Filters_Get(id).EchoDelay_Highpass = highpass;
                            this.audioStreamEffects6.Filters_Get(id).EchoDelay_KillMain = killMain;
                            this.audioStreamEffects6.Filters_Get(id).EchoDelay_NumDelays = numDelays;
                        }
                        break;
                    // Stream 7 is the last handled index. Any new stream needs a case here, a
                    // block in the -1 branch above and matching entries in the getter.
                    case 7:
                        if (id < this.audioStreamEffects7.Filters_Count())
                        {
                            this.audioStreamEffects7.Filters_Get(id).EchoDelay_Delay = delay;
                            this.audioStreamEffects7.Filters_Get(id).EchoDelay_DelayAmp = delayAmp;
                            this.audioStreamEffects7.Filters_Get(id).EchoDelay_Highpass = highpass;
                            this.audioStreamEffects7.Filters_Get(id).EchoDelay_KillMain = killMain;
                            this.audioStreamEffects7.Filters_Get(id).EchoDelay_NumDelays = numDelays;
                        }
                        break;
                }
            }
            catch
            {
            }
        }
    }
}
