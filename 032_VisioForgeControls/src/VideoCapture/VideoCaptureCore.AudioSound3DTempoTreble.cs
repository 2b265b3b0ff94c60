/*
 * Adjusts the settings of Sound3D, Tempo and treble enhancer effects already present on the audio
 * effect processors of one stream or of all streams. Each public method gets its target processors
 * from GetEffectTargetProcessors, then asks GetAudioEffect for the filter at slot id, and changes
 * it only when a matching effect comes back. A missing processor, an id past the filter count or a
 * filter of another type yields null and is skipped without notice. Exceptions are caught and
 * written to the logger when one is set, so callers see no failure.
 */
using System;
using System.Collections.Generic;

using VisioForge.MediaFramework.DSP;
using Serilog;

namespace VisioForge.Controls.VideoCapture
{
    public partial class VideoCaptureCore : IVideoCaptureCore, IDisposable
    {
        public void Audio_Effects_Sound3D(int streamIndex, int id, int volume)
        {
            try
            {
                // With streamIndex -1 this loops over all four processors and looks up the same id
                // in each, so an effect changes only on processors where it sits at that slot.
                foreach (var processor in GetEffectTargetProcessors(streamIndex))
                {
                    var effect = GetAudioEffect<Sound3D>(processor, id);
                    if (effect != null)
                    {
                        // The int is cast unchecked to uint, so a negative volume wraps, for
                        // example -1 becomes 4294967295.
                        effect.Volume = (uint)volume;
                    }
                }
            }
            catch (Exception exception)
            {
                // Copying the field to a local first means the null check and the call use the
                // same reference.
                ILogger logger = this.logger;
                if (logger != null)
                {
                    logger.Error<Exception>(exception.Message, exception);
                }
            }
        }

        public void Audio_Effects_Tempo(int streamIndex, int id, int tempo)
        {
            try
            {
                foreach (var processor in GetEffectTargetProcessors(streamIndex))
                {
                    var effect = GetAudioEffect<Tempo>(processor, id);
                    if (effect != null)
                    {
                        effect.Value = tempo;
                    }
                }
            }
            catch (Exception exception)
            {
                ILogger logger = this.logger;
                if (logger != null)
                {
                    logger.Error<Exception>(exception.Message, exception);
                }
            }
        }

        public void Audio_Effects_TrebleEnhancer(int streamIndex, int id, int frequency, bool separate, int volume)
        {
            try
            {
                foreach (var processor in GetEffectTargetProcessors(streamIndex))
                {
                    var effect = GetAudioEffect<TrebleEnhancer>(processor, id);
                    if (effect != null)
                    {
                        // All three settings are written for each matched effect. The volume cast
                        // to ushort keeps only the low 16 bits, so 70000 becomes 4464.
                        effect.SetFrequency(frequency);
                        effect.Separate = separate;
                        effect.SetVolume((ushort)volume);
                    }
                }
            }
            catch (Exception exception)
            {
                logger?.Error<Exception>(exception.Message, exception);
            }
        }

        /// <summary>
        /// Returns the audio processors addressed by the stream index; -1 addresses all streams.
        /// </summary>
        private IEnumerable<AudioProcessor> GetEffectTargetProcessors(int streamIndex)
        {
            if (streamIndex == -1)
            {
                // The -1 case returns all four fields whatever audioEffectsStreamsCount is. A null
                // field is passed on and later skipped by GetAudioEffect.
                return new[] { audioEffectsProcessor, audioEffectsProcessor2, audioEffectsProcessor3, audioEffectsProcessor4 };
            }

            // Indexes outside 0 to audioEffectsStreamsCount - 1 give an empty sequence, so the caller's loop
            // does nothing.
            if (streamIndex < 0 || streamIndex >= audioEffectsStreamsCount)
            {
                return new AudioProcessor[0];
            }

            switch (streamIndex)
            {
                case 0:
                    return new[] { audioEffectsProcessor };
                case 1:
                    return new[] { audioEffectsProcessor2 };
                case 2:
                    return new[] { audioEffectsProcessor3 };
                case 3:
                    return new[] { audioEffectsProcessor4 };
                // Reached only when audioEffectsStreamsCount exceeds 4; such streams have no processor here.
                default:
                    return new AudioProcessor[0];
            }
        }

        /// <summary>
        /// Returns the effect with the given index if the processor exists and the effect is exactly of the requested type.
        /// </summary>
        private static T GetAudioEffect<T>(AudioProcessor processor, int id) where T : class
        {
            // A negative id passes this check, so indexing Filters can throw, which the public
            // callers catch and log.
            if (processor == null || id >= processor.Filters.Count)
            {
                return null;
            }

            // Comparing exact runtime types means a filter whose type derives from T counts as a
            // mismatch and gives null.
            if (((object)processor.Filters[id]).GetType() != typeof(T))
            {
                return null;
            }

            return (T)(object)processor.Filters[id];
        }
    }
}
