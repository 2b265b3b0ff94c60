using System;
using System.Runtime.CompilerServices;

namespace VisioForge.Controls.MediaPlayer
{
    public sealed partial class MediaPlayerSlave : IDisposable
    {
        #region audio_effects

        /// <summary>
        /// Applies compressor settings to the filter at position id. streamIndex -1 targets every
        /// stream at once; 0 to 3 target a single stream. Invalid input is dropped without any
        /// error being reported.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Audio_Effects_DS_Compressor(int streamIndex, int id, float attack, float gain, float preDelay, float ratio, float release, float threshold)
        {
            // Any exception thrown while setting a property is swallowed, and the method returns
            // normally. Settings assigned before the throw stay applied, so a filter can be left
            // partly updated.
            try
            {
                // Only -1 is accepted below zero, and any other index must be under PfwVuvwMPM.
                // For example, with PfwVuvwMPM = 2, the values -1, 0 and 1 pass, while 2 and -5
                // return at once.
                if (streamIndex != -1 && (streamIndex < 0 || streamIndex >= PfwVuvwMPM))
                    return;

                // The broadcast path skips the PfwVuvwMPM bound. All four filter lists are
                // visited, whatever PfwVuvwMPM holds.
                if (streamIndex == -1)
                {
                    // Each list is bounds-checked on its own, so one id can hit some lists and
                    // miss others. For example, id = 1 with counts 3, 1, 2, 0 updates only the
                    // first and third lists.
                    if (id < i3FVeygl1N.Filters_Count())
                    {
                        i3FVeygl1N.Filters_Get(id).DS_Compressor_Attack = attack;
                        i3FVeygl1N.Filters_Get(id).DS_Compressor_Gain = gain;
                        i3FVeygl1N.Filters_Get(id).DS_Compressor_PreDelay = preDelay;
                        i3FVeygl1N.Filters_Get(id).DS_Compressor_Ratio = ratio;
                        i3FVeygl1N.Filters_Get(id).DS_Compressor_Release = release;
                        i3FVeygl1N.Filters_Get(id).DS_Compressor_Threshold = threshold;
                    }

                    if (id < VKoV6xpZsq.Filters_Count())
                    {
                        VKoV6xpZsq.Filters_Get(id).DS_Compressor_Attack = attack;
                        VKoV6xpZsq.Filters_Get(id).DS_Compressor_Gain = gain;
                        VKoV6xpZsq.Filters_Get(id).DS_Compressor_PreDelay = preDelay;
                        VKoV6xpZsq.Filters_Get(id).DS_Compressor_Ratio = ratio;
                        VKoV6xpZsq.Filters_Get(id).DS_Compressor_Release = release;
                        VKoV6xpZsq.Filters_Get(id).DS_Compressor_Threshold = threshold;
                    }

                    if (id < S17VmJnHSo.Filters_Count())
                    {
                        S17VmJnHSo.Filters_Get(id).DS_Compressor_Attack = attack;
                        S17VmJnHSo.Filters_Get(id).DS_Compressor_Gain = gain;
                        S17VmJnHSo.Filters_Get(id).DS_Compressor_PreDelay = preDelay;
                        S17VmJnHSo.Filters_Get(id).DS_Compressor_Ratio = ratio;
                        S17VmJnHSo.Filters_Get(id).DS_Compressor_Release = release;
                        S17VmJnHSo.Filters_Get(id).DS_Compressor_Threshold = threshold;
                    }

                    if (id < edlVTG1TMw.Filters_Count())
                    {
                        edlVTG1TMw.Filters_Get(id).DS_Compressor_Attack = attack;
                        edlVTG1TMw.Filters_Get(id).DS_Compressor_Gain = gain;
                        edlVTG1TMw.Filters_Get(id).DS_Compressor_PreDelay = preDelay;
                        edlVTG1TMw.Filters_Get(id).DS_Compressor_Ratio = ratio;
                        edlVTG1TMw.Filters_Get(id).DS_Compressor_Release = release;
                        edlVTG1TMw.Filters_Get(id).DS_Compressor_Threshold = threshold;
                    }
                }
                else
                {
                    // An index that passed the guard but is 4 or higher matches no case and
                    // changes nothing.
                    switch (streamIndex)
                    {
                        // The stream number fixes which list is used: 0 is i3FVeygl1N, 1 is
                        // VKoV6xpZsq, 2 is S17VmJnHSo and 3 is edlVTG1TMw. The broadcast path
                        // visits them in the same order.
                        case 0:
                            if (id < i3FVeygl1N.Filters_Count())
                            {
                                i3FVeygl1N.Filters_Get(id).DS_Compressor_Attack = attack;
                                i3FVeygl1N.Filters_Get(id).DS_Compressor_Gain = gain;
                                i3FVeygl1N.Filters_Get(id).DS_Compressor_PreDelay = preDelay;
                                i3FVeygl1N.Filters_Get(id).DS_Compressor_Ratio = ratio;
                                i3FVeygl1N.Filters_Get(id).DS_Compressor_Release = release;
                                i3FVeygl1N.Filters_Get(id).DS_Compressor_Threshold = threshold;
                            }
                            break;
                        case 1:
                            if (id < VKoV6xpZsq.Filters_Count())
                            {
                                VKoV6xpZsq.Filters_Get(id).DS_Compressor_Attack = attack;
                                VKoV6xpZsq.Filters_Get(id).DS_Compressor_Gain = gain;
                                VKoV6xpZsq.Filters_Get(id).DS_Compressor_PreDelay = preDelay;
                                VKoV6xpZsq.Filters_Get(id).DS_Compressor_Ratio = ratio;
                                VKoV6xpZsq.Filters_Get(id).DS_Compressor_Release = release;
                                VKoV6xpZsq.Filters_Get(id).DS_Compressor_Threshold = threshold;
                            }
                            break;
                        case 2:
                            if (id < S17VmJnHSo.Filters_Count())
                            {
                                S17VmJnHSo.Filters_Get(id).DS_Compressor_Attack = attack;
                                S17VmJnHSo.Filters_Get(id).DS_Compressor_Gain = gain;
                                S17VmJnHSo.Filters_Get(id).DS_Compressor_PreDelay = preDelay;
                                S17VmJnHSo.Filters_Get(id).DS_Compressor_Ratio = ratio;
                                S17VmJnHSo.Filters_Get(id).DS_Compressor_Release = release;
                                S17VmJnHSo.Filters_Get(id).DS_Compressor_Threshold = threshold;
                            }
                            break;
                        case 3:
                            if (id < edlVTG1TMw.Filters_Count())
                            {
                                edlVTG1TMw.Filters_Get(id).DS_Compressor_Attack = attack;
                                edlVTG1TMw.Filters_Get(id).DS_Compressor_Gain = gain;
                                edlVTG1TMw.Filters_Get(id).DS_Compressor_PreDelay = preDelay;
                                edlVTG1TMw.Filters_Get(id).DS_Compressor_Ratio = ratio;
                                edlVTG1TMw.Filters_Get(id).DS_Compressor_Release = release;
                                edlVTG1TMw.Filters_Get(id).DS_Compressor_Threshold = threshold;
                            }
                            break;
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Applies distortion settings to the filter at position id. It follows the same stream
        /// rules as Audio_Effects_DS_Compressor: -1 means all streams, and 0 to 3 mean one stream.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Audio_Effects_DS_Distortion(int streamIndex, int id, float edge, float gain, float postEQBandwidth, float postEQCenterFrequency, float preLowpassCutOff)
        {
            // An exception from any setter ends the call without notice. Properties set earlier
            // keep their new values, and the rest keep their old ones.
            try
            {
                // Any value other than -1 must fall in 0 to PfwVuvwMPM - 1. Everything else leaves
                // all filters unchanged.
                if (streamIndex != -1 && (streamIndex < 0 || streamIndex >= PfwVuvwMPM))
                    return;

                // In this path a list shorter than id + 1 is skipped, and the remaining lists are
                // still updated.
                if (streamIndex == -1)
                {
                    if (id < i3FVeygl1N.Filters_Count())
                    {
                        i3FVeygl1N.Filters_Get(id).DS_Distortion_Edge = edge;
                        i3FVeygl1N.Filters_Get(id).DS_Distortion_Gain = gain;
                        i3FVeygl1N.Filters_Get(id).DS_Distortion_PostEQBandwidth = postEQBandwidth;
                        i3FVeygl1N.Filters_Get(id).DS_Distortion_PostEQCenterFrequency = postEQCenterFrequency;
                        i3FVeygl1N.Filters_Get(id).DS_Distortion_PreLowpassCutoff = preLowpassCutOff;
                    }

                    if (id < VKoV6xpZsq.Filters_Count())
                    {
                        VKoV6xpZsq.Filters_Get(id).DS_Distortion_Edge = edge;
                        VKoV6xpZsq.Filters_Get(id).DS_Distortion_Gain = gain;
                        VKoV6xpZsq.Filters_Get(id).DS_Distortion_PostEQBandwidth = postEQBandwidth;
                        VKoV6xpZsq.Filters_Get(id).DS_Distortion_PostEQCenterFrequency = postEQCenterFrequency;
                        VKoV6xpZsq.Filters_Get(id).DS_Distortion_PreLowpassCutoff = preLowpassCutOff;
                    }

                    if (id < S17VmJnHSo.Filters_Count())
                    {
                        S17VmJnHSo.Filters_Get(id).DS_Distortion_Edge = edge;
                        S17VmJnHSo.Filters_Get(id).DS_Distortion_Gain = gain;
                        S17VmJnHSo.Filters_Get(id).DS_Distortion_PostEQBandwidth = postEQBandwidth;
                        S17VmJnHSo.Filters_Get(id).DS_Distortion_PostEQCenterFrequency = postEQCenterFrequency;
                        S17VmJnHSo.Filters_Get(id).DS_Distortion_PreLowpassCutoff = preLowpassCutOff;
                    }

                    if (id < edlVTG1TMw.Filters_Count())
                    {
                        edlVTG1TMw.Filters_Get(id).DS_Distortion_Edge = edge;
                        edlVTG1TMw.Filters_Get(id).DS_Distortion_Gain = gain;
                        edlVTG1TMw.Filters_Get(id).DS_Distortion_PostEQBandwidth = postEQBandwidth;
                        edlVTG1TMw.Filters_Get(id).DS_Distortion_PostEQCenterFrequency = postEQCenterFrequency;
                        edlVTG1TMw.Filters_Get(id).DS_Distortion_PreLowpassCutoff = preLowpassCutOff;
                    }
                }
                else
                {
                    // Stream indexes map to the same lists as in the compressor method. An index
                    // of 4 or more that is below PfwVuvwMPM falls through with no effect.
                    switch (streamIndex)
                    {
                        case 0:
                            if (id < i3FVeygl1N.Filters_Count())
                            {
                                i3FVeygl1N.Filters_Get(id).DS_Distortion_Edge = edge;
                                i3FVeygl1N.Filters_Get(id).DS_Distortion_Gain = gain;
                                i3FVeygl1N.Filters_Get(id).DS_Distortion_PostEQBandwidth = postEQBandwidth;
                                i3FVeygl1N.Filters_Get(id).DS_Distortion_PostEQCenterFrequency = postEQCenterFrequency;
                                i3FVeygl1N.Filters_Get(id).DS_Distortion_PreLowpassCutoff = preLowpassCutOff;
                            }
                            break;
                        case 1:
                            if (id < VKoV6xpZsq.Filters_Count())
                            {
                                VKoV6xpZsq.Filters_Get(id).DS_Distortion_Edge = edge;
                                VKoV6xpZsq.Filters_Get(id).DS_Distortion_Gain = gain;
                                VKoV6xpZsq.Filters_Get(id).DS_Distortion_PostEQBandwidth = postEQBandwidth;
                                VKoV6xpZsq.Filters_Get(id).DS_Distortion_PostEQCenterFrequency = postEQCenterFrequency;
                                VKoV6xpZsq.Filters_Get(id).DS_Distortion_PreLowpassCutoff = preLowpassCutOff;
                            }
                            break;
                        case 2:
                            if (id < S17VmJnHSo.Filters_Count())
                            {
                                S17VmJnHSo.Filters_Get(id).DS_Distortion_Edge = edge;
                                S17VmJnHSo.Filters_Get(id).DS_Distortion_Gain = gain;
                                S17VmJnHSo.Filters_Get(id).DS_Distortion_PostEQBandwidth = postEQBandwidth;
                                S17VmJnHSo.Filters_Get(id).DS_Distortion_PostEQCenterFrequency = postEQCenterFrequency;
                                S17VmJnHSo.Filters_Get(id).DS_Distortion_PreLowpassCutoff = preLowpassCutOff;
                            }
                            break;
                        case 3:
                            if (id < edlVTG1TMw.Filters_Count())
                            {
                                edlVTG1TMw.Filters_Get(id).DS_Distortion_Edge = edge;
                                edlVTG1TMw.Filters_Get(id).DS_Distortion_Gain = gain;
                                edlVTG1TMw.Filters_Get(id).DS_Distortion_PostEQBandwidth = postEQBandwidth;
                                edlVTG1TMw.Filters_Get(id).DS_Distortion_PostEQCenterFrequency = postEQCenterFrequency;
                                edlVTG1TMw.Filters_Get(id).DS_Distortion_PreLowpassCutoff = preLowpassCutOff;
                            }
                            break;
                    }
                }
            }
            catch
            {
            }
        }

        #endregion
    }
}
