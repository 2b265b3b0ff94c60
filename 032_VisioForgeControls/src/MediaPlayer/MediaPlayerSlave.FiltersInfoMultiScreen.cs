using System;
using System.Collections.Generic;
using System.ComponentModel;

using System.Drawing;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using DirectShowLib;
using DirectShowLib.Dvd;

using NLog;

using VisioForge.MediaFramework.Classes;
using VisioForge.Tools;
using VisioForge.Tools.MediaInfo;
using VisioForge.Types;
using VisioForge.MediaFramework;

namespace VisioForge.Controls.MediaPlayer
{
    public sealed partial class MediaPlayerSlave : IDisposable
    {
    #region "DVD"

        /// <summary>
        /// Gets the duration of the current DVD title, in seconds.
        /// </summary>
        /// <returns>The DVD title duration in seconds.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int DVD_Title_GetDurationS()
            {
                int rslt;
                var timeCode = new DvdHMSFTimeCode();

                try
                {
                    rslt = 0;

                    if (_dvdInfo2 != null)
                    {
                        DvdTimeCodeFlags codeFlags;
                        var hr = _dvdInfo2.GetTotalTitleTime(timeCode, out codeFlags);
                        // Any non-zero HRESULT, including success codes such as S_FALSE, returns 0
                        // seconds.
                        if (hr != 0) 
                            return rslt;
                        // The converted time code is treated as whole seconds here.
                        rslt = DvdHMSFtoSec(timeCode);
                    }
                }
                catch
                {
                    return 0;
                }

                return rslt;
            }

        /// <summary>
        /// Plays the DVD title with index.
        /// </summary>
        /// <param name="titleIndex">
        /// Index of the title.
        /// </param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DVD_Title_Play(int titleIndex)
            {
                try
                {
                    // With no DVD control object the call does nothing and logs nothing; only a
                    // missing graph object is logged below.
                    if (_dvdControl != null)
                    {
                        IDvdCmd dvdCmd;
                        // Callers pass a zero-based index, while DVD title numbers start at 1, so
                        // index 0 plays title 1. The Flush flag makes the jump happen at once
                        // instead of after the current command, and the returned HRESULT is not
                        // checked.
                        var hr = _dvdControl.PlayTitle(titleIndex + 1, DvdCmdFlags.Flush, out dvdCmd);

                        if (dvdCmd != null)
                        {
                            // The command object is only needed to wait for completion, which this
                            // method does not do, so it is released at once.
                            Marshal.ReleaseComObject(dvdCmd);
                            dvdCmd = null;
                        }

                        if (_graphMediaControl != null)
                        {
                            // The graph is taken through Pause and then Run after the jump so that
                            // it ends up running, whatever state it was in before.
                            _graphMediaControl.Pause();
                            _graphMediaControl.Run();
                        }
                        else
                        {
                            ClassLogger.Error("Error - dvdbasefilter is null (DVD title play)");
                        }
                    }
                }
                catch
                {
                    ClassLogger.Error("Cannot play DVD title");
                }
            }

        /// <summary>
        /// Gets a list of the available Filters
        /// </summary>
        /// <returns>A list of strings that contain the names of avaliable Filters</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<string> DirectShow_Filters()
            {
                try
                {
                    // The stored list itself is returned, not a copy, so changes made by a caller
                    // are seen by later callers.
                    return _directShowFilterNames;
                }
                catch
                {
                    return new List<string>();
                }
            }

    #endregion

        /// <summary>
        /// Determines if the Filter has a Propery Page of a certain type
        /// </summary>
        /// <param name="name">The Filter Name</param>
        /// <param name="pageType">The Page Type</param>
        /// <returns>A bool stating whether the filter has a Page of <paramref name="pageType"/></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool DirectShow_Filter_Has_Dialog(string name, VFPropertyPage pageType)
            {
                try
                {
                    // The search covers only the legacy DirectShow filter category passed here.
                    return DSHelper.FilterHasDialog(name, FilterCategory.LegacyAmFilterCategory, pageType);
                }
                catch
                {
                    return false;
                }
            }

        #region Filters analysis

