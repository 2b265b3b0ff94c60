using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

namespace BravoTro.Tests
{
    // The frame rules the factories rest on, without a network.
    public class AssemblyTests
    {
        private static byte[] Packet(int frame, int index, int count, short type, byte[] data)
        {
            var p = new byte[22 + data.Length];
            BitConverter.GetBytes(frame).CopyTo(p, 0);
            BitConverter.GetBytes(index).CopyTo(p, 4);
            BitConverter.GetBytes(count).CopyTo(p, 8);
            BitConverter.GetBytes(type).CopyTo(p, 12);
            BitConverter.GetBytes(1000.0 * frame).CopyTo(p, 14);
            data.CopyTo(p, 22);
            return p;
        }

        private static byte[] Part(byte[] b, int from, int n) => b.Skip(from).Take(n).ToArray();

        [Fact]
        public void FramesAreRebuiltOutOfOrderAndAtExactChunkMultiples()
        {
            var f = new framefactory { st = framefactory.Service_Type.VIDEO_AND_AUDIO };
            var got = new List<byte[]>();
            f.Receive_v_frame += b => got.Add(b);
            var pic = Enumerable.Range(0, 2500).Select(i => (byte)i).ToArray();
            f.addpacket(Packet(1, 2, 2, 1, Part(pic, 2200, 300)));
            f.addpacket(Packet(1, 0, 2, 1, Part(pic, 0, 1100)));
            Assert.Empty(got);
            f.addpacket(Packet(1, 1, 2, 1, Part(pic, 1100, 1100)));
            Assert.Equal(pic, got.Single());

            // 2200 bytes go as two whole chunks; the next frame shows the first was complete.
            var even = Enumerable.Range(0, 2200).Select(i => (byte)(i * 3)).ToArray();
            f.addpacket(Packet(2, 0, 2, 1, Part(even, 0, 1100)));
            f.addpacket(Packet(2, 1, 2, 1, Part(even, 1100, 1100)));
            f.addpacket(Packet(3, 0, 0, 1, new byte[] { 9 }));
            Assert.Equal(3, got.Count);
            Assert.Equal(even, got[1]);
        }

        [Fact]
        public void ServiceTypeAndLateAudioDecideWhatIsRaised()
        {
            var f = new framefactory { st = framefactory.Service_Type.VIDEO_ONLY, async = 75 };
            int v = 0, a = 0;
            f.Receive_v_frame += b => v++;
            f.Receive_a_frame += b => a++;
            f.addpacket(Packet(1, 0, 0, 2, new byte[10]));
            f.addpacket(Packet(2, 0, 0, 1, new byte[10]));
            Assert.Equal(0, a); Assert.Equal(1, v);
            f.st = framefactory.Service_Type.AUDIO_ONLY;
            f.addpacket(Packet(10, 0, 0, 2, new byte[10]));   // stamped 10000 ms
            f.addpacket(Packet(5, 0, 0, 2, new byte[10]));    // 5000 ms: late by more than 75
            f.addpacket(Packet(3, 0, 0, 1, new byte[10]));
            Assert.Equal(1, a); Assert.Equal(1, v);
        }

        [Fact]
        public void DataFrameAsksForMissingFragmentsThenDeliversTheWhole()
        {
            var d = new DataFrame();
            byte[] err = null, whole = null; int type = 0;
            d.frame_err += b => err = b;
            d.Receive_frame += (b, h) => { whole = b; type = h; };
            var file = Enumerable.Range(0, 2500).Select(i => (byte)(i * 7)).ToArray();
            d.addpacket(Packet(1, 0, 2, 3, Part(file, 0, 1200)));
            d.addpacket(Packet(1, 2, 2, 3, Part(file, 2400, 100)));
            d.finishframe();
            Assert.Null(whole);
            Assert.Equal(new byte[] { 1, 0, 0xFF, 0xFF }, err);
            d.addpacket(Packet(1, 1, 2, 3, Part(file, 1200, 1200)));
            d.finishframe();
            Assert.Equal(file, whole);
            Assert.Equal(3, type);
        }

        [Fact]
        public void RecordingIsWrittenAndReplayedInBothStreams()
        {
            var dir = Path.Combine(Path.GetTempPath(), "bravotro-" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(dir);
            var rec = new RENVOTECRecordFactory();
            rec.setdestdirectory(dir);
            for (int i = 0; i < 5; i++)
            {
                rec.Record_Frame(new byte[] { 1, (byte)i, 1 }, 1);
                rec.Record_Frame(new byte[] { 2, (byte)i }, 2);
                System.Threading.Thread.Sleep(20);
            }
            rec.close_stream();
            var stream = File.ReadAllBytes(dir + "Vid.mms");
            Assert.Equal(5 * (22 + 3) + 5 * (22 + 2), stream.Length);

            var player = new RENVOTECRecordFactory();
            var v = new List<byte[]>(); var a = new List<byte[]>();
            player.Receive_Frame += b => v.Add(b);
            player.Receive_a_Frame += b => a.Add(b);
            var sw = System.Diagnostics.Stopwatch.StartNew();
            player.play_file(stream);
            Assert.True(sw.ElapsedMilliseconds < 5000, "replay took " + sw.ElapsedMilliseconds + " ms");
            Assert.Equal(new byte[] { 1, 0, 1 }, v[0]);
            Assert.Equal(new byte[] { 2, 0 }, a[0]);
            Assert.True(v.Count >= 4 && a.Count >= 4);

            stream[8] = 0xFF; stream[11] = 0x7F; // first record claims more bytes than there are
            Assert.Throws<InvalidDataException>(() => new RENVOTECRecordFactory().play_file(stream));
            Directory.Delete(dir, true);
        }

        [Fact]
        public void RecordingOfVideoFramesAloneIsReplayed()
        {
            var dir = Path.Combine(Path.GetTempPath(), "bravotro-" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(dir);
            var rec = new RENVOTECRecordFactory();
            rec.setdestdirectory(dir);
            for (int i = 0; i < 3; i++)
                rec.Record_Frame(new byte[] { 1, (byte)i }, 1);
            rec.close_stream();

            var player = new RENVOTECRecordFactory();
            var v = new List<byte[]>();
            player.Receive_Frame += b => v.Add(b);
            Assert.True(System.Threading.Tasks.Task.Run(() => player.play_file(File.ReadAllBytes(dir + "Vid.mms"))).Wait(3000));
            Assert.Equal(new[] { 0, 1, 2 }, v.Select(b => (int)b[1]));
            Directory.Delete(dir, true);
        }

        [Fact]
        public void ReplayKeepsTheSpacingOfFramesRecordedAcrossAMinute()
        {
            // Record_Frame's stamps, 200 ms apart either side of 12:31:00
            var stream = new List<byte>();
            foreach (var (type, stamp) in new[] { (1, 240131123059900d), (2, 240131123059900d), (1, 240131123100100d), (2, 240131123100100d) })
            {
                var p = new byte[23];
                BitConverter.GetBytes(1).CopyTo(p, 8);
                p[12] = (byte)type;
                BitConverter.GetBytes(stamp).CopyTo(p, 14);
                stream.AddRange(p);
            }
            var player = new RENVOTECRecordFactory();
            int v = 0;
            player.Receive_Frame += b => v++;
            Assert.True(System.Threading.Tasks.Task.Run(() => player.play_file(stream.ToArray())).Wait(3000));
            Assert.Equal(2, v);
        }
    }
}
