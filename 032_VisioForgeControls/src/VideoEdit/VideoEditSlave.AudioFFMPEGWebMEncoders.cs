using System;
using System.Runtime.InteropServices;

using DirectShowLib;
using VisioForge.MediaFramework.Classes;

namespace VisioForge.Controls.VideoEdit
{
    /// <summary>
    /// Represents Slave class
    /// </summary>
    public sealed partial class VideoEditSlave : IDisposable
    {
        #region Methods

        #region MP3

        /// <summary>
        /// Makes the MP3 encoder.
        /// </summary>
        private void MakeMP3Encoder(bool preview_mode)
        {
            // check
            if (this.X3j9MRF6e3 != null)
            {
                // disconnect
                this.X3j9MRF6e3.Clear();

                // release
                DsROTEntry.RemoveROTEntryEx(this.X3j9MRF6e3);

                this.X3j9MRF6e3 = null;
            }

            // The properties are read once, here. Changing them later has no effect until this
            // method runs again.
            this.X3j9MRF6e3 = new DSLameEncoder
                          {
                              FileName = Output_Filename,
                              CBRBitrate = this.Audio_LAME_CBR_Bitrate,
                              ChannelsMode = this.Audio_LAME_Channels_Mode,
                              Copyright = this.Audio_LAME_Copyright,
                              CrcProtected = this.Audio_LAME_CRC_Protected,
                              DisableShortBlocks = this.Audio_LAME_Disable_Short_Blocks,
                              EnableXingVBRTag = this.Audio_LAME_Enable_Xing_VBR_Tag,
                              EncodingQuality = this.Audio_LAME_Encoding_Quality,
                              ForceMono = this.Audio_LAME_Force_Mono,
                              KeepAllFrequencies = this.Audio_LAME_Keep_All_Frequencies,
                              ModeFixed = this.Audio_LAME_Mode_Fixed,
                              Original = this.Audio_LAME_Original,
                              SampleRate = this.Audio_LAME_Sample_Rate,
                              StrictlyEnforceVBRMinBitrate = this.Audio_LAME_Strictly_Enforce_VBR_Min_Bitrate,
                              StrictIsoCompliance = this.Audio_LAME_Strict_ISO_Compliance,
                              VBRMaxBitrate = this.Audio_LAME_VBR_Max_Bitrate,
                              VBRMinBitrate = this.Audio_LAME_VBR_Min_Bitrate,
                              VBRMode = this.Audio_LAME_VBR_Mode,
                              VBRQuality = this.Audio_LAME_VBR_Quality,
                              VoiceEncodingMode = this.Audio_LAME_Voice_Encoding_Mode
                          };

            // If Init fails, the failure is only logged. X3j9MRF6e3 still keeps the new,
            // uninitialised encoder, and audioOutPin0 is left as it was.
            if (this.X3j9MRF6e3.Init(this.engineFilterGraph))
            {
                this.X3j9MRF6e3.ConnectIn(this.engineFilterGraph, this.audioOutPin0);

                // ConnectIn has consumed the object held in audioOutPin0, so it is released and
                // cleared here. From this point the field holds nothing until GetOut below refills
                // it.
                if (this.audioOutPin0 != null)
                {
                    Marshal.ReleaseComObject(this.audioOutPin0);
                    this.audioOutPin0 = null;
                }

                this.X3j9MRF6e3.Build(this.engineFilterGraph);

                if (!preview_mode)
                {
                    // GetOut runs only outside preview mode, so audioOutPin0 is refilled for a later
                    // stage to connect to. In preview mode the field is left null after this
                    // method.
                    this.X3j9MRF6e3.GetOut(out this.audioOutPin0);
                }
            }
            else
            {
                Cwrq9A2HZC.Error("Unable to init LAME encoder.");
            }
        }

        #endregion

        #region FFMPEG

