/*
 * Forwards audio effect commands (turning an effect on or off, equalizer FFT size and channel
 * mode, reading and writing equalizer bands, choosing a preset, listing presets) to filters held
 * in four per-stream containers, _audioEffects0 to _audioEffects3. Each method except the preset
 * list picks its containers from streamIndex. A value from 0 to _audioStreamCount - 1 selects one
 * container through a switch, and -1 walks all four in order. Before touching a filter, each
 * method checks id against that container's Filters_Count. The class state is only read here, and
 * every method but the preset list hides all failures in a catch-all block.
 */
using System;
using System.Collections.Generic;

using VisioForge.MediaFramework.Classes;
using VisioForge.Types;

namespace VisioForge.Controls.MediaPlayer
{
    /// <summary>
    /// Video player class.
    /// </summary>
    public sealed partial class MediaPlayerSlave : IDisposable
    {
        /// <summary>
        /// Enable/disable audio effects on-the-fly.
        /// </summary>
        /// <param name="streamIndex">Stream index. If the value is -1, applies to all audio streams</param>
        /// <param name="id">Effect ID.</param>
        /// <param name="enable">true/false (enable/disable)</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Audio_Effects_Enable(int streamIndex, int id, bool enable)
        {
            // An exception from any filter call ends the method quietly. With -1, streams already
            // changed before the failing one keep the new setting.
            try
            {
                // Only indices below _audioStreamCount reach the switch, and only 0 to 3 have a case. An
                // index of 4 or more, or any negative value other than -1, changes nothing.
                if (streamIndex >= 0 && streamIndex < _audioStreamCount)
                {
                    switch (streamIndex)
                    {
                        case 0:
                            // The check bounds id only from above. With Filters_Count of 2, id 1
                            // changes the second filter and id 2 is skipped. A negative id passes
                            // the check and reaches Filters_Get, and any exception that call
                            // throws is swallowed by the catch below.
                            if (id < _audioEffects0.Filters_Count())
                            {
                                // The flag is set on the object that Filters_Get hands back, so
                                // the change lands in the container's filter and not in a local
                                // copy only if Filters_Get returns a reference type.
                                _audioEffects0.Filters_Get(id).Enabled = enable;
                            }

                            break;
                        // Case 1 is reached only when _audioStreamCount is at least 2. With a
                        // count of 1, a streamIndex of 1 fails the range test and nothing changes.
                        case 1:
                            if (id < _audioEffects1.Filters_Count())
                            {
                                _audioEffects1.Filters_Get(id).Enabled = enable;
                            }

                            break;
                        // Case 2 needs _audioStreamCount of at least 3.
                        case 2:
                            if (id < _audioEffects2.Filters_Count())
                            {
                                _audioEffects2.Filters_Get(id).Enabled = enable;
                            }

                            break;
                        // Case 3 needs _audioStreamCount of at least 4. It is the highest stream
                        // this method can address one at a time.
                        case 3:
                            if (id < _audioEffects3.Filters_Count())
                            {
                                _audioEffects3.Filters_Get(id).Enabled = enable;
                            }

                            break;
                    }
                }
                else if (streamIndex == -1)
                {
                    // With -1 the four streams are tried in the fixed order 0 to 3, each with its
                    // own count check. A stream lacking this id is skipped while the rest still
                    // change, and _audioStreamCount is not consulted here.
                    if (id < _audioEffects0.Filters_Count())
                    {
                        _audioEffects0.Filters_Get(id).Enabled = enable;
                    }

                    if (id < _audioEffects1.Filters_Count())
                    {
                        _audioEffects1.Filters_Get(id).Enabled = enable;
                    }

                    if (id < _audioEffects2.Filters_Count())
                    {
                        _audioEffects2.Filters_Get(id).Enabled = enable;
                    }

                    if (id < _audioEffects3.Filters_Count())
                    {
                        _audioEffects3.Filters_Get(id).Enabled = enable;
                    }
                }
            }
            catch
            {
                // we do not want to handle any exceptions here
            }
        }

