using System;
using System.Runtime.InteropServices;

using VisioForge.MediaFramework.Classes;
using VisioForge.MediaFramework.Classes;
using VisioForge.Shared.Helpers;
using VisioForge.Types;
using VisioForge.Types.OutputFormat;
using VisioForge.MediaFramework;

namespace VisioForge.Controls.VideoEdit
{
    public sealed partial class VideoEditCore : IDisposable, IVideoEditCore
    {
        /// <summary>
        /// Builds the Media Foundation encoder for the chosen format and picks its muxer; false
        /// only for the MS H264 resolution limit.
        /// </summary>
        private bool AddMFOutputVideo(VFVideoEditOutputFormat format)
        {
            var output = (VFMFBaseOutput)this.Output_Format;
            if (output.Video.MaxBitrate <= 0)
            {
                // An unset peak bitrate defaults to twice the average, e.g. AvgBitrate 4000 gives
                // Bitrate 8000.
                output.Video.MaxBitrate = output.Video.AvgBitrate * 2;
            }

            // Video is enabled only when videoOutputPin0 is present, while audio follows the xqRKuik3yu
            // flag rather than any audio pin.
            this.InA327kmQY = new DSMFEncoder(coreLogger)
            {
                Filename = this.Output_Filename,
                AudioEnabled = this.xqRKuik3yu,
                VideoEnabled = this.videoOutputPin0 != null
            };

            this.InA327kmQY.VideoSettings = output.Video;
            this.InA327kmQY.AudioSettings = output.Audio;
            this.InA327kmQY.Name = "MF output";

            // Only these four formats have a muxer here; any other throws
            // ArgumentOutOfRangeException after InA327kmQY has already been created and assigned.
            switch (format)
            {
                case VFVideoEditOutputFormat.MP4v11:
                    if (((VFMP4v11Output)this.Output_Format).UseFFMPEGMuxer)
                    {
                        this.InA327kmQY.CustomMuxer = VFMFMuxer.FFMPEG;
                    }
                    else
                    {
                        this.InA327kmQY.CustomMuxer = VFMFMuxer.MP4;
                    }

                    break;
                case VFVideoEditOutputFormat.MPEGTS:
                    this.InA327kmQY.CustomMuxer = VFMFMuxer.MPEGTS;
                    break;
                case VFVideoEditOutputFormat.MOV:
                    this.InA327kmQY.CustomMuxer = VFMFMuxer.MOV;
                    break;
                case VFVideoEditOutputFormat.MKVv2:
                    this.InA327kmQY.CustomMuxer = VFMFMuxer.MKV;
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(format), format, null);
            }

            if (this.InA327kmQY.VideoSettings.Encoder == VFMFVideoEncoder.MSH264)
            {
                PinHelper.GetPinVideoInfo(this.videoOutputPin0, out int width, out int height);
                // Rejected when either side is over the limit, so 1920x1200 fails on height and a
                // portrait 1080x1920 fails too; the method returns false before Init, so no
                // encoder is wired in.
                if (width > 1920 || height > 1080)
                {
                    coreLogger?.Error(string.Format("MS H264 encoder: unsupported resolution {0}x{1}. Use v10 or NVENC or QVS or AMD engines.", width, height));
                    return false;
                }
            }

            // The video pin is released and nulled only when Init succeeds; on failure it stays
            // held, and the method still returns true, so false comes only from the resolution
            // check.
            if (this.InA327kmQY.Init(this.dsGraph, this.videoOutputPin0, this.audioOutputPin0, false, false))
            {
                if (this.videoOutputPin0 != null)
                {
                    Marshal.ReleaseComObject(this.videoOutputPin0);
                    this.videoOutputPin0 = null;
                }
            }

            return true;
        }

        /// <summary>
        /// Connects each audio pin that exists to the MP4 encoder and skips the null ones;
        /// EVL3JTjyU3 must already be created.
        /// </summary>
        private void AddMP4OutputAudio()
        {
            if (this.audioOutputPin0 != null)
            {
                this.EVL3JTjyU3.ConnectAudioInX(this.dsGraph, 0, this.audioOutputPin0);
            }

            if (this.audioOutputPin1 != null)
            {
                this.EVL3JTjyU3.ConnectAudioInX(this.dsGraph, 1, this.audioOutputPin1);
            }

            if (this.audioOutputPin2 != null)
            {
                this.EVL3JTjyU3.ConnectAudioInX(this.dsGraph, 2, this.audioOutputPin2);
            }

            if (this.audioOutputPin3 == null)
            {
                return;
            }

            this.EVL3JTjyU3.ConnectAudioInX(this.dsGraph, 3, this.audioOutputPin3);
        }

