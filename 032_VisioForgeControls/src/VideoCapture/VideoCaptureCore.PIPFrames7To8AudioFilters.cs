/*
 * Delivers raw frames from the seventh and eighth picture-in-picture inputs to the user's buffer
 * and bitmap handlers, and inserts a barcode reader and three audio filters into the capture
 * graph. Each frame callback transforms the native RGB24 buffer in place and keeps a reusable
 * managed copy and bitmap for its input. It lets the handlers edit the frame, writes accepted
 * edits back to the native buffer, and then applies the same in-place transform again. The audio
 * methods share the audioOutputPin field: each connects a new filter to the current pin and, on
 * success, swaps in that filter's output pin, so the order of calls sets the order of the audio
 * chain.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using VisioForge.MediaFramework;
using VisioForge.MediaFramework.Classes;
using DirectShowLib;
using VisioForge.Shared.Helpers;
using VisioForge.Shared.MFP;
using Serilog;
using VisioForge.Types;
#pragma warning disable 67

#pragma warning disable CA1416 // Проверка совместимости платформы
namespace VisioForge.Controls.VideoCapture
{
    public partial class VideoCaptureCore : IVideoCaptureCore, IDisposable
    {
        /// <summary>
        /// Sample-grabber callback for the PIP7 stream. It shares pipFrameBufferHandler and
        /// pipFrameBitmapHandler with the other PIP inputs, which tell the inputs apart only
        /// through e.SourceStream. The outer catch swallows every exception, so none reaches the
        /// caller of the callback.
        /// </summary>
        private void FrameBufferCB24SG_PIP7(object sender, VisioForge.MediaFramework.Classes.SampleGrabberBufferCBEventArgs e)
        {
            try
            {
                // With neither handler attached, the frame is left untouched and the transform and
                // copies are skipped entirely.
                if (this.pipFrameBufferHandler == null && this.pipFrameBitmapHandler == null)
                {
                    return;
                }

                // The stream is tagged before the buffer and status checks, so e carries PIP7 even
                // when a later check returns early.
                e.SourceStream = VFVideoStreamType.PIP7;

                if (e.Buffer == IntPtr.Zero || this.Status != VFVideoCaptureStatus.OK)
                {
                    return;
                }

                // A zero dimension would give an empty stride and bitmap, so such frames are
                // skipped before any work is done.
                if (e.Width == 0 || e.Height == 0)
                {
                    return;
                }

                // Transforms the native buffer in place before any handler sees it; the identical
                // call at the end of the method runs on the same buffer after the handlers.
                MFP.FlipHorizontalRGB24(e.Buffer, e.Width, e.Height);

                // The managed copy is reallocated only when the buffer length changes, e.g. a
                // 640x480 RGB24 frame of 921600 bytes reuses the same array on every frame.
                if (this.pip7FrameBuffer == null || this.pip7FrameBuffer.Length != e.BufferLen)
                {
                    this.pip7FrameBuffer = new byte[e.BufferLen];
                }

                System.Runtime.InteropServices.Marshal.Copy(e.Buffer, this.pip7FrameBuffer, 0, e.BufferLen);

                if (this.pipFrameBufferHandler != null)
                {
                    bool updated = false;
                    // Stride comes from the width and pixel format. Start and the last time
                    // argument are both the sample time, and stop is fixed 40 ms later, e.g. a
                    // sample time of 2.5 s gives a stop of 2.54 s.
                    var args = new VisioForge.Types.VideoFrameBufferEventArgs(e.Buffer, e.BufferLen, e.Width, e.Height, VisioForge.Shared.MFP.ImageHelper.GetStrideRGB(e.Width, PixelFormat.Format24bppRgb), VisioForge.Types.RAWImageColorSpace.RGB, 0, TimeSpan.FromSeconds(e.SampleTime), TimeSpan.FromSeconds(e.SampleTime) + TimeSpan.FromMilliseconds(40), TimeSpan.FromSeconds(e.SampleTime), ref updated, e.SourceStream);

                    this.pipFrameBufferHandler.Invoke(this, args);

                    // The handler may have edited the native buffer; re-copying it keeps the
                    // managed copy in step, so the bitmap built below includes those edits.
                    if (args.UpdateData)
                    {
                        System.Runtime.InteropServices.Marshal.Copy(e.Buffer, this.pip7FrameBuffer, 0, e.BufferLen);
                    }
                }

                if (this.pipFrameBitmapHandler != null)
                {
                    try
                    {
                        // The bitmap is kept across frames and rebuilt only when width, height or
                        // pixel format differ, with the old one disposed first.
                        if (this.pip7FrameBitmap == null || this.pip7FrameBitmap.Width != e.Width || this.pip7FrameBitmap.Height != e.Height || this.pip7FrameBitmap.PixelFormat != PixelFormat.Format24bppRgb)
                        {
                            if (this.pip7FrameBitmap != null)
                            {
                                this.pip7FrameBitmap.Dispose();
                                this.pip7FrameBitmap = null;
                            }

                            this.pip7FrameBitmap = new System.Drawing.Bitmap(e.Width, e.Height, PixelFormat.Format24bppRgb);
                        }

                        // The bitmap is filled from the managed copy, not the native buffer, so it
                        // reflects any changes accepted from the buffer handler.
                        ImageHelper.ByteArrayToBitmap(this.pip7FrameBuffer, e.Width, e.Height, PixelFormat.Format24bppRgb, ref this.pip7FrameBitmap, false);

                        bool bitmapUpdated = false;
                        VisioForge.Types.VideoFrameBitmapEventArgs args = new VisioForge.Types.VideoFrameBitmapEventArgs(ref this.pip7FrameBitmap, 0, ref bitmapUpdated, e.SampleTime, e.SampleTime, e.SourceStream);
                        this.pipFrameBitmapHandler.Invoke(this, args);

                        // Only when the bitmap handler sets UpdateData is the bitmap copied back
                        // into e.Buffer; otherwise, edits made to the bitmap do not reach the
                        // native frame.
                        if (args.UpdateData)
                        {
                            ImageHelper.BitmapToIntPtr(this.pip7FrameBitmap, e.Buffer, e.Width, e.Height, PixelFormat.Format24bppRgb);
                        }
                    }
                    catch (Exception ex)
                    {
                        // Bitmap failures are logged here, so the second transform below still
                        // runs; errors elsewhere go to the silent outer catch.
                        this.logger?.Error(Yvhy1V9XS29b4gJpIB.VjWYK5HMXtJ94eJJQv.OnVideoFrameBitmap + ex.Message);
                    }
                }

                // Second application of the same in-place transform, done last so that it also
                // covers any edits written back above.
                MFP.FlipHorizontalRGB24(e.Buffer, e.Width, e.Height);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Same flow as the PIP7 callback, but tagged PIP8 and using its own pip8FrameBuffer and
        /// pip8FrameBitmap, so the two inputs never share frame storage.
        /// </summary>
        private void FrameBufferCB24SG_PIP8(object sender, VisioForge.MediaFramework.Classes.SampleGrabberBufferCBEventArgs e)
        {
            try
            {
                if (this.pipFrameBufferHandler == null && this.pipFrameBitmapHandler == null)
                {
                    return;
                }

                e.SourceStream = VFVideoStreamType.PIP8;

                if (e.Buffer == IntPtr.Zero || this.Status != VFVideoCaptureStatus.OK)
                {
                    return;
                }

                if (e.Width == 0 || e.Height == 0)
                {
                    return;
                }

                MFP.FlipHorizontalRGB24(e.Buffer, e.Width, e.Height);

                if (this.pip8FrameBuffer == null || this.pip8FrameBuffer.Length != e.BufferLen)
                {
                    this.pip8FrameBuffer = new byte[e.BufferLen];
                }

                System.Runtime.InteropServices.Marshal.Copy(e.Buffer, this.pip8FrameBuffer, 0, e.BufferLen);

                if (this.pipFrameBufferHandler != null)
                {
                    bool updated = false;
                    var args = new VisioForge.Types.VideoFrameBufferEventArgs(e.Buffer, e.BufferLen, e.Width, e.Height, VisioForge.Shared.MFP.ImageHelper.GetStrideRGB(e.Width, PixelFormat.Format24bppRgb), VisioForge.Types.RAWImageColorSpace.RGB, 0, TimeSpan.FromSeconds(e.SampleTime), TimeSpan.FromSeconds(e.SampleTime) + TimeSpan.FromMilliseconds(40), TimeSpan.FromSeconds(e.SampleTime), ref updated, e.SourceStream);

                    this.pipFrameBufferHandler.Invoke(this, args);

                    if (args.UpdateData)
                    {
                        // Keeps pip8FrameBuffer in step with edits made by the buffer handler
                        // before the bitmap is built from it.
                        System.Runtime.InteropServices.Marshal.Copy(e.Buffer, this.pip8FrameBuffer, 0, e.BufferLen);
                    }
                }

                if (this.pipFrameBitmapHandler != null)
                {
                    try
                    {
                        if (this.pip8FrameBitmap == null || this.pip8FrameBitmap.Width != e.Width || this.pip8FrameBitmap.Height != e.Height || this.pip8FrameBitmap.PixelFormat != PixelFormat.Format24bppRgb)
                        {
                            if (this.pip8FrameBitmap != null)
                            {
                                this.pip8FrameBitmap.Dispose();
                                this.pip8FrameBitmap = null;
                            }

                            this.pip8FrameBitmap = new System.Drawing.Bitmap(e.Width, e.Height, PixelFormat.Format24bppRgb);
                        }

                        ImageHelper.ByteArrayToBitmap(this.pip8FrameBuffer, e.Width, e.Height, PixelFormat.Format24bppRgb, ref this.pip8FrameBitmap, false);

                        bool bitmapUpdated = false;
                        VisioForge.Types.VideoFrameBitmapEventArgs args = new VisioForge.Types.VideoFrameBitmapEventArgs(ref this.pip8FrameBitmap, 0, ref bitmapUpdated, e.SampleTime, e.SampleTime, e.SourceStream);
                        this.pipFrameBitmapHandler.Invoke(this, args);

                        if (args.UpdateData)
                        {
                            // Writes the handler's bitmap back into the native PIP8 buffer only
                            // when UpdateData is set.
                            ImageHelper.BitmapToIntPtr(this.pip8FrameBitmap, e.Buffer, e.Width, e.Height, PixelFormat.Format24bppRgb);
                        }
                    }
                    catch (Exception ex)
                    {
                        this.logger?.Error(Yvhy1V9XS29b4gJpIB.VjWYK5HMXtJ94eJJQv.OnVideoFrameBitmap + ex.Message);
                    }
                }

                MFP.FlipHorizontalRGB24(e.Buffer, e.Width, e.Height);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Creates a fresh reader on each call, configured from Barcode_Reader_Enabled and
        /// Barcode_Reader_Type, replacing whatever barcodeReader held before.
        /// </summary>
        private void AddBarcodeReader()
        {
            TrackFeature("AddBarcodeReader", "Barcode");

            this.barcodeReader = new BarcodeReaderVF
            {
                Enabled = Barcode_Reader_Enabled,
                BarcodeType = Barcode_Reader_Type,
            };
            // Detected barcodes are passed to BarcodeReader_OnBarcodeDetected through this
            // subscription.
            this.barcodeReader.OnBarcode += this.BarcodeReader_OnBarcodeDetected;
        }

        /// <summary>
        /// Each Add* step connects its filter to the pin in audioOutputPin, then releases that pin and
        /// stores the filter's output pin, so the next filter chains after it. If any step fails,
        /// the stored pin is left unchanged and the chain continues from the previous filter.
        /// </summary>
        private void AddAudioPCMConverter()
        {
            this.logger?.Debug("Adding audio PCM converter...");

            // Without settings, no filter is created and audioOutputPin is left as it was.
            if (this.Audio_PCM_Converter == null)
            {
                this.logger?.Error("Audio_PCM_Converter is null.");
                return;
            }

            this.audioPCMConverter = new DSAudioPCMConverter(this.logger)
            {
                BPS = this.Audio_PCM_Converter.BPS,
                Channels = this.Audio_PCM_Converter.Channels,
                SampleRate = this.Audio_PCM_Converter.SampleRate
            };

            // Init must succeed before connecting. ConnectIn returns 0 on success, and any other
            // value is treated as a failed connection.
            if (!this.audioPCMConverter.Init(this.filterGraph))
            {
                this.logger?.Error("Unable to create audio PCM converter.");
            }
            else if (this.audioPCMConverter.ConnectIn(this.filterGraph, this.audioOutputPin, false, false, null) != 0)
            {
                this.logger?.Error("Unable to connect audio PCM converter.");
            }
            else
            {
                // The old pin reference is released before GetOut overwrites the field; otherwise
                // that COM reference would be lost without being released.
                if (this.audioOutputPin != null)
                {
                    Marshal.ReleaseComObject(this.audioOutputPin);
                    this.audioOutputPin = null;
                }

                // Parameters are applied after the input is connected and before the output pin is
                // taken.
                this.audioPCMConverter.ApplyParameters();

                this.audioPCMConverter.GetOut(out this.audioOutputPin);
            }

            this.logger?.Debug("Adding audio PCM converter... Done.");
        }

        private void AddAudioEnhancer()
        {
            TrackFeature("AddAudioEnhancer", "AudioEnhancer");

            this.logger?.Debug($"Adding audio enhancer...");

            this.audioEnhancer = new DSAudioEnhancer(this.logger);
            // Creation and interface lookup are separate steps, and both must succeed before any
            // settings are copied or a connection is tried.
            if (!this.audioEnhancer.Init(this.filterGraph))
            {
                this.logger?.Error("Unable to create audio enhancer filter.");
            }
            else if (!this.audioEnhancer.InitIntf())
            {
                this.logger?.Error("Unable to get audio enhancer filter interface.");
            }
            else
            {
                // All five settings are set on the enhancer before ConnectIn, so they are in place
                // when the filter joins the chain.
                this.audioEnhancer.Normalize = this.L629PWkpi4;
                this.audioEnhancer.AutoGain = this.rq394YyNc4;
                this.audioEnhancer.InputGains = this.pwp9oJ5tAD;
                this.audioEnhancer.OutputGains = this.hyU9BFbJGf;
                this.audioEnhancer.Timeshift = this.uEJ9S2ZUhZ;

                if (this.audioEnhancer.ConnectIn(this.filterGraph, this.audioOutputPin, false, false, null) != 0)
                {
                    this.logger?.Error("Unable to connect audio enhancer filter.");
                }
                else
                {
                    // The previous pin is released only after a successful connection; on failure
                    // it stays stored for the next filter to use.
                    Marshal.ReleaseComObject(this.audioOutputPin);

                    this.audioEnhancer.GetOut(out this.audioOutputPin);
                }
            }

            this.logger?.Debug("Adding audio enhancer... Done.");
        }

        private void AddAudioChannelMapper()
        {
            TrackFeature("AddAudioChannelMapper", "AudioChannelMapper");

            this.logger?.Debug($"Adding audio channel mapper...");

            // A count of 0 means match the input: the channel count is read from the current
            // output pin (e.g. a stereo pin gives 2) and stored back into Audio_Channel_Mapper.
            if (this.Audio_Channel_Mapper.OutputChannelsCount == 0)
            {
                PinHelper.GetPinAudioInfo(this.audioOutputPin, out var channels, out _, out _);
                Audio_Channel_Mapper.OutputChannelsCount = channels;
            }

            // If the pin reports no channels either, no filter is created and the current pin is
            // kept for the next step.
            if (this.Audio_Channel_Mapper.OutputChannelsCount == 0)
            {
                this.logger?.Error("Channels amount is 0, unable to add audio channel mapper");
                return;
            }

            // The mapper receives the whole Audio_Channel_Mapper settings object, including any
            // channel count filled in above.
            this.audioChannelMapper = new DSAudioChannelMapper(this.Audio_Channel_Mapper, this.logger);

            if (!this.audioChannelMapper.Init(this.filterGraph))
            {
                this.logger?.Error("Unable to create audio channel mapper filter.");
            }
            else if (this.audioChannelMapper.ConnectIn(this.filterGraph, this.audioOutputPin, false, false, null) != 0)
            {
                this.logger?.Error("Unable to connect audio channel mapper filter.");
            }
            else
            {
                Marshal.ReleaseComObject(this.audioOutputPin);

                this.audioChannelMapper.GetOut(out this.audioOutputPin);

                // Unlike the PCM converter, which applies its parameters before taking the output
                // pin, the mapping here is applied after GetOut.
                this.audioChannelMapper.Apply();
            }

            this.logger?.Debug("Adding audio channel mapper... Done.");
        }
    }
}
#pragma warning restore CA1416 // Проверка совместимости платформы
