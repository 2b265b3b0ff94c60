#region Using directives

using System;
using System.Net.Sockets;

#endregion

namespace CyleNor.Api.Communication
{
    #region IConnectionManager interface

    /// <summary>
    /// Defines an interface for network connection managers.
    /// </summary>
    interface IConnectionManager: IDisposable
    {
        #region Methods
        /// <summary>
        /// Tests for the availability of a connection to the specified destination.
        /// </summary>
        /// <param name="p_Connection">The destination to which a connection has been established.</param>
        /// <returns>True if there is a connection, false otherwise.</returns>
	    bool HasConnection(string p_Connection);

        /// <summary>
        /// Gets the connection instance related to the given destination.
        /// </summary>
        /// <param name="p_Destination">The destination to which a connection shall be established.</param>
        /// <returns>The socket instance representing the connection, null if there is no established connection.</returns>
	    Socket GetConnection(string p_Destination);

        /// <summary>
        /// Removes the current connection to the specified destination.
        /// </summary>
        /// <param name="p_Destination">The destination to which a connection has been established and which should be removed.</param>
	    void RemoveConnection(string p_Destination);

        /// <summary>
        /// Claims the specified connection.
        /// </summary>
        /// <param name="p_Connection">The destination to which a connection has been established.</param>
        /// <returns>The socket instance representing the connection, null if there is no established connection.</returns>
	    Socket ClaimConnection(string p_Connection);

        /// <summary>
        /// Releases the specified connection.
        /// </summary>
        /// <param name="p_Connection">The destination to which a connection has been established.</param>
        void ReleaseConnection(string p_Connection);
        #endregion
    }

    #endregion
}
