using DirectShowLib.Dvd;

namespace VisioForge.Controls.MediaInfo
{
	/// <summary>
	/// Media Info class with parameters of the DVD.
	/// </summary>
	public partial class MediaInfoNV
	{
		/// <summary>
		/// Default audio language string.
		/// </summary>
		public string DVD_Audio_DefaultAudioLanguageS
		{
			get
			{
				return this.audioDefaultAudioLanguageS;
			}
			// The setter is private, so only code inside MediaInfoNV, including its other partial
			// files, can change the value; every setter below follows the same rule.
			private set
			{
				// No setter here validates its input: any value, including negative counts or
				// rates, is stored and returned exactly as given.
				this.audioDefaultAudioLanguageS = value;
			}
		}

		/// <summary>
		/// Default audio language ext.
		/// </summary>
		public string DVD_Audio_DefaultAudioLanguageExt
		{
			get
			{
				return this.audioDefaultAudioLanguageExt;
			}
			private set
			{
				this.audioDefaultAudioLanguageExt = value;
			}
		}

		/// <summary>
		/// Count of audio streams.
		/// </summary>
		public int DVD_Audio_StreamsCount
		{
			get
			{
				// This count is held apart from the audio language fields; nothing here ties a
				// zero count to empty language strings.
				return this.audioStreamsCount;
			}
			private set
			{
				this.audioStreamsCount = value;
			}
		}

		/// <summary>
		/// Decoder capabilities (audio).
		/// </summary>
		public DvdAudioCaps DVD_DecoderCaps_AudioCaps
		{
			get
			{
				return this.decoderCapsAudioCaps;
			}
			private set
			{
				this.decoderCapsAudioCaps = value;
			}
		}

		/// <summary>
		/// Backward max rate audio.
		/// </summary>
		public double DVD_DecoderCaps_BwdMaxRateAudio
		{
			get
			{
				// The rate is returned unchanged from its field, so a NaN or negative value placed
				// there reaches callers as is.
				return this.decoderCapsBwdMaxRateAudio;
			}
			private set
			{
				this.decoderCapsBwdMaxRateAudio = value;
			}
		}

		/// <summary>
		/// Backward max rate SP.
		/// </summary>
		public double DVD_DecoderCaps_BwdMaxRateSP
		{
			get
			{
				return this.uHONW6R3Na;
			}
			private set
			{
				this.uHONW6R3Na = value;
			}
		}

		/// <summary>
		/// Backward max rate video.
		/// </summary>
		public double DVD_DecoderCaps_BwdMaxRateVideo
		{
			get
			{
				return this.tAwNIsswx3;
			}
			private set
			{
				this.tAwNIsswx3 = value;
			}
		}

		/// <summary>
		/// Forward max rate audio.
		/// </summary>
		public double DVD_DecoderCaps_FwdMaxRateAudio
		{
			get
			{
				return this.decoderCapsFwdMaxRateAudio;
			}
			private set
			{
				this.decoderCapsFwdMaxRateAudio = value;
			}
		}

		/// <summary>
		/// Forward max rate SP.
		/// </summary>
		public double DVD_DecoderCaps_FwdMaxRateSP
		{
			get
			{
				return this.decoderCapsFwdMaxRateSP;
			}
			private set
			{
				this.decoderCapsFwdMaxRateSP = value;
			}
		}

		/// <summary>
		/// Forward max rate video.
		/// </summary>
		public double DVD_DecoderCaps_FwdMaxRateVideo
		{
			get
			{
				return this.decoderCapsFwdMaxRateVideo;
			}
			private set
			{
				this.decoderCapsFwdMaxRateVideo = value;
			}
		}

		/// <summary>
		/// Country code byte 0.
		/// </summary>
		public byte DVD_Disc_CountryCode_Byte0
		{
			get
			{
				// The country code is kept as two separate bytes, each 0 to 255. Readers needing
				// the whole code must combine DVD_Disc_CountryCode_Byte0 and
				// DVD_Disc_CountryCode_Byte1 themselves.
				return this.discCountryCodeByte0;
			}
			private set
			{
				this.discCountryCodeByte0 = value;
			}
		}

