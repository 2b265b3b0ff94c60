using Sentry.Extensibility;

namespace Sentry.Protocol
{
    /// <summary>
    /// Constants for use in packets
    /// </summary>
    /// <remarks>
    /// Constants will typically be used when converting to and from persistence formats such as JSON.
    /// If you are reading or writing a JSON packet the values specified here should be used
    /// over the default values for the .NET Framework otherwise the packet will likely fail to be
    /// processed.
    /// </remarks>
    public static class Constants
    {
        /// <summary>
        /// Used on the <see cref="SentryOptions"/> to signify that the SDK setting should be ignored.
        /// This is used when you want to set the DSN from a source other than the options. Typically
        /// only used in DI scenarios
        /// </summary>
        public const string DisableSdkDsnValue = "";

        /// <summary>
        /// Constant for default Max Breadcrumbs
        /// </summary>
        /// <remarks>
        /// Each integration should define its own max breadcrumbs value.
        /// In case the integration doesn't specify the value
        /// the value is defined at <see cref="SentryOptions"/>.
        /// If user doesn't overwrite the value, then this default one
        /// is used to define the Max Breadcrumbs to capture per event
        /// in case it's not defined by the integration that generate
        /// the breadcrumb.
        /// </remarks>
        public const int DefaultMaxBreadcrumbs = 100;

        /// <summary>
        /// The protocol version that data is sent as
        /// </summary>
        /// <remarks>
        /// Protocol version and SDK versions are different. Usually Sentry SDKs have a higher
        /// major version than the protocol version.
        /// </remarks>
        public const int ProtocolVersion = 7;

        /// <summary>
        /// The SDK platform
        /// </summary>
        /// <remarks>
        /// Platform is used on the packet root and stack frame.
        /// This constant should be used when writing and reading those locations.
        /// </remarks>
        public const string Platform = "csharp";
    }
}
