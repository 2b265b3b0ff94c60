namespace VisioForge.MediaPlayer
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;

    using DirectShowLib;
    using DirectShowLib.Dvd;

    using VisioForge.MediaFramework.Classes;
    using VisioForge.MediaFramework.Helpers;
    using VisioForge.Tools.MediaInfo;
    using VisioForge.Types;

    /// <summary>
    /// Represents main player.
    /// </summary>
    /// <seealso cref="System.IDisposable" />
    public sealed partial class MediaPlayerSlave : IDisposable
    {
        /// <summary>
        /// Set display mode of DVD.
        /// </summary>
        /// <param name="mode">Display mode.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DVD_SetDisplayMode(VFDVDDisplayMode mode)
        {
            try
            {
                if (dsDvdControl2 != null)
                {
                    // The enum value is cast directly, so VFDVDDisplayMode must keep the same
                    // numeric values as DvdPreferredDisplayMode.
                    dsDvdControl2.SelectVideoModePreference((DvdPreferredDisplayMode)mode);
                }
            }
            catch
            {
                Logger.Error(Resources.Resources.Unable_to_set_DVD_display_mode);
            }
        }

        /// <summary>
        ///  Sets DVD play rate.
        /// </summary>
        /// <param name="speed">Speed.</param>
        /// <param name="backward">The play backward flag.</param>
        /// <returns>
        ///  True if operation completed successfully; otherwise, false.
        /// </returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool DVD_SetSpeed(double speed, bool backward)
        {
            try
            {
                var ret = false;

                if (dsDvdControl2 != null)
                {
                    int hr = 0;

                    IDvdCmd pCmd = null;

                    if (backward)
                    {
                        // DvdCmdFlags.Flush drops any queued navigator commands so the rate change
                        // takes effect right away. The returned command object is never waited on,
                        // only released.
                        hr = dsDvdControl2.PlayBackwards(speed, DvdCmdFlags.Flush, out pCmd);
                    }
                    else
                    {
                        hr = dsDvdControl2.PlayForwards(speed, DvdCmdFlags.Flush, out pCmd);
                    }

                    // Only S_OK counts as success; other success codes such as S_FALSE return
                    // false.
                    if (hr == 0)
                    {
                        ret = true;
                    }

                    DSHelper.ReleaseCOM(pCmd);
                }

                return ret;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Gets the current DVD title.
        /// </summary>
        /// <returns>
        /// DVD title; -1 if fail.
        /// </returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int DVD_Title_GetCurrent()
        {
            // Titles are exposed to callers as zero-based while FDVDCurrentTitle is one-based, so
            // an unset title of 0 comes back as -1.
            return FDVDCurrentTitle - 1;
        }

        /// <summary>
        ///  Returns media duration (total DVD title duration).
        /// </summary>
        /// <returns>
        ///  Duration in milliseconds.
        /// </returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int DVD_Title_GetDuration()
        {
            try
            {
                var ret = 0;

                if (dsDvdInfo2 != null)
                {
                    DvdHMSFTimeCode pDuration = new DvdHMSFTimeCode();

                    // The flags output is not inspected, so the frame-rate information it carries
                    // does not affect the result.
                    DvdTimeCodeFlags pFlags = 0;

                    if (dsDvdInfo2.GetTotalTitleTime(pDuration, out pFlags) == 0)
                    {
                        // The title length is rounded to whole seconds first and then scaled, so
                        // the milliseconds value is always a multiple of 1000.
                        ret = Helpful_DVDTimeToSeconds(pDuration) * 1000;
                    }
                }

                return ret;
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Returns media duration (total DVD title duration).
        /// </summary>
        /// <returns>
        /// Duration in seconds.
        /// </returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int DVD_Title_GetDurationS()
        {
            try
            {
                var ret = 0;

                if (dsDvdInfo2 != null)
                {
                    DvdHMSFTimeCode pDuration = new DvdHMSFTimeCode();

                    DvdTimeCodeFlags pFlags;

                    if (dsDvdInfo2.GetTotalTitleTime(pDuration, out pFlags) == 0)
                    {
                        ret = Helpful_DVDTimeToSeconds(pDuration);
                    }
                }

                return ret;
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Plays the specified DVD title.
        /// </summary>
        /// <param name="titleIndex">DVD title index.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DVD_Title_Play(int titleIndex)
        {
            IDvdCmd pCmd = null;
            try
            {
                if (dsDvdControl2 != null)
                {
                    // DVD navigator title numbers start at 1, so the zero-based index from callers
                    // is shifted up by one here; passing 0 from a caller plays title 1.
                    dsDvdControl2.PlayTitle(titleIndex + 1, DvdCmdFlags.Flush, out pCmd);

                    DSHelper.ReleaseCOM(pCmd);

                    if (dsMediaControl != null)
                    {
                        // After the navigator switches titles the graph is started, so a paused or
                        // stopped graph begins playing the new title.
                        dsMediaControl.Run();
                    }
                    else
                    {
                        Logger.Error(Resources.Resources.IMediaControl_is_null__DVD_Title_Play);
                    }
                }
            }
            catch
            {
                Logger.Error(Resources.Resources.Unable_to_play_DVD_title);
            }
        }

        /// <summary>
        /// Gets DirectShow Filters (names) that are supported by media player.
        /// </summary>
        /// <returns>
        /// List of filter names.
        /// </returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<string> DirectShow_Filters()
        {
            try
            {
                // The live list is returned, not a copy, so callers' changes affect the player's
                // own list.
                return FDSFilters;
            }
            catch
            {
                return new List<string>();
            }
        }

        /// <summary>
        /// Determines whether [has filter dialog] [the specified name].
        /// </summary>
        /// <param name="name">The name of filter.</param>
        /// <param name="pageType">Type of the page.</param>
        /// <returns><c>true</c> if [has filter dialog] [the specified name]; otherwise, <c>false</c>.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool DirectShow_Filter_Has_Dialog(string name, VFPropertyPage pageType)
        {
            try
            {
                return DSHelper.HaveFilterPropertyPage(name, FilterCategory.LegacyAmFilterCategory, pageType);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Gets filter merit.
        /// </summary>
        /// <param name="name">The name of filter.</param>
        /// <returns>Merit value.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static uint DirectShow_Filter_Merit_Get(string name)
        {
            try
            {
                VisioForge.MediaFramework.VFMeritManager m = new VisioForge.MediaFramework.VFMeritManager(DsDevice.GetDevicesOfCat(FilterCategory.LegacyAmFilterCategory));
                // An empty second argument is passed for every merit lookup, so filters are
                // matched by name alone.
                return m.GetFilterMerit(name, string.Empty);
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Sets filter merit.
        /// </summary>
        /// <param name="name">The name of filter.</param>
        /// <param name="merit">The merit value.</param>
        /// <returns><c>true</c> if success; otherwise <c>false</c>.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool DirectShow_Filter_Merit_Set(string name, uint merit)
        {
            try
            {
                VisioForge.MediaFramework.VFMeritManager m = new VisioForge.MediaFramework.VFMeritManager(DsDevice.GetDevicesOfCat(FilterCategory.LegacyAmFilterCategory));
                return m.SetFilterMerit(name, string.Empty, merit);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Shows the filter dialog.
        /// </summary>
        /// <param name="parent">Parent window handle.</param>
        /// <param name="name">The name of filter.</param>
        /// <param name="pageType">Type of the page.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void DirectShow_Filter_Show_Dialog(IntPtr parent, string name, VFPropertyPage pageType)
        {
            try
            {
                DSHelper.ShowFilterPropertyPage(parent, name, FilterCategory.LegacyAmFilterCategory, pageType);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Determines whether EVR filter is supported by media player.
        /// </summary>
        /// <returns>
        ///   <c>true</c> if EVR filter is supported; otherwise, <c>false</c>.
        /// </returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool Filter_Supported_EVR()
        {
            // EVR support is probed by instantiating the renderer in a throwaway graph; creation
            // failure or any exception means unsupported. The graph is released in both paths only
            // when no exception occurs.
            Guid clsidEVR = new Guid(Resources.Resources.CLSID_EnhancedVideoRenderer);

            bool resultEVR = false;

            try
            {
                IFilterGraph2 pGraph = (new FilterGraph() as IFilterGraph2);

                IBaseFilter pEVR = null;

                pEVR = VisioForge.MediaFramework.FilterGraphTools.AddFilterFromClsid(pGraph, clsidEVR, "EVR (test)");

                if (pEVR != null)
                {
                    resultEVR = true;

                    DSHelper.ReleaseCOM(pEVR);
                }

                DSHelper.ReleaseCOM(pGraph);
            }
            catch
            {
                resultEVR = false;
            }

            return resultEVR;
        }

        /// <summary>
        /// Determines whether VMR9 filter is supported by media player.
        /// </summary>
        /// <returns>
        ///   <c>true</c> if VMR9 filter is supported; otherwise, <c>false</c>.
        /// </returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool Filter_Supported_VMR9()
        {
            // Same throwaway-graph probe as the EVR check, using the VMR9 class id.
            Guid clsidVMR = new Guid(Resources.Resources.CLSID_VideoMixingRenderer9);

            bool resultVMR = false;

            try
            {
                IFilterGraph2 pGraph = (new FilterGraph() as IFilterGraph2);

                IBaseFilter pVMR9 = null;

                pVMR9 = VisioForge.MediaFramework.FilterGraphTools.AddFilterFromClsid(pGraph, clsidVMR, "VMR9");

                if (pVMR9 != null)
                {
                    resultVMR = true;

                    DSHelper.ReleaseCOM(pVMR9);
                }

                DSHelper.ReleaseCOM(pGraph);
            }
            catch
            {
                return false;
            }

            return resultVMR;
        }

        /// <summary>
        /// Gets the current playing item position value.
        /// </summary>
        /// <returns>
        /// Value in milliseconds.
        /// </returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int Position_Get_Time()
        {
            try
            {
                // A free player has no graph, so 0 is returned before any interface is touched.
                if (this.Status == VFMediaPlayerStatus.Free)
                {
                    return 0;
                }

                if (this.Source_Mode == VFMediaPlayerSource.DVD)
                {
                    return Helpful_DVDTimeToSeconds(FDVDCurrentTime) * 1000;
                }

                if (dsMediaSeeking == null)
                {
                    return 0;
                }

                long pCurrent;

                var hr = dsMediaSeeking.GetCurrentPosition(out pCurrent);

                // On failure the error is only logged, and the value left in pCurrent is still
                // converted and returned.
                if (hr != 0)
                {
                    Logger.Error("Unable to get current position.");
                }

                // DirectShow media time is in 100-nanosecond units, so dividing by 10000 gives
                // milliseconds, for example 12,345,670,000 becomes 1,234,567 ms. The cast to int
                // overflows past about 24.8 days of media.
                return (int)(pCurrent / 10000.0);
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Returns media duration.
        /// </summary>
        /// <returns>Duration in ms.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int Duration_Time()
        {
            try
            {
                if (this.Status == VFMediaPlayerStatus.Free)
                {
                    return 0;
                }

                if (this.Source_Mode == VFMediaPlayerSource.DVD)
                {
                    DvdHMSFTimeCode pDuration = new DvdHMSFTimeCode();

                    DvdTimeCodeFlags pFlags;

                    // The HRESULT is not checked here, unlike DVD_Title_GetDuration; on failure
                    // pDuration keeps its default fields. A null dsDvdInfo2 throws and is mapped
                    // to 0 by the catch.
                    dsDvdInfo2.GetTotalTitleTime(pDuration, out pFlags);

                    return Helpful_DVDTimeToSeconds(pDuration) * 1000;
                }

                if (dsMediaSeeking == null)
                {
                    return 0;
                }

                long duration = 0;

                dsMediaSeeking.GetDuration(out duration);

                // Same 100-nanosecond to millisecond conversion as the position; a failed
                // GetDuration leaves duration at 0, so 0 is returned.
                return (int)(duration / 10000.0);
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Returns media duration (in frames).
        /// </summary>
        /// <returns>Duration in frames.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public long Duration_Frames()
        {
            try
            {
                if (this.Status == VFMediaPlayerStatus.Free)
                {
                    return 0;
                }

                if (this.Source_Mode == VFMediaPlayerSource.DVD)
                {
                    // In DVD mode this returns the title duration in milliseconds instead of a
                    // frame count, as Position_Get_Frame gives the DVD position in milliseconds.
                    return this.Duration_Time();
                }

                if (dsMediaSeeking == null)
                {
                    return 0;
                }

                long pOut = 0;

                // Frame format is switched on only for this single query and switched back to
                // MediaTime straight after, because the other members read positions and durations
                // assuming 100-nanosecond units. If GetDuration throws, the catch returns 0 and
                // the format stays at Frame.
                dsMediaSeeking.SetTimeFormat(TimeFormat.Frame);

                dsMediaSeeking.GetDuration(out pOut);

                dsMediaSeeking.SetTimeFormat(TimeFormat.MediaTime);

                return pOut;
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Helpfuls the seconds to time formatted.
        /// </summary>
        /// <param name="seconds">The seconds.</param>
        /// <returns>Time in format hh:mm:ss.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Localizable(false)]
        public static string Helpful_SecondsToTimeFormatted(int seconds)
        {
            try
            {
                // The time is split as hours, remainder, minutes, seconds; for example 3725 gives
                // 1 hour, 125 seconds left, 2 minutes, 5 seconds, shown as "01:02:05".
                long hours = (int)(seconds / (60 * 60L));
                var remainder = seconds - (hours * 60 * 60L);
                var minutes = remainder / 60;
                var secs = remainder - (minutes * 60L);

                var result = string.Empty;

                // Each part gets a leading zero below 10 so that it has two digits. Hours at 100
                // or more simply print wider, and negative input produces fields like "0-1".
                if (hours >= 10)
                {
                    result = hours + ":";
                }
                else
                {
                    result = "0" + hours + ":";
                }

                if (minutes >= 10)
                {
                    result += minutes + ":";
                }
                else
                {
                    result += "0" + minutes + ":";
                }

                if (secs >= 10)
                {
                    result += secs;
                }
                else
                {
                    result += "0" + secs;
                }

                return result;
            }
            catch
            {
            }

            return string.Empty;
        }

        /// <summary>
        /// Gets a frame (JPEG) from file or video stream (preview only).
        /// </summary>
        /// <param name="filename">The filename.</param>
        /// <param name="time">Time position of frame (in milliseconds from start).</param>
        /// <returns>
        /// Image (can be null on error).
        /// </returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Bitmap Helpful_GetFrameFromFile(string filename, int time)
        {
            return (Bitmap)DSHelper.GetFrameFromFileMD(filename, time);
        }

        /// <summary>
        /// Reads media file information.
        /// </summary>
        /// <returns>For internal use only.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Info_Read()
        {
            try
            {
                var fi = new FileInfo(FilenameOrURL);

                // Parsing is skipped when both the name and the byte length match the last
                // successful file read, so a file rewritten in place with the same size keeps the
                // cached info. A URL or missing file makes FileInfo.Length throw, which returns
                // false.
                if (!FPreviousInfoDVD && FPreviousInfoFileName == FilenameOrURL && FPreviousInfoFileSize == fi.Length)
                {
                    return true;
                }

                FInfo.Filename = FilenameOrURL;
                FInfo.ReadFileInfo(false, string.Empty, true);

                // The cache key is stored once the read has run, so a read that throws is tried
                // again on the next call.
                FPreviousInfoFileSize = fi.Length;
                FPreviousInfoFileName = FilenameOrURL;
                FPreviousInfoDVD = false;
            }
            catch
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Reads DVD media information.
        /// </summary>
        /// <returns>For internal use only.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Info_ReadDVD()
        {
            try
            {
                var fi = new FileInfo(FilenameOrURL);

                // A DVD folder has no length (FileInfo.Length throws for it), so it is keyed by its
                // name and a length of 0.
                long size = Directory.Exists(FilenameOrURL) ? 0 : fi.Length;
                if (FPreviousInfoDVD && FPreviousInfoFileName == FilenameOrURL && FPreviousInfoFileSize == size)
                {
                    return true;
                }

                FInfo.Filename = FilenameOrURL;
                FInfo.ReadDVDInfo();

                // Same cache as Info_Read, stored once the read has run and marked as a DVD read,
                // so a DVD read and a file read of the same path don't stand in for each other.
                FPreviousInfoFileName = FilenameOrURL;
                FPreviousInfoFileSize = size;
                FPreviousInfoDVD = true;
            }
            catch
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Reads the lists like audio and video streams for MediaInfo.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Info_Read_Lists()
        {
            FInfo.ReadFilters();
        }

        /// <summary>
        /// Adds the new screen for MultiScreen feature.
        /// </summary>
        /// <param name="screenHandle">Screen handle.</param>
        /// <param name="width">Optional width of video.</param>
        /// <param name="height">Optional height of video.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void MultiScreen_AddScreen(IntPtr screenHandle, int width, int height)
        {
            var scr = new DSScreenRenderer();

            scr.ScreenHandle = screenHandle;

            scr.Width = width;

            scr.Height = height;

            // Screens are indexed by the order in which they are added; the id used by the setters
            // is that position and shifts after MultiScreen_Clear.
            FScreens.Add(scr);
        }

        /// <summary>
        /// Clears the screens.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void MultiScreen_Clear()
        {
            FScreens.Clear();
        }

        /// <summary>
        /// Sets screen parameters.
        /// </summary>
        /// <param name="id">Screen identifier.</param>
        /// <param name="stretch">Enable stretch.</param>
        /// <param name="flipHorizontal">Enable horizontal flip.</param>
        /// <param name="flipVertical">Enable vertical flip.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void MultiScreen_SetParameters(int id, bool stretch, bool flipHorizontal, bool flipVertical)
        {
            // Ids out of range are ignored without an error. The new settings are pushed to the
            // renderer straight away through the current filter graph.
            if (id >= 0 && id < FScreens.Count)
            {
                FScreens[id].Stretch = stretch ? VFVideoRendererStretchMode.Stretch : VFVideoRendererStretchMode.Letterbox;
                FScreens[id].FlipHorizontal = flipHorizontal;
                FScreens[id].FlipVertical = flipVertical;
                FScreens[id].UpdateRenderer(dsFilterGraph);
            }
        }

        /// <summary>
        /// Updates screen (MultiScreen) frame size parameters.
        /// </summary>
        /// <param name="id">Screen identifier.</param>
        /// <param name="width">Width of output frame.</param>
        /// <param name="height">Height of output frame.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void MultiScreen_UpdateSize(int id, int width, int height)
        {
            if (id >= 0 && id < FScreens.Count)
            {
                FScreens[id].Width = width;
                FScreens[id].Height = height;
                // Like MultiScreen_SetParameters, an invalid id is silently ignored and the
                // renderer is updated immediately.
                FScreens[id].UpdateRenderer(dsFilterGraph);
            }
        }
    }
}
