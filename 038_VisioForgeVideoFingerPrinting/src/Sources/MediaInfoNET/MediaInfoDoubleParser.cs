/*
 * Extension method that parses a double under invariant culture, accepting comma or dot as
 * separator.
 */
using System.Globalization;

namespace VisioForge.VideoFingerPrinting.Sources.MediaInfoNET
{
    public static class MediaInfoDoubleParser
    {
        public static bool ParseSafe(this string value, out double result)
        {
            // E.g. "1,5" becomes "1.5", giving 1.5.
            value = value.Replace(',', '.');
            return double.TryParse(value, NumberStyles.Any, CultureInfo.InvariantCulture, out result);
        }
    }
}
