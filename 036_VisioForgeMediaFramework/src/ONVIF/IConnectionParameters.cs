using System;
using System.Net;

namespace VisioForge.MediaFramework.ONVIF
{
    /// <summary>
    /// Abstracts connection parameters regardless of the platform.
    /// </summary>
    public interface IConnectionParameters
    {
        /// <summary>
        /// Gets the connection uri.
        /// </summary>
        Uri ConnectionUri { get; }

        /// <summary>
        /// Gets the credentials.
        /// </summary>
        NetworkCredential Credentials { get; }

        /// <summary>
        /// Gets the connection timeout.
        /// </summary>
        TimeSpan ConnectionTimeout { get; }
    }
}
