/*
 * Thin static forwarding methods, each making one call or one member access on an object handed
 * in, so other parts of VideoCaptureSlave can reach DirectShow wrapper objects, graph tools, XML
 * nodes and framework helpers through one internal entry point. None of them keeps state: whatever
 * a method touches belongs to the caller, and every result comes straight back unchanged.
 * Instance-member forwards dereference their first argument, so a null argument raises
 * NullReferenceException rather than being ignored. Call order, such as initializing an encoder
 * interface before building or starting it, is left entirely to the callers.
 */
namespace VisioForge.Controls.VideoCapture
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Xml;
    using DirectShowLib;
    using DirectShowLib.SBE;
    using MediaFramework;
    using MediaFramework.Classes;
    using MediaFramework.OpenCL;
    using Shared.MFP;
    using Shared.NAudio.VisioForge;
    using Types;
    using VisioForge.MediaFramework.BDA;
    using WindowsMediaLib;

    public sealed partial class VideoCaptureSlave : IDisposable
    {
        #region Helpers

        /// <summary>
        /// Only stores the flag on the screen object; this method does not re-apply it to a graph
        /// that is already built.
        /// </summary>
        internal static void SetDeinterlaceUseDefault(DSScreen screen, bool value)
        {
            screen.DeinterlaceUseDefault = value;
        }

        /// <summary>
        /// Width and height go through separate methods, and nothing here ties them together or
        /// rejects zero or negative sizes.
        /// </summary>
        internal static void SetScreenVideoInWidth(DSScreen screen, int value)
        {
            screen.VideoInWidth = value;
        }

        internal static void SetScreenVideoInHeight(DSScreen screen, int value)
        {
            screen.VideoInHeight = value;
        }

        internal static void InitScreenNone(DSScreen screen, IFilterGraph2 graph)
        {
            screen.InitNone(graph);
        }

        /// <summary>
        /// Delegates to the shared FilterHelper; direction chooses whether an unconnected input or
        /// output pin is sought.
        /// </summary>
        internal static IPin GetFreePin(IBaseFilter filter, PinDirection direction)
        {
            return VisioForge.Shared.Helpers.FilterHelper.GetFreePin(filter, direction);
        }

        internal static IPin GetCCOutputPin(DSVideoCaptureSource source)
        {
            return source.dsCCOutputPin;
        }

        /// <summary>
        /// The int is the HRESULT from IMediaEventEx: zero or positive means success, negative
        /// means failure, and no exception is raised here, so the caller must check it.
        /// </summary>
        internal static int SetNotifyWindow(IMediaEventEx mediaEvent, IntPtr handle, int message, IntPtr instanceData)
        {
            return mediaEvent.SetNotifyWindow(handle, message, instanceData);
        }

        /// <summary>
        /// Writes a readable text description of the graph via FilterGraphTools; SaveGraphFile
        /// below writes the graph file form instead.
        /// </summary>
        internal static void SaveGraphAsText(IFilterGraph2 graph, string path)
        {
            FilterGraphTools.SaveGraphAsText(graph, path);
        }

        internal static IPin GetAudioOutputPin(DSVideoCaptureSource source)
        {
            return source.dsAudioOutputPin;
        }

        /// <summary>
        /// Returns the tee wrapper's int status unchanged; a failure code is not turned into an
        /// exception.
        /// </summary>
        internal static int ConnectTeeIn(DSInfTee tee, IFilterGraph2 graph, IPin pin)
        {
            return tee.ConnectIn(graph, pin);
        }

        internal static bool CheckTeeConnection(DSInfTee tee, IFilterGraph2 graph)
        {
            return tee.CheckConnection(graph);
        }

        internal static int ConnectScreenIn(DSScreen screen, IFilterGraph2 graph, IPin pin)
        {
            return screen.ConnectIn(graph, pin);
        }

        internal static void SetAudioOutputVolume(DSAudioOutput output, int value)
        {
            output.Volume = value;
        }

        internal static void SaveGraphFile(IFilterGraph2 graph, string path)
        {
            FilterGraphTools.SaveGraphFile(graph, path);
        }

        internal static bool IsSBEInterfaceAvailable(DSSBEEncoder encoder)
        {
            return encoder.IntfAvailable;
        }

        internal static void StartSBEEncoder(DSSBEEncoder encoder)
        {
            encoder.Start();
        }

        /// <summary>
        /// Enum.GetName returns null when no member of enumType has that value, for example an
        /// unlisted event code, so anything formatting the name must allow for null; it throws
        /// ArgumentException if value is not of the enum type or its underlying type.
        /// </summary>
        internal static string GetEnumName(Type enumType, object value)
        {
            return Enum.GetName(enumType, value);
        }

        /// <summary>
        /// Param1 is a raw IntPtr whose meaning depends on the event code; no conversion is done
        /// here.
        /// </summary>
        internal static IntPtr GetEventParam1(DSEventCodeEventArgs args)
        {
            return args.Param1;
        }

        /// <summary>
        /// The cast converts by underlying numeric value, not by member name, so
        /// VFFFMPEGOutputFormat and FFMPEGOutputFormat must give each format the same number. For
        /// example, a public member with value 3 reaches the encoder as whichever
        /// FFMPEGOutputFormat member is 3, and a value with no matching member passes through
        /// unchecked.
        /// </summary>
        internal static void SetFFMPEGOutputFormat(DSFFMPEGEncoder encoder, VFFFMPEGOutputFormat value)
        {
            encoder.OutputFormat = (FFMPEGOutputFormat)value;
        }

        internal static void SetFFMPEGAudioAvailable(DSFFMPEGEncoder encoder, bool value)
        {
            encoder.AudioAvailable = value;
        }

        internal static void SetFFMPEGVideoMaxRate(DSFFMPEGEncoder encoder, int value)
        {
            encoder.VideoMaxRate = value;
        }

        internal static void SetFFMPEGVideoHeight(DSFFMPEGEncoder encoder, int value)
        {
            encoder.VideoHeight = value;
        }

        internal static void SetFFMPEGAudioSampleRate(DSFFMPEGEncoder encoder, int value)
        {
            encoder.AudioSampleRate = value;
        }

        internal static void SetFFMPEGAspectRatioW(DSFFMPEGEncoder encoder, int value)
        {
            encoder.AspectRatioW = value;
        }

        /// <summary>
        /// Same by-number cast rule as the output format setter, here from VFFFMPEGTVSystem to
        /// VFFFMPEGDLLTVSystem.
        /// </summary>
        internal static void SetFFMPEGTVSystem(DSFFMPEGEncoder encoder, VFFFMPEGTVSystem value)
        {
            encoder.TVSystem = (VFFFMPEGDLLTVSystem)value;
        }

        /// <summary>
        /// Returns the wrapper's bool unchanged; false is not turned into an exception.
        /// </summary>
        internal static bool InitFFMPEGInterface(DSFFMPEGEncoder encoder)
        {
            return encoder.InitIntf();
        }

        internal static void UpdateFFMPEGEncoder(DSFFMPEGEncoder encoder)
        {
            encoder.Update();
        }

        /// <summary>
        /// Path.GetDirectoryName returns null for a null path or a root such as C:\, and
        /// Path.Combine throws ArgumentNullException on null, so check this result before passing
        /// it to CombinePath.
        /// </summary>
        internal static string GetDirectoryName(string path)
        {
            return Path.GetDirectoryName(path);
        }

        /// <summary>
        /// Only placeholder {0} is filled; a format that references {1} or higher throws
        /// FormatException.
        /// </summary>
        internal static string FormatString(string format, object value)
        {
            return string.Format(format, value);
        }

        /// <summary>
        /// If path2 is rooted, Path.Combine returns path2 and drops path1. For example, combining
        /// C:\temp with D:\rec\a.tmp yields D:\rec\a.tmp.
        /// </summary>
        internal static string CombinePath(string path1, string path2)
        {
            return Path.Combine(path1, path2);
        }

        internal static string GetSBERegKeyName(DSSBEEncoder encoder)
        {
            return encoder.RegKeyName;
        }

        /// <summary>
        /// Every argument passes to the source's Init in the same order; the two trailing ints are
        /// not interpreted here, and the int result is returned as is.
        /// </summary>
        internal static int InitSBESource(DSSBESource source, string filename, IStreamBufferSink sink, string regKeyName, IntPtr handle, int value1, int value2)
        {
            return source.Init(filename, sink, regKeyName, handle, value1, value2);
        }

        internal static bool BuildSBEEncoder(DSSBEEncoder encoder, IFilterGraph2 graph)
        {
            return encoder.Build(graph);
        }

        /// <summary>
        /// Calls the encoder's Clear with null as its single argument.
        /// </summary>
        internal static void ClearSBEEncoder(DSSBEEncoder encoder)
        {
            encoder.Clear(null);
        }

        internal static void SetSBEFilename(DSSBEEncoder encoder, string filename)
        {
            encoder.Filename = filename;
        }

        internal static void SetSBEOutputFormat(DSSBEEncoder encoder, VFSBEOutputFormat value)
        {
            encoder.OutputFormat = value;
        }

        internal static bool InitSBEInterface(DSSBEEncoder encoder)
        {
            return encoder.InitIntf();
        }

        internal static int ConnectSBEVideoIn(DSSBEEncoder encoder, IFilterGraph2 graph, IPin pin)
        {
            return encoder.ConnectVideoIn(graph, pin);
        }

        internal static void ClearMSMPEGEncoder(DSMSMPEGEncoder encoder)
        {
            encoder.Clear();
        }

        internal static void SetMSMPEGFilename(DSMSMPEGEncoder encoder, string filename)
        {
            encoder.Filename = filename;
        }

        internal static bool InitMSMPEGEncoder(DSMSMPEGEncoder encoder, IFilterGraph2 graph)
        {
            return encoder.Init(graph);
        }

        /// <summary>
        /// DirectShowLib's DsROTEntry removes the graph's Running Object Table registration when
        /// disposed.
        /// </summary>
        internal static void DisposeROTEntry(DsROTEntry entry)
        {
            entry.Dispose();
        }

        internal static void ClearEventWorker(VFEventWorker worker)
        {
            worker.Clear();
        }

        internal static void StopSilenceOutput(NASilenceOutput output)
        {
            output.Stop();
        }

        internal static void DisposeChromaKey(MFPChromaKey chromaKey)
        {
            chromaKey.Dispose();
        }

        internal static void DisposeMotionDetector(MFPMotionDetector detector)
        {
            detector.Dispose();
        }

        internal static void DisposeDecklinkRenderer(DSDecklinkRenderer renderer)
        {
            renderer.Dispose();
        }

        internal static void ClearNetworkSourceFFMPEG(DSNetworkSourceFFMPEG source)
        {
            source.Clear();
        }

        internal static void ClearVLCSource(DSVLCSource source)
        {
            source.Clear();
        }

        internal static void ClearNetworkSource(DSNetworkSource source)
        {
            source.Clear();
        }

        internal static void ClearFFMPEGConverter(DSFFMPEGConverter converter)
        {
            converter.Clear();
        }

        internal static void DisposeOpenCL(DSOpenCL openCL)
        {
            openCL.Dispose();
        }

        internal static void DisposeH264CUDAEncoder(DSH264CUDAEncoder encoder)
        {
            encoder.Dispose();
        }

        internal static void ClearSampleGrabber(DSSampleGrabber grabber)
        {
            grabber.Clear();
        }

        internal static void ClearNullRenderer(DSNullRenderer renderer)
        {
            renderer.Clear();
        }

        /// <summary>
        /// List.Clear only drops the references; the DSAudioInput objects themselves are neither
        /// disposed nor cleared by this call, so any per-input cleanup has to happen first.
        /// </summary>
        internal static void ClearAudioInputs(List<DSAudioInput> inputs)
        {
            inputs.Clear();
        }

        /// <summary>
        /// Just the list's Count; an empty list gives 0.
        /// </summary>
        internal static int GetTeeCount(List<DSInfTee> tees)
        {
            return tees.Count;
        }

        internal static void ClearTee(DSInfTee tee)
        {
            tee.Clear();
        }

        internal static void ClearAudioOutput(DSAudioOutput output)
        {
            output.Clear();
        }

        internal static void ClearVideoEffectsPro(DSVideoEffectsPro effects)
        {
            effects.Clear();
        }

        internal static void DisposeACMEncoder(DSACMEncoder encoder)
        {
            encoder.Dispose();
        }

        internal static void DisposeWebMEncoder(DSWebMEncoder encoder)
        {
            encoder.Dispose();
        }

        internal static void DisposeCustomEncoder(DSCustomEncoder encoder)
        {
            encoder.Dispose();
        }

        /// <summary>
        /// Returns the HRESULT from IWMWriterNetworkSink.Close as an int; no exception is thrown
        /// here on failure.
        /// </summary>
        internal static int CloseNetworkSink(IWMWriterNetworkSink sink)
        {
            return sink.Close();
        }

        /// <summary>
        /// Writes the encoder's field directly and replaces any previous reference; this method
        /// does not close the sink it replaces.
        /// </summary>
        internal static void SetWMVNetworkSink(DSWMVEncoder encoder, IWMWriterNetworkSink sink)
        {
            encoder.dsWMWriterNetworkSink = sink;
        }

        internal static void ClearResize(DSResize resize)
        {
            resize.Clear();
        }

        internal static void ClearBDASource(DSBDASource source)
        {
            source.Clear();
        }

        internal static void SetScreenRenderer(DSScreen screen, VFVideoRendererInternal renderer)
        {
            screen.Renderer = renderer;
        }

        /// <summary>
        /// The int is passed to InitRenderer without being interpreted here.
        /// </summary>
        internal static void InitScreenRenderer(DSScreen screen, IFilterGraph2 graph, int value)
        {
            screen.InitRenderer(graph, value);
        }

        internal static XmlNodeList GetChildNodes(XmlNode node)
        {
            return node.ChildNodes;
        }

        /// <summary>
        /// XmlNodeList's indexer returns null for an index outside the list instead of throwing, so
        /// a bad index shows up later as a null node.
        /// </summary>
        internal static XmlNode GetNode(XmlNodeList nodes, int index)
        {
            return nodes[index];
        }

        /// <summary>
        /// Attributes is null for node types other than elements, such as text or comment nodes.
        /// </summary>
        internal static XmlAttributeCollection GetAttributes(XmlNode node)
        {
            return node.Attributes;
        }

        /// <summary>
        /// The name indexer returns null when the attribute is absent, so reading its value needs a
        /// null check first.
        /// </summary>
        internal static XmlAttribute GetAttribute(XmlAttributeCollection attributes, string name)
        {
            return attributes[name];
        }

        /// <summary>
        /// Value is null for element nodes; their text lives in child text nodes, while attribute
        /// nodes carry it directly.
        /// </summary>
        internal static string GetNodeValue(XmlNode node)
        {
            return node.Value;
        }

        internal static void SetProfileOfficialName(DSDeviceProfile profile, string value)
        {
            profile.OfficialName = value;
        }

        /// <summary>
        /// The parsing rules belong to DSDeviceProfile.StringToBool; this method only forwards to
        /// it.
        /// </summary>
        internal static bool StringToBool(string value)
        {
            return DSDeviceProfile.StringToBool(value);
        }

        internal static void SetProfileMPEG2(DSDeviceProfile profile, bool value)
        {
            profile.MPEG2 = value;
        }

        internal static void SetProfileMCE(DSDeviceProfile profile, bool value)
        {
            profile.MCE = value;
        }

        /// <summary>
        /// SelectSingleNode returns the first match in document order, or null when nothing
        /// matches, and throws XPathException for a malformed expression.
        /// </summary>
        internal static XmlNode SelectSingleNode(XmlNode node, string xpath)
        {
            return node.SelectSingleNode(xpath);
        }

        internal static void SetProfileTVAudio(DSDeviceProfile profile, string value)
        {
            profile.TVAudio = value;
        }

        internal static void SetProfileCrossbar(DSDeviceProfile profile, string value)
        {
            profile.Crossbar = value;
        }

        internal static void SetProfileAudioEncoder(DSDeviceProfile profile, string value)
        {
            profile.AudioEncoder = value;
        }

        /// <summary>
        /// The connection setters store names as plain strings; nothing here resolves them to
        /// actual filters or pins.
        /// </summary>
        internal static void SetConnectionSrcPin(DSConnection connection, string value)
        {
            connection.SrcPin = value;
        }

        internal static void SetConnectionDestFilter(DSConnection connection, string value)
        {
            connection.DestFilter = value;
        }

        internal static void SetConnectionDestPin(DSConnection connection, string value)
        {
            connection.DestPin = value;
        }

        #endregion
    }
}
