using CyleNor.Api.AsyncSubsystem;
using CyleNor.Api.Logging;
using System.Net.Sockets;
using System.Text;
using System;

#if !LHT
namespace CyleNor.Api.Communication
#else
namespace CyleNor.Api.CommunicationStation
#endif
{
    /// <summary>
    /// Can be used as a simple example for implementing a protocoll forwarder.
    /// It simply sends data in a raw way by reinterpreting it. It is more or less
    /// a pass through.
    /// </summary>
    internal class CTcpForwarder : IForwarder
    {
        private SyncObject _SyncObjPending;
        private string _Destination;
        
        private readonly IConnectionManager _ConnectionManager;
        private readonly ILog _Logger;

        public CTcpForwarder(ILog p_Logger, IConnectionManager p_ConnectionManager)
        {
            _Logger = p_Logger;
            _ConnectionManager = p_ConnectionManager;
        }

        public void Deliver(string p_Destination, byte[] p_Data)
        {
            Socket f_Sd = _ConnectionManager.ClaimConnection(p_Destination);
            int f_Sent = f_Sd.Send(p_Data);
            if (f_Sent < p_Data.Length)
            {
                _Logger.Error(string.Format("the number of actual bytes sent {0} was smaller than the desired size {1}", f_Sent, p_Data.Length));
                throw new CExceptionCommunication();
            }
        }

        public byte[] Marshal(Message p_Message)
        {
            byte[] f_Payload;

            ASCIIEncoding f_Encoding = new ASCIIEncoding();
            string f_String = p_Message.Payload;
            f_Payload = new byte[f_String.Length + 1];
            f_Encoding.GetBytes(f_String, 0, f_String.Length, f_Payload, 0);
            f_Payload[f_String.Length] = Convert.ToByte(Constants.TERM_CR);

            return f_Payload;
        }

        #region IForwarder Members
        public void SendMsg(string p_Destination, Message p_Message)
        {
            Deliver(p_Destination, Marshal(p_Message));
            _Logger.Info(string.Format("sync send[{0}]: {1}", p_Message.ChannelName, p_Message.Payload));
        }
        #endregion

        #region ICommunicator Members
        public SyncObject AsyncSendMsg(string p_Destination, Message p_Message)
        {
            SyncObject f_SyncObjPending;
            lock (this)
            {
                while (_SyncObjPending != null)
                {
                    System.Threading.Monitor.Wait(this);
                }
                f_SyncObjPending = new SyncObject();
                _SyncObjPending = f_SyncObjPending;

                Socket f_Sd = _ConnectionManager.ClaimConnection(p_Destination);
                byte[] f_Buffer = Marshal(p_Message);
                _Destination = p_Destination;
                f_Sd.BeginSend(f_Buffer, 0, f_Buffer.Length, SocketFlags.None, _cbSent, null);

                _Logger.Info(string.Format("async send[{0}]: {1}", p_Message.ChannelName, p_Message.Payload));
            }

            return f_SyncObjPending;
        }
        #endregion

        public void Abort()
        {
            lock (this)
            {
                if (_SyncObjPending != null)
                {
                    CompleteAsncSendMsg();
                    _Logger.Warn("tcp forwarder aborted before callback completed");
                }
                else
                {
                    _Logger.Warn("tcp forwarder aborted after callback completed");
                }
            }
        }

        private void _cbSent(IAsyncResult p_AsyncResult)
        {
            if (!System.Threading.Thread.CurrentThread.IsThreadPoolThread)
            {
                AsyncCallback f_AsyncCallback = new AsyncCallback(_cbSent);
                f_AsyncCallback.BeginInvoke(p_AsyncResult, null, null);

                return;
            }

            lock (this)
            {
                // only try to handle the event if connection is still pending
                if (_SyncObjPending != null)
                {
                    try
                    {
                        Socket f_Sd = _ConnectionManager.GetConnection(_Destination);
                        f_Sd.EndSend(p_AsyncResult);
                        CompleteAsncSendMsg();
                    }
                    catch (Exception f_Exception)
                    {
                        _Logger.Error("error in _cbSent callback!", f_Exception);
                        CompleteAsncSendMsg(f_Exception);
                    }
                }
            }
        }

        private void CompleteAsncSendMsg()
        {
            if (_SyncObjPending != null)
            {
                _SyncObjPending.SignalCompletion();
                _SyncObjPending = null;
                System.Threading.Monitor.PulseAll(this);
            }
        }

        private void CompleteAsncSendMsg(Exception p_Error)
        {
            if (_SyncObjPending != null)
            {
                _SyncObjPending.AttachException(p_Error);
                _SyncObjPending = null;
                System.Threading.Monitor.PulseAll(this);
            }
        }
    }

}
