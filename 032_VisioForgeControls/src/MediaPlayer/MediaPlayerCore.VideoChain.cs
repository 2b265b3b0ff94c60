/*
 * Builds the video branch of a DirectShow playback graph. The branch runs from an unconnected
 * video output through optional third-party filters, a custom decoder, an effects filter or sample
 * grabber and an optional resize filter to the main renderer, and can also fan out to extra
 * renderers through a tee. The field videoOutputFilter holds the current tail of the chain: each
 * step renders from it into a new filter and, only on success, moves it to that filter.
 * ConnectVideoRenderer renders from that tail, so the earlier steps must run first.
 * ConfigureMultiscreen splices into the main renderer's existing input connection, so it needs the
 * renderer already connected.
 */
using System;
using System.Runtime.InteropServices;
using System.Timers;
using System.Windows.Forms;
using System.Xml.Serialization;
using VisioForge.MediaFramework.Classes;
using VisioForge.Shared;
using DirectShowLib;
using VisioForge.Shared.Helpers;
using Serilog;
using VisioForge.Types;
using VisioForge.Types.OutputFormat;
using VisioForge.MediaFramework;

namespace VisioForge.Controls.MediaPlayer
{    
    /// <summary>
    /// Media player core class.
    /// </summary>
    public partial class MediaPlayerCore : IDisposable
    {
        /// <summary>
        /// Configures the multiscreen by inserting the tee and connecting the additional renderers.
        /// </summary>
        private void ConfigureMultiscreen()
        {
            // Multiscreen needs an initiated main renderer whose input is already connected,
            // because the tee is spliced in front of that connection.
            if (this.mainVideoRenderer == null)
            {
                return;
            }

            if (!this.mainVideoRenderer.Initiated)
            {
                return;
            }

            // Video_Renderer supplies the deinterlace settings copied onto each VMR9 renderer
            // below, so its absence aborts the whole setup.
            if (Video_Renderer == null)
            {
                if (Logger != null)
                {
                    Logger.Error("Video_Renderer is null, please fill it first.");
                }

                return;
            }

            // A tee from an earlier call is cleared and disposed so that calling this again builds
            // a fresh splice instead of adding a second tee.
            if (screenInfTee != null)
            {
                screenInfTee.ClearDLLCache();
                screenInfTee.Dispose();
                screenInfTee = null;
            }

            screenInfTee = new DSInfTee(Logger) {Name = "Screen Inf Tee"};
            screenInfTee.Init(playerGraph);

            IPin iPinIn, pinOut;
            // The splice works like this: take the main renderer's input pin and its upstream
            // peer, break the link, feed the peer into the tee, then connect tee output 1 back to
            // the renderer.
            mainVideoRenderer.GetInPin(1, out iPinIn);
            if (iPinIn == null)
            {
                Logger?.Error("Video renderer input pin not found.");
            }

            pinOut = PinHelper.PinConnectedTo(iPinIn);
            // A DirectShow connection is broken by calling Disconnect on both of its pins, so each
            // side is disconnected separately.
            playerGraph.Disconnect(iPinIn);
            playerGraph.Disconnect(pinOut);
            screenInfTee.ConnectIn(playerGraph, pinOut);

            // Once the tee holds the upstream connection, this reference is released so the
            // variable can be reused for the tee's output pin.
            if (pinOut != null)
            {
                Marshal.ReleaseComObject(pinOut);
            }

            // Tee output pin 1 is kept for the main renderer, and the extra renderers take pins 2
            // and up.
            screenInfTee.GetOutPin(1, out pinOut);
            playerGraph.Connect(pinOut, iPinIn);

            if (iPinIn != null)
            {
                Marshal.ReleaseComObject(iPinIn);
                iPinIn = null;
            }

            if (pinOut != null)
            {
                Marshal.ReleaseComObject(pinOut);
                pinOut = null;
            }

            screenInfTee.CheckConnection(playerGraph);

            int index = 0;
            // Each extra renderer gets the current video size, is initialized in the graph and is
            // fed from tee pin index + 2. With three renderers, for example, the pins used are 2,
            // 3 and 4.
            foreach (DSVideoRendererBase renderer in multiScreenRenderers)
            {
                if (renderer is DSVideoRendererVMR9)
                {
                    DSVideoRendererVMR9 vmr9 = renderer as DSVideoRendererVMR9;
                    vmr9.DeinterlaceVMR9Mode = Video_Renderer.Deinterlace_VMR9_Mode;
                    vmr9.DeinterlaceVMR9UseDefault = Video_Renderer.Deinterlace_VMR9_UseDefault;
                }

                renderer.VideoInWidth = currentVideoWidth;
                renderer.VideoInHeight = currentVideoHeight;

                renderer.Init(playerGraph, TargetMode.Video);

                // Pin references left from the previous iteration, or from the main splice, are
                // released before the variables are reused.
                if (iPinIn != null)
                {
                    Marshal.ReleaseComObject(iPinIn);
                    iPinIn = null;
                }

                if (pinOut != null)
                {
                    Marshal.ReleaseComObject(pinOut);
                    pinOut = null;
                }

                renderer.GetInPin(1, out iPinIn);
                screenInfTee.GetOutPin(index + 2, out pinOut);
                playerGraph.Connect(pinOut, iPinIn);

                // Update display window
                renderer.Update(playerGraph);
                
                index++;
            }

            // These release the pins from the last loop iteration. If the list was empty, the pins
            // were already released and nulled above.
            if (iPinIn != null)
            {
                Marshal.ReleaseComObject(iPinIn);
                iPinIn = null;
            }

            if (pinOut != null)
            {
                Marshal.ReleaseComObject(pinOut);
                pinOut = null;
            }
        }

