using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System.Runtime.CompilerServices;
using System.Threading;

namespace BravoTro
{
    /// <summary>
    /// Records frames into one byte stream written to disk by close_stream, and replays such a
    /// stream by raising audio and video events on their timestamps.
    /// </summary>
    public class RENVOTECRecordFactory
    {

        public int framenumber = 0;

        public delegate void Receive_FrameEventHandler(byte[] b);
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Receive_FrameEventHandler Receive_FrameEvent;

        public event Receive_FrameEventHandler Receive_Frame
        {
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

        bool disposing = false;
        private byte[] datastream = new byte[1];
        private string destfolder;

        private Queue<byte[]> vframes;
        private double atime;
        private Queue<int> vheaders;
        private Queue<double> vframetime;
        private Queue<byte[]> aframes;
        private Queue<double> aframetime;


        private double livetime;
        private double timeoffset;

        public RENVOTECRecordFactory()
        {
            vframes = new Queue<byte[]>();
            vheaders = new Queue<int>();
            vframetime = new Queue<double>();
            aframes = new Queue<byte[]>();
            aframetime = new Queue<double>();
            atime = 0d;
        }

        /// <summary>
        /// Parses back-to-back records of 22-byte header plus payload, queues them by type, then
        /// releases each queue head once its timestamp is behind the replay clock.
        /// </summary>
        public void play_file(byte[] b)
        {
            int offset = 0; // offset 0 = framennumber, offset 4 = pktnumber, offset 8 = packet size, offset 12 = type, offset 14 = timestamp, offset 22 = data
            int nfr = BitConverter.ToInt32(b, offset); // framenumber
            int npr = BitConverter.ToInt32(b, offset + 4); // packetnumber
            int xpc = BitConverter.ToInt32(b, offset + 8); // packet size
            // Only the low byte of the 2-byte type is read; 1 means video and every other value is
            // treated as audio.
            int frt = b[offset + 12]; // frametype
            double tcks = DateTime.ParseExact(BitConverter.ToDouble(b, offset + 14).ToString("000000000000000"), "yyMMddHHmmssfff", null).Ticks / 10000d; // timestamp
            byte[] tarr = new byte[1];
            double tbr = tcks;
            // Clock in milliseconds; the yyMMddHHmmssfff stamps Record_Frame writes are read back as
            // dates in milliseconds, so a minute or hour rollover is no jump. The offset maps the
            // first record's stamp onto now.
            livetime = DateAndTime.Now.Ticks / 10000d;
            timeoffset = livetime - tbr;
            while (offset < b.Length)
            {
                nfr = BitConverter.ToInt32(b, offset); // framenumber
                npr = BitConverter.ToInt32(b, offset + 4); // packetnumber
                xpc = BitConverter.ToInt32(b, offset + 8); // packet size
                frt = b[offset + 12]; // frametype
                tcks = DateTime.ParseExact(BitConverter.ToDouble(b, offset + 14).ToString("000000000000000"), "yyMMddHHmmssfff", null).Ticks / 10000d; // timestamp
                // A negative or overrunning size would make the copy read past the stream, so the
                // whole replay is rejected.
                if (xpc < 0 || xpc > b.Length - offset - 22)
                    throw new InvalidDataException("Packet size exceeds the remaining stream data.");
                tarr = new byte[xpc - 1 + 1];
                Array.Copy(b, offset + 22, tarr, 0, xpc);
                offset = offset + xpc + 22;
                if (frt == 1)
                {
                    vframes.Enqueue(tarr);
                    vframetime.Enqueue(tcks);
                }
                else
                {
                    aframes.Enqueue(tarr);
                    aframetime.Enqueue(tcks);
                }
            }

            // Replay runs until both queues are empty, so a recording of one frame type plays too.
            while (aframes.Count > 0 | vframes.Count > 0)
            {
                // Compares recorded stamps against now minus the offset, both in milliseconds, so
                // frames come out at about their original spacing.
                atime = DateAndTime.Now.Ticks / 10000d - Conversion.Val(timeoffset);

                if (aframetime.Count > 0)
                {
                    if (aframetime.ElementAtOrDefault<double>(0) < atime)
                    {
                        var p = aframes.Dequeue();
                        aframetime.Dequeue();
                        Receive_a_FrameEventHandler receive_a_FrameEvent = Receive_a_FrameEvent;
                        receive_a_FrameEvent?.Invoke(p);
                    }
                }

                if (vframetime.Count > 0)
                {
                    if (vframetime.ElementAtOrDefault<double>(0) < atime)
                    {
                        var p2 = vframes.Dequeue();
                        vframetime.Dequeue();
                        Receive_FrameEventHandler receive_FrameEvent = Receive_FrameEvent;
                        receive_FrameEvent?.Invoke(p2);
                    }
                }

                // Pause between checks; at most one audio and one video frame are released per
                // pass.
                Thread.Sleep(10);
            }
        }

        /// <summary>
        /// Writes one record with the header at offset 22: packet index is always 0 and offset 8
        /// holds the payload length, which play_file uses to step to the next record.
        /// </summary>
        public void Record_Frame(byte[] b, byte frametype)
        {
            if (disposing)
                return;
            framenumber += 1;
            byte[] bytestog = new byte[b.Length + 1];
            byte[] data_and_header = new byte[b.Length + 21 + 1];
            int offset = 0; // offset 0 = framenumber, offset 4 = pktnumber, offset 8 = packet size, offset 12 = type, offset 14 = timestamp, offset 22 = data
            var fnbytes = BitConverter.GetBytes(framenumber);
            var offbytes = BitConverter.GetBytes(offset);
            int npt = b.Length;
            var pktbytes = BitConverter.GetBytes(npt);
            var typebytes = BitConverter.GetBytes(frametype);
            // Stamp with milliseconds, for example yyMMddHHmmssfff as 240131123045123, which
            // play_file reads back as a date.
            var stampbytes = BitConverter.GetBytes(Conversion.Val(DateAndTime.Now.ToString("yyMMddHHmmssfff")));
            bytestog = b;
            int nbl = bytestog.Length;
            offbytes = BitConverter.GetBytes(offset);
            data_and_header = new byte[b.Length + 21 + 1];
            Array.Copy(fnbytes, data_and_header, 4);
            Array.Copy(offbytes, 0, data_and_header, 4, 4);
            Array.Copy(pktbytes, 0, data_and_header, 8, 4);
            Array.Copy(typebytes, 0, data_and_header, 12, 2);
            Array.Copy(stampbytes, 0, data_and_header, 14, 8);
            Array.Copy(bytestog, 0, data_and_header, 22, nbl);
            record_Packet(data_and_header.ToArray());
        }

        /// <summary>
        /// datastream starts as one placeholder byte. The first append grows it to exactly
        /// b.Length, the CopyArray keeps that leftover byte at index 0, and the copy then
        /// overwrites it.
        /// </summary>
        public void record_Packet(byte[] b)
        {
            if (datastream.Length == 1)
                datastream = (byte[])Utils.CopyArray(datastream, new byte[datastream.Length + b.Length - 2 + 1]);
            else
            {
                datastream = (byte[])Utils.CopyArray(datastream, new byte[datastream.Length + b.Length - 1 + 1]);
            }

            // The new record always goes at the end of the grown array, so records stay in call
            // order.
            Array.Copy(b, 0, datastream, datastream.Length - b.Length, b.Length);
        }

        public void close_stream()
        {
            // The file name is appended straight to destfolder, so the folder string must end with
            // a separator.
            File.WriteAllBytes(string.Format("{0}Vid.mms", destfolder), datastream);
        }

        public void setdestdirectory(string d)
        {
            destfolder = d;
        }

        public object Factory_Stop()
        {
            disposing = true;
            return 0;
        }

        #region "IDisposable Support"
        private bool disposedValue;
        public void Dispose()
        {
        }
        #endregion
    }
}
