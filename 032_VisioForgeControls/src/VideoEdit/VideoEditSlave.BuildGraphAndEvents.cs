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
            if (!Afxh57ORCk2mm46rjt.lb5JcSkILaLw4eC37E.D9MTB6cc7v(1336))
            {
                return;
            }

            // An exception in any step ends the handler silently and skips the steps after it.
            try
            {
                this.Wet9wD404v = 0;

                // stop if needed
                try
                {
                    FilterState pfs;
                    this.ymt9U2k5iy.GetState(0, out pfs);

                    // Zero timeout reads the current state without waiting; the graph is stopped
                    // only when running or paused, and any failure here is swallowed so the
                    // cleanup below still runs.
                    if ((pfs == FilterState.Running) || (pfs == FilterState.Paused))
                    {
                        StopMediaControl(this.ymt9U2k5iy);
                    }
                }
                catch
                {
                }

                // cleanup
                ClearTransitionList(this.KgrqGj3t51);

                Destroy_Graph();

                if (this.cAA9sQtEny != null)
                {
                    ReleaseComObject(this.cAA9sQtEny);
                    // Clearing the field after release keeps a later stop from releasing the same
                    // render engine again.
                    this.cAA9sQtEny = null;
                }

                // Status is set before listeners are notified, so handlers already see Stopped.
                this.Status = VFVideoEditStatus.Stopped;

                if (this.cJsJkSb4Pp != null)
                {
                    this.cJsJkSb4Pp.Invalidate();
                }

                // This event is raised only for the Overlay renderer.
                if ((this.Video_Renderer == VFVideoRendererInternal.Overlay) && (this.WN5JArxGM9 != null))
                {
                    this.WN5JArxGM9(this, new EventArgs());
                }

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
                // A missing screen or screen target drops the message without error.
                if (this.dsMainScreen == null)
                {
                    return;
                }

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
            this.cAA9sQtEny = (IRenderEngine)new RenderEngine();

            if (!this.Dynamic_Reconnection)
            {
                hr = this.cAA9sQtEny.SetDynamicReconnectLevel(ConnectFDynamic.None);
                // Any result other than zero, including S_FALSE, counts as failure here and below;
                // failures are only logged and the build never stops early.
                if (hr != 0)
                {
                    Cwrq9A2HZC.Info(GetStaticValue1());
                }
            }
            else
            {
                hr = this.cAA9sQtEny.SetDynamicReconnectLevel(ConnectFDynamic.Sources);
                if (hr != 0)
                {
                    Cwrq9A2HZC.Error(AkmVLeWZ90mUFU5EBH.NxgUrREAIjIbi6kkmH.GrhRniNxhA());
                }
            }

            // The custom resizer is applied only for a non-empty CLSID and only through
            // IRenderEngine2; without that interface the failure is logged and the build goes on
            // with the engine's default.
            if (this.Video_Custom_Resizer_CLSID != Guid.Empty)
            {
                if (this.Debug_Mode)
                {
                    Cwrq9A2HZC.Info(
                        AkmVLeWZ90mUFU5EBH.NxgUrREAIjIbi6kkmH.a4DxhEo9lZ() + this.Video_Custom_Resizer_CLSID);
                }

                var renderEngine2 = this.cAA9sQtEny as IRenderEngine2;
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

            hr = ScrapRenderEngine(this.cAA9sQtEny);
            if (hr != 0)
            {
                Cwrq9A2HZC.Info(GetStaticValue3());
            }

            hr = this.cAA9sQtEny.SetTimelineObject(this.O5e99hda7r);
            if (hr != 0)
            {
                Cwrq9A2HZC.Error(GetStaticValue4());
            }

            ConnectRenderEngineFrontEnd(this.cAA9sQtEny);
            this.eyy9XbPC53 = (ICaptureGraphBuilder2)new CaptureGraphBuilder2();
            hr = this.cAA9sQtEny.GetFilterGraph(out this.U2Q91KG35v);
            if (hr != 0)
            {
                Cwrq9A2HZC.Info(GetStaticValue5());
            }

            this.eAG9fUyaVX = this.U2Q91KG35v as IFilterGraph2;
            if (this.eAG9fUyaVX == null)
            {
                Cwrq9A2HZC.Error(GetStaticValue6());
            }

            // The capture builder is attached to the filter graph the render engine just produced,
            // so this has to follow GetFilterGraph.
            hr = this.eyy9XbPC53.SetFiltergraph(this.U2Q91KG35v);
            if (hr != 0)
            {
                Cwrq9A2HZC.Error(GetStaticValue7());
            }

            // set up the graph callback
            AssignGraphCallbacksToGraph(this.mr99A4wKAO, this.eAG9fUyaVX);
        }
    }
}
