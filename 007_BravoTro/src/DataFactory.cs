using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace BravoTro
{
        public class DataFactory : IDisposable
        {
            public enum Service_Type
            {
                NONE = 0,
                VIDEO_ONLY = 1,
                AUDIO_ONLY = 2,
                VIDEO_AND_AUDIO = 3,
                DATA_ONLY = 4,
                VIDEO_AND_AUDIO_AND_DATA = 5
            }

            public enum modemstatus
            {
                MODEM_IDLE = -1,
                MODEM_BUSY = 0,
                MODEM_DATA_READY = 1,
                MODEM_DATA_ERROR = 2
            }

            public struct DataStruct
            {
                public string filename;
                public byte[] sendbyte;
                public byte frametype;
                public int Status;
                public string lastupdate;
                public int ReceivingStatus;
                public int FrameNumber;
                public int TotalFrags;
                public UInt16[] MissingFrags;
            }

            public DateTime lastupdated;
            public int myid;
            private UdpClient xsocket;
            private Thread receivingthread;
            private IPEndPoint rendPoint;
            public IPEndPoint lendPoint;
            public int framenumber;
            public DataFrame dframe;
            private int mtu = 1200;
            private IPAddress xip;
            private int xport;
            private bool disposing;
            private modemstatus localmodem = modemstatus.MODEM_IDLE;
            private modemstatus remotemodem = modemstatus.MODEM_IDLE;
            private int localsequence;
            private int remotesequence;
            private bool sendflag;
            private string fmissing = "";

            public delegate void Receive_FrameEventHandler(int id, byte[] b, int h, string f);

            public delegate void File_ProgressEventHandler(int h);

            public delegate void localmodemupdateEventHandler(modemstatus s);

            private TimerCallback dDelegate;
            private Timer dtimer;

            public event Receive_FrameEventHandler Receive_Frame;

            public event File_ProgressEventHandler File_Progress;

            public event localmodemupdateEventHandler localmodemupdate;

            public DataStruct ds;

            public DataFactory()
            {
                lendPoint = new IPEndPoint(IPAddress.Any, 0);
                dDelegate = new TimerCallback(_ => checkstatus());
            }

            private bool rlock = false;

            private void checkstatus()
            {
                if (!rlock)
                    Receive_packets();

                sendstatus("MODEM:" + ((int)localmodem).ToString());
            }

            public void sendstatus(string b)
            {
                if (disposing == true)
                    return;

                Send_Status(Encoding.ASCII.GetBytes(b));
            }

            private void receivefrags(byte[] b)
            {
                if (b is null || b.Length < 16)
                    return;

                var data = new byte[b.Length - 17 + 1];
                var missingfrags = new ushort[(int)(Math.Round((data.Length - 1) / (double)2) + 1)];
                int n;
                Array.Copy(b, 16, data, 0, b.Length - 16);
                int loopTo = data.Length - 2;
                for (n = 0; n <= loopTo; n += 2)
                    missingfrags[(int)(Math.Round(n / (double)2))] = BitConverter.ToUInt16(data, n);
                ds.MissingFrags = missingfrags;
            }

            public void receivestats(byte[] b)
            {
                if (disposing == true)
                    return;

                if (b is null || b.Length < 16)
                    return;

                var rseq = BitConverter.ToInt32(b, 0);
                var data = new byte[b.Length - 17 + 1];
                Array.Copy(b, 16, data, 0, b.Length - 16);
                string[] statuslabel = Strings.Split(Encoding.ASCII.GetString(data), ":");
                if (string.CompareOrdinal(statuslabel[0], "FILE") == 0 && statuslabel.Length > 2)
                {
                    ds.filename = statuslabel[2];
                    Debug.WriteLine("FILE : " + statuslabel[2]);
                }

                if (string.CompareOrdinal(statuslabel[0], "MODEM") == 0 && statuslabel.Length > 1)
                    remotemodem = (modemstatus)Conversions.ToInteger(statuslabel[1]);
                if (remotemodem == modemstatus.MODEM_DATA_READY & rseq > remotesequence)
                {
                    remotesequence = rseq;
                    localmodem = modemstatus.MODEM_BUSY;
                    localmodemupdate?.Invoke(modemstatus.MODEM_BUSY);
                    dframe.finishframe();
                }
                else
                {
                    if (remotemodem == modemstatus.MODEM_BUSY & rseq > remotesequence)
                    {
                        remotesequence = rseq;
                        localmodem = modemstatus.MODEM_BUSY;
                        localmodemupdate?.Invoke(modemstatus.MODEM_BUSY);
                    }
                    else
                    {
                        if (remotemodem == modemstatus.MODEM_DATA_ERROR & rseq > remotesequence)
                        {
                            remotesequence = rseq;
                            localmodem = modemstatus.MODEM_BUSY;
                            localmodemupdate?.Invoke(modemstatus.MODEM_BUSY);
                            resendfrags();
                        }
                        else
                        {
                            if (remotemodem == modemstatus.MODEM_IDLE & rseq > remotesequence)
                            {
                                remotesequence = rseq;
                                sendflag = false;
                                localmodem = modemstatus.MODEM_IDLE;
                                localmodemupdate?.Invoke(modemstatus.MODEM_IDLE);
                            }
                        }
                    }
                }
            }

            public void sendmissing(byte[] b)
            {
                if (disposing == true)
                    return;

                byte[] a = new byte[16];
                byte[] c;
                c = BitConverter.GetBytes(localsequence);
                Array.Copy(c, 0, a, 0, 4);
                a[12] = 254;
                var lat = new List<byte>();
                lat.AddRange(a);
                lat.AddRange(b);
                Send_Packet(lat.ToArray());
                lat.Clear();
            }

            public void Send_Status(byte[] b)
            {
                if (disposing == true)
                    return;

                byte[] a = new byte[16];
                byte[] c;
                c = BitConverter.GetBytes(localsequence);
                Array.Copy(c, 0, a, 0, 4);
                a[12] = 255;
                var lat = new List<byte>();
                lat.AddRange(a);
                lat.AddRange(b);
                Send_Packet(lat.ToArray());
                lat.Clear();
            }

        public void Send_Frame(byte[] b ,byte frametype , string filename)
            {
                if (disposing == true)
                    return;

            if (!(localmodem == modemstatus.MODEM_IDLE))
                Debug.WriteLine("Not Ready");
            else
            {

                Task.Run(() =>
                {
                    localsequence += 1;
                    sendflag = true;
                    localmodem = modemstatus.MODEM_BUSY;
                    localmodemupdate?.Invoke(modemstatus.MODEM_BUSY);
                    sendstatus("MODEM:" + ((int)localmodem).ToString());
                    sendflag = true;
                    Debug.WriteLine("Data Ready, Sending bytes()");

                    //Send this information to the remote computer so it shows up on its end nice
                    sendstatus("FILE::" + filename);
                    sendstatus("FILE::" + filename);
                    sendstatus("FILE::" + filename);


                    framenumber += 1;
                    var data = new byte[b.Length + 1];
                    var frag = new byte[mtu + 21 + 1];
                    int fragnum = 0;
                    var fn = BitConverter.GetBytes(framenumber);
                    var fr = BitConverter.GetBytes(fragnum);
                    int tfrags = b.Length / mtu;
                    var tf = BitConverter.GetBytes(tfrags);
                    var type = BitConverter.GetBytes((Int16)frametype);

                    var dtn = DateAndTime.Now.ToOADate(); ;
                    var dt = BitConverter.GetBytes(dtn);

                    ds = new DataStruct();
                    ds.sendbyte = b;
                    ds.frametype = frametype;
                    ds.FrameNumber = framenumber;
                    ds.TotalFrags = tfrags;

                    data = b;

                    int x;
                    Array.Copy(fn, frag, 4);
                    Array.Copy(tf, 0, frag, 8, 4);
                    Array.Copy(type, 0, frag, 12, 2);
                    Array.Copy(dt, 0, frag, 14, 8);
                    x = 0;
                    while (x < data.Length - mtu - 1)
                    {
                        fr = BitConverter.GetBytes(fragnum);
                        Array.Copy(fr, 0, frag, 4, 4);
                        Array.Copy(data, x, frag, 22, mtu);
                        x = x + mtu;
                        Send_Packet(frag.ToArray());
                        fragnum += 1;
                        if (fragnum % 100 == 0)
                        {
                            File_Progress?.Invoke(Conversions.ToInteger(Strings.FormatNumber(fragnum / (double)ds.TotalFrags * 100, 0)));
                            Thread.Sleep(75);
                        }
                    }

                    var rcount = data.Length - x;
                    frag = new byte[rcount + 21 + 1];
                    fr = BitConverter.GetBytes(fragnum);
                    Array.Copy(fn, frag, 4);
                    Array.Copy(fr, 0, frag, 4, 4);
                    Array.Copy(tf, 0, frag, 8, 4);
                    Array.Copy(type, 0, frag, 12, 2);
                    Array.Copy(dt, 0, frag, 14, 8);
                    Array.Copy(data, x, frag, 22, rcount);
                    Send_Packet(frag.ToArray());

                    Debug.WriteLine("Finished with FileSend");
                    Thread.Sleep(500);
                    File_Progress?.Invoke(100);
                    localsequence += 1;
                    localmodem = modemstatus.MODEM_DATA_READY;
                    localmodemupdate?.Invoke(modemstatus.MODEM_DATA_READY);
                });

            }
        }

        public void resendfrags()
        {
            if (disposing == true)
                return;

            Debug.WriteLine("Sending Missing Frags");
            if (ds.MissingFrags != null && ds.sendbyte != null && ds.MissingFrags.Length > 1)
            {
                if (disposing == true)
                    return;

                Task.Run(() =>
                {
                    var data = new byte[ds.sendbyte.Length + 1];
                    var frag = new byte[mtu + 21 + 1];
                    var fn = BitConverter.GetBytes(ds.FrameNumber);
                    int tfrags = ds.TotalFrags;
                    var tf = BitConverter.GetBytes(tfrags);
                    var type = BitConverter.GetBytes((Int16)ds.frametype);
                    var dtn = DateAndTime.Now.ToOADate();
                    var dt = BitConverter.GetBytes(dtn);
                    data = ds.sendbyte;
                    int y;
                    int loopTo = ds.MissingFrags.Length - 2;
                    for (y = 0; y <= loopTo; y++)
                    {
                        int loc = (int)Math.Round(Conversion.Val(ds.MissingFrags[y]));
                        var fr = BitConverter.GetBytes(loc);
                        Array.Copy(fn, frag, 4);
                        Array.Copy(fr, 0, frag, 4, 4);
                        Array.Copy(tf, 0, frag, 8, 4);
                        Array.Copy(type, 0, frag, 12, 2);
                        Array.Copy(dt, 0, frag, 14, 8);
                        int tfs = (int)Math.Round(Conversion.Val(ds.MissingFrags[y]) * mtu);
                        if (tfs < 0 || tfs > data.Length)
                            continue;
                        if (data.Length - tfs < mtu)
                        {
                            Array.Copy(data, tfs, frag, 22, data.Length - tfs);
                            Send_Packet(frag.Take(22 + data.Length - tfs).ToArray());
                            continue;
                        }
                        else
                        {
                            Array.Copy(data, tfs, frag, 22, mtu);
                        }

                        Send_Packet(frag.ToArray());
                    }
                }).Wait();
            }

            Debug.WriteLine("Finished with REsending Frags");
            ds.MissingFrags = null;
            Debug.WriteLine("Finished with FileSend");
            Thread.Sleep(100);
            File_Progress?.Invoke(100);
            localsequence += 1;
            localmodem = modemstatus.MODEM_DATA_READY;
            localmodemupdate?.Invoke(modemstatus.MODEM_DATA_READY);
        }

        private void Send_Packet(byte[] data)
        {
            if (disposing == true)
                return;

            if (!(xsocket is null) & !string.Equals(rendPoint.Address.ToString(), "0.0.0.0"))
            {
                Task.Run(() => xsocket.Send(data, data.Length, rendPoint));
            }
            else
            {
                Debug.Print("xsocket dead in transmitting");
            }
        }

        private void Receiveframe(byte[] b, int h)
        {
            if (disposing == true)
                return;

            Debug.WriteLine("Got Clean Data Frame");
            localsequence += 1;
            localmodem = modemstatus.MODEM_IDLE;
            localmodemupdate?.Invoke(modemstatus.MODEM_IDLE);
            sendstatus("MODEM:" + ((int)localmodem).ToString());
            Receive_Frame?.Invoke(myid, b, h, ds.filename);
        }

        private void frameerror(byte[] b)
        {
            if (disposing == true)
                return;
            if (localmodem == modemstatus.MODEM_IDLE)
                return;
            sendmissing(b);
            Debug.WriteLine(((int)localmodem).ToString() + " Request Missing Frags:" + fmissing);
            localsequence += 1;
            localmodem = modemstatus.MODEM_DATA_ERROR;
            localmodemupdate?.Invoke(modemstatus.MODEM_DATA_ERROR);
            sendstatus("MODEM:" + ((int)localmodem).ToString());
        }

        private void framegone()
        {
        }

        private bool isstatuspacket(byte[] p)
        {
            if (p[12] == 255)
                return true;
            else
            {
                return false;
            }
        }

        private bool ismissingfrags(byte[] p)
        {
            if (p[12] == 254)
                return true;
            else
            {
                return false;
            }
        }

        private void Receive_packets()
        {
            rlock = true;
            byte[] packet = null;
            var from = new IPEndPoint(IPAddress.Any, 0);
            if (disposing == true)
                return;

            try
            {
                while (!(xsocket.Available == 0))
                {
                    lastupdated = DateAndTime.Now;
                    packet = xsocket.Receive(ref from);
                    if (string.Equals(rendPoint.Address.ToString(), "0.0.0.0"))
                        rendPoint = from;
                    if (isstatuspacket(packet))
                        receivestats(packet);
                    else if (ismissingfrags(packet))
                        receivefrags(packet);
                    else
                    {
                        dframe.addpacket(packet);
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.ToString());
                rlock = false;
            }
            rlock = false;
        }

        public void UDP_Service_Start()
        {
            lastupdated = Microsoft.VisualBasic.DateAndTime.Now;
            xsocket = new UdpClient();
            xsocket.Client.ReceiveBufferSize = 5600000;
            xsocket.Client.SendBufferSize = 5600000;
            if (rendPoint is null)
                rendPoint = new IPEndPoint(xip, xport);
            xsocket.Client.Bind(lendPoint);
            dtimer = new Timer(dDelegate, null, 100, 100);
            sendstatus("GOGO:1:0");
            sendstatus("GOGO:2:0");
            sendstatus("GOGO:3:0");
            sendstatus("GOGO:4:0");
            sendstatus("GOGO:5:0");
            sendstatus("GOGO:6:0");
            sendstatus("GOGO:7:0");
            sendstatus("GOGO:8:0");
            sendstatus("GOGO:9:0");
            sendstatus("GOGO:10:0");
        }

        public void Set_Factory_Ports(int remoteport, IPAddress remoteip, int maxtransunit)
        {
            xip = remoteip;
            xport = remoteport;
            mtu = maxtransunit;
        }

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

        public object Factory_Start()
        {
            dframe = new DataFrame();
            dframe.Receive_frame += new DataFrame.Receive_frameEventHandler(Receiveframe);
            dframe.frame_err += new DataFrame.frame_errEventHandler(frameerror);
            dframe.frame_gone += new DataFrame.frame_goneEventHandler(framegone);
            UDP_Service_Start();
            return 0;
        }

        public object Factory_Stop()
        {
            disposing = true;
            Thread.Sleep(800);
            if (xsocket is object)
            {
                xsocket.Close();
                xsocket.Dispose();
            }

            try
            {
                dtimer.Change(-1, -1);
            }
            catch (Exception)
            {
            }

            return 0;
        }

        #region IDisposable Support

        private bool disposedValue;

        public void Dispose()
        {
            disposing = true;
            if (xsocket != null)
                xsocket.Close();
            lendPoint = null;
            rendPoint = null;
            xsocket = null;
            dtimer.Dispose();
        }

        #endregion
    }
}
