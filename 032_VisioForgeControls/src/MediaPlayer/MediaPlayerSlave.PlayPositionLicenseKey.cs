/*
 * Starts playback and moves or reads the playback position through the DirectShow graph, and
 * checks the stored license key when playback starts. Play resumes a paused graph, or checks the
 * source, takes the next name from FilenamesOrURL, reads media info, sets the license state and
 * builds a new graph. The position methods use the graph's seeking interface for most sources and
 * the DVD control for DVD_DS. The frame-based methods switch the time format to frames and back to
 * media time. The key checks return 0 when the key passes, 1 when the checksum fails or an
 * exception occurs, and 3 when a field does not match.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading;
using DirectShowLib;
using DirectShowLib.Dvd;
using VisioForge.MediaFramework.Classes;
using VisioForge.Tools;
using VisioForge.Types;
#pragma warning disable 612,618

namespace VisioForge.Controls.MediaPlayer
{
    public sealed partial class MediaPlayerSlave : IDisposable
    {
        /// <summary>
        /// Returns true only when a paused graph resumes or a new graph is built and running.
        /// Returns false when already playing, when the source check fails, or when an exception is
        /// caught. A paused graph without a media control falls through and is rebuilt.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Play()
        {
            int proc_width;
            int proc_height;
            bool standardKeyInvalid;
            bool professionalKeyInvalid;

            try
            {
                if (Status == VFMediaPlayerStatus.Play)
                {
                    return false;
                }

                // Cleared before every start attempt, including a plain resume from pause, so an
                // error flag from an earlier run does not carry over.
                ErrorHappen = false;

                if (Source_Mode == VFMediaPlayerSource.DVD_DS)
                {
                    Video_Effects_Enabled = false;
                }

                if (Debug_Mode)
                {
                    Settings_Save(Debug_Dir + "\\medpla_settings.xml");
                }

                if (Status == VFMediaPlayerStatus.Pause && _graphMediaControl != null)
                {
                    _graphMediaControl.Run();
                    Status = VFMediaPlayerStatus.Play;
                    return true;
                }

                // Memory sources may run with an empty list. Every other mode needs at least one
                // file name or URL.
                if (Source_Mode != VFMediaPlayerSource.Memory_DS && Source_Mode != VFMediaPlayerSource.Memory_FFMPEG)
                {
                    if (FilenamesOrURL == null || FilenamesOrURL.Count == 0)
                    {
                        LogErrorMessage(ClassLogger, "Source files or URL are not specified");
                        return false;
                    }
                }

                // Each successful call takes the first entry off the list, so repeated Play calls
                // go through it in order. Memory modes with an empty list keep the previous
                // _sourceFilename.
                if (FilenamesOrURL != null && FilenamesOrURL.Count > 0)
                {
                    _sourceFilename = FilenamesOrURL[0];

                    FilenamesOrURL.RemoveAt(0);
                }

                if (Source_Mode != VFMediaPlayerSource.Memory_DS && Source_Mode != VFMediaPlayerSource.Memory_FFMPEG
                    && Source_Mode != VFMediaPlayerSource.MMS_WMV_DS && Source_Mode != VFMediaPlayerSource.HTTP_RTSP_VLC)
                {
                    if (Source_Mode == VFMediaPlayerSource.File_DS || Source_Mode == VFMediaPlayerSource.File_FFMPEG || Source_Mode == VFMediaPlayerSource.LAV)
                    {
                        if (_sourceFilename.IndexOf("http://", StringComparison.Ordinal) == -1
                            && _sourceFilename.IndexOf("https://", StringComparison.Ordinal) == -1
                            && _sourceFilename.IndexOf("rtsp://", StringComparison.Ordinal) == -1
                            && !File.Exists(_sourceFilename))
                        {
                            ClassLogger.Error(AkmVLeWZ90mUFU5EBH.NxgUrREAIjIbi6kkmH.iDpk6QxYNo());
                            return false;
                        }
                    }
                    else if (Source_Mode == VFMediaPlayerSource.DVD_DS && !File.Exists(_sourceFilename) && !Directory.Exists(_sourceFilename))
                    {
                        LogErrorMessage(ClassLogger, AkmVLeWZ90mUFU5EBH.NxgUrREAIjIbi6kkmH.iDpk6QxYNo());
                        return false;
                    }
                }

                if (_hostControl != null)
                {
                    // Integer division rounds down to an even size, for example 641 / 2 * 2 = 640,
                    // and the control is resized to match.
                    proc_width = _hostControl.Width / 2 * 2; // must be divisible on 2
                    proc_height = _hostControl.Height / 2 * 2;
                    _hostControl.Width = proc_width;
                    _hostControl.Height = proc_height;
                }

                // Any graph left from an earlier run, stopped or paused without a media control,
                // is stopped and torn down before a new one is built.
                if (Status != VFMediaPlayerStatus.Free)
                {
                    Stop();
                    TearDownGraph();
                }

                // LAV is not in this list, so no file info is read for it before the graph is
                // built.
                if (Source_Mode == VFMediaPlayerSource.File_DS || Source_Mode == VFMediaPlayerSource.File_FFMPEG || Source_Mode == VFMediaPlayerSource.File_VLC)
                {
                    Info_Read(false, "", Info_UseLibMediaInfo);
                }
                else if (Source_Mode == VFMediaPlayerSource.DVD_DS)
                {
                    Info_ReadDVD();
                }

                wssVK4IsIZ = 0;

                // A result above zero counts as invalid, which covers both 1 (bad checksum or
                // exception) and 3 (field mismatch).
                standardKeyInvalid = CheckStandardKey(pOVpsLVM3W) > 0;
                professionalKeyInvalid = CheckProfessionalKey(pOVpsLVM3W) > 0;

                // wssVK4IsIZ ends as 1 when both keys fail. It ends as 2 when the standard key
                // passes and a network, memory, motion-detection or reverse-playback feature is in
                // use. In every other case it stays 0, including when only the professional key
                // passes.
                if (standardKeyInvalid && professionalKeyInvalid)
                {
                    wssVK4IsIZ = 1;
                }
                else if (!standardKeyInvalid)
                {
                    if (Source_Mode == VFMediaPlayerSource.MMS_WMV_DS || Source_Mode == VFMediaPlayerSource.Memory_DS
                        || Source_Mode == VFMediaPlayerSource.Memory_FFMPEG || Source_Mode == VFMediaPlayerSource.HTTP_RTSP_VLC
                        || MotionDetection_Enabled || ReversePlayback_Enabled)
                    {
                        wssVK4IsIZ = 2;
                    }
                }

                BuildGraphAndRun();
                // Status becomes Play only after BuildGraphAndRun returns. If it throws, the catch logs
                // the error and Status is left as it was.
                Status = VFMediaPlayerStatus.Play;

                InvokeOnStart(new EventArgs());

                return true;
            }
            catch
            {
                LogErrorMessage(ClassLogger, AkmVLeWZ90mUFU5EBH.NxgUrREAIjIbi6kkmH.HxoRp0iePK());
            }

            return false;
        }

        /// <summary>
        /// For DVD the value returned is the current DVD time in seconds times 1000, not a frame
        /// count. Exceptions and a missing seeking interface give 0.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int Position_Get_Frame()
        {
            int br;
            long pos;

            try
            {
                if (Status == VFMediaPlayerStatus.Free)
                {
                    return 0;
                }

                if (Source_Mode == VFMediaPlayerSource.DVD_DS)
                {
                    return DvdHMSFtoSec(_dvdCurrentTime) * 1000;
                }

                if (_graphMediaSeeking != null)
                {
                    // The format is set to frames just for this read and then set back to media
                    // time, so later reads and seeks in 100-ns units still work. Each failed call
                    // is logged, but the steps go on.
                    br = _graphMediaSeeking.SetTimeFormat(TimeFormat.Frame);
                    if (br != 0)
                    {
                        ClassLogger.Error(BKTWwj2cypjVgf2MxYs());
                    }

                    br = _graphMediaSeeking.GetCurrentPosition(out pos);
                    if (br != 0)
                    {
                        ClassLogger.Error(AkmVLeWZ90mUFU5EBH.NxgUrREAIjIbi6kkmH.psZrPp5wxR());
                    }

                    br = _graphMediaSeeking.SetTimeFormat(TimeFormat.MediaTime);
                    if (br != 0)
                    {
                        ClassLogger.Error(DnDMxo2j4GRiqC95PpO());
                    }

                    // The 64-bit position is cut to int.
                    return (int) pos;
                }

                return 0;
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Works only from Pause with a media control present. In every other state it does
        /// nothing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Resume()
        {
            try
            {
                if (Status == VFMediaPlayerStatus.Pause)
                {
                    if (_graphMediaControl != null)
                    {
                        _graphMediaControl.Run();
                        Status = VFMediaPlayerStatus.Play;
                    }
                }
            }
            catch
            {
                ClassLogger.Error(AkmVLeWZ90mUFU5EBH.NxgUrREAIjIbi6kkmH.BuORPbYTrR());
            }
        }

        /// <summary>
        /// Applies the renderer settings again to a running or paused graph. Any exception is
        /// ignored without logging.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Video_Renderer_Update()
        {
            try
            {
                if (Status != VFMediaPlayerStatus.Free)
                {
                    ApplyMainScreenRendererSettings();

                    if (_mainscreen != null)
                    {
                        _mainscreen.UpdateRenderer(_playerGraph);
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// position is in milliseconds. Returns false when no DVD control or seeking interface
        /// exists, when the seek fails, or when an exception is caught.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Position_Set_Time(int position)
        {
            long MediaStart;
            long MediaStop;
            int hr;
            IDvdCmd pcmdCancel;
            bool result;

            try
            {
                result = false;

                if (Source_Mode == VFMediaPlayerSource.DVD_DS)
                {
                    if (_dvdControl == null)
                    {
                        return false;
                    }

                    // Milliseconds become whole seconds before the HMSF conversion, so 1500 ms
                    // seeks to 1 s. The Flush flag is passed with the command.
                    hr = _dvdControl.PlayAtTime(
                        SecToDvdHMSF((long) (position / 1000.0)),
                        DvdCmdFlags.Flush, out pcmdCancel);
                    if (hr == 0)
                    {
                        result = true;
                    }
                    else if (hr == unchecked((int) 0x80000003))
                    {
                        LogErrorMessage(ClassLogger, AkmVLeWZ90mUFU5EBH.NxgUrREAIjIbi6kkmH.OkJRBJLMcn());
                    }
                    else if (hr == unchecked((int) 0x80040276))
                    {
                        LogErrorMessage(ClassLogger, R83QtU2M6kjeotD9kUp());
                    }
                    else
                    {
                        ClassLogger.Error(R83QtU2M6kjeotD9kUp());
                    }

                    // The command object returned by PlayAtTime is released on every path that
                    // reaches this point.
                    if (pcmdCancel != null)
                    {
                        Marshal.ReleaseComObject(pcmdCancel);
                        pcmdCancel = null;
                    }

                    return result;
                }

                // Milliseconds to 100-ns media time, for example 2500 ms gives 25,000,000. Casting
                // to long first keeps values such as 300000 ms from overflowing int.
                MediaStart = position * (long) 10000;
                MediaStop = 0;

                if (_graphMediaSeeking == null)
                {
                    return result;
                }

                // NoPositioning leaves the stop time as it is. Only negative HRESULTs count as
                // failure, so success codes other than 0 still return true.
                hr = _graphMediaSeeking.SetPositions((DsLong) MediaStart, AMSeekingSeekingFlags.AbsolutePositioning,
                    (DsLong) MediaStop, AMSeekingSeekingFlags.NoPositioning);
                if (hr < 0)
                {
                    ClassLogger.Error(kw5e4b2JC0i3xv7ngFN());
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
        /// Seeks to an absolute frame number, but only for File_DS, Memory_DS, Memory_FFMPEG and
        /// LAV; other modes return false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Position_Set_Frame(int position)
        {
            long MediaStart;
            long MediaStop;
            int hr;
            bool result;

            try
            {
                result = false;

                if ((Source_Mode == VFMediaPlayerSource.File_DS) || (Source_Mode == VFMediaPlayerSource.Memory_DS)
                    || (Source_Mode == VFMediaPlayerSource.Memory_FFMPEG) || (Source_Mode == VFMediaPlayerSource.LAV))
                {
                    MediaStart = position;
                    MediaStop = 0;

                    if (_graphMediaSeeking == null)
                    {
                        return false;
                    }

                    // If the first two calls fail they are only logged. The return value depends
                    // only on whether the format is set back to media time.
                    hr = _graphMediaSeeking.SetTimeFormat(TimeFormat.Frame);
                    if (hr != 0)
                    {
                        ClassLogger.Error(AkmVLeWZ90mUFU5EBH.NxgUrREAIjIbi6kkmH.jUiUGsPNR4());
                    }

                    hr = _graphMediaSeeking.SetPositions((DsLong) MediaStart, AMSeekingSeekingFlags.AbsolutePositioning,
                        (DsLong) MediaStop, AMSeekingSeekingFlags.NoPositioning);
                    if (hr != 0)
                    {
                        ClassLogger.Error(AkmVLeWZ90mUFU5EBH.NxgUrREAIjIbi6kkmH.W1ORQ48r5Q());
                    }

                    hr = _graphMediaSeeking.SetTimeFormat(TimeFormat.MediaTime);
                    if (hr == 0)
                    {
                        result = true;
                    }
                    else
                    {
                        ClassLogger.Error(DnDMxo2j4GRiqC95PpO());
                    }
                }
            }
            catch
            {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Only stores the values. The key is checked on the next Play call, so a key set during
        /// playback takes effect after a restart.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetLicenseKey(string licenseKey, string username, string email)
        {
            pOVpsLVM3W = licenseKey;
            SWsplyee2p = username;
            wcLpJlbSQF = email;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [Localizable(false)]
        private static string ComputeKeyChecksum(string key)
        {
            ushort o = 0x56;
            ushort q = 0xaf;

            try
            {
                for (var i = 0; i < key.Length; i++)
                {
                    q += (byte) key[i];
                    if (q > 0xff)
                    {
                        q -= 0xff;
                    }

                    o += q;
                    if (o > 0xff)
                    {
                        o -= 0xff;
                    }
                }

                var w = (ushort) ((o << 8) + q);
                return w.ToString("x4");
            }
            catch
            {
                return string.Empty;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [Localizable(false)]
        private static bool IsKeyChecksumValid(string key)
        {
            string checksum;

            try
            {
                var normalizedKey = key.Replace("-", string.Empty).ToLower(Thread.CurrentThread.CurrentCulture);

                if (normalizedKey.Length != 24)
                {
                    return false;
                }

                checksum = normalizedKey.Substring(20, 4);
                normalizedKey = normalizedKey.Remove(20, 4);

                return checksum == ComputeKeyChecksum(normalizedKey);
            }
            catch
            {
                return false;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [Localizable(false)]
        private static int CheckStandardKey(string key)
        {
            int result;
            try
            {
                result = 1;

                if (!IsKeyChecksumValid(key))
                {
                    return result;
                }

                // Uppercased so the fields can be compared with the uppercase "X2" hex text of the
                // expected values.
                var normalizedKey = key.Replace("-", string.Empty).ToUpper(Thread.CurrentThread.CurrentCulture);

                result = 3;

                long keyValue;

                try
                {
                    // The "0x" prefix is accepted by Convert with base 16. The first eight hex
                    // digits form the value that every field is derived from.
                    keyValue = Convert.ToInt64("0x" + normalizedKey.Substring(0, 8), 16);
                }
                catch
                {
                    return result;
                }

                var part = normalizedKey.Substring(10, 2);
                var expected = xWi5jdTKM6(keyValue, 1, 15, 61);
                if (part != expected.ToString("X2"))
                {
                    return result;
                }

                part = normalizedKey.Substring(12, 2);
                expected = xWi5jdTKM6(keyValue, 11, 212, 11);
                if (part != expected.ToString("X2"))
                {
                    return result;
                }

                part = normalizedKey.Substring(16, 2);
                expected = xWi5jdTKM6(keyValue, 113, 14, 210);
                if (part != expected.ToString("X2").ToUpper(Thread.CurrentThread.CurrentCulture))
                {
                    return result;
                }

                part = normalizedKey.Substring(18, 2);
                expected = xWi5jdTKM6(keyValue, 79, 11, 117);
                if (part != expected.ToString("X2").ToLower(Thread.CurrentThread.CurrentCulture))
                {
                    return result;
                }

                result = 0;
            }
            catch
            {
                result = 1;
            }

            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [Localizable(false)]
        private static int CheckProfessionalKey(string key)
        {
            int result;

            try
            {
                result = 1;

                if (!IsKeyChecksumValid(key))
                {
                    return result;
                }

                var normalizedKey = key.Replace("-", string.Empty)
                    .ToLower(CultureInfo.InvariantCulture);

                result = 3;

                long keyValue;

                try
                {
                    // With base 16, Convert.ToInt32 reads eight hex digits as a two's-complement
                    // value. Keys whose first digit is 8 or higher give a negative keyValue
                    // instead of an exception.
                    keyValue = Convert.ToInt32("0x" + normalizedKey.Substring(0, 8), 16);
                }
                catch
                {
                    return result;
                }

                var part = normalizedKey.Substring(10, 2);
                var expected = xWi5jdTKM6(keyValue, 1, 54, 61);
                if (part != expected.ToString("X2"))
                {
                    return result;
                }

                part = normalizedKey.Substring(12, 2);
                expected = xWi5jdTKM6(keyValue, 11, 242, 11);
                if (part != expected.ToString("X2"))
                {
                    return result;
                }

                part = normalizedKey.Substring(16, 2);
                expected = xWi5jdTKM6(keyValue, 13, 14, 21);
                if (part != expected.ToString("X2").ToLower(Thread.CurrentThread.CurrentCulture))
                {
                    return result;
                }

                part = normalizedKey.Substring(18, 2);
                expected = RrG04C2LbaQ7kFeiIYc(keyValue, 179, 121, 127);
                if (part != expected.ToString("X2").ToUpper(Thread.CurrentThread.CurrentCulture))
                {
                    return result;
                }

                result = 0;
            }
            catch
            {
                result = 1;
            }

            return result;
        }
    }
}
