/*
 * Sets per-filter audio effect parameters (pitch scaling, pitch shift, channel, 3D sound volume
 * and tempo) on the four audio effect collections _audioEffects0 to _audioEffects3, which this
 * part of MediaPlayerSlave shares with the rest of the class. Each public method takes the same
 * path: a Sentinel.CheckSDK gate, a range check of streamIndex against _audioStreamCount, then
 * either a broadcast to all four collections when streamIndex is -1 or a switch that picks one
 * collection for 0 to 3. Within a collection the filter is chosen by id and written only when id
 * is below that collection's Filters_Count. Any exception thrown inside the try block is caught
 * and dropped, so callers get neither a result nor an error back.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using VisioForge.MediaFramework.Classes;
using VisioForge.MediaFramework.AudioEffects;
using VisioForge.Types;
using System.Xml.Serialization;

namespace VisioForge.Controls.MediaPlayer
{
    public sealed partial class MediaPlayerSlave : IDisposable
    {
        /// <summary>
        /// Writes FFT size, pitch, quality and the separate flag to the pitch-scale settings of
        /// filter id. The VFFFTSize argument is cast straight to DCFFTSize, so the two enums are
        /// matched by underlying number, not by member name.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Audio_Effects_PitchScale(int streamIndex, int id, VFFFTSize fftSize, int pitch, byte quality, bool separate)
        {
            // A true result from Sentinel.CheckSDK(108) ends the call before any filter is
            // touched; this check sits outside the try, so an exception from it reaches the
            // caller.
            if (Sentinel.CheckSDK(108))
            {
                return;
            }
            // Everything below is wrapped so that an exception from Filters_Count, Filters_Get or
            // a setter is swallowed by the empty catch; the method then simply returns, possibly
            // after some collections or some of the four settings were already written.
            try
            {
                // Only -1 or 0 up to _audioStreamCount minus one get past this check. For example, with
                // _audioStreamCount at 2, streamIndex 2 returns here and -1 goes on.
                if ((streamIndex >= _audioStreamCount || streamIndex < 0) && streamIndex != -1)
                {
                    return;
                }

                // -1 means every collection: the four blocks below run in order 0 to 3, each with
                // its own bound check, and this branch ignores _audioStreamCount, so collections
                // past the stream count are updated too. Example: id 1 with filter counts 2, 1, 0
                // and 3 updates collections 0 and 3 only.
                if (streamIndex == -1)
                {
                    // The id bound is checked per collection because each one reports its own
                    // filter count; only the upper bound is tested here.
                    if (id < _audioEffects0.Filters_Count())
                    {
                        // Filters_Get(id) is called again for each of the four settings instead of
                        // being kept in a local, so every assignment goes through its own lookup
                        // of the same id.
                        _audioEffects0.Filters_Get(id).PitchScale_FFTSize = (DCFFTSize)fftSize;
                        _audioEffects0.Filters_Get(id).PitchScale_Pitch = pitch;
                        _audioEffects0.Filters_Get(id).PitchScale_Quality = quality;
                        _audioEffects0.Filters_Get(id).PitchScale_Separate = separate;
                    }
                    if (id < _audioEffects1.Filters_Count())
                    {
                        _audioEffects1.Filters_Get(id).PitchScale_FFTSize = (DCFFTSize)fftSize;
                        _audioEffects1.Filters_Get(id).PitchScale_Pitch = pitch;
                        _audioEffects1.Filters_Get(id).PitchScale_Quality = quality;
                        _audioEffects1.Filters_Get(id).PitchScale_Separate = separate;
                    }
                    if (id < _audioEffects2.Filters_Count())
                    {
                        _audioEffects2.Filters_Get(id).PitchScale_FFTSize = (DCFFTSize)fftSize;
                        _audioEffects2.Filters_Get(id).PitchScale_Pitch = pitch;
                        _audioEffects2.Filters_Get(id).PitchScale_Quality = quality;
                        _audioEffects2.Filters_Get(id).PitchScale_Separate = separate;
                    }
                    if (id < _audioEffects3.Filters_Count())
                    {
                        _audioEffects3.Filters_Get(id).PitchScale_FFTSize = (DCFFTSize)fftSize;
                        _audioEffects3.Filters_Get(id).PitchScale_Pitch = pitch;
                        _audioEffects3.Filters_Get(id).PitchScale_Quality = quality;
                        _audioEffects3.Filters_Get(id).PitchScale_Separate = separate;
                    }
                }
                else
                {
                    // An index that passed the range check but is above 3 matches no case, so when
                    // _audioStreamCount is larger than 4 such indexes change nothing.
                    switch (streamIndex)
                    {
                        case 0:
                            if (id < _audioEffects0.Filters_Count())
                            {
                                _audioEffects0.Filters_Get(id).PitchScale_FFTSize = (DCFFTSize)fftSize;
                                _audioEffects0.Filters_Get(id).PitchScale_Pitch = pitch;
                                _audioEffects0.Filters_Get(id).PitchScale_Quality = quality;
                                _audioEffects0.Filters_Get(id).PitchScale_Separate = separate;
                            }
                            break;
                        case 1:
                            if (id < _audioEffects1.Filters_Count())
                            {
                                _audioEffects1.Filters_Get(id).PitchScale_FFTSize = (DCFFTSize)fftSize;
                                _audioEffects1.Filters_Get(id).PitchScale_Pitch = pitch;
                                _audioEffects1.Filters_Get(id).PitchScale_Quality = quality;
                                _audioEffects1.Filters_Get(id).PitchScale_Separate = separate;
                            }
                            break;
                        case 2:
                            if (id < _audioEffects2.Filters_Count())
                            {
                                _audioEffects2.Filters_Get(id).PitchScale_FFTSize = (DCFFTSize)fftSize;
                                _audioEffects2.Filters_Get(id).PitchScale_Pitch = pitch;
                                _audioEffects2.Filters_Get(id).PitchScale_Quality = quality;
                                _audioEffects2.Filters_Get(id).PitchScale_Separate = separate;
                            }
                            break;
                        case 3:
                            if (id < _audioEffects3.Filters_Count())
                            {
                                _audioEffects3.Filters_Get(id).PitchScale_FFTSize = (DCFFTSize)fftSize;
                                _audioEffects3.Filters_Get(id).PitchScale_Pitch = pitch;
                                _audioEffects3.Filters_Get(id).PitchScale_Quality = quality;
                                _audioEffects3.Filters_Get(id).PitchScale_Separate = separate;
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
        /// Sets PitchShift_Pitch on filter id, with the same gate, range check, broadcast and
        /// per-collection bound check as the pitch-scale method but a single value per filter.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Audio_Effects_PitchShift(int streamIndex, int id, int pitch)
        {
            // A true result from Sentinel.CheckSDK(112) returns before any filter is changed.
            if (Sentinel.CheckSDK(112))
            {
                return;
            }
            try
            {
                // Example with _audioStreamCount at 1: streamIndex 0 and -1 continue, while 1 and
                // -2 return with nothing changed.
                if ((streamIndex >= _audioStreamCount || streamIndex < 0) && streamIndex != -1)
                {
                    return;
                }

                // Broadcast case: the same pitch goes to filter id in each of the four collections
                // that holds more than id filters.
                if (streamIndex == -1)
                {
                    if (id < _audioEffects0.Filters_Count())
                    {
                        _audioEffects0.Filters_Get(id).PitchShift_Pitch = pitch;
                    }
                    if (id < _audioEffects1.Filters_Count())
                    {
                        _audioEffects1.Filters_Get(id).PitchShift_Pitch = pitch;
                    }
                    if (id < _audioEffects2.Filters_Count())
                    {
                        _audioEffects2.Filters_Get(id).PitchShift_Pitch = pitch;
                    }
                    if (id < _audioEffects3.Filters_Count())
                    {
                        _audioEffects3.Filters_Get(id).PitchShift_Pitch = pitch;
                    }
                }
                else
                {
                    // Only one collection is touched here; indexes 4 and up fall through the
                    // switch without effect.
                    switch (streamIndex)
                    {
                        case 0:
                            if (id < _audioEffects0.Filters_Count())
                            {
                                _audioEffects0.Filters_Get(id).PitchShift_Pitch = pitch;
                            }
                            break;
                        case 1:
                            if (id < _audioEffects1.Filters_Count())
                            {
                                _audioEffects1.Filters_Get(id).PitchShift_Pitch = pitch;
                            }
                            break;
                        case 2:
                            if (id < _audioEffects2.Filters_Count())
                            {
                                _audioEffects2.Filters_Get(id).PitchShift_Pitch = pitch;
                            }
                            break;
                        case 3:
                            if (id < _audioEffects3.Filters_Count())
                            {
                                _audioEffects3.Filters_Get(id).PitchShift_Pitch = pitch;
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
        /// Sets the Channel byte of filter id in the chosen collection or, for streamIndex -1, in
        /// each collection whose filter count is above id.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Audio_Effects_SetCurrentChannel(int streamIndex, int id, byte channel)
        {
            // The early return happens when Sentinel.CheckSDK(116) returns false, so the channel
            // is written only when that call returns true.
            if (!Sentinel.CheckSDK(116))
            {
                return;
            }
            try
            {
                // Same acceptance rule as the other setters: -1, or 0 up to _audioStreamCount
                // minus one; with a count of 0 only -1 gets through.
                if ((streamIndex >= _audioStreamCount || streamIndex < 0) && streamIndex != -1)
                {
                    return;
                }

                // With -1 every collection is tried in turn and the channel is stored in each one
                // that has a filter at id.
                if (streamIndex == -1)
                {
                    if (id < _audioEffects0.Filters_Count())
                    {
                        _audioEffects0.Filters_Get(id).Channel = channel;
                    }
                    if (id < _audioEffects1.Filters_Count())
                    {
                        _audioEffects1.Filters_Get(id).Channel = channel;
                    }
                    if (id < _audioEffects2.Filters_Count())
                    {
                        _audioEffects2.Filters_Get(id).Channel = channel;
                    }
                    if (id < _audioEffects3.Filters_Count())
                    {
                        _audioEffects3.Filters_Get(id).Channel = channel;
                    }
                }
                else
                {
                    // The case label picks the collection by number; a valid index above 3 leaves
                    // every filter unchanged.
                    switch (streamIndex)
                    {
                        case 0:
                            if (id < _audioEffects0.Filters_Count())
                            {
                                _audioEffects0.Filters_Get(id).Channel = channel;
                            }
                            break;
                        case 1:
                            if (id < _audioEffects1.Filters_Count())
                            {
                                _audioEffects1.Filters_Get(id).Channel = channel;
                            }
                            break;
                        case 2:
                            if (id < _audioEffects2.Filters_Count())
                            {
                                _audioEffects2.Filters_Get(id).Channel = channel;
                            }
                            break;
                        case 3:
                            if (id < _audioEffects3.Filters_Count())
                            {
                                _audioEffects3.Filters_Get(id).Channel = channel;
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
        /// Sets Sound3D_Volume on filter id, either in one collection chosen by streamIndex or in
        /// all four when streamIndex is -1; the volume is passed through with no clamping in this
        /// method.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Audio_Effects_Sound3D(int streamIndex, int id, int volume)
        {
            // A true result from Sentinel.CheckSDK(120) returns before any filter is changed.
            if (Sentinel.CheckSDK(120))
            {
                return;
            }
            try
            {
                // Out-of-range indexes other than -1 return here, before any Filters_Count call is
                // made.
                if ((streamIndex >= _audioStreamCount || streamIndex < 0) && streamIndex != -1)
                {
                    return;
                }

                // Broadcast: each collection is checked on its own, so an empty collection is
                // skipped while the others are still updated.
                if (streamIndex == -1)
                {
                    if (id < _audioEffects0.Filters_Count())
                    {
                        _audioEffects0.Filters_Get(id).Sound3D_Volume = volume;
                    }
                    if (id < _audioEffects1.Filters_Count())
                    {
                        _audioEffects1.Filters_Get(id).Sound3D_Volume = volume;
                    }
                    if (id < _audioEffects2.Filters_Count())
                    {
                        _audioEffects2.Filters_Get(id).Sound3D_Volume = volume;
                    }
                    if (id < _audioEffects3.Filters_Count())
                    {
                        _audioEffects3.Filters_Get(id).Sound3D_Volume = volume;
                    }
                }
                else
                {
                    // Single-stream case; the volume reaches at most one filter.
                    switch (streamIndex)
                    {
                        case 0:
                            if (id < _audioEffects0.Filters_Count())
                            {
                                _audioEffects0.Filters_Get(id).Sound3D_Volume = volume;
                            }
                            break;
                        case 1:
                            if (id < _audioEffects1.Filters_Count())
                            {
                                _audioEffects1.Filters_Get(id).Sound3D_Volume = volume;
                            }
                            break;
                        case 2:
                            if (id < _audioEffects2.Filters_Count())
                            {
                                _audioEffects2.Filters_Get(id).Sound3D_Volume = volume;
                            }
                            break;
                        case 3:
                            if (id < _audioEffects3.Filters_Count())
                            {
                                _audioEffects3.Filters_Get(id).Sound3D_Volume = volume;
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
        /// Sets Tempo_Tempo on filter id, following the same gate, range check, broadcast and
        /// bound-check path as the other setters; the tempo value is stored as given.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Audio_Effects_Tempo(int streamIndex, int id, int tempo)
        {
            // A true result from Sentinel.CheckSDK(124) returns before any filter is changed.
            if (Sentinel.CheckSDK(124))
            {
                return;
            }
            try
            {
                // Example with _audioStreamCount at 3: streamIndex 2 continues, 3 returns, and -1
                // continues to the broadcast.
                if ((streamIndex >= _audioStreamCount || streamIndex < 0) && streamIndex != -1)
                {
                    return;
                }

                // Broadcast: filter id in every collection with more than id filters gets the same
                // tempo, whatever _audioStreamCount is.
                if (streamIndex == -1)
                {
                    if (id < _audioEffects0.Filters_Count())
                    {
                        _audioEffects0.Filters_Get(id).Tempo_Tempo = tempo;
                    }
                    if (id < _audioEffects1.Filters_Count())
                    {
                        _audioEffects1.Filters_Get(id).Tempo_Tempo = tempo;
                    }
                    if (id < _audioEffects2.Filters_Count())
                    {
                        _audioEffects2.Filters_Get(id).Tempo_Tempo = tempo;
                    }
                    if (id < _audioEffects3.Filters_Count())
                    {
                        _audioEffects3.Filters_Get(id).Tempo_Tempo = tempo;
                    }
                }
                else
                {
                    // One collection is chosen by streamIndex; indexes above 3 that passed the
                    // range check match no case.
                    switch (streamIndex)
                    {
                        case 0:
                            if (id < _audioEffects0.Filters_Count())
                            {
                                _audioEffects0.Filters_Get(id).Tempo_Tempo = tempo;
                            }
                            break;
                        case 1:
                            if (id < _audioEffects1.Filters_Count())
                            {
                                _audioEffects1.Filters_Get(id).Tempo_Tempo = tempo;
                            }
                            break;
                        case 2:
                            if (id < _audioEffects2.Filters_Count())
                            {
                                _audioEffects2.Filters_Get(id).Tempo_Tempo = tempo;
                            }
                            break;
                        // Last case; an exception from this lookup or assignment is swallowed by
                        // the catch below like all the others.
                        case 3:
                            if (id < _audioEffects3.Filters_Count())
                            {
                                _audioEffects3.Filters_Get(id).Tempo_Tempo = tempo;
                            }
                            break;
                    }
                }
            }
            catch
            {
            }
        }
    }
}
