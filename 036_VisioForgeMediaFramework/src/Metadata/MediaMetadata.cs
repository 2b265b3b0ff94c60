namespace Metadata
{
    using System.ComponentModel;

    /// <summary>
    /// Defines the <see cref="MediaMetadata" />
    /// </summary>
    internal class MediaMetadata
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MediaMetadata"/> class.
        /// </summary>
        public MediaMetadata()
        {
            // Starting all three strings as empty lets readers skip null checks until a caller
            // assigns null through a setter.
            this.Identifier = string.Empty;
            this.Name = string.Empty;
            this.Language = string.Empty;
        }

        /// <summary>
        /// Gets or sets the Identifier
        /// </summary>
        [Localizable(false)]
        public string Identifier { get; set; }

        /// <summary>
        /// Gets or sets the Name
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the Language
        /// </summary>
        public string Language { get; set; }
    }
}
