/*
 * Pushes gargle and parametric-equalizer settings into effect filters held by four per-stream
 * collections, _audioEffects0 through _audioEffects3. Both methods have the same shape. They check
 * the stream index against _audioStreamCount or the -1 sentinel, then either pick one collection
 * by switch or visit all four. In each collection chosen, they write the values into the filter at
 * position id, if that position exists. Nothing is returned and no error reaches the caller, so a
 * call that fails partway can leave earlier writes in place.
 */
using System;

using VisioForge.MediaFramework.AudioEffects;
using VisioForge.MediaFramework.Classes;

namespace VisioForge.Controls.MediaPlayer
{
    public sealed partial class MediaPlayerSlave : IDisposable
    {
        /// <summary>
        /// Sets the gargle effect parameters for a stream, or for all streams when the stream index is -1.
        /// </summary>
        public void Audio_Effects_DS_Gargle(int streamIndex, int id, int rateHz, bool waveFormTriangle)
        {
            // Any exception thrown below, whether from a collection, from Filters_Get or from a
            // property setter, ends in the empty catch. Callers get no signal of failure and
            // cannot tell an applied change from an ignored one.
            try
            {
                // && binds tighter than ||, so this passes when the index lies in 0.._audioStreamCount-1
                // or is exactly -1. Any other index leaves every stream unchanged.
                if (streamIndex < _audioStreamCount && streamIndex >= 0 || (streamIndex == -1))
                {
                    // A specific index that passed the check goes to the switch; the only other
                    // value that can reach this point is -1.
                    if (streamIndex != -1)
                    {
                        // Only indexes 0 to 3 have a case and there is no default, so if
                        // _audioStreamCount is above 4, an index such as 4 passes the outer check
                        // but changes nothing.
                        switch (streamIndex)
                        {
                            case 0:
                                // The id check bounds only from above, so an id of -1 passes it
                                // and is handed to Filters_Get; any exception that call raises
                                // ends in the catch.
                                if (id < _audioEffects0.Filters_Count())
                                {
                                    // Filters_Get is called again for each property instead of
                                    // being stored once, so each write targets whatever the
                                    // collection returns for id at the moment of that call.
                                    _audioEffects0.Filters_Get(id).DS_Gargle_RateHz = rateHz;
                                    // The rate is written before the waveform, so if this second
                                    // write throws, the new rate stays applied alongside the old
                                    // waveform.
                                    _audioEffects0.Filters_Get(id).DS_Gargle_WaveForm_Triangle = waveFormTriangle;
                                }
                                break;
                            case 1:
                                if (id < _audioEffects1.Filters_Count())
                                {
                                    _audioEffects1.Filters_Get(id).DS_Gargle_RateHz = rateHz;
                                    _audioEffects1.Filters_Get(id).DS_Gargle_WaveForm_Triangle = waveFormTriangle;
                                }
                                break;
                            case 2:
                                if (id < _audioEffects2.Filters_Count())
                                {
                                    _audioEffects2.Filters_Get(id).DS_Gargle_RateHz = rateHz;
                                    _audioEffects2.Filters_Get(id).DS_Gargle_WaveForm_Triangle = waveFormTriangle;
                                }
                                break;
                            case 3:
                                if (id < _audioEffects3.Filters_Count())
                                {
                                    _audioEffects3.Filters_Get(id).DS_Gargle_RateHz = rateHz;
                                    _audioEffects3.Filters_Get(id).DS_Gargle_WaveForm_Triangle = waveFormTriangle;
                                }
                                break;
                        }
                    }
                    else
                    {
                        // With -1, all four streams are visited in this fixed order, whatever
                        // _audioStreamCount holds. Each one is updated only if it has a slot at id. For
                        // example, with id 2 and filter counts 3, 1, 3, 0, only the first and
                        // third streams change.
                        if (id < _audioEffects0.Filters_Count())
                        {
                            // A throw anywhere in this sweep ends the whole call through the
                            // catch. For example, a failure on stream 1 leaves stream 0 already
                            // updated and streams 2 and 3 untouched.
                            _audioEffects0.Filters_Get(id).DS_Gargle_RateHz = rateHz;
                            _audioEffects0.Filters_Get(id).DS_Gargle_WaveForm_Triangle = waveFormTriangle;
                        }

                        // Each stream is checked against its own Filters_Count, so collections of
                        // different sizes are handled independently; a collection with a count of
                        // 0 is skipped for every id of 0 or more.
                        if (id < _audioEffects1.Filters_Count())
                        {
                            _audioEffects1.Filters_Get(id).DS_Gargle_RateHz = rateHz;
                            _audioEffects1.Filters_Get(id).DS_Gargle_WaveForm_Triangle = waveFormTriangle;
                        }

                        if (id < _audioEffects2.Filters_Count())
                        {
                            _audioEffects2.Filters_Get(id).DS_Gargle_RateHz = rateHz;
                            _audioEffects2.Filters_Get(id).DS_Gargle_WaveForm_Triangle = waveFormTriangle;
                        }

                        if (id < _audioEffects3.Filters_Count())
                        {
                            _audioEffects3.Filters_Get(id).DS_Gargle_RateHz = rateHz;
                            _audioEffects3.Filters_Get(id).DS_Gargle_WaveForm_Triangle = waveFormTriangle;
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Sets the parametric equalizer parameters for a stream, or for all streams when the stream index is -1.
        /// </summary>
        public void Audio_Effects_DS_ParamEQ(int streamIndex, int id, float bandwidth, float center, float gain)
        {
            // Same control flow as the gargle method: one index check, then one switch case or a
            // full sweep, with an empty catch that hides failures.
            try
            {
                // For example, with _audioStreamCount at 2, indexes 0, 1 and -1 go on, while 2 or
                // -2 return without any change.
                if (streamIndex < _audioStreamCount && streamIndex >= 0 || (streamIndex == -1))
                {
                    if (streamIndex != -1)
                    {
                        // As with the gargle method, only cases 0 to 3 exist, so a valid index of
                        // 4 or more falls through with no effect.
                        switch (streamIndex)
                        {
                            case 0:
                                if (id < _audioEffects0.Filters_Count())
                                {
                                    // The three values are written in the order bandwidth, center,
                                    // gain, each through a fresh Filters_Get call. If one setter
                                    // throws, the earlier values in this group stay set and the
                                    // later ones are skipped.
                                    _audioEffects0.Filters_Get(id).DS_ParamEQ_Bandwidth = bandwidth;
                                    _audioEffects0.Filters_Get(id).DS_ParamEQ_Center = center;
                                    _audioEffects0.Filters_Get(id).DS_ParamEQ_Gain = gain;
                                }
                                break;
                            case 1:
                                if (id < _audioEffects1.Filters_Count())
                                {
                                    _audioEffects1.Filters_Get(id).DS_ParamEQ_Bandwidth = bandwidth;
                                    _audioEffects1.Filters_Get(id).DS_ParamEQ_Center = center;
                                    _audioEffects1.Filters_Get(id).DS_ParamEQ_Gain = gain;
                                }
                                break;
                            case 2:
                                if (id < _audioEffects2.Filters_Count())
                                {
                                    _audioEffects2.Filters_Get(id).DS_ParamEQ_Bandwidth = bandwidth;
                                    _audioEffects2.Filters_Get(id).DS_ParamEQ_Center = center;
                                    _audioEffects2.Filters_Get(id).DS_ParamEQ_Gain = gain;
                                }
                                break;
                            case 3:
                                if (id < _audioEffects3.Filters_Count())
                                {
                                    _audioEffects3.Filters_Get(id).DS_ParamEQ_Bandwidth = bandwidth;
                                    _audioEffects3.Filters_Get(id).DS_ParamEQ_Center = center;
                                    _audioEffects3.Filters_Get(id).DS_ParamEQ_Gain = gain;
                                }
                                break;
                        }
                    }
                    else
                    {
                        // As with the gargle effect, -1 visits all four streams regardless of
                        // _audioStreamCount. Each stream is updated only when id is below its own filter
                        // count.
                        if (id < _audioEffects0.Filters_Count())
                        {
                            // No range checks are made on bandwidth, center or gain here; they
                            // reach the filter properties exactly as passed.
                            _audioEffects0.Filters_Get(id).DS_ParamEQ_Bandwidth = bandwidth;
                            _audioEffects0.Filters_Get(id).DS_ParamEQ_Center = center;
                            _audioEffects0.Filters_Get(id).DS_ParamEQ_Gain = gain;
                        }

                        if (id < _audioEffects1.Filters_Count())
                        {
                            _audioEffects1.Filters_Get(id).DS_ParamEQ_Bandwidth = bandwidth;
                            _audioEffects1.Filters_Get(id).DS_ParamEQ_Center = center;
                            _audioEffects1.Filters_Get(id).DS_ParamEQ_Gain = gain;
                        }

                        if (id < _audioEffects2.Filters_Count())
                        {
                            _audioEffects2.Filters_Get(id).DS_ParamEQ_Bandwidth = bandwidth;
                            _audioEffects2.Filters_Get(id).DS_ParamEQ_Center = center;
                            _audioEffects2.Filters_Get(id).DS_ParamEQ_Gain = gain;
                        }

                        // Stream 3 comes last in the sweep, so it is left unchanged by a failure
                        // in any earlier stream, even when id is within its filter count.
                        if (id < _audioEffects3.Filters_Count())
                        {
                            _audioEffects3.Filters_Get(id).DS_ParamEQ_Bandwidth = bandwidth;
                            _audioEffects3.Filters_Get(id).DS_ParamEQ_Center = center;
                            _audioEffects3.Filters_Get(id).DS_ParamEQ_Gain = gain;
                        }
                    }
                }
            }
            catch
            {
            }
        }
    }
}
