using System;
using System.IO;
using VisioForge.Controls.VideoCapture;
using VisioForge.Kinect;
using VisioForge.Types;
using Xunit;

namespace VisioForge.Kinect.Tests
{
    public class KinectTests
    {
        /// <summary>16-bit little-endian PCM of the given samples (full scale 1).</summary>
        private static byte[] Pcm16(double[] samples)
        {
            var bytes = new byte[samples.Length * 2];
            for (int i = 0; i < samples.Length; i++)
            {
                short s = (short)Math.Round(samples[i] * 32767);
                bytes[2 * i] = (byte)s;
                bytes[2 * i + 1] = (byte)(s >> 8);
            }

            return bytes;
        }

        [Fact]
        public void Speech_stream_passes_the_audio_through_and_reports_its_energy()
        {
            // One second of a 1 kHz tone at half scale, 16 kHz mono: its energy is 0.5² / 2.
            var tone = new double[16000];
            for (int i = 0; i < tone.Length; i++)
            {
                tone[i] = 0.5 * Math.Sin(2 * Math.PI * 1000 * i / 16000);
            }

            var audio = Pcm16(tone);
            var stream = new EnergyCalculatingPassThroughStream(new MemoryStream(audio));
            var read = new byte[audio.Length];

            Assert.Equal(audio.Length, stream.Read(read, 0, read.Length));
            Assert.Equal(audio, read);
            Assert.Equal(0.125, stream.Energy, 3);
        }

        [Fact]
        public void Speech_stream_joins_a_sample_split_between_reads()
        {
            // A square wave at half scale has the energy 0.25 in any part of it; reads of 3 bytes split every
            // other sample.
            var square = new double[8];
            for (int i = 0; i < square.Length; i++)
            {
                square[i] = i % 2 == 0 ? 0.5 : -0.5;
            }

            var stream = new EnergyCalculatingPassThroughStream(new MemoryStream(Pcm16(square)));
            var buffer = new byte[3];
            while (stream.Read(buffer, 0, 3) > 0)
            {
                Assert.Equal(0.25, stream.Energy, 3);
            }
        }

        [Fact]
        public void Init_without_a_sensor_fails_and_leaves_the_core_as_it_was()
        {
            // The cores here are not disposed: their device notifier's release calls user32, which Mono lacks.
            var core = new VideoCaptureCore();
            using (var kinect = new KinectSource())
            {
                core.Mode = VFVideoCaptureMode.IPCapture;

                Assert.False(kinect.Init(core));
                Assert.Equal(VFVideoCaptureMode.IPCapture, core.Mode);
            }
        }

        [Fact]
        public void DotNet_wrapper_is_a_core_set_up_by_the_core_itself()
        {
            var wrapper = new VisioForge.DotNet.VideoCapture.VideoCaptureCore();

            Assert.Same(wrapper, wrapper.GetCore());
            Assert.Equal("output %yyyy-%MM-%dd %hh-%mm-%ss.%ext", wrapper.SeparateCapture_Filename_Mask);
        }
    }
}
