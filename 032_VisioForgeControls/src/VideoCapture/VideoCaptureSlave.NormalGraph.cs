/*
 * Builds the picture-in-picture part of the DirectShow graph for the slave capture object. For
 * each entry in _sourcesPIP it creates and configures the matching source (capture device, screen
 * capture, media file or IP camera) in _internalTempFilterGraph, then leaves that source's video
 * output pin in pip.dsVideoOutputPin and its size in pip.Width and pip.Height. A sample grabber
 * can optionally be chained after each source pin. Unless PIP_Mode is normal, a DSPIPSource mixer
 * is created first and each source gets a layer. The layers are tiled or placed at stored
 * coordinates, and the main _videoOutputPin and every source pin are connected into the mixer,
 * whose output then replaces _videoOutputPin.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using DirectShowLib;

using VisioForge.MediaFramework.Classes;
using VisioForge.Types;

#pragma warning disable 618

namespace VisioForge.Controls.VideoCapture
{
    /// <summary>
    /// Represents the video capture device using DirectShow. Slave-base class.
    /// </summary>
    public sealed partial class VideoCaptureSlave : System.IDisposable
    {
        /// <summary>
        /// When PIP_Mode is not normal, _videoOutputPin must already hold the main video output
        /// pin, because the mixer connects to it and then replaces it with its own output. With an
        /// empty _sourcesPIP the method does nothing. In normal mode the sources are built and
        /// sized, but nothing connects them in this method.
        /// </summary>
        private void CreateGraphNormal()
        {
            // Running size of the mixed output canvas. In tiled modes it starts at the main
            // video's input size and grows in the layout loop further down.
            int vmrWidth = 0;
            int vmrHeight = 0;
            // Normal mode skips the mixer entirely; every !normalMode branch below uses
            // FPIPRenderer, which is only created when this flag is false.
            bool normalMode = PIP_Mode == VFPIPMode.PIP_MODE_NORMAL;

            try
            {
                // With no picture-in-picture sources configured there is nothing to mix, so the
                // graph is left as it is.
                if (_sourcesPIP.Count > 0)
                {
                    // Any exception thrown during source and mixer setup ends the method without a
                    // report; only the explicit checks below reach _errorHandler.
                    try
                    {
                       if (!normalMode)
                        {
                            // видеомиксер VMR собственной персоной

                            FPIPRenderer = new DSPIPSource();

                            // The mixer filter is added to the temporary filter graph; if that
                            // fails, no source is built and the method ends after reporting.
                            if (!FPIPRenderer.Init(_internalTempFilterGraph))
                            {
                                _errorHandler.Error(ErrorsMessages.CreatingVMR9Error);
                                return;
                            }

                            FPIPRenderer.SetRenderingMode();

                            // Layer 0 is set up for the main video at the origin; source i later
                            // uses layer i + 1.
                            FPIPRenderer.SetLayerSettings(0, 255, false, false);

                            if (PIP_Mode == VFPIPMode.PIP_MODE_OFF)
                            {
                                // With PIP_MODE_OFF every layer keeps fixed coordinates. The main
                                // video fills the stored output size, and the output settings are
                                // applied now instead of after tiling.
                                FPIPRenderer.SetLayerPosition(0, 0, 0, m_set_SP_Width, m_set_SP_Height);
                                FPIPRenderer.SetOutputSettings(m_set_SP_Width, m_set_SP_Height, System.Drawing.Color.Black, string.Empty, Video_CaptureDevice_FrameRate);
                            }
                            else
                            {
                                // videomixer borders
                                FPIPRenderer.SetLayerPosition(0, 0, 0, m_set_SP_Width, m_set_SP_Height);
                                // Tiled modes start the canvas from the main video's own size, and
                                // the layout loop places source layers to the right of or below
                                // this area.
                                vmrWidth = VideoInWidth;
                                vmrHeight = VideoInHeight;
                            }
                        }

                        // get current PIP sources
                        for (int i = 0; i < _sourcesPIP.Count; i++)
                        {
                            // Each source is wrapped on its own, so an exception in one source is
                            // swallowed and the loop moves on to the next. Explicit returns
                            // further down still end the whole method.
                            try
                            {
                                VFPIP pip = _sourcesPIP[i];

                                // video capture PIP INTERNAL
                                if (pip.SourceType == VFPIPSource.PIP_Video_CaptureDevice)
                                {
                                    // obsolete
                                    IAMCrossbar crossbar = null;
                                    IAMTVTuner tuner = null;
                                    IAMTVAudio tvAudio = null;
                                    IAMAnalogVideoDecoder ivd = null;

                                    // Audio settings for the device follow the capture output
                                    // format, and MPEGLayer2 without encoding is the fallback for
                                    // any format not listed. For example, Output_Format WMV
                                    // selects WMA with EncodeAudio true.
                                    VFDirectCaptureFormat audioInfo = VFDirectCaptureFormat.MPEGLayer2;
                                    bool encode = false;
                                    
                                    if (Output_Format == VFVideoCaptureOutputFormat.MPEGDecoder)
                                    {
                                        audioInfo = VFDirectCaptureFormat.MPEG;
                                        encode = true;
                                    }
                                    else if (Output_Format == VFVideoCaptureOutputFormat.REG)
                                    {
                                        audioInfo = VFDirectCaptureFormat.WAV;
                                        encode = true;
                                    }
                                    else if (Output_Format == VFVideoCaptureOutputFormat.AAC)
                                    {
                                        audioInfo = VFDirectCaptureFormat.AAC;
                                        encode = true;
                                    }
                                    else if (Output_Format == VFVideoCaptureOutputFormat.OGG)
                                    {
                                        audioInfo = VFDirectCaptureFormat.OGG;
                                        encode = true;
                                    }
                                    else if (Output_Format == VFVideoCaptureOutputFormat.WMV)
                                    {
                                        audioInfo = VFDirectCaptureFormat.WMA;
                                        encode = true;
                                    }
                                    else if (Output_Format == VFVideoCaptureOutputFormat.MPEGDecoderMP3)
                                    {
                                        audioInfo = VFDirectCaptureFormat.MPEGLayer3;
                                        encode = true;
                                    }

                                    // The device is set up purely as a video source for mixing:
                                    // capture mode is off, there is no output file, and the
                                    // decoders come from the main object's settings.
                                    pip.dsVidCapDevice.Name = pip.Video_Capture_Device_Name;
                                    pip.dsVidCapDevice.DevicesProfiles = deviceProfiles;
                                    pip.dsVidCapDevice.VideoCaptureMode = false;                                    
                                    pip.dsVidCapDevice.CurrentDeviceAudioInfo = audioInfo;
                                    pip.dsVidCapDevice.EncodeAudio = encode;
                                    pip.dsVidCapDevice.Filename = string.Empty;
                                    pip.dsVidCapDevice.Quality = DV_Decoder_Video_Resolution;
                                    pip.dsVidCapDevice.InternalMPEGEncoder = "";
                                    pip.dsVidCapDevice.ASpecifiedAudioDecoder = MPEG_Audio_Decoder;
                                    pip.dsVidCapDevice.MPEGDecoder = MPEG_Video_Decoder;

                                    // Init adds the device to the temporary filter and capture
                                    // graphs and can hand back a crossbar interface. That
                                    // interface is released right away, and routing is set
                                    // afterwards through the device object's own
                                    // SetCrossbarRouting.
                                    if (pip.dsVidCapDevice.Init(_internalTempFilterGraph, _internalTempCaptureGraph, out crossbar, false, false))
                                    {
                                        if (crossbar != null)
                                        {
                                            Marshal.ReleaseComObject(crossbar);
                                            crossbar = null;
                                        }

                                        IAMExtTransport extTransport;

                                        // Crossbar routing uses the entry's format, audio input
                                        // and video input. A failed InitDevice is only reported,
                                        // and setup of this source continues.
                                        if (pip.dsVidCapDevice.InitDevice(_internalTempFilterGraph, out extTransport, pip.Video_Capture_Device_Format))
                                        {
                                            pip.dsVidCapDevice.SetCrossbarRouting(pip.Video_Capture_Device_Format, pip.Video_Capture_Device_AudioInput, pip.Video_Capture_Device_Input);
                                        }
                                        else
                                        {
                                            _errorHandler.Error("Unable to setup crossbar routings");
                                        }

                                        // The external transport reference returned by InitDevice
                                        // is not used in this method and is released at once.
                                        if (extTransport != null)
                                        {
                                            Marshal.ReleaseComObject(extTransport);
                                            extTransport = null;
                                        }

                                    }
                                    else
                                    {
                                        // A failed Init is reported but does not stop this source;
                                        // the pin lookup below decides whether the method
                                        // continues.
                                        _errorHandler.Error(ErrorsMessages.CapturedeviceInit + ": " + pip.dsVidCapDevice.Name);
                                    }

                                    // If Init did not set the output pin, the pin is searched for
                                    // explicitly.
                                    if (pip.dsVidCapDevice.dsVideoOutputPin == null)
                                    {
                                        pip.dsVidCapDevice.FindVideoOutputPin();
                                    }

                                    if (pip.dsVidCapDevice.dsVideoOutputPin == null)
                                    {
                                        // Without an output pin, the device's filters are removed
                                        // and the whole method returns. Later sources, sample
                                        // grabbers and the mixer connection are then never set up.
                                        _errorHandler.Error(ErrorsMessages.PIPRenderInitFailed);
                                        DestroyGraphNormalFilters(pip.dsVidCapDevice);
                                        return;
                                    }
                                    else
                                    {
                                        // This reference is the device object's own pin, which
                                        // matters when the mixer connection loop clears it.
                                        pip.dsVideoOutputPin = pip.dsVidCapDevice.dsVideoOutputPin;
                                    }

                                    if (!normalMode)
                                    {
                                        // Source i uses mixer layer i + 1 because layer 0 is the
                                        // main video.
                                        FPIPRenderer.SetLayerSettings(i + 1, 255, false, false);
                                        // In horizontal or vertical mode only the size is recorded
                                        // here, and the position is assigned by the layout loop.
                                        // In PIP_MODE_OFF the entry's own Left, Top, Width and
                                        // Height are used unchanged.
                                        if (PIP_Mode != VFPIPMode.PIP_MODE_OFF)
                                        {
                                            // vertical or horizontal
                                            pip.Width = pip.dsVidCapDevice.VideoInWidth;
                                            pip.Height = pip.dsVidCapDevice.VideoInHeight;
                                        }
                                        else
                                        {                                            
                                            FPIPRenderer.SetLayerPosition(i + 1, pip.Left, pip.Top, pip.Width, pip.Height);
                                        }
                                    }
                                    else
                                    {
                                        // std output, not change position
                                        pip.Width = pip.dsVidCapDevice.VideoInWidth;
                                        pip.Height = pip.dsVidCapDevice.VideoInHeight;
                                    }

                                    if (crossbar != null)
                                    {
                                        Marshal.ReleaseComObject(crossbar);
                                    }

                                    if (tuner != null)
                                    {
                                        Marshal.ReleaseComObject(tuner);
                                    }

                                    if (tvAudio != null)
                                    {
                                        Marshal.ReleaseComObject(tvAudio);
                                    }

                                    if (ivd != null)
                                    {
                                        Marshal.ReleaseComObject(ivd);
                                    }

                                }
                                else if (pip.SourceType == VFPIPSource.PIP_ScreenCapture)
                                {
                                    // Region, frame rate, cursor and display settings are set on
                                    // the source object before Init. After a successful Init,
                                    // Update is called; a failed Init is only reported.
                                    pip.dsScreenSource.Bottom = pip.Screen_Capture_Bottom;
                                    pip.dsScreenSource.FrameRate = pip.Screen_Capture_FrameRate;
                                    pip.dsScreenSource.FullScreen = pip.Screen_Capture_FullScreen;
                                    pip.dsScreenSource.GrabMouseCursor = pip.Screen_Capture_Grab_Mouse_Cursor;
                                    pip.dsScreenSource.Left = pip.Screen_Capture_Left;
                                    pip.dsScreenSource.Right = pip.Screen_Capture_Right;
                                    pip.dsScreenSource.Top = pip.Screen_Capture_Top;
                                    pip.dsScreenSource.DisplayIndex = pip.Screen_Capture_DisplayIndex;

                                    if (pip.dsScreenSource.Init(_internalTempFilterGraph))
                                    {
                                        pip.dsScreenSource.Update();
                                    }
                                    else
                                    {
                                        _errorHandler.Error(ErrorsMessages.PIPRenderInitFailed);
                                    }

                                    if (!normalMode)
                                    {
                                        FPIPRenderer.SetLayerSettings(i + 1, 255, false, false);

                                        // The screen source's output pin becomes the entry's pin.
                                        // In tiled modes the pin's video size sets pip.Width and
                                        // pip.Height for the layout loop.
                                        pip.dsScreenSource.GetOut(out pip.dsVideoOutputPin);

                                        if (PIP_Mode != VFPIPMode.PIP_MODE_OFF)
                                        {
                                            int dwWidth;
                                            int dwHeight;

                                            DSHelper.GetPinVideoInfo(pip.dsVideoOutputPin, out dwWidth, out dwHeight);

                                            pip.Width = dwWidth;
                                            pip.Height = dwHeight;
                                        }
                                        else
                                        {

                                            FPIPRenderer.SetLayerPosition(i + 1, pip.Left, pip.Top, pip.Width, pip.Height);
                                        }
                                    }
                                    else
                                    {
                                        // In normal mode the pin and its size are recorded without
                                        // touching the mixer.
                                        pip.dsScreenSource.GetOut(out pip.dsVideoOutputPin);
                                        int dwWidth;
                                        int dwHeight;

                                        DSHelper.GetPinVideoInfo(pip.dsVideoOutputPin, out dwWidth, out dwHeight);

                                        pip.Width = dwWidth;
                                        pip.Height = dwHeight;
                                    }
                                }
                                else if (pip.SourceType == VFPIPSource.PIP_VideoFilePlaying)
                                {
                                    // Load_Filter adds a source filter for the file to the graph.
                                    // A non-zero result is reported, but setup continues with the
                                    // color converter.
                                    int hr = Load_Filter.AddSourceFilter(pip.FileSource_Filename, string.Empty, out pip.dsFileSource.Filter);

                                    // добавляем колорспейс конверт, так как исходник могут быть любого формата,
                                    // а на каптуре он может быть только RGB

                                    if (hr != 0)
                                    {
                                        _errorHandler.Error("Unable to add PIP file source: " + pip.FileSource_Filename);
                                    }

                                    // The converter is created by name from the legacy DirectShow
                                    // filter category, so each file source gets its own instance.
                                    pip.dsColorConv = new DSCatFilter();
                                    pip.dsColorConv.Moniker = "Color Space Converter";
                                    pip.dsColorConv.Name = "Color Space Converter";
                                    pip.dsColorConv.FilterCategory = FilterCategory.LegacyAmFilterCategory;

                                    pip.dsColorConv.Init(_internalTempFilterGraph);
                                    // RenderStream lets the capture graph builder insert whatever
                                    // filters are needed between the file source and the
                                    // converter. A non-zero result ends the whole method.
                                    hr = _captureGraphBuilder.RenderStream(null, null, pip.dsFileSource.Filter, null, pip.dsColorConv.Filter);

                                    if (hr != 0)
                                    {
                                        _errorHandler.Error(ErrorsMessages.ErrorConnectingGraphFilters);
                                        return;
                                    }

                                    if (!normalMode)
                                    {
                                        FPIPRenderer.SetLayerSettings(i + 1, 255, false, false);
                                        // The converter output, not the file source itself, is
                                        // what later feeds the mixer or sample grabber.
                                        pip.dsColorConv.GetOut(out pip.dsVideoOutputPin);

                                        if (PIP_Mode != VFPIPMode.PIP_MODE_OFF)
                                        {
                                            int dwWidth;
                                            int dwHeight;

                                            DSHelper.GetPinVideoInfo(pip.dsVideoOutputPin, out dwWidth, out dwHeight);

                                            pip.Width = dwWidth;
                                            pip.Height = dwHeight;
                                        }
                                        else
                                        {
                                            FPIPRenderer.SetLayerPosition(i + 1, pip.Left, pip.Top, pip.Width, pip.Height);
                                        }
                                    }
                                    else
                                    {
                                        pip.dsColorConv.GetOut(out pip.dsVideoOutputPin);
                                        int dwWidth;
                                        int dwHeight;

                                        DSHelper.GetPinVideoInfo(pip.dsVideoOutputPin, out dwWidth, out dwHeight);

                                        pip.Width = dwWidth;
                                        pip.Height = dwHeight;
                                    }
                                }
                                else if (pip.SourceType == VFPIPSource.PIP_IP_Camera)
                                {
                                    // A blank URL is reported and ends the whole method, not only
                                    // this source.
                                    if (pip.IP_Camera_URL.Trim() == string.Empty)
                                    {
                                        _errorHandler.Error(ErrorsMessages.IP_Camera_Port_Filter_Error);
                                        return;
                                    }

                                    // IP sources are refused in a 64-bit process, as detected by
                                    // DSHelper.IsX64App, and this also ends the method.
                                    if (DSHelper.IsX64App())
                                    {
                                        _errorHandler.Error("IP capture not available for x64 build. Please use x86 build, it will work on x64 OS too without any problems or limitations.");
                                        return;
                                    }

                                    if (string.IsNullOrEmpty(pip.IP_Camera_URL))
                                    {
                                        _errorHandler.Error(ErrorsMessages.IP_Camera_Port_Filter_Error);
                                        return;
                                    }

                                    if (pip.IP_Camera_Login.Trim() != string.Empty && pip.IP_Camera_Password.Trim() != string.Empty && !pip.IP_Camera_URL.Contains("@"))
                                    {
                                        int pos = pip.IP_Camera_URL.IndexOf("//", StringComparison.Ordinal) + 2;
                                        pip.IP_Camera_URL = (pip.IP_Camera_URL.Substring(0, pos) + pip.IP_Camera_Login.Trim() + ":" + pip.IP_Camera_Password.Trim() + "@" + pip.IP_Camera_URL.Substring(pos)).Trim();
                                    }

                                    // The native source object always receives the possibly
                                    // rewritten URL, even when the other branch is taken.
                                    pip.dsIPSource.URL = pip.IP_Camera_URL;

                                    // Any camera type other than Native goes through
                                    // DSNetworkSourceFFMPEG. That source gets the login and
                                    // password as separate values as well as inside the URL.
                                    if (pip.IP_Camera_Type != VFIPSource.Native)
                                    {
                                        try
                                        {
                                            pip.dsFFMPEGSource = new DSNetworkSourceFFMPEG();
                                            pip.dsFFMPEGSource.URL = pip.IP_Camera_URL;
                                            pip.dsFFMPEGSource.Username = pip.IP_Camera_Login;
                                            pip.dsFFMPEGSource.Password = pip.IP_Camera_Password;
                                            pip.dsFFMPEGSource.SetSourceType(pip.IP_Camera_Type);

                                            // Both Init and InitIntf must succeed before Apply and
                                            // the pin lookup. Failures here, exceptions included,
                                            // are reported but do not end the method, so the size
                                            // handling below still runs for this entry.
                                            if (pip.dsFFMPEGSource.Init(_internalTempFilterGraph) && pip.dsFFMPEGSource.InitIntf())
                                            {
                                                pip.dsFFMPEGSource.Apply(true, _internalTempFilterGraph);
                                                pip.dsVideoOutputPin = pip.dsFFMPEGSource.FindPin(PinDirection.Output, DirectShowLib.MediaType.Video);

                                                if (pip.dsVideoOutputPin == null)
                                                {
                                                    _errorHandler.Error("Unable to open IP camera stream. Please check URL. Remember, you're need direct video URL, not just IP address. (Video output pin is null)");
                                                }
                                            }
                                            else
                                            {
                                                _errorHandler.Error("Unable to open IP camera stream. Please check URL. Remember, you're need direct video URL, not just IP address.");
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            _errorHandler.Error("Unable to open IP camera stream for a some reasons: " + ex.Message);
                                        }
                                    }
                                    else
                                    {
                                        // The native path turns off FFMPEG on the IP source object
                                        // and passes the camera type as its stream type.
                                        pip.dsIPSource.KverStreamType = pip.IP_Camera_Type;
                                        pip.dsIPSource.UseFFMPEG = false;
                                        // A false result from RetrieveStreams skips the rest of
                                        // the native setup without a report.
                                        if (pip.dsIPSource.RetrieveStreams(_internalTempFilterGraph))
                                        {
                                            if (pip.dsIPSource.InitIntf())
                                            {
                                                pip.dsIPSource.Apply();

                                                pip.dsVideoOutputPin = pip.dsIPSource.FindPin(PinDirection.Output, DirectShowLib.MediaType.Video);

                                                if (pip.dsVideoOutputPin == null)
                                                {
                                                    _errorHandler.Error(ErrorsMessages.PIPInitIPError + " (Video output pin is null)");
                                                    return;
                                                }

                                                // On the native path, a color space converter is
                                                // created for the camera's video pin in the same way
                                                // as for file sources.
                                                pip.dsColorConv = new DSCatFilter();
                                                pip.dsColorConv.Moniker = "Color Space Converter";
                                                pip.dsColorConv.Name = "Color Space Converter";
                                                pip.dsColorConv.FilterCategory = FilterCategory.LegacyAmFilterCategory;

                                                pip.dsColorConv.Init(_internalTempFilterGraph);
                                                // The converter input is connected directly to the
                                                // camera pin, and a non-zero result ends the whole
                                                // method.
                                                int hr = pip.dsColorConv.ConnectIn(_internalTempFilterGraph, pip.dsVideoOutputPin, false, false, null);

                                                if (hr != 0)
                                                {
                                                    _errorHandler.Error(ErrorsMessages.ErrorConnectingGraphFilters);
                                                    return;
                                                }

                                                // Once connected, the camera pin reference is
                                                // released and replaced by the converter output, so
                                                // the mixer and any sample grabber attach after the
                                                // converter.
                                                if (pip.dsVideoOutputPin != null)
                                                {
                                                    Marshal.ReleaseComObject(pip.dsVideoOutputPin);
                                                }

                                                pip.dsColorConv.GetOut(out pip.dsVideoOutputPin);
                                            }
                                            else
                                            {
                                                _errorHandler.Error(ErrorsMessages.PIPInitIPError);
                                                return;
                                            }
                                        }
                                    }

                                    // Layer and size handling mirror the other source types: layer
                                    // i + 1, the size read from the pin in tiled modes, and stored
                                    // coordinates in PIP_MODE_OFF.
                                    if (!normalMode)
                                    {
                                        FPIPRenderer.SetLayerSettings(i + 1, 255, false, false);
                                        if (PIP_Mode != VFPIPMode.PIP_MODE_OFF)
                                        {
                                            int dwWidth;
                                            int dwHeight;

                                            DSHelper.GetPinVideoInfo(pip.dsVideoOutputPin, out dwWidth, out dwHeight);

                                            pip.Width = dwWidth;
                                            pip.Height = dwHeight;
                                        }
                                        else
                                        {
                                            FPIPRenderer.SetLayerPosition(i + 1, pip.Left, pip.Top, pip.Width, pip.Height);
                                        }
                                    }
                                    else
                                    {
                                        int dwWidth;
                                        int dwHeight;

                                        DSHelper.GetPinVideoInfo(pip.dsVideoOutputPin, out dwWidth, out dwHeight);

                                        pip.Width = dwWidth;
                                        pip.Height = dwHeight;
                                    }
                                }
                            }
                            catch
                            {
                                // silently fail, may create errors to users
                            }
                        }

                        // sample grabbers
                        if (PIP_AddSampleGrabbers)
                        {
                            // Sample grabbers are added in a second pass, after all sources exist,
                            // and sit between each source pin and its later mixer connection.
                            for (int i = 0; i < _sourcesPIP.Count; i++)
                            {

                                VFPIP pip = _sourcesPIP[i];
                                // An entry whose grabber fails Init or InitIntf keeps its original
                                // pin and reaches the mixer without a grabber.
                                if (pip.dsVideoSampleGrabber.Init(_internalTempFilterGraph) && pip.dsVideoSampleGrabber.InitIntf())
                                {
                                    pip.dsVideoSampleGrabber.SetMediaType(VFSampleGrabberMediaType.VideoSample0);
                                    // The grabber size comes from pip.dsVidCapDevice for every
                                    // source type, not from the pin size recorded earlier.
                                    pip.dsVideoSampleGrabber.Width = pip.dsVidCapDevice.VideoInWidth;
                                    pip.dsVideoSampleGrabber.Height = pip.dsVidCapDevice.VideoInHeight;
                                    pip.dsVideoSampleGrabber.SetCallback(0);
                                    pip.dsVideoSampleGrabber.BufferSamples = true;
                                    pip.dsVideoSampleGrabber.SetMediaType();

                                    // Each index has its own handler, so frames can be told apart
                                    // by source. Removing before adding keeps a single
                                    // subscription if the same entry is built again. Entries at
                                    // index 8 or above get no handler.
                                    switch (i)
                                    {
                                        case 0:
                                            pip.dsVideoSampleGrabber.OnBufferCB -= pip_OnBufferCB0;
                                            pip.dsVideoSampleGrabber.OnBufferCB += pip_OnBufferCB0;
                                            break;
                                        case 1:
                                            pip.dsVideoSampleGrabber.OnBufferCB -= pip_OnBufferCB1;
                                            pip.dsVideoSampleGrabber.OnBufferCB += pip_OnBufferCB1;
                                            break;
                                        case 2:
                                            pip.dsVideoSampleGrabber.OnBufferCB -= pip_OnBufferCB2;
                                            pip.dsVideoSampleGrabber.OnBufferCB += pip_OnBufferCB2;
                                            break;
                                        case 3:
                                            pip.dsVideoSampleGrabber.OnBufferCB -= pip_OnBufferCB3;
                                            pip.dsVideoSampleGrabber.OnBufferCB += pip_OnBufferCB3;
                                            break;
                                        case 4:
                                            pip.dsVideoSampleGrabber.OnBufferCB -= pip_OnBufferCB4;
                                            pip.dsVideoSampleGrabber.OnBufferCB += pip_OnBufferCB4;
                                            break;
                                        case 5:
                                            pip.dsVideoSampleGrabber.OnBufferCB -= pip_OnBufferCB5;
                                            pip.dsVideoSampleGrabber.OnBufferCB += pip_OnBufferCB5;
                                            break;
                                        case 6:
                                            pip.dsVideoSampleGrabber.OnBufferCB -= pip_OnBufferCB6;
                                            pip.dsVideoSampleGrabber.OnBufferCB += pip_OnBufferCB6;
                                            break;
                                        case 7:
                                            pip.dsVideoSampleGrabber.OnBufferCB -= pip_OnBufferCB7;
                                            pip.dsVideoSampleGrabber.OnBufferCB += pip_OnBufferCB7;
                                            break;
                                    }

                                    // MediaTypeFilled is reset before the connection, and
                                    // FillMediaType is called once the grabber is connected and
                                    // its parameters are applied.
                                    pip.dsVideoSampleGrabber.MethodToCall = 1;
                                    pip.dsVideoSampleGrabber.MediaTypeFilled = false;

                                    // On success the entry's pin moves to the grabber output, so
                                    // the mixer connects downstream of the grabber. On failure the
                                    // original pin stays in place.
                                    if (pip.dsVideoSampleGrabber.ConnectIn(_internalTempFilterGraph, pip.dsVideoOutputPin, false, false, null) == 0)
                                    {
                                        pip.dsVideoSampleGrabber.GetOut(out pip.dsVideoOutputPin);
                                    }
                                    else
                                    {
                                        _errorHandler.Error("Unable to connect video sample grabber");
                                    }

                                    pip.dsVideoSampleGrabber.ApplyParameters();
                                    pip.dsVideoSampleGrabber.FillMediaType();
                                }
                            }
                        }

                        // Everything from here on needs the mixer and is skipped in normal mode.
                        if (!normalMode)
                        {
                            // Layout only runs in the tiled modes, because PIP_MODE_OFF has
                            // already set every layer position and the output size.
                            if (PIP_Mode != VFPIPMode.PIP_MODE_OFF)
                            {
                                for (int i = 0; i < _sourcesPIP.Count; i++)
                                {
                                    try
                                    {
                                        VFPIP pip = _sourcesPIP[i];

                                        // horizontal
                                        if (PIP_Mode == VFPIPMode.PIP_MODE_HORIZONTAL)
                                        {
                                            // Horizontal tiling places each source to the right of
                                            // everything before it and keeps the tallest height.
                                            // For example, with a 640x480 main video and sources
                                            // of 320x240 and 352x288, layer 1 goes at x 640 and
                                            // layer 2 at x 960, giving an output of 1312x480.
                                            FPIPRenderer.SetLayerPosition(i + 1, vmrWidth, 0, pip.Width, pip.Height);
                                            vmrWidth += pip.Width;

                                            if (pip.Height > vmrHeight)
                                            {
                                                vmrHeight = pip.Height;
                                            }
                                        }
                                        else
                                        {
                                            // vertical
                                            if (PIP_Mode == VFPIPMode.PIP_MODE_VERTICAL)
                                            {
                                                // Vertical tiling stacks sources one below another
                                                // and keeps the widest width. With the same sizes,
                                                // layer 1 goes at y 480 and layer 2 at y 720, giving
                                                // an output of 640x1008.
                                                FPIPRenderer.SetLayerPosition(i + 1, 0, vmrHeight, pip.Width, pip.Height);
                                                vmrHeight += pip.Height;

                                                if (pip.Width > vmrWidth)
                                                {
                                                    vmrWidth = pip.Width;
                                                }
                                            }
                                        }
                                    }
                                    catch
                                    {
                                        // silently fail, may create errors to users
                                    }
                                }

                                // The computed canvas becomes the mixer output size and is written
                                // back to m_set_SP_Width and m_set_SP_Height, so later stages see
                                // the combined size.
                                FPIPRenderer.SetOutputSettings(vmrWidth, vmrHeight, System.Drawing.Color.Black, string.Empty, Video_CaptureDevice_FrameRate);
                                m_set_SP_Width = vmrWidth;
                                m_set_SP_Height = vmrHeight;
                            }

                            // The main video pin is connected to the mixer before any source. A
                            // failure ends the method with the main pin still in place.
                            int hr = FPIPRenderer.ConnectIn(_internalTempFilterGraph, _videoOutputPin, false, false, null);
                            if (hr != 0)
                            {
                                _errorHandler.Error(ErrorsMessages.PIPConnectMixer);
                                return;
                            }

                            // After a successful connection the main pin is released and cleared;
                            // _videoOutputPin is filled with the mixer output at the end.
                            if (_videoOutputPin != null)
                            {
                                Marshal.ReleaseComObject(_videoOutputPin);
                                _videoOutputPin = null;
                            }

                            for (int i = 0; i < _sourcesPIP.Count; i++)
                            {
                                VFPIP pip = _sourcesPIP[i];

                                // Source i is attached at index i + 2 of the mixer. Any failure
                                // ends the method, leaving the remaining sources unconnected and
                                // _videoOutputPin null.
                                hr = FPIPRenderer.ConnectSource(_internalTempFilterGraph, i + 2, pip.dsVideoOutputPin);

                                if (hr != 0)
                                {
                                    _errorHandler.Error("Unable to connect PIP filter to source: " + i);
                                    return;
                                }

                                // For capture devices the entry's pin came from the device object,
                                // which holds its own reference, so it is only cleared. Pins of
                                // other source types are released.
                                if (pip.SourceType == VFPIPSource.PIP_Video_CaptureDevice)
                                {
                                    pip.dsVideoOutputPin = null;
                                }
                                
                                if (pip.dsVideoOutputPin != null)
                                {
                                    Marshal.ReleaseComObject(pip.dsVideoOutputPin);
                                    pip.dsVideoOutputPin = null;
                                }
                            }

                            // The mixer output replaces the main video pin, so whatever connects
                            // next to _videoOutputPin receives the mixed picture.
                            FPIPRenderer.GetOut(out _videoOutputPin);

                            int width, height;

                            DSHelper.GetPinVideoInfo(_videoOutputPin, out width, out height);
                        }
                    }
                    catch
                    {
                        // silently fail, may create errors to users
                    }
                }
            }
            catch
            {
                // silently fail, may create errors to users
            }
        }
    }
}
