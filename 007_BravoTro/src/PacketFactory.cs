using System;
using System.Diagnostics;
using System.Linq;
using System.Net.Sockets;
using System.Net;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Threading;

namespace BravoTro
{
    /// <summary>
    /// Splits outgoing frames into UDP packets with a 22-byte header and feeds received datagrams
    /// to framefactory, which raises the video and audio events below.
    /// </summary>
    public class PacketFactory : IDisposable
    {

        private UdpClient xsocket;
        private Thread receivingthread;

        private IPEndPoint rendPoint;

        public IPEndPoint lendPoint = new IPEndPoint(IPAddress.Any, 0);

        public int framenumber = 0;

        public framefactory newfactory;
        private int mtu;
        private IPAddress xip;
        private int xport;
        public enum Service_Type
        {
            NONE = 0,
            VIDEO_ONLY = 1,
            AUDIO_ONLY = 2,
            VIDEO_AND_AUDIO = 3,
            DATA_ONLY = 4,
            VIDEO_AND_AUDIO_AND_DATA = 5,
            // the names the call window uses
            None = NONE, Video = VIDEO_ONLY, Audio = AUDIO_ONLY, AV = VIDEO_AND_AUDIO
        }
        bool disposing = false;

        public delegate void Receive_FrameEventHandler(byte[] b);
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Receive_FrameEventHandler Receive_FrameEvent;

        public event Receive_FrameEventHandler Receive_Frame
        {
            // Lock-free subscribe: retries Delegate.Combine until no other thread changed the
            // handler list between the read and the CompareExchange.
            add
            {
                Receive_FrameEventHandler receive_FrameEvent = Receive_FrameEvent;
                Receive_FrameEventHandler receive_FrameEventHandler;
                do
                {
                    receive_FrameEventHandler = receive_FrameEvent;
                    Receive_FrameEventHandler value2 = (Receive_FrameEventHandler)Delegate.Combine(receive_FrameEventHandler, value);
                    receive_FrameEvent = Interlocked.CompareExchange(ref Receive_FrameEvent, value2, receive_FrameEventHandler);
                }
                while (receive_FrameEvent != receive_FrameEventHandler);
            }
            // Same retry loop as add, using Delegate.Remove so a concurrent subscribe or
            // unsubscribe is not lost.
            remove
            {
                Receive_FrameEventHandler receive_FrameEvent = Receive_FrameEvent;
                Receive_FrameEventHandler receive_FrameEventHandler;
                do
                {
                    receive_FrameEventHandler = receive_FrameEvent;
                    Receive_FrameEventHandler value2 = (Receive_FrameEventHandler)Delegate.Remove(receive_FrameEventHandler, value);
                    receive_FrameEvent = Interlocked.CompareExchange(ref Receive_FrameEvent, value2, receive_FrameEventHandler);
                }
                while (receive_FrameEvent != receive_FrameEventHandler);
            }
        }

        public delegate void Receive_a_FrameEventHandler(byte[] b);
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Receive_a_FrameEventHandler Receive_a_FrameEvent;

        public event Receive_a_FrameEventHandler Receive_a_Frame
        {
            add
            {
                Receive_a_FrameEventHandler receive_a_FrameEvent = Receive_a_FrameEvent;
                Receive_a_FrameEventHandler receive_a_FrameEventHandler;
                do
                {
                    receive_a_FrameEventHandler = receive_a_FrameEvent;
                    Receive_a_FrameEventHandler value2 = (Receive_a_FrameEventHandler)Delegate.Combine(receive_a_FrameEventHandler, value);
                    receive_a_FrameEvent = Interlocked.CompareExchange(ref Receive_a_FrameEvent, value2, receive_a_FrameEventHandler);
                }
                while (receive_a_FrameEvent != receive_a_FrameEventHandler);
            }
            remove
            {
                Receive_a_FrameEventHandler receive_a_FrameEvent = Receive_a_FrameEvent;
                Receive_a_FrameEventHandler receive_a_FrameEventHandler;
                do
                {
                    receive_a_FrameEventHandler = receive_a_FrameEvent;
                    Receive_a_FrameEventHandler value2 = (Receive_a_FrameEventHandler)Delegate.Remove(receive_a_FrameEventHandler, value);
                    receive_a_FrameEvent = Interlocked.CompareExchange(ref Receive_a_FrameEvent, value2, receive_a_FrameEventHandler);
                }
                while (receive_a_FrameEvent != receive_a_FrameEventHandler);
            }
        }

