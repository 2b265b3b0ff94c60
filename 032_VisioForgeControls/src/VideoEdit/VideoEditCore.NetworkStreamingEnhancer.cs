/*
 * Attaches network-streaming sinks (an FFMPEG executable, a CUDA MP4 encoder, an NDI sender or a
 * software MP4 encoder) and AVI audio inputs to the DirectShow graph in dsGraph. It also parses
 * hex strings and applies audio-enhancer gain and timeshift settings. The streaming methods share
 * the tee pins videoOutputPin0 and audioOutputPin0. After a sink has taken a pin, the held COM
 * reference is released and replaced by output pin 2 of the matching tee, so any chain added
 * afterwards starts from a fresh pin. The graph, the tees and these pins must already exist before
 * any Add method runs. The enhancer methods record each value in eight stored slots, indexes 0 to
 * 7, and push it to whichever of the four live enhancers exist.
 */
using System;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Threading.Tasks;

using VisioForge.MediaFramework.Classes;
using VisioForge.Shared;
using VisioForge.MediaFramework.Classes;
using VisioForge.Types;
using VisioForge.Types.OutputFormat;

namespace VisioForge.Controls.VideoEdit
{
    public sealed partial class VideoEditCore : IDisposable, IVideoEditCore
    {
        /// <summary>
        /// Only the availability info is returned to the caller; the MFTEncoders value from the out
        /// parameter is dropped.
        /// </summary>
        public static FiltersAvailableInfo MP4_v11_GetFiltersAvailable()
        {
            MFTEncoders encoders;
            return MFTFilterEnum.GetFiltersAvailable(out encoders);
        }

        /// <summary>
        /// Network_Streaming_Output is cast directly, so any other output type throws
        /// InvalidCastException here. The streamer is sized from the current VideoWidth,
        /// VideoHeight and Video_FrameRate. Video is always marked available, while audio follows
        /// Network_Streaming_Audio_Enabled.
        /// </summary>
        private void AddNetworkStreamingFFMPEG()
        {
            var settings = (VFFFMPEGEXEOutput)Network_Streaming_Output;

            ffmpegNetworkStreamer = new DSFFMPEGEXEOutput(coreLogger)
            {
                DebugMode = this.Debug_Mode,
                CustomAdditionalVideoArgs = settings.Custom_AdditionalVideoArgs,
                CustomAdditionalAudioArgs =  settings.Custom_AdditionalAudioArgs,
                CustomAdditionalCommonArgs = settings.Custom_AdditionalCommonArgs,
                CustomAllFFMPEGArgs = settings.Custom_AllFFMPEGArgs,
                Custom_InputString = settings.Custom_InputString,
                VideoAvailable = true,
                AudioAvailable = Network_Streaming_Audio_Enabled,
                VideoInWidth = VideoWidth,
                VideoInHeight = VideoHeight,
                VideoInFrameRate = Video_FrameRate,
                Settings = settings
            };

            // Each list gets exactly one entry here: the stream URL and the muxer taken from the
            // settings.
            ffmpegNetworkStreamer.OutputFiles.Add(Network_Streaming_URL);
            ffmpegNetworkStreamer.OutputMuxers.Add(settings.OutputMuxer);
            // The handler is attached before Init runs, so FFMPEG_OnInfo receives any info events
            // raised from Init onward.
            ffmpegNetworkStreamer.OnFFMPEGInfo += FFMPEG_OnInfo;

            // On failure the method returns without logging, and both held pins are left
            // unchanged.
            if (!ffmpegNetworkStreamer.Init(dsGraph))
            {
                return;
            }

            // Only on a zero result is the held video pin reference released and replaced by
            // output pin 2 of videoOutputTee, so the next chain gets a pin that is not already in use.
            if (ffmpegNetworkStreamer.ConnectVideoIn(dsGraph, videoOutputPin0) == 0)
            {
                if (videoOutputPin0 != null)
                {
                    Marshal.ReleaseComObject(videoOutputPin0);
                    videoOutputPin0 = null;
                }

                this.videoOutputTee.GetOutPin(2, out videoOutputPin0);
            }

            // Unlike the video pin, the audio pin is swapped whatever ConnectAudioIn returns.
            if (Network_Streaming_Audio_Enabled)
            {
                ffmpegNetworkStreamer.ConnectAudioIn(dsGraph, audioOutputPin0);

                if (audioOutputPin0 != null)
                {
                    Marshal.ReleaseComObject(audioOutputPin0);
                    audioOutputPin0 = null;
                }

                audioOutputTee.GetOutPin(2, out audioOutputPin0);
            }

            // Build runs only after the pins are connected, so it sees the final inputs.
            ffmpegNetworkStreamer.Build(dsGraph);
        }

