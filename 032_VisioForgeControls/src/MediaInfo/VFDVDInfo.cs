namespace VisioForge.Controls.MediaInfo
{
    using System.Collections.Generic;
    using DirectShowLib.Dvd;

    /// <summary>
    /// VF DVD informational class.
    /// </summary>
    public class VFDVDInfo
    {
        /// <summary>
        /// Indicates current audio stream.
        /// </summary>
        public int Audio_CurrentStream;

        /// <summary>
        /// Indicates the default audio language for the disc.
        /// </summary>
        public int Audio_DefaultAudioLanguage;

        /// <summary>
        /// Indicates the default audio language for the disc.
        /// </summary>
        public DvdAudioLangExt Audio_DefaultAudioLanguageExt;

        /// <summary>
        /// Indicates number of audio streams.
        /// </summary>
        public int Audio_StreamsCount;

        /// <summary>
        /// Current UOPs.
        /// </summary>
        public ValidUOPFlag Disc_CurrentUOPS;

        /// <summary>
        /// The current side of the disc.
        /// </summary>
        public DvdDiscSide Disc_DVD_Side;

        /// <summary>
        /// The 16 General Parameter Registers.
        /// </summary>
        public GPRMArray Disc_GPRMs;

        /// <summary>
        /// Current disc ID.
        /// </summary>
        public long Disc_ID;

        /// <summary>
        /// Number of titles on the disc.
        /// </summary>
        public int Disc_NumOfTitles;

        /// <summary>
        /// Number of volumes on the disc.
        /// </summary>
        public int Disc_NumOfVolumes;

        /// <summary>
        /// The 24 System Parameter Registers.
        /// </summary>
        public SPRMArray Disc_SPRMs;

        /// <summary>
        /// Current volume on the disc.
        /// </summary>
        public int Disc_Volume;

        /// <summary>
        /// Default language index.
        /// </summary>
        public int Menu_DefaultLanguage;

        /// <summary>
        /// Describes the attributes of a menu supplied by the main title of a video manager.
        /// </summary>
        public DvdMenuAttributes Menu_VMG_Attributes;

        /// <summary>
        /// Parental level.
        /// </summary>
        public int ParentalLevel;

        /// <summary>
        /// Indicates the current subpicture stream.
        /// </summary>
        public int Subpicture_CurrentStream;

        /// <summary>
        /// Indicates the default subpicture language for the disc.
        /// </summary>
        public int Subpicture_DefaultLanguage;

        /// <summary>
        /// Indicates the default subpicture language for the disc.
        /// </summary>
        public DvdSubPictureLangExt Subpicture_DefaultLanguageExt;

        /// <summary>
        /// Indicates number of subpicture streams.
        /// </summary>
        public int Subpicture_StreamsCount;

        /// <summary>
        /// The text forms of the default languages are kept apart from the numeric fields
        /// Audio_DefaultAudioLanguage, Menu_DefaultLanguage and Subpicture_DefaultLanguage. Whoever
        /// fills the object must set both forms, and they stay null until then.
        /// </summary>
        private string _defaultAudioLanguageText;
        /// <summary>
        /// DecoderCaps keeps a DvdDecoderCaps value from DirectShowLib. Until it is assigned, every
        /// member holds its default value.
        /// </summary>
        private DvdDecoderCaps _nativeDecoderCaps;

        /// <summary>
        /// Disc_CountryCode returns the stored array itself, so writing into its bytes alters this
        /// instance as well.
        /// </summary>
        private byte[] _discCountryCode;

        private string _menuDefaultLanguageText;
        /// <summary>
        /// The getter hands out this same list, so callers that add to Menu_Languages change this
        /// object's contents directly.
        /// </summary>
        private List<string> _menuLanguages;
        private string _subpictureDefaultLanguageText;
        /// <summary>
        /// Subpicture_Enabled starts as false and is set independently of Subpicture_StreamsCount
        /// and Subpicture_CurrentStream.
        /// </summary>
        private bool _subpictureEnabled;

        private List<VFDVDTitleInfo> _titles;

        /// <summary>
        /// Initializes a new instance of the <see cref="VFDVDInfo"/> class.
        /// </summary>
        public VFDVDInfo()
        {
            // The constructor creates empty lists so a reader can enumerate Menu_Languages and
            // Titles without a null check before anything fills them in. The setters can still put
            // null back, so this holds only until one of them is called.
            Menu_Languages = new List<string>(); // list of languages
            // An empty Titles list means no titles have been added, which need not agree with
            // Disc_NumOfTitles. Nothing here keeps the two in step.
            Titles = new List<VFDVDTitleInfo>(); // list of titles
            // Starts as a two-byte array of zeros, so Disc_CountryCode is non-null and sized for a
            // two-letter code until something replaces it. The setter takes any array, including
            // null or another length, and stores it without checking or copying.
            Disc_CountryCode = new byte[2]; // country code variable
        }

        /// <summary>
        /// Gets or sets the current default audio language string for the disc.
        /// </summary>
        public string Audio_DefaultAudioLanguageS
        {
            get
            {
                return _defaultAudioLanguageText;
            }

            set
            {
                _defaultAudioLanguageText = value;
            }
        }

        /// <summary>
        /// Gets or sets the native decoder caps.
        /// </summary>
        public DvdDecoderCaps DecoderCaps
        {
            get
            {
                return _nativeDecoderCaps;
            }

            set
            {
                _nativeDecoderCaps = value;
            }
        }

        /// <summary>
        /// Gets or sets the two letter country code of the player.
        /// </summary>
        public byte[] Disc_CountryCode
        {
            get
            {
                return _discCountryCode;
            }

            set
            {
                _discCountryCode = value;
            }
        }

        /// <summary>
        /// Gets or sets the default menu language text.
        /// </summary>
        public string Menu_DefaultLanguageS
        {
            get
            {
                return _menuDefaultLanguageText;
            }

            set
            {
                _menuDefaultLanguageText = value;
            }
        }

        /// <summary>
        /// Gets or sets menu languages info.
        /// </summary>
        public List<string> Menu_Languages
        {
            get
            {
                return _menuLanguages;
            }

            set
            {
                _menuLanguages = value;
            }
        }

        /// <summary>
        /// Gets or sets the default subpicture language for the disc text presentation.
        /// </summary>
        public string Subpicture_DefaultLanguageS
        {
            get
            {
                return _subpictureDefaultLanguageText;
            }

            set
            {
                _subpictureDefaultLanguageText = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether subpicture is enabled.
        /// </summary>
        public bool Subpicture_Enabled
        {
            get
            {
                return _subpictureEnabled;
            }

            set
            {
                _subpictureEnabled = value;
            }
        }

        /// <summary>
        /// Gets or sets titles.
        /// </summary>
        public List<VFDVDTitleInfo> Titles
        {
            get
            {
                return _titles;
            }

            set
            {
                _titles = value;
            }
        }
    }
}
