/*
 * Builds the DirectShow playback graph for the chosen source mode and then starts it, in a fixed
 * order. PlayMainPlus first checks the decoder settings and clears the per-play stream state. It
 * then adds the graph and the source, builds the video chain (rotation, decoder, effects, output,
 * PIP, multiscreen) and then the audio chain (decoders, renderers, mapper, enhancer, grabbers,
 * meters). After that come the barcode reader, the selection range, the clock and fallback video
 * dimensions. With Play_DelayEnabled the graph is only built, and PlayDelayed starts it later. Any
 * exception is logged and turns into a false result.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;

using VisioForge.MediaFramework.Classes;
using VisioForge.MediaFramework.MediaInfo;
using DirectShowLib;
using VisioForge.Shared.Helpers;
using VisioForge.Types;

namespace VisioForge.Controls.MediaPlayer
{
    public partial class MediaPlayerCore : IDisposable, IMediaPlayerCore
    {
        /// <summary>
        /// Returns true once the graph is built, and also started unless Play_DelayEnabled is set.
        /// Returns false when a check or source step fails or an exception is thrown. Only the
        /// BluRay failure calls Clear() here; the other early returns leave any cleanup to the
        /// caller.
        /// </summary>
        private bool PlayMainPlus()
        {
            try
            {
                // Custom decoders are only supported with the File_DS engine. With any other mode
                // the player stops and reports failure before any graph is built.
                if (!string.IsNullOrEmpty(Custom_Video_Decoder) || !string.IsNullOrEmpty(Custom_Audio_Decoder))
                {
                    if (Source_Mode != VFMediaPlayerSource.File_DS)
                    {
                        if (Logger != null)
                        {
                            Logger.Error("Use File_DS source engine to use custom video/audio decoders.");
                        }

                        Stop();
                        return false;
                    }
                }

                // Clears the stream facts left over from a previous play. The checks after the
                // source step read these fields, so stale values would steer the video and audio
                // branches.
                _faceTrackingEnabled = Face_Tracking != null;
                _audioPresent = false;
                _videoPresent = false;
                _audioStreamsCount = 0;
                _videoWidth = 0;
                _videoHeight = 0;
                _videoFrameRate = 0d;

                // A negative index is clamped to 0, so Video_Stream_Index can safely be used to
                // look up file info below.
                if (Video_Stream_Index < 0)
                {
                    Video_Stream_Index = 0;
                }

                // Audio effects are applied through the audio sample grabber, so enabling effects
                // forces the grabber on.
                if (Audio_Effects_Enabled)
                {
                    Audio_Sample_Grabber_Enabled = true;
                }

                // The DVD path only adds the graph and the DVD source. It skips the whole video
                // chain here, and the audio block below also excludes DVD_DS.
                if (Source_Mode == VFMediaPlayerSource.DVD_DS)
                {
                    AddFilterGraph();
                    DVDAdd();
                }
                else
                {
                    AddFilterGraph();

                    switch (Source_Mode)
                    {
                        case VFMediaPlayerSource.MIDI:
                            AddMIDISource();
                            break;
                        case VFMediaPlayerSource.HTTP_RTSP_VLC:
                            AddNetworkSourceVLC();
                            break;
                        case VFMediaPlayerSource.BluRay:
                            if (!AddBluRaySource())
                            {
                                Clear();
                                return false;
                            }
                            break;
                        case VFMediaPlayerSource.Memory_DS:
                            AddMemorySourceDS();
                            break;
                        case VFMediaPlayerSource.File_SBE:
                            if (!AddSBESource())
                            {
                                return false;
                            }
                            break;
                        case VFMediaPlayerSource.MMS_WMV_DS:
                            AddMMSSource();
                            break;
                        case VFMediaPlayerSource.File_DS:
                        case VFMediaPlayerSource.File_FFMPEG:
                        case VFMediaPlayerSource.File_VLC:
                        case VFMediaPlayerSource.Memory_FFMPEG:
                        case VFMediaPlayerSource.Encrypted_File_DS:
                        case VFMediaPlayerSource.LAV:
                        case VFMediaPlayerSource.File_MF:
                            if (!AddFileSource())
                            {
                                return false;
                            }
                            break;
                        case VFMediaPlayerSource.DVD_DS:
                        default:
                            break;
                    }

                    // In trial mode, the message box is shown only when the source produced no
                    // video.
                    if (_trialMode > 0 && !_videoPresent)
                    {
                        MessageBoxHelper.Show(_ownerForm, "TRIAL version of SDK without restrictions.");
                    }

                    if (_videoPresent)
                    {
                        // These source modes are excluded, so their size and frame rate come from
                        // _videoFormat near the end instead of from file info.
                        if (Source_Mode != VFMediaPlayerSource.MMS_WMV_DS
                            && Source_Mode != VFMediaPlayerSource.HTTP_RTSP_VLC
                            && Source_Mode != VFMediaPlayerSource.Memory_DS
                            && Source_Mode != VFMediaPlayerSource.BluRay
                            && Source_Mode != VFMediaPlayerSource.Memory_FFMPEG
                            && _fileInfo.Video_Streams_Count() > 0)
                        {
                            VFVideoStreamInfo videoStream = _fileInfo.Video_Stream(Video_Stream_Index);
                            if (videoStream != null)
                            {
                                _videoWidth = videoStream.Width;
                                _videoHeight = videoStream.Height;
                                _videoFrameRate = videoStream.FrameRate;

                                // Only 90, 180 and 270 degrees are handled. Direct2D rotates by
                                // itself through RotationAngle, while VMR-9 and the legacy
                                // renderer get a bilinear resize filter that does the rotation.
                                // For example, Rotation 270 sets Rotate270. Other renderers get no
                                // rotation.
                                if (videoStream.Rotation == 90 || videoStream.Rotation == 180 || videoStream.Rotation == 270)
                                {
                                    if (_videoRendererSettings.VideoRendererInternal == VFVideoRendererInternal.Direct2D)
                                    {
                                        _videoRendererSettings.RotationAngle = videoStream.Rotation;
                                    }
                                    else if (_videoRendererSettings.VideoRendererInternal == VFVideoRendererInternal.VMR9
                                        || _videoRendererSettings.VideoRendererInternal == VFVideoRendererInternal.VideoRenderer)
                                    {
                                        _resizeFilter = new DSResize(Logger) { FilterMode = VFResizeFilterMode.Bilinear };

                                        if (videoStream.Rotation == 90)
                                        {
                                            _resizeFilter.RotateMode = VFRotateMode.Rotate90;
                                        }
                                        else if (videoStream.Rotation == 180)
                                        {
                                            _resizeFilter.RotateMode = VFRotateMode.Rotate180;
                                        }
                                        else
                                        {
                                            _resizeFilter.RotateMode = VFRotateMode.Rotate270;
                                        }
                                    }
                                }
                            }
                        }

                        if (!string.IsNullOrEmpty(Custom_Video_Decoder))
                        {
                            // Finds the decoder by its display name in the legacy DirectShow
                            // filter category. If Init fails, the error is logged and the decoder
                            // is dropped, so playback goes on without it.
                            _customVideoDecoder = new DSCatFilter(Logger)
                            {
                                FilterCategory = FilterCategory.LegacyAmFilterCategory,
                                Name = Custom_Video_Decoder
                            };

                            if (!_customVideoDecoder.Init(_filterGraph))
                            {
                                if (Logger != null)
                                {
                                    Logger.Error(string.Concat(Resources.Resources.Unable_to_init_custom_video_decoder, Custom_Video_Decoder));
                                }

                                _customVideoDecoder.Dispose();
                                _customVideoDecoder = null;
                            }
                        }

                        // The sample grabber takes the place of the effects filter when it is used
                        // for effects. Otherwise the effects filter is added if any effect,
                        // detection or chroma key setting is present. The effects options count
                        // only with the MadVR renderer.
                        if (Video_Sample_Grabber_UseForVideoEffects)
                        {
                            AddVideoSampleGrabber();
                        }
                        else if (_videoEffectsFilter != null
                            || _videoEffectsProcessor != null
                            || (_videoEffectsOptions != null && Video_Renderer.VideoRendererInternal == VFVideoRendererInternal.MadVR)
                            || Video_Effects_Enabled
                            || Video_Effects_GPU_Enabled
                            || ChromaKey != null
                            || Motion_Detection != null
                            || Motion_DetectionEx != null)
                        {
                            AddVideoEffects();
                        }

                        // These run in this order so that the motion detector and the first video
                        // steps sit before the optional filters and the output.
                        AddMotionDetectorEx();
                        FirstVideoRender();

                        if (_videoFilters.Count > 0)
                        {
                            AddVideoFilters();
                        }

                        // Video goes to exactly one output: the virtual camera, NDI, or a local
                        // renderer. The renderer is created only if none exists yet, and is then
                        // connected.
                        if (Virtual_Camera_Output_Enabled)
                        {
                            AddVirtualCameraOutput();
                        }
                        else if (NDI_Output != null)
                        {
                            AddNetworkStreamingNDI();
                        }
                        else
                        {
                            if (_videoRenderer == null)
                            {
                                AddVideoRenderer();
                            }

                            ConnectVideoRenderer();
                        }

                        if (_pipSources.Count > 0)
                        {
                            AddPIPDevices();
                        }

                        // If multiscreen windows are listed but MultiScreen_Enabled is off,
                        // neither multiscreen setup nor a renderer update happens in this step.
                        if (_multiscreenWindows.Count != 0)
                        {
                            if (MultiScreen_Enabled)
                            {
                                ConfigureMultiscreen();
                            }
                        }
                        else
                        {
                            if (_videoRenderer != null)
                            {
                                _videoRenderer.Update(_filterGraph);
                            }
                        }

                        MultipleVideoStreamsUpdateRendering();

                        if (Debug_Mode)
                        {
                            // This snapshot is taken before any audio is added. The play_run files
                            // saved later show the finished graph.
                            FilterGraphTools.SaveGraphFile(_filterGraph, Path.Combine(Debug_Dir, "play0.grf"));
                            FilterGraphTools.SaveGraphAsText(_filterGraph, Path.Combine(Debug_Dir, "play0.txt"), Logger);
                        }
                    }
                }

                // The audio chain is built when audio was detected, or when the file format is one
                // of these audio-only formats even if detection did not flag audio. DVD never
                // enters this block.
                if (Source_Mode != VFMediaPlayerSource.DVD_DS
                    && (_audioPresent
                        || _fileInfo.FileFormat == "MP3"
                        || _fileInfo.FileFormat == "MP2"
                        || _fileInfo.FileFormat == "WMA"
                        || _fileInfo.FileFormat == "WAV"
                        || _fileInfo.FileFormat == "OGG"
                        || _fileInfo.FileFormat == "AAC"
                        || _fileInfo.FileFormat == "M4A"))
                {
                    if (Audio_PlayAudio)
                    {
                        // If the source step left the stream count at 0, live and memory sources
                        // assume one stream. Files use their own audio stream count plus any
                        // additional audio sources: for example, 2 streams plus 1 extra file gives
                        // 3.
                        if (_audioStreamsCount == 0)
                        {
                            if (Source_Mode == VFMediaPlayerSource.DVD_DS
                                || Source_Mode == VFMediaPlayerSource.Memory_DS
                                || Source_Mode == VFMediaPlayerSource.MMS_WMV_DS
                                || Source_Mode == VFMediaPlayerSource.HTTP_RTSP_VLC)
                            {
                                _audioStreamsCount = 1;
                            }
                            else
                            {
                                _audioStreamsCount = _fileInfo.Audio_Streams_Count() + _additionalAudioSources.Count;
                            }
                        }

                        // As a last resort, the source filter is probed for an audio output pin.
                        // Finding one means 1 stream, and the pin's COM reference is released at
                        // once.
                        if (_audioStreamsCount == 0)
                        {
                            IPin audioPin = FilterGraphTools.FindPinByMediaType(_sourceFilter, PinDirection.Output, MediaType.Audio, Guid.Empty, false, true);
                            if (audioPin != null)
                            {
                                _audioStreamsCount = 1;
                                global::VisioForge.Shared.ComHelper.ReleaseComObject(audioPin);
                            }
                        }

                        if (!string.IsNullOrEmpty(Custom_Audio_Decoder))
                        {
                            AddAudioDecoders();
                        }

                        _audioPresent = true;

                        // Virtual camera and NDI outputs get no local audio renderer. With
                        // MaximalSpeedPlayback, null renderers take the audio so that nothing
                        // plays out, and MIDI uses its own renderer.
                        if (!Virtual_Camera_Output_Enabled && NDI_Output == null)
                        {
                            if (MaximalSpeedPlayback)
                            {
                                AddAudioNullRenderers();
                            }
                            else if (Source_Mode == VFMediaPlayerSource.MIDI)
                            {
                                AddMIDIRenderer();
                            }
                            else
                            {
                                AddAudioRenderers();
                            }
                        }

                        if (Audio_Channel_Mapper != null)
                        {
                            AddAudioChannelMapper();
                        }

                        if (Audio_Enhancer_Enabled)
                        {
                            AddAudioEnhancer();
                        }

                        // The VU meters depend on the audio sample grabber, so enabling either
                        // meter also adds it.
                        if (Audio_Sample_Grabber_Enabled || Audio_VUMeter_Enabled || Audio_VUMeter_Pro_Enabled)
                        {
                            AddAudioSampleGrabber();
                        }

                        // Must come after every audio filter has been added, because these steps
                        // only add filters and this call makes the connections.
                        ConnectAudioRenderers();

                        // The NDI filter's audio input is completed only after the audio renderers
                        // are connected.
                        if (NDI_Output != null && _ndiOutputFilter != null)
                        {
                            _ndiOutputFilter.ConnectAudioInFinish(_filterGraph);
                        }

                        ConfigureAudioEffects();

                        if (Audio_VUMeter_Enabled)
                        {
                            AddAudioVUMeter();
                        }

                        if (Audio_VUMeter_Pro_Enabled)
                        {
                            AddNAVUMeter();
                        }

                        AddAudioFiles();
                        AudioConfigure();
                    }
                }

                // The renderer is updated again now that the audio side is in place. DVD playback
                // also reaches this point.
                if (_videoPresent && _videoRenderer != null)
                {
                    _videoRenderer.Update(_filterGraph);
                }

                if (Barcode_Reader_Enabled)
                {
                    AddBarcodeReader();
                }

                if (Debug_Mode)
                {
                    FilterGraphTools.SaveGraphFile(_filterGraph, Path.Combine(Debug_Dir, "play_run.grf"));
                    FilterGraphTools.SaveGraphAsText(_filterGraph, Path.Combine(Debug_Dir, "play_run.txt"), Logger);
                }

                if (Selection_Active)
                {
                    _mediaSeeking.SetTimeFormat(TimeFormat.MediaTime);
                    // Converts milliseconds to DirectShow media time in 100 ns units. For example,
                    // a Selection_Start of 1500 gives 15,000,000.
                    long selectionStartTime = Selection_Start * 10000;
                    long selectionStopTime = Selection_Stop * 10000;

                    int hr = _mediaSeeking.SetPositions((DsLong)selectionStartTime, AMSeekingSeekingFlags.AbsolutePositioning, (DsLong)selectionStopTime, AMSeekingSeekingFlags.AbsolutePositioning);
                    // A failed seek is only logged; playback still starts from the default
                    // position.
                    if (hr != 0)
                    {
                        if (Logger != null)
                        {
                            Logger.Error("Unable to apply selection time. Error code is " + hr);
                        }
                    }
                }

                if (MaximalSpeedPlayback)
                {
                    // Removing the graph's reference clock makes DirectShow deliver samples
                    // without waiting for presentation times, so the media runs as fast as the
                    // filters can process it.
                    IMediaFilter IMF = _filterGraph as IMediaFilter;
                    if (IMF != null)
                    {
                        IMF.SetSyncSource(null);
                    }
                }

                // Fills in only the values that file info left unset. The frame rate is checked
                // against a small tolerance because it is a double; for example, 0.0 is replaced
                // and 29.97 is kept.
                if (_videoFormat != null)
                {
                    _videoFormat.FillMediaType();

                    if (_videoWidth == 0)
                    {
                        _videoWidth = _videoFormat.Width;
                    }

                    if (_videoHeight == 0)
                    {
                        _videoHeight = _videoFormat.Height;
                    }

                    if (Math.Abs(_videoFrameRate) < 0.01)
                    {
                        _videoFrameRate = _videoFormat.FrameRate;
                    }
                }

                // The graph stays built but stopped; PlayDelayed must be called later to run it.
                if (Play_DelayEnabled)
                {
                    return true;
                }

                StartGraph();
                return true;
            }
            catch (Exception ee)
            {
                // In debug mode, the graph as it stood when the failure happened is saved for
                // inspection.
                if (Debug_Mode)
                {
                    FilterGraphTools.SaveGraphFile(_filterGraph, Path.Combine(Debug_Dir, "play_crash.grf"));
                    FilterGraphTools.SaveGraphAsText(_filterGraph, Path.Combine(Debug_Dir, "play_crash.txt"), Logger);
                }

                if (this.Logger != null)
                {
                    this.Logger.Error("Unable to play file: " + ee.Message);
                }
            }

            return false;
        }

        /// <summary>
        /// Runs a graph that PlayMainPlus built with Play_DelayEnabled set. It does no building of
        /// its own, so it relies on that earlier call having succeeded.
        /// </summary>
        public void PlayDelayed()
        {
            StartGraph();
        }
    }
}
