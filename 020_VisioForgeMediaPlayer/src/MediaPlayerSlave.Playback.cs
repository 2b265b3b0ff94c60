/*
 * Drives playback of a DirectShow filter graph: starting, pausing, resuming, frame stepping,
 * seeking by time or frame, changing rate and refreshing the video renderer. Public methods keep
 * the shared Status field in line with the graph's run state, so each one checks or sets Status
 * around its dsMediaControl call. Play rebuilds the graph through Info_Read or Info_ReadDVD and
 * PlayMainPlus, and it stops and closes any earlier session first. Private static helpers check a
 * licence key string. Most methods catch every exception and return false, zero or nothing,
 * logging through Logger where a message resource is used.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using DirectShowLib;
using DirectShowLib.Dvd;
using VisioForge.MediaFramework;
using VisioForge.MediaFramework.Classes;
using VisioForge.MediaFramework.Helpers;
using VisioForge.Tools.MediaInfo;
using VisioForge.MediaPlayer.Resources;
using VisioForge.Types;
using NLog;

namespace VisioForge.MediaPlayer
{
    public sealed partial class MediaPlayerSlave : IDisposable
    {        
        /// <summary>
        /// Steps one frame forward. The graph is paused first if Status is anything but Paused,
        /// because frame stepping works from a paused graph. Returns false when no frame-step
        /// interface exists, when Step returns a non-zero HRESULT, or when any exception occurs,
        /// including one from dsMediaControl.
        /// </summary>
        public bool NextFrame()
        {
            const int NEXT_FRAME = 1;
            try
            {
                int res;
                
                if (dsFrameStep == null)
                {
                    return false;
                }

                if (Status != VFMediaPlayerStatus.Paused)
                {
                    dsMediaControl.Pause();
                    Status = VFMediaPlayerStatus.Paused;
                }

                // A step count of 1 advances one frame; the second argument is passed as null.
                res = dsFrameStep.Step(NEXT_FRAME, null);                

                return res == 0;
            }
            catch
            {
                return false;
            }
	    }

        /// <summary>
        /// Pauses only from Playing; a stopped or already paused player is left unchanged. A
        /// failure is logged, not thrown.
        /// </summary>
        public void Pause()
        {
            try
            {
                if (Status == VFMediaPlayerStatus.Playing)
                {
                    if (dsMediaControl != null)
                    {
                        dsMediaControl.Pause();
                        Status = VFMediaPlayerStatus.Paused;
                    }
                }
            }
            catch
            {
                Logger.Error(Resources.Resources.Unable_to_pause_playback);
            }
        }
        
        /// <summary>
        /// Derives one byte from seed. a is reduced to 0–24 and b to 0–2 before shifting. An even a
        /// XORs the shifted low byte with (seed &gt;&gt; b) OR c, and an odd a uses AND instead.
        /// Only the low 8 bits survive the final cast.
        /// </summary>
        private static byte GetSDByte(long seed, byte a, byte b, byte c)
        {
            byte res;
            try
            {
                a = (byte)(a % 25);
                b = (byte)(b % 3);

                if (a % 2 == 0)
                {
                    res = (byte)((seed >> a & 0xFF) ^ ((seed >> b) | c));
                }
                else
                {
                    res = (byte)((seed >> a & 0xFF) ^ (seed >> b & c));
                }
            }
            catch
            {
                res = 0;
            }

            return res;
        }
        
        /// <summary>
        /// Computes a 16-bit checksum over the characters of s and returns it as uppercase hex. An
        /// empty string yields the two starting values packed together, and any exception yields an
        /// empty string.
        /// </summary>
        [Localizable(false)]
        private static string GetSDByteStr(string s)
        {
            string sResult;
            try
            {
                ushort nA = 0x56;
                ushort nB = 0xAF;

                // Each character's low byte is added to nB, and nB is then added to nA. Both sums
                // are pulled back by subtracting 255 whenever they pass 255, so after each step
                // they stay at or below 255.
                for (int i = 0; i < s.Length; i++)
                {
                    nB += (byte)s[i];
                    if (nB > 255)
                    {
                        nB -= 255;
                    }

                    nA += nB;
                    if (nA > 255)
                    {
                        nA -= 255;
                    }
                }

                // nA becomes the high byte and nB the low byte. ToString("X") adds no leading
                // zeros.
                ushort nC = (ushort)((nA << 8) + nB);
                sResult = nC.ToString("X").ToUpperInvariant();
            }
            catch
            {
                sResult = string.Empty;
            }

            return sResult;
        }
        
        /// <summary>
        /// Accepts a key only if, after removing dashes and uppercasing, it has exactly 24
        /// characters and its last four equal the GetSDByteStr checksum of its first 20. Any
        /// exception, including a null key, gives false.
        /// </summary>
        [Localizable(false)]
        private static bool ValidateKey(string key)
        {
            string midKey;
            bool res;

            try
            {
                string sn = key.Replace("-", string.Empty).ToUpper(CultureInfo.InvariantCulture);

                if (sn.Length != 24)
                {
                    return false;
                }
                else
                {
                    midKey = sn.Substring(20, 4);
                }

                sn = sn.Remove(20, 4);
                res = GetSDByteStr(sn) == midKey;
            }
            catch
            {
                res = false;
            }

            return res;
        }
        
        /// <summary>
        /// Returns 1 when the key fails ValidateKey or an unexpected exception occurs, 3 when the
        /// checksum passes but a later field check fails, and 0 when every check passes.
        /// </summary>
        [Localizable(false)]
        private static int ChkStr(string s)
        {
            int nRes;

            try
            {
                nRes = 1;
                if (!ValidateKey(s))
                {
                    return nRes;
                }

                string ss = s.Replace("-", string.Empty).ToUpper(CultureInfo.InvariantCulture);
                nRes = 3;
                long nL;
                try
                {
                    // The first eight characters are parsed as base-16 Int32. A value above
                    // 0x7FFFFFFF is read as a negative int and then sign-extended into the long.
                    // Non-hex text throws here and returns 3.
                    nL = Convert.ToInt32(@"0x" + ss.Substring(0, 8), 16);
                }
                catch
                {
                    return nRes;
                }

                // Each two-character slice (positions 10, 12, 16 and 18) is compared with the
                // decimal text of a GetSDByte result computed from the parsed prefix, and the
                // first mismatch returns 3.
                string sTmp = ss.Substring(10, 2);
                byte bB = GetSDByte(nL, 1, 15, 0x3d);
                if (sTmp != bB.ToString())
                {
                    return nRes;
                }

                sTmp = ss.Substring(12, 2);
                bB = GetSDByte(nL, 11, 212, 11);
                if (sTmp != bB.ToString())
                {
                    return nRes;
                }

                sTmp = ss.Substring(16, 2);
                bB = GetSDByte(nL, 113, 14, 210);
                if (sTmp != bB.ToString().ToUpper(CultureInfo.InvariantCulture))
                {
                    return nRes;
                }

                sTmp = ss.Substring(18, 2);
                bB = (byte)(GetSDByte(nL, 79, 11, 117));
                if (sTmp != bB.ToString().ToUpper(CultureInfo.InvariantCulture))
                {
                    return nRes;
                }

                return 0;
            }
            catch
            {
                nRes = 1;
            }

            return nRes;
        }
        
        /// <summary>
        /// Follows the same steps and return codes as ChkStr but uses different GetSDByte
        /// arguments, so a key that passes one check does not have to pass the other.
        /// </summary>
        [Localizable(false)]
        private static int ChkStrPro(string s)
        {
            int nRes;

            try
            {
                nRes = 1;
                if (!ValidateKey(s))
                {
                    return nRes;
                }

                string ss = s.Replace("-", string.Empty).ToUpper(CultureInfo.InvariantCulture);
                nRes = 3;
                long nL;
                try
                {
                    nL = Convert.ToInt32(@"0x" + ss.Substring(0, 8), 16);
                }
                catch
                {
                    return nRes;
                }

                string sTmp = ss.Substring(10, 2);
                byte bB = GetSDByte(nL, 1, 0x36, 0x3d);
                if (sTmp != bB.ToString())
                {
                    return nRes;
                }

                sTmp = ss.Substring(12, 2);
                bB = GetSDByte(nL, 11, 242, 11);
                if (sTmp != bB.ToString())
                {
                    return nRes;
                }

                sTmp = ss.Substring(16, 2);
                bB = GetSDByte(nL, 13, 14, 21);
                if (sTmp != bB.ToString().ToUpper(CultureInfo.InvariantCulture))
                {
                    return nRes;
                }

                sTmp = ss.Substring(18, 2);
                bB = GetSDByte(nL, 179, 121, 127);
                if (sTmp != bB.ToString().ToUpper(CultureInfo.InvariantCulture))
                {
                    return nRes;
                }

                return 0;
            }
            catch
            {
                nRes = 1;
            }

            return nRes;
        }

        /// <summary>
        /// Starts playback. From Paused with a graph present it only resumes and returns true.
        /// Otherwise it checks that the source exists, tears down any running session, reads media
        /// info and builds the graph. It returns false on a missing source or any exception, which
        /// is logged.
        /// </summary>
        public bool Play()
        {
            int width, height;
            bool Result;

            try
            {
                if (Status == VFMediaPlayerStatus.Paused && dsMediaControl != null)
                {
                    dsMediaControl.Run();
                    Status = VFMediaPlayerStatus.Playing;

                    return true;
                }

                if (Source_Mode == VFMediaPlayerSource.File_DS)
                {
                    if (!File.Exists(FilenameOrURL))
                    {
                        Logger.Error(Resources.Resources.File_not_found);

                        return false;
                    }
                }
                else if (Source_Mode == VFMediaPlayerSource.DVD_Drive_Play)
                {
                    // DVD mode accepts either an existing file or a path that passes
                    // Helpful_DVDCheckVideoTS.
                    if (!(File.Exists(FilenameOrURL) || Helpful_DVDCheckVideoTS(FilenameOrURL)))
                    {
                        Logger.Error(Resources.Resources.File_not_found);

                        return false;                    
                    }
                }
                
                if (FHost != null)
                {
                    // Integer division rounds the host size down to even numbers. For example,
                    // 641×481 becomes 640×480.
                    width = FHost.Width/2*2;
                    height = FHost.Height/2*2;

                    FHost.Width = width;
                    FHost.Height = height;
                }

                // A previous Playing or Paused session is stopped and closed before a new graph is
                // built for the current source.
                if (Status != VFMediaPlayerStatus.Stopped)
                {
                    Stop();
                    Close();
                }

                if (Source_Mode == VFMediaPlayerSource.DVD_Drive_Play)
                {
                    Info_ReadDVD();
                }
                else
                {
                    Info_Read();
                }

                // Status is set to Playing before PlayMainPlus runs, so code that PlayMainPlus
                // calls already sees the Playing state.
                Status = VFMediaPlayerStatus.Playing;
                dsVMREventID = 1;

                PlayMainPlus();
                InvokeOnStart(new EventArgs());

                Result = true;
            }
            catch(Exception ex)
            {
                Logger.Error(ex.ToString());

                Result = false;
            }
            
            return Result;
        }
        
        /// <summary>
        /// Returns the current position as a frame number for non-DVD sources. In DVD mode it
        /// returns the DVD time converted to whole seconds and multiplied by 1000. When Stopped,
        /// without a seeking interface, or after an exception, it returns 0.
        /// </summary>
        public int Position_Get_Frame()
        {
            int hr;
            long l;
            int n;

            try
            {
                if (Status == VFMediaPlayerStatus.Stopped)
                {
                    n = 0;
                }
                else if (Source_Mode == VFMediaPlayerSource.DVD_Drive_Play)
                {
                    n = Helpful_DVDTimeToSeconds(FDVDCurrentTime)*1000;
                }
                else if (dsMediaSeeking != null)
                {
                    // The seeking time format is switched to frames only for this read and
                    // restored to MediaTime afterwards, because the time-based seeks in this class
                    // pass 100-nanosecond values. Each failing call is logged and the method still
                    // carries on.
                    hr = dsMediaSeeking.SetTimeFormat(TimeFormat.Frame);
                    if (hr != 0)
                    {
                        Logger.Error(Resources.Resources.Unable_to_set_seeking_time_format__Frame__Some_decoders_do_not_support_it__Please_get_time_in_milliseconds);
                    }

                    hr = dsMediaSeeking.GetCurrentPosition(out l);
                    if (hr != 0)
                    {
                        Logger.Error(Resources.Resources.Unable_to_Get_Current_frame_position);
                    }

                    hr = dsMediaSeeking.SetTimeFormat(TimeFormat.MediaTime);
                    if (hr != 0)
                    {
                        Logger.Error(Resources.Resources.Unable_to_set_seeking_time_format__MediaTime);
                    }
                            
                    // The long frame count is truncated to int.
                    n = (int) l;
                }
                else
                {
                    n = 0;
                }
            }
            catch
            {
                n = 0;
            }
            
            return n;
        }

        /// <summary>
        /// Resumes only from Paused. A failure is logged and Status is left as it was.
        /// </summary>
        public void Resume()
        {
            try
            {
                if (Status == VFMediaPlayerStatus.Paused)
                {                    
                    if (dsMediaControl != null)
                    {
                        dsMediaControl.Run();
                        Status = VFMediaPlayerStatus.Playing;
                    }                    
                }
            }
            catch
            {
                Logger.Error(Resources.Resources.Unable_to_set_resume_state);
            }
        }
        
        /// <summary>
        /// Refreshes the renderer's display parameters and applies them to the current graph. It
        /// does nothing without a main screen, and any exception is ignored without logging.
        /// </summary>
        public void Screen_Update()
        {
            try
            {
                if (dsMainScreen != null)
                {
                    MainScreenFillParameters();
                    dsMainScreen.UpdateRenderer(dsFilterGraph);         
                }                
            }
            catch
            {

            }
        }

        /// <summary>
        /// Seeks to a position given in milliseconds. Returns true only when the underlying call
        /// returns HRESULT 0. Without the needed interface, or after an exception, it returns
        /// false.
        /// </summary>
        public bool Position_Set_Time(int position)
        {
            bool Result;
            
            try
            {
                Result = false;

                int hr;
                switch (Source_Mode)
                {
                    case VFMediaPlayerSource.DVD_Drive_Play:
                        {
                            IDvdCmd Cookie = null;

                            if (dsDvdControl2 != null)
                            {
                                // Integer division drops the sub-second part, so 1500 ms seeks to
                                // the 1-second time code.
                                DvdHMSFTimeCode time_code = Helpful_SecondsToDVDTime((long)(position/1000));

                                hr = dsDvdControl2.PlayAtTime(time_code, DvdCmdFlags.Flush, out Cookie);
                                if (hr != 0)
                                {
                                    // These two HRESULTs are logged as no chapter at that time.
                                    // Any other failure gets a general DVD position message.
                                    if (hr == unchecked((int) 0x80000003) || hr == unchecked((int) 0x80040276))
                                    {
                                        Logger.Error(Resources.Resources.No_chapter_at_position);
                                    }
                                    else
                                    {
                                        Logger.Error(Resources.Resources.Unable_to_set_DVD_position);
                                    }
                                }
                                else
                                {
                                    Result = true;
                                }

                                // The command cookie from PlayAtTime is released whether or not
                                // the call succeeded.
                                DSHelper.ReleaseCOM(Cookie);
                                Cookie = null;
                            }
                        }
                        break;
                    default:
                        {
                            long lp;

                            // Milliseconds are converted to 100-nanosecond media time, for example
                            // 1500 becomes 15,000,000. Casting to long before multiplying keeps
                            // values above about 214,748 ms from overflowing int.
                            lp = (long)position*10000;

                            if (dsMediaSeeking != null)
                            {
                                // Only the start position is set absolutely; NoPositioning leaves
                                // the stop position unchanged.
                                hr = dsMediaSeeking.SetPositions(new DsLong(lp), AMSeekingSeekingFlags.AbsolutePositioning, new DsLong(0), AMSeekingSeekingFlags.NoPositioning);
                                if (hr == 0)
                                {
                                    Result = true;
                                }
                                else
                                {
                                    Logger.Error(Resources.Resources.Unable_to_set_current_position);
                                }
                            }
                        }
                        break;
                }
            }
            catch
            {
                return false;
            }
            
            return Result;
        }

        /// <summary>
        /// Seeks to a frame number, but only for File_DS and URL_Stream_Simple sources; other modes
        /// return false. The time format is switched to frames for the seek and restored to
        /// MediaTime afterwards.
        /// </summary>
        public bool Position_Set_Frame(int position)
        {
            bool Result;

            try
            {                
                if (Source_Mode != VFMediaPlayerSource.File_DS && Source_Mode != VFMediaPlayerSource.URL_Stream_Simple)
                {
                    Result = false;
                }
                else
                {
                    int hr;
                    long p1 = position;
                    long p2 = 0;
                    if (dsMediaSeeking != null)
                    {
                        hr = dsMediaSeeking.SetTimeFormat(TimeFormat.Frame);
                        if (hr != 0)
                        {
                            Logger.Error(Resources.Resources.Unable_to_set_seeking_time_format__Frame__Some_decoders_do_not_support_it__Please_get_time_in_milliseconds);
                        }

                        // A failed seek is logged here, but the return value is set only by
                        // whether MediaTime could be restored below.
                        hr = dsMediaSeeking.SetPositions(new DsLong(p1), AMSeekingSeekingFlags.AbsolutePositioning, new DsLong(p2), AMSeekingSeekingFlags.NoPositioning);
                        if (hr != 0)
                        {
                            Logger.Error(Resources.Resources.Unable_to_set_current_position);
                        }

                        hr = dsMediaSeeking.SetTimeFormat(TimeFormat.MediaTime);
                        if (hr != 0)
                        {
                            Logger.Error(Resources.Resources.Unable_to_set_MediaTime_position);
                            Result = false;
                        }
                        else
                        {
                            Result = true;
                        }
                    }
                    else
                    {
                        Result = false;
                    }
                }
            }
            catch
            {
                Result= false;
            }
            
            return Result;
        }

        /// <summary>
        /// Stores the key as given; nothing here validates it.
        /// </summary>
        public void SetLicenseKey(string licenseKey)
        {
            FSerial = licenseKey;
        }

        /// <summary>
        /// Changes playback rate by pausing the graph, calling SetRate and then running it. This
        /// leaves the player Playing even if it was paused before the call. Returns false without a
        /// seeking interface, on a non-zero HRESULT or on an exception.
        /// </summary>
        public bool SetSpeed(double speed)
        {
            bool Result;

            try
            {
                if (dsMediaSeeking != null)
                {
                    if (Status != VFMediaPlayerStatus.Paused)
                    {
                        dsMediaControl.Pause();
                        Status = VFMediaPlayerStatus.Paused;
                    }

                    // The inner catch keeps a failed SetRate from skipping the restart below, so
                    // the graph is not left paused.
                    try
                    {
                        int hr;
                        hr = dsMediaSeeking.SetRate(speed);
                        if (hr == 0)
                        {
                            Result = true;
                        }
                        else
                        {
                            Result = false;
                        }
                    }
                    catch
                    {
                        Result = false;
                    }
                    
                    if (Status != VFMediaPlayerStatus.Playing)
                    {
                        dsMediaControl.Run();
                        Status = VFMediaPlayerStatus.Playing;
                    }
                }
                else
                {
                    return false;
                }
            }
            catch
            {
                return false;
            }
            
            return Result;
        }
    }
}
