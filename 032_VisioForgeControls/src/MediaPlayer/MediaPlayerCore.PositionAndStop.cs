/*
 * Seeks, changes playback rate, stops and grabs frames for a DirectShow-based player, and picks a
 * path by Source_Mode: a DVD navigator, a timeshift source filter, or the graph's seeking
 * interface held in graphSeeking. Time seeks and frame seeks both go through graphSeeking for file
 * sources. A frame seek switches the time format to frames and then back to MediaTime. The
 * seekInProgress flag guards against overlapping seeks, while stopInProgress and graphStopLock
 * guard against overlapping stops. Stopping halts the graph, detaches event handling, closes the
 * source and clears effects, then raises OnStop with the position captured beforehand.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

using VisioForge.MediaFramework;
using VisioForge.MediaFramework.Classes;
using DirectShowLib;
using DirectShowLib.Dvd;
using VisioForge.Shared.MFP;
using Serilog;
using VisioForge.Types;
using VisioForge.Types.VideoEffects;

namespace VisioForge.Controls.MediaPlayer
{
    public partial class MediaPlayerCore : IDisposable, IMediaPlayerCore
    {
        /// <summary>
        /// Seeks to an absolute time and returns true on success. The finally block clears the flag
        /// set below on every exit, including the early false return for timeshift and any
        /// exception, which is swallowed and reported as false.
        /// </summary>
        public bool Position_Set_Time(TimeSpan position)
        {
            int iRetVal;
            bool bRetVal = false;

            // A call that arrives while another seek is still running returns true at once without
            // seeking.
            if (this.seekInProgress)
            {
                return true;
            }

            try
            {
                this.seekInProgress = true;

                if (this.Source_Mode == VFMediaPlayerSource.DVD_DS)
                {
                    if (this.dvdNavigatorControl != null)
                    {
                        DvdHMSFTimeCode timecodeAtTime; // for calculated time
                        IDvdCmd pCmd;

                        // convert the long to the DVD timecode
                        timecodeAtTime = this.Helpful_SecondsToDVDTime((long)(position.TotalMilliseconds / 1000));

                        // The position is cut to whole seconds before conversion, so 90.7 s seeks
                        // to 90 s. A PlayAtTime result of 0 counts as success, and any other value
                        // is logged.
                        iRetVal = this.dvdNavigatorControl.PlayAtTime(timecodeAtTime, DvdCmdFlags.Flush, out pCmd);
                        if (iRetVal == 0)
                        {
                            bRetVal = true;
                        }
                        else
                        {
                            if (this.Logger != null)
                            {
                                this.Logger.Error("MF: Unable to seek");
                            }
                        }

                        // PlayAtTime may hand back a command object, and it is released here
                        // whether or not the seek succeeded.
                        if (pCmd != null)
                        {
                            Marshal.ReleaseComObject(pCmd);
                            pCmd = null; // release it now.
                        }
                    }
                }
                else if (this.Source_Mode == VFMediaPlayerSource.Timeshift)
                {
                    if (this.sbeSourceFilter == null || this.sbeSourceFilter.Filter == null)
                    {
                        return false;
                    }

                    // The timeshift source takes milliseconds directly, so 1.5 s is passed as
                    // 1500.
                    bRetVal = this.sbeSourceFilter.Position_Set((long)position.TotalMilliseconds);
                }
                else
                {
                    long timeposition;
                    long currentposition = 0L;

                    // MediaTime uses 100-nanosecond units, so milliseconds are multiplied by
                    // 10000: 1.5 s gives 1500 ms and then 15,000,000.
                    timeposition = (long)(position.TotalMilliseconds * 10000);

                    if (this.graphSeeking != null)
                    {
                        // A failure to switch to MediaTime is only logged, and the seek is still
                        // tried in whatever format is active.
                        iRetVal = this.graphSeeking.SetTimeFormat(TimeFormat.MediaTime);

                        if (iRetVal != 0)
                        {
                            if (this.Logger != null)
                            {
                                this.Logger.Error("Unable to set seeking time format - MediaTime");
                            }
                        }

                        // NoPositioning leaves the stop position unchanged, so only the current
                        // position moves. Any non-negative HRESULT counts as success, not just
                        // zero.
                        iRetVal = this.graphSeeking.SetPositions(new DsLong(timeposition), AMSeekingSeekingFlags.AbsolutePositioning,
                            new DsLong(currentposition), AMSeekingSeekingFlags.NoPositioning);

                        if (iRetVal >= 0)
                        {
                            bRetVal = true;
                        }
                        else
                        {
                            if (this.Logger != null)
                            {
                                this.Logger.Error("MF: Unable to seek");
                            }
                        }

                        // GetExtension returns null for a null path and the null-conditional keeps
                        // ext null, so no pause happens then. For .wmv and .asf files, matched
                        // without regard to case, the call blocks an extra 300 ms after seeking
                        // while the seek flag is still set.
                        string ext = Path.GetExtension(this.currentFilenameOrURL)?.ToLowerInvariant();
                        if (ext == ".wmv" || ext == ".asf")
                        {
                            Thread.Sleep(300);
                        }
                    }
                }
            }
            catch
            {
                bRetVal = false;
            }
            finally
            {
                this.seekInProgress = false;
            }

            return bRetVal;
        }

        /// <summary>
        /// Runs the frame seek on a thread pool thread, and the returned task yields the same bool.
        /// </summary>
        public Task<bool> Position_Set_FrameAsync(long position)
        {
            return Task.Run(() => this.Position_Set_Frame(position));
        }

        /// <summary>
        /// Seeks to a frame index rather than a time, and only for the File_DS, LAV and
        /// Encrypted_File_DS modes. Any other mode, or a missing graphSeeking, returns false; any
        /// exception also returns false.
        /// </summary>
        public bool Position_Set_Frame(long position)
        {
            try
            {
                long currentposition;
                long timeposition;

                int iRetVal;

                if (this.Source_Mode != VFMediaPlayerSource.File_DS &&
                    this.Source_Mode != VFMediaPlayerSource.LAV &&
                    this.Source_Mode != VFMediaPlayerSource.Encrypted_File_DS)
                {
                    return false;
                }

                timeposition = position; // frame index
                currentposition = 0;

                if (this.graphSeeking == null)
                {
                    return false;
                }

                // In the frame format, position 250 is frame 250, which is 10 s into a 25 fps
                // stream. If a decoder rejects the frame format, the failure is logged and the
                // seek is still tried.
                iRetVal = this.graphSeeking.SetTimeFormat(TimeFormat.Frame);

                if (iRetVal != 0)
                {
                    if (this.Logger != null)
                    {
                        this.Logger.Error("Unable to set seeking time format - Frame. Some decoders do not support it! Please get time in milliseconds");
                    }
                }

                iRetVal = this.graphSeeking.SetPositions(new DsLong(timeposition), AMSeekingSeekingFlags.AbsolutePositioning,
                    new DsLong(currentposition), AMSeekingSeekingFlags.NoPositioning);

                if (iRetVal != 0)
                {
                    if (this.Logger != null)
                    {
                        this.Logger.Error("Unable to set position");
                    }
                }

                // The format goes back to MediaTime, the units Position_Set_Time also uses. The
                // method returns false only when this step fails; a failed SetPositions above is
                // only logged.
                iRetVal = this.graphSeeking.SetTimeFormat(TimeFormat.MediaTime);

                if (iRetVal != 0)
                {
                    if (this.Logger != null)
                    {
                        this.Logger.Error("Unable to set seeking time format - MediaTime");
                    }

                    return false;
                }

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Set application "License key"
        /// </summary>
        /// <param name="licenseKey">License key</param>
        /// <param name="username">Username</param>
        /// <param name="email">Email</param>
        public void SetLicenseKey(string licenseKey, string username, string email)
        {
            // The three values are only stored in these fields, and nothing here checks them.
            this.jolDed4bPV = licenseKey;
            this.yaLDhVk0eG = username;
            this.dPWD7IIkZA = email;
        }

        /// <summary>
        /// Changes the playback rate, for example 2.0 for double speed or 0.5 for half. If the
        /// graph is not paused, it is paused first and resumed afterwards; an already paused graph
        /// stays paused.
        /// </summary>
        public bool SetSpeed(double speed)
        {
            try
            {
                if (this.graphSeeking == null)
                {
                    return false;
                }

                bool result;
                bool needResume = false;
                if (this.Status != VFMediaPlayerStatus.Pause)
                {
                    needResume = true;
                    this.graphControl.Pause();
                    this.Status = VFMediaPlayerStatus.Pause;
                }

                try
                {
                    // Any SetRate result other than 0 counts as failure. An exception from SetRate
                    // is caught here, so the resume step below still runs.
                    if (this.graphSeeking.SetRate(speed) != 0)
                    {
                        result = false;
                    }
                    else
                    {
                        result = true;
                    }
                }
                catch
                {
                    result = false;
                }

                // Only a graph that this method paused is resumed, and Status moves back to Play
                // with it.
                if (needResume && this.Status != VFMediaPlayerStatus.Play)
                {
                    this.graphControl.Run();
                    this.Status = VFMediaPlayerStatus.Play;
                }

                return result;
            }
            catch
            {
                return false;
            }
        }

        public void Test()
        {
            // Queues ec on a thread pool thread and returns without waiting for it or observing
            // its result.
            Task.Run(new Action(this.ec));
        }

        public Task StopAsync()
        {
            // Runs Stop on a thread pool thread. The task completes when Stop returns, including
            // the early return when a stop is already running.
            return Task.Run(this.Stop);
        }

        public void Stop()
        {
            // The flag is read outside the lock. A call that sees a stop already running logs and
            // returns at once. A call that arrives just before StopIntl sets the flag waits on
            // graphStopLock and then runs StopIntl itself.
            if (this.stopInProgress)
            {
                if (this.Logger != null)
                {
                    this.Logger.Error("Unable to perform Stop because stopping is in progress.");
                }

                return;
            }

            lock (this.graphStopLock)
            {
                this.StopIntl();
            }
        }

        /// <summary>
        /// Tears down playback only when Status is Play or Pause; in any other state it only resets
        /// the flags at the end. Most teardown steps have their own catch, so when one of them
        /// fails, the error is logged and the following steps still run.
        /// </summary>
        private void StopIntl()
        {
            TimeSpan currentPosition;

            this.stopInProgress = true;

            try
            {
                this.UvaTvvoGVJ = false;

                if (this.Status == VFMediaPlayerStatus.Play || this.Status == VFMediaPlayerStatus.Pause)
                {
                    try
                    {
                        if (this.videoEffectsProFilter != null)
                        {
                            this.videoEffectsProFilter.Clear();
                        }
                    }
                    catch (Exception ex)
                    {
                        if (this.Logger != null)
                        {
                            this.Logger.Error(ex, ex.Message);
                        }
                    }

                    // The position is read before the graph stops and Close runs, and only when
                    // OnStop has subscribers, so the event can report where playback ended. If the
                    // read fails, the position stays at zero.
                    currentPosition = TimeSpan.Zero;

                    if (this.OnStop != null)
                    {
                        try
                        {
                            currentPosition = this.Position_Get_Time();
                        }
                        catch (Exception ex)
                        {
                            if (this.Logger != null)
                            {
                                this.Logger.Error(ex.ToString(), ex);
                            }
                        }
                    }

                    try
                    {
                        if (this.graphControl != null)
                        {
                            FilterState state;
                            this.graphControl.GetState(0, out state);
                            // Stop is requested only for a running or paused graph, with
                            // StopWhenReady called first and then Stop.
                            if (state == FilterState.Running || state == FilterState.Paused)
                            {
                                this.graphControl.StopWhenReady();
                                this.graphControl.Stop();
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        if (this.Logger != null)
                        {
                            this.Logger.Error(ex.Message, ex);
                        }
                    }

                    try
                    {
                        if (this.playerEventWorker != null)
                        {
                            // The handler is detached before the wait, so graph events raised
                            // during teardown no longer reach OnDSEventCode. The wait uses -1,
                            // meaning no timeout.
                            this.playerEventWorker.OnDSEventCode -= this.OnDSEventCode;

                            if (this.playerEventWorker.MediaEventEx != null)
                            {
                                EventCode evCode;
                                this.playerEventWorker.MediaEventEx.WaitForCompletion(-1, out evCode);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        if (this.Logger != null)
                        {
                            this.Logger.Error(ex.ToString(), ex);
                        }
                    }

                    this.Close();

                    if (this.LGpTAhTo2r != null)
                    {
                        // When this runs off the owning thread, Refresh goes through Invoke, so
                        // the stop blocks until that thread has run it.
                        if (this.LGpTAhTo2r.InvokeRequired)
                        {
                            this.LGpTAhTo2r.Invoke(new Action(() =>
                            {
                                this.LGpTAhTo2r.Refresh();
                            }));
                        }
                        else
                        {
                            this.LGpTAhTo2r.Refresh();
                        }
                    }

                    try
                    {
                        if (this.addedVideoEffects.Any())
                        {
                            if (this.Logger != null)
                            {
                                this.Logger.Debug("Clear - Video effects list");
                            }

                            this.Video_Effects_Clear();
                        }
                    }
                    catch (Exception ex)
                    {
                        if (this.Logger != null)
                        {
                            this.Logger.Error(ex.Message, ex);
                        }
                    }

                    this.Source_Stream = null;
                    // Status becomes Stop before OnStop is raised, so handlers already see the
                    // stopped state.
                    this.Status = VFMediaPlayerStatus.Stop;

                    // OnMediaStop event
                    EventHandler<MediaPlayerStopEventArgs> handler = this.OnStop;
                    // Because the handler was copied into a local first, a subscriber removed
                    // between the null check and the call cannot cause a null invocation.
                    if (handler != null)
                    {
                        handler(this, new MediaPlayerStopEventArgs(currentPosition));
                    }
                }
            }
            catch
            {
                if (this.Logger != null)
                {
                    this.Logger.Error("Unable to stop playback.");
                }
            }

            // These resets sit outside the try, so stopInProgress is cleared even after a failed
            // stop and later Stop calls are accepted again.
            this.stopInProgress = false;
            this.fQcTjckTW6 = false;
        }

        /// <summary>
        /// Asks the main renderer for its current frame. If there is no renderer or the call
        /// throws, timestamp stays zero and null is returned.
        /// </summary>
        public Bitmap Frame_GetCurrentFromRenderer(out TimeSpan timestamp)
        {
            timestamp = TimeSpan.Zero;

            try
            {
                if (this.mainVideoRenderer != null)
                {
                    return this.mainVideoRenderer.GetFrame(out timestamp);
                }
            }
            catch (Exception ex)
            {
                if (this.Logger != null)
                {
                    this.Logger.Error(ex, ex.Message);
                }

                return null;
            }

            return null;
        }

        public Bitmap Frame_GetCurrent()
        {
            try
            {
                // A zero width or height means no frame size has been stored, so there is nothing
                // to convert.
                if (this.lastFrameWidth == 0 || this.lastFrameHeight == 0)
                {
                    if (this.Logger != null)
                    {
                        this.Logger.Error("Unable to get video frame. Width/height is zero. Be sure that sample grabbing enabled.");
                    }

                    return null;
                }

                // The cached bitmap is reused while its size and pixel format match. A change, say
                // from 1920x1080 to 1280x720, disposes the old bitmap and allocates a new one.
                if (this.lastFrameBitmap == null ||
                    this.lastFrameBitmap.Width != this.lastFrameWidth ||
                    this.lastFrameBitmap.Height != this.lastFrameHeight ||
                    this.lastFrameBitmap.PixelFormat != this.lastFramePixelFormat)
                {
                    if (this.lastFrameBitmap != null)
                    {
                        this.lastFrameBitmap.Dispose();
                        this.lastFrameBitmap = null;
                    }

                    this.lastFrameBitmap = new Bitmap(this.lastFrameWidth, this.lastFrameHeight, this.lastFramePixelFormat);
                }

                // The stored frame bytes are written into the cached bitmap, which is passed by
                // ref.
                ImageHelper.ByteArrayToBitmap(this.lastFrameBytes, this.lastFrameWidth, this.lastFrameHeight, this.lastFramePixelFormat, ref this.lastFrameBitmap, false);

                // The caller gets the shared cached instance, not a copy. The next call overwrites
                // its pixels or disposes it, so a caller that keeps the frame needs to clone it.
                return this.lastFrameBitmap;
            }
            catch (Exception ex)
            {
                if (this.Logger != null)
                {
                    this.Logger.Error(ex.ToString(), ex);
                }

                return null;
            }
        }
    }
}
