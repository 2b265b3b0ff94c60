using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using VisioForge.Controls.UI;
using VisioForge.MediaFramework;
using VisioForge.MediaFramework.Classes;
using VisioForge.MediaFramework.DSP;
using VisioForge.MediaFramework.DXVideoEffects;
using Newtonsoft.Json;
using Serilog;
using VisioForge.Tools;
using VisioForge.Types;
using VisioForge.Types.OutputFormat;
using VisioForge.Types.VideoEffects;

namespace VisioForge.Controls.VideoEdit
{
    /// <summary>
    /// VideoEdit class.
    /// </summary>
    public sealed partial class VideoEditCore : IDisposable, IVideoEditCore
    {
        /// <summary>
        /// Saves all settings (audio + video effects) to JSON file.
        /// </summary>
        /// <param name="jsonFilename">Filename (for example MySettings.json).</param>
        /// <param name="infoFilename">Filename for version information.</param>
        /// <returns>Operation result.</returns>
        public bool Settings_Save([Localizable(false)] string jsonFilename, string infoFilename)
        {
            // This is a separate try block, so a failure while writing the version report returns
            // false before the settings file is touched.
            try
            {
                // The old report is removed so the file only ever holds the current version and
                // state.
                if (File.Exists(infoFilename))
                {
                    // delete old
                    File.Delete(infoFilename);
                }

                if (!File.Exists(infoFilename))
                {
                    string directoryPath = Path.GetDirectoryName(infoFilename);

                    // create directory, if not exists
                    if (!string.IsNullOrEmpty(directoryPath) && !Directory.Exists(directoryPath))
                    {
                        Directory.CreateDirectory(directoryPath);
                    }

                    using (var writer = File.CreateText(infoFilename))
                    {
                        writer.WriteLine("=== SDK information ===");
                        writer.WriteLine("Version: " + SDK_Version);
                        writer.WriteLine("State: " + this.State);
                    }
                }
            }
            catch (Exception e)
            {
                // This logs through coreLogger when it is set. The caller learns of the failure
                // only through the false result.
                coreLogger?.Error(LogMessages.VideoEditSettingsSaving + " | " + e.Message, e);
                return false;
            }

            try
            {
                if (File.Exists(jsonFilename))
                {
                    // delete old
                    File.Delete(jsonFilename);
                }

                if (File.Exists(jsonFilename))
                {
                    return true;
                }

                string directory = Path.GetDirectoryName(jsonFilename);

                // create directory, if not exists
                if (!string.IsNullOrEmpty(directory) && !Directory.Exists(directory))
                {
                    Directory.CreateDirectory(directory);
                }

                // write settings to json file
                using (var writer = new StreamWriter(jsonFilename))
                {
                    // This serializes the whole component with Json.NET defaults, so every public
                    // readable property ends up in the file.
                    writer.Write(JsonConvert.SerializeObject(this, Formatting.Indented));
                }

                // The video effects list is read under the same lock object that guards it, so it
                // is not changed while it is being serialized.
                lock (this.videoEffectsLock)
                {
                    if (this.Video_Effects_Enabled && this.videoEffectList != null && this.videoEffectList.Count > 0)
                    {
                        // write video effects to JSON file
                        var videoEffectsFilename = Path.Combine(Path.GetDirectoryName(jsonFilename), Path.GetFileNameWithoutExtension(jsonFilename) + "_video_effects.json");

                        if (File.Exists(videoEffectsFilename))
                        {
                            // The old file is deleted first because AppendAllText would otherwise
                            // add the new JSON after the old text, leaving a file that no longer
                            // parses.
                            File.Delete(videoEffectsFilename);
                        }

                        var outputString = JsonConvert.SerializeObject(this.videoEffectList, Formatting.Indented);
                        File.AppendAllText(videoEffectsFilename, outputString);
                    }
                }

                // DX11 Video Effects
                if (this.tXvKaGk7fT != null)
                {
                    // DX11 effects are saved whenever the collection has items, whether or not
                    // Video_Effects_Enabled is set.
                    if (this.tXvKaGk7fT.Count() > 0)
                    {
                        var directoryDX11 = Path.Combine(Path.GetDirectoryName(jsonFilename), Path.GetFileNameWithoutExtension(jsonFilename) + "_video_effects_dx11.json");
                        this.tXvKaGk7fT.SaveToJSON(directoryDX11);
                    }
                }

                // Audio effects are written only when they are enabled and at least one filter
                // exists. Otherwise no audio effects file is written or deleted.
                if (this.Audio_Effects_Enabled && this.audioProcessor0 != null && this.audioProcessor0.Filters.Count > 0)
                {
                    // write audio effects to JSON file
                    string audioEffectsFilename = Path.Combine(Path.GetDirectoryName(jsonFilename), Path.GetFileNameWithoutExtension(jsonFilename) + "_audio_effects.json");

                    if (File.Exists(audioEffectsFilename))
                    {
                        // The old file is deleted for the same reason as the video effects file:
                        // appending onto old content would produce invalid JSON.
                        File.Delete(audioEffectsFilename);
                    }

                    List<BaseAudioEffect> filters = this.audioProcessor0?.Filters;

                    var output = JsonConvert.SerializeObject(filters, Formatting.Indented);

                    File.AppendAllText(audioEffectsFilename, output);
                }

                return true;
            }
            catch (Exception e)
            {
                coreLogger?.Error(LogMessages.VideoEditSettingsSaving + " | " + e.Message, e);
                return false;
            }
        }

