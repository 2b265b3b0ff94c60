/*
 * Inserts up to four audio enhancer filters into the playback graph, one per audio stream, and
 * connects each to the filter now ending that stream. Enhancer k reads its settings from element
 * k-1 of the enhancer arrays, so those arrays need as many entries as enhancers are made. Errors
 * are logged, not thrown, and a failed stream does not stop later ones. playerGraph and
 * captureBuilder are used without null checks, so they must exist before the call.
 */
namespace VisioForge.Controls.MediaPlayer
{
    public partial class MediaPlayerCore
    {
        #region Private methods

        /// <summary>
        /// Each stream index goes through the same steps: pick the upstream filter, create the
        /// enhancer, apply the stored settings, then render audio into it. For example,
        /// totalAudioStreams of 3 in an unlisted mode builds enhancers 1 to 3 and then returns at
        /// the num &lt;= 3 check.
        /// </summary>
        private void AddAudioEnhancer()
        {
            // These four locals hold the chosen upstream filter for streams one to four, in that
            // order.
            DirectShowLib.IBaseFilter tempAudioSource;
            DirectShowLib.IBaseFilter tempAudioSourceR;
            DirectShowLib.IBaseFilter tempCombiner;
            DirectShowLib.IBaseFilter tempCombinerR;

            int num;
            // These three source modes always get exactly one enhancer. Every other mode takes its
            // count from totalAudioStreams, so a zero or negative count inserts none.
            if (Source_Mode == VisioForge.Types.VFMediaPlayerSource.Memory_DS
                || Source_Mode == VisioForge.Types.VFMediaPlayerSource.LAV
                || Source_Mode == VisioForge.Types.VFMediaPlayerSource.File_FFMPEG)
            {
                num = 1;
            }
            else
            {
                num = totalAudioStreams;
            }

            if (num > 0)
            {
                // The upstream filter falls back in order: the first field's Filter, then the
                // second's, then audioOutputFilter.
                if (audioChannelMapper1?.Filter != null)
                    tempAudioSource = audioChannelMapper1.Filter;
                else if (customAudioDecoder1?.Filter != null)
                    tempAudioSource = customAudioDecoder1.Filter;
                else
                    tempAudioSource = audioOutputFilter;

                // The field is assigned before Init runs, so it keeps the new object even when
                // Init fails.
                audioEnhancer1 = new VisioForge.MediaFramework.Classes.DSAudioEnhancer(Logger)
                {
                    Name = "Audio Enhancer 1"
                };

                // When Init fails, this stream is skipped after logging, and the next stream is
                // still tried.
                if (!audioEnhancer1.Init(playerGraph))
                {
                    Logger?.Error("Unable to create audio enhancer filter.");
                }
                else if (audioEnhancer1.InitIntf())
                {
                    // This runs only when InitIntf succeeds. A false result skips the settings and
                    // the connection, and nothing is logged. Index 0 of each settings array
                    // belongs to enhancer 1.
                    audioEnhancer1.Normalize = enhancerNormalize[0];
                    audioEnhancer1.AutoGain = enhancerAutoGain[0];
                    audioEnhancer1.InputGains = enhancerInputGains[0];
                    audioEnhancer1.OutputGains = enhancerOutputGains[0];
                    audioEnhancer1.Timeshift = enhancerTimeshifts[0];

                    // The upstream filter's audio output is connected to the enhancer. Any nonzero
                    // return, including positive result codes, is treated as a failure and logged.
                    if (captureBuilder.RenderStream(null, DirectShowLib.MediaType.Audio, tempAudioSource, null, audioEnhancer1.Filter) != 0)
                    {
                        Logger?.Error("Unable to connect audio enhancer filter.");
                    }
                }
            }

            // The second stream repeats the same steps with mapper 2, decoder 2 and settings index
            // 1.
            if (num > 1)
            {
                if (audioChannelMapper2?.Filter != null)
                    tempAudioSourceR = audioChannelMapper2.Filter;
                else if (customAudioDecoder2?.Filter != null)
                    tempAudioSourceR = customAudioDecoder2.Filter;
                else
                    tempAudioSourceR = audioOutputFilter;

                audioEnhancer2 = new VisioForge.MediaFramework.Classes.DSAudioEnhancer(Logger)
                {
                    Name = "Audio Enhancer 2"
                };

                if (!audioEnhancer2.Init(playerGraph))
                {
                    Logger?.Error("Unable to create audio enhancer filter.");
                }
                else if (audioEnhancer2.InitIntf())
                {
                    audioEnhancer2.Normalize = enhancerNormalize[1];
                    audioEnhancer2.AutoGain = enhancerAutoGain[1];
                    audioEnhancer2.InputGains = enhancerInputGains[1];
                    audioEnhancer2.OutputGains = enhancerOutputGains[1];
                    audioEnhancer2.Timeshift = enhancerTimeshifts[1];

                    if (captureBuilder.RenderStream(null, DirectShowLib.MediaType.Audio, tempAudioSourceR, null, audioEnhancer2.Filter) != 0)
                    {
                        Logger?.Error("Unable to connect audio enhancer filter.");
                    }
                }
            }

            // The third stream uses settings index 2 and its own fallback chain, which also ends
            // at audioOutputFilter.
            if (num > 2)
            {
                if (audioChannelMapper3?.Filter != null)
                    tempCombiner = audioChannelMapper3.Filter;
                else if (customAudioDecoder3?.Filter != null)
                    tempCombiner = customAudioDecoder3.Filter;
                else
                    tempCombiner = audioOutputFilter;

                audioEnhancer3 = new VisioForge.MediaFramework.Classes.DSAudioEnhancer(Logger)
                {
                    Name = "Audio Enhancer 3"
                };

                if (!audioEnhancer3.Init(playerGraph))
                {
                    Logger?.Error("Unable to create audio enhancer filter.");
                }
                else if (audioEnhancer3.InitIntf())
                {
                    audioEnhancer3.Normalize = enhancerNormalize[2];
                    audioEnhancer3.AutoGain = enhancerAutoGain[2];
                    audioEnhancer3.InputGains = enhancerInputGains[2];
                    audioEnhancer3.OutputGains = enhancerOutputGains[2];
                    audioEnhancer3.Timeshift = enhancerTimeshifts[2];

                    if (captureBuilder.RenderStream(null, DirectShowLib.MediaType.Audio, tempCombiner, null, audioEnhancer3.Filter) != 0)
                    {
                        Logger?.Error("Unable to connect audio enhancer filter.");
                    }
                }
            }

            // Only a num of four or more reaches the fourth block. A count of 5 or more still gets
            // just four enhancers, and any further streams get none.
            if (num <= 3)
            {
                return;
            }

            if (audioChannelMapper4?.Filter != null)
                tempCombinerR = audioChannelMapper4.Filter;
            else if (customAudioDecoder4?.Filter != null)
                tempCombinerR = customAudioDecoder4.Filter;
            else
                tempCombinerR = audioOutputFilter;

            audioEnhancer4 = new VisioForge.MediaFramework.Classes.DSAudioEnhancer(Logger)
            {
                Name = "Audio Enhancer 4"
            };

            // Unlike the first three blocks, failures here return early. Nothing follows this
            // block, so the effect is the same as skipping.
            if (!audioEnhancer4.Init(playerGraph))
            {
                Logger?.Error("Unable to create audio enhancer filter.");
                return;
            }

            // When InitIntf returns false, enhancer 4 stays unconfigured and unconnected, with no
            // log entry, just as in the other blocks.
            if (!audioEnhancer4.InitIntf())
            {
                return;
            }

            audioEnhancer4.Normalize = enhancerNormalize[3];
            audioEnhancer4.AutoGain = enhancerAutoGain[3];
            audioEnhancer4.InputGains = enhancerInputGains[3];
            audioEnhancer4.OutputGains = enhancerOutputGains[3];
            audioEnhancer4.Timeshift = enhancerTimeshifts[3];

            if (captureBuilder.RenderStream(null, DirectShowLib.MediaType.Audio, tempCombinerR, null, audioEnhancer4.Filter) != 0)
            {
                Logger?.Error("Unable to connect audio enhancer filter.");
            }
        }

        #endregion
    }
}
