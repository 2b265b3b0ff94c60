using System.Runtime.Serialization;

namespace Sentry.Protocol
{
    /// <summary>
    /// Device orientation
    /// </summary>
    /// <remarks>
    /// Typed in packet as strings.
    /// </remarks>
    public enum DeviceOrientation
    {
        /// <summary>
        /// Device is in portrait position.
        /// </summary>
        [EnumMember(Value = "portrait")]
        Portrait,

        /// <summary>
        /// Device is in landscape position.
        /// </summary>
        [EnumMember(Value = "landscape")]
        Landscape
    }
}
