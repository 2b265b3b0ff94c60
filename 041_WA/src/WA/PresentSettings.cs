/*
 * Holds the display settings for presentation output as process-wide static fields with built-in
 * defaults, and copies them to and from the "Presentation" section of an INI file.
 * ReadPresentationSettings gives each key a fallback: either a fixed literal or the field's
 * current value, so defaults set earlier survive when the file lacks a key. The static constructor
 * runs before any read and sets both font colours to white. WritePresentationSettings stores the
 * same keys back, with colours as ARGB integers, and deletes the "ScreenSize" section. The two
 * fonts handle their own keys through FontSetup, under the "Lyric" and "Copy" names.
 */
using System.Drawing;

using ALROREN.Shared;
using System.Windows.Forms;

namespace WA
{
    internal static class PresentSettings
    {
        public static readonly Color DefaultBackgroundColor = Color.FromArgb(-16760704);

        // Screen position adjust for Laptop Scenario
        public static int ScreenLeft = 0;   // create and initialize to zero
        public static int ScreenTop = 0;   // create and initialize to zero
        public static int ScreenWidth = 0;  // create and initialize to zero
        public static int ScreenHeight = 0;  // create and initialize to zero
        /// <summary>
        /// Defaults to the highest screen index, so it is 1 with two monitors and 0 with one.
        /// ReadPresentationSettings range-checks it again after loading.
        /// </summary>
        public static int MonitorNr = Screen.AllScreens.Length - 1;
        public static int LeftMargin = 0;
        public static int RightMargin = 0;
        public static int TopMargin = 1;
        public static bool CenterVertically = false;
        public static Color BackgroundColor = DefaultBackgroundColor;
        public static WATextAlign TextAlign = WATextAlign.Center;
        public static bool UseBitmap = true;
        public static int BitmapPosition = 0;
        public static string Bitmap = "";
        public static bool UseMultipleMonitors = true;
        public static FontSetup LyricFont = new FontSetup("Arial", 36, System.Drawing.FontStyle.Bold);
        public static FontSetup FooterFont = new FontSetup("Arial", 12, System.Drawing.FontStyle.Regular);
        public static PresentFontStyles FontStyle = PresentFontStyles.Outline;
        /// <summary>
        /// Private, so only the read and write methods below touch it. Unlike LightColor and
        /// DarkColor, it cannot be changed from outside.
        /// </summary>
        private static Color ShadowColor = SystemColors.ControlDark;
        public static Color LightColor = SystemColors.ControlLightLight;
        public static Color DarkColor = SystemColors.ControlDarkDark;
        public static int ShadowDepth = 2;
        public static int OutlineDepth = 2;
        public static bool ShowImmediately = false;
        public static bool AllowPowerPointOnSingleMonitor = false;

        /// <summary>
        /// Runs after the field initializers, so both FontSetup instances already exist when their
        /// colours are set to white.
        /// </summary>
        static PresentSettings()
        {
            LyricFont.Color = Color.White;
            FooterFont.Color = Color.White;
        }

