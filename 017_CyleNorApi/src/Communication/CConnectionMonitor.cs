/*
 * Watches a set of TCP sockets on its own worker thread, raising DataRecv when one has bytes to
 * read and SocketClosed when one is readable but holds no bytes. The worker blocks in
 * Socket.Select, so each change to the monitored list is followed by a two-byte command sent over
 * a loopback connection to an internal listening socket, which wakes Select so the next pass
 * rebuilds its list. Claim and Release let other threads take a socket out of monitoring while
 * they use it and put it back afterwards. Start loads the connector's sockets before the thread
 * runs, and Terminate sends a terminate command, waits for its acknowledgement, then calls the
 * base Terminate.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Collections;
using System.Collections.Generic;
using System.Threading;

using CyleNor.Api.Configuration;
using CyleNor.Api.Logging;
using CyleNor.Api.AsyncSubsystem;

namespace CyleNor.Api.Communication
{
	internal class CConnectionMonitor : ThreadWork, IListener, IConnectionManager, IDisposable
	{
		/// <summary>
		/// Sent as the first of two bytes, followed by a carriage return (13); the worker ends its
		/// loop only when exactly these two bytes arrive in one receive.
		/// </summary>
		private const char TERMINATE = 't';					// internal command to terminate monitoring
		/// <summary>
		/// The worker only acknowledges this command; its effect is that Select returns and the
		/// next pass picks up the changed list.
		/// </summary>
		private const char WAKEUP = 'w';					// internal command to wakeup monitoring
		private CConnector _Connector = null;				// connector
		private DataRecvHandler _DataRecvEvent;				// callback event to announce data receipt
		private SocketClosedHandler _SocketClosedEvent;		// callback event to tell if socket is closed
		private readonly object _ThisLock = new object();
		private Socket _InternalServerChannel = null;		// internal server channel
		/// <summary>
		/// Created by the first _Signal and guarded by _ThisLock, so commands and their replies
		/// never interleave.
		/// </summary>
		private Socket _InternalClientEndPoint = null;		// internal client endpoint
		/// <summary>
		/// Only one accepted loopback socket is held; a later loopback accept overwrites this
		/// reference.
		/// </summary>
		private Socket _InternalServerEndPoint = null;		// internal server endpoint
		/// <summary>
		/// Shared by the worker and calling threads; each access locks the list object itself.
		/// </summary>
		private List<Socket> _MonitoredConnections;			// monitored connections
		
		private readonly ILog _Logger = null;
		private bool _Disposed = false;

		public event DataRecvHandler DataRecv
		{
			add { _DataRecvEvent += new DataRecvHandler(value); }
			remove { _DataRecvEvent -= new DataRecvHandler(value); }
		}

		public event SocketClosedHandler SocketClosed
		{
			add { _SocketClosedEvent += new SocketClosedHandler(value); }
			remove { _SocketClosedEvent -= new SocketClosedHandler(value); }
		}

		/// <summary>
		/// Local port of each monitored socket, in list order; the cast assumes every socket has an
		/// IP endpoint.
		/// </summary>
		public int[] Ports
		{
			get
			{
				int[] ports;
				lock (_MonitoredConnections)
				{
					ports = new int[_MonitoredConnections.Count];
					for (int i = 0; i < _MonitoredConnections.Count; i++)
					{
						Socket s = _MonitoredConnections[i];
						IPEndPoint i4ep = (IPEndPoint)s.LocalEndPoint;
						ports[i] = i4ep.Port;
					}
				}
				return ports;
			}
		}

		/// <summary>
		/// The internal channel is bound here, so construction throws if the internal port is
		/// already in use.
		/// </summary>
		public CConnectionMonitor(CConnector p_Connector, string p_ThreadName) : base(p_ThreadName)
		{
			_Connector = p_Connector;
			_Logger = LogManager.GetLogger("Communication");
			_CreateInternalServerChannel(IPAddress.Parse("127.0.0.1"), _GetInternalPort());
			_MonitoredConnections = new List<Socket>();
		}

		public void Dispose()
		{
			_Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// The first socket whose key matches decides the result; if it is not Connected, false is
		/// returned with a warning even if a later socket also matches.
		/// </summary>
		public bool HasConnection(string p_Connection)
		{
			bool hasConnection = false;

			lock (_MonitoredConnections)
			{
				foreach (Socket s in _MonitoredConnections)
				{
					string key = CTcpListener.Key(s);
					if (p_Connection == key)
					{
						hasConnection = s.Connected;
						if (hasConnection == true)
						{
							break;
						}
						else
						{
							_Logger.Warn(string.Format("CConnectionMonitor contains a *not* connected socket for {0}",
								p_Connection));
							break;
						}
					}
				}
			}
			
			return hasConnection;
		}

		/// <summary>
		/// Returns the first socket with a matching key, or null; the socket stays monitored.
		/// </summary>
		public Socket GetConnection(string p_Destination)
		{
			Socket connection = null;
			
			lock (_MonitoredConnections)
			{
				foreach (Socket s in _MonitoredConnections)
				{
					string sockKey = CTcpListener.Key(s);
					if (p_Destination == sockKey)
					{
						connection = s;
						break;
					}
				}
			}

			return connection;
		}

		public bool Listen()
		{
			return _Listen();
		}

		public void RemoveConnection(string p_Destination)
		{
			lock (_MonitoredConnections)
			{
				foreach (Socket sock in _MonitoredConnections)
				{
					string key = CTcpListener.Key(sock);
					if (p_Destination == key)
					{
						// Suspend runs while the list lock is held; Monitor locks are reentrant,
						// so the nested lock in _RemoveSocket succeeds, and the break right after
						// removal keeps foreach from continuing over the changed list.
						this.Suspend(sock);
						break;
					}
				}
			}
		}

		/// <summary>
		/// The socket comes from the connector, not the monitored list.
		/// </summary>
		public Socket ClaimConnection(string p_Destination)
		{
			_Logger.Debug(string.Format("claiming connection {0}", p_Destination));
			Socket sock = _Connector.GetConnection(p_Destination);
			// On the worker thread (for example inside a DataRecv handler) Suspend is skipped,
			// because _Signal waits for a reply that only the worker sends.
			if (_Thread.Equals(Thread.CurrentThread) == false)
			{
				this.Suspend(sock);
			}
			_Logger.Debug(string.Format("connection {0} claimed", p_Destination));
			return sock;
		}

		public void ReleaseConnection(string p_Destination)
		{
			_Logger.Debug(string.Format("releasing connection {0}", p_Destination));
			// Skipped on the worker thread for the same reason as in ClaimConnection.
			if (_Thread.Equals(Thread.CurrentThread) == false)
			{
				Socket sock = _Connector.GetConnection(p_Destination);
				this.Resume(sock);
			}
			_Logger.Debug(string.Format("connection {0} released", p_Destination));
		}

		/// <summary>
		/// Inserts at the front with no duplicate check and no lock of its own; the caller must
		/// hold the list lock, as Start does.
		/// </summary>
		private void _AddConnections(List<Socket> p_Connections)
		{
			// add the specified sockets
			_MonitoredConnections.InsertRange(0, p_Connections);
		}

		private void _RemoveConnections(List<Socket> p_Sockets)
		{
			lock (_MonitoredConnections)
			{
				foreach (Socket s in p_Sockets)
				{
					if (_MonitoredConnections.Contains(s))
					{
						_MonitoredConnections.Remove(s);
					}
				}
			}
		}

		public void Resume(Socket p_Socket)
		{
			this._AddSocket(p_Socket);
			this._Signal((byte)WAKEUP);
		}

		private void _AddSocket(Socket p_Socket)
		{
			lock (_MonitoredConnections)
			{
				if (_MonitoredConnections.Contains(p_Socket) == false)
				{
					_MonitoredConnections.Add(p_Socket);
				}
			}
		}

		public void Suspend(Socket p_Socket)
		{
			this._RemoveSocket(p_Socket);
			this._Signal((byte)WAKEUP);
		}

		/// <summary>
		/// The first call connects the client socket; the whole send-and-wait runs under _ThisLock.
		/// </summary>
		private void _Signal(byte p_ToSend)
		{
			Socket clientEndpoint;
			lock (_ThisLock)
			{
				if (this._InternalClientEndPoint == null)
				{
					_InternalClientEndPoint = this._CreateClientSocket(IPAddress.Parse("127.0.0.1"), this._GetInternalPort());
				}
				clientEndpoint = _InternalClientEndPoint;
				_SendInternal(clientEndpoint, p_ToSend);
			}
		}

		private void _RemoveSocket(Socket p_Socket)
		{
			lock (_MonitoredConnections)
			{
				if (_MonitoredConnections.Contains(p_Socket))
				{
					_MonitoredConnections.Remove(p_Socket);
				}
			}
		}

		public override void Start()
		{
			// The list is filled before the thread starts, so the first Select already includes
			// the connector's sockets.
			lock (_MonitoredConnections)
			{
				this._AddConnections(this._Connector.GetConnections());
				base.Start();
				_Logger.Debug("connection monitor started with monitoring " + _MonitoredConnections.Count.ToString() + " connections");
			}
		}

		public override void Terminate()
		{
			// The connector's sockets are dropped first so the final pass does not report them;
			// the TERMINATE signal then blocks until the worker acknowledges it.
			this._RemoveConnections(this._Connector.GetConnections());
			this._Signal((byte)TERMINATE);
			lock (_ThisLock)
			{
				this._DisposeSocket(ref _InternalClientEndPoint, true);
			}
			base.Terminate();
			_Logger.Debug("connection monitor stopped");
		}

		private void _SendInternal(Socket sd, byte p_ToSend)
		{
			byte[] buffer = new byte[2] { p_ToSend, 0x0D };
			// Two bytes: the command and a carriage return.
			sd.Send(buffer);

			byte[] tmp = new byte[10];
			// Blocks until the worker's one-byte acknowledgement arrives, so the caller knows the
			// worker has read the command.
			sd.Receive(tmp);
		}

		/// <summary>
		/// Loops until a pass reports terminate, then closes the server-side sockets on the worker
		/// thread itself.
		/// </summary>
		protected override void ThreadMain()
		{
			bool bTerminate = false;
			do 
			{
				bTerminate = _Listen();
			}
			while (!bTerminate);

			this._Cleanup();
		}

		private void _Cleanup()
		{
			this._DisposeSocket(ref _InternalServerEndPoint, true);
			this._DisposeSocket(ref _InternalServerChannel, true);
		}

		private Socket _CreateClientSocket(IPAddress p_Addr, int p_Port)
		{
			Socket sock = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
			sock.Connect(new IPEndPoint(p_Addr, p_Port));

			_Logger.Debug("connected socket to: " + sock.RemoteEndPoint.ToString());
			return sock;
		}

		private Socket _CreateServerSocket(IPAddress p_Addr, int p_Port)
		{
			Socket sock = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
			sock.Bind(new IPEndPoint(p_Addr, p_Port));
			sock.Listen(5);

			_Logger.Debug("listening socket on: " + sock.LocalEndPoint.ToString());
			return sock;
		}

		private void _CreateInternalServerChannel(IPAddress p_Addr, int p_Port)
		{
			// The constructor always passes an IPv4 address, so the channel is created there.
			if (p_Addr.AddressFamily != AddressFamily.InterNetworkV6)
			{
				_InternalServerChannel = this._CreateServerSocket(p_Addr, p_Port);
			}
		}

		private void _DisposeSocket(ref Socket p_Socket, bool p_GracefulShutdown)
		{
			if (p_Socket != null)
			{
				// The pending socket error and the local endpoint are read before Close so they
				// can be logged afterwards.
				int i = (int)p_Socket.GetSocketOption(SocketOptionLevel.Socket, SocketOptionName.Error);
				string key = p_Socket.LocalEndPoint.ToString();
				if ((p_GracefulShutdown == true) && (p_Socket.Connected == true))
				{
					p_Socket.Shutdown(SocketShutdown.Both);
				}
				p_Socket.Close();
				// Through ref this clears the caller's variable or field.
				p_Socket = null;
				
				_Logger.Debug(string.Format("closed socket {0} with error-code: {1}", key, i));
			}
		}

		private int _GetInternalPort()
		{
			// For example, a TcpCmdPort of 5000 gives 5002.
			int port = SystemSettings.TcpCmdPort + 2;
			return port;
		}

		private bool _HandleReadableClientSocket(ref Socket p_ReadableClientSocket)
		{
			bool doTerminate = false;

			IPEndPoint key = (IPEndPoint)p_ReadableClientSocket.RemoteEndPoint;
			if (key.Address.ToString().Equals("127.0.0.1"))
			{
				// this is our internal socket
				if (p_ReadableClientSocket.Available > 0)
				{
					byte[] buffer = new byte[10];
					int recvd = p_ReadableClientSocket.Receive(buffer);
					if (recvd > 0)
					{
						// For example {'t', 13} sets terminate while {'w', 13} does not; any
						// nonzero receive is acknowledged below.
						if (recvd == 2) 
						{
							doTerminate = (buffer[0] == TERMINATE) && (buffer[1] == 13);
						}
						else
						{
							_Logger.Warn("unknown internal command received");
						}
						p_ReadableClientSocket.Send(new byte[1] { 0x0D });
					}
				}
				else
				{
					// The argument is a local copy, so the field is cleared here before the socket
					// is closed.
					if (p_ReadableClientSocket == this._InternalServerEndPoint)
					{
						this._InternalServerEndPoint = null;
					}
					this._DisposeSocket(ref p_ReadableClientSocket, false);
				}
			}
			else
			{
				// this is a monitored connection
				if (p_ReadableClientSocket.Available > 0)
				{
					// The bytes are left unread here; if the handler does not read them, the next
					// Select returns at once for this socket.
					if (_DataRecvEvent != null)
					{
						_DataRecvEvent(this, p_ReadableClientSocket);
					}
				}
				else
				{
					// Readable with no bytes available means the peer has closed the connection.
					this._NotifySocketClosed(ref p_ReadableClientSocket);
				}
			}

			return doTerminate;
		}

		/// <summary>
		/// Removes the socket from monitoring after the handler runs and returns true in every
		/// case.
		/// </summary>
		private bool _NotifySocketClosed(ref Socket p_ReadableClientSocket)
		{
			bool closed = false;
			if (_SocketClosedEvent != null)
			{
				closed = _SocketClosedEvent(this, p_ReadableClientSocket);				
			}
			this._RemoveSocket(p_ReadableClientSocket);
			if (closed == false)
			{
				closed = true;
			}
			return closed;
		}

		/// <summary>
		/// The read list is rebuilt each pass: the listening channel, the current loopback endpoint
		/// and a snapshot of the monitored sockets.
		/// </summary>
		private bool _Listen()
		{
			bool doTerminate = false;
			ArrayList readableSockets = new ArrayList();
			readableSockets.Add(this._InternalServerChannel);
			if (this._InternalServerEndPoint != null)
			{
				readableSockets.Add(_InternalServerEndPoint);
			}
			// add all monitored connections
			lock (_MonitoredConnections)
			{
				foreach (Socket s in _MonitoredConnections)
				{
					readableSockets.Add(s);
				}
			}
			// Select trims the list to the readable sockets; Int32.MaxValue microseconds is about
			// 35.8 minutes, after which an empty list makes the pass return false.
			Socket.Select(readableSockets, null, null, Int32.MaxValue);

			for (int i = 0; i < readableSockets.Count; i++)
			{
				Socket readableSocket = (Socket)readableSockets[i];
				if (readableSocket == this._InternalServerChannel)
				{
					this._HandleReadableServerSocket(this._InternalServerChannel);
				}
				else
				{
					// The handler call comes before the || so every readable socket is still
					// handled after terminate has been seen.
					doTerminate = _HandleReadableClientSocket(ref readableSocket) || doTerminate;
				}
			}

			return doTerminate;
		}

		private void _HandleReadableServerSocket(Socket p_ReadableServerSocket)
		{
			Socket accepted = p_ReadableServerSocket.Accept();
			IPEndPoint ip = (IPEndPoint)accepted.RemoteEndPoint;

			_Logger.Info("accepted connection from: " + ip.ToString());

			// Only loopback peers are kept as the internal endpoint; any other incoming connection
			// is closed at once.
			if (ip.Address.ToString().Equals("127.0.0.1"))
			{
				this._InternalServerEndPoint = accepted;
			}
			else
			{
				_Logger.Warn("not handling connection: " + ip.ToString());
				accepted.Close();
				accepted = null;
			}
		}

		/// <summary>
		/// Closes the client end without a shutdown and releases the list; the server-side sockets
		/// are left for the worker's _Cleanup.
		/// </summary>
		private void _Dispose(bool p_Disposing)
		{
			if (!_Disposed)
			{
				if (p_Disposing)
				{
					lock (_ThisLock)
					{
						if (null != this._InternalClientEndPoint)
						{
							this._DisposeSocket(ref this._InternalClientEndPoint, false);
						}
					}

					lock (_MonitoredConnections)
					{
						_MonitoredConnections.Clear();
						_MonitoredConnections = null;
					}
				}

				_Disposed = true;
			}
		}
	}
}
