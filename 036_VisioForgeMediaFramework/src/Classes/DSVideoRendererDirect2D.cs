/*
 * Adds a Direct2D renderer filter to a DirectShow graph and applies display settings to it. Init
 * optionally sets up OSD, adds the filter by class ID into _videoRenderer and binds it to
 * ScreenHandle. Update then pushes the inherited stretch, rotation, flip, background and zoom
 * settings through ID2DVideoRenderer.
 */
using System;

using DirectShowLib;
using VisioForge.Shared.Interfaces;
using VisioForge.Shared.MFP;
using VisioForge.MediaFramework.Classes;
using VisioForge.Types;
using Serilog;

namespace VisioForge.MediaFramework.Classes
{
    /// <summary>
    /// DirectShow Direct2D video renderer
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class DSVideoRendererDirect2D : DSVideoRendererBase
    {
        /// <summary>
        /// Creates new instance of the <see cref="DSVideoRendererDirect2D"/> class.
        /// </summary>
        /// <param name="logger">Logger</param>
        public DSVideoRendererDirect2D(ILogger logger)
            : base(logger)
        {
        }

        /// <inheritdoc/>
        public override void Update(IFilterGraph2 filterGraph)
        {
            try
            {
                // Returns without effect if Init has not stored a filter or the filter lacks
                // ID2DVideoRenderer.
                if (!(_videoRenderer is ID2DVideoRenderer d2dRenderer))
                    return;

                // Every stretch mode other than Stretch maps to Fit.
                if (Stretch == VFVideoRendererStretchMode.Stretch)
                    d2dRenderer.SetDisplayMode(D2DRendererDisplayMode.Stretch);
                else
                    d2dRenderer.SetDisplayMode(D2DRendererDisplayMode.Fit);

                d2dRenderer.SetRotation(RotationAngle);

                d2dRenderer.SetFlip(FlipHorizontal, FlipVertical);

                // The renderer takes the background as a Win32 COLORREF integer, not a color
                // object.
                d2dRenderer.SetBackgroundColor(ImageHelper.MakeCOLORREF(BackgroundColor));

                d2dRenderer.SetZoom(ZoomRatio, ZoomShiftX, ZoomShiftY);
            }
            catch (Exception ex)
            {
                // The exception is logged, not rethrown, and the setters after the failing one are
                // skipped.
                Logger.Error(ex, ex.Message);
            }
        }
        
        /// <inheritdoc/>
        public override void Init(IFilterGraph2 filterGraph, int pipCount)
        {           
            // OSD setup runs before the renderer filter is added.
            if (UseOSD)
            {
                OSDInit(filterGraph);
            }

            // add video renderer
            _videoRenderer = FilterGraphTools.AddFilterFromClsid((IGraphBuilder)filterGraph, new DSFilterInitInfo(new Guid("1EEDB941-0836-4DC5-9CB9-A2C155AC318E"), "Direct2D Video Renderer"));

            if ((filterGraph != null) && (_videoRenderer != null))
            {
                if (_videoRenderer is ID2DVideoRenderer d2dRenderer)
                {
                    // init video renderer
                    d2dRenderer.SetVideoWindow(ScreenHandle);
                }
            }
        }
    }
}
