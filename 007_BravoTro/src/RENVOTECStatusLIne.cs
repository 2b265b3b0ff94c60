/*
 * Runs a UDP control channel for one call line against a server. getxServerPorts binds the socket,
 * starts a one-shot receive thread and asks the server on port 5001 for ports, which come back
 * through Assigned_Ports. A Control_Service_Start overload then opens a fresh socket aimed at the
 * server's control port. It starts a polling listener thread that turns server replies into
 * Line_Update events, and a timer that resends the latest local or remote status every second.
 * setstatus changes that status and sends it at once, and the shared disposing flag is what makes
 * the timer and threads stop.
 */
using System;
using System.Linq;
using System.Text;

using System.Net;
using System.Net.Sockets;

using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System.Threading;


namespace BravoTro
{
    public class RENVOTECStatusLIne : IDisposable
    {
        /// <summary>
        /// Socket for every send and receive. Each Control_Service_Start overload replaces it, and
        /// Dispose sets it to null, which makes the listener loop return.
        /// </summary>
        private UdpClient XControl;
        private Thread receivingThread;
        private Server_Ports xserverports;
        private IPAddress xserveraddress;
        /// <summary>
        /// Server control endpoint. Only datagrams whose sender equals it are decoded, and status
        /// updates are sent only while it is set.
        /// </summary>
        private IPEndPoint rendPoint;
        /// <summary>
        /// Local bind address; port 0 lets the operating system pick a free port at bind time.
        /// </summary>
        public IPEndPoint lendPoint;
        /// <summary>
        /// Checked by tick, Receiveports, decodemessages and each pass of listenReceiver, so they
        /// stop working once a stop method sets it.
        /// </summary>
        public bool disposing;
        private TimerCallback timerDelegate;
        private System.Threading.Timer statustimer;
        public enum Service_Request
        {
            CHAT = 1,
            VOICE = 2,
            VIDEO = 3,
            DATA = 4
        }
        public struct Server_Ports
        {
            public int caller_port;
            public int called_port;
            public int control_port;
        }

        public delegate void Assigned_PortsEventHandler(Server_Ports a);
        public event Assigned_PortsEventHandler Assigned_Ports;

        public enum Line_Status
        {
            DEAD = 0,
            INITIALIZE = 1,
            INITIALIZED = 2,
            HANDSHAKE = 3,
            CONNECTED = 4,
            SESSION_ALIVE = 5,
            TRANSFERED = 6,
            CONFERANCE = 7,
            LINE_ERROR = 8,
            SESSION_CLOSED = 9,
            ALL_LINES_BUSY = 10
        }

        public delegate void Line_UpdateEventHandler(Line_Status caller, Line_Status called);
        public event Line_UpdateEventHandler Line_Update;
        /// <summary>
        /// Last status values set for the remote and local side; whichever side is not being
        /// reported is sent as 0.
        /// </summary>
        private int rstatus;
        private int lstatus;
        public enum Caller
        {
            LOCAL = 1, 
            REMOTE = 2
        }
        /// <summary>
        /// Side passed to the last setstatus call, stored as the Caller value where 1 means LOCAL;
        /// it decides whether tick repeats lstatus or rstatus.
        /// </summary>
        private int newcaller;





        public RENVOTECStatusLIne() 
        {
            XControl = new UdpClient();
            lendPoint = new IPEndPoint(IPAddress.Any, 0); ;
            disposing = false;
            // The timer itself is created later by a Control_Service_Start overload; the callback
            // ignores its state argument.
            timerDelegate = (a) => tick();
        }

        /// <summary>
        /// Timer callback, first after 500 ms and then every 1000 ms. It resends only the side last
        /// set, so after setstatus(4, Caller.LOCAL) it sends UPDATESTATUS:4:0, and a lost datagram
        /// is followed by another within a second.
        /// </summary>
        private void tick()
        {
            if (disposing) return;
                
                    byte[] sdata;
                    if (newcaller == 1)
                        sdata = Encoding.ASCII.GetBytes("UPDATESTATUS:" + (lstatus) + ":" + (0));
                    else
                        sdata = Encoding.ASCII.GetBytes("UPDATESTATUS:" + (0) + ":" + (rstatus));

                    if (XControl != null & rendPoint != null) XControl.Send(sdata, sdata.Length, rendPoint);
                    else Console.WriteLine("Xcontrol dead on transmit");
         }

