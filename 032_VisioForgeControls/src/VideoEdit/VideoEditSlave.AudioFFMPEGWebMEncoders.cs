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
            if (this.mp3_encoder != null)
            {
                // disconnect
                this.mp3_encoder.Clear();

                // release
                DsROTEntry.RemoveROTEntryEx(this.mp3_encoder);

                this.mp3_encoder = null;
            }

            // The properties are read once, here. Changing them later has no effect until this
            // method runs again.
            this.mp3_encoder = new DSLameEncoder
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

            // If Init fails, the failure is only logged. mp3_encoder still keeps the new,
            // uninitialised encoder, and audioOutPin0 is left as it was.
            if (this.mp3_encoder.Init(this.engineFilterGraph))
            {
                this.mp3_encoder.ConnectIn(this.engineFilterGraph, this.audioOutPin0);

                // ConnectIn has consumed the object held in audioOutPin0, so it is released and
                // cleared here. From this point the field holds nothing until GetOut below refills
                // it.
                if (this.audioOutPin0 != null)
                {
                    Marshal.ReleaseComObject(this.audioOutPin0);
                    this.audioOutPin0 = null;
                }

                this.mp3_encoder.Build(this.engineFilterGraph);

                if (!preview_mode)
                {
                    // GetOut runs only outside preview mode, so audioOutPin0 is refilled for a later
                    // stage to connect to. In preview mode the field is left null after this
                    // method.
                    this.mp3_encoder.GetOut(out this.audioOutPin0);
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
            // ffmpeg_encoder and videoChainEndPin stay as they were.
            if (DSHelper.IsX64App())
            {
                Cwrq9A2HZC.Error("FFMPEG output not available for x64 build. Please use x86 build, it will work on x64 OS too without any problems or limitations.");
                return;
            }

            // check
            if (this.ffmpeg_encoder != null)
            {
                // disconnect
                this.ffmpeg_encoder.Clear();

                // release
                DsROTEntry.RemoveROTEntryEx(this.ffmpeg_encoder);

                this.ffmpeg_encoder = null;
            }

            // AudioAvailable tells the encoder whether to expect an audio stream. Only the video
            // input is connected in this method.
            this.ffmpeg_encoder = new DSFFMPEGEncoder
                                  {
                                      Filename = Output_Filename,
                                      OutputFormat = (VisioForge.Types.FFMPEGOutputFormat)this.FFMPEG_OutputFormat,
                                      AudioAvailable = this.audioStreamsFound,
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

            if (this.ffmpeg_encoder.Init(this.engineFilterGraph))
            {
                this.ffmpeg_encoder.ConnectInX(this.engineFilterGraph, 1, this.videoChainEndPin);

                // As with audioOutPin0 in the audio encoders, videoChainEndPin is released once it is
                // connected and stays null afterwards.
                if (this.videoChainEndPin != null)
                {
                    Marshal.ReleaseComObject(this.videoChainEndPin);
                    this.videoChainEndPin = null;
                }

                this.ffmpeg_encoder.Update();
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
                if (this.ogg_encoder != null)
                {
                    // If Clear or RemoveROTEntryEx throws, the field is not set to null, but the
                    // assignment below replaces it anyway.
                    try
                    {
                        // disconnect
                        this.ogg_encoder.Clear();

                        // release
                        DsROTEntry.RemoveROTEntryEx(this.ogg_encoder);

                        this.ogg_encoder = null;
                    }
                    catch
                    {
                    }
                }

                this.ogg_encoder = new DSOggVorbisEncoder
                                {
                                    FileName = Output_Filename,
                                    AvgBitRate = this.Audio_OggVorbis_AvgBitRate,
                                    MaxBitRate = this.Audio_OggVorbis_MaxBitRate,
                                    MinBitRate = this.Audio_OggVorbis_MinBitRate,
                                    Mode = this.Audio_OggVorbis_Mode,
                                    Quality = this.Audio_OggVorbis_Quality
                                };

                if (this.ogg_encoder.Init(this.engineFilterGraph))
                {
                    this.ogg_encoder.ConnectIn(this.engineFilterGraph, this.audioOutPin0);

                    if (this.audioOutPin0 != null)
                    {
                        Marshal.ReleaseComObject(this.audioOutPin0);
                        this.audioOutPin0 = null;
                    }

                    this.ogg_encoder.Build(this.engineFilterGraph);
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
            if (this.acm_encoder != null)
            {
                this.acm_encoder.Clear();
                this.acm_encoder.Dispose();
                this.acm_encoder = null;
            }

            acm_encoder = new DSACMEncoder
                              {
                                  BitPerSample = Audio_Codec_BPS,
                                  Channels = Audio_Codec_Channels,
                                  SampleRate = Audio_Codec_SampleRate,
                                  EncoderName = Audio_Codec_Name,
                                  Output = Output_Filename,
                                  ClockSupport = true
                              };

            if (acm_encoder.Init(this.engineFilterGraph))
            {
                acm_encoder.ConnectIn(this.engineFilterGraph, this.audioOutPin0);

                if (this.audioOutPin0 != null)
                {
                    Marshal.ReleaseComObject(this.audioOutPin0);
                    this.audioOutPin0 = null;
                }

                acm_encoder.Build(this.engineFilterGraph);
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
            if (this.webm_encoder != null)
            {
                // disconnect
                this.webm_encoder.Clear();

                // release
                DsROTEntry.RemoveROTEntryEx(this.webm_encoder);

                this.webm_encoder = null;
            }

            this.webm_encoder = new DSWebMEncoder
                          {
                              Filename = Output_Filename,
                              AudioEnabled = this.audioStreamsFound,
                              VideoBitrate = this.WebM_Video_Bitrate,
                              VideoMode = this.WebM_Video_Mode,
                              VideoEndUsage = this.WebM_Video_EndUsage,
                              VideoThreadCount = this.WebM_Video_ThreadCount
                          };

            // Audio settings are applied only when audioStreamsFound is true. Otherwise the encoder keeps
            // its own defaults for them.
            if (this.audioStreamsFound)
            {
                webm_encoder.AudioMode = this.WebM_Audio_Mode;
                this.webm_encoder.AudioQuality = this.WebM_Audio_Quality;
                this.webm_encoder.AudioAvgBitRate = this.WebM_Audio_AvgBitRate;
                this.webm_encoder.AudioMinBitRate = this.WebM_Audio_MinBitRate;
                this.webm_encoder.AudioMaxBitRate = this.WebM_Audio_MaxBitRate;
            }

            if (this.webm_encoder.Init(this.engineFilterGraph))
            {
                // A new effects stage is created each time this runs, and videoEffectsProFilter is
                // overwritten without the previous one being cleared.
                this.videoEffectsProFilter = new DSVideoEffectsPro();

                // If the effects stage fails Init, videoChainEndPin is left untouched and is connected
                // straight to the encoder below, so the video bypasses the effects.
                if (this.videoEffectsProFilter.Init(this.engineFilterGraph))
                {
                    this.videoEffectsProFilter.ConnectIn(this.engineFilterGraph, this.videoChainEndPin);

                    if (this.videoChainEndPin != null)
                    {
                        Marshal.ReleaseComObject(this.videoChainEndPin);
                        this.videoChainEndPin = null;
                    }

                    // videoChainEndPin now holds the effects output, so the encoder below takes the
                    // processed video.
                    this.videoEffectsProFilter.GetOut(out this.videoChainEndPin);
                }

                this.webm_encoder.ConnectVideoIn(this.engineFilterGraph, this.videoChainEndPin);

                // After this, videoChainEndPin is null whichever path was taken.
                if (this.videoChainEndPin != null)
                {
                    Marshal.ReleaseComObject(this.videoChainEndPin);
                    this.videoChainEndPin = null;
                }
            }

            // When audioStreamsFound is true, Build is deferred to MakeWebMEncoderAfter, which connects
            // the audio first. That method is then the only place the encoder gets built.
            if (!this.audioStreamsFound)
            {
                this.webm_encoder.Build(this.engineFilterGraph);
            }
        }

        /// <summary>
        /// Connects the audio input of the WebM encoder and builds it.
        /// </summary>
        private void MakeWebMEncoderAfter()
        {
            // Precondition: MakeWebMEncoder must already have run, or webm_encoder is null and this
            // throws. Unlike the other encoders, audioOutPin0 is not released here after connecting.
            this.webm_encoder.ConnectAudioIn(this.engineFilterGraph, this.audioOutPin0);
            this.webm_encoder.Build(this.engineFilterGraph);
        }

        #endregion

        #endregion
    }
}
