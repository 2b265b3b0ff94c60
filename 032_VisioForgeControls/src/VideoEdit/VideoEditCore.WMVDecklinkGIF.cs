/*
 * Builds output stages on the DirectShow filter graph held in dsGraph: a WMV/ASF encoder, a
 * Decklink renderer, an animated GIF encoder and audio channel mappers. Each method creates a
 * wrapper from the settings in Output_Format, Decklink_Output or Audio_Channel_Mapper, initialises
 * it against dsGraph and connects it to the shared pin fields videoOutputPin0 and audioOutputPin0
 * to audioOutputPin3. Once a stage has consumed a pin, its COM reference is released and the field
 * is cleared or moved to the next pin downstream, so later stages continue from there. Failures
 * signalled by return values are logged through coreLogger and end the method early, leaving any
 * stage already created in place.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

using VisioForge.MediaFramework.Classes;
using VisioForge.MediaFramework.Classes;
using DirectShowLib;
using VisioForge.Shared.Helpers;
using VisioForge.Types;
using VisioForge.Types.OutputFormat;
using VisioForge.MediaFramework;

namespace VisioForge.Controls.VideoEdit
{
    /// <summary>
    /// Video edit/processing core members.
    /// </summary>
    public sealed partial class VideoEditCore : IDisposable, IVideoEditCore
    {
        #region AddOutput methods

        /// <summary>
        /// Sets up the encoder in a fixed order: copy the settings, Init into the graph,
        /// ApplyParameters, InitIntf, then connect the video pin.
        /// </summary>
        private void AddWMVOutput_Video()
        {
            // The cast throws if Output_Format is not a VFWMVOutput, so this is only valid once
            // WMV output has been selected.
            VFWMVOutput wmvSettings = (VFWMVOutput)this.Output_Format;

            // AudioPresent needs both an audio pin and hasAudioStream, while VideoPresent only
            // needs a video pin. The WMV profile data and the input frame size come from core
            // fields, not from wmvSettings.
            this.dsWMVEncoder = new DSWMVEncoder(this.coreLogger)
            {
                Name = "WM Writer",
                Filename = this.Output_Filename,
                Custom_Audio_Codec = wmvSettings.Custom_Audio_Codec,
                Custom_Audio_Format = wmvSettings.Custom_Audio_Format,
                Custom_Audio_Mode = wmvSettings.Custom_Audio_Mode,
                Custom_Audio_PeakBitrate = wmvSettings.Custom_Audio_PeakBitrate,
                Custom_Audio_PeakBufferSize = wmvSettings.Custom_Audio_PeakBufferSize,
                Custom_Audio_rfc1766langid = wmvSettings.Custom_Audio_LanguageID,
                Custom_Audio_Quality = wmvSettings.Custom_Audio_Quality,
                Custom_Profile_Description = wmvSettings.Custom_Profile_Description,
                Custom_Profile_Language = wmvSettings.Custom_Profile_Language,
                Custom_Profile_Name = wmvSettings.Custom_Profile_Name,
                Custom_Video_Buffer_Size = wmvSettings.Custom_Video_Buffer_Size,
                Custom_Video_Buffer_UseDefault = wmvSettings.Custom_Video_Buffer_UseDefault,
                Custom_Video_Codec = wmvSettings.Custom_Video_Codec,
                Custom_Video_Bitrate = wmvSettings.Custom_Video_Bitrate,
                Custom_Video_FrameRate = wmvSettings.Custom_Video_FrameRate,
                Custom_Video_Height = wmvSettings.Custom_Video_Height,
                Custom_Video_KeyFrameInterval = wmvSettings.Custom_Video_KeyFrameInterval,
                Custom_Video_Mode = wmvSettings.Custom_Video_Mode,
                Custom_Video_PeakBitRate = wmvSettings.Custom_Video_Peak_BitRate,
                Custom_Video_PeakBufferSizeSeconds = wmvSettings.Custom_Video_Peak_BufferSizeSeconds,
                Custom_Video_Quality = wmvSettings.Custom_Video_Quality,
                Custom_Video_StreamPresent = wmvSettings.Custom_Video_StreamPresent,
                Custom_Video_SizeSameAsInput = wmvSettings.Custom_Video_SizeSameAsInput,
                Custom_Video_Smoothness = wmvSettings.Custom_Video_Smoothness,
                Custom_Video_TVSystem = wmvSettings.Custom_Video_TVSystem,
                Custom_Video_Width = wmvSettings.Custom_Video_Width,
                External_Profile_File_Name = wmvSettings.External_Profile_FileName,
                External_Profile_Text = wmvSettings.External_Profile_Text,
                Mode = wmvSettings.Mode,
                V8_Profile_Name = wmvSettings.V8ProfileName,
                WMVProfile = this.wmvProfile,
                WMVInternalProfilesData = this.wmvInternalProfilesData,
                WMVInternalProfilesNames = this.wmvInternalProfilesNames,
                WMV8Profiles = this.wmv8ProfileList,
                AudioPresent = this.audioOutputPin0 != null && this.hasAudioStream,
                VideoPresent = this.videoOutputPin0 != null,
                InputVideoWidth = this.VideoWidth,
                InputVideoHeight = this.VideoHeight
            };

            // On failure dsWMVEncoder stays assigned but is not connected, and videoOutputPin0 is
            // kept.
            if (!this.dsWMVEncoder.Init(this.dsGraph))
            {
                this.coreLogger?.Error("Unable to connect WMV/ASF encoding filter");
                return;
            }

            this.dsWMVEncoder.ApplyParameters();

            // A failed InitIntf returns without logging anything.
            if (!this.dsWMVEncoder.InitIntf())
            {
                return;
            }

            // Only an HRESULT of exactly 0 counts as success, so a nonzero success code such as
            // S_FALSE is also treated as a failure. videoOutputPin0 is passed even when it is
            // null.
            int hr = this.dsWMVEncoder.ConnectIn(this.dsGraph, this.videoOutputPin0);
            if (hr != 0)
            {
                this.coreLogger?.Error("Unable to connect WMV/ASF encoding filter");
                return;
            }

            // Reached only after a successful connection. The consumed pin is released and cleared
            // so that no later stage tries to connect to it again.
            if (this.videoOutputPin0 != null)
            {
                Marshal.ReleaseComObject(this.videoOutputPin0);
                this.videoOutputPin0 = null;
            }
        }

        /// <summary>
        /// Connects the Decklink renderer's video and audio inputs to the current output pins, then
        /// hands it the graph clock.
        /// </summary>
        [Localizable(false)]
        private void AddDecklinkRenderer()
        {
            // Without output settings nothing is created and no clock is set.
            if (this.Decklink_Output == null)
            {
                this.coreLogger?.Error("Decklink_Output is null, please set output settings.");
                return;
            }

            // AudioEnabled depends only on whether an audio pin exists, unlike the WMV path, which
            // also checks hasAudioStream.
            this.dsDecklinkRenderer = new DSDecklinkRenderer(this.coreLogger)
            {
                Name = "Decklink Video Renderer",
                AudioEnabled = this.audioOutputPin0 != null,
                UseDV = this.Decklink_Output.DVEncoding,
                AnalogOutput = this.Decklink_Output.AnalogOutput,
                AnalogOutputSMPTE = this.Decklink_Output.AnalogOutputSMPTE,
                AnalogOutputIREUSA = this.Decklink_Output.AnalogOutputIREUSA,
                BlackToDeckInCapture = this.Decklink_Output.BlackToDeckInCapture,
                DualLinkOutputMode = this.Decklink_Output.DualLinkOutputMode,
                HDTVPulldownOnOutput = this.Decklink_Output.HDTVPulldownOnOutput,
                VideoOutputDownConversionMode = this.Decklink_Output.VideoOutputDownConversionMode,
                VideoOutputDownConversionModeAnalogUsed = this.Decklink_Output.VideoOutputDownConversionModeAnalogUsed,
                SingleFieldOutputForSynchronousFrames = this.Decklink_Output.SingleFieldOutputForSynchronousFrames
            };

            // Init and InitIntf failures return silently, before Apply and before the reference
            // clock is set.
            if (!this.dsDecklinkRenderer.Init(this.dsGraph))
            {
                return;
            }

            if (!this.dsDecklinkRenderer.InitIntf())
            {
                return;
            }

            // Apply runs after InitIntf and before any pins are connected.
            this.dsDecklinkRenderer.Apply();

            // If the connection fails, videoOutputPin0 is left as it was and only errors are logged.
            // Audio and the clock are still set up.
            if (this.dsDecklinkRenderer.ConnectVideoIn(this.dsGraph, this.videoOutputPin0) != 0)
            {
                this.coreLogger?.Error("Unable to connect Decklink video renderer to video output pin.");
                this.coreLogger?.Error("Source video must be compatible with Blackmagic card supported  formats.");
            }
            else
            {
                // On success the consumed pin is released, and the field is then refilled from
                // videoOutputTee's output pin 2. This lets later stages attach to another branch
                // of the tee rather than to nothing.
                if (this.videoOutputPin0 != null)
                {
                    Marshal.ReleaseComObject(this.videoOutputPin0);
                    this.videoOutputPin0 = null;
                }

                this.videoOutputTee.GetOutPin(2, out this.videoOutputPin0);
            }

            // This reads the flag set at construction, so audio is attempted only when
            // audioOutputPin0 was non-null at that time.
            if (this.dsDecklinkRenderer.AudioEnabled)
            {
                if (this.dsDecklinkRenderer.ConnectAudioIn(this.dsGraph, this.audioOutputPin0) != 0)
                {
                    this.coreLogger?.Error("Unable to connect Decklink audio renderer to audio output pin.");
                }
                else
                {
                    if (this.audioOutputPin0 != null)
                    {
                        Marshal.ReleaseComObject(this.audioOutputPin0);
                        this.audioOutputPin0 = null;
                    }

                    // As with video, the field now points at audioOutputTee's pin 2 instead of the
                    // consumed one.
                    this.audioOutputTee.GetOutPin(2, out this.audioOutputPin0);
                }
            }

            // The clock is set whether or not the video or audio connection succeeded.
            this.dsDecklinkRenderer.SetReferenceClock(this.dsGraph);
        }

        /// <summary>
        /// Configures a GIF encoder from VFAnimatedGIFOutput. No pin of the graph is connected
        /// here, and InitDES runs last, after every property is set.
        /// </summary>
        private void AddGIFOutput()
        {
            VFAnimatedGIFOutput animatedGIFSettings = (VFAnimatedGIFOutput)this.Output_Format;

            this.dsGIFEncoder = new DSGIFEncoder(this.coreLogger) { Filename = this.Output_Filename };
            this.dsGIFEncoder.SetFramerate(animatedGIFSettings.FrameRate);
            // Both rates are passed on: the target rate from the settings and the source rate from
            // Video_FrameRate, for example 30 in and 10 out.
            this.dsGIFEncoder.OriginalVideoFrameRate = this.Video_FrameRate;

            // Zero means keep the input size, and each axis is decided separately. For example,
            // ForcedVideoWidth 320 with ForcedVideoHeight 0 on a 1280x720 source gives 320x720,
            // with no aspect correction.
            if (animatedGIFSettings.ForcedVideoWidth != 0)
            {
                this.dsGIFEncoder.VideoWidth = animatedGIFSettings.ForcedVideoWidth;
            }
            else
            {
                this.dsGIFEncoder.VideoWidth = this.VideoWidth;
            }

            if (animatedGIFSettings.ForcedVideoHeight != 0)
            {
                this.dsGIFEncoder.VideoHeight = animatedGIFSettings.ForcedVideoHeight;
            }
            else
            {
                this.dsGIFEncoder.VideoHeight = this.VideoHeight;
            }

            this.dsGIFEncoder.InitDES();
        }

        /// <summary>
        /// Inserts one channel mapper after each existing audio pin, from audioOutputPin0 to
        /// audioOutputPin3. Every mapper shares the same Audio_Channel_Mapper settings object, and
        /// each successful insertion replaces that pin field with the mapper's output pin.
        /// </summary>
        private void AddAudioChannelMapper()
        {
            this.coreLogger?.Debug("Adding audio channel mapper...");

            if (this.audioOutputPin0 != null)
            {
                // An output count of 0 means the count is taken from audioOutputPin0's format. The
                // result is written back into the shared settings, so mappers 1 to 3 use pin 0's
                // channel count. If pin 0 is null this step is skipped and the count stays 0.
                if (this.Audio_Channel_Mapper.OutputChannelsCount == 0)
                {
                    PinHelper.GetPinAudioInfo(this.audioOutputPin0, out int channels, out int bits, out int sample_rate);
                    this.Audio_Channel_Mapper.OutputChannelsCount = channels;

                    // The count is stored before this check. When it is zero the whole method
                    // returns, so pins 1 to 3 get no mapper either.
                    if (channels == 0)
                    {
                        this.coreLogger?.Error("Channels amount is 0, unable to add audio channel mapper");
                        return;
                    }
                }

                this.audioChannelMapper0 = new DSAudioChannelMapper(this.Audio_Channel_Mapper, this.coreLogger);
                // If creation or connection fails, audioOutputPin0 is left untouched and audio
                // continues downstream unmapped.
                if (!this.audioChannelMapper0.Init(this.dsGraph))
                {
                    this.coreLogger?.Error("Unable to create audio channel mapper filter.");
                }
                else if (this.audioChannelMapper0.ConnectIn(this.dsGraph, this.audioOutputPin0, false, false, null) != 0)
                {
                    this.coreLogger?.Error("Unable to connect audio channel mapper filter.");
                }
                else
                {
                    // The old pin must be released before GetOut overwrites the field, otherwise
                    // its reference would be lost. Apply runs only after the output pin has been
                    // taken.
                    Marshal.ReleaseComObject(this.audioOutputPin0);
                    this.audioChannelMapper0.GetOut(out this.audioOutputPin0);
                    this.audioChannelMapper0.Apply();
                }
            }

            // Pins 1 to 3 repeat pin 0's steps with their own mapper fields, but they skip the
            // channel-count detection and the zero-count check.
            if (this.audioOutputPin1 != null)
            {
                this.audioChannelMapper1 = new DSAudioChannelMapper(this.Audio_Channel_Mapper, this.coreLogger);
                if (!this.audioChannelMapper1.Init(this.dsGraph))
                {
                    this.coreLogger?.Error("Unable to create audio channel mapper filter.");
                }
                else if (this.audioChannelMapper1.ConnectIn(this.dsGraph, this.audioOutputPin1, false, false, null) != 0)
                {
                    this.coreLogger?.Error("Unable to connect audio channel mapper filter.");
                }
                else
                {
                    Marshal.ReleaseComObject(this.audioOutputPin1);
                    this.audioChannelMapper1.GetOut(out this.audioOutputPin1);
                    this.audioChannelMapper1.Apply();
                }
            }

            // A failure here affects only audioOutputPin2 and does not stop the handling of pin 3.
            if (this.audioOutputPin2 != null)
            {
                this.audioChannelMapper2 = new DSAudioChannelMapper(this.Audio_Channel_Mapper, this.coreLogger);
                if (!this.audioChannelMapper2.Init(this.dsGraph))
                {
                    this.coreLogger?.Error("Unable to create audio channel mapper filter.");
                }
                else if (this.audioChannelMapper2.ConnectIn(this.dsGraph, this.audioOutputPin2, false, false, null) != 0)
                {
                    this.coreLogger?.Error("Unable to connect audio channel mapper filter.");
                }
                else
                {
                    Marshal.ReleaseComObject(this.audioOutputPin2);
                    this.audioChannelMapper2.GetOut(out this.audioOutputPin2);
                    this.audioChannelMapper2.Apply();
                }
            }

            // Handles the last audio pin in the same way, with its own mapper audioChannelMapper3.
            if (this.audioOutputPin3 != null)
            {
                this.audioChannelMapper3 = new DSAudioChannelMapper(this.Audio_Channel_Mapper, this.coreLogger);
                if (!this.audioChannelMapper3.Init(this.dsGraph))
                {
                    this.coreLogger?.Error("Unable to create audio channel mapper filter.");
                }
                else if (this.audioChannelMapper3.ConnectIn(this.dsGraph, this.audioOutputPin3, false, false, null) != 0)
                {
                    this.coreLogger?.Error("Unable to connect audio channel mapper filter.");
                }
                else
                {
                    Marshal.ReleaseComObject(this.audioOutputPin3);
                    this.audioChannelMapper3.GetOut(out this.audioOutputPin3);
                    this.audioChannelMapper3.Apply();
                }
            }

            // Also logged when some mappers failed, since errors are only logged and do not stop
            // the method.
            this.coreLogger?.Debug("Adding audio channel mapper... Done.");
        }
        #endregion
    }
}
