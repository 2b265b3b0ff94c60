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
                Guid CLSID_DVDNavigator = new Guid("{9B8C4620-2C1A-11d0-8493-00A02438AD48}");

                SdYVA6Pk3e = VisioForge.MediaFramework.FilterGraphTools.AddFilterFromClsid(SoxpCUB1B1, CLSID_DVDNavigator, "DVD Navigator");

                MkDVkmTWoW = SdYVA6Pk3e;

                k24Vxq2W6l = (SdYVA6Pk3e) as IDvdInfo2;

                ciKp78Grvu = (SdYVA6Pk3e as IDvdControl2);
                // Both navigator interfaces are required. If either is missing, the method returns
                // without logging and the navigator filter stays in the graph.
                if (ciKp78Grvu == null || k24Vxq2W6l == null)
                {
                    return;
                }

                // A failed directory selection is only logged, and graph building carries on.
                int _hr = ciKp78Grvu.SetDVDDirectory(dYGVwJwjPH);
                if (_hr != 0)
                {
                    MediaFramework.Classes.HRESULTHelper.WriteHRError(wqnV83rjyv, _hr);
                }

                if (kvCpMmARKi.DVD_Disc_NumOfTitles <= 0)
                {
                    _videowidth = 0;
                    _videoheight = 0;
                }
                else
                {
                    // Title info must be filled before its attributes are read. With no titles,
                    // both values stay 0.
                    kvCpMmARKi.DVD_Fill_Title_Info(0);

                    _videowidth = kvCpMmARKi.DVD_Title_MainAttributes_VideoAttributes_SourceResolutionX;
                    _videoheight = GetDvdSourceResolutionY(kvCpMmARKi);
                }

                vJsp6eOZiA = true;
                DJH5tWwjCV = true;

                if (!string.IsNullOrEmpty(Custom_Video_Decoder))
                {
                    if (SPNpyYkl1m != null)
                    {
                        // The previous custom decoder is taken out of the graph and disposed
                        // before a new one replaces it.
                        ClearSimpleFilter(SPNpyYkl1m);
                        SPNpyYkl1m.Dispose();
                    }

                    SPNpyYkl1m = null;
                    SPNpyYkl1m = new DSCatFilter(FilterCategory.LegacyAmFilterCategory, Custom_Video_Decoder);

                    // If the custom decoder cannot be added, it is released and the field cleared,
                    // so the check below takes the default decoder path.
                    if (!InitCatFilter(SPNpyYkl1m, SoxpCUB1B1))
                    {
                        wqnV83rjyv.Error(ConcatObjects(oHnTMJyy7Ku0p3SDKtQ(), Custom_Video_Decoder));
                        DisposeCatFilter(SPNpyYkl1m);
                        SPNpyYkl1m = null;
                    }
                }

                // Video effects are turned off for DVD playback, so this setting reads false for
                // the rest of this method and after it returns.
                if (Video_Effects_Enabled)
                {
                    Video_Effects_Enabled = false;
                }

                // EVR is rejected for DVD. The error is logged and reported, and the method
                // returns before audio renderers and streams are built, leaving the navigator and
                // any custom decoder in the graph.
                if (Video_Renderer == VFVideoRendererInternal.EVR)
                {
                    wqnV83rjyv.Error(Qw3UFFy2A2MbHnYNLm1());
                    ShowMessage(Qw3UFFy2A2MbHnYNLm1());
                    return;
                }

                if (Video_Effects_Enabled)
                {
                    if (Video_Sample_Grabber_UseForVideoEffects)
                    {
                        H2yQqZ43F();
                    }
                    else
                    {
                        mZwHceotX();
                    }

                    Dj3Ou38OK();

                    if (SPNpyYkl1m != null)
                    {
                        InitVideoRendererClassic_WithSampleGrabber();
                    }
                }
                else
                {
                    if (SPNpyYkl1m != null)
                    {
                        InitVideoRendererClassic();
                    }
                }

                // A video renderer is created only when none exists yet. UpdateRenderer below then
                // refreshes it against this graph.
                if (_mainscreen == null)
                {
                    hyQP8BaoD();
                }

                if (SPNpyYkl1m == null)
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
                    _mainscreen.UpdateRenderer(SoxpCUB1B1);
                }

                CreateAudioRenderers();

                // Streams are rendered only after the decoder and the video and audio renderers
                // are in the graph, so RenderStream can connect to filters already added.
                RenderDVDStreams();

                if (ciKp78Grvu != null)
                {
                    // Options are set after rendering. Time code events arrive in HMSF form, and
                    // nonblocking calls return before the navigator completes them.
                    ciKp78Grvu.SetOption(DvdOptionFlag.HmsfTimeCodeEvents, true);
                    // With ResetOnStop off, a stop leaves the navigator at its position instead of
                    // returning to the start of the disc.
                    ciKp78Grvu.SetOption(DvdOptionFlag.ResetOnStop, false);
                    ciKp78Grvu.SetOption(DvdOptionFlag.EnableNonblockingAPIs, true);
                    ciKp78Grvu.SetOption(DvdOptionFlag.DisableStillThrottle, true);
                }
            }
            catch
            {
                // Any exception ends the build with a single log entry, and the caller gets no
                // error.
                wqnV83rjyv.Error(StringResources.DVDNavigator_CreateFailed);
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
                // Rendering starts from the filter already attached to the navigator's output. If
                // nothing is attached, no stream is rendered.
                DSHelper.FilterConnectedTo(SdYVA6Pk3e, PinDirection.Output, out connectedFilter);

                if (connectedFilter == null)
                {
                    return;
                }

                // A failed render is only logged, and the decoder is still wired to the video
                // renderer below.
                _hr = v1d5vqgiEN.RenderStream(null, null, SdYVA6Pk3e, null, connectedFilter);
                if (_hr != 0)
                {
                    LogError(wqnV83rjyv, wRKk8wyqJjV6dajMEBC());
                }

                int inputPins, outputPins;
                DSHelper.CountFilterPins(connectedFilter, out inputPins, out outputPins);
                // The decoder is connected to the video renderer only when it exposes output pins.
                if (outputPins > 0)
                {
                    _hr = v1d5vqgiEN.RenderStream(null, null, connectedFilter, null, _mainscreen.dsVideoRenderer);
                }

                Marshal.ReleaseComObject(connectedFilter);
                connectedFilter = null;
            }
            catch
            {
                LogError(wqnV83rjyv, wRKk8wyqJjV6dajMEBC());
            }
        }

        /// <summary>
        /// Create audio renderers, audio sample grabbers and VU meters
        /// </summary>
        private void CreateAudioRenderers()
        {
            try
            {
                // A single audio stream is assumed for DVD, so CreateAudioSampleGrabbers builds
                // only the first of its four grabbers.
                PfwVuvwMPM = 1;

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

                // Both VU meters take their audio format from the first grabber, so the grabbers
                // must exist before the meters start.
                if (Audio_Sample_Grabber_Enabled || Audio_VUMeter_Enabled || Audio_VUMeter_Pro_Enabled)
                {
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
            catch
            {
                // Any failure skips the remaining audio steps and is logged once.
                wqnV83rjyv.Error(StringResources.AudioOnly_Failed);
            }
        }

        /// <summary>
        /// Create audio sample grabbers for the required number of audio streams
        /// </summary>
        private void CreateAudioSampleGrabbers()
        {
            if (PfwVuvwMPM > 0)
            {
                UXeVNaQejb = new DSSampleGrabber();
                UXeVNaQejb.Init(SoxpCUB1B1);

                // If the interfaces fail to initialize, the grabber stays in its field
                // unconfigured.
                if (UXeVNaQejb.InitIntf())
                {
                    UXeVNaQejb.GrabberMediaType = VFSampleGrabberMediaType.Audio;
                    UXeVNaQejb.OneShot = false;
                    UXeVNaQejb.BufferSamples = true;
                    // With audio effects on, the grabber's media type is left unset.
                    if (!Audio_Effects_Enabled)
                    {
                        UXeVNaQejb.SetMediaType();
                    }

                    // Removing the handler before adding it keeps repeated calls from subscribing
                    // twice.
                    UXeVNaQejb.OnBufferCB -= new EventHandler<SampleGrabberBufferCBEventArgs>(Xdp7WkVW3);
                    UXeVNaQejb.OnBufferCB += new EventHandler<SampleGrabberBufferCBEventArgs>(Xdp7WkVW3);

                    UXeVNaQejb.MethodToCall = 1;
                    UXeVNaQejb.MediaTypeFilled = false;
                }
            }

            if (PfwVuvwMPM > 1)
            {
                DEKVDtQuqx = new DSSampleGrabber();
                DEKVDtQuqx.Init(SoxpCUB1B1);

                if (DEKVDtQuqx.InitIntf())
                {
                    DEKVDtQuqx.GrabberMediaType = VFSampleGrabberMediaType.Audio;
                    DEKVDtQuqx.OneShot = false;
                    DEKVDtQuqx.BufferSamples = true;
                    if (!Audio_Effects_Enabled)
                    {
                        DEKVDtQuqx.SetMediaType();
                    }

                    DEKVDtQuqx.OnBufferCB -= new EventHandler<SampleGrabberBufferCBEventArgs>(WJYCid44i);
                    DEKVDtQuqx.OnBufferCB += new EventHandler<SampleGrabberBufferCBEventArgs>(WJYCid44i);

                    DEKVDtQuqx.MethodToCall = 1;
                    DEKVDtQuqx.MediaTypeFilled = false;
                }
            }

            if (PfwVuvwMPM > 2)
            {
                dywVdMlGS8 = new DSSampleGrabber();
                dywVdMlGS8.Init(SoxpCUB1B1);

                if (dywVdMlGS8.InitIntf())
                {
                    dywVdMlGS8.GrabberMediaType = VFSampleGrabberMediaType.Audio;
                    dywVdMlGS8.OneShot = false;
                    dywVdMlGS8.BufferSamples = true;
                    if (!Audio_Effects_Enabled)
                    {
                        dywVdMlGS8.SetMediaType();
                    }

                    dywVdMlGS8.OnBufferCB -= new EventHandler<SampleGrabberBufferCBEventArgs>(Ftk079i21);
                    dywVdMlGS8.OnBufferCB += new EventHandler<SampleGrabberBufferCBEventArgs>(Ftk079i21);

                    dywVdMlGS8.MethodToCall = 1;
                    dywVdMlGS8.MediaTypeFilled = false;
                }
            }

            if (PfwVuvwMPM > 3)
            {
                sewVWZixD8 = new DSSampleGrabber();
                sewVWZixD8.Init(SoxpCUB1B1);

                if (sewVWZixD8.InitIntf())
                {
                    sewVWZixD8.GrabberMediaType = VFSampleGrabberMediaType.Audio;
                    sewVWZixD8.OneShot = false;
                    sewVWZixD8.BufferSamples = true;
                    if (!Audio_Effects_Enabled)
                    {
                        sewVWZixD8.SetMediaType();
                    }

                    sewVWZixD8.OnBufferCB -= new EventHandler<SampleGrabberBufferCBEventArgs>(ObN8A5oWa);
                    sewVWZixD8.OnBufferCB += new EventHandler<SampleGrabberBufferCBEventArgs>(ObN8A5oWa);

                    sewVWZixD8.MethodToCall = 1;
                    sewVWZixD8.MediaTypeFilled = false;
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
                // An existing meter is reused, and its format is refreshed from the first grabber
                // on each call.
                if (gfFVG8vqAB == null)
                {
                    gfFVG8vqAB = new DSVUMeter();
                }

                gfFVG8vqAB.SampleRate = GetSampleGrabberSampleRate(UXeVNaQejb);
                gfFVG8vqAB.Channels = GetSampleGrabberChannels(UXeVNaQejb);
                gfFVG8vqAB.BytesPerSecond = GetSampleGrabberBytesPerSecond(UXeVNaQejb);
                SetVUMeterBitsPerSample(gfFVG8vqAB, GetSampleGrabberBitsPerSample(UXeVNaQejb));
                gfFVG8vqAB.BlockAlign = GetSampleGrabberBlockAlign(UXeVNaQejb);

                gfFVG8vqAB.OnAudioVUMeter -= _onAudioVUMeter;
                gfFVG8vqAB.OnAudioVUMeter += _onAudioVUMeter;

                // The meter starts only after its format is set. Any failure is swallowed, and
                // playback goes on without the meter.
                gfFVG8vqAB.Start();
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
                if (v3PVIg4BsA == null)
                {
                    v3PVIg4BsA = new VisioForge.Shared.NAudio.VisioForge.NAVUMeter();
                }

                SetNAVUMeterSampleRate(v3PVIg4BsA, GetSampleGrabberSampleRate(UXeVNaQejb));
                v3PVIg4BsA.Channels = UXeVNaQejb.Channels;
                v3PVIg4BsA.BitsPerSample = GetSampleGrabberBitsPerSample(UXeVNaQejb);
                SetNAVUMeterVolume(v3PVIg4BsA, dWgVcsBEFx);

                v3PVIg4BsA.OnAudioVolume -= _onAudioVUMeterProVolume;
                v3PVIg4BsA.OnAudioVolume += _onAudioVUMeterProVolume;

                v3PVIg4BsA.OnFFTCalculated -= _onAudioVUMeterProFFTCalculated;
                v3PVIg4BsA.OnFFTCalculated += _onAudioVUMeterProFFTCalculated;

                v3PVIg4BsA.OnMaximumCalculated -= _onAudioVUMeterProMaximumCalculated;
                v3PVIg4BsA.OnMaximumCalculated += _onAudioVUMeterProMaximumCalculated;

                InitNAVUMeter(v3PVIg4BsA);
            }
            catch
            {
            }
        }
    }
}
