/*
 * Wires incoming video into the MP4 encoder's DirectShow graph and releases the encoder's
 * resources. ConnectVideoIn takes an upstream output pin and may insert a resize/crop filter, then
 * a second resize filter that rounds the frame size up to the alignment the MP4 mode needs. It
 * then either hands the pin straight to the encoder (bridge mode) or routes it through an RGB2YUV
 * converter after InitVideoEncoder. ConnectVideoInX builds one of seven indexed extra streams,
 * each with its own converter and encoder feeding the next free muxer input. Dispose runs Clear at
 * most once.
 */
using System;
using System.Runtime.InteropServices;
using VisioForge.MediaFramework.Interfaces;
using DirectShowLib;
using VisioForge.MediaFramework.Classes;
using VisioForge.Shared.Helpers;
using VisioForge.Types;

namespace VisioForge.MediaFramework.Classes
{
    /// <summary>
    /// MP4 encoder.
    /// </summary>
    public sealed partial class DSMP4Encoder : DSMostSimpleBaseFilter, IVFAVEncoder, IDisposable
    {

        /// <summary>
        /// Returns 0 on success, otherwise -1 or the failing connect result. Once inside the try
        /// block, this method owns outputPin: whatever pin it holds at the end is released in the
        /// finally block and the caller's variable is set to null. The two early returns come
        /// before the try, so the pin is left untouched there.
        /// </summary>
        private int ConnectVideoIn(IFilterGraph2 filterGraph, ref IPin outputPin)
        {
            if (filterGraph == null)
            {
                return -1;
            }

            if (dsVideoEncoder == null)
            {
                return -1;
            }

            // Width and height are read here from the upstream pin, before any filter is inserted.
            // The alignment rounding below works from these values, not from the resize/crop
            // output.
            PinHelper.GetPinVideoInfo(outputPin, out var width, out var height, out var frameRate);

            try
            {
                // Either setting alone is enough to insert the filter. The missing one is replaced
                // with a default instance, so the filter always receives both crop and resize
                // values.
                if (this.Video_Resize != null || this.Video_Crop != null)
                {
                    dsResizeCrop = new DSResize(Logger);
                    dsResizeCrop.Init(filterGraph);

                    if (this.Video_Crop == null) this.Video_Crop = new VideoCropSettings();
                    if (this.Video_Resize == null) this.Video_Resize = new VideoResizeSettings();

                    dsResizeCrop.CropBottom = this.Video_Crop.Bottom;
                    dsResizeCrop.CropLeft = this.Video_Crop.Left;
                    dsResizeCrop.CropRight = this.Video_Crop.Right;
                    dsResizeCrop.CropTop = this.Video_Crop.Top;

                    dsResizeCrop.Width = this.Video_Resize.Width;
                    dsResizeCrop.Height = this.Video_Resize.Height;
                    dsResizeCrop.LetterBox = this.Video_Resize.LetterBox;
                    dsResizeCrop.Mode = this.Video_Resize.Mode;

                    dsResizeCrop.SrcWidth = width;
                    dsResizeCrop.SrcHeight = height;
                    // UpdateSize is called only after both the target and the source sizes have
                    // been assigned.
                    dsResizeCrop.UpdateSize();

                    dsResizeCrop.FilterMode = VFResizeFilterMode.NearestNeighbor;
                    dsResizeCrop.Apply();

                    // If this connection fails, the error is logged and the chain continues from
                    // the original pin. On success, the old pin is released and replaced with the
                    // filter's output, so later stages attach after the crop/resize.
                    if (((DSSimpleBaseFilter)dsResizeCrop).ConnectIn(filterGraph, outputPin, false, false, null) != 0)
                    {
                        Logger?.Error("Unable to connect Custom Video Resize filter of H264 encoder.");
                    }
                    else
                    {
                        Marshal.ReleaseComObject(outputPin);

                        ((DSSimpleBaseFilter)dsResizeCrop).GetOut(out outputPin);
                    }
                }

                int w_align; // resize align
                int h_align;

                // Alignment per mode: v8 uses 2, v10 uses 4, and every other mode uses 16.
                if (this.MP4Mode == VFMP4Mode.v8)
                {
                    w_align = 2;
                    h_align = 2;
                }
                else if (this.MP4Mode == VFMP4Mode.v10)
                {
                    w_align = 4;
                    h_align = 4;
                }
                else
                {
                    w_align = 16;
                    h_align = 16;
                }

                // The rounding below relies on the alignment being a power of two, which holds for
                // all three values.
                if (!Helpers.DSHelper.CheckResolutionDivide(outputPin, w_align, h_align, Logger))
                {
                    // Rounds up to the next multiple of the alignment. For example, with width
                    // 1366 and alignment 16: (1366 + 15) & ~15 = 1376. With height 767 and
                    // alignment 2, the result is 768.
                    int w_new = (width + (w_align - 1)) & ~(w_align - 1);
                    int h_new = (height + (h_align - 1)) & ~(h_align - 1);

                    // When the source size is already a multiple, no second resize filter is
                    // added.
                    if (w_new != width || h_new != height)
                    {
                        dsResize = new DSResize(Logger);

                        if (dsResize.Init(filterGraph) == false)
                        {
                            Logger?.Error("Unable to add resize filter that required for modern H264 encoder.");
                        }
                        else
                        {
                            dsResize.Width = w_new;
                            dsResize.Height = h_new;
                            dsResize.LetterBox = true;
                            dsResize.FilterMode = VFResizeFilterMode.NearestNeighbor;
                            dsResize.Mode = VFResizeMode.Bicubic;
                            dsResize.Apply();

                            // A failed connection here is not logged. The pin stays as it was and
                            // the encoder is connected to the unaligned stream.
                            if (((DSSimpleBaseFilter)dsResize).ConnectIn(filterGraph, outputPin, false, false, null) == 0)
                            {
                                Marshal.ReleaseComObject(outputPin);

                                ((DSSimpleBaseFilter)dsResize).GetOut(out outputPin);
                            }
                        }
                    }
                }

                // In bridge mode the encoder takes the pin directly, with no colour conversion and
                // without InitVideoEncoder being called. The pin is released in the finally block.
                if (this.UseBridge) // work with any containers
                {
                    int hr = ((DSSimpleBaseFilter)dsVideoEncoder).ConnectIn(filterGraph, outputPin, false, false, null);
                    if (hr == 0)
                    {
                        return 0;
                    }

                    Logger?.Error("Unable to connect H264 video encoder.");
                    return hr;
                }

                // Non-bridge path: a colour converter is created by CLSID and inserted ahead of
                // the encoder.
                dsRGB2YUV.Name = "RGB2YUV";
                ((DSSimpleBaseFilter)dsRGB2YUV).InitCLSID(filterGraph, DSFilterInitInfoConsts.VFRGB2YUV);

                // If this fails, the method returns before InitVideoEncoder runs.
                if (((DSSimpleBaseFilter)dsRGB2YUV).ConnectIn(filterGraph, outputPin, false, false, null) != 0)
                {
                    Logger?.Error("Unable to connect H264 video encoder.");
                    return -1;
                }

                ((DSSimpleBaseFilter)dsRGB2YUV).GetOut(out var rgb2yuvOutPin);

                // The encoder is initialised only after the converter is in place, just before its
                // input is connected.
                this.InitVideoEncoder(filterGraph); // here we created new settings

                // A direct connection is tried first, with the general ConnectIn as a fallback.
                // The result of the last attempt is returned.
                int result = ((DSSimpleBaseFilter)dsVideoEncoder).ConnectDirectIn(filterGraph, rgb2yuvOutPin);
                if (result != 0)
                {
                    result = ((DSSimpleBaseFilter)dsVideoEncoder).ConnectIn(filterGraph, rgb2yuvOutPin, false, false, null);
                    if (result != 0)
                    {
                        Logger?.Error("Unable to connect H264 video encoder.");
                    }
                }

                // The converter's output pin is released whether or not the encoder connected.
                RemComObject(rgb2yuvOutPin);

                return result;
            }
            finally
            {
                RemComObject(outputPin);
                outputPin = null;
            }
        }

