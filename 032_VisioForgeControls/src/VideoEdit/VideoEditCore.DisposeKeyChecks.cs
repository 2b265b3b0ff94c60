/*
 * Manages the editor's transition list, exposes static helpers that grab one frame from a media
 * file, tears down the editor's resources on dispose, and validates license keys. Fade transitions
 * are appended to the shared _transitions list. Dispose drops event handlers, calls Clear, then
 * releases each resource in its own guarded block and closes logging last. Key validation runs in
 * stages: ChkStrDate calls Chk, which checks the key's format and checksum through GetSDByteStr
 * and its MD5 against a revoked list through CalculateMD5Hash. ChkStrDate then compares a date
 * byte embedded in the key with the assembly build date through GetDateByte.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using VisioForge.MediaFramework.FFMPEGCore;
using VisioForge.Shared;
using VisioForge.Shared.Helpers;
using Serilog;
using VisioForge.Types;

namespace VisioForge.Controls.VideoEdit
{
    public sealed partial class VideoEditCore : IDisposable, IVideoEditCore
    {
        #region Methods

        /// <summary>
        /// Builds a transition from the given window and colour, with a fixed duration of 900, and
        /// appends it to the shared _transitions list. The percentage arguments become the
        /// transition's start and stop X values. Any exception is logged and swallowed, so a failed
        /// add leaves the list unchanged and the caller is not told.
        /// </summary>
        public void Video_Transition_Add_FadeIn(TimeSpan startTime, TimeSpan stopTime, Color color, int startPerc, int stopPerc)
        {
            try
            {
                var transition1 = new FFMPEGFilterTransition();
                transition1.StartTime = startTime;
                transition1.StopTime = stopTime;
                transition1.Duration = 900;
                transition1.Color = color;
                transition1.TransitionStartX = startPerc;
                transition1.TransitionStopX = stopPerc;

                var transition = transition1;
                _transitions.Add(transition);
            }
            catch(Exception ex)
            {
                _logger?.Error(ex.Message, ex);
                return;
            }
        }

        /// <summary>
        /// Sets the same fields in the same way as Video_Transition_Add_FadeIn, including the fixed
        /// 900 duration. The two methods differ only in name, so the object alone does not mark
        /// which fade was requested. Errors are logged and swallowed.
        /// </summary>
        public void Video_Transition_Add_FadeOut(TimeSpan startTime, TimeSpan stopTime, Color color, int startPerc, int stopPerc)
        {
            try
            {
                var transition = new FFMPEGFilterTransition();
                transition.StartTime = startTime;
                transition.StopTime = stopTime;
                transition.Duration = 900;
                transition.Color = color;
                transition.TransitionStartX = startPerc;
                transition.TransitionStopX = stopPerc;

                _transitions.Add(transition);
            }
            catch (Exception ex)
            {
                _logger?.Error(ex.Message, ex);
                return;
            }
        }

        /// <summary>
        /// Empties the whole transition list in one step. Exceptions are logged and not rethrown.
        /// </summary>
        public void Video_Transition_Clear()
        {
            try
            {
                _transitions.Clear();
            }
            catch (Exception ex)
            {
                _logger?.Error(ex.Message, ex);
                return;
            }
        }

        #region Helpful functions

        /// <summary>
        /// Converts the timestamp to whole milliseconds by truncating to int, so any fraction of a
        /// millisecond is dropped. Example: 1.5 s becomes 1500.
        /// </summary>
        public static Bitmap Helpful_GetFrameFromFile(string filename, TimeSpan timestamp, bool oldWay, VFMediaPlayerSource engine)
        {
            return DSHelper.GetFrameFromFile(filename, (int)timestamp.TotalMilliseconds, oldWay, engine);
        }

        public static Task<Bitmap> Helpful_GetFrameFromFileAsync(string filename, TimeSpan timestamp, bool oldWay, VFMediaPlayerSource engine)
        {
            // The FFmpeg snapshot path is taken only when the legacy mode is off and the engine is
            // File_FFMPEG. Every other combination runs the synchronous helper on a thread-pool
            // task.
            if (!oldWay && engine == VFMediaPlayerSource.File_FFMPEG)
            {
                return FFMPEGSnapshot.GetAsync(filename, timestamp);
            }

            return Task.Run(() => Helpful_GetFrameFromFile(filename, timestamp, oldWay, engine));
        }

        #endregion
        #endregion

        #region Stuff

        /// <summary>
        /// Every resource is released in its own try block, so a throwing Dispose on one member
        /// does not stop the rest from being released. Each field is set to null after disposal, so
        /// a second call finds nothing left to release in those blocks.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (_logger != null && _loggerSink != null)
            {
                _loggerSink.OnErrorX += _loggerSink_OnErrorX;
                LoggerConfigure(false);
            }

            // Handler fields are cleared before any resource is torn down, so callbacks raised
            // during teardown reach no subscriber.
            _onErrorHandler = null;
            _onStartHandler = null;
            _onStopHandler = null;
            _onProgressHandler = null;
            _onLicenseRequestHandler = null;
            _onVideoFrameBitmapHandler = null;
            _onVideoFrameBufferHandler = null;
            _onAudioFrameBufferHandler = null;
            _onAudioVUMeterHandler = null;
            _onMotionHandler = null;
            _onBarcodeDetectedHandler = null;
            _onFaceDetectedHandler = null;
            _onMouseEventHandler = null;

            // Clear runs before the individual members are disposed, so whatever it needs is still
            // alive when it runs.
            Clear();

            try
            {
                if (_filterOptions != null)
                {
                    _filterOptions.Dispose();
                    _filterOptions = null;
                }
            }
            catch (Exception ex)
            {
                _logger?.Error(ex.Message, ex);
            }

            try
            {
                if (_filterAudio != null)
                {
                    _filterAudio.Dispose();
                    _filterAudio = null;
                }
            }
            catch (Exception ex)
            {
                _logger?.Error(ex.Message, ex);
            }

            try
            {
                if (_sdMainScreen_XAPI != null)
                {
                    _sdMainScreen_XAPI.Dispose();
                    _sdMainScreen_XAPI = null;
                }
            }
            catch (Exception ex)
            {
                _logger?.Error(ex.Message, ex);
            }

            try
            {
                if (_mediaInfoReader != null)
                {
                    _mediaInfoReader.Dispose();
                    _mediaInfoReader = null;
                }
            }
            catch (Exception ex)
            {
                _logger?.Error(ex.Message, ex);
            }

            try
            {
                if (_videoRenderer != null)
                {
                    _videoRenderer.Dispose();
                    _videoRenderer = null;
                }
            }
            catch (Exception ex)
            {
                _logger?.Error(ex.Message, ex);
            }

            try
            {
                if (_eventTimer != null)
                {
                    _eventTimer.Dispose();
                    _eventTimer = null;
                }
            }
            catch (Exception ex)
            {
                _logger?.Error(ex.Message, ex);
            }

            _uniqueName = null;

            try
            {
                if (_audioMixer != null)
                {
                    _audioMixer.Dispose();
                    _audioMixer = null;
                }
            }
            catch (Exception ex)
            {
                _logger?.Error(ex.Message, ex);
            }

            try
            {
                _positionBackups.Clear();
            }
            catch (Exception ex)
            {
                _logger?.Error(ex.Message, ex);
            }

            try
            {
                if (dsMainScreen != null)
                {
                    dsMainScreen.Dispose();
                    dsMainScreen = null;
                }
            }
            catch (Exception ex)
            {
                _logger?.Error(ex.Message, ex);
            }

            try
            {
                if (_sdMainScreen != null)
                {
                    _sdMainScreen.Dispose();
                    _sdMainScreen = null;
                }
            }
            catch (Exception ex)
            {
                _logger?.Error(ex.Message, ex);
            }

            try
            {
                if (_logFile != null)
                {
                    // The log file is closed before it is disposed. Logging is shut down by
                    // LoggerClose only after this, so failures in every block above can still be
                    // written through _logger.
                    _logFile.Close();
                    _logFile.Dispose();
                    _logFile = null;
                }
            }
            catch (Exception ex)
            {
                _logger?.Error(ex.Message, ex);
            }

            LoggerClose();
        }

        /// <summary>
        /// Mixes bits of the seed into one byte. First a is reduced modulo 25 and b modulo 3. An
        /// odd a ANDs the seed shifted by b with c, and an even a ORs it with c. Either way the
        /// result is XORed with the low byte of the seed shifted by a. Any exception gives 0.
        /// </summary>
        private static byte GetSDByte(long seed, byte a, byte b, byte c)
        {
            byte result;

            try
            {
                a %= 25;
                b %= 3;

                if (a % 2 != 0)
                {
                    result = (byte)(((seed >> a) & 255L) ^ ((seed >> b) & c));
                }
                else
                {
                    result = (byte)(((seed >> a) & 255L) ^ ((seed >> b) | c));
                }
            }
            catch
            {
                result = 0;
            }

            return result;
        }

        [Localizable(false)]
        private static string GetSDByteStr(string s)
        {
            string result;

            try
            {
                ushort a = 86;
                ushort b = 175;

                if (s.Length > 0)
                {
                    for (int i = 0; i < s.Length; i++)
                    {
                        // Casting the character to byte keeps only its low 8 bits. Because b is at
                        // most 255 before the add, one subtraction is enough to bring it back into
                        // range. Example: b = 200 plus a character code of 100 gives 300, which
                        // becomes 45.
                        b += (byte)s[i];
                        if (b > 255)
                        {
                            b -= 255;
                        }

                        // a accumulates the running value of b, so the result depends on the order
                        // of the characters as well as on which characters appear.
                        a += b;
                        if (a > 255)
                        {
                            a -= 255;
                        }
                    }
                }

                // a forms the high byte and b the low byte. Formatting with "x4" and upper-casing
                // yields exactly four uppercase hex digits, matching the four checksum characters
                // cut from the key in Chk.
                ushort value = (ushort)((a << 8) + b);
                result = value.ToString("x4", CultureInfo.InvariantCulture).ToUpperInvariant();
            }
            catch
            {
                result = string.Empty;
            }

            return result;
        }

        private static byte GetDateByte(DateTime usedDate)
        {
            // Counts months from the start of 2010. Example: March 2012 gives 2 * 12 + 3 = 27. The
            // byte cast keeps only the low 8 bits, so totals of 256 and above wrap around.
            return (byte)((usedDate.Year - 2010) * 12 + usedDate.Month);
        }

        private static string CalculateMD5Hash(string input)
        {
            using (var md5 = MD5.Create())
            {
                // ASCII encoding maps any non-ASCII character to a question mark before hashing.
                // The hash is written as 32 uppercase hex digits, the same form as the revoked
                // entries in Chk.
                byte[] inputBytes = System.Text.Encoding.ASCII.GetBytes(input);
                byte[] hash = md5.ComputeHash(inputBytes);

                var sb = new StringBuilder();
                for (int i = 0; i < hash.Length; i++)
                {
                    sb.Append(hash[i].ToString("X2", CultureInfo.InvariantCulture));
                }

                return sb.ToString();
            }
        }

        [Localizable(false)]
        private static bool Chk(string key)
        {
            try
            {
                // Hyphens are removed and letters upper-cased, so grouping and case do not affect
                // the format and checksum tests. The key must then be exactly 24 characters long.
                string str = key.Replace("-", string.Empty).ToUpper(CultureInfo.InvariantCulture);
                if (str.Length != 24)
                {
                    return false;
                }

                // The last four characters must equal the checksum that GetSDByteStr computes over
                // the first twenty.
                string checksum = str.Substring(20, 4);
                str = str.Remove(20, 4);
                if (checksum != GetSDByteStr(str))
                {
                    return false;
                }

                var revokedKeys = new List<string>();
                revokedKeys.Add("DBB7C0BD24C272A600CDEFB7DE0B9350");
                revokedKeys.Add("B767545C7C21B86A114DDBF70A0B8D75");
                revokedKeys.Add("4D96181318E66DE4C1E07AEE2BD0AC97");
                revokedKeys.Add("07A864A59B50C33E70203BF82F797D30");
                revokedKeys.Add("7B42E674F61E2E8843631A106AECA825");
                revokedKeys.Add("86D7462227FAE7E580A26D9804E6992E");
                revokedKeys.Add("5AED07BEBB7F41049EE11FF5F88DF3BC");
                revokedKeys.Add("98667E85874A11174138A1C88939799B");
                revokedKeys.Add("C340F2FC9D397FC0A33457F1CCA20935");
                revokedKeys.Add("22A2127168A3B4327C36F9A4A5D44599");
                revokedKeys.Add("328F4B6BFDC76C04DA09450C928ABD64");
                revokedKeys.Add("8BDD18CF98D757ED9C4E780172722532");
                revokedKeys.Add("AA9E248FAC004639C682D9292724E0DC");
                revokedKeys.Add("71070556223DC466F4E853E2D64E0CCF");
                revokedKeys.Add("FFE7F8580F1FC2B40301834204A663F0");
                revokedKeys.Add("343E1937DB0BF8B352CCE89D34BD4741");
                revokedKeys.Add("501A426D2F17405758C41BCA6502EE4F");
                revokedKeys.Add("04EDD7E79F095198234AE8B4350C74A9");
                revokedKeys.Add("DE4A192BE29C82E834871AC208509827");
                revokedKeys.Add("AF65F80A1FAE906CB93901B5EACD5629");
                revokedKeys.Add("B91F6BA355C33CFB33D77478B017232A");
                revokedKeys.Add("F9E93F55E93FB4217218C367AB21C10D");
                revokedKeys.Add("8FB0809029D5F6A3F05EAB88B819C951");
                revokedKeys.Add("2C3E4F00E2CEFD6B4DF0F29311390887");
                revokedKeys.Add("6E9D6AA34DC68613F3F765AD53B5FFAC");
                revokedKeys.Add("2433A43CCA48DF0AA5501AF373963FD0");
                revokedKeys.Add("B827E4569080F12CB26B09A9D4526D05");
                revokedKeys.Add("759B1D5047FA3C8CA63D1D9440D26340");
                revokedKeys.Add("B429C541D74F4B21B8CE5082CBD6CDB9");
                revokedKeys.Add("2DF6AD78E8B118CED34DCCE5D117D38B");
                revokedKeys.Add("48FDA59DFCC5152C9C31681F4C37C65E");
                revokedKeys.Add("F63F303082E716A33ADB76EBB1E2BB62");
                revokedKeys.Add("29134BF5C48E642A8909E91ABE4023AF");
                revokedKeys.Add("23E4106BED53E7398FF2800CD19D9D8B");
                revokedKeys.Add("FF49DCB5A83558B1D5720993089488B8");
                revokedKeys.Add("311E81A9651E3E09E27D185AC9813116");
                revokedKeys.Add("1736E2ED70CD04A98B8BCE9A5A9C7E44");
                revokedKeys.Add("F9096E10A32BCF9C3D0BF4D871B0D664");
                revokedKeys.Add("CBA95B506D4A67AB056FF4E87528E7A5");

                // The hash is taken from key as passed in, not from the normalized string, so
                // hyphen placement and letter case change the hash that is compared with the list.
                string hash = CalculateMD5Hash(key);
                if (revokedKeys.Contains(hash))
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

        private bool ChkStrDate(string s)
        {
            try
            {
                if (!Chk(s))
                {
                    _defaultLogger?.Error("Incorrect license key.");
                    return false;
                }

                // Characters 8 and 9 of the normalized key are read as one hex byte. Chk has
                // already confirmed that the normalized key is 24 characters long, so Substring
                // cannot run past the end.
                int keyDate = int.Parse(s.Replace("-", string.Empty).ToUpper(CultureInfo.InvariantCulture).Substring(8, 2), NumberStyles.HexNumber);
                // Rejects the key when the build date is more than 12 months after the key date.
                // Example: build byte 27 and key byte 0x0E (14) give 13, so a message box is shown
                // and false is returned. A difference of exactly 12 still passes.
                if (GetDateByte(AssemblyBuildDate.Get()) - keyDate > 12)
                {
                    MessageBoxHelper.Show(_parentControl, "Your development SDK subscription is over. It's not possible to use this product with your current subscription and license key. Please update your subscription.");
                    return false;
                }

                return true;
            }
            catch
            {
                return false;
            }
        }
        #endregion
    }
}