        /// <summary>
        /// Set equalizer settings on-the-fly.
        /// </summary>
        /// <param name="streamIndex">Stream index. If the value is -1, applies to all audio streams</param>
        /// <param name="id">Effect ID.</param>
        /// <param name="fftSize">FFT window size.</param>
        /// <param name="separate">Equalizer separate channel setting.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Audio_Effects_Equalizer(int streamIndex, int id, VFFFTSize fftSize, bool separate)
        {
            // If setting the FFT size succeeds and setting the separate flag throws, the filter
            // keeps the new size with the old channel mode. No error reaches the caller.
            try
            {
                if (streamIndex >= 0 && streamIndex < _audioStreamCount)
                {
                    switch (streamIndex)
                    {
                        case 0:
                            // Both equalizer settings are written only when the container has a
                            // filter at position id. Otherwise this stream is left as it was.
                            if (id < _audioEffects0.Filters_Count())
                            {
                                // The cast between the two enum types converts the underlying
                                // number, so each VFFFTSize value maps to the DCFFTSize member
                                // with the same numeric value.
                                _audioEffects0.Filters_Get(id).Equalizer_FFTSize = (VisioForge.MediaFramework.AudioEffects.DCFFTSize)fftSize;
                                // Filters_Get is called again for the second property, so the
                                // filter is looked up once per assignment.
                                _audioEffects0.Filters_Get(id).Equalizer_Separate = separate;
                            }

                            break;
                        case 1:
                            if (id < _audioEffects1.Filters_Count())
                            {
                                // Same cast and pair of writes as stream 0, applied to the second
                                // container.
                                _audioEffects1.Filters_Get(id).Equalizer_FFTSize = (VisioForge.MediaFramework.AudioEffects.DCFFTSize)fftSize;
                                _audioEffects1.Filters_Get(id).Equalizer_Separate = separate;
                            }

                            break;
                        case 2:
                            if (id < _audioEffects2.Filters_Count())
                            {
                                // Same cast and pair of writes as stream 0, applied to the third
                                // container.
                                _audioEffects2.Filters_Get(id).Equalizer_FFTSize = (VisioForge.MediaFramework.AudioEffects.DCFFTSize)fftSize;
                                _audioEffects2.Filters_Get(id).Equalizer_Separate = separate;
                            }

                            break;
                        case 3:
                            if (id < _audioEffects3.Filters_Count())
                            {
                                // Same cast and pair of writes as stream 0, applied to the fourth
                                // container.
                                _audioEffects3.Filters_Get(id).Equalizer_FFTSize = (VisioForge.MediaFramework.AudioEffects.DCFFTSize)fftSize;
                                _audioEffects3.Filters_Get(id).Equalizer_Separate = separate;
                            }

                            break;
                    }
                }
                else if (streamIndex == -1)
                {
                    // With -1 the same size and mode go to every container that has a filter at
                    // id. As in Audio_Effects_Enable, _audioStreamCount is not checked.
                    if (id < _audioEffects0.Filters_Count())
                    {
                        _audioEffects0.Filters_Get(id).Equalizer_FFTSize = (VisioForge.MediaFramework.AudioEffects.DCFFTSize)fftSize;
                        _audioEffects0.Filters_Get(id).Equalizer_Separate = separate;
                    }

                    if (id < _audioEffects1.Filters_Count())
                    {
                        _audioEffects1.Filters_Get(id).Equalizer_FFTSize = (VisioForge.MediaFramework.AudioEffects.DCFFTSize)fftSize;
                        _audioEffects1.Filters_Get(id).Equalizer_Separate = separate;
                    }

                    if (id < _audioEffects2.Filters_Count())
                    {
                        _audioEffects2.Filters_Get(id).Equalizer_FFTSize = (VisioForge.MediaFramework.AudioEffects.DCFFTSize)fftSize;
                        _audioEffects2.Filters_Get(id).Equalizer_Separate = separate;
                    }

                    if (id < _audioEffects3.Filters_Count())
                    {
                        _audioEffects3.Filters_Get(id).Equalizer_FFTSize = (VisioForge.MediaFramework.AudioEffects.DCFFTSize)fftSize;
                        _audioEffects3.Filters_Get(id).Equalizer_Separate = separate;
                    }
                }
            }
            catch
            {
                // we do not want to handle any exceptions here
            }
        }