		/// <summary>
		/// Country code byte 1.
		/// </summary>
		public byte DVD_Disc_CountryCode_Byte1
		{
			get
			{
				return this.discCountryCodeByte1;
			}
			private set
			{
				this.discCountryCodeByte1 = value;
			}
		}

		/// <summary>
		/// Current UOPS.
		/// </summary>
		public ValidUOPFlag DVD_Disc_CurrentUOPS
		{
			get
			{
				// ValidUOPFlag is a bit-flags enum, so several flags can be set at once; test
				// single bits with a mask or HasFlag rather than with equality.
				return this.discCurrentUops;
			}
			private set
			{
				this.discCurrentUops = value;
			}
		}

		/// <summary>
		/// DVD side.
		/// </summary>
		public string DVD_Disc_DVD_Side
		{
			get
			{
				return this.discDvdSide;
			}
			private set
			{
				this.discDvdSide = value;
			}
		}

		/// <summary>
		/// DVD disc ID.
		/// </summary>
		public long DVD_Disc_ID
		{
			get
			{
				// The disc ID is 64 bits wide; converting it to int drops the upper 32 bits and
				// can merge distinct IDs.
				return this.discId;
			}
			private set
			{
				this.discId = value;
			}
		}

		/// <summary>
		/// Number of titles.
		/// </summary>
		public int DVD_Disc_NumOfTitles
		{
			get
			{
				return this.discNumOfTitles;
			}
			private set
			{
				this.discNumOfTitles = value;
			}
		}

		/// <summary>
		/// Number of volumes.
		/// </summary>
		public int DVD_Disc_NumOfVolumes
		{
			get
			{
				return this.discNumOfVolumes;
			}
			private set
			{
				this.discNumOfVolumes = value;
			}
		}

		/// <summary>
		/// Current DVD volume.
		/// </summary>
		public int DVD_Disc_Volume
		{
			get
			{
				// This is not checked against DVD_Disc_NumOfVolumes, so the current volume can
				// exceed the count if it was filled in that way.
				return this.discVolume;
			}
			private set
			{
				this.discVolume = value;
			}
		}

		/// <summary>
		/// Default languge of menu.
		/// </summary>
		public int DVD_Menu_DefaultLanguage
		{
			get
			{
				// This is the numeric form of the menu language. DVD_Menu_DefaultLanguageS is
				// stored in a separate field, and nothing here keeps the two in step.
				return this.menuDefaultLanguage;
			}
			private set
			{
				this.menuDefaultLanguage = value;
			}
		}

		/// <summary>
		/// Default languge of menu.
		/// </summary>
		public string DVD_Menu_DefaultLanguageS
		{
			get
			{
				return this.menuDefaultLanguageS;
			}
			private set
			{
				this.menuDefaultLanguageS = value;
			}
		}

		/// <summary>
		/// Appmode.
		/// </summary>
		public string DVD_Menu_VMG_Attributes_AudioAttributes_AppMode
		{
			get
			{
				return this.menuVmgAudioAttributesAppMode;
			}
			private set
			{
				this.menuVmgAudioAttributesAppMode = value;
			}
		}

		/// <summary>
		/// Appmode data.
		/// </summary>
		public byte DVD_Menu_VMG_Attributes_AudioAttributes_AppModeData
		{
			get
			{
				return this.menuVmgAudioAttributesAppModeData;
			}
			private set
			{
				this.menuVmgAudioAttributesAppModeData = value;
			}
		}

		/// <summary>
		/// Audio format.
		/// </summary>
		public string DVD_Menu_VMG_Attributes_AudioAttributes_AudioFormat
		{
			get
			{
				return this.menuVmgAudioAttributesAudioFormat;
			}
			private set
			{
				this.menuVmgAudioAttributesAudioFormat = value;
			}
		}