        /// <summary>
        /// Finds the video decoder.
        /// </summary>
        private void FindVideoDecoder()
        {
            try
            {
                if (playerGraph == null)
                {
                    return;
                }

                // The search runs only while mainSourceFilter is unset, so once a filter is found,
                // later calls keep it.
                if (mainSourceFilter != null)
                {
                    return;
                }

                // Enumerate the filters in the graph
                VFFilterList filters = new VFFilterList(playerGraph);

                // The first filter that has a video output pin with no connected peer is picked,
                // that is, the end of a chain that still needs rendering.
                for (int i = 0; i < filters.Count; i++)
                {
                    Guid clsid;
                    filters[i].GetClassID(out clsid);

                    // A filter with this fixed class ID is never chosen, even if it has a free
                    // video output.
                    if (clsid == new Guid("9B8C4620-2C1A-11d0-8493-00A02438AD48"))
                    {
                        continue;
                    }

                    IPin ipin;
                    if (!FilterHelper.GetFilterVideoOutputPin(filters[i], out ipin) || ipin == null)
                    {
                        continue;
                    }

                    // If connected, this will give the input pin on the peer
                    IPin pinTo;
                    ipin.ConnectedTo(out pinTo);

                    // Only the connection state is needed, so the output pin is released right
                    // after the peer is queried.
                    Marshal.ReleaseComObject(ipin);
                    ipin = null;

                    // A connected output means the filter already feeds something downstream, so
                    // the peer reference is released and the search moves on.
                    if (pinTo != null)
                    {
                        Marshal.ReleaseComObject(pinTo);
                        pinTo = null;
                        continue;
                    }

                    mainSourceFilter = filters[i];
                    // The chosen entry is flagged in the list's Used array before Dispose is
                    // called on the list.
                    filters.Used[i] = true;
                    break;
                }

                filters.Dispose();
            }
            catch
            {
                // Any exception during enumeration is only logged, and mainSourceFilter stays as
                // it was before the call.
                if (Logger != null)
                {
                    Logger.Error(Resources.Resources.Unable_to_find_video_decoder);
                }
            }
        }

