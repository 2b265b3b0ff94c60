/*
 * Builds a DirectShow filter graph for the selected source and starts playback. PlayMainPlus adds
 * a source for DVD, file, stream or MMS input and decides from media info or caller flags whether
 * video and audio exist. It then adds an optional custom decoder, effects, the screen renderer and
 * the audio chain, seeks to an optional selection and runs the graph. MainScreenFillParameters
 * copies the screen settings into the renderer object before AddVideoRenderer initializes it.
 * SetSplitter records the splitter that RenderSubtitles later searches for a free text pin, and
 * two static helpers map volume and balance onto DirectShow's ranges.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using DirectShowLib;
using DirectShowLib.SBE;
using VisioForge.MediaFramework;
using VisioForge.MediaFramework.Classes;
using VisioForge.MediaFramework.Helpers;
using VisioForge.Tools.MediaInfo;
using VisioForge.MediaPlayer.Resources;
using VisioForge.Types;

namespace VisioForge.MediaPlayer
{
    /// <summary>
    /// Media player slave video and audio player.
    /// </summary>
    public sealed partial class MediaPlayerSlave : IDisposable
    {
        /// <summary>
        /// Play video/audio.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool PlayMainPlus()
        {
            // Any exception during the build makes the method return false instead of propagating,
            // so callers only see success or failure.
            try
            {
                // The availability flags and frame size are reset first because the branches below
                // only ever raise the flags to true or set real sizes; otherwise values from a
                // previous session would leak through.
                this.FAudioAvailable = false;
                this.FVideoAvailable = false;
                this.FVideoWidth = 0;
                this.FVideoHeight = 0;

                // Every later step adds filters to dsFilterGraph, so the graph builder must be
                // added before any source.
                this.AddGraphBuilder();

                // A DVD source skips both the video chain and the audio block below; for DVD, only
                // the renderer refresh, the selection seek and Run apply.
                if (this.Source_Mode == VFMediaPlayerSource.DVD)
                {
                    this.DVDAdd();
                }
                else
                {
                    switch (this.Source_Mode)
                    {
                        case VFMediaPlayerSource.File:
                            // The new source filter is returned through dsSource.
                            this.dsFilterGraph.AddSourceFilter(this.FilenameOrURL, AppFeatures.FeatureGate.GetString(0), out this.dsSource);

                            // Audio counts as present if media info reports any audio stream or if
                            // extra audio files are listed; AddAudioFiles attaches those files
                            // later.
                            if (GetAudioStreamCount(this.FInfo) > 0 || GetStringListCount(this.FAudioFiles) > 0)
                            {
                                this.FAudioAvailable = true;
                            }

                            // Video is flagged when media info reports a stream, or when the file
                            // format matches one of these names even with zero reported video
                            // streams.
                            if (this.FInfo.Video_Streams_Count() > 0
                                || this.FInfo.FileFormat == AppFeatures.FeatureGate.GetString(10)
                                || this.FInfo.FileFormat == AppFeatures.FeatureGate.GetString(20)
                                || this.FInfo.FileFormat == AppFeatures.FeatureGate.GetString(30)
                                || this.FInfo.FileFormat == AppFeatures.FeatureGate.GetString(42))
                            {
                                this.FVideoAvailable = true;
                            }

                            break;
                        case VFMediaPlayerSource.Stream:
                            // For stream input, availability comes from the caller-set flags
                            // rather than from media info.
                            this.AddAsyncEx();
                            this.FAudioAvailable = this.Source_Stream_AudioPresent;
                            this.FVideoAvailable = this.Source_Stream_VideoPresent;
                            break;
                        case VFMediaPlayerSource.MMS:
                            // This branch sets neither availability flag itself.
                            this.AddMMSSource();
                            break;
                    }

                    // A nonzero dsVMREventID together with missing video or disabled effects only
                    // shows a message box; the build continues.
                    if (this.dsVMREventID > 0)
                    {
                        if (!this.FVideoAvailable || !this.Video_Effects_Enabled)
                        {
                            MessageBox.Show(AppFeatures.FeatureGate.GetString(62));
                        }
                    }

                    if (this.FVideoAvailable)
                    {
                        // The frame size is read from the first video stream only for file sources
                        // that report one; format-matched files without streams keep 0 x 0.
                        if (this.Source_Mode != VFMediaPlayerSource.MMS && this.Source_Mode != VFMediaPlayerSource.Stream && this.FInfo.Video_Streams_Count() > 0)
                        {
                            this.FVideoWidth = this.FInfo.Video_Width(0);
                            this.FVideoHeight = this.FInfo.Video_Height(0);
                        }

                        // A named decoder is looked up in the legacy filter category. If it cannot
                        // be initialized, it is logged, disposed and set to null, so the default
                        // render path further down is used instead.
                        if (!string.IsNullOrEmpty(this.Video_Decoder))
                        {
                            DSCatFilter decoder = new DSCatFilter();
                            SetFilterCategory(decoder, FilterCategory.LegacyAmFilterCategory);
                            decoder.Name = this.Video_Decoder;
                            this.dsVideoDecoder = decoder;

                            if (!InitCategoryFilter(this.dsVideoDecoder, this.dsFilterGraph))
                            {
                                Logger.Error(Resources.Resources.Unable_to_init_custom_video_decoder + this.Video_Decoder);
                                this.dsVideoDecoder.Dispose();
                                this.dsVideoDecoder = null;
                            }
                        }

                        // Effect and motion-detector filters are added before any rendering. When
                        // a custom decoder exists, rendering happens here, before the renderer is
                        // added; the decoder-less paths render only after AddVideoRenderer.
                        if (this.Video_Effects_Enabled)
                        {
                            this.AddVideoEffects();
                            this.AddAForgeMotionDetector();

                            if (this.dsVideoDecoder != null)
                            {
                                this.FirstRenderWithEffectsWithDecoder();
                            }
                        }
                        else if (this.dsVideoDecoder != null)
                        {
                            this.FirstRenderNoEffectsWithDecoder();
                        }

                        // The renderer is created only when dsMainScreen is null; an existing one
                        // is reused.
                        if (this.dsMainScreen == null)
                        {
                            this.AddVideoRenderer();
                        }

                        // Without a custom decoder, rendering runs now that the renderer is in the
                        // graph, choosing the effects or plain path.
                        if (this.dsVideoDecoder == null)
                        {
                            if (this.Video_Effects_Enabled)
                            {
                                this.FirstRenderWithEffects();
                            }
                            else
                            {
                                this.FirstRenderNoEffects();
                            }
                        }

                        // With extra screens, multiscreen setup runs only if enabled; with none,
                        // the main renderer is refreshed against the rendered graph.
                        if (GetScreenCount(this.FScreens) != 0)
                        {
                            if (this.MultiScreen_Enabled)
                            {
                                this.ConfigureMultiscreen();
                            }
                        }
                        else if (this.dsMainScreen != null)
                        {
                            this.dsMainScreen.UpdateRenderer(this.dsFilterGraph);
                        }

                        if (this.Debug_Mode)
                        {
                            // Debug dumps write the graph in binary and text form; Debug_Dir is
                            // concatenated directly, so it must end with a path separator.
                            SaveFilterGraphFile(this.dsFilterGraph, this.Debug_Dir + "test2_3.grf");
                            FilterGraphTools.SaveGraphAsText(this.dsFilterGraph, this.Debug_Dir + AppFeatures.FeatureGate.GetString(130));
                        }

                        // The splitter is looked up only after rendering, when it is in the graph;
                        // RenderSubtitles depends on dsSplitter set here.
                        this.SetSplitter();
                    }
                }

                // audio
                if (this.Source_Mode != VFMediaPlayerSource.DVD)
                {
                    // The audio chain is built when audio was flagged or the file format matches
                    // one of these names, but only if Audio_Play is set, which also forces the
                    // flag to true.
                    if (this.FAudioAvailable
                        || this.FInfo.FileFormat == AppFeatures.FeatureGate.GetString(152)
                        || this.FInfo.FileFormat == AppFeatures.FeatureGate.GetString(162)
                        || this.FInfo.FileFormat == AppFeatures.FeatureGate.GetString(172)
                        || this.FInfo.FileFormat == AppFeatures.FeatureGate.GetString(182)
                        || this.FInfo.FileFormat == AppFeatures.FeatureGate.GetString(192)
                        || this.FInfo.FileFormat == AppFeatures.FeatureGate.GetString(202)
                        || this.FInfo.FileFormat == AppFeatures.FeatureGate.GetString(212))
                    {
                        if (this.Audio_Play)
                        {
                            this.FAudioAvailable = true;

                            // The order matters: renderers first, then optional effects and sample
                            // grabber, then connection, then the VU meter, extra audio files and
                            // final configuration.
                            this.AddAudioRenderers();

                            if (this.Audio_Effects_Enabled)
                            {
                                this.AddAudioEffects();
                            }

                            if (this.Audio_Sample_Grabber_Enabled)
                            {
                                this.AddAudioSampleGrabber();
                            }

                            this.ConnectAudioRenderers();

                            if (this.Audio_VUMeter_Enabled)
                            {
                                this.AddAudioVUMeter();
                            }

                            this.AddAudioFiles();
                            this.AudioConfigure();
                        }
                    }
                }

                // The renderer is refreshed once before Run and again after it.
                if (this.FVideoAvailable && this.dsMainScreen != null)
                {
                    this.dsMainScreen.UpdateRenderer(this.dsFilterGraph);
                }

                if (this.Debug_Mode)
                {
                    SaveFilterGraphFile(this.dsFilterGraph, this.Debug_Dir + AppFeatures.FeatureGate.GetString(222));
                    FilterGraphTools.SaveGraphAsText(this.dsFilterGraph, this.Debug_Dir + AppFeatures.FeatureGate.GetString(250));
                }

                if (this.Selection_Active)
                {
                    // Multiplying by 10000 treats the selection as milliseconds in DirectShow's
                    // 100-ns units; 1500 becomes 15,000,000, and both ends are absolute positions.
                    long start = this.Selection_Start * 10000;
                    long stop = this.Selection_Stop * 10000;
                    this.dsMediaSeeking.SetPositions(start, AMSeekingSeekingFlags.AbsolutePositioning, stop, AMSeekingSeekingFlags.AbsolutePositioning);
                }

                int hr = this.dsMediaControl.Run();
                // Run returns S_FALSE (1) while the state change is still pending; GetState with
                // -1 (INFINITE) blocks until the transition finishes.
                if (hr == 1)
                {
                    FilterState state;
                    this.dsMediaControl.GetState(-1, out state);
                }

                if (this.FVideoAvailable && this.dsMainScreen != null)
                {
                    this.dsMainScreen.UpdateRenderer(this.dsFilterGraph);
                }

                if (this.Debug_Mode)
                {
                    SaveFilterGraphFile(this.dsFilterGraph, this.Debug_Dir + "complete.grf");
                    FilterGraphTools.SaveGraphAsText(this.dsFilterGraph, this.Debug_Dir + AppFeatures.FeatureGate.GetString(308));
                }
            }
            catch
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Rendering subtitles.
        /// </summary>
        /// <returns>TRUE if success</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool RenderSubtitles()
        {
            // Both pins are declared outside the try so the finally block can release whichever
            // one is still held after an early return or an exception.
            IPin txtpin = null;
            IPin subpin = null;
            int hr;

            try
            {
                // Without a splitter from SetSplitter, there is no pin to search, so it reports
                // failure.
                if (this.dsSplitter == null)
                {
                    return false;
                }

                VFPinList PList = new VFPinList(this.dsSplitter);

                // The loop scans output pins for the first one that is not yet connected and
                // carries a text media type.
                for (int i = 0; i < PList.Count(); i++)
                {
                    if (GetPinInfo(PList, i).dir != PinDirection.Output)
                    {
                        continue;
                    }

                    // ConnectedTo yields the peer pin when connected; that peer is released at
                    // once and the pin is skipped.
                    PList[i].ConnectedTo(out txtpin);

                    if (txtpin != null)
                    {
                        ReleaseComObject(txtpin);
                        txtpin = null;
                        continue;
                    }

                    if (DSHelper.PinHaveThisType(PList[i], DirectShowLib.MediaType.Texts))
                    {
                        // The first matching text pin is kept and marked as used, and the search
                        // stops there.
                        txtpin = PList[i];

                        // mark pin as used
                        PList.Used[i] = true;
                        break;
                    }
                }

                ClearPinList(PList);

                if (txtpin == null)
                {
                    return false;
                }

                // Any earlier subtitle filter is cleared and disposed, so repeated calls keep a
                // single instance in the graph.
                if (this.dsDirectVobSub != null)
                {
                    ClearBaseFilter(this.dsDirectVobSub);
                    this.dsDirectVobSub.Dispose();
                    this.dsDirectVobSub = null;
                }

                DSBaseFilter vobSubFilter = new DSBaseFilter();
                SetSimpleFilterName(vobSubFilter, "DirectVobSub Xi_");
                this.dsDirectVobSub = vobSubFilter;

                if (!this.dsDirectVobSub.InitCLSID(this.dsFilterGraph, new Guid("93A22E7A-5091-45ef-BA61-6DA26156A5D0")))
                {
                    return true;
                }

                this.dsDirectVobSub.GetInPin(2, out subpin);

                // A direct connection is tried first. If its HRESULT is not S_OK, Connect lets the
                // graph insert intermediate filters.
                hr = this.dsFilterGraph.ConnectDirect(txtpin, subpin, null);

                if (hr != 0)
                {
                    hr = this.dsFilterGraph.Connect(txtpin, subpin);
                }

                // free pins
                DSHelper.ReleaseCOM(txtpin);
                txtpin = null;

                DSHelper.ReleaseCOM(subpin);
                subpin = null;

                // A failed connection, by either method, returns false.
                if (hr != 0)
                {
                    return false;
                }
            }
            finally
            {
                if (txtpin != null)
                {
                    ReleaseComObject(txtpin);
                    txtpin = null;
                }

                if (subpin != null)
                {
                    ReleaseComObject(subpin);
                    subpin = null;
                }
            }

            return true;
        }

        /// <summary>
        /// Set the screen parameter fill before first render.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void MainScreenFillParameters()
        {
            // The renderer object is created lazily; all of its settings are then overwritten from
            // the player's properties.
            if (this.dsMainScreen == null)
            {
                this.dsMainScreen = new DSScreenRenderer();
            }

            // for events
            if (this.WPFFillParameters != null)
            {
                // The event fires after dsMainScreen exists but before the settings below are
                // copied onto it.
                this.WPFFillParameters(this, new EventArgs());
            }

            this.dsMainScreen.ForceRect = false;

            this.dsMainScreen.FlipVertical = this.Screen_Flip_Vertical;
            this.dsMainScreen.FlipHorizontal = this.Screen_Flip_Horizontal;

            // aspect ratio
            this.dsMainScreen.Aspect_Ratio_Override = this.Screen_Aspect_Ratio_Override;
            this.dsMainScreen.Aspect_Ratio_X = this.Screen_Aspect_Ratio_X;
            this.dsMainScreen.Aspect_Ratio_Y = this.Screen_Aspect_Ratio_Y;
            this.dsMainScreen.Renderer = ToRendererInternal(this.Video_Renderer);

            // With a host control, the renderer gets its window handle and current size, and
            // Invalidate forces a repaint. Without one, the handle and size are zero.
            if (this.FHost != null)
            {
                this.dsMainScreen.ScreenHandle = this.FHost.Handle;
                this.dsMainScreen.Width = this.FHost.Width;
                this.dsMainScreen.Height = this.FHost.Height;
                this.FHost.Invalidate();
            }
            else
            {
                this.dsMainScreen.ScreenHandle = IntPtr.Zero;
                this.dsMainScreen.Width = 0;
                this.dsMainScreen.Height = 0;
            }

            // When Screen_Stretch is false, the picture is letterboxed to keep its aspect ratio.
            this.dsMainScreen.Stretch = this.Screen_Stretch ? VFVideoRendererStretchMode.Stretch : VFVideoRendererStretchMode.Letterbox;
            this.dsMainScreen.ZoomRatio = this.FScreenZoomRatio;
            this.dsMainScreen.ZoomShiftX = this.FScreenZoomShiftX;
            this.dsMainScreen.ZoomShiftY = this.FScreenZoomShiftY;

            this.dsMainScreen.DeinterlaceVMR9Mode = this.Video_Renderer_Deinterlace_Mode;
            this.dsMainScreen.DeinterlaceVMR9UseDefault = this.Video_Renderer_Deinterlace_UseDefault;
        }

        /// <summary>
        /// Add video renderer.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddVideoRenderer()
        {
            try
            {
                // Handlers are attached and parameters filled before the input size is set and
                // InitRenderer is called, so the renderer starts with the current settings.
                this.AddVideoHandlers();
                this.MainScreenFillParameters();

                if (this.Source_Mode == VFMediaPlayerSource.File)
                {
                    // Only file sources supply the input frame size from media info; stream, MMS
                    // and DVD sources pass 0 x 0.
                    this.dsMainScreen.VideoInWidth = this.FInfo.Video_Width(0);
                    this.dsMainScreen.VideoInHeight = this.FInfo.Video_Height(0);
                }
                else
                {
                    this.dsMainScreen.VideoInWidth = 0;
                    this.dsMainScreen.VideoInHeight = 0;
                }

                this.dsMainScreen.Renderer = ToRendererInternal(this.Video_Renderer);
                this.dsMainScreen.InitRenderer(this.dsFilterGraph, 2);

                // The WPFPropertiesChangedHandlers event is raised here only for the EVR renderer.
                if (this.Video_Renderer == VFVideoRenderer.EVR)
                {
                    if (this.WPFPropertiesChangedHandlers != null)
                    {
                        this.WPFPropertiesChangedHandlers(this, new EventArgs());
                    }
                }
            }
            catch
            {
                // Failures are logged and swallowed, so PlayMainPlus continues building the graph
                // even if the renderer could not be added.
                Logger.Error(Resources.Resources.Unable_to_add_video_renderer);
            }
        }
        
        /// <summary>
        /// Set the video/audio splitter
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetSplitter()
        {
            // Any exception here is swallowed; if no splitter is found, RenderSubtitles later
            // returns false when dsSplitter is null.
            try
            {
                // find the splitter
                VisioForge.MediaFramework.Helpers.DSHelper.FindSplitter((IGraphBuilder)this.dsFilterGraph, out string SplitterName);

                // get the splitter filter
                this.dsFilterGraph.FindFilterByName(SplitterName, out this.dsSplitter);
            }
            catch
            {
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void WMVSource_Add()
        {
        }

        /// <summary>
        /// Converting Volume VF(0..1000)->DS(-10000..0)
        /// </summary>
        /// <param name="volume">Volume need to convert</param>
        /// <returns>Converted volume</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static int ConvVolume(int volume)
        {
            // The catch cannot change the outcome for in-range arithmetic; the result comes from
            // the clamp and shift below.
            int Result;

            try
            {
                // The input is clamped to 0..1000 before shifting.
                if (volume < 0)
                {
                    volume = 0;
                }
                else
                {
                    if (volume > 1000)
                    {
                        volume = 1000;
                    }
                }

                // The shift and scale map 0..1000 onto -10000..0: 500 gives -500 times 10 = -5000,
                // 1000 gives 0, and -20 clamps to 0 and gives -10000.
                volume -= 1000;
                Result = volume * 10;
            }
            catch
            {
                Result = 0;
            }

            return Result;
        }

        /// <summary>
        /// Converting Balance VF(-100..100)-DS(-10000..10000)
        /// </summary>
        /// <param name="balance">Balance to convert</param>
        /// <returns>Converted Balance</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static int ConvBalance(int balance)
        {
            int Result;

            try
            {
                // The input is clamped to -100..100 before scaling.
                if (balance < -100)
                {
                    balance = -100;
                }
                else
                {
                    if (balance > 100)
                    {
                        balance = 100;
                    }
                }

                // The scale maps -100..100 onto -10000..10000: 50 gives 5000, and 150 clamps to
                // 100 and gives 10000.
                Result = balance * 100;
            }
            catch
            {
                Result = 0;
            }

            return Result;
        }
    }
}
