/*
 * Connects the editing graph's pending audio and video output pins (IP_A_Mem, IP_V_Mem) to one of
 * several sink encoders: an FFMPEG.exe output, its pipe-fed variant, a WebM encoder, or an MP4
 * encoder used for M4A audio. Each method copies options from the chosen output-format object onto
 * a newly created sink and initializes it in FGraph. It then connects the stored pin, releases
 * that pin's COM reference and nulls the field, so no later step can reuse it. Build finalizes the
 * sink. The video pipe and WebM video methods skip Build when audio is present, and
 * AddWebMOutputAudio finishes the WebM sink using the encoder that AddWebMOutputVideo created, so
 * the video method has to run first.
 */
namespace VisioForge.Controls.VideoEdit
{
    using System;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;

    using VisioForge.Controls;
    using VisioForge.MediaFramework;
    using VisioForge.MediaFramework.Classes;
    using VisioForge.Shared;
    using DirectShowLib;
    using VisioForge.Shared.Helpers;
    using Serilog;
    using VisioForge.Types;
    using VisioForge.Types.OutputFormat;

    public sealed partial class VideoEditCore : IDisposable, IVideoEditCore
    {
        /// <summary>
        /// Sets up an FFMPEG.exe sink fed by audio alone. Video is flagged unavailable and no video
        /// pin is connected, while the audio flag follows _audioAvailable. If Init fails, nothing
        /// is connected and IP_A_Mem keeps its reference.
        /// </summary>
        private void AddFFMPEGEXEAudioOnly(string filename, VFFFMPEGEXEOutput ffmpegOutput)
        {
            this.ffmpegOutput = new DSFFMPEGEXEOutput(this.FDebugLogger);
            this.ffmpegOutput.DebugMode = this.Debug_Mode;

            // The four custom argument strings and the input string are copied as they are, and
            // the settings object is also handed over as a whole through Settings.
            this.ffmpegOutput.CustomAdditionalVideoArgs = ffmpegOutput.Custom_AdditionalVideoArgs;
            this.ffmpegOutput.CustomAdditionalAudioArgs = ffmpegOutput.Custom_AdditionalAudioArgs;
            this.ffmpegOutput.CustomAdditionalCommonArgs = ffmpegOutput.Custom_AdditionalCommonArgs;
            this.ffmpegOutput.CustomAllFFMPEGArgs = ffmpegOutput.Custom_AllFFMPEGArgs;
            this.ffmpegOutput.Custom_InputString = ffmpegOutput.Custom_InputString;

            this.ffmpegOutput.VideoAvailable = false;
            this.ffmpegOutput.AudioAvailable = this._audioAvailable;

            this.ffmpegOutput.Settings = ffmpegOutput;

            // OutputFiles and OutputMuxers are filled in step, one muxer for each output target,
            // so their entries line up by position.
            this.ffmpegOutput.OutputFiles.Add(filename);
            this.ffmpegOutput.OutputMuxers.Add(ffmpegOutput.OutputMuxer);
            // The handler is subscribed before Init, so info raised during initialization also
            // reaches FFMPEG_OnInfo.
            this.ffmpegOutput.OnFFMPEGInfo += FFMPEG_OnInfo;

            if (this.ffmpegOutput.Init(this.FGraph))
            {
                // Once the audio pin is connected, its COM reference is released and the field is
                // nulled, so no later output step can connect the same pin again.
                this.ffmpegOutput.ConnectAudioIn(this.FGraph, this.IP_A_Mem);

                if (this.IP_A_Mem != null)
                {
                    Marshal.ReleaseComObject(this.IP_A_Mem);
                    this.IP_A_Mem = null;
                }

                this.ffmpegOutput.Build(this.FGraph);
            }
        }

