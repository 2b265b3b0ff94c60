/*
 * Pushes a full set of DSI3DL2 reverb settings from the caller into an already-built reverb filter
 * on one or all of the player's four audio effect streams. The single method picks the target
 * streams from streamIndex, finds the filter by its position id in each stream's Filters list, and
 * writes only when the entry at that position is exactly of type DSI3DL2Reverb. It creates,
 * inserts and removes nothing, so the reverb must already be in the chain, and streams whose field
 * is still null are skipped. Failures are caught inside the method and handed to the logger
 * instead of reaching the caller.
 */
namespace VisioForge.Controls.MediaPlayer
{
    using System;

    using Serilog;
    using VisioForge.Tools;
    using VisioForge.MediaFramework.DSP.DirectSound;
    using VisioForge.Types;

    public partial class MediaPlayerCore : IDisposable, IMediaPlayerCore
    {
        #region DSI3DL2 Reverb

        /// <summary>
        /// Copies all fourteen parameters onto the matched filter in a fixed order and returns
        /// nothing, so the caller cannot tell whether any stream had a matching filter. A
        /// streamIndex of -1 targets streams 0 to 3 in turn. A value of 0, 1, 2 or 3 targets that
        /// one stream. Any other value, such as 4 or -2, matches no case and leaves everything
        /// unchanged. The id is a position in the stream's filter list rather than a filter
        /// identifier, so the same id can point at different effects on different streams.
        /// </summary>
        public void Audio_Effects_DS_Reverb(int streamIndex, int id, float decayHFRatio, float decayTime, float density, float diffusion, float HFReference, DSI3DL2ReverbPreset preset, int quality, int reflections, float reflectionsDelay, int reverb, float reverbDelay, int room, int roomHF, float roomRollOffFactor)
        {
            // Every path runs inside this try. If any step throws, the remaining assignments and
            // streams are abandoned and the exception goes only to the logger below. Properties
            // written before the throw keep their new values, because nothing is rolled back.
            try
            {
                // -1 is the broadcast case. For example, take id 1 with these streams: stream 0
                // holds three filters and its second is a reverb, stream 1 is null, stream 2 holds
                // one filter, and stream 3 has some other effect at position 1. Only stream 0 is
                // updated. Stream 1 is skipped as null, 1 < 1 fails for stream 2, and the type
                // check fails for stream 3.
                if (streamIndex == -1)
                {
                    // A null stream field means that stream has no effect chain. It is skipped
                    // without error and the next stream is still tried.
                    if (this.audioEffectsStream0 != null)
                    {
                        // The field is read once into a local, so the checks and all fourteen
                        // writes below act on the same object.
                        var filter = this.audioEffectsStream0;
                        // Guards the upper end of the list, so an id past the last filter is
                        // ignored rather than indexed, for example 3 in a three-filter chain
                        // (positions 0 to 2).
                        if (id < filter.Filters.Count)
                        {
                            // This is an exact type comparison, so an object of a class derived
                            // from DSI3DL2Reverb would not match, unlike an is check. Each
                            // following line re-reads Filters[id] and casts it before setting one
                            // property. All fourteen settings are written every time, with no
                            // comparison against the current values.
                            if (filter.Filters[id].GetType() == typeof(VisioForge.MediaFramework.DSP.DirectSound.DSI3DL2Reverb))
                            {
                                ((VisioForge.MediaFramework.DSP.DirectSound.DSI3DL2Reverb)filter.Filters[id]).DecayHFRatio = decayHFRatio;
                                ((VisioForge.MediaFramework.DSP.DirectSound.DSI3DL2Reverb)filter.Filters[id]).DecayTime = decayTime;
                                ((VisioForge.MediaFramework.DSP.DirectSound.DSI3DL2Reverb)filter.Filters[id]).Density = density;
                                ((VisioForge.MediaFramework.DSP.DirectSound.DSI3DL2Reverb)filter.Filters[id]).Diffusion = diffusion;
                                ((VisioForge.MediaFramework.DSP.DirectSound.DSI3DL2Reverb)filter.Filters[id]).HFReference = HFReference;
                                ((VisioForge.MediaFramework.DSP.DirectSound.DSI3DL2Reverb)filter.Filters[id]).Preset = preset;
                                ((VisioForge.MediaFramework.DSP.DirectSound.DSI3DL2Reverb)filter.Filters[id]).Quality = quality;
                                ((VisioForge.MediaFramework.DSP.DirectSound.DSI3DL2Reverb)filter.Filters[id]).Reflections = reflections;
                                ((VisioForge.MediaFramework.DSP.DirectSound.DSI3DL2Reverb)filter.Filters[id]).ReflectionsDelay = reflectionsDelay;
                                ((VisioForge.MediaFramework.DSP.DirectSound.DSI3DL2Reverb)filter.Filters[id]).Reverb = reverb;
                                ((VisioForge.MediaFramework.DSP.DirectSound.DSI3DL2Reverb)filter.Filters[id]).ReverbDelay = reverbDelay;
                                ((VisioForge.MediaFramework.DSP.DirectSound.DSI3DL2Reverb)filter.Filters[id]).Room = room;
                                ((VisioForge.MediaFramework.DSP.DirectSound.DSI3DL2Reverb)filter.Filters[id]).RoomHF = roomHF;
                                ((VisioForge.MediaFramework.DSP.DirectSound.DSI3DL2Reverb)filter.Filters[id]).RoomRolloffFactor = roomRollOffFactor;
                            }
                        }
                    }

                    // Stream 1 gets the same checks and the same values as stream 0. The four
                    // blocks are independent, so a skip on one stream does not stop the later
                    // ones.
                    if (this.audioEffectsStream1 != null)
                    {
                        var filter = this.audioEffectsStream1;
                        // The bound is checked against stream 1's own list, whose Count can differ
                        // from stream 0's.
                        if (id < filter.Filters.Count)
                        {
                            // The same exact-type test applies here. The reverb may sit at
                            // position id on some streams and not on others, and only the streams
                            // where it does are changed.
                            if (filter.Filters[id].GetType() == typeof(VisioForge.MediaFramework.DSP.DirectSound.DSI3DL2Reverb))
                            {
                                ((VisioForge.MediaFramework.DSP.DirectSound.DSI3DL2Reverb)filter.Filters[id]).DecayHFRatio = decayHFRatio;
                                ((VisioForge.MediaFramework.DSP.DirectSound.DSI3DL2Reverb)filter.Filters[id]).DecayTime = decayTime;
                                ((VisioForge.MediaFramework.DSP.DirectSound.DSI3DL2Reverb)filter.Filters[id]).Density = density;
                                ((VisioForge.MediaFramework.DSP.DirectSound.DSI3DL2Reverb)filter.Filters[id]).Diffusion = diffusion;
                                ((VisioForge.MediaFramework.DSP.DirectSound.DSI3DL2Reverb)filter.Filters[id]).HFReference = HFReference;
                                ((VisioForge.MediaFramework.DSP.DirectSound.DSI3DL2Reverb)filter.Filters[id]).Preset = preset;
                                ((VisioForge.MediaFramework.DSP.DirectSound.DSI3DL2Reverb)filter.Filters[id]).Quality = quality;
                                ((VisioForge.MediaFramework.DSP.DirectSound.DSI3DL2Reverb)filter.Filters[id]).Reflections = reflections;
                                ((VisioForge.MediaFramework.DSP.DirectSound.DSI3DL2Reverb)filter.Filters[id]).ReflectionsDelay = reflectionsDelay;
                                ((VisioForge.MediaFramework.DSP.DirectSound.DSI3DL2Reverb)filter.Filters[id]).Reverb = reverb;
                                ((VisioForge.MediaFramework.DSP.DirectSound.DSI3DL2Reverb)filter.Filters[id]).ReverbDelay = reverbDelay;
                                ((VisioForge.MediaFramework.DSP.DirectSound.DSI3DL2Reverb)filter.Filters[id]).Room = room;
                                ((VisioForge.MediaFramework.DSP.DirectSound.DSI3DL2Reverb)filter.Filters[id]).RoomHF = roomHF;
                                ((VisioForge.MediaFramework.DSP.DirectSound.DSI3DL2Reverb)filter.Filters[id]).RoomRolloffFactor = roomRollOffFactor;
                            }
                        }
                    }

                    // Stream 2 is handled identically, using its own null, bound and type checks.
                    if (this.audioEffectsStream2 != null)
                    {
                        var filter = this.audioEffectsStream2;
                        // Stream 2's chain length decides whether id is in range here,
                        // independently of the earlier streams.
                        if (id < filter.Filters.Count)
                        {
                            // If this entry is some other effect, it is left untouched and control
                            // moves on to stream 3.
                            if (filter.Filters[id].GetType() == typeof(VisioForge.MediaFramework.DSP.DirectSound.DSI3DL2Reverb))
                            {
                                ((VisioForge.MediaFramework.DSP.DirectSound.DSI3DL2Reverb)filter.Filters[id]).DecayHFRatio = decayHFRatio;
                                ((VisioForge.MediaFramework.DSP.DirectSound.DSI3DL2Reverb)filter.Filters[id]).DecayTime = decayTime;
                                ((VisioForge.MediaFramework.DSP.DirectSound.DSI3DL2Reverb)filter.Filters[id]).Density = density;
                                ((VisioForge.MediaFramework.DSP.DirectSound.DSI3DL2Reverb)filter.Filters[id]).Diffusion = diffusion;
                                ((VisioForge.MediaFramework.DSP.DirectSound.DSI3DL2Reverb)filter.Filters[id]).HFReference = HFReference;
                                ((VisioForge.MediaFramework.DSP.DirectSound.DSI3DL2Reverb)filter.Filters[id]).Preset = preset;
                                ((VisioForge.MediaFramework.DSP.DirectSound.DSI3DL2Reverb)filter.Filters[id]).Quality = quality;
                                ((VisioForge.MediaFramework.DSP.DirectSound.DSI3DL2Reverb)filter.Filters[id]).Reflections = reflections;
                                ((VisioForge.MediaFramework.DSP.DirectSound.DSI3DL2Reverb)filter.Filters[id]).ReflectionsDelay = reflectionsDelay;
                                ((VisioForge.MediaFramework.DSP.DirectSound.DSI3DL2Reverb)filter.Filters[id]).Reverb = reverb;
                                ((VisioForge.MediaFramework.DSP.DirectSound.DSI3DL2Reverb)filter.Filters[id]).ReverbDelay = reverbDelay;
                                ((VisioForge.MediaFramework.DSP.DirectSound.DSI3DL2Reverb)filter.Filters[id]).Room = room;
                                ((VisioForge.MediaFramework.DSP.DirectSound.DSI3DL2Reverb)filter.Filters[id]).RoomHF = roomHF;
                                ((VisioForge.MediaFramework.DSP.DirectSound.DSI3DL2Reverb)filter.Filters[id]).RoomRolloffFactor = roomRollOffFactor;
                            }
                        }
                    }

                    // Stream 3 is the last field the broadcast visits. Only these four fields are
                    // ever considered.
                    if (this.audioEffectsStream3 != null)
                    {
                        var filter = this.audioEffectsStream3;
                        // If stream 3's list is shorter than id + 1, no write happens for this
                        // stream.
                        if (id < filter.Filters.Count)
                        {
                            // Once this block finishes, the broadcast has applied the same
                            // settings to every qualifying stream.
                            if (filter.Filters[id].GetType() == typeof(VisioForge.MediaFramework.DSP.DirectSound.DSI3DL2Reverb))
                            {
                                ((VisioForge.MediaFramework.DSP.DirectSound.DSI3DL2Reverb)filter.Filters[id]).DecayHFRatio = decayHFRatio;
                                ((VisioForge.MediaFramework.DSP.DirectSound.DSI3DL2Reverb)filter.Filters[id]).DecayTime = decayTime;
                                ((VisioForge.MediaFramework.DSP.DirectSound.DSI3DL2Reverb)filter.Filters[id]).Density = density;
                                ((VisioForge.MediaFramework.DSP.DirectSound.DSI3DL2Reverb)filter.Filters[id]).Diffusion = diffusion;
                                ((VisioForge.MediaFramework.DSP.DirectSound.DSI3DL2Reverb)filter.Filters[id]).HFReference = HFReference;
                                ((VisioForge.MediaFramework.DSP.DirectSound.DSI3DL2Reverb)filter.Filters[id]).Preset = preset;
                                ((VisioForge.MediaFramework.DSP.DirectSound.DSI3DL2Reverb)filter.Filters[id]).Quality = quality;
                                ((VisioForge.MediaFramework.DSP.DirectSound.DSI3DL2Reverb)filter.Filters[id]).Reflections = reflections;
                                ((VisioForge.MediaFramework.DSP.DirectSound.DSI3DL2Reverb)filter.Filters[id]).ReflectionsDelay = reflectionsDelay;
                                ((VisioForge.MediaFramework.DSP.DirectSound.DSI3DL2Reverb)filter.Filters[id]).Reverb = reverb;
                                ((VisioForge.MediaFramework.DSP.DirectSound.DSI3DL2Reverb)filter.Filters[id]).ReverbDelay = reverbDelay;
                                ((VisioForge.MediaFramework.DSP.DirectSound.DSI3DL2Reverb)filter.Filters[id]).Room = room;
                                ((VisioForge.MediaFramework.DSP.DirectSound.DSI3DL2Reverb)filter.Filters[id]).RoomHF = roomHF;
                                ((VisioForge.MediaFramework.DSP.DirectSound.DSI3DL2Reverb)filter.Filters[id]).RoomRolloffFactor = roomRollOffFactor;
                            }
                        }
                    }

                    // Returning here keeps the broadcast path out of the switch below, and the
                    // switch has no case for -1 anyway.
                    return;
                }

                // This is the single-stream path. Each case repeats the broadcast block for one
                // field, with the bound check and type check merged into one condition.
                switch (streamIndex)
                {
                    // Index 0 selects the first effect stream only.
                    case 0:
                        // A null field makes the call a silent no-op for this index.
                        if (this.audioEffectsStream0 != null)
                        {
                            var filter = this.audioEffectsStream0;
                            // The && operator short-circuits, so Filters[id] is read only after id
                            // < Count holds. This keeps the same order of checks as the nested ifs
                            // in the broadcast path.
                            if (id < filter.Filters.Count && filter.Filters[id].GetType() == typeof(VisioForge.MediaFramework.DSP.DirectSound.DSI3DL2Reverb))
                            {
                                ((VisioForge.MediaFramework.DSP.DirectSound.DSI3DL2Reverb)filter.Filters[id]).DecayHFRatio = decayHFRatio;
                                ((VisioForge.MediaFramework.DSP.DirectSound.DSI3DL2Reverb)filter.Filters[id]).DecayTime = decayTime;
                                ((VisioForge.MediaFramework.DSP.DirectSound.DSI3DL2Reverb)filter.Filters[id]).Density = density;
                                ((VisioForge.MediaFramework.DSP.DirectSound.DSI3DL2Reverb)filter.Filters[id]).Diffusion = diffusion;
                                ((VisioForge.MediaFramework.DSP.DirectSound.DSI3DL2Reverb)filter.Filters[id]).HFReference = HFReference;
                                ((VisioForge.MediaFramework.DSP.DirectSound.DSI3DL2Reverb)filter.Filters[id]).Preset = preset;
                                ((VisioForge.MediaFramework.DSP.DirectSound.DSI3DL2Reverb)filter.Filters[id]).Quality = quality;
                                ((VisioForge.MediaFramework.DSP.DirectSound.DSI3DL2Reverb)filter.Filters[id]).Reflections = reflections;
                                ((VisioForge.MediaFramework.DSP.DirectSound.DSI3DL2Reverb)filter.Filters[id]).ReflectionsDelay = reflectionsDelay;
                                ((VisioForge.MediaFramework.DSP.DirectSound.DSI3DL2Reverb)filter.Filters[id]).Reverb = reverb;
                                ((VisioForge.MediaFramework.DSP.DirectSound.DSI3DL2Reverb)filter.Filters[id]).ReverbDelay = reverbDelay;
                                ((VisioForge.MediaFramework.DSP.DirectSound.DSI3DL2Reverb)filter.Filters[id]).Room = room;
                                ((VisioForge.MediaFramework.DSP.DirectSound.DSI3DL2Reverb)filter.Filters[id]).RoomHF = roomHF;
                                ((VisioForge.MediaFramework.DSP.DirectSound.DSI3DL2Reverb)filter.Filters[id]).RoomRolloffFactor = roomRollOffFactor;
                            }
                        }

                        // The break ends the switch after one stream, so a single-stream call
                        // never touches the other three.
                        break;
                    // Index 1 selects the second effect stream only.
                    case 1:
                        if (this.audioEffectsStream1 != null)
                        {
                            var filter = this.audioEffectsStream1;
                            // The same combined condition is checked against stream 1's own list
                            // and entry type.
                            if (id < filter.Filters.Count && filter.Filters[id].GetType() == typeof(VisioForge.MediaFramework.DSP.DirectSound.DSI3DL2Reverb))
                            {
                                ((VisioForge.MediaFramework.DSP.DirectSound.DSI3DL2Reverb)filter.Filters[id]).DecayHFRatio = decayHFRatio;
                                ((VisioForge.MediaFramework.DSP.DirectSound.DSI3DL2Reverb)filter.Filters[id]).DecayTime = decayTime;
                                ((VisioForge.MediaFramework.DSP.DirectSound.DSI3DL2Reverb)filter.Filters[id]).Density = density;
                                ((VisioForge.MediaFramework.DSP.DirectSound.DSI3DL2Reverb)filter.Filters[id]).Diffusion = diffusion;
                                ((VisioForge.MediaFramework.DSP.DirectSound.DSI3DL2Reverb)filter.Filters[id]).HFReference = HFReference;
                                ((VisioForge.MediaFramework.DSP.DirectSound.DSI3DL2Reverb)filter.Filters[id]).Preset = preset;
                                ((VisioForge.MediaFramework.DSP.DirectSound.DSI3DL2Reverb)filter.Filters[id]).Quality = quality;
                                ((VisioForge.MediaFramework.DSP.DirectSound.DSI3DL2Reverb)filter.Filters[id]).Reflections = reflections;
                                ((VisioForge.MediaFramework.DSP.DirectSound.DSI3DL2Reverb)filter.Filters[id]).ReflectionsDelay = reflectionsDelay;
                                ((VisioForge.MediaFramework.DSP.DirectSound.DSI3DL2Reverb)filter.Filters[id]).Reverb = reverb;
                                ((VisioForge.MediaFramework.DSP.DirectSound.DSI3DL2Reverb)filter.Filters[id]).ReverbDelay = reverbDelay;
                                ((VisioForge.MediaFramework.DSP.DirectSound.DSI3DL2Reverb)filter.Filters[id]).Room = room;
                                ((VisioForge.MediaFramework.DSP.DirectSound.DSI3DL2Reverb)filter.Filters[id]).RoomHF = roomHF;
                                ((VisioForge.MediaFramework.DSP.DirectSound.DSI3DL2Reverb)filter.Filters[id]).RoomRolloffFactor = roomRollOffFactor;
                            }
                        }

                        // Any streams not named by the index keep whatever reverb settings they
                        // had before.
                        break;
                    // Index 2 selects the third effect stream only.
                    case 2:
                        if (this.audioEffectsStream2 != null)
                        {
                            var filter = this.audioEffectsStream2;
                            // If id is out of range or the entry is not exactly a DSI3DL2Reverb,
                            // the case ends without changes.
                            if (id < filter.Filters.Count && filter.Filters[id].GetType() == typeof(VisioForge.MediaFramework.DSP.DirectSound.DSI3DL2Reverb))
                            {
                                ((VisioForge.MediaFramework.DSP.DirectSound.DSI3DL2Reverb)filter.Filters[id]).DecayHFRatio = decayHFRatio;
                                ((VisioForge.MediaFramework.DSP.DirectSound.DSI3DL2Reverb)filter.Filters[id]).DecayTime = decayTime;
                                ((VisioForge.MediaFramework.DSP.DirectSound.DSI3DL2Reverb)filter.Filters[id]).Density = density;
                                ((VisioForge.MediaFramework.DSP.DirectSound.DSI3DL2Reverb)filter.Filters[id]).Diffusion = diffusion;
                                ((VisioForge.MediaFramework.DSP.DirectSound.DSI3DL2Reverb)filter.Filters[id]).HFReference = HFReference;
                                ((VisioForge.MediaFramework.DSP.DirectSound.DSI3DL2Reverb)filter.Filters[id]).Preset = preset;
                                ((VisioForge.MediaFramework.DSP.DirectSound.DSI3DL2Reverb)filter.Filters[id]).Quality = quality;
                                ((VisioForge.MediaFramework.DSP.DirectSound.DSI3DL2Reverb)filter.Filters[id]).Reflections = reflections;
                                ((VisioForge.MediaFramework.DSP.DirectSound.DSI3DL2Reverb)filter.Filters[id]).ReflectionsDelay = reflectionsDelay;
                                ((VisioForge.MediaFramework.DSP.DirectSound.DSI3DL2Reverb)filter.Filters[id]).Reverb = reverb;
                                ((VisioForge.MediaFramework.DSP.DirectSound.DSI3DL2Reverb)filter.Filters[id]).ReverbDelay = reverbDelay;
                                ((VisioForge.MediaFramework.DSP.DirectSound.DSI3DL2Reverb)filter.Filters[id]).Room = room;
                                ((VisioForge.MediaFramework.DSP.DirectSound.DSI3DL2Reverb)filter.Filters[id]).RoomHF = roomHF;
                                ((VisioForge.MediaFramework.DSP.DirectSound.DSI3DL2Reverb)filter.Filters[id]).RoomRolloffFactor = roomRollOffFactor;
                            }
                        }

                        // Leaving here means streams 0, 1 and 3 were not inspected at all.
                        break;
                    // Index 3 selects the fourth effect stream only.
                    case 3:
                        if (this.audioEffectsStream3 != null)
                        {
                            var filter = this.audioEffectsStream3;
                            // As in the other cases, nothing is created here when no matching
                            // reverb sits at position id.
                            if (id < filter.Filters.Count && filter.Filters[id].GetType() == typeof(VisioForge.MediaFramework.DSP.DirectSound.DSI3DL2Reverb))
                            {
                                ((VisioForge.MediaFramework.DSP.DirectSound.DSI3DL2Reverb)filter.Filters[id]).DecayHFRatio = decayHFRatio;
                                ((VisioForge.MediaFramework.DSP.DirectSound.DSI3DL2Reverb)filter.Filters[id]).DecayTime = decayTime;
                                ((VisioForge.MediaFramework.DSP.DirectSound.DSI3DL2Reverb)filter.Filters[id]).Density = density;
                                ((VisioForge.MediaFramework.DSP.DirectSound.DSI3DL2Reverb)filter.Filters[id]).Diffusion = diffusion;
                                ((VisioForge.MediaFramework.DSP.DirectSound.DSI3DL2Reverb)filter.Filters[id]).HFReference = HFReference;
                                ((VisioForge.MediaFramework.DSP.DirectSound.DSI3DL2Reverb)filter.Filters[id]).Preset = preset;
                                ((VisioForge.MediaFramework.DSP.DirectSound.DSI3DL2Reverb)filter.Filters[id]).Quality = quality;
                                ((VisioForge.MediaFramework.DSP.DirectSound.DSI3DL2Reverb)filter.Filters[id]).Reflections = reflections;
                                ((VisioForge.MediaFramework.DSP.DirectSound.DSI3DL2Reverb)filter.Filters[id]).ReflectionsDelay = reflectionsDelay;
                                ((VisioForge.MediaFramework.DSP.DirectSound.DSI3DL2Reverb)filter.Filters[id]).Reverb = reverb;
                                ((VisioForge.MediaFramework.DSP.DirectSound.DSI3DL2Reverb)filter.Filters[id]).ReverbDelay = reverbDelay;
                                ((VisioForge.MediaFramework.DSP.DirectSound.DSI3DL2Reverb)filter.Filters[id]).Room = room;
                                ((VisioForge.MediaFramework.DSP.DirectSound.DSI3DL2Reverb)filter.Filters[id]).RoomHF = roomHF;
                                ((VisioForge.MediaFramework.DSP.DirectSound.DSI3DL2Reverb)filter.Filters[id]).RoomRolloffFactor = roomRollOffFactor;
                            }
                        }

                        // After this break, control reaches the end of the method with no return
                        // value and no indication of what was updated.
                        break;
                }
            }
            catch (Exception ex)
            {
                // The Logger member is read once into a local, so the null check and the call use
                // the same value.
                var log = this.Logger;
                // If no logger is set, the ?. operator skips the call and the exception is
                // discarded without a trace. The message text is passed first and the exception
                // object second. Nothing is rethrown, so a failed call returns to the caller in
                // the same way as a successful one.
                log?.Error(ex.Message, ex);
            }
        }
        #endregion

    }
}
