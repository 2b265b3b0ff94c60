/*
 * Builds the video display part of the player's DirectShow graph and wires its source into the
 * main renderer and any extra screens. Each render method asks _captureBuilder to connect
 * _sourceOutputFilter to the main renderer, sometimes through a middle filter. It tries the video
 * media type first, then the stream type, then no type, and stops at the first attempt that
 * returns zero and leaves the renderer connected. InitScreenRendering then puts an infinite tee in
 * front of the connected main renderer and feeds every screen in _multiScreens from its own tee
 * output. GetIBaseFilterSource searches the graph for a source filter and caches it in
 * _sourceBaseFilter. All of these methods share the _playerGraph, _captureBuilder and _mainscreen
 * fields.
 */
namespace VisioForge.Controls.MediaPlayer
{
    using DirectShowLib;
    using NLog;
    using System;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using VisioForge.MediaFramework.Classes;
    using VisioForge.Types;
    using VisioForge.MediaFramework;

    public sealed partial class MediaPlayerSlave : IDisposable
    {
        /// <summary>
        /// The main renderer must already be connected, because the tee is spliced in at the
        /// renderer's current upstream pin. The tee's output 1 goes back to the main renderer and
        /// output i + 2 feeds screen i. With two extra screens, for example, the tee outputs 1, 2
        /// and 3 are used.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitScreenRendering()
        {
            if (this._mainscreen == null || this._mainscreen.dsVideoRenderer == null)
            {
                return;
            }

            // A tee left by an earlier call is cleared and disposed before a new one is created
            // and added to _playerGraph.
            if (_screenInfTee != null)
            {
                _screenInfTee.Clear();
                _screenInfTee.Dispose();
                _screenInfTee = null;
            }

            _screenInfTee = new DSInfTee() { Name = "Screen Inf Tee" };
            _screenInfTee.Init(_playerGraph);

            IPin ppTo;
            // Gets input pin 1 of the main renderer; its upstream peer, read next, is where the
            // tee will be inserted.
            DSHelper.GetPin(this._mainscreen.dsVideoRenderer, PinDirection.Input, 1, out ppTo);

            if (ppTo == null)
            {
                ClassLogger.Error(Strings.LogGraphPinNotFound);
            }

            IPin ppFrom = null;
            if (ppTo != null)
            {
                ppTo.ConnectedTo(out ppFrom);
            }

            // Both ends of the existing link are broken so that the old upstream pin can feed the
            // tee instead of the renderer.
            this._playerGraph.Disconnect(ppTo);
            this._playerGraph.Disconnect(ppFrom);
            this._screenInfTee.ConnectIn(this._playerGraph, ppFrom);

            // ppFrom is about to be reused for the tee output, so the reference to the old
            // upstream pin is released first.
            if (ppFrom != null)
            {
                Marshal.ReleaseComObject(ppFrom);
                ppFrom = null;
            }

            // Tee output 1 takes over the main renderer's input.
            this._screenInfTee.GetOutPin(1, out ppFrom);
            this._playerGraph.Connect(ppFrom, ppTo);

            if (ppTo != null)
            {
                Marshal.ReleaseComObject(ppTo);
                ppTo = null;
            }

            if (ppFrom != null)
            {
                Marshal.ReleaseComObject(ppFrom);
                ppFrom = null;
            }

            this._screenInfTee.CheckConnection(this._playerGraph);

            // Each extra screen receives the current deinterlace settings, the input video size
            // and the renderer choice before InitRenderer, so these values have to be set first.
            for (int i = 0; i < this._multiScreens.Count; i++)
            {
                DSScreen screen = this._multiScreens[i];

                screen.DeinterlaceMode = this.Video_Renderer_Deinterlace_Mode;
                screen.DeinterlaceUseDefault = this.Video_Renderer_Deinterlace_UseDefault;
                screen.VideoInWidth = this._videowidth;
                screen.VideoInHeight = this._videoheight;
                screen.Renderer = this.Video_Renderer;
                screen.InitRenderer(this._playerGraph, 0);

                // Releases the pins held from the main renderer splice or from the previous screen
                // before the variables are filled again.
                if (ppTo != null)
                {
                    Marshal.ReleaseComObject(ppTo);
                    ppTo = null;
                }

                if (ppFrom != null)
                {
                    Marshal.ReleaseComObject(ppFrom);
                    ppFrom = null;
                }

                screen.GetInPin(1, out ppTo);

                // The offset is 2 because output 1 already serves the main renderer, so screen 0
                // uses output 2 and screen 1 uses output 3.
                this._screenInfTee.GetOutPin(i + 2, out ppFrom);
                this._playerGraph.Connect(ppFrom, ppTo);

                screen.CheckConnection(this._playerGraph);
            }

            // Releases the pins from the last screen connected in the loop.
            if (ppTo != null)
            {
                Marshal.ReleaseComObject(ppTo);
                ppTo = null;
            }

            if (ppFrom != null)
            {
                Marshal.ReleaseComObject(ppFrom);
                ppFrom = null;
            }
        }

