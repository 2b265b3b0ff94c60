/*
 * Turns bytes read from a TCP connection into Message objects, splitting them at carriage-return
 * terminators and decoding them as ASCII. The socket is fetched by connection name from an
 * IConnectionManager, which is a CConnector on the client side or a CTcpListener on the server
 * side. The server variant also subscribes to the listener's DataRecv event and raises
 * MessageReceived for each incoming frame. Reads are either synchronous, giving one frame or every
 * frame of a single read, or asynchronous: _cbReceive appends fragments until a terminator arrives
 * and then signals the SyncObject that AsncReceiveMsg returned.
 */
using System;
using System.Text;
using System.Threading;
using System.Net.Sockets;
using System.Collections.Generic;
using CyleNor.Api.Logging;
using CyleNor.Api.AsyncSubsystem;

namespace CyleNor.Api.Communication
{
    internal class CTcpReceiver : IReceiver, IDisposable
    {
        #region Constructors
        /// <summary>
        /// By this point _BufferSize already holds its initializer value of 512, so the buffer
        /// starts at 512 bytes.
        /// </summary>
        private CTcpReceiver(ILog p_Logger, string p_ConnectionName)
        {
            this._Logger = p_Logger;
            this._ConnectionName = p_ConnectionName;
            this._Buffer = new byte[this._BufferSize];
        }

        /// <summary>
        /// sender TCPCommunication channel constructor
        /// </summary>
        public CTcpReceiver(ILog p_Logger, string p_ConnectionName, CConnector p_Connector)
            : this(p_Logger, p_ConnectionName)
        {
            // Client side: there is no event subscription, so data is read only when a Receive
            // method is called.
            this._IsServer = false;
            this._ConnectionManager = p_Connector;
        }

        /// <summary>
        /// receiver TCPCommunication channel constructor
        /// </summary>
        internal CTcpReceiver(ILog p_Logger, string p_ConnectionName, CTcpListener p_Listener)
            : this(p_Logger, p_ConnectionName)
        {
            this._IsServer = true;
            this._ConnectionManager = p_Listener;
            // Server side: frames pushed by the listener arrive through OnDataReceived; Dispose
            // removes this subscription.
            p_Listener.DataRecv += this.OnDataReceived;
        }
        #endregion

        #region IReceiver Members
        public event MessageReceivedHandler MessageReceived
        {
            add { this._MessageReceivedEvent += value; }
            remove { this._MessageReceivedEvent -= value; }
        }

        public int BufferSize
        {
            // Setting the size allocates a new buffer, which also caps how many bytes a single
            // read can take.
            set
            {
                this._BufferSize = value;
                this._Buffer = new byte[this._BufferSize];
            }
            get { return this._BufferSize; }
        }

        /// <summary>
        /// receives all available data from connection
        /// </summary>
        public byte[] Receive(Socket p_Socket)
        {
            // Returns one frame: the bytes before the first carriage return in a single read, or
            // every byte read when there is none. A zero-byte read, as from a closed peer, gives
            // an empty array along with the no-terminator warning.
            int v_FrameSize = 0;
            int v_BytesReceived = 0;
            byte[] v_DataFrame = null;

            // Zeroing guarantees that bytes past the received count are never a carriage return
            // left from an earlier read.
            Array.Clear(this._Buffer, 0, this._Buffer.Length);

            v_BytesReceived = p_Socket.Receive(this._Buffer, this._Buffer.Length, SocketFlags.None);

            // The frame is the bytes before the first carriage return. With a 512-byte buffer,
            // "ABC\rDE" received as 6 bytes gives 3, and since 3 + 1 < 6 the last 2 bytes are
            // logged as discarded. Without a terminator the frame is the received count.
            v_FrameSize = this.GetIndex(this._Buffer, v_BytesReceived, '\r');
            if ((v_FrameSize + 1) < v_BytesReceived)
            {
                this._Logger.Warn("terminator found before the end of the received datagram - discarding received data after the terminator");
                this._Logger.Warn(String.Format("bufferLength={0} bytesReceived={1} frameSize={2} - discarded {3} bytes"
                    , this._Buffer.Length, v_BytesReceived, v_FrameSize, (v_BytesReceived - v_FrameSize - 1)));

            } else if (v_FrameSize == v_BytesReceived)
            {
                // Equal values mean GetIndex reached the end of the received bytes, so the frame
                // may go on in the next read. If the terminator is the last byte, neither branch
                // logs.
                this._Logger.Warn("no terminator found - receive buffer may be too small");
                this._Logger.Warn(string.Format("bufferLength={0} bytesReceived={1}", this._Buffer.Length, v_BytesReceived));
            }

            v_DataFrame = new byte[v_FrameSize];
            System.Array.Copy(this._Buffer, v_DataFrame, v_FrameSize);

            return v_DataFrame;
        }

