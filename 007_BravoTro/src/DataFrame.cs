using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace BravoTro
{
    /// <summary>
    /// Gathers DataFactory's fragments of one file (same 22-byte header as PacketFactory, payload
    /// of mtu bytes). finishframe is called when the sender reports all sent: the whole frame is
    /// raised, or the missing fragment numbers are raised for a resend.
    /// </summary>
    public class DataFrame
    {
        private int framenumber = -1;
        private int totalfrags;
        private int frametype;
        private int lastfrag = -1;
        private int fragsize;
        private Dictionary<int, byte[]> frags = new Dictionary<int, byte[]>();

        public delegate void Receive_frameEventHandler(byte[] b, int h);
        public event Receive_frameEventHandler Receive_frame;

        // Missing fragment numbers as UInt16 values, ending with 0xFFFF.
        public delegate void frame_errEventHandler(byte[] b);
        public event frame_errEventHandler frame_err;

        public delegate void frame_goneEventHandler();
        public event frame_goneEventHandler frame_gone;

        public void addpacket(byte[] p)
        {
            if (p is null || p.Length < 22)
                return;
            int fn = BitConverter.ToInt32(p, 0);
            int fr = BitConverter.ToInt32(p, 4);
            int tf = BitConverter.ToInt32(p, 8);
            var data = new byte[p.Length - 22];
            Array.Copy(p, 22, data, 0, data.Length);
            lock (frags)
            {
                if (fn != framenumber)
                {
                    // A new frame number drops what was left of the previous one.
                    if (frags.Count > 0)
                        frame_gone?.Invoke();
                    frags.Clear();
                    framenumber = fn;
                    totalfrags = tf;
                    frametype = BitConverter.ToInt16(p, 12);
                    lastfrag = -1;
                    fragsize = 0;
                }
                if (fr < 0 || fr > tf)
                    return;
                if (fr < tf && fragsize == 0)
                    fragsize = data.Length;
                if (fr == tf || (fragsize > 0 && data.Length != fragsize && fr < tf))
                    lastfrag = fr;
                frags[fr] = data;
            }
        }

        /// <summary>
        /// Called once the sender says the frame is sent. Without fragment tf, a whole fragment
        /// tf-1 ends the frame (the size was a multiple of the fragment size).
        /// </summary>
        public void finishframe()
        {
            byte[] whole = null;
            var missing = new List<int>();
            lock (frags)
            {
                if (framenumber < 0 || frags.Count == 0)
                    return;
                int last = lastfrag >= 0 ? lastfrag : totalfrags;
                if (lastfrag < 0 && !frags.ContainsKey(totalfrags) && totalfrags > 0 && frags.ContainsKey(totalfrags - 1))
                    last = totalfrags - 1;
                int n;
                for (n = 0; n <= last; n++)
                    if (!frags.ContainsKey(n))
                        missing.Add(n);
                if (missing.Count == 0)
                {
                    var all = new List<byte>();
                    for (n = 0; n <= last; n++)
                        all.AddRange(frags[n]);
                    whole = all.ToArray();
                    frags.Clear();
                    framenumber = -1;
                }
            }

            if (whole != null)
            {
                Receive_frame?.Invoke(whole, frametype);
                return;
            }

            Debug.WriteLine("Missing frags: " + missing.Count);
            var b = new List<byte>();
            foreach (var m in missing)
                b.AddRange(BitConverter.GetBytes((ushort)m));
            b.AddRange(BitConverter.GetBytes((ushort)0xFFFF));
            frame_err?.Invoke(b.ToArray());
        }
    }
}
