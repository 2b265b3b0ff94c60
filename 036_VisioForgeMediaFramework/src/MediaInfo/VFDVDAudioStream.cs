using DirectShowLib.Dvd;

namespace VisioForge.MediaFramework.MediaInfo
{
    /// <summary>
    /// The VFDVDAudioStream class describes the DVD media streams structure.
    /// </summary>
    internal partial class VFDVDAudioStream
    {
        // The sound attributes property.
        private DvdAudioAttributes attributes;

        // A field which indicates if the audio stream is available.
        private bool isAudioStreamEnabled;

        // A karaoke description property.
        private DvdKaraokeAttributes karaokeAttributes;

        // The title language.
        private int language;

        // Gets or sets VFDVDAudioStream attributes

        /// <summary>
        /// Gets or sets the Attributes.
        /// </summary>
        public DvdAudioAttributes Attributes
        {
            // Before a set, this is the default value of DvdAudioAttributes.
            get
            {
                return this.attributes;
            }

            set
            {
                this.attributes = value;
            }
        }

        // Gets or sets the state of the audio stream

        /// <summary>
        /// Gets or sets a value indicating whether IsAudioStreamEnabled.
        /// </summary>
        public bool IsAudioStreamEnabled
        {
            get
            {
                return this.isAudioStreamEnabled;
            }

            // Defaults to false, so a stream counts as disabled until someone sets this.
            set
            {
                this.isAudioStreamEnabled = value;
            }
        }

        // Gets or sets VFDVDAudioStream karaoke attributes

        /// <summary>
        /// Gets or sets the KaraokeAttributes.
        /// </summary>
        public DvdKaraokeAttributes KaraokeAttributes
        {
            // This only means something for karaoke audio; for other streams it keeps whatever
            // value it was given.
            get
            {
                return this.karaokeAttributes;
            }

            set
            {
                this.karaokeAttributes = value;
            }
        }

        // Gets or sets the Language

        /// <summary>
        /// Gets or sets the Language.
        /// </summary>
        public int Language
        {
            get
            {
                return this.language;
            }

            // Stored as a plain int with no check, so any language code or zero is accepted as is.
            set
            {
                this.language = value;
            }
        }

        // Constructor of the class.

        /// <summary>
        /// Initializes a new instance of the <see cref="VFDVDAudioStream"/> class.
        /// </summary>
        public VFDVDAudioStream()
        {
            // Every new instance goes through InitializeDefaults before it is returned. Values
            // assigned there can still be replaced through the setters afterwards.
            VFDVDAudioStream.InitializeDefaults(this);
        }
    
        /// <summary>
        /// Puts a stream into its starting state: disabled, no language, empty attributes.
        /// </summary>
        private static void InitializeDefaults(VFDVDAudioStream stream)
        {
            stream.attributes = default(DvdAudioAttributes);
            stream.isAudioStreamEnabled = false;
            stream.karaokeAttributes = default(DvdKaraokeAttributes);
            stream.language = 0;
        }
}
}