        /// <summary>
        /// receives all available data from connection
        /// </summary>
        public void Receive(Socket p_Socket, out List<byte[]> p_DataFrames)
        {
            // Splits one read into all of its terminator-separated frames. For "AB\rCD\r" (6
            // bytes) the offset goes 0 → 3 → 6, giving "AB" and "CD". A trailing piece without a
            // terminator, as "CD" in "AB\rCD", also becomes a frame. Two adjacent terminators give
            // an empty frame, and a zero-byte read gives an empty list.
            int v_FrameSize;
            int v_BufferOffset;
            int v_BytesReceived;

            p_DataFrames = new List<byte[]>();

            Array.Clear(this._Buffer, 0, this._Buffer.Length);
            v_BytesReceived = p_Socket.Receive(this._Buffer, this._Buffer.Length, SocketFlags.None);

            v_BufferOffset = 0;
            while (v_BytesReceived > v_BufferOffset)
            {
                // GetFrameSize scans to the end of the buffer, not to the received count. The
                // zeroing above keeps those later bytes from matching, and Min limits the frame to
                // the bytes actually read.
                v_FrameSize = Math.Min(this.GetFrameSize(this._Buffer, v_BufferOffset, '\r'), v_BytesReceived - v_BufferOffset);

                byte[] v_DataFrame = new byte[v_FrameSize];
                Array.Copy(this._Buffer, v_BufferOffset, v_DataFrame, 0, v_FrameSize);
                p_DataFrames.Add(v_DataFrame);

                // Moves past the frame and its terminator.
                v_BufferOffset += (v_FrameSize + 1);
            }

            if (v_BufferOffset < v_BytesReceived)
            {
                this._Logger.Warn("terminator found before the end of the received datagram(s) - discarding received data after the terminator");
                this._Logger.Warn(String.Format("bufferLength={0} bytesReceived={1} bytesPacked={2} - discarded {3} bytes"
                       , this._Buffer.Length, v_BytesReceived, v_BufferOffset, (v_BytesReceived - v_BufferOffset)));
            }
        }



        /// <summary>
        /// Blocking read of a single message on the named connection. The connection is released in
        /// the finally block even when the read or decoding throws; if the manager returns null for
        /// the name, Receive throws.
        /// </summary>
        public Message ReceiveMsg()
        {
            Message v_Msg;
            try
            {
                byte[] v_Data = this.Receive(this._ConnectionManager.GetConnection(this._ConnectionName));
                v_Msg = this.Unmarshal(v_Data, 0, v_Data.Length);

                this._Logger.Info(String.Format("sync recv[{0}]: {1}", v_Msg.ChannelName, v_Msg.Payload));
            }
            finally
            {
                this._ConnectionManager.ReleaseConnection(this._ConnectionName);
            }
            return v_Msg;
        }

        /// <summary>
        /// Same as ReceiveMsg, but decodes every frame of one read, in order.
        /// </summary>
        public Message[] ReceiveMsgs()
        {
            List<byte[]> v_DataFrames;
            Message[] v_MsgList;
            try
            {
                this.Receive(this._ConnectionManager.GetConnection(this._ConnectionName), out v_DataFrames);

                v_MsgList = new Message[v_DataFrames.Count];
                for (int i = 0; i < v_DataFrames.Count; i++)
                {
                    v_MsgList[i] = this.Unmarshal(v_DataFrames[i], 0, v_DataFrames[i].Length);
                    this._Logger.Info(String.Format("sync recv[{0}]: {1}", v_MsgList[i].ChannelName, v_MsgList[i].Payload));
                }
            }
            finally
            {
                this._ConnectionManager.ReleaseConnection(this._ConnectionName);
            }
            return v_MsgList;
        }

        /// <summary>
        /// Starts an asynchronous read and returns at once with the SyncObject that will carry the
        /// message or the error. A failure while starting is attached to that SyncObject rather
        /// than thrown.
        /// </summary>
        public SyncObject<Message> AsncReceiveMsg()
        {
            SyncObject<Message> v_SyncObj = new SyncObject<Message>(false);

            // Same lock as _cbReceive and Abort, so a callback cannot complete the read before the
            // pending slots are set.
            lock (this)
            {
                try
                {
                    // provide pending results tracking
                    this._SyncObjPending = v_SyncObj;
                    // The pending message starts empty; _cbReceive appends each fragment's payload
                    // to it.
                    this._MessagePending = new Message(string.Empty, this._ConnectionName);

                    // receive first data
                    Socket v_Socket = this._ConnectionManager.GetConnection(this._ConnectionName);
                    Array.Clear(this._Buffer, 0, this._Buffer.Length);
                    v_Socket.BeginReceive(this._Buffer, 0, this._Buffer.Length, SocketFlags.None,
                                               new AsyncCallback(this._cbReceive), null);
                }
                catch (SystemException e)
                {
                    this._Logger.Error("AsncReceiveMsg failed!", e);
                    this._CompleteAsncReceiveMsg(e);
                }
            }

            return v_SyncObj;
        }

