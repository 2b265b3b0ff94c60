using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using VisioForge.Types;
using Xunit;

namespace VisioForge.VideoFingerPrinting.Tests
{
    public class FingerprintTests
    {
        private const int Width = 64;
        private const int Height = 48;
        private const int Fps = 5;

        public FingerprintTests()
        {
            VFPAnalyzer.SetLicenseKey("TRIAL");
        }

        /// <summary>
        /// Frames of a made-up clip: each second shows its own pattern of 8x8-pixel coloured blocks, brightening a
        /// little frame by frame; noise adds up to ±4 to every byte.
        /// </summary>
        private static List<byte[]> Clip(int seed, int seconds, int noise = 0)
        {
            var frames = new List<byte[]>();
            var noiseSource = new Random(seed + 7);
            for (int s = 0; s < seconds; s++)
            {
                var blocks = new byte[(Width / 8) * (Height / 8) * 3];
                new Random((seed * 1000) + s).NextBytes(blocks);
                for (int f = 0; f < Fps; f++)
                {
                    var frame = new byte[Width * Height * 3];
                    for (int i = 0; i < frame.Length; i++)
                    {
                        int x = (i / 3) % Width, y = i / 3 / Width;
                        int value = blocks[((((y / 8) * (Width / 8)) + (x / 8)) * 3) + (i % 3)] + (f * 2) + noiseSource.Next(-noise, noise + 1);
                        frame[i] = (byte)Math.Max(0, Math.Min(255, value));
                    }

                    frames.Add(frame);
                }
            }

            return frames;
        }

        private static VFPFingerPrint Fingerprint(List<byte[]> frames)
        {
            var builder = new VFPFingerprintFromFrames(Fps, Width, Height, TimeSpan.FromSeconds(frames.Count / Fps));
            frames.ForEach(builder.Push);
            return builder.Build();
        }

        private static Bitmap ToBitmap(byte[] frame, PixelFormat format)
        {
            var bitmap = new Bitmap(Width, Height, format);
            for (int i = 0; i < Width * Height; i++)
            {
                bitmap.SetPixel(i % Width, i / Width, Color.FromArgb(frame[(i * 3) + 2], frame[(i * 3) + 1], frame[i * 3]));
            }

            return bitmap;
        }

        [Fact]
        public void SearchFindsTheClipInsideALongerOneAndNotADifferentClip()
        {
            var ad = Fingerprint(Clip(1, 4));
            var dump = Fingerprint(Clip(2, 3).Concat(Clip(1, 4)).Concat(Clip(3, 3)).ToList());

            Assert.Equal(new[] { TimeSpan.FromSeconds(3) }, VFPAnalyzer.Search(ad, dump, ad.Duration, 500, false));
            Assert.Empty(VFPAnalyzer.Search(Fingerprint(Clip(4, 4)), dump, ad.Duration, 500, false));
        }

        [Fact]
        public void SearchWithMultipleFragmentsFindsEveryRepeat()
        {
            var ad = Fingerprint(Clip(1, 3));
            var dump = Fingerprint(Clip(2, 2).Concat(Clip(1, 3)).Concat(Clip(3, 2)).Concat(Clip(1, 3)).ToList());

            Assert.Equal(new[] { TimeSpan.FromSeconds(2), TimeSpan.FromSeconds(7) }, VFPAnalyzer.Search(ad, dump, ad.Duration, 500, true));
            Assert.Single(VFPAnalyzer.Search(ad, dump, ad.Duration, 500, false));
        }

        [Fact]
        public void CompareMatchesTheSameClipWithinTheShiftOnly()
        {
            var clip = Fingerprint(Clip(1, 6));
            var delayed = Fingerprint(Clip(5, 1).Concat(Clip(1, 6)).ToList());

            Assert.True(VFPAnalyzer.Compare(clip, Fingerprint(Clip(1, 6, noise: 4)), TimeSpan.Zero) < 500);
            Assert.True(VFPAnalyzer.Compare(clip, Fingerprint(Clip(2, 6)), TimeSpan.FromSeconds(2)) >= 500);
            Assert.True(VFPAnalyzer.Compare(clip, delayed, TimeSpan.FromSeconds(2)) < 500);
            Assert.True(VFPAnalyzer.Compare(clip, delayed, TimeSpan.Zero) >= 500);
            Assert.Equal(int.MaxValue, VFPAnalyzer.Compare(clip, null, TimeSpan.Zero));
        }

        [Fact]
        public void BitmapFramesGiveTheFingerprintOfTheirPixelsAndWrongSizesAreRefused()
        {
            var frames = Clip(1, 2);
            var fromBitmaps = new VFPFingerprintFromFrames(Fps, Width, Height, TimeSpan.FromSeconds(2));
            frames.ForEach(frame => fromBitmaps.Push(ToBitmap(frame, PixelFormat.Format24bppRgb)));

            Assert.Equal(Fingerprint(frames).Data, fromBitmaps.Build().Data);

            var builder = new VFPFingerprintFromFrames(Fps, Width, Height, TimeSpan.FromSeconds(1));
            Assert.Throws<Exception>(() => builder.Push(new byte[10]));
            Assert.Throws<Exception>(() => builder.Push(new Bitmap(Width + 1, Height)));
        }

