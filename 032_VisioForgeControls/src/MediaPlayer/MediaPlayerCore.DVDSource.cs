/*
 * Builds the DirectShow graph for DVD playback. DVDAdd adds the DVD Navigator filter to
 * playerGraph, points it at currentFilenameOrURL and takes the video size from the first title. It
 * then routes video through an optional named decoder, optional effects or sample grabber, and the
 * video filters to the renderer, before calling DVDAudioConfigure and DVDSubpictureConfigure.
 * videoOutputFilter and audioOutputFilter record which filter the later stages attach to, so each
 * is set before those stages are added. Both methods catch any exception and log it instead of
 * throwing.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using VisioForge.MediaFramework.Classes;
using DirectShowLib;
using DirectShowLib.Dvd;
using VisioForge.Shared.Helpers;
using VisioForge.Types;

namespace VisioForge.Controls.MediaPlayer
{
    public partial class MediaPlayerCore : IDisposable, IMediaPlayerCore
    {
        /// <summary>
        /// Needs Video_Renderer to be set; if it is null, the method logs and returns before adding
        /// any filter. The order of steps matters, because each stage connects to the output of the
        /// one added before it.
        /// </summary>
        private void DVDAdd()
        {
            try
            {
                if (Video_Renderer == null)
                {
                    Logger?.Error("Video_Renderer is null, please fill it first.");
                    return;
                }

                // Create DVDNavigator filter
                this.mainSourceFilter = FilterGraphTools.AddFilterFromClsid(playerGraph, new DSFilterInitInfo(new Guid("9B8C4620-2C1A-11d0-8493-00A02438AD48"), "DVD Navigator"), null);

                // One navigator object is cast to both interfaces; if either cast gives null, the
                // method returns without a log entry, and the navigator is left in the graph.
                this.dvdNavigatorInfo = this.mainSourceFilter as IDvdInfo2;
                this.dvdNavigatorControl = this.mainSourceFilter as IDvdControl2;

                if (this.dvdNavigatorControl == null || this.dvdNavigatorInfo == null)
                {
                    return;
                }

                // A nonzero result from SetDVDDirectory is only logged, and graph building still
                // goes on.
                if (dvdNavigatorControl.SetDVDDirectory(currentFilenameOrURL) != 0)
                {
                    Logger?.Error(Yvhy1V9XS29b4gJpIB.VjWYK5HMXtJ94eJJQv.Unable_to_set_DVD_directory + " (" + currentFilenameOrURL + ")");
                }

                // The video size comes from title 0; a disc with no titles reports a size of 0 x
                // 0.
                if (dvdInfoReader.DVD_Disc_NumOfTitles > 0)
                {
                    this.FillDVDTitleInfo(dvdInfoReader, 0);

                    this.currentVideoWidth = this.dvdInfoReader.DVD_Title_MainAttributes_VideoAttributes_SourceResolutionX;
                    this.currentVideoHeight = this.dvdInfoReader.DVD_Title_MainAttributes_VideoAttributes_SourceResolutionY;
                }
                else
                {
                    this.currentVideoWidth = 0;
                    this.currentVideoHeight = 0;
                }

                // Both flags are set without checking which pins the navigator exposes.
                this.videoStreamPresent = true;
                this.audioStreamPresent = true;

                // With the WPF renderer, the method stops here, so the graph holds the navigator
                // but has no renderer, audio chain or DVD options.
                if (this.GetInternalRenderer(Video_Renderer) == VFVideoRendererInternal.WPF)
                {
                    Logger?.Error((string)this.LIPZTtf77VjVAMlk6B5());
                    MessageBox.Show(LGpTAhTo2r, Yvhy1V9XS29b4gJpIB.VjWYK5HMXtJ94eJJQv.MediaPlayerCore_DVDAdd_Please_use_WinForms_SDK_control_to_play_DVD);
                    return;
                }

                // The decoder is looked up by name in the legacy filter category. If Init fails,
                // it is disposed and set to null, and the null-conditional below then leaves
                // videoOutputFilter null.
                if (!this.IsNullOrEmptyName(Custom_Video_Decoder))
                {
                    this.customVideoDecoder = new DSCatFilter(this.Logger)
                    {
                        FilterCategory = FilterCategory.LegacyAmFilterCategory,
                        Name = Custom_Video_Decoder
                    };

                    if (!this.customVideoDecoder.Init(this.playerGraph))
                    {
                        var logger = Logger;
                        if (logger != null)
                        {
                            logger.Error(Yvhy1V9XS29b4gJpIB.VjWYK5HMXtJ94eJJQv.Unable_to_init_custom_video_decoder + Custom_Video_Decoder);
                        }

                        this.customVideoDecoder.Dispose();
                        this.customVideoDecoder = null;
                    }
                    else
                    {
                        // The decoder's input is fed from the first free navigator output carrying
                        // MPEG-2 video. That pin reference is released whether or not the
                        // connection succeeded.
                        IPin outPin = FilterHelper.GetFreePinWithMediaSubType(this.mainSourceFilter, PinDirection.Output, MediaSubType.Mpeg2Video);

                        if (this.customVideoDecoder.ConnectIn(this.playerGraph, outPin, false, false, null) != 0)
                        {
                            var logger = Logger;
                            if (logger != null)
                            {
                                logger.Error("Unable to connect video decoder to DVD source.");
                            }
                        }

                        if (outPin != null)
                        {
                            Marshal.ReleaseComObject(outPin);
                        }
                    }

                    this.videoOutputFilter = this.customVideoDecoder?.Filter;
                }
                else
                {
                    // Without a custom decoder, the later video stages connect straight to the
                    // navigator.
                    this.videoOutputFilter = this.mainSourceFilter;
                }

                // The sample grabber takes the place of the effects filter when it is chosen for
                // effects. The motion detector is added whenever any of these four options is on,
                // ChromaKey alone included.
                if (Video_Effects_Enabled || Video_Sample_Grabber_UseForVideoEffects || Video_Effects_GPU_Enabled || ChromaKey != null)
                {
                    if (Video_Sample_Grabber_UseForVideoEffects)
                    {
                        this.AddVideoSampleGrabber();
                    }
                    else
                    {
                        this.AddVideoEffects();
                    }

                    this.AddMotionDetectorEx();
                }

                this.FirstVideoRender();

                if (this.videoFilters.Count > 0)
                {
                    this.AddVideoFilters();
                }

                // A renderer that already exists is reused instead of being created again.
                if (this.mainVideoRenderer == null)
                {
                    this.AddVideoRenderer();
                }

                this.ConnectVideoRenderer();

                if (this.mainVideoRenderer != null)
                {
                    this.mainVideoRenderer.Update(this.playerGraph);
                }

                // Audio is configured only after the video chain has been connected, and
                // subpictures after audio.
                this.DVDAudioConfigure();
                this.DVDSubpictureConfigure();

                // These options make the navigator send HMSF time code events, keep its position
                // on stop, run its API calls without blocking, and turn off still throttling.
                if (this.dvdNavigatorControl != null)
                {
                    this.dvdNavigatorControl.SetOption(DvdOptionFlag.HMSFTimeCodeEvents, true);
                    this.dvdNavigatorControl.SetOption(DvdOptionFlag.ResetOnStop, false);
                    this.dvdNavigatorControl.SetOption(DvdOptionFlag.EnableNonblockingAPIs, true);
                    this.dvdNavigatorControl.SetOption(DvdOptionFlag.DisableStillThrottle, true);
                }
            }
            catch
            {
                // Any exception from the steps above ends here, so a partly built graph stays as
                // it is and only a log entry shows the failure.
                if (Logger != null)
                {
                    Logger.Error((string)this.yD2B1sfsh5PIVVZRE2Q());
                }
            }
        }

        /// <summary>
        /// Sets up the DVD audio chain and is called from DVDAdd once the video renderer is
        /// connected.
        /// </summary>
        private void DVDAudioConfigure()
        {
            IPin outPin;

            if (!this.IsNullOrEmptyName(Custom_Audio_Decoder))
            {
                this.customAudioDecoder1 = new DSCatFilter(this.Logger)
                {
                    FilterCategory = FilterCategory.LegacyAmFilterCategory,
                    Name = Custom_Audio_Decoder
                };

                if (!customAudioDecoder1.Init(playerGraph))
                {
                    var logger = Logger;
                    if (logger != null)
                    {
                        logger.Error("Unable to init custom audio decoder " + Custom_Audio_Decoder);
                    }

                    this.customAudioDecoder1.Dispose();
                    this.customAudioDecoder1 = null;
                }
                else
                {
                    // Output pins are tried in this order: AC3, then MPEG-1 audio, then MPEG-2
                    // audio. The first free match is used.
                    outPin = FilterHelper.GetFreePinWithMediaSubType(this.mainSourceFilter, PinDirection.Output, MediaSubType.DolbyAC3);

                    if (outPin == null)
                    {
                        outPin = FilterHelper.GetFreePinWithMediaSubType(this.mainSourceFilter, PinDirection.Output, MediaSubType.MPEG1Audio);
                    }

                    if (outPin == null)
                    {
                        outPin = FilterHelper.GetFreePinWithMediaSubType(this.mainSourceFilter, PinDirection.Output, MediaSubType.Mpeg2Audio);
                    }

                    if (this.customAudioDecoder1.ConnectIn(this.playerGraph, outPin, false, false, null) != 0)
                    {
                        var logger = Logger;
                        if (logger != null)
                        {
                            logger.Error("Unable to connect audio decoder to DVD source.");
                        }
                    }

                    if (outPin != null)
                    {
                        Marshal.ReleaseComObject(outPin);
                    }

                    outPin = null;
                }

                // As with video, a decoder that fails to init leaves audioOutputFilter null.
                this.audioOutputFilter = this.customAudioDecoder1?.Filter;
            }
            else
            {
                this.audioOutputFilter = this.mainSourceFilter;
            }

            try
            {
                // The DVD is counted as one audio stream, whatever number of tracks the disc
                // holds.
                this.totalAudioStreams = 1;

                // MaximalSpeedPlayback is checked first, so null renderers win over the MIDI and
                // normal renderers; only one branch runs.
                if (MaximalSpeedPlayback)
                {
                    this.AddAudioNullRenderers();
                }
                else if (Source_Mode == VFMediaPlayerSource.MIDI)
                {
                    this.AddMIDIRenderer();
                }
                else
                {
                    this.AddAudioRenderers();
                }

                if (Audio_Channel_Mapper != null)
                {
                    this.AddAudioChannelMapper();
                }

                if (Audio_Enhancer_Enabled)
                {
                    this.AddAudioEnhancer();
                }

                // The sample grabber is also added when either VU meter is on, not only when
                // grabbing is enabled.
                if (Audio_Sample_Grabber_Enabled || Audio_VUMeter_Enabled || Audio_VUMeter_Pro_Enabled)
                {
                    this.AddAudioSampleGrabber();
                }

                // Renderers are connected only after the optional mapper, enhancer and grabber are
                // in the graph, and the VU meters are added after that.
                this.ConnectAudioRenderers();
                this.ConfigureAudioEffects();

                if (Audio_VUMeter_Enabled)
                {
                    this.AddAudioVUMeter();
                }

                if (Audio_VUMeter_Pro_Enabled)
                {
                    this.AddNAVUMeter();
                }

                this.AddAudioFiles();

                AudioConfigure();
            }
            catch
            {
                // Failures in this block are logged with a DVD-audio message and are not passed up
                // to DVDAdd.
                var logger = Logger;
                if (logger != null)
                {
                    logger.Error(Yvhy1V9XS29b4gJpIB.VjWYK5HMXtJ94eJJQv.Unable_to_configure_DVD_audio_streams_);
                }
            }
        }
    }
}
