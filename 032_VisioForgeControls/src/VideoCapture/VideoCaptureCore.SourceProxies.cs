/*
 * Gives the capture engine a flat set of internal static helpers, each reaching one member of
 * another object: a DirectShow filter wrapper, a settings object, a Serilog configuration stage, a
 * Sentry scope, a WinForms control or a localized resource string. Apart from ApplyVideoFormat,
 * which also logs a failed format change, every method body is one expression that passes the
 * arguments on and returns the result with no checks added. The methods keep no state of their
 * own. State lives in the objects passed in, in the static redist flag and in the static
 * resources. Helpers that map onto a staged API, such as the Serilog chain that ends in
 * CreateLogger, give correct results only when called in that API's order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

using VisioForge.MediaFramework;
using VisioForge.MediaFramework.Classes;
using VisioForge.MediaFramework.Interfaces;
using Accord.Vision.Tracking;
using AForge.Imaging;
using VisioForge.Shared.ASIO;
using DirectShowLib;
using VisioForge.Shared.Helpers;
using VisioForge.Shared.MFP;
using Serilog;
using Serilog.Configuration;
using Serilog.Core;
using Serilog.Events;
using VisioForge.Types;
using VisioForge.Types.Sources;
using VisioForge.Types.VideoEffects;
using VisioForge.MediaFramework.AForge;
using AForge.Imaging.Filters;
using VisioForge.MediaFramework.Helpers;

namespace VisioForge.Controls.VideoCapture
{
    /// <summary>
    /// The video capture engine based on DirectShow.
    /// </summary>
    public partial class VideoCaptureCore
    {
        /// <summary>
        /// Uses TimeSpan value equality, which compares tick counts. TimeSpan.FromSeconds(1) and
        /// TimeSpan.FromMilliseconds(1000) are equal, while two values one tick (100 ns) apart are
        /// not.
        /// </summary>
        internal static bool TimeSpanEquals(TimeSpan first, TimeSpan second)
        {
            return first == second;
        }

        /// <summary>
        /// Hands the raw frame pointer, geometry and timing to the processor without copying the
        /// frame. Stride is passed as given and is not recomputed from width, so padded rows keep
        /// their real byte length.
        /// </summary>
        internal static void ProcessVideoEffect(MFPVideoEffectsProcessor processor, IntPtr buffer, int width, int height, int stride, IVFVideoEffect effect, TimeSpan timestamp, long frameNumber)
        {
            processor.Process(buffer, width, height, stride, effect, timestamp, frameNumber);
        }

        /// <summary>
        /// The cast turns the numeric setting straight into CamshiftMode. C# enum casts do not
        /// check that the value names a defined member, so an out-of-range setting passes through
        /// as an undefined CamshiftMode.
        /// </summary>
        internal static CamshiftMode GetFaceTrackingColorMode(FaceTrackingSettings settings)
        {
            return (CamshiftMode)settings.ColorMode;
        }

        /// <summary>
        /// Disposes the image. Any later use of it, such as passing it to ApplyFilterInPlace, is
        /// invalid.
        /// </summary>
        internal static void DisposeUnmanagedImage(UnmanagedImage image)
        {
            image.Dispose();
        }

        /// <summary>
        /// An in-place AForge filter rewrites the pixels of the given image itself instead of
        /// returning a new image, so the caller's image changes and there is no second image to
        /// dispose.
        /// </summary>
        internal static void ApplyFilterInPlace(BaseInPlaceFilter filter, UnmanagedImage image)
        {
            filter.ApplyInPlace(image);
        }

        /// <summary>
        /// System.Drawing.Rectangle is a struct, so the caller receives its own copy; changing it
        /// does not move the tracked object's rectangle.
        /// </summary>
        internal static System.Drawing.Rectangle GetTrackingObjectRectangle(TrackingObject trackingObject)
        {
            return trackingObject.Rectangle;
        }

        internal static System.Drawing.Imaging.PixelFormat GetSampleGrabberPixelFormat(SampleGrabberBufferCBEventArgs args)
        {
            return args.PixelFormat;
        }

        internal static int GetMotionLevel(MotionDetectionEventArgs args)
        {
            return args.Level;
        }

        /// <summary>
        /// The matrix comes back typed as object, so callers must cast it to its real type before
        /// reading cells; the motion level above stays a plain int.
        /// </summary>
        internal static object GetMotionMatrix(MotionDetectionEventArgs args)
        {
            return args.Matrix;
        }

        internal static void SetVUMeterVolume(VUMeterProcessor meter, int volume)
        {
            meter.Volume = volume;
        }

        internal static void SetMotionDetectorSettings(AFMotionDetector detector, MotionDetectionExSettings settings)
        {
            detector.SetSettings(settings);
        }

        /// <summary>
        /// Assigns through the type name, so this is a static setting shared by every
        /// VideoCaptureCore in the process rather than a per-instance option.
        /// </summary>
        internal static void SetCustomRedistEnabled(bool enabled)
        {
            VisioForge.Shared.CustomRedist.Enabled = enabled;
        }

        /// <summary>
        /// The minimum level, enrichment and sink stages returned by these helpers all feed one
        /// LoggerConfiguration. They are typed as object, so callers cast them back, for example to
        /// LoggerMinimumLevelConfiguration, before chaining.
        /// </summary>
        internal static object GetLoggerMinimumLevel(LoggerConfiguration configuration)
        {
            return configuration.MinimumLevel;
        }

        /// <summary>
        /// FromLogContext adds properties pushed with LogContext.PushProperty to each event the
        /// logger writes, and returns the parent LoggerConfiguration so chaining can continue.
        /// </summary>
        internal static object EnrichFromLogContext(LoggerEnrichmentConfiguration enrichment)
        {
            return enrichment.FromLogContext();
        }

        internal static object GetLoggerWriteTo(LoggerConfiguration configuration)
        {
            return configuration.WriteTo;
        }

        /// <summary>
        /// Calls the extension through its static class, so a null sinkConfiguration is handed to
        /// the extension instead of failing here. The sink writes rendered events to
        /// System.Diagnostics.Debug output; outputTemplate shapes each line and formatProvider sets
        /// the culture of rendered values.
        /// </summary>
        internal static object WriteToDebug(LoggerSinkConfiguration sinkConfiguration, LogEventLevel minimumLevel, string outputTemplate, IFormatProvider formatProvider, LoggingLevelSwitch levelSwitch)
        {
            return LoggerSinkConfigurationDebugExtensions.Debug(sinkConfiguration, minimumLevel, outputTemplate, formatProvider, levelSwitch);
        }

        /// <summary>
        /// Builds the logger from everything configured above. Serilog allows this only once per
        /// LoggerConfiguration and throws on a second call, so every stage must be set before it.
        /// </summary>
        internal static object CreateLogger(LoggerConfiguration configuration)
        {
            return configuration.CreateLogger();
        }

        /// <summary>
        /// Read on each call, since a debugger can attach or detach while the process runs.
        /// </summary>
        internal static bool IsDebuggerAttached()
        {
            return System.Diagnostics.Debugger.IsAttached;
        }

        internal static string GetErrorMessage(ErrorsEventArgs args)
        {
            return args.Message;
        }

        /// <summary>
        /// Show with an owner is modeless: it returns at once. The form stays above its owner and
        /// is minimized and closed together with it.
        /// </summary>
        internal static void ShowForm(Form form, IWin32Window owner)
        {
            form.Show(owner);
        }

        internal static DebugLevel GetErrorLevel(ErrorsEventArgs args)
        {
            return args.Level;
        }

        /// <summary>
        /// Calls the Sentry extension statically. Setting a key that already exists on the scope
        /// replaces its value rather than adding a second tag.
        /// </summary>
        internal static void SetErrorReportTag(Sentry.Protocol.BaseScope scope, string key, string value)
        {
            Sentry.BaseScopeExtensions.SetTag(scope, key, value);
        }

        /// <summary>
        /// Build, AudioEnabled, Init and ConnectVideoIn all act on the same encoder and graph. The
        /// bool results report success, and the int from ConnectVideoIn is returned raw for the
        /// caller to test.
        /// </summary>
        internal static bool BuildSBEEncoder(DSSBEEncoder encoder, IFilterGraph2 graph)
        {
            return encoder.Build(graph);
        }

        internal static void SetSBEAudioEnabled(DSSBEEncoder encoder, bool enabled)
        {
            encoder.AudioEnabled = enabled;
        }

        internal static bool InitSBEEncoder(DSSBEEncoder encoder, IFilterGraph2 graph)
        {
            return encoder.Init(graph);
        }

        internal static int ConnectSBEVideoIn(DSSBEEncoder encoder, IFilterGraph2 graph, IPin pin)
        {
            return encoder.ConnectVideoIn(graph, pin);
        }

        /// <summary>
        /// These error getters read text from the generated Resources class. The message follows
        /// the resource culture, which is the current UI culture unless one is set, and each call
        /// does a fresh lookup.
        /// </summary>
        internal static string GetBridgeVideoStreamError()
        {
            return Resources.Resources.Unable_to_add_GMF_bridge_video_stream;
        }

        internal static string GetBridgeAudioStreamError()
        {
            return Resources.Resources.Unable_to_add_GMF_bridge_audio_stream;
        }

        internal static string GetBridgeSinkFilterError()
        {
            return Resources.Resources.Unable_to_insert_GMF_bridge_sink_filter;
        }

        /// <summary>
        /// The instance id is a single char handed straight to the camera, and its int result is
        /// returned unchecked.
        /// </summary>
        internal static int SetVirtualCameraInstance(IVFVirtualCamera camera, char instance)
        {
            return camera.set_instance(instance);
        }

        internal static string GetBridgeVideoOutputConnectError()
        {
            return Resources.Resources.Unable_to_connect_GMF_bridge_to_video_output_pin;
        }

        internal static string GetBridgeAudioOutputConnectError()
        {
            return Resources.Resources.Unable_to_connect_GMF_bridge_to_audio_output_pin;
        }

        internal static string GetBridgeVideoOutputPinError()
        {
            return Resources.Resources.Unable_to_get_video_output_pin_from_GMF_bridge;
        }

        internal static bool InitFilterByCLSID(DSSimpleBaseFilter filter, IFilterGraph2 graph, DSFilterInitInfo info)
        {
            return filter.InitCLSID(graph, info);
        }

        /// <summary>
        /// FileInfo.AppendText creates the file if it does not exist and opens it for appending
        /// UTF-8 text. The caller owns the returned writer and must dispose it to flush the data
        /// and release the file.
        /// </summary>
        internal static StreamWriter AppendText(FileInfo file)
        {
            return file.AppendText();
        }

        /// <summary>
        /// Appends Environment.NewLine after the text. Nothing is flushed here, so the line may
        /// stay buffered until the writer is flushed or disposed.
        /// </summary>
        internal static void WriteLine(TextWriter writer, string line)
        {
            writer.WriteLine(line);
        }

        internal static string GetCreateOutputFileError()
        {
            return Resources.Resources.Unable_to_create_output_file;
        }

        /// <summary>
        /// The change-filename helpers for the DV, custom, GIF and MP4 encoders return the
        /// encoder's int status as is, leaving the success test to the caller.
        /// </summary>
        internal static int ChangeDVFilename(DSDVEncoder encoder, string filename)
        {
            return encoder.ChangeFilename(filename);
        }

        internal static int ChangeCustomFilename(DSCustomEncoder encoder, string filename)
        {
            return encoder.ChangeFilename(filename);
        }

        internal static int ChangeGIFFilename(DSGIFEncoder encoder, string filename)
        {
            return encoder.ChangeFilename(filename);
        }

        /// <summary>
        /// Argument order matters: the sink-side filter goes first and the source-side filter
        /// second, in the order the controller's BridgeGraphs takes them.
        /// </summary>
        internal static int BridgeGraphs(IGMFBridgeController controller, IBaseFilter sink, IBaseFilter source)
        {
            return controller.BridgeGraphs(sink, source);
        }

        internal static string GetBridgeGraphsError()
        {
            return Resources.Resources.Unable_to_bridge_graphs_in_GMF;
        }

        /// <summary>
        /// IMediaControl.Stop and Pause return DirectShow HRESULTs. Pause may return S_FALSE (1)
        /// while the graph is still changing state, which is not a failure, so callers should test
        /// for negative values rather than for nonzero.
        /// </summary>
        internal static int StopMediaControl(IMediaControl mediaControl)
        {
            return mediaControl.Stop();
        }

        internal static int PauseMediaControl(IMediaControl mediaControl)
        {
            return mediaControl.Pause();
        }

        internal static string GetRunGMFGraphError()
        {
            return Resources.Resources.Unable_to_run_GMF_graph;
        }

        /// <summary>
        /// BeginInvoke queues the delegate on the thread that owns the control's handle and returns
        /// without waiting. It throws InvalidOperationException if the handle has not been created
        /// yet, and args must match the delegate's parameters.
        /// </summary>
        internal static IAsyncResult BeginInvokeControl(Control control, Delegate method, object[] args)
        {
            return control.BeginInvoke(method, args);
        }

        internal static int ChangeMP4Filename(DSMP4Encoder encoder, string filename)
        {
            return encoder.ChangeFilename(filename);
        }

        internal static void ClearFilterDLLHandle(DSSimpleBaseFilter filter)
        {
            filter.ClearDLLHandle();
        }

        /// <summary>
        /// Guid equality compares all 16 bytes by value, so two separately parsed copies of the
        /// same CLSID compare equal.
        /// </summary>
        internal static bool GuidEquals(Guid first, Guid second)
        {
            return first == second;
        }

        internal static bool GuidNotEquals(Guid first, Guid second)
        {
            return first != second;
        }

        /// <summary>
        /// The custom-source getters return most settings as object, so callers cast to the real
        /// type. The audio CLSID and video frame-rate getters are typed.
        /// </summary>
        internal static object GetCustomVideoFilterName(CustomSourceSettings settings)
        {
            return settings.VideoFilterName;
        }

        internal static object GetCustomVideoFilenameOrURL(CustomSourceSettings settings)
        {
            return settings.VideoFilenameOrURL;
        }

        internal static object GetCustomVideoFilterMediaType(CustomSourceSettings settings)
        {
            return settings.VideoFilterAMMediaType;
        }

        internal static double GetCustomVideoFilterFrameRate(CustomSourceSettings settings)
        {
            return settings.VideoFilterFrameRate;
        }

        /// <summary>
        /// Applies the format and frame rate to the stream config through DSHelper and passes
        /// DSHelper's bool result back unchanged. A failure is logged but does not throw.
        /// </summary>
        internal static bool ApplyVideoFormat(ILogger logger, IAMStreamConfig streamConfig, VFVideoCaptureFormat format, double frameRate)
        {
            bool applied = DSHelper.ApplyVideoFormat(streamConfig, format, frameRate);
            if (!applied)
            {
                // The null-conditional operators let logger and format be null. With no logger
                // nothing is written; with no format the null name concatenates as empty, so only
                // the prefix is logged.
                logger?.Error("Unable to set video format: " + format?.Name);
            }

            return applied;
        }

        internal static Guid GetCustomAudioFilterCLSID(CustomSourceSettings settings)
        {
            return settings.AudioFilterCLSID;
        }

        internal static object GetCustomAudioFilterName(CustomSourceSettings settings)
        {
            return settings.AudioFilterName;
        }

        internal static bool InitCatFilter(DSCatFilter filter, IFilterGraph2 graph)
        {
            return filter.Init(graph);
        }

        internal static object GetCustomAudioFilterFormat(CustomSourceSettings settings)
        {
            return settings.AudioFilterFormat;
        }

        /// <summary>
        /// The pin, format string, best-format flag, index and logger go to PinHelper in the same
        /// order, and its int result is returned as is.
        /// </summary>
        internal static int ApplyAudioFormat(IPin pin, string format, bool useBestFormat, int index, ILogger logger)
        {
            return PinHelper.ApplyAudioFormat(pin, format, useBestFormat, index, logger);
        }

        internal static object GetCustomAudioPCMConverterMediaType(CustomSourceSettings settings)
        {
            return settings.AudioFilterPCMConverterAMMediaType;
        }

        /// <summary>
        /// The IP camera accessors read and write the settings object directly. SetIPCameraURL,
        /// SetIPCameraLogin and SetIPCameraPassword therefore change the instance the caller passed
        /// in, and later reads of that object see the new values.
        /// </summary>
        internal static string GetIPCameraLogin(IPCameraSourceSettings settings)
        {
            return settings.Login;
        }

        internal static string GetIPCameraPassword(IPCameraSourceSettings settings)
        {
            return settings.Password;
        }

        internal static string GetIPCameraURL(IPCameraSourceSettings settings)
        {
            return settings.URL;
        }

        internal static void SetVLCSourceURL(DSVLCSource source, string url)
        {
            source.URL = url;
        }

        internal static double GetIPCameraForcedFramerate(IPCameraSourceSettings settings)
        {
            return settings.ForcedFramerate;
        }

        internal static void SetVLCForcedFrameRate(DSVLCSource source, double frameRate)
        {
            source.ForcedFrameRate = frameRate;
        }

        internal static int GetVLCCustomLatency(IPCameraSourceSettings settings)
        {
            return settings.VLC_CustomLatency;
        }

        /// <summary>
        /// Passes the audio flag and graph to the VLC source and returns its bool result. URL and
        /// forced frame rate are whatever the setters above last stored on that source.
        /// </summary>
        internal static bool ApplyVLCSource(DSVLCSource source, bool audioCapture, IFilterGraph2 graph)
        {
            return source.Apply(audioCapture, graph);
        }

        /// <summary>
        /// Static call with no source instance, so it can run before any VLC source has been
        /// created.
        /// </summary>
        internal static void ShowVLCRedistMessage()
        {
            DSVLCSource.ShowRedistMessage();
        }

        /// <summary>
        /// The device information comes back as object, so callers cast it before reading fields.
        /// </summary>
        internal static object GetONVIFDeviceInformation(ONVIFControl control)
        {
            return control.GetDeviceInformation();
        }

        internal static void SetIPCameraURL(IPCameraSourceSettings settings, string url)
        {
            settings.URL = url;
        }

        internal static void DisconnectONVIF(ONVIFControl control)
        {
            control.Disconnect();
        }

        internal static void SetIPCameraLogin(IPCameraSourceSettings settings, string login)
        {
            settings.Login = login;
        }

        internal static void SetIPCameraPassword(IPCameraSourceSettings settings, string password)
        {
            settings.Password = password;
        }

        internal static void SetNDISourcePassword(DSNDISource source, string password)
        {
            source.Password = password;
        }

        internal static void SetNDIAudioCapture(DSNDISource source, bool audioCapture)
        {
            source.AudioCapture = audioCapture;
        }

        internal static void SetNDISourceURL(DSNDISource source, string url)
        {
            source.URL = url;
        }

        internal static bool InitNDISource(DSNDISource source, IFilterGraph2 graph)
        {
            return source.Init(graph);
        }

        internal static object GetNDIVideoPin(DSNDISource source)
        {
            return source.GetVideoPin();
        }

        internal static int GetMediaTypeCount(VFEnumMediaType mediaTypes)
        {
            return mediaTypes.Count;
        }

        /// <summary>
        /// string.Insert returns a new string and leaves text unchanged; for example
        /// "abcd".Insert(2, "XY") gives "abXYcd". index must lie between 0 and text.Length
        /// inclusive or ArgumentOutOfRangeException is thrown, and a null value throws
        /// ArgumentNullException.
        /// </summary>
        internal static string InsertString(string text, int index, string value)
        {
            return text.Insert(index, value);
        }

        internal static void SetNDIFilterUsername(DSNDISourceFilter filter, string username)
        {
            filter.Username = username;
        }

        internal static void SetNDIFilterURL(DSNDISourceFilter filter, string url)
        {
            filter.URL = url;
        }

        internal static void SetLAVSourceURL(DSLAVSource source, string url)
        {
            source.URL = url;
        }

        internal static void SetLAVIndependentGraph(DSLAVSource source, bool independentGraph)
        {
            source.IndependentGraph = independentGraph;
        }

        internal static void SetLAVGPUMode(DSLAVSource source, VFMediaPlayerSourceGPUDecoder mode)
        {
            source.GPUMode = mode;
        }

        /// <summary>
        /// Looks up a free pin by direction and media type Guid and returns it as object, so the
        /// caller casts it to a pin before connecting.
        /// </summary>
        internal static object GetLAVFreePinByMediaType(DSLAVSource source, PinDirection direction, Guid mediaType)
        {
            return source.GetFreePinByMediaType(direction, mediaType);
        }

        internal static void SetMJPEGUsername(DSMJPEGSource source, string username)
        {
            source.Username = username;
        }

        internal static void SetMJPEGPassword(DSMJPEGSource source, string password)
        {
            source.Password = password;
        }

        /// <summary>
        /// The MJPEG frame rate is a float, while the VLC and FFMPEG forced rates are doubles. A
        /// double rate must be narrowed explicitly by the caller before it is passed here.
        /// </summary>
        internal static void SetMJPEGFrameRate(DSMJPEGSource source, float frameRate)
        {
            source.VideoFrameRate = frameRate;
        }

        internal static void SetRTSPUsername(DSRTSPSourceLowLatency source, string username)
        {
            source.Username = username;
        }

        internal static void SetRTSPPassword(DSRTSPSourceLowLatency source, string password)
        {
            source.Password = password;
        }

        internal static void SetRTSPAudioCapture(DSRTSPSourceLowLatency source, bool audioCapture)
        {
            source.AudioCapture = audioCapture;
        }

        internal static void SetRTSPUseUDP(DSRTSPSourceLowLatency source, bool useUDP)
        {
            source.UseUDP = useUDP;
        }

        internal static object GetRTSPAudioPin(DSRTSPSourceLowLatency source)
        {
            return source.GetAudioPin();
        }

        internal static string GetIPCameraURLIncorrectError()
        {
            return Resources.Resources.IP_Camera_URL_is_incorrect;
        }

        /// <summary>
        /// The forced-frame instance id is a single char, matching the char the FFMPEG source and
        /// virtual camera helpers take.
        /// </summary>
        internal static void SetLive555ForceFrameInstanceID(DSRTSPSourceLive555 source, char instanceID)
        {
            source.ForceFrameInstanceID = instanceID;
        }

        internal static bool InitLive555Interface(DSRTSPSourceLive555 source)
        {
            return source.InitIntf();
        }

        internal static int GetPushSourceVideoWidth(PushSourceSettings settings)
        {
            return settings.VideoWidth;
        }

        internal static float GetPushSourceFrameRate(PushSourceSettings settings)
        {
            return settings.VideoFrameRate;
        }

        internal static void SetPushSourceParameters(DSPushVideoSource source)
        {
            source.SetParameters();
        }

        /// <summary>
        /// Reads the source's availability flag as it stands at the time of the call.
        /// </summary>
        internal static bool IsPushSourceInterfaceAvailable(DSPushVideoSource source)
        {
            return source.IntfAvailable;
        }

        internal static bool InitScreenSource(DSScreenSource source, IFilterGraph2 graph)
        {
            return source.Init(graph);
        }

        internal static void StartCustomVideoSource(ICustomVideoSource source)
        {
            source.Start();
        }

        internal static void SetACMEncoderName(DSACMEncoder encoder, string name)
        {
            encoder.EncoderName = name;
        }

        internal static bool InitACMEncoder(DSACMEncoder encoder, IFilterGraph2 graph)
        {
            return encoder.Init(graph);
        }

        /// <summary>
        /// The output pin is returned as object and must be cast by the caller.
        /// </summary>
        internal static object GetCustomAudioSourceOutputPin(ICustomAudioSourceFilter filter)
        {
            return filter.GetOutputPin();
        }

        internal static string GetAudioDeviceNotFoundError()
        {
            return Resources.Resources.Input_audio_device_not_found;
        }

        internal static bool InitASIOInput(DSASIOInput input, IFilterGraph2 graph)
        {
            return input.Init(graph);
        }

        internal static bool InitAudioInputInterface(DSAudioInput input)
        {
            return input.InitIntf();
        }

        internal static bool InitAudioInput(DSAudioInput input, IFilterGraph2 graph)
        {
            return input.Init(graph);
        }

        internal static void SetVideoCaptureSourceName(DSVideoCaptureSource source, string name)
        {
            source.Name = name;
        }

        internal static void SetVideoCaptureSourceFilename(DSVideoCaptureSource source, string filename)
        {
            source.Filename = filename;
        }

        /// <summary>
        /// The IP source type is read straight from the settings, letting callers choose a VLC,
        /// FFMPEG, RTSP, MJPEG, NDI or other source.
        /// </summary>
        internal static VFIPSource GetIPCameraType(IPCameraSourceSettings settings)
        {
            return settings.Type;
        }

        internal static void SetWMVUseFFMPEG(DSNetworkSourceWMV source, bool useFFMPEG)
        {
            source.UseFFMPEG = useFFMPEG;
        }

        internal static void ApplyWMVSource(DSNetworkSourceWMV source)
        {
            source.Apply();
        }

        internal static string GetIPCameraVideoPinError()
        {
            return Resources.Resources.Unable_to_get_IP_camera_output_video_pin__Please_contact_support;
        }

        internal static void SetFFMPEGSourceURL(DSNetworkSourceFFMPEG source, string url)
        {
            source.URL = url;
        }

        internal static void SetFFMPEGForcedFrameRate(DSNetworkSourceFFMPEG source, double frameRate)
        {
            source.ForcedFrameRate = frameRate;
        }

        /// <summary>
        /// Pairs with SetFFMPEGForceFrameInstanceID, which copies this char onto the FFMPEG source.
        /// </summary>
        internal static char GetIPCameraForcedFramerateInstanceID(IPCameraSourceSettings settings)
        {
            return settings.ForcedFramerate_InstanceID;
        }

        internal static void SetFFMPEGForceFrameInstanceID(DSNetworkSourceFFMPEG source, char instanceID)
        {
            source.ForceFrameInstanceID = instanceID;
        }

        internal static bool InitFFMPEGSource(DSNetworkSourceFFMPEG source, IFilterGraph2 graph)
        {
            return source.Init(graph);
        }

        internal static void SetDecklinkSourceName(DSDecklinkSource source, string name)
        {
            source.Name = name;
        }

        internal static double GetDecklinkVideoInFrameRate(DSDecklinkSource source)
        {
            return source.VideoInFrameRate;
        }

        /// <summary>
        /// Reads the dsAudioOutputPin field directly rather than calling a method, and returns it
        /// as object.
        /// </summary>
        internal static object GetDecklinkAudioOutputPin(DSDecklinkSource source)
        {
            return source.dsAudioOutputPin;
        }

        /// <summary>
        /// After Dispose the source must not be used, including through the Decklink,
        /// closed-caption and crossbar helpers below.
        /// </summary>
        internal static void DisposeVideoCaptureSource(DSVideoCaptureSource source)
        {
            source.Dispose();
        }

        internal static void SetDecklinkInputIREUSA(DSVideoCaptureSource source, bool value)
        {
            source.DecklinkInputIREUSA = value;
        }

        internal static void SetDecklinkInputSMPTE(DSVideoCaptureSource source, bool value)
        {
            source.DecklinkInputSMPTE = value;
        }

        internal static void SetDecklinkTimecodeSource(DSVideoCaptureSource source, DecklinkCaptureTimecodeSource timecodeSource)
        {
            source.DecklinkCaptureTimecodeSource = timecodeSource;
        }

        internal static void SetUseClosedCaptions(DSVideoCaptureSource source, bool useClosedCaptions)
        {
            source.UseClosedCaptions = useClosedCaptions;
        }

        internal static int GetCrossBarInPin(VFCrossBarConnections connection)
        {
            return connection.InPin;
        }

        /// <summary>
        /// IAMCrossbar.Route takes the output pin index first and the input pin index second, so
        /// swapping them routes the wrong pins or fails. The HRESULT is returned raw, with negative
        /// values meaning failure.
        /// </summary>
        internal static int RouteCrossbar(IAMCrossbar crossbar, int outPin, int inPin)
        {
            return crossbar.Route(outPin, inPin);
        }

        internal static int GetCrossBarConnectionsCount(List<VFCrossBarConnections> connections)
        {
            return connections.Count;
        }

        internal static string GetCrossbarError()
        {
            return Resources.Resources.Unable_to_apply_crossbar_properties;
        }

        internal static bool IsDVAvailable(DSVideoCaptureSource source)
        {
            return source.DVAvailable;
        }

        internal static double GetVideoInFrameRate(DSVideoCaptureSource source)
        {
            return source.VideoInFrameRate;
        }

        internal static bool FindVideoOutputPin(DSVideoCaptureSource source)
        {
            return source.FindVideoOutputPin();
        }

        internal static VFDeviceType GetDeviceType(DSVideoCaptureSource source)
        {
            return source.DeviceType;
        }

        internal static void PostInitVideoCaptureSource(DSVideoCaptureSource source, IFilterGraph2 graph)
        {
            source.PostInit(graph);
        }

        /// <summary>
        /// Screen.AllScreens describes the displays present at call time. Indexes into the array
        /// can shift if monitors are added or removed between calls.
        /// </summary>
        internal static Screen[] GetAllScreens()
        {
            return Screen.AllScreens;
        }

        internal static string GetScreenDeviceName(Screen screen)
        {
            return screen.DeviceName;
        }

        /// <summary>
        /// Writes the display index into the settings; GetScreenDisplayIndex reads the same value
        /// back.
        /// </summary>
        internal static void SetScreenDisplayIndex(ScreenCaptureSourceSettings settings, int displayIndex)
        {
            settings.DisplayIndex = displayIndex;
        }

        internal static void SetScreenSourceFrameRate(DSScreenSource source, double frameRate)
        {
            source.FrameRate = frameRate;
        }

        internal static int GetScreenDisplayIndex(ScreenCaptureSourceSettings settings)
        {
            return settings.DisplayIndex;
        }

        internal static int GetScreenBottom(ScreenCaptureSourceSettings settings)
        {
            return settings.Bottom;
        }

        internal static void SetVirtualCameraLicenseKey(DSVirtualCameraSink sink, string licenseKey)
        {
            sink.LicenseKey = licenseKey;
        }

        internal static int GetTVCountryCode(DSTVCountry country)
        {
            return country.Code;
        }

        /// <summary>
        /// put_CountryCode returns a DirectShow HRESULT, negative on failure. The code usually
        /// comes from DSTVCountry.Code through GetTVCountryCode.
        /// </summary>
        internal static int PutTVCountryCode(IAMTVTuner tuner, int countryCode)
        {
            return tuner.put_CountryCode(countryCode);
        }

        internal static string GetTVTunerCountryCodeError()
        {
            return Resources.Resources.Unable_to_set_TV_Tuner_country_code;
        }

        internal static int GetTVCountriesCount(List<DSTVCountry> countries)
        {
            return countries.Count;
        }

        internal static string GetTVTunerChannelError()
        {
            return Resources.Resources.Unable_to_set_TV_Tuner_channel;
        }

        internal static string GetTVTunerParametersError()
        {
            return Resources.Resources.Unable_to_apply_TV_tuner_parameters;
        }

        internal static string GetTVFormatsError()
        {
            return Resources.Resources.Unable_to_read_TV_formats;
        }

        internal static string GetTVCountryName(DSTVCountry country)
        {
            return country.Name;
        }

        /// <summary>
        /// These core accessors take a VideoCaptureCore instance instead of using this, so static
        /// code can read Mode, the FM tuning start frequency and the channel maximum as currently
        /// set.
        /// </summary>
        internal static VFVideoCaptureMode GetMode(VideoCaptureCore core)
        {
            return core.Mode;
        }

        internal static string GetTuneTVChannelError()
        {
            return Resources.Resources.Unable_to_tune_TV_channel;
        }

        internal static int GetFMTuningStartFrequency(VideoCaptureCore core)
        {
            return core.TVTuner_FM_Tuning_StartFrequency;
        }

        internal static string GetTuneFMChannelError()
        {
            return Resources.Resources.Unable_to_tune_FM_channel;
        }

        internal static int GetTVTunerChannelMax(VideoCaptureCore core)
        {
            return core.TVTuner_ChannelMax;
        }

        /// <summary>
        /// Disposes the logo effect, which must not be used after this call.
        /// </summary>
        internal static void DisposeImageLogo(VFVideoEffectImageLogo logo)
        {
            logo.Dispose();
        }
    }
}
