/*
 * Builds parts of a DirectShow capture graph: it opens an IP camera stream through a VLC-based
 * source filter, starts an FFmpeg-based direct stream-to-file capture, and inserts a LAME MP3 or
 * ACM audio encoder or a resize filter followed by an optional effects decoder. The fields
 * _videoOutputPin and _audioOutputPin act as the current tail of each stream. Each inserted filter
 * connects to that pin, the field's COM reference is released, and the filter's output pin becomes
 * the new tail. IP setup and resizing work on filterGraph, while the encoders work on
 * mainFilterGraph.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using DirectShowLib;
using NLog;
using VisioForge.MediaFramework.Classes;
using VisioForge.Types;
using VisioForge.MediaFramework.Helpers;

namespace VisioForge.Controls.VideoCapture
{
    /// <summary>
    /// The VisioForge video capture slave helper class.
    /// </summary>
    public sealed partial class VideoCaptureSlave : IDisposable
    {
        /// <summary>
        /// Initializes IP capture.
        /// </summary>
        /// <returns>
        /// True if success.
        /// </returns>
        private bool InitIPCapture()
        {
            TraceMethod("IPCamera.VLC", "VideoCapture");

            // The 64-bit check runs before any object is created, so nothing needs cleanup when
            // this path returns false.
            if (Environment.Is64BitProcess)
            {
                _logger.Error("IP capture not available for x64 build. Please use x86 build, it will work on x64 OS too without any problems or limitations.");
                return false;
            }

            if (string.IsNullOrEmpty(IP_Camera_URL))
            {
                _logger.Error(GetEmptyURLMessage());
                return false;
            }

            // Null credentials are turned into empty strings on the properties themselves, so the
            // Trim calls below cannot throw.
            if (IP_Camera_Login == null)
            {
                IP_Camera_Login = string.Empty;
            }

            if (IP_Camera_Password == null)
            {
                IP_Camera_Password = string.Empty;
            }

            if (IP_Camera_Login.Trim() != string.Empty && IP_Camera_Password.Trim() != string.Empty && !IP_Camera_URL.Contains("@"))
            {
                int insertPos = IP_Camera_URL.IndexOf("//", StringComparison.Ordinal) + 2;
                IP_Camera_URL = IP_Camera_URL.Insert(insertPos, string.Concat(IP_Camera_Login.Trim(), ":", IP_Camera_Password.Trim(), "@")).Trim();
            }

            try
            {
                // Any forced frame rate above zero turns forcing on. A value of 0 or below leaves
                // forcing disabled.
                ipCameraVLCSource = new DSVLCSource
                {
                    Username = IP_Camera_Login,
                    Password = IP_Camera_Password,
                    AudioCapture = IP_Camera_Audio_Capture,
                    URL = IP_Camera_URL,
                    ForcedFrameRate = IP_Camera_Forced_Framerate,
                    ForcedFrameRateEnabled = IP_Camera_Forced_Framerate > 0d,
                    ForceFrameInstanceID = IP_Camera_Forced_Framerate_InstanceID
                };

                // If either initialization step fails, the method returns false but the source
                // object stays assigned to ipCameraVLCSource.
                if (!ipCameraVLCSource.Init(filterGraph))
                {
                    _logger.Error("Unable to open IP camera stream. Please check URL. Remember, you're need direct video URL, not just IP address.");
                    return false;
                }

                if (!ipCameraVLCSource.InitIntf())
                {
                    _logger.Error("Unable to open IP camera stream. Please check URL. Remember, you're need direct video URL, not just IP address.");
                    return false;
                }

                // The settings are applied before the output pins are looked up.
                ipCameraVLCSource.Apply(true, filterGraph);
                _videoOutputPin = ipCameraVLCSource.GetFreePinByMediaType(PinDirection.Output, MediaType.Video);

                // An audio pin is taken only when audio capture is requested. A pin that
                // enumerates no media types is released and set to null, so later audio steps see
                // no audio stream.
                if (IP_Camera_Audio_Capture)
                {
                    _audioOutputPin = ipCameraVLCSource.GetFreePinByMediaType(PinDirection.Output, MediaType.Audio);
                    if (_audioOutputPin != null)
                    {
                        VFEnumMediaType mediaTypes = new VFEnumMediaType(_audioOutputPin);
                        if (mediaTypes.Count == 0)
                        {
                            Marshal.ReleaseComObject(_audioOutputPin);
                            _audioOutputPin = null;
                        }

                        // The enumeration is cleared whether or not the pin was kept.
                        mediaTypes.Clear();
                    }
                }

                // The output size starts as the source pin's size, and AddVideoResize may
                // overwrite it later.
                DSHelper.GetPinVideoInfo(_videoOutputPin, out outputVideoWidth, out outputVideoHeight);
            }
            catch (Exception ex)
            {
                // Any exception during setup is logged and reported as false, with no cleanup of
                // the filters already added.
                _logger.Error("Unable to open IP camera stream for a some reasons: " + ex.Message);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Initializes DirectCapture.
        /// </summary>
        /// <returns>
        /// True if success.
        /// </returns>
        private bool InitDirectCapture()
        {
            // This method repeats the validation and credential-insertion steps of InitIPCapture.
            // Instead of building pins, it passes the URL and Output_Filename to the converter.
            TraceMethod("IPCapture", "DirectCapture");

            if (Environment.Is64BitProcess)
            {
                _logger.Error("IP capture not available for x64 build. Please use x86 build, it will work on x64 OS too without any problems or limitations.");
                return false;
            }

            if (string.IsNullOrEmpty(IP_Camera_URL))
            {
                _logger.Error(GetEmptyURLMessage());
                return false;
            }

            if (IP_Camera_Login == null)
            {
                IP_Camera_Login = string.Empty;
            }

            if (IP_Camera_Password == null)
            {
                IP_Camera_Password = string.Empty;
            }

            if (IP_Camera_Login.Trim() != string.Empty && IP_Camera_Password.Trim() != string.Empty && !IP_Camera_URL.Contains("@"))
            {
                int insertPos = IP_Camera_URL.IndexOf("//", StringComparison.Ordinal) + 2;
                IP_Camera_URL = IP_Camera_URL.Insert(insertPos, string.Concat(IP_Camera_Login.Trim(), ":", IP_Camera_Password.Trim(), "@")).Trim();
            }

            ffmpegDirectCaptureConverter = new DSFFMPEGConverter();

            VFFFMPEGSDKMuxFormat muxFormat;
            // Only the MP4 output format selects MP4 muxing, and every other Output_Format value
            // falls back to AVI.
            if (Output_Format == VFVideoCaptureOutputFormat.MP4)
            {
                muxFormat = VFFFMPEGSDKMuxFormat.MP4;
            }
            else
            {
                muxFormat = VFFFMPEGSDKMuxFormat.AVI;
            }

            if (!ffmpegDirectCaptureConverter.Init())
            {
                _logger.Error("Unable to init DirectCapture v7");
                return false;
            }

            // The result of Start is not checked, so a true return only means Init succeeded.
            ffmpegDirectCaptureConverter.Start(IP_Camera_URL, Output_Filename, muxFormat);
            return true;
        }

        /// <summary>
        /// Adds audio encoder (LAME MP3).
        /// </summary>
        /// <param name="addDump">
        /// if set to <c>true</c> [add dump].
        /// </param>
        private void AddLAMEAudioEncoder(bool addDump)
        {
            TraceMethod("LAME", "AudioCapture");

            // Any previous encoder is cleared and disposed first. Exceptions during this teardown
            // are swallowed so they cannot stop the rebuild.
            try
            {
                if (lameAudioEncoder != null)
                {
                    lameAudioEncoder.Clear();
                    lameAudioEncoder.Dispose();
                    lameAudioEncoder = null;
                }
            }
            catch
            {
            }

            lameAudioEncoder = new DSLameEncoder
            {
                FileName = Output_Filename,
                AddDump = addDump,
                CBRBitrate = Audio_LAME_CBR_Bitrate,
                ChannelsMode = Audio_LAME_Channels_Mode,
                Copyright = Audio_LAME_Copyright,
                CrcProtected = Audio_LAME_CRC_Protected,
                DisableShortBlocks = Audio_LAME_Disable_Short_Blocks,
                EnableXingVBRTag = Audio_LAME_Enable_Xing_VBR_Tag,
                EncodingQuality = Audio_LAME_Encoding_Quality,
                ForceMono = Audio_LAME_Force_Mono,
                KeepAllFrequencies = Audio_LAME_Keep_All_Frequencies,
                ModeFixed = Audio_LAME_Mode_Fixed,
                Original = Audio_LAME_Original,
                SampleRate = Audio_LAME_Sample_Rate,
                StrictlyEnforceVBRMinBitrate = Audio_LAME_Strictly_Enforce_VBR_Min_Bitrate,
                StrictIsoCompliance = Audio_LAME_Strict_ISO_Compliance,
                VBRMaxBitrate = Audio_LAME_VBR_Max_Bitrate,
                VBRMinBitrate = Audio_LAME_VBR_Min_Bitrate,
                VBRMode = Audio_LAME_VBR_Mode,
                VBRQuality = Audio_LAME_VBR_Quality,
                VoiceEncodingMode = Audio_LAME_Voice_Encoding_Mode
            };

            // On Init failure the method returns silently, leaving _audioOutputPin as it was, and
            // the caller gets no signal.
            if (!lameAudioEncoder.Init(mainFilterGraph))
            {
                return;
            }

            // The current audio pin is connected first. Only then is the field's reference
            // released, so the pin is never used after its release.
            lameAudioEncoder.ConnectIn(mainFilterGraph, _audioOutputPin);

            if (_audioOutputPin != null)
            {
                Marshal.ReleaseComObject(_audioOutputPin);
                _audioOutputPin = null;
            }

            lameAudioEncoder.Build(mainFilterGraph);

            // With addDump the encoder ends the chain and _audioOutputPin stays null. Without it,
            // the encoder's output pin becomes the new audio tail for a later stage.
            if (!addDump)
            {
                lameAudioEncoder.GetOut(out _audioOutputPin);
            }
        }

        /// <summary>
        /// Adds audio encoder (native encoder from codecs).
        /// </summary>
        private void AddNativeAudioEncoder()
        {
            TraceMethod("PCM", "AudioCapture");

            try
            {
                if (audioOnlyEncoder != null)
                {
                    audioOnlyEncoder.Clear();
                    audioOnlyEncoder.Dispose();
                    audioOnlyEncoder = null;
                }
            }
            catch
            {
            }

            // AddDump is always true here, so after Build the audio tail stays null and no further
            // audio filter can be chained.
            audioOnlyEncoder = new DSACMEncoder
            {
                BPS = Audio_Codec_BPS,
                Channels = Audio_Codec_Channels,
                SampleRate = Audio_Codec_SampleRate,
                CodecName = Audio_Codec_Name,
                FileName = Output_Filename,
                AddDump = true
            };

            // On Init failure the method returns without touching _audioOutputPin, the same as the
            // LAME path.
            if (!audioOnlyEncoder.Init(mainFilterGraph))
            {
                return;
            }

            audioOnlyEncoder.ConnectIn(mainFilterGraph, _audioOutputPin);

            if (_audioOutputPin != null)
            {
                Marshal.ReleaseComObject(_audioOutputPin);
                _audioOutputPin = null;
            }

            audioOnlyEncoder.Build(mainFilterGraph);
        }

        /// <summary>
        /// Adds video resize filter.
        /// </summary>
        private void AddVideoResize()
        {
            TraceMethod("AddVideoResize", "Main");

            // If Init fails, the resize steps are skipped and _videoOutputPin keeps its old value,
            // but execution still continues to the effects decoder part.
            videoResizeFilter = new DSResize();
            if (videoResizeFilter.Init(filterGraph))
            {
                ((DSSimpleBaseFilter)videoResizeFilter).ConnectIn(filterGraph, _videoOutputPin, false, false, (ICaptureGraphBuilder2)null);

                if (_videoOutputPin != null)
                {
                    Marshal.ReleaseComObject(_videoOutputPin);
                    _videoOutputPin = null;
                }

                ((DSSimpleBaseFilter)videoResizeFilter).GetOut(out _videoOutputPin);

                // The crop, resize and source-size properties are set only when the filter reports
                // it is connected.
                if (videoResizeFilter.Connected)
                {
                    videoResizeFilter.CropBottom = Video_Crop_Bottom;
                    videoResizeFilter.CropLeft = Video_Crop_Left;
                    videoResizeFilter.CropRight = Video_Crop_Right;
                    videoResizeFilter.CropTop = Video_Crop_Top;
                    videoResizeFilter.Width = Video_Resize_NewWidth;
                    videoResizeFilter.Height = Video_Resize_NewHeight;
                    videoResizeFilter.LetterBox = Video_Resize_LetterBox;
                    videoResizeFilter.Mode = Video_Resize_Mode;
                    videoResizeFilter.SrcWidth = VideoInWidth;
                    videoResizeFilter.SrcHeight = VideoInHeight;
                    videoResizeFilter.Apply();

                    // Nearest-neighbor mode derives the output size from the crop values instead
                    // of the requested size. For example, a 640x480 input with left 10, right 10,
                    // top 20 and bottom 0 gives 620x460. Every other mode uses
                    // Video_Resize_NewWidth and Video_Resize_NewHeight.
                    if (Video_Resize_Mode != VFResizeMode.NearestNeighbor)
                    {
                        outputVideoWidth = Video_Resize_NewWidth;
                        outputVideoHeight = Video_Resize_NewHeight;
                    }
                    else
                    {
                        outputVideoWidth = VideoInWidth - Video_Crop_Right - Video_Crop_Left;
                        outputVideoHeight = VideoInHeight - Video_Crop_Top - Video_Crop_Bottom;
                    }
                }
            }

            // The effects decoder is added only for the internal VideoRenderer with no rotation.
            // In every other case the resize output stays the video tail.
            if (Video_Renderer != VFVideoRendererInternal.VideoRenderer || Video_Rotation != VFRotateMode.RotateNone)
            {
                return;
            }

            try
            {
                // An earlier effects decoder is cleared and disposed, and any errors are ignored,
                // as with the audio encoders.
                if (videoEffectsDecoder != null)
                {
                    ((DSSimpleBaseFilter)videoEffectsDecoder).Clear();
                    videoEffectsDecoder.Dispose();
                    videoEffectsDecoder = null;
                }
            }
            catch
            {
            }

            DSBaseFilter effectsDecoder = new DSBaseFilter();
            ((DSMostSimpleBaseFilter)effectsDecoder).Name = "Video Effects Dec";
            videoEffectsDecoder = effectsDecoder;

            // If creation by CLSID fails, videoEffectsDecoder still holds the uninitialized
            // filter, and _videoOutputPin keeps pointing at the previous tail.
            if (!((DSSimpleBaseFilter)videoEffectsDecoder).InitCLSID(filterGraph, new Guid("1D0523AB-7E41-40e8-9A78-839E93BA9444")))
            {
                return;
            }

            videoEffectsDecoder.ConnectIn(filterGraph, _videoOutputPin, false, false, (ICaptureGraphBuilder2)null);

            if (_videoOutputPin != null)
            {
                Marshal.ReleaseComObject(_videoOutputPin);
            }

            // The field is set to null even when it was already null, so GetOut always fills it
            // from the effects decoder's output.
            _videoOutputPin = null;

            ((DSSimpleBaseFilter)videoEffectsDecoder).GetOut(out _videoOutputPin);
        }
    }
}