        /// <summary>
        /// This method returns the merit value found in the registry for a certain filter
        /// </summary>
        /// <param name="name">Name of the Filter (eg: OggMux)</param>
        /// <returns>Merit value for the filter.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static uint DirectShow_Filter_Merit_Get(string name)
            {
                try
                {
                    var fm = new VFMeritManager(DsDevice.GetDevicesOfCat(FilterCategory.LegacyAmFilterCategory));
                    // A return of 0 can mean either a merit of 0 or a failed lookup.
                    return fm.GetFilterMerit(name, string.Empty);
                }
                catch
                {
                    return 0u;
                }
            }

        /// <summary>
        /// This method sets the merit value in the registry for a given filter name.
        /// </summary>
        /// <param name="name">Filter name (eg: OggMux)</param>
        /// <param name="merit">Merit value</param>
        /// <returns>Operation code. False if internal error was occured, true - sucessfull.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool DirectShow_Filter_Merit_Set(string name, uint merit)
            {
                try
                {
                    var fm = new VFMeritManager(DsDevice.GetDevicesOfCat(FilterCategory.LegacyAmFilterCategory));
                    return fm.SetFilterMerit(name, string.Empty, merit);
                }
                catch
                {
                    return false;
                }
            }

        /// <summary>
        /// This function allows for the display of a filter settings dialog, allowing the user to adjust it
        /// how they please.
        /// </summary>
        /// <param name="parent">Parent form handle.</param>
        /// <param name="name">The Filter Name (eg: WM ASF Writer)</param>
        /// <param name="pageType">The Property Page Type</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void DirectShow_Filter_Show_Dialog(IntPtr parent, string name, VFPropertyPage pageType)
            {
                try
                {
                    // Errors are swallowed, and the caller gets no sign that the dialog was not
                    // shown.
                    DSHelper.ShowFilterPropertyPage(parent, name, FilterCategory.LegacyAmFilterCategory, pageType);
                }
                catch
                {
                }
            }

        #endregion

        #region Renderers and position

        /// <summary>
        ///     Determines if the EVR filter is supported by the system.
        /// </summary>
        /// <returns>Returns "true" if EVR is supported; otherwise "false".</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool Filter_Supported_EVR()
            {
                Guid guidEvr;

                bool isAvaliable;
                guidEvr = new Guid("FA10746C-9B63-4b6c-BC49-FC300EA5F256"); // EVR
                isAvaliable = false;

                try
                {
                    // Support is tested by actually creating the filter in a throwaway graph, and
                    // any failure counts as unsupported.
                    var pGraph = (IFilterGraph2)new FilterGraph();

                    var fEvr = FilterGraphTools.AddFilterFromClsid(pGraph, guidEvr, "EVR");

                    if (fEvr != null)
                    {
                        isAvaliable = true;
                        // The filter is released before the graph, so the probe holds no COM
                        // references afterwards.
                        Marshal.ReleaseComObject(fEvr);
                    }

                    Marshal.ReleaseComObject(pGraph);
                }
                catch
                {
                    isAvaliable = false;
                }

                return isAvaliable;
            }

        /// <summary>
        ///     Determines if the filter VMR9 is supported by the system.
        /// </summary>
        /// <returns>Returns "true" if VMR9 is supported; otherwise "false".</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool Filter_Supported_VMR9()
            {
                Guid guidVmR9;
                bool isAvaliable;

                guidVmR9 = new Guid("51b4abf3-748f-4e3b-a276-c828330e926a");
                isAvaliable = false;

                try
                {
                    var pGraph = (IFilterGraph2)new FilterGraph();

                    var fVMR9 = FilterGraphTools.AddFilterFromClsid(pGraph, guidVmR9, "VMR9");

                    if (fVMR9 != null)
                    {
                        isAvaliable = true;
                        Marshal.ReleaseComObject(fVMR9);
                    }

                    Marshal.ReleaseComObject(pGraph);
                }
                catch
                {
                    return false;
                }

                return isAvaliable;
            }

