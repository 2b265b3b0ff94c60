/*
 * Builds and starts the DirectShow graph for one slave player. BuildGraphAndRun creates the graph,
 * adds a source chosen by Source_Mode, builds the video chain (optional custom decoder, effects or
 * grabber filter, main renderer, multi-screen and secondary renderers), then the audio chain, then
 * applies the selection, the clock reset and the size fallbacks before calling Run. The helpers
 * share fields such as _playerGraph, _mainscreen, _catFilter, _splitter, _subtitleFilter,
 * _videoStreamsMaps and the video size and frame rate fields. InitVideoRenderer copies the size
 * fields into _mainscreen through ApplyMainScreenRendererSettings, and FindSplitterFilter fills
 * the _splitter that ConnectSubtitleFilter needs. Most helper failures are logged rather than
 * thrown, and BuildGraphAndRun returns false on a failed file open or on any exception.
 */
namespace VisioForge.Controls.MediaPlayer
{
    /// <summary>
    /// Represents a slave of MediaPlayerCore component that plays media files in sync.
    /// </summary>
    public sealed partial class MediaPlayerSlave : System.IDisposable
    {
        /// <summary>
        /// Starts playback.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool BuildGraphAndRun()
        {
            // Any exception from a helper below ends here in the outer catch, which writes the
            // play_crash debug dumps and returns false.
            try
            {
#region Init 
                // These flags are cleared before the source builders run, because the builders set
                // them and later branches read them. _hasVideo gates the video chain, and
                // _hasAudio forces the audio chain.
                _hasAudio = false;
                _hasVideo = false;

                // Zero here means unknown. Any of these still zero or near zero after building is
                // filled from _videoSampleGrabber just before Run.
                _audioStreamCount = 0;
                _videowidth = 0;
                _videoheight = 0;
                _frameRate = 0;

                if (Video_Stream_Index < 0)
                {
                    // A negative index is moved to 0 so the _mediaInfo lookups below receive a
                    // non-negative index. An index above the stream count is not checked here.
                    Video_Stream_Index = 0;
                }
#endregion

                // Holds the DirectShow HRESULTs from SetPositions and Run. Zero is S_OK, and a
                // negative value is a failure.
                int hr = 0;

                // DVD sources take their own path below (CreateDVDSource) and skip both the video chain and the
                // audio chain.
                if (Source_Mode != VisioForge.Types.VFMediaPlayerSource.DVD_DS)
                {
                    // Both branches create the graph before adding a source, so the source helpers
                    // always have a _playerGraph to add filters to.
                    CreateFilterGraph();

                    // Source modes not listed here, apart from DVD, add no source filter and pass
                    // on with _hasVideo and _hasAudio still false.
                    switch (Source_Mode)
                    {
                        case VisioForge.Types.VFMediaPlayerSource.File_DS:
                        case VisioForge.Types.VFMediaPlayerSource.File_FFMPEG:
                        case VisioForge.Types.VFMediaPlayerSource.File_VLC:
                        case VisioForge.Types.VFMediaPlayerSource.Encrypted_File_DS:
                        case VisioForge.Types.VFMediaPlayerSource.CustomSource:
                            // Only the file-like modes can stop the start early. A false return
                            // from OpenFileSource returns false before any renderer is added. The
                            // other source helpers return nothing here, so their failures show
                            // only as unset flags or as an exception.
                            bool opened = OpenFileSource();

                            if (opened == false)
                            {
                                return false;
                            }

                            break;
                        case VisioForge.Types.VFMediaPlayerSource.Memory_DS:
                            AddAsyncExSourceFilter();
                            break;
                        case VisioForge.Types.VFMediaPlayerSource.Memory_FFMPEG:
                            AddFFMPEGMemorySourceFilter();
                            break;
                        case VisioForge.Types.VFMediaPlayerSource.MMS_WMV_DS:
                            OpenNetworkSource();
                            break;
                        case VisioForge.Types.VFMediaPlayerSource.HTTP_RTSP_VLC:
                            OpenNetworkSourceFFMPEG();
                            break;
                    }

                    // When wssVK4IsIZ is above zero and there is either no video or video effects
                    // are off, a modal message box is shown, which blocks this thread until it is
                    // closed.
                    if (wssVK4IsIZ > 0)
                    {
                        if (_hasVideo == false || Video_Effects_Enabled == false)
                        {
                            System.Windows.Forms.MessageBox.Show("Unregistered version!");
                        }
                    }

                    // Every step in this block depends on _hasVideo, which only the source helpers
                    // above set.
                    if (_hasVideo) //is video?
                    {
                        // Stream info is read from _mediaInfo only for the file-like modes other
                        // than the encrypted file, and only when it reports a video stream. Other sources leave
                        // the size and rate at zero for the later fallback.
                        if (Source_Mode != VisioForge.Types.VFMediaPlayerSource.MMS_WMV_DS && Source_Mode != VisioForge.Types.VFMediaPlayerSource.HTTP_RTSP_VLC && Source_Mode != VisioForge.Types.VFMediaPlayerSource.Memory_DS && Source_Mode != VisioForge.Types.VFMediaPlayerSource.Memory_FFMPEG && Source_Mode != VisioForge.Types.VFMediaPlayerSource.Encrypted_File_DS && _mediaInfo.Video_Streams_Count() > 0)
                        {
                            // Values read here take priority. The grabber fallback before Run
                            // fills only the values still left at zero.
                            _videowidth = GetVideoWidth(_mediaInfo, Video_Stream_Index);
                            _videoheight = _mediaInfo.Video_Height(Video_Stream_Index);
                            _frameRate = GetVideoFrameRate(_mediaInfo, Video_Stream_Index);
                        }

                        // The decoder is looked up by Custom_Video_Decoder in the legacy
                        // DirectShow filter category and added to _playerGraph by Init.
                        if (IsNullOrEmpty(Custom_Video_Decoder) == false)
                        {
                            // add decoder
                            this._catFilter = new VisioForge.MediaFramework.Classes.DSCatFilter();
                            _catFilter.FilterCategory = DirectShowLib.FilterCategory.LegacyAmFilterCategory;
                            SetCatFilterName(_catFilter, Custom_Video_Decoder);
                            
                            // The Init result decides which connect path is used below: a live
                            // _catFilter selects the Classic initializers, and a null one selects
                            // the Auto initializers.
                            bool initialized = _catFilter.Init(_playerGraph);

                            // On a failed Init the decoder is disposed and nulled. The branches
                            // below then treat it as absent and connect the default way
                            // (InitVideoRendererAuto*).
                            if (initialized == false)
                            {
                                LogError(ClassLogger, ConcatObjects(GetStoredString8(), Custom_Video_Decoder));
                                _catFilter.Dispose();
                                _catFilter = null;
                            }
                        }

                        // Example: with HaliRenderer selected, effects off and the grabber flag
                        // false, this block still runs and adds the Pro effects filter. The
                        // grabber replaces that filter only when
                        // Video_Sample_Grabber_UseForVideoEffects is set.
                        if (Video_Effects_Enabled || Video_Sample_Grabber_UseForVideoEffects || Video_Renderer == VisioForge.Types.VFVideoRendererInternal.HaliRenderer)
                        {
                            if (Video_Sample_Grabber_UseForVideoEffects)
                            {
                                AddVideoGrabberFilter();
                            }
                            else
                            {
                                AddVideoEffectsProFilter();
                            }

                            InitFrameProcessors();

                            // With a decoder, the chain is connected through the sample grabber
                            // here. Without one, it is connected only after InitVideoRenderer, by
                            // InitVideoRendererAuto_WithSampleGrabber.
                            if (_catFilter != null)
                            {
                                InitVideoRendererClassic_WithSampleGrabber();
                            }
                        }
                        else if (_catFilter != null)
                        {
                            InitVideoRendererClassic();
                        }

                        // The renderer is initialized only once. An existing _mainscreen is reused.
                        if (_mainscreen == null)
                        {
                            // For network and memory sources, _videowidth and _videoheight are
                            // usually still zero here, so the renderer is set up before the
                            // grabber fallback fills them.
                            InitVideoRenderer();
                        }

                        // This test omits the HaliRenderer case. With HaliRenderer, effects off
                        // and no decoder, the chain ends in InitVideoRendererAuto even though an
                        // effects filter was added above.
                        if (Video_Effects_Enabled || Video_Sample_Grabber_UseForVideoEffects)
                        {
                            if (_catFilter == null)
                            {
                                InitVideoRendererAuto_WithSampleGrabber();
                            }
                        }
                        else if (_catFilter == null)
                        {
                            InitVideoRendererAuto();
                        }

                        // With no entries in _multiScreens, the single renderer is updated. Otherwise
                        // secondary screens are added only when MultiScreen_Enabled is set.
                        if (_multiScreens.Count == 0)
                        {
                            if (_mainscreen != null)
                            {
                                _mainscreen.UpdateRenderer(_playerGraph); //enable Video_Renderer
                            }
                        }
                        else
                        {
                            // When _multiScreens has entries but MultiScreen_Enabled is false, no
                            // renderer update runs here. The main screen still gets UpdateRenderer
                            // after the audio chain when _mainscreen is set.
                            if (MultiScreen_Enabled)
                            {
                                InitScreenRendering();
                            }
                        }

                        // Refreshes the screens created by AddSecondaryWindows against the same
                        // _playerGraph.
                        UpdateSecondaryRenderers();

                        if (Debug_Mode)
                        {
                            // Debug snapshots are written as .grf and .txt pairs: play0 after the
                            // video chain, play_run before seeking, play_last after Run and
                            // play_crash on an exception. Debug_Dir is joined by plain
                            // concatenation, so it needs its own trailing separator.
                            SaveGraphFile(_playerGraph, ConcatObjects(Debug_Dir, "play0.grf"));
                            VisioForge.MediaFramework.FilterGraphTools.SaveGraphAsText(_playerGraph, Debug_Dir + @"play0.txt");
                        }

                        // The splitter is searched for only when the source has video, so an
                        // audio-only start leaves _splitter at whatever it held before.
                        FindSplitterFilter();
                    }
                }
                else
                {
                    CreateFilterGraph();

                    // DVD playback builds its whole chain in CreateDVDSource and skips the video
                    // and audio blocks that follow.
                    CreateDVDSource();
                }

                if (Source_Mode != VisioForge.Types.VFMediaPlayerSource.DVD_DS)
                {
                    // The audio chain runs when a source helper set _hasAudio, or when _mediaInfo
                    // reports one of the listed audio-only formats. For example, an MP3 file whose
                    // source left _hasAudio false still gets audio renderers.
                    if (_hasAudio == true || (string)GetFileFormat(_mediaInfo) == "MP3" || (string)GetFileFormat(_mediaInfo) == "MP2" || (string)GetFileFormat(_mediaInfo) == "WMA" || _mediaInfo.FileFormat == "WAV" || _mediaInfo.FileFormat == "OGG" || (string)GetFileFormat(_mediaInfo) == "AAC" || _mediaInfo.FileFormat == "M4A")
                    {
                        // With Audio_Play off, nothing is added, and _hasAudio keeps the value the
                        // source gave it.
                        if (Audio_Play == true)
                        {
                            _hasAudio = true;

                            if (MaximalSpeedPlayback)
                            {
                                // For maximal speed, null renderers take the place of the usual
                                // ones. This goes with the clock reset further down.
                                _AddNullRenderers();
                            }
                            else
                            {
                                _AddRenderers();
                            }

                            if (Audio_Effects_Enabled)
                            {
                                AddAudioEffects();
                            }

                            if (Audio_Sample_Grabber_Enabled || Audio_VUMeter_Enabled || Audio_VUMeter_Pro_Enabled)
                            {
                                // The grabbers are created before RenderAudioStreams, and the VU
                                // meters start only after the streams are rendered.
                                CreateAudioSampleGrabbers();
                            }

                            RenderAudioStreams();

                            if (Audio_VUMeter_Enabled)
                            {
                                StartVUMeter();
                            }

                            if (Audio_VUMeter_Pro_Enabled)
                            {
                                StartProVUMeter();
                            }

                            _AddAudioInputFiles();

                            _InitInterfaces();
                        }
                    }
                }

                // UpdateRenderer on the main screen can run up to three times: after the video
                // chain in single-screen mode, here after the audio chain, and again after Run.
                if (_hasVideo && _mainscreen != null)
                {
                    _mainscreen.UpdateRenderer(_playerGraph);
                }

                if (Barcode_Reader_Enabled)
                {
                    InitBarcodeReader();
                }

                if (Debug_Mode)
                {
                    VisioForge.MediaFramework.FilterGraphTools.SaveGraphFile(_playerGraph, (string)ConcatObjects(Debug_Dir, @"play_run.grf"));
                    SaveGraphAsText(_playerGraph, Debug_Dir + @"play_run.txt");
                }

                if (Selection_Active)
                {
                    // The factor 10000 converts milliseconds to DirectShow reference time in 100
                    // ns units. For example, 1500 ms becomes 15,000,000 units.
                    long start = Selection_Start * 10000;
                    long stop = Selection_Stop * 10000;

                    hr = _graphMediaSeeking.SetPositions((DirectShowLib.DsLong)start, DirectShowLib.AMSeekingSeekingFlags.AbsolutePositioning, (DirectShowLib.DsLong)stop, DirectShowLib.AMSeekingSeekingFlags.AbsolutePositioning);
                    
                    // A failed seek is only logged, and playback then starts without the
                    // selection.
                    if (hr != 0)
                    {
                        ClassLogger.Error(string.Concat("Unable to apply selection time. Error code is ", hr));
                    }
                }

                if (MaximalSpeedPlayback) // reset clock
                {
                    // Clearing the sync source leaves the graph without a reference clock, so
                    // samples are rendered as they arrive instead of being paced. This must happen
                    // before Run.
                    DirectShowLib.IMediaFilter mediaFilter = _playerGraph as DirectShowLib.IMediaFilter;

                    if (mediaFilter != null)
                    {
                        SetSyncSource(mediaFilter, null);
                        mediaFilter = null;
                    }
                }

                if (_videoSampleGrabber != null)
                {
                    // FillMediaType reads the connected format. A width or height still at zero,
                    // or a frame rate below 0.01, then takes the grabber's value. For example, a
                    // network source left at 0×0 gets the grabber's frame size.
                    _videoSampleGrabber.FillMediaType();

                    if (_videowidth == 0)
                    {
                        _videowidth = _videoSampleGrabber.Width;
                    }

                    if (_videoheight == 0)
                    {
                        _videoheight = _videoSampleGrabber.Height;
                    }

                    if (Abs(_frameRate) < 0.01)
                    {
                        _frameRate = _videoSampleGrabber.FrameRate;
                    }
                }

                // S_FALSE (1), which Run returns when the state change is still pending, is not
                // negative, so it skips the block below. The method's result does not depend on
                // hr.
                hr = _graphMediaControl.Run();

                try
                {
                    if (hr < 0)
                    {
                        if (Debug_Mode)
                        {
                            SaveGraphFile(_playerGraph, Debug_Dir + @"play_run_false.grf");
                            SaveGraphAsText(_playerGraph, ConcatObjects(Debug_Dir, @"play_run_false.txt"));
                        }

                        DirectShowLib.FilterState state;
                        // Waits up to 10000 ms for a pending state change. Any exception from this
                        // wait or from the debug dump is swallowed.
                        _graphMediaControl.GetState(10000, out state);
                    }
                }
                catch
                {
                }

                if (_hasVideo && _mainscreen != null)
                {
                    _mainscreen.UpdateRenderer(_playerGraph);
                }

                if (Debug_Mode)
                {
                    SaveGraphFile(_playerGraph, Debug_Dir + @"play_last.grf");
                    SaveGraphAsText(_playerGraph, ConcatObjects(Debug_Dir, "play_last.txt"));
                }
            }
            catch (System.Exception ex)
            {
                if (Debug_Mode)
                {
                    VisioForge.MediaFramework.FilterGraphTools.SaveGraphFile(_playerGraph, Debug_Dir + @"play_crash.grf");
                    VisioForge.MediaFramework.FilterGraphTools.SaveGraphAsText(_playerGraph, Debug_Dir + @"play_crash.txt");
                }

                ClassLogger.Error("Unable to play file: " + ex.Message);
                return false;
            }

            // A true result means the graph was built and Run was called. It does not mean that
            // Run reported success.
            return true;
        }