        public static void ReadPresentationSettings(IniFile ini)
        {
            LyricFont.ReadFromINI(ini, "Presentation", "Lyric");
            FooterFont.ReadFromINI(ini, "Presentation", "Copy");
            // Passes -1 when the key is missing, together with the current colour. What comes back
            // for -1 is up to WAGlobal.FixColor.
            BackgroundColor = WAGlobal.FixColor(ini.GetValue("Presentation", "BackColor", -1), BackgroundColor);
            // The stored integer is cast directly, so any number in the file becomes a WATextAlign
            // value even when no member has that number.
            TextAlign = (WATextAlign)ini.GetValue("Presentation", "TextAlign", (int)WATextAlign.Center);
            UseBitmap = ini.GetValue("Presentation", "UseBitmap", true);
            BitmapPosition = ini.GetValue("Presentation", "BitmapPosition", 0);
            Bitmap = ini.GetValue("Presentation", "Background", "");
            // A bitmap cannot be on without a file name. For example, UseBitmap=true with
            // Background="" leaves UseBitmap false, and the next write saves false.
            if (UseBitmap && Bitmap == "")
            {
                UseBitmap = false;
            }
            TopMargin = ini.GetValue("Presentation", "TopMargin", 1);
            LeftMargin = ini.GetValue("Presentation", "LeftMargin", 0);
            RightMargin = ini.GetValue("Presentation", "RightMargin", 0);
            // The current value (the last monitor at startup) is the fallback.
            MonitorNr = ini.GetValue("Presentation", "MonitorNr", MonitorNr);
            // An index outside the current screen list falls back to 0, not to the last monitor.
            // For example, a saved 2 with only screens 0 and 1 becomes 0.
            if (MonitorNr < 0 || MonitorNr >= Screen.AllScreens.Length)
                MonitorNr = 0;
            CenterVertically = ini.GetValue("Presentation", "CenterVertically", CenterVertically);
            UseMultipleMonitors = ini.GetValue("Presentation", "UseMultiMon", UseMultipleMonitors);
            FontStyle = (PresentFontStyles)ini.GetValue("Presentation", "FontStyle", (int)PresentFontStyles.Outline);
            OutlineDepth = ini.GetValue("Presentation", "OutlineDepth", OutlineDepth);
            ShadowDepth = ini.GetValue("Presentation", "ShadowDepth", ShadowDepth);
            // Same -1 fallback pattern as BackColor, using each colour's current value as the
            // default.
            ShadowColor = WAGlobal.FixColor(ini.GetValue("Presentation", "ShadowColor", -1), ShadowColor);
            DarkColor = WAGlobal.FixColor(ini.GetValue("Presentation", "DarkColor", -1), DarkColor);
            LightColor = WAGlobal.FixColor(ini.GetValue("Presentation", "LightColor", -1), LightColor);
            ShowImmediately = ini.GetValue("Presentation", "ShowImmediately", ShowImmediately);
            // Screen position adjust for Laptop Scenario
            ScreenLeft = ini.GetValue("Presentation", "ScreenLeft", ScreenLeft);
            ScreenTop = ini.GetValue("Presentation", "ScreenTop", ScreenTop);
            ScreenWidth = ini.GetValue("Presentation", "ScreenWidth", ScreenWidth);
            ScreenHeight = ini.GetValue("Presentation", "ScreenHeight", ScreenHeight);
            AllowPowerPointOnSingleMonitor = ini.GetValue("Presentation", "AllowPowerPointOnSingleMonitor", false);
        }

        public static void WritePresentationSettings(IniFile ini)
        {
            LyricFont.WriteToINI(ini, "Presentation", "Lyric");
            FooterFont.WriteToINI(ini, "Presentation", "Copy");
            // Colours are written as ARGB integers, the same integer form the read path passes to
            // FixColor.
            ini.SetValue("Presentation", "BackColor", BackgroundColor.ToArgb());
            ini.SetValue("Presentation", "TextAlign", (int)TextAlign);
            ini.SetValue("Presentation", "Background", Bitmap);
            ini.SetValue("Presentation", "UseBitmap", UseBitmap);
            ini.SetValue("Presentation", "BitmapPosition", BitmapPosition);
            ini.SetValue("Presentation", "MonitorNr", MonitorNr);
            ini.SetValue("Presentation", "TopMargin", TopMargin);
            ini.SetValue("Presentation", "LeftMargin", LeftMargin);
            ini.SetValue("Presentation", "RightMargin", RightMargin);
            ini.SetValue("Presentation", "CenterVertically", CenterVertically);
            ini.SetValue("Presentation", "UseMultiMon", UseMultipleMonitors);
            ini.SetValue("Presentation", "FontStyle", (int)FontStyle);
            ini.SetValue("Presentation", "OutlineDepth", OutlineDepth);
            ini.SetValue("Presentation", "ShadowDepth", ShadowDepth);
            ini.SetValue("Presentation", "ShadowColor", ShadowColor.ToArgb());
            ini.SetValue("Presentation", "DarkColor", DarkColor.ToArgb());
            ini.SetValue("Presentation", "LightColor", LightColor.ToArgb());
            ini.SetValue("Presentation", "ShowImmediately", ShowImmediately);
            // Screen position adjust for Laptop Scenario
            ini.SetValue("Presentation", "ScreenLeft", ScreenLeft);
            ini.SetValue("Presentation", "ScreenTop", ScreenTop);
            ini.SetValue("Presentation", "ScreenWidth", ScreenWidth);
            ini.SetValue("Presentation", "ScreenHeight", ScreenHeight);
            // Drops the whole "ScreenSize" section on every save. The screen position and size now
            // live in the "Presentation" section above.
            ini.RemoveSection("ScreenSize");
        }
    }
}
