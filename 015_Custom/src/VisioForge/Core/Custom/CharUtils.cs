/*
 * Validates 24-character product keys, with dashes allowed. CharUtils holds the shared checks, and
 * ChkStr holds one checker per product built on them. Every checker first calls IsValidFormat,
 * which removes dashes, upper-cases, requires 24 characters, compares the last four against a
 * running checksum of the first twenty, and rejects inputs whose MD5 is on a fixed list. The
 * product checkers then read the first eight characters as a hex serial. They require each of the
 * five two-character groups at positions 10 to 19 to equal a byte that CalculateKeyByte derives
 * from that serial with product-specific arguments. ChkStrDate uses the same format check but
 * instead compares the month byte at positions 8 and 9 with the month index of the assembly build
 * date.
 */
using System;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using System.ComponentModel;
using System.Collections.Generic;

namespace VisioForge.Core.Custom
{
    /// <summary>
    /// Provides utility methods for character-related operations and key calculations.
    /// </summary>
    public static class CharUtils
    {
        /// <summary>
        /// Derives one check byte from the serial. shift picks which eight bits of the serial are
        /// taken, shift2 shifts a second copy of the serial, and mask is ORed or ANDed into that
        /// copy depending on whether the reduced shift is even or odd. The result is the XOR of the
        /// two, cut to its low eight bits. Product checkers compare this byte, formatted as two
        /// uppercase hex digits, with a key group.
        /// </summary>
        internal static byte CalculateKeyByte(long value, byte shift, byte shift2, byte mask)
        {
            try
            {
                // Only shift % 25 and shift2 % 3 matter, so different arguments can give the same
                // byte: 73 acts as 23, 212 acts as 2, and 75 acts as a shift of zero.
                shift %= 25;
                shift2 %= 3;
                // Even shift uses (value >> shift & 255) ^ ((value >> shift2) | mask). For value
                // 256 with shift 12, shift2 0 and mask 161, the left side is 0 and the right is
                // 256 | 161 = 417, whose low byte is 161, giving 0xA1. An odd shift uses AND
                // instead. For value 256 with shift 1, shift2 0 and mask 61, the result is (128 &
                // 255) ^ (256 & 61) = 128 ^ 0 = 0x80.
                if (shift % 2 == 0)
                {
                    return (byte)((value >> shift & 255) ^ (value >> shift2 | mask));
                }
                return (byte)((value >> shift & 255) ^ (value >> shift2 & mask));
            }
            catch
            {
                // Any exception yields 0, which callers then compare like any other computed byte.
                return 0;
            }
        }

