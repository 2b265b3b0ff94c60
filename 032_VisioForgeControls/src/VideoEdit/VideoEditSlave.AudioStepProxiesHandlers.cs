// Private helpers and call proxies of VideoEditSlave that the pieces once numbered Slave 2-18 (group e3: the audio
// effect pieces, TransitionIDsBarcodeVirtualCamera, NetworkStreamingDecklinkOutputs, AudioStreamEffectsRenderers and
// AudioGroupsInputs) and the named pieces call and no piece declared, written from their callers;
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

        private static bool GPYvpPo20eTsG4WhUXR() => IntPtr.Size == 8;

        private static void g79XahrU1RJkutQxs4j(NLog.Logger log, string message) => log.Error(message);

        private static bool jvgEiYoCoqCF6sF38P9(DSAudioEffects effects) => effects.InitIntf();

        private static void vx4y8qos4hLJRZO6SEa(DSAudioEffects effects) => effects.Filters_Fill();

        private static bool ovPkIKoq1EdU20PvRv2(DSAudioEffects effects, IFilterGraph2 graph) => effects.Init(graph);

        private static void weVjqEr521Fd6yZShOY(DSMostSimpleBaseFilter filter, string name) => filter.Name = name;

        private static int LB2L6Ir7VBpuiRFkEpt(DSSimpleBaseFilter filter, IFilterGraph2 graph, IPin outputPin, bool firstFreePin, bool useCaptureGraphBuilder, ICaptureGraphBuilder2 captureGraphBuilder)
            => filter.ConnectIn(graph, outputPin, firstFreePin, useCaptureGraphBuilder, captureGraphBuilder);

        private static int xrv1JPrHl4XG4vj9lWV(object comObject) => Marshal.ReleaseComObject(comObject);

        private static void YO80WfoXN0NlUB4I5GN(DSSimpleBaseFilter filter) => filter.Clear();

        private static void rJh4XAounrV08ooErua(DSCatFilter filter) => filter.Dispose();

        private static void tdZmEjoZMubS68X0GG7(DSCatFilter filter, string name) => filter.FilterName = name;

        private static void XYImb1ovtLE3JwWM7JQ(DSCatFilter filter, Guid category) => filter.FilterCategory = category;

        private static bool BNZsetokweaNYWotUJp(DSCatFilter filter, IFilterGraph2 graph) => filter.Init(graph);

        private static bool wtCcUSowlyXLn3h7Wl4(DSAudioOutput output, IFilterGraph2 graph) => output.InitIntf(graph);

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
