/*
 * Thin static proxies read single settings from output-format description objects (the VF… types)
 * and write single properties onto graph-side encoder, sink and renderer components (the DS…
 * types), grouped by output format: VLC, HLS, WMV, AVI, WebM, animated GIF and CUDA MP4, plus a
 * tee, a virtual camera and on-screen-display drawing. Each method takes its target object
 * explicitly, so the class holds no state of its own. Values pass through unchanged, with no range
 * checks or conversions. Init, Build and Connect calls are forwarded with the caller's filter
 * graph, and their bool or int results are returned as is. No call order is enforced here; the
 * caller sequences setting, initialising, connecting and building.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Drawing.Drawing2D;

using VisioForge.MediaFramework.Classes;
using DirectShowLib;
using VisioForge.Shared.Helpers;
using Serilog;
using VisioForge.Types;
using VisioForge.Types.OutputFormat;
using VisioForge.Types.Sources;
using VisioForge.Shared.MFT;

using FFMPEGEXE = VisioForge.Types.FFMPEGEXE;

// ReSharper disable once CheckNamespace

namespace VisioForge.Controls.VideoCapture
{
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    public partial class VideoCaptureCore : IVideoCaptureCore, IDisposable
    {
        #region VLC output

        /// <summary>
        /// Each VLC getter returns one field of the VFVLCEXEOutput settings as stored, and each
        /// setter assigns one property of the DSVLCEXEOutput component. A setting is carried over
        /// by reading it with a Get… method and passing the result to the matching Set… method,
        /// since both sides use the same type.
        /// </summary>
        internal static bool GetVLCVideoLetterbox(VFVLCEXEOutput output)
        {
            return output.Video_Letterbox;
        }

        internal static FFMPEGEXE.H264Profile GetVLCVideoH264Profile(VFVLCEXEOutput output)
        {
            return output.Video_H264_Profile;
        }

        /// <summary>
        /// The level is stored exactly as given, and this group has no matching getter for it.
        /// </summary>
        internal static void SetVLCVideoH264Level(DSVLCEXEOutput encoder, FFMPEGEXE.H264Level value)
        {
            encoder.VideoH264Level = value;
        }

        internal static void SetVLCVideoH264QuickTimeCompatibility(DSVLCEXEOutput encoder, bool value)
        {
            encoder.VideoH264QuickTimeCompatibility = value;
        }

        internal static FFMPEGEXE.X264Mode GetVLCVideoH264Mode(VFVLCEXEOutput output)
        {
            return output.Video_H264_Mode;
        }

        /// <summary>
        /// Pairs with GetVLCVideoH264Mode: both use FFMPEGEXE.X264Mode, so a value read from the
        /// settings can be written here without conversion.
        /// </summary>
        internal static void SetVLCVideoH264Mode(DSVLCEXEOutput encoder, FFMPEGEXE.X264Mode value)
        {
            encoder.VideoH264Mode = value;
        }

        /// <summary>
        /// The int is returned unclamped, so zero, negative or very large quantizers reach the
        /// caller exactly as stored.
        /// </summary>
        internal static int GetVLCVideoH264Quantizer(VFVLCEXEOutput output)
        {
            return output.Video_H264_Quantizer;
        }

        internal static FFMPEGEXE.AudioEncoder GetVLCAudioEncoder(VFVLCEXEOutput output)
        {
            return output.Audio_Encoder;
        }

        internal static void SetVLCAudioEncoder(DSVLCEXEOutput encoder, FFMPEGEXE.AudioEncoder value)
        {
            encoder.AudioEncoder = value;
        }

        /// <summary>
        /// The bitrate is copied without any unit change; it must already be in whatever unit
        /// DSVLCEXEOutput.AudioBitrate expects.
        /// </summary>
        internal static void SetVLCAudioBitrate(DSVLCEXEOutput encoder, int value)
        {
            encoder.AudioBitrate = value;
        }

        internal static int GetVLCAudioChannels(VFVLCEXEOutput output)
        {
            return output.Audio_Channels;
        }

        internal static int GetVLCAudioSampleRate(VFVLCEXEOutput output)
        {
            return output.Audio_SampleRate;
        }

        internal static FFMPEGEXE.AudioMode GetVLCAudioMode(VFVLCEXEOutput output)
        {
            return output.Audio_Mode;
        }

        internal static bool GetVLCVideoInterlace(VFVLCEXEOutput output)
        {
            return output.Video_Interlace;
        }

        internal static void SetVLCVideoTVSystem(DSVLCEXEOutput encoder, FFMPEGEXE.TVSystem value)
        {
            encoder.VideoTVSystem = value;
        }

        internal static void SetVLCVideoBufferSize(DSVLCEXEOutput encoder, int value)
        {
            encoder.VideoBufferSize = value;
        }

        /// <summary>
        /// Pairs with SetVLCVideoGOPSize below; neither side checks that the size is positive.
        /// </summary>
        internal static int GetVLCVideoGOPSize(VFVLCEXEOutput output)
        {
            return output.Video_GOPSize;
        }

        internal static void SetVLCVideoGOPSize(DSVLCEXEOutput encoder, int value)
        {
            encoder.VideoGOPSize = value;
        }

        internal static void SetVLCVideoBFrames(DSVLCEXEOutput encoder, int value)
        {
            encoder.VideoBFrames = value;
        }

        internal static void SetVLCVideoMode(DSVLCEXEOutput encoder, FFMPEGEXE.VideoMode value)
        {
            encoder.VideoMode = value;
        }

        /// <summary>
        /// A null or empty path is passed through without checking.
        /// </summary>
        internal static void SetVLCExecutableFile(DSVLCEXEOutput encoder, string value)
        {
            encoder.ExecutableFile = value;
        }

        /// <summary>
        /// Unlike SetVLCVideoBufferSize, this takes a string, so a numeric size must be formatted
        /// as text by the caller first.
        /// </summary>
        internal static void SetVLCRtBufferSize(DSVLCEXEOutput encoder, string value)
        {
            encoder.RtBufferSize = value;
        }

        /// <summary>
        /// Forwards the caller's graph to encoder.Init and returns its bool result unchanged.
        /// Nothing is logged or thrown on false, so the caller must test the result. The encoder
        /// uses whatever the setters above have stored by the time of this call.
        /// </summary>
        internal static bool InitVLCOutput(DSVLCEXEOutput encoder, IFilterGraph2 graph)
        {
            return encoder.Init(graph);
        }

        #endregion

        #region HLS output

        /// <summary>
        /// HLS folder and server settings live on a VFHLSSettings object, not on VFHLSOutput
        /// itself. Reading the folder therefore takes two steps: GetHLSSettings(output), then
        /// GetHLSOutputFolder on the result.
        /// </summary>
        internal static string GetHLSOutputFolder(VFHLSSettings settings)
        {
            return settings.OutputFolder;
        }

        /// <summary>
        /// Returns the reference stored in output.HLS.
        /// </summary>
        internal static VFHLSSettings GetHLSSettings(VFHLSOutput output)
        {
            return output.HLS;
        }

        internal static void SetHLSOutputFolder(VFHLSSettings settings, string value)
        {
            settings.OutputFolder = value;
        }

        /// <summary>
        /// HLS output is written through a DSMFEncoder. Its filename, enable flags and video and
        /// audio settings are set one property at a time by the methods that follow.
        /// </summary>
        internal static void SetMFEncoderFilename(DSMFEncoder encoder, string value)
        {
            encoder.Filename = value;
        }

        internal static void SetMFEncoderAudioEnabled(DSMFEncoder encoder, bool value)
        {
            encoder.AudioEnabled = value;
        }

        internal static void SetMFEncoderVideoEnabled(DSMFEncoder encoder, bool value)
        {
            encoder.VideoEnabled = value;
        }

        /// <summary>
        /// The returned VFMFVideoEncoderSettings has the same type SetMFEncoderVideoSettings takes,
        /// so it can be handed over directly.
        /// </summary>
        internal static VFMFVideoEncoderSettings GetHLSVideoSettings(VFHLSOutput output)
        {
            return output.Video;
        }

        internal static void SetMFEncoderVideoSettings(DSMFEncoder encoder, VFMFVideoEncoderSettings value)
        {
            encoder.VideoSettings = value;
        }

        /// <summary>
        /// Audio settings for this encoder are typed as VFM4AOutput.
        /// </summary>
        internal static void SetMFEncoderAudioSettings(DSMFEncoder encoder, VFM4AOutput value)
        {
            encoder.AudioSettings = value;
        }

        /// <summary>
        /// Reads the flag from the VFHLSSettings object returned by GetHLSSettings, not from the
        /// output.
        /// </summary>
        internal static bool GetHLSCustomHTTPServerEnabled(VFHLSSettings settings)
        {
            return settings.Custom_HTTP_Server_Enabled;
        }

        #endregion

        #region WMV output

        /// <summary>
        /// WMV getters read VFWMVOutput and setters write DSWMVEncoder. Member names do not always
        /// match: GetWMVCustomVideoPeakBitRate reads Custom_Video_Peak_BitRate, while
        /// SetWMVCustomVideoPeakBitRate writes Custom_Video_PeakBitRate.
        /// </summary>
        internal static void SetWMVCustomAudioCodec(DSWMVEncoder encoder, string value)
        {
            encoder.Custom_Audio_Codec = value;
        }

        internal static string GetWMVCustomAudioFormat(VFWMVOutput output)
        {
            return output.Custom_Audio_Format;
        }

        internal static void SetWMVCustomAudioFormat(DSWMVEncoder encoder, string value)
        {
            encoder.Custom_Audio_Format = value;
        }

        internal static VFWMVStreamMode GetWMVCustomAudioMode(VFWMVOutput output)
        {
            return output.Custom_Audio_Mode;
        }

        internal static void SetWMVCustomAudioMode(DSWMVEncoder encoder, VFWMVStreamMode value)
        {
            encoder.Custom_Audio_Mode = value;
        }

        internal static string GetWMVCustomProfileDescription(VFWMVOutput output)
        {
            return output.Custom_Profile_Description;
        }

        internal static void SetWMVCustomProfileDescription(DSWMVEncoder encoder, string value)
        {
            encoder.Custom_Profile_Description = value;
        }

        /// <summary>
        /// Language and buffer-default flag have getters only in this group.
        /// </summary>
        internal static string GetWMVCustomProfileLanguage(VFWMVOutput output)
        {
            return output.Custom_Profile_Language;
        }

        internal static string GetWMVCustomProfileName(VFWMVOutput output)
        {
            return output.Custom_Profile_Name;
        }

        internal static void SetWMVCustomProfileName(DSWMVEncoder encoder, string value)
        {
            encoder.Custom_Profile_Name = value;
        }

        internal static bool GetWMVCustomVideoBufferUseDefault(VFWMVOutput output)
        {
            return output.Custom_Video_Buffer_UseDefault;
        }

        /// <summary>
        /// The frame rate is a double, so fractional rates are kept without rounding.
        /// </summary>
        internal static double GetWMVCustomVideoFrameRate(VFWMVOutput output)
        {
            return output.Custom_Video_FrameRate;
        }

        internal static void SetWMVCustomVideoHeight(DSWMVEncoder encoder, int value)
        {
            encoder.Custom_Video_Height = value;
        }

        /// <summary>
        /// The interval is a byte, limited to 0–255. A caller casting from int must stay in that
        /// range, or the cast wraps in an unchecked context and throws in a checked one.
        /// </summary>
        internal static byte GetWMVCustomVideoKeyFrameInterval(VFWMVOutput output)
        {
            return output.Custom_Video_KeyFrameInterval;
        }

        internal static void SetWMVCustomVideoKeyFrameInterval(DSWMVEncoder encoder, byte value)
        {
            encoder.Custom_Video_KeyFrameInterval = value;
        }

        internal static VFWMVStreamMode GetWMVCustomVideoMode(VFWMVOutput output)
        {
            return output.Custom_Video_Mode;
        }

        internal static int GetWMVCustomVideoPeakBitRate(VFWMVOutput output)
        {
            return output.Custom_Video_Peak_BitRate;
        }

        internal static void SetWMVCustomVideoPeakBitRate(DSWMVEncoder encoder, int value)
        {
            encoder.Custom_Video_PeakBitRate = value;
        }

        /// <summary>
        /// Quality is also a byte, with the same 0–255 limit and cast behaviour as the key frame
        /// interval.
        /// </summary>
        internal static void SetWMVCustomVideoQuality(DSWMVEncoder encoder, byte value)
        {
            encoder.Custom_Video_Quality = value;
        }

        internal static byte GetWMVCustomVideoSmoothness(VFWMVOutput output)
        {
            return output.Custom_Video_Smoothness;
        }

        /// <summary>
        /// The external profile is a file name and the internal profile a name; both are returned
        /// as stored, including null or empty values.
        /// </summary>
        internal static string GetWMVExternalProfileFileName(VFWMVOutput output)
        {
            return output.External_Profile_FileName;
        }

        internal static string GetWMVInternalProfileName(VFWMVOutput output)
        {
            return output.Internal_Profile_Name;
        }

        internal static void SetWMVMode(DSWMVEncoder encoder, VFWMVMode value)
        {
            encoder.Mode = value;
        }

        /// <summary>
        /// The port is passed through unchecked; nothing here keeps it within the TCP range
        /// 1–65535.
        /// </summary>
        internal static void SetWMVNetworkStreamingPort(DSWMVEncoder encoder, int value)
        {
            encoder.Network_Streaming_Network_Port = value;
        }

        /// <summary>
        /// Only returns the resource string for the caller to report. Nothing is logged or thrown
        /// here.
        /// </summary>
        internal static string GetTempWMVFileErrorText()
        {
            return Resources.Resources.Unable_to_create_temp_WMV_file_for_WMV_network_translation__NS;
        }

        internal static bool InitWMVEncoder(DSWMVEncoder encoder, IFilterGraph2 graph)
        {
            return encoder.Init(graph);
        }

        /// <summary>
        /// Returns the int from encoder.ConnectAudioIn unchanged. Init calls return bool and
        /// Connect calls return int, so callers must test the two differently.
        /// </summary>
        internal static int ConnectWMVEncoderAudioIn(DSWMVEncoder encoder, IFilterGraph2 graph, IPin pin)
        {
            return encoder.ConnectAudioIn(graph, pin);
        }

        /// <summary>
        /// This is the resource text a caller reports when the WMV audio connection fails.
        /// </summary>
        internal static string GetWMVAudioConnectErrorText()
        {
            return Resources.Resources.Unable_to_connect_WMV_Encoder__NS__to_audio_source;
        }

        #endregion

        #region Tee and virtual camera

        /// <summary>
        /// Forwards to tee.Init with the caller's graph; the bool result is returned as is.
        /// </summary>
        internal static bool InitInfTee(DSInfTee tee, IFilterGraph2 graph)
        {
            return tee.Init(graph);
        }

        /// <summary>
        /// Delegates with all four arguments, including the logger, to
        /// FilterHelper.GetFreePinWithMediaType, where the search happens. The IPin it returns is
        /// the type the Connect…AudioIn and ConnectGIFEncoderVideoIn proxies take as their pin.
        /// </summary>
        internal static IPin GetFreePinWithMediaType(IBaseFilter filter, PinDirection direction, Guid mediaType, ILogger logger)
        {
            return FilterHelper.GetFreePinWithMediaType(filter, direction, mediaType, logger);
        }

        /// <summary>
        /// Sets the NetworkStreamer flag on the virtual camera sink.
        /// </summary>
        internal static void SetVirtualCameraNetworkStreamer(DSVirtualCameraSink sink, bool value)
        {
            sink.NetworkStreamer = value;
        }

        internal static bool InitVirtualCameraSink(DSVirtualCameraSink sink, IFilterGraph2 graph)
        {
            return sink.Init(graph);
        }

        /// <summary>
        /// Like the other Connect proxies, it returns the sink's int result unchanged.
        /// </summary>
        internal static int ConnectVirtualCameraAudioIn(DSVirtualCameraSink sink, IFilterGraph2 graph, IPin pin)
        {
            return sink.ConnectAudioIn(graph, pin);
        }

        #endregion

        #region OSD

        /// <summary>
        /// OSD members cover three things: reading and writing a layer's position, size, bitmap,
        /// enabled flag and transparency; drawing through System.Drawing Graphics; and pushing to
        /// or clearing the renderer, where OSDClear and OSDUpdate return int results.
        /// </summary>
        internal static void SetOSDLayerTop(VFOSDLayer layer, int value)
        {
            layer.Top = value;
        }

        internal static bool GetOSDLayerEnabled(VFOSDLayer layer)
        {
            return layer.Enabled;
        }

        /// <summary>
        /// Returns the int from renderer.OSDClear unchanged.
        /// </summary>
        internal static int ClearRendererOSD(DSVideoRendererBase renderer)
        {
            return renderer.OSDClear();
        }

        internal static Bitmap GetOSDLayerBitmap(VFOSDLayer layer)
        {
            return layer.Bitmap;
        }

        internal static int GetOSDLayerLeft(VFOSDLayer layer)
        {
            return layer.Left;
        }

        internal static int GetOSDLayerTop(VFOSDLayer layer)
        {
            return layer.Top;
        }

        internal static int GetOSDLayerHeight(VFOSDLayer layer)
        {
            return layer.Height;
        }

        /// <summary>
        /// Passing a width and height makes GDI+ scale the image to fill that rectangle, whose
        /// top-left corner is at x, y. For example, a 100×50 image drawn with width 200 and height
        /// 100 is stretched to twice its size. Scaling quality follows the InterpolationMode set on
        /// the same Graphics beforehand.
        /// </summary>
        internal static void DrawImage(Graphics graphics, Image image, int x, int y, int width, int height)
        {
            graphics.DrawImage(image, x, y, width, height);
        }

        /// <summary>
        /// Hands the bitmap to renderer.OSDUpdate and returns its int result.
        /// </summary>
        internal static int UpdateRendererOSD(DSVideoRendererBase renderer, Bitmap bitmap)
        {
            return renderer.OSDUpdate(bitmap);
        }

        internal static int GetOSDLayerWidth(VFOSDLayer layer)
        {
            return layer.Width;
        }

        /// <summary>
        /// Returns the Graphics stored on the layer.
        /// </summary>
        internal static Graphics GetOSDLayerGraphics(VFOSDLayer layer)
        {
            return layer.Graphics;
        }

        /// <summary>
        /// After Dispose the Graphics releases its GDI+ resources and cannot be used for further
        /// drawing.
        /// </summary>
        internal static void DisposeGraphics(Graphics graphics)
        {
            graphics.Dispose();
        }

        /// <summary>
        /// The mode only affects drawing done after it is set, so it must come before any scaling
        /// DrawImage call on the same Graphics.
        /// </summary>
        internal static void SetInterpolationMode(Graphics graphics, InterpolationMode value)
        {
            graphics.InterpolationMode = value;
        }

        /// <summary>
        /// Fills the Graphics' drawing surface with the given colour. With Color.Transparent on a
        /// surface that has an alpha channel, the pixels become fully transparent.
        /// </summary>
        internal static void ClearGraphics(Graphics graphics, Color color)
        {
            graphics.Clear(color);
        }

        internal static void SetOSDLayerLeft(VFOSDLayer layer, int value)
        {
            layer.Left = value;
        }

        /// <summary>
        /// The point is the upper-left corner of the text's layout, in the Graphics' current
        /// coordinates.
        /// </summary>
        internal static void DrawString(Graphics graphics, string text, Font font, Brush brush, PointF point)
        {
            graphics.DrawString(text, font, brush, point);
        }

        /// <summary>
        /// Transparency is a byte, 0–255, written as given.
        /// </summary>
        internal static void SetOSDLayerTransparency(VFOSDLayer layer, byte value)
        {
            layer.Transparency = value;
        }

        #endregion

        #region GIF output

        /// <summary>
        /// GIF setup writes the frame rate and size onto DSGIFEncoder, then Init, ConnectVideoIn
        /// and Build are forwarded. Init and Build return bool, while ConnectVideoIn returns int.
        /// </summary>
        internal static void SetGIFOriginalVideoFrameRate(DSGIFEncoder encoder, double value)
        {
            encoder.OriginalVideoFrameRate = value;
        }

        /// <summary>
        /// The forced width and height read here have the int type that SetGIFVideoWidth and
        /// SetGIFVideoHeight accept, so they can be passed straight across.
        /// </summary>
        internal static int GetGIFForcedVideoWidth(VFAnimatedGIFOutput output)
        {
            return output.ForcedVideoWidth;
        }

        internal static void SetGIFVideoWidth(DSGIFEncoder encoder, int value)
        {
            encoder.VideoWidth = value;
        }

        internal static int GetGIFForcedVideoHeight(VFAnimatedGIFOutput output)
        {
            return output.ForcedVideoHeight;
        }

        internal static void SetGIFVideoHeight(DSGIFEncoder encoder, int value)
        {
            encoder.VideoHeight = value;
        }

        internal static bool InitGIFEncoder(DSGIFEncoder encoder, IFilterGraph2 graph)
        {
            return encoder.Init(graph);
        }

        /// <summary>
        /// Connects the caller's pin to the encoder's video input and returns its int result
        /// unchanged.
        /// </summary>
        internal static int ConnectGIFEncoderVideoIn(DSGIFEncoder encoder, IFilterGraph2 graph, IPin pin)
        {
            return encoder.ConnectVideoIn(graph, pin);
        }

        /// <summary>
        /// Forwards to encoder.Build and returns its bool result; no order against Init is checked
        /// here.
        /// </summary>
        internal static bool BuildGIFEncoder(DSGIFEncoder encoder, IFilterGraph2 graph)
        {
            return encoder.Build(graph);
        }

        #endregion

        #region WebM output

        /// <summary>
        /// WebM getters read VFWebMOutput and setters write DSWebMEncoder. Several setters have no
        /// getter in this group, and audio quality, end usage, static threshold and token partition
        /// have getters only.
        /// </summary>
        internal static void SetWebMFilename(DSWebMEncoder encoder, string value)
        {
            encoder.Filename = value;
        }

        internal static void SetWebMAudioEnabled(DSWebMEncoder encoder, bool value)
        {
            encoder.AudioEnabled = value;
        }

        internal static int GetWebMAudioQuality(VFWebMOutput output)
        {
            return output.Audio_Quality;
        }

        /// <summary>
        /// VideoMode is typed VP8QualityMode, which is a different enum from the VP8EndUsageMode
        /// returned by GetWebMVideoEndUsage.
        /// </summary>
        internal static void SetWebMVideoMode(DSWebMEncoder encoder, VP8QualityMode value)
        {
            encoder.VideoMode = value;
        }

        internal static VP8EndUsageMode GetWebMVideoEndUsage(VFWebMOutput output)
        {
            return output.Video_EndUsage;
        }

        internal static void SetWebMVideoThreadCount(DSWebMEncoder encoder, int value)
        {
            encoder.VideoThreadCount = value;
        }

        internal static void SetWebMVideoARNRMaxFrames(DSWebMEncoder encoder, int value)
        {
            encoder.VideoARNRMaxFrames = value;
        }

        internal static void SetWebMVideoARNRStrength(DSWebMEncoder encoder, int value)
        {
            encoder.VideoARNRStrength = value;
        }

        internal static bool GetWebMVideoAutoAltRef(VFWebMOutput output)
        {
            return output.Video_AutoAltRef;
        }

        internal static void SetWebMVideoAutoAltRef(DSWebMEncoder encoder, bool value)
        {
            encoder.VideoAutoAltRef = value;
        }

        /// <summary>
        /// The three decoder buffer sizes are plain ints, written unchanged with no check of their
        /// relative order.
        /// </summary>
        internal static void SetWebMVideoDecoderBufferInitialSize(DSWebMEncoder encoder, int value)
        {
            encoder.VideoDecoderBufferInitialSize = value;
        }

        internal static void SetWebMVideoDecoderBufferOptimalSize(DSWebMEncoder encoder, int value)
        {
            encoder.VideoDecoderBufferOptimalSize = value;
        }

        internal static void SetWebMVideoDecoderBufferSize(DSWebMEncoder encoder, int value)
        {
            encoder.VideoDecoderBufferSize = value;
        }

        internal static void SetWebMVideoEncoder(DSWebMEncoder encoder, WebMVideoEncoder value)
        {
            encoder.VideoEncoder = value;
        }

        internal static void SetWebMVideoFixedKeyframeInterval(DSWebMEncoder encoder, int value)
        {
            encoder.VideoFixedKeyframeInterval = value;
        }

        /// <summary>
        /// The settings hold a maximum keyframe interval, while the encoder takes a fixed interval
        /// through SetWebMVideoFixedKeyframeInterval. These are different members with different
        /// names.
        /// </summary>
        internal static int GetWebMVideoKeyframeMaxInterval(VFWebMOutput output)
        {
            return output.Video_Keyframe_MaxInterval;
        }

        internal static int GetWebMVideoLagInFrames(VFWebMOutput output)
        {
            return output.Video_LagInFrames;
        }

        internal static void SetWebMVideoLagInFrames(DSWebMEncoder encoder, int value)
        {
            encoder.VideoLagInFrames = value;
        }

        internal static bool GetWebMVideoSpatialResamplingAllowed(VFWebMOutput output)
        {
            return output.Video_SpatialResampling_Allowed;
        }

        internal static void SetWebMVideoSpatialResamplingAllowed(DSWebMEncoder encoder, bool value)
        {
            encoder.VideoSpatialResamplingAllowed = value;
        }

        internal static int GetWebMVideoSpatialResamplingUpThreshold(VFWebMOutput output)
        {
            return output.Video_SpatialResampling_UpThreshold;
        }

        /// <summary>
        /// The threshold is passed through without range checking.
        /// </summary>
        internal static void SetWebMVideoSpatialResamplingUpThreshold(DSWebMEncoder encoder, int value)
        {
            encoder.VideoSpatialResamplingUpThreshold = value;
        }

        internal static int GetWebMVideoStaticThreshold(VFWebMOutput output)
        {
            return output.Video_StaticThreshold;
        }

        internal static int GetWebMVideoTokenPartition(VFWebMOutput output)
        {
            return output.Video_TokenPartition;
        }

        #endregion

        #region AVI output

        /// <summary>
        /// Returns the int from encoder.ConnectAudioIn unchanged.
        /// </summary>
        internal static int ConnectAVIEncoderAudioIn(DSAVIEncoder encoder, IFilterGraph2 graph, IPin pin)
        {
            return encoder.ConnectAudioIn(graph, pin);
        }

        /// <summary>
        /// Returns list.Count, so an empty list gives 0, a null list throws NullReferenceException,
        /// and duplicate pairs are each counted.
        /// </summary>
        internal static int GetAudioEncoderPairCount(List<Tuple<DSAudioInput, DSACMEncoder>> list)
        {
            return list.Count;
        }

        internal static void SetAVIFilename(DSAVIEncoder encoder, string value)
        {
            encoder.Filename = value;
        }

        internal static bool GetAVIVideoUseCompression(VFAVIOutput output)
        {
            return output.Video_UseCompression;
        }

        internal static void SetAVIVideoUseCompression(DSAVIEncoder encoder, bool value)
        {
            encoder.VideoUseCompression = value;
        }

        internal static bool GetAVIVideoUseCompressionDecodeUncompressedToRGB(VFAVIOutput output)
        {
            return output.Video_UseCompression_DecodeUncompressedToRGB;
        }

        internal static void SetAVIVideoUseCompressionDecodeUncompressedToRGB(DSAVIEncoder encoder, bool value)
        {
            encoder.VideoUseCompressionDecodeUncompressedToRGB = value;
        }

        /// <summary>
        /// Sets the Matroska flag on the same DSAVIEncoder used for AVI output.
        /// </summary>
        internal static void SetAVIMatroska(DSAVIEncoder encoder, bool value)
        {
            encoder.Matroska = value;
        }

        /// <summary>
        /// ACM and MP3 settings are nested objects: GetAVIACM then GetACMName, or GetAVIMP3 then
        /// one of the GetMP3… methods.
        /// </summary>
        internal static VFACMOutput GetAVIACM(VFAVIOutput output)
        {
            return output.ACM;
        }

        internal static string GetACMName(VFACMOutput output)
        {
            return output.Name;
        }

        internal static void SetAVIAudioUseLame(DSAVIEncoder encoder, bool value)
        {
            encoder.AudioUseLame = value;
        }

        /// <summary>
        /// Although grouped with AVI, this reads the frame rate from ScreenCaptureSourceSettings, a
        /// source-side object.
        /// </summary>
        internal static double GetScreenCaptureFrameRate(ScreenCaptureSourceSettings settings)
        {
            return settings.FrameRate;
        }

        internal static VFMP3Output GetAVIMP3(VFAVIOutput output)
        {
            return output.MP3;
        }

        internal static bool GetMP3DisableShortBlocks(VFMP3Output output)
        {
            return output.DisableShortBlocks;
        }

        internal static bool GetMP3ForceMono(VFMP3Output output)
        {
            return output.ForceMono;
        }

        internal static void SetAVIAudioLameForceMono(DSAVIEncoder encoder, bool value)
        {
            encoder.AudioLameForceMono = value;
        }

        internal static void SetAVIAudioLameKeepAllFrequencies(DSAVIEncoder encoder, bool value)
        {
            encoder.AudioLameKeepAllFrequencies = value;
        }

        /// <summary>
        /// The VBR minimum and maximum bitrates are set separately, and nothing here checks that
        /// the minimum is not above the maximum.
        /// </summary>
        internal static void SetAVIAudioLameVbrMaxBitrate(DSAVIEncoder encoder, int value)
        {
            encoder.AudioLameVbrMaxBitrate = value;
        }

        internal static void SetAVIAudioLameVbrMinBitrate(DSAVIEncoder encoder, int value)
        {
            encoder.AudioLameVbrMinBitrate = value;
        }

        internal static bool GetMP3VBRMode(VFMP3Output output)
        {
            return output.VBR_Mode;
        }

        internal static int GetMP3VBRQuality(VFMP3Output output)
        {
            return output.VBR_Quality;
        }

        internal static void SetAVIAudioLameVoiceEncodingMode(DSAVIEncoder encoder, bool value)
        {
            encoder.AudioLameVoiceEncodingMode = value;
        }

        /// <summary>
        /// Writes the AudioStreamEnabled8 flag as given.
        /// </summary>
        internal static void SetAVIAudioStreamEnabled8(DSAVIEncoder encoder, bool value)
        {
            encoder.AudioStreamEnabled8 = value;
        }

        /// <summary>
        /// InitAVIEncoder takes the graph, while InitAVIEncoderInterfaces takes none. Both, like
        /// BuildAVIEncoder, return the encoder's bool unchanged for the caller to test.
        /// </summary>
        internal static bool InitAVIEncoder(DSAVIEncoder encoder, IFilterGraph2 graph)
        {
            return encoder.Init(graph);
        }

        internal static bool InitAVIEncoderInterfaces(DSAVIEncoder encoder)
        {
            return encoder.InitIntf();
        }

        /// <summary>
        /// This is the resource text a caller reports when the AVI video connection fails.
        /// </summary>
        internal static string GetAVIVideoConnectErrorText()
        {
            return Resources.Resources.Unable_to_connect_AVI_output__video;
        }

        internal static bool BuildAVIEncoder(DSAVIEncoder encoder, IFilterGraph2 graph)
        {
            return encoder.Build(graph);
        }

        #endregion

        #region MP4 CUDA output

        /// <summary>
        /// CUDA getters read VFMP4CUDAOutput and setters write DSMP4CUDAEncoder, with renamed
        /// members. Video_H264_Level maps to Video_Level, Video_H264_P_Period to Video_P_Period,
        /// and Video_H264_QPLevel_InterP to Video_QPLevel_InterP.
        /// </summary>
        internal static int ConnectCUDAEncoderAudioIn(DSMP4CUDAEncoder encoder, IFilterGraph2 graph, IPin pin)
        {
            return encoder.ConnectAudioIn(graph, pin);
        }

        internal static void SetCUDAFilename(DSMP4CUDAEncoder encoder, string value)
        {
            encoder.Filename = value;
        }

        /// <summary>
        /// Video_H264_GOP is returned as a bool, not as a frame count.
        /// </summary>
        internal static bool GetCUDAVideoH264GOP(VFMP4CUDAOutput output)
        {
            return output.Video_H264_GOP;
        }

        internal static VFCUDAH264LevelIDC GetCUDAVideoH264Level(VFMP4CUDAOutput output)
        {
            return output.Video_H264_Level;
        }

        internal static void SetCUDAVideoLevel(DSMP4CUDAEncoder encoder, VFCUDAH264LevelIDC value)
        {
            encoder.Video_Level = value;
        }

        internal static VFCUDAH264MBEncoding GetCUDAVideoH264MBEncoding(VFMP4CUDAOutput output)
        {
            return output.Video_H264_MBEncoding;
        }

        internal static int GetCUDAVideoH264PPeriod(VFMP4CUDAOutput output)
        {
            return output.Video_H264_P_Period;
        }

        internal static void SetCUDAVideoPPeriod(DSMP4CUDAEncoder encoder, int value)
        {
            encoder.Video_P_Period = value;
        }

        internal static VFCUDAVideoEncoder GetCUDAVideoEncoder(VFMP4CUDAOutput output)
        {
            return output.Video_Encoder;
        }

        internal static int GetCUDAVideoH264PeakBitrate(VFMP4CUDAOutput output)
        {
            return output.Video_H264_PeakBitrate;
        }

        internal static int GetCUDAVideoH264QPLevelInterP(VFMP4CUDAOutput output)
        {
            return output.Video_H264_QPLevel_InterP;
        }

        internal static void SetCUDAVideoQPLevelInterP(DSMP4CUDAEncoder encoder, int value)
        {
            encoder.Video_QPLevel_InterP = value;
        }

        /// <summary>
        /// The AAC object type has a setter only in this group and is written as given.
        /// </summary>
        internal static void SetCUDAAudioAACObject(DSMP4CUDAEncoder encoder, VFAACObject value)
        {
            encoder.Audio_AAC_Object = value;
        }

        #endregion
    }
}