		/// <summary>
		/// Audio attributes frequency.
		/// </summary>
		public int DVD_Menu_VMG_Attributes_AudioAttributes_Frequency
		{
			get
			{
				return this.menuVmgAudioAttributesFrequency;
			}
			private set
			{
				this.menuVmgAudioAttributesFrequency = value;
			}
		}

		/// <summary>
		/// Audio multichannel information.
		/// </summary>
		public bool DVD_Menu_VMG_Attributes_AudioAttributes_HasMultichannelInfo
		{
			get
			{
				return this.menuVmgAudioAttributesHasMultichannelInfo;
			}
			private set
			{
				this.menuVmgAudioAttributesHasMultichannelInfo = value;
			}
		}

		/// <summary>
		/// Menu language.
		/// </summary>
		public int DVD_Menu_VMG_Attributes_AudioAttributes_Language
		{
			get
			{
				// This is the numeric form. DVD_Menu_VMG_Attributes_AudioAttributes_LanguageS is
				// stored in a separate field and is never derived from this one here.
				return this.menuVmgAudioAttributesLanguage;
			}
			private set
			{
				this.menuVmgAudioAttributesLanguage = value;
			}
		}

		/// <summary>
		/// Menu language.
		/// </summary>
		public string DVD_Menu_VMG_Attributes_AudioAttributes_LanguageS
		{
			get
			{
				return this.menuVmgAudioAttributesLanguageS;
			}
			private set
			{
				this.menuVmgAudioAttributesLanguageS = value;
			}
		}

		/// <summary>
		/// Menu language extension.
		/// </summary>
		public string DVD_Menu_VMG_Attributes_AudioAttributes_LanguageExtension
		{
			get
			{
				return this.taNN3CFZER;
			}
			private set
			{
				this.taNN3CFZER = value;
			}
		}

		/// <summary>
		/// Audio channel count.
		/// </summary>
		public byte DVD_Menu_VMG_Attributes_AudioAttributes_NumberOfChannels
		{
			get
			{
				// The byte type caps the channel count at 255; the language and format properties
				// of the same block are stored independently.
				return this.menuVmgAudioAttributesNumberOfChannels;
			}
			private set
			{
				this.menuVmgAudioAttributesNumberOfChannels = value;
			}
		}

		/// <summary>
		/// Audio quantization
		/// </summary>
		public byte DVD_Menu_VMG_Attributes_AudioAttributes_Quantization
		{
			get
			{
				return this.menuVmgAudioAttributesQuantization;
			}
			private set
			{
				this.menuVmgAudioAttributesQuantization = value;
			}
		}

		/// <summary>
		/// Is audio present.
		/// </summary>
		public bool DVD_Menu_VMG_Attributes_AudioPresent
		{
			get
			{
				return this.menuVmgAudioPresent;
			}
			private set
			{
				this.menuVmgAudioPresent = value;
			}
		}

		/// <summary>
		/// Compatible region
		/// </summary>
		public bool[] DVD_Menu_VMG_Attributes_CompatibleRegion
		{
			get
			{
				// The getter returns the stored array itself, not a copy, so element changes made
				// through it are seen by every later read; the private setter only guards which
				// array is referenced.
				return this.menuVmgCompatibleRegion;
			}
			// Assigning a new array swaps the reference only; arrays already handed out keep their
			// old contents.
			private set
			{
				this.menuVmgCompatibleRegion = value;
			}
		}

		/// <summary>
		/// Is subpicture data present
		/// </summary>
		public bool DVD_Menu_VMG_Attributes_SubpicturePresent
		{
			get
			{
				return this.menuVmgSubpicturePresent;
			}
			private set
			{
				this.menuVmgSubpicturePresent = value;
			}
		}

		/// <summary>
		/// Video attributes aspect
		/// </summary>
		public int DVD_Menu_VMG_Attributes_VideoAttributes_AspectX
		{
			get
			{
				return this.menuVmgVideoAttributesAspectX;
			}
			private set
			{
				this.menuVmgVideoAttributesAspectX = value;
			}
		}

