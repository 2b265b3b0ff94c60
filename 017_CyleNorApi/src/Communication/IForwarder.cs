#region Using directives


using CyleNor.Api.AsyncSubsystem;

#endregion

namespace CyleNor.Api.Communication
{
    #region IForwarder interface

    /// <summary>
    /// Defines an interface for means of dispatching messages to remotes.
    /// </summary>
    interface IForwarder
    {
	    // methods
        /// <summary>
        /// Converts the specified message into a data packet.
        /// </summary>
        /// <param name="p_Message">The message to be converted.</param>
        /// <returns>The converted message in the form of a byte array.</returns>
	    byte[] Marshal(Message p_Message);

        /// <summary>
        /// Delivers the specified packet to the given destination.
        /// </summary>
        /// <param name="p_Destination">The destination to receive the packet.</param>
        /// <param name="p_Data">The packet.</param>
	    void Deliver(string p_Destination, byte[] p_Data);

        /// <summary>
        /// Sends a message to the given destination.
        /// </summary>
        /// <param name="p_Destination">The destination to which the message should be sent.</param>
        /// <param name="p_Message">The message to be sent.</param>
	    void SendMsg(string p_Destination, Message p_Message);

        /// <summary>
        /// Sends a message to the given destination.
        /// </summary>
        /// <param name="p_Destination">The destination to which the message should be sent.</param>
        /// <param name="p_Message">The message to be sent.</param>
        /// <returns>The sync object for synchronized wait.</returns>
        /// <exception cref="ExceptionSendFailed">If any error occurs.</exception>
	    SyncObject AsyncSendMsg(string p_Destination, Message p_Message);

        /// <summary>
        /// Terminates the asynchronous execution of sending methods.
        /// </summary>
	    void Abort();
    }

	#endregion
}
