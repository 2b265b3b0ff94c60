/*
 * Turns the output settings held in Settings into pieces of an ffmpeg command line.
 * BuildVideoCodecParams switches on the video encoder. It either appends options inline or hands
 * off to one per-encoder helper, then adds the shared buffer size. BuildAudioCodecParams makes
 * three passes over the audio settings: codec name, channel and rate options for a fixed group of
 * encoders, then rate-control options by mode. BuildMuxerParams adds the format and the quoted
 * output target. Each piece starts with a space, so a caller can join them by plain concatenation,
 * and Settings must be assigned before any Build method runs.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Serilog;
using VisioForge.Types.FFMPEGEXE;
using VisioForge.Types.OutputFormat;

namespace VisioForge.MediaFramework.Classes
{
    /// <summary>
    /// The constructor is protected, so an instance only comes from a derived class. That class
    /// calls the protected Build methods. The private MF and NVENC helpers are reached only through
    /// the encoder switch in BuildVideoCodecParams. Unsupported mode and codec pairs are logged and
    /// left out of the command instead of failing. Only three default branches throw
    /// ArgumentOutOfRangeException: the two MF rate-control switches and the audio codec switch.
    /// </summary>
    public class DSFFMPEGEXEOutputBase
    {
        /// <summary>
        /// May be null. Each Logger.Error call in this class sits behind a null check, so a null
        /// logger silences the diagnostics without throwing. Unsupported options are reported only
        /// through this logger, so with a null logger they are dropped from the command with no
        /// trace.
        /// </summary>
        protected readonly ILogger Logger;
        
        protected int logMaxLines;

        public bool DebugMode { get; set; }

        public string CustomAdditionalAudioArgs { get; set; }

        public string CustomAdditionalVideoArgs { get; set; }

        public string CustomAdditionalCommonArgs { get; set; }

        public string CustomAllFFMPEGArgs { get; set; }

        public string Custom_InputString { get; set; }

        public bool AudioAvailable { get; set; }

        /// <summary>
        /// Read by every Build method in this class. Video and Audio are dereferenced without null
        /// checks, so a missing Settings, Video or Audio raises NullReferenceException in whichever
        /// builder touches it first. BuildAudioCodecParams also reads Settings.Video, but only when
        /// the audio encoder is mp2, because of the short-circuit in its final check.
        /// </summary>
        public VFFFMPEGEXEOutput Settings { get; set; }

        public bool VideoAvailable { get; set; }

        public int VideoInWidth { get; set; }

        public int VideoInHeight { get; set; }

        public double VideoInFrameRate { get; set; }

        /// <summary>
        /// The setter is private and only the constructor assigns it, so within this class the
        /// reference stays the list made at construction. Callers change its contents, not the list
        /// itself.
        /// </summary>
        public List<OutputMuxer> OutputMuxers { get; private set;  }

        public List<string> OutputFiles { get; private set; }

        /// <summary>
        /// Allocates both output lists before anything else, so OutputMuxers and OutputFiles are
        /// usable as soon as a derived constructor returns. The logger is stored as passed, null
        /// included.
        /// </summary>
        protected DSFFMPEGEXEOutputBase(ILogger logger)
        {
            OutputMuxers = new List<OutputMuxer>();
            OutputFiles = new List<string>();

            Logger = logger;
        }

        /// <summary>
        /// Settings.Video must be exactly MPEG2Settings. Otherwise the method logs and returns an
        /// empty string, so the command gets no MPEG-2 codec option at all from this path. Fixed
        /// codec, pixel format and trellis options come first, then the optional GOP and B-frame
        /// counts, then rate control, where only CBR adds anything.
        /// </summary>
        protected string BuildMPEG2VideoParams()
        {
            // GetType compares exact runtime types. An object of a class derived from
            // MPEG2Settings fails this check just like an unrelated type does. The same exact-type
            // test opens each per-encoder helper below.
            if (Settings.Video.GetType() != typeof(MPEG2Settings))
            {
                if (Logger != null)
                {
                    Logger.Error("Wrong settings type for FFMPEG exe MPEG-2");
                }

                return string.Empty;
            }

            var rnd_MPEG2 = (MPEG2Settings)Settings.Video;

            var result = string.Empty;

            // The codec, the 4:2:0 pixel format and trellis level 2 are written unconditionally,
            // ahead of any optional setting.
            result += " -vcodec mpeg2video";

            result += " -pix_fmt yuv420p";

            result += " -trellis 2";

            // A GOPSize or BFrames of zero or below means "not set", and no -g or -bf is written.
            // For example, GOPSize 15 and BFrames 2 give " -g 15 -bf 2".
            if (rnd_MPEG2.GOPSize > 0)
            {
                result += " -g " + rnd_MPEG2.GOPSize;
            }

            if (rnd_MPEG2.BFrames > 0)
            {
                result += " -bf " + rnd_MPEG2.BFrames;
            }

            var mode = rnd_MPEG2.BasicMode;

            // Quality, ABR and Lossless are logged as unsupported and add nothing, so the output
            // has no rate option in those modes. A mode value not named here falls out of the
            // switch with no log entry.
            switch (mode)
            {
                case VideoMode.Quality:
                    {
                        if (Logger != null)
                        {
                            Logger.Error("FFMPEG error: Quality mode not supported for MPEG-2 video codec.");
                        }

                        break;
                    }

                case VideoMode.ABR:
                    {
                        if (Logger != null)
                        {
                            Logger.Error("FFMPEG error: ABR mode not supported for MPEG-2 video codec.");
                        }

                        break;
                    }

                case VideoMode.CBR:
                    {
                        // Bitrate is divided by 1000 and written with a k suffix in the older -b
                        // spelling: 6,000,000 becomes " -b 6000k". A value of 100 or below counts
                        // as unset and leaves the bitrate option out.
                        if (rnd_MPEG2.Bitrate > 100)
                        {
                            result += " -b " + (rnd_MPEG2.Bitrate / 1000) + "k";
                        }
                        
                        break;
                    }

                case VideoMode.Lossless:
                    {
                        if (Logger != null)
                        {
                            Logger.Error("FFMPEG error: Lossless mode not supported for MPEG-2 video codec.");
                        }

                        break;
                    }
            }

            return result;
        }

        /// <summary>
        /// Selects the QSV H.264 encoder and nothing else. No settings are read, so on this path
        /// bitrate, preset and the other video fields have no effect, apart from the -bufsize the
        /// caller appends.
        /// </summary>
        protected string BuildH264QSVParams()
        {
            var result = string.Empty;

            result += " -c:v h264_qsv";

            return result;
        }

        /// <summary>
        /// Builds libx264 options from an exact X264Settings instance, or logs and returns an empty
        /// string. The order is fixed: codec, preset, profile, level, pixel format, faststart, rate
        /// control, then the zero-latency tune. Each optional part is left out while its setting is
        /// at its default.
        /// </summary>
        protected string BuildX264Params()
        {
            if (Settings.Video.GetType() != typeof(X264Settings))
            {
                if (Logger != null)
                {
                    Logger.Error("Wrong settings type for FFMPEG exe x264");
                }

                return string.Empty;
            }

            var rnd_H264 = (X264Settings)Settings.Video;

            var result = string.Empty;

            result += " -c:v libx264";

            // UserDefined passes PresetCustom through verbatim. Any other non-Default preset uses
            // the enum member name in lower case, so a member named Medium becomes " -preset
            // medium". Default writes nothing.
            if (rnd_H264.Preset == X264Preset.UserDefined)
            {
                result += " -preset " + rnd_H264.PresetCustom;
            }
            else
            {
                if (rnd_H264.Preset != X264Preset.Default)
                {
                    result += " -preset " + rnd_H264.Preset.ToString().ToLowerInvariant();
                }
            }

            // The profile uses the same lowercased-member-name scheme as the preset, so the member
            // names must match spellings the encoder accepts.
            if (rnd_H264.Profile != H264Profile.Default)
            {
                result += " -profile:v " + rnd_H264.Profile.ToString().ToLowerInvariant();
            }

            if (rnd_H264.Level != H264Level.Default)
            {
                // The numeric value of the level enum is divided by ten and printed with one
                // decimal in the invariant culture. A value of 41 yields " -level 4.1", and the
                // decimal separator stays a point even when the current culture uses a comma.
                var level = (float)rnd_H264.Level / 10.0;

                result += " -level " + level.ToString("F1", CultureInfo.InvariantCulture);
            }

            // QuickTimeCompatibility forces yuv420p. Without it, this method writes no pixel
            // format option.
            if (rnd_H264.QuickTimeCompatibility)
            {
                result += " -pix_fmt yuv420p";
            }

            // WebFastStart adds the faststart movflags, which move the MP4 index to the start of
            // the file. The flag is written here even though BuildMuxerParams chooses the
            // container separately.
            if (rnd_H264.WebFastStart)
            {
                result += " -movflags +faststart";
            }

            var mode = rnd_H264.Mode;

            switch (mode)
            {
                // CQ and CRF share this branch and both write -crf. The only difference is that
                // CRF may also add a -maxrate cap.
                case X264Mode.CQ:
                case X264Mode.CRF:
                    {
                        // Out-of-range quantizers are not rejected: a value below 0 or above 63 is
                        // replaced by 23 and logged. For example, -5 and 70 both produce " -crf
                        // 23", while 51 passes through as " -crf 51".
                        if (rnd_H264.Quantizer < 0)
                        {
                            if (Logger != null)
                            {
                                Logger.Error("FFMPEG: H264 quantizer can't be < 0, quantizer set to 23.");
                            }

                            rnd_H264.Quantizer = 23;
                        }

                        if (rnd_H264.Quantizer > 63)
                        {
                            if (Logger != null)
                            {
                                Logger.Error("FFMPEG: H264 quantizer can't be > 51 for 8 bit and 63 for 10 bit, quantizer set to 23.");
                            }

                            rnd_H264.Quantizer = 23;
                        }

                        // By this point the quantizer has been forced into 0 to 63, so the written
                        // value is always in that range.
                        result += " -crf " + rnd_H264.Quantizer;

                        // The -maxrate cap applies only in CRF mode and only when MaxBitrate
                        // exceeds 50. For example, MaxBitrate 8,000,000 adds " -maxrate 8000k".
                        if (rnd_H264.Mode == X264Mode.CRF && rnd_H264.MaxBitrate > 50)
                        {
                            result += " -maxrate " + (rnd_H264.MaxBitrate / 1000) + "k";
                        }

                        break;
                    }

                // CBR pins the target, minimum and maximum to one figure. Bitrate 4,000,000 yields
                // " -b:v 4000k -minrate 4000k -maxrate 4000k". At 50 or below all three are left
                // out together.
                case X264Mode.CBR:
                    {
                        if (rnd_H264.Bitrate > 50)
                        {
                            result += " -b:v " + (rnd_H264.Bitrate / 1000) + "k";
                            result += " -minrate " + (rnd_H264.Bitrate / 1000) + "k";
                            result += " -maxrate " + (rnd_H264.Bitrate / 1000) + "k";
                        }

                        break;
                    }

                // VBR writes the target, minimum and maximum independently, each only when above
                // 50, so any subset may appear. For example, Bitrate 3,000,000, MinBitrate 0 and
                // MaxBitrate 6,000,000 give " -b:v 3000k -maxrate 6000k".
                case X264Mode.VBR:
                    {
                        if (rnd_H264.Bitrate > 50)
                        {
                            result += " -b:v " + (rnd_H264.Bitrate / 1000) + "k";
                        }

                        if (rnd_H264.MinBitrate > 50)
                        {
                            result += " -minrate " + (rnd_H264.MinBitrate / 1000) + "k";
                        }

                        if (rnd_H264.MaxBitrate > 50)
                        {
                            result += " -maxrate " + (rnd_H264.MaxBitrate / 1000) + "k";
                        }

                        break;
                    }

                // Lossless is expressed as a fixed quantizer of zero and ignores every bitrate and
                // quantizer field.
                case X264Mode.Lossless:
                    {
                        result += " -qp 0";

                        break;
                    }
            }

            // The zero-latency tune is appended after rate control whatever the mode, so it
            // combines with CRF, CQ, CBR, VBR or lossless alike.
            if (rnd_H264.ZeroTolerance)
            {
                result += " -tune zerolatency";
            }

            return result;
        }

        /// <summary>
        /// Serves both the h264_mf and h264_amf encoder choices, yet it always writes h264_mf and
        /// requires an exact H264MFSettings instance. Rate control and scenario are written as the
        /// enums' integer values, so the enum numbering must match what the encoder options expect.
        /// </summary>
        private string BuildH264MFParams()
        {
            if (Settings.Video.GetType() != typeof(H264MFSettings))
            {
                if (Logger != null)
                {
                    Logger.Error("Wrong settings type for FFMPEG exe MF H264");
                }

                return string.Empty;
            }

            var rnd_H264 = (H264MFSettings)Settings.Video;

            var result = string.Empty;

            // nv12 is forced ahead of the codec on this path, whatever the settings say.
            result += " -pix_fmt nv12";

            result += " -c:v h264_mf";

            // A RateControl whose numeric value is 0 writes " -rate_control 0". The same value
            // then decides below whether -quality or -b:v follows.
            result += string.Format(" -rate_control {0}", (int)rnd_H264.RateControl);

            result += string.Format(" -scenario {0}", (int)rnd_H264.Scenario);

            if (rnd_H264.ForceHWEncoding)
            {
                result += " -hw_encoding true";
            }

            // Quality mode writes the Quality value as given, with no range check. Each listed
            // bitrate mode writes Bitrate in kilobits, so 5,000,000 becomes " -b:v 5000k". Unlike
            // the libx264 path, there is no lower threshold.
            switch (rnd_H264.RateControl)
            {
                case H264MFRateControl.Quality:
                    {
                        result += " -quality " + rnd_H264.Quality;

                        break;
                    }

                case H264MFRateControl.CBR:
                case H264MFRateControl.PC_VBR:
                case H264MFRateControl.U_VBR:
                case H264MFRateControl.LD_VBR:
                case H264MFRateControl.G_VBR:
                case H264MFRateControl.GLD_VBR:
                    {
                        result += " -b:v " + rnd_H264.Bitrate / 1000 + "k";

                        break;
                    }

                // Any other RateControl value throws here. BuildVideoCodecParams does not catch
                // it, so the exception reaches whoever asked for the video arguments.
                default:
                    {
                        throw new ArgumentOutOfRangeException();
                    }
            }

            return result;
        }

        /// <summary>
        /// Builds h264_nvenc options from an exact H264NVENCSettings instance. Preset, rate
        /// control, profile and level are always written. The rest are opt-in, each gated on its
        /// own sentinel: a positive count, a true flag, a QP above -1, or an enum away from its
        /// Default or Disabled member.
        /// </summary>
        private string BuildH264NVENCParams()
        {
            if (Settings.Video.GetType() != typeof(H264NVENCSettings))
            {
                if (Logger != null)
                {
                    Logger.Error("Wrong settings type for FFMPEG exe NVENC H264");
                }

                return string.Empty;
            }

            var rnd_H264 = (H264NVENCSettings)Settings.Video;

            var result = string.Empty;

            result += " -pix_fmt nv12";

            result += " -c:v h264_nvenc";

            // Casting the enums to int writes their numeric values, not their names. A preset
            // whose value is 12 yields " -preset 12", so the enum values must line up with the
            // numbers the encoder takes.
            result += string.Format(" -preset {0}", (int)rnd_H264.Preset);

            result += string.Format(" -rc {0}", (int)rnd_H264.RateControl);

            result += string.Format(" -profile {0}", (int)rnd_H264.Profile);

            result += string.Format(" -level {0}", (int)rnd_H264.Level);

            // RCLookahead, Surfaces and DPBSize are written only when positive. Zero and negative
            // values mean unset.
            if (rnd_H264.RCLookahead > 0)
            {
                result += string.Format(" -rc-lookahead {0}", rnd_H264.RCLookahead);
            }

            if (rnd_H264.Surfaces > 0)
            {
                result += string.Format(" -surfaces {0}", rnd_H264.Surfaces);
            }

            // Index 0 writes nothing. Only indices 1 and up produce " -gpu N", so choosing the
            // first GPU and leaving it unset give the same command.
            if (rnd_H264.GPUIndex > 0)
            {
                result += string.Format(" -gpu {0}", rnd_H264.GPUIndex);
            }

            if (rnd_H264.NoSceneCut)
            {
                result += " -no-scenecut 1";
            }

            if (rnd_H264.ForcedIDR)
            {
                result += " -forced-idr 1";
            }

            // Each boolean flag writes its option with value 1 when true. False writes nothing,
            // not an explicit 0.
            if (rnd_H264.BAdapt)
            {
                result += " -b_adapt 1";
            }

            if (rnd_H264.SpatialAQ)
            {
                // The strength is written only together with spatial AQ, without a range check.
                // With SpatialAQ false, SpatialAQStrength is ignored.
                result += " -spatial-aq 1";

                result += string.Format(" -aq-strength {0}", rnd_H264.SpatialAQStrength);
            }

            if (rnd_H264.TemporalAQ)
            {
                result += " -temporal-aq 1";
            }

            if (rnd_H264.ZeroLatency)
            {
                result += " -zerolatency 1";
            }

            if (rnd_H264.NonRefP)
            {
                result += " -nonref_p 1";
            }

            if (rnd_H264.StrictGOP)
            {
                result += " -strict_gop 1";
            }

            // A ConstantQuality of zero or below writes nothing. Positive values pass unchecked,
            // so 23 gives " -cq 23".
            if (rnd_H264.ConstantQuality > 0)
            {
                result += string.Format(" -cq {0}", rnd_H264.ConstantQuality);
            }

            if (rnd_H264.AUD)
            {
                result += " -aud 1";
            }

            if (rnd_H264.BluRayCompatibility)
            {
                result += " -bluray-compat 1";
            }

            // -1 is the "unset" sentinel for the three initial QPs and for QP. Zero and above are
            // written as they are, so InitQP_I 20 gives " -init_qpI 20". Each is checked on its
            // own, so any mix may appear.
            if (rnd_H264.InitQP_P > -1)
            {
                result += string.Format(" -init_qpP {0}", rnd_H264.InitQP_P);
            }

            if (rnd_H264.InitQP_B > -1)
            {
                result += string.Format(" -init_qpB {0}", rnd_H264.InitQP_B);
            }

            if (rnd_H264.InitQP_I > -1)
            {
                result += string.Format(" -init_qpI {0}", rnd_H264.InitQP_I);
            }

            if (rnd_H264.QP > -1)
            {
                result += string.Format(" -qp {0}", rnd_H264.QP);
            }

            if (rnd_H264.WeightedPrediction)
            {
                result += " -weighted_pred 1";
            }

            // Coder and B-frame reference mode are written as integers, and only when they are not
            // at their neutral member.
            if (rnd_H264.Coder != NVENCCoder.Default)
            {
                result += string.Format(" -coder {0}", (int)rnd_H264.Coder);
            }

            if (rnd_H264.BRefMode != NVENCBRefMode.Disabled)
            {
                result += string.Format(" -b_ref_mode {0}", (int)rnd_H264.BRefMode);
            }

            if (rnd_H264.DPBSize > 0)
            {
                result += string.Format(" -dpb_size {0}", rnd_H264.DPBSize);
            }

            if (rnd_H264.A53CC)
            {
                result += " -a53cc 1";
            }

            return result;
        }

        /// <summary>
        /// Mirrors the NVENC H.264 builder for hevc_nvenc, using an exact HEVCNVENCSettings
        /// instance. It adds a mandatory tier value and has no coder or A53 closed-caption options.
        /// </summary>
        private string BuildHEVCNVENCParams()
        {
            if (Settings.Video.GetType() != typeof(HEVCNVENCSettings))
            {
                if (Logger != null)
                {
                    Logger.Error("Wrong settings type for FFMPEG exe NVENC HEVC");
                }

                return string.Empty;
            }

            var rnd_HEVC = (HEVCNVENCSettings)Settings.Video;

            var result = string.Empty;

            result += " -pix_fmt nv12";

            result += " -c:v hevc_nvenc";

            result += string.Format(" -preset {0}", (int)rnd_HEVC.Preset);

            result += string.Format(" -rc {0}", (int)rnd_HEVC.RateControl);

            result += string.Format(" -profile {0}", (int)rnd_HEVC.Profile);

            result += string.Format(" -level {0}", (int)rnd_HEVC.Level);

            // Tier is always written as its integer enum value, like preset, rate control, profile
            // and level.
            result += string.Format(" -tier {0}", (int)rnd_HEVC.Tier);

            // From here on, the optional options follow the NVENC H.264 builder one for one, with
            // the same sentinels.
            if (rnd_HEVC.RCLookahead > 0)
            {
                result += string.Format(" -rc-lookahead {0}", rnd_HEVC.RCLookahead);
            }

            if (rnd_HEVC.Surfaces > 0)
            {
                result += string.Format(" -surfaces {0}", rnd_HEVC.Surfaces);
            }

            if (rnd_HEVC.GPUIndex > 0)
            {
                result += string.Format(" -gpu {0}", rnd_HEVC.GPUIndex);
            }

            if (rnd_HEVC.NoSceneCut)
            {
                result += " -no-scenecut 1";
            }

            if (rnd_HEVC.ForcedIDR)
            {
                result += " -forced-idr 1";
            }

            if (rnd_HEVC.BAdapt)
            {
                result += " -b_adapt 1";
            }

            if (rnd_HEVC.SpatialAQ)
            {
                result += " -spatial-aq 1";

                result += string.Format(" -aq-strength {0}", rnd_HEVC.SpatialAQStrength);
            }

            if (rnd_HEVC.TemporalAQ)
            {
                result += " -temporal-aq 1";
            }

            if (rnd_HEVC.ZeroLatency)
            {
                result += " -zerolatency 1";
            }

            if (rnd_HEVC.NonRefP)
            {
                result += " -nonref_p 1";
            }

            if (rnd_HEVC.StrictGOP)
            {
                result += " -strict_gop 1";
            }

            if (rnd_HEVC.ConstantQuality > 0)
            {
                result += string.Format(" -cq {0}", rnd_HEVC.ConstantQuality);
            }

            if (rnd_HEVC.AUD)
            {
                result += " -aud 1";
            }

            if (rnd_HEVC.BluRayCompatibility)
            {
                result += " -bluray-compat 1";
            }

            if (rnd_HEVC.InitQP_P > -1)
            {
                result += string.Format(" -init_qpP {0}", rnd_HEVC.InitQP_P);
            }

            if (rnd_HEVC.InitQP_B > -1)
            {
                result += string.Format(" -init_qpB {0}", rnd_HEVC.InitQP_B);
            }

            if (rnd_HEVC.InitQP_I > -1)
            {
                result += string.Format(" -init_qpI {0}", rnd_HEVC.InitQP_I);
            }

            if (rnd_HEVC.QP > -1)
            {
                result += string.Format(" -qp {0}", rnd_HEVC.QP);
            }

            if (rnd_HEVC.WeightedPrediction)
            {
                result += " -weighted_pred 1";
            }

            if (rnd_HEVC.BRefMode != NVENCBRefMode.Disabled)
            {
                result += string.Format(" -b_ref_mode {0}", (int)rnd_HEVC.BRefMode);
            }

            if (rnd_HEVC.DPBSize > 0)
            {
                result += string.Format(" -dpb_size {0}", rnd_HEVC.DPBSize);
            }

            return result;
        }

        /// <summary>
        /// Follows the same flow as the H.264 MF builder. It writes hevc_mf for both the hevc_mf
        /// and hevc_amf choices and needs an exact HEVCMFSettings instance. Its rate control still
        /// uses the H264MFRateControl enum, so both MF paths share one set of modes and one integer
        /// mapping.
        /// </summary>
        private string BuildHEVCMFParams()
        {
            if (Settings.Video.GetType() != typeof(HEVCMFSettings))
            {
                if (Logger != null)
                {
                    Logger.Error("Wrong settings type for FFMPEG exe MF HEVC");
                }

                return string.Empty;
            }

            var rnd_HEVC = (HEVCMFSettings)Settings.Video;

            var result = string.Empty;

            result += " -pix_fmt nv12";

            result += " -c:v hevc_mf";

            result += string.Format(" -rate_control {0}", (int)rnd_HEVC.RateControl);

            result += string.Format(" -scenario {0}", (int)rnd_HEVC.Scenario);

            if (rnd_HEVC.ForceHWEncoding)
            {
                result += " -hw_encoding true";
            }

            switch (rnd_HEVC.RateControl)
            {
                case H264MFRateControl.Quality:
                    {
                        result += " -quality " + rnd_HEVC.Quality;

                        break;
                    }

                case H264MFRateControl.CBR:
                case H264MFRateControl.PC_VBR:
                case H264MFRateControl.U_VBR:
                case H264MFRateControl.LD_VBR:
                case H264MFRateControl.G_VBR:
                case H264MFRateControl.GLD_VBR:
                    {
                        result += " -b:v " + rnd_HEVC.Bitrate / 1000 + "k";

                        break;
                    }

                default:
                    {
                        // As in the H.264 MF builder, unlisted rate-control values throw here and
                        // propagate out of BuildVideoCodecParams.
                        throw new ArgumentOutOfRangeException();
                    }
            }

            return result;
        }

        /// <summary>
        /// libx265 counterpart of the x264 builder, for an exact X265Settings instance. It always
        /// forces yuv420p and reuses the X264 preset, profile, level and mode enums with the same
        /// lowercase-name and level-division rules. It has no QuickTime, faststart or zero-latency
        /// options.
        /// </summary>
        protected string BuildHEVCParamsX265()
        {
            if (Settings.Video.GetType() != typeof(X265Settings))
            {
                if (Logger != null)
                {
                    Logger.Error("Wrong settings type for FFMPEG exe x265");
                }

                return string.Empty;
            }

            var rnd_H264 = (X265Settings)Settings.Video;

            var result = string.Empty;

            result += " -pix_fmt yuv420p";

            result += " -c:v libx265";

            if (rnd_H264.Preset == X264Preset.UserDefined)
            {
                result += " -preset " + rnd_H264.PresetCustom;
            }
            else
            {
                if (rnd_H264.Preset != X264Preset.Default)
                {
                    result += " -preset " + rnd_H264.Preset.ToString().ToLowerInvariant();
                }
            }

            if (rnd_H264.Profile != H264Profile.Default)
            {
                result += " -profile:v " + rnd_H264.Profile.ToString().ToLowerInvariant();
            }

            if (rnd_H264.Level != H264Level.Default)
            {
                var level = (float)rnd_H264.Level / 10.0;

                result += " -level " + level.ToString("F1", CultureInfo.InvariantCulture);
            }

            // Mode handling matches the x264 builder, except that CQ and CRF pass the quantizer
            // through -x265-params instead of -crf.
            var mode = rnd_H264.Mode;

            switch (mode)
            {
                case X264Mode.CQ:
                case X264Mode.CRF:
                    {
                        // Out-of-range quantizers fall back to 28 here, not the 23 used for x264.
                        // A value below 0 or above 63 is replaced and logged, so 70 becomes
                        // "crf=28".
                        if (rnd_H264.Quantizer < 0)
                        {
                            if (Logger != null)
                            {
                                Logger.Error("FFMPEG: HEVC quantizer can't be < 0, quantizer set to 28.");
                            }

                            rnd_H264.Quantizer = 28;
                        }

                        if (rnd_H264.Quantizer > 63)
                        {
                            if (Logger != null)
                            {
                                Logger.Error("FFMPEG: HEVC quantizer can't be > 51 for 8 bit and 63 for 10 bit, quantizer set to 28.");
                            }

                            rnd_H264.Quantizer = 28;
                        }

                        // CRF is passed through -x265-params. When a max rate is also set, it is
                        // added as a separate -maxrate option.
                        result += " -x265-params crf=" + rnd_H264.Quantizer;

                        if (rnd_H264.Mode == X264Mode.CRF && rnd_H264.MaxBitrate > 50)
                        {
                            result += " -maxrate " + (rnd_H264.MaxBitrate / 1000) + "k";
                        }
                        
                        break;
                    }

                // Same single-figure CBR pinning as x264: 2,000,000 gives " -b:v 2000k -minrate
                // 2000k -maxrate 2000k".
                case X264Mode.CBR:
                    {
                        if (rnd_H264.Bitrate > 50)
                        {
                            result += " -b:v " + (rnd_H264.Bitrate / 1000) + "k";
                            result += " -minrate " + (rnd_H264.Bitrate / 1000) + "k";
                            result += " -maxrate " + (rnd_H264.Bitrate / 1000) + "k";
                        }

                        break;
                    }

                case X264Mode.VBR:
                    {
                        if (rnd_H264.Bitrate > 50)
                        {
                            result += " -b:v " + (rnd_H264.Bitrate / 1000) + "k";
                        }

                        if (rnd_H264.MinBitrate > 50)
                        {
                            result += " -minrate " + (rnd_H264.MinBitrate / 1000) + "k";
                        }

                        if (rnd_H264.MaxBitrate > 50)
                        {
                            result += " -maxrate " + (rnd_H264.MaxBitrate / 1000) + "k";
                        }

                        break;
                    }

                // Lossless is requested as -qp 0, the same option the x264 builder uses.
                case X264Mode.Lossless:
                    {
                        result += " -qp 0";

                        break;
                    }
            }

            return result;
        }

        /// <summary>
        /// Selects the QSV HEVC encoder only. Like its H.264 counterpart, it reads no settings.
        /// </summary>
        protected string BuildHEVCParamsQSV() => string.Empty + " -c:v hevc_qsv";

        /// <summary>
        /// Entry point for video options. It picks a branch from Settings.Video.Encoder, appends
        /// codec and rate options for that encoder, then appends -bufsize. Inline branches read the
        /// shared fields of Settings.Video: BasicMode, Quality, Bitrate, TVSystem, Width and
        /// Height. The H.264, HEVC and MPEG-2 branches delegate to helpers that need a specific
        /// settings class.
        /// </summary>
        protected string BuildVideoCodecParams()
        {
            var rnd_out = Settings.Video;

            var result = string.Empty;

            // AUTO returns before the switch and before the buffer-size step. No video option at
            // all is written, and VideoBufferSize is ignored in that case.
            if (rnd_out.Encoder == VideoEncoder.AUTO)
            {
                return result;
            }

            switch (rnd_out.Encoder)
            {
                case VideoEncoder.apng: // apng
                    {
                        result += " -vcodec apng";

                        break;
                    }

                // avrp and avui both end up as the avui codec.
                case VideoEncoder.avrp:
                case VideoEncoder.avui: // avui
                    {
                        result += " -vcodec avui";

                        break;
                    }

                case VideoEncoder.ayuv: // ayuv
                    {
                        result += " -c:v ayuv";

                        break;
                    }

                case VideoEncoder.cavs:
                    {
                        result += " -vcodec cavs";

                        break;
                    }

                // These encoders are only logged. No codec option is added, but the method carries
                // on and still appends -bufsize.
                case VideoEncoder.cljr:
                case VideoEncoder.h261:
                case VideoEncoder.h263p:
                case VideoEncoder.msmpeg4v2:
                case VideoEncoder.msmpeg4v3:
                case VideoEncoder.msvideo1:
                case VideoEncoder.roq:
                case VideoEncoder.snow:
                    {
                        if (Logger != null)
                        {
                            Logger.Error("FFMPEG error: Not implemented, because outdated. Please contact support if this format required.");
                        }

                        break;
                    }

                case VideoEncoder.dirac: // Dirac
                    {
                        result += " -vcodec libdirac";

                        // The inline rate-control blocks for dirac, flv1, h263 and mpeg4 share one
                        // rule. Quality mode writes -q:v only for 1 through 31, CBR writes -b:v
                        // only above 50, and the other modes log. So Quality 5 gives " -q:v 5",
                        // while 0 or 40 writes nothing and logs nothing.
                        switch (rnd_out.BasicMode)
                        {
                            case VideoMode.Quality:
                                {
                                    if (rnd_out.Quality > 0 && rnd_out.Quality <= 31)
                                    {
                                        result += " -q:v " + rnd_out.Quality;
                                    }

                                    break;
                                }

                            case VideoMode.ABR:
                                {
                                    if (Logger != null)
                                    {
                                        Logger.Error("FFMPEG error: ABR mode not supported for Dirac video codec.");
                                    }

                                    break;
                                }

                            case VideoMode.CBR:
                                {
                                    if (rnd_out.Bitrate > 50)
                                    {
                                        result += " -b:v " + rnd_out.Bitrate / 1000 + "k";
                                    }

                                    break;
                                }

                            case VideoMode.Lossless:
                                {
                                    if (Logger != null)
                                    {
                                        Logger.Error("FFMPEG error: Lossless mode not supported for Dirac video codec.");
                                    }

                                    break;
                                }
                        }

                        break;
                    }

                case VideoEncoder.dvvideo: // dvvideo
                    {
                        result += " -c:v dvvideo";

                        // DV writes a fixed frame rate and target for each TV system. The frame
                        // size is written only when Width or Height is zero or negative. For
                        // example, Width 0 with PAL adds " -s 720x576" before " -r 25 -target
                        // pal-dv".
                        var tv_mode = rnd_out.TVSystem;

                        switch (tv_mode)
                        {
                            case TVSystem.PAL:
                                {
                                    if (rnd_out.Width <= 0 || rnd_out.Height <= 0)
                                    {
                                        result += " -s 720x576";
                                    }

                                    result += " -r 25";
                                    result += " -target pal-dv";

                                    break;
                                }

                            case TVSystem.NTSC:
                                {
                                    if (rnd_out.Width <= 0 || rnd_out.Height <= 0)
                                    {
                                        result += " -s 720x480";
                                    }

                                    result += " -r 29.97";
                                    result += " -target ntsc-dv";

                                    break;
                                }

                            // An unrecognised TV system leaves only the codec option and logs. No
                            // rate, size or target is set.
                            default:
                                {
                                    if (Logger != null)
                                    {
                                        Logger.Error("FFMPEG error: Incorrect TV system specified for DV.");
                                    }

                                    break;
                                }
                        }

                        break;
                    }

                case VideoEncoder.ffvhuff: // ffvhuff
                    {
                        result += " -vcodec ffvhuff";

                        break;
                    }

                case VideoEncoder.flashsv: // flashsv
                    {
                        result += " -vcodec flashsv";

                        break;
                    }

                case VideoEncoder.flashsv2: // flashsv2
                    {
                        result += " -vcodec flashsv2";

                        break;
                    }

                case VideoEncoder.flv1: // flv1
                    {
                        result += " -c:v flv1";

                        switch (rnd_out.BasicMode)
                        {
                            case VideoMode.Quality:
                                {
                                    if (rnd_out.Quality > 0 && rnd_out.Quality <= 31)
                                    {
                                        result += " -q:v " + rnd_out.Quality;
                                    }

                                    break;
                                }

                            case VideoMode.ABR:
                                {
                                    if (Logger != null)
                                    {
                                        Logger.Error("FFMPEG error: ABR mode not supported for FLV1 video codec.");
                                    }

                                    break;
                                }

                            case VideoMode.CBR:
                                {
                                    if (rnd_out.Bitrate > 50)
                                    {
                                        result += " -b:v " + rnd_out.Bitrate / 1000 + "k";
                                    }

                                    break;
                                }

                            case VideoMode.Lossless:
                                {
                                    if (Logger != null)
                                    {
                                        Logger.Error("FFMPEG error: Lossless mode not supported for FLV1 video codec.");
                                    }

                                    break;
                                }
                        }

                        break;
                    }

                case VideoEncoder.gif: // gif
                    {
                        // The gif branch also sets rgb24 as the pixel format, ahead of the codec
                        // option.
                        result += " -pix_fmt rgb24 -vcodec gif";

                        break;
                    }

                case VideoEncoder.h263: // h263
                    {
                        result += " -vcodec h263";

                        switch (rnd_out.BasicMode)
                        {
                            case VideoMode.Quality:
                                {
                                    if (rnd_out.Quality > 0 && rnd_out.Quality <= 31)
                                    {
                                        result += " -q:v " + rnd_out.Quality;
                                    }

                                    break;
                                }

                            case VideoMode.ABR:
                                {
                                    if (Logger != null)
                                    {
                                        Logger.Error("FFMPEG error: ABR mode not supported for H263 video codec.");
                                    }

                                    break;
                                }

                            case VideoMode.CBR:
                                {
                                    if (rnd_out.Bitrate > 50)
                                    {
                                        result += " -b:v " + rnd_out.Bitrate / 1000 + "k";
                                    }

                                    break;
                                }

                            case VideoMode.Lossless:
                                {
                                    if (Logger != null)
                                    {
                                        Logger.Error("FFMPEG error: Lossless mode not supported for H263 video codec.");
                                    }

                                    break;
                                }
                        }

                        break;
                    }

                // Both encoder choices go through the MF helper, which always names h264_mf.
                // Settings.Video must be exactly H264MFSettings, or the helper returns an empty
                // string.
                case VideoEncoder.h264_amf:
                case VideoEncoder.h264_mf:
                    {
                        result += this.BuildH264MFParams();

                        break;
                    }

                // Only this branch uses the libx264 helper, so Settings.Video must be exactly
                // X264Settings here.
                case VideoEncoder.libx264: // libx264
                    {
                        result += this.BuildX264Params();

                        break;
                    }

                case VideoEncoder.h264_qsv:
                    {
                        result += this.BuildH264QSVParams();

                        break;
                    }

                case VideoEncoder.avc_nvenc:
                    {
                        result += this.BuildH264NVENCParams();

                        break;
                    }

                // Same for HEVC: both choices produce hevc_mf and need an exact HEVCMFSettings
                // instance.
                case VideoEncoder.hevc_amf:
                case VideoEncoder.hevc_mf:
                    {
                        result += this.BuildHEVCMFParams();

                        break;
                    }

                // The hevc choice maps to the libx265 helper, which needs an exact X265Settings
                // instance.
                case VideoEncoder.hevc:
                    {
                        result += this.BuildHEVCParamsX265();

                        break;
                    }

                case VideoEncoder.hevc_qsv:
                    {
                        result += this.BuildHEVCParamsQSV();

                        break;
                    }

                case VideoEncoder.hevc_nvenc:
                    {
                        result += this.BuildHEVCNVENCParams();
                        
                        break;
                    }

                case VideoEncoder.huffyuv: // huffyuv
                    {
                        result += " -vcodec huffyuv";

                        break;
                    }

                case VideoEncoder.libopenjpeg: // JPEG 2000 (jpeg2000)
                    {
                        result += " -pix_fmt yuv420p -vcodec libopenjpeg";

                        break;
                    }

                case VideoEncoder.jpegls: // jpegls
                    {
                        result += " -vcodec jpegls";

                        break;
                    }

                case VideoEncoder.ljpeg: // ljpeg
                    {
                        result += " -vcodec ljpeg";

                        break;
                    }

                case VideoEncoder.mjpeg: // mjpeg
                    {
                        // MJPEG fixes a full-range 4:2:2 pixel format. Only Quality mode, from 1
                        // through 31, adds a setting, and every other mode logs.
                        result += " -vcodec mjpeg -pix_fmt yuvj422p";

                        switch (rnd_out.BasicMode)
                        {
                            case VideoMode.Quality:
                                {
                                    if (rnd_out.Quality > 0 && rnd_out.Quality <= 31)
                                    {
                                        result += " -q:v " + rnd_out.Quality;
                                    }

                                    break;
                                }

                            case VideoMode.ABR:
                                {
                                    if (Logger != null)
                                    {
                                        Logger.Error("FFMPEG error: ABR mode not supported for MJPEG video codec.");
                                    }

                                    break;
                                }

                            case VideoMode.CBR:
                                {
                                    if (Logger != null)
                                    {
                                        Logger.Error("FFMPEG error: CBR mode not supported for MJPEG video codec.");
                                    }

                                    break;
                                }

                            case VideoMode.Lossless:
                                {
                                    if (Logger != null)
                                    {
                                        Logger.Error("FFMPEG error: Lossless mode not supported for MJPEG video codec.");
                                    }

                                    break;
                                }
                        }

                        break;
                    }

                case VideoEncoder.mpeg1video: // mpeg1video
                    {
                        // MPEG-1 applies the MPEG-2 helper's rules inline. It forces yuv420p, and
                        // CBR is the only mode that adds anything, through the older -b spelling
                        // above a threshold of 100. For example, 1,150,000 becomes " -b 1150k".
                        result += " -vcodec mpeg1video";
                        result += " -pix_fmt yuv420p";

                        switch (rnd_out.BasicMode)
                        {
                            case VideoMode.Quality:
                                {
                                    if (Logger != null)
                                    {
                                        Logger.Error("FFMPEG error: Quality mode not supported for MPEG-1 video codec.");
                                    }

                                    break;
                                }

                            case VideoMode.ABR:
                                {
                                    if (Logger != null)
                                    {
                                        Logger.Error("FFMPEG error: ABR mode not supported for MPEG-1 video codec.");
                                    }

                                    break;
                                }

                            case VideoMode.CBR:
                                {
                                    if (rnd_out.Bitrate > 100)
                                    {
                                        result += " -b " + rnd_out.Bitrate / 1000 + "k";
                                    }

                                    break;
                                }

                            case VideoMode.Lossless:
                                {
                                    if (Logger != null)
                                    {
                                        Logger.Error("FFMPEG error: Lossless mode not supported for MPEG-1 video codec.");
                                    }

                                    break;
                                }
                        }

                        break;
                    }

                case VideoEncoder.mpeg2video: // mpeg2video
                    {
                        result += this.BuildMPEG2VideoParams();

                        break;
                    }

                case VideoEncoder.mpeg4: // mpeg4
                    {
                        result += " -c:v mpeg4";

                        switch (rnd_out.BasicMode)
                        {
                            case VideoMode.Quality:
                                {
                                    if (rnd_out.Quality > 0 && rnd_out.Quality <= 31)
                                    {
                                        result += " -q:v " + rnd_out.Quality;
                                    }

                                    break;
                                }

                            case VideoMode.ABR:
                                {
                                    if (Logger != null)
                                    {
                                        Logger.Error("FFMPEG error: ABR mode not supported for MPEG-4 video codec.");
                                    }

                                    break;
                                }

                            case VideoMode.CBR:
                                {
                                    if (rnd_out.Bitrate > 50)
                                    {
                                        result += " -b:v " + rnd_out.Bitrate / 1000 + "k";
                                    }

                                    break;
                                }

                            case VideoMode.Lossless:
                                {
                                    if (Logger != null)
                                    {
                                        Logger.Error("FFMPEG error: Lossless mode not supported for MPEG-4 video codec.");
                                    }

                                    break;
                                }
                        }

                        break;
                    }

                case VideoEncoder.png: // png
                    {
                        result += " -vcodec png";

                        break;
                    }

                case VideoEncoder.prores:
                    {
                        result += " -vcodec prores";

                        break;
                    }

                case VideoEncoder.rawvideo:
                    {
                        result += " -vcodec rawvideo";

                        break;
                    }

                case VideoEncoder.libtheora: // theora
                    {
                        result += " -c:v libtheora";

                        switch (rnd_out.BasicMode)
                        {
                            // Theora accepts Quality from 0 through 10 inclusive, so 0 is written
                            // here, unlike the 1-based range of the codecs above. Both bitrate
                            // modes only log.
                            case VideoMode.Quality:
                                {
                                    if (rnd_out.Quality >= 0 && rnd_out.Quality <= 10)
                                    {
                                        result += " -q:v " + rnd_out.Quality;
                                    }

                                    break;
                                }

                            case VideoMode.ABR:
                                {
                                    if (Logger != null)
                                    {
                                        Logger.Error("FFMPEG error: ABR mode not supported for Theora video codec.");
                                    }

                                    break;
                                }

                            case VideoMode.CBR:
                                {
                                    if (Logger != null)
                                    {
                                        Logger.Error("FFMPEG error: ABR mode not supported for Theora video codec.");
                                    }

                                    break;
                                }

                            case VideoMode.Lossless:
                                {
                                    if (Logger != null)
                                    {
                                        Logger.Error("FFMPEG error: Lossless mode not supported for Theora video codec.");
                                    }

                                    break;
                                }
                        }

                        break;
                    }

                case VideoEncoder.v210: // v210
                    {
                        result += " -c:v v210";

                        break;
                    }

                case VideoEncoder.v308: // v308
                    {
                        result += " -c:v v308";

                        break;
                    }

                case VideoEncoder.v408: // v408
                    {
                        result += " -c:v v408";

                        break;
                    }

                case VideoEncoder.v410: // v410
                    {
                        result += " -c:v v410";

                        break;
                    }

                case VideoEncoder.libvpx: // vp8
                    {
                        result += " -c:v libvpx";

                        switch (rnd_out.BasicMode)
                        {
                            // VP8 and VP9 map Quality to -crf, accepted only from 4 through 63. So
                            // 30 gives " -crf 30" and 3 writes nothing. CBR uses -b:v above 50.
                            case VideoMode.Quality:
                                {
                                    if (rnd_out.Quality >= 4 && rnd_out.Quality <= 63)
                                    {
                                        result += " -crf " + rnd_out.Quality;
                                    }

                                    break;
                                }

                            case VideoMode.ABR:
                                {
                                    if (Logger != null)
                                    {
                                        Logger.Error("FFMPEG error: ABR mode not supported for MPEG-4 video codec.");
                                    }

                                    break;
                                }

                            case VideoMode.CBR:
                                {
                                    if (rnd_out.Bitrate > 50)
                                    {
                                        result += " -b:v " + rnd_out.Bitrate / 1000 + "k";
                                    }

                                    break;
                                }

                            case VideoMode.Lossless:
                                {
                                    if (Logger != null)
                                    {
                                        Logger.Error("FFMPEG error: Lossless mode not supported for MPEG-4 video codec.");
                                    }

                                    break;
                                }
                        }

                        break;
                    }

                case VideoEncoder.libvpx_vp9: // vp9
                    {
                        result += " -c:v libvpx-vp9";

                        switch (rnd_out.BasicMode)
                        {
                            case VideoMode.Quality:
                                {
                                    if (rnd_out.Quality >= 4 && rnd_out.Quality <= 63)
                                    {
                                        result += " -crf " + rnd_out.Quality;
                                    }

                                    break;
                                }

                            case VideoMode.ABR:
                                {
                                    if (Logger != null)
                                    {
                                        Logger.Error("FFMPEG error: ABR mode not supported for MPEG-4 video codec.");
                                    }

                                    break;
                                }

                            case VideoMode.CBR:
                                {
                                    if (rnd_out.Bitrate > 50)
                                    {
                                        result += " -b:v " + rnd_out.Bitrate / 1000 + "k";
                                    }

                                    break;
                                }

                            case VideoMode.Lossless:
                                {
                                    if (Logger != null)
                                    {
                                        Logger.Error("FFMPEG error: Lossless mode not supported for MPEG-4 video codec.");
                                    }

                                    break;
                                }
                        }

                        break;
                    }

                case VideoEncoder.libwebp: // libwebp
                    {
                        result += " -vcodec webp";

                        break;
                    }

                case VideoEncoder.y41p: // y41p
                    {
                        result += " -c:v y41p";

                        break;
                    }

                case VideoEncoder.yuv4: // yuv4
                    {
                        result += " -c:v yuv4";

                        break;
                    }

                // Unknown encoders are logged and add nothing, but -bufsize is still appended
                // afterwards.
                default:
                    {
                        if (Logger != null)
                        {
                            Logger.Error("FFMPEG error: Unsupported video format.");
                        }

                        break;
                    }
            }

            // common
            if (Settings.VideoBufferSize > 0)
            {
                // VideoBufferSize is written as it is with a k suffix, not divided like the
                // bitrates: 2000 becomes " -bufsize 2000k". It applies after every encoder branch,
                // but not after AUTO, which returned earlier.
                result += " -bufsize " + Settings.VideoBufferSize + "k";
            }

            return result;
        }

        /// <summary>
        /// Builds audio options from Settings.Audio in three passes: the codec name, then channel
        /// count and sample rate for a fixed group of encoders, then rate-control options chosen by
        /// Mode and encoder together. An encoder missing from a later pass gets nothing from it.
        /// Only the first pass throws on an unknown value.
        /// </summary>
        protected string BuildAudioCodecParams()
        {
            var rnd = Settings.Audio;

            var result = string.Empty;

            // Maps each encoder to its ffmpeg codec name. The option is spelled -c:a, -acodec or
            // -codec:a depending on the branch, but every spelling selects the audio codec.
            switch (rnd.Encoder)
            {
                // AUTO adds no codec option. No later pass lists AUTO either, so the whole method
                // returns an empty string for it.
                case AudioEncoder.AUTO:
                    {
                        break;
                    }

                case AudioEncoder.AAC: // AAC
                    {
                        result += " -c:a aac";

                        break;
                    }

                case AudioEncoder.ac3: // AC3
                    {
                        result += " -c:a ac3 ";

                        break;
                    }

                case AudioEncoder.adpcm_g722: // ADPCM G722
                    {
                        result += " -acodec adpcm_g722";

                        break;
                    }

                case AudioEncoder.adpcm_g726: // ADPCM G726
                    {
                        result += " -acodec adpcm_g726";

                        break;
                    }

                case AudioEncoder.adpcm_ms: // ADPCM MS
                    {
                        result += " -acodec adpcm_ms";

                        break;
                    }

                case AudioEncoder.ALAC: // ALAC
                    {
                        result += " -acodec alac";

                        break;
                    }

                case AudioEncoder.AMRNB: // AMR NB
                    {
                        result += " -acodec amr_nb";

                        break;
                    }

                case AudioEncoder.AMRWB: // AMR WB
                    {
                        result += " -acodec amr_wb";

                        break;
                    }

                case AudioEncoder.eac3: // EAC3
                    {
                        result += " -c:a eac3 ";

                        break;
                    }

                case AudioEncoder.flac: // FLAC
                    {
                        result += " -codec:a flac";

                        break;
                    }

                case AudioEncoder.g723_1: // g723_1
                    {
                        result += " -acodec g723_1";

                        break;
                    }

                case AudioEncoder.mp2: // MPEG-1 Audio Layer 2
                    {
                        result += " -acodec mp2";

                        break;
                    }

                case AudioEncoder.LAME: // MP3
                    {
                        result += " -codec:a libmp3lame";

                        break;
                    }

                case AudioEncoder.opus: // opus
                    {
                        result += " -codec:a libopus";

                        break;
                    }

                case AudioEncoder.pcm_alaw:
                    {
                        result += " -acodec pcm_alaw";

                        break;
                    }

                case AudioEncoder.pcm_f32be:
                    {
                        result += " -acodec pcm_f32be";

                        break;
                    }

                case AudioEncoder.pcm_f32le:
                    {
                        result += " -acodec pcm_f32le";

                        break;
                    }

                case AudioEncoder.pcm_f64be:
                    {
                        result += " -acodec pcm_f64be";

                        break;
                    }

                case AudioEncoder.pcm_f64le:
                    {
                        result += " -acodec pcm_f64le";

                        break;
                    }

                case AudioEncoder.pcm_mulaw:
                    {
                        result += " -acodec pcm_mulaw";

                        break;
                    }

                case AudioEncoder.pcm_s16be:
                    {
                        result += " -acodec pcm_s16be";

                        break;
                    }

                case AudioEncoder.pcm_s16be_planar:
                    {
                        result += " -acodec pcm_s16be_planar";

                        break;
                    }

                case AudioEncoder.pcm_s16le:
                    {
                        result += " -acodec pcm_s16le";

                        break;
                    }

                case AudioEncoder.pcm_s16le_planar:
                    {
                        result += " -acodec pcm_s16le_planar";

                        break;
                    }

                case AudioEncoder.pcm_s24be:
                    {
                        result += " -acodec pcm_s24be";

                        break;
                    }

                case AudioEncoder.pcm_s24daud:
                    {
                        result += " -acodec pcm_s24daud";

                        break;
                    }

                case AudioEncoder.pcm_s24le:
                    {
                        result += " -acodec pcm_s24le";

                        break;
                    }

                case AudioEncoder.pcm_s24le_planar:
                    {
                        result += " -acodec pcm_s24le_planar";

                        break;
                    }

                case AudioEncoder.pcm_s32be:
                    {
                        result += " -acodec pcm_s32be";

                        break;
                    }

                case AudioEncoder.pcm_s32le:
                    {
                        result += " -acodec pcm_s32le";

                        break;
                    }

                case AudioEncoder.pcm_s32le_planar:
                    {
                        result += " -acodec pcm_s32le_planar";

                        break;
                    }

                case AudioEncoder.pcm_s8:
                    {
                        result += " -acodec pcm_s8";

                        break;
                    }

                case AudioEncoder.pcm_s8_planar:
                    {
                        result += " -acodec pcm_s8_planar";

                        break;
                    }

                case AudioEncoder.pcm_u16be:
                    {
                        result += " -acodec pcm_u16be";

                        break;
                    }

                case AudioEncoder.pcm_u16le:
                    {
                        result += " -acodec pcm_u16le";

                        break;
                    }

                case AudioEncoder.pcm_u24be:
                    {
                        result += " -acodec pcm_u24be";

                        break;
                    }

                case AudioEncoder.pcm_u24le:
                    {
                        result += " -acodec pcm_u24le";

                        break;
                    }

                case AudioEncoder.pcm_u32be:
                    {
                        result += " -acodec pcm_u32be";

                        break;
                    }

                case AudioEncoder.pcm_u32le:
                    {
                        result += " -acodec pcm_u32le";

                        break;
                    }

                case AudioEncoder.pcm_u8:
                    {
                        result += " -acodec pcm_u8";

                        break;
                    }

                case AudioEncoder.speex: // Speex
                    {
                        result += " -c:a libspeex";

                        break;
                    }

                case AudioEncoder.vorbis: // Vorbis
                    {
                        result += " -c:a libvorbis";

                        break;
                    }

                case AudioEncoder.wavpack:
                    {
                        result += " -c:a wavpack";

                        break;
                    }

                // Encoders missing from this switch throw ArgumentOutOfRangeException. A new
                // AudioEncoder member needs a case here before it can be used at all.
                default:
                    {
                        throw new ArgumentOutOfRangeException();
                    }
            }

            // -ac and -ar are written only for the PCM, ADPCM, G.723.1, AMR, ALAC, MP2 and WavPack
            // encoders. AAC, AC-3, E-AC-3, FLAC, MP3, Opus, Speex and Vorbis get neither from this
            // method. A value of zero or below skips its option, so Channels 2 and SampleRate
            // 48000 give " -ac 2 -ar 48000".
            switch (rnd.Encoder)
            {
                case AudioEncoder.adpcm_g722:
                case AudioEncoder.adpcm_g726:
                case AudioEncoder.adpcm_ms:
                case AudioEncoder.ALAC:
                case AudioEncoder.AMRNB:
                case AudioEncoder.AMRWB:
                case AudioEncoder.g723_1:
                case AudioEncoder.mp2:
                case AudioEncoder.pcm_alaw:
                case AudioEncoder.pcm_f32be:
                case AudioEncoder.pcm_f32le:
                case AudioEncoder.pcm_f64be:
                case AudioEncoder.pcm_f64le:
                case AudioEncoder.pcm_mulaw:
                case AudioEncoder.pcm_s16be:
                case AudioEncoder.pcm_s16be_planar:
                case AudioEncoder.pcm_s16le:
                case AudioEncoder.pcm_s16le_planar:
                case AudioEncoder.pcm_s24be:
                case AudioEncoder.pcm_s24daud:
                case AudioEncoder.pcm_s24le:
                case AudioEncoder.pcm_s24le_planar:
                case AudioEncoder.pcm_s32be:
                case AudioEncoder.pcm_s32le:
                case AudioEncoder.pcm_s32le_planar:
                case AudioEncoder.pcm_s8:
                case AudioEncoder.pcm_s8_planar:
                case AudioEncoder.pcm_u16be:
                case AudioEncoder.pcm_u16le:
                case AudioEncoder.pcm_u24be:
                case AudioEncoder.pcm_u24le:
                case AudioEncoder.pcm_u32be:
                case AudioEncoder.pcm_u32le:
                case AudioEncoder.pcm_u8:
                case AudioEncoder.wavpack:
                    {
                        if (rnd.Channels > 0)
                        {
                            result += " -ac " + rnd.Channels;
                        }

                        if (rnd.SampleRate > 0)
                        {
                            result += " -ar " + rnd.SampleRate;
                        }

                        break;
                    }
            }

            // Each inner switch lists only some encoders. An encoder not named under the selected
            // mode, such as any PCM format, gets no rate option and no log entry.
            switch (rnd.Mode)
            {
                case AudioMode.Quality:
                    {
                        switch (rnd.Encoder)
                        {
                            case AudioEncoder.LAME:
                                {
                                    // Each Quality-mode encoder has its own accepted range, and
                                    // out-of-range values are dropped without a log. MP3 takes 0
                                    // to 9 via -qscale:a, FLAC 0 to 12 as compression level, Speex
                                    // 0 to 10, and Vorbis -1 to 10 via -q:a. For example, FLAC
                                    // Quality 8 gives " -compression_level 8".
                                    if (rnd.Quality >= 0 && rnd.Quality <= 9)
                                    {
                                        result += " -qscale:a " + rnd.Quality;
                                    }

                                    break;
                                }

                            case AudioEncoder.flac:
                                {
                                    if (rnd.Quality >= 0 && rnd.Quality <= 12)
                                    {
                                        result += " -compression_level " + rnd.Quality;
                                    }

                                    break;
                                }

                            case AudioEncoder.speex:
                                {
                                    if (rnd.Quality >= 0 && rnd.Quality <= 10)
                                    {
                                        result += "  -q:a " + rnd.Quality;
                                    }

                                    break;
                                }

                            case AudioEncoder.vorbis:
                                {
                                    if (rnd.Quality >= -1 && rnd.Quality <= 10)
                                    {
                                        result += "  -q:a " + rnd.Quality;
                                    }
                                    
                                    break;
                                }

                            case AudioEncoder.AAC:
                                {
                                    if (Logger != null)
                                    {
                                        Logger.Error("FFMPEG error: Quality mode not supported for AAC audio codec.");
                                    }

                                    break;
                                }

                            // AC-3 and E-AC-3 share one case, and so share the AC3 log message in
                            // each mode.
                            case AudioEncoder.ac3:
                            case AudioEncoder.eac3:
                                {
                                    if (Logger != null)
                                    {
                                        Logger.Error("FFMPEG error: Quality mode not supported for AC3 audio codec.");
                                    }

                                    break;
                                }

                            case AudioEncoder.ALAC:
                                {
                                    if (Logger != null)
                                    {
                                        Logger.Error("FFMPEG error: Quality mode not supported for ALAC audio codec.");
                                    }

                                    break;
                                }

                            case AudioEncoder.AMRNB:
                                {
                                    if (Logger != null)
                                    {
                                        Logger.Error("FFMPEG error: Quality mode not supported for AMR_NB audio codec.");
                                    }

                                    break;
                                }

                            case AudioEncoder.AMRWB:
                                {
                                    if (Logger != null)
                                    {
                                        Logger.Error("FFMPEG error: Quality mode not supported for AMR_WB audio codec.");
                                    }

                                    break;
                                }

                            case AudioEncoder.mp2:
                                {
                                    if (Logger != null)
                                    {
                                        Logger.Error("FFMPEG error: Quality mode not supported for MP2 audio codec.");
                                    }

                                    break;
                                }

                            case AudioEncoder.opus:
                                {
                                    if (Logger != null)
                                    {
                                        Logger.Error("FFMPEG error: Quality mode not supported for OPUS audio codec.");
                                    }

                                    break;
                                }
                        }

                        break;
                    }

                case AudioMode.ABR:
                    {
                        switch (rnd.Encoder)
                        {
                            case AudioEncoder.AAC:
                                {
                                    if (Logger != null)
                                    {
                                        Logger.Error("FFMPEG error: ABR mode not supported for AAC audio codec.");
                                    }
                                    
                                    break;
                                }
                            
                            case AudioEncoder.ac3:
                            case AudioEncoder.eac3:
                                {
                                    if (Logger != null)
                                    {
                                        Logger.Error("FFMPEG error: ABR mode not supported for AC3 audio codec.");
                                    }

                                    break;
                                }

                            case AudioEncoder.ALAC:
                                {
                                    if (Logger != null)
                                    {
                                        Logger.Error("FFMPEG error: ABR mode not supported for ALAC audio codec.");
                                    }

                                    break;
                                }

                            case AudioEncoder.AMRNB:
                                {
                                    if (Logger != null)
                                    {
                                        Logger.Error("FFMPEG error: ABR mode not supported for AMR_NB audio codec.");
                                    }

                                    break;
                                }

                            case AudioEncoder.AMRWB:
                                {
                                    if (Logger != null)
                                    {
                                        Logger.Error("FFMPEG error: ABR mode not supported for AMR_WB audio codec.");
                                    }

                                    break;
                                }

                            case AudioEncoder.flac:
                                {
                                    if (Logger != null)
                                    {
                                        Logger.Error("FFMPEG error: ABR mode not supported for FLAC audio codec.");
                                    }

                                    break;
                                }

                            case AudioEncoder.mp2:
                                {
                                    if (Logger != null)
                                    {
                                        Logger.Error("FFMPEG error: ABR mode not supported for MP2 audio codec.");
                                    }

                                    break;
                                }

                            case AudioEncoder.LAME:
                                {
                                    if (Logger != null)
                                    {
                                        Logger.Error("FFMPEG error: ABR mode not supported for MP3 audio codec.");
                                    }

                                    break;
                                }

                            case AudioEncoder.opus:
                                {
                                    if (Logger != null)
                                    {
                                        Logger.Error("FFMPEG error: ABR mode not supported for OPUS audio codec.");
                                    }

                                    break;
                                }

                            case AudioEncoder.speex:
                                {
                                    if (Logger != null)
                                    {
                                        Logger.Error("FFMPEG error: ABR mode not supported for Speex audio codec.");
                                    }

                                    break;
                                }

                            case AudioEncoder.vorbis:
                                {
                                    if (Logger != null)
                                    {
                                        Logger.Error("FFMPEG error: ABR mode not supported for Vorbis audio codec.");
                                    }

                                    break;
                                }
                        }

                        break;
                    }

                case AudioMode.CBR:
                    {
                        // CBR bitrates are divided by 1000 and given a k suffix, but the threshold
                        // differs by group. It is above 10 for AAC, AC-3 and E-AC-3, and above 8
                        // for MP3, Opus, Speex and Vorbis. ALAC, AMR and MP2 need only above 0 and
                        // use the older -ab spelling. For example, 192,000 gives " -b:a 192k".
                        switch (rnd.Encoder)
                        {
                            case AudioEncoder.AAC:
                            case AudioEncoder.ac3:
                            case AudioEncoder.eac3:
                                {
                                    if (rnd.Bitrate > 10)
                                    {
                                        result += " -b:a " + rnd.Bitrate / 1000 + "k";
                                    }

                                    break;
                                }

                            case AudioEncoder.LAME:
                            case AudioEncoder.opus:
                            case AudioEncoder.speex:
                            case AudioEncoder.vorbis:
                                {
                                    if (rnd.Bitrate > 8)
                                    {
                                        result += " -b:a " + rnd.Bitrate / 1000 + "k";
                                    }

                                    break;
                                }

                            case AudioEncoder.ALAC:
                            case AudioEncoder.AMRNB:
                            case AudioEncoder.AMRWB:
                            case AudioEncoder.mp2:
                                {
                                    if (rnd.Bitrate > 0)
                                    {
                                        result += " -ab " + rnd.Bitrate / 1000 + "k";
                                    }

                                    break;
                                }

                            case AudioEncoder.flac:
                                {
                                    if (Logger != null)
                                    {
                                        Logger.Error("FFMPEG error: CBR mode not supported for FLAC audio codec.");
                                    }

                                    break;
                                }
                        }

                        break;
                    }

                // Lossless mode writes no option for any encoder. It logs for the lossy codecs
                // listed and for FLAC, and says nothing for PCM or ALAC.
                case AudioMode.Lossless:
                    {
                        switch (rnd.Encoder)
                        {
                            case AudioEncoder.AAC:
                                {
                                    if (Logger != null)
                                    {
                                        Logger.Error("FFMPEG error: Lossless mode not supported for AAC audio codec.");
                                    }

                                    break;
                                }

                            case AudioEncoder.ac3:
                            case AudioEncoder.eac3:
                                {
                                    if (Logger != null)
                                    {
                                        Logger.Error("FFMPEG error: Lossless mode not supported for AC3 audio codec.");
                                    }

                                    break;
                                }

                            // FLAC in Lossless mode only logs. Its compression level is set
                            // through Quality mode, so Lossless adds no FLAC option.
                            case AudioEncoder.flac:
                                {
                                    if (Logger != null)
                                    {
                                        Logger.Error("FFMPEG error: Lossless mode is used for FLAC, but masked as Quality mode.audio quality option is FLAC compression level option. Please use Quality mode.");
                                    }

                                    break;
                                }

                            case AudioEncoder.mp2:
                                {
                                    if (Logger != null)
                                    {
                                        Logger.Error("FFMPEG error: Lossless mode not supported for MP2 audio codec.");
                                    }

                                    break;
                                }

                            case AudioEncoder.LAME:
                                {
                                    if (Logger != null)
                                    {
                                        Logger.Error("FFMPEG error: Lossless mode not supported for MP3 audio codec.");
                                    }

                                    break;
                                }

                            case AudioEncoder.opus:
                                {
                                    if (Logger != null)
                                    {
                                        Logger.Error("FFMPEG error: Lossless mode not supported for OPUS audio codec.");
                                    }

                                    break;
                                }

                            case AudioEncoder.speex:
                                {
                                    if (Logger != null)
                                    {
                                        Logger.Error("FFMPEG error: Lossless mode not supported for Speex audio codec.");
                                    }

                                    break;
                                }

                            case AudioEncoder.vorbis:
                                {
                                    if (Logger != null)
                                    {
                                        Logger.Error("FFMPEG error: Lossless mode not supported for Vorbis audio codec.");
                                    }

                                    break;
                                }
                        }

                        break;
                    }
            }

            // When MP2 audio is paired with MPEG-2 video, -async 1 is appended after all other
            // audio options. Settings.Video is read only when the audio encoder is mp2, because &&
            // short-circuits.
            if (rnd.Encoder == AudioEncoder.mp2 && Settings.Video.Encoder == VideoEncoder.mpeg2video)
            {
                result += " -async 1";
            }

            return result;
        }

        /// <summary>
        /// Writes the output format and the quoted target for one muxer. An enum member named mp4
        /// with "out.mp4" gives ' -f mp4 "out.mp4"'. The format name is the lowercased member name,
        /// so member names must match ffmpeg format names. Smooth streaming is the one exception
        /// and becomes an ISMV target.
        /// </summary>
        protected string BuildMuxerParams(OutputMuxer muxer, string filename)
        {
            var result = string.Empty;
            // Embedded double quotes are backslash-escaped, so a quote in the name is passed as a
            // literal character inside the quoted argument: a"b becomes a\"b. A null filename
            // stays null, and string concatenation treats it as empty, giving "" as the target.
            var safeFileName = filename?.Replace("\"", "\\\"");
            if (muxer != OutputMuxer.smooth_streaming)
            {
                result += " -f " + muxer.ToString().ToLowerInvariant() + " \"" + safeFileName + "\"";
            }
            else
            {
                // The ISML and keyframe-fragment movflags are written before the -f ismv target
                // they configure.
                result += " -movflags isml+frag_keyframe";

                // The smooth streaming target is the given name with "/Streams(Encoder1)" appended
                // inside the quotes, e.g. "out.isml" becomes "out.isml/Streams(Encoder1)". The
                // converter's ISMV muxer, which takes the isml movflags, writes it.
                result += " -f ismv \"" + safeFileName + "/Streams(Encoder1)\"";
            }

            return result;
        }
    }
}
