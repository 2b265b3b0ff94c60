/*
 * Gathers thin internal static forwarders, each a single expression that passes its arguments
 * straight to a framework, DirectShow, Windows Forms, Serilog, Newtonsoft.Json or media-library
 * member and returns that member's result unchanged. Code elsewhere in the assembly reaches
 * property setters, encoder control calls, and file and socket operations through these names
 * instead of touching the targets directly. No forwarder checks its input or catches anything. A
 * null instance argument raises NullReferenceException, and every exception or failure code from
 * the target goes back to the caller. None keep state of their own, so any call order, such as
 * finishing an asynchronous connect after waiting on it, comes from the wrapped APIs.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Security.Authentication;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml;
using VisioForge.MediaFramework;
using VisioForge.MediaFramework.BDA;
using VisioForge.MediaFramework.Classes;
using VisioForge.MediaFramework.DSP;
using VisioForge.MediaFramework.DXVideoEffects;
using VisioForge.Shared;
using VisioForge.Shared.MediaFoundation;
using DirectShowLib;
using VisioForge.Shared.Helpers;
using VisioForge.Types;
using VisioForge.Types.OutputFormat;
using VisioForge.Types.Sources;

namespace VisioForge.Controls.VideoCapture
{
    /// <summary>
    /// Represents Video Capture control.
    /// </summary>
    public partial class VideoCaptureCore : IVideoCaptureCore, IDisposable
    {
        /// <summary>
        /// Nothing is cached here, so each call reaches CalculateMD5Hash again with the same text.
        /// </summary>
        internal static string HashString(string text) => CalculateMD5Hash(text);

        /// <summary>
        /// Substring requires start and start + length to stay inside the text, or it throws
        /// ArgumentOutOfRangeException; for example, ("capture", 2, 3) yields "ptu".
        /// </summary>
        internal static string SubstringOf(string text, int start, int length) => text.Substring(start, length);

        internal static DateTime GetBuildDate() => AssemblyBuildDate.Get();

        internal static bool CheckString(string text) => Chk(text);

        /// <summary>
        /// fromBase must be 2, 8, 10 or 16, or Convert throws ArgumentException; ("ff", 16) gives
        /// 255, ("101", 2) gives 5, and ("ffffffff", 16) gives -1 because the bits are read as
        /// two's complement.
        /// </summary>
        internal static int ParseInt(string text, int fromBase) => Convert.ToInt32(text, fromBase);

        /// <summary>
        /// String inequality compares contents ordinally and case-sensitively: "Abc" and "abc"
        /// differ, two nulls do not differ, and null differs from "".
        /// </summary>
        internal static bool StringsDiffer(string left, string right) => left != right;

        internal static byte GetByteFromSeed(long seed, byte a, byte b, byte c) => GetSDByte(seed, a, b, c);

        /// <summary>
        /// Casing follows the given culture, so with tr-TR an "i" becomes "İ" rather than "I", and
        /// the result then fails to match fixed upper-case text built with another culture.
        /// </summary>
        internal static string ToUpperCase(string text, CultureInfo culture) => text.ToUpper(culture);

        internal static string GetInputPinName(VFCrossBarInputPin pin) => pin.Name;

        /// <summary>
        /// Returns 0 for an empty list; a null list throws NullReferenceException instead of
        /// returning 0.
        /// </summary>
        internal static int GetInputPinCount(List<VFCrossBarInputPin> pins) => pins.Count;

        /// <summary>
        /// Lets static code reach the instance's Dispose(bool); by the usual dispose convention,
        /// true means a call from Dispose and false a call from a finalizer.
        /// </summary>
        internal static void DisposeCore(VideoCaptureCore core, bool disposing) => core.Dispose(disposing);

        /// <summary>
        /// Serilog treats the message as a template, so braces inside it are read as property
        /// placeholders rather than printed literally; the exception is attached to the Error-level
        /// event.
        /// </summary>
        internal static void LogError(Serilog.ILogger logger, Exception exception, string message) => logger.Error(exception, message);

        internal static void ClearAudioProcessor(AudioProcessor processor) => processor.Clear();

        internal static void DisposeAudioProcessor(AudioProcessor processor) => processor.Dispose();

        internal static void ClearStringList(List<string> list) => list.Clear();

        internal static void ClearTVCountries(List<VisioForge.MediaFramework.Classes.DSTVCountry> countries) => countries.Clear();

        internal static void ClearDevices(DsDevice[] devices) => FilterHelper.Clear(devices);

        /// <summary>
        /// Passes the handle as the owner window together with the filter name, category GUID and
        /// page kind; HasPropertyPage takes the same three values and can tell beforehand whether
        /// such a page exists.
        /// </summary>
        internal static void ShowPropertyPage(IntPtr handle, string name, Guid category, VFPropertyPage page, Serilog.ILogger logger) => DSHelper.ShowFilterPropertyPage(handle, name, category, page, logger);

        /// <summary>
        /// The balance is assigned as given, with no clamping or range check at this level.
        /// </summary>
        internal static void SetAudioOutputBalance(VisioForge.MediaFramework.Classes.DSAudioOutput output, int balance) => output.Balance = balance;

        internal static bool HasPropertyPage(string name, Guid category, VFPropertyPage page) => DSHelper.HaveFilterPropertyPage(name, category, page);

        internal static bool SetMerit(VFMeritManager manager, string filterName, string filterGuid, uint merit) => manager.SetFilterMerit(filterName, filterGuid, merit);

        /// <summary>
        /// 1500 gives a span of 1.5 seconds; NaN throws ArgumentException, and values beyond the
        /// TimeSpan range throw OverflowException.
        /// </summary>
        internal static TimeSpan FromMilliseconds(double milliseconds) => TimeSpan.FromMilliseconds(milliseconds);

        /// <summary>
        /// Returns the HRESULT from put_Mode without checking it: zero or positive means success
        /// and negative means failure, and the caller has to test for this.
        /// </summary>
        internal static int SetTransportMode(IAMExtTransport transport, ExtTransportModes mode) => transport.put_Mode(mode);

        internal static bool IsCudaAvailable() => VisioForge.MediaFramework.WindowsMediaSupport.IsCUDAAvailable;

        internal static int GetImageWidth(Image image) => image.Width;

        internal static int GetImageHeight(Image image) => image.Height;

        /// <summary>
        /// Clipboard.SetImage needs an STA thread; called from a pool thread, such as one started
        /// through RunTask, it throws ThreadStateException.
        /// </summary>
        internal static void CopyImageToClipboard(Image image) => Clipboard.SetImage(image);

        /// <summary>
        /// Blocks the calling thread; 0 only gives up the rest of the time slice, and any wait on
        /// the UI thread stops message processing for that long.
        /// </summary>
        internal static void SleepFor(int milliseconds) => Thread.Sleep(milliseconds);

        /// <summary>
        /// Copies the first length elements starting at index 0 of both arrays; a length longer
        /// than either array throws ArgumentException, and incompatible element types throw
        /// ArrayTypeMismatchException.
        /// </summary>
        internal static void CopyArray(Array source, Array destination, int length) => Array.Copy(source, destination, length);

        /// <summary>
        /// Replaces every occurrence; an empty oldValue throws ArgumentException, and a null
        /// newValue removes the matches.
        /// </summary>
        internal static string ReplaceText(string text, string oldValue, string newValue) => text.Replace(oldValue, newValue);

        /// <summary>
        /// No exception when the file is already gone, but DirectoryNotFoundException when its
        /// folder is missing and IOException when the file is in use.
        /// </summary>
        internal static void DeleteFile(string path) => File.Delete(path);

        internal static void CloseWriter(TextWriter writer) => writer.Close();

        /// <summary>
        /// Returns false rather than throwing for null, empty or invalid paths and for files the
        /// caller cannot access.
        /// </summary>
        internal static bool FileExists(string path) => File.Exists(path);

        internal static ImageFormat GetGifFormat() => ImageFormat.Gif;

        /// <summary>
        /// Graphics.FromImage throws for images with an indexed pixel format; the returned Graphics
        /// holds native resources and must be disposed, for example through DisposeObject.
        /// </summary>
        internal static Graphics CreateGraphics(Image image) => Graphics.FromImage(image);

        internal static void DisposeObject(IDisposable item) => item.Dispose();

        /// <summary>
        /// The array length equals the count passed to the EncoderParameters constructor.
        /// </summary>
        internal static EncoderParameter[] GetEncoderParams(EncoderParameters parameters) => parameters.Param;

        /// <summary>
        /// Queues the action on the thread pool and returns at once; an exception thrown by the
        /// action is stored in the Task and surfaces only when the task is awaited or waited on.
        /// </summary>
        internal static Task RunTask(Action action) => Task.Run(action);

        internal static void SetRendererZoomShiftX(DSVideoRendererBase renderer, int value) => renderer.ZoomShiftX = value;

        internal static void UpdateRenderer(DSVideoRendererBase renderer, IFilterGraph2 graph) => renderer.Update(graph);

        /// <summary>
        /// These three filename changers return the encoder's integer result unchanged and leave
        /// the success check to the caller.
        /// </summary>
        internal static int ChangeWMVFilename(VisioForge.MediaFramework.Classes.DSWMVEncoder encoder, string filename) => encoder.ChangeFilename(filename);

        internal static int ChangeAVIFilename(VisioForge.MediaFramework.Classes.DSAVIEncoder encoder, string filename) => encoder.ChangeFilename(filename);

        internal static int ChangeACMFilename(VisioForge.MediaFramework.Classes.DSACMEncoder encoder, string filename) => encoder.ChangeFilename(filename);

        internal static bool PauseFFMPEGOutput(DSFFMPEGEXEOutput output) => output.Pause();

        internal static string GetDeviceName(DsDevice device) => device.Name;

        /// <summary>
        /// Returns -1 when value is absent and 0 when value is empty; with OrdinalIgnoreCase, "MP4"
        /// is found in "clip.mp4" at index 5.
        /// </summary>
        internal static int IndexOfText(string text, string value, StringComparison comparison) => text.IndexOf(value, comparison);

        /// <summary>
        /// Uses the default string comparer, which orders by the current culture rather than by
        /// code point; the sort is not stable for equal entries.
        /// </summary>
        internal static void SortStringList(List<string> list) => list.Sort();

        internal static bool ResumeFFMPEGOutput(DSFFMPEGEXEOutput output) => output.Resume();

        internal static bool ResumeFFMPEGPipeOutput(DSFFMPEGEXEPipeOutput output) => output.Resume();

        internal static bool ResumeVLCOutput(DSVLCEXEOutput output) => output.Resume();

        internal static int GetScreenTop(ScreenCaptureSourceSettings settings) => settings.Top;

        internal static int GetScreenRight(ScreenCaptureSourceSettings settings) => settings.Right;

        internal static void SetScreenSourceLeft(DSScreenSource source, int value) => source.Left = value;

        internal static void SetScreenSourceTop(DSScreenSource source, int value) => source.Top = value;

        internal static void SetScreenTop(ScreenCaptureSourceSettings settings, int value) => settings.Top = value;

        internal static void SetScreenRight(ScreenCaptureSourceSettings settings, int value) => settings.Right = value;

        internal static void SetScreenBottom(ScreenCaptureSourceSettings settings, int value) => settings.Bottom = value;

        internal static bool GetGrabMouseCursor(ScreenCaptureSourceSettings settings) => settings.GrabMouseCursor;

        internal static void SetScreenSourceGrabMouseCursor(DSScreenSource source, bool value) => source.GrabMouseCursor = value;

        /// <summary>
        /// The screen-source setters above only assign properties; this separate call is what asks
        /// the source to update.
        /// </summary>
        internal static void UpdateScreenSource(DSScreenSource source) => source.Update();

        /// <summary>
        /// On Windows, where these Windows Forms types run, this is "\r\n".
        /// </summary>
        internal static string GetNewLine() => Environment.NewLine;

        internal static int GetEffectsCount(DXVideoEffectsProcessor11 processor) => processor.Count();

        internal static bool CheckRedists(bool value, IWin32Window owner) => CustomRedist.CheckAll(value, owner);

        internal static bool IsPreviewMode(VFVideoCaptureMode mode) => VFVideoCaptureModeHelper.IsPreview(mode);

        internal static void SetControlWidth(Control control, int width) => control.Width = width;

        internal static VFDirectCaptureMP4Muxer GetDirectMP4Muxer(VFDirectCaptureMP4Output output) => output.Muxer;

        internal static bool IsMP4Encrypted(VFMP4Output output) => output.Encryption;

        internal static int CheckStringValue(string text) => ChkStr(text);

        /// <summary>
        /// The search is ordinal and case-sensitive; a null value throws ArgumentNullException, and
        /// an empty value returns true.
        /// </summary>
        internal static bool ContainsText(string text, string value) => text.Contains(value);

        /// <summary>
        /// "C:\Video\clip.mp4" gives "C:\Video"; a root such as "C:\" gives null, and a bare file
        /// name gives an empty string.
        /// </summary>
        internal static string GetDirectory(string path) => Path.GetDirectoryName(path);

        internal static void ClearEffectsCallbacks(DSVideoEffectsPro effects) => effects.ClearCallbacks();

        internal static bool StopFFMPEGPipeOutput(DSFFMPEGEXEPipeOutput output) => output.Stop();

        internal static bool StopFFMPEGOutput(DSFFMPEGEXEOutput output) => output.Stop();

        internal static int StopSBEEncoder(DSSBEEncoder encoder) => encoder.Stop();

        internal static bool IsMP4BridgeUsed(DSMP4Encoder encoder) => encoder.UseBridge;

        /// <summary>
        /// The text comes from the generated resource class, so it follows the current UI culture.
        /// </summary>
        internal static string GetBridgeErrorText() => Resources.Resources.GMF_bridge__Unable_to_bridge_graphs;

        internal static object GetBridgeInfo(GraphBridge bridge) => bridge.Describe();

        internal static void DisposeBridge(GraphBridge bridge) => bridge.Dispose();

        internal static void ClearBridges(List<GraphBridge> bridges) => bridges.Clear();

        /// <summary>
        /// Returns the HRESULT of IKsPropertySet.Set unchanged; both pointers must point to at
        /// least instanceLength and dataLength valid bytes for the whole call.
        /// </summary>
        internal static int SetKsProperty(IKsPropertySet propertySet, Guid setGuid, int propertyId, IntPtr instanceData, int instanceLength, IntPtr propertyData, int dataLength) => propertySet.Set(setGuid, propertyId, instanceData, instanceLength, propertyData, dataLength);

        /// <summary>
        /// null gives 0, a negative or too-large value throws OverflowException, and "42" with the
        /// invariant culture gives 42.
        /// </summary>
        internal static uint ToUInt32(object value, IFormatProvider provider) => Convert.ToUInt32(value, provider);

        /// <summary>
        /// Each crossbar setter writes one field; nothing here keeps PinIndex, RelatedPinIndex and
        /// RoutedTo consistent across pins, so the caller must do that.
        /// </summary>
        internal static void SetConnectionOutPin(VFCrossBarConnections connections, int value) => connections.OutPin = value;

        internal static void SetOutputPinRoutedTo(VFCrossBarOutputPin pin, int value) => pin.RoutedTo = value;

        internal static void ClearOutputPins(List<VFCrossBarOutputPin> pins) => pins.Clear();

        internal static void SetInputPinRelatedIndex(VFCrossBarInputPin pin, int value) => pin.RelatedPinIndex = value;

        internal static void SetOutputPinIndex(VFCrossBarOutputPin pin, int value) => pin.PinIndex = value;

        internal static void SetOutputPinRelatedIndex(VFCrossBarOutputPin pin, int value) => pin.RelatedPinIndex = value;

        internal static void SetInputPinIndex(VFCrossBarInputPin pin, int value) => pin.PinIndex = value;

        internal static void SetInputPinName(VFCrossBarInputPin pin, string name) => pin.Name = name;

        internal static Guid ToFilterCategoryGuid(VFFilterCategory category) => DSHelper.ConvertFilterCategory(category);

        internal static Guid ToMediaCategoryGuid(VFMediaCategory category) => DSHelper.ConvertMediaCategory(category);

        internal static object GetAudioCaptureDevices(MediaDevices devices) => devices.DSAudioCaptureDevices;

        internal static void SetAdjustRangesAuto(VideoCaptureDeviceAdjustRanges ranges, bool value) => ranges.Auto = value;

        internal static void SetAdjustValueAuto(VideoCaptureDeviceAdjustValue adjustValue, bool value) => adjustValue.Auto = value;

        /// <summary>
        /// Reports the unmanaged size, which can differ from the managed layout; a struct with two
        /// int fields gives 8, and generic types throw ArgumentException.
        /// </summary>
        internal static int SizeOfType(Type type) => Marshal.SizeOf(type);

        internal static int MakeFourCC(string code) => MediaTypeHelper.MakeFOURCC(code);

        internal static void SetRendererAdjustMin(VideoRendererVideoAdjustRanges ranges, float value) => ranges.Min = value;

        internal static bool SetRendererProcAmp(DSVideoRendererBase renderer, VFVideoRendererAdjustment adjustment, float value) => renderer.ProcAmp_SetValue(adjustment, value);

        internal static bool RunSatScan(DSBDASource source, VFBDATuningParameters parameters) => source.SatScan(parameters);

        internal static VFCameraControlFlags GetCameraControlFlags(VideoCaptureDeviceCameraControlValue controlValue) => controlValue.Flags;

        internal static string GetCameraControlErrorText() => Resources.Resources.Unable_to_set_camera_control_property__Error_code;

        internal static void SetCameraControlMin(VideoCaptureDeviceCameraControlRanges ranges, int value) => ranges.Min = value;

        internal static void SetCameraControlMax(VideoCaptureDeviceCameraControlRanges ranges, int value) => ranges.Max = value;

        internal static void SetCameraControlFlags(VideoCaptureDeviceCameraControlRanges ranges, VFCameraControlFlags flags) => ranges.Flags = flags;

        /// <summary>
        /// Creates every missing folder along the path, and returns the existing directory's info
        /// without error when it is already there.
        /// </summary>
        internal static DirectoryInfo CreateFolder(string path) => Directory.CreateDirectory(path);

        /// <summary>
        /// Creates the file, or overwrites an existing one, as UTF-8 text; the writer has to be
        /// closed, for example through CloseWriter, before the content is complete on disk.
        /// </summary>
        internal static StreamWriter CreateTextFile(string path) => File.CreateText(path);

        internal static string GetSdkState() => SDK_State;

        internal static void IgnoreProperties(Newtonsoft.Json.IgnorableSerializerContractResolver resolver, Type type, string[] names) => resolver.Ignore(type, names);

        internal static string GetFileNameWithoutExt(string path) => Path.GetFileNameWithoutExtension(path);

        /// <summary>
        /// Formatting.Indented produces multi-line output, while Formatting.None puts the whole
        /// object on one line.
        /// </summary>
        internal static string SerializeToJson(object value, Newtonsoft.Json.Formatting formatting) => Newtonsoft.Json.JsonConvert.SerializeObject(value, formatting);

        /// <summary>
        /// Releases one acquisition; the calling thread must own the lock or
        /// SynchronizationLockException is thrown, and each Monitor.Enter needs exactly one
        /// matching exit.
        /// </summary>
        internal static void ExitLock(object lockObject) => Monitor.Exit(lockObject);

        /// <summary>
        /// Creates the file when it is missing and appends otherwise; the folder must already
        /// exist.
        /// </summary>
        internal static void AppendText(string path, string text) => File.AppendAllText(path, text);

        /// <summary>
        /// Starts a non-blocking connect; to get a timeout, wait on GetWaitHandle's handle through
        /// WaitForHandle, then call EndSocketConnect when the wait returns true, or CloseSocket
        /// when it returns false.
        /// </summary>
        internal static IAsyncResult BeginSocketConnect(Socket socket, IPAddress address, int port, AsyncCallback callback, object state) => socket.BeginConnect(address, port, callback, state);

        internal static WaitHandle GetWaitHandle(IAsyncResult result) => result.AsyncWaitHandle;

        internal static void CloseSocket(Socket socket) => socket.Close();

        /// <summary>
        /// Throws FormatException when the format string refers to an index above {2}.
        /// </summary>
        internal static string FormatText(string format, object first, object second, object third) => string.Format(format, first, second, third);

        /// <summary>
        /// Returns false on timeout; the timeout must be non-negative or -1 ms for an infinite
        /// wait, or ArgumentOutOfRangeException is thrown.
        /// </summary>
        internal static bool WaitForHandle(WaitHandle handle, TimeSpan timeout, bool exitContext) => handle.WaitOne(timeout, exitContext);

        /// <summary>
        /// Needs the IAsyncResult from the matching BeginSocketConnect, and a failed connect
        /// surfaces here as a SocketException.
        /// </summary>
        internal static void EndSocketConnect(Socket socket, IAsyncResult result) => socket.EndConnect(result);

        /// <summary>
        /// Under DirectShow's default media-time format, positions are in 100-nanosecond units, so
        /// 2 seconds is 20,000,000.
        /// </summary>
        internal static DsLong ToDsLong(long value) => new DsLong(value);

        /// <summary>
        /// Returns the HRESULT of IMediaSeeking.SetPositions unchanged; the flags decide whether
        /// each position is absolute, relative or left unchanged.
        /// </summary>
        internal static int SetSeekPositions(IMediaSeeking seeking, DsLong current, AMSeekingSeekingFlags currentFlags, DsLong stop, AMSeekingSeekingFlags stopFlags) => seeking.SetPositions(current, currentFlags, stop, stopFlags);

        internal static void ConfigureNdiRedist() => CustomRedist.ConfigureNDIRedist();

        /// <summary>
        /// Each audio-input setter hands its value to the matching method of the input, with no
        /// range check at this level.
        /// </summary>
        internal static void SetInputVolume(VisioForge.MediaFramework.Classes.DSAudioInput input, double value) => input.VolumeSet(value);

        internal static void SetInputEnabled(VisioForge.MediaFramework.Classes.DSAudioInput input, bool value) => input.EnabledSet(value);

        internal static bool GetMixerMono(AudioMixerValues values) => values.Mono;

        internal static void SetInputMono(VisioForge.MediaFramework.Classes.DSAudioInput input, bool value) => input.MonoSet(value);

        internal static double GetMixerPan(AudioMixerValues values) => values.Pan;

        internal static void SetInputPan(VisioForge.MediaFramework.Classes.DSAudioInput input, double value) => input.PanSet(value);

        internal static void SetInputLoudness(VisioForge.MediaFramework.Classes.DSAudioInput input, bool value) => input.LoudnessSet(value);

        internal static void SetInputBass(VisioForge.MediaFramework.Classes.DSAudioInput input, double value) => input.BassSet(value);

        internal static object CaptureScreenArea(Rectangle area) => ScreenCaptureHelper.CaptureScreen(area);

        internal static void SetEnhancerNormalize(DSAudioEnhancer enhancer, bool value) => enhancer.Normalize = value;

        internal static void SetEnhancerInputGains(DSAudioEnhancer enhancer, VFAudioEnhancerGains gains) => enhancer.InputGains = gains;

        /// <summary>
        /// With the invariant culture, "{0:F1}" and 2.5 give "2.5", while a culture with a comma
        /// decimal separator gives "2,5".
        /// </summary>
        internal static string FormatWithProvider(IFormatProvider provider, string format, object value) => string.Format(provider, format, value);

        internal static void SetCudaAudioStreamEnabled(DSMP4CUDAEncoder encoder, bool value) => encoder.AudioStreamEnabled1 = value;

        internal static void SetCudaBitrateAuto(DSMP4CUDAEncoder encoder, bool value) => encoder.Video_BitrateAuto = value;

        internal static bool GetCudaDeblocking(VFMP4CUDAOutput output) => output.Video_H264_Deblocking;

        internal static void SetCudaGop(DSMP4CUDAEncoder encoder, bool value) => encoder.Video_GOP = value;

        internal static void SetCudaMBEncoding(DSMP4CUDAEncoder encoder, VFCUDAH264MBEncoding value) => encoder.Video_MBEncoding = value;

        internal static void SetCudaProfile(DSMP4CUDAEncoder encoder, VFCUDAH264ProfileIDC value) => encoder.Video_Profile = value;

        internal static VFCUDAH264RateControl GetCudaRateControl(VFMP4CUDAOutput output) => output.Video_H264_RateControl;

        internal static void SetCudaNetworkStreaming(DSMP4CUDAEncoder encoder, bool value) => encoder.NetworkStreaming_Enabled = value;

        internal static void SetCudaNetworkStreamingFormat(DSMP4CUDAEncoder encoder, VFNetworkStreamingFormat value) => encoder.NetworkStreaming_Format = value;

        /// <summary>
        /// Init takes only the graph, while Build also takes the capture graph builder; both return
        /// the encoder's bool result unchanged.
        /// </summary>
        internal static bool InitCudaEncoder(DSMP4CUDAEncoder encoder, IFilterGraph2 graph) => encoder.Init(graph);

        internal static void ApplyCudaEncoder(DSMP4CUDAEncoder encoder) => encoder.Apply();

        internal static bool BuildCudaEncoder(DSMP4CUDAEncoder encoder, IFilterGraph2 graph, ICaptureGraphBuilder2 builder) => encoder.Build(graph, builder);

        internal static void SetMP4AudioEnabled(DSMP4Encoder encoder, bool value) => encoder.AudioEnabled = value;

        internal static void SetMP4VideoEnabled(DSMP4Encoder encoder, bool value) => encoder.VideoEnabled = value;

        internal static void SetMP4H264(DSMP4Encoder encoder, VFMP4OutputH264Settings settings) => encoder.H264 = settings;

        internal static object GetMP4AudioAAC(VFMP4Output output) => output.Audio_AAC;

        internal static void SetMP4AAC(DSMP4Encoder encoder, VFM4AOutput settings) => encoder.AAC = settings;

        internal static void SetMP4NetworkStreaming(DSMP4Encoder encoder, bool value) => encoder.NetworkStreaming_Enabled = value;

        /// <summary>
        /// The two pins are passed on in the order given.
        /// </summary>
        internal static bool InitMP4Encoder(DSMP4Encoder encoder, IFilterGraph2 graph, IPin firstPin, IPin secondPin) => encoder.Init(graph, firstPin, secondPin);

        /// <summary>
        /// FFMPEG getters read from the settings object and the setters write to the graph-side
        /// output object, so copying one setting takes one call of each.
        /// </summary>
        internal static string GetFFMPEGCommonArgs(VFFFMPEGEXEOutput output) => output.Custom_AdditionalCommonArgs;

        internal static void SetFFMPEGCommonArgs(DSFFMPEGEXEOutputBase output, string value) => output.CustomAdditionalCommonArgs = value;

        internal static string GetFFMPEGInputString(VFFFMPEGEXEOutput output) => output.Custom_InputString;

        internal static void SetFFMPEGInputString(DSFFMPEGEXEOutputBase output, string value) => output.Custom_InputString = value;

        internal static void SetFFMPEGAudioAvailable(DSFFMPEGEXEOutputBase output, bool value) => output.AudioAvailable = value;

        internal static bool InitFFMPEGOutput(DSFFMPEGEXEOutput output, IFilterGraph2 graph) => output.Init(graph);

        /// <summary>
        /// Modal: the call blocks until the user closes the box, and with the single default OK
        /// button it returns DialogResult.OK.
        /// </summary>
        internal static DialogResult ShowMessage(string text) => MessageBox.Show(text);

        internal static void SetFFMPEGAudioArgs(DSFFMPEGEXEOutputBase output, string value) => output.CustomAdditionalAudioArgs = value;

        internal static void SetFFMPEGVideoInWidth(DSFFMPEGEXEOutputBase output, int value) => output.VideoInWidth = value;

        internal static void SetFFMPEGVideoInHeight(DSFFMPEGEXEOutputBase output, int value) => output.VideoInHeight = value;

        internal static string GetNDIName(VFNDIOutput output) => output.Name;

        /// <summary>
        /// The VLC members here are getters on the settings object, except SetVLCVideoMaxRate,
        /// which writes to the graph-side output.
        /// </summary>
        internal static string GetVLCVideoArgs(VFVLCEXEOutput output) => output.Custom_AdditionalVideoArgs;

        internal static string GetVLCAudioArgs(VFVLCEXEOutput output) => output.Custom_AdditionalAudioArgs;

        internal static string GetVLCAllFFMPEGArgs(VFVLCEXEOutput output) => output.Custom_AllFFMPEGArgs;

        internal static VisioForge.Types.FFMPEGEXE.VideoEncoder GetVLCVideoEncoder(VFVLCEXEOutput output) => output.Video_Encoder;

        internal static int GetVLCVideoBitrate(VFVLCEXEOutput output) => output.Video_Bitrate;

        internal static void SetVLCVideoMaxRate(DSVLCEXEOutput output, int value) => output.VideoMaxRate = value;

        internal static int GetVLCVideoMinBitrate(VFVLCEXEOutput output) => output.Video_MinBitrate;

        internal static int GetVLCVideoHeight(VFVLCEXEOutput output) => output.Video_Height;
    }
}