        [Fact]
        public void SavedFingerprintLoadsBackFromFileAndBytes()
        {
            var fp = Fingerprint(Clip(1, 2));
            fp.Tag = "ad";
            fp.IgnoredAreas.Add(new VFRect { Left = 1, Top = 2, Right = 30, Bottom = 20 });
            var file = Path.GetTempFileName();

            fp.Save(file);
            foreach (var loaded in new[] { VFPFingerPrint.Load(file), VFPFingerPrint.Load(fp.Save()) })
            {
                Assert.Equal(fp.Data, loaded.Data);
                Assert.Equal(fp.ID, loaded.ID);
                Assert.Equal(fp.Duration, loaded.Duration);
                Assert.Equal("ad", loaded.Tag);
                Assert.Equal(fp.IgnoredAreas, loaded.IgnoredAreas);
            }

            File.Delete(file);
        }

        [Fact]
        public void FingerprintDBFindsAFileWithItsIgnoredAreasAndStartsEmptyWithoutAFile()
        {
            // A still image: the media info reader reads it without the DirectShow host.
            var video = Path.ChangeExtension(Path.GetTempFileName(), ".png");
            ToBitmap(Clip(1, 1)[0], PixelFormat.Format24bppRgb).Save(video, ImageFormat.Png);
            var area = new VFRect { Left = 0, Top = 0, Right = 10, Bottom = 10 };
            var fp = Fingerprint(Clip(1, 1));
            fp.OriginalFilename = video;
            fp.IgnoredAreas.Add(area);
            var db = new VFPFingerPrintDB();
            db.Items.Add(fp);
            var file = Path.GetTempFileName();
            db.Save(file);

            var loaded = VFPFingerPrintDB.Load(file);
            var source = new VFPFingerprintSource(video);
            Assert.False(loaded.ContainsFile(source));
            source.IgnoredAreas.Add(area);
            Assert.True(loaded.ContainsFile(source));
            Assert.Equal(fp.Data, loaded.GetFingerprint(source).Data);
            Assert.Empty(VFPFingerPrintDB.Load(file + ".missing").Items);

            File.Delete(file);
            File.Delete(video);
        }

        [Fact]
        public void ImageCompareTellsTheSameImageFromAnother()
        {
            var image = ToBitmap(Clip(1, 1)[0], PixelFormat.Format24bppRgb);

            Assert.Equal(0, VFPImageCompare.Compare(image, (Bitmap)image.Clone()));
            Assert.True(VFPImageCompare.Compare(image, ToBitmap(Clip(2, 1)[0], PixelFormat.Format24bppRgb)) > 500);
        }

        /// <summary>A 5 s test picture and its seconds 2 to 4, made by Debian's ffmpeg in a new folder, which is returned.</summary>
        private static string MakeClipAndCut(out string clip, out string cut)
        {
            string folder = Path.Combine(Path.GetTempPath(), "fingerprint-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            clip = Path.Combine(folder, "clip.avi");
            cut = Path.Combine(folder, "cut.avi");
            foreach (var arguments in new[] { "-f lavfi -i testsrc=size=160x120:rate=10 -t 5 \"" + clip + "\"", "-ss 2 -i \"" + clip + "\" -t 2 \"" + cut + "\"" })
            {
                using (var ffmpeg = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("ffmpeg", "-v error " + arguments) { UseShellExecute = false }))
                {
                    ffmpeg.WaitForExit();
                }
            }
            return folder;
        }

        [Fact]
        public void ACutOfAVideoFileIsFoundInTheFilesFingerprint()
        {
            // The files are decoded as they play.
            string folder = MakeClipAndCut(out string clip, out string cut);

            var whole = VFPAnalyzer.GetSearchFingerprintForVideoFile(new VFPFingerprintSource(clip));
            var part = VFPAnalyzer.GetSearchFingerprintForVideoFile(new VFPFingerprintSource(cut));
            Directory.Delete(folder, true);

            Assert.Equal(TimeSpan.FromSeconds(5), whole.Duration);
            Assert.Equal(new[] { TimeSpan.FromSeconds(2) }, VFPAnalyzer.Search(part, whole, part.Duration, 500, false));
        }

        [Fact]
        public void ARangeOfAVideoFileComparesAsTheCutOfThatRange()
        {
            // The range of the whole file is fingerprinted from its start time.
            string folder = MakeClipAndCut(out string clip, out string cut);

            var range = VFPAnalyzer.GetComparingFingerprintForVideoFile(new VFPFingerprintSource(clip) { StartTime = TimeSpan.FromSeconds(2), StopTime = TimeSpan.FromSeconds(4) });
            var part = VFPAnalyzer.GetComparingFingerprintForVideoFile(new VFPFingerprintSource(cut));
            Directory.Delete(folder, true);

            Assert.True(VFPAnalyzer.Compare(part, range, TimeSpan.Zero) < 500);
        }

        [Fact]
        public void AnExpiredTrialBuildsNoFingerprint()
        {
            var assembly = typeof(VFPAPI).Assembly.Location;
            var built = File.GetLastWriteTime(assembly);
            try
            {
                File.SetLastWriteTime(assembly, DateTime.Now.AddDays(-31));
                VFPAnalyzer.SetLicenseKey("TRIAL");

                Assert.Empty(Fingerprint(Clip(1, 2)).Data);
            }
            finally
            {
                File.SetLastWriteTime(assembly, built);
                VFPAnalyzer.SetLicenseKey("TRIAL");
            }
        }
    }
}
