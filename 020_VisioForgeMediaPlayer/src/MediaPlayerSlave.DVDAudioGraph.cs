/*
 * Builds a DirectShow playback graph for a DVD folder. DVDAdd adds the DVD navigator filter and
 * gets its info and control interfaces. It reads the picture size from the first title and renders
 * video through an optional custom decoder to the main screen. It then runs the audio chain and
 * the subpicture routing, in that order. The helpers share the graph, capture builder, navigator,
 * screen and sample-grabber fields, so the navigator and graph must exist before either configure
 * step runs.
 */
namespace VisioForge.MediaPlayer
{
    using System;
    using System.Windows.Forms;
    using DirectShowLib;
    using DirectShowLib.Dvd;
    using VisioForge.MediaFramework;
    using VisioForge.MediaFramework.Classes;
    using VisioForge.MediaFramework.Helpers;
    using VisioForge.Types;
    using VisioForge.Tools.MediaInfo;

    public sealed partial class MediaPlayerSlave : IDisposable
    {
        /// <summary>
        /// Tries three RenderStream calls in turn: the Stream media type, then no type filter, then
        /// the Audio type. It returns 0 at the first call that both returns 0 and leaves destFilter
        /// connected. For example, if the Stream attempt returns 0 but destFilter is still
        /// unconnected, the untyped attempt runs next.
        /// </summary>
        private int AudioRenderStream(IBaseFilter sourceFilter, IBaseFilter destFilter)
        {
            bool result;
            int hr;

            try
            {
                // try based on stream
                hr = this.dsCaptureBuilder.RenderStream(null, MediaType.Stream, sourceFilter, null, destFilter);
                // hr alone is not treated as success; the destination must also report a
                // connection before this attempt counts.
                result = VisioForge.Shared.Helpers.FilterHelper.IsFilterConnected(destFilter, false);
                if (hr == 0 && result)
                {
                    return 0;
                }

                // render all
                hr = this.dsCaptureBuilder.RenderStream(null, null, sourceFilter, null, destFilter);
                result = VisioForge.Shared.Helpers.FilterHelper.IsFilterConnected(destFilter, false);
                if (hr == 0 && result)
                {
                    return 0;
                }

                hr = this.dsCaptureBuilder.RenderStream(null, MediaType.Audio, sourceFilter, null, destFilter);
                result = VisioForge.Shared.Helpers.FilterHelper.IsFilterConnected(destFilter, false);
                if (hr == 0 && result)
                {
                    return 0;
                }
            }
            catch (Exception)
            {
                // An exception from any attempt skips the remaining attempts and falls through to
                // the failure return.
                Logger.Error(GetRenderAudioStreamError());
            }

            // Nonzero failure code, returned when every attempt fails or one throws.
            return -2147467259;
        }

