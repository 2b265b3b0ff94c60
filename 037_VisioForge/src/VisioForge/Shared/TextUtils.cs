namespace VisioForge.Shared
{
    using System;
    using System.Globalization;
    using System.Text.RegularExpressions;

    /// <summary>
    /// Text made from values, as file names take it.
    /// </summary>
    public static class TextUtils
    {
        /// <summary>
        /// The time written into a file name mask (for example "output %yyyy-%MM-%dd %hh-%mm-%ss.%ext"): each
        /// %yyyy, %MM, %dd, %hh, %HH, %mm and %ss becomes that part of the time, as the .NET format field of that
        /// name gives it; the rest of the mask, "%ext" too, stays as written. An empty mask gives the sortable form
        /// with the colons left out.
        /// </summary>
        public static string ToStringWithMask(DateTime time, string mask)
        {
            if (string.IsNullOrEmpty(mask))
            {
                return time.ToString("yyyy-MM-dd_HH-mm-ss", CultureInfo.InvariantCulture);
            }

            return Regex.Replace(mask, "%(yyyy|MM|dd|hh|HH|mm|ss)", m => time.ToString(m.Groups[1].Value, CultureInfo.InvariantCulture));
        }
    }
}
