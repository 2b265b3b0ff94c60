/*
 * Builds DirectShow output branches for a capture graph: direct H.264 MP4 capture from a source, a
 * custom encoder and mux chain fed with audio, an H.264 MP4 encoder fed with video (plus
 * picture-in-picture sources) and then audio, and H.264 network streaming encoders (software or
 * CUDA) on a separate streaming graph. Each builder calls CheckFeature, disposes any encoder left
 * from an earlier build and ignores errors while doing so, then creates a new encoder from the
 * control's properties and initializes it on a graph. Each builder connects the shared
 * videoOutputPin or audioOutputPin fields and, on several paths, releases a pin's COM reference
 * and nulls the field once the pin is connected. When audio is recorded, BuildMP4AddVideo leaves
 * the MP4 graph unbuilt, so BuildMP4AddAudio must run after it to connect audio and call Build.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

using DirectShowLib;

using VisioForge.Types;
using VisioForge.MediaFramework.Classes;

namespace VisioForge.Controls.VideoCapture
{
    /// <summary>
    /// Slave control.
    /// </summary>
    public sealed partial class VideoCaptureSlave : IDisposable
    {
        #region Building

        #region Building graph without derivatives

        #region MP4

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void BuildDirectCaptureMP4()
        {
            CheckFeature("DirectCapture.MP4", "VideoCapture");

            // With no direct capture source there is nothing to attach, so the method returns
            // quietly and leaves the graph unchanged.
            if (directCaptureSource == null)
            {
                return;
            }

            try
            {
                #region Custom Audio

                // if audio codec defined, apply it
                if (Audio_RecordAudio && Custom_Output_Audio_Codec.Trim() != String.Empty && audioOutputPin != null)
                {
                    // The custom audio codec is inserted only when audio is recorded, the codec
                    // name is not blank or whitespace, and an audio pin exists. Any previous
                    // encoder is cleared and disposed first, and errors from that teardown are
                    // swallowed so they cannot block the rebuild.
                    try
                    {
                        if (directCaptureAudioEncoder != null)
                        {
                            directCaptureAudioEncoder.Clear();
                            directCaptureAudioEncoder.Dispose();
                            directCaptureAudioEncoder = null;
                        }
                    }
                    catch
                    {
                    }

                    // When Custom_Output_Audio_Codec_Use_Filters_Category is true, the codec name
                    // is looked up among legacy DirectShow filters; otherwise it is looked up
                    // among audio compressors.
                    Guid moniker = (Custom_Output_Audio_Codec_Use_Filters_Category) ? DirectShowLib.FilterCategory.LegacyAmFilterCategory : DirectShowLib.FilterCategory.AudioCompressorCategory;

                    directCaptureAudioEncoder = new DSCatFilter()
                    {
                        Moniker = moniker,
                        Name = Custom_Output_Audio_Codec,
                        FilterName = Custom_Output_Audio_Codec
                    };

                    // If Init fails, the codec chain is skipped and audioOutputPin keeps its
                    // original capture pin.
                    if (directCaptureAudioEncoder.Init(filterGraph))
                    {
                        directCaptureAudioEncoder.ConnectIn(filterGraph, audioOutputPin);

                        if (audioOutputPin != null)
                        {
                            // The capture pin has been handed to the encoder, so the field's COM
                            // reference is released and the field is cleared. GetOut then writes
                            // the encoder's output pin into _audioOutputPin.
                            Marshal.ReleaseComObject(audioOutputPin);
                            audioOutputPin = null;
                        }

                        directCaptureAudioEncoder.GetOut(out _audioOutputPin);
                    }
                }

                #endregion

                #region Graph

                // The two calls differ only in the fourth argument, which is true when audio is
                // recorded. Both write to Output_Filename through Custom_Output_Mux_Filter_Name,
                // taking video from the source's own video output pin.
                if (Audio_RecordAudio) // audio present
                {
                    directCaptureSource.H264DirectCapture(filterGraph, directCaptureSource.dsVideoOutputPin, Output_Filename, true, Custom_Output_Mux_Filter_Name, false); // build MP4
                }
                else
                {
                    directCaptureSource.H264DirectCapture(filterGraph, directCaptureSource.dsVideoOutputPin, Output_Filename, false, Custom_Output_Mux_Filter_Name, false); // build MP4
                }

                #endregion
            }
            catch (Exception ex)
            {
                // Errors are logged and not rethrown, so the method returns normally even when the
                // graph is only partly built.
                logger.Error("Unable to build direct capture MP4 graph: " + ex.Message);
            }
        }
        #endregion

        #region Custom output

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void BuildCustomOutputAddAudio()
        {
            CheckFeature("CustomOutput.AddAudio", "VideoCapture");

            // A new custom encoder is created only in audio-capture mode. In other modes
            // customEncoder must already be set, or the ConnectAudioIn call below receives a null
            // reference.
            if (Mode == VFVideoCaptureMode.AudioCapture)
            {
                #region Dispose
                try
                {
                    if (customEncoder != null)
                    {
                        customEncoder.Clear();
                        customEncoder.Dispose();
                        customEncoder = null;
                    }
                }
                catch
                {
                }
                #endregion

                // Audio settings are copied from the control's properties. AudioUseCompression is
                // fixed to true, so this path always routes audio through the named codec.
                customEncoder = new DSCustomEncoder()
                {
                    AudioEnabled = Audio_RecordAudio,
                    AudioBPS = Audio_Codec_BPS,
                    AudioChannels = Audio_Codec_Channels,
                    AudioSampleRate = Audio_Codec_SampleRate,
                    AudioCodec = Custom_Output_Audio_Codec,
                    MuxFilterName = Custom_Output_Mux_Filter_Name,
                    SpecialFileWriterFilterName = Custom_Output_Special_FileWriter_Filter_Name,
                    AudioDS = Custom_Output_Audio_Codec_Use_Filters_Category,
                    AudioUseCompression = true,
                    MuxFilterIsEncoder = Custom_Output_Mux_Filter_Is_Encoder,
                    SpecialFileWriterNeeded = Custom_Output_Special_FileWriter_Needed,
                    Filename = Output_Filename
                };

                customEncoder.Init(filterGraph);
            }

            // After the audio pin is connected, its reference is released and the field is nulled
            // so that no later step reuses a pin already consumed here. Build with
            // captureGraphBuilder then completes the custom output.
            customEncoder.ConnectAudioIn(filterGraph, audioOutputPin);

            if (audioOutputPin != null)
            {
                Marshal.ReleaseComObject(audioOutputPin);
                audioOutputPin = null;
            }

            customEncoder.Build(captureGraphBuilder);
        }
        #endregion
        
        #region H264

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void BuildMP4AddVideo()
        {
            CheckFeature("MP4.AddVideo", "VideoCapture");

            #region Dispose
            try
            {
                if (mp4Encoder != null)
                {
                    mp4Encoder.Clear();
                    mp4Encoder.Dispose();
                    mp4Encoder = null;
                }
            }
            catch
            {
            }
            #endregion

            #region Video
            
            int i;
            IPin pin = null;

            // When the maximum and minimum bitrates are unset (zero or negative), they are derived
            // from MP4_Video_Bitrate. For example, 4000 gives a maximum of 8000 and a minimum of
            // 2000, and 4001 gives a minimum of 2000 because of integer division. The derived
            // values are written back to the properties, so later builds keep them even if
            // MP4_Video_Bitrate changes.
            if (MP4_Video_MaxBitrate <= 0)
            {
                MP4_Video_MaxBitrate = MP4_Video_Bitrate * 2;
            }

            if (MP4_Video_MinBitrate <= 0)
            {
                MP4_Video_MinBitrate = MP4_Video_Bitrate / 2;
            }

            // Encryption is switched on only for the MP4_ENCRYPTED output format. The password is
            // passed through either way.
            mp4Encoder = new DSH264Encoder() // H.264
            {
                Filename = Output_Filename,

                AudioEnabled = Audio_RecordAudio,
                AudioStreamEnabled1 = Audio_RecordAudio,

                Video_Bitrate = MP4_Video_Bitrate,
                Video_MaxBitrate = MP4_Video_MaxBitrate,
                Video_MinBitrate = MP4_Video_MinBitrate,
                Video_BitrateAuto = MP4_Video_BitrateAuto,
                Video_GOP = MP4_Video_GOP,
                Video_IDR_Period = MP4_Video_IDR_Period,
                Video_Level = MP4_Video_Level,
                Video_MBEncoding = MP4_Video_MBEncoding,
                Video_P_Period = MP4_Video_P_Period,
                Video_Profile = MP4_Video_Profile,
                Video_RateControl = MP4_Video_RateControl,

                Audio_AAC_Bitrate = MP4_Audio_AAC_Bitrate,
                Audio_AAC_Object = MP4_Audio_AAC_Object,
                Audio_AAC_Output = MP4_Audio_AAC_Output,
                Audio_AAC_Version = MP4_Audio_AAC_Version,

                Video_Target_Usage = MP4_Video_Target_Usage,
                Video_Sequential_Timing = MP4_Video_Sequential_Timing,
                Video_Picture_Type = MP4_Video_PictureType,
                Video_VBV_Buffer_Size = MP4_Video_VBV_Buffer_Size,

                Encryption_Password = Encryption_Password,
                Encryption_Enabled = (Output_Format == VFVideoCaptureOutputFormat.MP4_ENCRYPTED),

                LegacyCodecs = MP4_LegacyCodecs,
            };

            // A non-zero result from the license check only shows a message box; the graph build
            // continues.
            if ((Output_Format == VFVideoCaptureOutputFormat.MP4_ENCRYPTED) && (CheckEncryptionLicenseKey(Encryption_LicenseKey) != 0))
                System.Windows.Forms.MessageBox.Show("Unregistered Video Encryption SDK usage.");

            #region Basic output

            // If Init fails, neither the main video nor any PIP source is connected. The Build
            // step further down still runs when audio is not recorded.
            if (mp4Encoder.Init(filterGraph))
            {
                mp4Encoder.InitIntf();
                mp4Encoder.Apply();

                // A result of 0 means the connection succeeded, and only then is videoOutputPin
                // released and cleared. On failure the field keeps its reference.
                if (mp4Encoder.ConnectVideoIn(filterGraph, captureGraphBuilder, videoOutputPin) == 0) // ok
                {
                    if (videoOutputPin != null)
                    {
                        Marshal.ReleaseComObject(videoOutputPin);
                        videoOutputPin = null;
                    }
                }
                else
                {
                    logger.Error("Unable to connect H264 CUDA output: video.");
                }

                // In FORM picture-in-picture mode, a free video output pin from each PIP source is
                // connected to the encoder together with that source's crop rectangle.
                if (PIP_Mode == VFPIPMode.FORM)
                {
                    for (i = 0; i < pipSources.Count; i++)
                    {
                        pin = null;

                        // A source type not listed here leaves pin null, and that null is passed
                        // on to ConnectVideoInCustom.
                        switch (pipSources[i].SourceType)
                        {
                            case VFPIPSource.VIDEO_CAPTURE:
                                pin = pipSources[i].dsVidCapDevice.dsVideoIn.GetFreePinByMediaType(PinDirection.Output, MediaType.Video);
                                break;
                            case VFPIPSource.VIDEO_FILE:
                                pin = pipSources[i].dsFileSource.GetFreePinByMediaType(PinDirection.Output, MediaType.Video);
                                break;
                            case VFPIPSource.SCREEN_CAPTURE:
                                pin = pipSources[i].dsScreenSource.GetFreePinByMediaType(PinDirection.Output, MediaType.Video);
                                break;
                            case VFPIPSource.MEMORY:
                                pin = pipSources[i].dsColorConv.GetFreePinByMediaType(PinDirection.Output, MediaType.Video);
                                break;
                            case VFPIPSource.IMAGE:
                                // For IMAGE sources the renderer's stored pin is used directly
                                // rather than fetched here. For that reason the release step below
                                // excludes it.
                                pin = pipSources[i].dsRenderer.pPin;
                                break;
                        }

                        mp4Encoder.ConnectVideoInCustom(filterGraph, captureGraphBuilder, pin, pipSources[i].CropRectangle);

                        if ((pin != null) && (pipSources[i].SourceType != VFPIPSource.IMAGE))
                        {
                            Marshal.ReleaseComObject(pin);
                            pin = null;
                        }
                    }
                }
            }

            // When audio is recorded, Build is deferred to BuildMP4AddAudio so the audio pin can
            // be connected first.
            if (!Audio_RecordAudio) // no audio to add, finish graph
            {
                mp4Encoder.Build(filterGraph);
            }

            #endregion

            #endregion
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void BuildMP4AddAudio()
        {
            CheckFeature("MP4.AddAudio", "VideoCapture");

            // A failed audio connection is only logged, and Build is still attempted afterwards.
            if (mp4Encoder.ConnectAudioIn(filterGraph, audioOutputPin) == 0) // ok
            {
            }
            else
            {
                logger.Error("Unable to connect H264 output: audio.");
            }

            // A false result from Build is logged; nothing is thrown to the caller.
            if (!mp4Encoder.Build(filterGraph))
            {
                logger.Error("Unable to build H264 graph.");
            }
        }
        #endregion

        #region H264 Software

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void BuildNetworkStreamingSoftware()
        {
            CheckFeature("Software", "NetworkStreaming");

            #region Dispose
            try
            {
                if (networkStreamingEncoder != null)
                {
                    networkStreamingEncoder.Clear();
                    networkStreamingEncoder.Dispose();
                    networkStreamingEncoder = null;
                }
            }
            catch
            {
            }
            #endregion

            #region Video

            // The streaming encoder reuses the MP4_* video and AAC settings but does not set the
            // maximum or minimum bitrate or the VBV buffer size, and LegacyCodecs is forced off.
            // Output goes to Network_Streaming_URL in Network_Streaming_Format. This encoder works
            // on networkStreamingFilterGraph and networkStreamingCaptureGraphBuilder, yet takes
            // its video pin from the same videoOutputPin field used by the file outputs.
            networkStreamingEncoder = new DSH264Encoder() // H.264
            {
                Filename = Output_Filename,

                AudioEnabled = Network_Streaming_Audio_Enabled,
                AudioStreamEnabled1 = Network_Streaming_Audio_Enabled,

                Video_Bitrate = MP4_Video_Bitrate,
                Video_BitrateAuto = MP4_Video_BitrateAuto,
                Video_GOP = MP4_Video_GOP,
                Video_IDR_Period = MP4_Video_IDR_Period,
                Video_Level = MP4_Video_Level,
                Video_MBEncoding = MP4_Video_MBEncoding,
                Video_P_Period = MP4_Video_P_Period,
                Video_Profile = MP4_Video_Profile,
                Video_RateControl = MP4_Video_RateControl,

                Audio_AAC_Bitrate = MP4_Audio_AAC_Bitrate,
                Audio_AAC_Object = MP4_Audio_AAC_Object,
                Audio_AAC_Output = MP4_Audio_AAC_Output,
                Audio_AAC_Version = MP4_Audio_AAC_Version,

                Video_Target_Usage = MP4_Video_Target_Usage,
                Video_Sequential_Timing = MP4_Video_Sequential_Timing,
                Video_Picture_Type = MP4_Video_PictureType,

                NetworkStreaming_Enabled = true,
                NetworkStreaming_URL = Network_Streaming_URL,
                NetworkStreaming_Format = Network_Streaming_Format,

                LegacyCodecs = false
            };

            // If Init fails, the video connection is skipped, but the audio connection and Build
            // below still run.
            if (networkStreamingEncoder.Init(networkStreamingFilterGraph))
            {
                networkStreamingEncoder.InitIntf();
                networkStreamingEncoder.Apply();

                if (networkStreamingEncoder.ConnectVideoIn(networkStreamingFilterGraph, networkStreamingCaptureGraphBuilder, videoOutputPin) == 0) // ok
                {
                    if (videoOutputPin != null)
                    {
                        Marshal.ReleaseComObject(videoOutputPin);
                        videoOutputPin = null;
                    }
                }
                else
                {
                    logger.Error("Unable to connect network streamer output: video.");
                }
            }

            // Audio is connected only when Network_Streaming_Audio_Enabled is true, independent of
            // Audio_RecordAudio. Build follows unconditionally and its result is not checked.
            if (Network_Streaming_Audio_Enabled) // audio present
            {
                if (networkStreamingEncoder.ConnectAudioIn(networkStreamingFilterGraph, audioOutputPin) == 0) // ok
                {
                }
                else
                {
                    logger.Error("Unable to connect network streamer output: audio.");
                }
            }

            networkStreamingEncoder.Build(networkStreamingFilterGraph);

            #endregion
        }
        #endregion

        #region H264 CUDA

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void BuildNetworkStreamingCUDA()
        {
            CheckFeature("CUDA", "NetworkStreaming");

            #region Dispose
            try
            {
                if (networkStreamingCUDAEncoder != null)
                {
                    // Clear is called with a null argument on the CUDA encoder, unlike the
                    // parameterless Clear used by the other encoders.
                    networkStreamingCUDAEncoder.Clear(null);
                    networkStreamingCUDAEncoder.Dispose();

                    networkStreamingCUDAEncoder = null;
                }
            }
            catch
            {
            }
            #endregion

            #region Video

            // The CUDA encoder takes its settings from the separate MP4_CUDA_* properties,
            // including deblocking. It sets no target usage, picture type or sequential timing.
            networkStreamingCUDAEncoder = new DSH264CUDAEncoder()
            {
                Filename = Output_Filename,

                AudioEnabled = Network_Streaming_Audio_Enabled,
                AudioStreamEnabled1 = Network_Streaming_Audio_Enabled,

                Video_Bitrate = MP4_CUDA_Video_Bitrate,
                Video_BitrateAuto = MP4_CUDA_Video_BitrateAuto,
                Video_Deblocking = MP4_CUDA_Video_Deblocking,
                Video_GOP = MP4_CUDA_Video_GOP,
                Video_IDR_Period = MP4_CUDA_Video_IDR_Period,
                Video_Level = MP4_CUDA_Video_Level,
                Video_MBEncoding = MP4_CUDA_Video_MBEncoding,
                Video_P_Period = MP4_CUDA_Video_P_Period,
                Video_Profile = MP4_CUDA_Video_Profile,
                Video_RateControl = MP4_CUDA_Video_RateControl,

                Audio_AAC_Bitrate = MP4_CUDA_Audio_AAC_Bitrate,
                Audio_AAC_Object = MP4_CUDA_Audio_AAC_Object,
                Audio_AAC_Output = MP4_CUDA_Audio_AAC_Output,
                Audio_AAC_Version = MP4_CUDA_Audio_AAC_Version,

                NetworkStreaming_Enabled = true,
                NetworkStreaming_URL = Network_Streaming_URL,
                NetworkStreaming_Format = Network_Streaming_Format
            };

            // Init, InitIntf and Apply run in this order before any pin is connected, matching the
            // software streaming path.
            if (networkStreamingCUDAEncoder.Init(networkStreamingFilterGraph))
            {
                networkStreamingCUDAEncoder.InitIntf();
                networkStreamingCUDAEncoder.Apply();

                if (networkStreamingCUDAEncoder.ConnectVideoIn(networkStreamingFilterGraph, networkStreamingCaptureGraphBuilder, videoOutputPin) == 0) // ok
                {
                    if (videoOutputPin != null)
                    {
                        Marshal.ReleaseComObject(videoOutputPin);
                        videoOutputPin = null;
                    }
                }
                else
                {
                    logger.Error("Unable to connect network streamer CUDA output: video.");
                }
            }

            if (Network_Streaming_Audio_Enabled) // audio present
            {
                if (networkStreamingCUDAEncoder.ConnectAudioIn(networkStreamingFilterGraph, audioOutputPin) == 0) // ok
                {
                }
                else
                {
                    logger.Error("Unable to connect network streamer CUDA output: audio.");
                }
            }

            // The CUDA Build also takes the capture graph builder, and its false result is logged,
            // unlike the software streaming Build.
            if (!networkStreamingCUDAEncoder.Build(networkStreamingFilterGraph, networkStreamingCaptureGraphBuilder))
            {
                logger.Error("Unable to build network streamer CUDA graph.");
            }

            #endregion
        }
        #endregion

        #endregion

        #endregion
    }
}