        /// <summary>
        ///     Gets current media position in milliseconds.
        /// </summary>
        /// <returns>Returns position in milliseconds.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int Position_Get_Time()
            {
                long iPosition;
                int res;

                try
                {
                    res = 0;
                    if (Status == VFMediaPlayerStatus.Stopped)
                    {
                        res = 0;
                    }
                    else
                    {
                        if (Source_Mode == VFMediaPlayerSource.FromDVD)
                        {
                            // The DVD position comes from a time code in whole seconds, so the
                            // result is always a multiple of 1000 ms; for example, 3723 s gives
                            // 3,723,000.
                            res = DvdHMSFtoSec(_dvdCurrentTime) * 1000;
                        }
                        else
                        {
                            if (_graphMediaSeeking != null)
                            {
                                _graphMediaSeeking.GetCurrentPosition(out iPosition);
                                // DirectShow media time is in 100 ns units, so dividing by 10,000
                                // gives milliseconds; for example, 25,000,000 gives 2500 ms.
                                res = (int)(iPosition / 10000d);
                            }
                        }
                    }
                }
                catch
                {
                    res = 0;
                }

                return res;
            }

        /// <summary>
        ///     Gets the duration of the current file in milliseconds.
        /// </summary>
        /// <returns>Media duration in milliseconds.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int Duration_Time()
            {
                long iDuration;
                DvdHMSFTimeCode codeDvd = null;
                int res;

                try
                {
                    res = 0;

                    if (Status == VFMediaPlayerStatus.Stopped)
                    {
                        res = 0;
                    }
                    else
                    {
                        if (Source_Mode == VFMediaPlayerSource.FromDVD)
                        {
                            codeDvd = new DvdHMSFTimeCode();
                            DvdTimeCodeFlags codeFlags;
                            // The HRESULT is not checked here; a null DVD info object ends in the
                            // catch and a result of 0.
                            _dvdInfo2.GetTotalTitleTime(codeDvd, out codeFlags);
                            res = DvdHMSFtoSec(codeDvd) * 1000;
                        }
                        else
                        {
                            if (_graphMediaSeeking != null)
                            {
                                _graphMediaSeeking.GetDuration(out iDuration);
                                // The duration is in 100 ns units, like the position above;
                                // 600,000,000 gives 60,000 ms.
                                res = (int)(iDuration / 10000d);
                            }
                        }
                    }
                }
                catch
                {
                    res = 0;
                }

                return res;
            }

        /// <summary>
        ///     Gets the Duration of the Media, in frames.
        /// </summary>
        /// <returns>The Duration of the Media, in frames</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public long Duration_Frames()
            {
                long iDuration, res;

                try
                {
                    res = 0;

                    if (Status == VFMediaPlayerStatus.Stopped)
                    {
                        res = 0;
                    }
                    else
                    {
                        if (Source_Mode == VFMediaPlayerSource.FromDVD)
                        {
                            // The title duration in milliseconds, the unit Position_Get_Frame
                            // gives for DVDs.
                            res = Duration_Time();
                        }
                        else
                        {
                            if (_graphMediaSeeking != null)
                            {
                                // The time format is switched to frames only for this read and
                                // then set back to media time, because the position and duration
                                // getters above expect 100 ns units.
                                _graphMediaSeeking.SetTimeFormat(TimeFormat.Frame);
                                _graphMediaSeeking.GetDuration(out iDuration);
                                _graphMediaSeeking.SetTimeFormat(TimeFormat.MediaTime);
                                res = iDuration;
                            }
                        }
                    }
                }
                catch
                {
                    res = 0;
                }

                return res;
            }

        #endregion

        /// <summary>
        /// Converts a time value, in seconds, to a string.
        /// </summary>
        /// <param name="seconds">Seconds value to be converted.</param>
        /// <returns>
        /// String with the time information.
        /// </returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Localizable(false)]
        public static string Helpful_SecondsToTimeFormatted(int seconds)
            {
                long itemp;
                string results = string.Empty;

                try
                {
                    // For example, 3725 s gives "01:02:05". Hours are not wrapped at 24, and
                    // values over 99 take more digits: 360,000 s gives "100:00:00".
                    long ihours = seconds / 3600;
                    itemp = seconds - ihours * 60 * 60;
                    results = ihours.ToString("00");
                    var iminutes = itemp / 60;
                    results += ":" + iminutes.ToString("00");
                    var iseconds = itemp - iminutes * 60;
                    results += ":" + iseconds.ToString("00");
                }
                catch
                {
                }

                return results;
            }

