using System;
using System.Runtime.CompilerServices;

using VisioForge.MediaFramework.AudioEffects;
using VisioForge.MediaFramework.Classes;

namespace VisioForge.Controls.MediaPlayer
{
    public sealed partial class MediaPlayerSlave : IDisposable
    {
        #region Audio Effects
        /// <summary>
        /// Applies one set of echo parameters to the filter at index id. A streamIndex of -1
        /// targets every stream, and 0 to 3 target one stream. Any other streamIndex, or an id at
        /// or beyond a stream's filter count, changes nothing and raises no error.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Audio_Effects_DS_Echo(int streamIndex, int id, float feedback, float leftDelay, float rightDelay, int panDelay, bool panDelayUseMax, float wetDryMix)
        {
            // Every exception thrown inside is caught and discarded, so the caller never learns
            // that a setting failed. If one assignment throws, the rest of that call is abandoned.
            // With streamIndex -1, streams later in the sequence are then left unchanged.
            try
            {
                // The upper bound PfwVuvwMPM applies only to indexes 0 and up; -1 passes
                // regardless of its value. If PfwVuvwMPM is above 4, an index such as 4 passes
                // this check but matches no case below, so nothing is set. If it is 2, index 3 is
                // refused here, yet -1 still updates all four streams.
                if (streamIndex == -1 || (streamIndex >= 0 && streamIndex < PfwVuvwMPM))
                {
                    switch (streamIndex)
                    {
                        // Broadcast case: each of the four streams is checked separately. A stream
                        // with too few filters is skipped, and the remaining streams are still
                        // updated. For example, with filter counts 3, 1, 3, 0 and id 2, only the
                        // first and third streams change.
                        case -1:
                            // Only the upper bound is tested here; id is compared against this
                            // stream's own count, which may differ between streams.
                            if (id < this.i3FVeygl1N.Filters_Count())
                            {
                                // Filters_Get(id) is called again for each property, so all six
                                // values land on whatever that call returns each time. Nothing
                                // stops another caller from changing the filter list between these
                                // lines.
                                this.i3FVeygl1N.Filters_Get(id).DS_Echo_Feedback = feedback;
                                this.i3FVeygl1N.Filters_Get(id).DS_Echo_LeftDelay = leftDelay;
                                this.i3FVeygl1N.Filters_Get(id).DS_Echo_Pan_Delay = panDelay;
                                this.i3FVeygl1N.Filters_Get(id).DS_Echo_PanDelay_UseMax = panDelayUseMax;
                                this.i3FVeygl1N.Filters_Get(id).DS_Echo_RightDelay = rightDelay;
                                this.i3FVeygl1N.Filters_Get(id).DS_Echo_WetDryMix = wetDryMix;
                            }

                            if (id < this.VKoV6xpZsq.Filters_Count())
                            {
                                this.VKoV6xpZsq.Filters_Get(id).DS_Echo_Feedback = feedback;
                                this.VKoV6xpZsq.Filters_Get(id).DS_Echo_LeftDelay = leftDelay;
                                this.VKoV6xpZsq.Filters_Get(id).DS_Echo_Pan_Delay = panDelay;
                                this.VKoV6xpZsq.Filters_Get(id).DS_Echo_PanDelay_UseMax = panDelayUseMax;
                                this.VKoV6xpZsq.Filters_Get(id).DS_Echo_RightDelay = rightDelay;
                                this.VKoV6xpZsq.Filters_Get(id).DS_Echo_WetDryMix = wetDryMix;
                            }

                            if (id < this.S17VmJnHSo.Filters_Count())
                            {
                                this.S17VmJnHSo.Filters_Get(id).DS_Echo_Feedback = feedback;
                                this.S17VmJnHSo.Filters_Get(id).DS_Echo_LeftDelay = leftDelay;
                                this.S17VmJnHSo.Filters_Get(id).DS_Echo_Pan_Delay = panDelay;
                                this.S17VmJnHSo.Filters_Get(id).DS_Echo_PanDelay_UseMax = panDelayUseMax;
                                this.S17VmJnHSo.Filters_Get(id).DS_Echo_RightDelay = rightDelay;
                                this.S17VmJnHSo.Filters_Get(id).DS_Echo_WetDryMix = wetDryMix;
                            }

                            if (id < this.edlVTG1TMw.Filters_Count())
                            {
                                this.edlVTG1TMw.Filters_Get(id).DS_Echo_Feedback = feedback;
                                this.edlVTG1TMw.Filters_Get(id).DS_Echo_LeftDelay = leftDelay;
                                this.edlVTG1TMw.Filters_Get(id).DS_Echo_Pan_Delay = panDelay;
                                this.edlVTG1TMw.Filters_Get(id).DS_Echo_PanDelay_UseMax = panDelayUseMax;
                                this.edlVTG1TMw.Filters_Get(id).DS_Echo_RightDelay = rightDelay;
                                this.edlVTG1TMw.Filters_Get(id).DS_Echo_WetDryMix = wetDryMix;
                            }
                            break;
                        case 0:
                            // Returning here has the same effect as break, since nothing follows
                            // the switch. A later step added after the switch would be skipped for
                            // an out-of-range id in the single-stream cases but not in the -1
                            // case.
                            if (id >= this.i3FVeygl1N.Filters_Count())
                                return;
                            {
                                this.i3FVeygl1N.Filters_Get(id).DS_Echo_Feedback = feedback;
                                this.i3FVeygl1N.Filters_Get(id).DS_Echo_LeftDelay = leftDelay;
                                this.i3FVeygl1N.Filters_Get(id).DS_Echo_Pan_Delay = panDelay;
                                this.i3FVeygl1N.Filters_Get(id).DS_Echo_PanDelay_UseMax = panDelayUseMax;
                                this.i3FVeygl1N.Filters_Get(id).DS_Echo_RightDelay = rightDelay;
                                this.i3FVeygl1N.Filters_Get(id).DS_Echo_WetDryMix = wetDryMix;
                            }
                            break;
                        case 1:
                            if (id >= this.VKoV6xpZsq.Filters_Count())
                                return;
                            {
                                this.VKoV6xpZsq.Filters_Get(id).DS_Echo_Feedback = feedback;
                                this.VKoV6xpZsq.Filters_Get(id).DS_Echo_LeftDelay = leftDelay;
                                this.VKoV6xpZsq.Filters_Get(id).DS_Echo_Pan_Delay = panDelay;
                                this.VKoV6xpZsq.Filters_Get(id).DS_Echo_PanDelay_UseMax = panDelayUseMax;
                                this.VKoV6xpZsq.Filters_Get(id).DS_Echo_RightDelay = rightDelay;
                                this.VKoV6xpZsq.Filters_Get(id).DS_Echo_WetDryMix = wetDryMix;
                            }
                            break;
                        case 2:
                            if (id >= this.S17VmJnHSo.Filters_Count())
                                return;
                            {
                                this.S17VmJnHSo.Filters_Get(id).DS_Echo_Feedback = feedback;
                                this.S17VmJnHSo.Filters_Get(id).DS_Echo_LeftDelay = leftDelay;
                                this.S17VmJnHSo.Filters_Get(id).DS_Echo_Pan_Delay = panDelay;
                                this.S17VmJnHSo.Filters_Get(id).DS_Echo_PanDelay_UseMax = panDelayUseMax;
                                this.S17VmJnHSo.Filters_Get(id).DS_Echo_RightDelay = rightDelay;
                                this.S17VmJnHSo.Filters_Get(id).DS_Echo_WetDryMix = wetDryMix;
                            }
                            break;
                        case 3:
                            if (id >= this.edlVTG1TMw.Filters_Count())
                                return;
                            {
                                this.edlVTG1TMw.Filters_Get(id).DS_Echo_Feedback = feedback;
                                this.edlVTG1TMw.Filters_Get(id).DS_Echo_LeftDelay = leftDelay;
                                this.edlVTG1TMw.Filters_Get(id).DS_Echo_Pan_Delay = panDelay;
                                this.edlVTG1TMw.Filters_Get(id).DS_Echo_PanDelay_UseMax = panDelayUseMax;
                                this.edlVTG1TMw.Filters_Get(id).DS_Echo_RightDelay = rightDelay;
                                this.edlVTG1TMw.Filters_Get(id).DS_Echo_WetDryMix = wetDryMix;
                            }
                            break;
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Same dispatch as Audio_Effects_DS_Echo, applied to the seven flanger parameters.
        /// streamIndex -1 means all streams, and 0 to 3 mean one stream. Out-of-range stream or
        /// filter indexes are ignored without error.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Audio_Effects_DS_Flanger(int streamIndex, int id, float delay, float depth, float feedback, float frequency, int phase, bool waveformTriangle, float wetDryMix)
        {
            // Exceptions are swallowed here as well. A failure partway through leaves some flanger
            // values set and others unchanged, and the caller is not told.
            try
            {
                // PfwVuvwMPM limits only the non-negative indexes. The -1 path writes to all four
                // streams whatever its value, and an index of 4 or more that passes this check
                // matches no case.
                if (streamIndex == -1 || (streamIndex >= 0 && streamIndex < PfwVuvwMPM))
                {
                    switch (streamIndex)
                    {
                        // Each stream is tested against its own filter count, so an id that exists
                        // on only some streams still updates those streams.
                        case -1:
                            if (id < this.i3FVeygl1N.Filters_Count())
                            {
                                this.i3FVeygl1N.Filters_Get(id).DS_Flanger_Delay = delay;
                                this.i3FVeygl1N.Filters_Get(id).DS_Flanger_Depth = depth;
                                this.i3FVeygl1N.Filters_Get(id).DS_Flanger_Feedback = feedback;
                                this.i3FVeygl1N.Filters_Get(id).DS_Flanger_Frequency = frequency;
                                this.i3FVeygl1N.Filters_Get(id).DS_Flanger_Phase = phase;
                                this.i3FVeygl1N.Filters_Get(id).DS_Flanger_Waveform_Triangle = waveformTriangle;
                                this.i3FVeygl1N.Filters_Get(id).DS_Flanger_WetDryMix = wetDryMix;
                            }

                            if (id < this.VKoV6xpZsq.Filters_Count())
                            {
                                this.VKoV6xpZsq.Filters_Get(id).DS_Flanger_Delay = delay;
                                this.VKoV6xpZsq.Filters_Get(id).DS_Flanger_Depth = depth;
                                this.VKoV6xpZsq.Filters_Get(id).DS_Flanger_Feedback = feedback;
                                this.VKoV6xpZsq.Filters_Get(id).DS_Flanger_Frequency = frequency;
                                this.VKoV6xpZsq.Filters_Get(id).DS_Flanger_Phase = phase;
                                this.VKoV6xpZsq.Filters_Get(id).DS_Flanger_Waveform_Triangle = waveformTriangle;
                                this.VKoV6xpZsq.Filters_Get(id).DS_Flanger_WetDryMix = wetDryMix;
                            }

                            if (id < this.S17VmJnHSo.Filters_Count())
                            {
                                this.S17VmJnHSo.Filters_Get(id).DS_Flanger_Delay = delay;
                                this.S17VmJnHSo.Filters_Get(id).DS_Flanger_Depth = depth;
                                this.S17VmJnHSo.Filters_Get(id).DS_Flanger_Feedback = feedback;
                                this.S17VmJnHSo.Filters_Get(id).DS_Flanger_Frequency = frequency;
                                this.S17VmJnHSo.Filters_Get(id).DS_Flanger_Phase = phase;
                                this.S17VmJnHSo.Filters_Get(id).DS_Flanger_Waveform_Triangle = waveformTriangle;
                                this.S17VmJnHSo.Filters_Get(id).DS_Flanger_WetDryMix = wetDryMix;
                            }

                            if (id < this.edlVTG1TMw.Filters_Count())
                            {
                                this.edlVTG1TMw.Filters_Get(id).DS_Flanger_Delay = delay;
                                this.edlVTG1TMw.Filters_Get(id).DS_Flanger_Depth = depth;
                                this.edlVTG1TMw.Filters_Get(id).DS_Flanger_Feedback = feedback;
                                this.edlVTG1TMw.Filters_Get(id).DS_Flanger_Frequency = frequency;
                                this.edlVTG1TMw.Filters_Get(id).DS_Flanger_Phase = phase;
                                this.edlVTG1TMw.Filters_Get(id).DS_Flanger_Waveform_Triangle = waveformTriangle;
                                this.edlVTG1TMw.Filters_Get(id).DS_Flanger_WetDryMix = wetDryMix;
                            }
                            break;
                        case 0:
                            // Equivalent to break: the method ends after the switch either way, so
                            // the single-stream cases and the -1 case currently finish the same
                            // way.
                            if (id >= this.i3FVeygl1N.Filters_Count())
                                return;
                            {
                                this.i3FVeygl1N.Filters_Get(id).DS_Flanger_Delay = delay;
                                this.i3FVeygl1N.Filters_Get(id).DS_Flanger_Depth = depth;
                                this.i3FVeygl1N.Filters_Get(id).DS_Flanger_Feedback = feedback;
                                this.i3FVeygl1N.Filters_Get(id).DS_Flanger_Frequency = frequency;
                                this.i3FVeygl1N.Filters_Get(id).DS_Flanger_Phase = phase;
                                this.i3FVeygl1N.Filters_Get(id).DS_Flanger_Waveform_Triangle = waveformTriangle;
                                this.i3FVeygl1N.Filters_Get(id).DS_Flanger_WetDryMix = wetDryMix;
                            }
                            break;
                        case 1:
                            if (id >= this.VKoV6xpZsq.Filters_Count())
                                return;
                            {
                                this.VKoV6xpZsq.Filters_Get(id).DS_Flanger_Delay = delay;
                                this.VKoV6xpZsq.Filters_Get(id).DS_Flanger_Depth = depth;
                                this.VKoV6xpZsq.Filters_Get(id).DS_Flanger_Feedback = feedback;
                                this.VKoV6xpZsq.Filters_Get(id).DS_Flanger_Frequency = frequency;
                                this.VKoV6xpZsq.Filters_Get(id).DS_Flanger_Phase = phase;
                                this.VKoV6xpZsq.Filters_Get(id).DS_Flanger_Waveform_Triangle = waveformTriangle;
                                this.VKoV6xpZsq.Filters_Get(id).DS_Flanger_WetDryMix = wetDryMix;
                            }
                            break;
                        case 2:
                            if (id >= this.S17VmJnHSo.Filters_Count())
                                return;
                            {
                                this.S17VmJnHSo.Filters_Get(id).DS_Flanger_Delay = delay;
                                this.S17VmJnHSo.Filters_Get(id).DS_Flanger_Depth = depth;
                                this.S17VmJnHSo.Filters_Get(id).DS_Flanger_Feedback = feedback;
                                this.S17VmJnHSo.Filters_Get(id).DS_Flanger_Frequency = frequency;
                                this.S17VmJnHSo.Filters_Get(id).DS_Flanger_Phase = phase;
                                this.S17VmJnHSo.Filters_Get(id).DS_Flanger_Waveform_Triangle = waveformTriangle;
                                this.S17VmJnHSo.Filters_Get(id).DS_Flanger_WetDryMix = wetDryMix;
                            }
                            break;
                        case 3:
                            if (id >= this.edlVTG1TMw.Filters_Count())
                                return;
                            {
                                this.edlVTG1TMw.Filters_Get(id).DS_Flanger_Delay = delay;
                                this.edlVTG1TMw.Filters_Get(id).DS_Flanger_Depth = depth;
                                this.edlVTG1TMw.Filters_Get(id).DS_Flanger_Feedback = feedback;
                                this.edlVTG1TMw.Filters_Get(id).DS_Flanger_Frequency = frequency;
                                this.edlVTG1TMw.Filters_Get(id).DS_Flanger_Phase = phase;
                                this.edlVTG1TMw.Filters_Get(id).DS_Flanger_Waveform_Triangle = waveformTriangle;
                                this.edlVTG1TMw.Filters_Get(id).DS_Flanger_WetDryMix = wetDryMix;
                            }
                            break;
                    }
                }
            }
            catch { }
        }
        #endregion
    }
}