        private void AddMP4OutputVideo()
        {
            var output = (VFMP4Output)this.Output_Format;

            if (output.Video.Bitrate <= 0)
            {
                output.Video.Bitrate = output.Video.AvgBitrate * 2;
            }

            if (output.Video.MinBitrate <= 0)
            {
                // Runs after the Bitrate default, so AvgBitrate 4000 with nothing else set gives
                // Bitrate 8000 and MinBitrate 4000.
                output.Video.MinBitrate = output.Video.Bitrate / 2;
            }

            // Guarantees LAME below is never assigned null, even when another audio encoder is
            // chosen.
            if (output.Audio_LAME == null)
            {
                output.Audio_LAME = new VFMP3Output();
            }

            this.EVL3JTjyU3 = new DSMP4Encoder(false, coreLogger)
            {
                Filename = this.Output_Filename,
                AudioEnabled = this.audioOutputPin0 != null,
                VideoEnabled = this.videoOutputPin0 != null
            };

            this.EVL3JTjyU3.H264 = output.Video;
            this.EVL3JTjyU3.NVENC = output.Video_NVENC;
            this.EVL3JTjyU3.ProfileMode = output.ProfileMode;
            this.EVL3JTjyU3.Video_Resize = output.Video_Resize;
            this.EVL3JTjyU3.Video_Crop = output.Video_Crop;
            this.EVL3JTjyU3.AAC = (VFM4AOutput)output.Audio_AAC;
            this.EVL3JTjyU3.LAME = output.Audio_LAME;

            this.EVL3JTjyU3.MP4Mode = output.MP4Mode;

            this.EVL3JTjyU3.AudioStreamEnabled1 = this.audioOutputPin0 != null;
            this.EVL3JTjyU3.AudioStreamEnabled2 = this.audioOutputPin1 != null;
            this.EVL3JTjyU3.AudioStreamEnabled3 = this.audioOutputPin2 != null;
            this.EVL3JTjyU3.AudioStreamEnabled4 = this.audioOutputPin3 != null;

            this.EVL3JTjyU3.Encryption_Enabled = output.Encryption;
            this.EVL3JTjyU3.Encryption_Key = output.Encryption_Key;
            this.EVL3JTjyU3.Encryption_KeyType = output.Encryption_KeyType;
            this.EVL3JTjyU3.Encryption_Format = output.Encryption_Format;
            this.EVL3JTjyU3.Encryption_Mode = output.Encryption_Mode;

            // Fragmentation follows the selected output format, not a setting on the MP4 output
            // object.
            this.EVL3JTjyU3.UseFragmentedMP4 = this.GetOutputFormat() == VFVideoEditOutputFormat.FragmentedMP4;

            this.EVL3JTjyU3.Audio_Use_LAME = output.AudioFormat == VFMP4AudioEncoder.LAME;

            // On Init failure both pins stay held; on success the video pin and the first audio
            // pin are released and nulled, so later steps cannot connect them again.
            if (!this.EVL3JTjyU3.Init(this.dsGraph, this.videoOutputPin0, this.audioOutputPin0))
            {
                return;
            }

            if (this.videoOutputPin0 != null)
            {
                VisioForge.Shared.ComHelper.ReleaseComObject(this.videoOutputPin0);
                this.videoOutputPin0 = null;
            }

            if (this.audioOutputPin0 != null)
            {
                VisioForge.Shared.ComHelper.ReleaseComObject(this.audioOutputPin0);
                this.audioOutputPin0 = null;
            }
        }

        private void AddLAMEOutput(bool dump)
        {
            var output = (VFMP3Output)this.Output_Format;

            this.xyP31TPbYI = new DSLameEncoder(coreLogger)
            {
                FileName = this.Output_Filename,
                CBRBitrate = output.CBR_Bitrate,
                ChannelsMode = output.ChannelsMode,
                Copyright = output.Copyright,
                CrcProtected = output.CRCProtected,
                DisableShortBlocks = output.DisableShortBlocks,
                EnableXingVBRTag = output.EnableXingVBRTag,
                EncodingQuality = output.EncodingQuality,
                ForceMono = output.ForceMono,
                KeepAllFrequencies = output.KeepAllFrequencies,
                ModeFixed = output.ModeFixed,
                Original = output.Original,
                SampleRate = output.SampleRate,
                StrictlyEnforceVBRMinBitrate = output.StrictlyEnforceVBRMinBitrate,
                StrictIsoCompliance = output.StrictISOCompliance,
                VBRMaxBitrate = output.VBR_MaxBitrate,
                VBRMinBitrate = output.VBR_MinBitrate,
                VBRMode = output.VBR_Mode,
                VBRQuality = output.VBR_Quality,
                VoiceEncodingMode = output.VoiceEncodingMode,
                AddDump = dump
            };

            // The source pin is connected only after Init succeeds; on failure audioOutputPin0 is left
            // as it was.
            if (this.xyP31TPbYI.Init(this.dsGraph))
            {
                this.xyP31TPbYI.ConnectIn(this.dsGraph, this.audioOutputPin0);
            }
            else
            {
                coreLogger?.Error(Localization.Strings.Unable_to_init_LAME_encoder);
                return;
            }

            if (this.audioOutputPin0 != null)
            {
                Marshal.ReleaseComObject(this.audioOutputPin0);
            }

            // Cleared before Build so that, in dump mode, no stale source pin remains.
            this.audioOutputPin0 = null;

            this.xyP31TPbYI.Build(this.dsGraph);

            if (!dump)
            {
                // In dump mode audioOutputPin0 is left null; otherwise it now holds the LAME encoder's
                // output pin instead of the source pin released above.
                this.xyP31TPbYI.GetOut(out this.audioOutputPin0);
            }
        }

