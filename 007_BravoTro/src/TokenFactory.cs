/*
 * Keeps a token exchange with a server on UDP port 5002 and reports whether the server is
 * reachable. StartListener binds a socket and starts a background thread that raises Return_Token
 * with each reply and records the time in lastseen. It also starts a timer that every five seconds
 * reports ONLINE or OFFLINE from that time and sends a GETTOKEN request with the local id.
 * Listener_Stop stops the timer.
 */
using System;
using System.Linq;
using System.Text;

using System.Net;
using System.Net.Sockets;
using Microsoft.VisualBasic;
using System.Diagnostics;
using System.Threading;

namespace BravoTro

{
    public class TokenFactory

    {
        private string LocalUID;
        private IPAddress xip;

        private TimerCallback timerDelegate;
        private System.Threading.Timer tokentimer;

        private UdpClient XToken;
        private Thread receivingThread;
        public IPEndPoint lendPoint;
        /// <summary>
        /// Time of the last received datagram. Until the first one arrives it holds DateTime's
        /// default value, so the first checks report OFFLINE.
        /// </summary>
        public DateTime lastseen;
        private IPEndPoint rendpoint;

        private string iomessage;

        /// <summary>
        /// The socket created here is replaced in StartListener.
        /// </summary>
        public TokenFactory()
        {
            timerDelegate = (a) => tokenlistener();
            XToken = new UdpClient();
            lendPoint = new IPEndPoint(IPAddress.Any, 0);

        }

        public delegate void Return_TokenEventHandler(string token);
        public event Return_TokenEventHandler Return_Token;

        public delegate void Return_onlinestatusEventHandler(string message);
        public event Return_onlinestatusEventHandler Return_onlinestatus;


        public void sendmessage(string message)
        {
            iomessage = message;
        }


        /// <summary>
        /// Blocks on Receive in a loop and passes each datagram, as raw text, to Return_Token. A
        /// ConnectionReset socket error, which Windows can report on UDP after an earlier send was
        /// refused, is skipped; any other error closes the socket and ends the thread.
        /// </summary>
        private void receiver()
        {
            IPEndPoint RemoteHost = new IPEndPoint(IPAddress.Any, 0);
            Byte[] receiveBytes = null;
            while (true)
            {
                try
                {
                    receiveBytes = XToken.Receive(ref RemoteHost);
                    string rettoken = Encoding.ASCII.GetString(receiveBytes);
                    var token = Strings.Split(rettoken, ":");

                    Return_TokenEventHandler tokenevent = Return_Token;
                    if (tokenevent != null) tokenevent(rettoken);
                    lastseen = DateTime.Now;

                }
                catch (Exception ex)
                {
                    Debug.WriteLine(ex.ToString());
                    SocketException sockex = ex as SocketException;
                    if (sockex != null && sockex.SocketErrorCode == SocketError.ConnectionReset) continue;
                    XToken.Close();
                    return;
                }
            }
        }

        /// <summary>
        /// Compares whole-minute counts rather than exact elapsed time. Last seen at 10:00:59 with
        /// now at 10:02:00 gives 2 and reports OFFLINE, while 10:00:01 and 10:01:59 gives 1 and
        /// reports ONLINE. The status is raised before the request is sent, and any exception,
        /// including a send failure, is swallowed.
        /// </summary>
        private void tokenlistener()
        {
            try
            {
                Byte[] sendBytes = Encoding.ASCII.GetBytes("GETTOKEN:" + LocalUID);
                var diffins = (DateAndTime.Now.Ticks / TimeSpan.TicksPerMinute) - (lastseen.Ticks / TimeSpan.TicksPerMinute);
                if (diffins > 1) { Return_onlinestatusEventHandler onlinestate = Return_onlinestatus; if (onlinestate != null) onlinestate("OFFLINE"); }
                else { Return_onlinestatusEventHandler onlinestate = Return_onlinestatus; if (onlinestate != null) onlinestate("ONLINE"); }
                XToken.Send(sendBytes, sendBytes.Length, rendpoint);
            }
            catch (Exception ex)
            { }
        }

        public void StartListener(IPAddress oxip, string UID)
        {
            LocalUID = UID;
            xip = oxip;
                    XToken = new UdpClient();
                    rendpoint = new IPEndPoint(xip, 5002);
                    XToken.Client.Bind(lendPoint);
                    ThreadStart ts = new ThreadStart(receiver);
                    receivingThread = new Thread(ts);
                    receivingThread.IsBackground = true;
                    receivingThread.Start();
            // First request after five seconds, then every five seconds.
            tokentimer = new System.Threading.Timer(timerDelegate, null, 5000, 5000);
        }

        public void Listener_Stop()
        {
            tokentimer.Dispose();
        }
    }
}
