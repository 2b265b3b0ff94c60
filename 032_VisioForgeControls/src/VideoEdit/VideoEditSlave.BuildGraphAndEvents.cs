/*
 * Wraps a DirectShow Editing Services render engine around the timeline in desTimeline and tears
 * that graph down again when playback stops. BuildGraph creates the render engine, sets its
 * reconnection and resizer options, binds the timeline, and hands the engine's filter graph to a
 * capture graph builder and to the graph callbacks. OnGraphStop undoes this: it stops the media
 * control if needed, clears transitions, destroys the graph, releases the engine, sets Status to
 * Stopped and raises the stop notifications. OnScreenMessage passes window messages to the video
 * window, and LogError sends error-event messages to Cwrq9A2HZC.Error.
 */
namespace VisioForge.Controls.VideoEdit
{
    using System;
    using System.Runtime.CompilerServices;

    using DirectShowLib;
    using DirectShowLib.DES;

    using VisioForge.MediaFramework;
    using VisioForge.Types;

    /// <summary>
    /// Video Edit SDK .Net component for video editing
    /// </summary>
    public sealed partial class VideoEditSlave : IDisposable
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void LogError(object sender, ErrorsEventArgs e)
        {
            Cwrq9A2HZC.Error(e.Message);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnGraphStop(object sender, EventArgs e)
        {
            // Returns with no teardown at all when this check fails.
            if (!Afxh57ORCk2mm46rjt.lb5JcSkILaLw4eC37E.D9MTB6cc7v(1336))
            {
                return;
            }

            try
            {
                this.timelineDuration = 0;

                // stop if needed
                try
                {
                    FilterState pfs;
                    // A zero timeout asks for the state without waiting. Only a Running or Paused
                    // graph is stopped, and the empty catch keeps a failed query or stop from
                    // skipping the cleanup below.
                    this.graphMediaControl.GetState(0, out pfs);

                    if ((pfs == FilterState.Running) || (pfs == FilterState.Paused))
                    {
                        StopMediaControl(this.graphMediaControl);
                    }
                }
                catch
                {
                }

                // cleanup
                ClearTransitionList(this.transitionList);

                // The graph is destroyed before the render engine that supplied it is released.
                // Setting the field to null makes a second stop skip the release.
                Destroy_Graph();

                if (this.desRenderEngine != null)
                {
                    ReleaseComObject(this.desRenderEngine);
                    this.desRenderEngine = null;
                }

                // Status changes before any handler runs, so handlers already see Stopped.
                this.Status = VFVideoEditStatus.Stopped;

                if (this.screenHostControl != null)
                {
                    this.screenHostControl.Invalidate();
                }

                // The WPF close handlers are raised only for the Overlay renderer.
                if ((this.Video_Renderer == VFVideoRendererInternal.Overlay) && (this.wpfCloseHandlers != null))
                {
                    this.wpfCloseHandlers(this, new EventArgs());
                }

                // The general event fires last, after all cleanup has finished.
                FireEvent(new EventArgs());
            }
            catch
            {
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnScreenMessage(object sender, MessageEventArgs e)
        {
            try
            {
                if (this.dsMainScreen == null)
                {
                    return;
                }

                // Returns when the screen has no video window to take the message.
                if (GetScreenVideoWindow(this.dsMainScreen) == null)
                {
                    return;
                }

                NotifyVideoWindowOwnerMessage(GetScreenVideoWindow(this.dsMainScreen), e.Message.HWnd, e.Message.Msg, e.Message.WParam, e.Message.LParam);
            }
            catch
            {
            }
        }

        /// <summary>
        /// The build graph.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void BuildGraph()
        {
            if (!Afxh57ORCk2mm46rjt.lb5JcSkILaLw4eC37E.D9MTB6cc7v(1340))
            {
                return;
            }

            int hr;
            // Each build creates a new render engine, which OnGraphStop releases.
            this.desRenderEngine = (IRenderEngine)new RenderEngine();

            // With Dynamic_Reconnection off, reconnection is set to None; otherwise only sources
            // reconnect. A failure is logged and the build continues.
            if (!this.Dynamic_Reconnection)
            {
                hr = this.desRenderEngine.SetDynamicReconnectLevel(ConnectFDynamic.None);
                if (hr != 0)
                {
                    Cwrq9A2HZC.Info(GetStaticValue1());
                }
            }
            else
            {
                hr = this.desRenderEngine.SetDynamicReconnectLevel(ConnectFDynamic.Sources);
                if (hr != 0)
                {
                    Cwrq9A2HZC.Error(AkmVLeWZ90mUFU5EBH.NxgUrREAIjIbi6kkmH.GrhRniNxhA());
                }
            }

            // Guid.Empty keeps the default resizer. A custom CLSID is applied only when the engine
            // supports IRenderEngine2; otherwise this is logged and skipped.
            if (this.Video_Custom_Resizer_CLSID != Guid.Empty)
            {
                if (this.Debug_Mode)
                {
                    Cwrq9A2HZC.Info(
                        AkmVLeWZ90mUFU5EBH.NxgUrREAIjIbi6kkmH.a4DxhEo9lZ() + this.Video_Custom_Resizer_CLSID);
                }

                var renderEngine2 = this.desRenderEngine as IRenderEngine2;
                if (renderEngine2 == null)
                {
                    Cwrq9A2HZC.Info(AkmVLeWZ90mUFU5EBH.NxgUrREAIjIbi6kkmH.z7Ir7asnTR());
                }
                else
                {
                    hr = SetRenderEngineResizerGuid(renderEngine2, this.Video_Custom_Resizer_CLSID);
                    if (hr != 0)
                    {
                        Cwrq9A2HZC.Info(GetStaticValue2());
                    }
                }
            }

            // Runs before SetTimelineObject, so the timeline is bound to a scrapped engine.
            hr = ScrapRenderEngine(this.desRenderEngine);
            if (hr != 0)
            {
                Cwrq9A2HZC.Info(GetStaticValue3());
            }

            // Relies on desTimeline already holding the timeline to render.
            hr = this.desRenderEngine.SetTimelineObject(this.desTimeline);
            if (hr != 0)
            {
                Cwrq9A2HZC.Error(GetStaticValue4());
            }

            ConnectRenderEngineFrontEnd(this.desRenderEngine);
            this.captureGraphBuilder2 = (ICaptureGraphBuilder2)new CaptureGraphBuilder2();
            // The engine builds the filter graph, and its builder is stored for the cast and the
            // capture graph builder below.
            hr = this.desRenderEngine.GetFilterGraph(out this.engineGraphBuilder);
            if (hr != 0)
            {
                Cwrq9A2HZC.Info(GetStaticValue5());
            }

            this.engineFilterGraph = this.engineGraphBuilder as IFilterGraph2;
            if (this.engineFilterGraph == null)
            {
                Cwrq9A2HZC.Error(GetStaticValue6());
            }

            // Points the capture graph builder at the engine's own graph, so later building
            // through it works on that graph.
            hr = this.captureGraphBuilder2.SetFiltergraph(this.engineGraphBuilder);
            if (hr != 0)
            {
                Cwrq9A2HZC.Error(GetStaticValue7());
            }

            // set up the graph callback
            AssignGraphCallbacksToGraph(this.filterGraphCallbacks, this.engineFilterGraph);
        }
    }
}
