/*
 * Tears down a filter-graph media player. It detaches event handlers, then clears and disposes the
 * managed wrappers for effects, analysis, overlay and output filters. After that it releases the
 * COM references held for pins, decoders, splitter, source and the graph, and finally resets
 * timing and frees format memory. Each resource sits in its own try/catch that logs and moves on,
 * so one failing release never stops the rest; most fields are nulled after release so a repeated
 * call skips them. Wrapper Clear calls share the releasePointers collection, which is drained last
 * on a background task after a delay.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;

using VisioForge.MediaFramework.Classes;
using VisioForge.Shared.Helpers;
using VisioForge.Types;

namespace VisioForge.Controls.MediaPlayer
{
    public partial class MediaPlayerCore : IDisposable, IMediaPlayerCore
    {
        /// <summary>
        /// Releases every playback resource the player holds and leaves the object empty, ready for
        /// another graph. It never lets an exception escape, because the whole body sits in one
        /// outer try whose catch only logs. Steps run in the order written: handlers, multi-screen
        /// renderers, filter wrappers, COM pins and filters, graph removal and release, then
        /// memory, garbage collection and deferred pointer release.
        /// </summary>
        private void Clear()
        {
            // Outer guard: anything thrown outside the per-resource catches, such as in the
            // garbage collection or the Task.Run scheduling at the end, is logged at Debug level
            // and the method returns normally.
            try
            {
                // Handlers are removed first so that events raised while the filters below are
                // cleared and disposed do not reach the player's callbacks mid-teardown.
                RemoveHandlers();

                try
                {
                    mediaInfo = null;
                }
                catch (Exception ex)
                {
                    Logger?.Debug(ex.Message, ex);
                }

                try
                {
                    // Each multi-screen entry that has a renderer gets its window cleared, its
                    // renderer cleared, its screen disposed and its renderer reference dropped.
                    // The index loop rereads Count on each pass, and the list itself is emptied
                    // only after the loop finishes.
                    for (int i = 0; i < multiScreenItems.Count; i++)
                    {
                        // Entries without a renderer are skipped entirely, so their screen is not
                        // disposed here; they still leave the list at the Clear call after the
                        // loop.
                        if (multiScreenItems[i].Renderer == null)
                        {
                            continue;
                        }

                        // ClearVideoWindow runs only when the screen implements IDSVideoWindow;
                        // other screens go straight to the renderer cast and Clear.
                        var window = multiScreenItems[i].Screen as IDSVideoWindow;
                        if (window != null)
                        {
                            window.ClearVideoWindow();
                        }

                        ((DSVideoRendererBase)multiScreenItems[i].Renderer).Clear();
                        // Reaching this line means the renderer cast and Clear succeeded. If
                        // either throws, control jumps to the catch, leaving later entries
                        // unprocessed and the list unemptied.
                        multiScreenItems[i].Screen.Dispose();
                        multiScreenItems[i].Renderer = null;
                    }

                    // Runs only if every entry was handled without throwing; after that the
                    // multiScreenItems loop finds nothing on a second Clear.
                    multiScreenItems.Clear();
                }
                catch (Exception ex)
                {
                    Logger?.Debug(ex.Message, ex);
                }

                try
                {
                    // The barcode reader is unsubscribed and dropped, with no Clear or Dispose
                    // call on it here.
                    if (dsBarcodeReader != null)
                    {
                        // The handler is removed before the reference is dropped so the reader
                        // cannot call back into this player afterwards.
                        dsBarcodeReader.OnBarcode -= BarcodeReader_OnBarcode;
                        dsBarcodeReader = null;
                    }
                }
                catch (Exception ex)
                {
                    Logger?.Debug(ex.Message, ex);
                }

                try
                {
                    // The frame cache is emptied only when it was enabled; frameCacheEnabled
                    // itself is left unchanged by this method.
                    if (frameCacheEnabled)
                    {
                        FrameCacheClear();
                    }
                }
                catch (Exception ex)
                {
                    Logger?.Debug(ex.Message, ex);
                }

                try
                {
                    if (dsAudioLevelMeter != null)
                    {
                        // All three meter events are detached before Clear and Dispose, so no
                        // volume, FFT or maximum callback arrives from a half-disposed meter.
                        dsAudioLevelMeter.OnAudioVolume -= AudioLevelMeter_OnAudioVolume;
                        dsAudioLevelMeter.OnFFTCalculated -= AudioLevelMeter_OnFFTCalculated;
                        dsAudioLevelMeter.OnMaximumCalculated -= AudioLevelMeter_OnMaximumCalculated;
                        dsAudioLevelMeter.Clear();
                        dsAudioLevelMeter.Dispose();
                        dsAudioLevelMeter = null;
                    }
                }
                catch (Exception ex)
                {
                    Logger?.Debug(ex.Message, ex);
                }

                try
                {
                    if (dsAudioEffects != null)
                    {
                        // This is the pattern for most wrappers from here on: Clear with the
                        // shared releasePointers collection, then Dispose, then null. A throw in
                        // Clear or Dispose skips the nulling, so the field still holds the wrapper
                        // after this method returns.
                        dsAudioEffects.Clear(releasePointers);
                        dsAudioEffects.Dispose();
                        dsAudioEffects = null;
                    }
                }
                catch (Exception ex)
                {
                    Logger?.Debug(ex.Message, ex);
                }

                try
                {
                    if (dsVideoEffects != null)
                    {
                        // Dispose is reached through a DSBaseFilter cast. A wrapper that is not a
                        // DSBaseFilter raises InvalidCastException, which is logged, and the field
                        // stays set.
                        dsVideoEffects.Clear(releasePointers);
                        ((DSBaseFilter)dsVideoEffects).Dispose();
                        dsVideoEffects = null;
                    }
                }
                catch (Exception ex)
                {
                    Logger?.Debug(ex.Message, ex);
                }

                try
                {
                    if (dsAudioEnhancer != null)
                    {
                        dsAudioEnhancer.Clear(releasePointers);
                        dsAudioEnhancer.Dispose();
                        dsAudioEnhancer = null;
                    }
                }
                catch (Exception ex)
                {
                    Logger?.Debug(ex.Message, ex);
                }

                try
                {
                    if (dsVideoInfo != null)
                    {
                        // The video info wrapper has no Clear step and never sees releasePointers;
                        // it is only disposed and dropped.
                        dsVideoInfo.Dispose();
                        dsVideoInfo = null;
                    }
                }
                catch (Exception ex)
                {
                    Logger?.Debug(ex.Message, ex);
                }

                try
                {
                    if (dsDXVideoEffects11 != null)
                    {
                        // This wrapper is logged at Debug before disposal and its failures at
                        // Error. The field is not set to null, so it still refers to the disposed
                        // object afterwards.
                        Logger?.Debug("Clear - dsDXVideoEffects11");
                        dsDXVideoEffects11.Dispose();
                    }
                }
                catch (Exception ex)
                {
                    Logger?.Error(ex.Message, ex);
                }

                try
                {
                    // The custom host's OnFilterAdded event and Clear go through a
                    // DSSimpleBaseFilter cast, while Dispose is called on the field directly.
                    // Unsubscribing first keeps filter-added callbacks out while Clear runs.
                    if (dsCustomFilterHost != null)
                    {
                        ((DSSimpleBaseFilter)dsCustomFilterHost).OnFilterAdded -= CustomFilterHost_OnFilterAdded;
                        ((DSSimpleBaseFilter)dsCustomFilterHost).Clear(releasePointers);
                        // Reached only if both casts and the Clear succeeded; otherwise the host
                        // stays undisposed and referenced.
                        dsCustomFilterHost.Dispose();
                        dsCustomFilterHost = null;
                    }
                }
                catch (Exception ex)
                {
                    Logger?.Debug(ex.Message, ex);
                }

                try
                {
                    if (dsAudioChannelMapper != null)
                    {
                        dsAudioChannelMapper.Clear(releasePointers);
                        ((DSBaseFilter)dsAudioChannelMapper).Dispose();
                        dsAudioChannelMapper = null;
                    }
                }
                catch (Exception ex)
                {
                    Logger?.Debug(ex.Message, ex);
                }

                try
                {
                    if (dsAudioPitchShifter != null)
                    {
                        dsAudioPitchShifter.Clear(releasePointers);
                        ((DSBaseFilter)dsAudioPitchShifter).Dispose();
                        dsAudioPitchShifter = null;
                    }
                }
                catch (Exception ex)
                {
                    Logger?.Debug(ex.Message, ex);
                }

                try
                {
                    if (dsAudioResampler != null)
                    {
                        dsAudioResampler.Clear(releasePointers);
                        ((DSBaseFilter)dsAudioResampler).Dispose();
                        dsAudioResampler = null;
                    }
                }
                catch (Exception ex)
                {
                    Logger?.Debug(ex.Message, ex);
                }

                try
                {
                    if (dsVideoDeinterlace != null)
                    {
                        dsVideoDeinterlace.Clear(releasePointers);
                        ((DSBaseFilter)dsVideoDeinterlace).Dispose();
                        dsVideoDeinterlace = null;
                    }
                }
                catch (Exception ex)
                {
                    Logger?.Debug(ex.Message, ex);
                }

                try
                {
                    if (dsVideoDenoise != null)
                    {
                        dsVideoDenoise.Clear(releasePointers);
                        ((DSBaseFilter)dsVideoDenoise).Dispose();
                        dsVideoDenoise = null;
                    }
                }
                catch (Exception ex)
                {
                    Logger?.Debug(ex.Message, ex);
                }

                try
                {
                    if (dsAudioTempo != null)
                    {
                        dsAudioTempo.Clear(releasePointers);
                        ((DSBaseFilter)dsAudioTempo).Dispose();
                        dsAudioTempo = null;
                    }
                }
                catch (Exception ex)
                {
                    // Failures in the tempo, chroma key, mixer and zoom blocks are logged at Error
                    // level with the exception passed first, unlike the Debug logging used by most
                    // blocks.
                    Logger?.Error(ex, ex.Message);
                }

                try
                {
                    if (dsChromaKey != null)
                    {
                        dsChromaKey.Clear(releasePointers);
                        ((DSBaseFilter)dsChromaKey).Dispose();
                        dsChromaKey = null;
                    }
                }
                catch (Exception ex)
                {
                    Logger?.Error(ex, ex.Message);
                }

                try
                {
                    if (dsVideoMixer != null)
                    {
                        // The video mixer and the zoom wrapper below have no Clear step and are
                        // not handed releasePointers; they are only disposed and dropped.
                        dsVideoMixer.Dispose();
                        dsVideoMixer = null;
                    }
                }
                catch (Exception ex)
                {
                    Logger?.Error(ex, ex.Message);
                }

                try
                {
                    if (dsVideoZoom != null)
                    {
                        ((DSBaseFilter)dsVideoZoom).Dispose();
                        dsVideoZoom = null;
                    }
                }
                catch (Exception ex)
                {
                    Logger?.Error(ex, ex.Message);
                }

                try
                {
                    if (dsVideoRotate != null)
                    {
                        ((DSSimpleBaseFilter)dsVideoRotate).Clear(releasePointers);
                        // Rotate, both sample grabbers, face tracking and crop follow one path:
                        // Clear through a DSSimpleBaseFilter cast with releasePointers, then
                        // Dispose on the field itself.
                        dsVideoRotate.Dispose();
                        dsVideoRotate = null;
                    }
                }
                catch (Exception ex)
                {
                    Logger?.Debug(ex.Message, ex);
                }

                try
                {
                    if (dsAudioEqualizer != null)
                    {
                        dsAudioEqualizer.Clear(releasePointers);
                        ((DSBaseFilter)dsAudioEqualizer).Dispose();
                        dsAudioEqualizer = null;
                    }
                }
                catch (Exception ex)
                {
                    Logger?.Debug(ex.Message, ex);
                }

                try
                {
                    if (dsVideoSampleGrabber != null)
                    {
                        ((DSSimpleBaseFilter)dsVideoSampleGrabber).Clear(releasePointers);
                        dsVideoSampleGrabber.Dispose();
                        dsVideoSampleGrabber = null;
                    }
                }
                catch (Exception ex)
                {
                    Logger?.Debug(ex.Message, ex);
                }

                try
                {
                    if (dsAudioSampleGrabber != null)
                    {
                        ((DSSimpleBaseFilter)dsAudioSampleGrabber).Clear(releasePointers);
                        dsAudioSampleGrabber.Dispose();
                        dsAudioSampleGrabber = null;
                    }
                }
                catch (Exception ex)
                {
                    Logger?.Debug(ex.Message, ex);
                }

                try
                {
                    if (dsFaceTracking != null)
                    {
                        ((DSSimpleBaseFilter)dsFaceTracking).Clear(releasePointers);
                        dsFaceTracking.Dispose();
                        dsFaceTracking = null;
                    }
                }
                catch (Exception ex)
                {
                    Logger?.Debug(ex.Message, ex);
                }

                try
                {
                    if (dsVideoCrop != null)
                    {
                        ((DSSimpleBaseFilter)dsVideoCrop).Clear(releasePointers);
                        dsVideoCrop.Dispose();
                        dsVideoCrop = null;
                    }
                }
                catch (Exception ex)
                {
                    Logger?.Debug(ex.Message, ex);
                }

                try
                {
                    if (dsTextOverlay != null)
                    {
                        // The text overlay's Clear takes no argument, so this wrapper is not
                        // handed the releasePointers collection.
                        dsTextOverlay.Clear();
                        dsTextOverlay.Dispose();
                        dsTextOverlay = null;
                    }
                }
                catch (Exception ex)
                {
                    Logger?.Debug(ex.Message, ex);
                }

                try
                {
                    if (dsMotionDetector != null)
                    {
                        // The motion handler is detached before Dispose; this wrapper has no Clear
                        // step.
                        dsMotionDetector.OnMotion -= dsMotionDetector_OnMotion;
                        dsMotionDetector.Dispose();
                        dsMotionDetector = null;
                    }
                }
                catch (Exception ex)
                {
                    Logger?.Debug(ex.Message, ex);
                }

                try
                {
                    if (dsAudioDelay != null)
                    {
                        dsAudioDelay.Clear(releasePointers);
                        ((DSBaseFilter)dsAudioDelay).Dispose();
                        dsAudioDelay = null;
                    }
                }
                catch (Exception ex)
                {
                    Logger?.Debug(ex.Message, ex);
                }

                try
                {
                    if (dsVideoResize != null)
                    {
                        dsVideoResize.Clear(releasePointers);
                        ((DSBaseFilter)dsVideoResize).Dispose();
                        dsVideoResize = null;
                    }
                }
                catch (Exception ex)
                {
                    Logger?.Debug(ex.Message, ex);
                }

                try
                {
                    if (dsAudioVolume != null)
                    {
                        dsAudioVolume.Clear(releasePointers);
                        ((DSBaseFilter)dsAudioVolume).Dispose();
                        dsAudioVolume = null;
                    }
                }
                catch (Exception ex)
                {
                    Logger?.Debug(ex.Message, ex);
                }

                try
                {
                    if (dsVideoEffectsGPU != null)
                    {
                        // The GPU effects wrapper calls both Clear and Dispose on the field
                        // directly, with no cast.
                        dsVideoEffectsGPU.Clear(releasePointers);
                        dsVideoEffectsGPU.Dispose();
                        dsVideoEffectsGPU = null;
                    }
                }
                catch (Exception ex)
                {
                    Logger?.Debug(ex.Message, ex);
                }

                try
                {
                    if (dsVirtualCamera != null)
                    {
                        dsVirtualCamera.Clear(releasePointers);
                        ((DSBaseFilter)dsVirtualCamera).Dispose();
                        dsVirtualCamera = null;
                    }
                }
                catch (Exception ex)
                {
                    Logger?.Debug(ex.Message, ex);
                }

                try
                {
                    if (dsFileSourceFilter != null)
                    {
                        // The file source filter is a raw COM reference, so its runtime-callable
                        // wrapper count is lowered once with ReleaseComObject instead of a Dispose
                        // call. Its returned count is not passed on, unlike the pins further down.
                        Marshal.ReleaseComObject(dsFileSourceFilter);
                        dsFileSourceFilter = null;
                    }
                }
                catch (Exception ex)
                {
                    Logger?.Debug(ex.Message, ex);
                }

                try
                {
                    if (dsEventsFilter != null)
                    {
                        // The events filter is unhooked from OnDSEventCode and disposed, but its
                        // field is not reset; a failure here is logged at Error level.
                        dsEventsFilter.OnDSEventCode -= OnDSEventCode;
                        dsEventsFilter.Dispose();
                    }
                }
                catch (Exception ex)
                {
                    Logger?.Error(ex.Message, ex);
                }

                try
                {
                    // MultiScreen_Clear runs after all filter wrappers are gone and separately
                    // from the multiScreenItems loop at the top.
                    MultiScreen_Clear();
                }
                catch (Exception ex)
                {
                    Logger?.Debug(ex.Message, ex);
                }

                // This inner group releases the graph-level COM objects, each in its own
                // try/catch. The group as a whole is also wrapped, so a throw from the unguarded
                // format-memory frees at its end is logged as well.
                try
                {
                    try
                    {
                        // mediaControl and mediaEvent are only dropped, not passed to
                        // ReleaseComObject, so their wrappers are released when the garbage
                        // collector finalizes them.
                        mediaControl = null;
                    }
                    catch (Exception ex)
                    {
                        Logger?.Debug(ex.Message, ex);
                    }

                    try
                    {
                        mediaEvent = null;
                    }
                    catch (Exception ex)
                    {
                        Logger?.Debug(ex.Message, ex);
                    }

                    try
                    {
                        if (dsAudioRenderer != null)
                        {
                            // The audio renderer is released once with ReleaseComObject, and its
                            // remaining count is not checked.
                            Marshal.ReleaseComObject(dsAudioRenderer);
                            dsAudioRenderer = null;
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger?.Debug(ex.Message, ex);
                    }

                    try
                    {
                        // mediaSeeking is only dropped; it gets no ReleaseComObject call.
                        if (mediaSeeking != null)
                        {
                            mediaSeeking = null;
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger?.Debug(ex.Message, ex);
                    }

                    try
                    {
                        if (dsAudioOutPin != null)
                        {
                            // ReleaseComObject returns the wrapper's remaining reference count,
                            // which is passed to COMHelper.CheckReleaseCOMObject along with a
                            // label, null here. For example, a pin wrapper whose count was 2
                            // returns 1 after this single call.
                            COMHelper.CheckReleaseCOMObject(Marshal.ReleaseComObject(dsAudioOutPin), null);
                            dsAudioOutPin = null;
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger?.Debug(ex.Message, ex);
                    }

                    try
                    {
                        if (dsVideoRendererPin != null)
                        {
                            COMHelper.CheckReleaseCOMObject(Marshal.ReleaseComObject(dsVideoRendererPin), null);
                            dsVideoRendererPin = null;
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger?.Debug(ex.Message, ex);
                    }

                    try
                    {
                        if (dsSourceAudioPin != null)
                        {
                            // Pins go first, then decoders, input pins, splitter and source, all
                            // before the graph is emptied and released near the end of this group.
                            COMHelper.CheckReleaseCOMObject(Marshal.ReleaseComObject(dsSourceAudioPin), null);
                            dsSourceAudioPin = null;
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger?.Debug(ex.Message, ex);
                    }

                    try
                    {
                        if (dsSourceVideoPin != null)
                        {
                            COMHelper.CheckReleaseCOMObject(Marshal.ReleaseComObject(dsSourceVideoPin), null);
                            dsSourceVideoPin = null;
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger?.Debug(ex.Message, ex);
                    }

                    try
                    {
                        if (dsAudioDecoder != null)
                        {
                            COMHelper.CheckReleaseCOMObject(Marshal.ReleaseComObject(dsAudioDecoder), null);
                            dsAudioDecoder = null;
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger?.Debug(ex.Message, ex);
                    }

                    try
                    {
                        if (dsVideoDecoder != null)
                        {
                            // Same single release and count check as the pins, applied to the
                            // decoder filter.
                            COMHelper.CheckReleaseCOMObject(Marshal.ReleaseComObject(dsVideoDecoder), null);
                            dsVideoDecoder = null;
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger?.Debug(ex.Message, ex);
                    }

                    try
                    {
                        if (dsAudioInPin != null)
                        {
                            COMHelper.CheckReleaseCOMObject(Marshal.ReleaseComObject(dsAudioInPin), null);
                            dsAudioInPin = null;
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger?.Debug(ex.Message, ex);
                    }

                    try
                    {
                        if (dsVideoInPin != null)
                        {
                            COMHelper.CheckReleaseCOMObject(Marshal.ReleaseComObject(dsVideoInPin), null);
                            dsVideoInPin = null;
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger?.Debug(ex.Message, ex);
                    }

                    try
                    {
                        if (dsSplitter != null)
                        {
                            // The splitter, source and video output pin pass their field name as
                            // the label; the other checked releases pass null.
                            COMHelper.CheckReleaseCOMObject(Marshal.ReleaseComObject(dsSplitter), "dsSplitter");
                            dsSplitter = null;
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger?.Debug(ex.Message, ex);
                    }

                    try
                    {
                        // The source's COM reference is released only when Source_Mode is neither
                        // 5 nor 6; in those two modes dsSource is dropped without
                        // ReleaseComObject.
                        if (Source_Mode != (VFMediaPlayerSource)5 && Source_Mode != (VFMediaPlayerSource)6 && dsSource != null)
                        {
                            try
                            {
                                COMHelper.CheckReleaseCOMObject(Marshal.ReleaseComObject(dsSource), "dsSource");
                            }
                            catch (Exception ex)
                            {
                                Logger?.Error(ex, ex.Message);
                            }
                        }

                        // This assignment sits outside the inner try, so the field is cleared even
                        // when the release above throws and is logged at Error.
                        dsSource = null;
                    }
                    catch (Exception ex)
                    {
                        Logger?.Error(ex, ex.Message);
                    }

                    try
                    {
                        // DVD info and control are released only when Source_Mode is 9; in other
                        // modes they are just set to null. If the release throws, the assignment
                        // after it is skipped and the field stays set.
                        if (Source_Mode == (VFMediaPlayerSource)9 && dvdInfo != null)
                        {
                            Marshal.ReleaseComObject(dvdInfo);
                        }

                        dvdInfo = null;
                    }
                    catch (Exception ex)
                    {
                        Logger?.Debug(ex.Message, ex);
                    }

                    try
                    {
                        if (Source_Mode == (VFMediaPlayerSource)9 && dvdControl != null)
                        {
                            Marshal.ReleaseComObject(dvdControl);
                        }

                        dvdControl = null;
                    }
                    catch (Exception ex)
                    {
                        Logger?.Debug(ex.Message, ex);
                    }

                    try
                    {
                        if (basicAudio != null)
                        {
                            Marshal.ReleaseComObject(basicAudio);
                            basicAudio = null;
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger?.Debug(ex.Message, ex);
                    }

                    try
                    {
                        // videoWindow is only dropped, with no COM release.
                        if (videoWindow != null)
                        {
                            videoWindow = null;
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger?.Debug(ex.Message, ex);
                    }

                    try
                    {
                        // The renderer filter wrapper takes the DSSimpleBaseFilter Clear path with
                        // releasePointers. It is a separate object from videoRenderer, which is
                        // cleared after the graph is emptied.
                        if (dsVideoRendererFilter != null)
                        {
                            ((DSSimpleBaseFilter)dsVideoRendererFilter).Clear(releasePointers);
                            dsVideoRendererFilter.Dispose();
                            dsVideoRendererFilter = null;
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger?.Debug(ex.Message, ex);
                    }

                    try
                    {
                        if (dsVideoOutPin != null)
                        {
                            COMHelper.CheckReleaseCOMObject(Marshal.ReleaseComObject(dsVideoOutPin), "dsVideoOutPin");
                            dsVideoOutPin = null;
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger?.Debug(ex.Message, ex);
                    }

                    try
                    {
                        if (dsAudioConverter != null)
                        {
                            COMHelper.CheckReleaseCOMObject(Marshal.ReleaseComObject(dsAudioConverter), null);
                            dsAudioConverter = null;
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger?.Debug(ex.Message, ex);
                    }

                    try
                    {
                        if (dsColorSpaceConverter != null)
                        {
                            // The color converter, both tees, the null renderer, the audio
                            // compressor and the ASF reader are plain COM references, each
                            // released once with no count check.
                            Marshal.ReleaseComObject(dsColorSpaceConverter);
                            dsColorSpaceConverter = null;
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger?.Debug(ex.Message, ex);
                    }

                    try
                    {
                        if (dsAudioTee != null)
                        {
                            Marshal.ReleaseComObject(dsAudioTee);
                            dsAudioTee = null;
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger?.Debug(ex.Message, ex);
                    }

                    try
                    {
                        if (dsVideoTee != null)
                        {
                            Marshal.ReleaseComObject(dsVideoTee);
                            dsVideoTee = null;
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger?.Debug(ex.Message, ex);
                    }

                    try
                    {
                        if (dsNullRenderer != null)
                        {
                            Marshal.ReleaseComObject(dsNullRenderer);
                            dsNullRenderer = null;
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger?.Debug(ex.Message, ex);
                    }

                    try
                    {
                        if (audioStreamsInfo != null)
                        {
                            // Both stream-info objects are disposed but their fields keep the
                            // references, while the two stream lists are emptied in place rather
                            // than replaced.
                            audioStreamsInfo.Dispose();
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger?.Debug(ex.Message, ex);
                    }

                    try
                    {
                        if (audioStreams != null)
                        {
                            audioStreams.Clear();
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger?.Debug(ex.Message, ex);
                    }

                    try
                    {
                        if (videoStreams != null)
                        {
                            videoStreams.Clear();
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger?.Debug(ex.Message, ex);
                    }

                    try
                    {
                        if (videoStreamsInfo != null)
                        {
                            videoStreamsInfo.Dispose();
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger?.Debug(ex.Message, ex);
                    }

                    try
                    {
                        if (dsSubtitles != null)
                        {
                            dsSubtitles.Clear(releasePointers);
                            ((DSBaseFilter)dsSubtitles).Dispose();
                            dsSubtitles = null;
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger?.Debug(ex.Message, ex);
                    }

                    try
                    {
                        if (dsAudioOutput != null)
                        {
                            // OnStop is detached before Clear so no stop notification reaches the
                            // player while the output is being torn down.
                            dsAudioOutput.OnStop -= AudioOutput_OnStop;
                            dsAudioOutput.Clear(releasePointers);
                            dsAudioOutput.Dispose();
                            dsAudioOutput = null;
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger?.Debug(ex.Message, ex);
                    }

                    try
                    {
                        if (dsAudioMixer != null)
                        {
                            dsAudioMixer.Clear(releasePointers);
                            ((DSBaseFilter)dsAudioMixer).Dispose();
                            dsAudioMixer = null;
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger?.Debug(ex.Message, ex);
                    }

                    try
                    {
                        if (dsAudioCompressor != null)
                        {
                            Marshal.ReleaseComObject(dsAudioCompressor);
                            dsAudioCompressor = null;
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger?.Debug(ex.Message, ex);
                    }

                    try
                    {
                        if (dsWMAsfReader != null)
                        {
                            Marshal.ReleaseComObject(dsWMAsfReader);
                            dsWMAsfReader = null;
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger?.Debug(ex.Message, ex);
                    }

                    try
                    {
                        // All filters are removed from the graph unless Source_Mode is 1. This
                        // happens before videoRenderer is cleared and before the graph builder's
                        // final release below.
                        if (Source_Mode != (VFMediaPlayerSource)1 && graphBuilder != null)
                        {
                            VisioForge.Shared.MFP.MFP.DSRemoveAllFilters(graphBuilder);
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger?.Debug(ex.Message, ex);
                    }

                    try
                    {
                        if (videoRenderer != null)
                        {
                            // Window clearing works as in the multi-screen loop: ClearVideoWindow
                            // only for renderers implementing IDSVideoWindow, then the renderer's
                            // Clear and Dispose.
                            var window = videoRenderer as IDSVideoWindow;
                            if (window != null)
                            {
                                window.ClearVideoWindow();
                            }

                            videoRenderer.Clear();
                            videoRenderer.Dispose();
                            videoRenderer = null;
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger?.Debug(ex.Message, ex);
                    }

                    try
                    {
                        // The capture builder is released before the graph builder, and each field
                        // is nulled whether or not it was a COM object.
                        if (captureGraph != null)
                        {
                            // FinalReleaseComObject sets the wrapper's reference count to zero in
                            // one call, however many times the object was handed to managed code.
                            // ReleaseComObject, used above, decrements the count only once. A
                            // managed builder (the stand-in's) is no COM object and is only dropped.
                            if (Marshal.IsComObject(captureGraph))
                            {
                                COMHelper.CheckReleaseCOMObject(Marshal.FinalReleaseComObject(captureGraph), null);
                            }

                            captureGraph = null;
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger?.Debug(ex.Message, ex);
                    }

                    try
                    {
                        if (graphBuilder != null)
                        {
                            // As the builder above: a managed graph is only dropped.
                            if (Marshal.IsComObject(graphBuilder))
                            {
                                COMHelper.CheckReleaseCOMObject(Marshal.FinalReleaseComObject(graphBuilder), null);
                            }

                            graphBuilder = null;
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger?.Debug(ex.Message, ex);
                    }

                    try
                    {
                        if (videoView != null)
                        {
                            // The view is invalidated so it repaints now that the renderer and
                            // graph are gone.
                            videoView.Invalidate();
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger?.Debug(ex.Message, ex);
                    }

                    // Timing is reset so a later session starts from a zero duration and a zero
                    // start position.
                    duration = TimeSpan.Zero;
                    startPosition = TimeSpan.Zero;

                    // The format blocks are freed with FreeCoTaskMem, so they come from COM task
                    // memory. Resetting each to IntPtr.Zero makes a repeated Clear skip the free
                    // instead of freeing twice.
                    if (audioFormatMemory != IntPtr.Zero)
                    {
                        Marshal.FreeCoTaskMem(audioFormatMemory);
                        audioFormatMemory = IntPtr.Zero;
                    }

                    if (videoFormatMemory != IntPtr.Zero)
                    {
                        Marshal.FreeCoTaskMem(videoFormatMemory);
                        videoFormatMemory = IntPtr.Zero;
                    }
                }
                catch (Exception ex)
                {
                    Logger?.Debug(ex.Message, ex);
                }

                // Two rounds of generation-0 collection, each followed by a finalizer wait. The
                // first lets finalizers of the wrappers dropped above run; the second reclaims
                // what those finalizers let go. Older generations are not collected.
                GC.Collect(0);
                GC.WaitForPendingFinalizers();
                GC.Collect(0);
                GC.WaitForPendingFinalizers();

                // A background task starts only when some Clear call left entries in
                // releasePointers. This method does not wait for it and returns at once.
                if (releasePointers.Count > 0)
                {
                    Task.Run(() =>
                    {
                        // The snapshot and the emptying of the shared collection happen on the
                        // pool thread when the task starts, not at the moment Clear schedules it.
                        var pointers = new IntPtr[releasePointers.Count];
                        releasePointers.CopyTo(pointers);
                        releasePointers.Clear();

                        // Each pointer goes to ReleasePointer only after a 5000 ms pause. With
                        // three entries, for example, there is one five-second wait, then three
                        // calls in array order.
                        Thread.Sleep(5000);

                        foreach (var pointer in pointers)
                        {
                            ReleasePointer(pointer);
                        }
                    });
                }
            }
            catch (Exception ex)
            {
                // Final catch for the whole method, logging at Debug so that Clear always returns
                // normally to its caller.
                Logger?.Debug(ex.Message, ex);
            }
        }
    }
}