        /// <summary>
        /// Audio-only FFMPEG.exe output through a pipe. The pin is connected by ConnectAudioIn
        /// without the extra parameters.
        /// </summary>
        private void AddFFMPEGEXEAudioOnlyPipe(string filename, VFFFMPEGEXEOutput ffmpegOutput)
        {
            this.ffmpegPipeOutput = new DSFFMPEGEXEPipeOutput(this.FDebugLogger);
            this.ffmpegPipeOutput.DebugMode = this.Debug_Mode;

            this.ffmpegPipeOutput.CustomAdditionalVideoArgs = ffmpegOutput.Custom_AdditionalVideoArgs;
            this.ffmpegPipeOutput.CustomAdditionalAudioArgs = ffmpegOutput.Custom_AdditionalAudioArgs;
            this.ffmpegPipeOutput.CustomAdditionalCommonArgs = ffmpegOutput.Custom_AdditionalCommonArgs;
            this.ffmpegPipeOutput.CustomAllFFMPEGArgs = ffmpegOutput.Custom_AllFFMPEGArgs;
            this.ffmpegPipeOutput.Custom_InputString = ffmpegOutput.Custom_InputString;

            this.ffmpegPipeOutput.VideoAvailable = false;
            this.ffmpegPipeOutput.AudioAvailable = this._audioAvailable;

            this.ffmpegPipeOutput.Settings = ffmpegOutput;

            this.ffmpegPipeOutput.OutputFiles.Add(filename);
            this.ffmpegPipeOutput.OutputMuxers.Add(ffmpegOutput.OutputMuxer);
            this.ffmpegPipeOutput.OnFFMPEGInfo += FFMPEG_OnInfo;

            // Passes false as the second Init argument and as ConnectAudioIn's third, where
            // AddFFMPEGEXEVideoPipe passes true to Init.
            if (this.ffmpegPipeOutput.Init(this.FGraph, false))
            {
                this.ffmpegPipeOutput.ConnectAudioIn(this.FGraph, this.IP_A_Mem, false);

                if (this.IP_A_Mem != null)
                {
                    Marshal.ReleaseComObject(this.IP_A_Mem);
                    this.IP_A_Mem = null;
                }

                this.ffmpegPipeOutput.Build(this.FGraph);
            }
        }