        /// <summary>
        /// The settings come from Output_Format, not from Network_Streaming_Output, so that value
        /// must be a VFMP4CUDAOutput. Audio is enabled only when an audio pin is currently held.
        /// </summary>
        private void AddNetworkStreamingCUDA()
        {
            var output = (VFMP4CUDAOutput)this.Output_Format;

            this.cudaNetworkStreamer = new DSMP4CUDAEncoder(coreLogger)
            {
                Filename = this.Output_Filename,
                AudioEnabled = audioOutputPin0 != null,

                Video_Bitrate = output.Video_H264_Bitrate,
                Video_BitrateAuto = output.Video_H264_Bitrate_Auto,
                Video_Deblocking = output.Video_H264_Deblocking,
                Video_GOP = output.Video_H264_GOP,
                Video_IDR_Period = output.Video_H264_IDR_Period,
                Video_Level = output.Video_H264_Level,
                Video_MBEncoding = output.Video_H264_MBEncoding,
                Video_P_Period = output.Video_H264_P_Period,
                Video_Profile = output.Video_H264_Profile,
                Video_RateControl = output.Video_H264_RateControl,

                Audio_AAC_Bitrate = output.Audio_AAC_Bitrate,
                Audio_AAC_JointStereo = output.Audio_AAC_JointStereo,
                Audio_AAC_Output = output.Audio_AAC_Output,
                Audio_AAC_Version = output.Audio_AAC_Version,

                NetworkStreaming_Enabled = true,
                NetworkStreaming_URL = this.Network_Streaming_URL,
                NetworkStreaming_Format = this.Network_Streaming_Format
            };

            // InitIntf and then Apply run before any pin is connected, so the encoder settings are
            // in place when the video input is linked.
            if (cudaNetworkStreamer.Init(dsGraph))
            {
                cudaNetworkStreamer.InitIntf();
                cudaNetworkStreamer.Apply();

                // Connection failures below are only logged through coreLogger; the method never
                // throws for them.
                var res = cudaNetworkStreamer.ConnectVideoIn(dsGraph, dsCaptureGraphBuilder, videoOutputPin0);
                if (res != 0)
                {
                    this.coreLogger?.Error("Unable to connect network streamer CUDA output: video.");
                }
                else
                {
                    if (videoOutputPin0 != null)
                    {
                        Marshal.ReleaseComObject(videoOutputPin0);
                        videoOutputPin0 = null;
                    }

                    this.videoOutputTee.GetOutPin(2, out videoOutputPin0);
                }
            }

            // The audio connection is attempted whenever an audio pin is held. Here
            // audioOutputPin0 is not swapped afterwards; only the video pin is.
            if (audioOutputPin0 != null)
            {
                if (cudaNetworkStreamer.ConnectAudioIn(dsGraph, audioOutputPin0) != 0)
                {
                    this.coreLogger?.Error("Unable to connect network streamer CUDA output: audio.");
                }
            }

            // Build receives the capture graph builder as well as the graph, the same pair used
            // for the video connection.
            if (!cudaNetworkStreamer.Build(dsGraph, dsCaptureGraphBuilder))
            {
                this.coreLogger?.Error("Unable to build network streamer CUDA graph.");
            }
        }

        /// <summary>
        /// The NDI sender is created with the Name from the VFNDIOutput settings. Apart from Init,
        /// no step returns a checked result; each connection is a Start/Finish pair.
        /// </summary>
        private void AddNetworkStreamingNDI()
        {
            var output = (VFNDIOutput)Network_Streaming_Output;
            ndiNetworkStreamer = new DSNDISender(this.coreLogger, output.Name);

            if (!ndiNetworkStreamer.Init(dsGraph))
            {
                return;
            }

            ndiNetworkStreamer.ConnectVideoInStart(this.dsGraph, this.videoOutputPin0);
            ndiNetworkStreamer.ConnectVideoInFinish(this.dsGraph);

            // After a successful Init, the video pin is swapped whether or not the connection
            // steps succeeded.
            if (videoOutputPin0 != null)
            {
                Marshal.ReleaseComObject(videoOutputPin0);
                this.videoOutputPin0 = null;
            }

            this.videoOutputTee.GetOutPin(2, out videoOutputPin0);

            // With audio disabled, audioOutputPin0 is left untouched for later chains.
            if (!Network_Streaming_Audio_Enabled)
            {
                return;
            }

            ndiNetworkStreamer.ConnectAudioInStart(this.dsGraph, this.audioOutputPin0);
            ndiNetworkStreamer.ConnectAudioInFinish(this.dsGraph);

            if (audioOutputPin0 != null)
            {
                Marshal.ReleaseComObject(audioOutputPin0);
                audioOutputPin0 = null;
            }

            audioOutputTee.GetOutPin(2, out audioOutputPin0);
        }