        /// <summary>
        /// Records the status for one side and sends it straight away instead of waiting for the
        /// next tick; nothing is sent if no control endpoint has been set yet.
        /// </summary>
        public void setstatus( int st, Caller c)
            {
            newcaller =(int)c;
            byte[] sdata; ;
                    if (c == Caller.LOCAL)
                    {
                        lstatus = st;
                        sdata = Encoding.ASCII.GetBytes("UPDATESTATUS:" + (lstatus) + ":" + (0));
                    }
                    else
                    {
                        rstatus = st;
                        sdata = Encoding.ASCII.GetBytes("UPDATESTATUS:" + (0) + ":" + (rstatus));

                    }
                    if (rendPoint != null)
                    {
                        // The same datagram goes out three times in a row, so the server can
                        // receive duplicates of one update.
                        XControl.Send(sdata, sdata.Length, rendPoint);
                        XControl.Send(sdata, sdata.Length, rendPoint);
                        XControl.Send(sdata, sdata.Length, rendPoint);
                    }
              }

        /// <summary>
        /// Stores the server address and starts the port request. XControl must not already be
        /// bound, because GetNewPorts binds it to lendPoint.
        /// </summary>
        public void getxServerPorts(IPAddress xserver, string caller, string calling, int servicetype)
            {
            xserveraddress = xserver;
                    GetNewPorts(caller, calling, servicetype);
                }

        /// <summary>
        /// Same as the two-argument overload, but it also stores the service type.
        /// </summary>
        public void Control_Service_Start(int cport, IPAddress xip, int st)
            {
                xserveraddress = xip;
                    xserverports.control_port = cport;
                    servicetype = st;
                    XControl = new UdpClient();
                    // Status traffic goes to the server's control port, not to port 5001, which is
                    // used for the port request.
                    rendPoint = new IPEndPoint(xserveraddress, xserverports.control_port);
                    XControl.Client.Bind(lendPoint);
                    ThreadStart ts = new ThreadStart(listenReceiver);
                    receivingThread = new Thread(ts);
                    receivingThread.IsBackground = true;
                    receivingThread.Start();
                    // The listener and the timer both use the new socket.
                    statustimer = new System.Threading.Timer(timerDelegate, null, 500, 1000);
                }

        public void Control_Service_Start(int cport, IPAddress xip)
            {
                xserveraddress = xip;
                xserverports.control_port = cport;
                    XControl = new UdpClient();
                    rendPoint = new IPEndPoint(xserveraddress, xserverports.control_port);
                    XControl.Client.Bind(lendPoint);
                    ThreadStart ts = new ThreadStart(listenReceiver);
                    receivingThread = new Thread(ts);
                    receivingThread.IsBackground = true;
                    receivingThread.Start();
                    statustimer = new System.Threading.Timer(timerDelegate, null, 500, 1000);
                }
        /// <summary>
        /// Reuses xserveraddress and xserverports.control_port, as set by getxServerPorts and
        /// Receiveports. It closes the current socket before a new one is created and bound.
        /// </summary>
        public void Control_Service_Start()
        {
            XControl.Close();
            XControl = new UdpClient();
            rendPoint = new IPEndPoint(xserveraddress, xserverports.control_port);
            XControl.Client.Bind(lendPoint);
            ThreadStart ts = new ThreadStart(listenReceiver);
            receivingThread = new Thread(ts);
            receivingThread.IsBackground = true;
            receivingThread.Start();
            statustimer = new System.Threading.Timer(timerDelegate, null, 500, 1000);
        }
        private int servicetype;
        /// <summary>
        /// Binds the socket before the receive thread starts, so the thread's Receive has a local
        /// port to listen on. It then sends GETNEWPORTS:caller:calling:type to port 5001 on the
        /// server.
        /// </summary>
        private void GetNewPorts(string caller, string calling, int st)
            {
                 
                    XControl.Client.Bind(lendPoint);
                    ThreadStart ts = new ThreadStart(Receiveports);
                    receivingThread = new Thread(ts);
                    receivingThread.IsBackground = true;
                    receivingThread.Start();

                    Byte[] sendBytes = Encoding.ASCII.GetBytes("GETNEWPORTS:" + caller + ":" + calling + ":" + st);
                    IPEndPoint RemoteHost = new IPEndPoint(xserveraddress, 5001);
                    XControl.Send(sendBytes, sendBytes.Length, RemoteHost);
                }

