/*
 * Wires host-control and system events to the video renderer and the DVD navigator, and provides
 * static setters for audio-effect filters that take untyped objects. AddVideoHandlers attaches
 * paint, resize, move and mouse handlers to FHost when it is set, and subscribes to
 * display-setting changes. RemoveHandlers detaches that same set. Mouse events reach the DVD
 * control only for disk sources, and display changes reach only the VMR9 windowless control. Each
 * audio helper casts its object arguments to VFDSPFilter or DSAudioEffects, so an argument of
 * another type throws InvalidCastException at the cast.
 */
using System;
using System.Windows.Forms;

using DirectShowLib;
using DirectShowLib.Dvd;

using Microsoft.Win32;

using VisioForge.MediaFramework.AudioEffects;
using VisioForge.MediaFramework.Classes;
using VisioForge.Types;

namespace VisioForge.MediaPlayer
{
    /// <summary>
    /// VisioForge media player class.
    /// </summary>
    /// <remarks>Slave version.</remarks>
    public sealed partial class MediaPlayerSlave : IDisposable
    {
        #region Events handlers

        /// <summary>
        /// Event to display changed.
        /// </summary>
        private void DisplayChangedHandler(object sender, EventArgs e)
        {
            // Any exception from the checks or from the renderer call is swallowed, so a
            // display-mode notification never propagates out of this handler into the SystemEvents
            // dispatch.
            try
            {
                // Only the VMR9 renderer is told about the change; with any other Video_Renderer
                // value the handler does nothing.
                if (this.Video_Renderer == VFVideoRenderer.VMR9)
                {
                    if (this.dsMainScreen != null)
                    {
                        // The screen object and its windowless control are each null-checked, so
                        // the call below is skipped while either one is not set.
                        var vmr9 = this.dsMainScreen.dsPlayerVMRWindowlessControl;

                        if (vmr9 != null)
                        {
                            // DisplayModeChanged is the VMR9 windowless-control notification that
                            // the monitor's display mode has changed.
                            vmr9.DisplayModeChanged();
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Host subscriptions are made only when FHost is non-null, and nothing is removed first.
        /// Each call therefore adds one more copy of every host handler, and one RemoveHandlers
        /// call removes only one copy.
        /// </summary>
        private void AddVideoHandlers()
        {
            if (this.FHost != null)
            {
                this.FHost.Paint += this.PaintHandler;
                // Resize and Move share ResizeMoveHandler, so a size change and a position change
                // are handled the same way.
                this.FHost.Resize += this.ResizeMoveHandler;
                this.FHost.Move += this.ResizeMoveHandler;

                // These mouse subscriptions feed the DVD menu handlers below, which act only for
                // disk sources.
                this.FHost.MouseMove += this.MouseMoveHandler;
                this.FHost.MouseDown += this.MouseDownHandler;
            }

            // Unsubscribing first means this method leaves exactly one DisplayChangedHandler
            // subscription when at most one existed before. This includes one added earlier by
            // AddMainHandlers.
            SystemEvents.DisplaySettingsChanged -= this.DisplayChangedHandler;
            SystemEvents.DisplaySettingsChanged += this.DisplayChangedHandler;
        }

        /// <summary>
        /// Adds the display handler without removing it first. Each call adds one subscription, so
        /// calling this twice, or calling AddVideoHandlers twice after it, makes the handler run
        /// that many times per change until an equal number of removals.
        /// </summary>
        private void AddMainHandlers()
        {
            SystemEvents.DisplaySettingsChanged += this.DisplayChangedHandler;
        }

        /// <summary>
        /// Remove all event handlers.
        /// </summary>
        private void RemoveHandlers()
        {
            // Removing a delegate that is not attached is a no-op for .NET events, so this is
            // harmless even if AddVideoHandlers never ran.
            if (this.FHost != null)
            {
                this.FHost.Resize -= this.ResizeMoveHandler;
                this.FHost.Move -= this.ResizeMoveHandler;
                this.FHost.Paint -= this.PaintHandler;

                this.FHost.MouseMove -= this.MouseMoveHandler;
                this.FHost.MouseDown -= this.MouseDownHandler;
            }

            // SystemEvents events are static and hold a reference to this instance through the
            // delegate, so this removal is what lets the static event stop calling into the
            // player.
            SystemEvents.DisplaySettingsChanged -= this.DisplayChangedHandler;
        }

        #endregion

        #region DVD

        /// <summary>
        /// On hover, the DVD menu button under the cursor is selected through
        /// IDvdControl2.SelectAtPosition, using the point GetMouseLocation returns for the event.
        /// For non-disk sources, or before dsDvdControl2 is set, movement is ignored.
        /// </summary>
        private void MouseMoveHandler(object sender, MouseEventArgs e)
        {
            if (this.Source_Mode == VFMediaPlayerSource.Disk)
            {
                if (this.dsDvdControl2 != null)
                {
                    this.dsDvdControl2.SelectAtPosition(GetMouseLocation(e));
                }
            }
        }

        /// <summary>
        /// A click activates the DVD menu button at the cursor position. It uses the same Disk-mode
        /// and null guards as hover, so clicks do nothing outside DVD playback.
        /// </summary>
        private void MouseDownHandler(object sender, MouseEventArgs e)
        {
            if (this.Source_Mode == VFMediaPlayerSource.Disk)
            {
                if (this.dsDvdControl2 != null)
                {
                    this.dsDvdControl2.ActivateAtPosition(GetMouseLocation(e));
                }
            }
        }
        #endregion

        #region Audio effects helpers

        /// <summary>
        /// Every helper in this region casts its arguments and assigns or forwards exactly one
        /// value, with no validation or clamping. Range checks, if any, happen inside VFDSPFilter.
        /// A null filter passes the cast and then fails with NullReferenceException on the
        /// assignment.
        /// </summary>
        internal static void SetFilterStopTime(object filter, int value)
        {
            ((VFDSPFilter)filter).StopTime = value;
        }

        /// <summary>
        /// FilterType selects which effect the filter applies; the effect-specific setters below
        /// write fields for one effect each.
        /// </summary>
        internal static void SetFilterType(object filter, DCFilterType value)
        {
            ((VFDSPFilter)filter).FilterType = value;
        }

        internal static void SetFilterEnabledDefault(object filter, bool value)
        {
            ((VFDSPFilter)filter).EnabledDefault = value;
        }

        /// <summary>
        /// Both arguments are cast, so effects must be a DSAudioEffects and filter a VFDSPFilter.
        /// The add goes through Filters_Add with no duplicate check here.
        /// </summary>
        internal static void AddAudioFilter(object effects, object filter)
        {
            ((DSAudioEffects)effects).Filters_Add((VFDSPFilter)filter);
        }

        /// <summary>
        /// StartTime and StopTime are plain int assignments, and nothing here checks that start
        /// precedes stop.
        /// </summary>
        internal static void SetFilterStartTime(object filter, int value)
        {
            ((VFDSPFilter)filter).StartTime = value;
        }

        /// <summary>
        /// Together with GetAudioFilter, this lets callers walk the list by index from 0 to count
        /// minus 1. Out-of-range handling is left to Filters_Get.
        /// </summary>
        internal static int GetAudioFilterCount(object effects)
        {
            return ((DSAudioEffects)effects).Filters_Count();
        }

        internal static object GetAudioFilter(object effects, int index)
        {
            // The filter is returned as object, so callers can pass it straight back into the
            // setters here without referencing VFDSPFilter.
            return ((DSAudioEffects)effects).Filters_Get(index);
        }

        internal static void SetAmplifyVolume(object filter, int value)
        {
            ((VFDSPFilter)filter).Amplify_Volume = value;
        }

        internal static void SetAmplifySeparate(object filter, bool value)
        {
            ((VFDSPFilter)filter).Amplify_Separate = value;
        }

        internal static void SetBandPassCutOffHigh(object filter, float value)
        {
            ((VFDSPFilter)filter).BandPass_CutOffHigh = value;
        }

        internal static void SetBandPassSeparate(object filter, bool value)
        {
            ((VFDSPFilter)filter).BandPass_Separate = value;
        }

        internal static void SetBandPassCutOffLow(object filter, float value)
        {
            ((VFDSPFilter)filter).BandPass_CutOffLow = value;
        }

        internal static void SetChannelOrder(object filter, int value)
        {
            ((VFDSPFilter)filter).ChannelOrder_Order = value;
        }

        /// <summary>
        /// Filters_Clear empties the list on the effects object; filter objects obtained earlier
        /// through GetAudioFilter are not touched here.
        /// </summary>
        internal static void ClearAudioFilters(object effects)
        {
            ((DSAudioEffects)effects).Filters_Clear();
        }

        /// <summary>
        /// The chorus setters each write one DS_Chorus_ field. Delay, frequency, depth, feedback
        /// and wet/dry mix take floats, phase takes an int, and the waveform is a bool.
        /// </summary>
        internal static void SetChorusDelay(object filter, float value)
        {
            ((VFDSPFilter)filter).DS_Chorus_Delay = value;
        }

        internal static void SetChorusFrequency(object filter, float value)
        {
            ((VFDSPFilter)filter).DS_Chorus_Frequency = value;
        }

        internal static void SetChorusWetDryMix(object filter, float value)
        {
            ((VFDSPFilter)filter).DS_Chorus_WetDryMix = value;
        }

        internal static void SetChorusPhase(object filter, int value)
        {
            ((VFDSPFilter)filter).DS_Chorus_Phase = value;
        }

        internal static void SetChorusWaveformTriangle(object filter, bool value)
        {
            ((VFDSPFilter)filter).DS_Chorus_Waveform_Triangle = value;
        }

        internal static void SetChorusDepth(object filter, float value)
        {
            ((VFDSPFilter)filter).DS_Chorus_Depth = value;
        }

        internal static void SetChorusFeedback(object filter, float value)
        {
            ((VFDSPFilter)filter).DS_Chorus_Feedback = value;
        }

        /// <summary>
        /// The compressor setters each map one-to-one to a DS_Compressor_ float field, with no
        /// cross-checks such as attack against release.
        /// </summary>
        internal static void SetCompressorPreDelay(object filter, float value)
        {
            ((VFDSPFilter)filter).DS_Compressor_PreDelay = value;
        }

        internal static void SetCompressorThreshold(object filter, float value)
        {
            ((VFDSPFilter)filter).DS_Compressor_Threshold = value;
        }

        internal static void SetCompressorAttack(object filter, float value)
        {
            ((VFDSPFilter)filter).DS_Compressor_Attack = value;
        }

        internal static void SetCompressorGain(object filter, float value)
        {
            ((VFDSPFilter)filter).DS_Compressor_Gain = value;
        }

        internal static void SetCompressorRatio(object filter, float value)
        {
            ((VFDSPFilter)filter).DS_Compressor_Ratio = value;
        }

        internal static void SetCompressorRelease(object filter, float value)
        {
            ((VFDSPFilter)filter).DS_Compressor_Release = value;
        }

        /// <summary>
        /// The distortion setters write DS_Distortion_ float fields; both post-EQ values and the
        /// pre-lowpass cutoff are set independently.
        /// </summary>
        internal static void SetDistortionPostEqBandwidth(object filter, float value)
        {
            ((VFDSPFilter)filter).DS_Distortion_PostEQBandwidth = value;
        }

        internal static void SetDistortionPreLowpassCutoff(object filter, float value)
        {
            ((VFDSPFilter)filter).DS_Distortion_PreLowpassCutoff = value;
        }

        internal static void SetDistortionEdge(object filter, float value)
        {
            ((VFDSPFilter)filter).DS_Distortion_Edge = value;
        }

        internal static void SetDistortionPostEqCenterFrequency(object filter, float value)
        {
            ((VFDSPFilter)filter).DS_Distortion_PostEQCenterFrequency = value;
        }

        internal static void SetDistortionGain(object filter, float value)
        {
            ((VFDSPFilter)filter).DS_Distortion_Gain = value;
        }

        /// <summary>
        /// Left and right echo delays are separate fields, and EchoPanDelayUseMax is a separate
        /// bool written by its own setter.
        /// </summary>
        internal static void SetEchoLeftDelay(object filter, float value)
        {
            ((VFDSPFilter)filter).DS_Echo_LeftDelay = value;
        }

        internal static void SetEchoPanDelayUseMax(object filter, bool value)
        {
            ((VFDSPFilter)filter).DS_Echo_PanDelay_UseMax = value;
        }

        internal static void SetEchoWetDryMix(object filter, float value)
        {
            ((VFDSPFilter)filter).DS_Echo_WetDryMix = value;
        }

        internal static void SetEchoRightDelay(object filter, float value)
        {
            ((VFDSPFilter)filter).DS_Echo_RightDelay = value;
        }

        internal static void SetEchoFeedback(object filter, float value)
        {
            ((VFDSPFilter)filter).DS_Echo_Feedback = value;
        }

        internal static void SetFlangerFeedback(object filter, float value)
        {
            ((VFDSPFilter)filter).DS_Flanger_Feedback = value;
        }

        /// <summary>
        /// Despite its suffix, this writes DS_Flanger_Frequency; no other setter here targets that
        /// field.
        /// </summary>
        internal static void SetFlangerFrequency2(object filter, float value)
        {
            ((VFDSPFilter)filter).DS_Flanger_Frequency = value;
        }

        internal static void SetFlangerWaveformTriangle(object filter, bool value)
        {
            ((VFDSPFilter)filter).DS_Flanger_Waveform_Triangle = value;
        }

        internal static void SetFlangerDelay(object filter, float value)
        {
            ((VFDSPFilter)filter).DS_Flanger_Delay = value;
        }

        internal static void SetFlangerWetDryMix(object filter, float value)
        {
            ((VFDSPFilter)filter).DS_Flanger_WetDryMix = value;
        }

        internal static void SetFlangerDepth(object filter, float value)
        {
            ((VFDSPFilter)filter).DS_Flanger_Depth = value;
        }

        internal static void SetFlangerPhase(object filter, int value)
        {
            ((VFDSPFilter)filter).DS_Flanger_Phase = value;
        }

        internal static void SetGargleWaveformTriangle(object filter, bool value)
        {
            ((VFDSPFilter)filter).DS_Gargle_WaveForm_Triangle = value;
        }

        /// <summary>
        /// The gargle rate is an int while most effect values here are floats, matching the type of
        /// DS_Gargle_RateHz.
        /// </summary>
        internal static void SetGargleRateHz(object filter, int value)
        {
            ((VFDSPFilter)filter).DS_Gargle_RateHz = value;
        }

        internal static void SetParamEqBandwidth(object filter, float value)
        {
            ((VFDSPFilter)filter).DS_ParamEQ_Bandwidth = value;
        }

        internal static void SetParamEqCenter(object filter, float value)
        {
            ((VFDSPFilter)filter).DS_ParamEQ_Center = value;
        }

        internal static void SetParamEqGain(object filter, float value)
        {
            ((VFDSPFilter)filter).DS_ParamEQ_Gain = value;
        }

        internal static void SetReverbHfReference(object filter, float value)
        {
            ((VFDSPFilter)filter).DS_Reverb_HFReference = value;
        }

        /// <summary>
        /// The preset arrives as object and is cast to string. A non-string value throws
        /// InvalidCastException, while null passes the cast and is assigned as null.
        /// </summary>
        internal static void SetReverbPreset(object filter, object preset)
        {
            ((VFDSPFilter)filter).DS_Reverb_Preset = (string)preset;
        }

        internal static void SetReverbReflectionsDelay(object filter, float value)
        {
            ((VFDSPFilter)filter).DS_Reverb_ReflectionsDelay = value;
        }

        /// <summary>
        /// The name says gain, but the target is DS_Reverb_Reverb.
        /// </summary>
        internal static void SetReverbGain(object filter, int value)
        {
            ((VFDSPFilter)filter).DS_Reverb_Reverb = value;
        }

        /// <summary>
        /// Room, RoomHF, Reflections, Quality and the reverb gain above take ints, while the delay,
        /// decay, density, diffusion and rolloff setters take floats, following the field types.
        /// </summary>
        internal static void SetReverbRoom(object filter, int value)
        {
            ((VFDSPFilter)filter).DS_Reverb_Room = value;
        }

        internal static void SetReverbRoomHf(object filter, int value)
        {
            ((VFDSPFilter)filter).DS_Reverb_RoomHF = value;
        }

        internal static void SetReverbDensity(object filter, float value)
        {
            ((VFDSPFilter)filter).DS_Reverb_Density = value;
        }

        internal static void SetReverbDiffusion(object filter, float value)
        {
            ((VFDSPFilter)filter).DS_Reverb_Diffusion = value;
        }

        internal static void SetReverbReflections(object filter, int value)
        {
            ((VFDSPFilter)filter).DS_Reverb_Reflections = value;
        }

        internal static void SetReverbDelay(object filter, float value)
        {
            ((VFDSPFilter)filter).DS_Reverb_ReverbDelay = value;
        }

        internal static void SetReverbRoomRolloffFactor(object filter, float value)
        {
            ((VFDSPFilter)filter).DS_Reverb_RoomRolloffFactor = value;
        }

        internal static void SetReverbDecayHfRatio(object filter, float value)
        {
            ((VFDSPFilter)filter).DS_Reverb_DecayHFRatio = value;
        }

        internal static void SetReverbQuality(object filter, int value)
        {
            ((VFDSPFilter)filter).DS_Reverb_Quality = value;
        }

        internal static void SetReverbDecayTime(object filter, float value)
        {
            ((VFDSPFilter)filter).DS_Reverb_DecayTime = value;
        }

        /// <summary>
        /// The WavesReverb setters write a separate group of DS_WavesReverb_ float fields, distinct
        /// from the DS_Reverb_ fields above.
        /// </summary>
        internal static void SetWavesReverbHighFreqRtRatio(object filter, float value)
        {
            ((VFDSPFilter)filter).DS_WavesReverb_HighFreqRTRatio = value;
        }

        internal static void SetWavesReverbMix(object filter, float value)
        {
            ((VFDSPFilter)filter).DS_WavesReverb_ReverbMix = value;
        }

        internal static void SetWavesReverbTime(object filter, float value)
        {
            ((VFDSPFilter)filter).DS_WavesReverb_ReverbTime = value;
        }

        internal static void SetWavesReverbInGain(object filter, float value)
        {
            ((VFDSPFilter)filter).DS_WavesReverb_InGain = value;
        }

        /// <summary>
        /// The two dynamic-amplify setters write int fields with no units or bounds enforced here.
        /// </summary>
        internal static void SetDynamicAmplifyMaxAmplification(object filter, int value)
        {
            ((VFDSPFilter)filter).DynamicAmplify_MaxAmplification = value;
        }

        internal static void SetDynamicAmplifyReleaseTime(object filter, int value)
        {
            ((VFDSPFilter)filter).DynamicAmplify_ReleaseTime = value;
        }

        #endregion
    }
}
