using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using Xunit;

namespace BravoTro.Tests
{
    public class FactoryTests
    {
        private static byte[] Bytes(int n, int seed) { var b = new byte[n]; new Random(seed).NextBytes(b); return b; }

        [Fact]
        public void SignInThenCallSetUpReachesTheCalledUser()
        {
            using (var server = Loopback.StartServer(21000))
            {
                var bob = new TokenFactory();
                var tokens = new List<string>();
                string online = null;
                bob.Return_Token += t => { lock (tokens) tokens.Add(t); };
                bob.Return_onlinestatus += s => online = s;
                bob.StartListener(Loopback.Ip, "bob");
                Assert.True(Loopback.WaitFor(() => { lock (tokens) return tokens.Any(t => t.StartsWith("TOKEN:bob:")); }, 8000));

                var line = new RENVOTECStatusLIne();
                RENVOTECStatusLIne.Server_Ports? ports = null;
                line.Assigned_Ports += p => ports = p;
                line.getxServerPorts(Loopback.Ip, "alice", "bob", 3);
                Assert.True(Loopback.WaitFor(() => ports.HasValue, 3000));
                Assert.Equal(21000, ports.Value.caller_port);
                Assert.Equal(21001, ports.Value.called_port);
                Assert.Equal(21002, ports.Value.control_port);
                Assert.True(Loopback.WaitFor(() => { lock (tokens) return tokens.Contains("CALL:alice:21000:21002:3"); }, 3000));
                Assert.True(Loopback.WaitFor(() => online == "ONLINE", 8000));
                bob.Listener_Stop();
            }
        }

        [Fact]
        public void LineStatusOfBothSidesComesBackFromTheControlPort()
        {
            using (var server = Loopback.StartServer(21100))
            {
                var setup = new RENVOTECStatusLIne();
                bool assigned = false;
                setup.Assigned_Ports += p => assigned = true;
                setup.getxServerPorts(Loopback.Ip, "alice", "bob", 3);
                Assert.True(Loopback.WaitFor(() => assigned, 3000));

                var caller = new RENVOTECStatusLIne();
                var called = new RENVOTECStatusLIne();
                var seen = new List<string>();
                caller.Line_Update += (a, b) => { lock (seen) seen.Add("caller " + (int)a + "/" + (int)b); };
                called.Line_Update += (a, b) => { lock (seen) seen.Add("called " + (int)a + "/" + (int)b); };
                caller.Control_Service_Start(21102, Loopback.Ip, 3);
                called.Control_Service_Start(21102, Loopback.Ip);
                caller.setstatus(1, RENVOTECStatusLIne.Caller.LOCAL);
                called.setstatus(3, RENVOTECStatusLIne.Caller.REMOTE);
                Assert.True(Loopback.WaitFor(() => { lock (seen) return seen.Contains("caller 1/3") && seen.Contains("called 1/3"); }, 4000));
                caller.Statusline_Stop();
                called.Statusline_Stop();
            }
        }

        [Fact]
        public void VideoAndAudioFramesAreRelayedBetweenTwoPacketFactories()
        {
            using (var server = Loopback.StartServer(21200))
            {
                var setup = new RENVOTECStatusLIne();
                bool assigned = false;
                setup.Assigned_Ports += p => assigned = true;
                setup.getxServerPorts(Loopback.Ip, "alice", "bob", 3);
                Assert.True(Loopback.WaitFor(() => assigned, 3000));

                var a = new PacketFactory();
                var b = new PacketFactory();
                a.Set_Factory_Ports(21200, Loopback.Ip, 1200, PacketFactory.Service_Type.AV);
                b.Set_Factory_Ports(21201, Loopback.Ip, 1200, PacketFactory.Service_Type.AV);
                a.Factory_Start(); b.Factory_Start();
                a.setservicetype(PacketFactory.Service_Type.AV);
                b.setservicetype(PacketFactory.Service_Type.Audio);
                var video = new List<byte[]>(); var audio = new List<byte[]>(); var aAudio = new List<byte[]>();
                b.Receive_Frame += f => { lock (video) video.Add(f); };
                b.Receive_a_Frame += f => { lock (audio) audio.Add(f); };
                a.Receive_a_Frame += f => { lock (aAudio) aAudio.Add(f); };

                // Each side speaks first so the server knows where it is.
                b.Send_Frame(new byte[] { 1, 2, 3 }, 2);
                var pic = Bytes(5000, 1);
                var voice = Bytes(33, 2);
                Assert.True(Loopback.WaitFor(() => { a.Send_Frame(voice, 2); System.Threading.Thread.Sleep(50); lock (audio) return audio.Count > 0; }, 4000));
                Assert.Equal(voice, audio[0]);
                Assert.True(Loopback.WaitFor(() => { b.Send_Frame(voice, 2); System.Threading.Thread.Sleep(50); lock (aAudio) return aAudio.Count > 0; }, 2000));
                a.Send_Frame(pic, 1);
                System.Threading.Thread.Sleep(500);
                lock (video) Assert.Empty(video); // b takes audio only

                b.setservicetype(PacketFactory.Service_Type.AV);
                a.Send_Frame(pic, 1);
                Assert.True(Loopback.WaitFor(() => { lock (video) return video.Count > 0; }, 3000));
                Assert.Equal(pic, video[0]);
                a.Factory_Stop(); b.Factory_Stop();
            }
        }

