using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Collections;
using System.Diagnostics;
using System.Collections.Generic;
using CyleNor.Api.Logging;
using CyleNor.Api.AsyncSubsystem;

namespace CyleNor.Api.Communication
{
    internal class CTcpListener : ThreadWork, IDisposable, IListener, IConnectionManager
    {
        #region Constants 
        /// <summary>
        /// First byte of the two-byte shutdown signal that Terminate sends over the loopback
        /// channel; the second byte is carriage return 0xD.
        /// </summary>
        private const char TERMINATE = 't';
        #endregion

        #region Constructor
        public CTcpListener(string p_ThreadName, int[] p_Ports, ILog p_Logger)
            : base(p_ThreadName)
        {
            this._Logger = p_Logger;

            this._Ports = p_Ports;
            this._ClientSockets = new Dictionary<string, Socket>();
            this._ServerSockets = new List<Socket>();

            // Resolving an empty host name yields this machine's own addresses; with none there is
            // nothing to bind, so construction fails.
            IPAddress[] v_AddrList = Dns.GetHostAddresses(String.Empty);
            if (v_AddrList.Length <= 0)
            {
                throw new CExceptionCommunication();
            }
            // The loopback control socket is bound first, on the port picked by _GetInternalPort,
            // which is the same port Terminate later connects to.
            this._AddServerSocket(IPAddress.Parse("127.0.0.1"), this._GetInternalPort());
            for (int i = 0; i < this._Ports.Length; i++)
            {
                int v_Port = this._Ports[i];
                // Each port is bound on each resolved address; IPv6 addresses are skipped inside
                // _AddServerSocket.
                foreach (IPAddress v_IpAddr in v_AddrList)
                {
                    this._AddServerSocket(v_IpAddr, v_Port);
                }
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Returns the smallest configured port: the first element replaces the -1 start through
        /// Math.Max, and each later element is folded in with Math.Min. For ports {5001, 5000} the
        /// value goes -1 → 5001 → 5000. An empty array leaves -1.
        /// </summary>
        private int _GetInternalPort()
        {
            int v_Port = -1;
            for (int i = 0; i < this._Ports.Length; i++)
            {
                if (v_Port < 0)
                {
                    v_Port = Math.Max(v_Port, this._Ports[i]);
                }
                else
                {
                    v_Port = Math.Min(v_Port, this._Ports[i]);
                }
            }
            this._Logger.Debug("TCP listener is using port " + v_Port + " for internal loopback communication channel");
            return v_Port;
        }

        private void _AddServerSocket(IPAddress p_Addr, int p_Port)
        {
            // Any family other than IPv6 reaches _CreateServerSocket, which creates an
            // InterNetwork (IPv4) socket.
            if (p_Addr.AddressFamily != AddressFamily.InterNetworkV6)
            {
                this._ServerSockets.Add(this._CreateServerSocket(p_Addr, p_Port));
            }
        }

        private Socket _CreateServerSocket(IPAddress p_Addr, int p_Port)
        {
            Socket v_Socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            v_Socket.Bind(new IPEndPoint(p_Addr, p_Port));
            // Backlog of 5 pending connections; a Bind or Listen failure throws out of the
            // constructor.
            v_Socket.Listen(5);
            this._Logger.Info("listening socket on: " + v_Socket.LocalEndPoint);
            return v_Socket;
        }

        /// <summary>
        /// Called only by Terminate, to reach the loopback control socket from outside the listener
        /// thread.
        /// </summary>
        private Socket _CreateClientSocket(IPAddress p_Addr, int p_Port)
        {
            Socket v_Socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            v_Socket.Connect(new IPEndPoint(p_Addr, p_Port));
            this._Logger.Info("connected socket to: " + v_Socket.RemoteEndPoint);
            return v_Socket;
        }

        public static string Key(Socket p_Socket)
        {
            return p_Socket.RemoteEndPoint.ToString();
        }
        #endregion

        #region IDisposable Members

        ~CTcpListener()
        {

        }

        /// <summary>
        /// Releases nothing itself; the full set of sockets is closed by _Cleanup when ThreadMain
        /// leaves its loop.
        /// </summary>
        public void Dispose()
        {

        }

        #endregion

        #region IListener Members

        /// <summary>
        /// the _ConnectionAccept callback is implemented by user code
        /// to indicate to the listener thread wether to acept an
        /// incoming connection or not; if no connection accept callback
        /// is install all incoming connections are rejected.
        /// </summary>
        public event ConnectionAcceptHandler ConnectionAccept
        {
            add { this._ConnectionAccept += value; }
            remove { this._ConnectionAccept -= value; }
        }
        public event SocketClosedHandler ConnectionClosed
        {
            add { this._ConnectionClosed += value; }
            remove { this._ConnectionClosed -= value; }
        }
        public event DataRecvHandler DataRecv
        {
            add { this._DataRecv += value; }
            remove { this._DataRecv -= value; }
        }
        public int[] Ports
        {
            // Returns the array given to the constructor, not a copy.
            get { return this._Ports; }
        }

        public ILog Logger
        {
            get { return this._Logger; }
        }

        /// <summary>
        /// Runs one pass of the event loop: waits until a listening or client socket is readable,
        /// accepts on listening sockets and services client sockets. Returns true only when a
        /// client socket carried the terminate signal; an error during the wait returns false, so
        /// ThreadMain just calls again.
        /// </summary>
        public bool Listen()
        {
            bool v_Abort = false;

            // select removes those sockets from the list
            // that are not signaled for reading IO
            ArrayList v_Sockets = new ArrayList();
            foreach (Socket v_ServerSocket in this._ServerSockets)
            {
                v_Sockets.Add(v_ServerSocket);
            }
            // Client sockets are copied under the lock because RemoveConnection may change the
            // table from another thread.
            lock (this._Guard)
            {
                foreach (Socket v_ClientSocket in this._ClientSockets.Values)
                {
                    v_Sockets.Add(v_ClientSocket);
                }
            }

            try
            {
                // The timeout is in microseconds, so Int32.MaxValue gives a wait of about 35
                // minutes.
                Socket.Select(v_Sockets, null, null, Int32.MaxValue);
            }
            catch (ObjectDisposedException)
            {
                // a connection was removed by another thread; the list is rebuilt on the next call
                return false;
            }
            catch (SocketException)
            {
                // A socket error during the wait ends this pass without servicing any socket.
                return false;
            }
            {
                for (int i = 0; i < v_Sockets.Count; i++)
                {
                    Socket v_Socket = (Socket)v_Sockets[i];
                    // A readable listening socket means a pending connection; any other readable
                    // socket is an accepted client.
                    if (this._ServerSockets.Contains(v_Socket))
                    {
                        this._HandleReadableServerSocket(v_Socket);
                    }
                    else
                    {
                        // The flag is ORed, so a terminate seen on one socket is kept while the
                        // remaining readable sockets are still serviced.
                        v_Abort |= this._HandleReadableClientSocket(v_Socket);
                    }
                }
                return v_Abort;
            }
        }

        private void _HandleReadableServerSocket(Socket p_ReadableServerSocket)
        {
            Socket v_NewSocket;
            IPEndPoint v_IPEndPoint;

            // Select reported this socket readable, so a connection is waiting to be accepted.
            v_NewSocket = p_ReadableServerSocket.Accept();
            v_IPEndPoint = (IPEndPoint)v_NewSocket.RemoteEndPoint;
            this._Logger.Info("accepted connection from: " + v_IPEndPoint);
            // Loopback peers are the internal control channel and bypass the ConnectionAccept
            // callback; all other peers must be approved.
            if (v_IPEndPoint.Address.ToString().Equals("127.0.0.1"))
            {
                this._Logger.Debug("handling internal connection: " + v_IPEndPoint);
                this._AddConnection(v_NewSocket);
            }
            else
            {
                this._Logger.Debug("handling external connection: " + v_IPEndPoint);
                this._NotifyConnectionAccept(v_NewSocket);
            }
        }

        private void _NotifyConnectionAccept(Socket p_NewSocket)
        {

            if (this._ConnectionAccept != null)
            {
                // When the handler returns false, the socket is only logged and is not added to
                // the table, so Listen never polls it.
                bool v_UseConnection = this._ConnectionAccept(this, p_NewSocket);
                if (v_UseConnection == true)
                {
                    this._Logger.Info("listening on connection from: " + p_NewSocket.RemoteEndPoint);
                    this._AddConnection(p_NewSocket);
                }
                else
                {
                    this._Logger.Info("not listening on connection from: " + p_NewSocket.RemoteEndPoint);
                }

            }
            else
            {
                this._Logger.Warn("no handler for new connections installed - rejected connection from: " + p_NewSocket.RemoteEndPoint);
                // Without a handler the new socket is closed at once; because the peer is not
                // loopback, closing it also raises ConnectionClosed.
                this._DisposeSocket(ref p_NewSocket);
            }
        }

        /// <summary>
        /// Services one readable accepted socket and returns true if it carried the terminate
        /// signal. A readable socket with no bytes available has been closed by its peer and is
        /// disposed.
        /// </summary>
        private bool _HandleReadableClientSocket(Socket p_ReadableClientSocket)
        {
            bool v_Ret = false;

            IPEndPoint v_IPEndPoint = (IPEndPoint)p_ReadableClientSocket.RemoteEndPoint;
            if (v_IPEndPoint.Address.ToString().Equals("127.0.0.1"))
            {
                if (p_ReadableClientSocket.Available > 0)
                {
                    // Up to 10 bytes are read. The signal counts only when exactly 2 bytes arrive,
                    // 't' then 0xD, so a read that joins it with other bytes is not taken as
                    // shutdown.
                    byte[] v_TerminatorBuffer = new byte[10];
                    int v_ReceivedBytes = p_ReadableClientSocket.Receive(v_TerminatorBuffer);
                    if (v_ReceivedBytes > 0)
                    {
                        // if CTcpListener::Terminate() has been called, terminate listen() too
                        if (v_ReceivedBytes == 2)
                        {
                            if (v_TerminatorBuffer[0] == 't' && v_TerminatorBuffer[1] == 0xD)
                            {
                                v_Ret = true;
                            }
                        }
                        // send reply and flush receive buffer
                        p_ReadableClientSocket.Send(new byte[] { 0xD });
                    }
                }
                else
                {
                    this._DisposeSocket(ref p_ReadableClientSocket);
                }
            }
            else
            {
                if (p_ReadableClientSocket.Available > 0)
                {
                    // Without a DataRecv subscriber the bytes stay unread, so the socket shows as
                    // readable again on the next pass.
                    if (this._DataRecv != null)
                    {
                        // The subscriber reads from the socket itself; its bool result is not used
                        // here.
                        this._DataRecv(this, p_ReadableClientSocket);
                    }
                }
                else
                {
                    this._DisposeSocket(ref p_ReadableClientSocket);
                }
            }

            return v_Ret;
        }

        private void _DisposeSocket(ref Socket p_Socket)
        {
            // The error code, local endpoint and key are read before the socket is closed, because
            // a closed socket no longer gives them.
            int v_Error = (Int32)p_Socket.GetSocketOption(SocketOptionLevel.Socket, SocketOptionName.Error);
            String v_LocalEndPoint = p_Socket.LocalEndPoint.ToString();
            string v_Key = Key(p_Socket);
            // The entry is removed before the close, so GetConnection no longer returns this
            // socket.
            lock (this._Guard)
            {
                // remove from lookup table if existant
                if (this._ClientSockets.ContainsKey(v_Key) == true)
                {
                    this._ClientSockets.Remove(v_Key);
                }
            }

            // close and null socket
            this._CloseSocket(ref p_Socket);

            this._Logger.Debug(String.Format("closed socket {0} with error-code: {1}", v_LocalEndPoint, v_Error));
        }

        // the threads ThreadWork side main function, which implements the
        // main listen endless function. the endless loop is exited if the internal
        // loopback channel is signaled the TERMINATE mnemonic.
        //
        protected override void ThreadMain()
        {
            bool v_Abort = false;
            // repeats until shutdown is signalled on the internal loopback channel
            while (v_Abort == false)
            {
                v_Abort = this.Listen();
            }

            // Runs on the listener thread after the loop, so the sockets are closed by the thread
            // that polled them.
            this._Cleanup();
        }

        /// <summary>
        /// Stops the loop from another thread: it connects to the loopback control socket, sends
        /// the signal, and blocks until the listener thread replies, then calls the base Terminate.
        /// The listener needs two passes, one to accept this connection and one to read the signal.
        /// </summary>
        public override void Terminate()
        {
            // connect local client
            Socket v_Socket = this._CreateClientSocket(IPAddress.Parse("127.0.0.1"), this._GetInternalPort());
            // send our internal terminate signal 
            v_Socket.Send(new byte[] { (byte)CTcpListener.TERMINATE, 0xD });
            // block until ack-byte received
            byte[] v_Buffer = new byte[10];
            v_Socket.Receive(v_Buffer);
            // cleanup
            v_Socket.Close();
            v_Socket = null;

            base.Terminate();
        }

        #endregion

        #region Privates
        /// <summary>
        /// Guards _ClientSockets. The lock is reentrant, which RemoveConnection relies on when it
        /// calls _DisposeSocket while holding it.
        /// </summary>
        private object _Guard = new object();

        // this method closes all opened sockets and clears the sockets lookup table
        private void _Cleanup()
        {
            Socket v_ClientSocket;
            // Closing each client raises ConnectionClosed for non-loopback peers. The ref argument
            // nulls only the local variable, so the table is emptied by Clear afterwards.
            foreach (string v_Key in _ClientSockets.Keys)
            {
                v_ClientSocket = _ClientSockets[v_Key];
                this._CloseSocket(ref v_ClientSocket);
            }
            this._ClientSockets.Clear();

            // Listening sockets are closed without any callback.
            foreach (Socket v_ServerSocket in this._ServerSockets)
            {
                v_ServerSocket.Close();
            }
            this._ServerSockets.Clear();
        }

        /// <summary>
        /// True only when the key is present and its socket still reports Connected; a stored but
        /// disconnected socket gives false with a warning and stays in the table.
        /// </summary>
        public bool HasConnection(string p_Connection)
        {
            bool v_HasConnection = false;

            lock (this._Guard)
            {
                if (this._ClientSockets.ContainsKey(p_Connection))
                {
                    Socket v_Socket = this._ClientSockets[p_Connection];
                    v_HasConnection = v_Socket.Connected;
                    if (v_HasConnection == false)
                    {
                        this._Logger.Warn(String.Format("CTcpListener contains *not* connected socket for {0}", p_Connection));
                    }
                }
            }

            return v_HasConnection;
        }

        /// <summary>
        /// Returns null for an unknown key; a returned socket stays in the table and is also polled
        /// by the listener thread.
        /// </summary>
        public Socket GetConnection(string p_Destination)
        {
            Socket v_Connection = null;

            lock (this._Guard)
            {
                if (this._ClientSockets.ContainsKey(p_Destination))
                {
                    v_Connection = this._ClientSockets[p_Destination];
                }
            }

            return v_Connection;
        }

        /// <summary>
        /// Claiming adds no exclusive access here and returns the same socket as GetConnection.
        /// </summary>
        public Socket ClaimConnection(string p_Connection)
        {
            return this.GetConnection(p_Connection);
        }

        public void ReleaseConnection(string p_Connection)
        {
            // don't do anything as CTcpListener doesn't do any locking
        }

        /// <summary>
        /// Closes and removes the socket for this key, raising ConnectionClosed for a non-loopback
        /// peer; an unknown key is ignored.
        /// </summary>
        public void RemoveConnection(string p_Destination)
        {
            lock (this._Guard)
            {
                if (this._ClientSockets.ContainsKey(p_Destination))
                {
                    Socket v_Socket = this._ClientSockets[p_Destination];
                    this._DisposeSocket(ref v_Socket);

                    this._ClientSockets.Remove(p_Destination);
                }
            }
        }

        /// <summary>
        /// The close callback runs before Close because _SocketClosed reads RemoteEndPoint, which
        /// is no longer available once the socket is closed.
        /// </summary>
        private void _CloseSocket(ref Socket p_Socket)
        {
            this._SocketClosed(p_Socket);
            p_Socket.Close();
            p_Socket = null;
        }

        /// <summary>
        /// If the key is already present, the first socket is kept and the new one is not stored.
        /// </summary>
        private void _AddConnection(Socket p_Socket)
        {
            string v_Key = Key(p_Socket);

            lock (this._Guard)
            {
                if (this._ClientSockets.ContainsKey(v_Key) == false)
                {
                    this._ClientSockets.Add(v_Key, p_Socket);
                }
            }
        }

        /// <summary>
        /// Loopback control connections never raise ConnectionClosed.
        /// </summary>
        private void _SocketClosed(Socket p_Socket)
        {
            IPEndPoint v_IPEndPoint = (IPEndPoint)p_Socket.RemoteEndPoint;
            if (v_IPEndPoint.Address.ToString().Equals("127.0.0.1") == false)
            {
                if (this._ConnectionClosed != null)
                {
                    this._ConnectionClosed(this, p_Socket);
                }
            }
        }


        /// <summary>
        /// Configured listen ports, as given to the constructor.
        /// </summary>
        private int[] _Ports = null;

        private readonly ILog _Logger;
        // client sockets table
        private Dictionary<String, Socket> _ClientSockets = null;
        // list of server sockets
        private IList<Socket> _ServerSockets = null;

        // listener event callbacks
        private ConnectionAcceptHandler _ConnectionAccept;
        private SocketClosedHandler _ConnectionClosed;
        private DataRecvHandler _DataRecv;

        #endregion



    }
}
