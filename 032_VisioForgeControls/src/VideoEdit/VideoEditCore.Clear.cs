/*
 * Tears down one editing session: it resets the position, unhooks handlers, releases COM
 * interfaces and CoTaskMem buffers, clears and disposes every wrapper filter the session created,
 * empties and releases the filter graph, empties the audio helpers, deletes temporary files, and
 * finally schedules the unloading of native libraries. Nearly every step sits in its own try/catch
 * that logs and carries on, so one failing release does not stop the rest; a field is set to null
 * or IntPtr.Zero only after its release call returns, so a failed release leaves it set. Many
 * wrappers receive the shared loadedLibraries list in their Clear call, and the handles in that
 * list are freed last, on a background task, after a five-second delay. The order of steps
 * matters, because filterGraph and loadedLibraries are both used by many earlier steps and are
 * only released or emptied near the end.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using VisioForge.Shared.WIN32;

namespace VisioForge.Controls.VideoEdit
{
    public sealed partial class VideoEditCore : IDisposable, IVideoEditCore
    {
        /// <summary>
        /// No exception leaves this method: every throw is caught and logged, either by the catch
        /// around a single step or by the outer catch. A second call on an already cleared instance
        /// finds the guarded fields null or zero and skips them. Any new step that needs
        /// filterGraph or passes loadedLibraries has to be placed above the blocks that release the
        /// graph and empty the list.
        /// </summary>
        private void Clear()
        {
            try
            {
                // The position is reset before anything else, so it reads zero even if a later
                // step fails.
                position = TimeSpan.Zero;

                // Handlers are removed before any object is released. This call has no try of its
                // own, so a throw here goes straight to the outer catch and skips every release
                // below it.
                RemoveHandlers();

                try
                {
                    // The graph-control interfaces are released first, one per block, before any
                    // wrapper filter is touched.
                    if (mediaControl != null)
                    {
                        // ReleaseComObject lowers the reference count of the runtime callable
                        // wrapper. The field is nulled right after, so no later code calls through
                        // a wrapper that may already be cut off from its COM object.
                        Marshal.ReleaseComObject(mediaControl);
                        mediaControl = null;
                    }
                }
                catch (Exception ex)
                {
                    // Only logged at Debug level; the method moves on, and mediaControl stays set
                    // if the release threw.
                    logger?.Debug(ex.Message, ex);
                }

                try
                {
                    if (mediaEvent != null)
                    {
                        Marshal.ReleaseComObject(mediaEvent);
                        mediaEvent = null;
                    }
                }
                catch (Exception ex)
                {
                    logger?.Debug(ex.Message, ex);
                }

                try
                {
                    if (captureGraph != null)
                    {
                        // captureGraph is handed to ReleaseGraphObject instead of calling
                        // ReleaseComObject directly; sourceFilterWrapper and baseSourceFilter
                        // further down go through the same helper.
                        ReleaseGraphObject(captureGraph);
                        captureGraph = null;
                    }
                }
                catch (Exception ex)
                {
                    logger?.Debug(ex.Message, ex);
                }

                try
                {
                    // The sample grabber and seeking interfaces follow the same pattern: release
                    // the wrapper, then null the field so a later Clear skips it.
                    if (sampleGrabber != null)
                    {
                        Marshal.ReleaseComObject(sampleGrabber);
                        sampleGrabber = null;
                    }
                }
                catch (Exception ex)
                {
                    logger?.Debug(ex.Message, ex);
                }

                try
                {
                    if (mediaSeeking != null)
                    {
                        Marshal.ReleaseComObject(mediaSeeking);
                        mediaSeeking = null;
                    }
                }
                catch (Exception ex)
                {
                    logger?.Debug(ex.Message, ex);
                }

                try
                {
                    // dsMainScreen is handled here and again near the end. If Clear or Dispose
                    // throws here, the field stays set and the later block tries once more. If
                    // this block succeeds, the later check finds null and does nothing.
                    if (dsMainScreen != null)
                    {
                        dsMainScreen.Clear();
                        dsMainScreen.Dispose();
                        dsMainScreen = null;
                    }
                }
                catch (Exception ex)
                {
                    logger?.Debug(ex.Message, ex);
                }

                try
                {
                    // FreeCoTaskMem is what frees videoInfoPtr and audioInfoPtr, so both buffers
                    // must have come from the COM task allocator. Resetting the field to
                    // IntPtr.Zero makes a later Clear skip the free instead of freeing the same
                    // block twice.
                    if (videoInfoPtr != IntPtr.Zero)
                    {
                        Marshal.FreeCoTaskMem(videoInfoPtr);
                        videoInfoPtr = IntPtr.Zero;
                    }
                }
                catch (Exception ex)
                {
                    logger?.Debug(ex.Message, ex);
                }

                try
                {
                    if (sourceHandle != IntPtr.Zero)
                    {
                        // The handle goes to ReleaseSourceHandle, and the field is zeroed only if
                        // that call returns normally.
                        ReleaseSourceHandle(sourceHandle);
                        sourceHandle = IntPtr.Zero;
                    }
                }
                catch (Exception ex)
                {
                    logger?.Debug(ex.Message, ex);
                }

                try
                {
                    if (audioInfoPtr != IntPtr.Zero)
                    {
                        Marshal.FreeCoTaskMem(audioInfoPtr);
                        audioInfoPtr = IntPtr.Zero;
                    }
                }
                catch (Exception ex)
                {
                    logger?.Debug(ex.Message, ex);
                }

                try
                {
                    // dsSourceSampleGrabber is disposed here and also near the end through
                    // DisposeSourceSampleGrabber. The later block runs only when this one threw
                    // before it could null the field.
                    if (dsSourceSampleGrabber != null)
                    {
                        dsSourceSampleGrabber.Dispose();
                        dsSourceSampleGrabber = null;
                    }
                }
                catch (Exception ex)
                {
                    logger?.Debug(ex.Message, ex);
                }

                try
                {
                    // Only drops the reference to the source information; no object is disposed
                    // here.
                    sourceInfo = null;
                }
                catch (Exception ex)
                {
                    logger?.Debug(ex.Message, ex);
                }

                try
                {
                    if (eventWorker != null)
                    {
                        // The event worker is stopped before the wrapper filters below are
                        // cleared.
                        StopEventWorker(eventWorker);
                    }
                }
                catch (Exception ex)
                {
                    logger?.Debug(ex.Message, ex);
                }

                try
                {
                    if (dsGraphFilter != null)
                    {
                        // dsGraphFilter.Clear is passed filterGraph, so this step has to stay
                        // above the block that releases the graph and sets it to null; placed
                        // below it, the call would receive null.
                        dsGraphFilter.Clear(filterGraph);
                        dsGraphFilter = null;
                    }
                }
                catch (Exception ex)
                {
                    logger?.Debug(ex.Message, ex);
                }

                try
                {
                    if (dsOverlay != null)
                    {
                        dsOverlay.Dispose();
                        dsOverlay = null;
                    }
                }
                catch (Exception ex)
                {
                    logger?.Debug(ex.Message, ex);
                }

                // This is the first of two passes that empty the graph. It runs before the sample
                // grabbers and wrappers below are cleared, and the second pass runs again once
                // they are done.
                if (filterGraph != null)
                {
                    RemoveAllFilters(filterGraph);
                }

                try
                {
                    if (dsVideoSampleGrabber24 != null)
                    {
                        // The buffer callback is unhooked first, so VideoFrameBufferCB24SG is out
                        // of the invocation list before the filter is removed from the graph,
                        // cleared and disposed.
                        dsVideoSampleGrabber24.OnBufferCB -= VideoFrameBufferCB24SG;
                        // filterGraph is still set at this point, because the graph is released
                        // only much further down.
                        RemoveFilterFromGraph(filterGraph, dsVideoSampleGrabber24.Filter);
                        dsVideoSampleGrabber24.Clear(loadedLibraries);
                        DisposeFilter(dsVideoSampleGrabber24);
                        dsVideoSampleGrabber24 = null;
                    }
                }
                catch (Exception ex)
                {
                    logger?.Debug(ex.Message, ex);
                }

                try
                {
                    // The null-conditional call does nothing when no motion detector exists, and
                    // the field is nulled in both cases unless Dispose throws.
                    motionDetector?.Dispose();
                    motionDetector = null;
                }
                catch (Exception ex)
                {
                    logger?.Debug(ex.Message, ex);
                }

                try
                {
                    if (dsSourceSplitter != null)
                    {
                        // From here on, most wrappers follow one sequence: Clear with the shared
                        // loadedLibraries list, then Dispose, either directly or through a helper,
                        // then null the field.
                        dsSourceSplitter.Clear(loadedLibraries);
                        dsSourceSplitter.Dispose();
                        dsSourceSplitter = null;
                    }
                }
                catch (Exception ex)
                {
                    logger?.Debug(ex.Message, ex);
                }

                try
                {
                    if (dsAudioSampleGrabber != null)
                    {
                        dsAudioSampleGrabber.Clear(loadedLibraries);
                        DisposeAudioSampleGrabber(dsAudioSampleGrabber);
                        dsAudioSampleGrabber = null;
                    }
                }
                catch (Exception ex)
                {
                    // Failures of the audio sample grabber are logged at Error level, while most
                    // blocks here log at Debug.
                    logger?.Error(ex.Message, ex);
                }

                try
                {
                    if (dsVideoEffectsSource != null)
                    {
                        dsVideoEffectsSource.Clear(loadedLibraries);
                        dsVideoEffectsSource.Dispose();
                        dsVideoEffectsSource = null;
                    }
                }
                catch (Exception ex)
                {
                    logger?.Debug(ex.Message, ex);
                }

                try
                {
                    if (dsGIFEnc != null)
                    {
                        // This Debug line records in the log which teardown step was reached, so a
                        // failure inside the GIF encoder's Clear appears right after it.
                        logger?.Debug("Clear - dsGIFEnc");

                        dsGIFEnc.Clear(loadedLibraries);
                        dsGIFEnc.Dispose();
                        dsGIFEnc = null;
                    }
                }
                catch (Exception ex)
                {
                    logger?.Error(ex.Message, ex);
                }

                try
                {
                    if (dsFFMPEGEXE != null)
                    {
                        logger?.Debug("Clear - dsFFMPEGEXE");

                        // Each of the three FFMPEG wrappers drops FFMPEG_OnInfo before Clear and
                        // Dispose, so info events raised while it shuts down no longer reach this
                        // instance.
                        dsFFMPEGEXE.OnFFMPEGInfo -= FFMPEG_OnInfo;
                        dsFFMPEGEXE.Clear(loadedLibraries);
                        dsFFMPEGEXE.Dispose();
                        dsFFMPEGEXE = null;
                    }
                }
                catch (Exception ex)
                {
                    logger?.Error(ex.Message, ex);
                }

                try
                {
                    if (dsFFMPEGEXEPipe != null)
                    {
                        logger?.Debug("Clear - dsFFMPEGEXEPipe");

                        dsFFMPEGEXEPipe.OnFFMPEGInfo -= FFMPEG_OnInfo;
                        dsFFMPEGEXEPipe.Clear(loadedLibraries);
                        dsFFMPEGEXEPipe.Dispose();
                        dsFFMPEGEXEPipe = null;
                    }
                }
                catch (Exception ex)
                {
                    logger?.Error(ex.Message, ex);
                }

                try
                {
                    if (dsFFMPEGEXENetworkStreamer != null)
                    {
                        logger?.Debug("Clear - dsFFMPEGEXENetworkStreamer");

                        dsFFMPEGEXENetworkStreamer.OnFFMPEGInfo -= FFMPEG_OnInfo;
                        dsFFMPEGEXENetworkStreamer.Clear(loadedLibraries);
                        dsFFMPEGEXENetworkStreamer.Dispose();
                        dsFFMPEGEXENetworkStreamer = null;
                    }
                }
                catch (Exception ex)
                {
                    logger?.Debug(ex.Message, ex);
                }

                try
                {
                    if (dsFileWriter != null)
                    {
                        // The writer is cleared first, and then its header is updated with the
                        // session length in whole milliseconds. The cast truncates, so a duration
                        // of 12.3456 s gives TotalMilliseconds 12345.6 and then 12345. The header
                        // update comes before Dispose.
                        dsFileWriter.Clear(loadedLibraries);
                        dsFileWriter.UpdateHeader((long)duration.TotalMilliseconds);
                        dsFileWriter.Dispose();
                        dsFileWriter = null;
                    }
                }
                catch (Exception ex)
                {
                    logger?.Debug(ex.Message, ex);
                }

                try
                {
                    if (dsAudioEnhancer != null)
                    {
                        dsAudioEnhancer.Clear(loadedLibraries);
                        dsAudioEnhancer.Dispose();
                        dsAudioEnhancer = null;
                    }
                }
                catch (Exception ex)
                {
                    logger?.Debug(ex.Message, ex);
                }

                try
                {
                    if (dsVideoResizer != null)
                    {
                        dsVideoResizer.Clear(loadedLibraries);
                        dsVideoResizer.Dispose();
                        dsVideoResizer = null;
                    }
                }
                catch (Exception ex)
                {
                    logger?.Debug(ex.Message, ex);
                }

                try
                {
                    if (dsVideoCrop != null)
                    {
                        dsVideoCrop.Clear(loadedLibraries);
                        dsVideoCrop.Dispose();
                        dsVideoCrop = null;
                    }
                }
                catch (Exception ex)
                {
                    logger?.Debug(ex.Message, ex);
                }

                try
                {
                    if (dsCaptureSource != null)
                    {
                        dsCaptureSource.Clear(loadedLibraries);
                        // Some wrappers are finished through a helper such as DisposeFilter,
                        // DisposeMuxer or DisposeNDIStreamer, and others through their own
                        // Dispose. In both cases Clear(loadedLibraries) runs first.
                        DisposeFilter(dsCaptureSource);
                        dsCaptureSource = null;
                    }
                }
                catch (Exception ex)
                {
                    logger?.Debug(ex.Message, ex);
                }

                try
                {
                    if (dsAudioEffects != null)
                    {
                        dsAudioEffects.Clear(loadedLibraries);
                        DisposeFilter(dsAudioEffects);
                        dsAudioEffects = null;
                    }
                }
                catch (Exception ex)
                {
                    logger?.Debug(ex.Message, ex);
                }

                try
                {
                    if (dsAudioChannelMapper != null)
                    {
                        dsAudioChannelMapper.Clear(loadedLibraries);
                        DisposeFilter(dsAudioChannelMapper);
                        dsAudioChannelMapper = null;
                    }
                }
                catch (Exception ex)
                {
                    logger?.Debug(ex.Message, ex);
                }

                try
                {
                    if (dsPreviewRenderer != null)
                    {
                        dsPreviewRenderer.Clear(loadedLibraries);
                        dsPreviewRenderer.Dispose();
                        dsPreviewRenderer = null;
                    }
                }
                catch (Exception ex)
                {
                    logger?.Debug(ex.Message, ex);
                }

                try
                {
                    if (dsAudioRenderer != null)
                    {
                        dsAudioRenderer.Clear(loadedLibraries);
                        dsAudioRenderer.Dispose();
                        dsAudioRenderer = null;
                    }
                }
                catch (Exception ex)
                {
                    logger?.Debug(ex.Message, ex);
                }

                try
                {
                    if (dsNAVUMeter != null)
                    {
                        logger?.Debug("Clear - dsNAVUMeter");

                        // All three dsNAVUMeter handlers are removed before Clear, so no volume,
                        // FFT or maximum callback reaches this instance during teardown. This
                        // Clear takes no loadedLibraries argument, unlike most of the others.
                        dsNAVUMeter.OnAudioVolume -= VUMeter_OnAudioVolume;
                        dsNAVUMeter.OnFFTCalculated -= VUMeter_OnFFTCalculated;
                        dsNAVUMeter.OnMaximumCalculated -= VUMeter_OnMaximumCalculated;
                        dsNAVUMeter.Clear();
                        dsNAVUMeter.Dispose();
                        dsNAVUMeter = null;
                    }
                }
                catch (Exception ex)
                {
                    // Failures are logged at Error level here, as in the other blocks that write a
                    // "Clear - ..." Debug line first.
                    logger?.Error(ex.Message, ex);
                }

                try
                {
                    if (dsVideoSampleGrabberPreview != null)
                    {
                        logger?.Debug("Clear - dsVideoSampleGrabberPreview");

                        dsVideoSampleGrabberPreview.Clear(loadedLibraries);
                        DisposeFilter(dsVideoSampleGrabberPreview);
                        dsVideoSampleGrabberPreview = null;
                    }
                }
                catch (Exception ex)
                {
                    logger?.Error(ex.Message, ex);
                }

                try
                {
                    if (dsVideoSampleGrabberOutput != null)
                    {
                        logger?.Debug("Clear - dsVideoSampleGrabberOutput");

                        dsVideoSampleGrabberOutput.Clear(loadedLibraries);
                        dsVideoSampleGrabberOutput.Dispose();
                        dsVideoSampleGrabberOutput = null;
                    }
                }
                catch (Exception ex)
                {
                    logger?.Error(ex.Message, ex);
                }

                try
                {
                    if (dsVideoRenderer != null)
                    {
                        dsVideoRenderer.Clear(loadedLibraries);
                        dsVideoRenderer.Dispose();
                        dsVideoRenderer = null;
                    }
                }
                catch (Exception ex)
                {
                    logger?.Debug(ex.Message, ex);
                }

                try
                {
                    if (dsNDIStreamer != null)
                    {
                        logger?.Debug("Clear - dsNDIStreamer");

                        dsNDIStreamer.Clear(loadedLibraries);
                        // The NDI streamer is cleared with the shared list and then disposed
                        // through its own helper rather than Dispose.
                        DisposeNDIStreamer(dsNDIStreamer);
                        dsNDIStreamer = null;
                    }
                }
                catch (Exception ex)
                {
                    logger?.Error(ex.Message, ex);
                }

                try
                {
                    if (dsMuxer != null)
                    {
                        dsMuxer.Clear(loadedLibraries);
                        DisposeMuxer(dsMuxer);
                        dsMuxer = null;
                    }
                }
                catch (Exception ex)
                {
                    logger?.Debug(ex.Message, ex);
                }

                try
                {
                    if (dsInputFilter != null)
                    {
                        dsInputFilter.Clear(loadedLibraries);
                        dsInputFilter.Dispose();
                        dsInputFilter = null;
                    }
                }
                catch (Exception ex)
                {
                    logger?.Debug(ex.Message, ex);
                }

                try
                {
                    if (dsVideoDecoder != null)
                    {
                        dsVideoDecoder.Clear(loadedLibraries);
                        dsVideoDecoder.Dispose();
                        dsVideoDecoder = null;
                    }
                }
                catch (Exception ex)
                {
                    logger?.Debug(ex.Message, ex);
                }

                try
                {
                    if (dsAudioFilter != null)
                    {
                        dsAudioFilter.Clear(loadedLibraries);
                        // The audio filter gets its own disposal helper, DisposeAudioFilter, after
                        // Clear.
                        DisposeAudioFilter(dsAudioFilter);
                        dsAudioFilter = null;
                    }
                }
                catch (Exception ex)
                {
                    logger?.Debug(ex.Message, ex);
                }

                try
                {
                    if (dsVideoMixer != null)
                    {
                        dsVideoMixer.Clear(loadedLibraries);
                        DisposeFilter(dsVideoMixer);
                        dsVideoMixer = null;
                    }
                }
                catch (Exception ex)
                {
                    logger?.Debug(ex.Message, ex);
                }

                try
                {
                    if (dsBarcodeReader != null)
                    {
                        // Detaching BarcodeReader_OnBarcode is the only call this block makes on
                        // dsBarcodeReader before dropping the reference.
                        dsBarcodeReader.OnBarcode -= BarcodeReader_OnBarcode;
                        dsBarcodeReader = null;
                    }
                }
                catch (Exception ex)
                {
                    logger?.Debug(ex.Message, ex);
                }

                try
                {
                    if (dsVideoEffects != null)
                    {
                        // The effects filter is detached before it is disposed, and the preview
                        // processor below uses the same order.
                        DetachEffectsFilter(dsVideoEffects);
                        DisposeEffectsFilter(dsVideoEffects);
                        dsVideoEffects = null;
                    }
                }
                catch (Exception ex)
                {
                    logger?.Debug(ex.Message, ex);
                }

                try
                {
                    if (dsVideoEffectsProcessorPreview != null)
                    {
                        logger?.Debug("Clear - dsVideoEffectsProcessorPreview");

                        DetachEffectsFilter(dsVideoEffectsProcessorPreview);
                        dsVideoEffectsProcessorPreview.Dispose();
                        dsVideoEffectsProcessorPreview = null;
                    }
                }
                catch (Exception ex)
                {
                    logger?.Error(ex.Message, ex);
                }

                try
                {
                    if (dsVideoEffectsProcessorOutput != null)
                    {
                        logger?.Debug("Clear - dsVideoEffectsProcessorOutput");

                        // The output processor is cleared without the library list and then
                        // disposed.
                        dsVideoEffectsProcessorOutput.Clear();
                        dsVideoEffectsProcessorOutput.Dispose();
                        dsVideoEffectsProcessorOutput = null;
                    }
                }
                catch (Exception ex)
                {
                    logger?.Error(ex.Message, ex);
                }

                try
                {
                    if (dsDXVideoEffects11 != null)
                    {
                        logger?.Debug("Clear - dsDXVideoEffects11");

                        // dsDXVideoEffects11 is handed to ClearDXVideoEffects; the Debug line
                        // before the call marks this step in the log.
                        ClearDXVideoEffects(dsDXVideoEffects11);
                    }
                }
                catch (Exception ex)
                {
                    logger?.Error(ex.Message, ex);
                }

                try
                {
                    if (dsNetworkSource != null)
                    {
                        dsNetworkSource.Clear(loadedLibraries);
                        dsNetworkSource.Dispose();
                        dsNetworkSource = null;
                    }
                }
                catch (Exception ex)
                {
                    logger?.Debug(ex.Message, ex);
                }

                try
                {
                    if (previewMainScreen != null)
                    {
                        // Only the reference to the preview screen is dropped; nothing is cleared
                        // or disposed on it, and the output screen below is handled the same way.
                        previewMainScreen = null;
                    }
                }
                catch (Exception ex)
                {
                    logger?.Debug(ex.Message, ex);
                }

                try
                {
                    if (outputMainScreen != null)
                    {
                        outputMainScreen = null;
                    }
                }
                catch (Exception ex)
                {
                    logger?.Debug(ex.Message, ex);
                }

                try
                {
                    if (dsPreviewFilter != null)
                    {
                        dsPreviewFilter.Clear(loadedLibraries);
                        dsPreviewFilter.Dispose();
                        dsPreviewFilter = null;
                    }
                }
                catch (Exception ex)
                {
                    logger?.Debug(ex.Message, ex);
                }

                try
                {
                    if (dsSimpleSource != null)
                    {
                        dsSimpleSource.Clear(loadedLibraries);
                        dsSimpleSource.Dispose();
                        dsSimpleSource = null;
                    }
                }
                catch (Exception ex)
                {
                    logger?.Debug(ex.Message, ex);
                }

                try
                {
                    if (dsPreviewSource != null)
                    {
                        dsPreviewSource.Clear(loadedLibraries);
                        dsPreviewSource.Dispose();
                        dsPreviewSource = null;
                    }
                }
                catch (Exception ex)
                {
                    logger?.Debug(ex.Message, ex);
                }

                try
                {
                    if (dsSourceFilter != null)
                    {
                        dsSourceFilter.Clear(loadedLibraries);
                        DisposeFilter(dsSourceFilter);
                        dsSourceFilter = null;
                    }
                }
                catch (Exception ex)
                {
                    logger?.Debug(ex.Message, ex);
                }

                try
                {
                    if (dsCatFilterVideo != null)
                    {
                        dsCatFilterVideo.Clear(loadedLibraries);
                        dsCatFilterVideo.Dispose();
                        dsCatFilterVideo = null;
                    }
                }
                catch (Exception ex)
                {
                    logger?.Debug(ex.Message, ex);
                }

                try
                {
                    if (dsCatFilterAudio != null)
                    {
                        dsCatFilterAudio.Clear(loadedLibraries);
                        dsCatFilterAudio.Dispose();
                        dsCatFilterAudio = null;
                    }
                }
                catch (Exception ex)
                {
                    logger?.Debug(ex.Message, ex);
                }

                try
                {
                    if (dsCatFilterSubtitles != null)
                    {
                        dsCatFilterSubtitles.Clear(loadedLibraries);
                        dsCatFilterSubtitles.Dispose();
                        dsCatFilterSubtitles = null;
                    }
                }
                catch (Exception ex)
                {
                    logger?.Debug(ex.Message, ex);
                }

                try
                {
                    if (dsTeeFilter != null)
                    {
                        dsTeeFilter.Clear(loadedLibraries);
                        // The tee filter is disposed through DisposeTeeFilter after Clear.
                        DisposeTeeFilter(dsTeeFilter);
                        dsTeeFilter = null;
                    }
                }
                catch (Exception ex)
                {
                    logger?.Debug(ex.Message, ex);
                }

                try
                {
                    if (dsSimpleFilter != null)
                    {
                        dsSimpleFilter.Clear(loadedLibraries);
                        dsSimpleFilter.Dispose();
                        dsSimpleFilter = null;
                    }
                }
                catch (Exception ex)
                {
                    logger?.Debug(ex.Message, ex);
                }

                try
                {
                    if (dsEncoder != null)
                    {
                        dsEncoder.Clear(loadedLibraries);
                        DisposeFilter(dsEncoder);
                        dsEncoder = null;
                    }
                }
                catch (Exception ex)
                {
                    logger?.Debug(ex.Message, ex);
                }

                try
                {
                    if (dsVideoEncoder != null)
                    {
                        dsVideoEncoder.Clear(loadedLibraries);
                        dsVideoEncoder.Dispose();
                        dsVideoEncoder = null;
                    }
                }
                catch (Exception ex)
                {
                    logger?.Debug(ex.Message, ex);
                }

                try
                {
                    if (dsSubtitles != null)
                    {
                        // OnSubtitlesSettings is unhooked before Clear, so the settings callback
                        // is not raised into this instance during teardown.
                        dsSubtitles.OnSubtitlesSettings -= Subtitles_OnSubtitlesSettings;
                        dsSubtitles.Clear(loadedLibraries);
                        DisposeFilter(dsSubtitles);
                        dsSubtitles = null;
                    }
                }
                catch (Exception ex)
                {
                    logger?.Debug(ex.Message, ex);
                }

                try
                {
                    if (dsAudioEncoder != null)
                    {
                        dsAudioEncoder.Clear(loadedLibraries);
                        dsAudioEncoder.Dispose();
                        dsAudioEncoder = null;
                    }
                }
                catch (Exception ex)
                {
                    logger?.Debug(ex.Message, ex);
                }

                try
                {
                    if (dsOutputRenderer != null)
                    {
                        dsOutputRenderer.Clear(loadedLibraries);
                        dsOutputRenderer.Dispose();
                        dsOutputRenderer = null;
                    }
                }
                catch (Exception ex)
                {
                    logger?.Debug(ex.Message, ex);
                }

                try
                {
                    if (dsAudioVideoSource != null)
                    {
                        dsAudioVideoSource.Clear(loadedLibraries);
                        dsAudioVideoSource.Dispose();
                        dsAudioVideoSource = null;
                    }
                }
                catch (Exception ex)
                {
                    logger?.Debug(ex.Message, ex);
                }

                try
                {
                    // This block is the second chance for dsMainScreen. It does anything only when
                    // the earlier block left the field set because its Clear or Dispose threw.
                    if (dsMainScreen != null)
                    {
                        dsMainScreen.Clear();
                        dsMainScreen.Dispose();
                        dsMainScreen = null;
                    }
                }
                catch (Exception ex)
                {
                    logger?.Debug(ex.Message, ex);
                }

                try
                {
                    if (dsRenderFilter != null)
                    {
                        dsRenderFilter.Clear(loadedLibraries);
                        dsRenderFilter.Dispose();
                        dsRenderFilter = null;
                    }
                }
                catch (Exception ex)
                {
                    logger?.Debug(ex.Message, ex);
                }

                try
                {
                    if (dsOutputFilter != null)
                    {
                        dsOutputFilter.Clear(loadedLibraries);
                        dsOutputFilter.Dispose();
                        dsOutputFilter = null;
                    }
                }
                catch (Exception ex)
                {
                    logger?.Debug(ex.Message, ex);
                }

                try
                {
                    if (dsEffectsSource != null)
                    {
                        dsEffectsSource.Clear(loadedLibraries);
                        dsEffectsSource.Dispose();
                        dsEffectsSource = null;
                    }
                }
                catch (Exception ex)
                {
                    logger?.Debug(ex.Message, ex);
                }

                try
                {
                    if (dsStreamFilter != null)
                    {
                        dsStreamFilter.Clear(loadedLibraries);
                        dsStreamFilter.Dispose();
                        dsStreamFilter = null;
                    }
                }
                catch (Exception ex)
                {
                    logger?.Debug(ex.Message, ex);
                }

                try
                {
                    if (dsMainScreenFilter != null)
                    {
                        dsMainScreenFilter.Clear(loadedLibraries);
                        // The main screen filter goes through DisposeMainScreenFilter after Clear.
                        DisposeMainScreenFilter(dsMainScreenFilter);
                        dsMainScreenFilter = null;
                    }
                }
                catch (Exception ex)
                {
                    logger?.Debug(ex.Message, ex);
                }

                try
                {
                    if (dsSourceBase != null)
                    {
                        dsSourceBase.Clear(loadedLibraries);
                        dsSourceBase.Dispose();
                        dsSourceBase = null;
                    }
                }
                catch (Exception ex)
                {
                    logger?.Debug(ex.Message, ex);
                }

                try
                {
                    if (dsResizeFilter != null)
                    {
                        dsResizeFilter.Clear(loadedLibraries);
                        dsResizeFilter.Dispose();
                        dsResizeFilter = null;
                    }
                }
                catch (Exception ex)
                {
                    logger?.Debug(ex.Message, ex);
                }

                try
                {
                    if (dsEffectsVideoFilter != null)
                    {
                        dsEffectsVideoFilter.Clear(loadedLibraries);
                        dsEffectsVideoFilter.Dispose();
                        dsEffectsVideoFilter = null;
                    }
                }
                catch (Exception ex)
                {
                    logger?.Debug(ex.Message, ex);
                }

                try
                {
                    if (dsAudioMixer != null)
                    {
                        dsAudioMixer.Clear(loadedLibraries);
                        dsAudioMixer.Dispose();
                        dsAudioMixer = null;
                    }
                }
                catch (Exception ex)
                {
                    logger?.Debug(ex.Message, ex);
                }

                try
                {
                    if (dsResizeSampleGrabber != null)
                    {
                        dsResizeSampleGrabber.Clear(loadedLibraries);
                        dsResizeSampleGrabber.Dispose();
                        dsResizeSampleGrabber = null;
                    }
                }
                catch (Exception ex)
                {
                    logger?.Debug(ex.Message, ex);
                }

                try
                {
                    // The timeline and groups are cleared after all wrapper filters, but still
                    // before filterGraph is released.
                    ClearTimelineAndGroups();
                }
                catch (Exception ex)
                {
                    logger?.Debug(ex.Message, ex);
                }

                try
                {
                    if (filterGraph != null)
                    {
                        // This is the second pass over the graph, after every wrapper has been
                        // cleared. It must come before the release of filterGraph two blocks down,
                        // since after that the field is null and this check would skip it.
                        RemoveAllFilters(filterGraph);
                    }
                }
                catch (Exception ex)
                {
                    logger?.Debug(ex.Message, ex);
                }

                try
                {
                    if (sourceFilterWrapper != null)
                    {
                        // sourceFilterWrapper is released between emptying the graph and releasing
                        // the graph itself.
                        ReleaseGraphObject(sourceFilterWrapper);
                        sourceFilterWrapper = null;
                    }
                }
                catch (Exception ex)
                {
                    logger?.Debug(ex.Message, ex);
                }

                try
                {
                    if (filterGraph != null)
                    {
                        // From here on filterGraph is null, so any step that needs the graph has
                        // to stay above this block.
                        Marshal.ReleaseComObject(filterGraph);
                        filterGraph = null;
                    }
                }
                catch (Exception ex)
                {
                    logger?.Debug(ex.Message, ex);
                }

                try
                {
                    if (baseSourceFilter != null)
                    {
                        // baseSourceFilter is released after the graph, through the same helper
                        // used for captureGraph.
                        ReleaseGraphObject(baseSourceFilter);
                        baseSourceFilter = null;
                    }
                }
                catch (Exception ex)
                {
                    logger?.Debug(ex.Message, ex);
                }

                try
                {
                    // The audio helpers below are only emptied with Clear; they are neither
                    // disposed nor set to null, so they remain available after this method. The ?.
                    // operator skips a helper that is null.
                    audioSettings?.Clear();
                }
                catch (Exception ex)
                {
                    logger?.Debug(ex.Message, ex);
                }

                try
                {
                    audioProcessorExtra?.Clear();
                }
                catch (Exception ex)
                {
                    logger?.Debug(ex.Message, ex);
                }

                try
                {
                    simpleFilter?.Clear();
                }
                catch (Exception ex)
                {
                    logger?.Debug(ex.Message, ex);
                }

                try
                {
                    audioProcessorMain?.Clear();
                }
                catch (Exception ex)
                {
                    logger?.Debug(ex.Message, ex);
                }

                try
                {
                    if (videoView != null)
                    {
                        // A repaint of the view is requested once the renderers have been
                        // released.
                        videoView.Invalidate();
                    }
                }
                catch (Exception ex)
                {
                    logger?.Debug(ex.Message, ex);
                }

                try
                {
                    if (dsSourceSampleGrabber != null)
                    {
                        // Here the object goes to DisposeSourceSampleGrabber instead of its own
                        // Dispose.
                        DisposeSourceSampleGrabber(dsSourceSampleGrabber);
                        dsSourceSampleGrabber = null;
                    }
                }
                catch (Exception ex)
                {
                    logger?.Debug(ex.Message, ex);
                }

                try
                {
                    // Video_Effects_Clear is called only when the list holds at least one effect;
                    // an empty list skips it. If videoEffects were null, Any would throw
                    // ArgumentNullException, and this catch would log it at Error level.
                    if (videoEffects.Any())
                    {
                        logger?.Debug("Clear - Video effects list");

                        Video_Effects_Clear();
                    }
                }
                catch (Exception ex)
                {
                    logger?.Error(ex.Message, ex);
                }

                // The count check skips both the loop and the Clear when the list is empty.
                if (tempFiles.Count > 0)
                {
                    foreach (string file in tempFiles)
                    {
                        // Each file has its own try, so a file that cannot be deleted is logged
                        // and the loop moves on to the next one.
                        try
                        {
                            // A path that no longer exists is skipped without logging.
                            if (File.Exists(file))
                            {
                                File.Delete(file);
                            }
                        }
                        catch (Exception ex)
                        {
                            logger?.Error(ex.Message, ex);
                        }
                    }

                    // The list is emptied whether or not every delete worked, so a file that
                    // failed to delete is not tried again by a later Clear.
                    tempFiles.Clear();
                }

                // Forces an immediate collection of all generations after the wrappers are
                // released, before the library handles are snapshotted.
                GC.Collect();

                // The library handles in loadedLibraries are freed only here, after everything
                // above has run. Every Clear(loadedLibraries) call must therefore stay above this
                // point; a handle added to the list after the snapshot below is not freed by this
                // task. The task is not awaited, so Clear returns before any library is freed, and
                // nothing thrown inside the task reaches the outer catch.
                // Take a snapshot of the handles and empty the shared list here, before the task
                // starts, so the task never touches the list and a handle that a later session adds
                // is not freed by it. With no loaded libraries the array has length 0, and the task
                // still sleeps and then frees nothing.
                IntPtr[] handles = new IntPtr[loadedLibraries.Count];
                // CopyTo needs an array at least as long as the list, which sizing from Count just
                // above guarantees. With three handles, the array holds three entries in list
                // order.
                loadedLibraries.CopyTo(handles);
                loadedLibraries.Clear();

                Task.Run(() =>
                {
                    // The sleep blocks the pool thread that runs the task for 5000 ms. Nothing
                    // waits on it or cancels it, so if a new session starts within that time, the
                    // old handles are still freed when the sleep ends.
                    Thread.Sleep(5000);

                    foreach (IntPtr handle in handles)
                    {
                        // FreeLibrary is called once per snapshot entry, in list order. A handle
                        // listed twice is passed twice, and each call lowers the module's load
                        // count by one. The return value is ignored, so a failed free is not
                        // logged.
                        Win32API.FreeLibrary(handle);
                    }
                });
            }
            catch (Exception ex)
            {
                // This is reached only by steps that have no try of their own: the first
                // RemoveAllFilters, the temp-file list handling, GC.Collect, the snapshot and
                // starting the task.
                // When one of them throws, every step below it is skipped.
                logger?.Debug(ex.Message, ex);
            }
        }
    }
}
