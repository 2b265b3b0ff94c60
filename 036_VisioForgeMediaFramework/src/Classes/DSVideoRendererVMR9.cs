/*
 * Wraps a DirectShow VMR-9 filter used in windowless mode. Init adds the renderer and a color
 * space converter to a filter graph, sets windowless rendering with one stream plus one per PiP
 * stream, attaches the clipping window and caches the windowless-control and mixer-bitmap
 * interfaces through GetVMRInterfaces. Update then applies border color, aspect mode, flips,
 * letterbox or zoom rectangles and an optional deinterlace mode to the filter.
 * UpdateResolutionToSourceVMR9 refreshes the input size before calling Update. ProcAmp, PiP
 * position, z-order and alpha calls query the renderer for the mixer interface on each call, while
 * frame capture, repaint, position and display-mode calls use the cached windowless control that
 * Clear drops.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using VisioForge.MediaFramework.Classes;
using DirectShowLib;
using VisioForge.Shared.Helpers;
using MediaFoundation.Misc;
using VisioForge.Types;

namespace VisioForge.MediaFramework.Classes
{
    /// <summary>
    /// VMR-9 renderer class.
    /// </summary>
    public class DSVideoRendererVMR9 : DSVideoRendererBase, IDSVideoWindow
    {
        /// <summary>
        /// Gets or sets the DeinterlaceVMR9Mode property.
        /// </summary>
        public string DeinterlaceVMR9Mode
        {
            // Update compares this value, trimmed, against the names of the deinterlace
            // technologies the driver reports, and applies the first match.
            get { return this.deinterlaceVmr9Mode; }
            set { this.deinterlaceVmr9Mode = value; }
        }

        /// <summary>
        /// Gets or sets the DeinterlaceVMR9UseDefault property.
        /// </summary>
        public bool DeinterlaceVMR9UseDefault
        {
            // When true, Update leaves the driver's deinterlace choice alone and skips the mode
            // search entirely.
            get { return this.deinterlaceVmr9UseDefault; }
            set { this.deinterlaceVmr9UseDefault = value; }
        }

        /// <summary>
        /// Gets or sets the VMR9 mixer bitmap. 
        /// </summary>
        public IVMRMixerBitmap9 dsPlayerVMRMixerBitmap9
        {
            // Filled by GetVMRInterfaces through an as-cast of the renderer, so it stays null when
            // the renderer lacks the interface; Clear resets it.
            get { return this.m_dsPlayerVMRMixerBitmap9; }
            set { this.m_dsPlayerVMRMixerBitmap9 = value; }
        }

        /// <summary>
        /// The deinterlace VMR-9 mode.
        /// </summary>
        private string deinterlaceVmr9Mode;

        /// <summary>
        /// The deinterlace VMR-9 use default.
        /// </summary>
        private bool deinterlaceVmr9UseDefault;

        /// <summary>
        /// The view PB filter configuration.
        /// </summary>
        private IVMRWindowlessControl9 viewPbFilterConfig;

        /// <summary>
        /// The m dsplayer VMR mixer bitmap.
        /// </summary>
        private IVMRMixerBitmap9 m_dsPlayerVMRMixerBitmap9;

        /// <summary>
        /// The DS video window.
        /// </summary>
        public IVideoWindow dsVideoWindow;

        /// <summary>
        /// The host control.
        /// </summary>
        private System.Windows.Forms.Control _hostControl;

        /// <summary>
        /// Per-stream source sizes used to turn pixel rectangles into the mixer's 0..1 coordinates,
        /// indexed by stream number, so only streams 0 to 23 fit and a higher number throws
        /// IndexOutOfRangeException. In this class only entry 0 is written, lazily from the input
        /// size.
        /// </summary>
        private Size[] _streamSizes = new Size[24];

        private int MaxVideoInHeight;

        /// <summary>
        /// Initializes a new instance of the <see cref="DSVideoRendererVMR9" /> class.
        /// </summary>
        /// <param name="logger">
        /// The _logger.
        /// </param>
        /// <param name="hostControl">
        /// The host control.
        /// </param>
        public DSVideoRendererVMR9(global::Serilog.ILogger logger, System.Windows.Forms.Control hostControl) : base(logger)
        {
            this._hostControl = hostControl;
        }

        /// <summary>
        /// Устанавливает значения управления видеокартой.
        /// </summary>
        public override bool ProcAmp_SetValue(VFVideoRendererAdjustment adjustment, float value)
        {
            // Only the flag for the chosen adjustment is set, so the mixer changes that one value
            // and leaves the others untouched. An adjustment outside the four cases leaves dwFlags
            // at zero and the call goes out with no property selected.
            var p = new VMR9ProcAmpControl();

            switch (adjustment)
            {
                case VFVideoRendererAdjustment.Brightness:
                    p.dwFlags = VMR9ProcAmpControlFlags.Brightness;
                    p.Brightness = value;
                    break;
                case VFVideoRendererAdjustment.Contrast:
                    p.dwFlags = VMR9ProcAmpControlFlags.Contrast;
                    p.Contrast = value;
                    break;
                case VFVideoRendererAdjustment.Hue:
                    p.dwFlags = VMR9ProcAmpControlFlags.Hue;
                    p.Hue = value;
                    break;
                case VFVideoRendererAdjustment.Saturation:
                    p.dwFlags = VMR9ProcAmpControlFlags.Saturation;
                    p.Saturation = value;
                    break;
                default:
                    break;
            }

            // dwSize must carry the native structure size for SetProcAmpControl to accept the
            // structure.
            p.dwSize = Marshal.SizeOf(typeof(VMR9ProcAmpControl));

            // The interface is queried on every call rather than cached; a null renderer or one
            // without mixer control returns false without logging.
            var isVMR9Mixer = _videoRenderer as IVMRMixerControl9;
            if (isVMR9Mixer == null)
            {
                return false;
            }

            // Stream 0 is the main video. A nonzero HRESULT is logged and turned into false: one
            // specific code gets a message saying the card lacks ProcAmp support, any other is
            // logged with its numeric value.
            var hr = isVMR9Mixer.SetProcAmpControl(0, ref p);
            if (hr != 0)
            {
                if (hr != -2147220839)
                {
                    Logger?.Error("Unable to set video card processing values: " + hr.ToString() + ".");
                }
                else
                {
                    Logger?.Error("Video card do not support hardware processing (ProcAmp).");
                }

                return false;
            }

            return true;
        }

        /// <summary>
        /// Gets IVMRMixerBitmap9 and IVMRWindowlessControl9 interfaces from the current filter graph.
        /// </summary>
        public void GetVMRInterfaces()
        {
            // These guards make the method a no-op before Init has created the renderer, or once
            // either interface has been cached, so a second call keeps the first result; Clear
            // resets both fields to allow a fresh lookup.
            if (this._videoRenderer == null)
            {
                return;
            }

            if (this.m_dsPlayerVMRMixerBitmap9 != null)
            {
                return;
            }

            if (this.viewPbFilterConfig != null)
            {
                return;
            }

            // The as-cast leaves the bitmap field null when that interface is missing, whereas the
            // direct cast below throws InvalidCastException when windowless control is missing.
            this.m_dsPlayerVMRMixerBitmap9 = this._videoRenderer as IVMRMixerBitmap9;

            this.viewPbFilterConfig = (IVMRWindowlessControl9)this._videoRenderer;
        }

        /// <summary>
        /// Updates video resolution to source for VMR-9 renderer.
        /// </summary>
        /// <param name="filterGraph">
        /// The temp filter graph.
        /// </param>
        public void UpdateResolutionToSourceVMR9(IFilterGraph2 filterGraph)
        {
            if (this._videoRenderer == null)
            {
                return;
            }

            // Reads the negotiated media type of the input pin that FilterHelper.GetPin returns
            // for index 1, stores its width and height in the base fields, releases the pin, then
            // reapplies the layout with Update. If no such pin is found nothing changes.
            FilterHelper.GetPin(this._videoRenderer, PinDirection.Input, 1, out var pin3);
            if (pin3 != null)
            {
                var mediaType = new AMMediaType();
                pin3.ConnectionMediaType(mediaType);
                // The third output, a rate value, is discarded; only the width and height are
                // kept.
                MediaTypeHelper.GetMediaTypeInfo(mediaType, out this.videoInWidth, out this.videoInHeight, out double num);
                Marshal.ReleaseComObject(pin3);
                pin3 = null;

                this.Update(filterGraph);
            }
        }

        /// <summary>
        /// Sets PiP position.
        /// </summary>
        /// <param name="stream">
        /// The stream.
        /// </param>
        /// <param name="rect">
        /// The rect.
        /// </param>
        public override void SetStreamPosition(int stream, Rectangle rect)
        {
            if (_videoRenderer == null)
            {
                return;
            }

            // Stream 0's size is captured from the current input size on first use so later pixel
            // rectangles for the main stream can be normalized; it stays fixed until Clear
            // replaces the array.
            if (stream == 0 && _streamSizes[stream].IsEmpty)
            {
                _streamSizes[0] = new Size(VideoInWidth, videoInHeight); // mainstream video info
            }

            var videoWindowVmr = _videoRenderer as IVMRWindowlessControl9;

            if (videoWindowVmr != null)
            {
                // Resets the windowless control to show the whole native frame over the full Width
                // x Height area; a zero native width skips this step.
                videoWindowVmr.GetNativeVideoSize(out var w, out var h, out var _, out _);

                if (w > 0)
                {
                    var videoSource = new DsRect(0, 0, w, h);

                    var dset = new DsRect(0, 0, Width, Height);

                    videoWindowVmr.SetVideoPosition(
                        videoSource,
                        dset);
                }
            }

            if (!(_videoRenderer is IVMRMixerControl9 mixer))
            {
                Logger?.Error("VMR-9 mixer control interface not found. VMR-9 Renderer required for PIP.");
                return;
            }

            // The current rect is read only to get an initialized structure; every field is
            // overwritten below.
            mixer.GetOutputRect(0, out var nr);

            // An empty rectangle means the full output, (0,0)-(1,1). Otherwise each pixel edge is
            // divided by the stream's stored size: rect (160,120)-(480,360) on a 640x480 stream
            // gives left 0.25, top 0.25, right 0.75, bottom 0.75.
            if (rect.IsEmpty)
            {
                nr.left = 0F;
                nr.top = 0F;
                nr.right = 1F;
                nr.bottom = 1F;
            }
            else
            {
                nr.left = rect.Left / (float)_streamSizes[stream].Width;
                nr.top = rect.Top / (float)_streamSizes[stream].Height;
                nr.right = rect.Right / (float)_streamSizes[stream].Width;
                nr.bottom = rect.Bottom / (float)_streamSizes[stream].Height;
            }

            // A failure is only logged, since the method returns nothing to report it.
            if (mixer.SetOutputRect(stream, ref nr) != 0)
            {
                Logger?.Error("Unable to set stream position for EVR.");
            }

        }

        /// <summary>
        /// Clears renderer data.
        /// </summary>
        public override void Clear()
        {
            // The video window is detached before the references are dropped so it stops drawing
            // into the host. The stream-size array is replaced so sizes captured for the previous
            // graph are not reused.
            ClearVideoWindow();

            _streamSizes = new Size[24];

            MaxVideoInHeight = 0;

            viewPbFilterConfig = null;

            m_dsPlayerVMRMixerBitmap9 = null;

            dsVideoWindow = null;
        }

        public void ClearVideoWindow()
        {
            try
            {
                if (dsVideoWindow != null)
                {
                    // Hides the window, then clears its owner and message drain so it is no longer
                    // parented to the host or forwarding messages to it. Any exception is logged
                    // and swallowed so Clear can continue.
                    dsVideoWindow.put_Visible(OABool.False);

                    // Reset the owner
                    _ = dsVideoWindow.put_Owner(IntPtr.Zero);

                    _ = dsVideoWindow.put_MessageDrain(IntPtr.Zero);
                }
            }
            catch (Exception ex)
            {
                Logger?.Error(ex.Message, ex);
            }
        }

        /// <summary>
        /// Get ProcAmp range for the adjustment.
        /// </summary>
        /// <param name="adjustment">
        /// The adjustment type.
        /// </param>
        /// <param name="min">
        /// Minimum value.
        /// </param>
        /// <param name="max">
        /// Maximum value.
        /// </param>
        /// <param name="default">
        /// The default value.
        /// </param>
        /// <param name="step">
        /// The step value.
        /// </param>
        /// <returns>
        /// True if succeeded.
        /// </returns>
        public override bool ProcAmp_GetRanges(VFVideoRendererAdjustment adjustment, out float min, out float max, out float @default, out float step)
        {
            // Outputs are zeroed first so every false return leaves min, max, default and step at
            // 0.
            min = 0;
            max = 0;
            @default = 0;
            step = 0;

            if (!(_videoRenderer is IVMRMixerControl9 mixer))
            {
                return false;
            }

            var ctrlRange = new VMR9ProcAmpControlRange();
            // The adjustment enum value is cast straight to the native flag type, so the query
            // relies on the enum's numbers matching the VMR-9 flag values.
            ctrlRange.dwProperty = (VMR9ProcAmpControlFlags)adjustment;
            ctrlRange.dwSize = Marshal.SizeOf(typeof(VMR9ProcAmpControlRange));
            // Unlike the other ProcAmp methods, a failure here returns false without logging.
            var hr = mixer.GetProcAmpControlRange(0, ref ctrlRange);
            if (hr != 0)
            {
                return false;
            }

            min = ctrlRange.MinValue;
            max = ctrlRange.MaxValue;
            @default = ctrlRange.DefaultValue;
            step = ctrlRange.StepSize;

            return true;
        }

        /// <summary>
        /// Get supported ProcAmp settings.
        /// </summary>
        /// <param name="brightness">
        /// True if brightness is supported.
        /// </param>
        /// <param name="contrast">
        /// True if contrast is supported.
        /// </param>
        /// <param name="hue">
        /// True if hue is supported.
        /// </param>
        /// <param name="saturation">
        /// True if saturation is supported.
        /// </param>
        /// <returns>
        /// True if succeeded.
        /// </returns>
        public override bool ProcAmp_GetSupported(out bool brightness, out bool contrast, out bool hue, out bool saturation)
        {
            // All four outputs start false and stay false on any failure path.
            brightness = false;
            contrast = false;
            hue = false;
            saturation = false;

            if (!(_videoRenderer is IVMRMixerControl9 mixer))
            {
                return false;
            }

            // Only dwSize is set. The flags the mixer returns in dwFlags are then tested bit by
            // bit, so one call reports all four capabilities.
            var procAmpControl = new VMR9ProcAmpControl
            {
                dwSize = Marshal.SizeOf(typeof(VMR9ProcAmpControl))
            };

            var result = mixer.GetProcAmpControl(0, ref procAmpControl);
            if (result != 0)
            {
                if (result != -2147220839)
                {
                    Logger?.Error("Unable to get video card video processing capatibilities: " + result.ToString() + ".");
                }
                else
                {
                    Logger?.Error("Video card do not support hardware processing (ProcAmp).");
                }

                return false;
            }

            if ((procAmpControl.dwFlags & VMR9ProcAmpControlFlags.Brightness) != 0)
            {
                brightness = true;
            }

            if ((procAmpControl.dwFlags & VMR9ProcAmpControlFlags.Contrast) != 0)
            {
                contrast = true;
            }

            if ((procAmpControl.dwFlags & VMR9ProcAmpControlFlags.Hue) != 0)
            {
                hue = true;
            }

            if ((procAmpControl.dwFlags & VMR9ProcAmpControlFlags.Saturation) != 0)
            {
                saturation = true;
            }

            return true;
        }

        /// <summary>
        /// Get ProcAmp value.
        /// </summary>
        /// <param name="adjustment">
        /// The adjustment type.
        /// </param>
        /// <param name="value">
        /// The value.
        /// </param>
        /// <returns>
        /// True if succeeded.
        /// </returns>
        public override bool ProcAmp_GetValue(VFVideoRendererAdjustment adjustment, out float value)
        {
            // value stays 0 on every false return.
            value = 0;

            if (!(_videoRenderer is IVMRMixerControl9 mixer))
            {
                return false;
            }

            var settings = new VMR9ProcAmpControl
            {
                dwSize = Marshal.SizeOf(typeof(VMR9ProcAmpControl))
            };

            // Selects which property the mixer should fill; after the call the same adjustment
            // picks the field to read back. An unknown adjustment sends no flag and, on success,
            // returns true with value 0.
            switch (adjustment)
            {
                case VFVideoRendererAdjustment.Brightness:
                    settings.dwFlags = VMR9ProcAmpControlFlags.Brightness;
                    break;
                case VFVideoRendererAdjustment.Contrast:
                    settings.dwFlags = VMR9ProcAmpControlFlags.Contrast;
                    break;
                case VFVideoRendererAdjustment.Hue:
                    settings.dwFlags = VMR9ProcAmpControlFlags.Hue;
                    break;
                case VFVideoRendererAdjustment.Saturation:
                    settings.dwFlags = VMR9ProcAmpControlFlags.Saturation;
                    break;
                default:
                    break;
            }

            var hr = mixer.GetProcAmpControl(0, ref settings);
            if (hr != 0)
            {
                if (hr != -2147220839)
                {
                    Logger?.Error("Unable to get video card processing values: " + hr.ToString() + ".");
                }
                else
                {
                    Logger?.Error("Video card do not support hardware processing (ProcAmp).");
                }

                return false;
            }

            switch (adjustment)
            {
                case VFVideoRendererAdjustment.Brightness:
                    value = settings.Brightness;
                    break;
                case VFVideoRendererAdjustment.Contrast:
                    value = settings.Contrast;
                    break;
                case VFVideoRendererAdjustment.Hue:
                    value = settings.Hue;
                    break;
                case VFVideoRendererAdjustment.Saturation:
                    value = settings.Saturation;
                    break;
                default:
                    break;
            }

            return true;
        }

        /// <inheritdoc/>
        public override void SetStreamZOrder(int stream, int order)
        {
            // Stream numbers address the mixer inputs created by Init: 0 for the main video and
            // 1..pipCount for PiP. Errors are logged, not returned; a null renderer returns
            // silently.
            if (_videoRenderer == null)
            {
                return;
            }

            if (_videoRenderer is IVMRMixerControl9 mixer)
            {
                if (mixer.SetZOrder(stream, order) != 0)
                {
                    Logger?.Error("Unable to set stream z-order for VMR-9.");
                }
            }
            else
            {
                Logger?.Error("VMR-9 mixer control interface not found. VMR-9 Renderer required for PIP.");
            }
        }

        /// <inheritdoc/>
        public override void SetStreamAlpha(int stream, float alpha)
        {
            // alpha is passed through unchanged. A null renderer returns silently, while a
            // renderer without the mixer interface logs an error.
            if (_videoRenderer == null)
            {
                return;
            }

            if (_videoRenderer is IVMRMixerControl9 mixer)
            {
                if (mixer.SetAlpha(stream, alpha) != 0)
                {
                    Logger?.Error("Unable to set stream alpha for VMR-9.");
                }
            }
            else
            {
                Logger?.Error("VMR-9 mixer control interface not found. VMR-9 Renderer required for PIP.");
            }
        }

        /// <summary>
        /// Get current VMR renderer frame (image).
        /// </summary>
        /// <param name="timestamp">timestamp</param>
        /// <returns>image</returns>
        public override Bitmap GetFrame(out TimeSpan timestamp)
        {
            // Returns null when Init has not cached the windowless control or when the driver
            // cannot supply the current image.
            timestamp = TimeSpan.Zero;

            if (viewPbFilterConfig == null)
            {
                return null;
            }

            var ip = IntPtr.Zero;
            var bih = new BitmapInfoHeader
            {
                Size = Marshal.SizeOf(typeof(BitmapInfoHeader))
            };

            // GetCurrentImage returns a CoTaskMem block holding a BITMAPINFOHEADER followed by the
            // pixels. The header's Size field gives the offset to the pixel data.
            var hr = viewPbFilterConfig.GetCurrentImage(out ip);
            if (hr != 0)
            {
                return null;
            }

            bih = (BitmapInfoHeader)Marshal.PtrToStructure(ip, typeof(BitmapInfoHeader));

            var width = bih.Width;
            var height = bih.Height;
            // Stride assumes tightly packed rows: 640 pixels at 32 bits give 640 * 4 = 2560 bytes
            // per row.
            var stride = width * (bih.BitCount / 8);

            PixelFormat pixelFormat;

            // Only 24, 32 and 48 bits per pixel map to a GDI+ format; any other depth throws.
            switch(bih.BitCount)
            {
                case 24:
                    pixelFormat = PixelFormat.Format24bppRgb;
                    break;
                case 32:
                    pixelFormat = PixelFormat.Format32bppRgb;
                    break;
                case 48:
                    pixelFormat = PixelFormat.Format48bppRgb;
                    break;
                default:
                    throw new Exception("Unknown BitCount");
            }

            // This Bitmap only wraps the native buffer. DIB rows are stored bottom-up, so the
            // 180-degree turn with an X flip, which amounts to a vertical flip, puts them
            // top-down. new Bitmap(bmp) then copies the pixels so the buffer can be freed before
            // the frame is returned.
            var bmp = new Bitmap(width, height, stride, pixelFormat, ip + bih.Size);

            bmp.RotateFlip(RotateFlipType.Rotate180FlipX);

            var frame = new Bitmap(bmp);
            bmp.Dispose();

            if (ip != IntPtr.Zero)
            {
                Marshal.FreeCoTaskMem(ip);
                ip = IntPtr.Zero;
            }

            return frame;
        }

        /// <summary>
        /// Update the renderer.
        /// </summary>
        /// <param name="filterGraph">
        /// filter graph
        /// </param>
        public override void Update(IFilterGraph2 filterGraph)
        {
            // Rebuilds the whole display state from the base-class settings, so it is called again
            // after changes to size, stretch, flip, zoom or input resolution. Any exception inside
            // is logged rather than thrown.
            var normalizedRectLeft = new NormalizedRect();
            var sourceRect = new DsRect();
            var destinationRect = new DsRect();
            var sampleProperties = default(VMR9VideoDesc);
            var videoDeinterlaceCaps = default(VMR9DeinterlaceCaps);

            try
            {
                var vMR9WindowlessControl = this._videoRenderer as IVMRWindowlessControl9;

                var filterConfig = this._videoRenderer as IVMRFilterConfig9;

                var mixer = this._videoRenderer as IVMRMixerControl9;
                if (mixer == null)
                {
                    Logger?.Error("VMR-9 mixer control interface not found. VMR-9 Renderer required for PIP.");
                }

                // Without the windowless control, the graph or the filter config nothing is
                // applied. A missing mixer only skips the flip step.
                if (vMR9WindowlessControl == null || filterGraph == null || filterConfig == null)
                {
                    return;
                }

                vMR9WindowlessControl.SetBorderColor(Shared.MFP.ImageHelper.MakeCOLORREF(BackgroundColor));

                // Stretch or a forced aspect ratio turns off the renderer's own letterboxing; in
                // the forced case the letterbox rectangle is computed below instead.
                if (this.Stretch == VFVideoRendererStretchMode.Stretch || this.Aspect_Ratio_Override)
                {
                    vMR9WindowlessControl.SetAspectRatioMode(VMR9AspectRatioMode.None);
                }
                else
                {
                    vMR9WindowlessControl.SetAspectRatioMode(VMR9AspectRatioMode.LetterBox);
                }

                if (mixer != null)
                {
                    // Stream 0's output rect is reset to the full (0,0)-(1,1), and flips are made
                    // by swapping opposite edges: FlipHorizontal swaps top and bottom,
                    // FlipVertical swaps left and right.
                    mixer.GetOutputRect(0, out normalizedRectLeft);

                    normalizedRectLeft.left = 0;
                    normalizedRectLeft.right = 1;
                    normalizedRectLeft.top = 0;
                    normalizedRectLeft.bottom = 1;

                    if (this.FlipHorizontal)
                    {
                        normalizedRectLeft.top = 1;
                        normalizedRectLeft.bottom = 0;
                    }

                    if (this.FlipVertical)
                    {
                        normalizedRectLeft.left = 1;
                        normalizedRectLeft.right = 0;
                    }

                    mixer.SetOutputRect(0, ref normalizedRectLeft);
                }

                // With a forced aspect ratio and no stretch, the destination comes from
                // GetLetterboxRect and is clamped so its right and bottom edges stay within Width
                // and Height. Otherwise it fills the whole area.
                if (this.Stretch != VFVideoRendererStretchMode.Stretch && this.Aspect_Ratio_Override)
                {
                    destinationRect = GetLetterboxRect(this.Width, this.Height, this.Aspect_Ratio_X, this.Aspect_Ratio_Y);

                    if (destinationRect.Right > this.Width)
                    {
                        destinationRect.Right = this.Width;
                    }

                    if (destinationRect.Bottom > this.Height)
                    {
                        destinationRect.Bottom = this.Height;
                    }
                }
                else
                {
                    destinationRect.Left = 0;
                    destinationRect.Top = 0;
                    destinationRect.Right = this.Width;
                    destinationRect.Bottom = this.Height;
                }

                // The source is the zoomed region from GetZoomPos when ZoomRatio is positive, else
                // the full input frame. With an unknown input size, null is passed so the renderer
                // uses its whole source.
                if (this.VideoInWidth > 0 && this.VideoInHeight > 0)
                {
                    if (this.ZoomRatio > 0)
                    {
                        sourceRect = Helpers.DSHelper.GetZoomPos(this.VideoInWidth, this.VideoInHeight, this.ZoomShiftX, this.ZoomShiftY, this.ZoomRatio);
                    }
                    else
                    {
                        sourceRect.Left = 0;
                        sourceRect.Top = 0;
                        sourceRect.Right = this.VideoInWidth;
                        sourceRect.Bottom = this.VideoInHeight;
                    }

                    vMR9WindowlessControl.SetVideoPosition(sourceRect, destinationRect);
                }
                else
                {
                    vMR9WindowlessControl.SetVideoPosition(null, destinationRect);
                }

                // Deinterlacing is left to the driver when the default is requested or no mode
                // name is set.
                if (this.DeinterlaceVMR9UseDefault || string.IsNullOrEmpty(this.DeinterlaceVMR9Mode))
                {
                    return;
                }

                var deinterlaceControl = this._videoRenderer as IVMRDeinterlaceControl9;
                if (deinterlaceControl == null)
                {
                    return;
                }

                // The modes are queried for a fixed description: field-interleaved, even field
                // first, YUY2 at the current input size, 25 input samples per second (25000/1000)
                // and 50 output frames per second (50000/1000).
                sampleProperties.dwSize = Marshal.SizeOf(typeof(VMR9VideoDesc));
                sampleProperties.dwSampleWidth = this.VideoInWidth;
                sampleProperties.dwSampleHeight = this.VideoInHeight;
                sampleProperties.SampleFormat = VMR9SampleFormat.FieldInterleavedEvenFirst;
                sampleProperties.dwFourCC = MediaTypeHelper.MakeFOURCC("YUY2");
                sampleProperties.InputSampleFreq.dwNumerator = 25000;
                sampleProperties.InputSampleFreq.dwDenominator = 1000;
                sampleProperties.OutputFrameFreq.dwNumerator = 50000;
                sampleProperties.OutputFrameFreq.dwDenominator = 1000;

                var numberOfModes = 0;
                // The first call, with a null array, only counts the modes; the second fills a
                // GUID array of that size.
                var result = deinterlaceControl.GetNumberOfDeinterlaceModes(ref sampleProperties, ref numberOfModes, null);

                if (result != 0 || numberOfModes <= 0)
                {
                    return;
                }

                var guid = new Guid[numberOfModes];

                deinterlaceControl.GetNumberOfDeinterlaceModes(ref sampleProperties, ref numberOfModes, guid);

                videoDeinterlaceCaps.dwSize = Marshal.SizeOf(typeof(VMR9DeinterlaceCaps));

                // Each mode's caps are read and its technology is turned into a name. The first
                // mode whose name equals the trimmed setting is passed to SetDeinterlaceMode with
                // stream id 0xFFFFFFFF and the method returns; if none matches nothing changes.
                for (var i = 0; i < numberOfModes; i++)
                {
                    deinterlaceControl.GetDeinterlaceModeCaps(guid[i], ref sampleProperties, ref videoDeinterlaceCaps);

                    if (!(Helpers.DSHelper.VMR9DeinterlaceModeToStr(videoDeinterlaceCaps.DeinterlaceTechnology) == this.DeinterlaceVMR9Mode.Trim()))
                    {
                        continue;
                    }

                    result = deinterlaceControl.SetDeinterlaceMode(0xFFFFFFFF, guid[i]);

                    if (result != 0)
                    {
                        Logger?.Error("Unable to set deinterlace mode.");
                    }

                    return;
                }
            }
            catch (Exception ex)
            {
                Logger?.Error(ex.Message, ex);
            }
        }

        /// <summary>
        /// Initilize renderer.
        /// </summary>
        /// <param name="filterGraph">
        /// Filter graph.
        /// </param>
        /// <param name="pipCount">
        /// PiP streams count.
        /// </param>
        public override void Init(IFilterGraph2 filterGraph, int pipCount)
        {
            // OSD setup runs before the renderer is added to the graph.
            if (UseOSD)
            {
                OSDInit(filterGraph);
            }

            // create renderer
            this._videoRenderer = (IBaseFilter)FilterGraphTools.AddFilterFromClsid((IGraphBuilder)filterGraph, new DSFilterInitInfo(new Guid("51b4abf3-748f-4e3b-a276-c828330e926a"), "VMR-9"), null);

            // Nothing further happens if either the graph or the created renderer is null.
            if (filterGraph == null)
            {
                return;
            }

            if (this._videoRenderer == null)
            {
                return;
            }

            // create color space converter
            _colorSpaceConverter = FilterGraphTools.AddFilterFromClsid((IGraphBuilder)filterGraph, new DSFilterInitInfo(new Guid("1643E180-90F5-11CE-97D5-00AA0055595A"), "Video Renderer ColorSpaceConverter"), null);

            var filterConfig = _videoRenderer as IVMRFilterConfig9;

            if (filterConfig == null)
            {
                return;
            }

            // Windowless mode and the stream count are set before the windowless control is used.
            // The count is the main video plus one per PiP stream, so pipCount 2 gives 3 streams.
            filterConfig.SetRenderingMode(VMR9Mode.Windowless);

            var number = pipCount + 1;

            filterConfig.SetNumberOfStreams(number);

            var videoWindowVmr = _videoRenderer as IVMRWindowlessControl9;
            videoWindowVmr?.SetVideoClippingWindow(ScreenHandle);

            // Caches the windowless and mixer-bitmap interfaces that GetFrame and the repaint and
            // position methods use.
            GetVMRInterfaces();
        }

        /// <summary>
        /// Repaints the video.
        /// </summary>
        /// <param name="host">host handle</param>
        /// <param name="hdc">hdc</param>
        /// <param name="async">true - run async</param>
        public void VMR9RepaintVideo(IntPtr host, IntPtr hdc, bool async)
        {
            try
            {
                // In async mode the call runs on a thread-pool task that reads the field itself,
                // so a Clear before it runs makes it a no-op. The surrounding catch covers only
                // the synchronous path and the task start, not exceptions raised inside the task.
                if (async)
                {
                    _ = Task.Run(() => {
                        var ctrl = this.viewPbFilterConfig;
                        if (ctrl == null)
                        {
                            return;
                        }

                        ctrl.RepaintVideo(host, hdc);
                    });
                }
                else
                {
                    var ctrl = this.viewPbFilterConfig;
                    if (ctrl == null)
                    {
                        return;
                    }

                    ctrl.RepaintVideo(host, hdc);
                }
            }
            catch (Exception e)
            {
                Logger?.Error("VMR9RepaintVideo error: " + e.Message);
            }
        }

        /// <summary>
        /// Sets the video size (source & destination rectangles). 
        /// </summary>
        /// <param name="srcRect">Source rect.</param>
        /// <param name="dstRect">Destination rect.</param>
        /// <param name="async">True - run async</param>
        public void VMR9SetVideoPosition(DsRect srcRect, DsRect dstRect, bool async)
        {
            try
            {
                if (async)
                {
                    // Same pattern as VMR9RepaintVideo: the lambda captures the rectangles and
                    // applies them later on the pool thread.
                    _ = Task.Run(() => {
                        var ctrl = this.viewPbFilterConfig;
                        if (ctrl == null)
                        {
                            return;
                        }

                        ctrl.SetVideoPosition(srcRect, dstRect);
                    });
                }
                else
                {
                    var ctrl = this.viewPbFilterConfig;
                    if (ctrl == null)
                    {
                        return;
                    }

                    ctrl.SetVideoPosition(srcRect, dstRect);
                }
            }
            catch (Exception e)
            {
                Logger?.Error("VMR9SetVideoPosition error: " + e.Message);
            }
        }

        /// <summary>
        /// Display mode changed
        /// </summary>
        /// <param name="async">True - run async</param>
        public void VMR9DisplayModeChanged(bool async)
        {
            try
            {
                if (async)
                {
                    // The renderer is told the display mode changed, either immediately or on a
                    // pool task.
                    _ = Task.Run(() => {
                        var ctrl = this.viewPbFilterConfig;
                        if (ctrl == null)
                        {
                            return;
                        }

                        ctrl.DisplayModeChanged();
                    });
                }
                else
                {
                    this.viewPbFilterConfig?.DisplayModeChanged();
                }
            }
            catch (Exception e)
            {
                Logger?.Error("VMR9DisplayModeChanged error: " + e.Message);
            }
        }
    }
}
