using System.Runtime.Serialization;

namespace Sentry.Protocol
{
    /// <summary>
    /// Breadcrumb level.
    /// </summary>
    /// <remarks>
    /// More information on the <see href="https://docs.sentry.io/learn/breadcrumbs/#breadcrumb-types">Sentry Docs</see>
    /// </remarks>
    public enum BreadcrumbLevel
    {
        /// <summary>
        /// Diagnostic messages for debugging purposes. These can be very detailed and are mostly interesting during development.
        /// </summary>
        [EnumMember(Value = "debug")]
        Debug = -1,

        /// <summary>
        /// Informational messages describing normal operation.
        /// </summary>
        [EnumMember(Value = "info")]
        Info = 0,

        /// <summary>
        /// Warnings are indicators for potentially bad events.
        /// </summary>
        [EnumMember(Value = "warning")]
        Warning,

        /// <summary>
        /// These are error messages stating that the service is disrupted in some way
        /// (e.g. new data cannot be written to the database).
        /// </summary>
        [EnumMember(Value = "error")]
        Error,

        /// <summary>
        /// Critical messages stating the complete outage of a service or application (e.g. the database cannot be reached).
        /// </summary>
        [EnumMember(Value = "critical")]
        Critical
    }
}
