/*
 * Tears down a playback graph by removing event handlers, stripping filters out of the graph,
 * clearing and disposing filter wrappers, releasing COM interfaces, and finally invalidating the
 * host. Nearly every resource sits in its own try/catch with an empty handler, so a failure on one
 * resource does not stop the ones after it. Most fields are set to null right after their release
 * succeeds, which makes a repeated call skip them. If a release throws, though, the null
 * assignment below it is skipped and the field keeps its reference. No exception ever leaves the
 * method, so callers get no sign that any step failed.
 */
using System;
using System.Runtime.CompilerServices;
using VisioForge.MediaFramework.Classes;
using VisioForge.MediaFramework.Helpers;
using VisioForge.Types;

namespace VisioForge.MediaPlayer
{
    public sealed partial class MediaPlayerSlave : IDisposable
    {
        /// <summary>
        /// Keeps Clear as a separate stack frame instead of letting the JIT inline it into its
        /// callers.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Clear()
        {
            // The outer try/catch only matters for code outside the inner blocks. It wraps
            // RemoveHandlers and the nested group that starts further down.
            try
            {
                // Handlers are removed before any object is cleared or released. RemoveHandlers
                // has no try of its own, so an exception here goes straight to the outer catch and
                // none of the steps below run.
                RemoveHandlers();

                try
                {
                    // Filters are removed while the graph reference is still live. The graph
                    // interface itself is released only near the end of the method, after every
                    // other interface has been dropped.
                    if (dsFilterGraph != null)
                    {
                        RemoveAllGraphFilters(dsFilterGraph);
                    }
                }
                catch
                {
                }
                // The screen wrapper is cleared in three steps: ClearVideoWindow, then Clear, then
                // Dispose. If any of them throws, the steps after it and the null assignment are
                // skipped.
                try
                {
                    if (dsMainScreen != null)
                    {
                        // WPFMap is zeroed first in this block, so it is reset even if the video
                        // window calls below throw.
                        WPFMap = IntPtr.Zero;
                        dsMainScreen.ClearVideoWindow();
                        dsMainScreen.Clear();
                        dsMainScreen.Dispose();
                        // Nulling the field makes a later call to Clear skip this block.
                        dsMainScreen = null;
                    }
                }
                catch
                {
                }
                // Dispose is reached through a cast to DSSimpleBaseFilter. If the object is not
                // one, the InvalidCastException ends up in the empty catch and dsVideoEffects
                // keeps its reference.
                try
                {
                    if (dsVideoEffects != null)
                    {
                        dsVideoEffects.Clear();
                        ((DSSimpleBaseFilter)dsVideoEffects).Dispose();
                        dsVideoEffects = null;
                    }
                }
                catch
                {
                }
                // The decoder is cast to DSSimpleBaseFilter for both Clear and Dispose, so a
                // failed cast skips both calls.
                try
                {
                    if (dsVideoDecoder != null)
                    {
                        ((DSSimpleBaseFilter)dsVideoDecoder).Clear();
                        ((DSSimpleBaseFilter)dsVideoDecoder).Dispose();
                        dsVideoDecoder = null;
                    }
                }
                catch
                {
                }
                // The tee is cleared through its own Clear and then disposed through the
                // DisposeBaseFilter helper rather than through a cast.
                try
                {
                    if (dsScreenInfTee != null)
                    {
                        dsScreenInfTee.Clear();
                        DisposeBaseFilter(dsScreenInfTee);
                        dsScreenInfTee = null;
                    }
                }
                catch
                {
                }
                // The four audio sample grabbers are torn down in different ways. The first uses
                // the ClearSampleGrabber and DisposeBaseFilter helpers, the second and third call
                // Clear and then Dispose through a cast, and the fourth calls Clear and then
                // DisposeBaseFilter.
                try
                {
                    if (dsAudioSampleGrabber1 != null)
                    {
                        ClearSampleGrabber(dsAudioSampleGrabber1);
                        DisposeBaseFilter(dsAudioSampleGrabber1);
                        dsAudioSampleGrabber1 = null;
                    }
                }
                catch
                {
                }
                // As with the video effects, a failed cast here leaves dsAudioSampleGrabber2
                // non-null.
                try
                {
                    if (dsAudioSampleGrabber2 != null)
                    {
                        dsAudioSampleGrabber2.Clear();
                        ((DSSimpleBaseFilter)dsAudioSampleGrabber2).Dispose();
                        dsAudioSampleGrabber2 = null;
                    }
                }
                catch
                {
                }
                try
                {
                    if (dsAudioSampleGrabber3 != null)
                    {
                        dsAudioSampleGrabber3.Clear();
                        ((DSSimpleBaseFilter)dsAudioSampleGrabber3).Dispose();
                        dsAudioSampleGrabber3 = null;
                    }
                }
                catch
                {
                }
                // The fourth grabber mixes the two patterns: its own Clear, then the shared
                // DisposeBaseFilter helper.
                try
                {
                    if (dsAudioSampleGrabber4 != null)
                    {
                        dsAudioSampleGrabber4.Clear();
                        DisposeBaseFilter(dsAudioSampleGrabber4);
                        dsAudioSampleGrabber4 = null;
                    }
                }
                catch
                {
                }
                // This decoder is only a COM reference. It is released through DSHelper.ReleaseCOM
                // with no Clear or Dispose step first.
                try
                {
                    if (dsLine21Decoder != null)
                    {
                        DSHelper.ReleaseCOM(dsLine21Decoder);
                        dsLine21Decoder = null;
                    }
                }
                catch
                {
                }
                // The event worker is cleared, but FEventWorker is not set to null, so a repeated
                // Clear passes it to ClearEventWorker again.
                try
                {
                    ClearEventWorker(FEventWorker);
                }
                catch
                {
                }

                // This nested try groups the release of the COM interfaces and the remaining
                // filters. Its own catch means an escape from any inner block still ends here,
                // without reaching the outer catch.
                try
                {
                    // The control, seeking, video and frame-step interfaces are released through
                    // DSHelper.ReleaseCOM, one try per reference, so each is handled
                    // independently.
                    try
                    {
                        if (dsMediaControl != null)
                        {
                            DSHelper.ReleaseCOM(dsMediaControl);
                            dsMediaControl = null;
                        }
                    }
                    catch
                    {
                    }
                    try
                    {
                        if (dsMediaSeeking != null)
                        {
                            DSHelper.ReleaseCOM(dsMediaSeeking);
                            dsMediaSeeking = null;
                        }
                    }
                    catch
                    {
                    }
                    try
                    {
                        if (dsBasicVideo != null)
                        {
                            DSHelper.ReleaseCOM(dsBasicVideo);
                            dsBasicVideo = null;
                        }
                    }
                    catch
                    {
                    }
                    try
                    {
                        if (dsFrameStep != null)
                        {
                            DSHelper.ReleaseCOM(dsFrameStep);
                            dsFrameStep = null;
                        }
                    }
                    catch
                    {
                    }
                    // The audio renderers are released through two different calls. The first uses
                    // DSHelper.ReleaseCOM and the other three use ReleaseComObject, so a change to
                    // one helper does not affect all four renderers.
                    try
                    {
                        if (dsAudioRenderer1 != null)
                        {
                            DSHelper.ReleaseCOM(dsAudioRenderer1);
                            dsAudioRenderer1 = null;
                        }
                    }
                    catch
                    {
                    }
                    try
                    {
                        if (dsAudioRenderer2 != null)
                        {
                            ReleaseComObject(dsAudioRenderer2);
                            dsAudioRenderer2 = null;
                        }
                    }
                    catch
                    {
                    }
                    try
                    {
                        if (dsAudioRenderer3 != null)
                        {
                            ReleaseComObject(dsAudioRenderer3);
                            dsAudioRenderer3 = null;
                        }
                    }
                    catch
                    {
                    }
                    try
                    {
                        if (dsAudioRenderer4 != null)
                        {
                            ReleaseComObject(dsAudioRenderer4);
                            dsAudioRenderer4 = null;
                        }
                    }
                    catch
                    {
                    }
                    // All four audio settings references go through ReleaseComObject and are
                    // nulled on success.
                    try
                    {
                        if (dsAudioSettings1 != null)
                        {
                            ReleaseComObject(dsAudioSettings1);
                            dsAudioSettings1 = null;
                        }
                    }
                    catch
                    {
                    }
                    try
                    {
                        if (dsAudioSettings2 != null)
                        {
                            ReleaseComObject(dsAudioSettings2);
                            dsAudioSettings2 = null;
                        }
                    }
                    catch
                    {
                    }
                    try
                    {
                        if (dsAudioSettings3 != null)
                        {
                            ReleaseComObject(dsAudioSettings3);
                            dsAudioSettings3 = null;
                        }
                    }
                    catch
                    {
                    }
                    try
                    {
                        if (dsAudioSettings4 != null)
                        {
                            ReleaseComObject(dsAudioSettings4);
                            dsAudioSettings4 = null;
                        }
                    }
                    catch
                    {
                    }
                    // The extended seeking reference is released here, before the source filter
                    // and the splitter.
                    try
                    {
                        if (dsExtSeeking != null)
                        {
                            ReleaseComObject(dsExtSeeking);
                            dsExtSeeking = null;
                        }
                    }
                    catch
                    {
                    }
                    // The source filter is handled differently depending on Source_Mode.
                    try
                    {
                        // In every mode except FromDVD, the source is released through
                        // DSHelper.ReleaseCOM, but only when it is non-null.
                        if (Source_Mode != VFMediaPlayerSource.FromDVD)
                        {
                            if (dsSource != null)
                            {
                                DSHelper.ReleaseCOM(dsSource);
                                dsSource = null;
                            }
                        }
                        else
                        {
                            // In DVD mode the reference is only dropped, with no ReleaseCOM call,
                            // and this happens whether or not it was null.
                            dsSource = null;
                        }
                    }
                    catch
                    {
                    }
                    // The stream selection interface and the splitter are released after the
                    // source, each in its own try.
                    try
                    {
                        if (dsStreamSelect != null)
                        {
                            DSHelper.ReleaseCOM(dsStreamSelect);
                            dsStreamSelect = null;
                        }
                    }
                    catch
                    {
                    }
                    try
                    {
                        if (dsSplitter != null)
                        {
                            ReleaseComObject(dsSplitter);
                            dsSplitter = null;
                        }
                    }
                    catch
                    {
                    }
                    // DirectVobSub goes through the shared helpers, ClearBaseFilter and then
                    // DisposeBaseFilter, rather than a cast to DSSimpleBaseFilter.
                    try
                    {
                        if (dsDirectVobSub != null)
                        {
                            ClearBaseFilter(dsDirectVobSub);
                            DisposeBaseFilter(dsDirectVobSub);
                            dsDirectVobSub = null;
                        }
                    }
                    catch
                    {
                    }
                    // The output pin references come next. The video pin and the second and third
                    // audio outputs use ReleaseComObject, while the first and fourth audio outputs
                    // use DSHelper.ReleaseCOM.
                    try
                    {
                        if (dsVideoOutPin != null)
                        {
                            ReleaseComObject(dsVideoOutPin);
                            dsVideoOutPin = null;
                        }
                    }
                    catch
                    {
                    }
                    try
                    {
                        if (dsAudioOut1 != null)
                        {
                            DSHelper.ReleaseCOM(dsAudioOut1);
                            dsAudioOut1 = null;
                        }
                    }
                    catch
                    {
                    }
                    try
                    {
                        if (dsAudioOut2 != null)
                        {
                            ReleaseComObject(dsAudioOut2);
                            dsAudioOut2 = null;
                        }
                    }
                    catch
                    {
                    }
                    try
                    {
                        if (dsAudioOut3 != null)
                        {
                            ReleaseComObject(dsAudioOut3);
                            dsAudioOut3 = null;
                        }
                    }
                    catch
                    {
                    }
                    try
                    {
                        if (dsAudioOut4 != null)
                        {
                            DSHelper.ReleaseCOM(dsAudioOut4);
                            dsAudioOut4 = null;
                        }
                    }
                    catch
                    {
                    }
                    // The main video sample grabber is handled like the first audio grabber:
                    // ClearSampleGrabber, then DisposeBaseFilter, then null.
                    try
                    {
                        if (dsVideoSampleGrabberMain != null)
                        {
                            ClearSampleGrabber(dsVideoSampleGrabberMain);
                            DisposeBaseFilter(dsVideoSampleGrabberMain);
                            dsVideoSampleGrabberMain = null;
                        }
                    }
                    catch
                    {
                    }
                    // The async reader interface is released through DSHelper.ReleaseCOM and set
                    // to null.
                    try
                    {
                        if (dsAsyncExIntf != null)
                        {
                            DSHelper.ReleaseCOM(dsAsyncExIntf);
                            dsAsyncExIntf = null;
                        }
                    }
                    catch
                    {
                    }
                    // The audio effects objects are only cleared here. They are neither disposed,
                    // released nor set to null, so they stay non-null and are cleared again on
                    // every later call to Clear.
                    try
                    {
                        if (dsAudioEffects1 != null)
                        {
                            ClearAudioEffects(dsAudioEffects1);
                        }
                    }
                    catch
                    {
                    }
                    try
                    {
                        if (dsAudioEffects2 != null)
                        {
                            ClearAudioEffects(dsAudioEffects2);
                        }
                    }
                    catch
                    {
                    }
                    try
                    {
                        if (dsAudioEffects3 != null)
                        {
                            ClearAudioEffects(dsAudioEffects3);
                        }
                    }
                    catch
                    {
                    }
                    // The fourth effects object calls its own Clear instead of the
                    // ClearAudioEffects helper used for the first three.
                    try
                    {
                        if (dsAudioEffects4 != null)
                        {
                            dsAudioEffects4.Clear();
                        }
                    }
                    catch
                    {
                    }
                    // The network source is cleared through ClearNetworkSource and then disposed
                    // through a cast to DSSimpleBaseFilter. A failed cast leaves dsMMSSource set.
                    try
                    {
                        if (dsMMSSource != null)
                        {
                            ClearNetworkSource(dsMMSSource);
                            ((DSSimpleBaseFilter)dsMMSSource).Dispose();
                            dsMMSSource = null;
                        }
                    }
                    catch
                    {
                    }
                    // The DVD info and DVD control interfaces are released here whatever
                    // Source_Mode is, because each one is guarded only by its null check.
                    try
                    {
                        if (dsDvdInfo2 != null)
                        {
                            DSHelper.ReleaseCOM(dsDvdInfo2);
                            dsDvdInfo2 = null;
                        }
                    }
                    catch
                    {
                    }
                    try
                    {
                        if (dsDvdControl2 != null)
                        {
                            ReleaseComObject(dsDvdControl2);
                            dsDvdControl2 = null;
                        }
                    }
                    catch
                    {
                    }
                    // The capture builder is released before the filter graph, as the last step
                    // but one in the group of COM releases.
                    try
                    {
                        if (dsCaptureBuilder != null)
                        {
                            ReleaseComObject(dsCaptureBuilder);
                            dsCaptureBuilder = null;
                        }
                    }
                    catch
                    {
                    }
                    // The graph is released last among the COM references, after its filters were
                    // removed at the top of the method and after every wrapper and interface above
                    // has been dropped.
                    try
                    {
                        if (dsFilterGraph != null)
                        {
                            DSHelper.ReleaseCOM(dsFilterGraph);
                            dsFilterGraph = null;
                        }
                    }
                    catch
                    {
                    }
                    // Invalidate is called on the host once everything else is gone. FHost itself
                    // is neither released nor nulled, so the same host can be reused.
                    try
                    {
                        if (FHost != null)
                        {
                            FHost.Invalidate();
                        }
                    }
                    catch
                    {
                    }
                }
                catch
                {
                }
            }
            catch
            {
            }
        }
    }
}