        /// <summary>
        /// Returns at once when there is no graph or when a filter is already cached, so the scan
        /// only runs while _sourceBaseFilter is null. It caches the first filter with the fixed
        /// class ID whose video output pin 0 has no peer.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void GetIBaseFilterSource()
        {
            try
            {
                if (this._playerGraph == null)
                {
                    return;
                }

                if (_sourceBaseFilter != null)
                {
                    return;
                }

                var filterList = new VFFilterList(this._playerGraph);

                int i = 0;
                while (i < filterList.Count)
                {
                    Guid guid;
                    (filterList[i] as IBaseFilter).GetClassID(out guid);

                    // A matching filter whose output is already connected is skipped, and both its
                    // pins are released before the loop moves on.
                    if (guid == new Guid("9B8C4620-2C1A-11d0-8493-00A02438AD48"))
                    {
                        if (DSHelper.GetFilterVideoOutputPin(filterList[i], out IPin pinOut, 0) && pinOut != null)
                        {
                            IPin pinIn;

                            pinOut.ConnectedTo(out pinIn);

                            // An unconnected output marks this filter as the source; its pin is
                            // released and the loop stops at this first match.
                            if (pinIn == null)
                            {
                                Marshal.ReleaseComObject(pinOut);
                                pinOut = null;

                                _sourceBaseFilter = filterList[i];
                                break;
                            }

                            Marshal.ReleaseComObject(pinOut);
                            pinOut = null;

                            Marshal.ReleaseComObject(pinIn);
                            pinIn = null;
                        }
                    }

                    i++;
                }

                filterList = null;
            }
            catch
            {
                // On any exception the error is logged and _sourceBaseFilter stays as it was.
                ClassLogger.Error(Strings.LogGraphFilterGetDevice);
            }
        }

        /// <summary>
        /// Connects the source output directly to the main renderer with no middle filter. If
        /// _mainscreen is null, the resulting exception is caught and only logged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitVideoRendererAuto()
        {
            try
            {
                bool renderStream;
                int num = _captureBuilder.RenderStream(null, MediaType.Video, _sourceOutputFilter, null, _mainscreen.dsVideoRenderer);
                renderStream = DSHelper.IsFilterConnected(_mainscreen.dsVideoRenderer, false);
                // An attempt counts as success only when RenderStream returns zero and the
                // renderer reports a connection; otherwise the next media type is tried.
                if ((num == 0) && renderStream)
                {
                    return;
                }

                num = _captureBuilder.RenderStream(null, MediaType.Stream, _sourceOutputFilter, null, _mainscreen.dsVideoRenderer);
                renderStream = DSHelper.IsFilterConnected(_mainscreen.dsVideoRenderer, false);
                if ((num == 0) && renderStream)
                {
                    return;
                }

                // The last attempt passes no media type, and only its return value is checked.
                num = _captureBuilder.RenderStream(null, null, _sourceOutputFilter, null, _mainscreen.dsVideoRenderer);
                if (num != 0)
                {
                    ClassLogger.Error(Strings.LogGraphRenderAutoFailed);
                }
            }
            catch
            {
                ClassLogger.Error(Strings.LogGraphRenderAutoFailed);
            }
        }

        /// <summary>
        /// Follows the same three-step fallback as InitVideoRendererAuto but routes through a
        /// middle filter. Video_Sample_Grabber_UseForVideoEffects decides whether that filter is
        /// the sample grabber or the effects filter.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitVideoRendererAuto_WithSampleGrabber()
        {
            try
            {
                bool renderStream;

                IBaseFilter dsVideoSource;
                if (this.Video_Sample_Grabber_UseForVideoEffects)
                {
                    dsVideoSource = this._videoSampleGrabber.Filter;
                }
                else
                {
                    dsVideoSource = this._videoEffectsPro.Filter;
                }

                int num = this._captureBuilder.RenderStream(null, MediaType.Video, this._sourceOutputFilter, dsVideoSource, this._mainscreen.dsVideoRenderer);
                renderStream = DSHelper.IsFilterConnected(_mainscreen.dsVideoRenderer, false);
                if ((num == 0) && renderStream)
                {
                    return;
                }

                num = _captureBuilder.RenderStream(null, MediaType.Stream, _sourceOutputFilter, dsVideoSource, _mainscreen.dsVideoRenderer);
                renderStream = DSHelper.IsFilterConnected(_mainscreen.dsVideoRenderer, false);
                if ((num == 0) && renderStream)
                {
                    return;
                }

                num = _captureBuilder.RenderStream(null, null, _sourceOutputFilter, dsVideoSource, _mainscreen.dsVideoRenderer);
                if (num != 0)
                {
                    ClassLogger.Error(Strings.LogGraphRenderAutoFailed);
                }
            }
            catch
            {
                ClassLogger.Error(Strings.LogGraphRenderAutoFailed);
            }
        }