        /// <summary>
        /// Updates renderers of secondary toplevel windows
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void UpdateSecondaryRenderers()
        {
            // Every map's screen is refreshed against the same graph, _playerGraph.
            for (int i = 0; i < _videoStreamsMaps.Count; i++)
            {
                // Screens are assigned in AddSecondaryWindows. Maps skipped there because their
                // pin was missing get no new screen.
                _videoStreamsMaps[i].Screen.UpdateRenderer(_playerGraph);
            }
        }

        /// <summary>
        /// Adds secondary toplevel windows to main audio+video graph
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void AddSecondaryWindows()
        {
            if (Afxh57ORCk2mm46rjt.lb5JcSkILaLw4eC37E.D9MTB6cc7v(152))
            {
                return;
            }

            // Without maps there is nothing to add. The renderers in _multiScreens are handled by
            // InitScreenRendering instead.
            if (_videoStreamsMaps.Count == 0)
            {
                return;
            }

            for (int i = 0; i < _videoStreamsMaps.Count; i++)
            {
                // Take next cloned VideoOutput
                DirectShowLib.IPin clonedVideoOut;
                // Map i takes output pin i + 1 of _sourceBaseFilter, so pin index 0 is never handed to a
                // secondary window. Keep this offset in line with how the pins are mapped.
                DSHelper.GetFilterVideoOutputPin(_sourceBaseFilter, out clonedVideoOut, i + 1);
                if (clonedVideoOut == null) 
                {
                    // The log uses the map index, while the requested pin is one higher. For
                    // example, a failure on map 0 logs "pin 0" although pin 1 was asked for.
                    LogError(ClassLogger, string.Concat("Unable to get mapped pin ", i));
                    continue;
                }

                // Get cloned video output format
                int cWidth, cHeight;
                // The input size of the screen comes from the format of the source pin, while the
                // output size comes from the map.
                DSHelper.GetPinVideoInfo(clonedVideoOut, out cWidth, out cHeight);

                MultipleVideoStreamsMap map = _videoStreamsMaps[i];
                VisioForge.MediaFramework.Classes.DSScreen screen = new VisioForge.MediaFramework.Classes.DSScreen();
                SetScreenHandle(screen, GetMapScreenHandle(_videoStreamsMaps[i]));
                SetScreenRenderer(screen, Video_Renderer);
                SetScreenStretch(screen, Video_Renderer_Stretch);
                screen.VideoInWidth = cWidth;
                SetScreenVideoInHeight(screen, cHeight);
                SetScreenWidth(screen, GetMapScreenWidth(_videoStreamsMaps[i]));
                screen.Height = GetMapScreenHeight(_videoStreamsMaps[i]);
                SetMapScreen(map, screen);

                // The renderer is set up in _playerGraph before connecting, so its input pin
                // exists for GetInPin below.
                InitScreenRenderer(GetMapScreen(_videoStreamsMaps[i]), _playerGraph, 0);

                // Connect!
                DirectShowLib.IPin pinIn;
                _videoStreamsMaps[i].Screen.GetInPin(1, out pinIn);
                // IGraphBuilder.Connect may insert intermediate filters between the pins. On
                // failure the map keeps its new screen, which stays unconnected, and the loop
                // continues with the next map.
                int hr = _playerGraph.Connect(clonedVideoOut, pinIn);
                if (hr != 0) 
                {
                    LogError(ClassLogger, string.Concat("Unable to connect mapped pins ", i));
                    continue;
                }
            }
        }

