#region Using directives

using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;

using CyleNor.Api.Logging;
using CyleNor.Api.AsyncSubsystem;
using CyleNor.Api.HardwareInterface;

#endregion

namespace CyleNor.Api.SystemInterface
{
    /// <summary>
    /// Requests image datagrams from the sensor in continuous mode.
    /// </summary>
    class CUdpSender : ThreadWork
    {
        private Socket _Sock;
        private EndPoint _RemoteEP;

        private int _BytesReceived;
        private int _PeriodMs;
        /// <summary>
        /// Starts at 1 so the first request goes out after about 1 ms. After that it is the period
        /// minus the time the last cycle took, which may be zero or negative. ThreadMain raises it
        /// to at least 1 ms.
        /// </summary>
        private int _TimeIdleMs = 1;

        private readonly int _DefaultTimeoutMs;
        /// <summary>
        /// Grows with consecutive receive timeouts, is capped at 10000 ms, and is reset to
        /// _DefaultTimeoutMs after a successful cycle.
        /// </summary>
        private int _TimeoutMs;

        private ILiveImage _ObservedImage;

        // takes care that termination request for async-recv does not run
        // into a race condition with an already initiated recv synchronous
        // transfer:
        private object _Lock = new object();

        /// <summary>
        /// Non-null only while a receive started by _AsyncRecv is outstanding. It is cleared by
        /// OnDataRecv, by CheckException or on termination, and is always accessed under _Lock.
        /// </summary>
        private SyncObject _SyncObj;

        private byte[] _RecvBuffer;

        private readonly ILog _Logger;

        public event ErrorHandler UnexpectedTerminate;
        public event DatagramReceivedHandler DatagramReceived;
        public event ErrorHandler RecvFailed;


        /// <summary>
        /// Ctor.
        /// </summary>
        /// <param name="p_ThreadName">name of thread</param>
        /// <param name="p_Logger">logging instance</param>
        /// <param name="p_ObservedImage">the image to push received datagrams to</param>
        /// <param name="p_RemoteIPAddress">image stream host address (sensor ip)</param>
        /// <param name="p_RemotePort">image stream host port</param>
        /// <param name="p_PeriodMs">time to wait between two subsequent image requests/receptions</param>
        /// <param name="p_TimeoutMs">time to wait for an image packet after the request with exception after timeout</param>
        public CUdpSender(
            string p_ThreadName,
            ILog p_Logger,
            ILiveImage p_ObservedImage,
            string p_RemoteIPAddress,
            int p_RemotePort,
            int p_PeriodMs,
            int p_TimeoutMs
            )
            : base(p_ThreadName)
        {
            this._Logger = p_Logger;
            this._ObservedImage = p_ObservedImage;
            this._PeriodMs = p_PeriodMs;
            this._DefaultTimeoutMs = p_TimeoutMs;
            this._TimeoutMs = this._DefaultTimeoutMs;

            this._RemoteEP = new IPEndPoint(
                IPAddress.Parse(p_RemoteIPAddress),
                p_RemotePort
                );

            // Port 0 lets the system choose a free local port. The same socket sends the requests
            // and receives the datagrams. For an IPv6 address CreateUdpSocket returns null.
            this._Sock = this.CreateUdpSocket(IPAddress.Any, 0);

            // 1 << 16 = 65536 bytes, which is larger than the largest UDP payload, so a received
            // datagram always fits.
            this._RecvBuffer = new byte[0x1 << 16];
        }

        /// <summary>
        /// terminate the sender
        /// </summary>
        public override void Terminate()
        {
            this._Logger.Info("UdpSender being terminated ...");

            base.Terminate();

            // The socket is closed under _Lock so this cannot overlap a send, a receive start or
            // OnDataRecv. Afterwards _Sock is null, and OnDataRecv returns without touching it.
            lock (this._Lock)
            {
                try
                {
                    // socket well may be still internally connected at this point
                    this.DisposeSocket(ref this._Sock);
                }
                catch (Exception ex)
                {
                    this._Logger.Error("UdpSender failed to close socket in UdpSender.Terminate!", ex);
                }
            }

            this._Logger.Info("... UdpSender terminated");
        }

        #region private members

