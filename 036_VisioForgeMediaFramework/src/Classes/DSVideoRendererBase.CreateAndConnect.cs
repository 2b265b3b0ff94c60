namespace VisioForge.MediaFramework.Classes
{
    using System;
    using System.Drawing;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;

    using DirectShowLib;

    using Serilog;

    using VisioForge.Types;

    /// <summary>
    /// What the capture core (032) calls on a video renderer: the one made for a renderer choice, its
    /// pins, whether it is in a graph, and its release.
    /// </summary>
    public abstract partial class DSVideoRendererBase : IDisposable
    {
        /// <summary>
        /// Keeps the video at the forced position instead of fitting it to the window.
        /// </summary>
        public bool ForceRect { get; set; }

        /// <summary>
        /// Gets a value indicating whether the renderer filter is in a graph.
        /// </summary>
        public bool Initiated => this._videoRenderer != null;

        /// <summary>
        /// The renderer for a renderer choice, drawing into <paramref name="hostControl"/>: VMR-9 for
        /// the DirectShow renderers, EVR, Direct2D, or none (a null renderer).
        /// </summary>
        public static DSVideoRendererBase CreateRenderer(ILogger logger, VFVideoRendererInternal renderer, Control hostControl)
        {
            switch (renderer)
            {
                case VFVideoRendererInternal.EVR:
                case VFVideoRendererInternal.EnhancedVideo:
                    return new DSVideoRendererEVR(logger);
                case VFVideoRendererInternal.Direct2D:
                    return new DSVideoRendererDirect2D(logger);
                case VFVideoRendererInternal.None:
                case VFVideoRendererInternal.WPFInternalUsage:
                case VFVideoRendererInternal.Custom:
                    return new DSVideoRendererNone(logger);
                default:
                    return new DSVideoRendererVMR9(logger, hostControl);
            }
        }

        public IPin GetFreePin()
        {
            return VisioForge.Shared.Helpers.FilterHelper.GetFreePin(this._videoRenderer, PinDirection.Input);
        }

        /// <summary>
        /// Input pin <paramref name="index"/> of the renderer (1 is the first).
        /// </summary>
        public bool GetInPin(int index, out IPin inputPin)
        {
            return VisioForge.Shared.Helpers.FilterHelper.GetPin(this._videoRenderer, PinDirection.Input, index, out inputPin);
        }

        /// <summary>
        /// Connects <paramref name="outputPin"/> to the renderer's first free input. Returns 0 or the
        /// failing HRESULT.
        /// </summary>
        public int ConnectIn(IFilterGraph2 filterGraph, IPin outputPin)
        {
            if (filterGraph == null || outputPin == null || this._videoRenderer == null)
            {
                return -1;
            }

            var inputPin = this.GetFreePin();
            if (inputPin == null)
            {
                return unchecked((int)0x80004005);
            }

            int hr = filterGraph.Connect(outputPin, inputPin);
            Marshal.ReleaseComObject(inputPin);
            return hr;
        }

        /// <summary>
        /// Draws <paramref name="bitmap"/> over the video; renderers that draw no overlay return
        /// E_NOTIMPL.
        /// </summary>
        public virtual int OSDUpdate(Bitmap bitmap)
        {
            return unchecked((int)0x80004001);
        }

        public virtual int OSDClear()
        {
            return unchecked((int)0x80004001);
        }

        public void Dispose()
        {
            this.Clear();
            GC.SuppressFinalize(this);
        }
    }
}
