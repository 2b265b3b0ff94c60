/*
 * Handles progress reporting and per-frame video processing for the editor. _DataGrabber_Buffer
 * takes each grabbed frame, which it treats as 24-bit RGB. It overlays image-track pictures and a
 * 120x30 picture, then applies chroma key, motion detection and the enabled effects, and passes
 * the frame to each subscribed handler group. Handler edits are copied back into the native
 * buffer. onProgressHandlers is fed three ways: Application_Idle polling graphMediaSeeking, the
 * WMV9 callback, and the grabber itself in Cut mode when no seeking interface exists or output is
 * AVI_PCM. ChromaKey_Process and _process_MD read the frame size that the grabber stores in
 * grabberFrameWidth and grabberFrameHeight.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using VisioForge.MediaFramework;
using VisioForge.Shared.MFP;
using VisioForge.MediaFramework.Classes;
using VisioForge.Types;

#endregion

#pragma warning disable 1591

namespace VisioForge.Controls.VideoEdit
{
    /// <summary>
    /// This class can be used to edit or cut video fragments. Class is able to save output into video file and to display realtime ouput on callback.
    /// </summary>
    public sealed partial class VideoEditSlave : IDisposable
    {
        #region Indirect methods

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void WMV8Profile_Init()
        {
            List<string> names;
            List<string> descriptions;

            SharedResources.WMV8Profiles(out names, out descriptions);

            // Names and descriptions are paired by index, so lists of unequal length add nothing
            // at all rather than misalign.
            if (names.Count != descriptions.Count)
            {
                return;
            }

            int c = 0;

            while (c < names.Count)
            {
                var v = new DSWMV8Profile();

                v.Name = names[c];
                v.Description = descriptions[c];

                this.wmv8ProfileList.Add(v);

                c++;
            }

            // The IDs are assigned by fixed index from 0 to 26, so they rely on the profile list
            // holding at least 27 entries in the expected order.
            if (this.wmv8ProfileList.Count > 0)
            {
                this.wmv8ProfileList[0].ID = new Guid("FEEDBCDF-3FAC-4c93-AC0D-47941EC72C0B");
                this.wmv8ProfileList[1].ID = new Guid("AEE16DFA-2C14-4a2f-AD3F-A3034031784F");
                this.wmv8ProfileList[2].ID = new Guid("D66920C4-C21F-4ec8-A0B4-95CF2BD57FC4");
                this.wmv8ProfileList[3].ID = new Guid("5BDB5A0E-979E-47d3-9596-73B386392A55");
                this.wmv8ProfileList[4].ID = new Guid("D8722C69-2419-4b36-B4E0-6E17B60564E5");
                this.wmv8ProfileList[5].ID = new Guid("3DF678D9-1352-4186-BBF8-74F0C19B6AE2");
                this.wmv8ProfileList[6].ID = new Guid("254E8A96-2612-405c-8039-F0BF725CED7D");
                this.wmv8ProfileList[7].ID = new Guid("A2E300B4-C2D4-4fc0-B5DD-ECBD948DC0DF");
                this.wmv8ProfileList[8].ID = new Guid("BBC75500-33D2-4466-B86B-122B201CC9AE");
                this.wmv8ProfileList[9].ID = new Guid("29B00C2B-09A9-48bd-AD09-CDAE117D1DA7");
                this.wmv8ProfileList[10].ID = new Guid("74D01102-E71A-4820-8F0D-13D2EC1E4872");
                this.wmv8ProfileList[11].ID = new Guid("C8C2985F-E5D9-4538-9E23-9B21BF78F745");
                this.wmv8ProfileList[12].ID = new Guid("931D1BEE-617A-4bcd-9905-CCD0786683EE");
                this.wmv8ProfileList[13].ID = new Guid("9227C692-AE62-4f72-A7EA-736062D0E21E");
                this.wmv8ProfileList[14].ID = new Guid("EC298949-639B-45e2-96FD-4AB32D5919C2");
                this.wmv8ProfileList[15].ID = new Guid("7EA3126D-E1BA-4716-89AF-F65CEE0C0C67");
                this.wmv8ProfileList[16].ID = new Guid("7E4CAB5C-35DC-45bb-A7C0-19B28070D0CC");
                this.wmv8ProfileList[17].ID = new Guid("60907F9F-B352-47e5-B210-0EF1F47E9F9D");
                this.wmv8ProfileList[18].ID = new Guid("5EE06BE5-492B-480a-8A8F-12F373ECF9D4");
                this.wmv8ProfileList[19].ID = new Guid("09BB5BC4-3176-457f-8DD6-3CD919123E2D");
                this.wmv8ProfileList[20].ID = new Guid("1FC81930-61F2-436f-9D33-349F2A1C0F10");
                this.wmv8ProfileList[21].ID = new Guid("407B9450-8BDC-4ee5-88B8-6F527BD941F2");
                this.wmv8ProfileList[22].ID = new Guid("8C45B4C7-4AEB-4f78-A5EC-88420B9DADEF");
                this.wmv8ProfileList[23].ID = new Guid("6E2A6955-81DF-4943-BA50-68A986A708F6");
                this.wmv8ProfileList[24].ID = new Guid("3510A862-5850-4886-835F-D78EC6A64042");
                this.wmv8ProfileList[25].ID = new Guid("0F10D9D3-3B04-4fb0-A3D3-88D4AC854ACC");
                this.wmv8ProfileList[26].ID = new Guid("048439BA-309C-440e-9CB4-3DCCA3756423");
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void _WMV9_ProgressCallback(object sender, ProgressEventArgs e)
        {
            if (this.onProgressHandlers != null)
            {
                if (e.Progress > 0)
                {
                    this.onProgressHandlers(this, new ProgressEventArgs(e.Progress));
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void _ProgressTimer_Tick()
        {
            Application_Idle(null, null);

            Application.DoEvents();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Application_Idle(object sender, EventArgs e)
        {
            try
            {
                if (this.onProgressHandlers != null)
                {
                    // Without graphMediaSeeking, or when writing AVI_PCM, progress comes from
                    // _DataGrabber_Buffer instead, so this poll stays silent.
                    if (this.graphMediaSeeking == null || this.Output_Format == VFVideoEditOutputFormat.AVI_PCM)
                    {
                        return;
                    }

                    int newval = 0;

                    long duration = 0;

                    this.graphMediaSeeking.GetDuration(out duration);

                    long stream_time = 0;

                    this.graphMediaSeeking.GetCurrentPosition(out stream_time);

                    // A zero duration falls back to timelineDuration, so the percentage still has a
                    // divisor.
                    if (duration == 0)
                    {
                        duration = this.timelineDuration;
                    }

                    // A duration that is still zero or negative after the fallback leaves newval
                    // at 0, which is never reported.
                    if (duration > 0)
                    {
                        newval = (int)((stream_time / (double)duration) * 100.0);
                    }

                    // In Cut mode progress only moves forward: a position of 40 after 45 was
                    // reported is ignored. Other modes report each positive reading, even one
                    // lower than the last.
                    if (this.Mode == VFVideoEditMode.Cut)
                    {
                        if (newval > this.currentProgress)
                        {
                            this.currentProgress = newval;

                            if (this.currentProgress > 0)
                            {
                                this.onProgressHandlers(this, new ProgressEventArgs(this.currentProgress));
                            }
                        }
                    }
                    else
                    {
                        this.currentProgress = newval;

                        if (this.currentProgress > 0)
                        {
                            this.onProgressHandlers(this, new ProgressEventArgs(this.currentProgress));
                        }
                    }

                    // Pumps pending messages so handlers that update controls are painted while
                    // the graph keeps running.
                    Application.DoEvents();
                }
            }
            catch (Exception)
            {
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Application_Idle_real(object e)
        {
            this.graphEventWorker.BeginInvoke(new WorkerProgressDelegate(this.graphEventWorker.ProgressDelegateMethod), null);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void prepareChromaKey()
        {
            if (this.ChromaKey_Enabled)
            {
                this.chromaKeyProcessor = new MFPChromaKey()
                {
                    ImageFilename = this.ChromaKey_ImageFilename, Color = this.ChromaKey_Color, ContrastHigh = this.ChromaKey_ContrastHigh, ContrastLow = this.ChromaKey_ContrastLow
                };
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ChromaKey_Process(IntPtr Data)
        {
            try
            {
                if (this.chromaKeyProcessor != null)
                {
                    this.chromaKeyProcessor.ApplyInPlace(Data, this.grabberFrameWidth, this.grabberFrameHeight);
                }
            }
            catch
            {
            }
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void _process_MD(IntPtr buffer)
        {
            try
            {
                if (this.frameMotionDetector != null)
                {
                    this.frameMotionDetector.RunFilter(buffer, this.grabberFrameWidth, this.grabberFrameHeight);
                }
            }
            catch
            {
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void _DataGrabber_Buffer(object sender, SampleGrabberBufferCBEventArgs e)
        {
            try
            {
                if (e.Buffer == IntPtr.Zero || this.Status != VFVideoEditStatus.Edited || e.Width == 0 || e.Height == 0)
                {
                    return;
                }

                // Frame size is taken from each sample, so the stored sizes used by the chroma key
                // and motion detection steps follow any size change.
                int width = this.grabberFrameWidth = this.currentVideoWidth = e.Width;
                int height = this.grabberFrameHeight = this.currentVideoHeight = e.Height;

                PixelFormat pix_fmt = PixelFormat.Format24bppRgb;

                this.grabberPixelFormat = pix_fmt;

                // The managed copy buffer is reused and only reallocated when the sample length
                // changes.
                if (this.grabberFrameBuffer == null || this.grabberFrameBuffer.Length != e.BufferLen)
                {
                    this.grabberFrameBuffer = new byte[e.BufferLen];
                }

                // The buffer goes through FlipHorizontalRGB24 here, and again as the last step, so
                // every step in between works on the flipped data.
                MFP.FlipHorizontalRGB24(e.Buffer, e.Width, e.Height);

                // onVideoFrameBufferOriginalHandlers see the frame before any overlay or effect.
                // Their time value is SampleTime scaled by 1000.
                if (this.onVideoFrameBufferOriginalHandlers != null)
                {
                    var v = new VideoFrameBufferIntPtrEventArgs(e.Buffer, e.BufferLen, width, height, pix_fmt, (int)(e.SampleTime * 1000), 0L, e.SourceName);

                    this.onVideoFrameBufferOriginalHandlers(this, v);
                }

                if (this.desTrackList.Count > 0)
                {
                    // Time is scaled by 1000 and then by 10000 into track units. The end time is
                    // padded by one frame length: at 25 fps, 1000/25 adds 40 before scaling, so
                    // SampleTime 2.5 with an end of 2.5 gives a start of 25,000,000 and an end of
                    // 25,400,000.
                    long time_start = (long)(e.SampleTime * 1000), time_end = (long)(e.MediaSampleEndTime * 1000) + (long)(1000 / this.Video_FrameRate);

                    time_start *= 10000;
                    time_end *= 10000;

                    foreach (VFDESTrack track in this.desTrackList)
                    {
                        // Only the first Images track whose range fully contains the frame is
                        // used. The outer break leaves the loop after that track even when none of
                        // its images was drawn.
                        if (track.StreamType == VFVideoEditStreamType.Images && time_start >= track.StartTime && time_end <= track.StopTime)
                        {
                            foreach (VFImageInTrack image in track.Images)
                            {
                                if (time_start < image.StartTime || time_end > image.StopTime)
                                {
                                    continue;
                                }

                                // Images are loaded lazily at the current frame size. One that
                                // still fails to load is skipped, and the next matching image is
                                // tried.
                                if (!image.Loaded)
                                {
                                    image.Load(width, height);
                                }

                                if (!image.Loaded)
                                {
                                    continue;
                                }

                                // The first loaded image covering the frame is drawn at the
                                // top-left corner at full frame size, and later images in the
                                // track are not drawn.
                                MFP.Draw_RGB24OnRGB24S(image.vfi, width, height, ImageHelper.GetStrideRGB24(width), e.Buffer, width, height, ImageHelper.GetStrideRGB24(width), 0, 0);
                                break;
                            }

                            break;
                        }
                    }
                }

                // When OI7qkmv28F is positive, WLqJJYSgvc is drawn as a 120x30 picture at the
                // top-left corner over every frame.
                if (this.OI7qkmv28F > 0)
                {
                    MFP.Draw_RGB24OnRGB24S(this.WLqJJYSgvc, 120, 30, ImageHelper.GetStrideRGB24(120), e.Buffer, width, height, ImageHelper.GetStrideRGB24(width), 0, 0);
                }

                if (this.chromaKeyProcessor != null)
                {
                    this.ChromaKey_Process(e.Buffer);
                }

                if (this.frameMotionDetector != null)
                {
                    this._process_MD(e.Buffer);
                }

                if (this.mfpEffectsProcessor != null && this.Video_Effects_Enabled)
                {
                    // run all video effects
                    for (int i = 0; i < this.DFo9nx7GU6.Count; i ++)
                    {
                        if (this.DFo9nx7GU6[i].Enabled)
                        {
                            if ((this.DFo9nx7GU6[i].StartTime <= (e.SampleTime * 1000) && this.DFo9nx7GU6[i].StopTime >= (e.SampleTime * 1000)) || (this.DFo9nx7GU6[i].StartTime == 0 && this.DFo9nx7GU6[i].StopTime == 0))
                            {
                                try
                                {
                                    this.mfpEffectsProcessor.Process(e.Buffer, width, height, ImageHelper.GetStrideRGB24(width), this.DFo9nx7GU6[i], TimeSpan.FromMilliseconds((int)(e.SampleTime / 1000)), 0);
                                }
                                catch
                                {
                                    Cwrq9A2HZC.Error("Unable to apply video effect: " + this.DFo9nx7GU6[i].Type);
                                }
                            }
                        }
                    }
                }

                // Motion detection runs after the effects, so it sees the frame as modified so
                // far.
                this.AForge_Motion_Detection_ProcessFrame(ref e);

                // The managed copy taken here feeds the barcode reader and the buffer handlers,
                // and includes all changes made above.
                Marshal.Copy(e.Buffer, this.grabberFrameBuffer, 0, e.BufferLen);

                if (this.frameBarcodeReader != null)
                {
                    this.frameBarcodeReader.Process(this.grabberFrameBuffer, width, height);
                }

                if (this.Mode == VFVideoEditMode.Cut)
                {
                    if (this.graphMediaSeeking == null || this.Output_Format == VFVideoEditOutputFormat.AVI_PCM)
                    {
                        if (this.onProgressHandlers != null)
                        {
                            // SampleTime is scaled to 100 ns units before dividing by timelineDuration.
                            // For example, 30 s gives 300,000,000, and over 1,200,000,000 that is
                            // 0.25, reported as 25.
                            int videoEditProgress = (int)(((Double) e.SampleTime * 1000 * 10000 / this.timelineDuration) * 100);

                            // Only positive progress is posted, through BeginInvoke, so handlers
                            // run off the grabber thread and do not delay the frame.
                            if (videoEditProgress > 0)
                            {
                                this.graphEventWorker.BeginInvoke(
                                    new WorkerProgressFFDelegate(
                                        this.graphEventWorker.ProgressDelegateMethodFF), videoEditProgress);
                            }
                        }
                    }
                }

                if (this.onVideoFrameBufferHandlers != null)
                {
                    // The handler receives grabberFrameBuffer by reference. If it sets UpdateData,
                    // its edits are copied back into the native buffer so later steps and the
                    // output carry them.
                    bool updateData = false;

                    var v = new VideoFrameBufferEventArgs(ref this.grabberFrameBuffer, width, height, pix_fmt, 0L, 0L, ref updateData, string.Empty);

                    this.onVideoFrameBufferHandlers(this, v);

                    if (v.UpdateData)
                    {
                        Marshal.Copy(this.grabberFrameBuffer, 0, e.Buffer, e.BufferLen);
                    }
                }

                if (this.onVideoFrameBitmapHandlers != null)
                {
                    try
                    {
                        if (this.frameEventBitmap != null)
                        {
                            // The event bitmap is reused across frames and only disposed and
                            // recreated when the width, height or pixel format changes.
                            if (this.frameEventBitmap.Height != height || this.frameEventBitmap.Width != width || this.frameEventBitmap.PixelFormat != pix_fmt)
                            {
                                this.frameEventBitmap.Dispose();
                                this.frameEventBitmap = null;
                            }
                        }

                        if (this.frameEventBitmap == null)
                        {
                            this.frameEventBitmap = new Bitmap(width, height, pix_fmt);
                        }

                        ImageHelper.ByteArrayToBitmap(this.grabberFrameBuffer, width, height, pix_fmt, ref this.frameEventBitmap);

                        bool updateData = false;

                        // The bitmap event gets SampleTime scaled by 1000 as both of its time
                        // values. Errors here are passed to Cwrq9A2HZC.Error and do not stop the
                        // rest of the frame.
                        var v = new VideoFrameBitmapEventArgs(ref this.frameEventBitmap, ref updateData, (long)(e.SampleTime * 1000), (long)(e.SampleTime * 1000), String.Empty);

                        this.onVideoFrameBitmapHandlers(this, v);

                        if (v.UpdateData)
                        {
                            // update input buffer from bitmap
                            ImageHelper.BitmapToIntPtr(this.frameEventBitmap, e.Buffer, width, height, pix_fmt);
                        }
                    }
                    catch (Exception ex)
                    {
                        Cwrq9A2HZC.Error("OnVideoFrameBitmap: " + ex.Message);
                    }
                }

                if (this.onVideoFrameBufferWPFHandlers != null)
                {
                    // The managed copy is refreshed first because the bitmap handlers may have
                    // written into the native buffer after the earlier copy, which would otherwise
                    // leave grabberFrameBuffer out of date.
                    Marshal.Copy(e.Buffer, this.grabberFrameBuffer, 0, e.BufferLen);

                    bool updateData = false;

                    var v = new VideoFrameBufferEventArgs(ref this.grabberFrameBuffer, width, height, pix_fmt, 0L, 0L, ref updateData, string.Empty);

                    this.onVideoFrameBufferWPFHandlers(this, v);

                    if (v.UpdateData)
                    {
                        Marshal.Copy(this.grabberFrameBuffer, 0, e.Buffer, e.BufferLen);
                    }
                }

                if (this.onVideoFrameBuffer32Handlers != null)
                {
                    // A 32-bit frame needs 4 bytes per pixel: 640x480 gives 1,228,800 bytes. Both
                    // the managed array and the unmanaged block are resized only when that length
                    // changes.
                    int len = width * height * 4;

                    if (this.frameBufferRGB32 == null || this.frameBufferRGB32.Length != len)
                    {
                        this.frameBufferRGB32 = new byte[len];
                    }

                    if (this.frameBufferRGB32Ptr == IntPtr.Zero || this.frameBufferRGB32Size != len)
                    {
                        this.frameBufferRGB32Size = width * height * 4;
                        this.frameBufferRGB32Ptr = Marshal.AllocCoTaskMem(this.frameBufferRGB32Size);
                    }

                    // The frame is converted into the unmanaged block and then copied into the
                    // managed array that the handlers receive.
                    MFP.RGB24ToRGB32(e.Buffer, this.frameBufferRGB32Ptr, width, height);

                    Marshal.Copy(this.frameBufferRGB32Ptr, this.frameBufferRGB32, 0, this.frameBufferRGB32Size);

                    if (this.onVideoFrameBuffer32Handlers != null)
                    {
                        bool updateData = false;

                        // Unlike the other handler groups, this one receives both a start and an
                        // end time, each scaled by 1000.
                        var v = new VideoFrameBufferEventArgs(ref this.frameBufferRGB32, width, height, PixelFormat.Format32bppArgb, (long)(e.SampleTime * 1000), (long)(e.MediaSampleEndTime * 1000), ref updateData, string.Empty);

                        this.onVideoFrameBuffer32Handlers(this, v);

                        // Edits are copied back into the unmanaged block and converted back to
                        // 24-bit in the native buffer.
                        if (v.UpdateData)
                        {
                            Marshal.Copy(this.frameBufferRGB32, 0, this.frameBufferRGB32Ptr, this.frameBufferRGB32Size);
                            
                            MFP.RGB32ToRGB24(this.frameBufferRGB32Ptr, e.Buffer, width, height);
                        }
                    }
                }

                // This second flip runs after all handlers, so handler write-backs, which were
                // made on the flipped frame, are flipped along with everything else.
                MFP.FlipHorizontalRGB24(e.Buffer, e.Width, e.Height);
            }
            catch
            {
            }
        }
        #endregion
    }
}
