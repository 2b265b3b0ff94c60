using System.ComponentModel;

namespace VisioForge.MediaFramework.Classes
{
    /// <summary>
    /// Describes a connection between two filter pins.
    /// </summary>
    [Localizable(false)]
    public class DSConnection
    {
        /// <summary>
        /// Gets or sets the destination filter.
        /// </summary>
        public string DestFilter { get; set; }

        /// <summary>
        /// Gets or sets the destination pin.
        /// </summary>
        public string DestPin { get; set; }

        /// <summary>
        /// Gets or sets the source filter.
        /// </summary>
        public string SrcFilter { get; set; }

        /// <summary>
        /// Gets or sets the source pin.
        /// </summary>
        public string SrcPin { get; set; }
    }
}