        /// <summary>
        /// Get equalizer band value.
        /// </summary>
        /// <param name="streamIndex">Stream index. If the value is -1, applies to all audio streams</param>
        /// <param name="id">Effect ID.</param>
        /// <param name="index">Equalizer band index.</param>
        /// <returns>Band value.</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int Audio_Effects_Equalizer_Band_Get(int streamIndex, int id, int index)
        {
            // Zero is returned when streamIndex is out of range, when no container has the id, or
            // when an exception occurs before any read. A caller cannot tell these cases from a
            // band that really holds 0.
            var result = 0;

            // An exception thrown after one read in the -1 path leaves the earlier value in
            // result, and that value is returned.
            try
            {
                // A single stream is read only when its index is below _audioStreamCount. Any
                // other value except -1 falls through and returns 0.
                if (streamIndex >= 0 && streamIndex < _audioStreamCount)
                {
                    switch (streamIndex)
                    {
                        case 0:
                            if (id < _audioEffects0.Filters_Count())
                            {
                                // The band index is forwarded unchecked. Any range rule lies in
                                // GetEqualizer_Band.
                                result = _audioEffects0.Filters_Get(id).GetEqualizer_Band(index);
                            }

                            break;
                        case 1:
                            if (id < _audioEffects1.Filters_Count())
                            {
                                result = _audioEffects1.Filters_Get(id).GetEqualizer_Band(index);
                            }

                            break;
                        case 2:
                            if (id < _audioEffects2.Filters_Count())
                            {
                                result = _audioEffects2.Filters_Get(id).GetEqualizer_Band(index);
                            }

                            break;
                        case 3:
                            if (id < _audioEffects3.Filters_Count())
                            {
                                result = _audioEffects3.Filters_Get(id).GetEqualizer_Band(index);
                            }

                            break;
                    }
                }
                else if (streamIndex == -1)
                {
                    // With -1 each container that has the id overwrites result in turn. Only the
                    // last match in the order 0 to 3 survives.
                    if (id < _audioEffects0.Filters_Count())
                    {
                        result = _audioEffects0.Filters_Get(id).GetEqualizer_Band(index);
                    }

                    if (id < _audioEffects1.Filters_Count())
                    {
                        // Example: if streams 0 and 2 have a filter at id and stream 3 does not,
                        // stream 1 is skipped, stream 2 overwrites the value read from stream 0,
                        // and that stream 2 value is returned.
                        result = _audioEffects1.Filters_Get(id).GetEqualizer_Band(index);
                    }

                    if (id < _audioEffects2.Filters_Count())
                    {
                        result = _audioEffects2.Filters_Get(id).GetEqualizer_Band(index);
                    }

                    if (id < _audioEffects3.Filters_Count())
                    {
                        // Stream 3 is checked last, so whenever its container has the id, its band
                        // value is the result, whatever the earlier streams held.
                        result = _audioEffects3.Filters_Get(id).GetEqualizer_Band(index);
                    }
                }
            }
            catch
            {
                // we don't want to handle any exceptions here
            }

            // Exactly one int comes back, even for -1, so values from the other streams are
            // dropped.
            return result;
        }

        /// <summary>
        /// Set equalizer band value.
        /// </summary>
        /// <param name="streamIndex">Stream index. If the value is -1, applies to all audio streams</param>
        /// <param name="id">Effect ID.</param>
        /// <param name="index">Equalizer band index.</param>
        /// <param name="value">Parameter value.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Audio_Effects_Equalizer_Band_Set(int streamIndex, int id, int index, int value)
        {
            // A failure inside SetEqualizer_Band is swallowed. With -1, bands already written on
            // earlier streams stay written.
            try
            {
                // Out-of-range indices other than -1 skip both branches, so the call does nothing
                // and gives no sign.
                if (streamIndex >= 0 && streamIndex < _audioStreamCount)
                {
                    switch (streamIndex)
                    {
                        case 0:
                            if (id < _audioEffects0.Filters_Count())
                            {
                                // The index and value are forwarded unchecked. Any clamping or
                                // range rule is up to SetEqualizer_Band.
                                _audioEffects0.Filters_Get(id).SetEqualizer_Band(index, value);
                            }

                            break;
                        case 1:
                            if (id < _audioEffects1.Filters_Count())
                            {
                                _audioEffects1.Filters_Get(id).SetEqualizer_Band(index, value);
                            }

                            break;
                        case 2:
                            if (id < _audioEffects2.Filters_Count())
                            {
                                _audioEffects2.Filters_Get(id).SetEqualizer_Band(index, value);
                            }

                            break;
                        case 3:
                            if (id < _audioEffects3.Filters_Count())
                            {
                                _audioEffects3.Filters_Get(id).SetEqualizer_Band(index, value);
                            }

                            break;
                    }
                }
                else if (streamIndex == -1)
                {
                    // With -1 the same band index and value are written to every container that
                    // has a filter at id. This keeps the streams' equalizers in step only when
                    // each stream has that filter.
                    if (id < _audioEffects0.Filters_Count())
                    {
                        _audioEffects0.Filters_Get(id).SetEqualizer_Band(index, value);
                    }

                    if (id < _audioEffects1.Filters_Count())
                    {
                        _audioEffects1.Filters_Get(id).SetEqualizer_Band(index, value);
                    }

                    if (id < _audioEffects2.Filters_Count())
                    {
                        _audioEffects2.Filters_Get(id).SetEqualizer_Band(index, value);
                    }

                    if (id < _audioEffects3.Filters_Count())
                    {
                        // The fourth container is written last, after the first three have already
                        // been changed.
                        _audioEffects3.Filters_Get(id).SetEqualizer_Band(index, value);
                    }
                }
            }
            catch
            {
                // we do not want to handle any exceptions here
            }
        }

#region Audio Effects: Equalizer
        /// <summary>
        /// Get equalizer presets list.
        /// </summary>
        /// <returns>Equalizer presets list.</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public List<string> Audio_Effects_Equalizer_Presets()
        {
            // The list is always taken from _audioEffects0, whatever stream is meant. Unlike the other
            // methods here, this call has no try block, so an exception reaches the caller.
            return _audioEffects0.EqualizerPresets;
        }

