/*
 * Plays video through the MadVR DirectShow renderer, hosted as a child window inside the window
 * given by ScreenHandle. Init adds the renderer and a colour space converter to the filter graph,
 * then attaches the renderer's IVideoWindow to the host window. Update then applies zoom cropping
 * to the source and places the window by letterbox, aspect override or stretch. ClearVideoWindow
 * and Clear detach and release that window, so Init must run before Update does anything.
 */
namespace VisioForge.MediaFramework.Classes
{
    #region Usings

    using System;
    using System.Runtime.InteropServices;

    using VisioForge.Shared;
    using VisioForge.MediaFramework.Classes;
    using DirectShowLib;
    using VisioForge.Shared.Helpers;
    using VisioForge.Shared.MFP;
    using Serilog;
    using VisioForge.Types;

    #endregion

    /// <summary>
    /// The ds video renderer mad vr.
    /// </summary>
    public class DSVideoRendererMadVR : DSVideoRendererBase, IDSVideoWindow
    {
        /// <summary>
        /// The ds video window.
        /// </summary>
        public IVideoWindow dsVideoWindow;

        /// <summary>
        /// Initializes a new instance of the <see cref="DSVideoRendererMadVR"/> class.
        /// </summary>
        /// <param name="logger">The logger.</param>
        public DSVideoRendererMadVR(ILogger logger)
            : base(logger)
        {
        }

        /// <inheritdoc />
        public override void Init(IFilterGraph2 filterGraph, int pipCount)
        {
            // The OSD is set up on the same graph before the renderer filter is added, and only
            // when UseOSD is set.
            if (this.UseOSD)
            {
                this.OSDInit(filterGraph);
            }

            try
            {
                var msdelayVar = new Guid("E1A8B82A-32CE-4B0D-BE0D-AA68C772E423"); // MadVR Renderer
                // The filter is added under the name "MadVR" and stored in _videoRenderer, which
                // later casts rely on.
                this._videoRenderer = FilterGraphTools.AddFilterFromClsid(filterGraph, new DSFilterInitInfo(msdelayVar, "MadVR"), null);

                var colorSpaceConverter = new Guid("1643E180-90F5-11CE-97D5-00AA0055595A");
                // A second filter is added under the name "Video Renderer ColorSpaceConverter" and
                // kept in _colorSpaceConverter; this method does not connect it to anything.
                this._colorSpaceConverter = FilterGraphTools.AddFilterFromClsid(filterGraph, new DSFilterInitInfo(colorSpaceConverter, "Video Renderer ColorSpaceConverter"), null);

                // If the filter does not expose IVideoWindow this is null, which leaves Update and
                // ClearVideoWindow as no-ops.
                this.dsVideoWindow = this._videoRenderer as IVideoWindow;

                if (this.dsVideoWindow != null)
                {
                    // The message drain forwards the renderer window's mouse and keyboard messages
                    // to the host window, and the owner call makes the host the renderer's parent.
                    this.dsVideoWindow.put_MessageDrain(this.ScreenHandle);
                    this.dsVideoWindow.put_Owner(this.ScreenHandle);

                    // The renderer is made a clipped child so it draws inside the host and does
                    // not paint over sibling controls.
                    this.dsVideoWindow.put_WindowStyle(WindowStyle.Child | WindowStyle.ClipSiblings);
                    this.dsVideoWindow.put_BackgroundPalette(OABool.True);
                    this.dsVideoWindow.put_BorderColor(ImageHelper.MakeCOLORREF(this.BackgroundColor));
                    this.dsVideoWindow.put_Caption(string.Empty);
                    // The host's client rectangle sets the initial size, so the video first fills
                    // the whole client area starting at 0,0.
                    _ = GetClientRect((IntPtr)this.ScreenHandle, out var videoRect);
                    this.dsVideoWindow.SetWindowPosition(0, 0, videoRect.Right, videoRect.Bottom);
                    this.dsVideoWindow.SetWindowForeground(OABool.True);

                    this.dsVideoWindow.put_Visible(OABool.True);
                }
                else
                {
                    this.Logger?.Error("Unable to receive IVideoWindow Interface.");
                }
            }
            catch (Exception e)
            {
                // Failures are logged and not rethrown, so the caller goes on with a renderer that
                // may be partly set up.
                this.Logger?.Error(e.Message, e);
            }
        }