        /// <summary>
        /// Adds one extra video stream, selected by an index from 0 to 6. Any other index, or an
        /// unset converter or encoder field for that index, returns -1. Unlike ConnectVideoIn, this
        /// method never releases outputPin, so the caller keeps ownership of it. Every stream uses
        /// the V10 H264 encoder CLSID with the legacy settings, regardless of MP4Mode.
        /// </summary>
        public int ConnectVideoInX(IFilterGraph2 filterGraph, ICaptureGraphBuilder2 captureGraph, IPin outputPin, int index)
        {
            if (filterGraph == null)
            {
                return -1;
            }

            if (captureGraph == null)
            {
                return -1;
            }

            // Bridge mode feeds a single encoder directly, so extra streams are refused.
            if (this.UseBridge)
            {
                Logger?.Error("Using bridge mode MP4 encoder support only 1 video stream.");
                return -1;
            }

            DSBaseFilter rgb2yuv = null;

            switch (index)
            {
                case 0:
                    rgb2yuv = dsRGB2YUV0;
                    break;
                case 1:
                    rgb2yuv = dsRGB2YUV1;
                    break;
                case 2:
                    rgb2yuv = dsRGB2YUV2;
                    break;
                case 3:
                    rgb2yuv = dsRGB2YUV3;
                    break;
                case 4:
                    rgb2yuv = dsRGB2YUV4;
                    break;
                case 5:
                    rgb2yuv = dsRGB2YUV5;
                    break;
                case 6:
                    rgb2yuv = dsRGB2YUV6;
                    break;
            }

            if (rgb2yuv == null)
            {
                return -1;
            }

            ((DSMostSimpleBaseFilter)rgb2yuv).Name = "VisioForge RGB2YUV";
            ((DSSimpleBaseFilter)rgb2yuv).InitCLSID(filterGraph, DSFilterInitInfoConsts.VFRGB2YUV);

            // On failure the method returns before any encoder for this index is set up.
            if (((DSSimpleBaseFilter)rgb2yuv).ConnectIn(filterGraph, outputPin, false, false, null) != 0)
            {
                Logger?.Error("Unable to connect H264 video encoder. Index: " + index);
                return -1;
            }

            ((DSSimpleBaseFilter)rgb2yuv).GetOut(out var vfrgb2yuvOutPin);

            DSBaseFilter videoEncoder = null;
            var videoH264 = DSFilterInitInfoConsts.VFH264EncoderV10;

            switch (index)
            {
                case 0:
                    videoEncoder = dsVideoEncoder0;
                    break;
                case 1:
                    videoEncoder = dsVideoEncoder1;
                    break;
                case 2:
                    videoEncoder = dsVideoEncoder2;
                    break;
                case 3:
                    videoEncoder = dsVideoEncoder3;
                    break;
                case 4:
                    videoEncoder = dsVideoEncoder4;
                    break;
                case 5:
                    videoEncoder = dsVideoEncoder5;
                    break;
                case 6:
                    videoEncoder = dsVideoEncoder6;
                    break;
            }

            if (videoEncoder == null)
            {
                return -1;
            }

            ((DSSimpleBaseFilter)videoEncoder).InitCLSID(filterGraph, videoH264);
            // The as-cast yields null if the filter does not expose IH264Encoder, and that value
            // is passed on unchanged.
            var encoderInterface = ((DSSimpleBaseFilter)videoEncoder).Filter as IH264Encoder;
            ApplyH264LegacySettings(encoderInterface);

            // A failure here is logged but the method still goes on to wire the muxer. The
            // returned hr2 reflects only this connection.
            int hr2 = ((DSSimpleBaseFilter)videoEncoder).ConnectDirectIn(filterGraph, vfrgb2yuvOutPin);
            if (hr2 != 0)
            {
                Logger?.Error("Unable to connect H264 video encoder. Index: " + index);
            }

            Marshal.ReleaseComObject(vfrgb2yuvOutPin);

            // Taking the muxer's next free input pin means the extra streams occupy muxer inputs
            // in the order of these calls.
            IPin muxPin = ((DSSimpleBaseFilter)dsMuxer).GetFreePin(PinDirection.Input);

            ((DSSimpleBaseFilter)videoEncoder).GetOut(out var vfH264OutPin);

            // A failed muxer connection is only logged and does not change the return value.
            if (filterGraph.Connect(vfH264OutPin, muxPin) != 0)
            {
                Logger?.Error("Unable to connect mux filter to video encoder. (Multiple)");
            }

            if (muxPin != null)
            {
                Marshal.ReleaseComObject(muxPin);
                muxPin = null;
            }

            if (vfH264OutPin != null)
            {
                Marshal.ReleaseComObject(vfH264OutPin);
                vfH264OutPin = null;
            }

            return hr2;
        }

        #region IDisposable Members

        /// <summary>
        /// Releases the resources used by the encoder.
        /// </summary>		
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The disposing flag is not consulted. The disposed flag is set only after Clear returns
        /// without throwing, so a Clear that throws will run again on the next Dispose call.
        /// Exceptions are logged and never rethrown.
        /// </summary>
        private void Dispose(bool disposing)
        {
            try
            {
                if (!this.disposed)
                {
                    Clear(null);
                    this.disposed = true;
                }
            }
            catch (Exception e)
            {
                Logger?.Error(e.Message, e);
            }
        }

        #endregion

        /// <summary>
        /// Releases a pin reference; a null pin or one that is not a COM object is left alone.
        /// </summary>
        public void RemComObject(IPin outputPin)
        {
            VisioForge.Shared.ComHelper.ReleaseComObject(outputPin);
        }
    }
}