        /// <summary>
        /// One request and receive cycle. Returns true only when the termination event was seen.
        /// p_Exception is null on success and holds the error after a send failure, a timeout or a
        /// failed receive.
        /// </summary>
        private bool RequestDatagram(out Exception p_Exception)
        {
            bool terminated = false;
            p_Exception = null;

            // Taken before the send, so the idle time subtracts the whole cycle, including the
            // wait for the reply.
            DateTime timeStart = DateTime.UtcNow;

            // send request to sensor to get next image datagram
            try
            {
                this._SyncSendImageRequest();
            }
            catch (Exception ex)
            {
                this._Logger.Error("UdpSender failed to send image request", ex);
                p_Exception = ex;
                // Returns before the finally below, so _TimeIdleMs keeps its previous value after
                // a send failure.
                return terminated;
            }

            SyncObject syncRecv = this._AsyncRecv();
            SyncObjArray syncWaitArray = new SyncObjArray();

            syncWaitArray.Add(syncRecv);

            try
            {
				// Returns when the receive completes or the termination event is set. If both
				// happen, the check below gives termination priority and the datagram is dropped.
				syncWaitArray.Synchronize(this._TerminationEvent, this._TimeoutMs); // may spend a few ms in the call

                if (!this._TerminationEvent.WaitOne(0))
                {
                    // finally got datagram
                    this.NotifyDatagramReceived(this._RecvBuffer, this._BytesReceived);

                    try
                    {
                        // A datagram that cannot be assigned is logged and skipped. It does not
                        // stop the loop or count as a lost packet.
                        this._ObservedImage.Set(this._RecvBuffer, this._BytesReceived);
                    }
                    catch (Exception ex)
                    {
                        this._Logger.Error(string.Format(
                            "UdpSender failed to unmarshal UDP packet of size={0} and assign it to image data"
                            , this._BytesReceived
                            ), ex);
                    }
                }
                else
                {
                    // terminating anyway
                    this._Logger.Debug("UdpSender received terminate event");

                    // release async recv in outstanding state
                    lock (this._Lock)
                    {
                        if (this._SyncObj != null)
                        {
                            this._SyncObj.SignalCompletion();  // we have to cancel the outstanding recv call
                            this._SyncObj.Synchronize();       // but afterwards we wait for it to avoid access on released objects
                            this._SyncObj = null;
                        }
                    }

                    terminated = true;
                }
            }
            catch (ExceptionTimeout ex)
            {
                this._Logger.Warn("UdpSender async-recv timed out", ex);
                this.NotifyRecvFailed(ex);
                // The out value of CheckException is overwritten right away, so the caller always
                // sees the original exception. The call only waits for a late callback and clears
                // _SyncObj.
                this.CheckException(out p_Exception, syncRecv);
                p_Exception = ex;
            }
            catch (Exception ex)
            {
                this._Logger.Warn("UdpSender async-recv callback failed", ex);
                this.NotifyRecvFailed(ex);
                this.CheckException(out p_Exception, syncRecv);
                p_Exception = ex;
            }
            finally
            {
                DateTime timeStop = DateTime.UtcNow;
                // Runs after success, timeout and termination alike, so the next wait keeps the
                // request rate near _PeriodMs.
                this._SetIdleTime(timeStop, timeStart);
            }

            return terminated;
        }

        /// <summary>
        /// this is an exceptional situation - an error in the synchronous sending of the image
        /// request has not prevented the OnDataRecv callback in the worker thread, because the
        /// OnDataRecv got invoked a few instructions after signaling the timeout. So we are
        /// very unlucky and just have missed the success situation during the timeout. The
        /// way to detect this is to check again if the _SyncObj field is still unvchanged (not
        /// reset by the OnDataRecv method). When OnDataRecv had been invoked, the first thing
        /// that OnDataRecv does is to reset the _SyncObj field.
        /// This means that in the p_Exception argument of the OnDataRecv method possibly an
        /// exception from the failed image request is still posted. We should better ignore it.
        /// Also we observed other strange exceptions thrown by the synchronous recv call.
        /// Seems that Receive and BeginReceive cannot be mixed.
        /// </summary>
        private void CheckException(out Exception p_Exception, SyncObject p_SyncObj)
        {
            lock (this._Lock)
            {
                if (this._SyncObj == null)
                {
                    // apparently we missed the timeout by a minor margin ...
                    this._Logger.Warn("UdpSender async-recv OnDataRecv callback invoked anyway after timeout");

                    // ... and received significant data:
                    try
                    {
                        // Waits at most 10 ms for the outcome of the callback that arrived after
                        // the timeout.
                        p_SyncObj.Synchronize(10);
                        p_Exception = null;
                    }
                    catch (Exception ex)
                    {
                        this._Logger.Warn("UdpSender delayed OnDataRecv callback generated exception", ex);
                        p_Exception = ex;
                    }
                }
                else
                {
                    // BeginRecvFrom died with one of the above exceptions
                    // self reset the _SyncObj field pointer because
                    // OnDataRecv has not been called:
                    this._SyncObj = null;
                    p_Exception = null;

                    // the receive is still outstanding; a new socket ends it so that it can
                    // neither complete a later cycle nor run beside the next receive
                    if (this._Sock != null)
                    {
                        try
                        {
                            this.DisposeSocket(ref this._Sock);
                            this._Sock = this.CreateUdpSocket(IPAddress.Any, 0);
                        }
                        catch (Exception ex)
                        {
                            this._Logger.Error("UdpSender failed to renew socket after receive timeout", ex);
                        }
                    }
                }
            }
        }

