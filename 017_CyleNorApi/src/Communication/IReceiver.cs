#region Using directives

using System;
using System.Collections.Generic;
using System.Net.Sockets;

using CyleNor.Api.AsyncSubsystem;

#endregion

namespace CyleNor.Api.Communication
{
    #region IReceiver interface

    /// <summary>
    /// Defines an interface for means of receiving messages from remotes.
    /// </summary>
    interface IReceiver: IDisposable
    {
        #region Events
        /// <summary>
        /// Message reception event.
        /// </summary>
        event MessageReceivedHandler MessageReceived;
        #endregion

	    // methods
        /// <summary>
        /// Receives a message on the specified connection and converts it to byte array representation.
        /// </summary>
        /// <param name="p_Socket">The connection on which a message is expected.</param>
        /// <returns>The message in an array of bytes.</returns>
        /// <exception cref="ExceptionReceiveFailed">If any error occurs.</exception>
	    byte[] Receive(Socket p_Socket);

        /// <summary>
        /// Stuffs commands and/or events into collection for later processing.
        /// </summary>
        /// <param name="p_Socket">The connection on which a message is expected.</param>
        /// <param name="p_DataFrames">The collection to stuff commands and events into.</param>
        /// <exception cref="ExceptionReceiveFailed">If any error occurs.</exception>
        void Receive(Socket p_Socket, out List<byte[]> p_DataFrames);

        /// <summary>
        /// Returns the received message. Blocks until the receive timeout is exceeded or a 
        /// message has been received.
        /// </summary>
        /// <returns>The message received.</returns>
        Message ReceiveMsg();

        /// <summary>
        /// Returns the received messages. Blocks until the receive timeout is exceeded or at least 
        /// one message has been received.
        /// </summary>
        /// <returns>An array containing all received messages.</returns>
        Message[] ReceiveMsgs();

        /// <summary>
        /// Receives messages asynchronously and fires the message reception
        /// event with the received message.
        /// </summary>
        /// <returns>The sync object for synchronized wait</returns>
		SyncObject<Message> AsncReceiveMsg();

        /// <summary>
        /// Converts the specified data into a message.
        /// </summary>
        /// <param name="p_Data">The data array.</param>
        /// <param name="p_Index">The starting index.</param>
        /// <param name="p_Count">The number of entries.</param>
        /// <returns>The converted message.</returns>
        Message Unmarshal(byte[] p_Data, int p_Index, int p_Count);

        /// <summary>
        /// Callback function for tcp listener.
        /// </summary>
        /// <param name="p_Listener">The listener firing the event.</param>
        /// <param name="p_Socket">The connection on which a message is expected.</param>
        /// <returns>True if receival was successful, false otherwise.</returns>
        bool OnDataReceived(IListener p_Listener, Socket p_Socket);

        /// <summary>
        /// Terminates an asynchronous receive operation if any is ongoing.
        /// </summary>
        void Abort();
    }

    #endregion
}