        /// <summary>
        /// Gets DeckLink output video properties. Exception could be raised.
        /// </summary>
        /// <returns>Video properties.</returns>
        /// <exception cref="Exception">Exception is raised if something goes wrong.</exception>
        public DecklinkRendererProps Decklink_Output_GetVideoProps()
        {
            // This returns null, rather than throwing, when no DeckLink output is set up.
            if (this.dsDecklinkRenderer == null)
            {
                return null;
            }

            return this.dsDecklinkRenderer.GetVideoQualProps();
        }

        /// <summary>
        /// Gets DeckLink output audio properties. Exception could be raised.
        /// </summary>
        /// <returns>Audio properties.</returns>
        /// <exception cref="Exception">Exception is raised if something goes wrong.</exception>
        public DecklinkRendererProps Decklink_Output_GetAudioProps()
        {
            if (this.dsDecklinkRenderer == null)
            {
                return null;
            }

            // GetAudioQualProps needs this cast to return the same props type as the video
            // variant.
            return (DecklinkRendererProps)this.dsDecklinkRenderer.GetAudioQualProps();
        }

        /// <summary>
        /// Enables or disables audio normalization (when playing the video).
        /// </summary>
        /// <param name="streamIndex">Stream index (0-7).</param>
        /// <param name="enabled">Enabled (true) or disabled (false).</param>
        public void Audio_Enhancer_Normalize(int streamIndex, bool enabled)
        {
            // When startedAsync is set, the change runs on the thread pool. The call returns before
            // the filter is updated, exceptions are not seen by the caller, and two quick calls
            // may apply in either order.
            if (this.startedAsync)
            {
                Task.Run(() => this.Audio_Enhancer_NormalizeIntl(streamIndex, enabled));
            }
            else
            {
                this.Audio_Enhancer_NormalizeIntl(streamIndex, enabled);
            }
        }

