/*
 * Builds the DirectShow playback graph for a DVD source. CreateDVDSource adds the DVD navigator
 * filter to _playerGraph and obtains its IDvdInfo2 and IDvdControl2 interfaces. It points the
 * navigator at _sourceFilename, takes the frame size from the title data in _mediaInfo, picks a
 * video renderer path, creates the audio chain, and connects the navigator through
 * RenderDVDStreams before setting navigator options. CreateAudioRenderers adds renderers, optional
 * effects and sample grabbers, renders the audio streams, and only then starts the VU meters,
 * which read their format from the first grabber. The outer methods log exceptions instead of
 * rethrowing, while the meter starters ignore them.
 */
using System;
using System.Runtime.InteropServices;

using DirectShowLib;
using DirectShowLib.Dvd;
using VisioForge.MediaFramework;
using VisioForge.MediaFramework.Classes;
using VisioForge.Types;

namespace VisioForge.Controls.MediaPlayer
{
    /// <summary>
    /// Media player control class.
    /// </summary>
    public sealed partial class MediaPlayerSlave : IDisposable
    {
        /// <summary>
        /// Create and initialize video source object: DVD navigator
        /// </summary>
        private void CreateDVDSource()
        {
            try
            {
                // The navigator is created by class id through the filter-graph helper, which adds
                // it to _playerGraph under the name "DVD Navigator".
                Guid CLSID_DVDNavigator = new Guid("{9B8C4620-2C1A-11d0-8493-00A02438AD48}");

                _sourceBaseFilter = VisioForge.MediaFramework.FilterGraphTools.AddFilterFromClsid(_playerGraph, CLSID_DVDNavigator, "DVD Navigator");

                // The navigator acts as its own output filter, so the same object fills both
                // fields for code that expects a separate output filter.
                _sourceOutputFilter = _sourceBaseFilter;

                _dvdInfo2 = (_sourceBaseFilter) as IDvdInfo2;

                // Both interfaces come from the same COM object via "as". If either is
                // unsupported, the method returns before any renderer or audio setup, and only the
                // navigator is left in the graph.
                _dvdControl = (_sourceBaseFilter as IDvdControl2);
                if (_dvdControl == null || _dvdInfo2 == null)
                {
                    return;
                }

                // A nonzero HRESULT is only logged, and setup continues even if the directory
                // could not be set.
                int _hr = _dvdControl.SetDVDDirectory(_sourceFilename);
                if (_hr != 0)
                {
                    MediaFramework.Classes.HRESULTHelper.WriteHRError(ClassLogger, _hr);
                }

                // With no titles reported, the frame size is recorded as 0 by 0. Otherwise title
                // 0's information is filled first, because the resolution values read next come
                // from that fill.
                if (_mediaInfo.DVD_Disc_NumOfTitles <= 0)
                {
                    _videowidth = 0;
                    _videoheight = 0;
                }
                else
                {
                    _mediaInfo.DVD_Fill_Title_Info(0);

                    _videowidth = _mediaInfo.DVD_Title_MainAttributes_VideoAttributes_SourceResolutionX;
                    _videoheight = GetDvdSourceResolutionY(_mediaInfo);
                }

                // Both flags are set without checking which streams the disc actually has.
                _hasVideo = true;
                _hasAudio = true;

                // A named custom decoder replaces any earlier category filter, which is cleared
                // from the graph and disposed first so the field never holds two. If InitCatFilter
                // fails, the decoder name is logged and the field goes back to null, which later
                // selects the automatic renderer path.
                if (!string.IsNullOrEmpty(Custom_Video_Decoder))
                {
                    if (_catFilter != null)
                    {
                        ClearSimpleFilter(_catFilter);
                        _catFilter.Dispose();
                    }

                    _catFilter = null;
                    _catFilter = new DSCatFilter(FilterCategory.LegacyAmFilterCategory, Custom_Video_Decoder);

                    if (!InitCatFilter(_catFilter, _playerGraph))
                    {
                        ClassLogger.Error(ConcatObjects(oHnTMJyy7Ku0p3SDKtQ(), Custom_Video_Decoder));
                        DisposeCatFilter(_catFilter);
                        _catFilter = null;
                    }
                }

                if (Video_Effects_Enabled)
                {
                    Video_Effects_Enabled = false;
                }

                // With the EVR renderer, the method logs and shows the same message and then
                // stops. Audio renderers, stream rendering and navigator options are not set up in
                // that case.
                if (Video_Renderer == VFVideoRendererInternal.EVR)
                {
                    ClassLogger.Error(Qw3UFFy2A2MbHnYNLm1());
                    ShowMessage(Qw3UFFy2A2MbHnYNLm1());
                    return;
                }

                if (Video_Effects_Enabled)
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

                    if (_catFilter != null)
                    {
                        InitVideoRendererClassic_WithSampleGrabber();
                    }
                }
                else
                {
                    // A custom decoder in the graph selects the classic renderer setup.
                    if (_catFilter != null)
                    {
                        InitVideoRendererClassic();
                    }
                }

                // The renderer object is created only when none exists yet.
                if (_mainscreen == null)
                {
                    InitVideoRenderer();
                }

                // Without a custom decoder, the automatic renderer setup is used instead of the
                // classic one.
                if (_catFilter == null)
                {
                    if (Video_Effects_Enabled)
                    {
                        InitVideoRendererAuto_WithSampleGrabber();
                    }
                    else
                    {
                        InitVideoRendererAuto();
                    }
                }

                if (_mainscreen != null)
                {
                    // The renderer is given the graph once the video chain has been chosen.
                    _mainscreen.UpdateRenderer(_playerGraph);
                }

                // Audio renderers are created before RenderDVDStreams connects the navigator's
                // outputs.
                CreateAudioRenderers();

                RenderDVDStreams();

                // The earlier return guarantees _dvdControl is set here. The options request HMSF
                // time-code events, keep the position on stop, make DVD API calls nonblocking and
                // disable still-frame throttling.
                if (_dvdControl != null)
                {
                    _dvdControl.SetOption(DvdOptionFlag.HmsfTimeCodeEvents, true);
                    _dvdControl.SetOption(DvdOptionFlag.ResetOnStop, false);
                    _dvdControl.SetOption(DvdOptionFlag.EnableNonblockingAPIs, true);
                    _dvdControl.SetOption(DvdOptionFlag.DisableStillThrottle, true);
                }
            }
            catch
            {
                // Any exception is logged with a fixed message, and the graph is left as far as it
                // got.
                ClassLogger.Error(StringResources.DVDNavigator_CreateFailed);
            }
        }