        /// <summary>
        /// Routes the source through _catFilter into the main renderer. If no main screen exists it
        /// is created first, and if it is still null the method logs an error and stops before any
        /// wiring.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitVideoRendererClassic()
        {
            try
            {
                if (this._mainscreen == null)
                {
                    this.InitVideoRenderer();
                }

                if (this._mainscreen == null)
                {
                    ClassLogger.Error(Strings.LogGraphRenderAutoFailed);
                    return;
                }

                IBaseFilter filter = this._catFilter.Filter;

                int num = _captureBuilder.RenderStream(null, MediaType.Video, _sourceOutputFilter, filter, _mainscreen.dsVideoRenderer);

                bool renderStream = DSHelper.IsFilterConnected(_mainscreen.dsVideoRenderer, false);
                if ((num == 0) && renderStream)
                {
                    return;
                }

                num = _captureBuilder.RenderStream(null, MediaType.Stream, _sourceOutputFilter, filter, _mainscreen.dsVideoRenderer);
                renderStream = DSHelper.IsFilterConnected(_mainscreen.dsVideoRenderer, false);
                if ((num == 0) && renderStream)
                {
                    return;
                }

                num = _captureBuilder.RenderStream(null, null, _sourceOutputFilter, filter, _mainscreen.dsVideoRenderer);
                if (num != 0)
                {
                    ClassLogger.Error(Strings.LogGraphRenderAutoFailed);
                }
            }
            catch
            {
                ClassLogger.Error(Strings.LogGraphRenderAutoFailed);
            }
        }

        /// <summary>
        /// Wiring takes two stages: source through _catFilter into the chosen filter, then that
        /// filter into the renderer.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitVideoRendererClassic_WithSampleGrabber()
        {
            try
            {
                // connected records whether the first stage succeeded, and the second stage runs
                // only when it is true.
                bool connected = false;

                IBaseFilter baseFilter = null;
                if (this.Video_Sample_Grabber_UseForVideoEffects)
                {
                    baseFilter = this._videoSampleGrabber.Filter;
                }
                else
                {
                    baseFilter = this._videoEffectsPro.Filter;
                }

                // For the first stage, success is judged by _catFilter being connected, since the
                // chosen filter is the end point here.
                int num = this._captureBuilder.RenderStream(null, MediaType.Video, this._sourceOutputFilter, this._catFilter.Filter, baseFilter);
                bool flag = DSHelper.IsFilterConnected(this._catFilter.Filter, false);
                if ((num == 0) && flag)
                {
                    connected = true;
                }

                if (!connected)
                {
                    num = this._captureBuilder.RenderStream(null, MediaType.Stream, this._sourceOutputFilter, this._catFilter.Filter, baseFilter);
                    flag = DSHelper.IsFilterConnected(this._catFilter.Filter, false);
                    if ((num == 0) && flag)
                    {
                        connected = true;
                    }
                }

                // In the untyped attempt a zero return alone counts as success, without checking
                // the connection.
                if (!connected)
                {
                    num = this._captureBuilder.RenderStream(null, null, this._sourceOutputFilter, this._catFilter.Filter, baseFilter);
                    if (num == 0)
                    {
                        connected = true;
                    }
                    else
                    {
                        ClassLogger.Error(Strings.LogGraphRenderAutoFailed);
                    }
                }

                // The main screen is created only after the first stage. If it is still null the
                // method returns without logging.
                if (this._mainscreen == null)
                {
                    this.InitVideoRenderer();
                }

                if (this._mainscreen == null)
                {
                    return;
                }

                // When the first stage failed, the renderer is left unwired; the failure was
                // already logged above.
                if (!connected)
                {
                    return;
                }

                // Second stage: the chosen filter's output goes to the renderer, and the same rule
                // applies as before, where a typed attempt needs both a zero return and a
                // connected renderer.
                num = this._captureBuilder.RenderStream(null, MediaType.Video, baseFilter, null, this._mainscreen.dsVideoRenderer);
                flag = DSHelper.IsFilterConnected(this._mainscreen.dsVideoRenderer, false);
                if ((num == 0) && flag)
                {
                    return;
                }

                num = this._captureBuilder.RenderStream(null, MediaType.Stream, baseFilter, null, this._mainscreen.dsVideoRenderer);
                flag = DSHelper.IsFilterConnected(this._mainscreen.dsVideoRenderer, false);
                if ((num == 0) && flag)
                {
                    return;
                }

                // If this final untyped attempt fails, the graph is left with only the first stage
                // wired and the error is logged.
                num = this._captureBuilder.RenderStream(null, null, baseFilter, null, this._mainscreen.dsVideoRenderer);
                if (num != 0)
                {
                    ClassLogger.Error(Strings.LogGraphRenderAutoFailed);
                }
            }
            catch
            {
                ClassLogger.Error(Strings.LogGraphRenderAutoFailed);
            }
        }
    }
}