        /// <summary>
        /// Return a bitmap from a video file
        /// </summary>
        /// <param name="filename">Video file location</param>
        /// <param name="time">Time to search (seconds)</param>
        /// <param name="oldWay">Use older way to capture</param>
        /// <returns>
        /// The requested file frame.
        /// </returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Bitmap Helpful_GetFrameFromFile(string filename, int time, bool oldWay)
            {
                // Unlike the other helpers this one has no try block. Errors, including a result
                // that is not a Bitmap, reach the caller as exceptions.
                return (Bitmap)DSHelper.GetFrameFromFile(filename, time, oldWay, VFMediaPlayerSource.File_DS);
            }

        /// <summary>
        /// Retrieves information about the current media file. The file is analyzed again only if its
        /// name or size has changed.
        /// </summary>
        /// <param name="encryptedFile">True if the file is encrypted, false otherwise.</param>
        /// <param name="encryptionPassword">Password to open the encrypted file.</param>
        /// <param name="allowLibMediaInfoUsage">Determines if the <see cref="MediaInfoNV"/> library can be used.</param>
        /// <returns>Operation status. False if internal error was occured, true - sucessfull.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Info_Read(bool encryptedFile, string encryptionPassword, bool allowLibMediaInfoUsage)
            {
                bool rslt;

                try
                {
                    // FileInfo.Length throws when the path does not exist, which makes the method
                    // return false.
                    var fo = new FileInfo(_sourceFilename);

                    // The file name and length together act as the cache key. A file rewritten
                    // with the same name and the same length keeps the info from the earlier read.
                    if (_infoFilename != _sourceFilename || _infoFileSize != fo.Length)
                    {
                        // The key is stored before reading, so if ReadInfo throws, the next call
                        // with the same file skips the read.
                        _infoFilename = _sourceFilename;
                        _infoFileSize = fo.Length;
                        _mediaInfo.Filename = _sourceFilename;
                        _mediaInfo.ReadFileInfo(encryptedFile, encryptionPassword, allowLibMediaInfoUsage);
                    }

                    rslt = true;
                }
                catch
                {
                    rslt = false;
                }

                return rslt;
            }

        /// <summary>
        /// Retrieves information about a DVD. The source is analyzed again only if its name or size has
        /// changed.
        /// </summary>
        /// <returns>
        /// Operation status. False if internal error was occured, true - successful.
        /// </returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Info_ReadDVD()
            {
                var isSrcFile = false;

                try
                {
                    var fo = new FileInfo(_sourceFilename);

                    // The same name-and-length check as in Info_Read decides whether the DVD is
                    // read again.
                    if ((_infoFilename == _sourceFilename) && (_infoFileSize == fo.Length))
                    {
                        isSrcFile = true;
                    }

                    if (!isSrcFile)
                    {
                        _infoFilename = _sourceFilename;
                        _infoFileSize = fo.Length;
                        _mediaInfo.Filename = _sourceFilename;
                        _mediaInfo.ReadDVDInfo();
                    }
                }
                catch
                {
                    return false;
                }

                return true;
            }

        /// <summary>
        /// This method reads the filter lists of the media information.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Info_Read_Lists()
            {
                // There is no try block here, so exceptions from the read reach the caller.
                _mediaInfo.ReadFilters();
            }

        /// <summary>
        /// This method adds a new screen for the multiscreen rendering.
        /// </summary>
        /// <param name="screenHandle">
        /// Screen handle.
        /// </param>
        /// <param name="width">
        /// Screen width.
        /// </param>
        /// <param name="height">
        /// Screen height.
        /// </param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void MultiScreen_AddScreen(IntPtr screenHandle, int width, int height)
            {
                DSScreen screenItem;

                var screen = new DSScreen { ScreenHandle = screenHandle, Width = width };

                screen.Height = height;
                screenItem = screen;

                // Duplicates are not checked. A screen's id in the other MultiScreen methods is
                // its position in this list, starting from 0.
                _multiScreens.Add(screenItem);
            }

        /// <summary>
        /// This method removes all screens of the multiscreen rendering.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void MultiScreen_Clear()
            {
                // Every entry is processed before the list is emptied, so the indexes stay valid
                // for the whole loop.
                for (var i = 0; i < _multiScreens.Count; i++)
                {
                    _multiScreens[i].Clear();
                    ResetScreenRenderer(_multiScreens[i]);
                }

                _multiScreens.Clear();
            }

