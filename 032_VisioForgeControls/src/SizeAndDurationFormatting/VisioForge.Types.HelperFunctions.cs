/*
 * Turns a byte count into a short readable size string, and turns duration text into whole
 * milliseconds. The size formatter picks a unit from fixed thresholds. The two parsers split input
 * the same way, between clock-style text and plain seconds, and return 0 when parsing fails.
 */
using System;
using System.Linq;

namespace SizeAndDurationFormatting
{
    internal sealed class UnitConverter
    {
        public const long BytesPerKilobyte = 1024L;
        public const long BytesPerMegabyte = 1048576L;
        public const long BytesPerGigabyte = 1073741824L;
        public const int SecondsPerMinute = 60;
        public const int SecondsPerHour = 3600;

        public static string FormatFileSize(long bytes)
        {
            long size;
            double kilobytes;
            double megabytes;

            double gigabytes;

            // Zero and negative counts give an empty string, not "0 Bytes".
            if (bytes <= 0)
                return "";

            size = bytes;

            kilobytes = bytes / 1024.0;
            megabytes = bytes / 1048576.0;
            gigabytes = (bytes / 1073741824.0);

            if ((size < 0) || (size <= BytesPerKilobyte))
                return bytes.ToString() + " Bytes";

            // The group-separated format has no decimals and rounds, so 1536 bytes (1.5 KB) prints
            // as "2 KB".
            if (size <= 100 * BytesPerKilobyte)
                return kilobytes.ToString("#,###") + " KB";

            if ((size > 100 * BytesPerKilobyte) && (size <= BytesPerMegabyte))
            {
                double value = (bytes / 1024.0);
                return value.ToString("#,###") + " KB";
            }

            if ((size > BytesPerMegabyte) && (size <= 100 * BytesPerMegabyte))
            {
                return megabytes.ToString("#,###") + " MB";
            }

            // Exactly 1 GB still lands here and prints as "1,024 MB".
            if (size <= BytesPerGigabyte)
            {
                double value = (bytes / 1048576.0);
                return value.ToString("#,###") + " MB";
            }

            if ((size >= BytesPerGigabyte) && (size <= 100 * BytesPerGigabyte))
            {
                // Allows one decimal, so 1.5 GB prints "1.5 GB"; above 100 GB the next return
                // drops decimals.
                return gigabytes.ToString("#,###.#") + " GB";
            }

            return gigabytes.ToString("#,###") + " GB";
        }

        public static long ParseDurationMilliseconds(string text)
        {
            long result = 0;

            // Text with a colon is read as a TimeSpan, so "1:30" is 1 hour 30 minutes (5,400,000
            // ms). Other text is seconds, so "2.5" gives 2500. A huge value makes the checked cast
            // throw OverflowException, and null text throws.
            if (text.Contains(":"))
            {
                TimeSpan span;
                if (TimeSpan.TryParse(text, out span))
                    result = checked((long)Math.Floor(span.TotalMilliseconds));
            }
            else
            {
                double seconds;
                if (double.TryParse(text, out seconds))
                    result = checked((long)Math.Floor(seconds * 1000));
            }

            return result;
        }

        public static long ParseDurationMillisecondsRounded(string text)
        {
            long result = 0;

            // Flooring drops fractions of a millisecond, so "0.0015" gives 1.
            if (text.Contains(":"))
            {
                TimeSpan span;
                if (TimeSpan.TryParse(text, out span))
                    result = checked((long)Math.Round(Math.Floor(span.TotalMilliseconds)));
            }
            else
            {
                double seconds;
                if (double.TryParse(text, out seconds))
                    result = checked((long)Math.Round(Math.Floor(seconds * 1000)));
            }

            return result;
        }
    }
}
