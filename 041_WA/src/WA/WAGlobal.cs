/*
 * Keeps the program's shared settings and helpers in one place and moves them to and from an INI
 * file. WAGlobal is reached through its static Instance. Initialize fills the shared selection and
 * table lists. ReadFromINI loads the general values, then hands the same IniFile to the static
 * SongDataSettings, SetManagerSettings, MediaPlayerSettings and PresentSettings classes and to
 * each report setup object; WriteToINI mirrors that path. Each setup class owns one INI section
 * named by a local groupName and reads its fonts through the static WAGlobal.ReadFromINI and
 * WriteToINI wrappers. Static helpers format names, classify media files by extension and supply
 * file dialog filters, while the instance helpers find or copy files using MediaFolderName.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Resources;
using System.Windows.Forms;

using Microsoft.Win32;

using DevExpress.XtraEditors.Controls;

using ALROREN.Shared;


namespace WA
{
   /// <summary>
   /// Single shared object for general settings; its fields hold the values last read by
   /// ReadFromINI or edited by the user, and WriteToINI writes those same values back.
   /// </summary>
   public class WAGlobal
   {
      public const int hlpSongManager = 120;
      public const int hlpSetManager = 130;
      public const int hlpTeamMemberManager = 140;
      public const int hlpChordManager = 260;
      public const int hlpMergeDataset = 290;
      public const int hlpImportingSongs = 300;
      public const int hlpPresentation = 250;
      public const int hlpPresentationSetup = 325;
      public const int hlpSongReports = 345;
      public const int hlpTeamReports = 350;
      public const int hlpWorshipTeamManager = 380;
      public const int hlpExportingSongs = 400;
      public const int hlpTranspose = 370;

      // Singleton class accessor
      public static readonly WAGlobal Instance = new WAGlobal();


      /// <summary>
      /// Extension caches filled lazily by IsVideoFile, IsPictureFile and IsAudioFile; each stays
      /// null until its first call and is then reused for the life of the process, so registry
      /// changes made later are not seen.
      /// </summary>
      private static List<string> videoExtensions;
      private static List<string> imageExtensions;
      private static List<string> audioExtensions;

      /// <summary>
      /// Replaces Global.SelectionLists and DatabaseUtils.TableList with fresh lists; a second call
      /// discards whatever was added to the previous lists.
      /// </summary>
      public void Initialize()
      {
         CreateSelectionLists();
         CreateTableList();
      }

      private void CreateSelectionLists()
      {
         // Each entry pairs a key such as ThemeHistory with the label shown to the user and a flag
         // passed to SelectionList; code that enumerates this list sees the entries in this order.
         Global.SelectionLists = new List<SelectionList>
         {
            new SelectionList("ThemeHistory", "Song Theme", true),
            new SelectionList("TimeHistory", "Song Time Signature", true),
            new SelectionList("SetDescHistory", "Set Description", false),
            new SelectionList("SetTextHistory", "Set Text", false),
            new SelectionList("CityHistory", "Member City", false),
            new SelectionList("StateHistory", "Member State/Province", false),
            new SelectionList("ZipHistory", "Member Postal Code", false),
            new SelectionList("RoleHistory", "Member Role", false),
            new SelectionList("ChurchHistory", "Member Church", false)
         };
      }

      private void CreateTableList()
      {
         // Each TableData gets a display name, two table names, a key column and an empty string,
         // in that argument order; code that walks DatabaseUtils.TableList sees the tables in this
         // order.
         DatabaseUtils.TableList = new List<TableData>
         {
            new TableData("Chords", "WA5Chords", "WAChords", "UID", ""),
            new TableData("Members", "WA5Member", "WAMember", "MemberID", ""),
            new TableData("Set Team Members", "WA5SetMem", "WASetMem", "SetMemID", ""),
            new TableData("Sets", "WA5Sets", "WASets", "SetID", ""),
            new TableData("Set Songs", "WA5SetSng", "WASetSng", "SetSngID", ""),
            new TableData("Song Chords", "WA5SngCrd", "WASngCrd", "UID", ""),
            new TableData("Songs", "WA5Songs", "WASongs", "SongID", ""),
            new TableData("Worship Teams", "WA5Team", "WATeam", "TeamID", ""),
            new TableData("Worship Team Members", "WA5TemMem", "WATemMem", "TeamMemID", ""),
            new TableData("Filters", "WA5Filters", "WAFilters", "TeamMemID", ""),
            new TableData("Journal", "WA5Journal", "WAJournal", "ID", ""),
            new TableData("Sync History", "WA5Sync", "WASync", "ID", "")
         };
      }

      /// <summary>
      /// Fills the combo with 31 items: a blank entry first, then 15 major key spellings, then 15
      /// minor ones. The blank entry lets a song have no key selected. Enharmonic pairs such as C#
      /// and Db are separate items, so the chosen text keeps the spelling the user picked.
      /// </summary>
      public static void FillComboWithKeys(ComboBoxItemCollection comboItems)
      {
         var keys = new List<string> { "", "C", "C#", "Db", "D", "Eb", "E", "F", "F#", "Gb", "G", "Ab", "A", "Bb", "B", "Cb",
                                              "Am", "A#m", "Bbm", "Bm", "Cm", "C#m", "Dm", "D#m", "Ebm", "Em", "Fm", "F#m", "Gm", "G#m", "Abm"};
         // Clearing first means a repeated call leaves one copy of each key rather than two.
         comboItems.Clear();
         foreach (string key in keys)
            comboItems.Add(new ComboBoxItem(key));
      }

      #region Reading & Writing

      /// <summary>
      /// One setup object per report or print layout; each is created once, read in ReadFromINI and
      /// written in WriteToINI, and readonly keeps every holder pointing at the same object.
      /// </summary>
      public readonly CCLIReportSetup CCLIReportSetup = new CCLIReportSetup();
      public readonly LeadSheetSetup LeadSheetSetup = new LeadSheetSetup();
      public readonly OverheadSetup OverheadSetup = new OverheadSetup();
      public readonly SetListSetup SetListSetup = new SetListSetup();
      public readonly SongReportSetup SongReportSetup = new SongReportSetup();
      public readonly SongSheetSetup SongSheetSetup = new SongSheetSetup();
      public readonly TeamReportSetup TeamReportSetup = new TeamReportSetup();

      /// <summary>
      /// Defaults to on; AutoCapsKeyPress checks it on every key press.
      /// </summary>
      public bool AutoCaps = true;
      /// <summary>
      /// Defaults used until ReadFromINI loads the LyricsFont and NotesFont groups.
      /// </summary>
      public FontSetup LyricsFont = new FontSetup("Courier New", 9, FontStyle.Regular);
      public FontSetup NotesFont = new FontSetup("MS Sans Serif", 8, FontStyle.Regular);

      public string ChurchName;
      public string CCLINumber;

      public string UserLabel1;
      public string UserLabel2;
      public string UserLabel3;
      public string UserLabel4;
      public string UserLabel5;

      public string MediaFolderName;

      public string ExportFileName;
      public string ExportFilter;

      public string ImportFileName;
      /// <summary>
      /// Read with a default of 2 when the INI has no ImportDuplicates value.
      /// </summary>
      public int ImportDuplicates;

      public string MergeLocation;

      /// <summary>
      /// Loads every setting from the given IniFile. General values come first, with defaults for
      /// missing keys; for example, a missing UserLabel3 becomes "User Defined 3". Then the static
      /// settings classes and each setup object read their own sections from the same file.
      /// SongDataSettings is read here, so CCLINrString reflects the stored UseLicence only after
      /// this call.
      /// </summary>
      public void ReadFromINI(IniFile ini)
      {
         // Missing church name or number become empty strings, and an empty CCLINumber makes
         // CCLINrString return an empty string.
         ChurchName = ini.GetValue("General", "ChurchName", "");
         CCLINumber = ini.GetValue("General", "CCLINumber", "");

         UserLabel1 = ini.GetValue("General", "UserLabel1", "User Defined 1");
         UserLabel2 = ini.GetValue("General", "UserLabel2", "User Defined 2");
         UserLabel3 = ini.GetValue("General", "UserLabel3", "User Defined 3");
         UserLabel4 = ini.GetValue("General", "UserLabel4", "User Defined 4");
         UserLabel5 = ini.GetValue("General", "UserLabel5", "User Defined 5");

         MediaFolderName = ini.GetValue("General", "MediaFolderName", "");

         AutoCaps = ini.GetValue("General", "AutoCaps", true);

         // The empty string is the key prefix inside the LyricsFont group, passed straight to
         // FontSetup.
         LyricsFont.ReadFromINI(ini, "LyricsFont", "");
         NotesFont.ReadFromINI(ini, "NotesFont", "");

         MergeLocation = ini.GetValue("General", "MergeLocation", "");
         ImportFileName = ini.GetValue("General", "ImportFileName", "");
         ImportDuplicates = ini.GetValue("General", "ImportDuplicates", 2);
         ExportFileName = ini.GetValue("General", "ExportFileName", "");
         ExportFilter = ini.GetValue("General", "ExportFilter", "");

         // These classes keep their state in static fields, so they are read here rather than
         // being fields of this object.
         SongDataSettings.ReadINI(ini);
         SetManagerSettings.ReadINI(ini);
         MediaPlayerSettings.ReadINI(ini);
         PresentSettings.ReadPresentationSettings(ini);

         CCLIReportSetup.ReadFromINI(ini);
         LeadSheetSetup.ReadFromINI(ini);
         OverheadSetup.ReadFromINI(ini);
         SetListSetup.ReadFromINI(ini);
         SongReportSetup.ReadFromINI(ini);
         SongSheetSetup.ReadFromINI(ini);
         TeamReportSetup.ReadFromINI(ini);
      }

      /// <summary>
      /// Writes back the keys ReadFromINI reads, then has the static settings classes and each
      /// setup object write their sections to the same IniFile. SongDataSettings.WriteINI also
      /// removes General copies of its keys as part of this save.
      /// </summary>
      public void WriteToINI(IniFile ini)
      {
         ini.SetValue("General", "ChurchName", ChurchName);
         ini.SetValue("General", "CCLINumber", CCLINumber);

         ini.SetValue("General", "UserLabel1", UserLabel1);
         ini.SetValue("General", "UserLabel2", UserLabel2);
         ini.SetValue("General", "UserLabel3", UserLabel3);
         ini.SetValue("General", "UserLabel4", UserLabel4);
         ini.SetValue("General", "UserLabel5", UserLabel5);

         ini.SetValue("General", "MediaFolderName", MediaFolderName);

         ini.SetValue("General", "AutoCaps", AutoCaps);

         LyricsFont.WriteToINI(ini, "LyricsFont", "");
         NotesFont.WriteToINI(ini, "NotesFont", "");

         ini.SetValue("General", "MergeLocation", MergeLocation);
         ini.SetValue("General", "ImportFileName", ImportFileName);
         ini.SetValue("General", "ImportDuplicates", ImportDuplicates);
         ini.SetValue("General", "ExportFileName", ExportFileName);
         ini.SetValue("General", "ExportFilter", ExportFilter);

         SongDataSettings.WriteINI(ini);
         MediaPlayerSettings.WriteINI(ini);
         SetManagerSettings.WriteINI(ini);
         PresentSettings.WritePresentationSettings(ini);

         CCLIReportSetup.WriteToINI(ini);
         LeadSheetSetup.WriteToINI(ini);
         OverheadSetup.WriteToINI(ini);
         SetListSetup.WriteToINI(ini);
         SongReportSetup.WriteToINI(ini);
         SongSheetSetup.WriteToINI(ini);
         TeamReportSetup.WriteToINI(ini);
      }
      #endregion

      #region Constants, Properties, and Methods

      /// <summary>
      /// Filters use the file dialog format of description|patterns pairs, with the patterns inside
      /// one pair separated by semicolons; joining two pairs with "|" adds another choice to the
      /// dialog's type list.
      /// </summary>
      private const string AllFilterPrim = "All files (*.*)|*.*";

      private const string VideoFilterPrim = "All video files (*.mkv, *.mp4, *.mpg *.mpeg *.wmv *.avi)|*.mkv;*.mp4;*.mpg;*.mpeg;*.wmv;*.avi";
      private const string BitmapFilterPrim = "All image files (*.bmp *.jpg *.jpeg *.png)|*.bmp;*.jpg;*.jpeg;*.png";
      private const string AudioFilterPrim = "All audio files (*.mp3 *.wav *.wma)|*.mp3;*.wav;*.wma";

      public const string VideoFilter = VideoFilterPrim + "|" + AllFilterPrim;
      /// <summary>
      /// Three choices, listed as images, then video, then all files.
      /// </summary>
      public const string BitmapVideoFilter = BitmapFilterPrim + "|" + VideoFilterPrim + "|" + AllFilterPrim;
      public const string AudioFilter = AudioFilterPrim + "|" + AllFilterPrim;
      public const string PowerPointFilter = "PowerPoint presentations (*.ppt *.pptx)|*.ppt;*.pptx" + "|" + AllFilterPrim;

      /// <summary>
      /// Returns an empty string when no number is set; otherwise it returns the number after a
      /// prefix whose spelling follows SongDataSettings.UseLicence. For example, CCLINumber "12345"
      /// with UseLicence false gives "CCLI License #12345".
      /// </summary>
      public string CCLINrString
      {
         get
         {
            if (string.IsNullOrEmpty(CCLINumber))
               return string.Empty;
            return (SongDataSettings.UseLicence ? "CCLI Licence #" : "CCLI License #") + CCLINumber;
         }
      }

      /// <summary>
      /// With withSpaces, each asterisk becomes one space, so "Lo*rd" gives "Lo rd"; otherwise
      /// asterisks are removed and "Lo*rd" gives "Lord". A null line throws.
      /// </summary>
      public static string ReplaceAsterisks(string line, bool withSpaces = false)
      {
         return withSpaces ? line.Replace("*", " ") : line.Replace("*", "");
      }

      /// <summary>
      /// Turns "Last, First" names into "First Last" and joins several names, split on '/', with "
      /// &amp; ". For example, "Smith, John/Doe, Jane" gives "John Smith &amp; Jane Doe". A part
      /// without exactly one comma is copied as it is, untrimmed, so "Band" stays "Band" and "A, B,
      /// C" is unchanged.
      /// </summary>
      public static string FlipName(string line)
      {
         string[] bits = line.Split(new[] { '/' });
         string flipped = "";
         foreach (string bit in bits)
         {
            string[] names = bit.Split(new[] { ',' });
            // The separator is added only once something is already in the result, so an empty
            // first part, as in "/Doe, Jane", yields just "Jane Doe".
            if (flipped != "")
               flipped += " & ";
            if (names.Length == 2)
               flipped += names[1].Trim() + " " + names[0].Trim();
            else
               flipped += bit;
         }
         return flipped;
      }

      /// <summary>
      /// Scans every subkey of HKEY_CLASSES_ROOT whose name starts with a dot, that is, each
      /// registered file extension, and keeps those whose PerceivedType value equals perceivedType
      /// exactly. Names are lowercased so callers can compare against a lowercased extension; for
      /// example, ".MP4" registered as video is stored as ".mp4". The match on perceivedType is
      /// case-sensitive, and a missing PerceivedType reads as "" and never matches.
      /// </summary>
      private static List<string> GetExtensionList(string perceivedType)
      {
         List<string> ret = new List<string>();
         string[] keyNames = Registry.ClassesRoot.GetSubKeyNames();
         foreach (string keyName in keyNames)
         {
            if (keyName.StartsWith("."))
            {
               RegistryKey key = Registry.ClassesRoot.OpenSubKey(keyName);
               if ((string)key.GetValue("PerceivedType", "") == perceivedType)
                  ret.Add(keyName.ToLower());
               // Each opened key is closed before the loop moves to the next one.
               key.Close();
            }
         }
         return ret;
      }
      /// <summary>
      /// Checks only the extension, case-insensitively, so "Talk.PPTX" matches and the file need
      /// not exist. Path.GetExtension returns null only for a null name, and a name without an
      /// extension yields "", which does not match.
      /// </summary>
      public static bool IsPowerPointFile(string fileName)
      {
         string extension = Path.GetExtension(fileName);
         return extension != null && (extension.ToLower() == ".ppt" || extension.ToLower() == ".pptx");
      }

      /// <summary>
      /// Builds the video extension cache on first use, then tests the lowercased extension against
      /// it, so the answer depends on what the machine's registry marks as video.
      /// </summary>
      public static bool IsVideoFile(string fileName)
      {
         if (videoExtensions == null)
            videoExtensions = GetExtensionList("video");
         string extension = Path.GetExtension(fileName);
         return extension != null && videoExtensions.Contains(extension.ToLower());
      }
      /// <summary>
      /// Same pattern as IsVideoFile, using the registry's image type and its own cache.
      /// </summary>
      public static bool IsPictureFile(string fileName)
      {
         if (imageExtensions == null)
            imageExtensions = GetExtensionList("image");
         string extension = Path.GetExtension(fileName);
         return extension != null && imageExtensions.Contains(extension.ToLower());
      }
      /// <summary>
      /// Same pattern as IsVideoFile, using the registry's audio type and its own cache.
      /// </summary>
      public static bool IsAudioFile(string fileName)
      {
         if (audioExtensions == null)
            audioExtensions = GetExtensionList("audio");
         string extension = Path.GetExtension(fileName);
         return extension != null && audioExtensions.Contains(extension.ToLower());
      }

      /// <summary>
      /// Finds a usable path for a stored file name. An existing path is returned unchanged;
      /// otherwise, when a media folder is set, the bare file name is looked up there. For example,
      /// if "D:\Old\bg.jpg" is missing and MediaFolderName is "C:\Media", "C:\Media\bg.jpg" is
      /// returned when it exists. If nothing is found, the original name comes back, so callers
      /// must still handle a missing file.
      /// </summary>
      public string ResolveFileName(string fileName)
      {
         if (File.Exists(fileName))
            return fileName;

         if (string.IsNullOrEmpty(MediaFolderName))
            return fileName;

         // Path.GetFileName drops the stored directory, so only the name is matched inside the
         // media folder.
         string mediaFolderFileName = Path.Combine(MediaFolderName, Path.GetFileName(fileName));
         return File.Exists(mediaFolderFileName) ? mediaFolderFileName : fileName;
      }

      /// <summary>
      /// Offers to copy a chosen file into the media folder and returns the path the caller should
      /// store: the new path after a successful copy, otherwise the original. Nothing is asked when
      /// no media folder is set or the file already lies under it.
      /// </summary>
      public string CheckCopyToMediaFolder(string fileName)
      {
         if (string.IsNullOrEmpty(MediaFolderName))
            return fileName;  // media folder not defined

         string directoryName = Path.GetDirectoryName(fileName);

         // This is a plain prefix test on the directory text, so files in subfolders of the media
         // folder also count as inside. A null directory, for example for a root path, skips the
         // copy.
         if (directoryName == null || directoryName.StartsWith(MediaFolderName))
            return fileName;  // same folder

         if (!CAMessageBox.DisplayConfirm("Would you like to copy this file to your media folder?"))
            return fileName; // ignore

         string newFileName = Path.Combine(MediaFolderName, Path.GetFileName(fileName));
         // The overwrite question is asked only when a file of that name is already there;
         // declining keeps the original path.
         if (File.Exists(newFileName) &&
             !CAMessageBox.DisplayConfirm("A file with the same name already exists in the media folder.\nWould you like to overwrite this file?"))
            return fileName; // ignore

         try
         {
            // Overwrite is passed as true because the user has either confirmed replacing the
            // existing file or no such file exists.
            File.Copy(fileName, newFileName, true);
            return newFileName;
         }
         catch (Exception e)
         {
            // On any copy failure the error is logged and shown, and the method falls through to
            // return the original path.
            LogHelper.LogException("CheckCopyToMediaFolder fileName=" + fileName, e);
            CAMessageBox.DisplayError("The file could not be copied to the media folder.\n" + e.Message);
         }
         return fileName;
      }

      /// <summary>
      /// Forwards to FontSetup so the setup classes read a font by group and key prefix with one
      /// call; PN is that prefix, for example "Title" in the "LeadSheets" group.
      /// </summary>
      public static void ReadFromINI(IniFile ini, string groupName, string PN, FontSetup fontSetup)
      {
         fontSetup.ReadFromINI(ini, groupName, PN);
      }

      /// <summary>
      /// Write counterpart of the wrapper above, taking the same group and prefix.
      /// </summary>
      public static void WriteToINI(IniFile ini, string groupName, string PN, FontSetup fontSetup)
      {
         fontSetup.WriteToINI(ini, groupName, PN);
      }

      /// <summary>
      /// Turns a stored integer into a Color; -1 means no value and returns defColor. A value whose
      /// alpha byte is 0 is treated as holding its bytes in blue, green, red order, so red and blue
      /// are swapped and alpha is set to 255. For example, 0x0000FF reads as A=0, B=255 and comes
      /// back as opaque red (255, 0, 0). A value with a nonzero alpha byte is returned unchanged.
      /// </summary>
      public static Color FixColor(int value, Color defColor)
      {
         if (value == -1)
            return defColor;
         Color color = Color.FromArgb(value);
         if (color.A == 0)   // in case alpha not set by user
            return Color.FromArgb(255, color.B, color.G, color.R);
         return color;
      }

      /// <summary>
      /// Key press handler for editors; AutoCaps is checked on each key, so changing the setting
      /// takes effect at once without reattaching the handler.
      /// </summary>
      public void AutoCapsKeyPress(object sender, KeyPressEventArgs e)
      {
         if (AutoCaps)
            DevExHelper.AutoCapsKeyPress(sender, e);
      }
      #endregion
   }

   /// <summary>
   /// Song data options kept in static fields, read and written by WAGlobal together with the rest
   /// of the INI file.
   /// </summary>
   public static class SongDataSettings
   {
      public static bool AutoMarkNew = true;
      public static bool AutoMarkUsed;
      public static bool AutoNumberSongs;
      public static bool UseLicence = false;
      public static bool UseHChord = false;

      /// <summary>
      /// Each value is read twice: first from the General section with the field's current value as
      /// default, then from SongData with that result as default. A SongData key therefore wins, a
      /// General key is used only when SongData lacks it, and with neither the initializer stays.
      /// For example, General AutoMarkNew=false with no SongData entry gives false.
      /// </summary>
      public static void ReadINI(IniFile ini)
      {
         // These are deprecated.  These values used to be in DefRegistry.ini in the General component.
         AutoMarkNew = ini.GetValue("General", "AutoMarkNew", AutoMarkNew);
         AutoMarkUsed = ini.GetValue("General", "AutoMarkUsed", AutoMarkUsed);
         AutoNumberSongs = ini.GetValue("General", "AutoNumberSongs", AutoNumberSongs);
         UseHChord = ini.GetValue("General", "UseHChord", UseHChord);
         UseLicence = ini.GetValue("General", "UseLicence", UseLicence);

         AutoMarkNew = ini.GetValue("SongData", "AutoMarkNew", AutoMarkNew);
         AutoMarkUsed = ini.GetValue("SongData", "AutoMarkUsed", AutoMarkUsed);
         AutoNumberSongs = ini.GetValue("SongData", "AutoNumberSongs", AutoNumberSongs);
         UseHChord = ini.GetValue("SongData", "UseHChord", UseHChord);
         UseLicence = ini.GetValue("SongData", "UseLicence", UseLicence);
      }

      /// <summary>
      /// Saves to SongData and removes the General copies, so after a save the next ReadINI takes
      /// these values from SongData.
      /// </summary>
      public static void WriteINI(IniFile ini)
      {
         // Always save the new keys
         ini.SetValue("SongData", "UseHChord", UseHChord);
         ini.SetValue("SongData", "UseLicence", UseLicence);
         ini.SetValue("SongData", "AutoMarkNew", AutoMarkNew);
         ini.SetValue("SongData", "AutoMarkUsed", AutoMarkUsed);
         ini.SetValue("SongData", "AutoNumberSongs", AutoNumberSongs);

         // Clean up old keys
         ini.RemoveKey("General", "UseHChord");
         ini.RemoveKey("General", "UseLicense");
         ini.RemoveKey("General", "AutoMarkNew");
         ini.RemoveKey("General", "AutoMarkUsed");
         ini.RemoveKey("General", "AutoNumberSongs");
      }
   }

   /// <summary>
   /// Set manager options. ReadINI passes each field's current value as the default, so a missing
   /// key keeps the initializer; for example, SplitterHeight stays 150.
   /// </summary>
   public static class SetManagerSettings
   {
      public static int SplitterHeight = 150;
      public static bool AllSongsGridShowAll = true;
      public static bool DefaultDateToNextSunday = true;
      public static bool AllowIncrementalSearchInAllColumns = false;

      public static void ReadINI(IniFile ini)
      {
         SplitterHeight = ini.GetValue("SetManager", "SplitterHeight", SplitterHeight);
         AllSongsGridShowAll = ini.GetValue("SetManager", "AllSongsGridShowAll", AllSongsGridShowAll);
         DefaultDateToNextSunday = ini.GetValue("SetManager", "DefaultDateToNextSunday", DefaultDateToNextSunday);
         AllowIncrementalSearchInAllColumns = ini.GetValue("SetManager", "AllowIncrementalSearchInAllColumns", AllowIncrementalSearchInAllColumns);
      }

      public static void WriteINI(IniFile ini)
      {
         ini.SetValue("SetManager", "SplitterHeight", SplitterHeight);
         ini.SetValue("SetManager", "AllSongsGridShowAll", AllSongsGridShowAll);
         ini.SetValue("SetManager", "DefaultDateToNextSunday", DefaultDateToNextSunday);
         ini.SetValue("SetManager", "AllowIncrementalSearchInAllColumns", AllowIncrementalSearchInAllColumns);
      }
   }

   /// <summary>
   /// Settings for the CCLI report, stored in the "CCLIReport" section.
   /// </summary>
   public class CCLIReportSetup
   {
      public readonly MarginSetup Margins = new MarginSetup();
      public FontSetup Items = new FontSetup("Arial", 10, FontStyle.Regular);

      /// <summary>
      /// Defaults are computed when the object is built: BeginDate is 365 days before today and
      /// EndDate is today, until ReadFromINI replaces them with stored dates.
      /// </summary>
      public DateTime BeginDate = DateTime.Today.AddDays(-365);
      public DateTime EndDate = DateTime.Today;

      /// <summary>
      /// Passes the current dates as defaults to Global.ReadDate, so a missing key keeps the
      /// computed range.
      /// </summary>
      public void ReadFromINI(IniFile ini)
      {
         string groupName = "CCLIReport";
         Margins.ReadFromINI(ini, groupName);
         WAGlobal.ReadFromINI(ini, groupName, "Items", Items);
         BeginDate = Global.ReadDate(ini, groupName, "BeginDate", BeginDate);
         EndDate = Global.ReadDate(ini, groupName, "EndDate", EndDate);
      }

      public void WriteToINI(IniFile ini)
      {
         string groupName = "CCLIReport";
         Margins.WriteToINI(ini, groupName);
         WAGlobal.WriteToINI(ini, groupName, "Items", Items);
         Global.WriteDate(ini, groupName, "BeginDate", BeginDate);
         Global.WriteDate(ini, groupName, "EndDate", EndDate);
      }
   }

   /// <summary>
   /// Lead sheet settings in the "LeadSheets" section. Fields without initializers are zero or
   /// false until ReadFromINI applies its defaults, such as NrColumns 1 and DividerLines true.
   /// </summary>
   public class LeadSheetSetup
   {
      public readonly MarginSetup Margins = new MarginSetup();

      public FontSetup Title = new FontSetup("Arial", 13, FontStyle.Bold);
      public FontSetup Lyric = new FontSetup("Arial", 12, FontStyle.Regular);
      public FontSetup Chord = new FontSetup("Arial", 11, FontStyle.Bold);
      public FontSetup Copy = new FontSetup("Arial", 9, FontStyle.Regular);

      public int NrColumns;
      public float Gutter;
      public bool TitleInCaps;
      public bool LeftJustifyTitle;
      public bool AuthorOnTop;
      public bool DividerLines;
      public bool IncludeNumbers;
      public bool IncludeNotes;
      public bool IncludeCharts;
      public bool IncludeRoadmap;
      public bool IncludeComments;

      public void ReadFromINI(IniFile ini)
      {
         string groupName = "LeadSheets";

         Margins.ReadFromINI(ini, groupName);
         WAGlobal.ReadFromINI(ini, groupName, "Title", Title);
         WAGlobal.ReadFromINI(ini, groupName, "Lyric", Lyric);
         WAGlobal.ReadFromINI(ini, groupName, "Chord", Chord);
         WAGlobal.ReadFromINI(ini, groupName, "Copy", Copy);
         NrColumns = ini.GetValue(groupName, "NrColumns", 1);
         // The value is read as a double and narrowed to float; WriteToINI stores it through
         // Global.WriteFloat.
         Gutter = (float)ini.GetValue(groupName, "Gutter", 0.25);
         TitleInCaps = ini.GetValue(groupName, "TitleInCaps", false);
         LeftJustifyTitle = ini.GetValue(groupName, "LeftJustifyTitle", true);
         AuthorOnTop = ini.GetValue(groupName, "AuthorOnTop", true);
         DividerLines = ini.GetValue(groupName, "DividerLines", true);
         IncludeNumbers = ini.GetValue(groupName, "IncludeNumbers", false);
         IncludeNotes = ini.GetValue(groupName, "IncludeNotes", false);
         IncludeCharts = ini.GetValue(groupName, "IncludeCharts", true);
         IncludeComments = ini.GetValue(groupName, "IncludeComments", false);
         IncludeRoadmap = ini.GetValue(groupName, "IncludeRoadmap", false);
      }

      public void WriteToINI(IniFile ini)
      {
         string groupName = "LeadSheets";

         Margins.WriteToINI(ini, groupName);
         WAGlobal.WriteToINI(ini, groupName, "Title", Title);
         WAGlobal.WriteToINI(ini, groupName, "Lyric", Lyric);
         WAGlobal.WriteToINI(ini, groupName, "Chord", Chord);
         WAGlobal.WriteToINI(ini, groupName, "Copy", Copy);
         ini.SetValue(groupName, "NrColumns", NrColumns);
         Global.WriteFloat(ini, groupName, "Gutter", Gutter);
         ini.SetValue(groupName, "TitleInCaps", TitleInCaps);
         ini.SetValue(groupName, "LeftJustifyTitle", LeftJustifyTitle);
         ini.SetValue(groupName, "AuthorOnTop", AuthorOnTop);
         ini.SetValue(groupName, "DividerLines", DividerLines);
         ini.SetValue(groupName, "IncludeNumbers", IncludeNumbers);
         ini.SetValue(groupName, "IncludeNotes", IncludeNotes);
         ini.SetValue(groupName, "IncludeCharts", IncludeCharts);
         ini.SetValue(groupName, "IncludeComments", IncludeComments);
         ini.SetValue(groupName, "IncludeRoadmap", IncludeRoadmap);
      }
   }

   /// <summary>
   /// Overhead settings in the "Overheads" section; unlike the other setups, its margins are built
   /// with 0.75f.
   /// </summary>
   public class OverheadSetup
   {
      public readonly MarginSetup Margins = new MarginSetup(0.75f);

      public FontSetup Title = new FontSetup("Arial", 24, FontStyle.Bold);
      public FontSetup Lyric = new FontSetup("Arial", 20, FontStyle.Bold);
      public FontSetup Copy = new FontSetup("Arial", 18, FontStyle.Italic);

      public bool TitleInCaps;
      public bool LeftJustifyTitle;
      public bool AuthorOnTop;
      public bool DividerLines;
      public bool CenterLyrics;
      public bool IncludeNumbers;

      public void ReadFromINI(IniFile ini)
      {
         string groupName = "Overheads";

         Margins.ReadFromINI(ini, groupName);
         WAGlobal.ReadFromINI(ini, groupName, "Title", Title);
         WAGlobal.ReadFromINI(ini, groupName, "Lyric", Lyric);
         WAGlobal.ReadFromINI(ini, groupName, "Copy", Copy);
         CenterLyrics = ini.GetValue(groupName, "CenterLyrics", false);
         AuthorOnTop = ini.GetValue(groupName, "AuthorOnTop", true);
         TitleInCaps = ini.GetValue(groupName, "TitleInCaps", false);
         DividerLines = ini.GetValue(groupName, "DividerLines", true);
         LeftJustifyTitle = ini.GetValue(groupName, "LeftJustifyTitle", true);
         IncludeNumbers = ini.GetValue(groupName, "IncludeNumbers", false);
      }

      public void WriteToINI(IniFile ini)
      {
         string groupName = "Overheads";

         Margins.WriteToINI(ini, groupName);
         WAGlobal.WriteToINI(ini, groupName, "Title", Title);
         WAGlobal.WriteToINI(ini, groupName, "Lyric", Lyric);
         WAGlobal.WriteToINI(ini, groupName, "Copy", Copy);
         ini.SetValue(groupName, "CenterLyrics", CenterLyrics);
         ini.SetValue(groupName, "AuthorOnTop", AuthorOnTop);
         ini.SetValue(groupName, "TitleInCaps", TitleInCaps);
         ini.SetValue(groupName, "DividerLines", DividerLines);
         ini.SetValue(groupName, "LeftJustifyTitle", LeftJustifyTitle);
         ini.SetValue(groupName, "IncludeNumbers", IncludeNumbers);
      }
   }

   /// <summary>
   /// Set list print settings in the "SetList" section, with four fonts and the options for each
   /// column and section.
   /// </summary>
   public class SetListSetup
   {
      public readonly MarginSetup Margins = new MarginSetup();
      public FontSetup Header = new FontSetup("Arial", 14, FontStyle.Bold);
      public FontSetup Song = new FontSetup("Arial", 12, FontStyle.Regular);
      public FontSetup FreeText = new FontSetup("Arial", 12, FontStyle.Regular);
      public FontSetup Comments = new FontSetup("Arial", 12, FontStyle.Bold | FontStyle.Italic);

      public byte CopiesPerPage;
      public bool IncludeKey;
      public bool IncludeTime;
      public bool IncludeMembers;
      public bool IncludeNotes;
      public bool IncludeNumbers;
      public bool IncludeLeader;
      public bool IncludeRoadmap;
      public bool PrintColumnHeaders;
      public bool IncludeComments;

      public void ReadFromINI(IniFile ini)
      {
         string groupName = "SetList";

         Margins.ReadFromINI(ini, groupName);
         WAGlobal.ReadFromINI(ini, groupName, "Header", Header);
         WAGlobal.ReadFromINI(ini, groupName, "Song", Song);
         WAGlobal.ReadFromINI(ini, groupName, "FreeText", FreeText);
         WAGlobal.ReadFromINI(ini, groupName, "Comments", Comments);
         // The int read is cast to byte without a range check, so out-of-range values wrap: 257
         // becomes 1 and -1 becomes 255.
         CopiesPerPage = (byte)ini.GetValue(groupName, "CopiesPerPage", 1);
         IncludeKey = ini.GetValue(groupName, "IncludeKey", true);
         IncludeTime = ini.GetValue(groupName, "IncludeTime", false);
         IncludeMembers = ini.GetValue(groupName, "IncludeMembers", false);
         IncludeNotes = ini.GetValue(groupName, "IncludeNotes", false);
         IncludeNumbers = ini.GetValue(groupName, "IncludeNumbers", false);
         IncludeRoadmap = ini.GetValue(groupName, "IncludeRoadmap", false);
         IncludeLeader = ini.GetValue(groupName, "IncludeLeader", true);
         PrintColumnHeaders = ini.GetValue(groupName, "PrintColumnHeaders", true);
         IncludeComments = ini.GetValue(groupName, "IncludeComments", true);
      }

      public void WriteToINI(IniFile ini)
      {
         string groupName = "SetList";

         Margins.WriteToINI(ini, groupName);
         WAGlobal.WriteToINI(ini, groupName, "Header", Header);
         WAGlobal.WriteToINI(ini, groupName, "Song", Song);
         WAGlobal.WriteToINI(ini, groupName, "FreeText", FreeText);
         WAGlobal.WriteToINI(ini, groupName, "Comments", Comments);
         ini.SetValue(groupName, "CopiesPerPage", CopiesPerPage);
         ini.SetValue(groupName, "IncludeKey", IncludeKey);
         ini.SetValue(groupName, "IncludeTime", IncludeTime);
         ini.SetValue(groupName, "IncludeMembers", IncludeMembers);
         ini.SetValue(groupName, "IncludeNotes", IncludeNotes);
         ini.SetValue(groupName, "IncludeNumbers", IncludeNumbers);
         ini.SetValue(groupName, "IncludeRoadmap", IncludeRoadmap);
         ini.SetValue(groupName, "IncludeLeader", IncludeLeader);
         ini.SetValue(groupName, "PrintColumnHeaders", PrintColumnHeaders);
         ini.SetValue(groupName, "IncludeComments", IncludeComments);
      }
   }

   /// <summary>
   /// Song report settings in the "SongReports" section: margins plus a caption font and an items
   /// font.
   /// </summary>
   public class SongReportSetup
   {
      public readonly MarginSetup Margins = new MarginSetup();
      public FontSetup Caption = new FontSetup("Arial", 12, FontStyle.Bold);
      public FontSetup Items = new FontSetup("Arial", 10, FontStyle.Regular);

      public void ReadFromINI(IniFile ini)
      {
         string groupName = "SongReports";

         Margins.ReadFromINI(ini, groupName);
         WAGlobal.ReadFromINI(ini, groupName, "Caption", Caption);
         WAGlobal.ReadFromINI(ini, groupName, "Items", Items);
      }

      public void WriteToINI(IniFile ini)
      {
         string groupName = "SongReports";

         Margins.WriteToINI(ini, groupName);
         WAGlobal.WriteToINI(ini, groupName, "Caption", Caption);
         WAGlobal.WriteToINI(ini, groupName, "Items", Items);
      }
   }
}
