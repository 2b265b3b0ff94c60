using System;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices.ComTypes;
using System.Windows.Forms;
using DirectShowLib;
using VisioForge.MediaFramework;
using VisioForge.MediaFramework.AForge;
using VisioForge.MediaFramework.Classes;
using VisioForge.Tools.MediaInfo;
using VisioForge.Types;

namespace VisioForge.MediaPlayer
{
    /// <summary>
    /// Small helpers the other parts call: graph and filter steps, the video effects filter set-up,
    /// and the texts of the log messages.
    /// </summary>
    public sealed partial class MediaPlayerSlave : IDisposable
    {
        internal static object AddFilterByNameToGraph(object filterGraph, Guid category, string name)
        {
            return FilterGraphTools.AddFilterByName((IFilterGraph2)filterGraph, category, name);
        }

        internal static int RenderCaptureStream(object captureBuilder, object category, object mediaType, object source, object intermediate, object sink)
        {
            return ((ICaptureGraphBuilder2)captureBuilder).RenderStream((DsGuid)category, (DsGuid)mediaType, (IBaseFilter)source, (IBaseFilter)intermediate, (IBaseFilter)sink);
        }

        internal static object ToDsGuid(Guid guid)
        {
            return (DsGuid)guid;
        }

        internal static object ToStringValue(object value)
        {
            return (string)value;
        }

        internal static bool CheckFilterConnected(IBaseFilter filter, bool anyDirection)
        {
            return VisioForge.Shared.Helpers.FilterHelper.IsFilterConnected(filter, anyDirection);
        }

        internal static void RemoveAllGraphFilters(object filterGraph)
        {
            FilterGraphTools.RemoveAllFilters((IGraphBuilder)filterGraph);
        }

        internal static void DisposeBaseFilter(object filter)
        {
            ((DSBaseFilter)filter).Dispose();
        }

        internal static void ClearSampleGrabber(object grabber)
        {
            ((DSSampleGrabber)grabber).Clear();
        }

        internal static void ApplySampleGrabberParameters(object grabber)
        {
            ((DSSampleGrabber)grabber).ApplyParameters();
        }

        internal static void FillGrabberMediaType(object grabber)
        {
            ((DSSampleGrabber)grabber).FillMediaType();
        }

        internal static void ClearAudioEffects(object effects)
        {
            ((DSAudioEffects)effects).Clear();
        }

        internal static void ClearNetworkSource(object source)
        {
            ((DSNetworkSourceWMV)source).Clear(null);
        }

        /// <summary>
        /// The graph stops notifying the worker, which lets go of the graph's event interface.
        /// </summary>
        internal static void ClearEventWorker(object eventWorker)
        {
            var worker = (VFEventWorker)eventWorker;
            worker.MediaEventEx?.SetNotifyWindow(IntPtr.Zero, 0, IntPtr.Zero);
            worker.MediaEventEx = null;
        }

        internal static void SetScreenGraph(object screen, object filterGraph)
        {
            ((DSScreenRenderer)screen).UpdateRenderer((IFilterGraph2)filterGraph);
        }

        /// <summary>
        /// The renderer the screen builds for a player renderer choice.
        /// </summary>
        internal static VFVideoRendererInternal ToRendererInternal(VFVideoRenderer renderer)
        {
            switch (renderer)
            {
                case VFVideoRenderer.VMR9:
                    return VFVideoRendererInternal.VMR9;
                case VFVideoRenderer.EVR:
                    return VFVideoRendererInternal.EnhancedVideo;
                case VFVideoRenderer.None:
                    return VFVideoRendererInternal.None;
                case VFVideoRenderer.VideoRenderer:
                    return VFVideoRendererInternal.VideoRendererOld;
                default:
                    return VFVideoRendererInternal.Custom;
            }
        }

        internal static int GetBitsPerSample(object grabber)
        {
            return ((DSSampleGrabber)grabber).BitsPerSample;
        }

        internal static int GetBlockAlign(object grabber)
        {
            var g = (DSSampleGrabber)grabber;
            return g.Channels * g.BitsPerSample / 8;
        }

        internal static int GetBytesPerSecond(object grabber)
        {
            return ((DSSampleGrabber)grabber).SampleRate * GetBlockAlign(grabber);
        }

        internal static void SetVuMeterBitsPerSample(object meter, int value)
        {
            ((DSVUMeter)meter).BitsPerSample = value;
        }

        internal static void SetVuMeterBlockAlign(object meter, int value)
        {
            ((DSVUMeter)meter).BlockAlign = value;
        }

        internal static bool InitVideoEffectsPro(object effects, object filterGraph)
        {
            return ((DSVideoEffectsPro)effects).Init((IFilterGraph2)filterGraph);
        }