		/// <summary>
		/// Video attibutes aspect Y.
		/// </summary>
		public int DVD_Menu_VMG_Attributes_VideoAttributes_AspectY
		{
			get
			{
				return this.menuVmgVideoAttributesAspectY;
			}
			private set
			{
				this.menuVmgVideoAttributesAspectY = value;
			}
		}

		/// <summary>
		/// Video attributes compression
		/// </summary>
		public string DVD_Menu_VMG_Attributes_VideoAttributes_Compression
		{
			get
			{
				return this.menuVmgVideoAttributesCompression;
			}
			private set
			{
				this.menuVmgVideoAttributesCompression = value;
			}
		}

		/// <summary>
		/// Video attributes frame height
		/// </summary>
		public int DVD_Menu_VMG_Attributes_VideoAttributes_FrameHeight
		{
			get
			{
				return this.menuVmgVideoAttributesFrameHeight;
			}
			private set
			{
				this.menuVmgVideoAttributesFrameHeight = value;
			}
		}

		/// <summary>
		/// Video attributes frame rate
		/// </summary>
		public int DVD_Menu_VMG_Attributes_VideoAttributes_FrameRate
		{
			get
			{
				return this.menuVmgVideoAttributesFrameRate;
			}
			private set
			{
				this.menuVmgVideoAttributesFrameRate = value;
			}
		}

		/// <summary>
		/// Video attributes is film mode
		/// </summary>
		public bool DVD_Menu_VMG_Attributes_VideoAttributes_IsFilmMode
		{
			get
			{
				return this.menuVmgVideoAttributesIsFilmMode;
			}
			private set
			{
				this.menuVmgVideoAttributesIsFilmMode = value;
			}
		}

		/// <summary>
		/// Video attributes is source letterboxed
		/// </summary>
		public bool DVD_Menu_VMG_Attributes_VideoAttributes_IsSourceLetterboxed
		{
			get
			{
				return this.menuVmgVideoAttributesIsSourceLetterboxed;
			}
			private set
			{
				this.menuVmgVideoAttributesIsSourceLetterboxed = value;
			}
		}

		/// <summary>
		/// Video attributes letterbox permitted
		/// </summary>
		public bool DVD_Menu_VMG_Attributes_VideoAttributes_LetterboxPermitted
		{
			get
			{
				return this.menuVmgVideoAttributesLetterboxPermitted;
			}
			private set
			{
				this.menuVmgVideoAttributesLetterboxPermitted = value;
			}
		}

		/// <summary>
		/// Video attributes line 21 field 1 in GOP
		/// </summary>
		public bool DVD_Menu_VMG_Attributes_VideoAttributes_Line21Field1InGOP
		{
			get
			{
				return this.menuVmgVideoAttributesLine21Field1InGOP;
			}
			private set
			{
				this.menuVmgVideoAttributesLine21Field1InGOP = value;
			}
		}

		/// <summary>
		/// Video attributes line 21 field 2 in GOP
		/// </summary>
		public bool DVD_Menu_VMG_Attributes_VideoAttributes_Line21Field2InGOP
		{
			get
			{
				return this.menuVmgVideoAttributesLine21Field2InGOP;
			}
			private set
			{
				this.menuVmgVideoAttributesLine21Field2InGOP = value;
			}
		}

		/// <summary>
		/// Video attibutes panscan permitted
		/// </summary>
		public bool DVD_Menu_VMG_Attributes_VideoAttributes_PanscanPermitted
		{
			get
			{
				return this.menuVmgVideoAttributesPanscanPermitted;
			}
			private set
			{
				this.menuVmgVideoAttributesPanscanPermitted = value;
			}
		}

