/*
 * Applies one set of reverb settings to the effect filter at position id in the audio effects
 * chain of one stream, or of all four chains at once. The switch chooses the target chains, and
 * the loop copies every reverb argument onto the matching filter of each chain. Any exception is
 * swallowed, so the caller gets no sign of a failed update.
 */
using System;
using System.Runtime.CompilerServices;

using VisioForge.MediaFramework.Classes;

namespace VisioForge.Controls.MediaPlayer
{
    /// <summary>
    ///     The media player slave.
    /// </summary>
    public sealed partial class MediaPlayerSlave : IDisposable
    {
        #region Audio effects (DS)

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Audio_Effects_DS_Reverb(int streamIndex, int id, float decayHFRatio, float decayTime, float density,
            float diffusion, float HFReference, string preset, int quality, int reflections,
            float reflectionsDelay, int reverb, float reverbDelay, int room, int roomHF,
            float roomRollOffFactor)
        {
            // An exception stops the update silently. Chains and properties already written keep
            // their new values, so a failure can leave the settings partly applied.
            try
            {
                // -1 selects every stream. Any other index outside 0 up to _audioStreamCount returns
                // without changing anything.
                if (streamIndex != -1 && (streamIndex < 0 || streamIndex >= _audioStreamCount))
                {
                    return;
                }

                DSAudioEffects[] targets;

                switch (streamIndex)
                {
                    case -1:
                        // Index -1 takes all four chains, whatever the value of _audioStreamCount.
                        targets = new[] { _audioEffects0, _audioEffects1, _audioEffects2, _audioEffects3 };
                        break;
                    case 0:
                        targets = new[] { _audioEffects0 };
                        break;
                    case 1:
                        targets = new[] { _audioEffects1 };
                        break;
                    case 2:
                        targets = new[] { _audioEffects2 };
                        break;
                    case 3:
                        targets = new[] { _audioEffects3 };
                        break;
                    // This is reached only when _audioStreamCount is above 4 and the index is 4 or
                    // more. Such streams have no chain here, so nothing changes.
                    default:
                        return;
                }

                foreach (var effects in targets)
                {
                    // If a chain has fewer filters than id requires, it is skipped and the other
                    // chains are still updated. For example, id 2 skips a chain that holds two
                    // filters.
                    if (id >= effects.Filters_Count())
                    {
                        continue;
                    }

                    var filter = effects.Filters_Get(id);
                    // Each property is set one at a time on the filter that Filters_Get returned.
                    filter.DS_Reverb_DecayHFRatio = decayHFRatio;
                    filter.DS_Reverb_DecayTime = decayTime;
                    filter.DS_Reverb_Density = density;
                    filter.DS_Reverb_Diffusion = diffusion;
                    filter.DS_Reverb_HFReference = HFReference;
                    filter.DS_Reverb_Preset = preset;
                    filter.DS_Reverb_Quality = quality;
                    filter.DS_Reverb_Reflections = reflections;
                    filter.DS_Reverb_ReflectionsDelay = reflectionsDelay;
                    filter.DS_Reverb_Reverb = reverb;
                    filter.DS_Reverb_ReverbDelay = reverbDelay;
                    filter.DS_Reverb_Room = room;
                    filter.DS_Reverb_RoomHF = roomHF;
                    filter.DS_Reverb_RoomRolloffFactor = roomRollOffFactor;
                }
            }
            catch
            {
            }
        }

        #endregion
    }
}
