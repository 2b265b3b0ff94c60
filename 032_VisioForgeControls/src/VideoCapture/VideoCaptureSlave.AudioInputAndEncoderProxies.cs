/*
 * Gathers internal static one-step forwarders over DirectShow graphs, capture and BDA sources, SBE
 * sources, OpenCL effects, audio inputs, native memory and the DV, AVI, MPEG, WebM and H264 CUDA
 * encoders. Each method makes one call, one property access or one conversion, and returns the
 * result unchanged. No method keeps state of its own. All state lives in the objects passed in, so
 * the order of calls and their effects are set by those objects. No arguments are checked, so
 * calling an instance member on a null target throws NullReferenceException.
 */
#region Using directives

using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using DirectShowLib;
using VisioForge.MediaFramework;
using VisioForge.MediaFramework.BDA;
using VisioForge.MediaFramework.Classes;
using VisioForge.MediaFramework.OpenCL;
using VisioForge.Shared;
using VisioForge.Shared.NAudio.VisioForge;
using VisioForge.Types;
using VisioForge.Controls.UI.Dialogs;

#endregion Using directives

namespace VisioForge.Controls.VideoCapture
{
    public sealed partial class VideoCaptureSlave : IDisposable
    {
        internal static bool IsSignalPresent(DSVideoCaptureSource source)
        {
            return source.SignalPresent();
        }

        internal static object GetTVTuner(DSVideoCaptureSource source)
        {
            return source.TVTuner;
        }

        internal static IBaseFilter AddFilterFromClsid(IGraphBuilder graph, Guid clsid, string name)
        {
            return FilterGraphTools.AddFilterFromClsid(graph, clsid, name);
        }

        /// <summary>
        /// Marshal.SizeOf gives the unmanaged size in bytes, which can differ from the managed
        /// size. It throws ArgumentException for a type that has no unmanaged layout, such as a
        /// generic type.
        /// </summary>
        internal static int GetStructureSize(Type type)
        {
            return Marshal.SizeOf(type);
        }

        internal static int MakeFourCC(string code)
        {
            return DSHelper.MakeFOURCC(code);
        }

        internal static void SetBDATuningParameters(DSBDASource source, VFBDATuningParameters parameters)
        {
            source.TuningParameters = parameters;
        }

        internal static VFBDATuningParameters GetBDATuningParameters(DSBDASource source)
        {
            return source.TuningParameters;
        }

        /// <summary>
        /// AppendText opens the file, or creates it if it is missing, and writes UTF-8 after any
        /// existing content. The caller owns the returned writer and must dispose it to flush the
        /// text and release the file.
        /// </summary>
        internal static StreamWriter AppendToFile(FileInfo file)
        {
            return file.AppendText();
        }

        /// <summary>
        /// string.Concat treats a null part as empty, so ConcatStrings("a", null, "c") returns "ac"
        /// rather than throwing.
        /// </summary>
        internal static string ConcatStrings(string first, string second, string third)
        {
            return string.Concat(first, second, third);
        }

        /// <summary>
        /// The DirectShow HRESULT is returned unchanged, so a negative value means the graph failed
        /// to stop, and callers have to check it.
        /// </summary>
        internal static int StopMediaControl(IMediaControl mediaControl)
        {
            return mediaControl.Stop();
        }

        /// <summary>
        /// In HRESULT terms any non-negative result counts as success, including 1 (S_FALSE), so
        /// callers should test for a negative value rather than for zero.
        /// </summary>
        internal static int PauseMediaControl(IMediaControl mediaControl)
        {
            return mediaControl.Pause();
        }

        /// <summary>
        /// The int result of the bridge call is passed straight through without interpretation.
        /// </summary>
        internal static int BridgeGraphs(IGMFBridgeController bridge, IBaseFilter sourceSink, IBaseFilter targetSource)
        {
            return bridge.BridgeGraphs(sourceSink, targetSource);
        }

        /// <summary>
        /// Each ChangeFilename forwarder below returns the encoder's own int result. These
        /// overloads differ only in the encoder type they accept.
        /// </summary>
        internal static int ChangeDVEncoderFilename(DSDVEncoder encoder, string filename)
        {
            return encoder.ChangeFilename(filename);
        }

        internal static int ChangeAVIEncoderFilename(DSAVIEncoder encoder, string filename)
        {
            return encoder.ChangeFilename(filename);
        }

