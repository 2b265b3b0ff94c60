/*
 * Builds the encoding and file-writing end of the DirectShow graph in dsGraph for the chosen
 * output format. Each method casts Output_Format to the settings type it expects and copies those
 * settings into a new encoder object kept in a field. It then initializes that encoder on dsGraph
 * and hands it the core's pending output pins. Once a pin has been handed over, the method usually
 * releases its COM reference and nulls the field, which marks that stream as consumed. Most
 * failures are written to coreLogger instead of being thrown.
 */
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
        /// Returns false only when the MS H264 resolution check fails. Every other path returns
        /// true, including a failed Init, so callers learn of an Init failure only through the pin
        /// that is left held.
        /// </summary>
        private bool AddMFOutputVideo(VFVideoEditOutputFormat format)
        {
            var output = (VFMFBaseOutput)this.Output_Format;
            // A missing or non-positive peak bitrate becomes twice the average, so AvgBitrate 4000
            // gives MaxBitrate 8000. The value is written into output.Video, which is then handed
            // to the encoder as its VideoSettings.
            if (output.Video.MaxBitrate <= 0)
            {
                output.Video.MaxBitrate = output.Video.AvgBitrate * 2;
            }

            // Video is enabled only when videoOutputPin0 is present, while audio follows the hasAudioStream
            // flag rather than any audio pin.
            this.dsMFEncoder = new DSMFEncoder(coreLogger)
            {
                Filename = this.Output_Filename,
                AudioEnabled = this.hasAudioStream,
                VideoEnabled = this.videoOutputPin0 != null
            };

            this.dsMFEncoder.VideoSettings = output.Video;
            this.dsMFEncoder.AudioSettings = output.Audio;
            this.dsMFEncoder.Name = "MF output";

            // Only these four formats have a muxer here; any other throws
            // ArgumentOutOfRangeException after dsMFEncoder has already been created and assigned.
            switch (format)
            {
                case VFVideoEditOutputFormat.MP4v11:
                    // Output_Format is cast a second time, here to the MP4v11 settings type. Its
                    // UseFFMPEGMuxer flag chooses the FFMPEG muxer over the native MP4 one.
                    if (((VFMP4v11Output)this.Output_Format).UseFFMPEGMuxer)
                    {
                        this.dsMFEncoder.CustomMuxer = VFMFMuxer.FFMPEG;
                    }
                    else
                    {
                        this.dsMFEncoder.CustomMuxer = VFMFMuxer.MP4;
                    }

                    break;
                case VFVideoEditOutputFormat.MPEGTS:
                    this.dsMFEncoder.CustomMuxer = VFMFMuxer.MPEGTS;
                    break;
                case VFVideoEditOutputFormat.MOV:
                    this.dsMFEncoder.CustomMuxer = VFMFMuxer.MOV;
                    break;
                case VFVideoEditOutputFormat.MKVv2:
                    this.dsMFEncoder.CustomMuxer = VFMFMuxer.MKV;
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(format), format, null);
            }

            // The size limit is checked before Init, and each side is tested separately. 1920x1200
            // fails on height alone, and 3840x2160 fails on both. On failure dsMFEncoder exists
            // but is not initialized, and videoOutputPin0 is still held.
            if (this.dsMFEncoder.VideoSettings.Encoder == VFMFVideoEncoder.MSH264)
            {
                PinHelper.GetPinVideoInfo(this.videoOutputPin0, out int width, out int height);
                if (width > 1920 || height > 1080)
                {
                    coreLogger?.Error(string.Format("MS H264 encoder: unsupported resolution {0}x{1}. Use v10 or NVENC or QVS or AMD engines.", width, height));
                    return false;
                }
            }

            // The two false arguments are passed as they stand. After a successful Init only the
            // video pin is released. audioOutputPin0 stays set no matter how Init turns out.
            if (this.dsMFEncoder.Init(this.dsGraph, this.videoOutputPin0, this.audioOutputPin0, false, false))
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
        /// dsMP4Encoder must already be created.
        /// </summary>
        private void AddMP4OutputAudio()
        {
            if (this.audioOutputPin0 != null)
            {
                this.dsMP4Encoder.ConnectAudioInX(this.dsGraph, 0, this.audioOutputPin0);
            }

            if (this.audioOutputPin1 != null)
            {
                this.dsMP4Encoder.ConnectAudioInX(this.dsGraph, 1, this.audioOutputPin1);
            }

            if (this.audioOutputPin2 != null)
            {
                this.dsMP4Encoder.ConnectAudioInX(this.dsGraph, 2, this.audioOutputPin2);
            }

            if (this.audioOutputPin3 == null)
            {
                return;
            }

            this.dsMP4Encoder.ConnectAudioInX(this.dsGraph, 3, this.audioOutputPin3);
        }

        /// <summary>
        /// Sets up the MP4 encoder for video and the first audio pin. Pins 1 to 3 are only flagged
        /// as present here. AddMP4OutputAudio connects audio pins by index 0 to 3, matching these
        /// flags.
        /// </summary>
        private void AddMP4OutputVideo()
        {
            var output = (VFMP4Output)this.Output_Format;

            // The order of these two defaults matters, because MinBitrate is derived from Bitrate
            // after Bitrate has received its own default. For example, AvgBitrate 2000 with both
            // values at 0 gives Bitrate 4000, and then MinBitrate 2000.
            if (output.Video.Bitrate <= 0)
            {
                output.Video.Bitrate = output.Video.AvgBitrate * 2;
            }

            if (output.Video.MinBitrate <= 0)
            {
                output.Video.MinBitrate = output.Video.Bitrate / 2;
            }

            // A default MP3 settings object is created here so that the encoder's LAME property is
            // never set to null. The object is created even when AAC ends up as the audio encoder.
            if (output.Audio_LAME == null)
            {
                output.Audio_LAME = new VFMP3Output();
            }

            this.dsMP4Encoder = new DSMP4Encoder(false, coreLogger)
            {
                Filename = this.Output_Filename,
                AudioEnabled = this.audioOutputPin0 != null,
                VideoEnabled = this.videoOutputPin0 != null
            };

            this.dsMP4Encoder.H264 = output.Video;
            this.dsMP4Encoder.NVENC = output.Video_NVENC;
            this.dsMP4Encoder.ProfileMode = output.ProfileMode;
            this.dsMP4Encoder.Video_Resize = output.Video_Resize;
            this.dsMP4Encoder.Video_Crop = output.Video_Crop;
            // Audio_AAC is cast to the M4A settings type before the encoder receives it.
            this.dsMP4Encoder.AAC = (VFM4AOutput)output.Audio_AAC;
            this.dsMP4Encoder.LAME = output.Audio_LAME;

            this.dsMP4Encoder.MP4Mode = output.MP4Mode;

            // The flags are numbered from 1 but the pins from 0, so AudioStreamEnabled1 follows
            // audioOutputPin0 and AudioStreamEnabled4 follows audioOutputPin3.
            this.dsMP4Encoder.AudioStreamEnabled1 = this.audioOutputPin0 != null;
            this.dsMP4Encoder.AudioStreamEnabled2 = this.audioOutputPin1 != null;
            this.dsMP4Encoder.AudioStreamEnabled3 = this.audioOutputPin2 != null;
            this.dsMP4Encoder.AudioStreamEnabled4 = this.audioOutputPin3 != null;

            this.dsMP4Encoder.Encryption_Enabled = output.Encryption;
            this.dsMP4Encoder.Encryption_Key = output.Encryption_Key;
            this.dsMP4Encoder.Encryption_KeyType = output.Encryption_KeyType;
            this.dsMP4Encoder.Encryption_Format = output.Encryption_Format;
            this.dsMP4Encoder.Encryption_Mode = output.Encryption_Mode;

            // The same method serves both plain and fragmented MP4. Only this flag differs between
            // them, and it comes from the current output format.
            this.dsMP4Encoder.UseFragmentedMP4 = this.GetOutputFormat() == VFVideoEditOutputFormat.FragmentedMP4;

            // MP3 audio through LAME is used only when AudioFormat selects LAME. Any other value
            // leaves this flag false.
            this.dsMP4Encoder.Audio_Use_LAME = output.AudioFormat == VFMP4AudioEncoder.LAME;

            // A failed Init returns without logging and keeps both pin 0 references held. A
            // successful Init releases them through ComHelper rather than through Marshal
            // directly.
            if (!this.dsMP4Encoder.Init(this.dsGraph, this.videoOutputPin0, this.audioOutputPin0))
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

        /// <summary>
        /// Adds an MP3 encoder for audioOutputPin0. The dump argument is passed to the encoder and
        /// also decides whether the encoder's output pin becomes the new audioOutputPin0 at the
        /// end.
        /// </summary>
        private void AddLAMEOutput(bool dump)
        {
            var output = (VFMP3Output)this.Output_Format;

            this.dsLameEncoder = new DSLameEncoder(coreLogger)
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
            if (this.dsLameEncoder.Init(this.dsGraph))
            {
                this.dsLameEncoder.ConnectIn(this.dsGraph, this.audioOutputPin0);
            }
            else
            {
                coreLogger?.Error(Localization.Strings.Unable_to_init_LAME_encoder);
                return;
            }

            // The source pin reference is released after ConnectIn has been called. The field is
            // nulled even when it was already null, so nothing can release it twice.
            if (this.audioOutputPin0 != null)
            {
                Marshal.ReleaseComObject(this.audioOutputPin0);
            }

            this.audioOutputPin0 = null;

            // Build runs only after the source pin has been handed over and cleared, and before
            // the encoder's output pin is read.
            this.dsLameEncoder.Build(this.dsGraph);

            if (!dump)
            {
                // In dump mode audioOutputPin0 is left null; otherwise it now holds the LAME encoder's
                // output pin instead of the source pin released above.
                this.dsLameEncoder.GetOut(out this.audioOutputPin0);
            }
        }

        /// <summary>
        /// Adds an Ogg Vorbis audio encoder. The whole body sits inside a try block, so any
        /// exception is logged and swallowed, including an InvalidCastException from a mismatched
        /// Output_Format. Unlike LAME, no output pin is read back afterwards.
        /// </summary>
        private void AddOggVorbisOutput()
        {
            try
            {
                var output = (VisioForge.Types.OutputFormat.VFOGGVorbisOutput)this.Output_Format;

                this.dsOggVorbisEncoder = new DSOggVorbisEncoder(coreLogger)
                {
                    FileName = this.Output_Filename,
                    AvgBitRate = output.AvgBitRate,
                    MaxBitRate = output.MaxBitRate,
                    MinBitRate = output.MinBitRate,
                    Mode = output.Mode,
                    Quality = output.Quality
                };

                if (!this.dsOggVorbisEncoder.Init(this.dsGraph))
                {
                    coreLogger?.Error(Localization.Strings.Unable_to_init_OGG_Vorbis_encoder);
                    return;
                }

                // The result of ConnectIn is not checked. The source pin is released and nulled no
                // matter whether the connection succeeded.
                this.dsOggVorbisEncoder.ConnectIn(this.dsGraph, this.audioOutputPin0);

                if (this.audioOutputPin0 != null)
                {
                    Marshal.ReleaseComObject(this.audioOutputPin0);
                }

                this.audioOutputPin0 = null;
                this.dsOggVorbisEncoder.Build(this.dsGraph);
            }
            catch (Exception ex)
            {
                coreLogger?.Error(ex.Message, ex);
            }
        }

        /// <summary>
        /// Adds a Speex audio encoder using the same steps as the Ogg Vorbis method. All exceptions
        /// are logged and swallowed, and after a successful Init the source pin is released
        /// whatever ConnectIn does.
        /// </summary>
        private void AddSpeexOutput()
        {
            try
            {
                var output = (VisioForge.Types.OutputFormat.VFSpeexOutput)this.Output_Format;

                this.dsSpeexEncoder = new DSSpeexEncoder(coreLogger)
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

                if (this.dsSpeexEncoder.Init(this.dsGraph))
                {
                    this.dsSpeexEncoder.ConnectIn(this.dsGraph, this.audioOutputPin0);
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
                this.dsSpeexEncoder.Build(this.dsGraph);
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

            // This method has no try block, so an exception from the cast or from the encoder
            // calls reaches the caller, unlike the Ogg Vorbis and Speex methods.
            var output = (VisioForge.Types.OutputFormat.VFFLACOutput)this.Output_Format;

            this.dsFLACEncoder = new DSFLACEncoder(coreLogger)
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

            if (this.dsFLACEncoder.Init(this.dsGraph))
            {
                this.dsFLACEncoder.ConnectIn(this.dsGraph, this.audioOutputPin0);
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

            this.dsFLACEncoder.Build(this.dsGraph);
        }

        /// <summary>
        /// Adds an audio encoder that is configured from the ACM settings type and has
        /// AddFileWriter set. SelectOutputFormat takes the place of Init here, and if it fails the
        /// method logs and returns with audioOutputPin0 still held.
        /// </summary>
        private void AddPCMOutput()
        {
            var encoder = (VFACMOutput)this.Output_Format;

            this.dsACMEncoder = new DSACMEncoder(coreLogger)
            {
                Format = encoder.Type,
                Channels = encoder.Channels,
                SampleRate = encoder.SampleRate,
                EncoderName = encoder.Name,
                FileName = this.Output_Filename,
                AddFileWriter = true
            };

            if (!this.dsACMEncoder.SelectOutputFormat(this.dsGraph))
            {
                coreLogger?.Error(Localization.Strings.Unable_to_select_output_format_for_PCM_encoder);
                return;
            }

            // The result of ConnectIn is ignored, just as in the other audio methods. The source
            // pin is released as soon as ConnectIn returns.
            this.dsACMEncoder.ConnectIn(this.dsGraph, this.audioOutputPin0);

            if (this.audioOutputPin0 != null)
            {
                Marshal.ReleaseComObject(this.audioOutputPin0);
            }

            this.audioOutputPin0 = null;

            this.dsACMEncoder.Build(this.dsGraph);
        }

        /// <summary>
        /// Adds a Windows Media encoder for audio only. The per-output settings come from the WMA
        /// settings object, while the profile data comes from the core's own fields.
        /// </summary>
        private void AddWMAOutput()
        {
            var output = (VFWMAOutput)this.Output_Format;

            this.dsWMVEncoder = new DSWMVEncoder(coreLogger)
            {
                Filename = this.Output_Filename
            };

            this.dsWMVEncoder.Custom_Audio_Codec = output.Custom_Audio_Codec;
            this.dsWMVEncoder.Custom_Audio_Format = output.Custom_Audio_Format;
            this.dsWMVEncoder.Custom_Audio_Mode = output.Custom_Audio_Mode;
            this.dsWMVEncoder.Custom_Audio_PeakBitrate = output.Custom_Audio_PeakBitrate;
            this.dsWMVEncoder.Custom_Audio_PeakBufferSize = output.Custom_Audio_PeakBufferSize;
            this.dsWMVEncoder.Custom_Audio_rfc1766langid = output.Custom_Audio_LanguageID;
            this.dsWMVEncoder.Custom_Audio_StreamPresent = output.Custom_Audio_StreamPresent;

            this.dsWMVEncoder.Custom_Profile_Description = output.Custom_Profile_Description;
            this.dsWMVEncoder.Custom_Profile_Language = output.Custom_Profile_Language;
            this.dsWMVEncoder.Custom_Profile_Name = output.Custom_Profile_Name;
            this.dsWMVEncoder.External_Profile_File_Name = output.External_Profile_FileName;
            this.dsWMVEncoder.Internal_Profile_Name = output.Internal_Profile_Name;

            this.dsWMVEncoder.Mode = output.Mode;
            this.dsWMVEncoder.V8_Profile_Name = output.V8ProfileName;

            // These four values are taken from core fields rather than from Output_Format. They
            // must already be filled in before this method runs.
            this.dsWMVEncoder.WMVProfile = this.wmvProfile;
            this.dsWMVEncoder.WMVInternalProfilesData = this.wmvInternalProfilesData;
            this.dsWMVEncoder.WMVInternalProfilesNames = this.wmvInternalProfilesNames;
            this.dsWMVEncoder.WMV8Profiles = this.wmv8ProfileList;
            // Audio is declared only when a pin exists and hasAudioStream is set; both are needed.
            this.dsWMVEncoder.AudioPresent = this.audioOutputPin0 != null && this.hasAudioStream;
            this.dsWMVEncoder.V9_PlusOne = false;

            // On success, the parameters are applied and audio is connected, and then the pin is
            // released. On failure, the error is logged and audioOutputPin0 is left held.
            if (this.dsWMVEncoder.Init(this.dsGraph))
            {
                this.dsWMVEncoder.ApplyParameters();
                this.dsWMVEncoder.ConnectAudioIn(this.dsGraph, this.audioOutputPin0);

                if (this.audioOutputPin0 != null)
                {
                    Marshal.ReleaseComObject(this.audioOutputPin0);
                    this.audioOutputPin0 = null;
                }

                // This return skips the error log that follows, which is reached only when Init
                // fails.
                return;
            }

            this.coreLogger?.Error(Localization.Strings.Unable_to_init_Windows_Media_encoder);
        }

        private void AddWMVOutput_Audio()
        {
            // A return of 0 is treated as success, and only then is the pin released and nulled;
            // any other value leaves it held and logs. dsWMVEncoder must already exist.
            if (this.dsWMVEncoder.ConnectAudioIn(this.dsGraph, this.audioOutputPin0) == 0)
            {
                Marshal.ReleaseComObject(this.audioOutputPin0);
                this.audioOutputPin0 = null;
                return;
            }

            this.coreLogger?.Error(Localization.Strings.Unable_to_connect_WMV_Encoder_to_audio_source);
        }
    }
}
