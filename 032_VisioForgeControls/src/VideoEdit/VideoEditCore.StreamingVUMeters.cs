/*
 * Builds the network-streaming, VU-meter and audio-renderer parts of the DirectShow graph held in
 * dsGraph. The two streaming methods attach a sink to the current video and audio tap pins,
 * videoOutputPin0 and audioOutputPin0. The sink is either a virtual-camera sink in streaming mode
 * or a WMV encoder. After each successful connect, the method releases that pin and takes output
 * pin 2 of the matching tee in its place. The VU-meter methods create their meter objects once,
 * and on each call they copy the audio format from audioSampleGrabber0 and rebind their handlers.
 * AddAudioOutput attaches a default renderer to each of audioOutputPin0 through audioOutputPin3
 * that is not null.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using VisioForge.MediaFramework;
using VisioForge.MediaFramework.Classes;
using DirectShowLib;
using VisioForge.MediaFramework.Classes;
using Serilog;
using VisioForge.Tools;
using VisioForge.Types;
using VisioForge.Types.OutputFormat;

namespace VisioForge.Controls.VideoEdit
{
    /// <summary>
    /// Info: Direct Show .Net is used
    /// </summary>
    public sealed partial class VideoEditCore : IDisposable, IVideoEditCore
    {
        #region Network Streaming Construction/Cleanup/Initialization Related Functions
        [Localizable(false)]
        private void AddNetworkStreamingExternal()
        {
            DSVirtualCameraSink mostSimpleBaseFilter = new DSVirtualCameraSink(coreLogger)
                {
                    Name = ("Network Streamer Sink"),
                    NetworkStreamer = true,
                    AudioEnabled = ((audioOutputPin0 != null) && Network_Streaming_Audio_Enabled)
                };
            // The field is assigned before Init, so it holds the sink object even when one of the
            // init steps below fails and the method returns.
            externalNetworkStreamer = mostSimpleBaseFilter;

            if (!externalNetworkStreamer.Init(dsGraph))
            {
                return;
            }

            if (!externalNetworkStreamer.InitIntf())
            {
                return;
            }

            // Only a return value of zero counts as success. Any other value leaves
            // videoOutputPin0 pointing at the pin it had before.
            if (externalNetworkStreamer.ConnectVideoIn(dsGraph, videoOutputPin0) != 0)
            {
                coreLogger?.Error("Unable to connect network streamer to video output pin.");
            }
            else
            {
                if (videoOutputPin0 != null)
                {
                    // The COM reference to the old tap pin is released before the field is
                    // overwritten, so this class no longer holds that pin once the tap moves.
                    Marshal.ReleaseComObject(videoOutputPin0);
                    videoOutputPin0 = null;
                }

                // Later stages attach to output pin 2 of videoOutputTee, which becomes the new video
                // tap point.
                videoOutputTee.GetOutPin(2, out videoOutputPin0);
            }

            // AudioEnabled was fixed when the sink was created, so no audio connect is tried if
            // there was no audio pin or streaming audio was switched off.
            if (!externalNetworkStreamer.AudioEnabled)
            {
                return;
            }

            // On failure, audioOutputPin0 keeps its pin, so later stages can still connect to it.
            if (externalNetworkStreamer.ConnectAudioIn(dsGraph, audioOutputPin0) != 0)
            {
                coreLogger?.Error("Unable to connect network streamer to audio output pin.");
                return;
            }

            // After a successful audio connect, the pin is released and replaced with output pin 2
            // of audioOutputTee, so AddAudioOutput still finds an audio pin.
            if (audioOutputPin0 != null)
            {
                Marshal.ReleaseComObject(audioOutputPin0);
                audioOutputPin0 = null;
            }

            audioOutputTee.GetOutPin(2, out audioOutputPin0);
        }

        [Localizable(false)]
        private void AddNetworkStreamingWMV()
        {
            DSWMVEncoder mostSimpleBaseFilter = new DSWMVEncoder(coreLogger)
                {
                    Name = ("WM Writer (NS)")
                };
            wmvNetworkStreamer = mostSimpleBaseFilter;

            // The direct cast throws InvalidCastException if Network_Streaming_Output holds any
            // other output type, and nothing in this method catches it.
            VFWMVOutput wmv_settings = (VFWMVOutput)Network_Streaming_Output;

            // All custom audio, video and profile settings are copied one by one onto the encoder
            // before Init, ApplyParameters and ApplyNetwork are called.
            wmvNetworkStreamer.Custom_Audio_Codec = wmv_settings.Custom_Audio_Codec;
            wmvNetworkStreamer.Custom_Audio_Format = wmv_settings.Custom_Audio_Format;
            wmvNetworkStreamer.Custom_Audio_Mode = wmv_settings.Custom_Audio_Mode;
            wmvNetworkStreamer.Custom_Audio_PeakBitrate = wmv_settings.Custom_Audio_PeakBitrate;
            wmvNetworkStreamer.Custom_Audio_PeakBufferSize = wmv_settings.Custom_Audio_PeakBufferSize;
            wmvNetworkStreamer.Custom_Audio_rfc1766langid = wmv_settings.Custom_Audio_LanguageID;
            wmvNetworkStreamer.Custom_Audio_StreamPresent = wmv_settings.Custom_Audio_StreamPresent;
            wmvNetworkStreamer.Custom_Profile_Description = wmv_settings.Custom_Profile_Description;
            wmvNetworkStreamer.Custom_Profile_Language = wmv_settings.Custom_Profile_Language;
            wmvNetworkStreamer.Custom_Profile_Name = wmv_settings.Custom_Profile_Name;
            wmvNetworkStreamer.Custom_Video_Buffer_Size = wmv_settings.Custom_Video_Buffer_Size;
            wmvNetworkStreamer.Custom_Video_Buffer_UseDefault = wmv_settings.Custom_Video_Buffer_UseDefault;
            wmvNetworkStreamer.Custom_Video_Codec = wmv_settings.Custom_Video_Codec;
            wmvNetworkStreamer.Custom_Video_Bitrate = wmv_settings.Custom_Video_Bitrate;
            wmvNetworkStreamer.Custom_Video_FrameRate = wmv_settings.Custom_Video_FrameRate;
            wmvNetworkStreamer.Custom_Video_Height = wmv_settings.Custom_Video_Height;
            wmvNetworkStreamer.Custom_Video_KeyFrameInterval = wmv_settings.Custom_Video_KeyFrameInterval;
            wmvNetworkStreamer.Custom_Video_Mode = wmv_settings.Custom_Video_Mode;
            wmvNetworkStreamer.Custom_Video_PeakBitRate = wmv_settings.Custom_Video_Peak_BitRate;
            wmvNetworkStreamer.Custom_Video_PeakBufferSizeSeconds = wmv_settings.Custom_Video_Peak_BufferSizeSeconds;
            wmvNetworkStreamer.Custom_Video_Quality = wmv_settings.Custom_Video_Quality;
            wmvNetworkStreamer.Custom_Video_SizeSameAsInput = wmv_settings.Custom_Video_SizeSameAsInput;
            wmvNetworkStreamer.Custom_Video_Smoothness = wmv_settings.Custom_Video_Smoothness;
            wmvNetworkStreamer.Custom_Video_StreamPresent = wmv_settings.Custom_Video_StreamPresent;
            wmvNetworkStreamer.Custom_Video_TVSystem = wmv_settings.Custom_Video_TVSystem;
            wmvNetworkStreamer.Custom_Video_Width = wmv_settings.Custom_Video_Width;
            wmvNetworkStreamer.External_Profile_File_Name = wmv_settings.External_Profile_FileName;
            wmvNetworkStreamer.Internal_Profile_Name = wmv_settings.Internal_Profile_Name;
            wmvNetworkStreamer.Mode = wmv_settings.Mode;
            wmvNetworkStreamer.V8_Profile_Name = wmv_settings.V8ProfileName;
            // These profile values come from fields of this core rather than from the output
            // settings, so they are shared with the encoder as the core currently holds them.
            wmvNetworkStreamer.WMVProfile = wmvProfile;
            wmvNetworkStreamer.WMVInternalProfilesData = wmvInternalProfilesData;
            wmvNetworkStreamer.WMVInternalProfilesNames = wmvInternalProfilesNames;
            wmvNetworkStreamer.WMV8Profiles = wmv8ProfileList;
            wmvNetworkStreamer.Network_Streaming_WMV_Maximum_Clients = Network_Streaming_WMV_Maximum_Clients;
            wmvNetworkStreamer.Network_Streaming_Network_Port = Network_Streaming_Network_Port;

            // Path.GetTempPath returns a folder path that ends in a directory separator, so the
            // file name can be appended by plain concatenation. For example, a temp folder path
            // ending in a separator plus vf_tmp_wmv.wmv gives the full file path.
            string filename = Path.GetTempPath();
            if (string.IsNullOrEmpty(filename))
            {
                coreLogger?.Error(Resources.Resources.Unable_to_create_temp_WMV_file_for_WMV_network_translation__NS);
                return;
            }

            // The same fixed file name is used on every call, so each WMV streaming setup writes
            // to the same temporary file.
            filename += "vf_tmp_wmv.wmv";
            wmvNetworkStreamer.Filename = filename;

            // Both presence flags are set before Init. Audio needs both a tap pin and
            // Network_Streaming_Audio_Enabled, while video needs only a non-null tap pin.
            wmvNetworkStreamer.AudioPresent = ((audioOutputPin0 != null) && Network_Streaming_Audio_Enabled);
            wmvNetworkStreamer.VideoPresent = videoOutputPin0 != null;
            wmvNetworkStreamer.InputVideoWidth = inputVideoWidth;
            wmvNetworkStreamer.InputVideoHeight = inputVideoHeight;

            // If Init fails, the method returns before parameters or network settings are applied,
            // and Network_Streaming_URL is left unchanged.
            if (!wmvNetworkStreamer.Init(dsGraph))
            {
                return;
            }

            // ApplyParameters runs before ApplyNetwork, and both run before any pin is connected.
            wmvNetworkStreamer.ApplyParameters();
            wmvNetworkStreamer.ApplyNetwork();

            // The video connection is skipped when there was no video tap pin at setup time.
            if (wmvNetworkStreamer.VideoPresent)
            {
                if (wmvNetworkStreamer.ConnectVideoIn(dsGraph, videoOutputPin0) != 0)
                {
                    coreLogger?.Error("Network streamer WMV create error: WMV file path is empty.");
                }
                else
                {
                    if (videoOutputPin0 != null)
                    {
                        Marshal.ReleaseComObject(videoOutputPin0);
                        videoOutputPin0 = null;
                    }

                    // As in the external sink path, the video tap moves to output pin 2 of
                    // videoOutputTee.
                    videoOutputTee.GetOutPin(2, out videoOutputPin0);
                }
            }

            // The audio connection is skipped unless an audio pin existed and streaming audio was
            // enabled when AudioPresent was set.
            if (wmvNetworkStreamer.AudioPresent)
            {
                if (wmvNetworkStreamer.ConnectAudioIn(dsGraph, audioOutputPin0) == 0)
                {
                    if (audioOutputPin0 != null)
                    {
                        Marshal.ReleaseComObject(audioOutputPin0);
                        audioOutputPin0 = null;
                    }

                    // As in the external sink path, the audio tap is replaced with output pin 2
                    // of audioOutputTee, so AddAudioOutput still finds an audio pin.
                    audioOutputTee.GetOutPin(2, out audioOutputPin0);
                }
                else
                {
                    coreLogger?.Error("Unable to create temporary WMV file for WMV network translation.");
                }
            }

            // This is copied after the connect attempts, whether or not they succeeded, so the
            // core exposes whatever URL the encoder reports after ApplyNetwork.
            Network_Streaming_URL = wmvNetworkStreamer.Network_Streaming_URL;
        }
        #endregion

        #region Construction/Cleanup/Initialization Related Functions
        /// <summary>
        /// The meter is created once and reused. Its format is copied from audioSampleGrabber0 on every
        /// call, so it follows the current audio format. Errors are logged and not rethrown.
        /// </summary>
        private void AddAudioVUMeter()
        {
            try
            {
                if (audioVUMeter == null)
                {
                    audioVUMeter = new DSVUMeter();
                }

                audioVUMeter.SampleRate = audioSampleGrabber0.SampleRate;
                // Channels and BitsPerSample are cast to int for the meter. The sample rate, byte
                // rate and block alignment are assigned as the grabber reports them.
                audioVUMeter.Channels = (int)(audioSampleGrabber0.Channels);
                audioVUMeter.BytesPerSecond = audioSampleGrabber0.BytesPerSecond;
                audioVUMeter.BitsPerSample = (int)(audioSampleGrabber0.BitsPerSample);
                audioVUMeter.BlockAlign = audioSampleGrabber0.BlockAlign;

                // Removing the handler before adding it keeps exactly one subscription when the
                // reused meter is set up again. Without the removal, each repeat call would add
                // another subscription, and VUMeter_OnAudioVUMeter would run once more per event.
                audioVUMeter.OnAudioVUMeter -= VUMeter_OnAudioVUMeter;
                audioVUMeter.OnAudioVUMeter += VUMeter_OnAudioVUMeter;

                // Start is called on every setup, including for a meter kept from an earlier call.
                audioVUMeter.Start();
            }
            catch (Exception Ex)
            {
                coreLogger?.Error(Ex.Message, Ex);
            }
        }

        /// <summary>
        /// Like AddAudioVUMeter, this reuses one VUMeterProcessor across calls and refreshes its
        /// sample rate, channel count, bit depth and volume from audioSampleGrabber0 and
        /// vuMeterVolume. Unlike it, this method sets no byte rate or block alignment and calls no
        /// Start. Exceptions are logged and not rethrown.
        /// </summary>
        private void AddNAVUMeter()
        {
            try
            {
                if (proVUMeter == null)
                {
                    proVUMeter = new VUMeterProcessor(coreLogger);
                }

                proVUMeter.SampleRate = audioSampleGrabber0.SampleRate;
                proVUMeter.Channels = (int)(audioSampleGrabber0.Channels);
                proVUMeter.BitsPerSample = (int)(audioSampleGrabber0.BitsPerSample);
                // The volume comes from vuMeterVolume rather than from the grabber, so a changed
                // setting takes effect the next time this method runs.
                proVUMeter.Volume = vuMeterVolume;

                // Each of the three handlers is unsubscribed before being subscribed, so repeated
                // calls leave one subscription per event on the reused processor.
                proVUMeter.OnAudioVolume -= onAudioVolumeHandler;
                proVUMeter.OnAudioVolume += onAudioVolumeHandler;

                proVUMeter.OnFFTCalculated -= onFFTCalculatedHandler;
                proVUMeter.OnFFTCalculated += onFFTCalculatedHandler;

                proVUMeter.OnMaximumCalculated -= onMaximumCalculatedHandler;
                proVUMeter.OnMaximumCalculated += onMaximumCalculatedHandler;
            }
            catch (Exception ex)
            {
                coreLogger?.Error(ex.Message, ex);
            }
        }

        /// <summary>
        /// Creates one renderer per non-null audio tap pin, up to four, each named for the default
        /// DirectSound device in the audio renderer category. A pin moved to tee output pin 2 by a
        /// streaming method is still non-null here, so it gets a renderer. If Init fails for one
        /// renderer, it stays assigned to its field unconnected, and the remaining pins are still
        /// processed.
        /// </summary>
        private void AddAudioOutput()
        {
            if (audioOutputPin0 != null)
            {
                audioRenderer0 = new DSAudioOutput(coreLogger)
                    {
                        Name = ("Default DirectSound Device"),
                        FilterCategory = FilterCategory.AudioRendererCategory
                    };

                if (audioRenderer0.Init(dsGraph))
                {
                    audioRenderer0.InitIntf(dsGraph);
                    // InitIntf runs before ConnectIn, and the same flags and null argument are
                    // passed for all four renderers.
                    audioRenderer0.ConnectIn(dsGraph, audioOutputPin0, false, false, null);
                }
            }

            if (audioOutputPin1 != null)
            {
                audioRenderer1 = new DSAudioOutput(coreLogger)
                    {
                        Name = ("Default DirectSound Device"),
                        FilterCategory = FilterCategory.AudioRendererCategory
                    };

                if (audioRenderer1.Init(dsGraph))
                {
                    audioRenderer1.InitIntf(dsGraph);
                    audioRenderer1.ConnectIn(dsGraph, audioOutputPin1, false, false, null);
                }
            }

            if (audioOutputPin2 != null)
            {
                audioRenderer2 = new DSAudioOutput(coreLogger)
                    {
                        Name = ("Default DirectSound Device"),
                        FilterCategory = FilterCategory.AudioRendererCategory
                    };

                if (audioRenderer2.Init(dsGraph))
                {
                    audioRenderer2.InitIntf(dsGraph);
                    audioRenderer2.ConnectIn(dsGraph, audioOutputPin2, false, false, null);
                }
            }

            if (audioOutputPin3 != null)
            {
                audioRenderer3 = new DSAudioOutput(coreLogger)
                    {
                        Name = ("Default DirectSound Device"),
                        FilterCategory = FilterCategory.AudioRendererCategory
                    };

                if (audioRenderer3.Init(dsGraph))
                {
                    audioRenderer3.InitIntf(dsGraph);
                    audioRenderer3.ConnectIn(dsGraph, audioOutputPin3, false, false, null);
                }
            }
        }
        #endregion
    }
}