        /// <summary>
        /// Makes the FFMPEG encoder.
        /// </summary>
        private void MakeFFMPEGEncoder()
        {
            // This check comes before the old encoder is torn down, so on x64 the previous
            // glXqsyYrs1 and videoChainEndPin stay as they were.
            if (DSHelper.IsX64App())
            {
                Cwrq9A2HZC.Error("FFMPEG output not available for x64 build. Please use x86 build, it will work on x64 OS too without any problems or limitations.");
                return;
            }

            // check
            if (this.glXqsyYrs1 != null)
            {
                // disconnect
                this.glXqsyYrs1.Clear();

                // release
                DsROTEntry.RemoveROTEntryEx(this.glXqsyYrs1);

                this.glXqsyYrs1 = null;
            }

            // AudioAvailable tells the encoder whether to expect an audio stream. Only the video
            // input is connected in this method.
            this.glXqsyYrs1 = new DSFFMPEGEncoder
                                  {
                                      Filename = Output_Filename,
                                      OutputFormat = (VisioForge.Types.FFMPEGOutputFormat)this.FFMPEG_OutputFormat,
                                      AudioAvailable = this.vsk9cWiI6x,
                                      VideoBitrate = FFMPEG_VideoBitrate,
                                      VideoMaxRate = FFMPEG_VideoMaxBitrate,
                                      VideoMinRate = FFMPEG_VideoMinBitrate,
                                      VideoWidth = FFMPEG_VideoWidth,
                                      VideoHeight = FFMPEG_VideoHeight,
                                      AudioBitrate = FFMPEG_AudioBitrate,
                                      AudioChannels = FFMPEG_AudioChannels,
                                      AudioSampleRate = FFMPEG_AudioSampleRate,
                                      AspectRatioH = FFMPEG_AspectRatioH,
                                      AspectRatioW = FFMPEG_AspectRatioW,
                                      Interlace = FFMPEG_Interlace,
                                      TVSystem = (VisioForge.Types.VFFFMPEGDLLTVSystem)FFMPEG_TVSystem,
                                      VideoBufferSize = FFMPEG_VideoBufferSize
                                  };

            if (this.glXqsyYrs1.Init(this.engineFilterGraph))
            {
                this.glXqsyYrs1.ConnectInX(this.engineFilterGraph, 1, this.videoChainEndPin);

                // As with audioOutPin0 in the audio encoders, videoChainEndPin is released once it is
                // connected and stays null afterwards.
                if (this.videoChainEndPin != null)
                {
                    Marshal.ReleaseComObject(this.videoChainEndPin);
                    this.videoChainEndPin = null;
                }

                this.glXqsyYrs1.Update();
            }
            else
            {
                Cwrq9A2HZC.Error("Unable to add FFMPEG encoder to graph.");
            }
        }

        #endregion

        #region OGG Vorbis

        /// <summary>
        /// Makes the OGG Vorbis encoder.
        /// </summary>
        private void MakeOGGVorbisEncoder()
        {
            // Any exception from construction, Init, connecting or Build ends this method and
            // is logged.
            try
            {
                // check
                if (this.HUx9gvNSDV != null)
                {
                    // If Clear or RemoveROTEntryEx throws, the field is not set to null, but the
                    // assignment below replaces it anyway.
                    try
                    {
                        // disconnect
                        this.HUx9gvNSDV.Clear();

                        // release
                        DsROTEntry.RemoveROTEntryEx(this.HUx9gvNSDV);

                        this.HUx9gvNSDV = null;
                    }
                    catch
                    {
                    }
                }

                this.HUx9gvNSDV = new DSOggVorbisEncoder
                                {
                                    FileName = Output_Filename,
                                    AvgBitRate = this.Audio_OggVorbis_AvgBitRate,
                                    MaxBitRate = this.Audio_OggVorbis_MaxBitRate,
                                    MinBitRate = this.Audio_OggVorbis_MinBitRate,
                                    Mode = this.Audio_OggVorbis_Mode,
                                    Quality = this.Audio_OggVorbis_Quality
                                };

                if (this.HUx9gvNSDV.Init(this.engineFilterGraph))
                {
                    this.HUx9gvNSDV.ConnectIn(this.engineFilterGraph, this.audioOutPin0);

                    if (this.audioOutPin0 != null)
                    {
                        Marshal.ReleaseComObject(this.audioOutPin0);
                        this.audioOutPin0 = null;
                    }

                    this.HUx9gvNSDV.Build(this.engineFilterGraph);
                }
                else
                {
                    Cwrq9A2HZC.Error("Unable to init OGG Vorbis encoder.");
                }
            }
            catch (Exception ex)
            {
                Cwrq9A2HZC.Error("Unable to create OGG Vorbis encoder: " + ex.Message);
            }
        }

        #endregion

        #region Audio Codec

