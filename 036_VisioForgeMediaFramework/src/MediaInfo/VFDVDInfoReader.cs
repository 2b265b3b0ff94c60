/*
 * Reads a DVD volume's structure and playback attributes through DirectShow and exposes them as
 * flat, read-only properties, turning enum values into readable strings. The constructor attaches
 * a logger and resets state. The caller then sets Filename and calls ReadDVDInfo, which runs
 * ReadDVDInfoMain to build a DVD graph, query IDvdInfo2 and fill the shared _dvdInfo holder, then
 * copies disc, menu, audio, subpicture, decoder and parental values from that holder into
 * properties. Per-title values are loaded on demand: DVD_Fill_Title_Info fills one title and its
 * first audio and subpicture stream, and DVD_Fill_Title_Audio_Info and
 * DVD_Fill_Title_Subpicture_Info load any other stream. Language codes become names through the
 * static LanguageFromIndex table, and exceptions inside the read and fill methods are caught and
 * sent to the debug log instead of reaching the caller.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;

using VisioForge.MediaFramework.Classes;
using DirectShowLib;
using DirectShowLib.Dvd;
using VisioForge.MediaFramework.Dvd;
using VisioForge.Shared.SerilogAdds;

namespace VisioForge.MediaFramework.MediaInfo
{
    /// <summary>
    /// The Logger that Attach sets and LogDebug reads is not declared in this class, so it comes
    /// from the SimpleLogger base. All results live in instance fields, so one reader holds one
    /// disc's values at a time. A second ReadDVDInfo call, or a Fill call for another title,
    /// overwrites what the properties showed before.
    /// </summary>
    public class VFDVDInfoReader : SimpleLogger
    {
        /// <summary>
        /// Holds the raw values returned by the DVD interfaces. ReadDVDInfoMain writes into its
        /// public fields and its title list, and ReadDVDInfo and the Fill methods only read from
        /// it. It is created only in Init, which runs only from the constructor, so repeated reads
        /// reuse the same holder. That is why ReadDVDInfoMain clears the title list before adding
        /// titles again.
        /// </summary>
        private DvdInfo _dvdInfo;

        /// <summary>
        /// The disc-level audio fields start here. The stream count and current stream come from
        /// IDvdInfo2.GetCurrentAudio, and the default language code and its extension come from
        /// GetDefaultAudioLanguage. ReadDVDInfo copies them from _dvdInfo after ReadDVDInfoMain has
        /// run.
        /// </summary>
        private int _audioCurrentStream;

        private int _audioDefaultAudioLanguage;

        /// <summary>
        /// The language name comes from the holder's GetDefaultAudioLanguageName, not from
        /// LanguageFromIndex, so its wording can differ from the names produced by the static table
        /// further down.
        /// </summary>
        private string _audioDefaultAudioLanguageS;

        private string _audioDefaultAudioLanguageExt;

        private int _audioStreamsCount;

        /// <summary>
        /// Decoder capability fields are copied from the DvdDecoderCaps value that
        /// _dvdInfo.GetDecoderCaps() returns. The six doubles are the forward and backward maximum
        /// rates for video, audio and subpicture, named after the matching fields of that
        /// structure. Each stays zero until ReadDVDInfo reaches the line that copies it.
        /// </summary>
        private DvdAudioCaps _decoderCapsAudioCaps;

        private double _decoderCapsBwdMaxRateAudio;

        private double _decoderCapsBwdMaxRateSP;

        private double _decoderCapsBwdMaxRateVideo;

        private double _decoderCapsFwdMaxRateAudio;

        private double _decoderCapsFwdMaxRateSP;

        private double _decoderCapsFwdMaxRateVideo;

        /// <summary>
        /// The two country code bytes are stored separately. ReadDVDInfo takes them from elements 0
        /// and 1 of the array returned by _dvdInfo.GetCountryCode(), and ReadDVDInfoMain passes
        /// that same call's result to GetPlayerParentalLevel.
        /// </summary>
        private byte _discCountryCodeByte0;

        private byte _discCountryCodeByte1;

        /// <summary>
        /// User-operation flags from IDvdInfo2.GetCurrentUOPS. Init resets this to
        /// default(ValidUOPFlag), the zero value of the enum, so a read that fails before this
        /// point leaves no flag set.
        /// </summary>
        private ValidUOPFlag _discCurrentUOPS;

        /// <summary>
        /// Holds "DVD Side A", "DVD Side B" or string.Empty. The empty string appears both before
        /// any read and when the reported side matches neither case of the switch in ReadDVDInfo.
        /// </summary>
        private string _discDVDSide;

        /// <summary>
        /// The 64-bit disc identifier returned by GetDiscID for the path in Filename. It stays zero
        /// until a read succeeds this far.
        /// </summary>
        private long _discID;

        /// <summary>
        /// Title count reported by GetDVDVolumeInfo. The same count bounds the title loop in
        /// ReadDVDInfoMain, but the title list can end up shorter when a per-title query throws, so
        /// this number and the list length may differ.
        /// </summary>
        private int _discNumOfTitles;

        /// <summary>
        /// Volume count and current volume number, both from the same GetDVDVolumeInfo call that
        /// reports the side and the title count.
        /// </summary>
        private int _discNumOfVolumes;

        private int _discVolume;

        /// <summary>
        /// The menu language is kept in two forms: the raw code from GetDefaultMenuLanguage and a
        /// name from the holder's GetDefaultMenuLanguageName.
        /// </summary>
        private int _menuDefaultLanguage;

        private string _menuDefaultLanguageS;

        /// <summary>
        /// The fields from here to _menuVMGVideoSourceResolutionY mirror the video manager
        /// attributes returned by GetVMGAttributes. Enum members are stored as strings, and numbers
        /// and flags are copied unchanged. All of them are written only by ReadDVDInfo.
        /// </summary>
        private string _menuVMGAudioAppMode;

        private byte _menuVMGAudioAppModeData;

        private string _menuVMGAudioFormat;

        private int _menuVMGAudioFrequency;

        private bool _menuVMGAudioHasMultichannelInfo;

        private int _menuVMGAudioLanguage;

        private string _menuVMGAudioLanguageS;

        private string _menuVMGAudioLanguageExtension;

        private byte _menuVMGAudioNumberOfChannels;

        private byte _menuVMGAudioQuantization;

        private bool _menuVMGAudioPresent;

        /// <summary>
        /// The array reference is taken directly from VMGAttributes.fCompatibleRegion. Init does
        /// not set it, so it stays null until ReadDVDInfo reaches the copy line. Callers must check
        /// for null before indexing it.
        /// </summary>
        private bool[] _menuVMGCompatibleRegion;

        private bool _menuVMGSubpicturePresent;

        private int _menuVMGVideoAspectX;

        private int _menuVMGVideoAspectY;

        private string _menuVMGVideoCompression;

        private int _menuVMGVideoFrameHeight;

        private int _menuVMGVideoFrameRate;

        private bool _menuVMGVideoIsFilmMode;

        private bool _menuVMGVideoIsSourceLetterboxed;

        private bool _menuVMGVideoLetterboxPermitted;

        private bool _menuVMGVideoLine21Field1InGOP;

        private bool _menuVMGVideoLine21Field2InGOP;

        private bool _menuVMGVideoPanscanPermitted;

        private int _menuVMGVideoSourceResolutionX;

        private int _menuVMGVideoSourceResolutionY;

        /// <summary>
        /// Player parental level from GetPlayerParentalLevel, copied last in ReadDVDInfo. A failure
        /// anywhere earlier in that method leaves this at its previous value, zero on a fresh
        /// reader.
        /// </summary>
        private int _parentalLevel;

        /// <summary>
        /// The disc-level subpicture fields start here. The count and current stream come from
        /// GetCurrentSubpicture, and the default language and its extension from
        /// GetDefaultSubpictureLanguage.
        /// </summary>
        private int _subpictureCurrentStream;

        private int _subpictureDefaultLanguage;

        private string _subpictureDefaultLanguageS;

        private string _subpictureDefaultLanguageExt;

        /// <summary>
        /// ReadDVDInfoMain inverts the disabled flag from GetCurrentSubpicture and stores it
        /// through SetSubpictureEnabled. ReadDVDInfo reads it back with IsSubpictureEnabled, so
        /// true here means the stream was reported as not disabled.
        /// </summary>
        private bool _subpictureEnabled;

        private int _subpictureStreamsCount;

        /// <summary>
        /// The fields named _titleMain... describe a single title, the one most recently passed to
        /// DVD_Fill_Title_Info. The audio and subpicture subsets describe the stream most recently
        /// passed to the two per-stream Fill methods. Nothing records which title or stream they
        /// belong to, so callers must track that themselves.
        /// </summary>
        private string _titleMainAppMode;

        private string _titleMainAudioAppMode;

        private byte _titleMainAudioAppModeData;

        private string _titleMainAudioFormat;

        private int _titleMainAudioFrequency;

        private bool _titleMainAudioHasMultichannelInfo;

        private int _titleMainAudioLanguage;

        private string _titleMainAudioLanguageS;

        private string _titleMainAudioLanguageExtension;

        private byte _titleMainAudioNumberOfChannels;

        private byte _titleMainAudioQuantization;

        /// <summary>
        /// A whole multichannel attribute entry for the selected audio stream. It is taken from the
        /// title's MultichannelAudioAttributes array at the same stream index used for
        /// AudioAttributes.
        /// </summary>
        private DvdMultichannelAudioAttributes _titleMainMultichannelAudioAttributes;

        /// <summary>
        /// Stream counts for the filled title. DVD_Fill_Title_Info uses them to decide whether
        /// stream 0 exists before filling audio and subpicture details.
        /// </summary>
        private int _titleMainNumberOfAudioStreams;

        private int _titleMainNumberOfSubpictureStreams;

        private string _titleMainSubpictureCodingMode;

        private int _titleMainSubpictureLanguage;

        private string _titleMainSubpictureLanguageS;

        private string _titleMainSubpictureLanguageExtension;

        private string _titleMainSubpictureType;

        private int _titleMainVideoAspectX;

        private int _titleMainVideoAspectY;

        private string _titleMainVideoCompression;

        private int _titleMainVideoFrameHeight;

        private int _titleMainVideoFrameRate;

        private bool _titleMainVideoIsFilmMode;

        private bool _titleMainVideoIsSourceLetterboxed;

        private bool _titleMainVideoLetterboxPermitted;

        private bool _titleMainVideoLine21Field1InGOP;

        private bool _titleMainVideoLine21Field2InGOP;

        private bool _titleMainVideoPanscanPermitted;

        private int _titleMainVideoSourceResolutionX;

        private int _titleMainVideoSourceResolutionY;

        /// <summary>
        /// The fields named _titleMenu... mirror the MenuAttributes that GetTitleAttributes
        /// returned for the title last passed to DVD_Fill_Title_Info. They use the same string
        /// mappings as the VMG set.
        /// </summary>
        private string _titleMenuAudioAppMode;

        private byte _titleMenuAudioAppModeData;

        private string _titleMenuAudioFormat;

        private int _titleMenuAudioFrequency;

        private bool _titleMenuAudioHasMultichannelInfo;

        private int _titleMenuAudioLanguage;

        private string _titleMenuAudioLanguageS;

        private string _titleMenuAudioLanguageExtension;

        private byte _titleMenuAudioNumberOfChannels;

        private byte _titleMenuAudioQuantization;

        private bool _titleMenuAudioPresent;

        /// <summary>
        /// The array reference is copied from the title's MenuAttributes.fCompatibleRegion. It is
        /// null until DVD_Fill_Title_Info runs for a title that exists in the list.
        /// </summary>
        private bool[] _titleMenuCompatibleRegion;

        private bool _titleMenuSubpicturePresent;

        private int _titleMenuVideoAspectX;

        private int _titleMenuVideoAspectY;

        private string _titleMenuVideoCompression;

        private int _titleMenuVideoFrameHeight;

        private int _titleMenuVideoFrameRate;

        private bool _titleMenuVideoIsFilmMode;

        private bool _titleMenuVideoIsSourceLetterboxed;

        private bool _titleMenuVideoLetterboxPermitted;

        private bool _titleMenuVideoLine21Field1InGOP;

        private bool _titleMenuVideoLine21Field2InGOP;

        private bool _titleMenuVideoPanscanPermitted;

        private int _titleMenuVideoSourceResolutionX;

        private int _titleMenuVideoSourceResolutionY;

        /// <summary>
        /// Chapter count, parental levels and time code flags of the filled title. Each comes from
        /// the DvdTitleInfo entry that ReadDVDInfoMain built with GetNumberOfChapters,
        /// GetTitleParentalLevels and the entry's own GetTimeCodeFlags.
        /// </summary>
        private int _titleNumberOfChapters;

        private DvdParentalLevel _titleParentalLevel;

        private ulong _titleTimeCodeFlags;

        /// <summary>
        /// Each DVD_ property below wraps one backing field with a public getter and a private
        /// setter, so only this class's methods change the values. Read them after ReadDVDInfo, or
        /// after a Fill call for the title-level ones. Before that, strings read as string.Empty,
        /// numbers as zero and arrays as null.
        /// </summary>
        public int DVD_Audio_CurrentStream
        {
            get
            {
                return _audioCurrentStream;
            }
            private set
            {
                _audioCurrentStream = value;
            }
        }

        /// <summary>
        /// The raw language code from GetDefaultAudioLanguage, not converted here.
        /// DVD_Audio_DefaultAudioLanguageS holds the holder's own name for it, so the two
        /// properties are filled independently.
        /// </summary>
        public int DVD_Audio_DefaultAudioLanguage
        {
            get
            {
                return _audioDefaultAudioLanguage;
            }
            private set
            {
                _audioDefaultAudioLanguage = value;
            }
        }

        public string DVD_Audio_DefaultAudioLanguageS
        {
            get
            {
                return _audioDefaultAudioLanguageS;
            }
            private set
            {
                _audioDefaultAudioLanguageS = value;
            }
        }

        /// <summary>
        /// One of five fixed names chosen by the switch in ReadDVDInfo. That switch has no default
        /// branch, so any other extension value leaves string.Empty.
        /// </summary>
        public string DVD_Audio_DefaultAudioLanguageExt
        {
            get
            {
                return _audioDefaultAudioLanguageExt;
            }
            private set
            {
                _audioDefaultAudioLanguageExt = value;
            }
        }

        /// <summary>
        /// The number of audio streams the navigator reports through GetCurrentAudio. It is
        /// separate from DVD_Title_MainAttributes_NumberOfAudioStreams, which counts streams in one
        /// title's attributes.
        /// </summary>
        public int DVD_Audio_StreamsCount
        {
            get
            {
                return _audioStreamsCount;
            }
            private set
            {
                _audioStreamsCount = value;
            }
        }

        /// <summary>
        /// Decoder audio capability flags. Init sets them to default(DvdAudioCaps), so they read as
        /// no flags when ReadDVDInfo fails before this copy.
        /// </summary>
        public DvdAudioCaps DVD_DecoderCaps_AudioCaps
        {
            get
            {
                return _decoderCapsAudioCaps;
            }
            private set
            {
                _decoderCapsAudioCaps = value;
            }
        }

        public double DVD_DecoderCaps_BwdMaxRateAudio
        {
            get
            {
                return _decoderCapsBwdMaxRateAudio;
            }
            private set
            {
                _decoderCapsBwdMaxRateAudio = value;
            }
        }

        public double DVD_DecoderCaps_BwdMaxRateSP
        {
            get
            {
                return _decoderCapsBwdMaxRateSP;
            }
            private set
            {
                _decoderCapsBwdMaxRateSP = value;
            }
        }

        public double DVD_DecoderCaps_BwdMaxRateVideo
        {
            get
            {
                return _decoderCapsBwdMaxRateVideo;
            }
            private set
            {
                _decoderCapsBwdMaxRateVideo = value;
            }
        }

        public double DVD_DecoderCaps_FwdMaxRateAudio
        {
            get
            {
                return _decoderCapsFwdMaxRateAudio;
            }
            private set
            {
                _decoderCapsFwdMaxRateAudio = value;
            }
        }

        public double DVD_DecoderCaps_FwdMaxRateSP
        {
            get
            {
                return _decoderCapsFwdMaxRateSP;
            }
            private set
            {
                _decoderCapsFwdMaxRateSP = value;
            }
        }

        public double DVD_DecoderCaps_FwdMaxRateVideo
        {
            get
            {
                return _decoderCapsFwdMaxRateVideo;
            }
            private set
            {
                _decoderCapsFwdMaxRateVideo = value;
            }
        }

        /// <summary>
        /// The first byte of the country code array. ReadDVDInfo calls GetCountryCode twice, once
        /// per byte, rather than keeping the array.
        /// </summary>
        public byte DVD_Disc_CountryCode_Byte0
        {
            get
            {
                return _discCountryCodeByte0;
            }
            private set
            {
                _discCountryCodeByte0 = value;
            }
        }

        public byte DVD_Disc_CountryCode_Byte1
        {
            get
            {
                return _discCountryCodeByte1;
            }
            private set
            {
                _discCountryCodeByte1 = value;
            }
        }

        /// <summary>
        /// Set by ReadDVDInfo from the holder's CurrentUOPS, which GetCurrentUOPS filled during
        /// ReadDVDInfoMain.
        /// </summary>
        public ValidUOPFlag DVD_Disc_CurrentUOPS
        {
            get
            {
                return _discCurrentUOPS;
            }
            private set
            {
                _discCurrentUOPS = value;
            }
        }

        /// <summary>
        /// Readable side label. Only SideA and SideB are mapped, and every other value gives
        /// string.Empty.
        /// </summary>
        public string DVD_Disc_DVD_Side
        {
            get
            {
                return _discDVDSide;
            }
            private set
            {
                _discDVDSide = value;
            }
        }

        public long DVD_Disc_ID
        {
            get
            {
                return _discID;
            }
            private set
            {
                _discID = value;
            }
        }

        /// <summary>
        /// Copied from the holder's NumOfTitles. This is the count the disc reported, not the
        /// number of entries that reached the title list.
        /// </summary>
        public int DVD_Disc_NumOfTitles
        {
            get
            {
                return _discNumOfTitles;
            }
            private set
            {
                _discNumOfTitles = value;
            }
        }

        public int DVD_Disc_NumOfVolumes
        {
            get
            {
                return _discNumOfVolumes;
            }
            private set
            {
                _discNumOfVolumes = value;
            }
        }

        public int DVD_Disc_Volume
        {
            get
            {
                return _discVolume;
            }
            private set
            {
                _discVolume = value;
            }
        }

        /// <summary>
        /// The raw menu language code. Its readable form in DVD_Menu_DefaultLanguageS comes from
        /// GetDefaultMenuLanguageName rather than LanguageFromIndex.
        /// </summary>
        public int DVD_Menu_DefaultLanguage
        {
            get
            {
                return _menuDefaultLanguage;
            }
            private set
            {
                _menuDefaultLanguage = value;
            }
        }

        public string DVD_Menu_DefaultLanguageS
        {
            get
            {
                return _menuDefaultLanguageS;
            }
            private set
            {
                _menuDefaultLanguageS = value;
            }
        }

        /// <summary>
        /// "None" for Undefined, "Karaoke", "Surround" or "Other". A value outside these four
        /// members leaves string.Empty, because the switch in ReadDVDInfo starts from an empty
        /// string and has no default.
        /// </summary>
        public string DVD_Menu_VMG_Attributes_AudioAttributes_AppMode
        {
            get
            {
                return _menuVMGAudioAppMode;
            }
            private set
            {
                _menuVMGAudioAppMode = value;
            }
        }

        /// <summary>
        /// The raw application-mode byte, copied without interpretation. Its meaning depends on the
        /// mode shown in the AppMode string.
        /// </summary>
        public byte DVD_Menu_VMG_Attributes_AudioAttributes_AppModeData
        {
            get
            {
                return _menuVMGAudioAppModeData;
            }
            private set
            {
                _menuVMGAudioAppModeData = value;
            }
        }

        /// <summary>
        /// One of nine format names, for example "MPEG1 DRC" for DvdAudioFormat.MPEG1_DRC. An
        /// unmapped value leaves string.Empty.
        /// </summary>
        public string DVD_Menu_VMG_Attributes_AudioAttributes_AudioFormat
        {
            get
            {
                return _menuVMGAudioFormat;
            }
            private set
            {
                _menuVMGAudioFormat = value;
            }
        }

        /// <summary>
        /// The sampling frequency value dwFrequency, copied into an int without scaling.
        /// </summary>
        public int DVD_Menu_VMG_Attributes_AudioAttributes_Frequency
        {
            get
            {
                return _menuVMGAudioFrequency;
            }
            private set
            {
                _menuVMGAudioFrequency = value;
            }
        }

        public bool DVD_Menu_VMG_Attributes_AudioAttributes_HasMultichannelInfo
        {
            get
            {
                return _menuVMGAudioHasMultichannelInfo;
            }
            private set
            {
                _menuVMGAudioHasMultichannelInfo = value;
            }
        }

        /// <summary>
        /// The raw language code of the VMG audio. ReadDVDInfo converts the same code with
        /// LanguageFromIndex for the LanguageS property, so 1033 gives "English" and an unlisted
        /// code gives "[Unknown language]".
        /// </summary>
        public int DVD_Menu_VMG_Attributes_AudioAttributes_Language
        {
            get
            {
                return _menuVMGAudioLanguage;
            }
            private set
            {
                _menuVMGAudioLanguage = value;
            }
        }

        public string DVD_Menu_VMG_Attributes_AudioAttributes_LanguageS
        {
            get
            {
                return _menuVMGAudioLanguageS;
            }
            private set
            {
                _menuVMGAudioLanguageS = value;
            }
        }

        /// <summary>
        /// Extension name from the VMG audio switch. That switch has an explicit default that sets
        /// string.Empty, which has the same result as the switches that lack one.
        /// </summary>
        public string DVD_Menu_VMG_Attributes_AudioAttributes_LanguageExtension
        {
            get
            {
                return _menuVMGAudioLanguageExtension;
            }
            private set
            {
                _menuVMGAudioLanguageExtension = value;
            }
        }

        /// <summary>
        /// Channel count and quantization bytes are copied directly from bNumberOfChannels and
        /// bQuantization.
        /// </summary>
        public byte DVD_Menu_VMG_Attributes_AudioAttributes_NumberOfChannels
        {
            get
            {
                return _menuVMGAudioNumberOfChannels;
            }
            private set
            {
                _menuVMGAudioNumberOfChannels = value;
            }
        }

        public byte DVD_Menu_VMG_Attributes_AudioAttributes_Quantization
        {
            get
            {
                return _menuVMGAudioQuantization;
            }
            private set
            {
                _menuVMGAudioQuantization = value;
            }
        }

        public bool DVD_Menu_VMG_Attributes_AudioPresent
        {
            get
            {
                return _menuVMGAudioPresent;
            }
            private set
            {
                _menuVMGAudioPresent = value;
            }
        }

        /// <summary>
        /// The region array reference from the VMG attributes. It is null until ReadDVDInfo reaches
        /// its copy line.
        /// </summary>
        public bool[] DVD_Menu_VMG_Attributes_CompatibleRegion
        {
            get
            {
                return _menuVMGCompatibleRegion;
            }
            private set
            {
                _menuVMGCompatibleRegion = value;
            }
        }

        public bool DVD_Menu_VMG_Attributes_SubpicturePresent
        {
            get
            {
                return _menuVMGSubpicturePresent;
            }
            private set
            {
                _menuVMGSubpicturePresent = value;
            }
        }

        public int DVD_Menu_VMG_Attributes_VideoAttributes_AspectX
        {
            get
            {
                return _menuVMGVideoAspectX;
            }
            private set
            {
                _menuVMGVideoAspectX = value;
            }
        }

        public int DVD_Menu_VMG_Attributes_VideoAttributes_AspectY
        {
            get
            {
                return _menuVMGVideoAspectY;
            }
            private set
            {
                _menuVMGVideoAspectY = value;
            }
        }

        /// <summary>
        /// "Other", "MPEG1" or "MPEG2", or string.Empty for any other compression value.
        /// </summary>
        public string DVD_Menu_VMG_Attributes_VideoAttributes_Compression
        {
            get
            {
                return _menuVMGVideoCompression;
            }
            private set
            {
                _menuVMGVideoCompression = value;
            }
        }

        public int DVD_Menu_VMG_Attributes_VideoAttributes_FrameHeight
        {
            get
            {
                return _menuVMGVideoFrameHeight;
            }
            private set
            {
                _menuVMGVideoFrameHeight = value;
            }
        }

        /// <summary>
        /// Frame rate and frame height are copied as integers straight from the VMG video
        /// attributes.
        /// </summary>
        public int DVD_Menu_VMG_Attributes_VideoAttributes_FrameRate
        {
            get
            {
                return _menuVMGVideoFrameRate;
            }
            private set
            {
                _menuVMGVideoFrameRate = value;
            }
        }

        public bool DVD_Menu_VMG_Attributes_VideoAttributes_IsFilmMode
        {
            get
            {
                return _menuVMGVideoIsFilmMode;
            }
            private set
            {
                _menuVMGVideoIsFilmMode = value;
            }
        }

        public bool DVD_Menu_VMG_Attributes_VideoAttributes_IsSourceLetterboxed
        {
            get
            {
                return _menuVMGVideoIsSourceLetterboxed;
            }
            private set
            {
                _menuVMGVideoIsSourceLetterboxed = value;
            }
        }

        public bool DVD_Menu_VMG_Attributes_VideoAttributes_LetterboxPermitted
        {
            get
            {
                return _menuVMGVideoLetterboxPermitted;
            }
            private set
            {
                _menuVMGVideoLetterboxPermitted = value;
            }
        }

        /// <summary>
        /// Two flags copied from line21Field1InGOP and line21Field2InGOP of the video attributes,
        /// with no processing.
        /// </summary>
        public bool DVD_Menu_VMG_Attributes_VideoAttributes_Line21Field1InGOP
        {
            get
            {
                return _menuVMGVideoLine21Field1InGOP;
            }
            private set
            {
                _menuVMGVideoLine21Field1InGOP = value;
            }
        }

        public bool DVD_Menu_VMG_Attributes_VideoAttributes_Line21Field2InGOP
        {
            get
            {
                return _menuVMGVideoLine21Field2InGOP;
            }
            private set
            {
                _menuVMGVideoLine21Field2InGOP = value;
            }
        }

        public bool DVD_Menu_VMG_Attributes_VideoAttributes_PanscanPermitted
        {
            get
            {
                return _menuVMGVideoPanscanPermitted;
            }
            private set
            {
                _menuVMGVideoPanscanPermitted = value;
            }
        }

        public int DVD_Menu_VMG_Attributes_VideoAttributes_SourceResolutionX
        {
            get
            {
                return _menuVMGVideoSourceResolutionX;
            }
            private set
            {
                _menuVMGVideoSourceResolutionX = value;
            }
        }

        public int DVD_Menu_VMG_Attributes_VideoAttributes_SourceResolutionY
        {
            get
            {
                return _menuVMGVideoSourceResolutionY;
            }
            private set
            {
                _menuVMGVideoSourceResolutionY = value;
            }
        }

        /// <summary>
        /// The player parental level, the last value ReadDVDInfo sets. It therefore shows whether
        /// that method ran to the end, assuming the level itself is not zero.
        /// </summary>
        public int DVD_ParentalLevel
        {
            get
            {
                return _parentalLevel;
            }
            private set
            {
                _parentalLevel = value;
            }
        }

        /// <summary>
        /// Current subpicture stream number from GetCurrentSubpicture. It has the same source as
        /// DVD_Subpicture_StreamsCount.
        /// </summary>
        public int DVD_Subpicture_CurrentStream
        {
            get
            {
                return _subpictureCurrentStream;
            }
            private set
            {
                _subpictureCurrentStream = value;
            }
        }

        public int DVD_Subpicture_DefaultLanguage
        {
            get
            {
                return _subpictureDefaultLanguage;
            }
            private set
            {
                _subpictureDefaultLanguage = value;
            }
        }

        /// <summary>
        /// Name from the holder's GetDefaultSubpictureLanguageName, not from LanguageFromIndex.
        /// </summary>
        public string DVD_Subpicture_DefaultLanguageS
        {
            get
            {
                return _subpictureDefaultLanguageS;
            }
            private set
            {
                _subpictureDefaultLanguageS = value;
            }
        }

        /// <summary>
        /// One of eleven subpicture extension names, for example "CC big" for CCBig. An unmapped
        /// value leaves string.Empty.
        /// </summary>
        public string DVD_Subpicture_DefaultLanguageExt
        {
            get
            {
                return _subpictureDefaultLanguageExt;
            }
            private set
            {
                _subpictureDefaultLanguageExt = value;
            }
        }

        public bool DVD_Subpicture_Enabled
        {
            get
            {
                return _subpictureEnabled;
            }
            private set
            {
                _subpictureEnabled = value;
            }
        }

        public int DVD_Subpicture_StreamsCount
        {
            get
            {
                return _subpictureStreamsCount;
            }
            private set
            {
                _subpictureStreamsCount = value;
            }
        }

        public string DVD_Title_MainAttributes_AppMode
        {
            get
            {
                return _titleMainAppMode;
            }
            private set
            {
                _titleMainAppMode = value;
            }
        }

        /// <summary>
        /// The DVD_Title_MainAttributes_AudioAttributes_ properties are written only by
        /// DVD_Fill_Title_Audio_Info. They describe one audio stream of one title, with stream 0
        /// filled automatically by DVD_Fill_Title_Info when the title has any audio stream.
        /// </summary>
        public string DVD_Title_MainAttributes_AudioAttributes_AppMode
        {
            get
            {
                return _titleMainAudioAppMode;
            }
            private set
            {
                _titleMainAudioAppMode = value;
            }
        }

        public byte DVD_Title_MainAttributes_AudioAttributes_AppModeData
        {
            get
            {
                return _titleMainAudioAppModeData;
            }
            private set
            {
                _titleMainAudioAppModeData = value;
            }
        }

        public string DVD_Title_MainAttributes_AudioAttributes_AudioFormat
        {
            get
            {
                return _titleMainAudioFormat;
            }
            private set
            {
                _titleMainAudioFormat = value;
            }
        }

        public int DVD_Title_MainAttributes_AudioAttributes_Frequency
        {
            get
            {
                return _titleMainAudioFrequency;
            }
            private set
            {
                _titleMainAudioFrequency = value;
            }
        }

        public bool DVD_Title_MainAttributes_AudioAttributes_HasMultichannelInfo
        {
            get
            {
                return _titleMainAudioHasMultichannelInfo;
            }
            private set
            {
                _titleMainAudioHasMultichannelInfo = value;
            }
        }

        public int DVD_Title_MainAttributes_AudioAttributes_Language
        {
            get
            {
                return _titleMainAudioLanguage;
            }
            private set
            {
                _titleMainAudioLanguage = value;
            }
        }

        /// <summary>
        /// The name LanguageFromIndex gives for the stream's language code. For example, code 3082
        /// gives "Spanish".
        /// </summary>
        public string DVD_Title_MainAttributes_AudioAttributes_LanguageS
        {
            get
            {
                return _titleMainAudioLanguageS;
            }
            private set
            {
                _titleMainAudioLanguageS = value;
            }
        }

        public string DVD_Title_MainAttributes_AudioAttributes_LanguageExtension
        {
            get
            {
                return _titleMainAudioLanguageExtension;
            }
            private set
            {
                _titleMainAudioLanguageExtension = value;
            }
        }

        public byte DVD_Title_MainAttributes_AudioAttributes_NumberOfChannels
        {
            get
            {
                return _titleMainAudioNumberOfChannels;
            }
            private set
            {
                _titleMainAudioNumberOfChannels = value;
            }
        }

        public byte DVD_Title_MainAttributes_AudioAttributes_Quantization
        {
            get
            {
                return _titleMainAudioQuantization;
            }
            private set
            {
                _titleMainAudioQuantization = value;
            }
        }

        /// <summary>
        /// A copy of the title's MultichannelAudioAttributes entry at the requested stream index.
        /// </summary>
        public DvdMultichannelAudioAttributes DVD_Title_MainAttributes_MultichannelAudioAttributes
        {
            get
            {
                return _titleMainMultichannelAudioAttributes;
            }
            private set
            {
                _titleMainMultichannelAudioAttributes = value;
            }
        }

        /// <summary>
        /// Number of audio streams in the title, from ulNumberOfAudioStreams. A value of zero makes
        /// DVD_Fill_Title_Info skip filling audio, so the audio properties keep their previous
        /// values.
        /// </summary>
        public int DVD_Title_MainAttributes_NumberOfAudioStreams
        {
            get
            {
                return _titleMainNumberOfAudioStreams;
            }
            private set
            {
                _titleMainNumberOfAudioStreams = value;
            }
        }

        /// <summary>
        /// Number of subpicture streams in the title. Zero skips DVD_Fill_Title_Subpicture_Info the
        /// same way, leaving the subpicture properties from the previous fill.
        /// </summary>
        public int DVD_Title_MainAttributes_NumberOfSubpictureStreams
        {
            get
            {
                return _titleMainNumberOfSubpictureStreams;
            }
            private set
            {
                _titleMainNumberOfSubpictureStreams = value;
            }
        }

        /// <summary>
        /// "Run length", "Extended" or "Other", set by DVD_Fill_Title_Subpicture_Info. An unmapped
        /// value gives string.Empty.
        /// </summary>
        public string DVD_Title_MainAttributes_SubpictureAttributes_CodingMode
        {
            get
            {
                return _titleMainSubpictureCodingMode;
            }
            private set
            {
                _titleMainSubpictureCodingMode = value;
            }
        }

        public int DVD_Title_MainAttributes_SubpictureAttributes_Language
        {
            get
            {
                return _titleMainSubpictureLanguage;
            }
            private set
            {
                _titleMainSubpictureLanguage = value;
            }
        }

        /// <summary>
        /// The LanguageFromIndex name for the subpicture stream's language code, set together with
        /// the raw code in the Language property above.
        /// </summary>
        public string DVD_Title_MainAttributes_SubpictureAttributes_LanguageS
        {
            get
            {
                return _titleMainSubpictureLanguageS;
            }
            private set
            {
                _titleMainSubpictureLanguageS = value;
            }
        }

        public string DVD_Title_MainAttributes_SubpictureAttributes_LanguageExtension
        {
            get
            {
                return _titleMainSubpictureLanguageExtension;
            }
            private set
            {
                _titleMainSubpictureLanguageExtension = value;
            }
        }

        /// <summary>
        /// "Not_specified" (with an underscore, unlike the other "Not specified" labels),
        /// "Language" or "Other". Any other value gives string.Empty.
        /// </summary>
        public string DVD_Title_MainAttributes_SubpictureAttributes_Type
        {
            get
            {
                return _titleMainSubpictureType;
            }
            private set
            {
                _titleMainSubpictureType = value;
            }
        }

        /// <summary>
        /// The DVD_Title_MainAttributes_VideoAttributes_ properties are copied by
        /// DVD_Fill_Title_Info from the title's TitleAttributes, not from its MenuAttributes.
        /// </summary>
        public int DVD_Title_MainAttributes_VideoAttributes_AspectX
        {
            get
            {
                return _titleMainVideoAspectX;
            }
            private set
            {
                _titleMainVideoAspectX = value;
            }
        }

        public int DVD_Title_MainAttributes_VideoAttributes_AspectY
        {
            get
            {
                return _titleMainVideoAspectY;
            }
            private set
            {
                _titleMainVideoAspectY = value;
            }
        }

        public string DVD_Title_MainAttributes_VideoAttributes_Compression
        {
            get
            {
                return _titleMainVideoCompression;
            }
            private set
            {
                _titleMainVideoCompression = value;
            }
        }

        public int DVD_Title_MainAttributes_VideoAttributes_FrameHeight
        {
            get
            {
                return _titleMainVideoFrameHeight;
            }
            private set
            {
                _titleMainVideoFrameHeight = value;
            }
        }

        public int DVD_Title_MainAttributes_VideoAttributes_FrameRate
        {
            get
            {
                return _titleMainVideoFrameRate;
            }
            private set
            {
                _titleMainVideoFrameRate = value;
            }
        }

        public bool DVD_Title_MainAttributes_VideoAttributes_IsFilmMode
        {
            get
            {
                return _titleMainVideoIsFilmMode;
            }
            private set
            {
                _titleMainVideoIsFilmMode = value;
            }
        }

        public bool DVD_Title_MainAttributes_VideoAttributes_IsSourceLetterboxed
        {
            get
            {
                return _titleMainVideoIsSourceLetterboxed;
            }
            private set
            {
                _titleMainVideoIsSourceLetterboxed = value;
            }
        }

        public bool DVD_Title_MainAttributes_VideoAttributes_LetterboxPermitted
        {
            get
            {
                return _titleMainVideoLetterboxPermitted;
            }
            private set
            {
                _titleMainVideoLetterboxPermitted = value;
            }
        }

        public bool DVD_Title_MainAttributes_VideoAttributes_Line21Field1InGOP
        {
            get
            {
                return _titleMainVideoLine21Field1InGOP;
            }
            private set
            {
                _titleMainVideoLine21Field1InGOP = value;
            }
        }

        public bool DVD_Title_MainAttributes_VideoAttributes_Line21Field2InGOP
        {
            get
            {
                return _titleMainVideoLine21Field2InGOP;
            }
            private set
            {
                _titleMainVideoLine21Field2InGOP = value;
            }
        }

        public bool DVD_Title_MainAttributes_VideoAttributes_PanscanPermitted
        {
            get
            {
                return _titleMainVideoPanscanPermitted;
            }
            private set
            {
                _titleMainVideoPanscanPermitted = value;
            }
        }

        public int DVD_Title_MainAttributes_VideoAttributes_SourceResolutionX
        {
            get
            {
                return _titleMainVideoSourceResolutionX;
            }
            private set
            {
                _titleMainVideoSourceResolutionX = value;
            }
        }

        public int DVD_Title_MainAttributes_VideoAttributes_SourceResolutionY
        {
            get
            {
                return _titleMainVideoSourceResolutionY;
            }
            private set
            {
                _titleMainVideoSourceResolutionY = value;
            }
        }

        /// <summary>
        /// The DVD_Title_Menu_Attributes_ properties come from the MenuAttributes that
        /// GetTitleAttributes returned for the filled title, using the same string mappings as the
        /// VMG properties.
        /// </summary>
        public string DVD_Title_Menu_Attributes_AudioAttributes_AppMode
        {
            get
            {
                return _titleMenuAudioAppMode;
            }
            private set
            {
                _titleMenuAudioAppMode = value;
            }
        }

        public byte DVD_Title_Menu_Attributes_AudioAttributes_AppModeData
        {
            get
            {
                return _titleMenuAudioAppModeData;
            }
            private set
            {
                _titleMenuAudioAppModeData = value;
            }
        }

        public string DVD_Title_Menu_Attributes_AudioAttributes_AudioFormat
        {
            get
            {
                return _titleMenuAudioFormat;
            }
            private set
            {
                _titleMenuAudioFormat = value;
            }
        }

        public int DVD_Title_Menu_Attributes_AudioAttributes_Frequency
        {
            get
            {
                return _titleMenuAudioFrequency;
            }
            private set
            {
                _titleMenuAudioFrequency = value;
            }
        }

        public bool DVD_Title_Menu_Attributes_AudioAttributes_HasMultichannelInfo
        {
            get
            {
                return _titleMenuAudioHasMultichannelInfo;
            }
            private set
            {
                _titleMenuAudioHasMultichannelInfo = value;
            }
        }

        public int DVD_Title_Menu_Attributes_AudioAttributes_Language
        {
            get
            {
                return _titleMenuAudioLanguage;
            }
            private set
            {
                _titleMenuAudioLanguage = value;
            }
        }

        public string DVD_Title_Menu_Attributes_AudioAttributes_LanguageS
        {
            get
            {
                return _titleMenuAudioLanguageS;
            }
            private set
            {
                _titleMenuAudioLanguageS = value;
            }
        }

        public string DVD_Title_Menu_Attributes_AudioAttributes_LanguageExtension
        {
            get
            {
                return _titleMenuAudioLanguageExtension;
            }
            private set
            {
                _titleMenuAudioLanguageExtension = value;
            }
        }

        public byte DVD_Title_Menu_Attributes_AudioAttributes_NumberOfChannels
        {
            get
            {
                return _titleMenuAudioNumberOfChannels;
            }
            private set
            {
                _titleMenuAudioNumberOfChannels = value;
            }
        }

        public byte DVD_Title_Menu_Attributes_AudioAttributes_Quantization
        {
            get
            {
                return _titleMenuAudioQuantization;
            }
            private set
            {
                _titleMenuAudioQuantization = value;
            }
        }

        public bool DVD_Title_Menu_Attributes_AudioPresent
        {
            get
            {
                return _titleMenuAudioPresent;
            }
            private set
            {
                _titleMenuAudioPresent = value;
            }
        }

        /// <summary>
        /// The region array reference taken from the title's MenuAttributes. It is null until a
        /// successful DVD_Fill_Title_Info.
        /// </summary>
        public bool[] DVD_Title_Menu_Attributes_CompatibleRegion
        {
            get
            {
                return _titleMenuCompatibleRegion;
            }
            private set
            {
                _titleMenuCompatibleRegion = value;
            }
        }

        public bool DVD_Title_Menu_Attributes_SubpicturePresent
        {
            get
            {
                return _titleMenuSubpicturePresent;
            }
            private set
            {
                _titleMenuSubpicturePresent = value;
            }
        }

        public int DVD_Title_Menu_Attributes_VideoAttributes_AspectX
        {
            get
            {
                return _titleMenuVideoAspectX;
            }
            private set
            {
                _titleMenuVideoAspectX = value;
            }
        }

        public int DVD_Title_Menu_Attributes_VideoAttributes_AspectY
        {
            get
            {
                return _titleMenuVideoAspectY;
            }
            private set
            {
                _titleMenuVideoAspectY = value;
            }
        }

        public string DVD_Title_Menu_Attributes_VideoAttributes_Compression
        {
            get
            {
                return _titleMenuVideoCompression;
            }
            private set
            {
                _titleMenuVideoCompression = value;
            }
        }

        public int DVD_Title_Menu_Attributes_VideoAttributes_FrameHeight
        {
            get
            {
                return _titleMenuVideoFrameHeight;
            }
            private set
            {
                _titleMenuVideoFrameHeight = value;
            }
        }

        public int DVD_Title_Menu_Attributes_VideoAttributes_FrameRate
        {
            get
            {
                return _titleMenuVideoFrameRate;
            }
            private set
            {
                _titleMenuVideoFrameRate = value;
            }
        }

        public bool DVD_Title_Menu_Attributes_VideoAttributes_IsFilmMode
        {
            get
            {
                return _titleMenuVideoIsFilmMode;
            }
            private set
            {
                _titleMenuVideoIsFilmMode = value;
            }
        }

        public bool DVD_Title_Menu_Attributes_VideoAttributes_IsSourceLetterboxed
        {
            get
            {
                return _titleMenuVideoIsSourceLetterboxed;
            }
            private set
            {
                _titleMenuVideoIsSourceLetterboxed = value;
            }
        }

        public bool DVD_Title_Menu_Attributes_VideoAttributes_LetterboxPermitted
        {
            get
            {
                return _titleMenuVideoLetterboxPermitted;
            }
            private set
            {
                _titleMenuVideoLetterboxPermitted = value;
            }
        }

        public bool DVD_Title_Menu_Attributes_VideoAttributes_Line21Field1InGOP
        {
            get
            {
                return _titleMenuVideoLine21Field1InGOP;
            }
            private set
            {
                _titleMenuVideoLine21Field1InGOP = value;
            }
        }

        public bool DVD_Title_Menu_Attributes_VideoAttributes_Line21Field2InGOP
        {
            get
            {
                return _titleMenuVideoLine21Field2InGOP;
            }
            private set
            {
                _titleMenuVideoLine21Field2InGOP = value;
            }
        }

        public bool DVD_Title_Menu_Attributes_VideoAttributes_PanscanPermitted
        {
            get
            {
                return _titleMenuVideoPanscanPermitted;
            }
            private set
            {
                _titleMenuVideoPanscanPermitted = value;
            }
        }

        public int DVD_Title_Menu_Attributes_VideoAttributes_SourceResolutionX
        {
            get
            {
                return _titleMenuVideoSourceResolutionX;
            }
            private set
            {
                _titleMenuVideoSourceResolutionX = value;
            }
        }

        public int DVD_Title_Menu_Attributes_VideoAttributes_SourceResolutionY
        {
            get
            {
                return _titleMenuVideoSourceResolutionY;
            }
            private set
            {
                _titleMenuVideoSourceResolutionY = value;
            }
        }

        /// <summary>
        /// The chapter count that GetNumberOfChapters stored in the title's entry while
        /// ReadDVDInfoMain was running.
        /// </summary>
        public int DVD_Title_NumberOfChapters
        {
            get
            {
                return _titleNumberOfChapters;
            }
            private set
            {
                _titleNumberOfChapters = value;
            }
        }

        /// <summary>
        /// The title's parental level flags from GetTitleParentalLevels.
        /// </summary>
        public DvdParentalLevel DVD_Title_ParentalLevel
        {
            get
            {
                return _titleParentalLevel;
            }
            private set
            {
                _titleParentalLevel = value;
            }
        }

        /// <summary>
        /// Flags returned by the title entry's GetTimeCodeFlags, copied as a ulong.
        /// </summary>
        public ulong DVD_Title_TimeCodeFlags
        {
            get
            {
                return _titleTimeCodeFlags;
            }
            private set
            {
                _titleTimeCodeFlags = value;
            }
        }

        /// <summary>
        /// The path passed to RenderDvdVideoVolume and GetDiscID in ReadDVDInfoMain. The
        /// constructor sets string.Empty, so assign the volume path before calling ReadDVDInfo.
        /// </summary>
        public string Filename
        {
            get;
            set;
        }

        /// <summary>
        /// Attach runs first so the logger is in place before anything else. Filename is then set
        /// to string.Empty, and Init resets the string properties and creates the DvdInfo holder.
        /// No DVD access happens until ReadDVDInfo.
        /// </summary>
        public VFDVDInfoReader(global::Serilog.ILogger logger)
        {
            Attach(logger);
            Filename = string.Empty;

            Init();
        }

        /// <summary>
        /// Puts every string property at string.Empty, so callers never see null strings before a
        /// read. The two enum-typed values and parental levels go back to their defaults. Numeric
        /// and bool properties are not touched here and keep their field defaults, and the two
        /// region arrays stay null.
        /// </summary>
        private void Init()
        {
            DVD_Title_ParentalLevel = default(DvdParentalLevel);
            DVD_Title_Menu_Attributes_VideoAttributes_Compression = string.Empty;
            DVD_Title_Menu_Attributes_AudioAttributes_LanguageExtension = string.Empty;
            DVD_Title_Menu_Attributes_AudioAttributes_LanguageS = string.Empty;
            DVD_Title_Menu_Attributes_AudioAttributes_AudioFormat = string.Empty;
            DVD_Title_Menu_Attributes_AudioAttributes_AppMode = string.Empty;
            DVD_Title_MainAttributes_VideoAttributes_Compression = string.Empty;
            DVD_Title_MainAttributes_SubpictureAttributes_Type = string.Empty;
            DVD_Title_MainAttributes_SubpictureAttributes_LanguageExtension = string.Empty;
            DVD_Title_MainAttributes_SubpictureAttributes_LanguageS = string.Empty;
            DVD_Title_MainAttributes_SubpictureAttributes_CodingMode = string.Empty;
            DVD_Title_MainAttributes_AudioAttributes_LanguageExtension = string.Empty;
            DVD_Title_MainAttributes_AudioAttributes_LanguageS = string.Empty;
            DVD_Title_MainAttributes_AudioAttributes_AudioFormat = string.Empty;
            DVD_Title_MainAttributes_AudioAttributes_AppMode = string.Empty;
            DVD_Title_MainAttributes_AppMode = string.Empty;
            DVD_Subpicture_DefaultLanguageExt = string.Empty;
            DVD_Subpicture_DefaultLanguageS = string.Empty;
            DVD_Menu_VMG_Attributes_VideoAttributes_Compression = string.Empty;
            DVD_Menu_VMG_Attributes_AudioAttributes_LanguageExtension = string.Empty;
            DVD_Menu_VMG_Attributes_AudioAttributes_LanguageS = string.Empty;
            DVD_Menu_VMG_Attributes_AudioAttributes_AudioFormat = string.Empty;
            DVD_Menu_VMG_Attributes_AudioAttributes_AppMode = string.Empty;
            DVD_Menu_DefaultLanguageS = string.Empty;
            DVD_Disc_DVD_Side = string.Empty;
            DVD_Disc_CurrentUOPS = default(ValidUOPFlag);
            DVD_DecoderCaps_AudioCaps = default(DvdAudioCaps);
            DVD_Audio_DefaultAudioLanguageExt = string.Empty;
            DVD_Audio_DefaultAudioLanguageS = string.Empty;
            // This is the only place the holder is created. ReadDVDInfo and every Fill method
            // dereference _dvdInfo, so they rely on the constructor having run Init.
            _dvdInfo = new DvdInfo();
        }

        /// <summary>
        /// Entry point for disc-level data. It first fills _dvdInfo through ReadDVDInfoMain, then
        /// copies and translates values into the DVD_Disc_, DVD_Menu_, DVD_Audio_, DVD_Subpicture_,
        /// DVD_DecoderCaps_ and DVD_ParentalLevel properties, in that order. Title-level properties
        /// are not touched; they need DVD_Fill_Title_Info.
        /// </summary>
        [Localizable(false)]
        public void ReadDVDInfo()
        {
            try
            {
                // ReadDVDInfoMain reports failure by returning false instead of throwing. Its
                // result is not looked at here, so the copies below then read whatever the holder
                // already contains.
                ReadDVDInfoMain();

                DVD_Menu_DefaultLanguage = _dvdInfo.DefaultMenuLanguage;
                DVD_Menu_DefaultLanguageS = _dvdInfo.GetDefaultMenuLanguageName();

                // The bool array reference is taken as is. Changes a caller makes to elements of
                // the returned array affect this object's view too.
                DVD_Menu_VMG_Attributes_CompatibleRegion = _dvdInfo.VMGAttributes.fCompatibleRegion;

                DVD_Menu_VMG_Attributes_AudioPresent = _dvdInfo.VMGAttributes.fAudioPresent;
                DVD_Menu_VMG_Attributes_SubpicturePresent = _dvdInfo.VMGAttributes.fSubpicturePresent;

                DVD_Menu_VMG_Attributes_VideoAttributes_PanscanPermitted = _dvdInfo.VMGAttributes.VideoAttributes.panscanPermitted;
                DVD_Menu_VMG_Attributes_VideoAttributes_LetterboxPermitted = _dvdInfo.VMGAttributes.VideoAttributes.letterboxPermitted;

                DVD_Menu_VMG_Attributes_VideoAttributes_AspectX = _dvdInfo.VMGAttributes.VideoAttributes.aspectX;
                DVD_Menu_VMG_Attributes_VideoAttributes_AspectY = _dvdInfo.VMGAttributes.VideoAttributes.aspectY;

                DVD_Menu_VMG_Attributes_VideoAttributes_FrameRate = _dvdInfo.VMGAttributes.VideoAttributes.frameRate;

                DVD_Menu_VMG_Attributes_VideoAttributes_FrameHeight = _dvdInfo.VMGAttributes.VideoAttributes.frameHeight;

                // Each enum-to-string switch starts from string.Empty and maps only the listed
                // members. For example, compression MPEG2 gives "MPEG2", while a value outside
                // Other, MPEG1 and MPEG2 leaves the property empty.
                string compressionName = string.Empty;
                switch (_dvdInfo.VMGAttributes.VideoAttributes.compression)
                {
                    case DvdVideoCompression.Other:
                        compressionName = "Other";
                        break;
                    case DvdVideoCompression.MPEG1:
                        compressionName = "MPEG1";
                        break;
                    case DvdVideoCompression.MPEG2:
                        compressionName = "MPEG2";
                        break;
                }

                DVD_Menu_VMG_Attributes_VideoAttributes_Compression = compressionName;

                DVD_Menu_VMG_Attributes_VideoAttributes_Line21Field1InGOP = _dvdInfo.VMGAttributes.VideoAttributes.line21Field1InGOP;
                DVD_Menu_VMG_Attributes_VideoAttributes_Line21Field2InGOP = _dvdInfo.VMGAttributes.VideoAttributes.line21Field2InGOP;

                DVD_Menu_VMG_Attributes_VideoAttributes_SourceResolutionX = _dvdInfo.VMGAttributes.VideoAttributes.sourceResolutionX;
                DVD_Menu_VMG_Attributes_VideoAttributes_SourceResolutionY = _dvdInfo.VMGAttributes.VideoAttributes.sourceResolutionY;

                DVD_Menu_VMG_Attributes_VideoAttributes_IsSourceLetterboxed = _dvdInfo.VMGAttributes.VideoAttributes.isSourceLetterboxed;
                DVD_Menu_VMG_Attributes_VideoAttributes_IsFilmMode = _dvdInfo.VMGAttributes.VideoAttributes.isFilmMode;

                // The Undefined member is shown as "None", the only case in this switch where the
                // label differs from the enum member name.
                string appModeName = string.Empty;
                switch (_dvdInfo.VMGAttributes.AudioAttributes.AppMode)
                {
                    case DvdAudioAppMode.Undefined:
                        appModeName = "None"; // None - not specified
                        break;
                    case DvdAudioAppMode.Karaoke:
                        appModeName = "Karaoke"; // Karaoke mode
                        break;
                    case DvdAudioAppMode.Surround:
                        appModeName = "Surround"; // Surround sound
                        break;
                    case DvdAudioAppMode.Other:
                        appModeName = "Other"; // Other
                        break;
                }

                DVD_Menu_VMG_Attributes_AudioAttributes_AppMode = appModeName;
                DVD_Menu_VMG_Attributes_AudioAttributes_AppModeData = _dvdInfo.VMGAttributes.AudioAttributes.AppModeData;

                // The DRC variants get a space in the label, for example MPEG2_DRC becomes "MPEG2
                // DRC". The same nine-way mapping is repeated in DVD_Fill_Title_Audio_Info and
                // DVD_Fill_Title_Info, so changing a label means changing all three places.
                string audioFormatName = string.Empty;
                switch (_dvdInfo.VMGAttributes.AudioAttributes.AudioFormat)
                {
                    case DvdAudioFormat.AC3:
                        audioFormatName = "AC3"; // Dolby Digital
                        break;
                    case DvdAudioFormat.MPEG1:
                        audioFormatName = "MPEG1"; // MPEG-1
                        break;
                    case DvdAudioFormat.MPEG1_DRC:
                        audioFormatName = "MPEG1 DRC"; // MPEG-1 with dynamic range control. 
                        break;
                    case DvdAudioFormat.MPEG2:
                        audioFormatName = "MPEG2"; // MPEG-2
                        break;
                    case DvdAudioFormat.MPEG2_DRC:
                        audioFormatName = "MPEG2 DRC"; // MPEG-2 with dynamic range control. 
                        break;
                    case DvdAudioFormat.LPCM:
                        audioFormatName = "LPCM"; // Linear pulse code modulation. 
                        break;
                    case DvdAudioFormat.DTS:
                        audioFormatName = "DTS"; // DTS audio. 
                        break;
                    case DvdAudioFormat.SDDS:
                        audioFormatName = "SDDS"; // SDDS audio. 
                        break;
                    case DvdAudioFormat.Other:
                        audioFormatName = "Other"; // Other format. 
                        break;
                }

                DVD_Menu_VMG_Attributes_AudioAttributes_AudioFormat = audioFormatName;

                DVD_Menu_VMG_Attributes_AudioAttributes_Language = _dvdInfo.VMGAttributes.AudioAttributes.Language;
                // The VMG audio language is named through the static table, unlike the default
                // audio and menu languages, which use the holder's own name methods.
                DVD_Menu_VMG_Attributes_AudioAttributes_LanguageS = LanguageFromIndex(_dvdInfo.VMGAttributes.AudioAttributes.Language);

                // This switch lists DirectorComments2 before DirectorComments1 and has an explicit
                // default. Order has no effect in a C# switch, so the result matches the
                // disc-level audio switch below.
                string menuLanguageExtensionName = string.Empty;
                switch (_dvdInfo.VMGAttributes.AudioAttributes.LanguageExtension)
                {
                    case DvdAudioLangExt.NotSpecified:
                        menuLanguageExtensionName = "Not specified";
                        break;
                    case DvdAudioLangExt.Captions:
                        menuLanguageExtensionName = "Captions";
                        break;
                    case DvdAudioLangExt.VisuallyImpaired:
                        menuLanguageExtensionName = "Visually impaired";
                        break;
                    case DvdAudioLangExt.DirectorComments2:
                        menuLanguageExtensionName = "Director comments 2";
                        break;
                    case DvdAudioLangExt.DirectorComments1:
                        menuLanguageExtensionName = "Director comments 1";
                        break;
                    default:
                        menuLanguageExtensionName = string.Empty;
                        break;
                }

                DVD_Menu_VMG_Attributes_AudioAttributes_LanguageExtension = menuLanguageExtensionName;

                DVD_Menu_VMG_Attributes_AudioAttributes_HasMultichannelInfo = _dvdInfo.VMGAttributes.AudioAttributes.fHasMultichannelInfo;

                DVD_Menu_VMG_Attributes_AudioAttributes_Frequency = _dvdInfo.VMGAttributes.AudioAttributes.dwFrequency;

                DVD_Menu_VMG_Attributes_AudioAttributes_Quantization = _dvdInfo.VMGAttributes.AudioAttributes.bQuantization;

                DVD_Menu_VMG_Attributes_AudioAttributes_NumberOfChannels = _dvdInfo.VMGAttributes.AudioAttributes.bNumberOfChannels;

                // From here the disc-level values come straight from holder fields that
                // ReadDVDInfoMain filled through out parameters.
                DVD_Disc_CurrentUOPS = _dvdInfo.CurrentUOPS;

                DVD_Disc_ID = _dvdInfo.DiscID;

                DVD_Disc_NumOfVolumes = _dvdInfo.NumOfVolumes;

                DVD_Disc_Volume = _dvdInfo.Volume;

                // Only the two sides are mapped. Any other DiscSide value leaves DVD_Disc_DVD_Side
                // empty.
                string discSideName = string.Empty;
                switch (_dvdInfo.DiscSide)
                {
                    case DvdDiscSide.SideA:
                        discSideName = "DVD Side A";
                        break;
                    case DvdDiscSide.SideB:
                        discSideName = "DVD Side B";
                        break;
                }

                DVD_Disc_DVD_Side = discSideName;

                DVD_Disc_NumOfTitles = _dvdInfo.NumOfTitles;

                // Indexing elements 0 and 1 assumes the returned array has at least two entries.
                // If it has fewer, an exception stops the copying here and the catch below logs
                // it.
                DVD_Disc_CountryCode_Byte0 = _dvdInfo.GetCountryCode()[0];
                DVD_Disc_CountryCode_Byte1 = _dvdInfo.GetCountryCode()[1];

                // Each decoder capability is read through a separate GetDecoderCaps() call on the
                // holder. The values therefore show whatever that method returns at the time of
                // each call.
                DVD_DecoderCaps_AudioCaps = _dvdInfo.GetDecoderCaps().dwAudioCaps;

                DVD_DecoderCaps_FwdMaxRateVideo = _dvdInfo.GetDecoderCaps().dFwdMaxRateVideo;

                DVD_DecoderCaps_FwdMaxRateAudio = _dvdInfo.GetDecoderCaps().dFwdMaxRateAudio;

                DVD_DecoderCaps_FwdMaxRateSP = _dvdInfo.GetDecoderCaps().dFwdMaxRateSP;

                DVD_DecoderCaps_BwdMaxRateVideo = _dvdInfo.GetDecoderCaps().dBwdMaxRateVideo;

                DVD_DecoderCaps_BwdMaxRateAudio = _dvdInfo.GetDecoderCaps().dBwdMaxRateAudio;

                DVD_DecoderCaps_BwdMaxRateSP = _dvdInfo.GetDecoderCaps().dBwdMaxRateSP;

                // Stream count and current stream for audio, as GetCurrentAudio reported them
                // during ReadDVDInfoMain.
                DVD_Audio_StreamsCount = _dvdInfo.AudioStreamsCount;

                DVD_Audio_CurrentStream = _dvdInfo.CurrentAudioStream;

                DVD_Audio_DefaultAudioLanguage = _dvdInfo.DefaultAudioLanguage;

                DVD_Audio_DefaultAudioLanguageS = _dvdInfo.GetDefaultAudioLanguageName();

                // No default branch here, so an unlisted extension value keeps the initial
                // string.Empty.
                string audioLanguageExtensionName = string.Empty;
                switch (_dvdInfo.DefaultAudioLanguageExt)
                {
                    case DvdAudioLangExt.NotSpecified:
                        audioLanguageExtensionName = "Not specified";
                        break;
                    case DvdAudioLangExt.Captions:
                        audioLanguageExtensionName = "Captions";
                        break;
                    case DvdAudioLangExt.VisuallyImpaired:
                        audioLanguageExtensionName = "Visually impaired";
                        break;
                    case DvdAudioLangExt.DirectorComments1:
                        audioLanguageExtensionName = "Director comments 1";
                        break;
                    case DvdAudioLangExt.DirectorComments2:
                        audioLanguageExtensionName = "Director comments 2";
                        break;
                }

                DVD_Audio_DefaultAudioLanguageExt = audioLanguageExtensionName;

                DVD_Subpicture_StreamsCount = _dvdInfo.SubpictureStreamsCount;

                DVD_Subpicture_CurrentStream = _dvdInfo.CurrentSubpictureStream;

                // The enabled state comes back through the holder's accessor, which
                // ReadDVDInfoMain set from the inverted disabled flag.
                DVD_Subpicture_Enabled = _dvdInfo.IsSubpictureEnabled();

                DVD_Subpicture_DefaultLanguage = _dvdInfo.DefaultSubpictureLanguage;

                DVD_Subpicture_DefaultLanguageS = _dvdInfo.GetDefaultSubpictureLanguageName();

                // The subpicture extension mapping. DVD_Fill_Title_Subpicture_Info repeats the
                // same eleven labels for per-stream values.
                string subpictureLanguageExtensionName = string.Empty;
                switch (_dvdInfo.DefaultSubpictureLanguageExt)
                {
                    case DvdSubPictureLangExt.NotSpecified:
                        subpictureLanguageExtensionName = "Not specified";
                        break;
                    case DvdSubPictureLangExt.CaptionNormal:
                        subpictureLanguageExtensionName = "Caption normal";
                        break;
                    case DvdSubPictureLangExt.CaptionBig:
                        subpictureLanguageExtensionName = "Caption big";
                        break;
                    case DvdSubPictureLangExt.CaptionChildren:
                        subpictureLanguageExtensionName = "Caption children";
                        break;
                    case DvdSubPictureLangExt.CCNormal:
                        subpictureLanguageExtensionName = "CC normal";
                        break;
                    case DvdSubPictureLangExt.CCBig:
                        subpictureLanguageExtensionName = "CC big";
                        break;
                    case DvdSubPictureLangExt.CCChildren:
                        subpictureLanguageExtensionName = "CC children";
                        break;
                    case DvdSubPictureLangExt.Forced:
                        subpictureLanguageExtensionName = "Forced";
                        break;
                    case DvdSubPictureLangExt.DirectorCommentsNormal:
                        subpictureLanguageExtensionName = "Director comments normal";
                        break;
                    case DvdSubPictureLangExt.DirectorCommentsBig:
                        subpictureLanguageExtensionName = "Director comments big";
                        break;
                    case DvdSubPictureLangExt.DirectorCommentsChildren:
                        subpictureLanguageExtensionName = "Director comments children";
                        break;
                }

                DVD_Subpicture_DefaultLanguageExt = subpictureLanguageExtensionName;

                // Copied last. If it is still at its old value after a call, the method stopped at
                // an earlier step.
                DVD_ParentalLevel = _dvdInfo.ParentalLevel;
            }
            catch (Exception ex)
            {
                // An exception stops the copying at the failing line. Properties assigned before
                // it keep their new values and later ones keep their previous values, so a partly
                // failed read mixes old and new data. Only the message reaches the debug log.
                LogDebug(ex);
            }
        }

        /// <summary>
        /// Builds a DVD filter graph for Filename and fills _dvdInfo: volume layout, menu language,
        /// VMG attributes, register sets, user-operation flags, disc ID, decoder caps, audio and
        /// subpicture state, parental level and one DvdTitleInfo per title. It returns true once
        /// the graph builder is released, and false if anything outside the per-title loop throws.
        /// </summary>
        protected bool ReadDVDInfoMain()
        {
            try
            {
                // The holder's title list is cleared first because the holder is reused across
                // calls. Without this, a second read would append a second copy of every title and
                // shift the indices that the Fill methods use.
                _dvdInfo.GetTitles().Clear();

                // The COM object is created as a DvdGraphBuilder and cast through object to the
                // IDvdGraphBuilder interface. It is released by Marshal.ReleaseComObject after the
                // queries.
                var dvdGraphBuilder = (IDvdGraphBuilder)(object)new DvdGraphBuilder();

                // Filter_Supported_VMR9 builds and releases its own test graph, so this probe
                // costs one extra graph every time this method runs.
                if (Filter_Supported_VMR9())
                {
                    // VMR9Only is added only when the probe succeeded. Both branches ask for
                    // hardware decoders first and pass DoNotClear, and the render status output is
                    // discarded with out var _.
                    dvdGraphBuilder.RenderDvdVideoVolume(Filename, AMDvdGraphFlags.HWDecPrefer | AMDvdGraphFlags.DoNotClear | AMDvdGraphFlags.VMR9Only, out var _);
                }
                else
                {
                    dvdGraphBuilder.RenderDvdVideoVolume(Filename, AMDvdGraphFlags.HWDecPrefer | AMDvdGraphFlags.DoNotClear, out var _);
                }

                // The two out results start as null so the as-casts below can test for failure
                // without depending on earlier values.
                object infoObject = null;
                object controlObject = null;
                // The two GUIDs are passed to GetDvdInterface. The result for infoGuid is cast to
                // IDvdInfo2 and the result for controlGuid to IDvdControl2. If either cast fails, the
                // as-casts give null and the whole query block is skipped.
                Guid controlGuid = new Guid("33BC7430-EEC0-11D2-8201-00A0C9D74842");
                Guid infoGuid = new Guid("34151510-EEC0-11D2-8201-00A0C9D74842");
                dvdGraphBuilder.GetDvdInterface(infoGuid, out infoObject);
                IDvdInfo2 dvd_ = infoObject as IDvdInfo2;

                dvdGraphBuilder.GetDvdInterface(controlGuid, out controlObject);
                IDvdControl2 cntrl_ = controlObject as IDvdControl2;

                // Only dvd_ is called inside this block, but the block runs only when both casts
                // succeeded. When either interface is missing, the holder keeps the values from
                // before the call and the method still returns true.
                if (dvd_ != null && cntrl_ != null)
                {
                    // Fills volume count, volume number, side and title count in one call. The
                    // title count bounds the loop at the end of this block.
                    dvd_.GetDVDVolumeInfo(out _dvdInfo.NumOfVolumes, out _dvdInfo.Volume, out _dvdInfo.DiscSide, out _dvdInfo.NumOfTitles);

                    dvd_.GetDefaultMenuLanguage(out _dvdInfo.DefaultMenuLanguage);

                    dvd_.GetVMGAttributes(out _dvdInfo.VMGAttributes);

                    dvd_.GetAllSPRMs(out _dvdInfo.SPRMs);

                    dvd_.GetAllGPRMs(out _dvdInfo.GPRMs);

                    dvd_.GetCurrentUOPS(out _dvdInfo.CurrentUOPS);

                    // The disc ID is queried for the same Filename path used to render the graph.
                    dvd_.GetDiscID(Filename, out _dvdInfo.DiscID);

                    DvdDecoderCaps decoderCaps_ = _dvdInfo.GetDecoderCaps();
                    dvd_.GetDecoderCaps(ref decoderCaps_);

                    dvd_.GetCurrentAudio(out _dvdInfo.AudioStreamsCount, out _dvdInfo.CurrentAudioStream);

                    dvd_.GetDefaultAudioLanguage(out _dvdInfo.DefaultAudioLanguage, out _dvdInfo.DefaultAudioLanguageExt);

                    // GetCurrentSubpicture reports a disabled flag, and it is inverted before
                    // storing. For example, disabled true is stored as enabled false.
                    dvd_.GetCurrentSubpicture(out _dvdInfo.SubpictureStreamsCount, out _dvdInfo.CurrentSubpictureStream, out var subpictureDisabled);
                    _dvdInfo.SetSubpictureEnabled(!subpictureDisabled);

                    dvd_.GetDefaultSubpictureLanguage(out _dvdInfo.DefaultSubpictureLanguage, out _dvdInfo.DefaultSubpictureLanguageExt);

                    // The country code array from the holder is passed together with the out
                    // parameter for the parental level.
                    dvd_.GetPlayerParentalLevel(out _dvdInfo.ParentalLevel, _dvdInfo.GetCountryCode());

                    // DVD title numbers start at 1, so the loop runs from 1 through NumOfTitles
                    // inclusive. For example, with 4 titles it queries titles 1, 2, 3 and 4 and
                    // adds them at list indices 0 to 3.
                    for (int i = 1; i <= _dvdInfo.NumOfTitles; i++)
                    {
                        try
                        {
                            // DvdTitleAttributes is passed to GetTitleAttributes as a plain
                            // argument, not an out parameter, so an instance must exist before the
                            // call. MenuAttributes, in contrast, is written through out.
                            var titleInfo = new DvdTitleInfo();
                            titleInfo.TitleAttributes = new DvdTitleAttributes();

                            dvd_.GetTitleAttributes(i, out titleInfo.MenuAttributes, titleInfo.TitleAttributes);

                            dvd_.GetTitleParentalLevels(i, out titleInfo.ParentalLevel);

                            dvd_.GetNumberOfChapters(i, out titleInfo.NumberOfChapters);

                            // A title is added only after all three queries succeeded. When one
                            // throws, the empty catch skips it, so later titles move down one
                            // index. For example, if title 2 of 4 fails, indices 0, 1 and 2 hold
                            // titles 1, 3 and 4.
                            _dvdInfo.GetTitles().Add(titleInfo);
                        }
                        catch
                        {
                        }
                    }
                }

                // Only the graph builder is released here. The interface objects from
                // GetDvdInterface are not passed to ReleaseComObject in this method.
                Marshal.ReleaseComObject(dvdGraphBuilder);
                return true;
            }
            catch
            {
                // Any exception outside the per-title loop, including from RenderDvdVideoVolume,
                // makes the method return false without logging. The holder may then be partly
                // updated.
                return false;
            }
        }

        /// <summary>
        /// Fills the DVD_Title_MainAttributes_AudioAttributes_ properties and the multichannel
        /// entry for one audio stream of one title. titleIndex is a 0-based position in the
        /// holder's title list and streamIndex is a 0-based position in that title's audio
        /// attribute array. There is no bounds check; an index out of range throws, and the catch
        /// logs it.
        /// </summary>
        [Localizable(false)]
        public void DVD_Fill_Title_Audio_Info(int titleIndex, int streamIndex)
        {
            string text = string.Empty;

            try
            {
                // Every value below is read again through GetTitles()[titleIndex], so the list
                // entry and its arrays must stay unchanged for the whole call.
                switch (_dvdInfo.GetTitles()[titleIndex].TitleAttributes.AudioAttributes[streamIndex].AppMode)
                {
                    case DvdAudioAppMode.Undefined:
                        text = "None"; // None - not specified
                        break;
                    case DvdAudioAppMode.Karaoke:
                        text = "Karaoke"; // Karaoke mode 
                        break;
                    case DvdAudioAppMode.Surround:
                        text = "Surround"; // Surround sound mode 
                        break;
                    case DvdAudioAppMode.Other:
                        text = "Other"; // Other mode 
                        break;
                }

                // Properties are assigned one at a time. A later exception leaves the earlier ones
                // updated for this stream while the rest still describe the previous stream.
                DVD_Title_MainAttributes_AudioAttributes_AppMode = text;
                DVD_Title_MainAttributes_AudioAttributes_AppModeData = _dvdInfo.GetTitles()[titleIndex].TitleAttributes.AudioAttributes[streamIndex].AppModeData;

                switch (_dvdInfo.GetTitles()[titleIndex].TitleAttributes.AudioAttributes[streamIndex].AudioFormat)
                {
                    case DvdAudioFormat.AC3:
                        text = "AC3"; // Dolby Digital
                        break;
                    case DvdAudioFormat.MPEG1:
                        text = "MPEG1"; // MPEG-1
                        break;
                    case DvdAudioFormat.MPEG1_DRC:
                        text = "MPEG1 DRC"; // MPEG-1 with dynamic range control. 
                        break;
                    case DvdAudioFormat.MPEG2:
                        text = "MPEG2"; // MPEG-2
                        break;
                    case DvdAudioFormat.MPEG2_DRC:
                        text = "MPEG2 DRC"; // MPEG-2 with dynamic range control. 
                        break;
                    case DvdAudioFormat.LPCM:
                        text = "LPCM"; // Linear pulse code modulation. 
                        break;
                    case DvdAudioFormat.DTS:
                        text = "DTS"; // DTS audio. 
                        break;
                    case DvdAudioFormat.SDDS:
                        text = "SDDS"; // SDDS audio. 
                        break;
                    case DvdAudioFormat.Other:
                        text = "Other"; // Other format. 
                        break;
                }

                DVD_Title_MainAttributes_AudioAttributes_AudioFormat = text;

                DVD_Title_MainAttributes_AudioAttributes_Language = _dvdInfo.GetTitles()[titleIndex].TitleAttributes.AudioAttributes[streamIndex].Language;
                // The same language code is stored raw and as a LanguageFromIndex name. For
                // example, 1031 gives "German".
                DVD_Title_MainAttributes_AudioAttributes_LanguageS = LanguageFromIndex(_dvdInfo.GetTitles()[titleIndex].TitleAttributes.AudioAttributes[streamIndex].Language);

                switch (_dvdInfo.GetTitles()[titleIndex].TitleAttributes.AudioAttributes[streamIndex].LanguageExtension)
                {
                    case DvdAudioLangExt.NotSpecified:
                        text = "Not specified";
                        break;
                    case DvdAudioLangExt.Captions:
                        text = "Captions";
                        break;
                    case DvdAudioLangExt.VisuallyImpaired:
                        text = "Visually impaired";
                        break;
                    case DvdAudioLangExt.DirectorComments2:
                        text = "Director comments 2";
                        break;
                    case DvdAudioLangExt.DirectorComments1:
                        text = "Director comments 1";
                        break;
                }

                DVD_Title_MainAttributes_AudioAttributes_LanguageExtension = text;

                DVD_Title_MainAttributes_AudioAttributes_HasMultichannelInfo = _dvdInfo.GetTitles()[titleIndex].TitleAttributes.AudioAttributes[streamIndex].fHasMultichannelInfo;

                DVD_Title_MainAttributes_AudioAttributes_Frequency = _dvdInfo.GetTitles()[titleIndex].TitleAttributes.AudioAttributes[streamIndex].dwFrequency;

                DVD_Title_MainAttributes_AudioAttributes_Quantization = _dvdInfo.GetTitles()[titleIndex].TitleAttributes.AudioAttributes[streamIndex].bQuantization;

                DVD_Title_MainAttributes_AudioAttributes_NumberOfChannels = _dvdInfo.GetTitles()[titleIndex].TitleAttributes.AudioAttributes[streamIndex].bNumberOfChannels;

                // The multichannel entry is read at the same streamIndex from a separate array, so
                // that array must have at least streamIndex + 1 entries as well.
                DVD_Title_MainAttributes_MultichannelAudioAttributes = _dvdInfo.GetTitles()[titleIndex].TitleAttributes.MultichannelAudioAttributes[streamIndex];
            }
            catch (Exception ex)
            {
                // Only the exception message goes to the debug log, and the caller gets no signal
                // that the fill stopped early.
                LogDebug(ex);
            }
        }

        /// <summary>
        /// Fills the per-title properties for the title at 0-based titleIndex in the holder's list.
        /// It copies the title's menu attributes, then its main video attributes, stream counts,
        /// time code flags and parental level. It then fills stream 0 of audio and subpicture when
        /// the title has any. Call ReadDVDInfo first; before that the list is empty and this
        /// returns without changes.
        /// </summary>
        [Localizable(false)]
        public void DVD_Fill_Title_Info(int titleIndex)
        {
            string text = string.Empty;

            try
            {
                // Indices at or past the list length return without changing any property. For
                // example, with 3 titles listed, titleIndex 3 returns right away. A negative index
                // passes this test, throws on the lookup below and is logged.
                if (_dvdInfo.GetTitles().Count <= titleIndex)
                {
                    return;
                }

                DVD_Title_NumberOfChapters = _dvdInfo.GetTitles()[titleIndex].NumberOfChapters;

                // Chapter count and the menu attributes come from the DvdTitleInfo entry. The
                // region array reference is shared with that entry.
                DVD_Title_Menu_Attributes_CompatibleRegion = _dvdInfo.GetTitles()[titleIndex].MenuAttributes.fCompatibleRegion;

                DVD_Title_Menu_Attributes_AudioPresent = _dvdInfo.GetTitles()[titleIndex].MenuAttributes.fAudioPresent;

                DVD_Title_Menu_Attributes_SubpicturePresent = _dvdInfo.GetTitles()[titleIndex].MenuAttributes.fSubpicturePresent;

                DVD_Title_Menu_Attributes_VideoAttributes_PanscanPermitted = _dvdInfo.GetTitles()[titleIndex].MenuAttributes.VideoAttributes.panscanPermitted;

                DVD_Title_Menu_Attributes_VideoAttributes_LetterboxPermitted = _dvdInfo.GetTitles()[titleIndex].MenuAttributes.VideoAttributes.letterboxPermitted;

                DVD_Title_Menu_Attributes_VideoAttributes_AspectX = _dvdInfo.GetTitles()[titleIndex].MenuAttributes.VideoAttributes.aspectX;

                DVD_Title_Menu_Attributes_VideoAttributes_AspectY = _dvdInfo.GetTitles()[titleIndex].MenuAttributes.VideoAttributes.aspectY;

                DVD_Title_Menu_Attributes_VideoAttributes_FrameRate = _dvdInfo.GetTitles()[titleIndex].MenuAttributes.VideoAttributes.frameRate;

                DVD_Title_Menu_Attributes_VideoAttributes_FrameHeight = _dvdInfo.GetTitles()[titleIndex].MenuAttributes.VideoAttributes.frameHeight;

                // text is reset to string.Empty before each switch in this method, so an unlisted
                // enum value gives an empty property.
                text = string.Empty;
                switch (_dvdInfo.GetTitles()[titleIndex].MenuAttributes.VideoAttributes.compression)
                {
                    case DvdVideoCompression.Other:
                        text = "Other";
                        break;
                    case DvdVideoCompression.MPEG1:
                        text = "MPEG1";
                        break;
                    case DvdVideoCompression.MPEG2:
                        text = "MPEG2";
                        break;
                }

                DVD_Title_Menu_Attributes_VideoAttributes_Compression = text;

                DVD_Title_Menu_Attributes_VideoAttributes_Line21Field1InGOP = _dvdInfo.GetTitles()[titleIndex].MenuAttributes.VideoAttributes.line21Field1InGOP;

                DVD_Title_Menu_Attributes_VideoAttributes_Line21Field2InGOP = _dvdInfo.GetTitles()[titleIndex].MenuAttributes.VideoAttributes.line21Field2InGOP;

                DVD_Title_Menu_Attributes_VideoAttributes_SourceResolutionX = _dvdInfo.GetTitles()[titleIndex].MenuAttributes.VideoAttributes.sourceResolutionX;

                DVD_Title_Menu_Attributes_VideoAttributes_SourceResolutionY = _dvdInfo.GetTitles()[titleIndex].MenuAttributes.VideoAttributes.sourceResolutionY;

                DVD_Title_Menu_Attributes_VideoAttributes_IsSourceLetterboxed = _dvdInfo.GetTitles()[titleIndex].MenuAttributes.VideoAttributes.isSourceLetterboxed;

                DVD_Title_Menu_Attributes_VideoAttributes_IsFilmMode = _dvdInfo.GetTitles()[titleIndex].MenuAttributes.VideoAttributes.isFilmMode;

                text = string.Empty;
                switch (_dvdInfo.GetTitles()[titleIndex].MenuAttributes.AudioAttributes.AppMode)
                {
                    case DvdAudioAppMode.Undefined:
                        text = "None";
                        break;
                    case DvdAudioAppMode.Karaoke:
                        text = "Karaoke";
                        break;
                    case DvdAudioAppMode.Surround:
                        text = "Surround";
                        break;
                    case DvdAudioAppMode.Other:
                        text = "Other";
                        break;
                }

                DVD_Title_Menu_Attributes_AudioAttributes_AppMode = text;

                DVD_Title_Menu_Attributes_AudioAttributes_AppModeData = _dvdInfo.GetTitles()[titleIndex].MenuAttributes.AudioAttributes.AppModeData;

                text = string.Empty;
                switch (_dvdInfo.GetTitles()[titleIndex].MenuAttributes.AudioAttributes.AudioFormat)
                {
                    case DvdAudioFormat.AC3:
                        text = "AC3"; // Dolby Digital
                        break;
                    case DvdAudioFormat.MPEG1:
                        text = "MPEG1"; // MPEG-1
                        break;
                    case DvdAudioFormat.MPEG1_DRC:
                        text = "MPEG1 DRC"; // MPEG-1 with dynamic range control.
                        break;
                    case DvdAudioFormat.MPEG2:
                        text = "MPEG2"; // MPEG-2
                        break;
                    case DvdAudioFormat.MPEG2_DRC:
                        text = "MPEG2 DRC"; // MPEG-2 with dynamic range control.
                        break;
                    case DvdAudioFormat.LPCM:
                        text = "LPCM"; // Linear pulse code modulation. 
                        break;
                    case DvdAudioFormat.DTS:
                        text = "DTS"; // DTS audio. 
                        break;
                    case DvdAudioFormat.SDDS:
                        text = "SDDS"; // SDDS audio.
                        break;
                    case DvdAudioFormat.Other:
                        text = "Other"; // Other format. 
                        break;
                }

                DVD_Title_Menu_Attributes_AudioAttributes_AudioFormat = text;

                DVD_Title_Menu_Attributes_AudioAttributes_Language = _dvdInfo.GetTitles()[titleIndex].MenuAttributes.AudioAttributes.Language;

                DVD_Title_Menu_Attributes_AudioAttributes_LanguageS = LanguageFromIndex(_dvdInfo.GetTitles()[titleIndex].MenuAttributes.AudioAttributes.Language);

                text = string.Empty;
                switch (_dvdInfo.GetTitles()[titleIndex].MenuAttributes.AudioAttributes.LanguageExtension)
                {
                    case DvdAudioLangExt.NotSpecified:
                        text = "Not specified";
                        break;
                    case DvdAudioLangExt.Captions:
                        text = "Captions";
                        break;
                    case DvdAudioLangExt.VisuallyImpaired:
                        text = "Visually impaired";
                        break;
                    case DvdAudioLangExt.DirectorComments1:
                        text = "Director comments 1";
                        break;
                    case DvdAudioLangExt.DirectorComments2:
                        text = "Director comments 2";
                        break;
                    default:
                        text = string.Empty;
                        break;
                }

                DVD_Title_Menu_Attributes_AudioAttributes_LanguageExtension = text;

                DVD_Title_Menu_Attributes_AudioAttributes_HasMultichannelInfo = _dvdInfo.GetTitles()[titleIndex].MenuAttributes.AudioAttributes.fHasMultichannelInfo;

                DVD_Title_Menu_Attributes_AudioAttributes_Frequency = _dvdInfo.GetTitles()[titleIndex].MenuAttributes.AudioAttributes.dwFrequency;

                DVD_Title_Menu_Attributes_AudioAttributes_Quantization = _dvdInfo.GetTitles()[titleIndex].MenuAttributes.AudioAttributes.bQuantization;

                DVD_Title_Menu_Attributes_AudioAttributes_NumberOfChannels = _dvdInfo.GetTitles()[titleIndex].MenuAttributes.AudioAttributes.bNumberOfChannels;

                // From here on the values come from TitleAttributes, the object filled in place by
                // GetTitleAttributes, rather than from MenuAttributes.
                DVD_Title_MainAttributes_VideoAttributes_PanscanPermitted = _dvdInfo.GetTitles()[titleIndex].TitleAttributes.VideoAttributes.panscanPermitted;

                DVD_Title_MainAttributes_VideoAttributes_LetterboxPermitted = _dvdInfo.GetTitles()[titleIndex].TitleAttributes.VideoAttributes.letterboxPermitted;

                DVD_Title_MainAttributes_VideoAttributes_AspectX = _dvdInfo.GetTitles()[titleIndex].TitleAttributes.VideoAttributes.aspectX;

                DVD_Title_MainAttributes_VideoAttributes_AspectY = _dvdInfo.GetTitles()[titleIndex].TitleAttributes.VideoAttributes.aspectY;

                DVD_Title_MainAttributes_VideoAttributes_FrameRate = _dvdInfo.GetTitles()[titleIndex].TitleAttributes.VideoAttributes.frameRate;

                DVD_Title_MainAttributes_VideoAttributes_FrameHeight = _dvdInfo.GetTitles()[titleIndex].TitleAttributes.VideoAttributes.frameHeight;

                text = string.Empty;
                switch (_dvdInfo.GetTitles()[titleIndex].TitleAttributes.VideoAttributes.compression)
                {
                    case DvdVideoCompression.Other:
                        text = "Other"; // Other
                        break;
                    case DvdVideoCompression.MPEG1:
                        text = "MPEG1"; // MPEG-1
                        break;
                    case DvdVideoCompression.MPEG2:
                        text = "MPEG2"; // MPEG-2
                        break;
                }

                DVD_Title_MainAttributes_VideoAttributes_Compression = text;

                DVD_Title_MainAttributes_VideoAttributes_Line21Field1InGOP = _dvdInfo.GetTitles()[titleIndex].TitleAttributes.VideoAttributes.line21Field1InGOP;

                DVD_Title_MainAttributes_VideoAttributes_Line21Field2InGOP = _dvdInfo.GetTitles()[titleIndex].TitleAttributes.VideoAttributes.line21Field2InGOP;

                DVD_Title_MainAttributes_VideoAttributes_SourceResolutionX = _dvdInfo.GetTitles()[titleIndex].TitleAttributes.VideoAttributes.sourceResolutionX;

                DVD_Title_MainAttributes_VideoAttributes_SourceResolutionY = _dvdInfo.GetTitles()[titleIndex].TitleAttributes.VideoAttributes.sourceResolutionY;

                DVD_Title_MainAttributes_VideoAttributes_IsSourceLetterboxed = _dvdInfo.GetTitles()[titleIndex].TitleAttributes.VideoAttributes.isSourceLetterboxed;

                DVD_Title_MainAttributes_VideoAttributes_IsFilmMode = _dvdInfo.GetTitles()[titleIndex].TitleAttributes.VideoAttributes.isFilmMode;

                // These counts are stored before the stream checks below, which read them back
                // through the properties.
                DVD_Title_MainAttributes_NumberOfAudioStreams = _dvdInfo.GetTitles()[titleIndex].TitleAttributes.ulNumberOfAudioStreams;

                DVD_Title_MainAttributes_NumberOfSubpictureStreams = _dvdInfo.GetTitles()[titleIndex].TitleAttributes.ulNumberOfSubpictureStreams;

                // GetTimeCodeFlags is a method of the title entry and its result is stored
                // unchanged.
                DVD_Title_TimeCodeFlags = _dvdInfo.GetTitles()[titleIndex].GetTimeCodeFlags();

                DVD_Title_ParentalLevel = _dvdInfo.GetTitles()[titleIndex].ParentalLevel;

                // Only stream 0 is filled automatically. Other streams need direct calls to
                // DVD_Fill_Title_Audio_Info or DVD_Fill_Title_Subpicture_Info with the same
                // titleIndex.
                if (DVD_Title_MainAttributes_NumberOfAudioStreams > 0)
                {
                    DVD_Fill_Title_Audio_Info(titleIndex, 0);
                }

                if (DVD_Title_MainAttributes_NumberOfSubpictureStreams > 0)
                {
                    DVD_Fill_Title_Subpicture_Info(titleIndex, 0);
                }
            }
            catch (Exception ex)
            {
                // An exception part-way through leaves some title properties updated and others
                // showing the previous title.
                LogDebug(ex);
            }
        }

        /// <summary>
        /// Fills the DVD_Title_MainAttributes_SubpictureAttributes_ properties for one subpicture
        /// stream of one title, using 0-based titleIndex and streamIndex. Out-of-range indices
        /// throw inside the try and are logged, leaving the earlier properties of this method set.
        /// </summary>
        public void DVD_Fill_Title_Subpicture_Info(int titleIndex, int streamIndex)
        {
            try
            {
                var text = string.Empty;
                // Type labels map NotSpecified, Language and Other. The first label uses an
                // underscore, so string comparisons against "Not specified" will not match it.
                switch (_dvdInfo.GetTitles()[titleIndex].TitleAttributes.SubpictureAttributes[streamIndex].Type)
                {
                    case DvdSubPictureType.NotSpecified:
                        text = "Not_specified";
                        break;
                    case DvdSubPictureType.Language:
                        text = "Language";
                        break;
                    case DvdSubPictureType.Other:
                        text = "Other";
                        break;
                }

                DVD_Title_MainAttributes_SubpictureAttributes_Type = text;

                text = string.Empty;
                // RLE is shown as "Run length"; the other two coding modes use the member name.
                switch (_dvdInfo.GetTitles()[titleIndex].TitleAttributes.SubpictureAttributes[streamIndex].CodingMode)
                {
                    case DvdSubPictureCoding.RLE:
                        text = "Run length"; // Run length encoding 
                        break;
                    case DvdSubPictureCoding.Extended:
                        text = "Extended"; // Extended encoding 
                        break;
                    case DvdSubPictureCoding.Other:
                        text = "Other"; // Other format 
                        break;
                }

                DVD_Title_MainAttributes_SubpictureAttributes_CodingMode = text;

                text = string.Empty;
                // The same eleven labels as the disc-level subpicture extension in ReadDVDInfo. An
                // unlisted value stays empty because text was reset just before this switch.
                switch (_dvdInfo.GetTitles()[titleIndex].TitleAttributes.SubpictureAttributes[streamIndex].LanguageExtension)
                {
                    case DvdSubPictureLangExt.NotSpecified:
                        text = "Not specified";
                        break;
                    case DvdSubPictureLangExt.CaptionNormal:
                        text = "Caption normal";
                        break;
                    case DvdSubPictureLangExt.CaptionBig:
                        text = "Caption big";
                        break;
                    case DvdSubPictureLangExt.CaptionChildren:
                        text = "Caption children";
                        break;
                    case DvdSubPictureLangExt.CCNormal:
                        text = "CC normal";
                        break;
                    case DvdSubPictureLangExt.CCBig:
                        text = "CC big";
                        break;
                    case DvdSubPictureLangExt.CCChildren:
                        text = "CC children";
                        break;
                    case DvdSubPictureLangExt.Forced:
                        text = "Forced";
                        break;
                    case DvdSubPictureLangExt.DirectorCommentsNormal:
                        text = "Director comments normal";
                        break;
                    case DvdSubPictureLangExt.DirectorCommentsBig:
                        text = "Director comments big";
                        break;
                    case DvdSubPictureLangExt.DirectorCommentsChildren:
                        text = "Director comments children";
                        break;
                }

                DVD_Title_MainAttributes_SubpictureAttributes_LanguageExtension = text;

                DVD_Title_MainAttributes_SubpictureAttributes_Language = _dvdInfo.GetTitles()[titleIndex].TitleAttributes.SubpictureAttributes[streamIndex].Language;
                // The raw code is stored first and then its LanguageFromIndex name. Both are taken
                // from the same array element.
                DVD_Title_MainAttributes_SubpictureAttributes_LanguageS = LanguageFromIndex(_dvdInfo.GetTitles()[titleIndex].TitleAttributes.SubpictureAttributes[streamIndex].Language);
            }
            catch (Exception ex)
            {
                LogDebug(ex);
            }
        }

        /// <summary>
        /// Forwards to the holder's GetMenuLanguages and hands back whatever list that returns,
        /// without copying or filtering it.
        /// </summary>
        public List<string> DVD_Menu_Languages()
        {
            return _dvdInfo.GetMenuLanguages();
        }

        /// <summary>
        /// Maps an integer language code to a display name through a fixed switch. Several codes
        /// share one name; for example 1033, 2057 and 3081 all give "English", and 1036, 3084 and
        /// 58380 all give "French". Codes not listed, such as 0 or 1120, give "[Unknown language]".
        /// The method is static and has no state, so it can be called without a reader instance.
        /// </summary>
        [Localizable(false)]
        public static string LanguageFromIndex(int index)
        {
            string result = string.Empty;

            switch (index)
            {
                // 128 is the only listed code below 1024, and its name carries a script suffix in
                // parentheses like several other entries.
                case 128:
                    result = "Mongolian(Mongolian)";
                    break;

                // 1024 and 1025 both give "Arabic", so the name alone cannot distinguish the two
                // codes.
                case 1024:
                    result = "Arabic";
                    break;

                case 1025:
                    result = "Arabic";
                    break;

                case 1026:
                    result = "Bulgarian";
                    break;

                case 1027:
                    result = "Catalan";
                    break;

                case 1028:
                    result = "Chinese(Traditional)";
                    break;

                case 1029:
                    result = "Czech";
                    break;

                case 1030:
                    result = "Danish";
                    break;

                case 1031:
                    result = "German";
                    break;

                case 1032:
                    result = "Greek";
                    break;

                case 1033:
                    result = "English";
                    break;

                case 1034:
                    result = "Spanish";
                    break;

                case 1035:
                    result = "Finnish";
                    break;

                case 1036:
                    result = "French";
                    break;

                case 1037:
                    result = "Hebrew";
                    break;

                case 1038:
                    result = "Hungarian";
                    break;

                case 1039:
                    result = "Icelandic";
                    break;

                case 1040:
                    result = "Italian";
                    break;

                case 1041:
                    result = "Japanese";
                    break;

                case 1042:
                    result = "Korean";
                    break;

                case 1043:
                    result = "Dutch";
                    break;

                case 1044:
                    result = "Norwegian";
                    break;

                case 1045:
                    result = "Polish";
                    break;

                case 1046:
                    result = "Portuguese";
                    break;

                case 1047:
                    result = "Rhaeto";
                    break;

                case 1048:
                    result = "Romanian";
                    break;

                case 1049:
                    result = "Russian";
                    break;

                case 1050:
                    result = "Croatian";
                    break;

                case 1051:
                    result = "Slovak";
                    break;

                case 1052:
                    result = "Albanian";
                    break;

                case 1053:
                    result = "Swedish";
                    break;

                case 1054:
                    result = "Thai";
                    break;

                case 1055:
                    result = "Turkish";
                    break;

                case 1056:
                    result = "Urdu";
                    break;

                case 1057:
                    result = "Indonesian";
                    break;

                case 1058:
                    result = "Ukrainian";
                    break;

                case 1059:
                    result = "Belarusian";
                    break;

                case 1060:
                    result = "Slovenian";
                    break;

                case 1061:
                    result = "Estonian";
                    break;

                case 1062:
                    result = "Latvian";
                    break;

                case 1063:
                    result = "Lithuanian";
                    break;

                case 1064:
                    result = "Tajik";
                    break;

                case 1065:
                    result = "Farsi";
                    break;

                case 1066:
                    result = "Vietnamese";
                    break;

                case 1067:
                    result = "Armenian";
                    break;

                case 1068:
                    result = "Azeri(Latin)";
                    break;

                case 1069:
                    result = "Basque";
                    break;

                case 1070:
                    result = "Sorbian";
                    break;

                case 1071:
                    result = "Macedonian";
                    break;

                case 1072:
                    result = "Sutu";
                    break;

                case 1073:
                    result = "Tsonga";
                    break;

                case 1074:
                    result = "Tswana";
                    break;

                case 1075:
                    result = "Venda";
                    break;

                case 1076:
                    result = "Xhosa";
                    break;

                case 1077:
                    result = "Zulu";
                    break;

                case 1078:
                    result = "Afrikaans";
                    break;

                case 1079:
                    result = "Georgian";
                    break;

                case 1080:
                    result = "Faeroese";
                    break;

                case 1081:
                    result = "Hindi";
                    break;

                case 1082:
                    result = "Maltese";
                    break;

                case 1083:
                    result = "Sami";
                    break;

                case 1084:
                    result = "Gaelic";
                    break;

                case 1085:
                    result = "Yiddish";
                    break;

                case 1086:
                    result = "Malay";
                    break;

                case 1087:
                    result = "Kazakh";
                    break;

                case 1088:
                    result = "Kyrgyz(Cyrillic)";
                    break;

                case 1089:
                    result = "Swahili";
                    break;

                case 1090:
                    result = "Turkmen";
                    break;

                case 1091:
                    result = "Uzbek(Latin)";
                    break;

                case 1092:
                    result = "Tatar";
                    break;

                case 1093:
                    result = "Bengali";
                    break;

                case 1094:
                    result = "Punjabi(Gurmukhi)";
                    break;

                case 1095:
                    result = "Gujarati";
                    break;

                case 1096:
                    result = "Oriya";
                    break;

                case 1097:
                    result = "Tamil";
                    break;

                case 1098:
                    result = "Telugu";
                    break;

                case 1099:
                    result = "Kannada";
                    break;

                case 1100:
                    result = "Malayalam";
                    break;

                case 1101:
                    result = "Assamese";
                    break;

                case 1102:
                    result = "Marathi";
                    break;

                case 1103:
                    result = "Sanskrit";
                    break;

                case 1104:
                    result = "Mongolian(Cyrillic)";
                    break;

                case 1105:
                    result = "Tibetan";
                    break;

                case 1106:
                    result = "Welsh";
                    break;

                case 1107:
                    result = "Khmer";
                    break;

                case 1108:
                    result = "Lao";
                    break;

                case 1109:
                    result = "Burmese";
                    break;

                case 1110:
                    result = "Galician";
                    break;

                case 1111:
                    result = "Konkani";
                    break;

                case 1112:
                    result = "Manipuri";
                    break;

                case 1113:
                    result = "Sindhi";
                    break;

                case 1114:
                    result = "Syriac";
                    break;

                case 1115:
                    result = "Sinhalese";
                    break;

                case 1116:
                    result = "Cherokee";
                    break;

                case 1117:
                    result = "Inuktitut";
                    break;

                case 1118:
                    result = "Amharic(Ethiopic)";
                    break;

                case 1119:
                    result = "Tamazight(Berber / Arabic)";
                    break;

                // The run jumps from 1119 to 1121. Code 1120, like any other missing value, falls
                // through to the default label.
                case 1121:
                    result = "Nepali";
                    break;

                case 1122:
                    result = "Frisian";
                    break;

                case 1123:
                    result = "Pashto";
                    break;

                case 1124:
                    result = "Filipino";
                    break;

                case 1125:
                    result = "Divehi";
                    break;

                case 1126:
                    result = "Edo";
                    break;

                case 1127:
                    result = "Fulfulde";
                    break;

                case 1128:
                    result = "Hausa";
                    break;

                case 1129:
                    result = "Ibibio";
                    break;

                case 1130:
                    result = "Yoruba";
                    break;

                case 1136:
                    result = "Igbo";
                    break;

                case 1137:
                    result = "Kanuri";
                    break;

                case 1138:
                    result = "Oromo";
                    break;

                case 1139:
                    result = "Tigrigna";
                    break;

                case 1140:
                    result = "Guarani";
                    break;

                case 1141:
                    result = "Hawaiian";
                    break;

                case 1142:
                    result = "Latin";
                    break;

                case 1143:
                    result = "Somali";
                    break;

                case 1144:
                    result = "Yi";
                    break;

                case 1145:
                    result = "Papiamentu";
                    break;

                // Codes from 2049 upward repeat names from the 1025 to 1145 range, sometimes with
                // a different parenthesized variant. For example, 2052 gives "Chinese(Simplified)"
                // while 1028 gives "Chinese(Traditional)".
                case 2049:
                    result = "Arabic";
                    break;

                case 2052:
                    result = "Chinese(Simplified)";
                    break;

                case 2055:
                    result = "German";
                    break;

                case 2057:
                    result = "English";
                    break;

                case 2058:
                    result = "Spanish";
                    break;

                case 2060:
                    result = "French";
                    break;

                case 2064:
                    result = "Italian";
                    break;

                case 2066:
                    result = "Korean(Johab)";
                    break;

                case 2067:
                    result = "Dutch";
                    break;

                case 2068:
                    result = "Norwegian";
                    break;

                case 2070:
                    result = "Portuguese";
                    break;

                case 2072:
                    result = "Romanian";
                    break;

                case 2073:
                    result = "Russian";
                    break;

                case 2074:
                    result = "Serbian(Latin)";
                    break;

                case 2077:
                    result = "Swedish";
                    break;

                case 2080:
                    result = "Urdu";
                    break;

                case 2087:
                    result = "Classic Lithuanian";
                    break;

                case 2092:
                    result = "Azeri(Cyrillic)";
                    break;

                case 2108:
                    result = "Gaelic";
                    break;

                case 2110:
                    result = "Malay";
                    break;

                case 2115:
                    result = "Uzbek(Cyrillic)";
                    break;

                case 2117:
                    result = "Bengali";
                    break;

                case 2118:
                    result = "Punjabi(Arabic)";
                    break;

                case 2129:
                    result = "Dzongkha";
                    break;

                case 2137:
                    result = "Sindhi";
                    break;

                case 2143:
                    result = "Tamazight(Latin)";
                    break;

                case 2145:
                    result = "Nepali";
                    break;

                case 2163:
                    result = "Tigrigna";
                    break;

                // The 3073 group again reuses names such as "Arabic", "German" and "English". Only
                // 3098 adds a new variant, "Serbian(Cyrillic)".
                case 3073:
                    result = "Arabic";
                    break;

                case 3076:
                    result = "Chinese(Traditional)";
                    break;

                case 3079:
                    result = "German";
                    break;

                case 3081:
                    result = "English";
                    break;

                case 3082:
                    result = "Spanish";
                    break;

                case 3084:
                    result = "French";
                    break;

                case 3098:
                    result = "Serbian(Cyrillic)";
                    break;

                case 4097:
                    result = "Arabic";
                    break;

                case 4100:
                    result = "Chinese(Simplified)";
                    break;

                case 4103:
                    result = "German";
                    break;

                case 4105:
                    result = "English";
                    break;

                case 4106:
                    result = "Spanish";
                    break;

                case 4108:
                    result = "French";
                    break;

                case 4122:
                    result = "Croatian";
                    break;

                case 5121:
                    result = "Arabic";
                    break;

                case 5124:
                    result = "Chinese(Simplified)";
                    break;

                case 5127:
                    result = "German";
                    break;

                case 5129:
                    result = "English";
                    break;

                case 5130:
                    result = "Spanish";
                    break;

                case 5132:
                    result = "French";
                    break;

                case 6145:
                    result = "Arabic";
                    break;

                case 6153:
                    result = "English";
                    break;

                case 6154:
                    result = "Spanish";
                    break;

                case 6156:
                    result = "French";
                    break;

                case 7169:
                    result = "Arabic";
                    break;

                case 7177:
                    result = "English";
                    break;

                case 7178:
                    result = "Spanish";
                    break;

                case 7180:
                    result = "French";
                    break;

                case 8193:
                    result = "Arabic";
                    break;

                case 8200:
                    result = "Greek";
                    break;

                case 8201:
                    result = "English";
                    break;

                case 8202:
                    result = "Spanish";
                    break;

                case 8204:
                    result = "French";
                    break;

                case 9217:
                    result = "Arabic";
                    break;

                case 9225:
                    result = "English";
                    break;

                case 9226:
                    result = "Spanish";
                    break;

                case 9228:
                    result = "French";
                    break;

                case 10249:
                    result = "English";
                    break;

                case 10250:
                    result = "Spanish";
                    break;

                case 10252:
                    result = "French";
                    break;

                case 11265:
                    result = "Arabic";
                    break;

                case 11273:
                    result = "English";
                    break;

                case 11274:
                    result = "Spanish";
                    break;

                case 11276:
                    result = "French";
                    break;

                case 12289:
                    result = "Arabic";
                    break;

                case 12297:
                    result = "English";
                    break;

                case 12298:
                    result = "Spanish";
                    break;

                case 12300:
                    result = "French";
                    break;

                case 13313:
                    result = "Arabic";
                    break;

                case 13321:
                    result = "English";
                    break;

                case 13322:
                    result = "Spanish";
                    break;

                case 13324:
                    result = "French";
                    break;

                case 14337:
                    result = "Arabic";
                    break;

                case 14345:
                    result = "English";
                    break;

                case 14346:
                    result = "Spanish";
                    break;

                case 14348:
                    result = "French";
                    break;

                case 15361:
                    result = "Arabic";
                    break;

                case 15369:
                    result = "English";
                    break;

                case 15370:
                    result = "Spanish";
                    break;

                case 15372:
                    result = "French";
                    break;

                case 16385:
                    result = "Arabic";
                    break;

                case 16393:
                    result = "English";
                    break;

                case 16394:
                    result = "Spanish";
                    break;

                case 17417:
                    result = "English";
                    break;

                case 17418:
                    result = "Spanish";
                    break;

                case 18441:
                    result = "English";
                    break;

                case 18442:
                    result = "Spanish";
                    break;

                case 19466:
                    result = "Spanish";
                    break;

                case 20490:
                    result = "Spanish";
                    break;

                case 21514:
                    result = "Spanish";
                    break;

                // 58378 and 58380 are the two largest listed codes and map to "Spanish" and
                // "French".
                case 58378:
                    result = "Spanish";
                    break;

                case 58380:
                    result = "French";
                    break;

                // Any code not listed gets this bracketed placeholder rather than an empty string.
                // Callers can therefore tell an unmapped code apart from an unset LanguageS
                // property, which stays string.Empty.
                default:
                    result = "[Unknown language]";
                    break;
            }
            return result;
        }

        /// <summary>
        /// Reports whether a filter with the class id used below, added under the name "VMR9", can
        /// be created and added to a new filter graph. The graph and the filter are released before
        /// returning. Any exception, such as a failure to create the COM object, yields false, so
        /// ReadDVDInfoMain then renders without VMR9Only.
        /// </summary>
        public static bool Filter_Supported_VMR9()
        {
            try
            {
                // The class id is passed to DSFilterInitInfo together with the display name
                // "VMR9".
                Guid guid = new Guid("51b4abf3-748f-4e3b-a276-c828330e926a");
                bool result = false;
                var m_pgf = (IFilterGraph2)(object)new FilterGraph();
                // AddFilterFromClsid receives the graph cast to IGraphBuilder and a null third
                // argument. A null result is treated as not supported.
                IBaseFilter filter = FilterGraphTools.AddFilterFromClsid((IGraphBuilder)(object)m_pgf, new DSFilterInitInfo(guid, "VMR9"), null);
                if (filter != null)
                {
                    result = true;
                    Marshal.ReleaseComObject(filter);
                }

                // The graph is released on both outcomes. An exception before this line skips the
                // release and goes straight to the catch.
                Marshal.ReleaseComObject(m_pgf);
                return result;
            }
            catch
            {
                // Every failure of the probe maps to false with no logging, even though this is an
                // instance-free static method with no access to Logger.
                return false;
            }
        }
    
        /// <summary>
        /// Writes an exception the reader steps over to the debug log.
        /// </summary>
        private void LogDebug(Exception ex)
        {
            // Only the message text is written, at Debug level; the exception type and stack trace
            // are not included. The null-conditional call makes this do nothing when no logger was
            // attached or null was passed to Attach.
            Logger?.Debug(ex.Message);
        }

        /// <summary>
        /// Sets the logger the reader writes to.
        /// </summary>
        public void Attach(Serilog.ILogger logger)
        {
            // The constructor calls this first, and it can be called again later to redirect
            // output. Passing null silences LogDebug rather than causing an error there.
            Logger = logger;
        }
}
}
