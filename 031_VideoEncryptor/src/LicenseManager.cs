/*
 * Validates a license key string and records the outcome in the shared Registered flag. ChkStr
 * first has Chk verify a four-hex-digit checksum that covers the key's first 20 characters. It
 * then parses the first eight characters as a hex seed and compares four two-character groups
 * against bytes derived from that seed by GetSDByte.
 */
using System;
using System.Globalization;
using System.Runtime.CompilerServices;

namespace VideoEncryptor
{
  public static class LicenseManager
  {
    public static bool Registered;

    [MethodImpl(MethodImplOptions.NoInlining)]
    private static byte GetSDByte(long seed, byte a, byte b, byte c)
    {
      try
      {
        a = (byte) ((uint) a % 25U);
        b = (byte) ((uint) b % 3U);
        if ((int) a % 2 == 0)
          return (byte) (seed >> (int) a & (long) byte.MaxValue ^ (seed >> (int) b | (long) c));
        return (byte) (seed >> (int) a & (long) byte.MaxValue ^ seed >> (int) b & (long) c);
      }
      catch
      {
        return 0;
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private static string GetSDByteStr(string s)
    {
      try
      {
        ushort num1 = 86;
        ushort num2 = 175;
        if (s.Length > 0)
        {
          for (int index = 0; index < s.Length; ++index)
          {
            // Both running sums wrap by subtracting 255 whenever they exceed 255, so each stays
            // within 0–255. num2 adds each character's code cut to a byte, and num1 adds the
            // successive num2 values.
            num2 += (byte) s[index];
            if ((int) num2 > (int) byte.MaxValue)
              num2 -= (ushort) byte.MaxValue;
            num1 += num2;
            if ((int) num1 > (int) byte.MaxValue)
              num1 -= (ushort) byte.MaxValue;
          }
        }
        // Packs num1 into the high byte and num2 into the low byte as four uppercase hex digits;
        // for example, num1 0x12 and num2 0x34 give "1234".
        ushort num3 = (ushort) ((uint) (ushort) ((uint) num1 << 8) + (uint) num2);
        return num3.ToString("X4").ToUpperInvariant();
      }
      catch
      {
        return string.Empty;
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private static bool Chk(string key)
    {
      try
      {
        // Once the dashes are removed, the key must be exactly 24 characters long; its last four
        // must equal the checksum of the first 20.
        string str1 = key.Replace("-", string.Empty).ToUpper(CultureInfo.InvariantCulture);
        if (str1.Length != 24)
          return false;
        string str2 = str1.Substring(20, 4);
        str1 = str1.Remove(20, 4);
        return str2 == LicenseManager.GetSDByteStr(str1);
      }
      catch
      {
        return false;
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static int ChkStr(string s)
    {
      LicenseManager.Registered = false;
      int num;
      try
      {
        num = 1;
        if (LicenseManager.Chk(s))
        {
          string str = s.Replace("-", string.Empty).ToUpper(CultureInfo.InvariantCulture);
          num = 3;
          long num1;
          try
          {
            num1 = Convert.ToInt32("0x" + str.Substring(0, 8), 16);
          }
          catch
          {
            return num;
          }
          num = 4;
          // Characters 10–11, 12–13, 16–17 and 18–19 must each match a GetSDByte byte computed for
          // fixed arguments.
          if (str.Substring(10, 2) == ((byte) LicenseManager.GetSDByte(num1, (byte) 14, (byte) 4, (byte) 91)).ToString("X2"))
          {
            if (str.Substring(12, 2) == ((byte) LicenseManager.GetSDByte(num1, (byte) 14, (byte) 82, (byte) 11)).ToString("X2"))
            {
              if (str.Substring(16, 2) == ((byte) LicenseManager.GetSDByte(num1, (byte) 127, (byte) 244, (byte) 21)).ToString("X2"))
              {
                if (str.Substring(18, 2) == ((byte) LicenseManager.GetSDByte(num1, (byte) 173, (byte) 37, (byte) 21)).ToString("X2"))
                  num = 0;
              }
            }
          }
        }
      }
      catch
      {
        num = 1;
      }
      // Return codes: 1 means a failed checksum or an exception, 3 an unparsable seed, 4 a
      // mismatched group and 0 success; Registered is true only for 0.
      LicenseManager.Registered = num == 0;
      return num;
    }
  }
}
