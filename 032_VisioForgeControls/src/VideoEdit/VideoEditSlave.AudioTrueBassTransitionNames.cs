/*
 * Writes TrueBass frequency, channel-separation and volume settings into one effect filter slot
 * across eight per-stream effect collections, either all of them or one chosen by index, and
 * returns the stored list of video transition names.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace VisioForge.Controls.VideoEdit
{
    public sealed partial class VideoEditSlave : IDisposable
    {
        /// Audio_Effects_TrueBass(streamIndex - Audio stream index, -1 for all streams., id - Audio effect ID., frequency - Bass boost frequency in Hz., separate - Separate settings for right and left channels., volume - Volume of TrueBass processing)
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Audio_Effects_TrueBass(int streamIndex, int id, int frequency, bool separate, int volume)
        {
            // Any exception is swallowed, so a failure in one stream silently leaves the later
            // streams unchanged.
            try
            {
                var streamEffects = new[]
                {
                    this.Bv9JHJlWTR,
                    this.audioStreamEffects1,
                    this.audioStreamEffects2,
                    this.audioStreamEffects3,
                    this.audioStreamEffects4,
                    this.audioStreamEffects5,
                    this.audioStreamEffects6,
                    this.audioStreamEffects7
                };

                for (int i = 0; i < streamEffects.Length; i++)
                {
                    // With -1 every stream is updated; an index outside 0 to 7 matches no stream,
                    // so nothing changes.
                    if (streamIndex != -1 && streamIndex != i)
                    {
                        continue;
                    }

                    var effects = streamEffects[i];
                    // A stream with fewer filters than id + 1 is skipped, e.g. id 3 with 2
                    // filters.
                    if (id >= effects.Filters_Count())
                    {
                        continue;
                    }

                    var filter = effects.Filters_Get(id);
                    filter.TrueBass_Frequency = frequency;
                    filter.TrueBass_Separate = separate;
                    filter.TrueBass_Volume = volume;
                }
            }
            catch
            {
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<string> Video_Transition_Names()
        {
            // The field itself is returned, so caller edits change the stored list.
            return this.transitionNameList;
        }
    }
}