        internal static int ChangeMPEGEncoderFilename(DSMSMPEGEncoder encoder, string filename)
        {
            return encoder.ChangeFilename(filename);
        }

        internal static int ChangeWebMEncoderFilename(DSWebMEncoder encoder, string filename)
        {
            return encoder.ChangeFilename(filename);
        }

        internal static int ChangeH264CUDAEncoderFilename(DSH264CUDAEncoder encoder, string filename)
        {
            return encoder.ChangeFilename(filename);
        }

        /// <summary>
        /// All filters are removed from the graph through FilterGraphTools. Any reference still
        /// held to one of them stays valid only as far as the filter object allows.
        /// </summary>
        internal static void RemoveAllFilters(IFilterGraph2 graph)
        {
            FilterGraphTools.RemoveAllFilters(graph);
        }

        internal static void ClearSimpleFilter(DSSimpleBaseFilter filter)
        {
            filter.Clear();
        }

        internal static void DisposeFilter(DSBaseFilter filter)
        {
            filter.Dispose();
        }

        internal static void SetOpenCLEffectEnabled(VFOpenCLEffectBase effect, bool enabled)
        {
            effect.Enabled = enabled;
        }

        internal static string GetOpenCLEffectName(VFOpenCLEffectBase effect)
        {
            return effect.Name;
        }

        /// <summary>
        /// IList.Clear throws NotSupportedException for a read-only or fixed-size list, such as an
        /// array passed as IList.
        /// </summary>
        internal static void ClearList(IList list)
        {
            list.Clear();
        }

        internal static void UpdateOpenCLKernel(DSOpenCL openCL)
        {
            openCL.UpdateKernel();
        }

        /// <summary>
        /// This returns the IAMCameraControl HRESULT. The flags decide whether the value is applied
        /// as a manual setting or the camera is switched to automatic control.
        /// </summary>
        internal static int SetCameraControl(IAMCameraControl cameraControl, CameraControlProperty property, int value, CameraControlFlags flags)
        {
            return cameraControl.Set(property, value, flags);
        }

        /// <summary>
        /// The SBE wrappers below return the source's own bool or int result. Position and duration
        /// use the same int units, whatever the source defines.
        /// </summary>
        internal static bool StopSBESource(DSSBESource source)
        {
            return source.Stop();
        }

        internal static bool ResumeSBESource(DSSBESource source)
        {
            return source.Resume();
        }

        internal static bool SetSBESourcePosition(DSSBESource source, int position)
        {
            return source.SetPosition(position);
        }

        internal static int GetSBESourceDuration(DSSBESource source)
        {
            return source.GetDuration();
        }

        internal static string ObjectToXmlString(object value)
        {
            return XmlUtility.Obj2XmlStr(value);
        }

        internal static void DisposeObject(IDisposable disposable)
        {
            disposable.Dispose();
        }

        /// <summary>
        /// This relies on DsLong's implicit conversion from long, which gives a boxed value
        /// suitable for the current and stop arguments of SetSeekingPositions.
        /// </summary>
        internal static DsLong ToDsLong(long value)
        {
            return value;
        }

        /// <summary>
        /// Positions are in the graph's current time format, which is 100-nanosecond units by
        /// default, so 5 seconds is 50,000,000. With the NoPositioning flag, the matching position
        /// value is ignored.
        /// </summary>
        internal static int SetSeekingPositions(IMediaSeeking mediaSeeking, DsLong current, AMSeekingSeekingFlags currentFlags, DsLong stop, AMSeekingSeekingFlags stopFlags)
        {
            return mediaSeeking.SetPositions(current, currentFlags, stop, stopFlags);
        }

        /// <summary>
        /// The volume and other tone values are forwarded with no range check, so the accepted
        /// range is whatever DSAudioInput enforces.
        /// </summary>
        internal static void SetAudioInputVolume(DSAudioInput audioInput, double volume)
        {
            audioInput.VolumeSet(volume);
        }

        internal static double GetAudioInputVolume(DSAudioInput audioInput)
        {
            return audioInput.VolumeGet();
        }

        /// <summary>
        /// Math.Abs returns the magnitude, so -0.5 becomes 0.5 while NaN stays NaN.
        /// </summary>
        internal static double Absolute(double value)
        {
            return Math.Abs(value);
        }

