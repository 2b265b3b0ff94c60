using System;
using System.Collections.Generic;
using VisioForge.MediaFramework.DSP;
using VisioForge.Types;

namespace VisioForge.Controls.MediaPlayer
{
    public partial class MediaPlayerCore
    {
        /// <summary>
        /// Enables or disables notch filter for the audio processors.
        /// </summary>
        /// <param name="streamIndex">Audio processor index; -1 - all audio processors</param>
        /// <param name="id">The effect index</param>
        /// <param name="cutOff">A frequency</param>
        /// <param name="separate">Kind of filtering</param>
        public void Audio_Effects_Notch(int streamIndex, int id, int cutOff, bool separate)
        {
            try
            {
                // Only -1 (every processor) or 0 up to below totalAudioStreams gets past here. Any other
                // index returns silently, with nothing logged.
                if ((streamIndex >= totalAudioStreams || streamIndex < 0) && streamIndex != -1)
                {
                    return;
                }

                // The array position is the stream index, so this order fixes which processor each
                // index reaches.
                var processors = new[] { audioProcessor0, audioProcessor1, audioProcessor2, audioProcessor3 };

                for (int i = 0; i < processors.Length; i++)
                {
                    if (streamIndex != -1 && streamIndex != i)
                    {
                        continue;
                    }

                    AudioProcessor filter = processors[i];
                    // Empty slots, and processors with too few effects for this id, are skipped,
                    // so the other processors still get the change.
                    if (filter == null || id >= filter.Filters.Count)
                    {
                        continue;
                    }

                    // This is an exact type match, so a subclass of Notch at this index is left
                    // unchanged.
                    if (filter.Filters[id].GetType() == typeof(Notch))
                    {
                        var notch = (Notch)filter.Filters[id];
                        // A negative cutOff wraps when cast to uint; for example, -1 becomes
                        // 4294967295.
                        notch.SetCutoff((uint)cutOff);
                        notch.Separate = separate;
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged and not rethrown, and with no Logger they pass without a
                // trace. Processors changed before the failure keep their new settings.
                Logger?.Error(ex.Message, ex);
            }
        }

        /// <summary>
        /// Gets the list of available presets.
        /// </summary>
        public List<string> Audio_Effects_Equalizer_Presets()
        {
            return EqualizerEffect.PresetsList();
        }

        /// <summary>
        /// Sets specific preset for effect.
        /// </summary>
        /// <param name="streamIndex">Audio processor index; -1 - all audio processors</param>
        /// <param name="id">The effect index</param>
        /// <param name="preset">An equalizer preset</param>
        public void Audio_Effects_Equalizer_Preset_Set(int streamIndex, int id, EqualizerPreset preset)
        {
            try
            {
                if ((streamIndex >= totalAudioStreams || streamIndex < 0) && streamIndex != -1)
                {
                    return;
                }

                var processors = new[] { audioProcessor0, audioProcessor1, audioProcessor2, audioProcessor3 };

                for (int i = 0; i < processors.Length; i++)
                {
                    if (streamIndex != -1 && streamIndex != i)
                    {
                        continue;
                    }

                    AudioProcessor filter = processors[i];
                    if (filter == null || id >= filter.Filters.Count)
                    {
                        continue;
                    }

                    // This is an exact type match, so any other effect at this id, including a
                    // subclass, is skipped without notice.
                    if (filter.Filters[id].GetType() == typeof(EqualizerEffect))
                    {
                        ((EqualizerEffect)filter.Filters[id]).Preset = preset;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger?.Error(ex.Message, ex);
            }
        }

        /// <summary>
        /// Activates, deactivates and defines mode for audio equalizer effect.
        /// </summary>
        /// <param name="streamIndex">Audio processor index; -1 - all audio processors</param>
        /// <param name="id">The effect index</param>
        /// <param name="separate">Defines mode of the effect</param>
        /// <param name="maxGainDB">The maximum gain (in dB)</param>
        public void Audio_Effects_Equalizer(int streamIndex, int id, bool separate, float maxGainDB = 20.0f)
        {
            try
            {
                if ((streamIndex >= totalAudioStreams || streamIndex < 0) && streamIndex != -1)
                {
                    return;
                }

                var processors = new[] { audioProcessor0, audioProcessor1, audioProcessor2, audioProcessor3 };

                for (int i = 0; i < processors.Length; i++)
                {
                    if (streamIndex != -1 && streamIndex != i)
                    {
                        continue;
                    }

                    AudioProcessor filter = processors[i];
                    if (filter == null || id >= filter.Filters.Count)
                    {
                        continue;
                    }

                    // Mode and gain change only on an exact EqualizerEffect; maxGainDB defaults to
                    // 20 dB when omitted.
                    if (filter.Filters[id].GetType() == typeof(EqualizerEffect))
                    {
                        var equalizer = (EqualizerEffect)filter.Filters[id];
                        equalizer.Separate = separate;
                        equalizer.MaxGain = maxGainDB;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger?.Error(ex.ToString(), ex);
            }
        }
    }
}
