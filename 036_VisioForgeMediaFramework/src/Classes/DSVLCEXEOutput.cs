/*
 * Runs an external player executable as an encoder and streamer that takes its input from a
 * DirectShow filter graph. Init adds network sink filters and a colour-conversion filter to the
 * graph, and the two connect methods attach upstream pins to them. Build chooses the process
 * arguments, either from the per-codec ffmpeg option builders or from a fixed or custom argument
 * string, and creates the process task through a wrapper. Start and Stop run and close that task.
 * Log lines from the wrapper and the task go through one handler, which logs at most 150 of them.
 * Clear and Dispose drop the process and release the filters.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using VisioForge.MediaFramework.VLCEXE;
using DirectShowLib;
using VisioForge.MediaFramework.Interfaces;
using VisioForge.Shared.Helpers;
using Serilog;
using VisioForge.Types;
using VisioForge.Types.FFMPEGEXE;

namespace VisioForge.MediaFramework.Classes
{
    /// <summary>
    /// Calls must come in order because each step fills fields the next one reads. Init creates the
    /// filters that ConnectVideoIn and ConnectAudioIn require. Build creates the wrapper and the
    /// task. Start and Stop act on that task. Clear, or Dispose through it, stops the task if there
    /// is one and releases every filter that was created.
    /// </summary>
    public class DSVLCEXEOutput : IDisposable
    {
        #region Private Fields

        /// <summary>
        /// This is the standard COM E_FAIL HRESULT. The connect methods start from it, so a path
        /// that never reaches a successful connect call returns a failure code and not zero.
        /// </summary>
        private const int E_FAIL = -2147467259;

        /// <summary>
        /// The constructor accepts null. The class's own logging calls test for null before use,
        /// with ?. or an explicit check.
        /// </summary>
        private global::Serilog.ILogger _logger;

        /// <summary>
        /// This is the number of log lines still allowed through videoConv_LogReceived. Build
        /// resets it to 150. When it reaches zero, the handler writes one limit notice and sets it
        /// to -1, and after that every line is dropped.
        /// </summary>
        private int _errorCount;

        /// <summary>
        /// Build replaces this on every call and subscribes its LogReceived to the shared log
        /// handler. Stop does not detach that subscription; Clear only drops the reference.
        /// </summary>
        private VLCEXEWrapper _vlcWrapper;

        /// <summary>
        /// Init creates this video sink filter when VideoAvailable is set. ConnectVideoIn returns
        /// -1 if the filter or its underlying DirectShow filter is missing.
        /// </summary>
        private DSBaseFilter _filterVideo;

        /// <summary>
        /// Init creates this audio sink filter when AudioAvailable is set. ConnectAudioIn looks for
        /// a free input pin on it.
        /// </summary>
        private DSBaseFilter _filterASink;

        /// <summary>
        /// ConnectVideoIn puts this conversion filter between the upstream video pin and the video
        /// sink. Init logs a failure to create it but does not count that failure in its result.
        /// </summary>
        private DSBaseFilter _filterVInitialRGB2YUV;

        /// <summary>
        /// This is the process task that CaptureDS returns in Build. Start and Stop call into it
        /// without a null check, so they need Build to have run first. Clear calls Stop only when
        /// this is not null.
        /// </summary>
        private VLCEXETask _vlcTask;

        /// <summary>
        /// This backs DebugMode. The log handler reads it for every message.
        /// </summary>
        private bool _debugMode;

        /// <summary>
        /// This is set only after Clear has finished inside Dispose without throwing. If Clear
        /// throws, a later Dispose tries again.
        /// </summary>
        private bool _disposed;

        #endregion Private Fields

        #region Public Properties

        // Events

        public event EventHandler<FFMPEGInfoEventArgs> OnFFMPEGInfo;

        /// <summary>
        /// When this is true, the log handler stops discarding two known repeated messages. Those
        /// messages are then logged and also use up the 150-line budget.
        /// </summary>
        public bool DebugMode
        {
            get
            {
                return _debugMode;
            }

            set
            {
                _debugMode = value;
            }
        }

        // Output options

        public string CustomAdditionalAudioArgs { get; set; } // Additional ffmpeg arguments for audio codec

        public string CustomAdditionalVideoArgs { get; set; } // Additional ffmpeg arguments for video codec

        public string CustomAdditionalCommonArgs { get; set; } // Additional ffmpeg arguments for video and audio codecs

        public string CustomAllFFMPEGArgs { get; set; } // Custom command line arguments

        public bool AudioAvailable { get; set; } // Audio encoder enabled

        /// <summary>
        /// The value is in kilobits per second and is written with a "k" suffix. Each codec has its
        /// own lower limit and omits the option at or below it. The limit is above 10 for aac, ac3
        /// and eac3, above 8 for mp3, opus, speex and vorbis, and above 0 for alac, amr_nb, amr_wb
        /// and mp2.
        /// </summary>
        public int AudioBitrate { get; set; } // Audio encoder bitrate (if supported)

        /// <summary>
        /// Only the codecs that call BuildAudioFormatParams read this, which are the PCM, ADPCM,
        /// ALAC, AMR, G.723.1, MP2 and WavPack cases. A value of zero or less leaves out -ac.
        /// </summary>
        public int AudioChannels { get; set; } // Audio encoder output audio channels

        /// <summary>
        /// This is read only through BuildAudioFormatParams, like AudioChannels. A value of zero or
        /// less leaves out -ar.
        /// </summary>
        public int AudioSampleRate { get; set; } // Audio encoder sample rate

        public bool VideoAvailable { get; set; } // Video encoder enabled

        /// <summary>
        /// The value is in kilobits per second. In CBR mode most codecs use it only when it is
        /// above 50, but MPEG-1 and MPEG-2 need it above 100 and write it as -b instead of -b:v.
        /// The x264 and x265 builders also read it in ABR and CBR modes.
        /// </summary>
        public int VideoBitrate { get; set; } // Video encoder bitrate (if supported)

        /// <summary>
        /// In the shown code only the DV case reads this. When width or height is zero or less, DV
        /// forces its standard frame size.
        /// </summary>
        public int VideoWidth { get; set; } // Output video width

        public int VideoHeight { get; set; } // Output video heigth

        /// <summary>
        /// The valid range depends on the codec, and a value outside it drops -q:v or -crf without
        /// any message. The range is 1 to 31 for Dirac, FLV1, H.263, MJPEG and MPEG-4, 0 to 10 for
        /// Theora, and 4 to 63 (used as CRF) for VP8 and VP9.
        /// </summary>
        public int VideoQuality { get; set; } // Output video quality

        /// <summary>
        /// A --dshow-size option is added only when both this and VideoInHeight are positive.
        /// </summary>
        public int VideoInWidth { get; set; } // Input video width of source

        public int VideoInHeight { get; set; } // Input video height of source

        public double VideoInFrameRate { get; set; } // Input video frame rate of source

        public string RtBufferSize { get; set; } // Input video buffer size of source

        public int VideoAspectRatioW { get; set; } // Video output aspect ratio (width part)

        public int VideoAspectRatioH { get; set; } // Video output aspect ratio (height part)

        /// <summary>
        /// The x264 and x265 builders use this only when it is above 50. It applies in ABR mode,
        /// and in Quality mode as a cap on CRF. It is not used when the mode is Undefined.
        /// </summary>
        public int VideoMaxRate { get; set; } // Video output maximum bitrate

        /// <summary>
        /// The x264 and x265 builders use this only in ABR mode and only when it is above 50.
        /// </summary>
        public int VideoMinRate { get; set; } // Video output minimum bitrate

        /// <summary>
        /// When this is positive, BuildVideoCodecParams adds it as -bufsize in kilobits after the
        /// codec options, for every encoder except None.
        /// </summary>
        public int VideoBufferSize { get; set; } // Video output encoder buffer size

        /// <summary>
        /// Only the MPEG-2 builder reads this, and only when it is positive.
        /// </summary>
        public int VideoBFrames { get; set; } // Video output B frames count (max)

        /// <summary>
        /// Only the MPEG-2 builder reads this. It becomes -g when positive.
        /// </summary>
        public int VideoGOPSize { get; set; } // Video output GOP size

        public bool VideoInterlace { get; set; } // Video output interlace enabling

        public int Threads { get; set; } // Number of encoding threads

        /// <summary>
        /// The DV case reads this. PAL and NTSC each add a frame rate and a target. Any other value
        /// logs an error and adds no DV options.
        /// </summary>
        public TVSystem VideoTVSystem { get; set; } // DV output only. TV system: PAL/NTSC.

        /// <summary>
        /// The Build loop reads this by the same index as OutputFiles, so it needs at least as many
        /// entries as OutputFiles. The muxer name is the enum name in lower case.
        /// </summary>
        public List<OutputMuxer> OutputMuxers { get; set; }

        public VideoEncoder VideoEncoder { get; set; }

        public AudioEncoder AudioEncoder { get; set; }

        public AudioMode AudioMode { get; set; }

        /// <summary>
        /// The meaning depends on the codec. It is a compression level from 0 to 12 for FLAC,
        /// -qscale:a from 0 to 9 for MP3, -q:a from 0 to 10 for Speex, and -q:a from -1 to 10 for
        /// Vorbis. A value outside the range is dropped without a message.
        /// </summary>
        public int AudioQuality { get; set; }

        /// <summary>
        /// Each file becomes one -f output together with the muxer at the same index.
        /// </summary>
        public List<string> OutputFiles { get; set; }

        /// <summary>
        /// When this is null or empty, Build replaces it with a default install path. Build then
        /// splits it into a directory and a file name for the wrapper.
        /// </summary>
        public string ExecutableFile { get; set; }

        /// <summary>
        /// Both the x264 and x265 builders use this, as the enum name in lower case. Undefined
        /// leaves out -profile:v.
        /// </summary>
        public H264Profile VideoH264Profile { get; set; }

        /// <summary>
        /// The enum value divided by 10 becomes the -level text. Undefined leaves the option out.
        /// </summary>
        public H264Level VideoH264Level { get; set; }

        public bool VideoH264QuickTimeCompatibility { get; set; }

        /// <summary>
        /// Only the x264 builder reads this. It appends -tune zerolatency last, whatever the rate
        /// mode.
        /// </summary>
        public bool VideoH264ZeroTolerance { get; set; }

        public X264Preset VideoH264Preset { get; set; }

        /// <summary>
        /// This text is used as the preset value only when VideoH264Preset is Custom, and the
        /// builder does not check it.
        /// </summary>
        public string VideoH264PresetCustom { get; set; }

        public X264Mode VideoH264Mode { get; set; }

        /// <summary>
        /// This is the CRF for x264 and x265 in Quality and Undefined modes. A value below 0 or
        /// above 63 is replaced, and the replacement is stored back on this property.
        /// </summary>
        public int VideoH264Quantizer { get; set; }

        public bool VideoH264WebFastStart { get; set; }

        public bool VideoLetterbox { get; set; }

        /// <summary>
        /// This chooses rate control for the generic codecs. The x264 and x265 builders ignore it
        /// and read VideoH264Mode instead.
        /// </summary>
        public VideoMode VideoMode { get; set; }
        #endregion Public Properties

        #region Constructors

        /// <summary>
        /// The constructor only stores the logger and sets defaults. Filters, the wrapper and the
        /// task are created later by Init and Build.
        /// </summary>
        public DSVLCEXEOutput(global::Serilog.ILogger logger)
        {
            _logger = logger;

            // Both lists start empty, so the muxer loop in Build writes nothing until callers add
            // matching file and muxer pairs.
            OutputFiles = new List<string>();

            RtBufferSize = "50M"; // Sensible default
            OutputMuxers = new List<OutputMuxer>(); // no muxer per default
        }

        #endregion Constructors

        #region Private Methods

        // builds parameters for MPEG-2 codec
        private string BuildMPEG2VideoParams()
        {
            // Fixed encoder options come first, then GOP and B-frame counts when they are
            // positive, and then rate control. Only CBR produces a rate option. For example,
            // VideoGOPSize 12 with VideoBitrate 4000 in CBR adds " -g 12 -b 4000k".
            string str = string.Empty;

            str += " -vcodec mpeg2video";
            str += " -pix_fmt yuv420p";
            str += " -me_method epzs";
            str += " -trellis 2";
            if (VideoGOPSize > 0) str += " -g " + VideoGOPSize.ToString();
            if (VideoBFrames > 0) str += " -bf " + VideoBFrames.ToString();

            // ABR, Quality and Lossless only log an error here, so the output has no rate option
            // and the encoder uses its own default.
            switch (VideoMode)
            {
                case VideoMode.CBR:
                    if (VideoBitrate > 100)
                        str += " -b " + VideoBitrate.ToString() + "k";
                    break;

                case VideoMode.ABR:
                    _logger?.Error("FFMPEG error: ABR mode not supported for MPEG-2 video codec.");
                    break;

                case VideoMode.Quality:
                    if (_logger != null)
                    {
                        _logger.Error("FFMPEG error: Quality mode not supported for MPEG-2 video codec.");
                    }
                    break;

                case VideoMode.Lossless:
                    if (_logger != null)
                    {
                        _logger.Error("FFMPEG error: Lossless mode not supported for MPEG-2 video codec.");
                    }
                    break;
            }

            return str;
        }

        // build parameters for H264 Intel QSV encoder
        private string BuildH264QSVParams()
        {
            // Only the encoder name is emitted. None of the preset, profile, level or rate
            // properties are applied to this encoder, although BuildVideoCodecParams still appends
            // -bufsize after it.
            string sOut = string.Empty;

            sOut += " -c:v h264_qsv";


            return sOut;
        }

        // build parameters for H264 codec
        private string BuildX264Params()
        {
            // Options are appended in this order: preset, profile, level, pixel format, faststart,
            // rate control, then tune. Each optional part is left out when its property is
            // Undefined, false or below its threshold.
            string sOut = string.Empty;

            sOut += " -c:v libx264";

            if (VideoH264Preset != X264Preset.Undefined)
            {
                // Any preset other than Custom is written as its enum name in lower case.
                if (VideoH264Preset == X264Preset.Custom)
                    sOut += " -preset " + VideoH264PresetCustom;
                else
                    sOut += " -preset " + VideoH264Preset.ToString().ToLowerInvariant();
            }

            if (VideoH264Profile != H264Profile.Undefined)
                sOut += " -profile:v " + VideoH264Profile.ToString().ToLowerInvariant();

            // The enum value divided by 10 is formatted with one decimal place and the invariant
            // culture, so the separator is always a dot. For example, a value of 31 gives " -level
            // 3.1".
            if (VideoH264Level != H264Level.Undefined)
                sOut += " -level " + ((float)VideoH264Level / 10).ToString("F1", CultureInfo.InvariantCulture);

            if (VideoH264QuickTimeCompatibility)
                sOut += " -pix_fmt yuv420p";

            if (VideoH264WebFastStart)
                sOut += " -movflags +faststart";

            switch (VideoH264Mode)
            {
                // Undefined and Quality share the CRF path, but the -maxrate cap is added only
                // when the mode is explicitly Quality.
                case X264Mode.Undefined:
                case X264Mode.Quality:
                    // Values from 0 to 63 pass through unchanged. For example, -5 or 70 becomes
                    // 23, is stored back on VideoH264Quantizer, and gives " -crf 23", so the next
                    // Build sees 23 as well.
                    if (VideoH264Quantizer < 0)
                    {
                        VideoH264Quantizer = 23;

                        _logger?.Error("FFMPEG: H264 quantizer can't be < 0, quantizer set to 23.");
                    }
                    else if (VideoH264Quantizer > 63)
                    {
                        VideoH264Quantizer = 23;

                        _logger?.Error("FFMPEG: H264 quantizer can't be > 51 for 8 bit and 63 for 10 bit, quantizer set to 23.");
                    }

                    sOut += " -crf " + VideoH264Quantizer;

                    if (VideoH264Mode == X264Mode.Quality && VideoMaxRate > 50)
                        sOut += " -maxrate " + VideoMaxRate.ToString() + "k";

                    break;

                // Each of the three rates is checked separately against 50, so any combination of
                // them can appear.
                case X264Mode.ABR:
                    if (VideoBitrate > 50)
                        sOut += " -b:v " + VideoBitrate.ToString() + "k";

                    if (VideoMinRate > 50)
                        sOut += " -minrate " + VideoMinRate.ToString() + "k";

                    if (VideoMaxRate > 50)
                        sOut += " -maxrate " + VideoMaxRate.ToString() + "k";

                    break;

                // All three options get the same value. For example, VideoBitrate 2000 gives "
                // -b:v 2000k -minrate 2000k -maxrate 2000k", and a value of 50 or less adds no
                // rate options.
                case X264Mode.CBR:
                    if (VideoBitrate > 50)
                    {
                        sOut += " -b:v " + VideoBitrate.ToString() + "k";
                        sOut += " -minrate " + VideoBitrate.ToString() + "k";
                        sOut += " -maxrate " + VideoBitrate.ToString() + "k";
                    }

                    break;

                // Quantizer 0 is fixed here, and VideoH264Quantizer and every bitrate property are
                // ignored.
                case X264Mode.Lossless:
                    sOut += " -qp 0";
                    break;
            }

            // This is appended after the rate-control options, whatever the mode.
            if (VideoH264ZeroTolerance)
                sOut += " -tune zerolatency";

            return sOut;
        }

        // build parameters for HEVC codec
        private string BuildHEVCParamsX265()
        {
            // This follows the x264 builder with a few differences. The pixel format is always
            // yuv420p, an out-of-range quantizer resets to 28, and CRF goes through -x265-params.
            // The QuickTime, faststart and zero-latency switches are not read.
            string sOut = string.Empty;

            sOut += " -pix_fmt yuv420p";
            sOut += " -c:v libx265";

            if (VideoH264Preset != X264Preset.Undefined)
            {
                if (VideoH264Preset == X264Preset.Custom)
                    sOut += " -preset " + VideoH264PresetCustom;
                else
                    sOut += " -preset " + VideoH264Preset.ToString().ToLowerInvariant();
            }

            if (VideoH264Profile != H264Profile.Undefined)
                sOut += " -profile:v " + VideoH264Profile.ToString().ToLowerInvariant();

            if (VideoH264Level != H264Level.Undefined)
                sOut += " -level " + ((float)VideoH264Level / 10).ToString("F1", CultureInfo.InvariantCulture);

            switch (VideoH264Mode)
            {
                case X264Mode.Undefined:
                case X264Mode.Quality:
                    if (VideoH264Quantizer < 0)
                    {
                        VideoH264Quantizer = 28;

                        _logger?.Error("FFMPEG: HEVC quantizer can't be < 0, quantizer set to 28.");
                    }
                    else if (VideoH264Quantizer > 63)
                    {
                        // For example, a quantizer of 64 is stored back as 28 and produces "
                        // -x265-params crf=28".
                        VideoH264Quantizer = 28;

                        _logger?.Error("FFMPEG: HEVC quantizer can't be > 51 for 8 bit and 63 for 10 bit, quantizer set to 28.");
                    }

                    // crf is passed through -x265-params. The maxrate below is a separate
                    // -maxrate option.
                    sOut += " -x265-params crf=" + VideoH264Quantizer;

                    if (VideoH264Mode == X264Mode.Quality && VideoMaxRate > 50)
                        sOut += " -maxrate " + VideoMaxRate.ToString() + "k";

                    break;

                case X264Mode.ABR:
                    if (VideoBitrate > 50)
                        sOut += " -b:v " + VideoBitrate.ToString() + "k";

                    if (VideoMinRate > 50)
                        sOut += " -minrate " + VideoMinRate.ToString() + "k";

                    if (VideoMaxRate > 50)
                        sOut += " -maxrate " + VideoMaxRate.ToString() + "k";

                    break;

                case X264Mode.CBR:
                    if (VideoBitrate > 50)
                    {
                        sOut += " -b:v " + VideoBitrate.ToString() + "k";
                        sOut += " -minrate " + VideoBitrate.ToString() + "k";
                        sOut += " -maxrate " + VideoBitrate.ToString() + "k";
                    }

                    break;

                case X264Mode.Lossless:
                    sOut += " -qp 0";
                    break;
            }

            return sOut;
        }

        // build parameters for H264 Intel QSV HEVC encoder
        private string BuildHEVCParamsQSV()
        {
            // Only the encoder name is emitted, and no preset, level or rate properties are
            // applied.
            string sOut = string.Empty;

            sOut += " -c:v hevc_qsv";

            return sOut;
        }

        string BuildMuxerParams(OutputMuxer muxer, string filename)
        {
            string sOut = string.Empty;

            // Only ISMV gets the fragmenting movflags and the stream suffix on the target path.
            if (muxer == OutputMuxer.ISMV)
            {
                sOut += " -movflags isml+frag_keyframe";
                sOut += " -f " + muxer.ToString().ToLowerInvariant() + " \"" + filename + "/Streams(Encoder1)\"";
            }
            else
                sOut += " -f " + muxer.ToString().ToLowerInvariant() + " \"" + filename + "\"";

            return sOut;
        }

        /// <summary>
        /// This emits the codec option for VideoEncoder and then, if VideoBufferSize is positive,
        /// -bufsize. The x264, x265, QSV and MPEG-2 cases are handled by the helper builders above.
        /// Unsupported modes and outdated encoders only log an error, so the result can hold just
        /// the buffer size.
        /// </summary>
        private string BuildVideoCodecParams()
        {
            var str = string.Empty;

            // None returns before the buffer-size step, so it is the only case that yields an
            // empty string.
            if (VideoEncoder == VideoEncoder.None)
                return str;

            switch (VideoEncoder)
            {
                case VideoEncoder.apng:
                    str += " -vcodec apng";
                    break;
                case VideoEncoder.avrp:
                // avrp and avui share this case, so avrp produces the avui encoder option.
                case VideoEncoder.avui:
                    str += " -vcodec avui";
                    break;
                case VideoEncoder.ayuv:
                    str += " -c:v ayuv";
                    break;
                case VideoEncoder.cavs:
                    str += " -vcodec cavs";
                    break;
                case VideoEncoder.libdirac:
                    str += " -vcodec libdirac";

                    // Dirac accepts CBR (bitrate above 50) or Quality (1 to 31). ABR and Lossless
                    // only log an error.
                    switch (VideoMode)
                    {
                        case VideoMode.CBR:
                            if (VideoBitrate > 50)
                                str += " -b:v " + VideoBitrate.ToString() + "k";
                            break;
                        case VideoMode.ABR:
                            _logger?.Error("FFMPEG error: ABR mode not supported for Dirac video codec.");
                            break;
                        case VideoMode.Quality:
                            if (VideoQuality > 0 && VideoQuality <= 31)
                                str += " -q:v " + VideoQuality.ToString();
                            break;
                        case VideoMode.Lossless:
                            _logger?.Error("FFMPEG error: Lossless mode not supported for Dirac video codec.");
                            break;
                    }

                    break;
                case VideoEncoder.dvvideo:
                    str += " -c:v dvvideo";

                    // For example, PAL with VideoWidth 0 gives " -c:v dvvideo -s 720x576 -r 25
                    // -target pal-dv".
                    switch (VideoTVSystem) // DV output only
                    {
                        case TVSystem.PAL:
                            // The default size is added only when a dimension is unset. When both
                            // are positive, this case emits no -s option.
                            if (VideoWidth <= 0 || VideoHeight <= 0)
                            {
                                str += " -s 720x576";
                            }

                            str += " -r 25";

                            str += " -target pal-dv";
                            break;
                        case TVSystem.NTSC:
                            if (VideoWidth <= 0 || VideoHeight <= 0)
                            {
                                str += " -s 720x480";
                            }

                            str += " -r 29.97";

                            str += " -target ntsc-dv";

                            break;
                        default:
                            _logger?.Error("FFMPEG error: Incorrect TV system specified for DV.");
                            break;
                    }

                    break;
                case VideoEncoder.ffvhuff:
                    str += " -vcodec ffvhuff";
                    break;
                case VideoEncoder.flashsv:
                    str += " -vcodec flashsv";
                    break;
                case VideoEncoder.flashsv2:
                    str += " -vcodec flashsv2";
                    break;
                case VideoEncoder.flv1:
                    str += " -c:v flv1";

                    switch (VideoMode)
                    {
                        case VideoMode.CBR:
                            if (VideoBitrate > 50)
                                str += " -b:v " + VideoBitrate.ToString() + "k";
                            break;
                        case VideoMode.ABR:
                            _logger?.Error("FFMPEG error: ABR mode not supported for FLV1 video codec.");
                            break;
                        case VideoMode.Quality:
                            if (VideoQuality > 0 && VideoQuality <= 31)
                                str += " -q:v " + VideoQuality.ToString();
                            break;
                        case VideoMode.Lossless:
                            _logger?.Error("FFMPEG error: Lossless mode not supported for FLV1 video codec.");
                            break;
                    }

                    break;
                case VideoEncoder.gif:
                    // The pixel format is forced to rgb24 ahead of the encoder option.
                    str += " -pix_fmt rgb24 -vcodec gif";
                    break;
                case VideoEncoder.h263:
                    str += " -vcodec h263";

                    switch (VideoMode)
                    {
                        case VideoMode.CBR:
                            if (VideoBitrate > 50)
                                str += " -b:v " + VideoBitrate.ToString() + "k";
                            break;
                        case VideoMode.ABR:
                            _logger?.Error("FFMPEG error: ABR mode not supported for H263 video codec.");
                            break;
                        case VideoMode.Quality:
                            if (VideoQuality > 0 && VideoQuality <= 31)
                                str += " -q:v " + VideoQuality.ToString();
                            break;
                        case VideoMode.Lossless:
                            _logger?.Error("FFMPEG error: Lossless mode not supported for H263 video codec.");
                            break;
                    }

                    break;
                case VideoEncoder.libx264:
                    str += BuildX264Params();
                    break;
                case VideoEncoder.h264_qsv:
                    str += BuildH264QSVParams();
                    break;
                case VideoEncoder.libx265:
                    str += BuildHEVCParamsX265();
                    break;
                case VideoEncoder.hevc_qsv:
                    str += BuildHEVCParamsQSV();
                    break;
                case VideoEncoder.huffyuv:
                    str += " -vcodec huffyuv";
                    break;
                case VideoEncoder.jpeg2000:
                    str += " -pix_fmt yuv420p -vcodec libopenjpeg";
                    break;
                case VideoEncoder.jpegls:
                    str += " -vcodec jpegls";
                    break;
                case VideoEncoder.ljpeg:
                    str += " -vcodec ljpeg";
                    break;
                case VideoEncoder.mjpeg:
                    // The pixel format is fixed to yuvj422p. Only Quality mode adds a rate option;
                    // the other modes log an error.
                    str += " -vcodec mjpeg -pix_fmt yuvj422p";

                    switch (VideoMode)
                    {
                        case VideoMode.CBR:
                            _logger?.Error("FFMPEG error: CBR mode not supported for MJPEG video codec.");
                            break;
                        case VideoMode.ABR:
                            _logger?.Error("FFMPEG error: ABR mode not supported for MJPEG video codec.");
                            break;
                        case VideoMode.Quality:
                            if (VideoQuality > 0 && VideoQuality <= 31)
                                str += " -q:v " + VideoQuality.ToString();
                            break;
                        case VideoMode.Lossless:
                            _logger?.Error("FFMPEG error: Lossless mode not supported for MJPEG video codec.");
                            break;
                    }

                    break;
                case VideoEncoder.mpeg1video:
                    str += " -vcodec mpeg1video";
                    str += " -pix_fmt yuv420p";

                    // This uses the same rules as the MPEG-2 builder: CBR needs a bitrate above
                    // 100 and is written as -b, and every other mode only logs.
                    switch (VideoMode)
                    {
                        case VideoMode.CBR:
                            if (VideoBitrate > 100)
                                str += " -b " + VideoBitrate.ToString() + "k";
                            break;
                        case VideoMode.ABR:
                            _logger?.Error("FFMPEG error: ABR mode not supported for MPEG-1 video codec.");
                            break;
                        case VideoMode.Quality:
                            _logger?.Error("FFMPEG error: Quality mode not supported for MPEG-1 video codec.");
                            break;
                        case VideoMode.Lossless:
                            _logger?.Error("FFMPEG error: Lossless mode not supported for MPEG-1 video codec.");
                            break;
                    }

                    break;
                case VideoEncoder.mpeg2video:
                    str += BuildMPEG2VideoParams();
                    break;
                case VideoEncoder.mpeg4:
                    str += " -c:v mpeg4";

                    switch (VideoMode)
                    {
                        case VideoMode.CBR:
                            if (VideoBitrate > 50)
                                str += " -b:v " + VideoBitrate.ToString() + "k";
                            break;
                        case VideoMode.ABR:
                            _logger?.Error("FFMPEG error: ABR mode not supported for MPEG-4 video codec.");
                            break;
                        case VideoMode.Quality:
                            if (VideoQuality > 0 && VideoQuality <= 31)
                                str += " -q:v " + VideoQuality.ToString();
                            break;
                        case VideoMode.Lossless:
                            _logger?.Error("FFMPEG error: Lossless mode not supported for MPEG-4 video codec.");
                            break;
                    }

                    break;
                case VideoEncoder.png:
                    str += " -vcodec png";
                    break;
                case VideoEncoder.prores:
                    str += " -vcodec prores";
                    break;
                case VideoEncoder.rawvideo:
                    str += " -vcodec rawvideo";
                    break;
                case VideoEncoder.libtheora:
                    str += " -c:v libtheora";

                    // Theora accepts only Quality mode, with a range from 0 to 10. CBR and ABR
                    // both log the ABR message.
                    switch (VideoMode)
                    {
                        case VideoMode.CBR:
                            _logger?.Error("FFMPEG error: ABR mode not supported for Theora video codec.");
                            break;
                        case VideoMode.ABR:
                            _logger?.Error("FFMPEG error: ABR mode not supported for Theora video codec.");
                            break;
                        case VideoMode.Quality:
                            if (VideoQuality >= 0 && VideoQuality <= 10)
                                str += " -q:v " + VideoQuality.ToString();
                            break;
                        case VideoMode.Lossless:
                            _logger?.Error("FFMPEG error: Lossless mode not supported for Theora video codec.");
                            break;
                    }

                    break;
                case VideoEncoder.v210:
                    str += " -c:v v210";
                    break;
                case VideoEncoder.v308:
                    str += " -c:v v308";
                    break;
                case VideoEncoder.v408:
                    str += " -c:v v408";
                    break;
                case VideoEncoder.v410:
                    str += " -c:v v410";
                    break;
                case VideoEncoder.libvpx:
                    str += " -c:v libvpx";

                    // Quality mode passes VideoQuality as -crf when it is between 4 and 63. CBR
                    // needs a bitrate above 50.
                    switch (VideoMode)
                    {
                        case VideoMode.CBR:
                            if (VideoBitrate > 50)
                                str += " -b:v " + VideoBitrate.ToString() + "k";
                            break;
                        case VideoMode.ABR:
                            _logger?.Error("FFMPEG error: ABR mode not supported for MPEG-4 video codec.");
                            break;
                        case VideoMode.Quality:
                            if (VideoQuality >= 4 && VideoQuality <= 63)
                                str += " -crf " + VideoQuality.ToString();
                            break;
                        case VideoMode.Lossless:
                            _logger?.Error("FFMPEG error: Lossless mode not supported for MPEG-4 video codec.");
                            break;
                    }

                    break;
                case VideoEncoder.libvpx_vp9:
                    str += " -c:v libvpx-vp9";

                    // This uses the same rules as the VP8 case above.
                    switch (VideoMode)
                    {
                        case VideoMode.CBR:
                            if (VideoBitrate > 50)
                                str += " -b:v " + VideoBitrate.ToString() + "k";
                            break;
                        case VideoMode.ABR:
                            _logger?.Error("FFMPEG error: ABR mode not supported for MPEG-4 video codec.");
                            break;
                        case VideoMode.Quality:
                            if (VideoQuality >= 4 && VideoQuality <= 63)
                                str += " -crf " + VideoQuality.ToString();
                            break;
                        case VideoMode.Lossless:
                            _logger?.Error("FFMPEG error: Lossless mode not supported for MPEG-4 video codec.");
                            break;
                    }

                    break;
                case VideoEncoder.webp:
                    str += " -vcodec webp";
                    break;
                case VideoEncoder.y41p:
                    str += " -c:v y41p";
                    break;
                case VideoEncoder.yuv4:
                    str += " -c:v yuv4";
                    break;
                // OUTDATED SETTINGS
                case VideoEncoder.cinepak:
                // These encoders only log an error and emit no codec option, but VideoBufferSize
                // is still appended after the switch.
                case VideoEncoder.h261:
                case VideoEncoder.h263p:
                case VideoEncoder.msmpeg4v2:
                case VideoEncoder.msmpeg4v3:
                case VideoEncoder.msvideo1:
                case VideoEncoder.rv10:
                case VideoEncoder.rv20:
                    if (_logger != null)
                    {
                        _logger.Error("FFMPEG error: Not implemented, because outdated. Please contact support if this format required.");
                    }
                    break;
                // Any encoder without a case here logs an error and adds no codec option.
                default:
                    _logger?.Error("FFMPEG error: Unsupported video format.");
                    break;
            }

            // For example, VideoBufferSize 1835 adds " -bufsize 1835k".
            if (VideoBufferSize > 0)
            {
                str += " -bufsize " + VideoBufferSize.ToString() + "k";
            }

            return str;
        }

        // Builds audio channels and sample rate parameters
        private string BuildAudioFormatParams()
        {
            // Each option is added only when its value is positive. For example, AudioChannels 2
            // and AudioSampleRate 48000 give " -ac 2 -ar 48000", and 0 and 0 give an empty string.
            string sOut = string.Empty;

            if (AudioChannels > 0)
                sOut += " -ac " + AudioChannels.ToString();

            if (AudioSampleRate > 0)
                sOut += " -ar " + AudioSampleRate.ToString();

            return sOut;
        }

        // Builds audio codec parameters
        private string BuildAudioCodecParams()
        {
            // This emits the option for AudioEncoder and then its rate or quality options. Only
            // the uncompressed and ADPCM-style cases, plus ALAC, AMR, MP2 and WavPack, call
            // BuildAudioFormatParams, so the others never read AudioChannels or AudioSampleRate.
            string sOut = string.Empty;

            switch (AudioEncoder)
            {
                // None returns an empty string. Build still calls this method whenever
                // AudioAvailable is set.
                case AudioEncoder.None:
                    break;
                case AudioEncoder.aac:
                    sOut += " -c:a aac";

                    switch (AudioMode)
                    {
                        // AAC accepts only CBR, and only with a bitrate above 10. Every other mode
                        // logs an error and adds nothing.
                        case AudioMode.CBR:
                            if (AudioBitrate > 10)
                                sOut += " -b:a " + AudioBitrate.ToString() + "k";

                            break;
                        case AudioMode.ABR:
                            _logger?.Error("FFMPEG error: ABR mode not supported for AAC audio codec.");

                            break;
                        case AudioMode.Quality:
                            _logger?.Error("FFMPEG error: Quality mode not supported for AAC audio codec.");

                            break;
                        case AudioMode.Lossless:
                            _logger?.Error("FFMPEG error: Lossless mode not supported for AAC audio codec.");

                            break;
                    }

                    break;
                case AudioEncoder.ac3:

                    sOut += " -c:a ac3 ";

                    switch (AudioMode)
                    {
                        case AudioMode.CBR:
                            if (AudioBitrate > 10)
                                sOut += " -b:a " + AudioBitrate.ToString() + "k";

                            break;
                        case AudioMode.ABR:
                            _logger?.Error("FFMPEG error: ABR mode not supported for AC3 audio codec.");

                            break;
                        case AudioMode.Quality:
                            _logger?.Error("FFMPEG error: Quality mode not supported for AC3 audio codec.");

                            break;
                        case AudioMode.Lossless:
                            _logger?.Error("FFMPEG error: Lossless mode not supported for AC3 audio codec.");

                            break;
                    }

                    break;
                case AudioEncoder.adpcm_g722:
                    sOut += " -acodec adpcm_g722";
                    sOut += BuildAudioFormatParams();
                    break;
                case AudioEncoder.adpcm_g726:
                    sOut += " -acodec adpcm_g726";
                    sOut += BuildAudioFormatParams();
                    break;
                case AudioEncoder.adpcm_ms:
                    sOut += " -acodec adpcm_ms";
                    sOut += BuildAudioFormatParams();
                    break;
                case AudioEncoder.alac:
                    sOut += " -acodec alac";
                    sOut += BuildAudioFormatParams();

                    // This switch has no Lossless case, so Lossless adds nothing and logs nothing.
                    // CBR writes the bitrate with -ab when it is positive.
                    switch (AudioMode)
                    {
                        case AudioMode.ABR:
                            _logger?.Error("FFMPEG error: ABR mode not supported for ALAC audio codec.");

                            break;
                        case AudioMode.CBR:
                            if (AudioBitrate > 0)
                                sOut += " -ab " + AudioBitrate.ToString() + "k";

                            break;
                        case AudioMode.Quality:
                            _logger?.Error("FFMPEG error: Quality mode not supported for ALAC audio codec.");

                            break;
                    }

                    break;
                case AudioEncoder.amr_nb:
                    sOut += " -acodec amr_nb";
                    sOut += BuildAudioFormatParams();

                    // AMR-NB handles modes the same way as ALAC. Lossless is silently ignored, and
                    // CBR writes -ab for any positive bitrate.
                    switch (AudioMode)
                    {
                        case AudioMode.CBR:
                            if (AudioBitrate > 0)
                                sOut += " -ab " + AudioBitrate.ToString() + "k";

                            break;
                        case AudioMode.ABR:
                            _logger?.Error("FFMPEG error: ABR mode not supported for AMR_NB audio codec.");

                            break;
                        case AudioMode.Quality:
                            _logger?.Error("FFMPEG error: Quality mode not supported for AMR_NB audio codec.");

                            break;
                    }

                    break;
                case AudioEncoder.amr_wb:
                    sOut += " -acodec amr_wb";
                    sOut += BuildAudioFormatParams();

                    switch (AudioMode)
                    {
                        case AudioMode.CBR:
                            if (AudioBitrate > 0)
                                sOut += " -ab " + AudioBitrate.ToString() + "k";

                            break;
                        case AudioMode.ABR:
                            _logger?.Error("FFMPEG error: ABR mode not supported for AMR_WB audio codec.");

                            break;
                        case AudioMode.Quality:
                            _logger?.Error("FFMPEG error: Quality mode not supported for AMR_WB audio codec.");

                            break;
                    }

                    break;
                case AudioEncoder.eac3:
                    sOut += " -c:a eac3 ";

                    switch (AudioMode)
                    {
                        case AudioMode.CBR:
                            if (AudioBitrate > 10)
                                sOut += " -b:a " + AudioBitrate.ToString() + "k";

                            break;
                        case AudioMode.ABR:
                            _logger?.Error("FFMPEG error: ABR mode not supported for AC3 audio codec.");

                            break;
                        case AudioMode.Quality:
                            _logger?.Error("FFMPEG error: Quality mode not supported for AC3 audio codec.");

                            break;
                        case AudioMode.Lossless:
                            _logger?.Error("FFMPEG error: Lossless mode not supported for AC3 audio codec.");

                            break;
                    }

                    break;
                case AudioEncoder.flac:
                    sOut += " -codec:a flac";

                    // FLAC reads only Quality mode, as the compression level. ABR and CBR log an
                    // error.
                    switch (AudioMode)
                    {
                        case AudioMode.ABR:
                            _logger?.Error("FFMPEG error: ABR mode not supported for FLAC audio codec.");

                            break;
                        case AudioMode.CBR:
                            _logger?.Error("FFMPEG error: CBR mode not supported for FLAC audio codec.");

                            break;
                        case AudioMode.Quality:
                            // compression level
                            if (AudioQuality >= 0 && AudioQuality <= 12)
                                sOut += " -compression_level " + AudioQuality.ToString();

                            break;
                        case AudioMode.Lossless:
                            // Lossless logs a notice telling the caller to use Quality mode
                            // instead, and adds no compression level.
                            _logger?.Error("FFMPEG error: Lossless mode is used for FLAC, but masked as Quality mode." +
                                "audio quality option is FLAC compression level option. Please use Quality mode.");

                            break;
                    }

                    break;
                case AudioEncoder.g723_1:
                    sOut += " -acodec g723_1";
                    sOut += BuildAudioFormatParams();
                    break;
                case AudioEncoder.mp2:
                    sOut += " -acodec mp2";
                    sOut += BuildAudioFormatParams();

                    switch (AudioMode)
                    {
                        case AudioMode.CBR:
                            if (AudioBitrate > 0)
                                sOut += " -ab " + AudioBitrate.ToString() + "k";

                            break;
                        case AudioMode.ABR:
                            _logger?.Error("FFMPEG error: ABR mode not supported for MP2 audio codec.");

                            break;
                        case AudioMode.Quality:
                            _logger?.Error("FFMPEG error: Quality mode not supported for MP2 audio codec.");

                            break;
                        case AudioMode.Lossless:
                            _logger?.Error("FFMPEG error: Lossless mode not supported for MP2 audio codec.");

                            break;
                    }

                    // This checks VideoEncoder even when video output is disabled, so MP2 audio
                    // gets -async 1 whenever the video encoder is set to MPEG-2.
                    if (VideoEncoder == VideoEncoder.mpeg2video)
                        sOut += " -async 1";

                    break;
                case AudioEncoder.mp3:
                    sOut += " -codec:a libmp3lame";

                    switch (AudioMode)
                    {
                        case AudioMode.CBR:
                            if (AudioBitrate > 8)
                                sOut += " -b:a " + AudioBitrate.ToString() + "k";

                            break;
                        case AudioMode.ABR:
                            _logger?.Error("FFMPEG error: ABR mode not supported for MP3 audio codec.");

                            break;
                        case AudioMode.Quality:
                            // In Quality mode, values from 0 to 9 become -qscale:a. The mode
                            // switch never writes -ac or -ar for MP3.
                            if (AudioQuality >= 0 && AudioQuality <= 9)
                                sOut += " -qscale:a " + AudioQuality.ToString();

                            break;
                        case AudioMode.Lossless:
                            _logger?.Error("FFMPEG error: Lossless mode not supported for MP3 audio codec.");

                            break;
                    }

                    break;
                case AudioEncoder.opus:
                    sOut += " -codec:a libopus";

                    switch (AudioMode)
                    {
                        case AudioMode.CBR:
                            if (AudioBitrate > 8)
                                sOut += " -b:a " + AudioBitrate.ToString() + "k";

                            break;
                        case AudioMode.ABR:
                            _logger?.Error("FFMPEG error: ABR mode not supported for OPUS audio codec.");

                            break;
                        case AudioMode.Quality:
                            _logger?.Error("FFMPEG error: Quality mode not supported for OPUS audio codec.");

                            break;
                        case AudioMode.Lossless:
                            _logger?.Error("FFMPEG error: Lossless mode not supported for OPUS audio codec.");

                            break;
                    }

                    // Variable bitrate is turned on after the mode switch, even when CBR has just
                    // added -b:a.
                    sOut += " -vbr on";

                    break;
                case AudioEncoder.pcm_alaw:
                    sOut += " -acodec pcm_alaw";
                    sOut += BuildAudioFormatParams();
                    break;
                case AudioEncoder.pcm_f32be:
                    sOut += " -acodec pcm_f32be";
                    sOut += BuildAudioFormatParams();
                    break;
                case AudioEncoder.pcm_f32le:
                    sOut += " -acodec pcm_f32le";
                    sOut += BuildAudioFormatParams();
                    break;
                case AudioEncoder.pcm_f64be:
                    sOut += " -acodec pcm_f64be";
                    sOut += BuildAudioFormatParams();
                    break;
                case AudioEncoder.pcm_f64le:
                    sOut += " -acodec pcm_f64le";
                    sOut += BuildAudioFormatParams();
                    break;
                case AudioEncoder.pcm_mulaw:
                    sOut += " -acodec pcm_mulaw";
                    sOut += BuildAudioFormatParams();
                    break;
                case AudioEncoder.pcm_s16be:
                    sOut += " -acodec pcm_s16be";
                    sOut += BuildAudioFormatParams();
                    break;
                case AudioEncoder.pcm_s16be_planar:
                    sOut += " -acodec pcm_s16be_planar";
                    sOut += BuildAudioFormatParams();
                    break;
                case AudioEncoder.pcm_s16le_planar:
                    sOut += " -acodec pcm_s16le_planar";
                    sOut += BuildAudioFormatParams();
                    break;
                case AudioEncoder.pcm_s16le:
                    sOut += " -acodec pcm_s16le";
                    sOut += BuildAudioFormatParams();
                    break;
                case AudioEncoder.pcm_s24be:
                    sOut += " -acodec pcm_s24be";
                    sOut += BuildAudioFormatParams();
                    break;
                case AudioEncoder.pcm_s24daud:
                    sOut += " -acodec pcm_s24daud";
                    sOut += BuildAudioFormatParams();
                    break;
                case AudioEncoder.pcm_s24le:
                    sOut += " -acodec pcm_s24le";
                    sOut += BuildAudioFormatParams();
                    break;
                case AudioEncoder.pcm_s24le_planar:
                    sOut += " -acodec pcm_s24le_planar";
                    sOut += BuildAudioFormatParams();
                    break;
                case AudioEncoder.pcm_s32be:
                    sOut += " -acodec pcm_s32be";
                    sOut += BuildAudioFormatParams();
                    break;
                case AudioEncoder.pcm_s32le:
                    sOut += " -acodec pcm_s32le";
                    sOut += BuildAudioFormatParams();
                    break;
                case AudioEncoder.pcm_s32le_planar:
                    sOut += " -acodec pcm_s32le_planar";
                    sOut += BuildAudioFormatParams();
                    break;
                case AudioEncoder.pcm_s8:
                    sOut += " -acodec pcm_s8";
                    sOut += BuildAudioFormatParams();
                    break;
                case AudioEncoder.pcm_s8_planar:
                    sOut += " -acodec pcm_s8_planar";
                    sOut += BuildAudioFormatParams();
                    break;
                case AudioEncoder.pcm_u16be:
                    sOut += " -acodec pcm_u16be";
                    sOut += BuildAudioFormatParams();
                    break;
                case AudioEncoder.pcm_u16le:
                    sOut += " -acodec pcm_u16le";
                    sOut += BuildAudioFormatParams();
                    break;
                case AudioEncoder.pcm_u24be:
                    sOut += " -acodec pcm_u24be";
                    sOut += BuildAudioFormatParams();
                    break;
                case AudioEncoder.pcm_u24le:
                    sOut += " -acodec pcm_u24le";
                    sOut += BuildAudioFormatParams();
                    break;
                case AudioEncoder.pcm_u32be:
                    sOut += " -acodec pcm_u32be";
                    sOut += BuildAudioFormatParams();
                    break;
                case AudioEncoder.pcm_u32le:
                    sOut += " -acodec pcm_u32le";
                    sOut += BuildAudioFormatParams();
                    break;
                case AudioEncoder.pcm_u8:
                    sOut += " -acodec pcm_u8";
                    sOut += BuildAudioFormatParams();
                    break;
                case AudioEncoder.speex:
                    sOut += " -c:a libspeex";

                    switch (AudioMode)
                    {
                        case AudioMode.CBR:
                            if (AudioBitrate > 8)
                                sOut += " -b:a " + AudioBitrate.ToString() + "k";

                            break;
                        case AudioMode.ABR:
                            _logger?.Error("FFMPEG error: ABR mode not supported for Speex audio codec.");

                            break;
                        case AudioMode.Quality:
                            // Speex Quality uses the range 0 to 10. The option text begins with
                            // two spaces, which still splits into the same arguments.
                            if (AudioQuality >= 0 && AudioQuality <= 10)
                                sOut += "  -q:a " + AudioQuality.ToString();

                            break;
                        case AudioMode.Lossless:
                            _logger?.Error("FFMPEG error: Lossless mode not supported for Speex audio codec.");

                            break;
                    }

                    break;
                case AudioEncoder.vorbis:
                    sOut += " -c:a libvorbis";

                    switch (AudioMode)
                    {
                        case AudioMode.CBR:
                            if (AudioBitrate > 8)
                                sOut += " -b:a " + AudioBitrate.ToString() + "k";

                            break;
                        case AudioMode.ABR:
                            _logger?.Error("FFMPEG error: ABR mode not supported for Vorbis audio codec.");

                            break;
                        case AudioMode.Quality:
                            // Vorbis Quality also accepts -1, so the range is from -1 to 10.
                            if (AudioQuality >= -1 && AudioQuality <= 10)
                                sOut += "  -q:a " + AudioQuality.ToString();

                            break;
                        case AudioMode.Lossless:
                            _logger?.Error("FFMPEG error: Lossless mode not supported for Vorbis audio codec.");

                            break;
                    }

                    break;
                case AudioEncoder.wavpack:
                    sOut += " -c:a wavpack";
                    sOut += BuildAudioFormatParams();

                    break;
                // Any AudioEncoder value without a case above throws, and Build does not catch the
                // exception.
                default:
                    throw new ArgumentOutOfRangeException();
            }

            return sOut;
        }

        #endregion Private Methods

        #region Public Methods

        /// <summary>
        /// The steps are: set defaults, create the wrapper, add the DirectShow input arguments, add
        /// either the generated codec and muxer arguments or CustomAllFFMPEGArgs, report the
        /// command line, and then create the task. Calling Build again replaces the wrapper and
        /// task fields without stopping the earlier task.
        /// </summary>
        public void Build(IFilterGraph2 filterGraph)
        {
            string sArgsVLC;

            // The default is used only when the property is null or empty, and it is stored back,
            // so later calls keep it.
            if (string.IsNullOrEmpty(ExecutableFile))
                ExecutableFile = "c:\\Program Files (x86)\\VideoLAN\\VLC\\vlc.exe";

            // Each Build gives the log handler a fresh budget of 150 lines.
            _errorCount = 150;

            _vlcWrapper = new VLCEXEWrapper(_logger);
            // The wrapper's log lines and the task's log lines both go to videoConv_LogReceived
            // and share one budget.
            _vlcWrapper.LogReceived += videoConv_LogReceived;

            // The wrapper takes the directory and the file name separately, so ExecutableFile must
            // be a full path to the executable.
            _vlcWrapper.VLCToolPath = Path.GetDirectoryName(ExecutableFile);

            _vlcWrapper.VLCExeName = Path.GetFileName(ExecutableFile);

            sArgsVLC = "";

            string dsvideoDevice = string.Empty, dsaudioDevice = string.Empty;

            // The device names are fixed strings. Only whether each one is empty matters for the
            // checks below.
            if (VideoAvailable)
            {
                dsvideoDevice = "VisioForge Network Source Video";
            }

            if (AudioAvailable)
            {
                dsaudioDevice = "VisioForge Network Streamer Audio Source";
            }

            // The dshow input is added when video or audio is enabled. With audio alone, the
            // video device is set to none so that only the audio device is captured.
            if (!string.IsNullOrEmpty(dsvideoDevice) || !string.IsNullOrEmpty(dsaudioDevice))
            {
                string dsvideoSize = string.Empty;

                // For example, VideoInWidth 1280 and VideoInHeight 720 give "
                // --dshow-size=\"1280x720\"". If either value is zero, no size is forced.
                if (VideoInWidth > 0 && VideoInHeight > 0)
                    dsvideoSize = string.Format(" --dshow-size=\"{0}x{1}\"", VideoInWidth, VideoInHeight);

                // With audio only, this writes --dshow-vdev="none" followed by the audio device
                // option.
                sArgsVLC += " --dshow-vdev=\"" + (string.IsNullOrEmpty(dsvideoDevice) ? "none" : dsvideoDevice) + "\"" + dsvideoSize;

                if (!string.IsNullOrEmpty(dsaudioDevice))
                    sArgsVLC += " --dshow-adev=\"" + dsaudioDevice + "\"";

                sArgsVLC += " --live-caching=\"300\" \"dshow://\"";
            }

            // The codec and muxer builders below write ffmpeg options, which the player does not
            // take, so with no custom arguments the fixed transcode and livehttp sout chain is used
            // as the custom arguments. Custom arguments are used as given, and a repeated Build
            // keeps the chain once. The output files are not passed to the player.
            if (string.IsNullOrEmpty(CustomAllFFMPEGArgs))
                CustomAllFFMPEGArgs += @" --sout=""#transcode{width=320,height=240,fps=25,vcodec=h264,vb=256,venc=x264{aud,profile=baseline,level=30,keyint=30,ref=1},acodec=mp3,ab=96}:std{access=livehttp{seglen=10,delsegs=true,numsegs=5,index=C:\inetpub\wwwroot\streaming\mystream.m3u8,index-url=http://localhost/streaming/mystream-########.ts},mux=ts{use-key-frames},dst=C:\inetpub\wwwroot\streaming\mystream-########.ts}""";

            // This branch joins the generated video options, audio options, extra arguments and
            // one muxer target per output file, in that order.
            if (string.IsNullOrEmpty(CustomAllFFMPEGArgs))
            {
                // additional arguments (only if there are custom options)
                if (VideoAvailable)
                {
                    sArgsVLC += BuildVideoCodecParams();

                    if (!string.IsNullOrEmpty(CustomAdditionalVideoArgs))
                        sArgsVLC += " " + CustomAdditionalVideoArgs;
                }

                // additional arguments (only if there are custom options)
                if (AudioAvailable)
                {
                    sArgsVLC += BuildAudioCodecParams();

                    if (!string.IsNullOrEmpty(CustomAdditionalAudioArgs))
                        sArgsVLC += " " + CustomAdditionalAudioArgs;
                }

                // additional arguments (only if there are custom options)
                if (!string.IsNullOrEmpty(CustomAdditionalCommonArgs))
                    sArgsVLC += " " + CustomAdditionalCommonArgs;

                // For example, two output files pair with OutputMuxers[0] and OutputMuxers[1].
                // Fewer muxers than files throws ArgumentOutOfRangeException from the list
                // indexer.
                for (int i = 0; i < OutputFiles.Count; i++)
                {
                    sArgsVLC += BuildMuxerParams(OutputMuxers[i], OutputFiles[i]);
                }
            }
            else
                sArgsVLC += CustomAllFFMPEGArgs;

            // The full command line is written at error level and also raised through
            // OnFFMPEGInfo, with a "Command line: " prefix.
            _logger?.Error("VLC command line: " + sArgsVLC);

            if (OnFFMPEGInfo != null)
                OnFFMPEGInfo(this, new FFMPEGInfoEventArgs("Command line: " + sArgsVLC));

            // The task returned here is what Start, Stop and Clear use later. Its log event gets
            // the same handler as the wrapper's.
            _vlcTask = _vlcWrapper.CaptureDS(sArgsVLC);
            _vlcTask.LogReceived += videoConv_LogReceived;
        }

        // Delegates

        private void videoConv_ConvertProgress(object sender, VLCConvertProgressEventArgs e)
        {
            // Ignore
        }

        private void videoConv_LogReceived(object sender, VLCLogEventArgs e)
        {
            // A null Data skips these filters, so it still counts against the budget.
            if (e.Data != null && !DebugMode)
            {
                // ignore some repeated messages in the log
                if (e.Data.Contains("[video input] too full or near too full"))
                    return;

                if (e.Data.Contains("Last message repeated"))
                    return;
            }

            if (_errorCount > 0)
                _errorCount--;
            else
            {
                // Zero appears only once, because the decrement to -1 makes sure the limit notice
                // is written a single time.
                if (_errorCount == 0)
                {
                    _errorCount--;

                    if (_logger != null)
                    {
                        _logger.Error("Maximal FFMPEG errors delivered." +
                            " Other errors will be available in text log file, if debug mode enabled.");
                    }
                }

                return;
            }

            if (_logger != null)
            {
                _logger.Error(e.Data);
            }
        }

        /// <summary>
        /// This detaches the task's log handler and closes the process. It returns true whatever
        /// the close did, and it needs Build to have created the task.
        /// </summary>
        public bool Stop()
        {
            _vlcTask.LogReceived -= videoConv_LogReceived;
            _vlcTask.VFClose();
            return true;
        }

        /// <summary>
        /// This only logs that pause is not supported and returns true. The running process is not
        /// touched.
        /// </summary>
        public bool Pause()
        {
            if (_logger != null)
            {
                _logger.Error("Pause / resume is not supported by FFMPEG.exe output.");
            }

            return true;
        }

        /// <summary>
        /// Like Pause, this only logs and returns true.
        /// </summary>
        public bool Resume()
        {
            if (_logger != null)
            {
                _logger.Error("Pause / resume is not supported by FFMPEG.exe output.");
            }

            return true;
        }

        #region Starting preview
        /// <summary>
        /// The result comes straight from the task's Start, called with false. Build must have run
        /// first.
        /// </summary>
        public bool Start()
        {
            return _vlcTask.Start(false);
        }

        #endregion Starting preview

        /// <summary>
        /// Init returns false at once when both video and audio are disabled. Otherwise it returns
        /// true if at least one sink filter was created. The conversion filter's result never
        /// changes the return value.
        /// </summary>
        public bool Init(DirectShowLib.IFilterGraph2 filterGraph)
        {
            if (!VideoAvailable && !AudioAvailable)
            {
                return false;
            }

            bool result = false;

            // A failure to create the video sink is only logged, so processing continues and the
            // audio sink can still make the result true.
            if (VideoAvailable)
            {
                _filterVideo = new DSBaseFilter(_logger);
                if (_filterVideo.InitCLSID(filterGraph, DSFilterInitInfoConsts.VFNetworkStreamerVideoSink))
                {
                    result = true;
                }
                else
                {
                    if (_logger != null)
                    {
                        _logger.Error("Unable to init video network sink filter.");
                    }
                }

                // The conversion filter is created even when the video sink failed. ConnectVideoIn
                // still returns -1 in that case, because it checks the sink first.
                _filterVInitialRGB2YUV = new DSBaseFilter(_logger);
                if (!_filterVInitialRGB2YUV.InitCLSID(filterGraph, DSFilterInitInfoConsts.VFRGB2YUV))
                {
                    if (_logger != null)
                    {
                        _logger.Error("Unable to init RGB2YUV filter.");
                    }
                }
            }

            // For example, if the video sink failed and the audio sink succeeds, Init returns
            // true. If both fail, it returns false.
            if (AudioAvailable)
            {
                _filterASink = new DSBaseFilter(_logger);
                if (!_filterASink.InitCLSID(filterGraph, DSFilterInitInfoConsts.VFNetworkStreamerAudioSink))
                {
                    if (_logger != null)
                    {
                        _logger.Error("Unable to init audio network sink filter.");
                    }

                    // This returns early with the video result, so an audio failure never turns an
                    // earlier video success into false.
                    return result;
                }

                result = true;
            }

            return result;
        }

        /// <summary>
        /// Stops the task (a process that was stopped or never started has nothing left to close),
        /// then drops the wrapper and task references. Each filter is cleared before it is disposed,
        /// and its field is nulled so that a repeated call does nothing.
        /// </summary>
        public void Clear(List<IntPtr> dllCache)
        {
            if (_vlcTask != null)
            {
                Stop();
            }

            _vlcWrapper = null;

            _vlcTask = null;

            if (_filterVideo != null)
            {
                // The dllCache list is passed on to each filter's Clear. Dispose passes null here.
                _filterVideo.Clear(dllCache);
                _filterVideo.Dispose();
                _filterVideo = null;
            }

            if (_filterASink != null)
            {
                _filterASink.Clear(dllCache);
                _filterASink.Dispose();
                _filterASink = null;
            }

            if (_filterVInitialRGB2YUV != null)
            {
                _filterVInitialRGB2YUV.Clear(dllCache);
                _filterVInitialRGB2YUV.Dispose();
                _filterVInitialRGB2YUV = null;
            }
        }

        /// <summary>
        /// This connects the upstream pin to the conversion filter and then the conversion filter
        /// to the video sink. It returns -1 when the graph or sink is missing, the first non-zero
        /// HRESULT if a step fails, and otherwise the last HRESULT.
        /// </summary>
        public int ConnectVideoIn(IFilterGraph2 graphBuilder, IPin outputPin)
        {
            if (graphBuilder == null || _filterVideo == null || _filterVideo.Filter == null)
            {
                return -1;
            }

            int hr = E_FAIL;

            try
            {
                // The conversion filter is connected first. If it fails, the method returns before
                // attempting the sink.
                hr = ((DSSimpleBaseFilter)_filterVInitialRGB2YUV).ConnectIn(graphBuilder, outputPin, false, false, null);

                if (hr != 0)
                {
                    Helpers.DSHelper.CheckHR(_logger, hr, "ConnectVideoIn");
                    return hr;
                }

                // The sink is connected to the conversion filter as a whole, not to a pin chosen
                // here. A failure is passed to CheckHR and then returned.
                hr = ((DSSimpleBaseFilter)_filterVideo).ConnectIn(graphBuilder, _filterVInitialRGB2YUV, false, null);
                if (hr != 0)
                {
                    Helpers.DSHelper.CheckHR(_logger, hr, "ConnectVideoIn");
                }
            }
            catch (Exception E)
            {
                _logger?.Error(E.Message, E);
            }

            return hr;
        }

        /// <summary>
        /// This connects the upstream audio pin to the first free input pin of the audio sink. It
        /// returns -1 when the graph or sink is missing, and otherwise the HRESULT.
        /// </summary>
        public int ConnectAudioIn(IFilterGraph2 graphBuilder, IPin outputPin)
        {
            if (graphBuilder == null)
            {
                return -1;
            }

            if (_filterASink == null || _filterASink.Filter == null)
            {
                return -1;
            }

            int hr = E_FAIL;

            try
            {
                // If there is no free input pin, no connection is tried and hr stays E_FAIL, which
                // CheckHR then reports.
                var pIn = FilterHelper.GetFreePin(_filterASink.Filter, PinDirection.Input);
                if (pIn != null)
                {
                    hr = graphBuilder.Connect(outputPin, pIn);

                    // The pin reference obtained by the lookup is released right after the connect
                    // attempt, whether or not it succeeded.
                    Marshal.ReleaseComObject(pIn);
                }

                if (hr != 0)
                {
                    Helpers.DSHelper.CheckHR(_logger, hr, "ConnectAudioIn");
                }
            }
            catch (Exception E)
            {
                _logger?.Error("DSFFMPEGEXEOutput.ConnectAudioIn", E);
            }

            return hr;
        }

        /// <summary>
        /// This forwards to Dispose(true). The class has no finalizer, so the filters and the
        /// process are released only when a caller disposes it or calls Clear.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        #endregion Public Methods

        #region Dispose

        // IDispose

        private void Dispose(bool disposing)
        {
            // Any exception from Clear is logged and swallowed. Because _disposed is set only
            // after Clear returns, a failed attempt leaves the object able to try again.
            try
            {
                if (_disposed)
                    return;

                Clear(null);

                _disposed = true;
            }
            catch (Exception E)
            {
                _logger?.Error("DSFFMPEGEXEOutput.Dispose", E);
            }
        }

        #endregion Dispose
    }
}
