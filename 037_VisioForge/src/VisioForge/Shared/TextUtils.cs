namespace VisioForge.Shared
{
    using System;
    using System.Globalization;

    /// <summary>
    /// Text made from values, as file names take it.
    /// </summary>
    public static class TextUtils
    {
        /// <summary>
        /// The time written with a .NET date and time format mask (for example "yyyy-MM-dd_HH-mm-ss");
        /// an empty or invalid mask gives the sortable form with the colons left out.
        /// </summary>
        public static string ToStringWithMask(DateTime time, string mask)
        {
            if (!string.IsNullOrEmpty(mask))
            {
                try
                {
                    return time.ToString(mask, CultureInfo.InvariantCulture);
                }
                catch (FormatException)
                {
                }
            }

            return time.ToString("yyyy-MM-dd_HH-mm-ss", CultureInfo.InvariantCulture);
        }
    }
}
