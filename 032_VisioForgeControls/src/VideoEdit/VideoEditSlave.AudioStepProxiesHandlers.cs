// Private helpers and call proxies of VideoEditSlave that the audio
// effect pieces, TransitionIDsBarcodeVirtualCamera, NetworkStreamingDecklinkOutputs, AudioStreamEffectsRenderers and
// AudioGroupsInputs and the named pieces call and no piece declared, written from their callers;
// the graph events' handlers under the names the readable build (VideoEditSlave.StartProcessing.cs) gives them
// forward to the handlers the other pieces hold.
using System;
using System.Runtime.InteropServices;
using DirectShowLib;
using VisioForge.MediaFramework;
using VisioForge.MediaFramework.AForge;
using VisioForge.MediaFramework.Classes;
using VisioForge.Types;

namespace VisioForge.Controls.VideoEdit
{
    public sealed partial class VideoEditSlave
    {
        #region Call proxies of the audio effect and output steps (VideoEditSlave.AudioStreamEffectsRenderers.cs)

        private static bool IsX64Build() => IntPtr.Size == 8;

        private static void LogErrorMessage(NLog.Logger log, string message) => log.Error(message);

        private static bool InitAudioEffectsIntf(DSAudioEffects effects) => effects.InitIntf();

        private static void FillAudioEffectsFilterList(DSAudioEffects effects) => effects.Filters_Fill();

        private static bool InitAudioEffectsInGraph(DSAudioEffects effects, IFilterGraph2 graph) => effects.Init(graph);

        private static void SetSimpleFilterName(DSMostSimpleBaseFilter filter, string name) => filter.Name = name;

        private static int ConnectFilterInput(DSSimpleBaseFilter filter, IFilterGraph2 graph, IPin outputPin, bool firstFreePin, bool useCaptureGraphBuilder, ICaptureGraphBuilder2 captureGraphBuilder)
            => filter.ConnectIn(graph, outputPin, firstFreePin, useCaptureGraphBuilder, captureGraphBuilder);

        private static int ReleasePinObject(object comObject) => Marshal.ReleaseComObject(comObject);

        private static void ClearOutputFilter(DSSimpleBaseFilter filter) => filter.Clear();

        private static void DisposeCategoryFilter(DSCatFilter filter) => filter.Dispose();

        private static void SetCategoryFilterName(DSCatFilter filter, string name) => filter.FilterName = name;

        private static void SetCategoryFilterCategory(DSCatFilter filter, Guid category) => filter.FilterCategory = category;

        private static bool InitCategoryFilter(DSCatFilter filter, IFilterGraph2 graph) => filter.Init(graph);

        private static bool InitAudioOutputIntf(DSAudioOutput output, IFilterGraph2 graph) => output.InitIntf(graph);

        #endregion

        /// <summary>Whether the H.264 CUDA encoder can run here (Filter_Supported_CUDA_H264_Encoder).</summary>
        private static class CUDA
        {
            internal static bool Available() => WindowsMediaSupport.IsCUDAAvailable;
        }

        /// <summary>The network WMV writer's messages (VideoEditSlave.NetworkStreamingDecklinkOutputs.cs), from the resources.</summary>
        private static class NetworkStreamingMessages
        {
            internal static string TempFolderNotFound() => Resources.Resources.Unable_to_create_temp_WMV_file_for_WMV_network_translation__NS;

            internal static string VideoConnectError() => Resources.Resources.Unable_to_connect_WMV_Encoder__NS__to_video_source;

            internal static string AudioConnectError() => Resources.Resources.Unable_to_connect_WMV_Encoder__NS__to_audio_source;
        }

        #region Handlers under the readable build's names

        private void ErrorLog_OnError(object sender, ErrorsEventArgs e) => this.LogError(sender, e);

        private void EventWorker_OnComplete(object sender, EventArgs e) => this.OnGraphStop(sender, e);

        private void EventWorker_OnProgress(object sender, EventArgs e) => this.Application_Idle(sender, e);

        private void EventWorker_OnProgressFF(object sender, ProgressEventArgs e) => this._WMV9_ProgressCallback(sender, e);

        private void EventWorker_OnVideoWindowNotify(object sender, MessageEventArgs e) => this.OnScreenMessage(sender, e);

        /// <summary>The AForge detector's result goes to the OnAForgeMotionDetection handlers.</summary>
        private void MotionDetector_OnMotionDetection(object sender, AFMotionDetectionEventArgs e) => this.onAForgeMotionDetectionHandlers?.Invoke(this, e);

        #endregion
    }
}