		/// <summary>
		///  Video attributes source resolution X
		/// </summary>
		public int DVD_Menu_VMG_Attributes_VideoAttributes_SourceResolutionX
		{
			get
			{
				return this.menuVmgVideoAttributesSourceResolutionX;
			}
			private set
			{
				this.menuVmgVideoAttributesSourceResolutionX = value;
			}
		}

		/// <summary>
		/// Video attributes source resolution Y
		/// </summary>
		public int DVD_Menu_VMG_Attributes_VideoAttributes_SourceResolutionY
		{
			get
			{
				return this.t2shoo9rv0;
			}
			private set
			{
				this.t2shoo9rv0 = value;
			}
		}

		/// <summary>
		/// Parental level
		/// </summary>
		public int DVD_ParentalLevel
		{
			get
			{
				return this.parentalLevel;
			}
			private set
			{
				this.parentalLevel = value;
			}
		}

		/// <summary>
		/// Subpicture current stream
		/// </summary>
		public int DVD_Subpicture_CurrentStream
		{
			get
			{
				// Nothing here checks this against DVD_Subpicture_StreamsCount; it can lie outside
				// 0 to count - 1 if it was set that way.
				return this.subpictureCurrentStream;
			}
			private set
			{
				this.subpictureCurrentStream = value;
			}
		}

		/// <summary>
		/// Subpicture default language
		/// </summary>
		public int DVD_Subpicture_DefaultLanguage
		{
			get
			{
				// This is the numeric form. DVD_Subpicture_DefaultLanguageS and
				// DVD_Subpicture_DefaultLanguageExt are stored in separate fields, so each must be
				// set on its own.
				return this.subpictureDefaultLanguage;
			}
			private set
			{
				this.subpictureDefaultLanguage = value;
			}
		}

		/// <summary>
		/// Subpicture default language
		/// </summary>
		public string DVD_Subpicture_DefaultLanguageS
		{
			get
			{
				return this.subpictureDefaultLanguageS;
			}
			private set
			{
				this.subpictureDefaultLanguageS = value;
			}
		}

		/// <summary>
		/// Subpicture default language extension
		/// </summary>
		public string DVD_Subpicture_DefaultLanguageExt
		{
			get
			{
				return this.subpictureDefaultLanguageExt;
			}
			private set
			{
				this.subpictureDefaultLanguageExt = value;
			}
		}

		/// <summary>
		/// Subpicture is enabled
		/// </summary>
		public bool DVD_Subpicture_Enabled
		{
			get
			{
				return this.subpictureEnabled;
			}
			private set
			{
				this.subpictureEnabled = value;
			}
		}

		/// <summary>
		/// Subpicture streams count
		/// </summary>
		public int DVD_Subpicture_StreamsCount
		{
			get
			{
				// This count is held apart from DVD_Subpicture_Enabled, so the flag can be true
				// while the count is zero.
				return this.subpictureStreamsCount;
			}
			private set
			{
				this.subpictureStreamsCount = value;
			}
		}

		/// <summary>
		/// Title main attibutes appmode
		/// </summary>
		public string DVD_Title_MainAttributes_AppMode
		{
			get
			{
				// Despite the same summary as DVD_Title_MainAttributes_AudioAttributes_AppMode,
				// this property reads its own field, so the two values can differ.
				return this.titleMainAttributesAppMode;
			}
			private set
			{
				this.titleMainAttributesAppMode = value;
			}
		}

		/// <summary>
		/// Title main attibutes appmode
		/// </summary>
		public string DVD_Title_MainAttributes_AudioAttributes_AppMode
		{
			get
			{
				return this.titleMainAudioAttributesAppMode;
			}
			private set
			{
				this.titleMainAudioAttributesAppMode = value;
			}
		}

		/// <summary>
		/// Title main attributes audio attributes appmodedata
		/// </summary>
		public byte DVD_Title_MainAttributes_AudioAttributes_AppModeData
		{
			get
			{
				return this.titleMainAudioAttributesAppModeData;
			}
			private set
			{
				this.titleMainAudioAttributesAppModeData = value;
			}
		}
	}
}
