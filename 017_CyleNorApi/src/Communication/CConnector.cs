using CyleNor.Api.AsyncSubsystem;
using CyleNor.Api.Logging;
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Threading;


#if !LHT
namespace CyleNor.Api.Communication
#else
namespace CyleNor.Api.CommunicationStation
#endif
{
    /// <summary>
    /// Internal class supporting connect, disconnect, listening and monitoring of connections
    /// as specified by IConnectionManager interface. The receive, as well as the close handlers
    /// are dispatched synchronously to whomever has claimed the connection. This is in contrast
    /// to the CAsyncConnector class, where the respective handlers are dispatched asynchronously.
    /// Both CAsyncConnector and CConnector clients can be supported in parallel when using the
    /// CCommunicator like in every CController/CConnection of CyleNor or in the LHT.
    /// </summary>
    internal class CConnector : IConnectionManager, IDisposable
    {
        #region Members
        private readonly object _Guard = new object();
        private readonly ILog _Logger = LogManager.GetLogger("Communication");

        /// <summary>
        /// Connections of respective connection names
        /// </summary>
        private Dictionary<string, Socket> _Connections;

        /// <summary>
        /// Claim state of respective connection names
        /// </summary>
        private Dictionary<string, bool> _Claimed;

        /// <summary>
        /// Pending async connect or disconnect
        /// </summary>
        private SyncObject _SyncObjPending;
        private IAsyncResult _AsyncResult;
        
        /// <summary>
        /// Monitor instance
        /// </summary>
        private CConnectionMonitor _Monitor;

        /// <summary>
        /// Events of connection management
        /// </summary>
        private ConnectionClosedHandler _ConnectionClosed;
        private DataReceivedHandler _DataReceived;
        private bool _Disposed;
        #endregion

        #region Construction
        public CConnector()
        {
            _AsyncResult = null;
            _SyncObjPending = null;

            _Connections = new Dictionary<string, Socket>();
            _Claimed = new Dictionary<string, bool>();
        }

        public void Dispose()
        {
            _Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion

        #region IConnectionManager Members

        public event ConnectionClosedHandler ConnectionClosed
        {
            add { _ConnectionClosed += value; }
            remove { _ConnectionClosed -= value; }
        }

        public event DataReceivedHandler DataReceived
        {
            add { _DataReceived += value; }
            remove { _DataReceived -= value; }
        }

        public bool HasConnection(string p_Connection)
        {
            // assume false
            bool f_Result = false;
#if !LHT
            lock (_Guard)
#else
            Monitor.Enter(_Guard);
            try
#endif
            {
                if (_Connections.ContainsKey(p_Connection))
                {
                    // verify connection state
                    Socket f_Sd = _Connections[p_Connection];
                    f_Result = f_Sd.Connected;

                    if (!f_Result)
                    {
                        _Logger.Warn(string.Format("CConnector contains a *not* connected socket for {0}", p_Connection));
                    }
                }
            }
#if LHT
            finally
            {
                Monitor.Exit(_Guard);
            }
#endif
            return f_Result;
        }

        public Socket GetConnection(string p_Destination)
        {
            Socket f_Socket = null;

#if !LHT
            lock (_Guard)
#else
            Monitor.Enter(_Guard);
            try
#endif
            {
                if (_Connections.ContainsKey(p_Destination))
                {
                    f_Socket = _Connections[p_Destination];
                }
            }
#if LHT
            finally
            {
                Monitor.Exit(_Guard);
            }
#endif
            return f_Socket;
        }

        public void RemoveConnection(string p_Destination)
        {
#if !LHT
            lock (_Guard)
#else
            Monitor.Enter(_Guard);
            try
#endif
            {
                if (_Connections.ContainsKey(p_Destination))
                {
                    if (_Monitor != null)
                    {
                        _Monitor.RemoveConnection(p_Destination);
                    }
                    _RemoveConnection(p_Destination, true);
                }
            }
#if LHT
            finally
            {
                Monitor.Exit(_Guard);
            }
#endif
        }

        public SyncObject AsyncRemoveConnection(string p_Destination)
        {
            SyncObject f_SyncObjPending = new SyncObject();
#if !LHT
            lock (_Guard)
#else
            Monitor.Enter(_Guard);
            try
#endif
            {
                // dispose virtual connection
                if (_Connections.ContainsKey(p_Destination)) // connected
                {
                    Socket f_Sd = _Connections[p_Destination];
                    string f_Name = f_Sd.LocalEndPoint.ToString();

                    if (_Monitor != null)
                    {
                        _Monitor.RemoveConnection(p_Destination);
                    }

                    try
                    {
                        _SyncObjPending = f_SyncObjPending;
                        _AsyncResult = f_Sd.BeginDisconnect(true, _cbDisconnected, p_Destination);
                        _Logger.Debug(string.Format("begin of async disconnect {0} of {1}", p_Destination, f_Name));
                    }
                    catch (Exception f_Exception)
                    {
                        _Logger.Error(string.Format("begin of async disconnect {0} of {1} failed", p_Destination, f_Name), f_Exception);
                        _SyncObjPending = null;
                        _AsyncResult = null;

                        _RemoveConnection(p_Destination, false);
                        f_SyncObjPending.AttachException(f_Exception);
                    }
                }
            }
#if LHT
            finally
            {
                Monitor.Exit(_Guard);
            }
#endif
            return f_SyncObjPending;
        }

        /// <summary>
        /// Releases the socket opened for the destination
        /// </summary>
        /// <param name="p_Destination">String of destination IP address. This is found as key in the _Connections Array</param>
        /// <param name="p_GracefulShutdown">Executes a gracefull closing with shutdown and flushing data or simply frees the socket</param>
        private void _RemoveConnection(string p_Destination, bool p_GracefulShutdown)
        {
            if (_Connections.ContainsKey(p_Destination))
            {
                try
                {
                    Socket f_Sd = _Connections[p_Destination];

                    // make sure the monitor cares about this socket
                    if (_Monitor != null)
                    {
                        _Monitor.Suspend(f_Sd);
                    }
                    _DisposeSocket(ref f_Sd, p_GracefulShutdown);
                }
                finally
                {
                    _Connections.Remove(p_Destination);
                    _Claimed.Remove(p_Destination);
                }
            }
        }

        public SyncObject CreateConnection(string p_Destination, AddressFamily p_AddressFamily, SocketType p_SocketType, ProtocolType p_ProtocolType, string p_IpAddress, int p_Port)
        {
            SyncObject f_SyncObjPending = new SyncObject();
            _Logger.Info("Create connection to " + p_IpAddress);

#if !LHT
            lock (_Guard)
#else
            Monitor.Enter(_Guard);
            try
#endif
            {
                Socket f_Sd = null;
                try
                {
                    f_Sd = new Socket(p_AddressFamily, p_SocketType, p_ProtocolType);

                    // set TCP receive buffer size
                    SetRecvBufferSize(f_Sd, 131072);

                    IPAddress f_IpAddress = IPAddress.Parse(p_IpAddress);
                    _Connections.Add(p_Destination, f_Sd);
                    _Claimed.Add(p_Destination, false);

                    // async connect
                    _SyncObjPending = f_SyncObjPending;
                    _AsyncResult = f_Sd.BeginConnect(new IPEndPoint(f_IpAddress, p_Port), new AsyncCallback(_cbConnected), p_Destination);

                    _Logger.Debug(string.Format("begin of async connect to {0} port {1}", p_IpAddress, p_Port));
                }
                catch (Exception f_Exception)
                {
                    _Logger.Error(string.Format("failed to async connect to {0} port {1}", p_IpAddress, p_Port), f_Exception);
                    _SyncObjPending = null;
                    _AsyncResult = null;

                    if (f_Sd != null && _Connections.ContainsKey(p_Destination) && _Connections[p_Destination] == f_Sd)
                    {
                        _RemoveConnection(p_Destination, false);
                    }
                    else
                    {
                        _DisposeSocket(ref f_Sd, false);
                    }
                    f_SyncObjPending.AttachException(f_Exception);
                }
            }
#if LHT
            finally
            {
                Monitor.Exit(_Guard);
            }
#endif
            return f_SyncObjPending;
        }

        /// <summary>
        /// Set the receive buffer size of the specified socket
        /// to the new value.
        /// </summary>
        /// <param name="p_Sd">socket to act on</param>
        /// <param name="p_NewSize">new size in bytes</param>
        private void SetRecvBufferSize(Socket p_Sd, int p_NewSize)
        {
            // query current size
            int f_RecvBufferSize = (int)p_Sd.GetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReceiveBuffer);
            // need to change ?
            if (f_RecvBufferSize != p_NewSize)
            {
                // change size to new value;
                p_Sd.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReceiveBuffer, p_NewSize);

                // get resulting size
                f_RecvBufferSize = (int)p_Sd.GetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReceiveBuffer);
            }
            _Logger.Debug(string.Format("TCP recv buffer size={0}", f_RecvBufferSize));
        }

        public void EnableKeepAlive(string p_Destination, uint p_KeepaliveTimeMs, uint p_KeepaliveIntervalMs)
        {
#if !LHT
            lock (_Guard)
#else
            Monitor.Enter(_Guard);
            try
#endif
            {
                if (_Connections.ContainsKey(p_Destination))
                {
                    Socket f_Sd = _Connections[p_Destination];

                    SetTcpKeepAlive(f_Sd, p_KeepaliveTimeMs, p_KeepaliveIntervalMs);
                }
            }
#if LHT
            finally
            {
                Monitor.Exit(_Guard);
            }
#endif
        }

        /// <summary>
        /// Enable TCP Keepalive on the specfied socket
        /// </summary>
        /// <param name="p_Socket">socket</param>
        /// <param name="p_KeepaliveTimeMs">enage keepalive after this long silence</param>
        /// <param name="p_KeepaliveIntervalMs">send keepalive after this interval again</param>
        private void SetTcpKeepAlive(Socket p_Socket, uint p_KeepaliveTimeMs, uint p_KeepaliveIntervalMs)
        {
            if (Type.GetType("Mono.Runtime") != null)      // Unix: keepalive not configurable, defaults to 2h.
            {
                try
                {
                    p_Socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.KeepAlive, 1);
                    _Logger.Info(string.Format("enabled KeepAlive on {0}", p_Socket.LocalEndPoint));
                }
                catch (Exception f_Exception)
                {
                    _Logger.Error(string.Format("failed to enable KeepAlive on socket {0}", p_Socket.LocalEndPoint), f_Exception);
                }
            }
            else        // Windows: keepalive time/interval configurable
            {
                byte[] f_KeepaliveOptions = new byte[Marshal.SizeOf((uint)0) * 3];

                try
                {
                    // pack keepalive options
                    // Beware: uint might have different sizes on different platforms
                    BitConverter.GetBytes(p_KeepaliveTimeMs).CopyTo(f_KeepaliveOptions, 0);
                    BitConverter.GetBytes(p_KeepaliveTimeMs).CopyTo(f_KeepaliveOptions, Marshal.SizeOf((uint)0));
                    BitConverter.GetBytes(p_KeepaliveIntervalMs).CopyTo(f_KeepaliveOptions, Marshal.SizeOf((uint)0) * 2);

                    // now set the options
                    p_Socket.IOControl(IOControlCode.KeepAliveValues, f_KeepaliveOptions, null);
                    _Logger.Info(string.Format("enabled KeepAlive options time={0} interval={1} on socket {2}", p_KeepaliveTimeMs, p_KeepaliveIntervalMs, p_Socket.LocalEndPoint));
                }
                catch (Exception f_Exception)
                {
                    _Logger.Error(string.Format("failed to set KeepAlive options time={0} interval={1} on socket {2}", p_KeepaliveTimeMs, p_KeepaliveIntervalMs, p_Socket.LocalEndPoint), f_Exception);
                }
            }
        }

        public bool AbortConnect(string p_Destination)
        {
            bool f_Connecting = false;

#if !LHT
            lock (_Guard)
#else
            Monitor.Enter(_Guard);
            try
#endif
            {
                if (_SyncObjPending != null && _AsyncResult != null)
                {
                    if (_Connections.ContainsKey(p_Destination))
                    {
                        try
                        {
                            _Logger.Debug(string.Format("try to abort async connect {0} of {1}", p_Destination, "unconnected socket"));
                            _RemoveConnection(p_Destination, false);
                            _Logger.Debug(string.Format("abort async connect {0} of {1} succeeded", p_Destination, "unconnected socket"));
                            _SyncObjPending.SignalCompletion();
                        }
                        catch (Exception f_Exception)
                        {
                            _Logger.Error(string.Format("abort async connect {0} of {1} failed", p_Destination, "unconnected socket"), f_Exception);
                            _RemoveConnection(p_Destination, false);
                            _SyncObjPending.AttachException(f_Exception);
                        }
                        finally
                        {
                            _SyncObjPending = null;
                            _AsyncResult = null;
                            f_Connecting = true;
                        }
                    }
                }
            }
#if LHT
            finally
            {
                Monitor.Exit(_Guard);
            }
#endif
            return f_Connecting;
        }

        public bool AbortDisconnect(string p_Destination)
        {
            bool f_Disconnecting = false;

#if !LHT
            lock (_Guard)
#else
            Monitor.Enter(_Guard);
            try
#endif
            {
                if (_SyncObjPending != null && _AsyncResult != null)
                {
                    if (_Connections.ContainsKey(p_Destination))
                    {
                        Socket f_Sd = _Connections[p_Destination];
                        string f_Name = GetEndPointName(f_Sd);
                        try
                        {
                            _Logger.Debug(string.Format("try to abort async disconnect of {0} from {1}", p_Destination, f_Name));
                            _RemoveConnection(p_Destination, false);
                            _Logger.Debug(string.Format("abort async disconnect of {0} from {1} succeeded", p_Destination, f_Name));
                            _SyncObjPending.SignalCompletion();
                        }
                        catch (Exception f_Exception)
                        {
                            _Logger.Error(string.Format("abort async disconnect of {0} from {1} failed", p_Destination, f_Name), f_Exception);
                            _RemoveConnection(p_Destination, false);
                            _SyncObjPending.AttachException(f_Exception);
                        }
                        finally
                        {
                            _SyncObjPending = null;
                            _AsyncResult = null;
                            f_Disconnecting = true;
                        }
                    }
                }
            }
#if LHT
            finally
            {
                Monitor.Exit(_Guard);
            }
#endif
            return f_Disconnecting;
        }

        private string GetEndPointName(Socket p_Sd)
        {
            string f_Name;
            if (p_Sd.Connected)
            {
                f_Name = p_Sd.RemoteEndPoint.ToString();
            }
            else
            {
                f_Name = string.Format("{0} - not connected", p_Sd.LocalEndPoint);
            }
            return f_Name;
        }

        public void MonitorConnections()
        {
            if (!IsMonitoring)
            {
                // there is no async callback involved while terminating the monitor
                _Monitor = new CConnectionMonitor(this, "CyleNor.Core.Communication.CConnector.CConnectionMonitor");

                // closing a monitored connection calls CController.ConnectionClosedHandler
                _Monitor.SocketClosed += new SocketClosedHandler(_cbSocketClosed);

                // receiving data calls CController.DataReceivedHandler
                _Monitor.DataRecv += new DataRecvHandler(_cbDataRecv);

                _Monitor.Start();
            }
        }

        public void UnmonitorConnections()
        {
            if (IsMonitoring)
            {
                // enqueue termination request for monitor
                _Monitor.Terminate();

                // no more databack reception after this
                _Monitor.SocketClosed -= new SocketClosedHandler(_cbSocketClosed);
                _Monitor.DataRecv -= new DataRecvHandler(_cbDataRecv);

                // join with monitor is also quite acceptably performed due to the non-blocking nature of the monitor
                _Monitor.Dispose();
                _Monitor = null;
            }
        }

        public bool IsMonitoring
        {
            get
            {
                return (_Monitor != null);
            }
        }

        public Socket ClaimConnection(string p_Destination)
        {
            Socket f_Socket = GetConnection(p_Destination);
            lock (f_Socket)
            {
                // Indicate external take control of socket. The monitor will not overlap the async receive in this connection
                // since _Claimed is checked in CConnectionMonitor.ActivateReceive().
                _Claimed[p_Destination] = true;

                if (_Monitor != null)
                {
                    _Monitor.ClaimConnection(p_Destination);
                }
            }
            return f_Socket;
        }

        public void ReleaseConnection(string p_Destination)
        {
            Socket f_Socket = GetConnection(p_Destination);
            lock (f_Socket)
            {
                if (_Monitor != null)
                {
                    _Monitor.ReleaseConnection(p_Destination);
                }

                _Claimed[p_Destination] = false;
            }
        }

        public List<Socket> GetConnections()
        {
            List<Socket> f_Connections = new List<Socket>();
#if !LHT
            lock (_Guard)
#else
            Monitor.Enter(_Guard);
            try
#endif
            {
                foreach (Socket f_Sd in _Connections.Values)
                {
                    f_Connections.Add(f_Sd);
                }
            }
#if LHT
            finally
            {
                Monitor.Exit(_Guard);
            }
#endif
            return f_Connections;
        }
        #endregion

        #region private members
        /// <summary>
        /// async callback to tcp socket BeginConnect
        /// must access string p_SyncString to maintain consistency
        /// </summary>
        /// <param name="p_AsyncResult"></param>
        private void _cbConnected(IAsyncResult p_AsyncResult)
        {
            if (!Thread.CurrentThread.IsThreadPoolThread)
            {
                AsyncCallback f_AsyncCallback = new AsyncCallback(_cbConnected);
                f_AsyncCallback.BeginInvoke(p_AsyncResult, null, null);

                return;
            }

            string f_Name = p_AsyncResult.AsyncState as string;
#if !LHT
            lock (_Guard)
#else
            Monitor.Enter(_Guard);
            try
#endif
            {
                // only try to handle the event if connection is still pending
                if (_SyncObjPending != null && _AsyncResult != null && _Connections.ContainsKey(f_Name))
                {
                    // get the socket
                    Socket f_Sd = _Connections[f_Name];
                    string f_EndPoint = f_Sd.LocalEndPoint.ToString();

                    try
                    {
                        _Logger.Debug(string.Format("try to end async connect {0}", f_Name));
                        f_Sd.EndConnect(p_AsyncResult);
                        _Logger.Debug(string.Format("end async connect {0} of {1} succeeded", f_Name, f_EndPoint));
                        _SyncObjPending.SignalCompletion();
                    }
                    catch (Exception f_Exception)
                    {
                        _Logger.Error(string.Format("end async connect {0} of {1} failed", f_Name, f_EndPoint), f_Exception);
                        _RemoveConnection(f_Name, false);
                        _SyncObjPending.AttachException(f_Exception);
                    }
                    finally
                    {
                        _SyncObjPending = null;
                        _AsyncResult = null;
                    }
                }
            }
#if LHT
            finally
            {
                Monitor.Exit(_Guard);
            }
#endif
        }

        /// <summary>
        /// async callback to tcp socket BeginDisconnect
        /// must access string p_SyncString to maintain consistency
        /// </summary>
        /// <param name="p_AsyncResult"></param>
        private void _cbDisconnected(IAsyncResult p_AsyncResult)
        {
            if (!Thread.CurrentThread.IsThreadPoolThread)
            {
                AsyncCallback f_AsyncCallback = new AsyncCallback(_cbDisconnected);
                f_AsyncCallback.BeginInvoke(p_AsyncResult, null, null);

                return;
            }
            string f_Name = p_AsyncResult.AsyncState as string;
#if !LHT
            lock (_Guard)
#else
            Monitor.Enter(_Guard);
            try
#endif
            {
                // only try to handle the event if connection is still pending
                if(_SyncObjPending != null && _AsyncResult != null && _Connections.ContainsKey(f_Name))
                {
                    // get the socket
                    Socket f_Sd = _Connections[f_Name];
                    string f_EndPoint = "undefined";

                    try
                    {
                        f_EndPoint = f_Sd.LocalEndPoint.ToString(); //throws SocketException
                        _Logger.Debug(string.Format("try to end async disconnect {0}", f_Name));
                        f_Sd.EndDisconnect(_AsyncResult);
                        _RemoveConnection(f_Name,true);
                        _Logger.Debug(string.Format("end async disconnect {0} of {1} succeeded", f_Name, f_EndPoint));
                        _SyncObjPending.SignalCompletion();
                    }
                    catch (Exception f_Exception)
                    {
                        _Logger.Error(string.Format("end async disconnect {0} of {1} failed", f_Name, f_EndPoint), f_Exception);
                        _RemoveConnection(f_Name, false);
                        _SyncObjPending.AttachException(f_Exception);
                    }
                    finally
                    {
                        _SyncObjPending = null;
                        _AsyncResult = null;
                    }
                }
            }
#if LHT
            finally
            {
                Monitor.Exit(_Guard);
            }
#endif
        }

        /// <summary>
        /// Releases the connection depending on graceful shutdown or not
        /// </summary>
        /// <param name="p_Socket">p_Socket to dispose</param>
        /// <param name="p_GracefulShutdown">If true, method will try to execute a graceful shutdown instead of void the socket</param>
        private void _DisposeSocket(ref Socket p_Socket, bool p_GracefulShutdown)
        {
            if (p_Socket != null)
            {
                try
                {
                    if (p_GracefulShutdown && p_Socket.Connected)
                    {
                        p_Socket.Shutdown(SocketShutdown.Both);
                    }
                    p_Socket.Close();
                }
                catch (Exception f_Exception)
                {
                    _Logger.Error("Failed to dispose socket", f_Exception);
                }
                p_Socket = null;
            }
        }

        /// <summary>
        /// communicates a closed connection from the connection socket monitor
        /// </summary>
        /// <param name="p_ConnSocket">socket p_ConnSocket</param>
        /// <returns>if true, the p_ConnSocket will be closed and removed from the list of monitored connections</returns>
        private bool _cbSocketClosed(IListener p_Listener, Socket p_ConnSocket)
        {
            bool f_Result = false;
            lock (p_ConnSocket)
            {
                if (_ConnectionClosed != null)
                {
                    string f_Connection = _GetConnection(p_ConnSocket);
                    f_Result = _ConnectionClosed(this, f_Connection);
                }
            }
            return f_Result;
        }

        /// <summary>
        /// communicates incoming new data from the connection socket monitor
        /// </summary>
        /// <param name="p_ConnSocket">socket p_ConnSocket</param>
        /// <returns>if true, the p_ConnSocket will be closed and removed from the list of monitored connections</returns>
        private bool _cbDataRecv(IListener p_Listener, Socket p_ConnSocket)
        {
            // allow removal if receive callback returns true
            bool f_Result = false;

            // enforce mutual exclusion of _cbDataRecv and ClaimConnection
            lock (p_ConnSocket)
            {
                if (_DataReceived != null)
                {
                    // claim the connection while the receive callback is evaluated
                    string f_Connection;
#if !LHT
                    lock (_Guard)
#else
                    Monitor.Enter(_Guard);
                    try
#endif
                    {
                        f_Connection = _GetConnection(p_ConnSocket);
                        if (_Claimed.ContainsKey(f_Connection))
                        {
                            _Claimed[f_Connection] = true;
                        }
                    }
#if LHT
                    finally
                    {
                        Monitor.Exit(_Guard);
                    }
#endif

                    // call the receive callback handler
                    f_Result = _DataReceived(this, f_Connection);
                }
            }

            return f_Result;
        }

        /// <summary>
        /// call from callbacks that only have the socket to work with. Find the respective connection name as a key fro this socket.
        /// this is necessary because the socket cannot provide the destination is has been created for.
        /// </summary>
        /// <param name="p_ConnSocket">socket as passed to callbacks</param>
        /// <returns>connection name as used for external use</returns>
        private string _GetConnection(Socket p_ConnSocket)
        {
            string f_Connection = string.Empty;
            foreach (KeyValuePair<string, Socket> f_Entry in _Connections)
            {
                if (f_Entry.Value == p_ConnSocket)
                {
                    f_Connection = f_Entry.Key;
                    break;
                }
            }
            return f_Connection;
        }

        private void _Dispose(bool p_Disposing)
        {
            if (!_Disposed)
            {
                if (p_Disposing)
                {
                    Socket f_Sd;

#if !LHT
                    lock (_Guard)
#else
                    Monitor.Enter(_Guard);
                    try
#endif
                    {
                        _Claimed.Clear();
                        _Claimed = null;

                        // close the tcp sockets
                        foreach (KeyValuePair<string, Socket> f_Connection in _Connections)
                        {
                            f_Sd = f_Connection.Value;
                            _DisposeSocket(ref f_Sd, false);
                        }

                        _Connections.Clear();
                        _Connections = null;
                    }
#if LHT
                    finally
                    {
                        Monitor.Exit(_Guard);
                    }
#endif
                }
                _Disposed = true;
            }
        }

        #endregion
    }
}
