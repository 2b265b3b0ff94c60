/*
 * Converts TV tuner format names to enum values, sweeps a running capture's DirectShow tuner
 * across frequencies or channels, and manages the list of in-place video effects. The scan routine
 * takes the slave as its argument and checks that capture is running in a tuner-capable mode. It
 * then finds IAMTVTuner on the capture source through the capture graph builder and steps through
 * a range, reporting each step through FireTVTunerScanEvent. Setting _scan_pause ends the sweep at
 * the next step. The effect methods share _inplaceVideoEffects: Deinterlace_Blend looks for an
 * entry with a matching ID before appending one, and Video_Effects_Clear empties the list.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using DirectShowLib;

using VisioForge.MediaFramework;
using VisioForge.MediaFramework.Classes;
using VisioForge.Shared.MFP;
using VisioForge.Types;

namespace VisioForge.Controls.VideoCapture
{
    /// <summary>
    /// Video Capture control for a tuner slave.
    /// </summary>
    public sealed partial class VideoCaptureSlave : IDisposable
    {
        #region TV Tuner Commands

        /// <summary>
        /// Convert string type to video format.
        /// </summary>
        /// <returns>The video format.</returns>
        /// <param name="format">String.</param>
        public VFTVTunerVideoFormat TVTuner_TVFormat_FromString(string format)
        {
            // Matching is exact and case-sensitive, so "pal b" or "PAL  B" falls through to the
            // default branch. A null string also lands in the default branch, because a C# string
            // switch matches no case label for null.
            switch (format)
            {
                case "Current":
                    return VFTVTunerVideoFormat.Current;
                case "NTSC M":
                    return VFTVTunerVideoFormat.NTSC_M;
                case "NTSC M J":
                    return VFTVTunerVideoFormat.NTSC_M_J;
                case "NTSC 433":
                    return VFTVTunerVideoFormat.NTSC_433;
                case "PAL B":
                    return VFTVTunerVideoFormat.PAL_B;
                case "PAL D":
                    return VFTVTunerVideoFormat.PAL_D;
                case "PAL H":
                    return VFTVTunerVideoFormat.PAL_H;
                case "PAL I":
                    return VFTVTunerVideoFormat.PAL_I;
                case "PAL M":
                    return VFTVTunerVideoFormat.PAL_M;
                case "PAL N":
                    return VFTVTunerVideoFormat.PAL_N;
                case "PAL 60":
                    return VFTVTunerVideoFormat.PAL_60;
                case "SECAM B":
                    return VFTVTunerVideoFormat.SECAM_B;
                case "SECAM D":
                    return VFTVTunerVideoFormat.SECAM_D;
                case "SECAM G":
                    return VFTVTunerVideoFormat.SECAM_G;
                case "SECAM H":
                    return VFTVTunerVideoFormat.SECAM_H;
                case "SECAM K":
                    return VFTVTunerVideoFormat.SECAM_K;
                case "SECAM K1":
                    return VFTVTunerVideoFormat.SECAM_K1;
                case "SECAM L":
                    return VFTVTunerVideoFormat.SECAM_L;
                case "SECAM L1":
                    return VFTVTunerVideoFormat.SECAM_L1;
                case "PAL N COMBO":
                    return VFTVTunerVideoFormat.PAL_N_COMBO;
                default:
                    {
                        // An unrecognised name is logged rather than thrown, and Current is
                        // returned so the caller keeps the tuner's present format.
                        _logger.Error("Unknown TV Tuner sub-channel format.");
                        return VFTVTunerVideoFormat.Current;
                    }
            }
        }

        /// <summary>
        /// Gets the formats of the TV.
        /// </summary>
        /// <returns>The formats.</returns>
        public List<string> TVTuner_TVFormats()
        {
            try
            {
                // The field itself is returned, not a copy, so a caller that changes the list also
                // changes the list held by this control.
                return _tvformats;
            }
            catch (Exception fex)
            {
                return new List<string>();
            }
        }

        #endregion

        #region TV Tuner Events

        /// <summary>
        /// Its single object parameter suits a thread-start callback. The parameter must be a
        /// VideoCaptureSlave or the cast throws. Tuner state is read from that slave, while errors
        /// go to this instance's logger.
        /// </summary>
        private void scan_thread_tvt(object o)
        {
            VideoCaptureSlave slave = (VideoCaptureSlave)o;
            VFTVChannel res = new VFTVChannel();

            // Without a configured tuner name there is nothing to scan, so the method returns
            // silently, with no log entry and no completion event.
            if (string.IsNullOrEmpty(slave.TVTuner_Name)) return;

            if (slave.Status != VFVideoCaptureStatus.Run)
            {
                _logger.Error("Please start the capture first.");
                return;
            }

            // Only PreviewAudio and TVTuner modes allow a scan. Any other mode logs the same
            // "start the capture first" message as a stopped capture.
            if (slave.Video_CaptureMode != VFVideoCaptureMode.PreviewAudio && slave.Video_CaptureMode != VFVideoCaptureMode.TVTuner)
            {
                _logger.Error("Please start the capture first.");
                return;
            }

            if (slave._captureGraphBuilder == null)
            {
                return;
            }

            if (slave._videoCaptureSource == null)
            {
                return;
            }

            // The flag is cleared before the sweep so that a stop request from an earlier scan
            // does not end this one at once. Each loop iteration reads it, so setting it to true
            // from elsewhere stops the sweep before the next tune.
            slave._scan_pause = false;

            IAMTVTuner tun = null;
            System.Guid TVTunerIID = typeof(IAMTVTuner).GUID;
            object tunerObj;
            int tuner_result;

            // With no pin category or media type given, FindInterface searches the graph around
            // the capture source filter for any object that exposes IAMTVTuner. A nonzero HRESULT
            // means none was found, and the scan returns without an event.
            tuner_result = slave._captureGraphBuilder.FindInterface(null, null, slave._videoCaptureSource.Filter as IBaseFilter, TVTunerIID, out tunerObj);

            if (tuner_result != 0) return;

            tun = tunerObj as IAMTVTuner;

            if (tun == null) return;

            try
            {
                // The tuner's current mode picks the sweep. FM radio sweeps either raw frequencies
                // or channel numbers, and every other mode sweeps TV channels.
                AMTunerModeType currentMode;
                tun.get_Mode(out currentMode);

                int channel = 0;
                int progress = 0;
                AMTunerSignalStrength strength = AMTunerSignalStrength.NoSignal;
                int freq = 0;
                int audiofreq = 0;

                switch (currentMode)
                {
                    // frequency mode
                    case AMTunerModeType.FMRadio:
                        {
                            int minChannel;
                            int maxChannel;
                            tun.ChannelMinMax(out minChannel, out maxChannel);

                            // A channel maximum above 1000 is taken to mean the tuner accepts
                            // frequencies directly. The sweep then runs from
                            // TVTuner_FM_Tuning_StartFrequency to TVTuner_FM_Tuning_StopFrequency
                            // in steps of TVTuner_FM_Tuning_Step, and both ends are included.
                            if (maxChannel > 1000)
                            {
                                freq = slave.TVTuner_FM_Tuning_StartFrequency;

                                while (freq <= slave.TVTuner_FM_Tuning_StopFrequency)
                                {
                                    if (slave._scan_pause) break;

                                    // A tuning failure is only logged. The loop still reads signal
                                    // strength and raises an event for that frequency, so
                                    // listeners see every step of the range.
                                    int ret_code = tun.put_Channel(freq, AMTunerSubChannel.NoTune, AMTunerSubChannel.NoTune);

                                    if (ret_code != 0)
                                    {
                                        _logger.Error(string.Format("Unable to tune the frequency {0}.", freq));
                                    }

                                    // present or not
                                    tun.SignalPresent(out strength);
                                    tun.get_AudioFrequency(out audiofreq);

                                    // progress bar
                                    if (slave.FireTVTunerScanEvent != null)
                                    {
                                        // Progress is the share of the frequency range already
                                        // covered, truncated by the int cast. With start 100, stop
                                        // 200 and freq 150, it is (50 / 100.0) * 100 = 50.
                                        progress = (int)((freq - slave.TVTuner_FM_Tuning_StartFrequency) / (double)(slave.TVTuner_FM_Tuning_StopFrequency - slave.TVTuner_FM_Tuning_StartFrequency) * 100d);

                                        // Any strength above zero counts as a signal. The event
                                        // then carries the tuned frequency and the audio frequency
                                        // read back from the tuner.
                                        if ((int)strength > 0)
                                        {
                                            slave.FireTVTunerScanEvent(slave, new TVTunerTuneChannelsEventArgs(true, freq, audiofreq, progress));
                                        }
                                        else
                                        {
                                            slave.FireTVTunerScanEvent(slave, new TVTunerTuneChannelsEventArgs(false, freq, audiofreq, progress));
                                        }
                                    }

                                    freq += slave.TVTuner_FM_Tuning_Step;
                                }
                            }
                            else
                            {
                                // In this branch StartFreq and EndFreq are used as channel
                                // numbers, and the channel is incremented by one each pass.
                                channel = slave.StartFreq;

                                while (channel <= slave.EndFreq)
                                {
                                    if (slave._scan_pause) break;

                                    int ret_code = tun.put_Channel(channel, AMTunerSubChannel.NoTune, AMTunerSubChannel.NoTune);

                                    if (ret_code != 0 && slave.FireAsyncErrorsEvent != null)
                                    {
                                        _logger.Error("Unable to tune the channel " + channel);
                                    }

                                    // determine if a signal is present
                                    tun.SignalPresent(out strength);
                                    // The event for this branch reports the channel number
                                    // together with the video frequency the tuner reports for it.
                                    tun.get_VideoFrequency(out freq);

                                    if (slave.FireTVTunerScanEvent != null)
                                    {
                                        // Progress is the share of the swept range already
                                        // passed. Integer arithmetic truncates. With start 2, end
                                        // 69 and channel 35, progress is (33 * 100) / 67 = 49. A
                                        // range of one channel reports 100.
                                        progress = slave.EndFreq > slave.StartFreq ? ((channel - slave.StartFreq) * 100) / (slave.EndFreq - slave.StartFreq) : 100;
                                        if ((int)strength > 0)
                                        {
                                            slave.FireTVTunerScanEvent(slave, new TVTunerTuneChannelsEventArgs(true, channel, freq, progress));
                                        }
                                        else
                                        {
                                            slave.FireTVTunerScanEvent(slave, new TVTunerTuneChannelsEventArgs(false, channel, freq, progress));
                                        }
                                    }

                                    channel++;
                                }
                            }
                        }
                        break;

                    // channels mode
                    default:
                        {
                            // TV mode sweeps every channel from TVTuner_ChannelMin to
                            // TVTuner_ChannelMax, both ends included.
                            channel = slave.TVTuner_ChannelMin;

                            while (channel <= slave.TVTuner_ChannelMax)
                            {
                                if (slave._scan_pause) break;

                                // put the tuner on the specified channel
                                int ret_code = tun.put_Channel(channel,
                                    AMTunerSubChannel.NoTune,
                                    AMTunerSubChannel.NoTune);

                                if (ret_code != 0)
                                {
                                    _logger.Error(string.Format("Unable to tune the channel {0}.", channel));
                                }

                                // determine if a signal is present
                                tun.SignalPresent(out strength);

                                if (slave.FireTVTunerScanEvent != null)
                                {
                                    // As in the FM branch, progress is the share of the swept
                                    // range and the cast truncates toward zero. Channel 5 in a
                                    // range of 0 to 10 gives 50. A range of one channel reports 100.
                                    progress = slave.TVTuner_ChannelMax > slave.TVTuner_ChannelMin ? (int)((channel - slave.TVTuner_ChannelMin) / (double)(slave.TVTuner_ChannelMax - slave.TVTuner_ChannelMin) * 100d) : 100;

                                    // res gathers this step's values. Only its SignalPresent flag
                                    // feeds the event, and the frequency slot of the event is
                                    // always 0 in this mode.
                                    res.Channel = channel;
                                    res.Frequency = 0;
                                    res.Progress = progress;

                                    // This branch requires exactly SignalPresent, while the FM
                                    // branches accept any positive strength.
                                    if (strength == AMTunerSignalStrength.SignalPresent)
                                    {
                                        res.SignalPresent = true;
                                    }
                                    else
                                    {
                                        res.SignalPresent = false;
                                    }

                                    slave.FireTVTunerScanEvent(slave, new TVTunerTuneChannelsEventArgs(res.SignalPresent, channel, 0, progress));
                                }

                                channel++;
                            }
                        }
                        break;
                }

                // After the loop ends, whether it finished or was paused, a last event with
                // channel -1, frequency -1 and progress 100 tells listeners the scan is over.
                if (slave.FireTVTunerScanEvent != null)
                {
                    slave.FireTVTunerScanEvent(slave, new TVTunerTuneChannelsEventArgs(false, -1, -1, 100));
                }
            }
            catch (Exception fex)
            {
                // Any exception during tuning ends the scan with a log entry. In that case no
                // completion event is raised.
                _logger.Error("Failed to catch the signal frequency");
            }
        }

        #endregion

        #region Video Effects

        /// <summary>
        /// Removes all video effects.
        /// </summary>
        public void Video_Effects_Clear()
        {
            try
            {
                // Removing every effect leaves nothing for the per-ID lookup in the add methods to
                // match, so the next add for any ID appends a fresh entry.
                _inplaceVideoEffects.Clear();
            }
            catch (Exception ex)
            {
                // Failures are logged only when Debug_Mode is on. Otherwise they are dropped and
                // the caller gets no signal.
                if (Debug_Mode) _logger.Error("Video_Effects_Clear: " + ExceptionHelpers.PrintExceptionInfo(ex));
            }
        }

        /// <summary>
        /// Gives a new effect a known starting state. Text-logo fields get fixed defaults, such as
        /// the placeholder text "Hello!!!", black font on a transparent background, and no border,
        /// gradient, rotation or flip. ID, enabled flag, times and the generic value slots are set
        /// to zero or false. Callers set their own ID and settings after this call, so these
        /// defaults apply only to fields they leave alone.
        /// </summary>
        private static void Video_Effects_Reset_Item(ref VFMFPVideoEffect eff)
        {
            eff.TextLogo.BGShape = false;
            eff.TextLogo.BGShapeType = VFTextShapeType.Rectangle;
            eff.TextLogo.X = 0;
            eff.TextLogo.Y = 0;
            eff.TextLogo.BGShapeX = 0;
            eff.TextLogo.BGShapeY = 0;
            eff.TextLogo.BGShapeWidth = 0;
            eff.TextLogo.BGShapeHeight = 0;
            eff.TextLogo.BGShapeColor = Color.Red;
            eff.TextLogo.Text = "Hello!!!";
            eff.TextLogo.DrawQuality = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
            eff.TextLogo.Antialiasing = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            eff.TextLogo.RectWidth = 0;
            eff.TextLogo.RectHeight = 0;
            eff.TextLogo.RotationMode = VFTextRotationMode.None;
            eff.TextLogo.FontColor = Color.Black;
            eff.TextLogo.BGColor = Color.Transparent;
            eff.TextLogo.TransparentBg = true;
            eff.TextLogo.Gradient = false;
            eff.TextLogo.GradientMode = VFTextGradientMode.Horizontal;
            eff.TextLogo.GradientColor1 = Color.White;
            eff.TextLogo.GradientColor2 = Color.Black;
            eff.TextLogo.BorderMode = VFTextEffectMode.NoBorder;
            eff.TextLogo.InnerBorderColor = Color.White;
            eff.TextLogo.InnerBorderSize = 1;
            eff.TextLogo.OuterBorderColor = Color.Black;
            eff.TextLogo.OuterBorderSize = 1;
            eff.TextLogo.FlipMode = VFTextFlipMode.None;
            eff.TextLogo.Transp = 255;

            // ID is cleared here, so a caller that skips setting its own ID would add an entry
            // with ID 0.
            eff.ID = 0;
            eff.Enabled = false;
            eff.StartTime = 0;
            eff.StopTime = 0;

            eff.ValueI1 = 0;
            eff.ValueI2 = 0;
            eff.ValueI1Stop = 0;
            eff.ValueI2Stop = 0;
            eff.ValueD1 = 0;
            eff.ValueD1Stop = 0;
        }

        /// <summary>
        /// Adds the video effect: deinterlace blend.
        /// </summary>
        /// <param name="id">Effect ID.</param>
        /// <param name="startTime">Start time (in ms).</param>
        /// <param name="stopTime">Stop time (in ms).</param>
        /// <param name="enabled">Is effect enabled?</param>
        /// <param name="threshold1">Threshold 1.</param>
        /// <param name="threshold2">Threshold 2.</param>
        /// <param name="constants1">Constants 1.</param>
        /// <param name="constants2">Constants 2.</param>
        public void Video_Effects_Deinterlace_Blend(int id, int startTime, int stopTime, bool enabled, byte threshold1, byte threshold2, double constants1, double constants2)
        {
            try
            {
                bool ni = false;

                // The list is searched in order and the loop stops at the first entry whose ID
                // equals id. ni records that a match was found, so no second entry with that ID is
                // appended.
                for (int i = 0; i < _inplaceVideoEffects.Count; i++)
                {
                    VFMFPVideoEffect eff = _inplaceVideoEffects[i];
                    if (eff.ID == id)
                    {
                        ni = true;
                        // Type is assigned as well, so an ID used earlier for a different effect
                        // kind is switched to deinterlace blend.
                        eff.Type = VFVideoEffectType.DeinterlaceBlend;
                        eff.Enabled = enabled;
                        eff.StartTime = startTime;
                        eff.StopTime = stopTime;
                        eff.DeintBlend.BlendThresh1 = threshold1;
                        eff.DeintBlend.BlendThresh2 = threshold2;
                        eff.DeintBlend.BlendConstants1 = constants1;
                        eff.DeintBlend.BlendConstants2 = constants2;
                        break;
                    }
                }

                if (!ni)
                {
                    // With no match, a new effect is built from the reset defaults and then given
                    // this call's ID, timing, enabled state and blend settings before it is
                    // appended.
                    VFMFPVideoEffect eff = new VFMFPVideoEffect();
                    Video_Effects_Reset_Item(ref eff);

                    eff.ID = id;
                    eff.Enabled = enabled;
                    eff.StartTime = startTime;
                    eff.StopTime = stopTime;
                    eff.Type = VFVideoEffectType.DeinterlaceBlend;

                    eff.DeintBlend.BlendThresh1 = threshold1;
                    eff.DeintBlend.BlendThresh2 = threshold2;

                    eff.DeintBlend.BlendConstants1 = constants1;
                    eff.DeintBlend.BlendConstants2 = constants2;

                    _inplaceVideoEffects.Add(eff);
                }

            }
            catch (Exception ex)
            {
                // As in Video_Effects_Clear, an exception is logged only in Debug_Mode. In that
                // case the effect list may not hold the requested settings.
                if (Debug_Mode) _logger.Error("Video_Effects_Deinterlace_Blend: " + ExceptionHelpers.PrintExceptionInfo(ex));
            }
        }



        #endregion
    }
}
