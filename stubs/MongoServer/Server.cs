// Stands in for a MongoDB server's network side: accepts connections on one address and answers each message of the
// wire protocol that the .NET driver sends: OP_QUERY (its first handshake, answered with OP_REPLY), else OP_MSG.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using MongoDB.Bson;
using MongoDB.Bson.Serialization;

namespace MongoServer
{
    public sealed class Server : IDisposable
    {
        private const int OpReply = 1;
        private const int OpQuery = 2004;
        private const int OpMsg = 2013;

        private readonly TcpListener listener;
        private readonly Database database = new Database();
        private int lastRequestId;

        public Server(IPAddress address, int port)
        {
            listener = new TcpListener(address, port);
            listener.Start();
            new Thread(Accept) { IsBackground = true }.Start();
        }

        /// <summary>The address and port listened on (port 0 asks for a free one).</summary>
        public IPEndPoint EndPoint => (IPEndPoint)listener.LocalEndpoint;

        public void Dispose()
        {
            listener.Stop();
        }

        private void Accept()
        {
            try
            {
                while (true)
                {
                    var client = listener.AcceptTcpClient();
                    new Thread(() => Serve(client)) { IsBackground = true }.Start();
                }
            }
            catch (SocketException)
            {
                // stopped
            }
            catch (ObjectDisposedException)
            {
            }
        }

        private void Serve(TcpClient client)
        {
            using (client)
            using (var stream = client.GetStream())
            {
                var reader = new BinaryReader(stream);
                try
                {
                    while (true)
                    {
                        int length = reader.ReadInt32();
                        int requestId = reader.ReadInt32();
                        reader.ReadInt32(); // responseTo
                        int opCode = reader.ReadInt32();
                        var body = new BinaryReader(new MemoryStream(reader.ReadBytes(length - 16)));
                        byte[] reply = opCode == OpQuery ? AnswerQuery(body, requestId) : AnswerMessage(body, length - 16, requestId);
                        stream.Write(reply, 0, reply.Length);
                    }
                }
                catch (EndOfStreamException)
                {
                }
                catch (IOException)
                {
                }
            }
        }

        /// <summary>OP_QUERY on "db.$cmd": flags, collection, skip, count, command.</summary>
        private byte[] AnswerQuery(BinaryReader body, int requestId)
        {
            body.ReadInt32();
            string collection = ReadCString(body);
            body.ReadInt32();
            body.ReadInt32();
            var command = ReadDocument(body);
            command["$db"] = collection.Substring(0, collection.IndexOf('.'));
            var answer = database.Run(command).ToBson();
            return Frame(requestId, OpReply, w =>
            {
                w.Write(0); // responseFlags
                w.Write(0L); // cursorID
                w.Write(0); // startingFrom
                w.Write(1); // numberReturned
                w.Write(answer);
            });
        }

        /// <summary>OP_MSG: flags, then a body section (kind 0) and document sequences (kind 1) that join the command as arrays.</summary>
        private byte[] AnswerMessage(BinaryReader body, int length, int requestId)
        {
            body.ReadUInt32(); // flagBits: the driver sets none for these commands
            BsonDocument command = null;
            var sequences = new List<BsonElement>();
            while (body.BaseStream.Position < length)
            {
                if (body.ReadByte() == 0)
                {
                    command = ReadDocument(body);
                    continue;
                }

                long sectionEnd = body.BaseStream.Position + body.ReadInt32();
                string name = ReadCString(body);
                var documents = new BsonArray();
                while (body.BaseStream.Position < sectionEnd)
                {
                    documents.Add(ReadDocument(body));
                }

                sequences.Add(new BsonElement(name, documents));
            }

            command.AddRange(sequences);
            var answer = database.Run(command).ToBson();
            return Frame(requestId, OpMsg, w =>
            {
                w.Write(0u);
                w.Write((byte)0);
                w.Write(answer);
            });
        }

        private byte[] Frame(int responseTo, int opCode, Action<BinaryWriter> write)
        {
            var ms = new MemoryStream();
            var w = new BinaryWriter(ms);
            w.Write(0);
            w.Write(Interlocked.Increment(ref lastRequestId));
            w.Write(responseTo);
            w.Write(opCode);
            write(w);
            w.Seek(0, SeekOrigin.Begin);
            w.Write((int)ms.Length);
            return ms.ToArray();
        }

        private static BsonDocument ReadDocument(BinaryReader reader)
        {
            int size = reader.ReadInt32();
            reader.BaseStream.Seek(-4, SeekOrigin.Current);
            return BsonSerializer.Deserialize<BsonDocument>(reader.ReadBytes(size));
        }

        private static string ReadCString(BinaryReader reader)
        {
            var bytes = new List<byte>();
            for (byte b = reader.ReadByte(); b != 0; b = reader.ReadByte())
            {
                bytes.Add(b);
            }

            return Encoding.UTF8.GetString(bytes.ToArray());
        }
    }
}