        /// <summary>
        /// Render output streams of the DVD navigator
        /// </summary>
        private void RenderDVDStreams()
        {
            int _hr = 0;

            try
            {
                IBaseFilter connectedFilter;
                // The lookup finds a filter attached to the navigator's output side. If nothing is
                // attached, nothing is rendered.
                DSHelper.FilterConnectedTo(_sourceBaseFilter, PinDirection.Output, out connectedFilter);

                if (connectedFilter == null)
                {
                    return;
                }

                // Null category and media type let the capture graph builder choose the navigator
                // pin and add any intermediate filters needed to reach connectedFilter. A failure
                // is logged, and the method still continues.
                _hr = _captureBuilder.RenderStream(null, null, _sourceBaseFilter, null, connectedFilter);
                if (_hr != 0)
                {
                    LogError(ClassLogger, wRKk8wyqJjV6dajMEBC());
                }

                int inputPins, outputPins;
                // The connected filter is rendered on to _mainscreen's video renderer only when it
                // has output pins. _mainscreen must be non-null by this point.
                DSHelper.CountFilterPins(connectedFilter, out inputPins, out outputPins);
                if (outputPins > 0)
                {
                    _hr = _captureBuilder.RenderStream(null, null, connectedFilter, null, _mainscreen.dsVideoRenderer);
                }

                // This releases the COM reference handed out by FilterConnectedTo.
                Marshal.ReleaseComObject(connectedFilter);
                connectedFilter = null;
            }
            catch
            {
                LogError(ClassLogger, wRKk8wyqJjV6dajMEBC());
            }
        }

