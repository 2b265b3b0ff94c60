/*
 * Builds the video branches of an MP4 encoder inside a DirectShow filter graph. The single-stream
 * path can insert a crop/resize filter from the Video_Crop and Video_Resize settings, then a
 * second resize filter when the frame size is not a multiple of the divider the MP4 mode needs,
 * and finally connects the encoder either directly (bridge mode) or behind an RGB-to-YUV
 * converter. Each stage passes its output pin on by releasing the previous COM pin and replacing
 * it through the ref parameter. The indexed variant builds one converter-and-encoder chain per
 * stream slot 0 to 6 and links it to a free muxer input pin.
 */
using System;
using System.Runtime.InteropServices;
using VisioForge.MediaFramework.Interfaces;
using VisioForge.Shared;
using VisioForge.MediaFramework.Classes;
using DirectShowLib;
using VisioForge.Shared.Helpers;
using Serilog;
using VisioForge.Types;

namespace VisioForge.MediaFramework.Classes
{
    public sealed partial class DSMP4Encoder : DSMostSimpleBaseFilter, IVFAVEncoder, IDisposable
    {
        /// <summary>
        /// Returns -1 for a null graph or encoder, otherwise the encoder connection result. Once
        /// the try block is entered, the pin held in outputPin is always released and the ref set
        /// to null before returning, so the caller must not use it afterwards. The early returns
        /// above the try leave the pin untouched.
        /// </summary>
        private int ConnectVideoIn(IFilterGraph2 filterGraph, ref IPin outputPin)
        {
            if (filterGraph == null)
                return -1;

            if (videoEncoderFilter == null)
                return -1;

            int video_width, video_height;
            double video_framerate;
            // The source size read here feeds both the crop/resize filter's source dimensions and
            // the rounding step below.
            VisioForge.Shared.Helpers.PinHelper.GetPinVideoInfo(outputPin, out video_width, out video_height, out video_framerate);

            var result = -1;

            try
            {
                if (Video_Resize != null || Video_Crop != null)
                {
                    resizeCropFilter = new DSResize(Logger);
                    resizeCropFilter.Init(filterGraph);

                    // If only one of crop or resize is set, a default object is created for the
                    // other so that all fields below can be read. These defaults are stored back
                    // into the properties and stay set afterwards.
                    if (Video_Crop == null)
                    {
                        Video_Crop = new VideoCropSettings();
                    }

                    if (Video_Resize == null)
                    {
                        Video_Resize = new VideoResizeSettings();
                    }

                    resizeCropFilter.CropBottom = Video_Crop.Bottom;
                    resizeCropFilter.CropLeft = Video_Crop.Left;
                    resizeCropFilter.CropRight = Video_Crop.Right;
                    resizeCropFilter.CropTop = Video_Crop.Top;

                    resizeCropFilter.Width = Video_Resize.Width;
                    resizeCropFilter.Height = Video_Resize.Height;
                    resizeCropFilter.LetterBox = Video_Resize.LetterBox;
                    resizeCropFilter.Mode = Video_Resize.Mode;

                    resizeCropFilter.SrcWidth = video_width;
                    resizeCropFilter.SrcHeight = video_height;
                    resizeCropFilter.Apply();

                    resizeCropFilter.FilterMode = VFResizeFilterMode.BINEAR_NOALIAS; // for more better speed
                    resizeCropFilter.Apply();

                    // On success the upstream pin is released and replaced by the resize filter's
                    // output, so later stages attach after it. On failure the original pin is kept
                    // and the chain continues without crop/resize.
                    if (resizeCropFilter.ConnectIn(filterGraph, outputPin, false, false) == 0)
                    {
                        Marshal.ReleaseComObject(outputPin);
                        resizeCropFilter.GetOut(out outputPin);
                    }
                    else
                    {
                        Logger?.Error("Unable to connect Custom Video Resize filter of H264 encoder.");
                    }
                }

                // Required alignment: 16 for DEFAULT and any other mode, 2 for MODERN, 4 for
                // MODERN_CUSTOM.
                int resize_divider = 16;

                if (MP4Mode == VFMP4Mode.MODERN)
                {
                    resize_divider = 2;
                }
                else if (MP4Mode == VFMP4Mode.MODERN_CUSTOM)
                {
                    resize_divider = 4;
                }

                if (!DSHelper.CheckResolutionDivide(outputPin, resize_divider, resize_divider, Logger))
                {
                    // Rounds up to the next multiple by masking, which works because every divider
                    // here is a power of two. For example, width 1366 with divider 16 gives
                    // (1366+15) & ~15 = 1376. Height 766 with divider 4 gives 769 & ~3 = 768. The
                    // rounding uses the size read at the start, not the size of the crop/resize
                    // output.
                    int new_width = (video_width + resize_divider - 1) & ~(resize_divider - 1);
                    int new_height = (video_height + resize_divider - 1) & ~(resize_divider - 1);

                    // An already aligned size adds no filter, even if the divisibility check
                    // failed.
                    if (new_width != video_width || new_height != video_height)
                    {
                        resizeFilter = new DSResize(Logger);

                        if (!resizeFilter.Init(filterGraph))
                        {
                            Logger?.Error("Unable to add resize filter that required for modern H264 encoder.");
                        }
                        else
                        {
                            resizeFilter.Width = new_width;
                            resizeFilter.Height = new_height;

                            resizeFilter.LetterBox = true;
                            resizeFilter.FilterMode = VFResizeFilterMode.BINEAR_NOALIAS; // for more better speed
                            resizeFilter.Mode = VFResizeMode.NEAREST_NEIGHBOR;
                            resizeFilter.Apply();

                            // If this connection fails, outputPin still refers to the previous
                            // stage, and the encoder attaches there.
                            if (resizeFilter.ConnectIn(filterGraph, outputPin, false, false) == 0)
                            {
                                Marshal.ReleaseComObject(outputPin);
                                resizeFilter.GetOut(out outputPin);
                            }
                        }
                    }
                }

                // Bridge mode connects the encoder straight to the current pin with no colour
                // conversion. The pin is released and nulled here so that the finally block does
                // not release it a second time.
                if (UseBridge)
                {
                    result = videoEncoderFilter.ConnectIn(filterGraph, outputPin, false, false);

                    Marshal.ReleaseComObject(outputPin);
                    outputPin = null;

                    if (result != 0)
                    {
                        Logger?.Error("Unable to connect H264 video encoder.");
                    }

                    return result;
                }
                else
                {
                    // The converter is connected first, and InitVideoEncoder runs only after that,
                    // just before the encoder is linked to the converter's output.
                    rgb2yuvFilter.Name = "RGB2YUV";
                    rgb2yuvFilter.InitCLSID(filterGraph, DSFilterInitInfoConsts.VFRGB2YUV);

                    if (rgb2yuvFilter.ConnectIn(filterGraph, outputPin, false, false) != 0)
                    {
                        Logger?.Error("Unable to connect H264 video encoder.");
                        result = -1;
                        return result;
                    }

                    rgb2yuvFilter.GetOut(out IPin pin);

                    InitVideoEncoder(filterGraph);

                    // A direct connection is tried first. ConnectIn is the fallback, and only its
                    // failure is logged.
                    result = videoEncoderFilter.ConnectDirectIn(filterGraph, pin);

                    if (result != 0)
                    {
                        result = videoEncoderFilter.ConnectIn(filterGraph, pin, false, false);

                        if (result != 0)
                        {
                            Logger?.Error("Unable to connect H264 video encoder.");
                        }
                    }

                    // The converter's output pin is released whatever the result. The original
                    // outputPin is released by the finally block.
                    Marshal.ReleaseComObject(pin);

                    return result;
                }
            }
            finally
            {
                // Runs on every exit from the try, including the early return after a converter
                // failure.
                if (outputPin != null)
                {
                    Marshal.ReleaseComObject(outputPin);
                }

                outputPin = null;
            }
        }

