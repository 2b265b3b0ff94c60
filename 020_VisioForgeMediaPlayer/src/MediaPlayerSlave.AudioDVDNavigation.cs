/*
 * Per-stream audio balance, volume and enabling, the audio output device list, closing, the
 * DirectShow filter black list and DVD navigation for the slave player. The audio setters map
 * stream indices 0 to 3 onto dsAudioSettings1 to dsAudioSettings4. They store the requested value
 * in the matching FAudio field and then push a value converted by ConvBalance or ConvVolume to
 * that interface. Source_Mode, and the count of embedded streams from FInfo plus the extra
 * FAudioFiles, limit which indices are accepted. The DVD methods send commands through
 * dsDvdControl2 with the Flush flag and release the returned command object. Failures are caught
 * and logged, or turned into false, zero or an empty list, except in the black list methods.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using VisioForge.MediaFramework.Helpers;
using VisioForge.Tools.MediaInfo;
using VisioForge.Types;

using DirectShowLib;
using DirectShowLib.Dvd;

using VisioForge.MediaPlayer.Resources;

namespace VisioForge.MediaPlayer
{
    /// <summary>
    /// Represents the slave player.
    /// </summary>
    public sealed partial class MediaPlayerSlave : IDisposable
    {
        #region Audio

        /// <summary>
        /// Sets the balance of exact audio stream.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Audio_Balance_Set(int streamIndex, int balance)
        {
            try
            {
                // In DirectShow source mode only stream 0 can be adjusted, and higher indices
                // return without doing anything.
                if (Source_Mode == VFMediaPlayerSource.DirectShow && streamIndex > 0)
                {
                    return;
                }

                // In other modes the valid range is the embedded streams followed by the external
                // audio files; for example, 2 embedded streams and 1 file allow indices 0 to 2.
                // Negative indices pass this check but reach the default branch below.
                if (Source_Mode != VFMediaPlayerSource.DirectShow && streamIndex >= FInfo.Audio_Streams_Count() + FAudioFiles.Count)
                {
                    return;
                }

                // Only indices 0 to 3 have a settings interface, so an index of 4 or more does
                // nothing even when it is within the stream count.
                switch (streamIndex)
                {
                    case 0:
                        // The balance is stored only when the interface exists; with a null
                        // interface the method returns and the stored value keeps its old value.
                        if (dsAudioSettings1 != null)
                        {
                            FAudioBalance1 = balance;
                        }
                        else
                        {
                            return;
                        }

                        // The caller's balance is converted by ConvBalance before it is applied,
                        // while the stored field keeps the unconverted value.
                        dsAudioSettings1.put_Balance(ConvBalance(balance));
                        break;
                    case 1:
                        if (dsAudioSettings2 != null)
                        {
                            FAudioBalance2 = balance;
                        }
                        else
                        {
                            return;
                        }

                        dsAudioSettings2.put_Balance(ConvBalance(balance));
                        break;
                    case 2:
                        if (dsAudioSettings3 != null)
                        {
                            FAudioBalance3 = balance;
                        }
                        else
                        {
                            return;
                        }

                        dsAudioSettings3.put_Balance(ConvBalance(balance));
                        break;
                    case 3:
                        if (dsAudioSettings4 != null)
                        {
                            FAudioBalance4 = balance;
                        }
                        else
                        {
                            return;
                        }

                        dsAudioSettings4.put_Balance(ConvBalance(balance));
                        break;
                    default:
                        break;
                }
            }
            catch
            {
                // Any exception, including one from put_Balance, is logged and swallowed, so the
                // stored balance may already hold the new value even though applying it failed.
                Logger.Error(Resources.Resources.Unable_to_set_audio_balance);
            }
        }

        /// <summary>
        /// Gets names of audio output devices.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Localizable(false)]
        public List<string> Audio_OutputDevices()
        {
            try
            {
                // A new list is built, so changes to the result do not touch FAudioOutputDevices.
                var res = new List<string>();

                for (int i = 0; i < FAudioOutputDevices.Count; i++)
                {
                    // Entries whose text contains the not-supported renderer marker anywhere are
                    // left out; string IndexOf here uses a culture-sensitive comparison.
                    if (FAudioOutputDevices[i].IndexOf(Resources.Resources.Not_supported_audio_renderer) == -1)
                    {
                        res.Add(FAudioOutputDevices[i]);
                    }
                }

                return res;
            }
            catch
            {
                // On failure an empty list is returned rather than null.
                return new List<string>();
            }
        }

        /// <summary>
        /// Sets the stream index for audio stream with enable option.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Audio_SetStream(int streamIndex, bool enabled)
        {
            // The result stays false when the index is out of range, when there is no first
            // renderer, or when an exception occurs.
            bool res = false;

            try
            {
                // Embedded streams come first and external audio files follow, so with 2 embedded
                // streams and 1 file, index 2 is the file. Negative indices are not rejected here.
                if (streamIndex < FInfo.Audio_Streams_Count() + FAudioFiles.Count)
                {
                    // Without the first audio renderer the method stops before touching any
                    // stream.
                    if (dsAudioRenderer1 == null)
                    {
                        return false;
                    }

                    // Embedded streams are switched through the stream-select interface when it
                    // exists. External files, and embedded streams when that interface is missing,
                    // go through the volume fallback below.
                    if (dsStreamSelect != null && streamIndex < FInfo.Audio_Streams_Count())
                    {
                        // index counts only the audio entries seen so far, so streamIndex is a
                        // position among audio streams, not a raw stream-select position. For
                        // example, with entries video, audio, audio, streamIndex 1 matches i = 2.
                        int cStreams = 0;
                        int index = 0;

                        dsStreamSelect.Count(out cStreams);

                        for (int i = 0; i < cStreams; i++)
                        {
                            object pppunk = null;
                            object ppobject = null;
                            string ppszName;
                            AMMediaType mediaType;
                            AMStreamSelectInfoFlags pdwFlags;

                            // Info hands back a media type that has to be freed on every pass; the
                            // other outputs are not used.
                            dsStreamSelect.Info(i, out mediaType, out pdwFlags, out _, out _, out ppszName, out pppunk, out ppobject);

                            if (mediaType.majorType == MediaType.Audio)
                            {
                                if (streamIndex == index)
                                {
                                    if (enabled)
                                    {
                                        dsStreamSelect.Enable(i, AMStreamSelectEnableFlags.Enable);
                                    }
                                    else
                                    {
                                        dsStreamSelect.Enable(i, AMStreamSelectEnableFlags.Disable);
                                    }

                                    // The media type is freed here because the break skips the
                                    // free at the end of the loop body.
                                    DsUtils.FreeAMMediaType(mediaType);
                                    break;
                                }
                                else
                                {
                                    index++;
                                }
                            }

                            // Non-audio entries and audio entries that do not match free their
                            // media type here.
                            DsUtils.FreeAMMediaType(mediaType);
                            ppobject = null;
                        }
                    }
                    else
                    {
                        // Enabling restores the stored volume for the stream and disabling sets
                        // volume 0. The stored field is left unchanged, so enabling again restores
                        // the earlier level. Only indices 0 to 3 are handled.
                        switch (streamIndex)
                        {
                            case 0:
                                if (dsAudioSettings1 != null)
                                {
                                    if (enabled)
                                    {
                                        dsAudioSettings1.put_Volume(ConvVolume(FAudioVolume1));
                                    }
                                    else
                                    {
                                        dsAudioSettings1.put_Volume(ConvVolume(0));
                                    }
                                }
                                break;
                            case 1:
                                if (dsAudioSettings2 != null)
                                {
                                    if (enabled)
                                    {
                                        dsAudioSettings2.put_Volume(ConvVolume(FAudioVolume2));
                                    }
                                    else
                                    {
                                        dsAudioSettings2.put_Volume(ConvVolume(0));
                                    }
                                }
                                break;
                            case 2:
                                if (dsAudioSettings3 != null)
                                {
                                    if (enabled)
                                    {
                                        dsAudioSettings3.put_Volume(ConvVolume(FAudioVolume3));
                                    }
                                    else
                                    {
                                        dsAudioSettings3.put_Volume(ConvVolume(0));
                                    }
                                }
                                break;
                            case 3:
                                if (dsAudioSettings4 != null)
                                {
                                    if (enabled)
                                    {
                                        dsAudioSettings4.put_Volume(ConvVolume(FAudioVolume4));
                                    }
                                    else
                                    {
                                        dsAudioSettings4.put_Volume(ConvVolume(0));
                                    }
                                }
                                break;
                        }
                    }

                    // True is returned once the index passes the range check and the renderer
                    // exists, even if no matching stream-select entry or settings interface was
                    // found.
                    res = true;
                }
            }
            catch
            {
                // After an exception the result stays false.
                Logger.Error(Resources.Resources.Unable_to_set_audio_stream);
            }

            return res;
        }

        /// <summary>
        /// Returns volume of exact audio stream.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int Audio_Volume_Get(int streamIndex)
        {
            // The stored value is returned and the renderer is not queried. Indices 0 to 7 read
            // FAudioVolume1 to FAudioVolume8, and any other index gives 0.
            int res;
            try
            {
                res = 0;

                switch (streamIndex)
                {
                    case 0:
                        res = FAudioVolume1;
                        break;
                    case 1:
                        res = FAudioVolume2;
                        break;
                    case 2:
                        res = FAudioVolume3;
                        break;
                    case 3:
                        res = FAudioVolume4;
                        break;
                    case 4:
                        res = FAudioVolume5;
                        break;
                    case 5:
                        res = FAudioVolume6;
                        break;
                    case 6:
                        res = FAudioVolume7;
                        break;
                    case 7:
                        res = FAudioVolume8;
                        break;
                }
            }
            catch
            {
                res = 0;
            }

            return res;
        }

        /// <summary>
        /// Sets volume of exact audio stream.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Audio_Volume_Set(int streamIndex, int volume)
        {
            try
            {
                // As with balance, DirectShow mode accepts only stream 0.
                if (Source_Mode == VFMediaPlayerSource.DirectShow && streamIndex > 0)
                {
                    return;
                }

                // The range check applies only to modes other than DirectShow, FFMPEG and VLC.
                // FFMPEG and VLC skip it and rely on the switch, which ignores negative indices
                // and indices above 3.
                if (Source_Mode != VFMediaPlayerSource.DirectShow && Source_Mode != VFMediaPlayerSource.File_FFMPEG && Source_Mode != VFMediaPlayerSource.File_VLC && (streamIndex < 0 || streamIndex >= FInfo.Audio_Streams_Count() + FAudioFiles.Count))
                {
                    return;
                }

                switch (streamIndex)
                {
                    case 0:
                        // The volume is remembered only when the interface exists, so a volume set
                        // before the interface is available is not kept.
                        if (dsAudioSettings1 != null)
                        {
                            FAudioVolume1 = volume;
                            // The stored value is what Audio_Volume_Get returns and what
                            // Audio_SetStream restores when it re-enables the stream.
                            dsAudioSettings1.put_Volume(ConvVolume(volume));
                        }
                        break;
                    case 1:
                        if (dsAudioSettings2 != null)
                        {
                            FAudioVolume2 = volume;
                            dsAudioSettings2.put_Volume(ConvVolume(volume));
                        }
                        break;
                    case 2:
                        if (dsAudioSettings3 != null)
                        {
                            FAudioVolume3 = volume;
                            dsAudioSettings3.put_Volume(ConvVolume(volume));
                        }
                        break;
                    case 3:
                        if (dsAudioSettings4 != null)
                        {
                            FAudioVolume4 = volume;
                            dsAudioSettings4.put_Volume(ConvVolume(volume));
                        }
                        break;
                    default:
                        break;
                }
            }
            catch
            {
                Logger.Error(Resources.Resources.Unable_to_set_audio_volume);
            }
        }

        #endregion

        #region Close

        /// <summary>
        /// Closed media player.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Close()
        {
            try
            {
                // A player that is not paused is stopped before Clear runs; a paused player goes
                // straight to Clear.
                if (Status != VFMediaPlayerStatus.Paused)
                {
                    Stop();
                    Clear();
                }
                else
                {
                    Clear();
                }
            }
            catch
            {
                // Errors from Stop or Clear are logged and not rethrown.
                Logger.Error(Resources.Resources.Unable_to_close_media_player);
            }
        }

        #endregion

        #region Directshow

        /// <summary>
        /// Adds DirectShow filter to black list for graph.
        /// </summary>
        /// <param name="filter">Name of the filter</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DirectShow_Filters_Blacklist_Add(string filter)
        {
            // There is no try/catch here, so dsGraphCB must exist, and any exception reaches the
            // caller.
            dsGraphCB.BlackList.Add(filter);
        }
        
        /// <summary>
        /// Clear DirectShow filters black list for graph.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DirectShow_Filters_Blacklist_Clear()
        {
            // Like the add method, this does not catch exceptions.
            dsGraphCB.BlackList.Clear();
        }

        #endregion

        #region DVD

        /// <summary>
        /// Queries the current chapter being played.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int DVD_Chapter_GetCurrent()
        {
            // DVD_Chapter_Select adds 1 to its index, so FDVDCurrentChapter is treated as 1-based
            // and 1 is subtracted to give a 0-based index; chapter 3 returns 2, and a field value
            // of 0 returns -1.
            return FDVDCurrentChapter - 1;
        }

        /// <summary>
        /// Plays the next chapter on a visible title to the end of the title.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool DVD_Chapter_Next()
        {
            // The command object starts as null so that the release in finally works when the call
            // never runs or throws.
            IDvdCmd iv = null;

            try
            {
                var res = false;

                if (dsDvdControl2 != null)
                {
                    // Only an HRESULT of 0 (S_OK) counts as success; any other return value gives
                    // false.
                    if(dsDvdControl2.PlayNextChapter(DvdCmdFlags.Flush, out iv) == 0)
                        res = true;
                }

                return res;
            }
            catch
            {
                return false;
            }
            finally
            {
                // The command object is released whether the call succeeded, failed or threw.
                DSHelper.ReleaseCOM(iv);
            }
        }

        /// <summary>
        /// Plays the previous chapter from a visible title to the beginning of the title no matter where we are in the playback of the current chapter.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool DVD_Chapter_Prev()
        {
            IDvdCmd iv = null;

            try
            {
                var res = false;

                if (dsDvdControl2 != null)
                {
                    // The success test is the same as for the next chapter: only a zero HRESULT
                    // returns true.
                    if (dsDvdControl2.PlayPrevChapter(DvdCmdFlags.Flush, out iv) == 0)
                        res = true;
                }

                return res;
            }
            catch
            {
                return false;
            }
            finally
            {
                DSHelper.ReleaseCOM(iv);
            }
        }

        /// <summary>
        /// Replays the current chapter while in a visible title domain.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool DVD_Chapter_Replay()
        {
            IDvdCmd iv = null;

            try
            {
                var res = false;

                if (dsDvdControl2 != null)
                {
                    // With no DVD control the method returns false without issuing a command.
                    if (dsDvdControl2.ReplayChapter(DvdCmdFlags.Flush, out iv) == 0)
                        res = true;
                }

                return res;
            }
            catch
            {
                return false;
            }
            finally
            {
                DSHelper.ReleaseCOM(iv);
            }
        }

        /// <summary>
        /// Play a particular chapter in the current title.
        /// </summary>
        /// <param name="index">index 0 - is the first chapter</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DVD_Chapter_Select(int index)
        {
            IDvdCmd iv = null;

            try
            {
                if (dsDvdControl2 != null)
                {
                    // The 0-based index becomes the 1-based chapter number PlayChapter expects, so
                    // index 0 plays chapter 1. The HRESULT is ignored, so only an exception is
                    // logged.
                    dsDvdControl2.PlayChapter(index + 1, DvdCmdFlags.Flush, out iv);
                }
            }
            catch
            {
                Logger.Error(Resources.Resources.Unable_to_play_DVD_chapter);
            }
            finally
            {
                DSHelper.ReleaseCOM(iv);
            }
        }

        /// <summary>
        /// Resumes a DVD title playing that has been stopped or is at an end.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool DVD_Menu_ResumePlayback()
        {
            IDvdCmd iv = null;

            try
            {
                var res = false;

                if (dsDvdControl2 != null)
                {
                    // True only for a zero HRESULT from Resume; a missing control gives false.
                    if (dsDvdControl2.Resume(DvdCmdFlags.Flush, out iv) == 0)
                        res = true;
                }

                return res;
            }
            catch
            {
                return false;
            }
            finally
            {
                DSHelper.ReleaseCOM(iv);
            }
        }

        /// <summary>
        /// Show a specific menu on the current public DVD title.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool DVD_Menu_Show(VFDVDMenu menuType)
        {
            DvdMenuId id;
            IDvdCmd iv = null;

            try
            {
                var res = false;

                if (dsDvdControl2 != null)
                {
                    // VFDVDMenu values are shifted by 2 to line up with DvdMenuId, so a menu value
                    // of 0 becomes DvdMenuId 2.
                    id = (DvdMenuId)(menuType + 2);

                    if (dsDvdControl2.ShowMenu(id, DvdCmdFlags.Flush, out iv) == 0)
                    {
                        res = true;
                    }

                    // There is no finally block in this method, so the command object is released
                    // here right after ShowMenu.
                    DSHelper.ReleaseCOM(iv);
                    iv = null;
                }

                // The screen refresh and the graph Run happen even when the DVD control is missing
                // or ShowMenu failed.
                Screen_Update();

                if (dsMediaControl != null)
                {
                    dsMediaControl.Run();
                }

                return res;
            }
            catch
            {
                // Exceptions from showing the menu, refreshing or running the graph all return
                // false.
                return false;
            }
        }

        /// <summary>
        /// Specifies which audio stream to play.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DVD_Select_AudioStream(int streamIndex)
        {
            IDvdCmd pCmd = null;

            try
            {
                if (dsDvdControl2 != null)
                {
                    // Negative stream indices are ignored without any message.
                    if (streamIndex >= 0)
                    {
                        dsDvdControl2.SelectAudioStream(streamIndex, DvdCmdFlags.Flush, out pCmd);
                    }
                }
            }
            catch
            {
                Logger.Error(Resources.Resources.Unable_to_select_DVD_audio_stream);
            }
            finally
            {
                DSHelper.ReleaseCOM(pCmd);
            }
        }

        /// <summary>
        /// Sets the DVD subpicture stream.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DVD_Select_SubpictureStream(int streamIndex)
        {
            IDvdCmd pCmd = null;

            try
            {
                if (dsDvdControl2 != null)
                {
                    // A negative index turns subpictures off. Otherwise subpictures are turned on
                    // first and then the chosen stream is selected.
                    if (streamIndex < 0)
                    {
                        dsDvdControl2.SetSubpictureState(false, DvdCmdFlags.Flush, out pCmd);
                    }
                    else
                    {
                        dsDvdControl2.SetSubpictureState(true, DvdCmdFlags.Flush, out pCmd);
                        // The first command object is released before pCmd receives the second one
                        // from SelectSubpictureStream.
                        DSHelper.ReleaseCOM(pCmd);
                        pCmd = null;
                        dsDvdControl2.SelectSubpictureStream(streamIndex, DvdCmdFlags.Flush, out pCmd);
                    }

                    // It is cleared after release so that the finally block does not release the
                    // same object again.
                    DSHelper.ReleaseCOM(pCmd);
                    pCmd = null;
                }
            }
            catch
            {
                Logger.Error(Resources.Resources.Unable_to_select_DVD_subtitle_stream);
            }
            finally
            {
                // This release covers the paths where an exception skipped the release inside the
                // try.
                DSHelper.ReleaseCOM(pCmd);
            }
        }

        #endregion
    }
}