        /// <summary>
        /// Create audio renderers, audio sample grabbers and VU meters
        /// </summary>
        private void CreateAudioRenderers()
        {
            try
            {
                // A DVD is treated as one audio stream. This count decides how many grabbers
                // CreateAudioSampleGrabbers builds, here just the first.
                _audioStreamCount = 1;

                // For maximal-speed playback, null renderers take the place of audio output.
                if (MaximalSpeedPlayback)
                {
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

                // Sample grabbers are needed for raw sample access and for either kind of meter.
                // They are added before RenderAudioStreams so they become part of the rendered
                // chain.
                if (Audio_Sample_Grabber_Enabled || Audio_VUMeter_Enabled || Audio_VUMeter_Pro_Enabled)
                {
                    CreateAudioSampleGrabbers();
                }

                RenderAudioStreams();

                // Both meters read format values from _audioSampleGrabber1, so they start only
                // after the streams are rendered.
                if (Audio_VUMeter_Enabled)
                {
                    StartVUMeter();
                }

                if (Audio_VUMeter_Pro_Enabled)
                {
                    StartProVUMeter();
                }

                _AddAudioInputFiles();

                // Interfaces are initialised last, after every audio filter and input file has
                // been added.
                _InitInterfaces();
            }
            catch
            {
                ClassLogger.Error(StringResources.AudioOnly_Failed);
            }
        }

        /// <summary>
        /// Create audio sample grabbers for the required number of audio streams
        /// </summary>
        private void CreateAudioSampleGrabbers()
        {
            // Each block builds grabber n when _audioStreamCount exceeds n minus 1, so a count of
            // 2 builds grabbers 1 and 2. If InitIntf fails, the grabber stays in its field but is
            // not configured.
            if (_audioStreamCount > 0)
            {
                _audioSampleGrabber1 = new DSSampleGrabber();
                _audioSampleGrabber1.Init(_playerGraph);

                if (_audioSampleGrabber1.InitIntf())
                {
                    _audioSampleGrabber1.GrabberMediaType = VFSampleGrabberMediaType.Audio;
                    // With OneShot off and buffering on, the grabber keeps passing and buffering
                    // samples instead of stopping after the first.
                    _audioSampleGrabber1.OneShot = false;
                    _audioSampleGrabber1.BufferSamples = true;
                    // The audio media type is fixed only when audio effects are off. With effects
                    // enabled, the grabber's type is left unset.
                    if (!Audio_Effects_Enabled)
                    {
                        _audioSampleGrabber1.SetMediaType();
                    }

                    // Removing the handler before adding it keeps a single subscription even if
                    // this method runs again.
                    _audioSampleGrabber1.OnBufferCB -= new EventHandler<SampleGrabberBufferCBEventArgs>(OnAudioGrabberFrame1);
                    _audioSampleGrabber1.OnBufferCB += new EventHandler<SampleGrabberBufferCBEventArgs>(OnAudioGrabberFrame1);

                    _audioSampleGrabber1.MethodToCall = 1;
                    _audioSampleGrabber1.MediaTypeFilled = false;
                }
            }

            // Same setup as the first grabber, with OnAudioGrabberFrame2 as its callback.
            if (_audioStreamCount > 1)
            {
                _audioSampleGrabber2 = new DSSampleGrabber();
                _audioSampleGrabber2.Init(_playerGraph);

                if (_audioSampleGrabber2.InitIntf())
                {
                    _audioSampleGrabber2.GrabberMediaType = VFSampleGrabberMediaType.Audio;
                    _audioSampleGrabber2.OneShot = false;
                    _audioSampleGrabber2.BufferSamples = true;
                    if (!Audio_Effects_Enabled)
                    {
                        _audioSampleGrabber2.SetMediaType();
                    }

                    _audioSampleGrabber2.OnBufferCB -= new EventHandler<SampleGrabberBufferCBEventArgs>(OnAudioGrabberFrame2);
                    _audioSampleGrabber2.OnBufferCB += new EventHandler<SampleGrabberBufferCBEventArgs>(OnAudioGrabberFrame2);

                    _audioSampleGrabber2.MethodToCall = 1;
                    _audioSampleGrabber2.MediaTypeFilled = false;
                }
            }

            // Same setup for the third grabber, with OnAudioGrabberFrame3.
            if (_audioStreamCount > 2)
            {
                _audioSampleGrabber3 = new DSSampleGrabber();
                _audioSampleGrabber3.Init(_playerGraph);

                if (_audioSampleGrabber3.InitIntf())
                {
                    _audioSampleGrabber3.GrabberMediaType = VFSampleGrabberMediaType.Audio;
                    _audioSampleGrabber3.OneShot = false;
                    _audioSampleGrabber3.BufferSamples = true;
                    if (!Audio_Effects_Enabled)
                    {
                        _audioSampleGrabber3.SetMediaType();
                    }

                    _audioSampleGrabber3.OnBufferCB -= new EventHandler<SampleGrabberBufferCBEventArgs>(OnAudioGrabberFrame3);
                    _audioSampleGrabber3.OnBufferCB += new EventHandler<SampleGrabberBufferCBEventArgs>(OnAudioGrabberFrame3);

                    _audioSampleGrabber3.MethodToCall = 1;
                    _audioSampleGrabber3.MediaTypeFilled = false;
                }
            }

            // Same setup for the fourth grabber, with OnAudioGrabberFrame4.
            if (_audioStreamCount > 3)
            {
                _audioSampleGrabber4 = new DSSampleGrabber();
                _audioSampleGrabber4.Init(_playerGraph);

                if (_audioSampleGrabber4.InitIntf())
                {
                    _audioSampleGrabber4.GrabberMediaType = VFSampleGrabberMediaType.Audio;
                    _audioSampleGrabber4.OneShot = false;
                    _audioSampleGrabber4.BufferSamples = true;
                    if (!Audio_Effects_Enabled)
                    {
                        _audioSampleGrabber4.SetMediaType();
                    }

                    _audioSampleGrabber4.OnBufferCB -= new EventHandler<SampleGrabberBufferCBEventArgs>(OnAudioGrabberFrame4);
                    _audioSampleGrabber4.OnBufferCB += new EventHandler<SampleGrabberBufferCBEventArgs>(OnAudioGrabberFrame4);

                    _audioSampleGrabber4.MethodToCall = 1;
                    _audioSampleGrabber4.MediaTypeFilled = false;
                }
            }
        }

        /// <summary>
        /// Create and start audio VU meter
        /// </summary>
        private void StartVUMeter()
        {
            try
            {
                // An existing meter is reused, and only its format values and handler are
                // refreshed.
                if (_dsVUMeter == null)
                {
                    _dsVUMeter = new DSVUMeter();
                }

                // All format values come from _audioSampleGrabber1. If that grabber is missing,
                // the exception is caught and the meter does not start, with nothing logged.
                _dsVUMeter.SampleRate = GetSampleGrabberSampleRate(_audioSampleGrabber1);
                _dsVUMeter.Channels = GetSampleGrabberChannels(_audioSampleGrabber1);
                _dsVUMeter.BytesPerSecond = GetSampleGrabberBytesPerSecond(_audioSampleGrabber1);
                SetVUMeterBitsPerSample(_dsVUMeter, GetSampleGrabberBitsPerSample(_audioSampleGrabber1));
                _dsVUMeter.BlockAlign = GetSampleGrabberBlockAlign(_audioSampleGrabber1);

                // Detaching before attaching leaves exactly one _onAudioVUMeter subscription after
                // repeated starts.
                _dsVUMeter.OnAudioVUMeter -= _onAudioVUMeter;
                _dsVUMeter.OnAudioVUMeter += _onAudioVUMeter;

                _dsVUMeter.Start();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Create and start audio level meter
        /// </summary>
        private void StartProVUMeter()
        {
            try
            {
                // An existing level meter is reused across calls.
                if (_vuMeterPro == null)
                {
                    _vuMeterPro = new VisioForge.Shared.NAudio.VisioForge.NAVUMeter();
                }

                // Sample rate and bits per sample go through the grabber helpers, while channels
                // are read directly from the grabber. The volume comes from dWgVcsBEFx.
                SetNAVUMeterSampleRate(_vuMeterPro, GetSampleGrabberSampleRate(_audioSampleGrabber1));
                _vuMeterPro.Channels = _audioSampleGrabber1.Channels;
                _vuMeterPro.BitsPerSample = GetSampleGrabberBitsPerSample(_audioSampleGrabber1);
                SetNAVUMeterVolume(_vuMeterPro, dWgVcsBEFx);

                // Each of the three handlers is detached before it is attached, so repeated calls
                // do not stack subscriptions.
                _vuMeterPro.OnAudioVolume -= _onAudioVUMeterProVolume;
                _vuMeterPro.OnAudioVolume += _onAudioVUMeterProVolume;

                _vuMeterPro.OnFFTCalculated -= _onAudioVUMeterProFFTCalculated;
                _vuMeterPro.OnFFTCalculated += _onAudioVUMeterProFFTCalculated;

                _vuMeterPro.OnMaximumCalculated -= _onAudioVUMeterProMaximumCalculated;
                _vuMeterPro.OnMaximumCalculated += _onAudioVUMeterProMaximumCalculated;

                // InitNAVUMeter runs last, once format, volume and handlers are set. Any failure
                // is ignored and leaves the meter uninitialised.
                InitNAVUMeter(_vuMeterPro);
            }
            catch
            {
            }
        }
    }
}