        /// <summary>
        /// This methods sets the configuration for the multiscreen mode.
        /// </summary>
        /// <param name="id">
        /// Screen ID starting from 0.
        /// </param>
        /// <param name="stretch">
        /// Stretch image to the size of the screen.
        /// </param>
        /// <param name="flipHorizontal">
        /// Flip horizontal.
        /// </param>
        /// <param name="flipVertical">
        /// Flip vertical.
        /// </param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void MultiScreen_SetParameters(int id, bool stretch, bool flipHorizontal, bool flipVertical)
            {
                // Ids outside 0..Count-1 are ignored without an error.
                if (id >= 0)
                {
                    if (id < _multiScreens.Count)
                    {
                        _multiScreens[id].Stretch = stretch ? VFVideoRendererStretchMode.Stretch : VFVideoRendererStretchMode.Letterbox;
                        _multiScreens[id].FlipHorizontal = flipHorizontal;
                        _multiScreens[id].FlipVertical = flipVertical;

                        _multiScreens[id].UpdateRenderer(_playerGraph);
                    }
                }
            }

        /// <summary>
        /// This method updates the width and height of the video output screen.
        /// </summary>
        /// <param name="id">
        /// Screen ID.
        /// </param>
        /// <param name="width">
        /// New screen width.
        /// </param>
        /// <param name="height">
        /// New screen height.
        /// </param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void MultiScreen_UpdateSize(int id, int width, int height)
            {
                // Ids outside 0..Count-1 are ignored without an error.
                if (id >= 0)
                {
                    if (id < _multiScreens.Count)
                    {
                        _multiScreens[id].Width = width;
                        _multiScreens[id].Height = height;

                        _multiScreens[id].UpdateRenderer(_playerGraph);
                    }
                }
            }

        /// <summary>
        ///     This method moves the playback by one frame.
        /// </summary>
        /// <returns>
        ///     False if error was occured, true - not
        /// </returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool NextFrame()
        {
            int hr;
            bool rslt;

            try
            {
                // Without the frame step interface no step is possible, and the graph is left
                // untouched.
                if (_videoFrameStep == null)
                {
                    return false;
                }

                // The graph is paused first so that the step leaves a still frame and Status
                // matches the graph. A null graph object throws here and gives false.
                if (Status != VFMediaPlayerStatus.Paused)
                {
                    _graphMediaControl.Pause();
                    Status = VFMediaPlayerStatus.Paused;
                }

                // A null step object steps the graph's default renderer, one frame at a time.
                hr = _videoFrameStep.Step(1, null);

                // Only S_OK counts as success.
                if (hr != 0)
                {
                    return false;
                }

                rslt = true;
            }
            catch
            {
                rslt = false;
            }

            return rslt;
        }

        /// <summary>
        /// This method pauses the current media being played.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Pause()
            {
                try
                {
                    // Pause acts only from Playing. Calls while paused or stopped are ignored, and
                    // Status is left unchanged if the graph object is null.
                    if (Status == VFMediaPlayerStatus.Playing)
                    {
                        if (_graphMediaControl != null)
                        {
                            _graphMediaControl.Pause();

                            Status = VFMediaPlayerStatus.Paused;
                        }
                    }
                }
                catch
                {
                    ClassLogger.Error("Cannot pause a media.");
                }
            }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static byte xWi5jdTKM6(long value, byte firstShift, byte secondShift, byte mask)
        {
            byte k;

            try
            {
                // Both shifts are reduced with byte arithmetic: firstShift to 0..24 and
                // secondShift to 0..2. For example, 30 becomes 5.
                firstShift %= 25;
                secondShift %= 3;
                // Here & binds tighter than ^. With value 0x1234, firstShift 8, secondShift 1 and
                // mask 0x0F this is 0x12 ^ 0x91F = 0x90D, and the byte cast keeps 0x0D.
                k = (byte) (value >> firstShift & 255L ^ (value >> secondShift | mask));

                // An odd firstShift applies the mask with AND instead of OR.
                if (firstShift % 2 != 0)
                {
                    k = (byte) (value >> firstShift & 255L ^ value >> secondShift & mask);
                }
            }
            catch
            {
                k = 0;
            }

            return k;
        }
    }
}
