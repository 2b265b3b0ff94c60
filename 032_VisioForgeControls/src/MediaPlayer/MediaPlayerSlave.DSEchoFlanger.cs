/*
 * Copies echo and flanger settings from a caller onto audio effect filters kept per stream in the
 * fields _audioEffects0 to _audioEffects3. Each method picks a target by stream index, where -1
 * means all four streams, and checks the filter id against that stream's Filters_Count. It then
 * writes every argument, unchanged, through the object that Filters_Get(id) returns. Both methods
 * follow the same path: a range test against _audioStreamCount, a switch on the index, a
 * per-stream count guard, then property writes. Any exception is swallowed, so callers get no
 * return value and no error signal.
 */
using System;
using System.Runtime.CompilerServices;

using VisioForge.MediaFramework.AudioEffects;
using VisioForge.MediaFramework.Classes;

namespace VisioForge.Controls.MediaPlayer
{
    public sealed partial class MediaPlayerSlave : IDisposable
    {
        #region Audio Effects
        /// <summary>
        /// The attribute keeps the JIT from inlining this method, so it always runs in its own
        /// stack frame. The caller's values are passed on as given, with no range or sign checks
        /// here, so valid ranges for feedback, delays and mix are left to the filter objects.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Audio_Effects_DS_Echo(int streamIndex, int id, float feedback, float leftDelay, float rightDelay, int panDelay, bool panDelayUseMax, float wetDryMix)
        {
            // The empty catch below swallows anything thrown by Filters_Count, Filters_Get or a
            // property setter. Writes made before the throw are not undone, so a filter can end up
            // with only some of the new echo values.
            try
            {
                // The upper bound _audioStreamCount applies only to indexes 0 and up; -1 passes
                // regardless of its value. If _audioStreamCount is above 4, an index such as 4 passes
                // this check but matches no case below, so nothing is set. If it is 2, index 3 is
                // refused here, yet -1 still updates all four streams.
                if (streamIndex == -1 || (streamIndex >= 0 && streamIndex < _audioStreamCount))
                {
                    // Only -1 and 0 to 3 have cases. For example, streamIndex 2 with
                    // _audioStreamCount 3 passes the test above and lands in case 2.
                    switch (streamIndex)
                    {
                        // Each of the four streams is guarded on its own and none returns early,
                        // so a stream with too few filters is skipped while the rest are still
                        // updated. With filter counts 2, 0, 3 and 1 and id 1, streams 0 and 2
                        // change, and streams 1 and 3 do not.
                        case -1:
                            if (id < this._audioEffects0.Filters_Count())
                            {
                                // Filters_Get(id) is called again for every property, six times
                                // per stream. All cases write the properties in the same order:
                                // feedback, left delay, pan delay, use-max flag, right delay, then
                                // wet/dry mix.
                                this._audioEffects0.Filters_Get(id).DS_Echo_Feedback = feedback;
                                this._audioEffects0.Filters_Get(id).DS_Echo_LeftDelay = leftDelay;
                                this._audioEffects0.Filters_Get(id).DS_Echo_Pan_Delay = panDelay;
                                this._audioEffects0.Filters_Get(id).DS_Echo_PanDelay_UseMax = panDelayUseMax;
                                this._audioEffects0.Filters_Get(id).DS_Echo_RightDelay = rightDelay;
                                this._audioEffects0.Filters_Get(id).DS_Echo_WetDryMix = wetDryMix;
                            }

                            // This is the same guard as for stream 0, but it is tested against
                            // stream 1's own count, because streams can hold different numbers of
                            // filters.
                            if (id < this._audioEffects1.Filters_Count())
                            {
                                this._audioEffects1.Filters_Get(id).DS_Echo_Feedback = feedback;
                                this._audioEffects1.Filters_Get(id).DS_Echo_LeftDelay = leftDelay;
                                this._audioEffects1.Filters_Get(id).DS_Echo_Pan_Delay = panDelay;
                                this._audioEffects1.Filters_Get(id).DS_Echo_PanDelay_UseMax = panDelayUseMax;
                                this._audioEffects1.Filters_Get(id).DS_Echo_RightDelay = rightDelay;
                                this._audioEffects1.Filters_Get(id).DS_Echo_WetDryMix = wetDryMix;
                            }

                            if (id < this._audioEffects2.Filters_Count())
                            {
                                this._audioEffects2.Filters_Get(id).DS_Echo_Feedback = feedback;
                                this._audioEffects2.Filters_Get(id).DS_Echo_LeftDelay = leftDelay;
                                this._audioEffects2.Filters_Get(id).DS_Echo_Pan_Delay = panDelay;
                                this._audioEffects2.Filters_Get(id).DS_Echo_PanDelay_UseMax = panDelayUseMax;
                                this._audioEffects2.Filters_Get(id).DS_Echo_RightDelay = rightDelay;
                                this._audioEffects2.Filters_Get(id).DS_Echo_WetDryMix = wetDryMix;
                            }

                            // Stream 3 is written even when _audioStreamCount is smaller, because
                            // the -1 path skips the upper-bound test.
                            if (id < this._audioEffects3.Filters_Count())
                            {
                                this._audioEffects3.Filters_Get(id).DS_Echo_Feedback = feedback;
                                this._audioEffects3.Filters_Get(id).DS_Echo_LeftDelay = leftDelay;
                                this._audioEffects3.Filters_Get(id).DS_Echo_Pan_Delay = panDelay;
                                this._audioEffects3.Filters_Get(id).DS_Echo_PanDelay_UseMax = panDelayUseMax;
                                this._audioEffects3.Filters_Get(id).DS_Echo_RightDelay = rightDelay;
                                this._audioEffects3.Filters_Get(id).DS_Echo_WetDryMix = wetDryMix;
                            }
                            // Ending the case here stops the fan-out from falling into case 0 and
                            // writing stream 0 a second time.
                            break;
                        // Unlike the -1 path, an out-of-range id here leaves the method at once.
                        // Only one stream is involved, so returning has the same effect as
                        // breaking out of the switch.
                        case 0:
                            if (id >= this._audioEffects0.Filters_Count())
                                return;
                            {
                                // The braces around these writes form a plain block that follows
                                // the if statement rather than forming its body. The if body is
                                // only the return, so these lines run whenever the id is in range.
                                this._audioEffects0.Filters_Get(id).DS_Echo_Feedback = feedback;
                                this._audioEffects0.Filters_Get(id).DS_Echo_LeftDelay = leftDelay;
                                this._audioEffects0.Filters_Get(id).DS_Echo_Pan_Delay = panDelay;
                                this._audioEffects0.Filters_Get(id).DS_Echo_PanDelay_UseMax = panDelayUseMax;
                                this._audioEffects0.Filters_Get(id).DS_Echo_RightDelay = rightDelay;
                                this._audioEffects0.Filters_Get(id).DS_Echo_WetDryMix = wetDryMix;
                            }
                            break;
                        // This is the single-stream form for stream 1: the same count guard and
                        // the same six writes as case 0, only against _audioEffects1.
                        case 1:
                            if (id >= this._audioEffects1.Filters_Count())
                                return;
                            {
                                this._audioEffects1.Filters_Get(id).DS_Echo_Feedback = feedback;
                                this._audioEffects1.Filters_Get(id).DS_Echo_LeftDelay = leftDelay;
                                this._audioEffects1.Filters_Get(id).DS_Echo_Pan_Delay = panDelay;
                                this._audioEffects1.Filters_Get(id).DS_Echo_PanDelay_UseMax = panDelayUseMax;
                                this._audioEffects1.Filters_Get(id).DS_Echo_RightDelay = rightDelay;
                                this._audioEffects1.Filters_Get(id).DS_Echo_WetDryMix = wetDryMix;
                            }
                            break;
                        // Stream 2 is reached only when _audioStreamCount is at least 3, so a
                        // player reporting two streams never gets here.
                        case 2:
                            if (id >= this._audioEffects2.Filters_Count())
                                return;
                            {
                                this._audioEffects2.Filters_Get(id).DS_Echo_Feedback = feedback;
                                this._audioEffects2.Filters_Get(id).DS_Echo_LeftDelay = leftDelay;
                                this._audioEffects2.Filters_Get(id).DS_Echo_Pan_Delay = panDelay;
                                this._audioEffects2.Filters_Get(id).DS_Echo_PanDelay_UseMax = panDelayUseMax;
                                this._audioEffects2.Filters_Get(id).DS_Echo_RightDelay = rightDelay;
                                this._audioEffects2.Filters_Get(id).DS_Echo_WetDryMix = wetDryMix;
                            }
                            break;
                        // Index 3 needs _audioStreamCount of at least 4 to pass the range test.
                        // Higher counts still stop at this last case.
                        case 3:
                            if (id >= this._audioEffects3.Filters_Count())
                                return;
                            {
                                this._audioEffects3.Filters_Get(id).DS_Echo_Feedback = feedback;
                                this._audioEffects3.Filters_Get(id).DS_Echo_LeftDelay = leftDelay;
                                this._audioEffects3.Filters_Get(id).DS_Echo_Pan_Delay = panDelay;
                                this._audioEffects3.Filters_Get(id).DS_Echo_PanDelay_UseMax = panDelayUseMax;
                                this._audioEffects3.Filters_Get(id).DS_Echo_RightDelay = rightDelay;
                                this._audioEffects3.Filters_Get(id).DS_Echo_WetDryMix = wetDryMix;
                            }
                            // Every single-stream case ends after its own stream, so at most one
                            // filter changes on this path.
                            break;
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// This method has the same shape as the echo method, but it writes seven flanger
        /// properties. Phase is an integer and the waveform is a single boolean, which carries a
        /// true or false choice through unchanged. Nothing is returned, so callers cannot tell
        /// whether a filter at the given id existed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Audio_Effects_DS_Flanger(int streamIndex, int id, float delay, float depth, float feedback, float frequency, int phase, bool waveformTriangle, float wetDryMix)
        {
            // As with the echo method, any exception is caught and dropped. Properties set before
            // the failing call keep their new values while later ones keep the old ones.
            try
            {
                // _audioStreamCount limits only the non-negative indexes. The -1 path writes to all four
                // streams whatever its value, and an index of 4 or more that passes this check
                // matches no case.
                if (streamIndex == -1 || (streamIndex >= 0 && streamIndex < _audioStreamCount))
                {
                    // The index picks either all four effect collections (-1) or one collection (0
                    // to 3). Each branch reads the filter count of its own collection before
                    // writing.
                    switch (streamIndex)
                    {
                        // Every stream is guarded separately, so an id valid in only some streams
                        // updates just those. For example, id 0 with counts 1, 1, 0 and 0 changes
                        // streams 0 and 1.
                        case -1:
                            if (id < this._audioEffects0.Filters_Count())
                            {
                                // The write order is delay, depth, feedback, frequency, phase,
                                // waveform, then wet/dry mix. The same order is used in every
                                // branch, so a partial failure always stops at the same point in
                                // the sequence.
                                this._audioEffects0.Filters_Get(id).DS_Flanger_Delay = delay;
                                this._audioEffects0.Filters_Get(id).DS_Flanger_Depth = depth;
                                this._audioEffects0.Filters_Get(id).DS_Flanger_Feedback = feedback;
                                this._audioEffects0.Filters_Get(id).DS_Flanger_Frequency = frequency;
                                this._audioEffects0.Filters_Get(id).DS_Flanger_Phase = phase;
                                this._audioEffects0.Filters_Get(id).DS_Flanger_Waveform_Triangle = waveformTriangle;
                                this._audioEffects0.Filters_Get(id).DS_Flanger_WetDryMix = wetDryMix;
                            }

                            // This check uses stream 1's own count. A filter id valid in stream 0
                            // may not exist here.
                            if (id < this._audioEffects1.Filters_Count())
                            {
                                this._audioEffects1.Filters_Get(id).DS_Flanger_Delay = delay;
                                this._audioEffects1.Filters_Get(id).DS_Flanger_Depth = depth;
                                this._audioEffects1.Filters_Get(id).DS_Flanger_Feedback = feedback;
                                this._audioEffects1.Filters_Get(id).DS_Flanger_Frequency = frequency;
                                this._audioEffects1.Filters_Get(id).DS_Flanger_Phase = phase;
                                this._audioEffects1.Filters_Get(id).DS_Flanger_Waveform_Triangle = waveformTriangle;
                                this._audioEffects1.Filters_Get(id).DS_Flanger_WetDryMix = wetDryMix;
                            }

                            if (id < this._audioEffects2.Filters_Count())
                            {
                                this._audioEffects2.Filters_Get(id).DS_Flanger_Delay = delay;
                                this._audioEffects2.Filters_Get(id).DS_Flanger_Depth = depth;
                                this._audioEffects2.Filters_Get(id).DS_Flanger_Feedback = feedback;
                                this._audioEffects2.Filters_Get(id).DS_Flanger_Frequency = frequency;
                                this._audioEffects2.Filters_Get(id).DS_Flanger_Phase = phase;
                                this._audioEffects2.Filters_Get(id).DS_Flanger_Waveform_Triangle = waveformTriangle;
                                this._audioEffects2.Filters_Get(id).DS_Flanger_WetDryMix = wetDryMix;
                            }

                            // Stream 3 is updated on the -1 path regardless of _audioStreamCount,
                            // as long as its collection holds more than id filters.
                            if (id < this._audioEffects3.Filters_Count())
                            {
                                this._audioEffects3.Filters_Get(id).DS_Flanger_Delay = delay;
                                this._audioEffects3.Filters_Get(id).DS_Flanger_Depth = depth;
                                this._audioEffects3.Filters_Get(id).DS_Flanger_Feedback = feedback;
                                this._audioEffects3.Filters_Get(id).DS_Flanger_Frequency = frequency;
                                this._audioEffects3.Filters_Get(id).DS_Flanger_Phase = phase;
                                this._audioEffects3.Filters_Get(id).DS_Flanger_Waveform_Triangle = waveformTriangle;
                                this._audioEffects3.Filters_Get(id).DS_Flanger_WetDryMix = wetDryMix;
                            }
                            break;
                        // If id is not below stream 0's count, the method returns before any
                        // write. With a count of 2, id 2 returns and id 1 writes all seven values.
                        case 0:
                            if (id >= this._audioEffects0.Filters_Count())
                                return;
                            {
                                // This block is not the body of the if above, which holds only the
                                // return. It runs every time the count check passes.
                                this._audioEffects0.Filters_Get(id).DS_Flanger_Delay = delay;
                                this._audioEffects0.Filters_Get(id).DS_Flanger_Depth = depth;
                                this._audioEffects0.Filters_Get(id).DS_Flanger_Feedback = feedback;
                                this._audioEffects0.Filters_Get(id).DS_Flanger_Frequency = frequency;
                                this._audioEffects0.Filters_Get(id).DS_Flanger_Phase = phase;
                                this._audioEffects0.Filters_Get(id).DS_Flanger_Waveform_Triangle = waveformTriangle;
                                this._audioEffects0.Filters_Get(id).DS_Flanger_WetDryMix = wetDryMix;
                            }
                            break;
                        // Stream 1 gets the same guard-then-write sequence as stream 0, with seven
                        // Filters_Get calls on _audioEffects1.
                        case 1:
                            if (id >= this._audioEffects1.Filters_Count())
                                return;
                            {
                                this._audioEffects1.Filters_Get(id).DS_Flanger_Delay = delay;
                                this._audioEffects1.Filters_Get(id).DS_Flanger_Depth = depth;
                                this._audioEffects1.Filters_Get(id).DS_Flanger_Feedback = feedback;
                                this._audioEffects1.Filters_Get(id).DS_Flanger_Frequency = frequency;
                                this._audioEffects1.Filters_Get(id).DS_Flanger_Phase = phase;
                                this._audioEffects1.Filters_Get(id).DS_Flanger_Waveform_Triangle = waveformTriangle;
                                this._audioEffects1.Filters_Get(id).DS_Flanger_WetDryMix = wetDryMix;
                            }
                            break;
                        // Case 2 follows the same pattern and touches only _audioEffects2, leaving
                        // the other three collections as they were.
                        case 2:
                            if (id >= this._audioEffects2.Filters_Count())
                                return;
                            {
                                this._audioEffects2.Filters_Get(id).DS_Flanger_Delay = delay;
                                this._audioEffects2.Filters_Get(id).DS_Flanger_Depth = depth;
                                this._audioEffects2.Filters_Get(id).DS_Flanger_Feedback = feedback;
                                this._audioEffects2.Filters_Get(id).DS_Flanger_Frequency = frequency;
                                this._audioEffects2.Filters_Get(id).DS_Flanger_Phase = phase;
                                this._audioEffects2.Filters_Get(id).DS_Flanger_Waveform_Triangle = waveformTriangle;
                                this._audioEffects2.Filters_Get(id).DS_Flanger_WetDryMix = wetDryMix;
                            }
                            break;
                        // This is the last index any case handles. A larger index admitted by a
                        // large _audioStreamCount falls through the switch with no effect.
                        case 3:
                            if (id >= this._audioEffects3.Filters_Count())
                                return;
                            {
                                this._audioEffects3.Filters_Get(id).DS_Flanger_Delay = delay;
                                this._audioEffects3.Filters_Get(id).DS_Flanger_Depth = depth;
                                this._audioEffects3.Filters_Get(id).DS_Flanger_Feedback = feedback;
                                this._audioEffects3.Filters_Get(id).DS_Flanger_Frequency = frequency;
                                this._audioEffects3.Filters_Get(id).DS_Flanger_Phase = phase;
                                this._audioEffects3.Filters_Get(id).DS_Flanger_Waveform_Triangle = waveformTriangle;
                                this._audioEffects3.Filters_Get(id).DS_Flanger_WetDryMix = wetDryMix;
                            }
                            // After this break, control leaves the try block and the method
                            // returns normally, because no value is produced.
                            break;
                    }
                }
            }
            catch { }
        }
        #endregion
    }
}
