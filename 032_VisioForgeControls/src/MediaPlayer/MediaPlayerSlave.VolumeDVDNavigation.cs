/*
 * Controls audio stream selection and per-stream volume, keeps a list of DirectShow filter names
 * to skip, and drives DVD navigation through the _dvdControl interface for a player built on a
 * DirectShow filter graph. Volume levels live in the _audioVolume fields: Audio_Volume_Set writes
 * them, Audio_Volume_Get reads them back, and Audio_SetStream reapplies them when a stream is
 * enabled again. The DVD commands, apart from the display-mode preference, pass DvdCmdFlags.Flush
 * and get back an IDvdCmd object that is released at once, since nothing here waits on it.
 * Chapters and titles are one-based in the DVD fields and zero-based in this public API.
 */
using System;
using System.Runtime.InteropServices;
using DirectShowLib;
using DirectShowLib.Dvd;
using NLog;
using VisioForge.MediaFramework;
using VisioForge.Types;

// ReSharper disable InconsistentNaming

namespace VisioForge.Controls.MediaPlayer
{
    public sealed partial class MediaPlayerSlave : IDisposable
    {
        /// <summary>
        /// Sets the audio stream enable/disable state.
        /// </summary>
        /// <param name="streamIndex">Index of the stream.</param>
        /// <param name="enabled">if set to <c>true</c> [enabled].</param>
        /// <returns>
        /// true if success
        /// </returns>
        public bool Audio_SetStream(int streamIndex, bool enabled)
        {
            try
            {
                // In VirtualFile mode only an enable request is passed on, and a disable request
                // changes nothing. If _sourceBaseFilter is not an IVFPushConfig, the request is skipped
                // silently.
                if (this.Source_Mode == VFMediaPlayerSource.VirtualFile)
                {
                    if (enabled)
                    {
                        var pushConfig = this._sourceBaseFilter as IVFPushConfig;

                        if (pushConfig != null)
                        {
                            pushConfig.SetAudioStream(streamIndex);
                        }
                    }
                }
                else
                {
                    // Additional audio files extend the valid index range past the streams the
                    // source itself exposes.
                    var additionalAudioPinCount = this._additionalAudioFiles.Count;

                    // Valid indices run from 0 to _audioStreamCount + _additionalAudioFiles.Count - 1. Example: with
                    // _audioStreamCount 2 and Count 1, indices 0 to 2 pass and 3 returns false.
                    if (streamIndex >= this._audioStreamCount + additionalAudioPinCount * 1)
                    {
                        // Negative indices pass this test; they match no splitter entry and no
                        // volume case, so they change nothing.
                        return false;
                    }

                    // Without _audioRenderer1 no stream can be changed, and the method reports false.
                    if (this._audioRenderer1 != null)
                    {
                        // Indices that address the source's own streams go through the splitter's
                        // stream selector when one exists; higher indices, which belong to
                        // additional audio files, fall to the volume branch.
                        if (this._splitterStreamSelect != null && streamIndex < this._audioStreamCount)
                        {
                            int cStreams;
                            // Count covers every stream the splitter exposes, not only audio, so
                            // the loop filters by major type to find the n-th audio entry.
                            this._splitterStreamSelect.Count(out cStreams);

                            int audioCurIndex = 0;
                            // If the splitter lists fewer audio entries than _audioStreamCount,
                            // the loop ends without a match and the method falls through to return
                            // true with nothing changed.
                            for (int iStream = 0; iStream < cStreams; iStream++)
                            {
                                AMMediaType mediaType;
                                AMStreamSelectInfoFlags flags;
                                int pdwGroup;
                                int plcid;
                                object ppObject;
                                object ppUnk;
                                string streamName;
                                // Info hands back a new media type for each entry, so it is freed
                                // on every pass, including the early return on a match, or its
                                // format block would leak.
                                this._splitterStreamSelect.Info(iStream, out mediaType, out flags, out plcid, out pdwGroup, out streamName, out ppObject, out ppUnk);

                                if (mediaType.majorType == MediaType.Audio)
                                {
                                    // audioCurIndex counts only audio entries. Example: with
                                    // splitter entries video, audio, audio, streamIndex 1 matches
                                    // at iStream 2.
                                    if (streamIndex == audioCurIndex)
                                    {
                                        if (enabled)
                                        {
                                            // Enable turns this stream on and turns off the other
                                            // streams in its group, which switches the active
                                            // audio track.
                                            this._splitterStreamSelect.Enable(iStream, AMStreamSelectEnableFlags.Enable);
                                        }
                                        else
                                        {
                                            // DisableAll (value 0) turns off every stream in the
                                            // group that holds this entry, not only the chosen
                                            // one.
                                            this._splitterStreamSelect.Enable(iStream, AMStreamSelectEnableFlags.DisableAll);
                                        }

                                        DsUtils.FreeAMMediaType(mediaType);

                                        return true;
                                    }

                                    audioCurIndex++;
                                }

                                DsUtils.FreeAMMediaType(mediaType);

                                ppObject = null;
                                ppUnk = null;
                            }
                        }
                        else
                        {
                            // Indices from _audioStreamCount upward, or all indices when no _splitterStreamSelect
                            // exists, go to the four volume controls. Disabling sets volume 0 and
                            // leaves the stored level untouched, so a later enable restores it.
                            // Indices above 3 change nothing and still return true.
                            switch (streamIndex)
                            {
                                // Index 0 maps to renderer 1, index 1 to renderer 2, and so on; a
                                // missing renderer for the index skips the call.
                                case 0:
                                    if (this._audioRendererBasicAudio1 != null)
                                    {
                                        if (enabled)
                                        {
                                            this._audioRendererBasicAudio1.put_Volume(VolumeToBasicAudio(this._audioVolume0));
                                        }
                                        else
                                        {
                                            this._audioRendererBasicAudio1.put_Volume(VolumeToBasicAudio(0));
                                        }
                                    }

                                    break;
                                case 1:
                                    if (this._audioRendererBasicAudio2 != null)
                                    {
                                        if (enabled)
                                        {
                                            this._audioRendererBasicAudio2.put_Volume(VolumeToBasicAudio(this._audioVolume1));
                                        }
                                        else
                                        {
                                            this._audioRendererBasicAudio2.put_Volume(VolumeToBasicAudio(0));
                                        }
                                    }

                                    break;
                                case 2:
                                    if (this._audioRendererBasicAudio3 != null)
                                    {
                                        if (enabled)
                                        {
                                            this._audioRendererBasicAudio3.put_Volume(VolumeToBasicAudio(this._audioVolume2));
                                        }
                                        else
                                        {
                                            this._audioRendererBasicAudio3.put_Volume(VolumeToBasicAudio(0));
                                        }
                                    }

                                    break;
                                case 3:
                                    if (this._audioRendererBasicAudio4 != null)
                                    {
                                        if (enabled)
                                        {
                                            this._audioRendererBasicAudio4.put_Volume(VolumeToBasicAudio(this._audioVolume3));
                                        }
                                        else
                                        {
                                            this._audioRendererBasicAudio4.put_Volume(VolumeToBasicAudio(0));
                                        }
                                    }

                                    break;
                            }
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            catch
            {
                ClassLogger.Error(Resources.MediaPlayerCore_Audio_Stream_Set_Fail);
            }

            return true;
        }


        /// <summary>
        /// Gets the volume.
        /// </summary>
        /// <param name="streamIndex">Index of the stream.</param>
        /// <returns></returns>
        public int Audio_Volume_Get(int streamIndex)
        {
            try
            {
                int result = 0;

                // Reads only the stored fields, never the renderer, so it returns the last level
                // accepted by Audio_Volume_Set or the field's starting value. Indices 0 to 7 map
                // to _audioVolume0 to _audioVolume7; any other index, negative ones included,
                // returns 0.
                switch (streamIndex)
                {
                    case 0:
                        result = this._audioVolume0;
                        break;
                    case 1:
                        result = this._audioVolume1;
                        break;
                    case 2:
                        result = this._audioVolume2;
                        break;
                    case 3:
                        result = this._audioVolume3;
                        break;
                    case 4:
                        result = this._audioVolume4;
                        break;
                    case 5:
                        result = this._audioVolume5;
                        break;
                    case 6:
                        result = this._audioVolume6;
                        break;
                    case 7:
                        result = this._audioVolume7;
                        break;
                    default:
                        break;
                }

                return result;
            }
            catch
            {
                return 0;
            }
        }


        /// <summary>
        /// Sets the volume.
        /// </summary>
        /// <param name="streamIndex">Index of the stream.</param>
        /// <param name="volume">The volume.</param>
        public void Audio_Volume_Set(int streamIndex, int volume)
        {
            try
            {
                // A DVD source accepts only index 0; any positive index returns at once without
                // logging.
                if (this.Source_Mode == VFMediaPlayerSource.DVD)
                {
                    if (streamIndex > 0)
                    {
                        return;
                    }
                }
                else if (this.Source_Mode != VFMediaPlayerSource.FFMPEG &&
                    this.Source_Mode != VFMediaPlayerSource.VLC &&
                    this.Source_Mode != VFMediaPlayerSource.NetworkFFMPEG &&
                    this.Source_Mode != VFMediaPlayerSource.NetworkVLC)
                {
                    // FFMPEG and VLC modes skip this bound, and VirtualFile mode skips it too.
                    // Here the limit is _audioStreamCount + _additionalAudioFiles.Count + 1. Example: with
                    // _audioStreamCount 2 and Count 1, indices 0 to 3 pass.
                    if (this.Source_Mode != VFMediaPlayerSource.VirtualFile &&
                        streamIndex >= this._audioStreamCount + this._additionalAudioFiles.Count + 1)
                    {
                        return;
                    }
                }

                // The level is stored only when the matching renderer exists, so a call made
                // before that renderer is built is dropped rather than applied later. The field is
                // written before put_Volume, so if put_Volume throws, the stored level has still
                // changed and the catch only logs. Indices above 3 can pass the bounds in some
                // modes but reach the default case and change nothing. Example: (1, 50) with
                // _audioRendererBasicAudio2 present sets _audioVolume1 to 50 and sends
                // VolumeToBasicAudio(50) to that renderer.
                switch (streamIndex)
                {
                    case 0:
                        if (this._audioRendererBasicAudio1 != null)
                        {
                            this._audioVolume0 = volume;
                            this._audioRendererBasicAudio1.put_Volume(VolumeToBasicAudio(volume));
                        }

                        break;
                    case 1:
                        if (this._audioRendererBasicAudio2 != null)
                        {
                            this._audioVolume1 = volume;
                            this._audioRendererBasicAudio2.put_Volume(VolumeToBasicAudio(volume));
                        }

                        break;
                    case 2:
                        if (this._audioRendererBasicAudio3 != null)
                        {
                            this._audioVolume2 = volume;
                            this._audioRendererBasicAudio3.put_Volume(VolumeToBasicAudio(volume));
                        }

                        break;
                    case 3:
                        if (this._audioRendererBasicAudio4 != null)
                        {
                            this._audioVolume3 = volume;
                            this._audioRendererBasicAudio4.put_Volume(VolumeToBasicAudio(volume));
                        }

                        break;
                    default:
                        break;
                }
            }
            catch
            {
                ClassLogger.Error(Resources.MediaPlayerCore_SetVolume);
            }
        }


        /// <summary>
        /// Releases the previous video renderer, logging failures.
        /// </summary>
        private void ReleaseVideoRendererSafe()
        {
            try
            {
                // Any exception from ReleaseVideoRenderer is logged and swallowed here, so the
                // caller carries on even when the release fails.
                ReleaseVideoRenderer();
            }
            catch
            {
                Logger logger2 = ClassLogger;
                logger2.Error("Previous video renderer cannot be released, some errors");
            }
        }        

        /// <summary>
        /// Adds the specified filter to the DirectShow filters blacklist.
        /// </summary>
        /// <param name="filter">The filter.</param>
        public void DirectShow_Filters_Blacklist_Add(string filter)
        {
            // The name is added as given, with no duplicate or empty-string check in this method.
            this._graphCallbacks.BlackList.Add(filter);
        }

        /// <summary>
        /// Clears the DirectShow filters blacklist.
        /// </summary>
        public void DirectShow_Filters_Blacklist_Clear()
        {
            this._graphCallbacks.BlackList.Clear();
        }

        /// <summary>
        /// Gets the chapter number.
        /// </summary>
        /// <returns></returns>
        public int DVD_Chapter_GetCurrent()
        {
            // _dvdCurrentChapter is one-based; subtracting 1 gives the zero-based index that
            // DVD_Chapter_Select takes. Example: chapter 3 returns 2, and a stored 0 returns -1.
            return this._dvdCurrentChapter - 1;
        }

        /// <summary>
        /// Seeks to the next DVD chapter.
        /// </summary>
        public bool DVD_Chapter_Next()
        {
            bool result = false;

            try
            {
                // Without a DVD control the method returns false and issues no command.
                if (this._dvdControl != null)
                {
                    IDvdCmd cmd = null;

                    // Flush makes the navigator drop buffered data so the next chapter starts at
                    // once. Only S_OK (0) counts as success; other success codes such as S_FALSE
                    // still report false.
                    if (this._dvdControl.PlayNextChapter(DvdCmdFlags.Flush, out cmd) == 0)
                    {
                        result = true;
                    }

                    if (cmd != null)
                    {
                        // Nothing here waits on the command object, so it is released right away,
                        // which frees its COM reference instead of leaving it to garbage
                        // collection.
                        Marshal.ReleaseComObject(cmd);
                    }

                    cmd = null;
                }
            }
            catch
            {
                return false;
            }

            return result;
        }

        /// <summary>
        /// Seeks to the previous DVD chapter.
        /// </summary>
        public bool DVD_Chapter_Prev()
        {
            bool result = false;

            try
            {
                if (this._dvdControl != null)
                {
                    IDvdCmd c = null;

                    // Mirrors DVD_Chapter_Next in the opposite direction, with the same S_OK test
                    // and command release.
                    if (this._dvdControl.PlayPrevChapter(DvdCmdFlags.Flush, out c) == 0)
                    {
                        result = true;
                    }

                    if (c != null)
                    {
                        Marshal.ReleaseComObject(c);
                    }

                    c = null;
                }
            }
            catch
            {
                return false;
            }

            return result;
        }

        /// <summary>
        /// Replays the current DVD chapter from the start.
        /// </summary>
        public bool DVD_Chapter_Replay()
        {
            bool result = false;

            try
            {
                if (this._dvdControl != null)
                {
                    IDvdCmd cmd = null;

                    // ReplayChapter restarts the current chapter from its beginning; the result
                    // test and cleanup follow the other chapter commands.
                    if (this._dvdControl.ReplayChapter(DvdCmdFlags.Flush, out cmd) == 0)
                    {
                        result = true;
                    }

                    if (cmd != null)
                    {
                        Marshal.ReleaseComObject(cmd);
                    }

                    cmd = null;
                }
            }
            catch
            {
                return false;
            }

            return result;
        }

        /// <summary>
        /// Seeks to the specified DVD chapter.
        /// </summary>
        /// <param name="index">The index.</param>
        public void DVD_Chapter_Select(int index)
        {
            try
            {
                if (this._dvdControl != null)
                {
                    IDvdCmd cmd;

                    // Converts the zero-based index to the DVD's one-based chapter number, so
                    // index 0 plays chapter 1, matching what DVD_Chapter_GetCurrent returns. The
                    // HRESULT is not checked here.
                    this._dvdControl.PlayChapter(index + 1, DvdCmdFlags.Flush, out cmd);

                    if (cmd != null)
                    {
                        Marshal.ReleaseComObject(cmd);
                    }

                    cmd = null;
                }
            }
            catch
            {
                ClassLogger.Error(Resources.MediaPlayerCore_Frame_Step_Forward_Not_Available);
            }
        }

        /// <summary>
        /// Resumes playback of the current title or stream.
        /// </summary>
        public bool DVD_Menu_ResumePlayback()
        {
            bool result = false;

            try
            {
                if (this._dvdControl != null)
                {
                    IDvdCmd cmd;

                    // Resume leaves a DVD menu and continues the title where it stood; only S_OK
                    // is reported as true.
                    if (this._dvdControl.Resume(DvdCmdFlags.Flush, out cmd) == 0)
                    {
                        result = true;
                    }

                    if (cmd != null)
                    {
                        Marshal.ReleaseComObject(cmd);
                    }

                    cmd = null;
                }
            }
            catch
            {
                return false;
            }

            return result;
        }

        /// <summary>
        /// Activates the specified menu.
        /// </summary>
        /// <param name="menuType">Type of the menu.</param>
        public bool DVD_Menu_Show(VFDVDMenu menuType)
        {
            bool result = false;

            try
            {
                if (this._dvdControl != null)
                {
                    IDvdCmd cmd = null;

                    // VFDVDMenu values are shifted by 2 to reach DvdMenuId, whose first menu,
                    // Title, has the value 2. Example: a VFDVDMenu value of 0 becomes DvdMenuId 2
                    // (Title), and 1 becomes 3 (Root).
                    DvdMenuId id = (DvdMenuId)menuType + 2;
                    if (this._dvdControl.ShowMenu(id, DvdCmdFlags.Flush, out cmd) == 0)
                    {
                        result = true;
                    }

                    if (cmd != null)
                    {
                        Marshal.ReleaseComObject(cmd);
                    }

                    cmd = null;
                }

                // These run even when _dvdControl is null or ShowMenu failed. The return value
                // reflects only the ShowMenu result.
                this.Video_Renderer_Update();

                if (this._graphMediaControl != null)
                {
                    // Run puts the filter graph into the running state, so the menu is rendered
                    // even if playback had been paused or stopped.
                    this._graphMediaControl.Run();
                }

                return result;
            }
            catch
            {
                return false;
            }
        }


        /// <summary>
        /// This method selects an audio stream for playing.
        /// </summary>
        /// <param name="streamIndex"></param>
        public void DVD_Select_AudioStream(int streamIndex)
        {
            try
            {
                if (this._dvdControl != null)
                {
                    IDvdCmd c;

                    // The index goes to the navigator unchanged and is read as a DVD audio stream
                    // number (0 to 7); the HRESULT is not checked, and only exceptions reach the
                    // log.
                    this._dvdControl.SelectAudioStream(streamIndex, DvdCmdFlags.Flush, out c);

                    if (c != null)
                    {
                        Marshal.ReleaseComObject(c);
                    }

                    c = null;
                }
            }
            catch
            {
                ClassLogger.Error(Resources.MediaPlayerCore_DVD_Audio_Stream_Not_Available);
            }
        }
        /// <summary>
        /// Select a subpicture stream.
        /// </summary>
        /// <param name="streamIndex"></param>
        /// <remarks>If you pass a value of -1, then no subpicture stream will be selected and no subpictures will show up on the display.</remarks>
        public void DVD_Select_SubpictureStream(int streamIndex)
        {
            try
            {
                if (this._dvdControl != null)
                {
                    IDvdCmd c;

                    // Any negative index, not only -1, turns subpictures off and selects no
                    // stream.
                    if (streamIndex < 0)
                    {
                        this._dvdControl.SetSubpictureState(false, DvdCmdFlags.Flush, out c);
                    }
                    else
                    {
                        // Subpictures are switched on first so that the stream chosen next is
                        // shown.
                        this._dvdControl.SetSubpictureState(true, DvdCmdFlags.Flush, out c);

                        if (c != null)
                        {
                            // The first command object is released before c is reused for
                            // SelectSubpictureStream; otherwise the reference from
                            // SetSubpictureState would be overwritten and never released.
                            Marshal.ReleaseComObject(c);
                            c = null;
                        }

                        this._dvdControl.SelectSubpictureStream(streamIndex, DvdCmdFlags.Flush, out c);
                    }

                    if (c != null)
                    {
                        Marshal.ReleaseComObject(c);
                    }

                    c = null;
                }
            }
            catch
            {
                ClassLogger.Error(Resources.MediaPlayerCore_DVD_Subpicture_Stream_Not_Available);
            }
        }
        /// <summary>
        /// Sets the DVD display mode.
        /// </summary>
        /// <param name="mode">The display mode.</param>
        public void DVD_SetDisplayMode(VFDVDDisplayMode mode)
        {
            try
            {
                if (this._dvdControl != null)
                {
                    // The cast needs VFDVDDisplayMode to share numeric values with
                    // DvdPreferredDisplayMode. Unlike the other DVD calls, this one takes no flags
                    // and returns no command object.
                    this._dvdControl.SelectVideoModePreference((DvdPreferredDisplayMode)mode);
                }
            }
            catch
            {
                ClassLogger.Error(Resources.MediaPlayerCore_DVD_Renderer_Update_Fail);
            }
        }

        /// <summary>
        /// Sets the playback speed.
        /// </summary>
        /// <param name="speed">The speed.</param>
        /// <param name="backward">If set to true playback backward.</param>
        public bool DVD_SetSpeed(double speed, bool backward)
        {
            bool result = false;

            try
            {
                if (this._dvdControl != null)
                {
                    int hr;
                    IDvdCmd cmd = null;

                    // speed is a multiple of the normal rate, so 1.0 plays at normal speed and 2.0
                    // at double; backward picks PlayBackwards with the same value instead of
                    // PlayForwards.
                    if (backward)
                    {
                        hr = this._dvdControl.PlayBackwards(speed, DvdCmdFlags.Flush, out cmd);
                    }
                    else
                    {
                        hr = this._dvdControl.PlayForwards(speed, DvdCmdFlags.Flush, out cmd);
                    }

                    if (hr == 0)
                    {
                        result = true;
                    }

                    if (cmd != null)
                    {
                        Marshal.ReleaseComObject(cmd);
                    }

                    cmd = null;
                }
            }
            catch
            {
                return false;
            }

            return result;
        }

        /// <summary>
        /// Gets the title number.
        /// </summary>
        /// <returns></returns>
        public int DVD_Title_GetCurrent()
        {
            // Same one-based to zero-based shift as DVD_Chapter_GetCurrent: title 1 returns 0, and
            // a stored 0 returns -1.
            return this._dvdCurrentTitle - 1;
        }

        /// <summary>
        /// Gets the duration.
        /// </summary>
        public int DVD_Title_GetDuration()
        {
            int res;

            // The time code object is created before the try and filled in place by
            // GetTotalTitleTime; the returned time code flags are discarded.
            var timeCode = new DvdHMSFTimeCode();

            try
            {
                res = 0;
                if (this._dvdInfo2 != null)
                {
                    // A failing HRESULT or a missing _dvdInfo2 leaves the result at 0.
                    if (this._dvdInfo2.GetTotalTitleTime(timeCode, out DvdTimeCodeFlags _) == 0)
                    {
                        // The value from DvdHMSFtoSec is scaled by 1000. Example: 5400 becomes
                        // 5400000. The product stays within int only for values up to 2147483.
                        res = DvdHMSFtoSec(timeCode) * 1000;
                    }
                }
            }
            catch
            {
                return 0;
            }

            return res;
        }
    }
}
