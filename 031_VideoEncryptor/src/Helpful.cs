using System;
using System.IO;
using System.Runtime.CompilerServices;
using VisioForge.Types;

namespace VideoEncryptor
{
  public static class Helpful
  {
    public static readonly string SettingsFolder;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static bool IsVideoFileByExt(string filename)
    {
      // A null name or a name without an extension gives no extension and returns false.
      string extension = Path.GetExtension(filename);
      if (string.IsNullOrEmpty(extension))
        return false;
      string lower = extension.ToLowerInvariant().Replace(".", string.Empty);
      // Matches mpv, mp4, mpeg4, mpg4, avi, wmv, mkv, hv264 and h264, ignoring case.
      if (!(lower != "mpv" && lower != "mp4" && lower != "mpeg4" && lower != "mpg4" && lower != "avi" && lower != "wmv" && lower != "mkv" && lower != "hv264") || lower == "h264")
        return true;
      return false;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    static Helpful()
    {
      Helpful.SettingsFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\SpeedyVideo";
    }
  }
}