        /// <summary>
        /// Waits for a single datagram and then the thread ends. For a reply that splits into
        /// a:6000:6002, caller_port is 6000, called_port is 6001 and control_port is 6002; the
        /// first field is not checked. On a parse error the exception is written to the console and
        /// no event is raised.
        /// </summary>
        private void Receiveports()
        {
            if (disposing) return;
                    IPEndPoint RemoteHost = new IPEndPoint(IPAddress.Any, 0);
                    Byte[] receiveBytes = null;
                    try
                    {
                        receiveBytes = XControl.Receive(ref RemoteHost);
                        var token = Strings.Split(Encoding.ASCII.GetString(receiveBytes), ":");

                        xserverports.caller_port = Conversions.ToInteger(token[1]);
                        xserverports.called_port = (int)Math.Round(((Microsoft.VisualBasic.Conversion.Val(Conversions.ToDouble(token[1]) + 1))));
                        xserverports.control_port = Conversions.ToInteger(token[2]);
                        Console.WriteLine(xserverports);
                        Assigned_PortsEventHandler ae = Assigned_Ports;
                        if (ae != null) ae(xserverports);
                    }

                    catch (Exception ex)
                    {
                        Console.WriteLine(ex.ToString());

                    }
                }

        /// <summary>
        /// Expects at least three colon-separated fields and maps the second and third to the
        /// caller and called Line_Status; shorter messages are dropped. Non-numeric fields throw,
        /// and listenReceiver catches and logs that.
        /// </summary>
        private void decodemessages(string message)
        {
            if (disposing) return;
            var token = Strings.Split(message, ":");
            if (token == null || token.Length < 3) return;
                    Line_UpdateEventHandler le = Line_Update;
                    if (le != null) le((Line_Status)Conversions.ToInteger(token[1]), (Line_Status)Conversions.ToInteger(token[2]));
                }

        /// <summary>
        /// Polls the socket instead of blocking: it reads only when Available reports data, then
        /// sleeps 100 ms, so a set disposing flag is seen within about 100 ms.
        /// </summary>
        private void listenReceiver()
            {
                byte[] receive_byte_array = null;
                while (true)
                {
                if (disposing) return;
                try
                    {
                        if (XControl != null)
                        {
                            if (XControl.Available > 0)
                            {
                            IPEndPoint sender = new IPEndPoint(IPAddress.Any, 0);
                            receive_byte_array = XControl.Receive(ref sender);
                            // Datagrams from any other address or port are read and discarded.
                            if (rendPoint != null && sender.Equals(rendPoint))
                            {
                                string te = Encoding.ASCII.GetString(receive_byte_array);
                                decodemessages(te);
                            }
                         }
                        }
                        else
                        {
                            return;
                        }

                    }
                    catch (Exception e)
                    {
                        Console.WriteLine(e.ToString());
                    }
                Thread.Sleep(100);
            }
             }

        /// <summary>
        /// Stops the timer, then waits one second so the listener loop, which checks disposing
        /// every 100 ms, exits before the socket is closed. A Control_Service_Start overload must
        /// have run first, since statustimer is null until then.
        /// </summary>
        public void Statusline_Stop()
        {
            disposing = true;
            statustimer.Dispose();
            Thread.Sleep(1000);
            XControl.Close(); 
            XControl.Dispose();
        }



        #region "Dispose"
        bool disposedValue = false;
        /// <summary>
        /// Nulls the socket and endpoints without waiting, so the listener thread returns on its
        /// next check and a late tick prints a message instead of sending.
        /// </summary>
        public void Dispose()
        {
            disposing = true;
            if (statustimer != null) statustimer.Dispose();
            if (XControl != null) XControl.Close();
            lendPoint = null;
            rendPoint = null;
            XControl = null;
            statustimer = null;
        }
        #endregion


    }
}