        /// <summary>
        /// Connects free subtitle output of the splitter to the DirectVobSub filter
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool ConnectSubtitleFilter()
        {
            // Returns false when there is no splitter, no free text pin or a failed connection. It
            // returns true on a successful connection, and also when the DirectVobSub filter
            // cannot be created.
            DirectShowLib.IPin pin = null;
            DirectShowLib.IPin textPin = null;

            try 
            {
                // No splitter means no subtitle pin to route, so FindSplitterFilter must have found one
                // first.
                if (_splitter == null)
                {
                    return false;
                }

                // Look through splitter output pins for not connected "Text" MediaType
                VFPinList pinList = new VFPinList(this._splitter);
                for (int i = 0; i < pinList.Count(); i++)
                {
                    if (pinList.PinInfo(i).dir != DirectShowLib.PinDirection.Output)
                    {
                        continue;
                    }

                    // A non-null pin from ConnectedTo means this output is already in use. That
                    // reference is released so only free pins are considered.
                    pinList[i].ConnectedTo(out pin);

                    if (pin != null)
                    {
                        ReleaseComObject(pin);
                        pin = null;
                        continue;
                    }

                    // The first free output pin that carries a text media type is chosen and
                    // marked Used in pinList.
                    if (PinHasType(pinList[i], DirectShowLib.MediaType.Texts))
                    {
                        pin = pinList[i];
                        pinList.Used[i] = true;
                        break;
                    }
                }

                pinList.Clear();

                if (pin == null)
                {
                    return false;
                }

                // An earlier subtitle filter is cleared and disposed before a new one is made, so
                // repeated calls do not add a second filter.
                if (_subtitleFilter != null)
                {
                    ClearSimpleFilter(_subtitleFilter);
                    _subtitleFilter.Dispose();
                    _subtitleFilter = null;
                }

                VisioForge.MediaFramework.Classes.DSBaseFilter filter = new VisioForge.MediaFramework.Classes.DSBaseFilter();
                filter.Name = "DirectVobSub";
                this._subtitleFilter = filter;

                // A failed InitCLSID returns true, the same result as success, and leaves the new
                // _subtitleFilter in place.
                if (!_subtitleFilter.InitCLSID(_playerGraph, new System.Guid("93A22E7A-5091-45EF-BA61-6DA26156A5D0")))
                {
                    return true;
                }

                // Render subtitle pin
                _subtitleFilter.GetInPin(2, out textPin);

                int hr;
                // If the first connect attempt fails, ConnectPins is tried as a second
                // attempt.
                hr = ConnectPinsDirect(_playerGraph, pin, textPin, null);

                if (hr != 0)
                {
                    // The second attempt may use a different connection method. Its hr alone
                    // decides the result.
                    hr = ConnectPins(_playerGraph, pin, textPin);
                }

                if (textPin != null)
                {
                    ReleaseComObject(textPin);
                    textPin = null;
                }

                // The splitter pin is released once it has been used. The finally block below
                // releases whichever pointer an early return or exception left behind.
                System.Runtime.InteropServices.Marshal.ReleaseComObject(pin);
                pin = null;

                if (hr != 0)
                {
                    return false;
                }
            }
            finally
            {
                // Each pointer is nulled after release so that no reference is released twice.
                if (pin != null)
                {
                    ReleaseComObject(pin);
                    pin = null;
                }

                if (textPin != null)
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(textPin);
                    textPin = null;
                }
            }