        private void NotifyUnexpectedTerminate(Exception p_Error)
        {
            if (this.UnexpectedTerminate != null)
            {
                this.UnexpectedTerminate(this, p_Error);
            }
        }

        private void NotifyDatagramReceived(byte[] p_Datagram, int p_Size)
        {
            if (this.DatagramReceived != null)
            {
                this.DatagramReceived(this, p_Datagram, p_Size);
            }
        }

        private void NotifyRecvFailed(Exception p_Error)
        {
            if( this.RecvFailed != null)
            {
                this.RecvFailed(this, p_Error);
            }
        }

        private void _SyncSendImageRequest()
        {
            byte[] request;
            /*
             * GSI online:Sensor --> ItccUdpImageServer --> ImageController
             * Character:     I
             * Command type:  LivePrimaryImage
             */
            request = new byte[] { (byte)'I' };

            lock (this._Lock)
            {
                // Sent under _Lock so it cannot overlap Terminate closing the socket. After
                // Terminate, _Sock is null and this throws, which RequestDatagram treats as a send
                // failure.
                this._Sock.SendTo(request, SocketFlags.None, this._RemoteEP);
            }
        }

        private void _SetIdleTime(DateTime p_StopTime, DateTime p_StartTime)
        {
            // Example: with a period of 100 ms, a 30 ms cycle gives 70 ms idle time. A 130 ms
            // cycle gives -30, and ThreadMain then waits only 1 ms.
            int idleTime =  (int)(p_StopTime - p_StartTime).TotalMilliseconds;
            this._TimeIdleMs = this._PeriodMs - idleTime;
        }

        // main loop of udp sender thread
        protected override void ThreadMain()
        {
            bool run = true;

            // consecutive timeouts count
            int errorCount = 0;

            this._Logger.Info("UdpSender started");

            do
            {
                WaitHandle[] handles = new WaitHandle[] { this._TerminationEvent };

                // A negative timeout other than -1 makes WaitAny throw, and -1 would wait forever.
                // The lower bound of 1 ms avoids both.
                int wakeUpReason = WaitHandle.WaitAny(handles, Math.Max(this._TimeIdleMs, 1));

                // Index 0 is the only handle, the termination event. Any other value is
                // WaitHandle.WaitTimeout, which means it is time for the next request.
                if (wakeUpReason == 0)
                {
                    // termination event
                    run = false;

                    this._Logger.Info("UdpSender thread terminates upon request...");
                }
                else
                {
                    Exception lastException;

                    // timeout, try again to get datagram:
                    run = !this.RequestDatagram(out lastException);

                    if (lastException != null && lastException is ExceptionTimeout)
                    {
                        // the last request timed out, obviously packets got lost
                        this._Logger.Warn("UdpSender did not receive reply packet in a timely fashion!", lastException);
                        // Logged before the increment, so the first lost packet prints 0.
                        this._Logger.Warn(string.Format("UDP packets lost: {0}", errorCount));

                        errorCount++;

                        // The count is incremented first, so the first timeout keeps the default.
                        // Example with a default of 500 ms: 500, 1000, 1500 and so on, capped at
                        // 10000 ms.
                        this._TimeoutMs = Math.Min(this._DefaultTimeoutMs * errorCount, 10000);
                    }
                    else if (lastException != null)
                    {
                        // we are so unlucky that we get exception here:
                        // disaster recovery is the responsibility of the CUdpSender owner:
                        this._Logger.Error("UdpSender unknown exception caught!", lastException);

                        // Any error other than a timeout ends the thread. Recovery is left to the
                        // UnexpectedTerminate subscribers.
                        run = false;

                        this._Logger.Error("UdpSender terminates due to error!");

                        this.NotifyUnexpectedTerminate(lastException);
                    }
                    else
                    {
                        // success:
                        this._TimeoutMs = this._DefaultTimeoutMs;
                        errorCount = 0;
                    }
                }

            } while (run);

            this._Logger.Info("UdpSender thread exiting");
        }

