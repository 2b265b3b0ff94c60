using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace BravoTro
{
    /// <summary>
    /// Puts PacketFactory's UDP packets back together into frames. Header: 0 frame number, 4 packet
    /// index, 8 count of whole 1100-byte chunks, 12 frame type (1 video, 2 audio), 14 timestamp,
    /// 22 payload. A frame is whole once its short last packet and every packet before it are in.
    /// </summary>
    public class framefactory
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

        private class partframe
        {
            public int frametype;
            public double timestamp;
            public int lastpacket = -1;
            public int chunks;
            public Dictionary<int, byte[]> packets = new Dictionary<int, byte[]>();
        }

        private const int partsize = 1100;

        public Service_Type st = Service_Type.NONE;
        // Audio frames stamped more than this many milliseconds before the newest audio frame
        // already played are late and dropped.
        public int async = 75;
        // Unfinished video frames kept while newer ones come in.
        public int queuesize = 2;
        public int badframes;

        private readonly Dictionary<int, partframe> frames = new Dictionary<int, partframe>();
        private double lastaudiotime;
        private int lastvideoframe;

        public delegate void Receive_v_frameEventHandler(byte[] b);
        public event Receive_v_frameEventHandler Receive_v_frame;

        public delegate void Receive_a_frameEventHandler(byte[] b);
        public event Receive_a_frameEventHandler Receive_a_frame;

        public void addpacket(byte[] p)
        {
            if (p is null || p.Length < 22)
                return;
            int fnumber = BitConverter.ToInt32(p, 0);
            int pnumber = BitConverter.ToInt32(p, 4);
            int fcount = BitConverter.ToInt32(p, 8);
            int ftype = BitConverter.ToInt16(p, 12);
            double ftime = BitConverter.ToDouble(p, 14);
            var data = new byte[p.Length - 22];
            Array.Copy(p, 22, data, 0, data.Length);

            partframe f = null;
            lock (frames)
            {
                if (!frames.TryGetValue(fnumber, out f))
                {
                    f = new partframe();
                    f.frametype = ftype;
                    f.timestamp = ftime;
                    f.chunks = fcount;
                    frames[fnumber] = f;
                }
                f.packets[pnumber] = data;
                // A packet shorter or longer than a whole chunk is the last one; so is the one
                // past the chunk count.
                if (data.Length != partsize || pnumber >= fcount)
                    f.lastpacket = pnumber;
                dropold(fnumber, ftype);
                if (f.lastpacket < 0 || f.packets.Count < f.lastpacket + 1)
                    return;
                frames.Remove(fnumber);
            }

            var whole = new List<byte>();
            int n;
            for (n = 0; n <= f.lastpacket; n++)
                whole.AddRange(f.packets[n]);
            releaseframe(fnumber, f, whole.ToArray());
        }

        private void dropold(int fnumber, int ftype)
        {
            var old = frames.Where(k => k.Value.frametype == ftype && k.Key < fnumber).Select(k => k.Key).OrderBy(k => k).ToList();
            foreach (var o in old.ToList())
            {
                // A newer frame has begun: an older one whose packets are all whole chunks and
                // number as many as its chunk count was an exact multiple of the chunk size.
                var f = frames[o];
                if (f.lastpacket < 0 && f.packets.Count == f.chunks && Enumerable.Range(0, f.packets.Count).All(n => f.packets.ContainsKey(n)))
                {
                    frames.Remove(o);
                    old.Remove(o);
                    var whole = new List<byte>();
                    for (int n = 0; n < f.packets.Count; n++)
                        whole.AddRange(f.packets[n]);
                    releaseframe(o, f, whole.ToArray());
                }
            }
            // Keeps at most queuesize unfinished frames of this type; the oldest go first.
            while (old.Count >= Math.Max(1, queuesize))
            {
                frames.Remove(old[0]);
                old.RemoveAt(0);
                badframes += 1;
            }
        }

        private void releaseframe(int fnumber, partframe f, byte[] b)
        {
            if (f.frametype == 1)
            {
                if (st != Service_Type.VIDEO_ONLY & st != Service_Type.VIDEO_AND_AUDIO & st != Service_Type.VIDEO_AND_AUDIO_AND_DATA)
                    return;
                // A video frame older than the one already shown is dropped.
                if (fnumber < lastvideoframe)
                {
                    badframes += 1;
                    return;
                }
                lastvideoframe = fnumber;
                Receive_v_frame?.Invoke(b);
            }
            else
            {
                if (st != Service_Type.AUDIO_ONLY & st != Service_Type.VIDEO_AND_AUDIO & st != Service_Type.VIDEO_AND_AUDIO_AND_DATA)
                    return;
                if (f.timestamp < lastaudiotime - async)
                {
                    badframes += 1;
                    return;
                }
                lastaudiotime = Math.Max(lastaudiotime, f.timestamp);
                Receive_a_frame?.Invoke(b);
            }
        }
    }
}
