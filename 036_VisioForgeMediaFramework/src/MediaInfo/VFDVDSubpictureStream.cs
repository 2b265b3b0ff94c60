using DirectShowLib.Dvd;

namespace VisioForge.MediaFramework.MediaInfo
{
    /// <summary>
    /// The VFDVDSubpictureStream describes the DVD media streams structure.
    /// </summary>
    internal class VFDVDSubpictureStream
    {
        // The subpicture DVD attributes property.
        private DvdSubpictureAttributes attributes;

        // A field which indicates if the stream is enabled.
        private bool subpictureStreamEnabled;

        // The language of the title.
        private int language;

        // Gets or sets VFDVDSubpictureStream attributes

        /// <summary>
        /// Gets or sets the Attributes.
        /// </summary>
        public DvdSubpictureAttributes Attributes
        {
            // Before a set, this is the default value of DvdSubpictureAttributes.
            get
            {
                return this.attributes;
            }

            set
            {
                this.attributes = value;
            }
        }

        // Gets or sets subpicture stream state

        /// <summary>
        /// Gets or sets a value indicating whether IsSubpictureStreamEnabled.
        /// </summary>
        public bool IsSubpictureStreamEnabled
        {
            get
            {
                return this.subpictureStreamEnabled;
            }

            // Defaults to false, so a subpicture stream counts as disabled until this is set.
            set
            {
                this.subpictureStreamEnabled = value;
            }
        }

        // Gets or sets the language of the subpicture.

        /// <summary>
        /// Gets or sets the Language.
        /// </summary>
        public int Language
        {
            get
            {
                return this.language;
            }

            // Stored as a plain int with no validation; zero and negative values are kept as
            // given.
            set
            {
                this.language = value;
            }
        }

        // Constructor of the class.

        /// <summary>
        /// Initializes a new instance of the <see cref="VFDVDSubpictureStream"/> class.
        /// </summary>
        public VFDVDSubpictureStream()
        {
        }
    }
}
