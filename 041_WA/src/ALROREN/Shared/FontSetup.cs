/*
 * Holds a font choice (face, size, style, color, charset) and moves it to and from an IniFile
 * under a section and key prefix the caller gives. ReadFromINI accepts either a legacy layout,
 * with separate Bold/Italic/Underline/Strikeout flags and a BGR color, or the current
 * FontStyle/ARGB layout. It builds Font from the result and deletes the legacy flag keys.
 * WriteToINI always writes the current layout, so a read followed by a write moves an old entry to
 * the new layout.
 */
using System;
using System.Drawing;

namespace ALROREN.Shared {
  public class FontSetup {
    public Font Font;
    public Color Color = Color.Black;
    FontStyle FontStyle;
    byte Charset;

    string Name = "Arial";
    float Size = 8.0f;

    public FontSetup() {
    }

    public FontSetup(string name, int size, FontStyle fontStyle)  {
      Name = name;
      Size = size;
      FontStyle = fontStyle;
      Font = new Font(Name, Size, fontStyle);
    }

    /// <summary>
    /// Font is cloned, so the copy and the original never share one Font instance; Font must be set
    /// before this is called.
    /// </summary>
    public FontSetup Clone() {
      return new FontSetup {
        Font = (Font) Font.Clone(),
        Color = Color,
        Charset = Charset
      };
    }

    /// <summary>
    /// Each get builds a new Font from Name, Size and FontStyle rather than from Font, so every
    /// caller gets its own instance.
    /// </summary>
    public Font NewFont {
      get { return new Font(Name, Size, FontStyle); }
    }

    public override string ToString() {
      // Size is rounded to a whole number with banker's rounding, so 8.5 shows as 8 and 9.5 as 10;
      // Font must already be set.
      var s = Font.Name + ", " + Math.Round(Font.Size, 0);
      if (Font.Bold) s += ", Bold";
      if (Font.Italic) s += ", Italic";
      return s;
    }

    public void ReadFromINI(IniFile ini, string groupName, string PN) {
      Name = ini.GetValue(groupName, PN + "Name", Name);
      // Size is a float, so this call binds to the generic GetValue with T as float, which parses
      // the text with the invariant culture.
      Size = (float) ini.GetValue(groupName, PN + "Size", Size);
      // A Bold key marks the legacy layout; the style is rebuilt from Regular using the four
      // flags, and a missing flag counts as off.
      if (ini.KeyExists(groupName, PN + "Bold")) {
        FontStyle = FontStyle.Regular;
        if (ini.GetValue(groupName, PN + "Bold", false)) FontStyle |= FontStyle.Bold;
        if (ini.GetValue(groupName, PN + "Italic", false)) FontStyle |= FontStyle.Italic;
        if (ini.GetValue(groupName, PN + "Underline", false)) FontStyle |= FontStyle.Underline;
        if (ini.GetValue(groupName, PN + "Strikeout", false)) FontStyle |= FontStyle.Strikeout;
        ini.RemoveKey(groupName, PN + "Bold");
        ini.RemoveKey(groupName, PN + "Italic");
        ini.RemoveKey(groupName, PN + "Underline");
        ini.RemoveKey(groupName, PN + "Strikeout");
        // Example: a stored value of 255 gives a color whose blue part is 255, and the next line
        // turns that into opaque red.
        var tmpc = Color.FromArgb(ini.GetValue(groupName, PN + "Color", 0));
        Color = Color.FromArgb(255, tmpc.B, tmpc.G, tmpc.R); // Change BGR to RGB
      }
      else {
        // In the current layout, style and color are stored as integers, and a missing key keeps
        // what the field already holds.
        FontStyle = (FontStyle) ini.GetValue(groupName, PN + "FontStyle", (int) FontStyle);
        Color = Color.FromArgb(ini.GetValue(groupName, PN + "Color", Color.ToArgb()));
      }
      Charset = (byte) ini.GetValue(groupName, PN + "Charset", (int) Charset);
      Font = new Font(Name, Size, FontStyle);
    }

    /// <summary>
    /// Reads Font rather than Name, Size and FontStyle, so Font must be set first; removing the
    /// legacy keys makes the next ReadFromINI take the current-layout branch.
    /// </summary>
    public void WriteToINI(IniFile ini, string groupName, string PN) {
      ini.SetValue(groupName, PN + "Name", Font.Name);
      ini.SetValue(groupName, PN + "Size", Font.Size);
      ini.SetValue(groupName, PN + "FontStyle", (int) Font.Style);
      ini.SetValue(groupName, PN + "Color", Color.ToArgb());
      ini.SetValue(groupName, PN + "Charset", Charset);
      ini.RemoveKey(groupName, PN + "Bold");
      ini.RemoveKey(groupName, PN + "Italic");
      ini.RemoveKey(groupName, PN + "Underline");
      ini.RemoveKey(groupName, PN + "Strikeout");
    }
  }
}