        /// <summary>
        /// Starts one asynchronous receive into _RecvBuffer. If BeginReceiveFrom fails, the
        /// exception is attached to the returned object and _SyncObj stays null.
        /// </summary>
        private SyncObject _AsyncRecv()
        {
            SyncObject syncObj = new SyncObject(false);
            EndPoint remoteEp = new IPEndPoint(IPAddress.Any, 0);

            lock (this._Lock)
            {
                // !!! be cautious: never access syncObj outside this lock block !!!

                this._SyncObj = null;       // stays reset until the receive has been initiated
                this._BytesReceived = 0;

                try
                {
                    this._Sock.BeginReceiveFrom(
                        this._RecvBuffer,
                        0,
                        this._RecvBuffer.Length,
                        SocketFlags.None,
                        ref remoteEp,
                        this.OnDataRecv,
                        syncObj
                        );
                    // Assigned only after BeginReceiveFrom returns. A callback on another thread
                    // blocks on _Lock until this is done, so it sees the object.
                    this._SyncObj = syncObj;
                }
                catch (Exception ex)
                {
                    this._Logger.Error("UDP live image client is unable to receive UDP packet!", ex);
                    syncObj.AttachException(ex);
                }
            }

            return syncObj;
        }

        private void OnDataRecv(IAsyncResult p_AsyncResult)
        {
            EndPoint remoteEp = new IPEndPoint(IPAddress.Any, 0);

            lock (this._Lock)
            {
                // could have been asynchronously terminated
                if (this._Sock == null || this._SyncObj == null
                    || !object.ReferenceEquals(p_AsyncResult.AsyncState, this._SyncObj))
                {
                    // The receive was abandoned by Terminate, by termination in RequestDatagram or
                    // by CheckException, so its result is dropped.
                    return;
                }

                try
                {
                    try
                    {
                        this._BytesReceived = this._Sock.EndReceiveFrom(p_AsyncResult, ref remoteEp);

                        this._Logger.Debug(string.Format(
                            "UDP datagram received of size={0} from {1}",
                            this._BytesReceived,
                            remoteEp.ToString()
                        ));

                        this._SyncObj.SignalCompletion();
                    }
                    catch (Exception ex)
                    {
                        this._Logger.Error("UDP live image client failed to receive UDP packet", ex);
                        this._SyncObj.AttachException(ex);  // also this one serializes exception to syncobj consumer
                    }
                }
                finally
                {
                    // the callback has consumed the sync object of this receive operation
                    this._SyncObj = null;
                }
            }
        }

        private Socket CreateUdpSocket(IPAddress p_Addr, int p_Port)
        {
            Socket newSocket = null;

            // since we are operating with IPv4 only we must be sure that IPv6 addresses are ignored:
            if (p_Addr.AddressFamily != System.Net.Sockets.AddressFamily.InterNetworkV6)
            {
                // create, bind and connect as appropriate

                newSocket = this.BindUdpSocket(p_Addr, p_Port);
            }
            return newSocket;
        }

        private Socket BindUdpSocket(IPAddress p_Addr, int p_Port)
        {
            // create UDP socket
            Socket newSocket = new Socket(
                AddressFamily.InterNetwork,
                SocketType.Dgram,
                ProtocolType.Udp
                );

            // 131072 bytes = 2 × 65536, room for two maximum-size datagrams queued in the socket.
            this.SetRecvBufferSize(newSocket, 131072);

            newSocket.Bind(new IPEndPoint(p_Addr, p_Port));

            this._Logger.Info(string.Format(
                "UDP new socket bound to: {0}",
                newSocket.LocalEndPoint.ToString()
                ));

            return newSocket;
        }

        private void DisposeSocket(ref Socket p_Socket)
        {
            if (p_Socket != null)
            {
                // The error code and the local endpoint are read before Close, because a closed
                // socket throws on both.
                int errno = (int)p_Socket.GetSocketOption(SocketOptionLevel.Socket, SocketOptionName.Error);

                string socketInfo = p_Socket.LocalEndPoint.ToString();

                p_Socket.Close();
                // Setting the field to null through ref is what OnDataRecv and later sends
                // observe.
                p_Socket = null;

                this._Logger.Info(string.Format(
                    "UDP closed socket {0} with error-code {1}",
                    socketInfo,
                    errno
                    ));
            }
        }

        private void SetRecvBufferSize(Socket p_sd, int p_NewSize)
        {
            int curSendSize = (int)p_sd.GetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReceiveBuffer);

            if (curSendSize != p_NewSize)
            {
                p_sd.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReceiveBuffer, p_NewSize);
                // Re-read because the system may adjust the requested size; the log shows the
                // value actually applied.
                curSendSize = (int)p_sd.GetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReceiveBuffer);
            }

            this._Logger.Debug(string.Format(
                "UDP recv buffer size={0}",
                curSendSize
                ));
        }

        #endregion
    }
}