        public Service_Type st;

        /// <summary>
        /// Milliseconds since the Unix epoch in UTC, plus 0.5; this value goes into every packet of
        /// a frame as its timestamp.
        /// </summary>
        public double gettime()
        {
            DateTime JanFirst1970 = new DateTime(1970, 1, 1);
            return (DateTime.Now.ToUniversalTime() - JanFirst1970).TotalMilliseconds + 0.5;
        }

        public void setaudiosync(int async)
        {
            if (newfactory != null)
                newfactory.async = async;
        }

        public void setservicetype(Service_Type sst)
        {

            // The cast only works because both enums are expected to share the same numeric
            // values.
            if (newfactory != null)
                newfactory.st = (framefactory.Service_Type)sst;
            st = sst;
        }

        /// <summary>
        /// Header layout: 0 frame number, 4 packet index, 8 count of whole 1100-byte chunks, 12
        /// frame type as a 2-byte short, 14 timestamp double, 22 payload. Every packet of one frame
        /// carries the same frame number, count and timestamp.
        /// </summary>
        public void Send_Frame(byte[] b, byte frametype)
        {
            if (disposing)
                return;
            // Payload bytes per packet, so a full packet is 1122 bytes including the header.
            int xpartsize = 1100;
            framenumber++;
            var bytestosend = new byte[b.Length + 1];
            var header_and_data = new byte[xpartsize + 21 + 1];
            int x = 0;
            var fnbytes = BitConverter.GetBytes(framenumber);
            var xnbytes = BitConverter.GetBytes(x);
            // Integer division, so a 2500-byte frame gives 2 here. This is the value written at
            // offset 8.
            int xgroupnumber = b.Length / xpartsize;
            var xncbytes = BitConverter.GetBytes(xgroupnumber);
            var frnbytes = BitConverter.GetBytes(frametype);
            var dtbyte = BitConverter.GetBytes(gettime());
            // Replaces the array allocated above; the caller's buffer is read directly, so it must
            // not change before the sends are queued.
            bytestosend = b;
            int pps = 0;
            Array.Copy(fnbytes, header_and_data, 4);
            Array.Copy(xncbytes, 0, header_and_data, 8, 4);
            Array.Copy(frnbytes, 0, header_and_data, 12, 2);
            Array.Copy(dtbyte, 0, header_and_data, 14, 8);

            // Full chunks are sent while more than chunk size plus one bytes remain. For 2500
            // bytes, offsets 0 and 1100 go out full and the last packet holds 300 bytes with index
            // 2.
            while (pps < b.Length - xpartsize - 1)
            {
                xnbytes = BitConverter.GetBytes(x);
                Array.Copy(xnbytes, 0, header_and_data, 4, 4);
                Array.Copy(bytestosend, pps, header_and_data, 22, xpartsize);
                pps += xpartsize;
                // ToArray copies the buffer, so the asynchronous send does not see the next chunk
                // overwrite it.
                Send_Packet(header_and_data.ToArray());
                x++;
            }

            int remnants = bytestosend.Length - pps;
            // The last packet is sized to the remaining bytes. An exact multiple of 1100 still
            // leaves 1100 bytes here, and an empty frame sends a header-only packet.
            header_and_data = new byte[remnants + 21 + 1];
            xnbytes = BitConverter.GetBytes(x);
            Array.Copy(fnbytes, header_and_data, 4);
            Array.Copy(xnbytes, 0, header_and_data, 4, 4);
            Array.Copy(xncbytes, 0, header_and_data, 8, 4);
            Array.Copy(frnbytes, 0, header_and_data, 12, 2);
            Array.Copy(dtbyte, 0, header_and_data, 14, 8);
            Array.Copy(bytestosend, pps, header_and_data, 22, remnants);
            Send_Packet(header_and_data.ToArray());
        }

        private void Receivevframe(byte[] b)
        {
            if (disposing)
                return;
            Receive_FrameEventHandler receive_FrameEvent = Receive_FrameEvent;
            receive_FrameEvent?.Invoke(b);
        }

