using System;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Microsoft.VisualBasic;

namespace BravoTro
{
    /// <summary>
    /// Text messages through the call server. Every five seconds "GETMESSAGES:user" goes to the
    /// server's message port so it knows where this user is; each message it sends back
    /// ("MESSAGE:from:to:text") is raised through Return_Message.
    /// </summary>
    public class MessageFactory
    {
        private string LocalUID;
        private UdpClient XMessage;
        private Thread receivingThread;
        private IPEndPoint rendpoint;
        public IPEndPoint lendPoint;
        private TimerCallback timerDelegate;
        private System.Threading.Timer messagetimer;

        public delegate void Return_MessageEventHandler(string message);
        public event Return_MessageEventHandler Return_Message;

        public MessageFactory()
        {
            timerDelegate = (a) => register();
            lendPoint = new IPEndPoint(IPAddress.Any, 0);
        }

        private void register()
        {
            try
            {
                Byte[] sendBytes = Encoding.ASCII.GetBytes("GETMESSAGES:" + LocalUID);
                XMessage.Send(sendBytes, sendBytes.Length, rendpoint);
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.ToString());
            }
        }

        private void receiver()
        {
            IPEndPoint RemoteHost = new IPEndPoint(IPAddress.Any, 0);
            while (true)
            {
                try
                {
                    Byte[] receiveBytes = XMessage.Receive(ref RemoteHost);
                    string message = Encoding.UTF8.GetString(receiveBytes);
                    if (Strings.Split(message, ":")[0] == "MESSAGE")
                        Return_Message?.Invoke(message);
                }
                catch (Exception ex)
                {
                    Debug.WriteLine(ex.ToString());
                    SocketException sockex = ex as SocketException;
                    if (sockex != null && sockex.SocketErrorCode == SocketError.ConnectionReset) continue;
                    return;
                }
            }
        }

        public void StartListener(IPAddress oxip, string UID, int port)
        {
            LocalUID = UID;
            XMessage = new UdpClient();
            rendpoint = new IPEndPoint(oxip, port);
            XMessage.Client.Bind(lendPoint);
            ThreadStart ts = new ThreadStart(receiver);
            receivingThread = new Thread(ts);
            receivingThread.IsBackground = true;
            receivingThread.Start();
            register();
            messagetimer = new System.Threading.Timer(timerDelegate, null, 5000, 5000);
        }

        public void Listener_Stop()
        {
            messagetimer.Dispose();
            XMessage.Close();
        }
    }
}
