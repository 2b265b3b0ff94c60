using DirectShowLib.Dvd;

namespace VisioForge.MediaFramework.MediaInfo
{
    /// <summary>
    /// The VFDVDTitleInfo class describes the DVD media streams structure.
    /// </summary>
    public class VFDVDTitleInfo
    {
        // The title attributes and title menu attributes.
        public DvdTitleAttributes MainAttributes;

        /// <summary>
        /// The menu attributes are kept apart from MainAttributes and set on their own. Like the
        /// other public fields here, this one has no property wrapper, so callers can write it
        /// directly.
        /// </summary>
        public DvdMenuAttributes MenuAttributes;

        // The number of chapters.
        public int NumberOfChapters;

        // A property which contains Parental level attribute.
        public DvdParentalLevel ParentalLevel;

        // A property which contains the current timecode attribute in base of the flags.
        private ulong timeCodeFlags;

        // Gets or sets TimeCode flags information.

        /// <summary>
        /// Gets or sets the TimeCodeFlags.
        /// </summary>
        public ulong TimeCodeFlags
        {
            get
            {
                return this.timeCodeFlags;
            }

            // The flags are stored as one raw ulong. No bits are checked or masked here, so
            // callers must read the individual flags themselves.
            set
            {
                this.timeCodeFlags = value;
            }
        }

        // Constructor of the class.

        /// <summary>
        /// Initializes a new instance of the <see cref="VFDVDTitleInfo"/> class.
        /// </summary>
        public VFDVDTitleInfo()
        {
        }
    }
}