        private void Receiveaframe(byte[] b)
        {
            if (disposing)
                return;
            Receive_a_FrameEventHandler receive_a_FrameEvent = Receive_a_FrameEvent;
            receive_a_FrameEvent?.Invoke(b);
        }

        /// <summary>
        /// Polls the socket without blocking and exits only when disposing is set. All exceptions
        /// are swallowed so one bad datagram cannot end the loop.
        /// </summary>
        private void Receive_packets()
        {
            byte[] z = null;
            var from = new IPEndPoint(IPAddress.Any, 0);
            while (true)
            {
                if (disposing)
                    return;
                try
                {
                    if (xsocket != null)
                    {

                        try
                        {
                            if (xsocket.Available != 0)
                            {
                                // The sender's address fills in rendPoint only while no remote end
                                // is set; a configured remote end stays the send target.
                                z = xsocket.Receive(ref from);
                                if (rendPoint.Address.Equals(IPAddress.Any))
                                    rendPoint = from;
                                newfactory.addpacket(z);
                            }
                        }
                        catch (Exception zf)
                        {
                            ProjectData.SetProjectError(zf);
                            ProjectData.ClearProjectError();
                        }
                    }
                }
                catch (Exception ex)
                {
                    ProjectData.SetProjectError(ex);
                    Exception ex2 = ex;
                    ProjectData.ClearProjectError();
                }
            }
        }

        private void Send_Packet(byte[] data)
        {
            if (disposing)
                return;
            if (xsocket != null)
                Task.Run(() => xsocket.Send(data, data.Length, rendPoint));
            else
            {
                Console.WriteLine("xsocket dead in transmitting");
            }
        }

        public void UDP_Service_Start()
        {
            xsocket = new UdpClient();
            if (rendPoint is null)
                rendPoint = new IPEndPoint(xip, xport);
            // Binding before the thread starts lets replies arrive on the same port used for
            // sending.
            xsocket.Client.Bind(lendPoint);
            var receivingthreadstart = new ThreadStart(Receive_packets);
            receivingthread = new Thread(receivingthreadstart);
            receivingthread.IsBackground = true;
            receivingthread.Start();
        }

        public void Set_Factory_Ports(int remoteport, IPAddress remoteip, int maxtransunit, Service_Type servicetype)
        {
            xip = remoteip;
            xport = remoteport;
            mtu = maxtransunit;
            st = servicetype;
        }

        public void Set_Factory_Ports(int remoteport, IPAddress remoteip, int maxtransunit)
        {
            xip = remoteip;
            xport = remoteport;
            mtu = maxtransunit;
        }

        /// <summary>
        /// Receive-only setup: the remote end is Any:0 until the first datagram fills it in.
        /// </summary>
        public void Set_Factory_Ports(int localport, IPAddress localip)
        {
            lendPoint = new IPEndPoint(localip, localport);
            rendPoint = new IPEndPoint(IPAddress.Any, 0);
        }

        public void Set_Factory_Ports(int localport, IPAddress localip, int remoteport, IPAddress remoteip, int maxtransunit)
        {
            lendPoint = new IPEndPoint(localip, localport);
            rendPoint = new IPEndPoint(remoteip, remoteport);
            mtu = maxtransunit;
        }

        /// <summary>
        /// The frame assembler must exist before the receive thread starts, because that thread
        /// calls addpacket on it.
        /// </summary>
        public object Factory_Start()
        {
            newfactory = new framefactory();
            newfactory.Receive_v_frame += Receivevframe;
            newfactory.Receive_a_frame += Receiveaframe;
            UDP_Service_Start();
            return 0;
        }

        public object Factory_Stop()
        {
            // The flag makes the receive loop and senders return; the two-second sleep gives them
            // time to stop before the socket is closed.
            disposing = true;
            Thread.Sleep(2000);
            if (xsocket != null)
            {
                xsocket.Close();
                xsocket.Dispose();
            }

            return 0;
        }

        #region "IDisposable Support"
        private bool disposedValue;
        public void Dispose()
        {
            disposing = true;
            if (xsocket != null)
                xsocket.Close();
            lendPoint = null;
            rendPoint = null;
            xsocket = null;
        }

        #endregion
    }
}
