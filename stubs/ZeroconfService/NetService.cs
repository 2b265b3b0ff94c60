// Stand-in for ZeroconfService's NetService (Bonjour publishing). With no Bonjour daemon here it publishes by
// multicast DNS itself (RFC 6762/6763): Publish announces the service's PTR, SRV and TXT records on 224.0.0.251:5353
// and answers queries for its type or name until Stop, which says goodbye (the records with TTL 0).
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace ZeroconfService
{
    public class DNSServiceException : Exception
    {
        public DNSServiceException(string message) : base(message) { }
    }

    public delegate void NetServiceEventHandler(NetService service);
    public delegate void NetServiceErrorEventHandler(NetService service, DNSServiceException exception);

    public class NetService : IDisposable
    {
        private static readonly IPEndPoint Group = new IPEndPoint(IPAddress.Parse("224.0.0.251"), 5353);
        private UdpClient socket;

        public NetService(string domain, string type, string name, int port)
        {
            Domain = string.IsNullOrEmpty(domain) ? "local." : domain;
            Type = type;
            Name = name;
            Port = port;
        }
        public string Domain { get; private set; }
        public string Type { get; private set; }
        public string Name { get; private set; }
        public int Port { get; private set; }
        public event NetServiceEventHandler DidPublishService;
        public event NetServiceErrorEventHandler DidNotPublishService;

        private string TypeName { get { return Type + "." + Domain; } }
        private string InstanceName { get { return Name + "." + TypeName; } }

        public void Publish()
        {
            try
            {
                socket = new UdpClient();
                socket.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
                socket.Client.Bind(new IPEndPoint(IPAddress.Any, Group.Port));
                socket.JoinMulticastGroup(Group.Address);
                Send(Message(null, 0, 120), Group);
                socket.BeginReceive(Received, socket);
            }
            catch (SocketException ex)
            {
                Stop();
                DidNotPublishService?.Invoke(this, new DNSServiceException(ex.Message));
                return;
            }
            DidPublishService?.Invoke(this);
        }

        public void Stop()
        {
            if (socket == null)
                return;
            try { Send(Message(null, 0, 0), Group); } catch (SocketException) { }
            socket.Close();
            socket = null;
        }

        public void Dispose() { Stop(); }

        private void Send(byte[] message, IPEndPoint to) { socket.Send(message, message.Length, to); }

        private void Received(IAsyncResult result)
        {
            var client = (UdpClient)result.AsyncState;
            try
            {
                IPEndPoint from = null;
                byte[] query = client.EndReceive(result, ref from);
                Answer(client, query, from);
                client.BeginReceive(Received, client);
            }
            catch (Exception ex) when (ex is ObjectDisposedException || ex is SocketException) { }
        }

        /// <summary>Answers a query that asks for the service's type or name: a one-shot query (not from port 5353) to the asker, with its id and questions.</summary>
        private void Answer(UdpClient client, byte[] query, IPEndPoint from)
        {
            try
            {
                int end = 12;
                bool asked = false;
                if (query.Length >= 12 && (query[2] & 0x80) == 0)
                    for (int i = (query[4] << 8) | query[5]; i > 0; i--)
                    {
                        string name = ReadName(query, ref end);
                        end += 4;
                        asked |= string.Equals(name, TypeName, StringComparison.OrdinalIgnoreCase) || string.Equals(name, InstanceName, StringComparison.OrdinalIgnoreCase);
                    }
                bool oneShot = from.Port != Group.Port;
                if (asked)
                {
                    byte[] answer = Message(oneShot ? query : null, end, 120);
                    client.Send(answer, answer.Length, oneShot ? from : Group);
                }
            }
            catch (Exception ex) when (ex is IndexOutOfRangeException || ex is SocketException) { }
        }

        private static string ReadName(byte[] message, ref int offset)
        {
            var name = new StringBuilder();
            int at = offset;
            bool jumped = false;
            while (message[at] != 0)
            {
                if ((message[at] & 0xC0) == 0xC0)
                {
                    if (!jumped)
                        offset = at + 2;
                    jumped = true;
                    at = ((message[at] & 0x3F) << 8) | message[at + 1];
                    continue;
                }
                name.Append(Encoding.UTF8.GetString(message, at + 1, message[at])).Append('.');
                at += message[at] + 1;
            }
            if (!jumped)
                offset = at + 1;
            return name.ToString();
        }

        /// <summary>A response holding the PTR, SRV and TXT records; for a one-shot query it repeats the query's id and questions.</summary>
        private byte[] Message(byte[] query, int questionsEnd, uint ttl)
        {
            var m = new List<byte> { 0, 0, 0x84, 0, 0, 0, 0, 3, 0, 0, 0, 0 };
            if (query != null)
            {
                m[0] = query[0]; m[1] = query[1]; m[4] = query[4]; m[5] = query[5];
                for (int i = 12; i < questionsEnd; i++)
                    m.Add(query[i]);
            }
            string host = Environment.MachineName + "." + Domain;
            Record(m, TypeName, 12, false, ttl, EncodeName(InstanceName));
            var srv = new List<byte> { 0, 0, 0, 0, (byte)(Port >> 8), (byte)Port };
            srv.AddRange(EncodeName(host));
            Record(m, InstanceName, 33, true, ttl, srv.ToArray());
            Record(m, InstanceName, 16, true, ttl, new byte[] { 0 });
            return m.ToArray();
        }

        private static void Record(List<byte> m, string name, int type, bool unique, uint ttl, byte[] data)
        {
            m.AddRange(EncodeName(name));
            m.AddRange(new[] { (byte)0, (byte)type, (byte)(unique ? 0x80 : 0), (byte)1,
                (byte)(ttl >> 24), (byte)(ttl >> 16), (byte)(ttl >> 8), (byte)ttl, (byte)(data.Length >> 8), (byte)data.Length });
            m.AddRange(data);
        }

        private static byte[] EncodeName(string name)
        {
            var bytes = new List<byte>();
            foreach (string label in name.Split(new[] { '.' }, StringSplitOptions.RemoveEmptyEntries))
            {
                byte[] text = Encoding.UTF8.GetBytes(label);
                bytes.Add((byte)text.Length);
                bytes.AddRange(text);
            }
            bytes.Add(0);
            return bytes.ToArray();
        }
    }
}
