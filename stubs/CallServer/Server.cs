// Stands in for the call server that 007_BravoTro's factories talk to, written from the
// client's side of the protocol (all UDP, ASCII fields split by ':'):
//   5002  "GETTOKEN:user"              -> "TOKEN:user:n", or "CALL:caller:port:controlport:st"
//                                         while a call waits for that user
//   5001  "GETNEWPORTS:caller:called:st" -> "PORTS:port:controlport"; the called user is told
//   control port "UPDATESTATUS:a:b"    -> "STATUS:caller:called" (a from the caller, b from the called)
//   port / port+1                       media of caller / called, each relayed to the other
//   port+3 / port+4                     data link of caller / called, relayed the same way
//   10000 "GETMESSAGES:user"           registers where user's messages go
//         "MESSAGE:from:to:text"        forwarded to "to" (kept until "to" registers)
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace CallServer
{
    public class Server : IDisposable
    {
        public const int TokenPort = 5002, PortsPort = 5001, MessagePort = 10000;

        private readonly IPAddress address;
        private int nextbase;
        private readonly List<UdpClient> sockets = new List<UdpClient>();
        private readonly Dictionary<string, IPEndPoint> tokenusers = new Dictionary<string, IPEndPoint>();
        private readonly Dictionary<string, IPEndPoint> messageusers = new Dictionary<string, IPEndPoint>();
        private readonly Dictionary<string, List<byte[]>> waitingmessages = new Dictionary<string, List<byte[]>>();
        private readonly Dictionary<string, Call> waitingcalls = new Dictionary<string, Call>();
        private UdpClient token, ports, messages;
        private int tokencount;
        private volatile bool stopped;

        public Action<string> Log = s => Console.WriteLine(s);

        private class Call
        {
            public string caller, called;
            public int baseport, servicetype;
            public int callerstatus, calledstatus;
            public IPEndPoint callerline, calledline;
            public UdpClient control;
            public readonly List<UdpClient> sockets = new List<UdpClient>();
        }

        public Server(IPAddress address, int firstcallport = 20000)
        {
            this.address = address;
            nextbase = firstcallport;
        }

        public void Start()
        {
            token = Open(TokenPort, OnToken);
            ports = Open(PortsPort, OnPorts);
            messages = Open(MessagePort, OnMessage);
            Log("call server on " + address + " (tokens " + TokenPort + ", calls " + PortsPort + ", messages " + MessagePort + ")");
        }

        private UdpClient Open(int port, Action<UdpClient, IPEndPoint, byte[]> handler, List<UdpClient> owner = null)
        {
            // No address reuse: a second server on the same ports must fail, not share them.
            var u = new UdpClient(address.AddressFamily);
            u.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, false);
            u.Client.Bind(new IPEndPoint(address, port));
            lock (sockets) sockets.Add(u);
            owner?.Add(u);
            var t = new Thread(() =>
            {
                while (!stopped)
                {
                    try
                    {
                        var from = new IPEndPoint(IPAddress.Any, 0);
                        var b = u.Receive(ref from);
                        lock (this) handler(u, from, b);
                    }
                    catch (ObjectDisposedException) { return; }
                    catch (SocketException) { if (stopped || u.Client == null) return; }
                    catch (Exception ex) { Log("error: " + ex.Message); }
                }
            });
            t.IsBackground = true;
            t.Start();
            return u;
        }

        private static void Send(UdpClient u, string s, IPEndPoint to)
        {
            var b = Encoding.UTF8.GetBytes(s);
            u.Send(b, b.Length, to);
        }

        private void OnToken(UdpClient u, IPEndPoint from, byte[] b)
        {
            var f = Encoding.ASCII.GetString(b).Split(':');
            if (f.Length < 2 || f[0] != "GETTOKEN") return;
            tokenusers[f[1]] = from;
            Call c;
            if (waitingcalls.TryGetValue(f[1], out c))
                Send(u, CallNotice(c), from);
            else
                Send(u, "TOKEN:" + f[1] + ":" + (++tokencount), from);
        }

        private static string CallNotice(Call c) => "CALL:" + c.caller + ":" + c.baseport + ":" + (c.baseport + 2) + ":" + c.servicetype;

        private void OnPorts(UdpClient u, IPEndPoint from, byte[] b)
        {
            var f = Encoding.ASCII.GetString(b).Split(':');
            if (f.Length < 4 || f[0] != "GETNEWPORTS") return;
            var c = new Call { caller = f[1], called = f[2], baseport = nextbase };
            int.TryParse(f[3], out c.servicetype);
            nextbase += 10;
            Relay(c, c.baseport, c.baseport + 1);
            Relay(c, c.baseport + 3, c.baseport + 4);
            c.control = Open(c.baseport + 2, (s, e, d) => OnStatus(c, s, e, d), c.sockets);
            waitingcalls[c.called] = c;
            Log("call " + c.caller + " -> " + c.called + " on ports " + c.baseport + ".." + (c.baseport + 4));
            Send(u, "PORTS:" + c.baseport + ":" + (c.baseport + 2), from);
            IPEndPoint called;
            if (tokenusers.TryGetValue(c.called, out called))
                Send(token, CallNotice(c), called);
        }

        private void Relay(Call c, int porta, int portb)
        {
            IPEndPoint a = null, b = null;
            UdpClient sa = null, sb = null;
            sa = Open(porta, (s, e, d) => { a = e; if (b != null) sb.Send(d, d.Length, b); }, c.sockets);
            sb = Open(portb, (s, e, d) => { b = e; if (a != null) sa.Send(d, d.Length, a); }, c.sockets);
        }

        private void OnStatus(Call c, UdpClient u, IPEndPoint from, byte[] d)
        {
            var f = Encoding.ASCII.GetString(d).Split(':');
            if (f.Length < 3 || f[0] != "UPDATESTATUS") return;
            int a, b;
            int.TryParse(f[1], out a);
            int.TryParse(f[2], out b);
            if (a != 0) { c.callerstatus = a; c.callerline = from; }
            if (b != 0) { c.calledstatus = b; c.calledline = from; waitingcalls.Remove(c.called); }
            string status = "STATUS:" + c.callerstatus + ":" + c.calledstatus;
            Send(u, status, from);
            if (c.callerline != null && !c.callerline.Equals(from)) Send(u, status, c.callerline);
            if (c.calledline != null && !c.calledline.Equals(from)) Send(u, status, c.calledline);
            if (a == 9 || b == 9)
            {
                Call w;
                if (waitingcalls.TryGetValue(c.called, out w) && w == c) waitingcalls.Remove(c.called);
                // The line stays up a while so both sides see the 9, then the call's ports close.
                new Timer(_ => Close(c), null, 20000, Timeout.Infinite);
            }
        }

        private void Close(Call c)
        {
            lock (this)
            {
                foreach (var s in c.sockets)
                {
                    lock (sockets) sockets.Remove(s);
                    s.Close();
                }
                c.sockets.Clear();
            }
        }

        private void OnMessage(UdpClient u, IPEndPoint from, byte[] b)
        {
            var text = Encoding.UTF8.GetString(b);
            var f = text.Split(':');
            if (f[0] == "GETMESSAGES" && f.Length >= 2)
            {
                messageusers[f[1]] = from;
                List<byte[]> w;
                if (waitingmessages.TryGetValue(f[1], out w))
                {
                    foreach (var m in w) u.Send(m, m.Length, from);
                    waitingmessages.Remove(f[1]);
                }
            }
            else if (f[0] == "MESSAGE" && f.Length >= 4)
            {
                IPEndPoint to;
                if (messageusers.TryGetValue(f[2], out to))
                    u.Send(b, b.Length, to);
                else
                {
                    if (!waitingmessages.ContainsKey(f[2])) waitingmessages[f[2]] = new List<byte[]>();
                    waitingmessages[f[2]].Add(b);
                }
            }
        }

        public void Dispose()
        {
            stopped = true;
            lock (sockets)
            {
                foreach (var s in sockets) s.Close();
                sockets.Clear();
            }
        }
    }
}