        /// <summary>
        /// Completes a pending asynchronous read with whatever payload has arrived so far, without
        /// raising MessageReceived. A receive still outstanding on the socket later reaches
        /// _cbReceive, which finds no pending SyncObject and does nothing.
        /// </summary>
        public void Abort()
        {
            // coordinate access to pending sync-objects
            lock (this)
            {
                if (this._SyncObjPending != null)
                {
                    this.CompleteAsncReceiveMsg(false);
                    this._Logger.Warn("tcp receiver aborted before callback completed");
                }
                else
                {
                    this._Logger.Warn("tcp receiver aborted after callback completed");
                }
            }
        }
        #endregion

        #region Conversion Methods
        /// <summary>
        /// ASCII decoding turns bytes above 127 into '?'; the message is tagged with this
        /// receiver's connection name.
        /// </summary>
        public Message Unmarshal(byte[] p_Data, int p_Index, int p_Count)
        {
            ASCIIEncoding v_Encode = new ASCIIEncoding();
            string v_Payload = v_Encode.GetString(p_Data, p_Index, p_Count);
            return new Message(v_Payload, this._ConnectionName);
        }
        #endregion

        /// <summary>
        /// Callback for each BeginReceive. It appends the bytes before the first carriage return to
        /// the pending payload, then either completes or starts the next read. For "HEL" then
        /// "LO\r", the first call finds no terminator (index 3 of 3) and reads again; the second
        /// finds index 2 &lt; 3 and completes with "HELLO". A zero-byte read completes with what
        /// has built up, and exceptions go to the SyncObject.
        /// </summary>
        private void _cbReceive(IAsyncResult p_AsyncResult)
        {
            // A call arriving on a thread outside the thread pool is queued again through the
            // delegate's BeginInvoke, so the work below runs on a pool thread.
            if (!Thread.CurrentThread.IsThreadPoolThread)
            {
                AsyncCallback v_ThreadPoolCallback = new AsyncCallback(this._cbReceive);
                v_ThreadPoolCallback.BeginInvoke(p_AsyncResult, null, null);
                return;
            }

            // coordinate access to pending sync-objects
            lock (this)
            {
                // A null slot means Abort or an earlier completion already finished this read, so
                // the result is dropped without calling EndReceive.
                if (this._SyncObjPending != null)
                {
                    try
                    {
                        Socket v_Socket = this._ConnectionManager.GetConnection(this._ConnectionName);
                        int v_BytesReceived = v_Socket.EndReceive(p_AsyncResult);
                        if (v_BytesReceived > 0)
                        {
                            // Only the first v_BytesReceived bytes are searched, so bytes left
                            // from an earlier, longer fragment in the uncleared buffer cannot end
                            // the message.
                            int v_Index = this.GetIndex(this._Buffer, v_BytesReceived, '\r');

                            Message v_Msg = this.Unmarshal(this._Buffer, 0, v_Index);
                            this._MessagePending.Payload += v_Msg.Payload;
                            this._Logger.Debug(string.Format("async recv {0} bytes", v_BytesReceived));
                            // Bytes after the terminator in the same read are not kept.
                            if (v_Index < v_BytesReceived)
                            {
                                this._Logger.Debug(string.Format("async recv total of {0} bytes (finished)", this._MessagePending.Payload.Length));
                                this._Logger.Info(String.Format("async recv[{0}]: {1}", this._MessagePending.ChannelName, this._MessagePending.Payload));
                                this.CompleteAsncReceiveMsg(true);
                            }
                            else
                            {
                                // wait for next message fragment
                                v_Socket.BeginReceive(this._Buffer, 0, this._Buffer.Length, SocketFlags.None,
                                                                new AsyncCallback(this._cbReceive), null);
                            }
                        }
                        else
                        {
                            // A zero-byte read means the peer closed; the partial payload is
                            // delivered and MessageReceived still fires.
                            this.CompleteAsncReceiveMsg(true);
                        }
                    }
                    catch (Exception e)
                    {
                        this._Logger.Error("error in _cbReceive callback!", e);
                        this._CompleteAsncReceiveMsg(e);
                    }
                }
            }
        }

        #region Privates

        /// <summary>
        /// Returns the index of the first p_Term within the first p_BytesReceived bytes, capped at
        /// the buffer length, or that cap when there is none, which callers read as "no
        /// terminator".
        /// </summary>
        private int GetIndex(byte[] p_Buffer, int p_BytesReceived, char p_Term)
        {
            int v_Index = 0;
            while (v_Index < p_BytesReceived && v_Index < p_Buffer.Length)
            {
                if (p_Buffer[v_Index] == p_Term)
                {
                    break;
                }
                else
                {
                    v_Index++;
                }
            }
            return v_Index;
        }

