namespace VisioForge.VideoFingerPrinting.Sources.DirectShow
{
    using System.Collections.Generic;

    /// <summary>
    /// Class VFPin.
    /// </summary>
    public class VFPin
    {
        /// <summary>
        /// Available formats for pin.
        /// </summary>
        private readonly List<string> FFormats;

        /// <summary>
        /// Gets the available formats.
        /// </summary>
        /// <value>
        /// The formats.
        /// </value>
        public List<string> Formats
        {
            get
            {
                return this.FFormats;
            }
        }

        /// <summary>
        /// Gets or sets name of pin.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        public string Name { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="VFPin" /> class.
        /// </summary>
        public VFPin()
        {
            // Formats is created once and never replaced, so it is never null. Callers fill and
            // read this same list instance.
            this.FFormats = new List<string>();
        }
    }
}