            return true;
        }

        /// <summary>
        /// Applies video renderer settings
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ApplyMainScreenRendererSettings()
        {
            // When D9MTB6cc7v returns true for 156, no setting is applied and _mainscreen is not
            // created here.
            if (Afxh57ORCk2mm46rjt.lb5JcSkILaLw4eC37E.D9MTB6cc7v(156))
            {
                return;
            }

            if (_mainscreen == null)
            {
                // Creating the screen on demand means InitVideoRenderer always has a _mainscreen
                // to configure.
                _mainscreen = new VisioForge.MediaFramework.Classes.DSScreen();
            }

            _mainscreen.ForceRect = false;
            _mainscreen.FlipHorizontal = Video_Renderer_Flip_Horizontal;
            SetScreenFlipVertical(_mainscreen, Video_Renderer_Flip_Vertical);

            _mainscreen.Aspect_Ratio_Override = Video_Renderer_Aspect_Ratio_Override;
            _mainscreen.Aspect_Ratio_X = Video_Renderer_Aspect_Ratio_X;
            SetScreenAspectRatioY(_mainscreen, Video_Renderer_Aspect_Ratio_Y);

            SetScreenRenderer(_mainscreen, Video_Renderer);
            _mainscreen.RotationAngle = Video_Renderer_RotationAngle;
            SetScreenBackgroundColor(_mainscreen, Video_Renderer_BackgroundColor);
                       
            if (this._hostControl != null)
            {
                // The screen size follows the host control at the time of the call. Later resizes
                // are not applied here.
                _mainscreen.Height = _hostControl.Height;
                _mainscreen.Width = _hostControl.Width;

                // The host window's handle is used only when IsControlHandleCreated allows it.
                // Otherwise the handle stays zero, and the error is logged for every renderer
                // except Video_Mixing.
                if (IsControlHandleCreated(_hostControl))
                {
                    _mainscreen.ScreenHandle = _hostControl.Handle;
                }
                else
                {
                    _mainscreen.ScreenHandle = System.IntPtr.Zero;

                    if (Video_Renderer != VisioForge.Types.VFVideoRendererInternal.Video_Mixing)
                    {
                        ClassLogger.Error("Unable to allocate window handle.");
                    }
                }

                // Invalidate asks the host to repaint, so the area behind the new renderer is
                // redrawn.
                _hostControl.Invalidate();
            }
            else
            {
                // Without a host control the screen gets a zero size and a zero handle.
                SetScreenHeight(_mainscreen, 0);
                SetScreenWidth(_mainscreen, 0);
                SetScreenHandle(_mainscreen, System.IntPtr.Zero);
            }

            // The boolean Video_Renderer_Stretch selects only between Stretch and Letterbox.
            _mainscreen.Stretch = Video_Renderer_Stretch ? VisioForge.Types.VFVideoRendererStretchMode.Stretch : VisioForge.Types.VFVideoRendererStretchMode.Letterbox;
            _mainscreen.ZoomRatio = _video_renderer_zoom_ratio;
            SetScreenZoomShiftX(_mainscreen, _video_renderer_zoom_shiftx);
            _mainscreen.ZoomShiftY = _video_renderer_zoom_shifty;

            _mainscreen.DeinterlaceMode = Video_Renderer_Deinterlace_Mode;
            _mainscreen.DeinterlaceUseDefault = Video_Renderer_Deinterlace_UseDefault;
        }

