using System;

using VisioForge.MediaFramework.DSP;
using VisioForge.MediaFramework.DSP.DirectSound;
using VisioForge.Types;

namespace VisioForge.Controls.VideoCapture
{
    /// <summary>
    /// Video Capture core.
    /// </summary>
    public partial class VideoCaptureCore
    {
        #region Methods

        #region Audio Post Effects V2

        /// <summary>
        /// Setup DirectSound Flanger audio post effect.
        /// </summary>
        /// <param name="streamIndex">Audio stream index, or -1 for all streams.</param>
        /// <param name="id">Filter ID.</param>
        /// <param name="delay">Delay.</param>
        /// <param name="depth">Depth.</param>
        /// <param name="feedback">Feedback.</param>
        /// <param name="frequency">Frequency.</param>
        /// <param name="phase">Phase.</param>
        /// <param name="waveform">Waveform.</param>
        /// <param name="wetDryMix">Wet/dry mix.</param>
        public void Audio_Effects_DS_Flanger(int streamIndex, int id, float delay, float depth, float feedback, float frequency, int phase, DSFlangerWaveForm waveform, float wetDryMix)
        {
            try
            {
                // -1 means all streams. Any other value outside 0 to audioEffectsStreamsCount - 1 does nothing.
                if ((streamIndex < 0 || streamIndex >= this.audioEffectsStreamsCount) && streamIndex != -1)
                {
                    return;
                }

                // Slot order sets the stream index: slot 0 is stream 0. An index of 4 or more that
                // passes the check above matches no slot and changes nothing.
                AudioProcessor[] processors = { this.audioEffectsProcessor, this.audioEffectsProcessor2, this.audioEffectsProcessor3, this.audioEffectsProcessor4 };
                for (int i = 0; i < processors.Length; i++)
                {
                    if (streamIndex != -1 && streamIndex != i)
                    {
                        continue;
                    }

                    AudioProcessor processor = processors[i];
                    // The exact type match skips subclasses of DSFlanger, and an id at or past
                    // Filters.Count skips that stream instead of failing.
                    if (processor != null && id < processor.Filters.Count && processor.Filters[id].GetType() == typeof(DSFlanger))
                    {
                        ((DSFlanger)processor.Filters[id]).Delay = delay;
                        ((DSFlanger)processor.Filters[id]).Depth = depth;
                        ((DSFlanger)processor.Filters[id]).Feedback = feedback;
                        ((DSFlanger)processor.Filters[id]).Frequency = frequency;
                        ((DSFlanger)processor.Filters[id]).Phase = phase;
                        ((DSFlanger)processor.Filters[id]).Waveform = waveform;
                        ((DSFlanger)processor.Filters[id]).WetDryMix = wetDryMix;
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are only logged, and only when logger is set. An exception on one
                // stream ends the loop, so later streams keep their old settings.
                this.logger?.Error(ex.Message, ex);
            }
        }

        /// <summary>
        /// Setup DirectSound Gargle audio post effect.
        /// </summary>
        /// <param name="streamIndex">Audio stream index, or -1 for all streams.</param>
        /// <param name="id">Filter ID.</param>
        /// <param name="rateHz">Rate in Hz.</param>
        /// <param name="waveForm">Wave shape.</param>
        public void Audio_Effects_DS_Gargle(int streamIndex, int id, int rateHz, DSGargleWaveForm waveForm)
        {
            try
            {
                if ((streamIndex < 0 || streamIndex >= this.audioEffectsStreamsCount) && streamIndex != -1)
                {
                    return;
                }

                // Same stream-to-slot order as in the flanger setter.
                AudioProcessor[] processors = { this.audioEffectsProcessor, this.audioEffectsProcessor2, this.audioEffectsProcessor3, this.audioEffectsProcessor4 };
                for (int i = 0; i < processors.Length; i++)
                {
                    if (streamIndex != -1 && streamIndex != i)
                    {
                        continue;
                    }

                    AudioProcessor processor = processors[i];
                    // The exact type match skips subclasses of DSGargle, and an id at or past
                    // Filters.Count skips that stream instead of failing.
                    if (processor != null && id < processor.Filters.Count && processor.Filters[id].GetType() == typeof(DSGargle))
                    {
                        ((DSGargle)processor.Filters[id]).RateHz = rateHz;
                        ((DSGargle)processor.Filters[id]).WaveShape = waveForm;
                    }
                }
            }
            catch (Exception ex)
            {
                this.logger?.Error(ex.Message, ex);
            }
        }

        #endregion

        #endregion
    }
}
