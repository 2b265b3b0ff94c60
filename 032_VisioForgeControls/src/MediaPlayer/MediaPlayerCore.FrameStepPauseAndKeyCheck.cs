/*
 * Adjusts individual multi-screen renderers, steps video one frame forward or back while paused,
 * pauses playback, and checks license keys for the media player. The multi-screen methods check
 * the renderer index, set properties on that renderer and then push them to the player graph.
 * Frame stepping first puts the player into Paused. It then either uses the graph's frame-step
 * interface or works out one frame's length in MediaTime and moves the seeking position by it.
 * ChkStrDate runs Chk on the key's shape and on a list of hashes, then compares a month count
 * stored in the key with one taken from the assembly build date.
 */
namespace VisioForge.Controls.MediaPlayer
{
    using System;
    using System.ComponentModel;
    using System.IO;
    using System.Runtime.CompilerServices;
    using System.Threading.Tasks;
    using System.Windows.Forms;
    using VisioForge.MediaFramework.Classes;
    using VisioForge.Shared;
    using DirectShowLib;
    using VisioForge.Shared.Helpers;
    using Serilog;
    using VisioForge.Types;

    public partial class MediaPlayerCore : IDisposable, IMediaPlayerCore
    {
        /// <summary>
        /// Any id outside 0..Count-1 is ignored without error, so a caller cannot tell a bad index
        /// from a successful update.
        /// </summary>
        public void MultiScreen_SetParameters(int id, VFVideoRendererStretchMode stretch, bool flipHorizontal, bool flipVertical)
        {
            if (id < 0 || id >= this.multiScreenRenderers.Count)
            {
                return;
            }

            this.multiScreenRenderers[id].Stretch = stretch;
            this.multiScreenRenderers[id].FlipHorizontal = flipHorizontal;

            this.multiScreenRenderers[id].FlipVertical = flipVertical;

            // Setting the properties alone changes nothing on screen; Update applies all three to
            // the graph in one call, which is why it runs only after the last one is set.
            this.multiScreenRenderers[id].Update(this.playerGraph);
        }
    
        public void MultiScreen_UpdateSize(int id, int width, int height)
        {
            if (id < 0 || id >= this.multiScreenRenderers.Count)
            {
                return;
            }

            this.multiScreenRenderers[id].Width = width;
            this.multiScreenRenderers[id].Height = height;
            // Only geometry changes here, so the window position is refreshed instead of calling
            // the full Update that the other two methods use.
            this.multiScreenRenderers[id].UpdateWindowPosition(this.playerGraph);
        }

        public void MultiScreen_SetZoom(int id, int ratio, int shiftX, int shiftY)
        {
            if (id < 0 || id >= this.multiScreenRenderers.Count)
            {
                return;
            }

            // Both shifts and the ratio are set first, and then a single Update applies them
            // together.
            this.multiScreenRenderers[id].ZoomShiftX = shiftX;
            this.multiScreenRenderers[id].ZoomShiftY = shiftY;
            this.multiScreenRenderers[id].ZoomRatio = ratio;
            this.multiScreenRenderers[id].Update(this.playerGraph);
        }