        internal static bool InitVideoEffectsProInterface(object effects)
        {
            return ((DSVideoEffectsPro)effects).InitIntf();
        }

        /// <summary>
        /// Which parts of the effects filter work: effects, motion detection, chroma key, and the 24 and
        /// 32 bit frames it hands back (frames only while effects are on).
        /// </summary>
        internal static void ApplyMotionFlags(object effects, bool enabled, bool motion, bool chroma, bool frames24, bool frames32)
        {
            var fx = (DSVideoEffectsPro)effects;
            fx.MotionEnabled = motion;
            fx.ChromaEnabled = chroma;
            fx.Frames24Enabled = enabled && frames24;
            fx.Frames32Enabled = enabled && frames32;
        }

        internal static IVFEffects45 GetEffectsInterface(object effects)
        {
            return ((DSVideoEffectsPro)effects).EffectsIntf;
        }

        internal static void AddEffectHandler(IVFEffects45 effects, VFVideoEffectSimple effect)
        {
            effects.add_effect(effect);
        }

        internal static void UpdateChroma(object effects)
        {
            ((DSVideoEffectsPro)effects).Chroma_Update();
        }

        internal static void InitMotionDetector(object detector)
        {
            ((AFMotionDetector)detector).Init();
        }

        internal static int LoadAsyncExFromStream(object asyncEx, IStream stream, long length)
        {
            return ((IAsyncExControl)asyncEx).SetLoadFromStream(stream, length);
        }

        internal static int GetDvdTitleCount(object dvdInfo)
        {
            return ((MediaInfoNV)dvdInfo).DVD_Disc_NumOfTitles;
        }

        internal static Point GetMouseLocation(MouseEventArgs e)
        {
            return e.Location;
        }

        /// <summary>
        /// True for a DVD folder: one holding VIDEO_TS.IFO, or a VIDEO_TS folder that holds it.
        /// </summary>
        public static bool Helpful_DVDCheckVideoTS(string path)
        {
            return File.Exists(Path.Combine(path, "VIDEO_TS.IFO")) || File.Exists(Path.Combine(Path.Combine(path, "VIDEO_TS"), "VIDEO_TS.IFO"));
        }

        internal static object GetAsyncExFilterError() => Resources.Resources.Unable_to_create_AsyncEx_filter;

        internal static object GetAudioEffectsError() => Resources.Resources.Unable_to_add_audio_effects;

        internal static object GetRenderAudioStreamError() => Resources.Resources.Unable_to_render_audio_stream;

        internal static object GetSetDvdDirectoryError() => Resources.Resources.Unable_to_set_DVD_directory;

        internal static object GetConnectSubpictureError() => Resources.Resources.Unable_to_connect_subpicture;

        internal static object GetAdditionalAudioFilesError() => Resources.Resources.Unable_to_add_additional_audio_files_;

        internal static object GetConfigureAudioRenderersError() => Resources.Resources.Unable_to_configure_audio_renderers;

        internal static object GetAddAudioRenderersError() => Resources.Resources.Unable_to_add_audio_renderers;

        internal static object GetConnectAudioRendererError() => Resources.Resources.Unable_to_connect_audio_renderer_to_source;

        internal static object GetConnectAudioRenderersError() => Resources.Resources.Unable_to_connect_audio_renderers;

        internal static object GetDeinterlaceTriangleResource() => Resources.Resources.E_Video_Effects_Deinterlace_Triangle;

        internal static object GetDenoiseAdaptiveResource() => Resources.Resources.E_Video_Effects_Denoise_Adaptive__;

        internal static object GetFilterRedResource() => Resources.Resources.E_Video_Effects_Filter_Red;

        internal static object GetShakeDownResource() => Resources.Resources.E_Video_Effects_ShakeDown;

        internal static object GetTextLogoPlusParametersRectResource() => Resources.Resources.E_Video_Effects_Text_Logo_Plus_Parameters_Rect;

        internal static object GetTextLogoPlusParametersRotateResource() => Resources.Resources.E_Video_Effects_Text_Logo_Plus_Parameters_Rotate;

        internal static object GetTextLogoPlusParametersShapeResource() => Resources.Resources.E_Video_Effects_Text_Logo_Plus_Parameters_Shape;

        internal static object GetTextLogoPlusParametersTextResource() => Resources.Resources.E_Video_Effects_Text_Logo_Plus_Parameters_Text;

        internal static object GetTextLogoPlusParametersTransparencyResource() => Resources.Resources.E_Video_Effects_Text_Logo_Plus_Parameters_Transparency;

        internal static object GetTextLogoPlusParametersUpdateResource() => Resources.Resources.E_Video_Effects_Text_Logo_Plus_Parameters_Update;
    }
}