        private void AddOggVorbisOutput()
        {
            // Any exception is logged and swallowed, so the caller gets no signal that the OGG
            // Vorbis encoder was not added.
            try
            {
                var output = (VisioForge.Types.OutputFormat.VFOGGVorbisOutput)this.Output_Format;

                this.Kn03OuMJ1Z = new DSOggVorbisEncoder(coreLogger)
                {
                    FileName = this.Output_Filename,
                    AvgBitRate = output.AvgBitRate,
                    MaxBitRate = output.MaxBitRate,
                    MinBitRate = output.MinBitRate,
                    Mode = output.Mode,
                    Quality = output.Quality
                };

                if (!this.Kn03OuMJ1Z.Init(this.dsGraph))
                {
                    coreLogger?.Error(Localization.Strings.Unable_to_init_OGG_Vorbis_encoder);
                    return;
                }

                this.Kn03OuMJ1Z.ConnectIn(this.dsGraph, this.audioOutputPin0);

                if (this.audioOutputPin0 != null)
                {
                    Marshal.ReleaseComObject(this.audioOutputPin0);
                }

                // Cleared even when it was already null, so after this point no step sees the
                // source pin.
                this.audioOutputPin0 = null;
                this.Kn03OuMJ1Z.Build(this.dsGraph);
            }
            catch (Exception ex)
            {
                coreLogger?.Error(ex.Message, ex);
            }
        }

        private void AddSpeexOutput()
        {
            // Any exception is logged and swallowed, so the caller gets no signal that the Speex
            // encoder was not added.
            try
            {
                var output = (VisioForge.Types.OutputFormat.VFSpeexOutput)this.Output_Format;

                this.rjq3j5Bwgr = new DSSpeexEncoder(coreLogger)
                {
                    FileName = this.Output_Filename,
                    BitRate = output.BitRate,
                    Complexity = output.Complexity,
                    BitrateControl = output.BitrateControl,
                    FrameSize = output.FrameSize,
                    Quality = output.Quality,
                    Mode = output.Mode,
                    UseAGC = output.UseAGC,
                    UseDTX = output.UseDTX,
                    UseVAD = output.UseVAD,
                    UseDenoise = output.UseDenoise
                };

                if (this.rjq3j5Bwgr.Init(this.dsGraph))
                {
                    this.rjq3j5Bwgr.ConnectIn(this.dsGraph, this.audioOutputPin0);
                }
                else
                {
                    coreLogger?.Error("Unable to init Speex encoder");
                    return;
                }

                if (this.audioOutputPin0 != null)
                {
                    Marshal.ReleaseComObject(this.audioOutputPin0);
                }

                this.audioOutputPin0 = null;
                this.rjq3j5Bwgr.Build(this.dsGraph);
            }
            catch (Exception ex)
            {
                coreLogger?.Error(ex.Message, ex);
            }
        }

        private void AddFLACOutput()
        {
            // FLAC is only built in a 32-bit process; under x64 nothing is created and audioOutputPin0
            // is left untouched.
            if (DSHelper.IsX64App())
            {
                coreLogger?.Error("FLAC output not available for x64 build. Please use x86 build, it will work on x64 OS too without any problems or limitations.");
                return;
            }

            var output = (VisioForge.Types.OutputFormat.VFFLACOutput)this.Output_Format;

            this.lAY6Xn8gd = new DSFLACEncoder(coreLogger)
            {
                Filename = this.Output_Filename,
                Level = output.Level,
                AdaptiveMidSideCoding = output.AdaptiveMidSideCoding,
                BlockSize = output.BlockSize,
                ExhaustiveModelSearch = output.ExhaustiveModelSearch,
                LPCOrder = output.LPCOrder,
                MidSideCoding = output.MidSideCoding,
                RiceMin = output.RiceMin,
                RiceMax = output.RiceMax
            };

            if (this.lAY6Xn8gd.Init(this.dsGraph))
            {
                this.lAY6Xn8gd.ConnectIn(this.dsGraph, this.audioOutputPin0);
            }
            else
            {
                // An Init failure returns without logging and keeps audioOutputPin0 held.
                return;
            }

            if (this.audioOutputPin0 != null)
            {
                Marshal.ReleaseComObject(this.audioOutputPin0);
            }

            this.audioOutputPin0 = null;

            this.lAY6Xn8gd.Build(this.dsGraph);
        }