        /// <summary>
        /// Grabs next video frame (if paused).
        /// </summary>
        /// <returns>True if success.</returns>
        public bool NextFrameOld()
        {
            // Returns false in three cases: the graph has no IVideoFrameStep, Step returns a
            // nonzero HRESULT, or anything throws.
            try
            {
                if (this.graphFrameStep == null)
                {
                    ILogger log = this.Logger;
                    if (log != null)
                    {
                        log.Error("IVideoFrameStep required for NextFrameOld but not available. Please use NextFrame.");
                    }

                    return false;
                }

                // Stepping is done from the paused state, so the graph is paused first and Status
                // is kept in line with it.
                if (this.Status != VFMediaPlayerStatus.Paused)
                {
                    this.graphControl.Pause();
                    this.Status = VFMediaPlayerStatus.Paused;
                }

                // Step(1, null) asks the frame-step interface for exactly one frame; any HRESULT
                // other than zero counts as failure.
                if (this.graphFrameStep.Step(1, null) != 0)
                {
                    return false;
                }

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Grabs next video frame (if paused).
        /// </summary>
        /// <returns>True if success.</returns>
        public bool NextFrame()
        {
            // With the effects filter or the main sample grabber in the graph, stepping goes
            // through NextFrameOld and its IVideoFrameStep instead of seeking by position.
            if (this.videoEffectsProFilter != null)
            {
                return this.NextFrameOld();
            }

            if (this.mainVideoSampleGrabber != null)
            {
                return this.NextFrameOld();
            }

            try
            {
                if (this.Status != VFMediaPlayerStatus.Paused)
                {
                    this.graphControl.Pause();
                    this.Status = VFMediaPlayerStatus.Paused;
                }

                // The position is read and set in MediaTime, which uses 100 ns units. That matches
                // TimeSpan ticks and the 10,000,000-per-second fallback below, so the step can be
                // added directly.
                if (this.graphSeeking.SetTimeFormat(TimeFormat.MediaTime) != 0)
                {
                    ILogger log = this.Logger;
                    if (log != null)
                    {
                        log.Error(Yvhy1V9XS29b4gJpIB.VjWYK5HMXtJ94eJJQv.Unable_to_set_seeking_time_format__MediaTime);
                    }

                    return false;
                }

                long currentPos;
                // If GetCurrentPosition fails, GetPositions is tried for the current position. The
                // method logs and gives up only when both fail.
                if (this.graphSeeking.GetCurrentPosition(out currentPos) != 0)
                {
                    long stopTime;
                    if (this.graphSeeking.GetPositions(out currentPos, out stopTime) != 0)
                    {
                        ILogger log = this.Logger;
                        if (log != null)
                        {
                            log.Error("Unable to get current position (step forward)");
                        }

                        return false;
                    }
                }

                // The frame's length in media time (100 ns units), as the position it is added to.
                long duration = this.frameDuration.Ticks;

                // A frame duration of zero or less falls back to the frame rate. Without either
                // value no step size is known.
                if (duration <= 0)
                {
                    if (this.currentVideoFrameRate > 0)
                    {
                        // When the first value is not positive but this.currentVideoFrameRate is, one step
                        // becomes 10,000,000 divided by it in 100-ns MediaTime units. For 25 that
                        // is 400,000 units, or 40 ms.
                        duration = (long)((double)10000000 / this.currentVideoFrameRate);
                    }
                    else
                    {
                        ILogger log = this.Logger;
                        if (log != null)
                        {
                            log.Error("Unable to seek to next frame, frame duration is 0");
                        }

                        return false;
                    }
                }

                if (this.graphSeeking != null)
                {
                    // Seeks absolutely to the current position plus one frame, with the stop time
                    // left at long.MaxValue; for example 2,000,000 plus 400,000 gives 2,400,000.
                    // ReturnTime asks the graph to report the time it actually reached, and only
                    // an HRESULT of zero counts as success.
                    bool res = this.graphSeeking.SetPositions(new DsLong(currentPos + duration), AMSeekingSeekingFlags.AbsolutePositioning | AMSeekingSeekingFlags.ReturnTime, new DsLong(long.MaxValue), AMSeekingSeekingFlags.AbsolutePositioning) == 0;

                    return res;
                }

                string ext = System.IO.Path.GetExtension(this.currentFilenameOrURL);

                if (ext == ".wmv" || ext == ".asf")
                {
                    System.Threading.Thread.Sleep(200);
                }

                return false;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Grabs previous video frame (if paused).
        /// </summary>
        /// <returns>True if success.</returns>
        public bool PreviousFrame()
        {
            // Mirrors NextFrame but subtracts one frame, and it never hands off to the frame-step
            // interface, even when an effects filter or sample grabber is present.
            try
            {
                if (this.Status != VFMediaPlayerStatus.Paused)
                {
                    this.graphControl.Pause();
                    this.Status = VFMediaPlayerStatus.Paused;
                }

                if (this.graphSeeking.SetTimeFormat(TimeFormat.MediaTime) != 0)
                {
                    ILogger log = this.Logger;
                    if (log != null)
                    {
                        log.Error(Yvhy1V9XS29b4gJpIB.VjWYK5HMXtJ94eJJQv.Unable_to_set_seeking_time_format__MediaTime);
                    }

                    return false;
                }

                long currentPos;
                if (this.graphSeeking.GetCurrentPosition(out currentPos) != 0)
                {
                    long stopTime;
                    if (this.graphSeeking.GetPositions(out currentPos, out stopTime) != 0)
                    {
                        ILogger log = this.Logger;
                        if (log != null)
                        {
                            log.Error("Unable to get current position (step backward)");
                        }

                        return false;
                    }
                }

                // The frame's length in media time (100 ns units), as the position it is added to.
                long duration = this.frameDuration.Ticks;

                if (duration <= 0)
                {
                    if (this.currentVideoFrameRate > 0)
                    {
                        // Same fallback as in NextFrame; for example 30 fps gives 10,000,000 / 30
                        // = 333,333.33, which the cast truncates to 333,333 units.
                        duration = (long)((double)10000000 / this.currentVideoFrameRate);
                    }
                    else
                    {
                        ILogger log = this.Logger;
                        if (log != null)
                        {
                            log.Error("Unable to seek to previous frame, frame duration is 0");
                        }

                        return false;
                    }
                }

                // For example, at 2,000,000 with a 400,000 step the target is 1,600,000, one 25
                // fps frame earlier.
                long pos = currentPos - duration;

                if (this.graphSeeking == null)
                {
                    return false;
                }

                // Unlike NextFrame, this seek passes no ReturnTime flag for the start position.
                bool res = this.graphSeeking.SetPositions(new DsLong(pos), AMSeekingSeekingFlags.AbsolutePositioning, new DsLong(long.MaxValue), AMSeekingSeekingFlags.AbsolutePositioning) == 0;

                return res;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Pause.
        /// </summary>
        /// <returns>Task that completes when the player is paused.</returns>
        public Task PauseAsync()
        {
            // Runs Pause on a thread-pool task, and the task completes when Pause returns. Pause
            // catches its own exceptions and logs them if a logger is set, so they do not fault
            // the task.
            return Task.Run(() =>
            {
                this.Pause();
            });
        }

        /// <summary>
        /// Pause the media player.
        /// </summary>
        public void Pause()
        {
            try
            {
                // The frame-cache back-step count is cleared on every call, even when the player
                // is not Playing and nothing else changes.
                this.frameCacheStepsBack = 0;

                // Only a Playing player is paused. In any other state the call leaves the graph
                // and Status as they are and raises no event.
                if (this.Status == VFMediaPlayerStatus.Playing)
                {
                    if (this.graphControl != null)
                    {
                        this.graphControl.Pause();
                        this.Status = VFMediaPlayerStatus.Paused;

                        // The handler is copied to a local before the null check, so a handler
                        // removed between the check and the call cannot cause a null invocation.
                        var evt = this.pauseEvent;
                        if (evt != null)
                        {
                            evt(this, EventArgs.Empty);
                        }
                    }
                    else
                    {
                        return;
                    }
                }
            }
            catch (Exception e)
            {
                var Logger = this.Logger;
                if (Logger == null)
                {
                    return;
                }

                // Logs a fixed message built by a helper, with the exception text appended after a
                // space.
                Logger.Error(TaNMmQd4xjoKLiGMyZg.SLC0LrHFioZSj4rarH6("\r3Y_!jVx\x3f<Y=J<Ixz")
                    + " " + e.Message);
            }
        }

        /// <summary>
        /// Mixes bits of seed into one byte. a is reduced modulo 25 and b modulo 3, and the parity
        /// of a decides whether c is OR-ed or AND-ed in. For example, a = 30 becomes 5, which is
        /// odd, so the result is ((seed &gt;&gt; 5) &amp; 0xff) ^ ((seed &gt;&gt; b) &amp; c). The
        /// cast to byte keeps the low 8 bits.
        /// </summary>
        private static byte GetSDByte(long seed, byte a, byte b, byte c)
        {
            try
            {
                a %= 25;
                b %= 3;
                if (a % 2 == 0)
                {
                    return (byte)((seed >> a & 0xff) ^ (seed >> b | c));
                }

                return (byte)((seed >> a & 0xff) ^ (seed >> b & c));
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Builds a 16-bit checksum of s as four lowercase hex digits. It keeps two running sums
        /// that start at 0x56 and 175. Each character adds its low byte to n2, and then n2 is added
        /// to n1.
        /// </summary>
        [Localizable(false)]
        private static string GetSDByteStr(string s)
        {
            try
            {
                ushort n1 = 0x56;
                ushort n2 = 175; // 0xAF

                for (int i = 0; i < s.Length; i++)
                {
                    n2 += (byte)s[i];
                    // Each sum is at most 255 + 255 before this check, so subtracting 255 once
                    // always brings it back to 255 or below.
                    if (n2 > 255)
                    {
                        n2 -= 255;
                    }

                    n1 += n2;
                    if (n1 > 255)
                    {
                        n1 -= 255;
                    }
                }

                // n1 becomes the high byte and n2 the low byte. For s = "A" (65), n2 = 240 and n1
                // = 86 + 240 - 255 = 71, giving 0x47F0 and the string "47f0".
                ushort n3 = (ushort)((n1 << 8) + n2);
                string res = n3.ToString("x4", System.Globalization.CultureInfo.InvariantCulture);

                return res;
            }
            catch
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Counts months from the start of 2010: Year - 2010 = 2 with Month = 3 gives 2 * 12 + 3 =
        /// 27. Counts above 255 wrap in the byte cast. seed does not enter the result.
        /// </summary>
        private static byte GetDateByte(long seed, DateTime usedDate)
        {
            return (byte)(((usedDate.Year - 2010) * 12) + usedDate.Month);
        }

        /// <summary>
        /// Returns 32 uppercase hex characters, the same form as the entries Chk compares against.
        /// The input is encoded as ASCII, so any non-ASCII character is hashed as '?'.
        /// </summary>
        private static string CalculateMD5Hash(string input)
        {
            System.Security.Cryptography.MD5 md5 = System.Security.Cryptography.MD5.Create();
            byte[] inputBytes = System.Text.Encoding.ASCII.GetBytes(input);
            byte[] hash = md5.ComputeHash(inputBytes);

            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            for (int i = 0; i < hash.Length; i++)
            {
                sb.Append(hash[i].ToString("X2", System.Globalization.CultureInfo.InvariantCulture));
            }

            md5.Dispose();

            return sb.ToString();
        }

        [Localizable(false)]
        private static bool Chk(string key)
        {
            // Null, a wrong length after normalizing, a block mismatch, a listed hash or any
            // exception all give false. Only a key that passes every test gives true.
            try
            {
                if (key == null)
                {
                    return false;
                }

                string licTest;
                // Dashes are removed and letters uppercased with the invariant culture, so the
                // length and block tests ignore grouping and letter case.
                licTest = key.Replace("-", string.Empty).ToUpper(System.Globalization.CultureInfo.InvariantCulture);

                if (licTest.Length != 24)
                {
                    return false;
                }

                // The last four of the 24 normalized characters form the block that is compared
                // with GetSDByteStr's output.
                string blockTest = licTest.Substring(20, 4);
                licTest = licTest.Substring(20, 4);

                if (blockTest != GetSDByteStr(licTest))
                {
                    return false;
                }

                System.Collections.Generic.List<string> v = new System.Collections.Generic.List<string>();
                v.Add("DBB7C0BD24C272A600CDEFB7DE0B9350");
                v.Add("B767545C7C21B86A114DDBF70A0B8D75");
                v.Add("4D96181318E66DE4C1E07AEE2BD0AC97");
                v.Add("07A864A59B50C33E70203BF82F797D30");
                v.Add("7B42E674F61E2E8843631A106AECA825");
                v.Add("86D7462227FAE7E580A26D9804E6992E");
                v.Add("5AED07BEBB7F41049EE11FF5F88DF3BC");
                v.Add("98667E85874A11174138A1C88939799B");
                v.Add("C340F2FC9D397FC0A33457F1CCA20935");
                v.Add("22A2127168A3B4327C36F9A4A5D44599");
                v.Add("328F4B6BFDC76C04DA09450C928ABD64");
                v.Add("8BDD18CF98D757ED9C4E780172722532");
                v.Add("AA9E248FAC004639C682D9292724E0DC");
                v.Add("71070556223DC466F4E853E2D64E0CCF");
                v.Add("FFE7F8580F1FC2B40301834204A663F0");
                v.Add("343E1937DB0BF8B352CCE89D34BD4741");
                v.Add("501A426D2F17405758C41BCA6502EE4F");
                v.Add("04EDD7E79F095198234AE8B4350C74A9");
                v.Add("DE4A192BE29C82E834871AC208509827");
                v.Add("AF65F80A1FAE906CB93901B5EACD5629");
                v.Add("B91F6BA355C33CFB33D77478B017232A");
                v.Add("F9E93F55E93FB4217218C367AB21C10D");
                v.Add("8FB0809029D5F6A3F05EAB88B819C951");
                v.Add("2C3E4F00E2CEFD6B4DF0F29311390887");
                v.Add("6E9D6AA34DC68613F3F765AD53B5FFAC");
                v.Add("2433A43CCA48DF0AA5501AF373963FD0");
                v.Add("B827E4569080F12CB26B09A9D4526D05");
                v.Add("759B1D5047FA3C8CA63D1D9440D26340");
                v.Add("B429C541D74F4B21B8CE5082CBD6CDB9");
                v.Add("2DF6AD78E8B118CED34DCCE5D117D38B");
                v.Add("48FDA59DFCC5152C9C31681F4C37C65E");
                v.Add("F63F303082E716A33ADB76EBB1E2BB62");
                v.Add("29134BF5C48E642A8909E91ABE4023AF");
                v.Add("23E4106BED53E7398FF2800CD19D9D8B");
                v.Add("FF49DCB5A83558B1D5720993089488B8");
                v.Add("311E81A9651E3E09E27D185AC9813116");
                v.Add("1736E2ED70CD04A98B8BCE9A5A9C7E44");
                v.Add("F9096E10A32BCF9C3D0BF4D871B0D664");
                v.Add("CBA95B506D4A67AB056FF4E87528E7A5");
                // The hash is taken of the key exactly as passed in, dashes and case included, not
                // of the normalized licTest. A key whose hash is in the list is rejected.
                string md5 = CalculateMD5Hash(key);
                if (v.Contains(md5))
                {
                    return false;
                }

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Logs "Incorrect license key." when Chk fails. Otherwise it reads a seed from the first 8
        /// hex characters and a month count from the next 2, then checks that month count against
        /// the build date.
        /// </summary>
        private bool ChkStrDate(string s)
        {
            try
            {
                if (!Chk(s))
                {
                    ILogger log = this.Logger;
                    if (log != null)
                    {
                        log.Error("Incorrect license key.");
                    }

                    return false;
                }
                else
                {
                    string licTest;
                    licTest = s.Replace("-", string.Empty).ToUpper(System.Globalization.CultureInfo.InvariantCulture);
                    long seed;
                    try
                    {
                        // Convert.ToInt32 with base 16 accepts the "0x" prefix. A non-hex seed
                        // throws here and returns false. Eight digits at or above 80000000 give a
                        // negative int rather than an error.
                        seed = System.Convert.ToInt32("0x" + licTest.Substring(0, 8), 16);
                    }
                    catch
                    {
                        return false;
                    }

                    // Two hex digits give a month count from 0 to 255. An unparsable pair throws
                    // and is caught by the outer handler, which returns false.
                    int lMonth = int.Parse(licTest.Substring(8, 2), System.Globalization.NumberStyles.HexNumber);

                    // The build month count minus the key's count must be 12 or less. For example,
                    // a build count of 27 accepts a key count of 15 (difference 12) but rejects 14
                    // (difference 13), showing the message box and returning false.
                    if (GetDateByte(seed, AssemblyBuildDate.Get()) - lMonth > 12)
                    {
                        MessageBoxHelper.Show(this.LGpTAhTo2r, "Your development SDK subscription is over. It's not possible to use this product with your current subscription and license key. Please update your subscription.");
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
            }
            catch
            {
                return false;
            }
        }
    }
}