        internal static void SetAudioInputBass(DSAudioInput audioInput, double bass)
        {
            audioInput.BassSet(bass);
        }

        internal static double GetAudioInputBass(DSAudioInput audioInput)
        {
            return audioInput.BassGet();
        }

        internal static void SetAudioInputEnabled(DSAudioInput audioInput, bool enabled)
        {
            audioInput.EnabledSet(enabled);
        }

        internal static void SetAudioInputLoudness(DSAudioInput audioInput, bool loudness)
        {
            audioInput.LoudnessSet(loudness);
        }

        internal static void SetAudioInputMono(DSAudioInput audioInput, bool mono)
        {
            audioInput.MonoSet(mono);
        }

        internal static bool GetAudioInputMono(DSAudioInput audioInput)
        {
            return audioInput.MonoGet();
        }

        internal static double GetAudioInputPan(DSAudioInput audioInput)
        {
            return audioInput.PanGet();
        }

        internal static void SetAudioInputTreble(DSAudioInput audioInput, double treble)
        {
            audioInput.TrebleSet(treble);
        }

        internal static bool IsX64App()
        {
            return DSHelper.IsX64App();
        }

        /// <summary>
        /// The InitIntf bool is returned as is, and a false result is left for the caller to
        /// handle.
        /// </summary>
        internal static bool InitAudioEffects(DSAudioEffects audioEffects)
        {
            return audioEffects.InitIntf();
        }

        internal static void StartSilenceOutput(NASilenceOutput silenceOutput)
        {
            silenceOutput.Start();
        }

        internal static void SetInternalMPEGEncoder(DSVideoCaptureSource source, string encoder)
        {
            source.InternalMPEGEncoder = encoder;
        }

        /// <summary>
        /// The format string, the best-format switch and the latency go to
        /// DSHelper.ApplyAudioFormat unchanged, and its int result is returned.
        /// </summary>
        internal static int SetAudioInputFormat(IPin pin, string format, bool useBestFormat, int latency)
        {
            return DSHelper.ApplyAudioFormat(pin, format, useBestFormat, latency);
        }

        internal static int ConnectWebMAudioIn(DSWebMEncoder encoder, IFilterGraph2 graph, IPin pin)
        {
            return encoder.ConnectAudioIn(graph, pin);
        }

        /// <summary>
        /// The Build and InitIntf results are returned unchanged. Setting the WebM properties below
        /// only stores values on the encoder object.
        /// </summary>
        internal static bool BuildWebMEncoder(DSWebMEncoder encoder, IFilterGraph2 graph)
        {
            return encoder.Build(graph);
        }

        internal static void ClearWebMEncoder(DSWebMEncoder encoder)
        {
            encoder.Clear();
        }

        internal static void SetWebMFilename(DSWebMEncoder encoder, string filename)
        {
            encoder.Filename = filename;
        }

        internal static void SetWebMAudioEnabled(DSWebMEncoder encoder, bool enabled)
        {
            encoder.AudioEnabled = enabled;
        }

        internal static void SetWebMVideoBitrate(DSWebMEncoder encoder, int bitrate)
        {
            encoder.VideoBitrate = bitrate;
        }

        internal static void SetWebMVideoMode(DSWebMEncoder encoder, VP8QualityMode mode)
        {
            encoder.VideoMode = mode;
        }

        internal static void SetWebMAudioMode(DSWebMEncoder encoder, VFVorbisMode mode)
        {
            encoder.AudioMode = mode;
        }

        internal static void SetWebMAudioQuality(DSWebMEncoder encoder, int quality)
        {
            encoder.AudioQuality = quality;
        }

        internal static bool InitWebMEncoder(DSWebMEncoder encoder)
        {
            return encoder.InitIntf();
        }

        internal static int ConnectWebMVideoIn(DSWebMEncoder encoder, IFilterGraph2 graph, IPin pin)
        {
            return encoder.ConnectVideoIn(graph, pin);
        }

        internal static int AddBridgeStream(IGMFBridgeController bridge, bool isVideo, eFormatType format, bool discardUnconnected)
        {
            return bridge.AddStream(isVideo, format, discardUnconnected);
        }

        /// <summary>
        /// This initialises the wrapper filter from a CLSID inside the given graph and reports
        /// success as a bool.
        /// </summary>
        internal static bool InitSimpleFilterFromClsid(DSSimpleBaseFilter filter, IFilterGraph2 graph, Guid clsid)
        {
            return filter.InitCLSID(graph, clsid);
        }

