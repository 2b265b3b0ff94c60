/*
 * Runs a UDP listener on a worker thread. ThreadMain calls Listen repeatedly, and Listen uses
 * Socket.Select over a set of bound IPv4 sockets, handing ready sockets to the DataRecv and
 * DataSend subscribers. Every configuration binds one loopback control socket. A server adds a
 * socket for each local host address on each configured port; a client adds one ephemeral command
 * socket. Terminate sends a kill packet to the control socket and waits for its acknowledgement.
 * The loop then ends and every socket is closed. In client mode, _WaitForResponse switches the
 * command socket between waiting to write and waiting to read.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using CyleNor.Api.AsyncSubsystem;
using CyleNor.Api.Logging;

namespace CyleNor.Api.Communication
{
    internal class CUdpListener : ThreadWork, IListener, IConnectionManager, IDisposable
    {
        #region Data members

        /// <summary>
        /// KILL and ACK are each sent as a two-byte control datagram followed by '\r'.
        /// </summary>
        private const char KILL = 'k';
        private const char ACK = 'a';

        private DataSendHandler _DataSendEvent;

        private DataRecvHandler _DataReceivedEvent;

        /// <summary>
        /// Gives the ports for RemoteEndPoint by index, and its largest entry sets the loopback
        /// control port.
        /// </summary>
        private int[] _Ports;
        /// <summary>
        /// Set to a parseable address only by the client constructor; RemoteEndPoint parses it on
        /// every call.
        /// </summary>
        private string _IPAddress;
        private bool _Server;

        /// <summary>
        /// Order matters: in client mode, Listen addresses index 0 (loopback control) and index 1
        /// (command socket) by position.
        /// </summary>
        private IList<Socket> _Sockets;

        /// <summary>
        /// Client-mode flag: when false, the command socket is watched for writability; when true,
        /// for readability.
        /// </summary>
        private bool _WaitForResponse;
        public event DataRecvHandler DataRecv
        {
            add { _DataReceivedEvent += value; }
            remove { _DataReceivedEvent -= value; }
        }
        public event DataSendHandler DataSend
        {
            add { _DataSendEvent += value; }
            remove { _DataSendEvent -= value; }
        }
        /// <summary>
        /// Builds the endpoint fresh each call; an index outside _Ports throws.
        /// </summary>
        public EndPoint RemoteEndPoint(int p_PortIndex)
        {
            IPAddress ip = IPAddress.Parse(_IPAddress);
            EndPoint ep = new IPEndPoint(ip, _Ports[p_PortIndex]);
            return ep;
        }
        public int[] Ports
        {
            get { return _Ports; }
        }



        private bool _Disposed;
        private readonly ILog _Logger;

        #endregion

        #region Constructor/Destructor/Dispose

        private CUdpListener(bool p_Server, string p_ThreadName, int[] p_Ports, string p_LoggerName)
            : base(p_ThreadName)
        {
            _Logger = LogManager.GetLogger(p_LoggerName);

            _Server = p_Server;
            _Ports = p_Ports;

            _Sockets = new List<Socket>();
        }

        private string Key(Socket p_Socket)
        {
            return p_Socket.LocalEndPoint.ToString();
        }

        public CUdpListener(string p_ThreadName, string p_IPAddress, int[] p_Ports, string p_LoggerName)
            :
                this(false, p_ThreadName, p_Ports, p_LoggerName)
        {
            _IPAddress = p_IPAddress;

            _WaitForResponse = false;

            AddUdpSocket(IPAddress.Parse("127.0.0.1"), GetInternalClientPort());
            // Port 0 lets the operating system pick a free port for the command socket.
            AddUdpSocket(IPAddress.Any, 0);
        }

        /// <summary>
        /// Because this is one above the server control port, a client and a server built from the
        /// same port list bind different loopback ports.
        /// </summary>
        private int GetInternalClientPort()
        {
            int i_InternalClientPort = GetInternalPort();
            i_InternalClientPort++;
            return i_InternalClientPort;
        }

        private int GetInternalServerPort()
        {
            int i_InternalPort = GetInternalPort();
            return i_InternalPort;
        }

        /// <summary>
        /// Returns the maximum port, starting from -1; for {5000, 5002} it returns 5002.
        /// </summary>
        private int GetInternalPort()
        {
            int i_InternalPort = -1;
            for (int i_Index = 0; i_Index < _Ports.Length; i_Index++)
            {
                i_InternalPort = Math.Max(i_InternalPort, _Ports[i_Index]);
            }
            return i_InternalPort;
        }

        public CUdpListener(string p_Name, int[] p_Ports, string p_LoggerName) : this(true, p_Name, p_Ports, p_LoggerName)
        {
            _IPAddress = string.Empty;

            // Resolves the local host's own addresses; with none, construction fails with
            // CExceptionCommunication.
            IPAddress[] i_AddrArray = Dns.GetHostAddresses(string.Empty);
            if (i_AddrArray.Length <= 0)
            {
                throw new CExceptionCommunication();
            }
            
            AddUdpSocket(IPAddress.Parse("127.0.0.1"), GetInternalServerPort());

            // Binds every port on every host address; IPv6 addresses are dropped by AddUdpSocket.
            for (int i_PortIndex = 0; i_PortIndex < _Ports.Length; i_PortIndex++)
            {
                int i_Port = _Ports[i_PortIndex];

                foreach (IPAddress IPAddr in i_AddrArray)
                {
                    AddUdpSocket(IPAddr, i_Port);
                }
            }
        } // constructor CUdpListener

        private void AddUdpSocket(IPAddress p_Addr, int p_Port)
        {
            // BindUdpSocket creates InterNetwork sockets only, so IPv6 addresses are skipped
            // rather than bound.
            if (p_Addr.AddressFamily != AddressFamily.InterNetworkV6)
            {
                Socket i_Socket = BindUdpSocket(p_Addr, p_Port);
                _Sockets.Add(i_Socket);
            }
        }

        private Socket BindUdpSocket(IPAddress p_Addr, int p_Port)
        {
            Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);

            // Bind throws a SocketException if the endpoint is already in use, which aborts the
            // constructor.
            socket.Bind(new IPEndPoint(p_Addr, p_Port));

            _Logger.Info("bind Udp socket to: " + Key(socket));

            return socket;
        }

        #endregion

        /// <summary>
        /// Does the listener maintain a connection to the requested destination?
        /// </summary>
        /// <param name="p_Connection">The (end-point string) of the requested connection.</param>
        /// <returns>True if there is a connection to the requested endpoint</returns>
        public bool HasConnection(string p_Connection)
        {

            // The first socket whose key matches decides the result: its Connected state, with a
            // warning logged when false. No match also yields false.
            bool b_HasConnection = false;
            
            lock (this)
            {
                foreach (Socket currentSocket in _Sockets)
                {
                    string i_EndPointKey = Key(currentSocket);

                    if (i_EndPointKey.Equals(p_Connection))
                    {
                        b_HasConnection = currentSocket.Connected;

                        if (b_HasConnection)
                        {
                            break;
                        }
                        else
                        {
                            _Logger.Warn(string.Format("CUdpListener contains a *not* connected socket for {0}", p_Connection));
                            break;
                        }
                        
                    }
                }

            } // lock

            return b_HasConnection;
        }

        /// <summary>
        /// Returns the first socket whose local endpoint string equals p_Destination, or null if
        /// none matches.
        /// </summary>
        public Socket GetConnection(string p_Destination)
        {
            Socket result = null;
            
            lock (this)
            {
                foreach (var currentSocket in _Sockets)
                {
                    string p_HostName = Key(currentSocket);

                    if (p_HostName.Equals(p_Destination))
                    {
                        result = currentSocket;
                        break;
                    }
                }
            }

            return result;
        }

        public Socket ClaimConnection(string p_Connection)
        {
            // No claim is recorded; this is a plain lookup.
            return GetConnection(p_Connection);
        }

        public void ReleaseConnection(string p_Connection)
        {
        }


        #region ThreadWork methods
        /// <summary>
        /// This is the loop which tests all hosts if they have anything to transmit to. 
        /// See http://msdn.microsoft.com/en-us/library/system.net.sockets.socket.select%28v=vs.110%29.aspx 
        /// for an example how to use the next call...
        /// </summary>
        /// <returns> Returns true if the kill signal was received. </returns>
        public bool Listen()
        {
            // One pass of the listener loop; it returns true only when a kill packet was read on a
            // control socket.
            bool result = false;
            
            var i_ReadSocketList = new ArrayList();
            var i_WriteSocketList = new ArrayList();

            // Start the select call of sockets.
            // The "Socket.Select()" method sets Sockets in the ReadSocketList and WriteSocketList.
            // The method will return when incoming data is found.

            // Retrieve the sockets list that we will poll here
            if (_Server)
            {
                // A server watches every socket, the control socket included, for incoming data
                // only.
                foreach (Socket socket in _Sockets)
                {
                    i_ReadSocketList.Add(socket);
                }
            }
            else
            {
                // in here we need the "PublishData" listen port socket first and then the "CommandData"
                i_ReadSocketList.Add(_Sockets[0]);       // "PublishData"
                if (!_WaitForResponse)
                {
                    i_WriteSocketList.Add(_Sockets[1]);  // "CommandData"
                }
                else
                {
                    i_ReadSocketList.Add(_Sockets[1]);   // "CommandData"
                }
            }


            // Select removes the sockets that are not ready from each list, so the loops below see
            // only ready sockets.
            Socket.Select(i_ReadSocketList, i_WriteSocketList, null, int.MaxValue);

            for (int i = 0; i < i_ReadSocketList.Count; i++)
            {
                var currentSocket = (Socket)i_ReadSocketList[i];
                // Combining with OR lets a kill packet end the loop while the other ready sockets
                // in the same pass are still handled.
                result |= _HandleReadableSocket(currentSocket);
            }

            for (var i = 0; i < i_WriteSocketList.Count; i++)
            {
                var currentSocket = (Socket) i_WriteSocketList[i];
                // The DataSend result becomes _WaitForResponse, so a true return moves the command
                // socket to the read list on the next pass.
                _WaitForResponse = _HandleWritableSocket(currentSocket);
            }

            return result;
        }

        private bool _HandleWritableSocket(Socket p_Socket)
        {
            bool b_ContinueRunningCallback = true;
            // With no subscriber this returns true, which puts the client into waiting for a
            // response.
            if (_DataSendEvent != null)
            {
                b_ContinueRunningCallback = _DataSendEvent.Invoke(this, p_Socket);
            }
            
            return b_ContinueRunningCallback;
        }

        private bool _HandleReadableSocket(Socket p_Socket)
        {
            var result = false;

            var i_LocalHost = (IPEndPoint)p_Socket.LocalEndPoint;

            // When there is data than first check for kill the listener signal
            if (i_LocalHost.Address.ToString().Equals("127.0.0.1"))
            {
                // A buffer of 65535 bytes covers the largest UDP payload, so one ReceiveFrom takes
                // the whole datagram.
                var i_KillBuffer = new byte[ushort.MaxValue];
                EndPoint ep = new IPEndPoint(IPAddress.Any, 0);
                // ep is overwritten with the sender's address, which the acknowledgement is sent
                // back to.
                var i_KillBufferValueCount = p_Socket.ReceiveFrom(i_KillBuffer, ref ep);
                
                // here is kill data
                if (i_KillBufferValueCount == 2)
                {
                    // Only an exact two-byte datagram 'k','\r' counts as a kill; any other control
                    // datagram is acknowledged and ignored.
                    result = ((i_KillBuffer[0] == KILL) && (i_KillBuffer[1] == '\r'));
                }

                // send "acknowledge" for each command
                var i_SendBuffer = new byte[] { (byte)ACK, (byte)'\r' };
                // Terminate blocks on this reply, so the acknowledgement goes out before the loop
                // exits.
                p_Socket.SendTo(i_SendBuffer, ep);
            }
            else
            {
                if (_DataReceivedEvent != null)
                {
                    // Reading the datagram is left to the DataRecv handler, and its return value
                    // is passed up as the kill result.
                    result = _DataReceivedEvent.Invoke(this, p_Socket);
                }                

                // Any data datagram clears the wait, so the next client pass watches the command
                // socket for writability again.
                _WaitForResponse = false;
            }
            return result;
        }

        #endregion

        // The host can request to remove its connection
        // used when the host gets ECONNRESET from a send operation
        // which should terminate the connection
        public void RemoveConnection(string p_Destination)
        {
        }

        /// <summary>
        /// The kill is sent from a temporary ephemeral socket. Receiving the acknowledgement
        /// confirms the listener thread has read the kill before base.Terminate is called.
        /// </summary>
        public override void Terminate()
        {
            // Bind to a port and open up a socket to kill the listener
            Socket socket = BindUdpSocket(IPAddress.Any, 0);

            // Compose kill packet
            byte[] i_SendBuffer, i_KillBuffer = new byte[2];
            i_SendBuffer = new byte[] { (byte)KILL, (byte)'\r' };

            // Use a listening socket as the special addressee
            IPAddress i_IPAddr = IPAddress.Parse("127.0.0.1");

            // The target port matches the control port chosen by the constructor for this mode.
            EndPoint ep = new IPEndPoint(i_IPAddr, _Server ? GetInternalServerPort() : GetInternalClientPort());
            // Send the kill packet
            socket.SendTo(i_SendBuffer, ep);

            // wait for the "acknowledge" response for the kill command
            socket.ReceiveFrom(i_KillBuffer, ref ep);

            // Call the base class to do the other work
            base.Terminate();

            _DisposeSocket(ref socket);
        }

        public void Join()
        {
            // Unlike Terminate, sends no kill packet before calling base.Terminate.
            base.Terminate();
        }

        protected override void ThreadMain()
        {
            // Stops after the first pass whose Listen returns true.
            for (var done = false; !done; done = Listen())
            {
            }

            _Logger.Info("UdpListener terminates");

            // Sockets are closed here on the listener thread, after the loop has stopped selecting
            // on them.
            _Cleanup();
        }

        #region Dispose

        public void Dispose()
        {
            // Dispose(true) only sets _Disposed; it closes no sockets.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            if (!_Disposed) 
            {
                _Disposed = true;
            }
        }

        #endregion

        private void _Cleanup()
        {
            Socket llSocket;

            foreach (var lSocket in _Sockets)
            {
                // A foreach variable cannot be passed by ref, so it is copied to a local first.
                // Nulling that local leaves the list untouched, which is why the list is cleared
                // afterwards.
                llSocket = lSocket;
                _DisposeSocket(ref llSocket);
            }

            _Sockets.Clear();
        }

        private void _DisposeSocket(ref Socket p_Socket )
        {
            // A null reference is skipped.
            if (p_Socket != null)
            {
                // Make sure the connection is closed properly
                var socketType = (int) p_Socket.GetSocketOption(SocketOptionLevel.Socket, SocketOptionName.Error);
                _CloseSocket(ref p_Socket);
            }
        }

        private void _CloseSocket(ref Socket p_Socket)
        {
            p_Socket.Close();
            // Assigning through ref clears the caller's variable, not just the parameter.
            p_Socket = null;
        }
    }
}
