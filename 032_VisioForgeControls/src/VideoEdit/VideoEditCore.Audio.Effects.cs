/*
 * Copies a full set of I3DL2 reverb settings onto a reverb filter that already sits in one or all
 * of the four DirectSound audio input chains of the editor. The stream index picks a single chain
 * (0 to 3), or -1 for every chain, and the id is the filter's position in that chain's Filters
 * list. A filter is changed only if its runtime type is exactly DSI3DL2Reverb; nothing is created
 * or added. Bad indexes, absent chains and non-matching filters are skipped quietly, and
 * exceptions are logged instead of thrown.
 */
using System;
using System.Collections.Concurrent;
using VisioForge.MediaFramework.DSP;
using VisioForge.MediaFramework.DSP.DirectSound;
using VisioForge.Types;

namespace VisioForge.Controls.VideoEdit
{
    public sealed partial class VideoEditCore
    {
        /// <summary>
        /// Each argument is written to the property of the same name, with roomRollOffFactor going
        /// to RoomRolloffFactor. For example, streamIndex 2 with id 1 changes only the second
        /// filter of _DSInput2, and only if it is a DSI3DL2Reverb.
        /// </summary>
        public void Audio_Effects_DS_Reverb(int streamIndex, int id, float decayHFRatio, float decayTime, float density, float diffusion, float HFReference, DSI3DL2ReverbPreset preset, int quality, int reflections, float reflectionsDelay, int reverb, float reverbDelay, int room, int roomHF, float roomRollOffFactor)
        {
            try
            {
                // Accepts 0 to _audioEffectsCount - 1, plus -1. With _audioEffectsCount at 2,
                // streamIndex 3 returns at once and -1 passes. An index that passes this check but
                // is above 3 matches none of the branches below, so nothing changes.
                if ((streamIndex >= _audioEffectsCount || streamIndex < 0) && streamIndex != -1)
                {
                    return;
                }

                // The four branches are separate ifs, not else-ifs, so -1 enters each one in turn.
                // A chain that is null or has no matching filter is skipped, and the chains after
                // it are still tried.
                if (streamIndex == -1 || streamIndex == 0)
                {
                    if (_DSInput0 != null)
                    {
                        // The Count check comes before indexing so that an id past the end is
                        // skipped. The exact GetType comparison means a subclass of DSI3DL2Reverb
                        // at that position is left untouched.
                        if (id < _DSInput0.Filters.Count && _DSInput0.Filters[id].GetType() == typeof(DSI3DL2Reverb))
                        {
                            // This cast cannot fail, because the exact type was checked on the
                            // line above.
                            var filter = (DSI3DL2Reverb)_DSInput0.Filters[id];
                            filter.DecayHFRatio = decayHFRatio;
                            filter.DecayTime = decayTime;
                            filter.Density = density;
                            filter.Diffusion = diffusion;
                            filter.HFReference = HFReference;
                            filter.Preset = preset;
                            filter.Quality = quality;
                            filter.Reflections = reflections;
                            filter.ReflectionsDelay = reflectionsDelay;
                            filter.Reverb = reverb;
                            filter.ReverbDelay = reverbDelay;
                            filter.Room = room;
                            filter.RoomHF = roomHF;
                            filter.RoomRolloffFactor = roomRollOffFactor;
                        }
                    }
                }

                // Chain 1 is handled the same way as chain 0, using _DSInput1.
                if (streamIndex == -1 || streamIndex == 1)
                {
                    if (_DSInput1 != null)
                    {
                        if (id < _DSInput1.Filters.Count && _DSInput1.Filters[id].GetType() == typeof(DSI3DL2Reverb))
                        {
                            var filter = (DSI3DL2Reverb)_DSInput1.Filters[id];
                            filter.DecayHFRatio = decayHFRatio;
                            filter.DecayTime = decayTime;
                            filter.Density = density;
                            filter.Diffusion = diffusion;
                            filter.HFReference = HFReference;
                            filter.Preset = preset;
                            filter.Quality = quality;
                            filter.Reflections = reflections;
                            filter.ReflectionsDelay = reflectionsDelay;
                            filter.Reverb = reverb;
                            filter.ReverbDelay = reverbDelay;
                            filter.Room = room;
                            filter.RoomHF = roomHF;
                            filter.RoomRolloffFactor = roomRollOffFactor;
                        }
                    }
                }

                // Chain 2 is handled the same way, using _DSInput2.
                if (streamIndex == -1 || streamIndex == 2)
                {
                    if (_DSInput2 != null)
                    {
                        if (id < _DSInput2.Filters.Count && _DSInput2.Filters[id].GetType() == typeof(DSI3DL2Reverb))
                        {
                            var filter = (DSI3DL2Reverb)_DSInput2.Filters[id];
                            filter.DecayHFRatio = decayHFRatio;
                            filter.DecayTime = decayTime;
                            filter.Density = density;
                            filter.Diffusion = diffusion;
                            filter.HFReference = HFReference;
                            filter.Preset = preset;
                            filter.Quality = quality;
                            filter.Reflections = reflections;
                            filter.ReflectionsDelay = reflectionsDelay;
                            filter.Reverb = reverb;
                            filter.ReverbDelay = reverbDelay;
                            filter.Room = room;
                            filter.RoomHF = roomHF;
                            filter.RoomRolloffFactor = roomRollOffFactor;
                        }
                    }
                }

                // Chain 3 is handled the same way, using _DSInput3.
                if (streamIndex == -1 || streamIndex == 3)
                {
                    if (_DSInput3 != null)
                    {
                        if (id < _DSInput3.Filters.Count && _DSInput3.Filters[id].GetType() == typeof(DSI3DL2Reverb))
                        {
                            var filter = (DSI3DL2Reverb)_DSInput3.Filters[id];
                            filter.DecayHFRatio = decayHFRatio;
                            filter.DecayTime = decayTime;
                            filter.Density = density;
                            filter.Diffusion = diffusion;
                            filter.HFReference = HFReference;
                            filter.Preset = preset;
                            filter.Quality = quality;
                            filter.Reflections = reflections;
                            filter.ReflectionsDelay = reflectionsDelay;
                            filter.Reverb = reverb;
                            filter.ReverbDelay = reverbDelay;
                            filter.Room = room;
                            filter.RoomHF = roomHF;
                            filter.RoomRolloffFactor = roomRollOffFactor;
                        }
                    }
                }
            }
            catch( Exception e )
            {
                // An exception thrown while updating one chain ends the whole call, so chains
                // later in the order keep their old settings. Because of the null-conditional, the
                // exception leaves no trace when no logger is set.
                _logger?.Error(e.Message, e);
            }
        }
    }
}