        /// <summary>
        /// Adds the video filters.
        /// </summary>
        private void AddVideoFilters()
        {
            // The names in videoFilters are matched against the trimmed friendly names of the
            // legacy DirectShow filter category.
            DsDevice[] devices = DsDevice.GetDevicesOfCat(FilterCategory.LegacyAmFilterCategory, true);

            for (int i = 0; i < videoFilters.Count; i++)
            {
                foreach (DsDevice device in devices)
                {
                    // Only the first device with a matching name is tried for each requested name.
                    // A name that matches no device is skipped without a log entry.
                    if (device.Name.Trim() == videoFilters[i].Trim())
                    {
                        IBaseFilter filter = FilterGraphTools.AddFilterByName(playerGraph, FilterCategory.LegacyAmFilterCategory, device.Name);
                        if (filter == null)
                        {
                            Logger?.Error("Unable to create DirectShow filter.");
                            break;
                        }

                        // Success needs both a zero HRESULT and the new filter actually connected.
                        // The first attempt asks for a video media type.
                        int hr = captureBuilder.RenderStream(null, MediaType.Video, videoOutputFilter, null, filter);
                        bool connected = FilterHelper.IsFilterConnected(filter, false);

                        if (hr == 0 && connected)
                        {
                            videoOutputFilter = filter;
                            break;
                        }

                        // The fallback renders with no media type constraint and applies the same
                        // two checks.
                        int hr2 = captureBuilder.RenderStream(null, null, videoOutputFilter, null, filter);
                        connected = FilterHelper.IsFilterConnected(filter, false);

                        if (hr2 == 0 && connected)
                        {
                            videoOutputFilter = filter;
                            break;
                        }

                        // On failure the filter stays in the graph, but videoOutputFilter is not
                        // moved, so later steps go on from the previous tail. If filters A and B
                        // both succeed, for example, the chain becomes tail, A, B, and the tail is
                        // B.
                        Logger?.Error(Resources.Resources.Unable_to_add_3rd_party_DirectShow_filter);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Firsts the video render.
        /// </summary>
        private void FirstVideoRender()
        {
            try
            {
                bool res = false;
                bool isConnected;
                IBaseFilter sourceFilter = null;
                IBaseFilter catFilter = null;

                // The effects stage is the sample grabber when it is used for video effects, and
                // otherwise the effects filter. Either one may be null, and then the effects stage
                // is skipped.
                if (Video_Sample_Grabber_UseForVideoEffects)
                {
                    if (this.mainVideoSampleGrabber != null)
                    {
                        sourceFilter = mainVideoSampleGrabber.Filter;
                    }
                }
                else
                {
                    if (videoEffectsProFilter != null)
                    {
                        sourceFilter = videoEffectsProFilter.Filter;
                    }
                }

                if (customVideoDecoder != null)
                {
                    catFilter = customVideoDecoder.Filter;
                }

                // The custom decoder is inserted first, trying the Video media type, then Stream,
                // then no type. The last attempt checks only the HRESULT, not the connection.
                if (catFilter != null)
                {
                    var hr = captureBuilder.RenderStream((DsGuid)null, (DsGuid)MediaType.Video, (object)videoOutputFilter, (IBaseFilter)null, catFilter);
                    isConnected = FilterHelper.IsFilterConnected(catFilter, false);

                    if (hr == 0 && isConnected)
                    {
                        res = true;
                    }

                    if (!res)
                    {
                        hr = captureBuilder.RenderStream((DsGuid)null, (DsGuid)MediaType.Stream, (object)videoOutputFilter, (IBaseFilter)null, catFilter);
                        isConnected = FilterHelper.IsFilterConnected(catFilter, false);

                        if (hr == 0 && isConnected)
                        {
                            res = true;
                        }
                    }

                    if (!res)
                    {
                        if (captureBuilder.RenderStream((DsGuid)null, null, (object)videoOutputFilter, (IBaseFilter)null, catFilter) == 0)
                        {
                            res = true;
                        }
                        else
                        {
                            Logger?.Error("Unable to perform first rendering (render to video decoder)");
                        }
                    }

                    // Only a successful connection makes the decoder the new tail, so the effects
                    // stage connects after the decoder.
                    if (res)
                    {
                        videoOutputFilter = catFilter;
                    }
                }

                // With no effects filter, the method ends after the decoder step.
                if (sourceFilter == null)
                {
                    return;
                }

                res = false;

                // Each attempt has its own try, so an exception in one attempt is logged at debug
                // level and the next fallback still runs.
                try
                {
                    var hr = captureBuilder.RenderStream((DsGuid)null, (DsGuid)MediaType.Video, (object)videoOutputFilter, (IBaseFilter)null, sourceFilter);
                    isConnected = FilterHelper.IsFilterConnected(sourceFilter, false);

                    if (hr == 0 && isConnected)
                    {
                        res = true;
                    }
                }
                catch (Exception ex)
                {
                    Logger?.Debug(ex.Message, ex);
                }

                if (!res)
                {
                    try
                    {
                        var hr = captureBuilder.RenderStream((DsGuid)null, (DsGuid)MediaType.Stream, (object)videoOutputFilter, (IBaseFilter)null, sourceFilter);
                        isConnected = FilterHelper.IsFilterConnected(sourceFilter, false);

                        if (hr == 0 && isConnected)
                        {
                            res = true;
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger?.Debug(ex.Message, ex);
                    }
                }

                if (!res)
                {
                    try
                    {
                        if (captureBuilder.RenderStream((DsGuid)null, null, (object)videoOutputFilter, (IBaseFilter)null, sourceFilter) == 0)
                        {
                            res = true;
                        }
                        else
                        {
                            Logger?.Error("Unable to perform first rendering (render to video effects)");
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger?.Debug(ex.Message, ex);
                    }
                }

                // If all three attempts fail, videoOutputFilter is left unchanged and the renderer
                // connects to the previous tail.
                if (res)
                {
                    videoOutputFilter = sourceFilter;
                }
            }
            catch
            {
                // This catch covers failures outside the inner tries, such as the decoder
                // attempts.
                Logger?.Error(Resources.Resources.Unable_to_perform_first_rendering);
            }
        }

        private void ConnectVideoRenderer()
        {
            IPin iPinIn;
            if (mainVideoRenderer == null)
            {
                if (Logger != null)
                {
                    Logger.Error("Unable to connect video renderer.");
                }

                return;
            }

            // The renderer is fed from the current tail unless the resize stage succeeds.
            IBaseFilter sourceFilter = videoOutputFilter;

            // The resize filter takes over as the source only when both Init succeeds and
            // ConnectIn returns 0. Otherwise it is skipped without any log.
            if (preRendererResize != null)
            {
                if (preRendererResize.Init(playerGraph))
                {
                    if (preRendererResize.ConnectIn(playerGraph, videoOutputFilter, true, captureBuilder) == 0)
                    {
                        preRendererResize.Apply();
                        sourceFilter = preRendererResize.Filter;

                        // get original input video width / height
                        iPinIn = null;
                        // The format on the resize filter's output pin gives the frame size passed
                        // to the renderer. Zero or negative values leave the renderer's earlier
                        // size in place.
                        preRendererResize.GetOut(out iPinIn);
                        if (iPinIn != null)
                        {
                            int h, w;
                            PinHelper.GetPinVideoInfo(iPinIn, out w, out h);

                            if (w > 0 && h > 0)
                            {
                                mainVideoRenderer.VideoInWidth = w;
                                mainVideoRenderer.VideoInHeight = h;
                            }

                            Marshal.ReleaseComObject(iPinIn);
                            iPinIn = null;
                        }
                    }
                }
            }

            // The same fallback order as the other render steps is used: Video, then Stream, each
            // needing a zero HRESULT and a connected renderer, then no type.
            int hr1 = mainVideoRenderer.RenderToFilter(captureBuilder, sourceFilter, MediaType.Video);
            var isConnected1 = FilterHelper.IsFilterConnected(mainVideoRenderer.BaseFilter, false);

            if (hr1 == 0 && isConnected1)
            {
                return;
            }
            
            int hr2 = mainVideoRenderer.RenderToFilter(captureBuilder, sourceFilter, MediaType.Stream);
            var isConnected2 = FilterHelper.IsFilterConnected(mainVideoRenderer.BaseFilter, false);

            if (hr2 == 0 && isConnected2)
            {
                return;
            }

            // The last attempt is judged only by its HRESULT, and a nonzero result is only logged,
            // so playback setup goes on regardless.
            int result = mainVideoRenderer.RenderToFilter(captureBuilder, sourceFilter, null);

            if (result != 0)
            {
                if (Logger != null)
                {
                    Logger.Error(Resources.Resources.Unable_to_perform_first_rendering);
                }
            }
        }
    }
}