        /// <summary>
        /// Counts bytes from p_Offset up to the first p_Term or to the end of the whole buffer, not
        /// just the received part; the caller bounds the result.
        /// </summary>
        private int GetFrameSize(byte[] p_Buffer, int p_Offset, char p_Term)
        {
            int v_FrameSize = p_Offset;
            bool v_TerminatorFound = false;

            while ((v_FrameSize < p_Buffer.Length) && (v_TerminatorFound == false))
            {
                v_TerminatorFound = (p_Buffer[v_FrameSize] == p_Term);
                if (v_TerminatorFound == false)
                {
                    v_FrameSize++;
                }
            }

            return (v_FrameSize - p_Offset);
        }

        // reset pending async sync-obj and message, invokes event handler
        private void CompleteAsncReceiveMsg(bool p_FireEvent)
        {
            // Every caller holds lock(this). The order is: release, then signal the SyncObject,
            // then run MessageReceived; the pending slots are cleared last, so the handler still
            // gets the finished message.
            this._ConnectionManager.ReleaseConnection(this._ConnectionName);

            if (this._SyncObjPending != null)
            {
                this._SyncObjPending.SignalCompletion(this._MessagePending);
            }
            if ((p_FireEvent == true)
                && (this._MessageReceivedEvent != null))
            {
                this._MessageReceivedEvent(this, this._MessagePending);
            }
            this._MessagePending = null;
            this._SyncObjPending = null;
        }

        // same as clas above - just don't invoke handler, but set error status
        private void _CompleteAsncReceiveMsg(Exception p_Error)
        {
            // Failure path: the SyncObject gets the exception instead of a message, and
            // MessageReceived is not raised.
            this._ConnectionManager.ReleaseConnection(this._ConnectionName);

            if (this._SyncObjPending != null)
            {
                this._SyncObjPending.AttachException(p_Error);
            }
            this._MessagePending = null;
            this._SyncObjPending = null;
        }

        private string _ConnectionName = null;
        private byte[] _Buffer = null;
        private int _BufferSize = 512;
        /// <summary>
        /// Non-null only while an asynchronous read is in progress; AsncReceiveMsg sets it and both
        /// completion methods clear it.
        /// </summary>
        private SyncObject<Message> _SyncObjPending = null;
        private Message _MessagePending;
        // received message callbacks
        private MessageReceivedHandler _MessageReceivedEvent;
        /// <summary>
        /// Supplies the socket for every read, looked up by _ConnectionName.
        /// </summary>
        private readonly IConnectionManager _ConnectionManager;
        private readonly ILog _Logger;
        /// <summary>
        /// True only for the listener constructor; Dispose uses it to decide whether to
        /// unsubscribe.
        /// </summary>
        private bool _IsServer;

        /// <summary>
        /// DataRecv handler on the server side. It reads only when a MessageReceived subscriber
        /// exists, so otherwise the bytes stay in the socket. Receive already cuts at the first
        /// carriage return, so GetIndex returns the whole frame length here. The listener, not this
        /// receiver, is the event's sender, and the result is always true.
        /// </summary>
        public bool OnDataReceived(IListener p_Listener, Socket p_Socket)
        {
            if (this._MessageReceivedEvent != null)
            {
                byte[] v_Data = Receive(p_Socket);
                int v_Index = this.GetIndex(v_Data, v_Data.Length, '\r');
                Message v_Msg = Unmarshal(v_Data, 0, v_Index);

                this._MessageReceivedEvent(p_Listener, v_Msg);
            }
            return true;
        }
        #endregion

        #region IDisposable Members
        /// <summary>
        /// Makes Dispose idempotent, so the event is removed at most once.
        /// </summary>
        bool _Disposed = false;

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        // Dispose(bool disposing) executes in two distinct scenarios.
        // If disposing equals true, the method has been called directly
        // or indirectly by a user's code. Managed and unmanaged resources
        // can be disposed.
        // If disposing equals false, the method has been called by the
        // runtime from inside the finalizer and you should not reference
        // other objects. Only unmanaged resources can be disposed.
        private void Dispose(bool disposing)
        {
            if (!this._Disposed)
            {
                if (disposing)
                {
                    // The cast holds because _IsServer is set only by the constructor that stores
                    // a CTcpListener.
                    if (this._IsServer == true)
                    {
                        ((IListener)this._ConnectionManager).DataRecv -= this.OnDataReceived;
                    }
                }
                this._Disposed = true;
            }
        }
        #endregion
    }
}