        /// <summary>
        /// Returns false only when the navigator lacks either DVD interface or a step throws. A
        /// failing SetDVDDirectory is logged but still lets the method return true.
        /// </summary>
        private bool DVDAdd()
        {
            int hr;

            try
            {
                Guid sourceClsid = new Guid("{1b544c20-fd0b-11ce-8c63-00aa0044b51e}");

                this.dsSource = FilterGraphTools.AddFilterFromClsid(this.dsFilterGraph, sourceClsid, AppFeatures.FeatureGate.GetString(886));
                this.dsDvdInfo2 = this.dsSource as IDvdInfo2;
                this.dsDvdControl2 = this.dsSource as IDvdControl2;

                // The as-casts yield null when the filter does not expose the interface, and both
                // interfaces are required for the rest of the setup.
                if (this.dsDvdControl2 == null)
                {
                    return false;
                }

                if (this.dsDvdInfo2 == null)
                {
                    return false;
                }

                // A nonzero result is only logged, so the graph build continues with whatever
                // directory the navigator holds.
                hr = this.dsDvdControl2.SetDVDDirectory(FilenameOrURL);
                if (hr != 0)
                {
                    Logger.Error(GetSetDvdDirectoryError());
                }

                // The size comes from title 0 when at least one title exists; with no titles it is
                // reported as 0 by 0.
                if (GetDvdTitleCount(this.FInfo) > 0)
                {
                    this.FInfo.DVD_Fill_Title_Info(0);
                    this.FVideoWidth = this.FInfo.DVD_Title_MainAttributes_VideoAttributes_SourceResolutionX;
                    this.FVideoHeight = this.FInfo.DVD_Title_MainAttributes_VideoAttributes_SourceResolutionY;
                }
                else
                {
                    this.FVideoWidth = 0;
                    this.FVideoHeight = 0;
                }

                // Both flags are set for every DVD, whatever the title count turned out to be.
                this.FVideoAvailable = true;
                this.FAudioAvailable = true;

                if (!string.IsNullOrEmpty(this.Video_Decoder))
                {
                    // Any decoder from an earlier build is cleared and disposed before being
                    // replaced, so only one custom decoder instance is held.
                    if (this.dsVideoDecoder != null)
                    {
                        this.dsVideoDecoder.Clear();
                        this.dsVideoDecoder.Dispose();
                        this.dsVideoDecoder = null;
                    }

                    this.dsVideoDecoder = new DSCatFilter
                    {
                        FilterCategory = FilterCategory.LegacyAmFilterCategory,
                        Name = this.Video_Decoder
                    };

                    // On init failure the field is nulled, which sends the steps below down the
                    // no-decoder render path.
                    if (!InitCategoryFilter(this.dsVideoDecoder, this.dsFilterGraph))
                    {
                        Logger.Error(Resources.Resources.Unable_to_init_custom_video_decoder + this.Video_Decoder);
                        this.dsVideoDecoder.Dispose();
                        this.dsVideoDecoder = null;
                    }
                }

                if (this.Video_Effects_Enabled)
                {
                    // Effects are switched off for DVD and the request is reported through the
                    // error log.
                    Logger.Error(Resources.Resources.Video_effects_are_not_available_for_DVD_playback);
                    this.Video_Effects_Enabled = false;
                }

                if (this.Video_Effects_Enabled)
                {
                    this.AddVideoEffects();
                    this.AddAForgeMotionDetector();

                    if (this.dsVideoDecoder != null)
                    {
                        this.FirstRenderWithEffectsWithDecoder();
                    }
                }
                else
                {
                    // When a decoder is present, its first render runs before a video renderer is
                    // added below.
                    if (this.dsVideoDecoder != null)
                    {
                        this.FirstRenderNoEffectsWithDecoder();
                    }
                }

                if (this.dsMainScreen == null)
                {
                    // A renderer is added only when no main screen exists yet.
                    this.AddVideoRenderer();
                }

                if (this.Video_Effects_Enabled)
                {
                    if (this.dsVideoDecoder == null)
                    {
                        this.FirstRenderWithEffects();
                    }
                }
                else
                {
                    // Without a custom decoder, rendering happens only after the renderer step
                    // above.
                    if (this.dsVideoDecoder == null)
                    {
                        this.FirstRenderNoEffects();
                    }
                }

                if (this.dsMainScreen != null)
                {
                    // Binds the screen to this graph once video rendering is in place.
                    SetScreenGraph(this.dsMainScreen, this.dsFilterGraph);
                }

                // Audio is set up before the subpicture routing, which renders the navigator's
                // remaining output pins.
                this.DVDAudioConfigure();
                this.DVDSubpictureConfigure();

                if (this.dsDvdControl2 != null)
                {
                    // Timecode events are sent in hours-minutes-seconds-frames form, and Stop does
                    // not reset the navigator. DVD commands return without blocking, and
                    // still-frame throttling is turned off.
                    this.dsDvdControl2.SetOption(DvdOptionFlag.HMSFTimeCodeEvents, true);
                    this.dsDvdControl2.SetOption(DvdOptionFlag.ResetOnStop, false);
                    this.dsDvdControl2.SetOption(DvdOptionFlag.EnableNonblockingAPIs, true);
                    this.dsDvdControl2.SetOption(DvdOptionFlag.DisableStillThrottle, true);
                }
            }
            catch
            {
                Logger.Error(Resources.Resources.Unable_to_set_audio_volume);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Finds a filter fed by the navigator's output and renders the navigator's
        /// still-unconnected streams into it with no media-type restriction. If that filter then
        /// has pins in the second count, its video is rendered to the main screen.
        /// </summary>
        private void DVDSubpictureConfigure()
        {
            if (AppFeatures.FeatureGate.IsDisabled(192))
            {
                return;
            }

            try
            {
                IBaseFilter destFilter;

                // With no downstream filter there is nothing to route, so the method exits
                // quietly.
                DSHelper.FilterConnectedTo(this.dsSource, PinDirection.Output, out destFilter);

                if (destFilter == null)
                {
                    return;
                }

                // render all
                int hr = this.dsCaptureBuilder.RenderStream(null, null, this.dsSource, null, destFilter);
                if (hr != 0)
                {
                    Logger.Error(Resources.Resources.Unable_to_connect_subpicture_and_Line21);
                }

                int Fr = 0;
                int Fo = 0;

                VisioForge.Shared.Helpers.FilterHelper.CountFilterPins(destFilter, out Fr, out Fo);

                // Only the second count from CountFilterPins decides whether the video render to
                // the main screen is attempted.
                if (Fo > 0)
                {
                    hr = this.dsMainScreen.RenderToFilter(this.dsCaptureBuilder, destFilter, MediaType.Video);
                    if (hr != 0)
                    {
                        Logger.Error(GetConnectSubpictureError());
                    }
                }

                // Releases the COM reference obtained from FilterConnectedTo.
                DSHelper.ReleaseCOM(destFilter);
            }
            catch
            {
                Logger.Error(Resources.Resources.Unable_to_connect_subpicture_and_Line21);
            }
        }

        /// <summary>
        /// Sets up a single audio stream. It adds the renderers, then the optional effects and
        /// sample grabber, and then connects the chain. The VU meter runs after the connection
        /// because it reads the format from grabber 1. Audio files and the general audio setup come
        /// last. Any exception logs once and skips the remaining steps.
        /// </summary>
        private void DVDAudioConfigure()
        {
            try
            {
                // With the count fixed at 1, AddAudioSampleGrabber creates only the first grabber.
                this.FAudioStreamsCount = 1;

                AddAudioRenderers();

                if (Audio_Effects_Enabled)
                {
                    AddAudioEffects();
                }

                if (Audio_Sample_Grabber_Enabled)
                {
                    AddAudioSampleGrabber();
                }

                ConnectAudioRenderers();

                if (Audio_VUMeter_Enabled)
                {
                    AddAudioVUMeter();
                }

                AddAudioFiles();

                AudioConfigure();
            }
            catch
            {
                Logger.Error(Resources.Resources.Unable_to_configure_DVD_audio_streams_);
            }
        }

        /// <summary>
        /// Creates one grabber per audio stream, up to four. For a count of 3, grabbers 1, 2 and 3
        /// are built, and the fourth is left as it was. Each joins the graph and is set to buffer
        /// audio samples continuously.
        /// </summary>
        private void AddAudioSampleGrabber()
        {
            if (AppFeatures.FeatureGate.IsDisabled(196))
            {
                return;
            }

            if (FAudioStreamsCount > 0)
            {
                dsAudioSampleGrabber1 = new DSSampleGrabber();
                dsAudioSampleGrabber1.Init(dsFilterGraph);

                // The settings and callback are applied only when InitIntf succeeds. Otherwise the
                // field still holds the new grabber, unconfigured.
                if (dsAudioSampleGrabber1.InitIntf())
                {
                    dsAudioSampleGrabber1.GrabberMediaType = VFSampleGrabberMediaType.Audio;
                    dsAudioSampleGrabber1.OneShot = false;
                    dsAudioSampleGrabber1.BufferSamples = true;
                    dsAudioSampleGrabber1.SetMediaType();

                    // Removing before adding keeps a single subscription when the method runs
                    // again on the same object.
                    this.dsAudioSampleGrabber1.OnBufferCB -= AudioFrameCB1;
                    this.dsAudioSampleGrabber1.OnBufferCB += AudioFrameCB1;
                    this.dsAudioSampleGrabber1.MethodToCall = 1;
                    this.dsAudioSampleGrabber1.MediaTypeFilled = false;
                }
            }

            if (FAudioStreamsCount > 1)
            {
                dsAudioSampleGrabber2 = new DSSampleGrabber();
                dsAudioSampleGrabber2.Init(dsFilterGraph);

                if (dsAudioSampleGrabber2.InitIntf())
                {
                    dsAudioSampleGrabber2.GrabberMediaType = VFSampleGrabberMediaType.Audio;
                    dsAudioSampleGrabber2.OneShot = false;
                    dsAudioSampleGrabber2.BufferSamples = true;
                    dsAudioSampleGrabber2.SetMediaType();

                    this.dsAudioSampleGrabber2.OnBufferCB -= AudioFrameCB2;
                    this.dsAudioSampleGrabber2.OnBufferCB += AudioFrameCB2;
                    this.dsAudioSampleGrabber2.MethodToCall = 1;
                    this.dsAudioSampleGrabber2.MediaTypeFilled = false;
                }
            }

            if (FAudioStreamsCount > 2)
            {
                dsAudioSampleGrabber3 = new DSSampleGrabber();
                dsAudioSampleGrabber3.Init(dsFilterGraph);

                if (dsAudioSampleGrabber3.InitIntf())
                {
                    dsAudioSampleGrabber3.GrabberMediaType = VFSampleGrabberMediaType.Audio;
                    dsAudioSampleGrabber3.OneShot = false;
                    dsAudioSampleGrabber3.BufferSamples = true;
                    dsAudioSampleGrabber3.SetMediaType();

                    this.dsAudioSampleGrabber3.OnBufferCB -= AudioFrameCB3;
                    this.dsAudioSampleGrabber3.OnBufferCB += AudioFrameCB3;
                    this.dsAudioSampleGrabber3.MethodToCall = 1;
                    this.dsAudioSampleGrabber3.MediaTypeFilled = false;
                }
            }

            if (FAudioStreamsCount > 3)
            {
                dsAudioSampleGrabber4 = new DSSampleGrabber();
                dsAudioSampleGrabber4.Init(dsFilterGraph);

                if (dsAudioSampleGrabber4.InitIntf())
                {
                    dsAudioSampleGrabber4.GrabberMediaType = VFSampleGrabberMediaType.Audio;
                    dsAudioSampleGrabber4.OneShot = false;
                    dsAudioSampleGrabber4.BufferSamples = true;
                    dsAudioSampleGrabber4.SetMediaType();

                    this.dsAudioSampleGrabber4.OnBufferCB -= AudioFrameCB4;
                    this.dsAudioSampleGrabber4.OnBufferCB += AudioFrameCB4;
                    this.dsAudioSampleGrabber4.MethodToCall = 1;
                    this.dsAudioSampleGrabber4.MediaTypeFilled = false;
                }
            }
        }

        private void AddAudioVUMeter()
        {
            if (AppFeatures.FeatureGate.IsDisabled(200))
            {
                return;
            }

            try
            {
                // An existing meter is reused; only its format fields and handler are refreshed.
                if (dsVUMeter == null)
                {
                    dsVUMeter = new DSVUMeter();
                }

                // The format comes from grabber 1, so this relies on that grabber existing and
                // having its format from the connected chain.
                dsVUMeter.SampleRate = dsAudioSampleGrabber1.SampleRate;
                dsVUMeter.Channels = dsAudioSampleGrabber1.Channels;
                dsVUMeter.BytesPerSecond = GetBytesPerSecond(dsAudioSampleGrabber1);
                SetVuMeterBitsPerSample(dsVUMeter, GetBitsPerSample(dsAudioSampleGrabber1));
                SetVuMeterBlockAlign(dsVUMeter, GetBlockAlign(dsAudioSampleGrabber1));

                // Remove-then-add keeps VuMeterUpdated subscribed once across repeated calls.
                this.dsVUMeter.OnAudioVUMeter -= VuMeterUpdated;
                this.dsVUMeter.OnAudioVUMeter += VuMeterUpdated;

                // Any exception from the setup or Start is swallowed without logging, and audio
                // configuration carries on.
                dsVUMeter.Start();
            }
            catch
            {
            }
        }
    }
}