        /// <summary>
        /// Sets up an FFMPEG.exe sink fed by the video pin. Audio is flagged from _audioAvailable,
        /// and the input width, height and frame rate are taken from the current video properties.
        /// </summary>
        private void AddFFMPEGEXEVideo(string filename, VFFFMPEGEXEOutput ffmpegOutput)
        {
            this.ffmpegOutput = new DSFFMPEGEXEOutput(this.FDebugLogger);
            this.ffmpegOutput.DebugMode = this.Debug_Mode;

            this.ffmpegOutput.CustomAdditionalVideoArgs = ffmpegOutput.Custom_AdditionalVideoArgs;
            this.ffmpegOutput.CustomAdditionalAudioArgs = ffmpegOutput.Custom_AdditionalAudioArgs;
            this.ffmpegOutput.CustomAdditionalCommonArgs = ffmpegOutput.Custom_AdditionalCommonArgs;
            this.ffmpegOutput.CustomAllFFMPEGArgs = ffmpegOutput.Custom_AllFFMPEGArgs;
            this.ffmpegOutput.Custom_InputString = ffmpegOutput.Custom_InputString;

            this.ffmpegOutput.VideoAvailable = true;
            this.ffmpegOutput.AudioAvailable = this._audioAvailable;
            this.ffmpegOutput.Settings = ffmpegOutput;

            this.ffmpegOutput.VideoInWidth = this.VideoWidth;
            this.ffmpegOutput.VideoInHeight = this.VideoHeight;
            this.ffmpegOutput.VideoInFrameRate = this.Video_FrameRate;

            this.ffmpegOutput.OutputFiles.Add(filename);
            this.ffmpegOutput.OutputMuxers.Add(ffmpegOutput.OutputMuxer);

            // When network streaming is on in RTMP, HLS or UDP form, the stream URL is added as a
            // second target with the same muxer. For example, filename "out.ts" with an RTMP URL
            // gives OutputFiles = ["out.ts", URL] and two copies of OutputMuxer. Other streaming
            // formats add no target here.
            if (this.Network_Streaming_Enabled &&
                (this.Network_Streaming_Format == VFNetworkStreamingFormat.RTMP ||
                 this.Network_Streaming_Format == VFNetworkStreamingFormat.HLS ||
                 this.Network_Streaming_Format == VFNetworkStreamingFormat.UDP))
            {
                this.ffmpegOutput.OutputFiles.Add(this.Network_Streaming_URL);
                this.ffmpegOutput.OutputMuxers.Add(ffmpegOutput.OutputMuxer);
            }

            this.ffmpegOutput.OnFFMPEGInfo += FFMPEG_OnInfo;

            // If Init fails, the method returns with IP_V_Mem still held and Build not called.
            if (!this.ffmpegOutput.Init(this.FGraph))
            {
                return;
            }

            // A nonzero HRESULT is logged through CheckHR, and the method stops before releasing
            // IP_V_Mem or calling Build, so the pin reference stays in the field.
            int r = this.ffmpegOutput.ConnectVideoIn(this.FGraph, this.IP_V_Mem);
            if (r != 0)
            {
                DSHelper.CheckHR(this.FDebugLogger, r, "Unable to connect FFMPEG.exe sink.");
                return;
            }

            if (this.IP_V_Mem != null)
            {
                Marshal.ReleaseComObject(this.IP_V_Mem);
                this.IP_V_Mem = null;
            }

            // Here Build runs whenever the connection succeeded, unlike the pipe variant, which
            // skips it when audio is present.
            this.ffmpegOutput.Build(this.FGraph);
        }

        /// <summary>
        /// Pipe variant of AddFFMPEGEXEVideo with the same settings and streaming targets. It runs
        /// its connection steps only after a successful Init(FGraph, true) and calls Build itself
        /// only when there is no audio.
        /// </summary>
        private void AddFFMPEGEXEVideoPipe(string filename, VFFFMPEGEXEOutput ffmpegOutput)
        {
            this.ffmpegPipeOutput = new DSFFMPEGEXEPipeOutput(this.FDebugLogger);
            this.ffmpegPipeOutput.DebugMode = this.Debug_Mode;

            this.ffmpegPipeOutput.CustomAdditionalVideoArgs = ffmpegOutput.Custom_AdditionalVideoArgs;
            this.ffmpegPipeOutput.CustomAdditionalAudioArgs = ffmpegOutput.Custom_AdditionalAudioArgs;
            this.ffmpegPipeOutput.CustomAdditionalCommonArgs = ffmpegOutput.Custom_AdditionalCommonArgs;
            this.ffmpegPipeOutput.CustomAllFFMPEGArgs = ffmpegOutput.Custom_AllFFMPEGArgs;
            this.ffmpegPipeOutput.Custom_InputString = ffmpegOutput.Custom_InputString;

            this.ffmpegPipeOutput.VideoAvailable = true;
            this.ffmpegPipeOutput.AudioAvailable = this._audioAvailable;
            this.ffmpegPipeOutput.Settings = ffmpegOutput;

            this.ffmpegPipeOutput.VideoInWidth = this.VideoWidth;
            this.ffmpegPipeOutput.VideoInHeight = this.VideoHeight;
            this.ffmpegPipeOutput.VideoInFrameRate = this.Video_FrameRate;

            this.ffmpegPipeOutput.OutputFiles.Add(filename);
            this.ffmpegPipeOutput.OutputMuxers.Add(ffmpegOutput.OutputMuxer);

            if (this.Network_Streaming_Enabled &&
                (this.Network_Streaming_Format == VFNetworkStreamingFormat.RTMP ||
                 this.Network_Streaming_Format == VFNetworkStreamingFormat.HLS ||
                 this.Network_Streaming_Format == VFNetworkStreamingFormat.UDP))
            {
                this.ffmpegPipeOutput.OutputFiles.Add(this.Network_Streaming_URL);
                this.ffmpegPipeOutput.OutputMuxers.Add(ffmpegOutput.OutputMuxer);
            }

            this.ffmpegPipeOutput.OnFFMPEGInfo += FFMPEG_OnInfo;

            if (this.ffmpegPipeOutput.Init(this.FGraph, true))
            {
                int r = this.ffmpegPipeOutput.ConnectVideoIn(this.FGraph, this.IP_V_Mem);
                if (r != 0)
                {
                    DSHelper.CheckHR(this.FDebugLogger, r, "Unable to connect FFMPEG.exe sink.");
                    return;
                }

                if (this.IP_V_Mem != null)
                {
                    Marshal.ReleaseComObject(this.IP_V_Mem);
                    this.IP_V_Mem = null;
                }

                // With audio present, Build is not called here, which leaves the sink open for an
                // audio connection.
                if (!this._audioAvailable)
                {
                    this.ffmpegPipeOutput.Build(this.FGraph);
                }
            }
        }

