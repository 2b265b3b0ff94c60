using VisioForge.Core.Custom;

namespace VisioForge.Controls.VideoCapture
{
    public partial class VideoCaptureCore
    {
        // The licence key checks Start calls, under 015's names: each answers 0 for a key of that edition.

        private static bool ChkStrDate(string key) => CharUtils.ChkStrDate(key);

        private static int ChkStr(string key) => VisioForge.Core.Custom.ChkStr.ChkStrVCStd(key);

        private static int ChkStrEx(string key) => VisioForge.Core.Custom.ChkStr.ChkStrVCPro(key);

        private static int ChkStrExx(string key) => VisioForge.Core.Custom.ChkStr.ChkStrVCPre(key);

        // The key helpers of the other licence proxies (EffectAndGraphProxies, DeviceProxies): 015's where it has them.

        private static bool Chk(string key) => CharUtils.IsValidFormat(key);

        private static byte GetSDByte(long seed, byte a, byte b, byte c) => CharUtils.CalculateKeyByte(seed, a, b, c);

        /// <summary>
        /// The key's four-digit checksum (015 keeps its own private): two running sums from fixed seeds, as
        /// lowercase hex.
        /// </summary>
        private static string GetSDByteStr(string s)
        {
            try
            {
                ushort high = 0x56;
                ushort low = 175;
                for (int i = 0; i < s.Length; i++)
                {
                    low += (byte)s[i];
                    if (low > 255)
                    {
                        low -= 255;
                    }

                    high += low;
                    if (high > 255)
                    {
                        high -= 255;
                    }
                }

                return ((ushort)((high << 8) + low)).ToString("x4", System.Globalization.CultureInfo.InvariantCulture);
            }
            catch
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// The MD5 of the text's ASCII bytes as 32 uppercase hex digits (015 keeps its own private).
        /// </summary>
        private static string CalculateMD5Hash(string input)
        {
            using (var md5 = System.Security.Cryptography.MD5.Create())
            {
                byte[] hash = md5.ComputeHash(System.Text.Encoding.ASCII.GetBytes(input));
                var sb = new System.Text.StringBuilder();
                foreach (byte b in hash)
                {
                    sb.Append(b.ToString("X2", System.Globalization.CultureInfo.InvariantCulture));
                }

                return sb.ToString();
            }
        }
    }
}