        /// <summary>
        /// Set equalizer preset.
        /// </summary>
        /// <param name="streamIndex">Stream index. If the value is -1, applies to all audio streams</param>
        /// <param name="id">Effect ID.</param>
        /// <param name="name">Preset name.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Audio_Effects_Equalizer_Preset_Set(int streamIndex, int id, string name)
        {
            // A preset name that SetEqualizer_Preset rejects with an exception is silently ignored
            // here, as is any other failure.
            try
            {
                // Only indices from 0 to _audioStreamCount - 1 select a single stream. Beyond the
                // count, and below 0 except for -1, nothing is applied.
                if (streamIndex >= 0 && streamIndex < _audioStreamCount)
                {
                    switch (streamIndex)
                    {
                        case 0:
                            // The same upper-bound check on id as the other setters guards the
                            // preset call.
                            if (id < _audioEffects0.Filters_Count())
                            {
                                // The name is forwarded as given. Handling of null, an empty
                                // string or an unknown name is left to SetEqualizer_Preset.
                                _audioEffects0.Filters_Get(id).SetEqualizer_Preset(name);
                            }

                            break;
                        case 1:
                            if (id < _audioEffects1.Filters_Count())
                            {
                                // Second container, same forwarding as stream 0.
                                _audioEffects1.Filters_Get(id).SetEqualizer_Preset(name);
                            }

                            break;
                        case 2:
                            if (id < _audioEffects2.Filters_Count())
                            {
                                // Third container, same forwarding as stream 0.
                                _audioEffects2.Filters_Get(id).SetEqualizer_Preset(name);
                            }

                            break;
                        case 3:
                            if (id < _audioEffects3.Filters_Count())
                            {
                                // Fourth container, same forwarding as stream 0.
                                _audioEffects3.Filters_Get(id).SetEqualizer_Preset(name);
                            }

                            break;
                    }
                }
                else if (streamIndex == -1)
                {
                    // With -1 the preset is applied to every container holding a filter at id, in
                    // the order 0 to 3. A throw stops the remaining streams.
                    if (id < _audioEffects0.Filters_Count())
                    {
                        _audioEffects0.Filters_Get(id).SetEqualizer_Preset(name);
                    }

                    if (id < _audioEffects1.Filters_Count())
                    {
                        _audioEffects1.Filters_Get(id).SetEqualizer_Preset(name);
                    }

                    if (id < _audioEffects2.Filters_Count())
                    {
                        _audioEffects2.Filters_Get(id).SetEqualizer_Preset(name);
                    }

                    if (id < _audioEffects3.Filters_Count())
                    {
                        // If this last call throws, streams 0 to 2 already carry the new preset
                        // while stream 3 keeps its old one.
                        _audioEffects3.Filters_Get(id).SetEqualizer_Preset(name);
                    }
                }
            }
            catch
            {
                // we do not want to handle any exceptions here
            }
        }
#endregion
    }
}