        // ReSharper disable once InconsistentNaming
        public int ConnectVideoInX(IFilterGraph2 filterGraph, ICaptureGraphBuilder2 captureGraph, IPin outputPin, int index)
        {
            // Returns -1 for a null graph or builder, in bridge mode, or when the index has no
            // slot. captureGraph is only null-checked, and outputPin is never released here.
            if (filterGraph == null)
                return -1;

            if (captureGraph == null)
                return -1;

            if (UseBridge)
            {
                Logger?.Error("Using bridge mode MP4 encoder support only 1 video stream.");
                return -1;
            }

            DSBaseFilter _filter = null;
            DSFilterInitInfo info;

            // Any index outside 0 to 6 leaves _filter null, as does an unassigned slot field, and
            // both return -1.
            switch (index)
            {
                case 0:
                    _filter = rgb2yuvFilter0;
                    break;
                case 1:
                    _filter = rgb2yuvFilter1;
                    break;
                case 2:
                    _filter = rgb2yuvFilter2;
                    break;
                case 3:
                    _filter = rgb2yuvFilter3;
                    break;
                case 4:
                    _filter = rgb2yuvFilter4;
                    break;
                case 5:
                    _filter = rgb2yuvFilter5;
                    break;
                case 6:
                    _filter = rgb2yuvFilter6;
                    break;
            }

            if (_filter == null)
                return -1;

            _filter.Name = "VisioForge RGB2YUV";
            _filter.InitCLSID(filterGraph, DSFilterInitInfoConsts.VFRGB2YUV);

            if (_filter.ConnectIn(filterGraph, outputPin, false, false) != 0)
            {
                Logger?.Error("Unable to connect H264 video encoder. Index: " + index);
                return -1;
            }

            _filter.GetOut(out IPin p1);

            // DEFAULT mode uses the legacy H264 encoder; every other mode uses the V10 encoder.
            if (MP4Mode == VFMP4Mode.DEFAULT)
            {
                info = DSFilterInitInfoConsts.VFH264EncoderLegacy;
            }
            else info = DSFilterInitInfoConsts.VFH264EncoderV10;

            DSBaseFilter encoder = null;

            switch (index)
            {
                case 0:
                    encoder = videoEncoderFilter0;
                    break;
                case 1:
                    encoder = videoEncoderFilter1;
                    break;
                case 2:
                    encoder = videoEncoderFilter2;
                    break;
                case 3:
                    encoder = videoEncoderFilter3;
                    break;
                case 4:
                    encoder = videoEncoderFilter4;
                    break;
                case 5:
                    encoder = videoEncoderFilter5;
                    break;
                case 6:
                    encoder = videoEncoderFilter6;
                    break;
            }

            if (encoder == null)
                return -1;

            encoder.InitCLSID(filterGraph, info);

            // The cast with as passes null when the encoder filter does not expose IH264Encoder.
            ApplyH264LegacySettings(encoder.Filter as IH264Encoder);

            // Unlike the single-stream path, there is no ConnectIn fallback. A failure is logged,
            // but the muxer connection is still attempted and hr is returned.
            int hr = encoder.ConnectDirectIn(filterGraph, p1);
            if (hr != 0)
            {
                Logger?.Error("Unable to connect H264 video encoder. Index: " + index);
            }

            Marshal.ReleaseComObject(p1);

            // The muxer supplies its next free input pin for this stream. A failed mux connection
            // is only logged and does not change the returned value.
            var pin = dsMuxer.GetFreePin(PinDirection.Input);

            encoder.GetOut(out IPin p2);

            if (filterGraph.Connect(p2, pin) != 0) Logger?.Error("Unable to connect mux filter to video encoder. (Multiple)");

            // Both pins are released whatever the outcome of the connection.
            if (pin != null)
            {
                Marshal.ReleaseComObject(pin);
                pin = null;
            }

            if (p2 != null)
            {
                Marshal.ReleaseComObject(p2);
                p2 = null;
            }

            return hr;
        }

        /// <summary>
        /// Delegates cleanup to Dispose(true) and suppresses finalization, since the resources have
        /// already been released.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