        /// <summary>
        /// Finishes the WebM sink by applying audio settings, connecting IP_A_Mem and building. It
        /// relies on this.webm having been created by AddWebMOutputVideo. Unlike the other methods,
        /// it does not release IP_A_Mem after connecting.
        /// </summary>
        private void AddWebMOutputAudio()
        {
            this.webm.ApplyAudioParameters();
            this.webm.ConnectAudioIn(this.FGraph, this.IP_A_Mem);
            this.webm.Build(this.FGraph);
        }

        private void AddWebMOutputVideo()
        {
            // In a 64-bit process the method logs an error and returns before any encoder is
            // created.
            if (DSHelper.IsX64App())
            {
                this.FDebugLogger?.Error("WebM not available for x64 build. Please use x86 build, it will work on x64 OS too without any problems or limitations.");
                return;
            }

            // This is a direct cast, so Output_Format has to be a VFWebMOutput or an
            // InvalidCastException is thrown.
            VFWebMOutput settings = (VFWebMOutput)this.Output_Format;

            // Every encoder field below is copied one to one from the settings object, and no
            // value is checked or converted here.
            this.webm = new DSWebMEncoder(this.FDebugLogger);
            this.webm.Filename = this.Output_Filename;

            this.webm.AudioEnabled = this._audioAvailable;
            this.webm.AudioQuality = ((VFWebMOutput)this.Output_Format).Audio_Quality;
            this.webm.VideoBitrate = settings.Video_Bitrate;
            this.webm.VideoMode = settings.Video_Mode;
            this.webm.VideoEndUsage = settings.Video_EndUsage;
            this.webm.VideoThreadCount = settings.Video_ThreadCount;
            this.webm.VideoQuality = settings.Video_Quality;
            this.webm.VideoARNRStrength = settings.Video_ARNR_Strength;
            this.webm.VideoARNRType = settings.Video_ARNR_Type;
            this.webm.VideoAutoAltRef = settings.Video_AutoAltRef;
            this.webm.VideoCPUUsed = settings.Video_CPUUsed;
            this.webm.VideoDecimate = settings.Video_Decimate;
            this.webm.VideoDropframeAllowed = settings.Video_Dropframe_Allowed;
            this.webm.VideoDecoderBufferOptimalSize = settings.Video_Decoder_Buffer_Optimal_Size;
            this.webm.VideoDecoderBufferSize = settings.Video_Decoder_Buffer_Size;
            this.webm.VideoDropframeThreshold = settings.Video_Dropframe_Threshold;
            this.webm.VideoEncoder = settings.Video_Encoder;
            this.webm.VideoErrorResilient = settings.Video_ErrorResilient;
            this.webm.VideoFixedKeyframeInterval = settings.Video_Fixed_Keyframe_Interval;
            this.webm.VideoKeyframeMaxInterval = settings.Video_Keyframe_MaxInterval;
            this.webm.VideoKeyframeMinInterval = settings.Video_Keyframe_MinInterval;
            this.webm.VideoLagInFrames = settings.Video_LagInFrames;
            this.webm.VideoMaxQuantizer = settings.Video_MaxQuantizer;
            this.webm.VideoMinQuantizer = settings.Video_MinQuantizer;
            this.webm.VideoOvershootPct = settings.Video_OvershootPct;
            this.webm.VideoSpatialResamplingAllowed = settings.Video_SpatialResampling_Allowed;
            this.webm.VideoSpatialResamplingDownThreshold = settings.Video_SpatialResampling_DownThreshold;
            this.webm.VideoSpatialResamplingUpThreshold = settings.Video_SpatialResampling_UpThreshold;
            this.webm.VideoStaticThreshold = settings.Video_StaticThreshold;
            this.webm.VideoTokenPartition = settings.Video_TokenPartition;
            this.webm.VideoUndershootPct = settings.Video_UndershootPct;

            if (this.webm.Init(this.FGraph))
            {
                // additional Video part
                this.VidEffectsPro = new DSVideoEffectsPro(this.FDebugLogger);

                // A video-effects filter is inserted between the source pin and the encoder with
                // all five enable flags off. After it is connected, its output pin replaces
                // IP_V_Mem, so the encoder attaches to the filter. If the filter's Init fails,
                // IP_V_Mem is left as it was and the encoder connects straight to the source pin.
                if (this.VidEffectsPro.Init(this.FGraph))
                {
                    this.VidEffectsPro.SetEnabled(false, false, false, false, false);
                    this.VidEffectsPro.ConnectIn(this.FGraph, this.IP_V_Mem, false, false, null);

                    if (this.IP_V_Mem != null)
                    {
                        Marshal.ReleaseComObject(this.IP_V_Mem);
                        this.IP_V_Mem = null;
                    }

                    this.VidEffectsPro.GetOut(out this.IP_V_Mem);
                }

                // InitIntf and ApplyVPXCodec run after the encoder's Init and before its video
                // input is connected.
                this.webm.InitIntf();
                this.webm.ApplyVPXCodec();

                this.webm.ConnectVideoIn(this.FGraph, this.IP_V_Mem);

                if (this.IP_V_Mem != null)
                {
                    Marshal.ReleaseComObject(this.IP_V_Mem);
                    this.IP_V_Mem = null;
                }
            }

            // Build is called here only when there is no audio. Otherwise AddWebMOutputAudio
            // builds after connecting the audio pin. This step is reached even when webm.Init
            // returned false.
            if (!this._audioAvailable)
            {
                this.webm.Build(this.FGraph);
            }
        }

        /// <summary>
        /// Creates an MP4 encoder for M4A audio. No video pin is passed to Init, and both audio
        /// stream flags are true exactly when IP_A_Mem is set. The pin is released only when Init
        /// succeeds; on failure the field keeps its reference.
        /// </summary>
        private void AddM4AOutput()
        {
            VFM4AOutput settings = (VFM4AOutput)this.Output_Format;

            this.MP4 = new DSMP4Encoder(false, FDebugLogger) { Filename = this.Output_Filename };

            this.MP4.AudioStreamEnabled0 = this.IP_A_Mem != null;
            this.MP4.AudioStreamEnabled1 = this.IP_A_Mem != null;
            this.MP4.AAC = settings;

            if (this.MP4.Init(this.FGraph, null, this.IP_A_Mem))
            {
                if (this.IP_A_Mem != null)
                {
                    Marshal.ReleaseComObject(this.IP_A_Mem);
                    this.IP_A_Mem = null;
                }
            }
        }
    }
}