        private void AddPCMOutput()
        {
            var encoder = (VFACMOutput)this.Output_Format;

            this.GVa8YOAUN = new DSACMEncoder(coreLogger)
            {
                Format = encoder.Type,
                Channels = encoder.Channels,
                SampleRate = encoder.SampleRate,
                EncoderName = encoder.Name,
                FileName = this.Output_Filename,
                AddFileWriter = true
            };

            // The output format must be selected before Connect; failure logs and returns with the
            // pin still held.
            if (!this.GVa8YOAUN.SelectOutputFormat(this.dsGraph))
            {
                coreLogger?.Error(Localization.Strings.Unable_to_select_output_format_for_PCM_encoder);
                return;
            }

            this.GVa8YOAUN.ConnectIn(this.dsGraph, this.audioOutputPin0);

            if (this.audioOutputPin0 != null)
            {
                Marshal.ReleaseComObject(this.audioOutputPin0);
            }

            this.audioOutputPin0 = null;

            this.GVa8YOAUN.Build(this.dsGraph);
        }

        private void AddWMAOutput()
        {
            var output = (VFWMAOutput)this.Output_Format;

            this.sch3E2KGYa = new DSWMVEncoder(coreLogger)
            {
                Filename = this.Output_Filename
            };

            this.sch3E2KGYa.Custom_Audio_Codec = output.Custom_Audio_Codec;
            this.sch3E2KGYa.Custom_Audio_Format = output.Custom_Audio_Format;
            this.sch3E2KGYa.Custom_Audio_Mode = output.Custom_Audio_Mode;
            this.sch3E2KGYa.Custom_Audio_PeakBitrate = output.Custom_Audio_PeakBitrate;
            this.sch3E2KGYa.Custom_Audio_PeakBufferSize = output.Custom_Audio_PeakBufferSize;
            this.sch3E2KGYa.Custom_Audio_rfc1766langid = output.Custom_Audio_LanguageID;
            this.sch3E2KGYa.Custom_Audio_StreamPresent = output.Custom_Audio_StreamPresent;

            this.sch3E2KGYa.Custom_Profile_Description = output.Custom_Profile_Description;
            this.sch3E2KGYa.Custom_Profile_Language = output.Custom_Profile_Language;
            this.sch3E2KGYa.Custom_Profile_Name = output.Custom_Profile_Name;
            this.sch3E2KGYa.External_Profile_File_Name = output.External_Profile_FileName;
            this.sch3E2KGYa.Internal_Profile_Name = output.Internal_Profile_Name;

            this.sch3E2KGYa.Mode = output.Mode;
            this.sch3E2KGYa.V8_Profile_Name = output.V8ProfileName;

            this.sch3E2KGYa.WMVProfile = this.hngK17gJ76;
            this.sch3E2KGYa.WMVInternalProfilesData = this.KOQKrJjsja;
            this.sch3E2KGYa.WMVInternalProfilesNames = this.N6oKRPc4OB;
            this.sch3E2KGYa.WMV8Profiles = this.idWKcmWWL3;
            // Audio is declared only when a pin exists and xqRKuik3yu is set; both are needed.
            this.sch3E2KGYa.AudioPresent = this.audioOutputPin0 != null && this.xqRKuik3yu;
            this.sch3E2KGYa.V9_PlusOne = false;

            // On Init failure the profile is not created, the pin stays held and only the error is
            // logged.
            if (this.sch3E2KGYa.Init(this.dsGraph))
            {
                this.sch3E2KGYa.ApplyParameters();
                this.sch3E2KGYa.ConnectAudioIn(this.dsGraph, this.audioOutputPin0);

                if (this.audioOutputPin0 != null)
                {
                    Marshal.ReleaseComObject(this.audioOutputPin0);
                    this.audioOutputPin0 = null;
                }

                return;
            }

            this.coreLogger?.Error(Localization.Strings.Unable_to_init_Windows_Media_encoder);
        }

        private void AddWMVOutput_Audio()
        {
            // A return of 0 is treated as success, and only then is the pin released and nulled;
            // any other value leaves it held and logs. sch3E2KGYa must already exist.
            if (this.sch3E2KGYa.ConnectAudioIn(this.dsGraph, this.audioOutputPin0) == 0)
            {
                Marshal.ReleaseComObject(this.audioOutputPin0);
                this.audioOutputPin0 = null;
                return;
            }

            this.coreLogger?.Error(Localization.Strings.Unable_to_connect_WMV_Encoder_to_audio_source);
        }
    }
}
