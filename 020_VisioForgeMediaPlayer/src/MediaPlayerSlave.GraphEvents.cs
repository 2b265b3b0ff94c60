/*
 * Turns DirectShow graph events into player state and public events, and builds an MMS/WMV network
 * source. OnDSEventCode branches on the event code. DVD chapter, title and time events refresh the
 * current title's source resolution on the main screen renderer. Completion either stops playback
 * or rewinds for looping. DVD errors and warnings become playback-error events, and only errors
 * also stop. Parental-level and domain changes are passed to subscribers. AddMMSSource adds and
 * initializes the network source filter in dsFilterGraph, sets dsSource, and records which output
 * pins exist, writing FVideoWidth/FVideoHeight as the event handler does. Two static helpers
 * convert between seconds and HMSF time codes.
 */
using System;
using DirectShowLib;
using DirectShowLib.Dvd;
using VisioForge.MediaFramework;
using VisioForge.MediaFramework.Classes;
using VisioForge.MediaFramework.Helpers;
using VisioForge.Types;

namespace VisioForge.MediaPlayer
{
    public sealed partial class MediaPlayerSlave : IDisposable
    {
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnDSEventCode(object sender, DSEventCodeEventArgs e)
        {
            // When feature 136 is not enabled, every event is dropped, including Complete, so
            // neither stop-at-end nor looping takes place.
            if (!AppFeatures.FeatureGate.IsEnabled(136))
            {
                return;
            }

            // Shared by the chapter, title and current-time cases, each of which asks dsDvdInfo2
            // to fill it with the total title time.
            DvdHMSFTimeCode totalTime = new DvdHMSFTimeCode();
            DvdTimeCodeFlags dvdTimeCodeFlags;

            // The current-time event arrives about once a second during DVD playback, so it is
            // left out of debug logging to keep the log readable.
            if (Debug_Mode && e.EventCode != EventCode.DvdCurrentHmsfTime)
            {
                Logger.Error(Resources.Resources.DirectShow_event + e.EventCode);
            }

            switch (e.EventCode)
            {
                case EventCode.DvdChapterStart:
                    {
                        // Param1 carries the new chapter number. Titles are 1-based here while
                        // DVD_Fill_Title_Info takes a 0-based index, so title 3 reads index 2. A
                        // title of 0 or less has no index, and the video size falls back to 0x0.
                        FDVDCurrentChapter = e.Param1.ToInt32();
                        if (FDVDCurrentTitle > 0)
                        {
                            FInfo.DVD_Fill_Title_Info(FDVDCurrentTitle - 1);
                            FVideoWidth = FInfo.DVD_Title_MainAttributes_VideoAttributes_SourceResolutionX;
                            FVideoHeight = FInfo.DVD_Title_MainAttributes_VideoAttributes_SourceResolutionY;
                        }
                        else
                        {
                            FVideoWidth = 0;
                            FVideoHeight = 0;
                        }

                        // The renderer is rebuilt with the new input size so that it matches the
                        // title's source resolution after the change.
                        dsMainScreen.VideoInWidth = FVideoWidth;
                        dsMainScreen.VideoInHeight = FVideoHeight;
                        dsMainScreen.UpdateRenderer(dsFilterGraph);
                        dsDvdInfo2.GetTotalTitleTime(totalTime, out dvdTimeCodeFlags);
                        InvokeOnDVDChapterChanged(new EventArgs());
                        return;
                    }
                case EventCode.DvdNoFpPgc:
                    {
                        IDvdCmd ppCmd;
                        // The disc has no first-play chain to start itself, so title 1 is played
                        // directly. The command object is released at once because its completion
                        // is not awaited.
                        dsDvdControl2.PlayTitle(1, DvdCmdFlags.None, out ppCmd);
                        ReleaseComObject(ppCmd);
                        ppCmd = null;
                        return;
                    }
                case EventCode.Complete:
                    {
                        // Without looping, playback stops and the host control is invalidated so
                        // it redraws in its stopped state.
                        if (!Loop)
                        {
                            Stop();
                            if (FHost != null)
                            {
                                FHost.Invalidate();
                            }

                            return;
                        }

                        // Stopped is raised on every loop pass, so subscribers see a stop
                        // notice and a Stop status just before the status is set back to Play
                        // below.
                        try
                        {
                            // The Stopped event and the Stop status both happen only when there
                            // are subscribers. A failed position read reports 0. Any exception
                            // from a handler is swallowed so that the loop still rewinds.
                            if (Stopped != null)
                            {
                                int position = 0;
                                try
                                {
                                    position = Position_Get_Time();
                                }
                                catch
                                {
                                }

                                Stopped(this, new StopEventArgs(position));
                                Status = VFMediaPlayerStatus.Stop;
                            }
                        }
                        catch
                        {
                        }

                        long startPosition;
                        long stopPosition;
                        if (Selection_Active)
                        {
                            // Selection bounds are multiplied by 10000 to get DirectShow's 100-ns
                            // units, so they are read as milliseconds. For example, 1500 becomes
                            // 15,000,000, which is 1.5 s. Both start and stop are set absolutely,
                            // so the loop replays only the selection.
                            startPosition = (long)Selection_Start * 10000;
                            stopPosition = (long)Selection_Stop * 10000;
                            dsMediaSeeking.SetPositions(new DsLong(startPosition), AMSeekingSeekingFlags.AbsolutePositioning, new DsLong(stopPosition), AMSeekingSeekingFlags.AbsolutePositioning);
                        }
                        else
                        {
                            // With no selection, the start is rewound to 0, and NoPositioning
                            // leaves the current stop position untouched.
                            startPosition = 0L;
                            stopPosition = 0L;
                            dsMediaSeeking.SetPositions(new DsLong(startPosition), AMSeekingSeekingFlags.AbsolutePositioning, new DsLong(stopPosition), AMSeekingSeekingFlags.NoPositioning);
                        }

                        // No run call is made here. The rewind is followed only by the start event
                        // and the status change back to Play.
                        InvokeOnStart(new EventArgs());
                        Status = VFMediaPlayerStatus.Play;
                        return;
                    }
                case EventCode.DvdError:
                    // Param1 holds the DVD error code. Each listed error raises a playback-error
                    // event with a message and then stops; unlisted codes are ignored and playback
                    // continues.
                    switch ((DvdError)e.Param1.ToInt32())
                    {
                        case DvdError.IncompatibleDiscAndDecoderRegions:
                            InvokeOnDVDPlaybackError(new DVDEventArgs(Resources.Resources.This_DVD___Video_disc_cannot_be_played_on_this_system__because_it_is_not_authored));
                            Stop();
                            return;
                        case DvdError.IncompatibleSystemAndDecoderRegions:
                            InvokeOnDVDPlaybackError(new DVDEventArgs(Resources.Resources.No_DVD___Video_disc_can_be_played_on_this_system));
                            Stop();
                            return;
                        case DvdError.CopyProtectFail:
                            InvokeOnDVDPlaybackError(new DVDEventArgs(Resources.Resources.Key_exchange_for_DVD_copy_protection_failed));
                            Stop();
                            return;
                        case DvdError.InvalidDVD1_0Disc:
                            InvokeOnDVDPlaybackError(new DVDEventArgs(Resources.Resources.This_DVD___Video_disc_is_incorrectly_authored_for_v1_0_of_the_spec));
                            Stop();
                            return;
                        case DvdError.InvalidDiscRegion:
                            // Region and parental-level messages come from helper methods rather
                            // than straight from resources.
                            InvokeOnDVDPlaybackError(new DVDEventArgs((string)GetDvdRegionErrorMessage()));
                            Stop();
                            return;
                        case DvdError.Unexpected:
                            InvokeOnDVDPlaybackError(new DVDEventArgs(Resources.Resources.An_unexpected_error_possibly_incorrectly_authored_content__was_encountered));
                            Stop();
                            return;
                        case DvdError.LowParentalLevel:
                            InvokeOnDVDPlaybackError(new DVDEventArgs((string)GetDvdParentalLevelErrorMessage()));
                            Stop();
                            return;
                        case DvdError.MacrovisionFail:
                            InvokeOnDVDPlaybackError(new DVDEventArgs(Resources.Resources.This_DVD___Video_content_is_protected_by_Macrovision));
                            Stop();
                            return;
                        default:
                            return;
                    }
                case EventCode.DvdTitleChange:
                    {
                        FDVDCurrentTitle = e.Param1.ToInt32();
                        if (FDVDCurrentTitle > 0)
                        {
                            FInfo.DVD_Fill_Title_Info(FDVDCurrentTitle - 1);
                            FVideoWidth = FInfo.DVD_Title_MainAttributes_VideoAttributes_SourceResolutionX;
                            FVideoHeight = FInfo.DVD_Title_MainAttributes_VideoAttributes_SourceResolutionY;
                        }
                        else
                        {
                            FVideoWidth = 0;
                            FVideoHeight = 0;
                        }

                        dsMainScreen.VideoInWidth = FVideoWidth;
                        dsMainScreen.VideoInHeight = FVideoHeight;
                        dsMainScreen.UpdateRenderer(dsFilterGraph);
                        dsDvdInfo2.GetTotalTitleTime(totalTime, out dvdTimeCodeFlags);
                        InvokeOnDVDTitleChanged(new EventArgs());
                        return;
                    }
                case EventCode.ErrorAbort:
                    // An aborting graph error is only logged; this handler neither stops playback
                    // nor raises an event for it.
                    Logger.Error(string.Concat(GetDirectShowEventText(), e.EventCode));
                    return;
                case EventCode.DvdWarning:
                    // Warnings use the same playback-error event as errors but never stop
                    // playback. Codes not listed get a generic unknown-warning message.
                    switch ((DvdWarning)e.Param1.ToInt32())
                    {
                        case DvdWarning.InvalidDVD1_0Disc:
                            InvokeOnDVDPlaybackError(new DVDEventArgs((string)GetDvdSpecVersionWarning()));
                            return;
                        case DvdWarning.FormatNotSupported:
                            InvokeOnDVDPlaybackError(new DVDEventArgs((string)GetDvdDecoderFormatWarning()));
                            return;
                        case DvdWarning.IllegalNavCommand:
                            InvokeOnDVDPlaybackError(new DVDEventArgs((string)GetDvdNavigationWarning()));
                            return;
                        case DvdWarning.Open:
                            InvokeOnDVDPlaybackError(new DVDEventArgs((string)GetDvdFileOpenWarning()));
                            return;
                        case DvdWarning.Seek:
                            InvokeOnDVDPlaybackError(new DVDEventArgs((string)GetDvdFileSeekWarning()));
                            return;
                        case DvdWarning.Read:
                            InvokeOnDVDPlaybackError(new DVDEventArgs((string)GetDvdFileReadWarning()));
                            return;
                        default:
                            InvokeOnDVDPlaybackError(new DVDEventArgs(Resources.Resources.DVD_Warning__An_unknown_warning_received));
                            return;
                    }
                case EventCode.DvdParentalLevelChange:
                    {
                        // With no subscriber, the parental level change is accepted automatically.
                        if (DvdParentalLevelChanged == null)
                        {
                            dsDvdControl2.AcceptParentalLevelChange(true);
                            return;
                        }

                        bool send = true;
                        // The arguments are built from send = true by reference. Whatever Accept
                        // holds after the handlers run is what gets passed back to the navigator.
                        var parentalLevelArgs = new DVDParentalLevelChangedEventArgs(ref send);
                        DvdParentalLevelChanged(this, parentalLevelArgs);
                        dsDvdControl2.AcceptParentalLevelChange(parentalLevelArgs.Accept);
                        return;
                    }
                case EventCode.DvdDomainChange:
                    // Known navigator domains are mapped onto the player's own domain enum; any
                    // other domain raises no event.
                    switch ((DvdDomain)e.Param1.ToInt32())
                    {
                        case DvdDomain.VideoTitleSetMenu:
                            InvokeOnDVDDomainChanged(new DVDDomainChangedEventArgs(VFDVDDomain.VideoTitleSetMenu));
                            return;
                        case DvdDomain.FirstPlay:
                            InvokeOnDVDDomainChanged(new DVDDomainChangedEventArgs(VFDVDDomain.FirstPlay));
                            return;
                        case DvdDomain.Stop:
                            InvokeOnDVDDomainChanged(new DVDDomainChangedEventArgs(VFDVDDomain.Stop));
                            return;
                        case DvdDomain.VideoManagerMenu:
                            InvokeOnDVDDomainChanged(new DVDDomainChangedEventArgs(VFDVDDomain.VideoManagerMenu));
                            return;
                        case DvdDomain.Title:
                            InvokeOnDVDDomainChanged(new DVDDomainChangedEventArgs(VFDVDDomain.Title));
                            return;
                        default:
                            return;
                    }
                case EventCode.DvdCurrentHmsfTime:
                    {
                        DvdHMSFTimeCode dvdHMSFTimeCode = new DvdHMSFTimeCode();
                        // Param1 packs hours, minutes, seconds and frames one byte each, read in
                        // machine byte order. On a little-endian machine, 0x0C1E0201 gives 1 h, 2
                        // min, 30 s and frame 12.
                        byte[] array = BitConverter.GetBytes(e.Param1.ToInt32());
                        dvdHMSFTimeCode.bHours = array[0];
                        dvdHMSFTimeCode.bMinutes = array[1];
                        dvdHMSFTimeCode.bSeconds = array[2];
                        dvdHMSFTimeCode.bFrames = array[3];
                        FDVDCurrentTime = dvdHMSFTimeCode;
                        // This repeats the title-info lookup and renderer update on every time
                        // tick, not just on title changes, so each tick rebuilds the renderer.
                        if (FDVDCurrentTitle > 0)
                        {
                            FInfo.DVD_Fill_Title_Info(FDVDCurrentTitle - 1);
                            FVideoWidth = FInfo.DVD_Title_MainAttributes_VideoAttributes_SourceResolutionX;
                            FVideoHeight = FInfo.DVD_Title_MainAttributes_VideoAttributes_SourceResolutionY;
                        }
                        else
                        {
                            FVideoWidth = 0;
                            FVideoHeight = 0;
                        }

                        dsMainScreen.VideoInWidth = FVideoWidth;
                        dsMainScreen.VideoInHeight = FVideoHeight;
                        dsMainScreen.UpdateRenderer(dsFilterGraph);
                        dsDvdInfo2.GetTotalTitleTime(totalTime, out dvdTimeCodeFlags);
                        return;
                    }
                default:
                    return;
            }
        }

