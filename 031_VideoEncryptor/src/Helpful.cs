using System;
using System.Collections.Generic;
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

    /// <summary>
    /// Adds to the queue the files not already in it (MainWindow's OnFilesAdded); duplicates within the same drop
    /// are not filtered against each other. Despite its name, "exists" is true when the file is new.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void AddNewFiles(List<string> sourceFiles, List<string> files)
    {
      var list = new List<string>();
      foreach (var file in files)
      {
        bool exists = true;
        foreach (var file2 in sourceFiles)
        {
          if (file2 == file)
          {
            exists = false;
            break;
          }
        }

        if (exists)
        {
          list.Add(file);
        }
      }

      foreach (var file in list)
      {
        sourceFiles.Add(file);
      }
    }

    /// <summary>
    /// The output file of a source (MainWindow's EngineStart): beside the source, or in the custom folder.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static string OutputFilename(string filename, bool customFolder, string folder)
    {
      if (customFolder)
      {
        // Doubled separators are collapsed so a folder ending in a backslash does not give
        // "dir\\\\name.wmv". Example: "C:\\out\\" + "\\" + "a.wmv" becomes
        // "C:\\out\\a.wmv".
        return (folder + "\\" + Path.GetFileName(Path.ChangeExtension(filename, ".wmv"))).Replace("\\\\", "\\");
      }

      return Path.ChangeExtension(filename, ".wmv");
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    static Helpful()
    {
      Helpful.SettingsFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\SpeedyVideo";
    }
  }
}
