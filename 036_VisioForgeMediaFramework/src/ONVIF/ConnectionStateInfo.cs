using System;

namespace VisioForge.MediaFramework.ONVIF
{
    /// <summary>
    /// Utility class that represents a timed connection record with a description.
    /// </summary>
    public class ConnectionStateInfo
    {
        /// <summary>
        /// Gets the timestamp.
        /// </summary>
        /// <value>
        /// The timestamp.
        /// </value>
        public DateTime Timestamp { get; }

        /// <summary>
        /// Gets the description.
        /// </summary>
        /// <value>
        /// The description.
        /// </value>
        public string Description { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ConnectionStateInfo"/> class. Initial timestamp is set to current time in UTC.
        /// </summary>
        /// <param name="description">The description.</param>
        public ConnectionStateInfo(string description)
        {
            // Stored in UTC so records taken across a daylight-saving change still order
            // correctly; conversion to local time happens only when the record is formatted for
            // display.
            this.Timestamp = DateTime.UtcNow;
            this.Description = description;
        }

        /// <summary>
        /// Returns a <see cref="System.String" /> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String" /> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            // Shows local hours, minutes and seconds only, so records from different days print
            // alike; a record made at 13:05:09 UTC on a UTC+2 machine prints as "[15:05:09]:
            // text".
            return $"[{Timestamp.ToLocalTime():HH:mm:ss}]: {Description}";
        }
    }
}
