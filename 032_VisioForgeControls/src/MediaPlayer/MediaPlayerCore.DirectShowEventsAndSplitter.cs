/*
 * Handles the events raised by the DirectShow playback graph and provides two graph-building
 * helpers for the player. OnDSEventCode switches on each event code. End of stream either restarts
 * playback for looping or stops and hands over to the playlist. DVD navigator events become player
 * events and update the shared fields dvdTitle, dvdChapter, dvdCurrentTime and the current video
 * size, which is pushed to mainVideoRenderer. Two static-style helpers convert between DVD
 * hours/minutes/seconds/frames codes and whole seconds. AddCustomSplitter and ApplyCryptoConfig
 * work on playerGraph while it is being built, inserting a named splitter after a source filter
 * and passing the configured key to an encryptor.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml.Serialization;
using Microsoft.Win32;

using VisioForge.Shared;
using DirectShowLib;
using DirectShowLib.Dvd;
using VisioForge.Shared.Helpers;
using Serilog;
using VisioForge.MediaFramework;
using VisioForge.MediaFramework.Classes;
using VisioForge.MediaFramework.Interfaces;
using VisioForge.MediaFramework.MediaInfo;
using VisioForge.Types;

namespace VisioForge.Controls.MediaPlayer
{
    /// <summary>
    /// Media player.
    /// </summary>
    public partial class MediaPlayerCore : IDisposable, IMediaPlayerCore
    {
        #region DirectShow events

        /// <summary>
        /// The event handler for the DirectShow internal graph
        /// events
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Event handler argument</param>
        private void OnDSEventCode(object sender, DSEventCodeEventArgs e)
        {
            var dvdtimeinfo = new DvdHMSFTimeCode();
            var totalTitleTime = new DvdHMSFTimeCode();

            // When Debug_Mode is on, every event code is logged except current-time updates.
            if (Debug_Mode && e.EventCode != EventCode.DvdCurrentHmsfTime)
            {
#pragma warning disable 618
                Logger?.Debug(Languages.Strings.DirectShow_event + e.EventCode);
#pragma warning restore 618
            }

            EventCode evCode = e.EventCode; // DirectShow Event Code

            // Iterate through all the possible event codes
            switch (evCode)
            {
                case EventCode.Complete:
                    // With Loop set, the graph is not stopped. OnStop is raised, the position is
                    // moved back, and Status returns to Play, so subscribers see a stop followed
                    // by a restart on each pass.
                    if (Loop)
                    {
                        try
                        {
                            if (OnStop != null)
                            {
                                var time2 = TimeSpan.Zero;

                                // A failure to read the position is only logged. OnStop then
                                // reports TimeSpan.Zero instead of the real end position.
                                try
                                {
                                    time2 = Position_Get_Time(); // image grabber can mess
                                }
                                catch (Exception ex)
                                {
                                    Logger?.Debug(ex.Message, ex);
                                }

                                // Status is set to Stop before OnStop runs, so a handler that
                                // reads Status sees the stopped state even though playback resumes
                                // right after.
                                Status = VFMediaPlayerStatus.Stop;

                                OnStop.Invoke(this, new MediaPlayerStopEventArgs(time2));
                            }
                        }
                        catch (Exception ex)
                        {
                            Logger?.Debug(ex.Message, ex);
                        }

                        // When Loop_DoNotSeekToBeginning is set, no seek is made here and the
                        // graph keeps its current position.
                        if (!Loop_DoNotSeekToBeginning)
                        {
                            if (Selection_Active) // selection
                            {
                                // DirectShow positions are in 100-nanosecond units, and the factor
                                // 10000 treats the selection bounds as milliseconds. For example,
                                // a Selection_Start of 1500 becomes 15,000,000, which is 1.5 s.
                                var rtStart = (long)Selection_Start * 10000;
                                var rtStop = (long)Selection_Stop * 10000;

                                // Both the start and stop are set, so the next pass also ends at
                                // Selection_Stop rather than at the end of the media.
                                graphSeeking.SetPositions(new DsLong(rtStart), AMSeekingSeekingFlags.AbsolutePositioning, new DsLong(rtStop), AMSeekingSeekingFlags.AbsolutePositioning);
                            }
                            else
                            {
                                // Seeks to position zero and leaves the stop position unchanged,
                                // because NoPositioning is used for it.
                                graphSeeking.SetPositions(new DsLong(0), AMSeekingSeekingFlags.AbsolutePositioning, new DsLong(0), AMSeekingSeekingFlags.NoPositioning);
                            }
                        }

                        Status = VFMediaPlayerStatus.Play;

                        // Raised after the seek and the status change, so subscribers observe the
                        // already restarted state.
                        loopRestartedEvent?.Invoke(this, EventArgs.Empty);
                    }
                    else
                    {
                        // Stop is called only if the player is not already stopped, which avoids a
                        // second teardown when playback was stopped elsewhere.
                        if (Status != VFMediaPlayerStatus.Stop)
                        {
                            Stop();
                        }

                        LGpTAhTo2r?.Invalidate();

                        // The next playlist step is queued asynchronously on playerEventWorker and
                        // not run on the event thread. This happens only when there is at least
                        // one entry in FilenamesOrURL and the worker exists.
                        if (FilenamesOrURL != null && FilenamesOrURL.Count > 0 && playerEventWorker != null)
                        {
                            playerEventWorker.BeginInvoke(new PlaylistPlayDelegate(PlaylistPlayDelegateDelegateMethod), null);
                        }
                    }
                    break;

                case EventCode.ErrorAbort:
                    Logger?.Debug(Languages.Strings.DirectShow_event + e.EventCode);
                    break;

                #region DVD domain change
                case EventCode.DvdDomainChange:
                    // Param1 carries the new domain. Domains not listed here raise no event.
                    switch ((DvdDomain)e.Param1.ToInt32())
                    {
                        case DvdDomain.FirstPlay:
                            InvokeOnDVDDomainChanged(new DVDDomainChangedEventArgs(VFDVDDomain.FirstPlay));
                            break;

                        case DvdDomain.VideoManagerMenu:
                            InvokeOnDVDDomainChanged(new DVDDomainChangedEventArgs(VFDVDDomain.VMGM));
                            break;

                        case DvdDomain.VideoTitleSetMenu:
                            InvokeOnDVDDomainChanged(new DVDDomainChangedEventArgs(VFDVDDomain.VTSM));
                            break;

                        case DvdDomain.Title:
                            InvokeOnDVDDomainChanged(new DVDDomainChangedEventArgs(VFDVDDomain.Title));
                            break;

                        case DvdDomain.Stop:
                            InvokeOnDVDDomainChanged(new DVDDomainChangedEventArgs(VFDVDDomain.Stop));
                            break;
                    }
                    break;
                #endregion
                #region DVD title change
                case EventCode.DvdTitleChange:
                    // Param1 is the new title number counting from 1, while DVD_Fill_Title_Info
                    // takes an index counting from 0. For example, title 3 reads the attributes at
                    // index 2. A value of 0 or less leaves the size at 0×0.
                    dvdTitle = e.Param1.ToInt32();

                    if (dvdTitle > 0)
                    {
                        dvdInfoReader.DVD_Fill_Title_Info(dvdTitle - 1);
                        currentVideoWidth = dvdInfoReader.DVD_Title_MainAttributes_VideoAttributes_SourceResolutionX;
                        currentVideoHeight = dvdInfoReader.DVD_Title_MainAttributes_VideoAttributes_SourceResolutionY;
                    }
                    else
                    {
                        currentVideoWidth = 0;
                        currentVideoHeight = 0;
                    }

                    // The renderer receives the title's source resolution and is refreshed against
                    // playerGraph, so output sizing follows each title change.
                    mainVideoRenderer.VideoInWidth = currentVideoWidth;
                    mainVideoRenderer.VideoInHeight = currentVideoHeight;
                    mainVideoRenderer.Update(playerGraph);

                    dvdNavigatorInfo.GetTotalTitleTime(totalTitleTime, out _);

                    // Inform the user the title has changed
                    InvokeOnDVDTitleChanged(new EventArgs());
                    break;
                #endregion
                #region DVD chapter start
                case EventCode.DvdChapterStart:
                    // Only the chapter number comes from Param1. The size is recalculated from the
                    // stored dvdTitle, which keeps the renderer in step if the title's attributes
                    // apply to the new chapter.
                    dvdChapter = e.Param1.ToInt32();

                    if (dvdTitle > 0)
                    {
                        dvdInfoReader.DVD_Fill_Title_Info(dvdTitle - 1);
                        currentVideoWidth = dvdInfoReader.DVD_Title_MainAttributes_VideoAttributes_SourceResolutionX;
                        currentVideoHeight = dvdInfoReader.DVD_Title_MainAttributes_VideoAttributes_SourceResolutionY;
                    }
                    else
                    {
                        currentVideoWidth = 0;
                        currentVideoHeight = 0;
                    }

                    mainVideoRenderer.VideoInWidth = currentVideoWidth;
                    mainVideoRenderer.VideoInHeight = currentVideoHeight;
                    mainVideoRenderer.Update(playerGraph);

                    dvdNavigatorInfo.GetTotalTitleTime(totalTitleTime, out _);

                    InvokeOnDVDChapterChanged(new EventArgs());
                    break;
                #endregion
                #region DVD playback error
                case EventCode.DvdError:
                    // Every error code listed here is reported through the playback-error event
                    // and then stops playback. Error codes that are not listed are ignored without
                    // stopping.
                    switch ((DvdError)e.Param1.ToInt32())
                    {
                        case DvdError.Unexpected:
                            InvokeOnDVDPlaybackError(new DVDEventArgs(Languages.Strings.DVD_Error__Other_Errors_Reason_Not_Provided_));
                            Stop();
                            break;
                        case DvdError.CopyProtectFail:
                            InvokeOnDVDPlaybackError(new DVDEventArgs(Languages.Strings.Key_exchange_for_DVD_copy_protection_failed));
                            Stop();
                            break;
                        case DvdError.InvalidDVD1_0Disc:
                            InvokeOnDVDPlaybackError(new DVDEventArgs(Languages.Strings
                                .This_DVD___Video_disc_is_incorrectly_authored_for_v1_0_of_the_spec));
                            Stop();
                            break;
                        case DvdError.InvalidDiscRegion:
                            InvokeOnDVDPlaybackError(new DVDEventArgs(Languages.Strings
                                .This_DVD___Video_disc_cannot_be_played__because_it_is_not_authored_to_play_in_the_current_system_region));
                            Stop();
                            break;
                        case DvdError.LowParentalLevel:
                            InvokeOnDVDPlaybackError(new DVDEventArgs(Languages.Strings
                                .Player_parental_level_is_set_lower_than_the_lowest_parental_level_available_in_this_DVD));
                            Stop();
                            break;
                        case DvdError.MacrovisionFail:
                            InvokeOnDVDPlaybackError(new DVDEventArgs(Languages.Strings.DVD_Error__Macrovision_protection_failed));
                            Stop();
                            break;
                        case DvdError.IncompatibleSystemAndDecoderRegions:
                            InvokeOnDVDPlaybackError(new DVDEventArgs(Languages.Strings.No_DVD___Video_disc_can_be_played_on_this_system));
                            Stop();
                            break;
                        case DvdError.IncompatibleDiscAndDecoderRegions:
                            InvokeOnDVDPlaybackError(new DVDEventArgs(Languages.Strings.DVD_Error__Disc_and_decoder_regions_are_incompatible));
                            Stop();
                            break;
                    }
                    break;
                #endregion
                #region DVD playback warning
                case EventCode.DvdWarning:
                    // Warnings go through the same playback-error event as errors but never stop
                    // playback. The default branch reports any warning code that is not listed.
                    switch ((DvdWarning)e.Param1.ToInt32())
                    {
                        case DvdWarning.InvalidDVD1_0Disc:
                            InvokeOnDVDPlaybackError(new DVDEventArgs(
                                Languages.Strings.DVD_Warning__Current_disc_is_not_v1_0_spec_compliant));
                            break;
                        case DvdWarning.FormatNotSupported:
                            InvokeOnDVDPlaybackError(new DVDEventArgs(Languages.Strings
                                .DVD_Warning__The_decoder_does_not_support_the_new_format));
                            break;
                        case DvdWarning.IllegalNavCommand:
                            InvokeOnDVDPlaybackError(new DVDEventArgs(Languages.Strings.DVD_Warning__Illegal_navigation_command));
                            break;
                        case DvdWarning.Open:
                            InvokeOnDVDPlaybackError(new DVDEventArgs(Languages.Strings
                                .DVD_Warning__Could_not_open_a_file_on_the_DVD_disc__A_file_on_the_DVD_disc_could_not_be_opened_Playback_may_not_continue_));
                            break;
                        case DvdWarning.Seek:
                            InvokeOnDVDPlaybackError(new DVDEventArgs(Languages.Strings.DVD_Warning__Could_not_seek_in_a_file_on_the_DVD_disc));
                            break;
                        case DvdWarning.Read:
                            InvokeOnDVDPlaybackError(new DVDEventArgs(Languages.Strings
                                .DVD_Warning__Could_not_seek_in_a_file_on_the_DVD_disc__A_file_read_error_occurred_Playback_may_not_continue_));
                            break;
                        default:
                            InvokeOnDVDPlaybackError(new DVDEventArgs(Languages.Strings.DVD_Warning__Other_Warnings));
                            break;
                    }
                    break;
                #endregion
                #region DVD first play program chain missing
                case EventCode.DvdNoFpPgc:
                    // When the disc has no first-play program chain, title 1 is started directly.
                    // The returned command object is a COM reference and is released here, because
                    // nothing waits on it.
                    dvdNavigatorControl.PlayTitle(1, DvdCmdFlags.None, out IDvdCmd cmd);
                    if (cmd != null)
                    {
                        Marshal.ReleaseComObject(cmd);
                    }
                    break;
                #endregion
                #region DVD parental level
                case EventCode.DvdParentalLevelChange:
                    // Accept is the default, so with no subscriber the parental level change goes
                    // through. A handler can refuse it by setting Accept to false.
                    bool accept = true;
                    var parentalLevelArgs = new DVDParentalLevelChangedEventArgs(ref accept);
                    OnDVDParentalLevelChanged?.Invoke(this, parentalLevelArgs);
                    // The final value of Accept, possibly changed by a subscriber, is passed to
                    // the navigator. Without subscribers the change is accepted.
                    dvdNavigatorControl.AcceptParentalLevelChange(parentalLevelArgs.Accept);
                    break;
                #endregion
                #region DVD current time
                case EventCode.DvdCurrentHmsfTime:
                    // The 32-bit Param1 is split into its four bytes in machine byte order. On a
                    // little-endian machine the lowest byte is hours. For example, 0x0A1E0201
                    // gives 01:02:30 and frame 10.
                    var bytearray = BitConverter.GetBytes(e.Param1.ToInt32());
                    dvdtimeinfo.bHours = bytearray[0];
                    dvdtimeinfo.bMinutes = bytearray[1];
                    dvdtimeinfo.bSeconds = bytearray[2];
                    dvdtimeinfo.bFrames = bytearray[3];
                    // The decoded time is stored in dvdCurrentTime. The value is a struct, so
                    // later decodes do not alter it.
                    dvdCurrentTime = dvdtimeinfo;
                    dvdNavigatorInfo.GetTotalTitleTime(totalTitleTime, out _);
                    break;
                #endregion
            }
        }
        #endregion


        /// <summary>
        /// Helpfuls the dvd time to seconds.
        /// </summary>
        /// <param name="time">The time.</param>
        /// <returns></returns>
        /// <memberof>DVDPlayer</memberof>
        private static int Helpful_DVDTimeToSeconds(DvdHMSFTimeCode time)
        {
            // Frames are ignored, so the result is truncated to whole seconds. For example,
            // 1:02:05 with 20 frames returns 3600 + 120 + 5 = 3725.
            return (time.bHours * 60 * 60) + (time.bMinutes * 60) + (time.bSeconds);
        }


        /// <summary>
        /// Helpfuls the seconds to dvd time.
        /// </summary>
        /// <param name="seconds">The seconds.</param>
        /// <returns></returns>
        /// <memberof>DVDPlayer</memberof>
        private DvdHMSFTimeCode Helpful_SecondsToDVDTime(long seconds)
        {
            long remainder;

            var time = new DvdHMSFTimeCode();

            try
            {
                // Converts whole seconds by repeated division. For example, 3725 gives 1 hour,
                // leaving 125 s, then 2 minutes and 5 seconds, with frames always 0.
                var temp = (long)(seconds / 3600.0);
                // In an unchecked context, hour counts above 255 keep only their low byte when
                // cast to byte.
                time.bHours = (byte)temp;

                time.bFrames = 0;

                remainder = seconds - (temp * 60L * 60L); // get seconds less hours
                temp = (long)(remainder / 60.0);
                time.bMinutes = (byte)temp;

                time.bSeconds = (byte)(remainder - (temp * 60));
            }
            catch (Exception ex)
            {
                // Any exception is only logged, and the code built up to that point is returned.
                gJOmlUXu2O?.Debug(ex.Message, ex);
            }

            return time;
        }

        /// <summary>
        /// Adds the custom splitter.
        /// </summary>
        /// <param name="connectTo">The connect to.</param>
        private void AddCustomSplitter(ref IBaseFilter connectTo)
        {
            // The splitter is looked up by the name in Custom_Splitter among legacy DirectShow
            // filters and added to playerGraph. If it is not found, the error is logged and
            // execution continues.
            sourceSplitter = FilterGraphTools.AddFilterByName(playerGraph, FilterCategory.LegacyAmFilterCategory, Custom_Splitter);
            if (sourceSplitter == null)
            {
                Logger?.Error("Unable to add custom splitter: " + Custom_Splitter);
            }

            // With no upstream filter the splitter stays in the graph unconnected and connectTo is
            // left as is.
            if (connectTo == null)
            {
                return;
            }

            // First looks for an output pin whose media type is Stream, then falls back to one
            // with a null major type. With neither, nothing is connected.
            var pin = FilterHelper.GetPinWithMediaTypeAndSubtype(connectTo, PinDirection.Output, MediaType.Stream, MediaSubType.None, false, true);
            if (pin == null)
            {
                pin = FilterHelper.GetPinWithMediaTypeAndSubtype(connectTo, PinDirection.Output, MediaType.Null, MediaSubType.None, false, true);
            }

            if (pin == null)
            {
                return;
            }

            // Takes the splitter's input pin selected by index 1 in FilterHelper.GetPin.
            FilterHelper.GetPin(sourceSplitter, PinDirection.Input, 1, out IPin pin2);

            if (pin2 != null)
            {
                var num = playerGraph.Connect(pin, pin2);
                // Only an HRESULT of zero counts as success. Any other result is logged and
                // connectTo keeps pointing at the source.
                if (num != 0)
                {
                    Logger?.Error("Unable to connect custom splitter to source.");
                }
                else
                {
                    // On success the caller's reference to the source filter is released and
                    // replaced by the splitter, so graph building continues from the splitter's
                    // outputs. The caller must not use the old reference afterwards.
                    Marshal.ReleaseComObject(connectTo);
                    connectTo = sourceSplitter;
                }

                // Both pin references are released whether or not the connection succeeded. The
                // graph keeps its own references for a connected pair.
                Marshal.ReleaseComObject(pin2);
            }

            Marshal.ReleaseComObject(pin);
        }

        /// <summary>
        /// Applies the crypto configuration.
        /// </summary>
        /// <param name="cryptoConfig">The crypto configuration.</param>
        private void ApplyCryptoConfig(IVFCryptoConfig cryptoConfig)
        {
            // A null interface means no encryptor was found. The error is logged and no key is
            // applied.
            if (cryptoConfig == null)
            {
                Logger?.Error("Unable to find encryptor filter interface.");
                return;
            }

            // Passes Encryption_KeyType and Encryption_Key to VFCryptoConfigHelper.ApplyKey, which
            // receives Logger as well.
            VFCryptoConfigHelper.ApplyKey(cryptoConfig, Logger, Encryption_KeyType, Encryption_Key);
        }
    }
}
