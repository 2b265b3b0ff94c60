// Stands in for the DirectShow filters a capture to an AVI file is built from, which the media SDK creates by
// class id: the Smart Tee (every buffer to its capture and its preview output), the AVI Mux (uncompressed video
// streams into an AVI 1.0 file: headers, one '##db' chunk a frame, the idx1 index) and the File Writer (the
// bytes the mux sends, each at the file offset it is stamped with, as DirectShow's stream samples are). The
// mux writes its headers and index once it stops; it takes video inputs in the RGB or other uncompressed
// formats its sources give (VideoInfo format), no audio.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace DirectShowLib
{
    /// <summary>
    /// The Smart Tee: its input's buffers go to the capture output and then the preview output, both of the
    /// input's type.
    /// </summary>
    [Guid("CC58E280-8AA1-11D1-B3F1-00AA003761C5")]
    public class SmartTee : StandInFilter
    {
        public SmartTee()
        {
            var capture = new StandInPin(this, "Capture", PinDirection.Output);
            var preview = new StandInPin(this, "Preview", PinDirection.Output);
            var input = new StandInPin(this, "Input", PinDirection.Input, null, (buffer, length, time) =>
            {
                int hr = capture.Deliver(buffer, length, time);
                preview.Deliver(buffer, length, time);
                return hr;
            });
            input.Connected = type => capture.PreferredType = preview.PreferredType = type;
            Pins.Add(input);
            Pins.Add(capture);
            Pins.Add(preview);
        }
    }

    /// <summary>
    /// The AVI Mux: one more input pin each time one connects, one stream a connected input; its output sends
    /// the file's bytes stamped with their offsets.
    /// </summary>
    [Guid("E2510970-F137-11CE-8B67-00AA00A3F1A6")]
    public class AviMux : StandInFilter
    {
        // RIFF header, hdrl list header and avih chunk; one strl list (strh, strf) a stream.
        private const int HeaderSize = 12 + 12 + 64, StreamListSize = 12 + 64 + 48;

        private readonly StandInPin output;
        private readonly List<AviStream> streams = new List<AviStream>();
        private BinaryData index = new BinaryData();
        private long position;
        private bool writing;

        public AviMux()
        {
            output = new StandInPin(this, "AVI Out", PinDirection.Output, new AMMediaType { majorType = MediaType.Stream, subType = MediaSubType.Avi });
            Pins.Add(output);
            AddInput();
        }

        public override int Stop()
        {
            lock (streams)
            {
                if (writing)
                {
                    writing = false;
                    long moviEnd = position;
                    Write(Chunk("idx1", index.ToArray()));
                    Write(Headers(moviEnd), 0);
                }
            }

            return base.Stop();
        }

        private void AddInput()
        {
            AviStream stream = null;
            var pin = new StandInPin(this, "Input " + (streams.Count + 1).ToString("00"), PinDirection.Input, null, (buffer, length, time) => Receive(stream, buffer, length));
            pin.Connected = type =>
            {
                stream = AviStream.Of(type, streams.Count);
                lock (streams)
                {
                    streams.Add(stream);
                }

                AddInput();
            };
            Pins.Insert(Pins.Count - 1, pin);
        }

        private int Receive(AviStream stream, IntPtr buffer, int length)
        {
            if (stream == null)
            {
                return unchecked((int)0x80040209);
            }

            lock (streams)
            {
                if (!writing)
                {
                    writing = true;
                    position = MoviStart + 4;
                    index = new BinaryData();
                    streams.ForEach(s => s.Frames = 0);
                    Write(Headers(position), 0);
                }

                // A key frame (AVIIF_KEYFRAME) at its offset from 'movi'.
                index.Text(stream.ChunkId).Int(0x10).Int((int)(position - MoviStart)).Int(length);
                stream.Frames++;
                stream.LargestFrame = Math.Max(stream.LargestFrame, length);
                Write(new BinaryData().Text(stream.ChunkId).Int(length).ToArray());
                output.Deliver(buffer, length, position);
                position += length + (length & 1);
            }

            return 0;
        }

        /// <summary>Where the movi list's data begins (its 'movi'), from which the index counts.</summary>
        private long MoviStart => HeaderSize + (streams.Count * StreamListSize) + 8;

        /// <summary>RIFF header, hdrl list (avih, one strl a stream) and the header of the movi list, which
        /// ends at <paramref name="moviEnd"/>.</summary>
        private byte[] Headers(long moviEnd)
        {
            var main = streams.Count > 0 ? streams[0] : new AviStream();
            var avih = new BinaryData()
                .Int((int)(main.TimePerFrame / 10)).Int(0).Int(0).Int(0x10).Int(main.Frames).Int(0).Int(streams.Count)
                .Int(main.LargestFrame).Int(main.Format.Width).Int(Math.Abs(main.Format.Height)).Int(0).Int(0).Int(0).Int(0);
            var hdrl = new BinaryData().Text("hdrl").Bytes(Chunk("avih", avih.ToArray()));
            foreach (var s in streams)
            {
                var strh = new BinaryData().Text("vids").Int(0).Int(0).Int(0).Int(0)
                    .Int((int)s.TimePerFrame).Int(10000000).Int(0).Int(s.Frames).Int(s.LargestFrame).Int(-1).Int(0)
                    .Int(0).Int((ushort)s.Format.Width | (Math.Abs(s.Format.Height) << 16));
                var strf = new BinaryData().Int(s.Format.Size).Int(s.Format.Width).Int(s.Format.Height)
                    .Int((ushort)s.Format.Planes | (s.Format.BitCount << 16)).Int(s.Format.Compression).Int(s.Format.ImageSize)
                    .Int(s.Format.XPelsPerMeter).Int(s.Format.YPelsPerMeter).Int(s.Format.ClrUsed).Int(s.Format.ClrImportant);
                hdrl.Bytes(Chunk("LIST", new BinaryData().Text("strl").Bytes(Chunk("strh", strh.ToArray())).Bytes(Chunk("strf", strf.ToArray())).ToArray()));
            }

            return new BinaryData().Text("RIFF").Int((int)(position - 8)).Text("AVI ").Bytes(Chunk("LIST", hdrl.ToArray()))
                .Text("LIST").Int((int)(moviEnd - MoviStart)).Text("movi").ToArray();
        }

        private static byte[] Chunk(string id, byte[] data)
        {
            return new BinaryData().Text(id).Int(data.Length).Bytes(data).ToArray();
        }

        private void Write(byte[] data)
        {
            Write(data, position);
            position += data.Length;
        }

        private void Write(byte[] data, long offset)
        {
            IntPtr buffer = Marshal.AllocHGlobal(data.Length);
            try
            {
                Marshal.Copy(data, 0, buffer, data.Length);
                output.Deliver(buffer, data.Length, offset);
            }
            finally
            {
                Marshal.FreeHGlobal(buffer);
            }
        }

        private sealed class AviStream
        {
            public string ChunkId = "00db";
            public long TimePerFrame = 400000;
            public BitmapInfoHeader Format;
            public int Frames;
            public int LargestFrame;

            public static AviStream Of(AMMediaType type, int number)
            {
                var stream = new AviStream { ChunkId = number.ToString("00") + "db" };
                if (type != null && type.formatType == FormatType.VideoInfo && type.formatPtr != IntPtr.Zero)
                {
                    var vih = (VideoInfoHeader)Marshal.PtrToStructure(type.formatPtr, typeof(VideoInfoHeader));
                    stream.Format = vih.BmiHeader;
                    if (vih.AvgTimePerFrame > 0)
                    {
                        stream.TimePerFrame = vih.AvgTimePerFrame;
                    }
                }

                return stream;
            }
        }

        private sealed class BinaryData
        {
            private readonly List<byte> bytes = new List<byte>();

            public BinaryData Int(int value) => Bytes(BitConverter.GetBytes(value));

            public BinaryData Text(string fourCC) => Bytes(Encoding.ASCII.GetBytes(fourCC));

            public BinaryData Bytes(byte[] data)
            {
                bytes.AddRange(data);
                return this;
            }

            public byte[] ToArray() => bytes.ToArray();
        }
    }

    /// <summary>
    /// The File Writer: writes each buffer it receives at the offset it is stamped with. Its first write makes the
    /// file anew; the file stays open while the graph runs (a write that comes after it stops closes it at once).
    /// </summary>
    [Guid("8596E5F0-0DA5-11D0-BD21-00A0C911CE86")]
    public class FileWriter : StandInFilter, IFileSinkFilter, IFileSinkFilter2
    {
        private readonly object sync = new object();
        private string fileName;
        private bool created;
        private FileStream file;
        private bool running;

        public FileWriter()
        {
            Pins.Add(new StandInPin(this, "in", PinDirection.Input, null, Receive));
        }

        public int SetFileName(string filename, object p1)
        {
            lock (sync)
            {
                file?.Dispose();
                file = null;
                fileName = filename;
                created = false;
            }

            return 0;
        }

        public override int Run(long tStart)
        {
            running = true;
            return base.Run(tStart);
        }

        public override int Stop()
        {
            lock (sync)
            {
                running = false;
                file?.Dispose();
                file = null;
            }

            return base.Stop();
        }

        private int Receive(IntPtr buffer, int length, long offset)
        {
            lock (sync)
            {
                if (fileName == null)
                {
                    return unchecked((int)0x80004005);
                }

                if (file == null)
                {
                    file = new FileStream(fileName, created ? FileMode.OpenOrCreate : FileMode.Create, FileAccess.Write, FileShare.Read);
                    created = true;
                }

                var data = new byte[length];
                Marshal.Copy(buffer, data, 0, length);
                file.Seek(offset, SeekOrigin.Begin);
                file.Write(data, 0, length);
                if (!running)
                {
                    file.Dispose();
                    file = null;
                }
            }

            return 0;
        }
    }
}
