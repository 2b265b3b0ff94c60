/*
 * Stores one set of ONVIF connection settings, given once to the constructor and exposed read-only
 * through IConnectionParameters.
 */
using System;
using System.Net;

namespace VisioForge.MediaFramework.ONVIF
{
    /// <summary>
    ///     Generic Onvif connection parameters implementation.
    /// </summary>
    internal class ConnectionParameters : IConnectionParameters
    {
        /// <summary>
        /// Arguments are stored as given, without null or range checks, so a null URI or
        /// credentials, or a zero or negative timeout, is kept as passed.
        /// </summary>
        public ConnectionParameters(Uri connectionUri, NetworkCredential credentials, TimeSpan connectionTimeout)
        {
            ConnectionUri = connectionUri;
            Credentials = credentials;
            ConnectionTimeout = connectionTimeout;
        }

        public Uri ConnectionUri { get; }

        public NetworkCredential Credentials { get; }

        public TimeSpan ConnectionTimeout { get; }
    }
}