        /// <inheritdoc />
        public override void Update(IFilterGraph2 filterGraph)
        {
            try
            {
                // Nothing happens until Init has obtained a window and a graph is supplied.
                if (this.dsVideoWindow != null && filterGraph != null)
                {
                    this.dsVideoWindow.put_BorderColor(ImageHelper.MakeCOLORREF(this.BackgroundColor));

                    // Zoom is applied only once the input video size is known. A ZoomRatio of zero
                    // still passes this check.
                    if (this.ZoomRatio >= 0 && this.VideoInWidth > 0 && this.VideoInHeight > 0)
                    {
                        if (this._videoRenderer is IBasicVideo mpcbasicVideo2)
                        {
                            try
                            {
                                // The source rectangle is reset first so the new crop replaces the
                                // previous one instead of building on it.
                                mpcbasicVideo2.SetDefaultSourcePosition();
                                // The zoom rectangle is turned into a source width, height, left
                                // and top in input pixels.
                                var pos = Helpers.DSHelper.GetZoomPos(this.VideoInWidth, this.VideoInHeight, this.ZoomShiftX, this.ZoomShiftY, this.ZoomRatio);
                                mpcbasicVideo2.put_SourceWidth(pos.Right - pos.Left);
                                mpcbasicVideo2.put_SourceHeight(pos.Bottom - pos.Top);
                                mpcbasicVideo2.put_SourceLeft(pos.Left);
                                mpcbasicVideo2.put_SourceTop(pos.Top);
                            }
                            catch
                            {
                            }
                        }
                    }

                    if (filterGraph is IBasicVideo basicVideo)
                    {
                        int width;
                        int height;
                        int x;
                        int y;
                        if (this.Width > 0 && this.Height > 0 && this.VideoInWidth > 0 && this.VideoInHeight > 0)
                        {
                            // With the override on, the given X:Y ratio replaces the video's own
                            // ratio when the letterbox rectangle is computed.
                            if (this.Aspect_Ratio_Override)
                            {
                                var pos = GetLetterboxRect(this.Width, this.Height, this.Aspect_Ratio_X, this.Aspect_Ratio_Y);
                                x = pos.Left;
                                y = pos.Top;
                                width = pos.Right - pos.Left;
                                height = pos.Bottom - pos.Top;
                            }
                            else
                            {
                                // If the video is wider than the area, its width is fitted and the
                                // height is scaled; otherwise the height is fitted. Example:
                                // 1920x1080 input in an 800x600 area gives 800x450.
                                if ((double)this.VideoInWidth / this.VideoInHeight > (double)this.Width / this.Height)
                                {
                                    width = this.Width;
                                    height = (int)Math.Round((double)this.VideoInHeight / this.VideoInWidth * this.Width);
                                }
                                else
                                {
                                    width = (int)Math.Round((double)this.VideoInWidth / this.VideoInHeight * this.Height);
                                    height = this.Height;
                                }

                                // The fitted rectangle is centred. In the example above x =
                                // round(400 - 400) = 0 and y = round(300 - 225) = 75.
                                x = (int)Math.Round((double)this.Width / 2 - (double)width / 2);
                                y = (int)Math.Round((double)this.Height / 2 - (double)height / 2);
                            }
                        }
                        else
                        {
                            // If any dimension is unknown, the full area at the origin is used
                            // instead.
                            x = 0;
                            y = 0;
                            width = this.Width;
                            height = this.Height;
                        }

                        // Outside Stretch mode the renderer window itself is sized to the
                        // letterboxed rectangle; Stretch fills the whole Width x Height.
                        if (this.Stretch != VFVideoRendererStretchMode.Stretch)
                        {
                            this.dsVideoWindow.SetWindowPosition(x, y, width, height);
                        }
                        else
                        {
                            this.dsVideoWindow.SetWindowPosition(0, 0, this.Width, this.Height);
                        }

                        // The destination is reset to the full renderer window, so the video fills
                        // whatever window rectangle was just set.
                        basicVideo.SetDefaultDestinationPosition();

                        // The cursor stays visible over the video, the window is brought forward,
                        // and full-screen mode is turned off on every update.
                        this.dsVideoWindow.HideCursor(OABool.False);
                        this.dsVideoWindow.SetWindowForeground(OABool.True);
                        this.dsVideoWindow.put_FullScreenMode(0);
                    }
                }
            }
            catch (Exception ex)
            {
                this.Logger?.Error(ex.Message, ex);
            }
        }

        /// <inheritdoc />
        public void ClearVideoWindow()
        {
            try
            {
                if (this.dsVideoWindow != null)
                {
                    if (this.dsVideoWindow != null)
                    {
                        // The window is hidden and its owner cleared so it no longer draws into
                        // the host window.
                        this.dsVideoWindow.put_Visible(OABool.False);
                        this.dsVideoWindow.put_Owner(IntPtr.Zero);
                    }

                    // Clearing the drain stops messages from being forwarded to the host after
                    // detaching.
                    this.dsVideoWindow.put_MessageDrain(IntPtr.Zero);
                }
            }
            catch (Exception ex)
            {
                this.Logger?.Error(ex.Message, ex);
            }
        }

        /// <inheritdoc />
        public override void Clear()
        {
            // The window is detached while the reference is still held; the reference is dropped
            // only afterwards, and base cleanup runs last.
            this.ClearVideoWindow();
            this.dsVideoWindow = null;

            base.Clear();
        }

        /// <summary>
        /// Gets the client rect.
        /// </summary>
        /// <param name="hWnd">
        /// The h wnd.
        /// </param>
        /// <param name="lpRect">
        /// The lp rect.
        /// </param>
        /// <returns>
        /// The <see cref="bool"/>.
        /// </returns>
        [DllImport("user32.dll")]
        private static extern bool GetClientRect(IntPtr hWnd, out VFRect lpRect);
    }
}