        /// <summary>
        /// Output_Format must be a VFMP4Output. The video and audio enable flags are derived from
        /// whether each pin is currently held, so a null pin turns that stream off.
        /// </summary>
        private void AddNetworkStreamingSW()
        {
            var output = (VFMP4Output)this.Output_Format;

            this.mp4NetworkStreamer = new DSMP4Encoder(false, coreLogger)
            {
                Filename = this.Output_Filename,
                AudioEnabled = audioOutputPin0 != null,

                VideoEnabled = videoOutputPin0 != null,
                H264 = output.Video,
                Video_Resize = output.Video_Resize,
                Video_Crop = output.Video_Crop,

                AudioEnabled_DSAudio = audioOutputPin0 != null,
                AAC = (VFM4AOutput)(output.Audio_AAC),
                Audio_UseKeyframes = output.Audio_Use_keyframes,

                NetworkStreaming_Enabled = true,
                NetworkStreaming_URL = this.Network_Streaming_URL,
                NetworkStreaming_Format = this.Network_Streaming_Format
            };

            // Init receives both pins at once. Only when it returns true are both pins replaced by
            // output pin 2 of their tees, including a pin that was null.
            if (mp4NetworkStreamer.Init(this.dsGraph, videoOutputPin0, audioOutputPin0))
            {
                if (videoOutputPin0 != null)
                {
                    Marshal.ReleaseComObject(videoOutputPin0);
                    this.videoOutputPin0 = null;
                }

                this.videoOutputTee.GetOutPin(2, out videoOutputPin0);

                if (audioOutputPin0 != null)
                {
                    Marshal.ReleaseComObject(audioOutputPin0);
                    audioOutputPin0 = null;
                }

                audioOutputTee.GetOutPin(2, out audioOutputPin0);
            }
        }

        private void AddAVIOutputAudio()
        {
            // Every non-null audio source is connected, each to its own encoder input.
            if (audioOutputPin0 != null)
                dsAVIEncoder.ConnectAudioInX(dsGraph, 0, audioOutputPin0);

            if (audioOutputPin1 != null)
                dsAVIEncoder.ConnectAudioInX(dsGraph, 1, audioOutputPin1);

            if (audioOutputPin2 != null)
                dsAVIEncoder.ConnectAudioInX(dsGraph, 2, audioOutputPin2);

            if (audioOutputPin3 != null)
                dsAVIEncoder.ConnectAudioInX(dsGraph, 3, audioOutputPin3);

            // Build runs after every available audio input has been connected.
            dsAVIEncoder.Build(dsGraph);
        }

        /// <summary>
        /// Reads two characters per byte. For example, "0AFF" has length 4 and gives 2 bytes: "0A"
        /// becomes 10 and "FF" becomes 255. An empty string gives an empty array. Null throws a
        /// plain Exception, and an odd length throws ArgumentException with the input in the
        /// message. A non-hex pair makes byte.Parse throw FormatException.
        /// </summary>
        public static byte[] ConvertHexStringToByteArray(string hexString)
        {
            if (hexString == null)
            {
                throw new Exception("Hex string is null");
            }

            if (hexString.Length % 2 != 0)
            {
                throw new ArgumentException(String.Format(CultureInfo.InvariantCulture, "The binary key cannot have an odd number of digits: {0}", hexString));
            }

            byte[] HexAsBytes = new byte[hexString.Length / 2];
            for (int index = 0; index < HexAsBytes.Length; index++)
            {
                string byteValue = hexString.Substring(index * 2, 2);
                HexAsBytes[index] = byte.Parse(byteValue, NumberStyles.HexNumber, CultureInfo.InvariantCulture);
            }

            return HexAsBytes;
        }