        /// <summary>
        /// Enables or disables audio normalization (when playing the video).
        /// </summary>
        /// <param name="streamIndex">Stream index (0-7).</param>
        /// <param name="enabled">Enabled (true) or disabled (false).</param>
        public void Audio_Enhancer_NormalizeIntl(int streamIndex, bool enabled)
        {
            // A negative index or one above 7 means every stream: all eight stored flags are set.
            if (streamIndex < 0 || streamIndex > 7)
            {
                for (int i = 0; i < 8; i++)
                {
                    this.enhancerNormalize[i] = enabled;
                }
            }
            else
            {
                this.enhancerNormalize[streamIndex] = enabled;
            }

            // Only streams 0-3 have an enhancer filter here. Indexes 4-7 and out-of-range values
            // fall to the default branch, which applies the setting to all four filters, even
            // though only one stored flag changes for 4-7.
            switch (streamIndex)
            {
                case 0:
                    {
                        // The filter for this stream may not exist yet. The flag is still recorded
                        // in the array above.
                        if (this.audioEnhancer0 != null)
                        {
                            this.audioEnhancer0.Normalize = enabled;
                        }

                        break;
                    }

                case 1:
                    {
                        if (this.audioEnhancer1 != null)
                        {
                            this.audioEnhancer1.Normalize = enabled;
                        }

                        break;
                    }

                case 2:
                    {
                        if (this.audioEnhancer2 != null)
                        {
                            this.audioEnhancer2.Normalize = enabled;
                        }

                        break;
                    }

                case 3:
                    {
                        if (this.audioEnhancer3 != null)
                        {
                            this.audioEnhancer3.Normalize = enabled;
                        }

                        break;
                    }

                default:
                    {
                        if (this.audioEnhancer0 != null)
                        {
                            this.audioEnhancer0.Normalize = enabled;
                        }

                        if (this.audioEnhancer1 != null)
                        {
                            this.audioEnhancer1.Normalize = enabled;
                        }

                        if (this.audioEnhancer2 != null)
                        {
                            this.audioEnhancer2.Normalize = enabled;
                        }

                        if (this.audioEnhancer3 != null)
                        {
                            this.audioEnhancer3.Normalize = enabled;
                        }

                        break;
                    }
            }
        }

        /// <summary>
        /// Enables or disables audio auto gain feature. Generally, used in voice recognition mode.
        /// </summary>
        /// <param name="streamIndex">Stream index (0-7).</param>
        /// <param name="enabled">Enabled (true) or disabled (false).</param>
        public void Audio_Enhancer_AutoGain(int streamIndex, bool enabled)
        {
            // When startedAsync is set, this applies asynchronously on the thread pool, and the
            // caller cannot observe completion or errors.
            if (this.startedAsync)
            {
                Task.Run(() => this.Audio_Enhancer_AutoGainIntl(streamIndex, enabled));
            }
            else
            {
                this.Audio_Enhancer_AutoGainIntl(streamIndex, enabled);
            }
        }

        /// <summary>
        /// Enables or disables audio auto gain feature. Generally, used in voice recognition mode.
        /// </summary>
        /// <param name="streamIndex">Stream index (0-7).</param>
        /// <param name="enabled">Enabled (true) or disabled (false).</param>
        public void Audio_Enhancer_AutoGainIntl(int streamIndex, bool enabled)
        {
            // A negative index or one above 7 sets the auto gain flag for all eight streams.
            if (streamIndex < 0 || streamIndex > 7)
            {
                for (int i = 0; i < 8; i++)
                {
                    this.enhancerAutoGain[i] = enabled;
                }
            }
            else
            {
                this.enhancerAutoGain[streamIndex] = enabled;
            }

            // As with normalization, only streams 0-3 map to filters. Every other index updates
            // all four filters.
            switch (streamIndex)
            {
                case 0:
                    {
                        if (this.audioEnhancer0 != null)
                        {
                            this.audioEnhancer0.AutoGain = enabled;
                        }

                        break;
                    }

                case 1:
                    {
                        if (this.audioEnhancer1 != null)
                        {
                            this.audioEnhancer1.AutoGain = enabled;
                        }

                        break;
                    }

                case 2:
                    {
                        if (this.audioEnhancer2 != null)
                        {
                            this.audioEnhancer2.AutoGain = enabled;
                        }

                        break;
                    }

                case 3:
                    {
                        if (this.audioEnhancer3 != null)
                        {
                            this.audioEnhancer3.AutoGain = enabled;
                        }

                        break;
                    }

                default:
                    {
                        if (this.audioEnhancer0 != null)
                        {
                            this.audioEnhancer0.AutoGain = enabled;
                        }

                        if (this.audioEnhancer1 != null)
                        {
                            this.audioEnhancer1.AutoGain = enabled;
                        }

                        if (this.audioEnhancer2 != null)
                        {
                            this.audioEnhancer2.AutoGain = enabled;
                        }

                        if (this.audioEnhancer3 != null)
                        {
                            this.audioEnhancer3.AutoGain = enabled;
                        }

                        break;
                    }
            }
        }

