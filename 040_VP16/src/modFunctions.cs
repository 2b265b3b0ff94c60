using System;
using System.Drawing;
using System.IO;
using System.Text.RegularExpressions;
using Microsoft.VisualBasic.CompilerServices;

namespace VP16
{
    [StandardModule]
    internal sealed class modFunctions
    {
        /// <summary>
        /// Appends a time-stamped line to log.txt in the library's log folder. Nothing is written before
        /// the library object is set at startup, and a failed write is ignored.
        /// </summary>
        public static void LogMessageToFile(string msg)
        {
            try
            {
                if (modVersionSpecific.PPLIB != null)
                {
                    string filename = Path.Combine(modVersionSpecific.PPLIB.Logging.LogFolder(), "log.txt");
                    File.AppendAllText(filename, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + msg + Environment.NewLine);
                }
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                ProjectData.ClearProjectError();
            }
        }

        /// <summary>
        /// Reads a colour stored as its Name: a known colour's name ("Red"), or the ARGB value in hex
        /// ("ff102030") for any other. Null or "" gives Color.Empty.
        /// </summary>
        public static Color StringToColor(string s)
        {
            if (string.IsNullOrEmpty(s))
            {
                return Color.Empty;
            }

            Color c = Color.FromName(s);
            if (c.IsKnownColor)
            {
                return c;
            }
            return Color.FromArgb(int.Parse(s, System.Globalization.NumberStyles.HexNumber));
        }

        /// <summary>
        /// Reads a font stored as its ToString text followed by " ,FontStyle=" and the style as a number,
        /// for example "[Font: Name=Arial, Size=12, Units=3, GdiCharSet=1, GdiVerticalFont=False] ,FontStyle=1".
        /// The size is read in the culture that wrote it. Text of another form throws.
        /// </summary>
        public static Font StringToFont(string s)
        {
            Match m = Regex.Match(s, @"Name=(.*?), Size=(.*?), Units=(\d+).*,FontStyle=(\d+)");
            return new Font(m.Groups[1].Value, Conversions.ToSingle(m.Groups[2].Value), (FontStyle)Conversions.ToInteger(m.Groups[4].Value), (GraphicsUnit)Conversions.ToInteger(m.Groups[3].Value));
        }
    }
}
