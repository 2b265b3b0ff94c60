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
                        imW9TUhJdDnAww1XXxJ(this.ymt9U2k5iy);
                    }
                }
                catch
                {
                }

                // cleanup
                XW5Nbyh3G3JJHy5RVMO(this.KgrqGj3t51);

                P0xlATO3aK();

                if (this.cAA9sQtEny != null)
                {
                    xrv1JPrHl4XG4vj9lWV(this.cAA9sQtEny);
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

                fG5lbP6Fhh(new EventArgs());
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

                if (sxAKGShMWsLcVOsXUww(this.dsMainScreen) == null)
                {
                    return;
                }

                vuPh1AheU7eeC13et9t(sxAKGShMWsLcVOsXUww(this.dsMainScreen), e.Message.HWnd, e.Message.Msg, e.Message.WParam, e.Message.LParam);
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
                    Cwrq9A2HZC.Info(cAbBwahICkw7eZv5wDr());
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
                    hr = Qht3Kgh00dWMCIGVNfr(renderEngine2, this.Video_Custom_Resizer_CLSID);
                    if (hr != 0)
                    {
                        Cwrq9A2HZC.Info(ksht4ahlRkP6dSJfq9d());
                    }
                }
            }

            hr = z8BvGghamLrNv68SHPv(this.cAA9sQtEny);
            if (hr != 0)
            {
                Cwrq9A2HZC.Info(Wq2gqjhgP9FPon70IBs());
            }

            hr = this.cAA9sQtEny.SetTimelineObject(this.O5e99hda7r);
            if (hr != 0)
            {
                Cwrq9A2HZC.Error(OFfyHIhB6Oam1jonP9S());
            }

            VMeg6Khmxa70Gc7GoMk(this.cAA9sQtEny);
            this.eyy9XbPC53 = (ICaptureGraphBuilder2)new CaptureGraphBuilder2();
            hr = this.cAA9sQtEny.GetFilterGraph(out this.U2Q91KG35v);
            if (hr != 0)
            {
                Cwrq9A2HZC.Info(xyUGjChK2lG26BcfOiK());
            }

            this.eAG9fUyaVX = this.U2Q91KG35v as IFilterGraph2;
            if (this.eAG9fUyaVX == null)
            {
                Cwrq9A2HZC.Error(MnY4eMhEj0i0tjKDCt6());
            }

            // The capture builder is attached to the filter graph the render engine just produced,
            // so this has to follow GetFilterGraph.
            hr = this.eyy9XbPC53.SetFiltergraph(this.U2Q91KG35v);
            if (hr != 0)
            {
                Cwrq9A2HZC.Error(dw4SgGQDQlxKBR1Dx23());
            }

            // set up the graph callback
            gA30e3QFabmPeYhiU8w(this.mr99A4wKAO, this.eAG9fUyaVX);
        }
    }
}