        /// <summary>
        /// An index outside 0 to 7 writes the gains into all eight stored slots, while an index in
        /// range writes one slot. Indexes 0 to 3 then update only their own live enhancer. Every
        /// other index, including 4 to 7 and out-of-range values, reaches the final branch, which
        /// updates each existing enhancer 0 to 3. For example, index 2 sets slot 2 and
        /// audioEnhancer2, while index -1 sets all eight slots and all four enhancers.
        /// </summary>
        public void Audio_Enhancer_OutputGainsIntl(int streamIndex, VFAudioEnhancerGains gains)
        {
            if (streamIndex < 0 || streamIndex > 7)
            {
                for (int i = 0; i < 8; i++)
                {
                    enhancerOutputGains[i] = gains;
                }
            }
            else
            {
                enhancerOutputGains[streamIndex] = gains;
            }

            if (streamIndex == 0)
            {
                if (audioEnhancer0 != null)
                {
                    audioEnhancer0.OutputGains = gains;
                }
            }
            else if (streamIndex == 1)
            {
                if (audioEnhancer1 != null)
                {
                    audioEnhancer1.OutputGains = gains;
                }
            }
            else if (streamIndex == 2)
            {
                if (audioEnhancer2 != null)
                {
                    audioEnhancer2.OutputGains = gains;
                }
            }
            else if (streamIndex == 3)
            {
                if (audioEnhancer3 != null)
                {
                    audioEnhancer3.OutputGains = gains;
                }
            }
            else
            {
                if (audioEnhancer0 != null)
                {
                    audioEnhancer0.OutputGains = gains;
                }

                if (audioEnhancer1 != null)
                {
                    audioEnhancer1.OutputGains = gains;
                }

                if (audioEnhancer2 != null)
                {
                    audioEnhancer2.OutputGains = gains;
                }

                if (audioEnhancer3 != null)
                {
                    audioEnhancer3.OutputGains = gains;
                }
            }
        }

        public void Audio_Enhancer_Timeshift(int streamIndex, int timeshift)
        {
            // While startedAsync is set, the call is queued on the thread pool and returns before
            // anything is applied. The queued call checks the flag again, so it keeps requeuing
            // until the flag is false. The task is not awaited, so its exceptions are not observed
            // here.
            if(this.startedAsync)
            {
                var streamIndexL = streamIndex;
                var timeshiftL = timeshift;
                Task.Run(() => Audio_Enhancer_Timeshift(streamIndexL, timeshiftL));
                return;
            }

            Audio_Enhancer_TimeshiftIntl(streamIndex, timeshift);
        }

        /// <summary>
        /// The value is clamped to the range -5000 to 5000 before it is stored. For example, 7000
        /// becomes 5000 and -6000 becomes -5000. Storing and dispatch then follow the same index
        /// rules as Audio_Enhancer_OutputGainsIntl: out-of-range indexes fill all eight slots, and
        /// any index other than 0 to 3 updates every existing enhancer.
        /// </summary>
        public void Audio_Enhancer_TimeshiftIntl(int streamIndex, int timeshift)
        {
            if (timeshift > 5000)
            {
                timeshift = 5000;

            }

            if (timeshift < -5000)
            {
                timeshift = -5000;
            }

            if (streamIndex < 0 || streamIndex > 7)
            {
                for (int i = 0; i < 8; i++)
                {
                    enhancerTimeshift[i] = timeshift;
                }
            }
            else
            {
                enhancerTimeshift[streamIndex] = timeshift;
            }

            if (streamIndex == 0)
            {
                if (audioEnhancer0 != null)
                {
                    audioEnhancer0.Timeshift = timeshift;
                }
            }
            else if (streamIndex == 1)
            {
                if (audioEnhancer1 != null)
                {
                    audioEnhancer1.Timeshift = timeshift;
                }
            }
            else if (streamIndex == 2)
            {
                if (audioEnhancer2 != null)
                {
                    audioEnhancer2.Timeshift = timeshift;
                }
            }
            else if (streamIndex == 3)
            {
                if (audioEnhancer3 != null)
                {
                    audioEnhancer3.Timeshift = timeshift;
                }
            }
            else
            {
                if (audioEnhancer0 != null)
                {
                    audioEnhancer0.Timeshift = timeshift;
                }

                if (audioEnhancer1 != null)
                {
                    audioEnhancer1.Timeshift = timeshift;
                }

                if (audioEnhancer2 != null)
                {
                    audioEnhancer2.Timeshift = timeshift;
                }

                if (audioEnhancer3 != null)
                {
                    audioEnhancer3.Timeshift = timeshift;
                }
            }
        }
    }
}