        /// <summary>
        /// Initializes video renderer
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void InitVideoRenderer()
        {
            try
            {
                // Host events are hooked before the settings are applied, so the hooks are in
                // place while the renderer is created.
                HookHostEvents();
                ApplyMainScreenRendererSettings();

                // The input size is whatever BuildGraphAndRun has read so far, which may still be
                // zero for non-file sources.
                SetScreenVideoInWidth(_mainscreen, _videowidth);
                _mainscreen.VideoInHeight = _videoheight;

                // Sets the renderer again, so it is set even when ApplyMainScreenRendererSettings
                // returned early.
                SetScreenRenderer(_mainscreen, Video_Renderer);

                // Adds the renderer to _playerGraph, so it must run after CreateFilterGraph.
                _mainscreen.InitRenderer(_playerGraph, 2);
            }
            catch
            {
                // Failures are logged, not rethrown, so Start continues with _mainscreen possibly
                // only partly set up.
                LogError(ClassLogger, Q1rKO4nZZdlBE5YFPDg());
            }
        }

        /// <summary>
        /// Finds splitter filter in the graph
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void FindSplitterFilter()
        {
            try
            {
                // The search runs only when no splitter is set. Exceptions are swallowed, which
                // leaves _splitter null, and ConnectSubtitleFilter then returns false.
                if (_splitter == null)
                {
                    string FilterName = string.Empty;

                    // FindSplitter returns only a filter name. The filter itself is then fetched
                    // from the graph by that name into _splitter.
                    DSHelper.FindSplitter((DirectShowLib.IGraphBuilder)_playerGraph, out FilterName);

                    _playerGraph.FindFilterByName(FilterName, out this._splitter);
                }
            }
            catch
            {
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void NuMhhsJN0()
        {
        }

        /// <summary>
        /// Clamps value to 0...1000 range and converts it to -10000...0 range.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static int VolumeToBasicAudio(int value)
        {
            try
            {
                // Example: -5 is clamped to 0 and returns -10000, 500 returns -5000, and 1500 is
                // clamped to 1000 and returns 0.
                if (value < 0)
                {
                    value = 0;
                }

                if (value > 1000)
                {
                    value = 1000;
                }

                // Subtracting 1000 shifts the range 0..1000 to -1000..0 before scaling.
                value -= 1000;

                // The result lies in -10000..0, the DirectShow IBasicAudio volume range in
                // hundredths of a decibel. The mapping is linear in decibels, so 500 gives -50 dB.
                return value * 10;
            }
            catch
            {
                return 0;
            }
        }
    }
}