        #region Helpful
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static int Helpful_DVDTimeToSeconds(DvdHMSFTimeCode time)
        {
            // Frames are ignored. For example, 1 h 2 min 30 s gives 3600 + 120 + 30 = 3750
            // seconds.
            return time.bHours * 60 * 60 + time.bMinutes * 60 + time.bSeconds;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static DvdHMSFTimeCode Helpful_SecondsToDVDTime(long seconds)
        {
            DvdHMSFTimeCode result = new DvdHMSFTimeCode();
            try
            {
                // Inverse of the helper above: 3750 gives hours 1, rest 150, minutes 2 and seconds
                // 30. Frames are always 0, and an exception in the try block returns whatever
                // fields were already set.
                long hours = (long)(seconds / 3600.0);
                result.bHours = (byte)hours;
                long rest = seconds - hours * 60L * 60L;
                long minutes = (long)(rest / 60.0);
                result.bMinutes = (byte)minutes;
                result.bSeconds = (byte)(rest - minutes * 60.0);
                result.bFrames = 0;
            }
            catch
            {
            }

            return result;
        }
        #endregion

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void AddMMSSource()
        {
            // When feature 140 is enabled, the method returns before any filter is created, so
            // dsMMSSource and dsSource are left as they were.
            if (AppFeatures.FeatureGate.IsEnabled(140))
            {
                return;
            }

            // The filter object is created before the URL check, so an empty URL leaves
            // dsMMSSource set but never added to the graph.
            dsMMSSource = new DSNetworkSourceWMV(null);
            if (string.IsNullOrEmpty(FilenameOrURL))
            {
                Logger.Error(Resources.Resources.MMS_URL_is_incorrect);
                return;
            }

            dsMMSSource.SourceType = VFIPSource.MMS_WMV;
            dsMMSSource.URL = FilenameOrURL;
            // The source is configured with ffmpeg use turned off before it is added to the graph.
            SetNetworkSourceUseFfmpeg(dsMMSSource, false);

            if (!InitNetworkSource(dsMMSSource, dsFilterGraph))
            {
                Logger.Error(Resources.Resources.Unable_to_add_MMS_source_filter);
                return;
            }

            // dsSource is taken from the filter right after it joins the graph and before
            // interface setup, so it stays set even if InitIntf fails.
            dsSource = ((DSBaseFilter)dsMMSSource).Filter;
            if (!dsMMSSource.InitIntf())
            {
                Logger.Error(Resources.Resources.Unable_to_init_MMS_source_filter);
                return;
            }

            ApplyNetworkSource(dsMMSSource);

            // The video pin's media type supplies the width and height. With no free video pin,
            // the size is reset to 0x0. FVideoAvailable is only ever set to true here, never
            // cleared.
            IPin pinByMediaType = ((DSBaseFilter)dsMMSSource).GetFreePinByMediaType(PinDirection.Output, MediaType.Video);
            if (pinByMediaType != null)
            {
                FVideoAvailable = true;
                DSHelper.GetPinVideoInfo(pinByMediaType, out FVideoWidth, out FVideoHeight);
                ReleaseComObject(pinByMediaType);
            }
            else
            {
                FVideoWidth = 0;
                FVideoHeight = 0;
            }

            // For audio, only the pin's presence is recorded. A missing pin leaves FAudioAvailable
            // as it was, and a found pin is released straight away.
            pinByMediaType = ((DSBaseFilter)dsMMSSource).GetFreePinByMediaType(PinDirection.Output, MediaType.Audio);
            if (pinByMediaType == null)
            {
                return;
            }

            FAudioAvailable = true;
            DSHelper.ReleaseCOM(pinByMediaType);
        }
    }
}
