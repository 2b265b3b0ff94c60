using DirectShowLib.Dvd;

namespace VisioForge.MediaFramework.MediaInfo
{
    /// <summary>
    /// The VFDVDVideoStream class describes the DVD media streams structure.
    /// </summary>
    internal class VFDVDVideoStream
    {
        // The property the number of angles available for current title.
        private ulong anglesAvailable;

        // The video attributes.
        private DvdVideoAttributes attributes;

        // The current angle number.
        private ulong currentAngle;

        // Gets or sets the total number of angles available for the title and video set.

        /// <summary>
        /// Gets or sets the AnglesAvailable.
        /// </summary>
        public ulong AnglesAvailable
        {
            // No range check is made, so zero is accepted even though a title plays at least one
            // angle.
            get
            {
                return this.anglesAvailable;
            }

            // Stored as given; nothing ties this count to CurrentAngle, so keep the two consistent
            // yourself.
            set
            {
                this.anglesAvailable = value;
            }
        }

        // Gets or sets VFDVDVideoStream attributes

        /// <summary>
        /// Gets or sets the Attributes.
        /// </summary>
        public DvdVideoAttributes Attributes
        {
            // Returns whatever was last assigned; before any set, this is the default value of
            // DvdVideoAttributes.
            get
            {
                return this.attributes;
            }

            set
            {
                this.attributes = value;
            }
        }

        // Gets or sets the current angle number.

        /// <summary>
        /// Gets or sets the CurrentAngle.
        /// </summary>
        public ulong CurrentAngle
        {
            get
            {
                return this.currentAngle;
            }

            // Not checked against AnglesAvailable, so a value above the count is kept as is.
            set
            {
                this.currentAngle = value;
            }
        }

        // Constructor of the class.

        /// <summary>
        /// Initializes a new instance of the <see cref="VFDVDVideoStream"/> class.
        /// </summary>
        public VFDVDVideoStream()
        {
        }
    }
}