        [Fact]
        public void DatagramFromAnotherHostDoesNotRedirectLaterSends()
        {
            using (var peer = new UdpClient(new IPEndPoint(Loopback.Ip, 21601)))
            using (var stranger = new UdpClient(new IPEndPoint(Loopback.Ip, 21602)))
            {
                peer.Client.ReceiveTimeout = 3000;
                var from = new IPEndPoint(IPAddress.Any, 0);
                var a = new PacketFactory();
                a.Set_Factory_Ports(21601, Loopback.Ip, 1200, PacketFactory.Service_Type.AV);
                a.Factory_Start();
                a.Send_Frame(new byte[] { 1 }, 2);
                peer.Receive(ref from);
                stranger.Send(new byte[] { 9 }, 1, from);
                System.Threading.Thread.Sleep(300);
                a.Send_Frame(new byte[] { 2 }, 2);
                Assert.Equal(2, peer.Receive(ref from)[22]);
                a.Factory_Stop();

                var d = new DataFactory();
                d.Set_Factory_Ports(21600, Loopback.Ip, 21601, Loopback.Ip, 1200);
                d.Factory_Start();
                stranger.Send(new byte[] { 9 }, 1, new IPEndPoint(Loopback.Ip, 21600));
                System.Threading.Thread.Sleep(300);
                while (peer.Available > 0) peer.Receive(ref from);
                Assert.Equal(255, peer.Receive(ref from)[12]); // its status, sent every 100 ms
                d.Factory_Stop();
            }
        }

        [Fact]
        public void PacketFactoryWithLocalAndRemotePortsSendsToTheRemote()
        {
            using (var peer = new UdpClient(new IPEndPoint(Loopback.Ip, 21611)))
            {
                peer.Client.ReceiveTimeout = 3000;
                var from = new IPEndPoint(IPAddress.Any, 0);
                var a = new PacketFactory();
                a.Set_Factory_Ports(21610, Loopback.Ip, 21611, Loopback.Ip, 1200);
                a.Factory_Start();
                a.Send_Frame(new byte[] { 7 }, 2);
                Assert.Equal(7, peer.Receive(ref from)[22]);
                Assert.Equal(21610, from.Port);
                a.Factory_Stop();
            }
        }

        [Fact]
        public void FileGoesThroughTheDataLinkWithItsName()
        {
            using (var server = Loopback.StartServer(21300))
            {
                var setup = new RENVOTECStatusLIne();
                bool assigned = false;
                setup.Assigned_Ports += p => assigned = true;
                setup.getxServerPorts(Loopback.Ip, "alice", "bob", 3);
                Assert.True(Loopback.WaitFor(() => assigned, 3000));

                var a = new DataFactory(); var b = new DataFactory();
                a.Set_Factory_Ports(21303, Loopback.Ip, 1200);
                b.Set_Factory_Ports(21304, Loopback.Ip, 1200);
                byte[] got = null; string name = null; int type = 0;
                var states = new List<DataFactory.modemstatus>();
                b.Receive_Frame += (id, f, h, n) => { name = n; type = h; got = f; };
                a.localmodemupdate += s => { lock (states) states.Add(s); };
                a.Factory_Start(); b.Factory_Start();
                System.Threading.Thread.Sleep(500);
                var file = Bytes(100000, 3);
                a.Send_Frame(file, 3, "photo.jpg");
                Assert.True(Loopback.WaitFor(() => got != null, 10000));
                Assert.Equal(file, got);
                Assert.Equal("photo.jpg", name);
                Assert.Equal(3, type);
                Assert.True(Loopback.WaitFor(() => { lock (states) return states.LastOrDefault() == DataFactory.modemstatus.MODEM_IDLE; }, 3000));
                lock (states) Assert.Contains(DataFactory.modemstatus.MODEM_DATA_READY, states);
                a.Factory_Stop(); b.Factory_Stop();
            }
        }

        [Fact]
        public void ResentLastFragmentCarriesOnlyItsOwnBytes()
        {
            using (var peer = new UdpClient(new IPEndPoint(Loopback.Ip, 21501)))
            {
                var a = new DataFactory();
                a.Set_Factory_Ports(21500, Loopback.Ip, 21501, Loopback.Ip, 1200);
                a.Factory_Start();
                var file = Bytes(2500, 4);
                // The receiver asks for the last fragment, 2, as finishframe lists it.
                a.ds = new DataFactory.DataStruct { sendbyte = file, frametype = 3, FrameNumber = 1, TotalFrags = 2, MissingFrags = new ushort[] { 2, 0xFFFF, 0 } };
                a.resendfrags();
                peer.Client.ReceiveTimeout = 3000;
                var from = new IPEndPoint(IPAddress.Any, 0);
                byte[] frag;
                do frag = peer.Receive(ref from); while (frag.Length < 22 || frag[12] != 3);
                Assert.Equal(file.Skip(2400).ToArray(), frag.Skip(22).ToArray());
                a.Factory_Stop();
            }
        }

        [Fact]
        public void MessageReachesTheRegisteredUser()
        {
            using (var server = Loopback.StartServer(21400))
            {
                var bob = new MessageFactory();
                string got = null;
                bob.Return_Message += m => got = m;
                bob.StartListener(Loopback.Ip, "bob", 10000);
                System.Threading.Thread.Sleep(300);
                using (var alice = new UdpClient())
                {
                    var b = Encoding.UTF8.GetBytes("MESSAGE:alice:bob:hello");
                    alice.Send(b, b.Length, new IPEndPoint(Loopback.Ip, 10000));
                }
                Assert.True(Loopback.WaitFor(() => got != null, 3000));
                Assert.Equal("MESSAGE:alice:bob:hello", got);
                bob.Listener_Stop();
            }
        }
    }
}
