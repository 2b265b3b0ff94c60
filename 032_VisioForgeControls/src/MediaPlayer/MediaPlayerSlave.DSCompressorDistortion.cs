/*
 * Writes compressor and distortion parameter sets onto filter entries held in four per-stream
 * effect lists, _audioEffects0 through _audioEffects3, as part of the MediaPlayerSlave class. Both
 * public methods take the same path. First they check streamIndex against _audioStreamCount. Then
 * they either broadcast to every list when it is -1, or pick one list through a switch on 0 to 3.
 * In each list the entry is fetched by id through Filters_Get, guarded only by a comparison with
 * Filters_Count, and every property is assigned straight from the arguments. Neither method
 * returns a result and any exception is swallowed, so a caller cannot tell whether a write took
 * place.
 */
using System;
using System.Runtime.CompilerServices;

namespace VisioForge.Controls.MediaPlayer
{
    public sealed partial class MediaPlayerSlave : IDisposable
    {
        #region audio_effects

        /// <summary>
        /// NoInlining stops the JIT from folding this method into its callers, so it keeps its own
        /// stack frame. The six compressor floats are stored as given, with no range check or
        /// conversion in this method.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Audio_Effects_DS_Compressor(int streamIndex, int id, float attack, float gain, float preDelay, float ratio, float release, float threshold)
        {
            // All the work runs inside one try, so a throw part way through leaves earlier
            // assignments in place and skips the rest. For example, in a broadcast where writing
            // to _audioEffects2 throws, lists 0 and 1 already hold the new values and list 3 is
            // never reached.
            try
            {
                // Only -1 is accepted below zero, and any other index must be under _audioStreamCount.
                // For example, with _audioStreamCount = 2, the values -1, 0 and 1 pass, while 2 and -5
                // return at once.
                if (streamIndex != -1 && (streamIndex < 0 || streamIndex >= _audioStreamCount))
                    return;

                // The broadcast path skips the _audioStreamCount bound. All four filter lists are
                // visited, whatever _audioStreamCount holds.
                if (streamIndex == -1)
                {
                    // Each list is tested on its own against its own Filters_Count, so lists of
                    // different lengths are updated independently. For example, with counts 2, 5,
                    // 0 and 5 and id = 3, only _audioEffects1 and _audioEffects3 are written.
                    if (id < _audioEffects0.Filters_Count())
                    {
                        // Each of the six assignments looks the entry up again with
                        // Filters_Get(id). All use the same id, and none keeps the result in a
                        // local.
                        _audioEffects0.Filters_Get(id).DS_Compressor_Attack = attack;
                        _audioEffects0.Filters_Get(id).DS_Compressor_Gain = gain;
                        _audioEffects0.Filters_Get(id).DS_Compressor_PreDelay = preDelay;
                        _audioEffects0.Filters_Get(id).DS_Compressor_Ratio = ratio;
                        _audioEffects0.Filters_Get(id).DS_Compressor_Release = release;
                        _audioEffects0.Filters_Get(id).DS_Compressor_Threshold = threshold;
                    }

                    // The second list gets the same six values and is checked even when the first
                    // list was skipped.
                    if (id < _audioEffects1.Filters_Count())
                    {
                        _audioEffects1.Filters_Get(id).DS_Compressor_Attack = attack;
                        _audioEffects1.Filters_Get(id).DS_Compressor_Gain = gain;
                        _audioEffects1.Filters_Get(id).DS_Compressor_PreDelay = preDelay;
                        _audioEffects1.Filters_Get(id).DS_Compressor_Ratio = ratio;
                        _audioEffects1.Filters_Get(id).DS_Compressor_Release = release;
                        _audioEffects1.Filters_Get(id).DS_Compressor_Threshold = threshold;
                    }

                    if (id < _audioEffects2.Filters_Count())
                    {
                        _audioEffects2.Filters_Get(id).DS_Compressor_Attack = attack;
                        _audioEffects2.Filters_Get(id).DS_Compressor_Gain = gain;
                        _audioEffects2.Filters_Get(id).DS_Compressor_PreDelay = preDelay;
                        _audioEffects2.Filters_Get(id).DS_Compressor_Ratio = ratio;
                        _audioEffects2.Filters_Get(id).DS_Compressor_Release = release;
                        _audioEffects2.Filters_Get(id).DS_Compressor_Threshold = threshold;
                    }

                    // _audioEffects3 is visited last. With _audioStreamCount = 1, a broadcast
                    // still reaches it as long as id is below this list's count.
                    if (id < _audioEffects3.Filters_Count())
                    {
                        _audioEffects3.Filters_Get(id).DS_Compressor_Attack = attack;
                        _audioEffects3.Filters_Get(id).DS_Compressor_Gain = gain;
                        _audioEffects3.Filters_Get(id).DS_Compressor_PreDelay = preDelay;
                        _audioEffects3.Filters_Get(id).DS_Compressor_Ratio = ratio;
                        _audioEffects3.Filters_Get(id).DS_Compressor_Release = release;
                        _audioEffects3.Filters_Get(id).DS_Compressor_Threshold = threshold;
                    }
                }
                else
                {
                    // Only cases 0 to 3 exist. An index of 4 or more that passed the
                    // _audioStreamCount check matches no case, and the method ends with nothing
                    // written.
                    switch (streamIndex)
                    {
                        // The stream number fixes which list is used: 0 is _audioEffects0, 1 is
                        // _audioEffects1, 2 is _audioEffects2 and 3 is _audioEffects3. The broadcast path
                        // visits them in the same order.
                        case 0:
                            // This is the same id guard as on the broadcast path. With
                            // Filters_Count() = 3, ids 0, 1 and 2 are written, while 3 or more
                            // leaves the list untouched.
                            if (id < _audioEffects0.Filters_Count())
                            {
                                _audioEffects0.Filters_Get(id).DS_Compressor_Attack = attack;
                                _audioEffects0.Filters_Get(id).DS_Compressor_Gain = gain;
                                _audioEffects0.Filters_Get(id).DS_Compressor_PreDelay = preDelay;
                                _audioEffects0.Filters_Get(id).DS_Compressor_Ratio = ratio;
                                _audioEffects0.Filters_Get(id).DS_Compressor_Release = release;
                                _audioEffects0.Filters_Get(id).DS_Compressor_Threshold = threshold;
                            }
                            // break ends the switch right after one list, so a single stream index
                            // never touches the other three.
                            break;
                        case 1:
                            if (id < _audioEffects1.Filters_Count())
                            {
                                _audioEffects1.Filters_Get(id).DS_Compressor_Attack = attack;
                                _audioEffects1.Filters_Get(id).DS_Compressor_Gain = gain;
                                _audioEffects1.Filters_Get(id).DS_Compressor_PreDelay = preDelay;
                                _audioEffects1.Filters_Get(id).DS_Compressor_Ratio = ratio;
                                _audioEffects1.Filters_Get(id).DS_Compressor_Release = release;
                                _audioEffects1.Filters_Get(id).DS_Compressor_Threshold = threshold;
                            }
                            break;
                        case 2:
                            if (id < _audioEffects2.Filters_Count())
                            {
                                _audioEffects2.Filters_Get(id).DS_Compressor_Attack = attack;
                                _audioEffects2.Filters_Get(id).DS_Compressor_Gain = gain;
                                _audioEffects2.Filters_Get(id).DS_Compressor_PreDelay = preDelay;
                                _audioEffects2.Filters_Get(id).DS_Compressor_Ratio = ratio;
                                _audioEffects2.Filters_Get(id).DS_Compressor_Release = release;
                                _audioEffects2.Filters_Get(id).DS_Compressor_Threshold = threshold;
                            }
                            break;
                        case 3:
                            if (id < _audioEffects3.Filters_Count())
                            {
                                _audioEffects3.Filters_Get(id).DS_Compressor_Attack = attack;
                                _audioEffects3.Filters_Get(id).DS_Compressor_Gain = gain;
                                _audioEffects3.Filters_Get(id).DS_Compressor_PreDelay = preDelay;
                                _audioEffects3.Filters_Get(id).DS_Compressor_Ratio = ratio;
                                _audioEffects3.Filters_Get(id).DS_Compressor_Release = release;
                                _audioEffects3.Filters_Get(id).DS_Compressor_Threshold = threshold;
                            }
                            break;
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// This method has the same attribute and the same control flow as the compressor method,
        /// but for five distortion settings. The preLowpassCutOff argument is stored in the
        /// property spelled DS_Distortion_PreLowpassCutoff.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Audio_Effects_DS_Distortion(int streamIndex, int id, float edge, float gain, float postEQBandwidth, float postEQCenterFrequency, float preLowpassCutOff)
        {
            // As in the compressor method, the empty catch below hides any exception, and values
            // assigned before the throw stay set.
            try
            {
                // Any value other than -1 must fall in 0 to _audioStreamCount - 1. Everything else leaves
                // all filters unchanged.
                if (streamIndex != -1 && (streamIndex < 0 || streamIndex >= _audioStreamCount))
                    return;

                // A value of -1 writes to all four lists in the order 0, 1, 2, 3 and ignores
                // _audioStreamCount. Even a count of 0 still lets a broadcast through.
                if (streamIndex == -1)
                {
                    // Only the upper bound of id is compared with Filters_Count. The five
                    // distortion values are then written one by one to the entry returned by
                    // Filters_Get(id).
                    if (id < _audioEffects0.Filters_Count())
                    {
                        _audioEffects0.Filters_Get(id).DS_Distortion_Edge = edge;
                        _audioEffects0.Filters_Get(id).DS_Distortion_Gain = gain;
                        _audioEffects0.Filters_Get(id).DS_Distortion_PostEQBandwidth = postEQBandwidth;
                        _audioEffects0.Filters_Get(id).DS_Distortion_PostEQCenterFrequency = postEQCenterFrequency;
                        // The cutoff is the last setting written for this list. If an earlier
                        // assignment in the block throws, the cutoff keeps its old value.
                        _audioEffects0.Filters_Get(id).DS_Distortion_PreLowpassCutoff = preLowpassCutOff;
                    }

                    // This check does not depend on the outcome for _audioEffects0, so a list with
                    // more filters can be updated even when the first list is too short for id.
                    if (id < _audioEffects1.Filters_Count())
                    {
                        _audioEffects1.Filters_Get(id).DS_Distortion_Edge = edge;
                        _audioEffects1.Filters_Get(id).DS_Distortion_Gain = gain;
                        _audioEffects1.Filters_Get(id).DS_Distortion_PostEQBandwidth = postEQBandwidth;
                        _audioEffects1.Filters_Get(id).DS_Distortion_PostEQCenterFrequency = postEQCenterFrequency;
                        _audioEffects1.Filters_Get(id).DS_Distortion_PreLowpassCutoff = preLowpassCutOff;
                    }

                    if (id < _audioEffects2.Filters_Count())
                    {
                        _audioEffects2.Filters_Get(id).DS_Distortion_Edge = edge;
                        _audioEffects2.Filters_Get(id).DS_Distortion_Gain = gain;
                        _audioEffects2.Filters_Get(id).DS_Distortion_PostEQBandwidth = postEQBandwidth;
                        _audioEffects2.Filters_Get(id).DS_Distortion_PostEQCenterFrequency = postEQCenterFrequency;
                        _audioEffects2.Filters_Get(id).DS_Distortion_PreLowpassCutoff = preLowpassCutOff;
                    }

                    // With id = 0, this list is written whenever it holds at least one filter,
                    // whatever the other lists contain.
                    if (id < _audioEffects3.Filters_Count())
                    {
                        _audioEffects3.Filters_Get(id).DS_Distortion_Edge = edge;
                        _audioEffects3.Filters_Get(id).DS_Distortion_Gain = gain;
                        _audioEffects3.Filters_Get(id).DS_Distortion_PostEQBandwidth = postEQBandwidth;
                        _audioEffects3.Filters_Get(id).DS_Distortion_PostEQCenterFrequency = postEQCenterFrequency;
                        _audioEffects3.Filters_Get(id).DS_Distortion_PreLowpassCutoff = preLowpassCutOff;
                    }
                }
                else
                {
                    // Stream indexes map to the same lists as in the compressor method. An index
                    // of 4 or more that is below _audioStreamCount falls through with no effect.
                    switch (streamIndex)
                    {
                        // Case 0 writes only _audioEffects0. With _audioStreamCount = 1, this is
                        // the only index other than -1 that gets past the check above.
                        case 0:
                            if (id < _audioEffects0.Filters_Count())
                            {
                                _audioEffects0.Filters_Get(id).DS_Distortion_Edge = edge;
                                _audioEffects0.Filters_Get(id).DS_Distortion_Gain = gain;
                                _audioEffects0.Filters_Get(id).DS_Distortion_PostEQBandwidth = postEQBandwidth;
                                _audioEffects0.Filters_Get(id).DS_Distortion_PostEQCenterFrequency = postEQCenterFrequency;
                                _audioEffects0.Filters_Get(id).DS_Distortion_PreLowpassCutoff = preLowpassCutOff;
                            }
                            break;
                        case 1:
                            if (id < _audioEffects1.Filters_Count())
                            {
                                _audioEffects1.Filters_Get(id).DS_Distortion_Edge = edge;
                                _audioEffects1.Filters_Get(id).DS_Distortion_Gain = gain;
                                _audioEffects1.Filters_Get(id).DS_Distortion_PostEQBandwidth = postEQBandwidth;
                                _audioEffects1.Filters_Get(id).DS_Distortion_PostEQCenterFrequency = postEQCenterFrequency;
                                _audioEffects1.Filters_Get(id).DS_Distortion_PreLowpassCutoff = preLowpassCutOff;
                            }
                            break;
                        case 2:
                            if (id < _audioEffects2.Filters_Count())
                            {
                                _audioEffects2.Filters_Get(id).DS_Distortion_Edge = edge;
                                _audioEffects2.Filters_Get(id).DS_Distortion_Gain = gain;
                                _audioEffects2.Filters_Get(id).DS_Distortion_PostEQBandwidth = postEQBandwidth;
                                _audioEffects2.Filters_Get(id).DS_Distortion_PostEQCenterFrequency = postEQCenterFrequency;
                                _audioEffects2.Filters_Get(id).DS_Distortion_PreLowpassCutoff = preLowpassCutOff;
                            }
                            break;
                        // Case 3 is reached only when _audioStreamCount is at least 4, since the
                        // check above returns for any index at or past the count.
                        case 3:
                            if (id < _audioEffects3.Filters_Count())
                            {
                                _audioEffects3.Filters_Get(id).DS_Distortion_Edge = edge;
                                _audioEffects3.Filters_Get(id).DS_Distortion_Gain = gain;
                                _audioEffects3.Filters_Get(id).DS_Distortion_PostEQBandwidth = postEQBandwidth;
                                _audioEffects3.Filters_Get(id).DS_Distortion_PostEQCenterFrequency = postEQCenterFrequency;
                                _audioEffects3.Filters_Get(id).DS_Distortion_PreLowpassCutoff = preLowpassCutOff;
                            }
                            // After a single case runs, the method ends without a return value, so
                            // the caller learns nothing about whether id was in range.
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