        /// <summary>
        /// Adjusts audio input gains for Audio enhancer filter.
        /// </summary>
        /// <param name="streamIndex">Input audio stream index (0 - 7).</param>
        /// <param name="gains">Input gains.</param>
        public void Audio_Enhancer_InputGains(int streamIndex, VFAudioEnhancerGains gains)
        {
            // When startedAsync is set, the gains are applied on the thread pool after this call
            // returns.
            if (this.startedAsync)
            {
                Task.Run(() => this.Audio_Enhancer_InputGainsIntl(streamIndex, gains));
            }
            else
            {
                this.Audio_Enhancer_InputGainsIntl(streamIndex, gains);
            }
        }

        /// <summary>
        /// Adjusts audio input gains for Audio enhancer filter.
        /// </summary>
        /// <param name="streamIndex">Input audio stream index (0 - 7).</param>
        /// <param name="gains">Input gains.</param>
        public void Audio_Enhancer_InputGainsIntl(int streamIndex, VFAudioEnhancerGains gains)
        {
            // A negative index or one above 7 stores the same gains value in all eight slots.
            if (streamIndex < 0 || streamIndex > 7)
            {
                for (int i = 0; i < 8; i++)
                {
                    this.enhancerInputGains[i] = gains;
                }
            }
            else
            {
                this.enhancerInputGains[streamIndex] = gains;
            }

            // Only streams 0-3 have filters. Indexes 4-7 and out-of-range values push the gains to
            // all four filters.
            switch (streamIndex)
            {
                case 0:
                    {
                        if (this.audioEnhancer0 != null)
                        {
                            this.audioEnhancer0.InputGains = gains;
                        }

                        break;
                    }

                case 1:
                    {
                        if (this.audioEnhancer1 != null)
                        {
                            this.audioEnhancer1.InputGains = gains;
                        }

                        break;
                    }

                case 2:
                    {
                        if (this.audioEnhancer2 != null)
                        {
                            this.audioEnhancer2.InputGains = gains;
                        }

                        break;
                    }

                case 3:
                    {
                        if (this.audioEnhancer3 != null)
                        {
                            this.audioEnhancer3.InputGains = gains;
                        }

                        break;
                    }

                default:
                    {
                        if (this.audioEnhancer0 != null)
                        {
                            this.audioEnhancer0.InputGains = gains;
                        }

                        if (this.audioEnhancer1 != null)
                        {
                            this.audioEnhancer1.InputGains = gains;
                        }

                        if (this.audioEnhancer2 != null)
                        {
                            this.audioEnhancer2.InputGains = gains;
                        }

                        if (this.audioEnhancer3 != null)
                        {
                            this.audioEnhancer3.InputGains = gains;
                        }

                        break;
                    }
            }
        }

        /// <summary>
        /// Adjusts audio output gains for Audio enhancer filter (in dB).
        /// </summary>
        /// <param name="streamIndex">Input audio stream index (0 - 7).</param>
        /// <param name="gains">Output gains.</param>
        public void Audio_Enhancer_OutputGains(int streamIndex, VFAudioEnhancerGains gains)
        {
            // When startedAsync is set, the output gains are applied on the thread pool after this
            // call returns.
            if (this.startedAsync)
            {
                Task.Run(() => this.Audio_Enhancer_OutputGainsIntl(streamIndex, gains));
            }
            else
            {
                this.Audio_Enhancer_OutputGainsIntl(streamIndex, gains);
            }
        }
    }
}