        /// <summary>
        /// Computes a four-character uppercase hex checksum over a string, similar to a Fletcher
        /// checksum. It keeps a running sum of character codes and a running sum of those sums,
        /// each kept at or below 255 by subtracting 255. The sums are seeded at 86 and 175 rather
        /// than zero. IsValidFormat compares the result with the last four characters of the
        /// normalized key.
        /// </summary>
        [Localizable(false)]
        private static string ComputeChecksum(string value)
        {
            try
            {
                ushort high = 86;
                ushort low = 175;
                if (value.Length > 0)
                {
                    for (int i = 0; i < value.Length; i++)
                    {
                        // The cast keeps only the low eight bits of each UTF-16 char, so the value
                        // is exact for ASCII characters.
                        low += (byte)value[i];
                        // Subtracting 255 once is enough, because low was at most 255 before
                        // adding at most 255. For the string "A" (65), low = 175 + 65 = 240, and
                        // high = 86 + 240 = 326, reduced to 71.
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
                }

                // The second sum fills the upper byte. Continuing the "A" example, (71 << 8) + 240
                // = 0x47F0, formatted as "47F0".
                ushort checksum = (ushort)((high << 8) + low);
                return checksum.ToString("x4", CultureInfo.InvariantCulture).ToUpperInvariant();
            }
            catch
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Counts months with January 2010 as 1, so March 2020 gives (10 * 12) + 3 = 123. The value
        /// fits the byte exactly up to March 2031 (255). ChkStrDate compares it with a key's month
        /// byte.
        /// </summary>
        private static byte GetMonthIndex(DateTime date)
        {
            return (byte)((date.Year - 2010) * 12 + date.Month);
        }

        /// <summary>
        /// Returns the MD5 of the string's ASCII bytes as 32 uppercase hex digits, the same form as
        /// the entries IsValidFormat checks against. Encoding.ASCII turns characters outside ASCII
        /// into '?', so such characters hash alike.
        /// </summary>
        private static string ComputeMd5Hex(string value)
        {
            MD5 md5 = MD5.Create();
            byte[] bytes = Encoding.ASCII.GetBytes(value);
            byte[] hash = md5.ComputeHash(bytes);
            StringBuilder stringBuilder = new StringBuilder();
            for (int i = 0; i < hash.Length; i++)
            {
                stringBuilder.Append(hash[i].ToString("X2", CultureInfo.InvariantCulture));
            }

            md5.Dispose();
            return stringBuilder.ToString();
        }

        /// <summary>
        /// This is the shared gate for every checker. A key passes only if, after dashes are
        /// removed and letters upper-cased, it has exactly 24 characters and its last four equal
        /// ComputeChecksum of the first twenty. The MD5 of the input must also not be in the list
        /// below. Characters are not checked here for being hex digits; callers find that out when
        /// they parse or compare the parts they read.
        /// </summary>
        [Localizable(false)]
        internal static bool IsValidFormat(string value)
        {
            try
            {
                // Null returns false directly instead of reaching Replace and ending in the catch
                // below.
                if (value == null)
                {
                    return false;
                }

                // Dashes may appear anywhere and in any number, since all are removed; lower-case
                // input is accepted because of the upper-casing.
                string key = value.Replace("-", string.Empty).ToUpper(CultureInfo.InvariantCulture);
                if (key.Length != 24)
                {
                    return false;
                }

                // The 24 characters are laid out as 0–7 serial, 8–9 month byte, 10–19 five check
                // bytes and 20–23 checksum. Remove leaves key as the first 20 characters, so the
                // checksum covers exactly those.
                string checksum = key.Substring(20, 4);
                key = key.Remove(20, 4);
                if (checksum != ComputeChecksum(key))
                {
                    return false;
                }

                // The list is rebuilt on every call and searched by exact, case-sensitive string
                // match against uppercase MD5 hex.
                List<string> revoked = new List<string>();
                revoked.Add("DBB7C0BD24C272A600CDEFB7DE0B9350");
                revoked.Add("B767545C7C21B86A114DDBF70A0B8D75");
                revoked.Add("4D96181318E66DE4C1E07AEE2BD0AC97");
                revoked.Add("07A864A59B50C33E70203BF82F797D30");
                revoked.Add("7B42E674F61E2E8843631A106AECA825");
                revoked.Add("86D7462227FAE7E580A26D9804E6992E");
                revoked.Add("5AED07BEBB7F41049EE11FF5F88DF3BC");
                revoked.Add("98667E85874A11174138A1C88939799B");
                revoked.Add("C340F2FC9D397FC0A33457F1CCA20935");
                revoked.Add("22A2127168A3B4327C36F9A4A5D44599");
                revoked.Add("328F4B6BFDC76C04DA09450C928ABD64");
                revoked.Add("8BDD18CF98D757ED9C4E780172722532");
                revoked.Add("AA9E248FAC004639C682D9292724E0DC");
                revoked.Add("71070556223DC466F4E853E2D64E0CCF");
                revoked.Add("FFE7F8580F1FC2B40301834204A663F0");
                revoked.Add("343E1937DB0BF8B352CCE89D34BD4741");
                revoked.Add("501A426D2F17405758C41BCA6502EE4F");
                revoked.Add("04EDD7E79F095198234AE8B4350C74A9");
                revoked.Add("DE4A192BE29C82E834871AC208509827");
                revoked.Add("AF65F80A1FAE906CB93901B5EACD5629");
                revoked.Add("B91F6BA355C33CFB33D77478B017232A");
                revoked.Add("F9E93F55E93FB4217218C367AB21C10D");
                revoked.Add("8FB0809029D5F6A3F05EAB88B819C951");
                revoked.Add("2C3E4F00E2CEFD6B4DF0F29311390887");
                revoked.Add("6E9D6AA34DC68613F3F765AD53B5FFAC");
                revoked.Add("2433A43CCA48DF0AA5501AF373963FD0");
                revoked.Add("B827E4569080F12CB26B09A9D4526D05");
                revoked.Add("759B1D5047FA3C8CA63D1D9440D26340");
                revoked.Add("B429C541D74F4B21B8CE5082CBD6CDB9");
                revoked.Add("2DF6AD78E8B118CED34DCCE5D117D38B");
                revoked.Add("48FDA59DFCC5152C9C31681F4C37C65E");
                revoked.Add("F63F303082E716A33ADB76EBB1E2BB62");
                revoked.Add("29134BF5C48E642A8909E91ABE4023AF");
                revoked.Add("23E4106BED53E7398FF2800CD19D9D8B");
                revoked.Add("FF49DCB5A83558B1D5720993089488B8");
                revoked.Add("311E81A9651E3E09E27D185AC9813116");
                revoked.Add("1736E2ED70CD04A98B8BCE9A5A9C7E44");
                revoked.Add("F9096E10A32BCF9C3D0BF4D871B0D664");
                revoked.Add("CBA95B506D4A67AB056FF4E87528E7A5");
                revoked.Add("6600C4F8F927E60C7CBFE1AA9B103AAE");
                revoked.Add("7C15DAD24D105E8FCCC8DBE76D44B2BE");
                revoked.Add("0773F1E1853156C3320754192ADC285E");
                revoked.Add("0EC6DD57585F494CA70D3BBB0A5C7FA7");
                revoked.Add("11B4D43BE1979D6778C82596BF83FA7A");
                revoked.Add("19A0F22062E92916AB4FE9A8DDB76B92");
                revoked.Add("FBD72790A76C642F72958D6FA38F7334");
                revoked.Add("35567CA2295A1AC8D29A6CF69B051048");
                revoked.Add("5E1747CAC459123FD50FDA349D9ECADB");
                revoked.Add("B53B7D952C1C33DC060002753647E36E");
                // The hash is taken of value as passed in, with its dashes and letter case, not of
                // the normalized key.
                string hash = ComputeMd5Hex(value);
                if (revoked.Contains(hash))
                {
                    return false;
                }

                return true;
            }
            catch
            {
                // Any exception counts as an invalid key.
                return false;
            }
        }

        /// <summary>
        /// Checks that a key passes IsValidFormat and that its month byte is not more than 12 below
        /// the month index of the assembly build date. Keys whose month byte is at or above the
        /// build index also pass. Any failure returns false, including an exception from
        /// AssemblyBuildDate.Get.
        /// </summary>
        public static bool ChkStrDate(string s)
        {
            try
            {
                if (!IsValidFormat(s))
                {
                    return false;
                }

                // Normalized the same way as in IsValidFormat, so the positions below follow the
                // layout checked there.
                string key = s.Replace("-", string.Empty).ToUpper(CultureInfo.InvariantCulture);
                try
                {
                    // The serial is parsed only to reject keys whose first eight characters are
                    // not hex; its value is not used here.
                    Convert.ToInt32("0x" + key.Substring(0, 8), 16);
                }
                catch
                {
                    return false;
                }

                // Characters 8 and 9 are read as a number from 0 to 255. A non-hex character
                // throws and ends in the outer catch.
                int month = int.Parse(key.Substring(8, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
                // With a build date of March 2020 (index 123), month byte 0x6F (111) gives a
                // difference of 12 and passes, while 0x6E (110) gives 13 and fails.
                if (GetMonthIndex(AssemblyBuildDate.Get()) - month > 12)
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
    }

    /// <summary>
    /// Provides character validation methods for various product types and components.
    /// </summary>
    public static class ChkStr
    {
        /// <summary>
        /// Performs comprehensive validation against multiple product types.
        /// </summary>
        public static bool ChkStrAny(string s)
        {
            // Stops at the first product checker that returns 0, so one call may run
            // IsValidFormat, including its MD5, up to nine times. Codes 1 and 3 both count as
            // failure, and the month byte is not consulted.
            return ChkStrMPStd(s) == 0 ||
                   ChkStrMPPro(s) == 0 ||
                   ChkStrMB(s) == 0 ||
                   ChkStrVCStd(s) == 0 ||
                   ChkStrVCPro(s) == 0 ||
                   ChkStrVCPre(s) == 0 ||
                   ChkStrVEStd(s) == 0 ||
                   ChkStrVEPro(s) == 0 ||
                   ChkStrVEPre(s) == 0;
        }

        /// <summary>
        /// Returns 0 when the key passes IsValidFormat and all five check groups match, and 1 when
        /// the format check fails or an exception is caught. Returns 3 when the serial cannot be
        /// parsed or a group differs. After reduction the arguments are (1,0,61), (11,2,11),
        /// (23,2,20), (13,2,210) and (4,2,117), so only the last group takes the even-shift OR
        /// path.
        /// </summary>
        public static int ChkStrMPStd(string s)
        {
            int result;
            try
            {
                result = 1;
                if (!CharUtils.IsValidFormat(s))
                {
                    return result;
                }

                string key = s.Replace("-", string.Empty).ToUpper(CultureInfo.InvariantCulture);
                // From here on, failures return 3, which tells callers the key passed the format
                // and checksum gate but not this product's checks.
                result = 3;
                long serial;
                try
                {
                    // Convert.ToInt32 with base 16 accepts the "0x" prefix. Eight hex digits with
                    // the top bit set give a negative int, which widens to a negative long before
                    // the shifts.
                    serial = Convert.ToInt32("0x" + key.Substring(0, 8), 16);
                }
                catch
                {
                    // Reached only when the first eight characters are not all hex digits.
                    return result;
                }

                // Groups are compared as strings against two uppercase hex digits, which matches
                // because the key was already upper-cased.
                string part = key.Substring(10, 2);
                byte expected = CharUtils.CalculateKeyByte(serial, 1, 15, 61);
                if (part != expected.ToString("X2", CultureInfo.InvariantCulture))
                {
                    return result;
                }

                part = key.Substring(12, 2);
                expected = CharUtils.CalculateKeyByte(serial, 11, 212, 11);
                if (part != expected.ToString("X2", CultureInfo.InvariantCulture))
                {
                    return result;
                }

                part = key.Substring(14, 2);
                expected = CharUtils.CalculateKeyByte(serial, 73, 11, 20);
                // The third group alone also accepts "00" in place of the computed byte.
                if (part != expected.ToString("X2", CultureInfo.InvariantCulture) && part != "00")
                {
                    return result;
                }

                part = key.Substring(16, 2);
                expected = CharUtils.CalculateKeyByte(serial, 113, 14, 210);
                if (part != expected.ToString("X2", CultureInfo.InvariantCulture).ToUpper(CultureInfo.InvariantCulture))
                {
                    return result;
                }

                part = key.Substring(18, 2);
                expected = CharUtils.CalculateKeyByte(serial, 79, 11, 117);
                if (part != expected.ToString("X2", CultureInfo.InvariantCulture).ToUpper(CultureInfo.InvariantCulture))
                {
                    return result;
                }

                result = 0;
            }
            catch
            {
                // Any exception is reported as 1, the same code as a format failure, not 3.
                result = 1;
            }

            return result;
        }

        /// <summary>
        /// Same flow and result codes as ChkStrMPStd, with reduced arguments (1,0,61), (11,2,11),
        /// (7,1,20), (13,2,21) and (4,1,127). The first two equal those of ChkStrMPStd, so those
        /// two groups agree for both products for any serial, and only the last three tell them
        /// apart.
        /// </summary>
        public static int ChkStrMPPro(string s)
        {
            int result;
            try
            {
                result = 1;
                if (!CharUtils.IsValidFormat(s))
                {
                    return result;
                }

                string key = s.Replace("-", string.Empty).ToUpper(CultureInfo.InvariantCulture);
                result = 3;
                long serial;
                try
                {
                    serial = Convert.ToInt32("0x" + key.Substring(0, 8), 16);
                }
                catch
                {
                    return result;
                }

                string part = key.Substring(10, 2);
                byte expected = CharUtils.CalculateKeyByte(serial, 1, 54, 61);
                if (part != expected.ToString("X2", CultureInfo.InvariantCulture))
                {
                    return result;
                }

                part = key.Substring(12, 2);
                expected = CharUtils.CalculateKeyByte(serial, 11, 242, 11);
                if (part != expected.ToString("X2", CultureInfo.InvariantCulture))
                {
                    return result;
                }

                part = key.Substring(14, 2);
                expected = CharUtils.CalculateKeyByte(serial, 7, 121, 20);
                // As in every product checker, "00" is an accepted alternative for this group
                // only.
                if (part != expected.ToString("X2", CultureInfo.InvariantCulture) && part != "00")
                {
                    return result;
                }

                part = key.Substring(16, 2);
                expected = CharUtils.CalculateKeyByte(serial, 13, 14, 21);
                if (part != expected.ToString("X2", CultureInfo.InvariantCulture).ToUpper(CultureInfo.InvariantCulture))
                {
                    return result;
                }

                part = key.Substring(18, 2);
                expected = CharUtils.CalculateKeyByte(serial, 179, 121, 127);
                if (part != expected.ToString("X2", CultureInfo.InvariantCulture).ToUpper(CultureInfo.InvariantCulture))
                {
                    return result;
                }

                result = 0;
            }
            catch
            {
                result = 1;
            }

            return result;
        }

        /// <summary>
        /// Same flow and result codes as ChkStrMPStd, with reduced arguments (21,2,121), (11,0,41),
        /// (1,1,20), (23,2,20) and (4,0,187). Only the last group uses the OR path.
        /// </summary>
        public static int ChkStrMB(string s)
        {
            int result;
            try
            {
                result = 1;
                if (!CharUtils.IsValidFormat(s))
                {
                    return result;
                }

                string key = s.Replace("-", string.Empty).ToUpper(CultureInfo.InvariantCulture);
                result = 3;
                long serial;
                try
                {
                    serial = Convert.ToInt32("0x" + key.Substring(0, 8), 16);
                }
                catch
                {
                    return result;
                }

                string part = key.Substring(10, 2);
                byte expected = CharUtils.CalculateKeyByte(serial, 21, 5, 121);
                if (part != expected.ToString("X2", CultureInfo.InvariantCulture))
                {
                    return result;
                }

                part = key.Substring(12, 2);
                expected = CharUtils.CalculateKeyByte(serial, 11, 24, 41);
                if (part != expected.ToString("X2", CultureInfo.InvariantCulture))
                {
                    return result;
                }

                part = key.Substring(14, 2);
                expected = CharUtils.CalculateKeyByte(serial, 76, 61, 20);
                // "00" is accepted here as well as the computed byte.
                if (part != expected.ToString("X2", CultureInfo.InvariantCulture) && part != "00")
                {
                    return result;
                }

                part = key.Substring(16, 2);
                expected = CharUtils.CalculateKeyByte(serial, 173, 17, 20);
                if (part != expected.ToString("X2", CultureInfo.InvariantCulture).ToUpper(CultureInfo.InvariantCulture))
                {
                    return result;
                }

                part = key.Substring(18, 2);
                expected = CharUtils.CalculateKeyByte(serial, 79, 18, 187);
                if (part != expected.ToString("X2", CultureInfo.InvariantCulture).ToUpper(CultureInfo.InvariantCulture))
                {
                    return result;
                }

                result = 0;
            }
            catch
            {
                result = 1;
            }

            return result;
        }

        /// <summary>
        /// Same flow and result codes as ChkStrMPStd, with reduced arguments (1,1,161), (11,2,121),
        /// (7,1,210), (13,2,211) and (1,2,27). Every reduced shift is odd, so all five groups use
        /// the AND path.
        /// </summary>
        public static int ChkStrVCStd(string s)
        {
            int result;
            try
            {
                result = 1;
                if (!CharUtils.IsValidFormat(s))
                {
                    return result;
                }

                string key = s.Replace("-", string.Empty).ToUpper(CultureInfo.InvariantCulture);
                result = 3;
                long serial;
                try
                {
                    serial = Convert.ToInt32("0x" + key.Substring(0, 8), 16);
                }
                catch
                {
                    return result;
                }

                string part = key.Substring(10, 2);
                byte expected = CharUtils.CalculateKeyByte(serial, 1, 154, 161);
                if (part != expected.ToString("X2", CultureInfo.InvariantCulture))
                {
                    return result;
                }

                part = key.Substring(12, 2);
                expected = CharUtils.CalculateKeyByte(serial, 11, 242, 121);
                if (part != expected.ToString("X2", CultureInfo.InvariantCulture))
                {
                    return result;
                }

                part = key.Substring(14, 2);
                expected = CharUtils.CalculateKeyByte(serial, 7, 121, 210);
                if (part != expected.ToString("X2", CultureInfo.InvariantCulture) && part != "00")
                {
                    return result;
                }

                part = key.Substring(16, 2);
                expected = CharUtils.CalculateKeyByte(serial, 13, 14, 211);
                if (part != expected.ToString("X2", CultureInfo.InvariantCulture).ToUpper(CultureInfo.InvariantCulture))
                {
                    return result;
                }

                part = key.Substring(18, 2);
                expected = CharUtils.CalculateKeyByte(serial, 1, 131, 27);
                if (part != expected.ToString("X2", CultureInfo.InvariantCulture).ToUpper(CultureInfo.InvariantCulture))
                {
                    return result;
                }

                result = 0;
            }
            catch
            {
                result = 1;
            }

            return result;
        }

        /// <summary>
        /// Same flow and result codes as ChkStrMPStd, with reduced arguments (1,0,161), (11,1,121),
        /// (7,0,210), (6,2,211) and (1,1,127). The fourth group, where 131 reduces to an even 6,
        /// uses the OR path.
        /// </summary>
        public static int ChkStrVCPro(string s)
        {
            int result;
            try
            {
                result = 1;
                if (!CharUtils.IsValidFormat(s))
                {
                    return result;
                }

                string key = s.Replace("-", string.Empty).ToUpper(CultureInfo.InvariantCulture);
                result = 3;
                long serial;
                try
                {
                    serial = Convert.ToInt32("0x" + key.Substring(0, 8), 16);
                }
                catch
                {
                    return result;
                }

                string part = key.Substring(10, 2);
                byte expected = CharUtils.CalculateKeyByte(serial, 1, 15, 161);
                if (part != expected.ToString("X2", CultureInfo.InvariantCulture))
                {
                    return result;
                }

                part = key.Substring(12, 2);
                expected = CharUtils.CalculateKeyByte(serial, 111, 22, 121);
                if (part != expected.ToString("X2", CultureInfo.InvariantCulture))
                {
                    return result;
                }

                part = key.Substring(14, 2);
                expected = CharUtils.CalculateKeyByte(serial, 7, 12, 210);
                if (part != expected.ToString("X2", CultureInfo.InvariantCulture) && part != "00")
                {
                    return result;
                }

                part = key.Substring(16, 2);
                expected = CharUtils.CalculateKeyByte(serial, 131, 14, 211);
                if (part != expected.ToString("X2", CultureInfo.InvariantCulture).ToUpper(CultureInfo.InvariantCulture))
                {
                    return result;
                }

                part = key.Substring(18, 2);
                expected = CharUtils.CalculateKeyByte(serial, 1, 13, 127);
                if (part != expected.ToString("X2", CultureInfo.InvariantCulture).ToUpper(CultureInfo.InvariantCulture))
                {
                    return result;
                }

                result = 0;
            }
            catch
            {
                result = 1;
            }

            return result;
        }

        /// <summary>
        /// Same flow and result codes as ChkStrMPStd, with reduced arguments (12,0,161),
        /// (21,1,121), (21,0,210), (6,0,211) and (19,1,127). The first and fourth groups use the OR
        /// path.
        /// </summary>
        public static int ChkStrVCPre(string s)
        {
            int result;
            try
            {
                result = 1;
                if (!CharUtils.IsValidFormat(s))
                {
                    return result;
                }

                string key = s.Replace("-", string.Empty).ToUpper(CultureInfo.InvariantCulture);
                result = 3;
                long serial;
                try
                {
                    serial = Convert.ToInt32("0x" + key.Substring(0, 8), 16);
                }
                catch
                {
                    return result;
                }

                string part = key.Substring(10, 2);
                byte expected = CharUtils.CalculateKeyByte(serial, 12, 15, 161);
                if (part != expected.ToString("X2", CultureInfo.InvariantCulture))
                {
                    return result;
                }

                part = key.Substring(12, 2);
                expected = CharUtils.CalculateKeyByte(serial, 121, 22, 121);
                if (part != expected.ToString("X2", CultureInfo.InvariantCulture))
                {
                    return result;
                }

                part = key.Substring(14, 2);
                expected = CharUtils.CalculateKeyByte(serial, 71, 12, 210);
                if (part != expected.ToString("X2", CultureInfo.InvariantCulture) && part != "00")
                {
                    return result;
                }

                part = key.Substring(16, 2);
                expected = CharUtils.CalculateKeyByte(serial, 131, 141, 211);
                if (part != expected.ToString("X2", CultureInfo.InvariantCulture).ToUpper(CultureInfo.InvariantCulture))
                {
                    return result;
                }

                part = key.Substring(18, 2);
                expected = CharUtils.CalculateKeyByte(serial, 19, 13, 127);
                if (part != expected.ToString("X2", CultureInfo.InvariantCulture).ToUpper(CultureInfo.InvariantCulture))
                {
                    return result;
                }

                result = 0;
            }
            catch
            {
                result = 1;
            }

            return result;
        }

        /// <summary>
        /// Same flow and result codes as ChkStrMPStd, with reduced arguments (19,1,161),
        /// (19,2,121), (2,1,210), (13,0,211) and (1,2,127). Only the third group, where 77 reduces
        /// to 2, uses the OR path.
        /// </summary>
        public static int ChkStrVEStd(string s)
        {
            int result;
            try
            {
                result = 1;
                if (!CharUtils.IsValidFormat(s))
                {
                    return result;
                }

                string key = s.Replace("-", string.Empty).ToUpper(CultureInfo.InvariantCulture);
                result = 3;
                long serial;
                try
                {
                    serial = Convert.ToInt32("0x" + key.Substring(0, 8), 16);
                }
                catch
                {
                    return result;
                }

                string part = key.Substring(10, 2);
                byte expected = CharUtils.CalculateKeyByte(serial, 19, 154, 161);
                if (part != expected.ToString("X2", CultureInfo.InvariantCulture))
                {
                    return result;
                }

                part = key.Substring(12, 2);
                expected = CharUtils.CalculateKeyByte(serial, 119, 242, 121);
                if (part != expected.ToString("X2", CultureInfo.InvariantCulture))
                {
                    return result;
                }

                part = key.Substring(14, 2);
                expected = CharUtils.CalculateKeyByte(serial, 77, 121, 210);
                if (part != expected.ToString("X2", CultureInfo.InvariantCulture) && part != "00")
                {
                    return result;
                }

                part = key.Substring(16, 2);
                expected = CharUtils.CalculateKeyByte(serial, 13, 174, 211);
                if (part != expected.ToString("X2", CultureInfo.InvariantCulture).ToUpper(CultureInfo.InvariantCulture))
                {
                    return result;
                }

                part = key.Substring(18, 2);
                expected = CharUtils.CalculateKeyByte(serial, 1, 131, 127);
                if (part != expected.ToString("X2", CultureInfo.InvariantCulture).ToUpper(CultureInfo.InvariantCulture))
                {
                    return result;
                }

                result = 0;
            }
            catch
            {
                result = 1;
            }

            return result;
        }

        /// <summary>
        /// Same flow and result codes as ChkStrMPStd, with reduced arguments (1,2,161), (1,1,121),
        /// (0,0,210), (6,1,211) and (15,1,127). The third and fourth groups use the OR path.
        /// </summary>
        public static int ChkStrVEPro(string s)
        {
            int result;
            try
            {
                result = 1;
                if (!CharUtils.IsValidFormat(s))
                {
                    return result;
                }

                string key = s.Replace("-", string.Empty).ToUpper(CultureInfo.InvariantCulture);
                result = 3;
                long serial;
                try
                {
                    serial = Convert.ToInt32("0x" + key.Substring(0, 8), 16);
                }
                catch
                {
                    return result;
                }

                string part = key.Substring(10, 2);
                byte expected = CharUtils.CalculateKeyByte(serial, 1, 155, 161);
                if (part != expected.ToString("X2", CultureInfo.InvariantCulture))
                {
                    return result;
                }

                part = key.Substring(12, 2);
                expected = CharUtils.CalculateKeyByte(serial, 151, 22, 121);
                if (part != expected.ToString("X2", CultureInfo.InvariantCulture))
                {
                    return result;
                }

                part = key.Substring(14, 2);
                // Shift 75 reduces to 0, which is even, so the expected byte is (value & 255) ^
                // (value | 210) cut to a byte. For serial 256 that is 0 ^ 210, formatted as "D2".
                expected = CharUtils.CalculateKeyByte(serial, 75, 12, 210);
                if (part != expected.ToString("X2", CultureInfo.InvariantCulture) && part != "00")
                {
                    return result;
                }

                part = key.Substring(16, 2);
                expected = CharUtils.CalculateKeyByte(serial, 131, 154, 211);
                if (part != expected.ToString("X2", CultureInfo.InvariantCulture).ToUpper(CultureInfo.InvariantCulture))
                {
                    return result;
                }

                part = key.Substring(18, 2);
                expected = CharUtils.CalculateKeyByte(serial, 15, 13, 127);
                if (part != expected.ToString("X2", CultureInfo.InvariantCulture).ToUpper(CultureInfo.InvariantCulture))
                {
                    return result;
                }

                result = 0;
            }
            catch
            {
                result = 1;
            }

            return result;
        }

        /// <summary>
        /// Same flow and result codes as ChkStrMPStd, with reduced arguments (24,0,161),
        /// (16,1,121), (16,0,210), (6,2,211) and (24,2,127). Every reduced shift is even, so all
        /// five groups use the OR path.
        /// </summary>
        public static int ChkStrVEPre(string s)
        {
            int result;
            try
            {
                result = 1;
                if (!CharUtils.IsValidFormat(s))
                {
                    return result;
                }

                string key = s.Replace("-", string.Empty).ToUpper(CultureInfo.InvariantCulture);
                result = 3;
                long serial;
                try
                {
                    serial = Convert.ToInt32("0x" + key.Substring(0, 8), 16);
                }
                catch
                {
                    return result;
                }

                string part = key.Substring(10, 2);
                // Shift 124 reduces to 24, so the left side is bits 24 to 31 of the serial.
                byte expected = CharUtils.CalculateKeyByte(serial, 124, 15, 161);
                if (part != expected.ToString("X2", CultureInfo.InvariantCulture))
                {
                    return result;
                }

                part = key.Substring(12, 2);
                expected = CharUtils.CalculateKeyByte(serial, 141, 22, 121);
                if (part != expected.ToString("X2", CultureInfo.InvariantCulture))
                {
                    return result;
                }

                part = key.Substring(14, 2);
                expected = CharUtils.CalculateKeyByte(serial, 41, 12, 210);
                if (part != expected.ToString("X2", CultureInfo.InvariantCulture) && part != "00")
                {
                    return result;
                }

                part = key.Substring(16, 2);
                expected = CharUtils.CalculateKeyByte(serial, 131, 41, 211);
                if (part != expected.ToString("X2", CultureInfo.InvariantCulture).ToUpper(CultureInfo.InvariantCulture))
                {
                    return result;
                }

                part = key.Substring(18, 2);
                expected = CharUtils.CalculateKeyByte(serial, 149, 143, 127);
                if (part != expected.ToString("X2", CultureInfo.InvariantCulture).ToUpper(CultureInfo.InvariantCulture))
                {
                    return result;
                }

                result = 0;
            }
            catch
            {
                // As in the other checkers, exceptions map to 1 rather than 3.
                result = 1;
            }

            return result;
        }
    }
}
