using System;
using System.Runtime.CompilerServices;

namespace VisioForge.Controls.MediaInfo
{
	/// <summary>
	/// MediaInfo Control class.
	/// </summary>
    public partial class MediaInfoNV
    {
        /// <summary>
        /// Fills the fields with the DVD information.
        /// </summary>
        [System.ComponentModel.Localizable(false)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ReadDVDInfo()
        {
            // Each local holds one enum value for a switch below. audioFormat collects the format
            // text so that its property is assigned only once, after its switch.
            string audioFormat;
            DirectShowLib.Dvd.DvdVideoCompression dvdVideoCompression;
            DirectShowLib.Dvd.DvdAudioFormat dvdAudioCaption;
            DirectShowLib.Dvd.DvdAudioLangExt dvdAudioLangExt;
            DirectShowLib.Dvd.DvdDiscSide dvdDiscSide;

            // Everything below sits in one try. A throw from ReadDVDInfoMain or from any read of
            // iTKNyAcUuV ends the copy at that point: properties assigned earlier keep their new
            // values, and all later ones keep whatever they held before.
            try
            {
                // ReadDVDInfoMain runs before any copy, so every value read below reflects the
                // state after it returns.
                ReadDVDInfoMain();

                // The menu default language is copied in both forms, the raw value and its S
                // string, exactly as iTKNyAcUuV provides them, with no conversion here.
                this.DVD_Menu_DefaultLanguage = this.iTKNyAcUuV.Menu_DefaultLanguage;
                this.DVD_Menu_DefaultLanguageS = this.iTKNyAcUuV.Menu_DefaultLanguageS;

                // The VMG attribute flags are copied straight through, and the video attribute
                // fields in the next block follow the same pattern.
                this.DVD_Menu_VMG_Attributes_CompatibleRegion = this.iTKNyAcUuV.Menu_VMG_Attributes.fCompatibleRegion;
                this.DVD_Menu_VMG_Attributes_AudioPresent = this.iTKNyAcUuV.Menu_VMG_Attributes.fAudioPresent;
                this.DVD_Menu_VMG_Attributes_SubpicturePresent = this.iTKNyAcUuV.Menu_VMG_Attributes.fSubpicturePresent;

                this.DVD_Menu_VMG_Attributes_VideoAttributes_PanscanPermitted = this.iTKNyAcUuV.Menu_VMG_Attributes.VideoAttributes.panscanPermitted;
                this.DVD_Menu_VMG_Attributes_VideoAttributes_LetterboxPermitted = this.iTKNyAcUuV.Menu_VMG_Attributes.VideoAttributes.letterboxPermitted;
                this.DVD_Menu_VMG_Attributes_VideoAttributes_AspectX = this.iTKNyAcUuV.Menu_VMG_Attributes.VideoAttributes.aspectX;
                this.DVD_Menu_VMG_Attributes_VideoAttributes_AspectY = this.iTKNyAcUuV.Menu_VMG_Attributes.VideoAttributes.aspectY;
                this.DVD_Menu_VMG_Attributes_VideoAttributes_FrameRate = this.iTKNyAcUuV.Menu_VMG_Attributes.VideoAttributes.frameRate;
                this.DVD_Menu_VMG_Attributes_VideoAttributes_FrameHeight = this.iTKNyAcUuV.Menu_VMG_Attributes.VideoAttributes.frameHeight;

                // Compression codes map to fixed labels; for example, Mpeg2 gives "MPEG2". Any
                // value other than Other, Mpeg1 or Mpeg2 gives an empty string rather than a
                // number, so an empty property means an unlisted code.
                dvdVideoCompression = this.iTKNyAcUuV.Menu_VMG_Attributes.VideoAttributes.compression;
                switch (dvdVideoCompression)
                {
                    case DirectShowLib.Dvd.DvdVideoCompression.Other:
                        this.DVD_Menu_VMG_Attributes_VideoAttributes_Compression = "Other";
                        break;
                    case DirectShowLib.Dvd.DvdVideoCompression.Mpeg1:
                        this.DVD_Menu_VMG_Attributes_VideoAttributes_Compression = "MPEG1";
                        break;
                    case DirectShowLib.Dvd.DvdVideoCompression.Mpeg2:
                        this.DVD_Menu_VMG_Attributes_VideoAttributes_Compression = "MPEG2";
                        break;
                    default:
                        this.DVD_Menu_VMG_Attributes_VideoAttributes_Compression = string.Empty;
                        break;
                }

                // The line-21 flags, source resolution, letterbox and film-mode values are copied
                // unchanged.
                this.DVD_Menu_VMG_Attributes_VideoAttributes_Line21Field1InGOP = this.iTKNyAcUuV.Menu_VMG_Attributes.VideoAttributes.line21Field1InGOP;
                this.DVD_Menu_VMG_Attributes_VideoAttributes_Line21Field2InGOP = this.iTKNyAcUuV.Menu_VMG_Attributes.VideoAttributes.line21Field2InGOP;
                this.DVD_Menu_VMG_Attributes_VideoAttributes_SourceResolutionX = this.iTKNyAcUuV.Menu_VMG_Attributes.VideoAttributes.sourceResolutionX;
                this.DVD_Menu_VMG_Attributes_VideoAttributes_SourceResolutionY = this.iTKNyAcUuV.Menu_VMG_Attributes.VideoAttributes.sourceResolutionY;
                this.DVD_Menu_VMG_Attributes_VideoAttributes_IsSourceLetterboxed = this.iTKNyAcUuV.Menu_VMG_Attributes.VideoAttributes.isSourceLetterboxed;
                this.DVD_Menu_VMG_Attributes_VideoAttributes_IsFilmMode = this.iTKNyAcUuV.Menu_VMG_Attributes.VideoAttributes.isFilmMode;

                // AppMode maps to "None", "Karaoke", "Surround" or "Other", and any other value
                // becomes an empty string. AppModeData is then copied raw, whatever the mode is.
                DirectShowLib.Dvd.DvdAudioAppMode appMode = this.iTKNyAcUuV.Menu_VMG_Attributes.AudioAttributes.AppMode;
                switch (appMode)
                {
                    case DirectShowLib.Dvd.DvdAudioAppMode.None:
                        this.DVD_Menu_VMG_Attributes_AudioAttributes_AppMode = "None";
                        break;
                    case DirectShowLib.Dvd.DvdAudioAppMode.Karaoke:
                        this.DVD_Menu_VMG_Attributes_AudioAttributes_AppMode = "Karaoke";
                        break;
                    case DirectShowLib.Dvd.DvdAudioAppMode.Surround:
                        this.DVD_Menu_VMG_Attributes_AudioAttributes_AppMode = "Surround";
                        break;
                    case DirectShowLib.Dvd.DvdAudioAppMode.Other:
                        this.DVD_Menu_VMG_Attributes_AudioAttributes_AppMode = "Other";
                        break;
                    default:
                        this.DVD_Menu_VMG_Attributes_AudioAttributes_AppMode = string.Empty;
                        break;
                }
                this.DVD_Menu_VMG_Attributes_AudioAttributes_AppModeData = this.iTKNyAcUuV.Menu_VMG_Attributes.AudioAttributes.AppModeData;

                // Audio format names use the same fallback. For example, Mpeg2Drc yields "MPEG2
                // DRC", and an unlisted value yields an empty string.
                dvdAudioCaption = this.iTKNyAcUuV.Menu_VMG_Attributes.AudioAttributes.AudioFormat;
                switch (dvdAudioCaption)
                {
                    case DirectShowLib.Dvd.DvdAudioFormat.Ac3:
                        audioFormat = "AC3";
                        break;
                    case DirectShowLib.Dvd.DvdAudioFormat.Mpeg2:
                        audioFormat = "MPEG2";
                        break;
                    case DirectShowLib.Dvd.DvdAudioFormat.Mpeg2Drc:
                        audioFormat = "MPEG2 DRC";
                        break;
                    case DirectShowLib.Dvd.DvdAudioFormat.Mpeg1:
                        audioFormat = "MPEG1";
                        break;
                    case DirectShowLib.Dvd.DvdAudioFormat.Mpeg1Drc:
                        audioFormat = "MPEG1 DRC";
                        break;
                    case DirectShowLib.Dvd.DvdAudioFormat.Lpcm:
                        audioFormat = "LPCM";
                        break;
                    case DirectShowLib.Dvd.DvdAudioFormat.Dts:
                        audioFormat = "DTS";
                        break;
                    case DirectShowLib.Dvd.DvdAudioFormat.Sdds:
                        audioFormat = "SDDS";
                        break;
                    case DirectShowLib.Dvd.DvdAudioFormat.Other:
                        audioFormat = "Other";
                        break;
                    default:
                        audioFormat = string.Empty;
                        break;
                }

                this.DVD_Menu_VMG_Attributes_AudioAttributes_AudioFormat = audioFormat;
                this.DVD_Menu_VMG_Attributes_AudioAttributes_Language = this.iTKNyAcUuV.Menu_VMG_Attributes.AudioAttributes.Language;
                // The menu and default-audio languages arrive already as S strings, but this one
                // is built here by passing the raw Language value to
                // Language_ISO639_2.EnglishName. The raw value is also kept in the property above.
                this.DVD_Menu_VMG_Attributes_AudioAttributes_LanguageS = Language_ISO639_2.EnglishName(this.iTKNyAcUuV.Menu_VMG_Attributes.AudioAttributes.Language);

                // Language extensions map to short phrases such as "Director comments 1". The same
                // mapping is repeated below for the default audio language, so a change to the
                // wording must be made in both switches to keep them consistent.
                dvdAudioLangExt = this.iTKNyAcUuV.Menu_VMG_Attributes.AudioAttributes.LanguageExtension;
                switch (dvdAudioLangExt)
                {
                    case DirectShowLib.Dvd.DvdAudioLangExt.NotSpecified:
                        this.DVD_Menu_VMG_Attributes_AudioAttributes_LanguageExtension = "Not specified";
                        break;
                    case DirectShowLib.Dvd.DvdAudioLangExt.Captions:
                        this.DVD_Menu_VMG_Attributes_AudioAttributes_LanguageExtension = "Captions";
                        break;
                    case DirectShowLib.Dvd.DvdAudioLangExt.VisuallyImpaired:
                        this.DVD_Menu_VMG_Attributes_AudioAttributes_LanguageExtension = "Visually impaired";
                        break;
                    case DirectShowLib.Dvd.DvdAudioLangExt.DirectorComments1:
                        this.DVD_Menu_VMG_Attributes_AudioAttributes_LanguageExtension = "Director comments 1";
                        break;
                    case DirectShowLib.Dvd.DvdAudioLangExt.DirectorComments2:
                        this.DVD_Menu_VMG_Attributes_AudioAttributes_LanguageExtension = "Director comments 2";
                        break;
                    default:
                        this.DVD_Menu_VMG_Attributes_AudioAttributes_LanguageExtension = string.Empty;
                        break;

                }

                // The multichannel flag, frequency, quantization and channel count are copied as
                // raw numbers, with no unit conversion.
                this.DVD_Menu_VMG_Attributes_AudioAttributes_HasMultichannelInfo = this.iTKNyAcUuV.Menu_VMG_Attributes.AudioAttributes.fHasMultichannelInfo;
                this.DVD_Menu_VMG_Attributes_AudioAttributes_Frequency = this.iTKNyAcUuV.Menu_VMG_Attributes.AudioAttributes.dwFrequency;
                this.DVD_Menu_VMG_Attributes_AudioAttributes_Quantization = this.iTKNyAcUuV.Menu_VMG_Attributes.AudioAttributes.bQuantization;
                this.DVD_Menu_VMG_Attributes_AudioAttributes_NumberOfChannels = this.iTKNyAcUuV.Menu_VMG_Attributes.AudioAttributes.bNumberOfChannels;

                // The disc's operation flags, ID and volume numbers are copied unchanged.
                this.DVD_Disc_CurrentUOPS = this.iTKNyAcUuV.Disc_CurrentUOPS;
                this.DVD_Disc_ID = this.iTKNyAcUuV.Disc_ID;
                this.DVD_Disc_NumOfVolumes = this.iTKNyAcUuV.Disc_NumOfVolumes;
                this.DVD_Disc_Volume = this.iTKNyAcUuV.Disc_Volume;

                // SideA and SideB map to "DVD Side A" and "DVD Side B", and any other value gives
                // an empty string.
                dvdDiscSide = this.iTKNyAcUuV.Disc_DVD_Side;
                switch (dvdDiscSide)
                {
                    case DirectShowLib.Dvd.DvdDiscSide.SideA:
                        this.DVD_Disc_DVD_Side = "DVD Side A";
                        break;
                    case DirectShowLib.Dvd.DvdDiscSide.SideB:
                        this.DVD_Disc_DVD_Side = "DVD Side B";
                        break;
                    default:
                        this.DVD_Disc_DVD_Side = string.Empty;
                        break;
                }

                this.DVD_Disc_NumOfTitles = this.iTKNyAcUuV.Disc_NumOfTitles;

                // Reading indexes 0 and 1 needs Disc_CountryCode to hold at least two elements. A
                // shorter or null array throws, and the catch stops the copy here, leaving the
                // decoder, audio, subpicture and parental properties unchanged.
                this.DVD_Disc_CountryCode_Byte0 = this.iTKNyAcUuV.Disc_CountryCode[0];
                this.DVD_Disc_CountryCode_Byte1 = this.iTKNyAcUuV.Disc_CountryCode[1];
                this.DVD_DecoderCaps_AudioCaps = this.iTKNyAcUuV.DecoderCaps.dwAudioCaps;

                // The forward and backward maximum rates for video, audio and subpicture are
                // copied as the decoder capabilities give them.
                this.DVD_DecoderCaps_FwdMaxRateVideo = this.iTKNyAcUuV.DecoderCaps.dFwdMaxRateVideo;
                this.DVD_DecoderCaps_FwdMaxRateAudio = this.iTKNyAcUuV.DecoderCaps.dFwdMaxRateAudio;
                this.DVD_DecoderCaps_FwdMaxRateSP = this.iTKNyAcUuV.DecoderCaps.dFwdMaxRateSP;
                this.DVD_DecoderCaps_BwdMaxRateVideo = this.iTKNyAcUuV.DecoderCaps.dBwdMaxRateVideo;
                this.DVD_DecoderCaps_BwdMaxRateAudio = this.iTKNyAcUuV.DecoderCaps.dBwdMaxRateAudio;
                this.DVD_DecoderCaps_BwdMaxRateSP = this.iTKNyAcUuV.DecoderCaps.dBwdMaxRateSP;

                // The audio stream count and current stream index come over unchanged. The default
                // language is copied in both its raw and S forms.
                this.DVD_Audio_StreamsCount = this.iTKNyAcUuV.Audio_StreamsCount;
                this.DVD_Audio_CurrentStream = this.iTKNyAcUuV.Audio_CurrentStream;
                this.DVD_Audio_DefaultAudioLanguage = this.iTKNyAcUuV.Audio_DefaultAudioLanguage;
                this.DVD_Audio_DefaultAudioLanguageS = this.iTKNyAcUuV.Audio_DefaultAudioLanguageS;

                // This applies the same mapping as the menu audio language extension above, this
                // time to the default audio language extension.
                switch (this.iTKNyAcUuV.Audio_DefaultAudioLanguageExt)
                {
                    case DirectShowLib.Dvd.DvdAudioLangExt.NotSpecified:
                        this.DVD_Audio_DefaultAudioLanguageExt = "Not specified";
                        break;
                    case DirectShowLib.Dvd.DvdAudioLangExt.Captions:
                        this.DVD_Audio_DefaultAudioLanguageExt = "Captions";
                        break;
                    case DirectShowLib.Dvd.DvdAudioLangExt.VisuallyImpaired:
                        this.DVD_Audio_DefaultAudioLanguageExt = "Visually impaired";
                        break;
                    case DirectShowLib.Dvd.DvdAudioLangExt.DirectorComments1:
                        this.DVD_Audio_DefaultAudioLanguageExt = "Director comments 1";
                        break;
                    case DirectShowLib.Dvd.DvdAudioLangExt.DirectorComments2:
                        this.DVD_Audio_DefaultAudioLanguageExt = "Director comments 2";
                        break;
                    default:
                        this.DVD_Audio_DefaultAudioLanguageExt = string.Empty;
                        break;

                }

                this.DVD_Subpicture_StreamsCount = this.iTKNyAcUuV.Subpicture_StreamsCount;
                this.DVD_Subpicture_CurrentStream = this.iTKNyAcUuV.Subpicture_CurrentStream;
                this.DVD_Subpicture_Enabled = this.iTKNyAcUuV.Subpicture_Enabled;
                this.DVD_Subpicture_DefaultLanguage = this.iTKNyAcUuV.Subpicture_DefaultLanguage;
                this.DVD_Subpicture_DefaultLanguageS = this.iTKNyAcUuV.Subpicture_DefaultLanguageS;

                // Subpicture extensions map to eleven labels. The closed-caption variants are
                // shortened to "CC", so ClosedBig becomes "CC big", and any other value gives an
                // empty string.
                switch (this.iTKNyAcUuV.Subpicture_DefaultLanguageExt)
                {
                    case DirectShowLib.Dvd.DvdSubPictureLangExt.NotSpecified:
                        this.DVD_Subpicture_DefaultLanguageExt = "Not specified";
                        break;
                    case DirectShowLib.Dvd.DvdSubPictureLangExt.CaptionNormal:
                        this.DVD_Subpicture_DefaultLanguageExt = "Caption normal";
                        break;
                    case DirectShowLib.Dvd.DvdSubPictureLangExt.CaptionBig:
                        this.DVD_Subpicture_DefaultLanguageExt = "Caption big";
                        break;
                    case DirectShowLib.Dvd.DvdSubPictureLangExt.CaptionChildren:
                        this.DVD_Subpicture_DefaultLanguageExt = "Caption children";
                        break;
                    case DirectShowLib.Dvd.DvdSubPictureLangExt.ClosedNormal:
                        this.DVD_Subpicture_DefaultLanguageExt = "CC normal";
                        break;
                    case DirectShowLib.Dvd.DvdSubPictureLangExt.ClosedBig:
                        this.DVD_Subpicture_DefaultLanguageExt = "CC big";
                        break;
                    case DirectShowLib.Dvd.DvdSubPictureLangExt.ClosedChildren:
                        this.DVD_Subpicture_DefaultLanguageExt = "CC children";
                        break;
                    case DirectShowLib.Dvd.DvdSubPictureLangExt.Forced:
                        this.DVD_Subpicture_DefaultLanguageExt = "Forced";
                        break;
                    case DirectShowLib.Dvd.DvdSubPictureLangExt.DirectorCmtNormal:
                        this.DVD_Subpicture_DefaultLanguageExt = "Director comments normal";
                        break;
                    case DirectShowLib.Dvd.DvdSubPictureLangExt.DirectorCmtBig:
                        this.DVD_Subpicture_DefaultLanguageExt = "Director comments big";
                        break;
                    case DirectShowLib.Dvd.DvdSubPictureLangExt.DirectorCmtChildren:
                        this.DVD_Subpicture_DefaultLanguageExt = "Director comments children";
                        break;
                    default:
                        this.DVD_Subpicture_DefaultLanguageExt = string.Empty;
                        break;

                }

                // The parental level is assigned last, so it changes only when every earlier step
                // has succeeded.
                this.DVD_ParentalLevel = this.iTKNyAcUuV.ParentalLevel;
            }
            catch
            {
                // do nothing - keep going
            }
        }

        /// <summary>
        /// Reads stream details with the MediaInfoNET library. It has no try of its own, so an
        /// exception from opening the file or reading a track passes to the caller. In that case
        /// the lists may hold the tracks added before the failure, and FileFormat keeps its old
        /// value.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ReadInfoNative()
        {
            MediaInfoNET.MediaFile mi = null;
            MediaInfoNET.MediaInfo_Stream_Video xd;
            VFVideoStreamInfo vstream;
            MediaInfoNET.MediaInfo_Stream_Audio xa;
            VFAudioStreamInfo astream;

            mi = new MediaInfoNET.MediaFile(this.Filename);

            // When MediaInfoNET reports no streams, the method hands off to ReadInfoMain and
            // returns, so FileFormat is not set from mi in that case.
            if (!mi.HasStreams)
            {
                ReadInfoMain();
                return;
            }

            // tracks
            foreach (var xd1 in mi.Video)
            {
                // Each video track produces one VFVideoStreamInfo, appended to nXMN6WTQiZ in the
                // order mi.Video yields the tracks.
                xd = xd1;

                vstream = new VFVideoStreamInfo();

                vstream.Bitrate = xd.Bitrate;
                // FormatID goes to Codec, and CodecID goes to CodecFullDescription.
                vstream.Codec = xd.FormatID;
                vstream.CodecFullDescription = xd.CodecID;
                vstream.FrameRate = xd.FrameRate;
                vstream.Width = xd.Width;
                vstream.Height = xd.Height;
                // DurationString4 supplies the display text, and DurationMillis supplies the
                // numeric length.
                vstream.Duration = xd.DurationString4;
                vstream.DurationMs = xd.DurationMillis;
                // The frame count is derived from duration and rate and truncated toward zero by
                // the int cast. For example, 90000 ms at 25 fps gives 90.0 × 25 = 2250, and 1001
                // ms at 29.97 fps gives 29.99997, stored as 29. A zero duration or rate yields 0.
                vstream.FramesCount = (int)((xd.DurationMillis / 1000.0) * xd.FrameRate);

                this.nXMN6WTQiZ.Add(vstream);
            }
            foreach (var xd2 in mi.Audio)
            {
                // Each audio track produces one VFAudioStreamInfo, appended to sXtN5wQI9u in the
                // order mi.Audio yields the tracks.
                xa = xd2;
                
                astream = new VFAudioStreamInfo();

                astream.Bitrate = xa.Bitrate;
                astream.Channels = xa.Channels;
                // BPS is always 0 on this path, because no bits-per-sample value is read from the
                // track.
                astream.BPS = 0;
                astream.Codec = xa.FormatID;

                // Audio takes its text from DurationString, while the video tracks use
                // DurationString4, so the two Duration properties come from different MediaInfoNET
                // fields.
                astream.Duration = xa.DurationString;

                astream.DurationMs = xa.DurationMillis;
                astream.SampleRate = xa.SamplingRate;

                this.sXtN5wQI9u.Add(astream);
            }

            // FileFormat is taken from the general section only after both loops have finished.
            this.FileFormat = mi.General.Format;
        }

        /// <summary>
        /// Reads the file information.
        /// </summary>
        /// <param name="encryptedFile">File encryption status.</param>
        /// <param name="encryptionPassword">Encription password.</param>
        /// <param name="allowLibMediaInfoUsage">Allow parsing with libMediaInfo library.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ReadFileInfo(bool encryptedFile, string encryptionPassword, bool allowLibMediaInfoUsage)
        {
            // The try wraps the whole body, so any exception from the chosen reader is swallowed.
            // The method then returns normally, with the lists possibly empty or partly filled.
            try
            {
                // The lists are cleared before any reader runs, so results never mix with those of
                // a previous call. A failed read leaves them empty or holding only what that
                // reader added.
                this.sXtN5wQI9u.Clear();
                this.YylNiRHYe6.Clear();
                this.nXMN6WTQiZ.Clear();

                // Audio_Streams_AllInOne is reset to false on every call, and nothing in these
                // methods sets it to true.
                this.Audio_Streams_AllInOne = false;

                // Encryption is checked first, so an encrypted file goes to ReadInfoMainEncrypted
                // with the password even when allowLibMediaInfoUsage is true.
                if (encryptedFile)
                {
                    ReadInfoMainEncrypted(encryptionPassword);
                    return;
                }

                if (allowLibMediaInfoUsage)
                {
                    if (this.Filename.IndexOf("http://", StringComparison.Ordinal) == -1 && this.Filename.IndexOf("rtsp://", StringComparison.Ordinal) == -1)
                    {
                        this.ReadInfoNative();
                        return;
                    }
                }

                ReadInfoMain();
            }
            catch
            {
                // do nothing - keep going
            }
        }
    }
}
