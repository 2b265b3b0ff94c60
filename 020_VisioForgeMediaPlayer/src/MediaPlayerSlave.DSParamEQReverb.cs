/*
 * Pushes DirectSound parametric-equalizer and reverb settings into effect filters that already sit
 * in the player's per-stream audio effect chains. A stream index from 0 to 3 picks one of the four
 * chains, dsAudioEffects1 to dsAudioEffects4, and only when it is below FAudioStreamsCount. An
 * index of -1 writes to the same filter index in all four chains. In each chain the filter at
 * index id is updated only if id is below that chain's Filters_Count, so no filter is ever added
 * and the filter must be placed in the chain before these calls. Both methods share this routing
 * and swallow any exception.
 */
using System;
using VisioForge.MediaFramework.Classes;
using VisioForge.Types;
using VisioForge.MediaFramework.AudioEffects;

namespace VisioForge.MediaPlayer
{
    /// <summary>
    /// Media player slave
    /// </summary>
    public sealed partial class MediaPlayerSlave : IDisposable
    {
        /// <summary>
        /// Creates or modifies Parametric Equalizer filter.
        /// </summary>
        /// <param name="streamIndex">Audio stream index (-1 to audio all streams).</param>
        /// <param name="id">Audio filter index.</param>
        /// <param name="bandwidth">Bandwidth of the equalizer effect (must be equal or bigger than 0).</param>
        /// <param name="center">Frequency center setting (must be equal or bigger than 0).</param>
        /// <param name="gain">Gain setting (must be equal or bigger than 0).</param>
        /// <remarks>For DirectSound output only.</remarks>
        public void Audio_Effects_DS_ParamEQ(int streamIndex, int id, float bandwidth, float center, float gain)
        {
            // The whole body runs inside a try with an empty catch. A failure partway through
            // leaves the settings already written in place, and the caller gets no result or
            // error. No range check is made on bandwidth, center or gain here; they reach the
            // filter exactly as given.
            try
            {
                // This targets a single stream. -1 also passes this test whenever
                // FAudioStreamsCount is zero or more, but the switch has no case for it, so
                // control falls through to the -1 block below. Example: with FAudioStreamsCount =
                // 2, streamIndex 1 reaches case 1, while streamIndex 2 fails this test and changes
                // nothing.
                if (streamIndex < FAudioStreamsCount)
                {
                    // Each stream index maps to its own effect chain. An index of 4 or more that
                    // is still below FAudioStreamsCount matches no case and changes nothing.
                    switch (streamIndex)
                    {
                        // Stream 0 uses the first chain, dsAudioEffects1.
                        case 0:
                            // This guards the lookup. With 3 filters in the chain, id 0 to 2 are
                            // written and id 3 is ignored. A negative id passes this test, so its
                            // outcome rests on Filters_Get, and any exception raised is swallowed
                            // by the catch.
                            if (id < dsAudioEffects1.Filters_Count())
                            {
                                ((VFDSPFilter) dsAudioEffects1.Filters_Get(id)).DS_ParamEQ_Bandwidth = bandwidth;
                                // Filters_Get is called afresh for every property, so each write
                                // goes to whatever the chain returns for id at that moment.
                                dsAudioEffects1.Filters_Get(id).DS_ParamEQ_Center = center;
                                dsAudioEffects1.Filters_Get(id).DS_ParamEQ_Gain = gain;
                            }

                            break;
                        // Stream 1 uses the second chain, dsAudioEffects2, under the same id guard
                        // as stream 0.
                        case 1:
                            if (id < dsAudioEffects2.Filters_Count())
                            {
                                ((VFDSPFilter) dsAudioEffects2.Filters_Get(id)).DS_ParamEQ_Bandwidth = bandwidth;
                                dsAudioEffects2.Filters_Get(id).DS_ParamEQ_Center = center;
                                ((VFDSPFilter) dsAudioEffects2.Filters_Get(id)).DS_ParamEQ_Gain = gain;
                            }

                            break;
                        // Stream 2 uses the third chain, dsAudioEffects3, under the same id guard.
                        case 2:
                            if (id < dsAudioEffects3.Filters_Count())
                            {
                                ((VFDSPFilter) dsAudioEffects3.Filters_Get(id)).DS_ParamEQ_Bandwidth = bandwidth;
                                ((VFDSPFilter) dsAudioEffects3.Filters_Get(id)).DS_ParamEQ_Center = center;
                                ((VFDSPFilter) dsAudioEffects3.Filters_Get(id)).DS_ParamEQ_Gain = gain;
                            }

                            break;
                        // Stream 3 uses dsAudioEffects4, the last chain; no chain exists here for
                        // a fifth stream.
                        case 3:
                            if (id < dsAudioEffects4.Filters_Count())
                            {
                                ((VFDSPFilter) dsAudioEffects4.Filters_Get(id)).DS_ParamEQ_Bandwidth = bandwidth;
                                dsAudioEffects4.Filters_Get(id).DS_ParamEQ_Center = center;
                                dsAudioEffects4.Filters_Get(id).DS_ParamEQ_Gain = gain;
                            }

                            break;
                    }
                }

                // -1 means all streams. Each of the four chains is updated on its own, and
                // FAudioStreamsCount is not consulted. A chain belonging to a stream the current
                // media lacks is still written if it holds a filter at id.
                if (streamIndex == -1)
                {
                    // Each chain has its own count check, so chains shorter than id are skipped
                    // while the others are still updated. Example: id = 1, dsAudioEffects1 holds 2
                    // filters and dsAudioEffects3 holds 1. Chain 1 is changed and chain 3 is left
                    // alone.
                    if (id < dsAudioEffects1.Filters_Count())
                    {
                        ((VFDSPFilter) dsAudioEffects1.Filters_Get(id)).DS_ParamEQ_Bandwidth = bandwidth;
                        ((VFDSPFilter) dsAudioEffects1.Filters_Get(id)).DS_ParamEQ_Center = center;
                        dsAudioEffects1.Filters_Get(id).DS_ParamEQ_Gain = gain;
                    }

                    // Second chain, updated under the same id guard regardless of how the first
                    // chain fared.
                    if (id < dsAudioEffects2.Filters_Count())
                    {
                        dsAudioEffects2.Filters_Get(id).DS_ParamEQ_Bandwidth = bandwidth;
                        ((VFDSPFilter) dsAudioEffects2.Filters_Get(id)).DS_ParamEQ_Center = center;
                        dsAudioEffects2.Filters_Get(id).DS_ParamEQ_Gain = gain;
                    }

                    if (id < dsAudioEffects3.Filters_Count())
                    {
                        ((VFDSPFilter) dsAudioEffects3.Filters_Get(id)).DS_ParamEQ_Bandwidth = bandwidth;
                        ((VFDSPFilter) dsAudioEffects3.Filters_Get(id)).DS_ParamEQ_Center = center;
                        ((VFDSPFilter) dsAudioEffects3.Filters_Get(id)).DS_ParamEQ_Gain = gain;
                    }

                    // This is the last chain. If a write here throws, chains 1 to 3 keep the
                    // values already written to them.
                    if (id < dsAudioEffects4.Filters_Count())
                    {
                        dsAudioEffects4.Filters_Get(id).DS_ParamEQ_Bandwidth = bandwidth;
                        ((VFDSPFilter) dsAudioEffects4.Filters_Get(id)).DS_ParamEQ_Center = center;
                        ((VFDSPFilter) dsAudioEffects4.Filters_Get(id)).DS_ParamEQ_Gain = gain;
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Creates or modifies Reverb filter.
        /// </summary>
        /// <param name="streamIndex">Audio stream index (-1 to audio all streams).</param>
        /// <param name="id">Audio filter index.</param>
        /// <param name="decayHFRatio">DecayHFRatio setting (must be equal or bigger than 0).</param>
        /// <param name="decayTime">DecayTime setting (must be equal or bigger than 0).</param>
        /// <param name="density">Density setting (must be equal or bigger than 0).</param>
        /// <param name="diffusion">Diffusion setting (must be equal or bigger than 0).</param>
        /// <param name="HFReference">HFReference setting (must be equal or bigger than 0).</param>
        /// <param name="preset">Preset setting.</param>
        /// <param name="reverbStream">Reverb stream.</param>
        /// <param name="quality">Quality setting.</param>
        /// <param name="reflections">Reflections setting (must be equal or bigger than 0).</param>
        /// <param name="reflectionsDelay">ReflectionsDelay setting (must be equal or bigger than 0).</param>
        /// <param name="reverb">Reverb setting (must be equal or bigger than 0).</param>
        /// <param name="reverbDelay">ReverbDelay setting (must be equal or bigger than 0).</param>
        /// <param name="room">Room setting (must be equal or bigger than 0).</param>
        /// <param name="roomHF">RoomHF setting (must be equal or bigger than 0).</param>
        /// <param name="roomRollOffFactor">RoomRollOffFactor setting (must be equal or bigger than 0).</param>
        /// <remarks>For DirectSound output only.</remarks>
        public void Audio_Effects_DS_Reverb(int streamIndex, int id, float decayHFRatio, float decayTime,
            float density, float diffusion, float HFReference, string preset, int reverbStream, int quality,
            int reflections, float reflectionsDelay, int reverb, float reverbDelay, int room, int roomHF,
            float roomRollOffFactor)
        {
            // This uses the same routing as Audio_Effects_DS_ParamEQ but writes fourteen reverb
            // properties to the chosen filter instead of three. The numeric values and preset are
            // passed to the filter without any validation here. Any exception is swallowed by the
            // empty catch at the end, so the method never reports failure.
            try
            {
                // On the single-stream path, streamIndex must be below FAudioStreamsCount and must
                // also match one of the cases 0 to 3 for anything to happen.
                if (streamIndex < FAudioStreamsCount)
                {
                    switch (streamIndex)
                    {
                        case 0:
                            // The filter index must be below the first chain's Filters_Count. A
                            // negative id is not rejected by this test.
                            if (id < dsAudioEffects1.Filters_Count())
                            {
                                ((VFDSPFilter) dsAudioEffects1.Filters_Get(id)).DS_Reverb_DecayHFRatio = decayHFRatio;
                                // The fourteen writes follow one fixed order, and each one fetches
                                // the filter again by id. If one throws, the catch skips the rest,
                                // so the filter is left with a mix of new and old reverb settings.
                                dsAudioEffects1.Filters_Get(id).DS_Reverb_DecayTime = decayTime;
                                dsAudioEffects1.Filters_Get(id).DS_Reverb_Density = density;
                                dsAudioEffects1.Filters_Get(id).DS_Reverb_Diffusion = diffusion;
                                dsAudioEffects1.Filters_Get(id).DS_Reverb_HFReference = HFReference;
                                // preset is a string handed over as is; this method does not check
                                // it against any list, and null is not filtered out here.
                                dsAudioEffects1.Filters_Get(id).DS_Reverb_Preset = preset;
                                dsAudioEffects1.Filters_Get(id).DS_Reverb_Quality = quality;
                                dsAudioEffects1.Filters_Get(id).DS_Reverb_Reflections = reflections;
                                dsAudioEffects1.Filters_Get(id).DS_Reverb_ReflectionsDelay = reflectionsDelay;
                                ((VFDSPFilter) dsAudioEffects1.Filters_Get(id)).DS_Reverb_Reverb = reverb;
                                dsAudioEffects1.Filters_Get(id).DS_Reverb_ReverbDelay = reverbDelay;
                                dsAudioEffects1.Filters_Get(id).DS_Reverb_Room = room;
                                dsAudioEffects1.Filters_Get(id).DS_Reverb_RoomHF = roomHF;
                                dsAudioEffects1.Filters_Get(id).DS_Reverb_RoomRolloffFactor = roomRollOffFactor;
                            }

                            break;
                        case 1:
                            // Stream 1: the same fourteen writes go to dsAudioEffects2, guarded by
                            // its own filter count.
                            if (id < dsAudioEffects2.Filters_Count())
                            {
                                dsAudioEffects2.Filters_Get(id).DS_Reverb_DecayHFRatio = decayHFRatio;
                                dsAudioEffects2.Filters_Get(id).DS_Reverb_DecayTime = decayTime;
                                dsAudioEffects2.Filters_Get(id).DS_Reverb_Density = density;
                                dsAudioEffects2.Filters_Get(id).DS_Reverb_Diffusion = diffusion;
                                dsAudioEffects2.Filters_Get(id).DS_Reverb_HFReference = HFReference;
                                dsAudioEffects2.Filters_Get(id).DS_Reverb_Preset = preset;
                                dsAudioEffects2.Filters_Get(id).DS_Reverb_Quality = quality;
                                dsAudioEffects2.Filters_Get(id).DS_Reverb_Reflections = reflections;
                                dsAudioEffects2.Filters_Get(id).DS_Reverb_ReflectionsDelay = reflectionsDelay;
                                dsAudioEffects2.Filters_Get(id).DS_Reverb_Reverb = reverb;
                                dsAudioEffects2.Filters_Get(id).DS_Reverb_ReverbDelay = reverbDelay;
                                dsAudioEffects2.Filters_Get(id).DS_Reverb_Room = room;
                                dsAudioEffects2.Filters_Get(id).DS_Reverb_RoomHF = roomHF;
                                dsAudioEffects2.Filters_Get(id).DS_Reverb_RoomRolloffFactor = roomRollOffFactor;
                            }

                            break;
                        case 2:
                            // Stream 2: the same writes go to dsAudioEffects3.
                            if (id < dsAudioEffects3.Filters_Count())
                            {
                                ((VFDSPFilter) dsAudioEffects3.Filters_Get(id)).DS_Reverb_DecayHFRatio = decayHFRatio;
                                dsAudioEffects3.Filters_Get(id).DS_Reverb_DecayTime = decayTime;
                                dsAudioEffects3.Filters_Get(id).DS_Reverb_Density = density;
                                dsAudioEffects3.Filters_Get(id).DS_Reverb_Diffusion = diffusion;
                                dsAudioEffects3.Filters_Get(id).DS_Reverb_HFReference = HFReference;
                                ((VFDSPFilter) dsAudioEffects3.Filters_Get(id)).DS_Reverb_Preset = preset;
                                dsAudioEffects3.Filters_Get(id).DS_Reverb_Quality = quality;
                                ((VFDSPFilter) dsAudioEffects3.Filters_Get(id)).DS_Reverb_Reflections = reflections;
                                ((VFDSPFilter) dsAudioEffects3.Filters_Get(id)).DS_Reverb_ReflectionsDelay = reflectionsDelay;
                                dsAudioEffects3.Filters_Get(id).DS_Reverb_Reverb = reverb;
                                dsAudioEffects3.Filters_Get(id).DS_Reverb_ReverbDelay = reverbDelay;
                                dsAudioEffects3.Filters_Get(id).DS_Reverb_Room = room;
                                dsAudioEffects3.Filters_Get(id).DS_Reverb_RoomHF = roomHF;
                                dsAudioEffects3.Filters_Get(id).DS_Reverb_RoomRolloffFactor = roomRollOffFactor;
                            }

                            break;
                        case 3:
                            // Stream 3: the same writes go to dsAudioEffects4, the last chain
                            // reachable by index.
                            if (id < dsAudioEffects4.Filters_Count())
                            {
                                ((VFDSPFilter) dsAudioEffects4.Filters_Get(id)).DS_Reverb_DecayHFRatio = decayHFRatio;
                                dsAudioEffects4.Filters_Get(id).DS_Reverb_DecayTime = decayTime;
                                dsAudioEffects4.Filters_Get(id).DS_Reverb_Density = density;
                                dsAudioEffects4.Filters_Get(id).DS_Reverb_Diffusion = diffusion;
                                dsAudioEffects4.Filters_Get(id).DS_Reverb_HFReference = HFReference;
                                dsAudioEffects4.Filters_Get(id).DS_Reverb_Preset = preset;
                                dsAudioEffects4.Filters_Get(id).DS_Reverb_Quality = quality;
                                dsAudioEffects4.Filters_Get(id).DS_Reverb_Reflections = reflections;
                                dsAudioEffects4.Filters_Get(id).DS_Reverb_ReflectionsDelay = reflectionsDelay;
                                ((VFDSPFilter) dsAudioEffects4.Filters_Get(id)).DS_Reverb_Reverb = reverb;
                                ((VFDSPFilter) dsAudioEffects4.Filters_Get(id)).DS_Reverb_ReverbDelay = reverbDelay;
                                dsAudioEffects4.Filters_Get(id).DS_Reverb_Room = room;
                                dsAudioEffects4.Filters_Get(id).DS_Reverb_RoomHF = roomHF;
                                ((VFDSPFilter) dsAudioEffects4.Filters_Get(id)).DS_Reverb_RoomRolloffFactor =
                                    roomRollOffFactor;
                            }

                            break;
                    }
                }

                // This leaves early for any negative index other than -1, for example -5. Such an
                // index already matched no switch case, and every block below requires -1, so this
                // return only skips those checks. A positive streamIndex does not return here but
                // fails each -1 test below.
                if ((streamIndex != -1) && (streamIndex < 0))
                    return;

                // On the all-streams path, the -1 test is repeated in each of the four conditions
                // instead of wrapping them in one block. The effect matches the equalizer method:
                // a chain is updated only if it holds a filter at id, and FAudioStreamsCount is
                // not checked.
                if ((streamIndex == -1) && (id < dsAudioEffects1.Filters_Count()))
                {
                    ((VFDSPFilter) dsAudioEffects1.Filters_Get(id)).DS_Reverb_DecayHFRatio = decayHFRatio;
                    ((VFDSPFilter) dsAudioEffects1.Filters_Get(id)).DS_Reverb_DecayTime = decayTime;
                    // As on the single-stream path, each property write calls Filters_Get(id)
                    // again on the first chain.
                    dsAudioEffects1.Filters_Get(id).DS_Reverb_Density = density;
                    dsAudioEffects1.Filters_Get(id).DS_Reverb_Diffusion = diffusion;
                    dsAudioEffects1.Filters_Get(id).DS_Reverb_HFReference = HFReference;
                    dsAudioEffects1.Filters_Get(id).DS_Reverb_Preset = preset;
                    dsAudioEffects1.Filters_Get(id).DS_Reverb_Quality = quality;
                    dsAudioEffects1.Filters_Get(id).DS_Reverb_Reflections = reflections;
                    dsAudioEffects1.Filters_Get(id).DS_Reverb_ReflectionsDelay = reflectionsDelay;
                    dsAudioEffects1.Filters_Get(id).DS_Reverb_Reverb = reverb;
                    dsAudioEffects1.Filters_Get(id).DS_Reverb_ReverbDelay = reverbDelay;
                    dsAudioEffects1.Filters_Get(id).DS_Reverb_Room = room;
                    ((VFDSPFilter) dsAudioEffects1.Filters_Get(id)).DS_Reverb_RoomHF = roomHF;
                    dsAudioEffects1.Filters_Get(id).DS_Reverb_RoomRolloffFactor = roomRollOffFactor;
                }

                // Second chain: the same fourteen writes, gated by both the -1 test and this
                // chain's own count.
                if ((streamIndex == -1) && (id < dsAudioEffects2.Filters_Count()))
                {
                    dsAudioEffects2.Filters_Get(id).DS_Reverb_DecayHFRatio = decayHFRatio;
                    ((VFDSPFilter) dsAudioEffects2.Filters_Get(id)).DS_Reverb_DecayTime = decayTime;
                    dsAudioEffects2.Filters_Get(id).DS_Reverb_Density = density;
                    ((VFDSPFilter) dsAudioEffects2.Filters_Get(id)).DS_Reverb_Diffusion = diffusion;
                    ((VFDSPFilter) dsAudioEffects2.Filters_Get(id)).DS_Reverb_HFReference = HFReference;
                    dsAudioEffects2.Filters_Get(id).DS_Reverb_Preset = preset;
                    ((VFDSPFilter) dsAudioEffects2.Filters_Get(id)).DS_Reverb_Quality = quality;
                    ((VFDSPFilter) dsAudioEffects2.Filters_Get(id)).DS_Reverb_Reflections = reflections;
                    dsAudioEffects2.Filters_Get(id).DS_Reverb_ReflectionsDelay = reflectionsDelay;
                    dsAudioEffects2.Filters_Get(id).DS_Reverb_Reverb = reverb;
                    ((VFDSPFilter) dsAudioEffects2.Filters_Get(id)).DS_Reverb_ReverbDelay = reverbDelay;
                    ((VFDSPFilter) dsAudioEffects2.Filters_Get(id)).DS_Reverb_Room = room;
                    dsAudioEffects2.Filters_Get(id).DS_Reverb_RoomHF = roomHF;
                    dsAudioEffects2.Filters_Get(id).DS_Reverb_RoomRolloffFactor = roomRollOffFactor;
                }

                // Third chain: it is updated even if the second was skipped for having too few
                // filters.
                if ((streamIndex == -1) && (id < dsAudioEffects3.Filters_Count()))
                {
                    ((VFDSPFilter) dsAudioEffects3.Filters_Get(id)).DS_Reverb_DecayHFRatio = decayHFRatio;
                    dsAudioEffects3.Filters_Get(id).DS_Reverb_DecayTime = decayTime;
                    ((VFDSPFilter) dsAudioEffects3.Filters_Get(id)).DS_Reverb_Density = density;
                    dsAudioEffects3.Filters_Get(id).DS_Reverb_Diffusion = diffusion;
                    ((VFDSPFilter) dsAudioEffects3.Filters_Get(id)).DS_Reverb_HFReference = HFReference;
                    dsAudioEffects3.Filters_Get(id).DS_Reverb_Preset = preset;
                    dsAudioEffects3.Filters_Get(id).DS_Reverb_Quality = quality;
                    dsAudioEffects3.Filters_Get(id).DS_Reverb_Reflections = reflections;
                    ((VFDSPFilter) dsAudioEffects3.Filters_Get(id)).DS_Reverb_ReflectionsDelay = reflectionsDelay;
                    dsAudioEffects3.Filters_Get(id).DS_Reverb_Reverb = reverb;
                    dsAudioEffects3.Filters_Get(id).DS_Reverb_ReverbDelay = reverbDelay;
                    dsAudioEffects3.Filters_Get(id).DS_Reverb_Room = room;
                    ((VFDSPFilter) dsAudioEffects3.Filters_Get(id)).DS_Reverb_RoomHF = roomHF;
                    ((VFDSPFilter) dsAudioEffects3.Filters_Get(id)).DS_Reverb_RoomRolloffFactor = roomRollOffFactor;
                }

                // Fourth chain: if any earlier chain threw, the catch means this block never runs,
                // so chains can end up with different settings.
                if ((streamIndex == -1) && (id < dsAudioEffects4.Filters_Count()))
                {
                    dsAudioEffects4.Filters_Get(id).DS_Reverb_DecayHFRatio = decayHFRatio;
                    ((VFDSPFilter) dsAudioEffects4.Filters_Get(id)).DS_Reverb_DecayTime = decayTime;
                    ((VFDSPFilter) dsAudioEffects4.Filters_Get(id)).DS_Reverb_Density = density;
                    ((VFDSPFilter) dsAudioEffects4.Filters_Get(id)).DS_Reverb_Diffusion = diffusion;
                    dsAudioEffects4.Filters_Get(id).DS_Reverb_HFReference = HFReference;
                    dsAudioEffects4.Filters_Get(id).DS_Reverb_Preset = preset;
                    dsAudioEffects4.Filters_Get(id).DS_Reverb_Quality = quality;
                    dsAudioEffects4.Filters_Get(id).DS_Reverb_Reflections = reflections;
                    dsAudioEffects4.Filters_Get(id).DS_Reverb_ReflectionsDelay = reflectionsDelay;
                    ((VFDSPFilter) dsAudioEffects4.Filters_Get(id)).DS_Reverb_Reverb = reverb;
                    dsAudioEffects4.Filters_Get(id).DS_Reverb_ReverbDelay = reverbDelay;
                    ((VFDSPFilter) dsAudioEffects4.Filters_Get(id)).DS_Reverb_Room = room;
                    dsAudioEffects4.Filters_Get(id).DS_Reverb_RoomHF = roomHF;
                    ((VFDSPFilter) dsAudioEffects4.Filters_Get(id)).DS_Reverb_RoomRolloffFactor = roomRollOffFactor;
                }
            }
            catch
            {
            }
        }
    }
}