        internal static IPin GetFreePinWithMediaType(IBaseFilter filter, PinDirection direction, Guid mediaType)
        {
            return DSHelper.GetFreePinWithMediaType(filter, direction, mediaType);
        }

        /// <summary>
        /// With deleteOld set to true, Marshal first frees the sub-allocations of the structure
        /// already at the pointer. It must be false when the memory holds no valid structure yet,
        /// or unrelated memory would be freed.
        /// </summary>
        internal static void StructureToPtr(object structure, IntPtr pointer, bool deleteOld)
        {
            Marshal.StructureToPtr(structure, pointer, deleteOld);
        }

        /// <summary>
        /// This returns a new boxed copy that the caller must cast. Changes to that copy do not
        /// reach native memory unless they are written back with StructureToPtr.
        /// </summary>
        internal static object PtrToStructure(IntPtr pointer, Type structureType)
        {
            return Marshal.PtrToStructure(pointer, structureType);
        }

        /// <summary>
        /// The instance character is passed to set_instance unchanged, and the interface's int
        /// result is returned.
        /// </summary>
        internal static int SetVirtualCameraInstance(VisioForge.MediaFramework.Interfaces.IVFVirtualCamera virtualCamera, char instance)
        {
            return virtualCamera.set_instance(instance);
        }

        /// <summary>
        /// A null list throws here, because Count is read with no check.
        /// </summary>
        internal static int GetAudioInputCount(List<DSAudioInput> audioInputs)
        {
            return audioInputs.Count;
        }

        /// <summary>
        /// The index goes to ConnectAudioInX with no range check, so the valid range is whatever
        /// the AVI encoder accepts for its audio inputs.
        /// </summary>
        internal static int ConnectAVIAudioIn(DSAVIEncoder encoder, IFilterGraph2 graph, int index, IPin pin)
        {
            return encoder.ConnectAudioInX(graph, index, pin);
        }

        internal static bool BuildAVIEncoder(DSAVIEncoder encoder, IFilterGraph2 graph)
        {
            return encoder.Build(graph);
        }

        internal static void ClearAVIEncoder(DSAVIEncoder encoder)
        {
            encoder.Clear();
        }

        /// <summary>
        /// Dispose releases the encoder. Any later Build, Clear or property call on the same object
        /// then depends on how it handles being used after disposal.
        /// </summary>
        internal static void DisposeAVIEncoder(DSAVIEncoder encoder)
        {
            encoder.Dispose();
        }

        /// <summary>
        /// The AVI setters that follow only assign encoder properties. Any effect they have is up
        /// to the encoder, most likely when it next builds.
        /// </summary>
        internal static void SetAVIDecodeUncompressedToRGB(DSAVIEncoder encoder, bool value)
        {
            encoder.VideoUseCompressionDecodeUncompressedToRGB = value;
        }

        internal static void SetAVIMatroska(DSAVIEncoder encoder, bool matroska)
        {
            encoder.Matroska = matroska;
        }

        internal static void SetAVIAudioBPS(DSAVIEncoder encoder, int bitsPerSample)
        {
            encoder.AudioBPS = bitsPerSample;
        }

        internal static void SetAVIAudioSampleRate(DSAVIEncoder encoder, int sampleRate)
        {
            encoder.AudioSampleRate = sampleRate;
        }

        internal static void SetAVIAudioUseLame(DSAVIEncoder encoder, bool useLame)
        {
            encoder.AudioUseLame = useLame;
        }

        internal static void SetAVIForceVideoFormat(DSAVIEncoder encoder, bool force)
        {
            encoder.ForceVideoFormat = force;
        }

        /// <summary>
        /// The frame rate is a double, so fractional rates can be stored exactly as given, with no
        /// rounding here.
        /// </summary>
        internal static void SetAVIForcedVideoFrameRate(DSAVIEncoder encoder, double frameRate)
        {
            encoder.ForcedVideoFrameRate = frameRate;
        }

        /// <summary>
        /// The bitrate is passed through unchanged, and its unit and range are defined by the
        /// encoder.
        /// </summary>
        internal static void SetAVIAudioLameCbrBitrate(DSAVIEncoder encoder, int bitrate)
        {
            encoder.AudioLameCbrBitrate = bitrate;
        }
    }
}