        /// <summary>
        /// Makes the ACM encoder.
        /// </summary>
        private void MakeACMEncoder()
        {
            // The previous ACM encoder is disposed rather than removed from the ROT, unlike the
            // other encoders in this file.
            if (this.HJ2J6RgfIs != null)
            {
                this.HJ2J6RgfIs.Clear();
                this.HJ2J6RgfIs.Dispose();
                this.HJ2J6RgfIs = null;
            }

            HJ2J6RgfIs = new DSACMEncoder
                              {
                                  BitPerSample = Audio_Codec_BPS,
                                  Channels = Audio_Codec_Channels,
                                  SampleRate = Audio_Codec_SampleRate,
                                  EncoderName = Audio_Codec_Name,
                                  Output = Output_Filename,
                                  ClockSupport = true
                              };

            if (HJ2J6RgfIs.Init(this.engineFilterGraph))
            {
                HJ2J6RgfIs.ConnectIn(this.engineFilterGraph, this.audioOutPin0);

                if (this.audioOutPin0 != null)
                {
                    Marshal.ReleaseComObject(this.audioOutPin0);
                    this.audioOutPin0 = null;
                }

                HJ2J6RgfIs.Build(this.engineFilterGraph);
            }
            else
            {
                Cwrq9A2HZC.Error("Unable to init ACM encoder.");
            }
        }

        #endregion

        #region WebM

        /// <summary>
        /// Makes the WebM encoder.
        /// </summary>
        private void MakeWebMEncoder()
        {
            // check
            if (this.kZZqgFiExA != null)
            {
                // disconnect
                this.kZZqgFiExA.Clear();

                // release
                DsROTEntry.RemoveROTEntryEx(this.kZZqgFiExA);

                this.kZZqgFiExA = null;
            }

            this.kZZqgFiExA = new DSWebMEncoder
                          {
                              Filename = Output_Filename,
                              AudioEnabled = this.vsk9cWiI6x,
                              VideoBitrate = this.WebM_Video_Bitrate,
                              VideoMode = this.WebM_Video_Mode,
                              VideoEndUsage = this.WebM_Video_EndUsage,
                              VideoThreadCount = this.WebM_Video_ThreadCount
                          };

            // Audio settings are applied only when vsk9cWiI6x is true. Otherwise the encoder keeps
            // its own defaults for them.
            if (this.vsk9cWiI6x)
            {
                kZZqgFiExA.AudioMode = this.WebM_Audio_Mode;
                this.kZZqgFiExA.AudioQuality = this.WebM_Audio_Quality;
                this.kZZqgFiExA.AudioAvgBitRate = this.WebM_Audio_AvgBitRate;
                this.kZZqgFiExA.AudioMinBitRate = this.WebM_Audio_MinBitRate;
                this.kZZqgFiExA.AudioMaxBitRate = this.WebM_Audio_MaxBitRate;
            }

            if (this.kZZqgFiExA.Init(this.engineFilterGraph))
            {
                // A new effects stage is created each time this runs, and J3c9TIBmA0 is
                // overwritten without the previous one being cleared.
                this.J3c9TIBmA0 = new DSVideoEffectsPro();

                // If the effects stage fails Init, videoChainEndPin is left untouched and is connected
                // straight to the encoder below, so the video bypasses the effects.
                if (this.J3c9TIBmA0.Init(this.engineFilterGraph))
                {
                    this.J3c9TIBmA0.ConnectIn(this.engineFilterGraph, this.videoChainEndPin);

                    if (this.videoChainEndPin != null)
                    {
                        Marshal.ReleaseComObject(this.videoChainEndPin);
                        this.videoChainEndPin = null;
                    }

                    // videoChainEndPin now holds the effects output, so the encoder below takes the
                    // processed video.
                    this.J3c9TIBmA0.GetOut(out this.videoChainEndPin);
                }

                this.kZZqgFiExA.ConnectVideoIn(this.engineFilterGraph, this.videoChainEndPin);

                // After this, videoChainEndPin is null whichever path was taken.
                if (this.videoChainEndPin != null)
                {
                    Marshal.ReleaseComObject(this.videoChainEndPin);
                    this.videoChainEndPin = null;
                }
            }

            // When vsk9cWiI6x is true, Build is deferred to MakeWebMEncoderAfter, which connects
            // the audio first. That method is then the only place the encoder gets built.
            if (!this.vsk9cWiI6x)
            {
                this.kZZqgFiExA.Build(this.engineFilterGraph);
            }
        }

        /// <summary>
        /// Connects the audio input of the WebM encoder and builds it.
        /// </summary>
        private void MakeWebMEncoderAfter()
        {
            // Precondition: MakeWebMEncoder must already have run, or kZZqgFiExA is null and this
            // throws. Unlike the other encoders, audioOutPin0 is not released here after connecting.
            this.kZZqgFiExA.ConnectAudioIn(this.engineFilterGraph, this.audioOutPin0);
            this.kZZqgFiExA.Build(this.engineFilterGraph);
        }

        #endregion

        #endregion
    }
}
