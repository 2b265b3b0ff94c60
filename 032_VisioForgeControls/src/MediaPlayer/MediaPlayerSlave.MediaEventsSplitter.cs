/*
 * Handles DirectShow graph events for the player, converts between seconds and DVD time codes, and
 * inserts a custom splitter after a source filter. OnMediaEvent switches on the event code. End of
 * stream either rewinds the graph for looping or stops playback. DVD title, chapter and time
 * events update the shared title, chapter, time and video-size fields and push the size to
 * _mainscreen, and DVD errors and warnings go out through RaiseDVDPlaybackError. The size lookups
 * rely on _dvdCurrentTitle having been set by an earlier title-change event. AddCustomSplitter
 * replaces the caller's filter reference with the splitter once the two are connected.
 */
using DirectShowLib;
using DirectShowLib.Dvd;
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using VisioForge.MediaFramework;
using VisioForge.MediaFramework.Classes;
using VisioForge.Types;

namespace VisioForge.Controls.MediaPlayer
{
    public sealed partial class MediaPlayerSlave : IDisposable
    {
        #region Private methods

        /// <summary>
        /// Event handler for MediaEvent.  
        /// Called by DirectShow when some event occurs.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnMediaEvent(object sender, DSEventCodeEventArgs e)
        {
            // Only currenttime is filled, by the time-code event, and then stored in
            // _dvdCurrentTime; titleDuration is just the output buffer for GetTotalTitleTime.
            DvdHMSFTimeCode currenttime = new DvdHMSFTimeCode();
            DvdHMSFTimeCode titleDuration = new DvdHMSFTimeCode();
            DvdTimeCodeFlags timeCodeFlags;

            // The periodic DVD time event is left out of debug logging because it repeats
            // throughout playback and would bury the other codes.
            if (Debug_Mode && e.EventCode != EventCode.DvdCurrentHmsfTime)
            {
                ClassLogger.Error(String.Format("Event code sent by filter: {0}", e.EventCode));
            }

            switch (e.EventCode)
            {
                case EventCode.Complete:
                    // When looping, end of stream is reported as a stop and then as a fresh start,
                    // and the graph is repositioned rather than stopped.
                    if (Loop)
                    {
                        try
                        {
                            if (_onStop != null)
                            {
                                int position = 0;

                                // If the position query throws, the stop event still fires and
                                // reports a position of 0.
                                try
                                {
                                    position = Position_Get_Time();
                                }
                                catch
                                {
                                }

                                // Exceptions from the subscriber's stop handler are swallowed by
                                // the outer catch, so a faulty handler cannot prevent the rewind
                                // below.
                                _onStop(this, new StopEventArgs(position));

                                Status = VFMediaPlayerStatus.Stopped;
                            }
                        }
                        catch
                        {
                        }

                        if (Selection_Active)
                        {
                            // Each selection unit becomes 10000 units of the 100-nanosecond
                            // reference time that IMediaSeeking uses; for example, a start of 1500
                            // becomes 15,000,000. Both ends are set absolutely, so the loop
                            // replays only the selected range.
                            long start = (long)Selection_Start * 10000;
                            long stop = (long)Selection_Stop * 10000;
                            _graphMediaSeeking.SetPositions(start, AMSeekingSeekingFlags.AbsolutePositioning, stop, AMSeekingSeekingFlags.AbsolutePositioning);
                        }
                        else
                        {
                            long start = 0;
                            long stop = 0;
                            // NoPositioning on the stop value leaves the current stop position
                            // unchanged, so playback restarts at 0 and runs to the existing end.
                            _graphMediaSeeking.SetPositions(start, AMSeekingSeekingFlags.AbsolutePositioning, stop, AMSeekingSeekingFlags.NoPositioning);
                        }

                        InvokeOnStart(new EventArgs());
                        Status = VFMediaPlayerStatus.Playing;
                    }
                    else
                    {
                        // The status check keeps Stop from running a second time when playback has
                        // already been stopped.
                        if (Status != VFMediaPlayerStatus.Stopped)
                        {
                            Stop();
                        }

                        if (_hostControl != null)
                        {
                            // Invalidating the host control makes it repaint once playback has
                            // ended.
                            _hostControl.Invalidate();
                        }
                    }
                    break;
                case EventCode.ErrorAbort:
                    // Only logged; the player does not stop or change status here.
                    ClassLogger.Error(String.Format("Playback aborted with error: {0}", e.EventCode));
                    break;
                case EventCode.DvdDomainChange:
                    // Param1 carries the new domain. Any domain not listed below raises no event.
                    switch ((DvdDomain)e.Param1.ToInt32())
                    {
                        case DvdDomain.FirstPlay:
                            RaiseDVDDomainChanged(new DVDDomainChangedEventArgs(VFDVDDomain.FirstPlay));
                            break;
                        case DvdDomain.Stop:
                            RaiseDVDDomainChanged(new DVDDomainChangedEventArgs(VFDVDDomain.Stop));
                            break;
                        case DvdDomain.Title:
                            RaiseDVDDomainChanged(new DVDDomainChangedEventArgs(VFDVDDomain.Title));
                            break;
                        case DvdDomain.VideoManagerMenu:
                            RaiseDVDDomainChanged(new DVDDomainChangedEventArgs(VFDVDDomain.VideoManagerMenu));
                            break;
                        case DvdDomain.VideoTitleSetMenu:
                            RaiseDVDDomainChanged(new DVDDomainChangedEventArgs(VFDVDDomain.VideoTitleSetMenu));
                            break;
                        default:
                            break;
                    }
                    break;
                case EventCode.DvdTitleChange:
                    {
                        // Param1 is the new title number, which is 1-based, hence the "- 1" when
                        // it is used as an index into the title info. A value of 0 or less resets
                        // the video size to 0 x 0.
                        this._dvdCurrentTitle = e.Param1.ToInt32();

                        if (this._dvdCurrentTitle > 0)
                        {
                            this._mediaInfo.DVD_Fill_Title_Info(this._dvdCurrentTitle - 1);
                            this._videowidth = _mediaInfo.DVD_Title_MainAttributes_VideoAttributes_SourceResolutionX;
                            this._videoheight = _mediaInfo.DVD_Title_MainAttributes_VideoAttributes_SourceResolutionY;
                        }
                        else
                        {
                            this._videowidth = 0;
                            this._videoheight = 0;
                        }

                        // The renderer must receive the new input size before UpdateRenderer,
                        // because titles on the same disc can have different source resolutions.
                        this._mainscreen.VideoInWidth = this._videowidth;
                        this._mainscreen.VideoInHeight = this._videoheight;
                        this._mainscreen.UpdateRenderer(this._playerGraph);
                        this._dvdInfo2.GetTotalTitleTime(titleDuration, out timeCodeFlags);
                        this.RaiseDVDTitleChanged(new EventArgs());
                        break;
                    }
                case EventCode.DvdChapterStart:
                    {
                        // The chapter number is stored, but the size lookup still uses
                        // _dvdCurrentTitle, so it reflects whichever title the last title-change
                        // event set.
                        this._dvdCurrentChapter = e.Param1.ToInt32();

                        if (this._dvdCurrentTitle > 0)
                        {
                            this._mediaInfo.DVD_Fill_Title_Info(this._dvdCurrentTitle - 1);
                            this._videowidth = _mediaInfo.DVD_Title_MainAttributes_VideoAttributes_SourceResolutionX;
                            this._videoheight = _mediaInfo.DVD_Title_MainAttributes_VideoAttributes_SourceResolutionY;
                        }
                        else
                        {
                            this._videowidth = 0;
                            this._videoheight = 0;
                        }

                        this._mainscreen.VideoInWidth = this._videowidth;
                        this._mainscreen.VideoInHeight = this._videoheight;
                        this._mainscreen.UpdateRenderer(this._playerGraph);
                        this._dvdInfo2.GetTotalTitleTime(titleDuration, out timeCodeFlags);
                        this.RaiseDVDChapterChanged(new EventArgs());
                        break;
                    }
                case EventCode.DvdCurrentHmsfTime:
                    {
                        // BitConverter orders the bytes by machine endianness. On a little-endian
                        // machine, a Param1 of 0x04030201 gives hours 1, minutes 2, seconds 3 and
                        // frames 4.
                        byte[] tc = BitConverter.GetBytes(e.Param1.ToInt32());

                        currenttime.bHours = tc[0];
                        currenttime.bMinutes = tc[1];
                        currenttime.bSeconds = tc[2];
                        currenttime.bFrames = tc[3];
                        this._dvdCurrentTime = currenttime;

                        // The resolution lookup and renderer update run on every time event, in
                        // the same way as for title and chapter changes.
                        if (this._dvdCurrentTitle > 0)
                        {
                            this._mediaInfo.DVD_Fill_Title_Info(this._dvdCurrentTitle - 1);
                            this._videowidth = _mediaInfo.DVD_Title_MainAttributes_VideoAttributes_SourceResolutionX;
                            this._videoheight = _mediaInfo.DVD_Title_MainAttributes_VideoAttributes_SourceResolutionY;
                        }
                        else
                        {
                            this._videowidth = 0;
                            this._videoheight = 0;
                        }

                        this._mainscreen.VideoInWidth = this._videowidth;
                        this._mainscreen.VideoInHeight = this._videoheight;
                        this._mainscreen.UpdateRenderer(this._playerGraph);
                        this._dvdInfo2.GetTotalTitleTime(titleDuration, out timeCodeFlags);
                        break;
                    }
                case EventCode.DvdError:
                    {
                        // Each error code listed below raises the error event with its text and
                        // then stops playback. Codes not listed are ignored, with no event and no
                        // stop.
                        switch (e.Param1.ToInt32())
                        {
                            case 1:
                                this.RaiseDVDPlaybackError(new DVDEventArgs("DVD_ERROR_UNEXPECTED_DISC"));
                                Stop();
                                break;
                            case 7:
                                this.RaiseDVDPlaybackError(new DVDEventArgs("DVD_ERROR_LOW_PARENTAL_LEVEL"));
                                Stop();
                                break;
                            case 8:
                                this.RaiseDVDPlaybackError(new DVDEventArgs("DVD_ERROR_MACROVISION_LEGACY_PLAYER"));
                                Stop();
                                break;
                            case 6:
                                this.RaiseDVDPlaybackError(new DVDEventArgs("DVD_ERROR_GENERIC"));
                                Stop();
                                break;
                            case 5:
                                this.RaiseDVDPlaybackError(new DVDEventArgs("DVD_NO_TITLE_MENU"));
                                Stop();
                                break;
                            case 2:
                                this.RaiseDVDPlaybackError(new DVDEventArgs("DVD_ERROR_INVALID_DVD1_0_DISC"));
                                Stop();
                                break;
                            case 3:
                                this.RaiseDVDPlaybackError(new DVDEventArgs("DVD_ERROR_INVALID_DISC_REGION"));
                                Stop();
                                break;
                            case 4:
                                this.RaiseDVDPlaybackError(new DVDEventArgs("DVD_ERROR_LOW_DISC_REGION"));
                                Stop();
                                break;
                        }
                        break;
                    }
                case EventCode.DvdWarning:
                    {
                        // Warnings use the same error event as errors but do not stop playback. An
                        // unlisted code is reported as DVD_WARNING_UNKNOWN.
                        switch (e.Param1.ToInt32())
                        {
                            case 1:
                                this.RaiseDVDPlaybackError(new DVDEventArgs("DVD_WARNING_INVALID_DVD1_0_DISC"));
                                break;
                            case 2:
                                this.RaiseDVDPlaybackError(new DVDEventArgs("DVD_WARNING_FORMAT_NOT_SUPPORTED"));
                                break;
                            case 3:
                                this.RaiseDVDPlaybackError(new DVDEventArgs("DVD_WARNING_ILLEGAL_NAV_COMMAND"));
                                break;
                            case 4:
                                this.RaiseDVDPlaybackError(new DVDEventArgs("DVD_WARNING_OPEN"));
                                break;
                            case 5:
                                this.RaiseDVDPlaybackError(new DVDEventArgs("DVD_WARNING_SEEK"));
                                break;
                            case 6:
                                this.RaiseDVDPlaybackError(new DVDEventArgs("DVD_WARNING_READ"));
                                break;
                            default:
                                this.RaiseDVDPlaybackError(new DVDEventArgs("DVD_WARNING_UNKNOWN"));
                                break;
                        }
                        break;
                    }
                case EventCode.DvdNoFpPgc:
                    {
                        // DvdNoFpPgc means the disc has no first-play program chain, so playback
                        // is started directly at title 1.
                        IDvdCmd cmd;
                        this._dvdControl.PlayTitle(1, DvdCmdFlags.None, out cmd);

                        // The returned command object is only released here; completion of the
                        // command is not awaited.
                        if (cmd != null)
                        {
                            Marshal.ReleaseComObject(cmd);
                        }
                        break;
                    }
                case EventCode.DvdParentalLevelChange:
                    // With a subscriber, the handler decides whether the change is accepted.
                    // Without one, every parental level change is accepted.
                    if (_onDVDParentalLevelChanged != null)
                    {
                        bool continuePlaying = true;

                        // raise an event and return the value from user
                        var parentalLevelArgs = new DVDParentalLevelChangedEventArgs(ref continuePlaying);
                        this._onDVDParentalLevelChanged(this, parentalLevelArgs);

                        // The args object's Accept value, read after the handler returns, is what
                        // the DVD navigator receives.
                        this._dvdControl.AcceptParentalLevelChange(parentalLevelArgs.Accept);
                    }
                    else
                    {
                        this._dvdControl.AcceptParentalLevelChange(true);
                    }
                    break;
                default:
                    break;
            }
            return;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static int DvdHMSFtoSec(DvdHMSFTimeCode e)
        {
            // Frames are ignored and the result is whole seconds; for example, 1 h 2 min 3 s gives
            // 3600 + 120 + 3 = 3723.
            return e.bHours * 60 * 60 + e.bMinutes * 60 + e.bSeconds;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static DvdHMSFTimeCode SecToDvdHMSF(long e)
        {
            DvdHMSFTimeCode result = new DvdHMSFTimeCode();

            try
            {
                // Worked example: 3723 gives hours 1, total_seconds 123 and minutes 2, which
                // leaves 3 seconds. Frames are always 0.
                long hours = (long)(e / 3600.0);
                long minutes = 0; 

                long total_seconds = e - (hours * 60 * 60);

                minutes = (long)(total_seconds / 60.0);
                result.bMinutes = (byte)minutes;

                result.bSeconds = (byte)(total_seconds - (minutes * 60));
                // The byte casts keep only the low 8 bits in the default unchecked context, so
                // hour counts above 255 wrap around.
                result.bHours = (byte)hours;
                result.bFrames = 0;
            }
            catch
            {
            }

            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddCustomSplitter(ref IBaseFilter filter)
        {
            // The splitter is looked up by CLSID or name in the legacy filter category and added
            // to _playerGraph, where it stays even if the connection below fails.
            _splitter = DSHelper.AddFilterByCLSIDOrName(_playerGraph, FilterCategory.LegacyAmFilterCategory, Custom_Splitter);

            if (_splitter == null)
            {
                ClassLogger.Error(String.Concat("Unable to add custom splitter: ", Custom_Splitter));
            }

            // A null source filter leaves the splitter in the graph, unconnected.
            if (filter == null)
            {
                return;
            }

            // The source output pin is searched first by the Stream major type, then by the Null
            // major type as a fallback.
            IPin srcPin = DSHelper.GetPinWithMediaTypeAndSubtype(filter, PinDirection.Output, MediaType.Stream, MediaSubType.None, false, true);

            if (srcPin == null)
            {
                srcPin = DSHelper.GetPinWithMediaTypeAndSubtype(filter, PinDirection.Output, MediaType.Null, MediaSubType.None, false, true);
            }

            if (srcPin == null)
            {
                return;
            }

            IPin splitterInPin;
            DSHelper.GetPin(_splitter, PinDirection.Input, 1, out splitterInPin);

            if (splitterInPin != null)
            {
                // An HRESULT of 0 (S_OK) is the only result treated as success.
                int hr = _playerGraph.Connect(srcPin, splitterInPin);

                if (hr != 0)
                {
                    ClassLogger.Error("Unable to connect custom splitter to source.");
                }
                else
                {
                    // On success, the caller's reference to the source filter is released and
                    // replaced by the splitter, so the caller's later graph building continues
                    // from the splitter's outputs.
                    Marshal.ReleaseComObject(filter);
                    filter = _splitter;
                }

                Marshal.ReleaseComObject(splitterInPin);
            }

            // Both pins are released on every path that got them, whether the connection succeeded
            // or not.
            Marshal.ReleaseComObject(srcPin);
        }
        #endregion
    }
}
