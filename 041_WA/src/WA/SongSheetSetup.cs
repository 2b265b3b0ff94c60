/*
 * Holds the print settings for song sheets (margins, five fonts, and layout and content options)
 * and loads or saves them in the "SongSheets" INI section. ReadFromINI and WriteToINI both pass
 * margins to MarginSetup and each font to the WAGlobal helpers under the same section name. They
 * then handle the scalar options key by key. Field initializers supply values before any read.
 */
using System.Drawing;
using ALROREN.Shared;

namespace WA {
	public class SongSheetSetup {
		/// <summary>
		/// Readonly, so the instance is never replaced; ReadFromINI and WriteToINI work on this
		/// same MarginSetup in place.
		/// </summary>
		public readonly MarginSetup Margins = new MarginSetup();
		/// <summary>
		/// Each FontSetup is read and written through WAGlobal under its own key name, for example
		/// "Title" for the title font.
		/// </summary>
		public FontSetup
			Title = new FontSetup("Arial", 13, FontStyle.Bold),
			Lyric = new FontSetup("Arial", 12, FontStyle.Regular),
			Chord = new FontSetup("Arial", 11, FontStyle.Bold),
			Copy = new FontSetup("Arial", 9, FontStyle.Regular),
			Foot = new FontSetup("Arial", 9, FontStyle.Bold);
		public bool TitleInCaps;
		public bool IncludeChords;
		public bool KeepSongsTogether;
		public bool StaggerMargins;
		public int NrColumns;
		public float Gutter;
		public bool PrintCopyright;
		public bool LineAfterTitle;
		public bool KeepTogetherPage;
		public bool IncludeNumbers;
		public bool ExcludeTitles;
		public bool IncludePresent;
		public bool OneSongPerCol;
		public bool IncludeRoadmap;
		public bool IncludeComments;
		/// <summary>
		/// SortOrder and LyricsFrom are kept as raw integers here and are read with a fallback of
		/// 0.
		/// </summary>
		public int SortOrder;
		public int LyricsFrom;

		public void ReadFromINI(IniFile ini) {
			// The section name must match the one in WriteToINI, or saved settings will not be
			// found when read back.
			const string caption = "SongSheets";
			Margins.ReadFromINI(ini, caption);
			WAGlobal.ReadFromINI(ini, caption, "Title", Title);
			WAGlobal.ReadFromINI(ini, caption, "Lyric", Lyric);
			WAGlobal.ReadFromINI(ini, caption, "Chord", Chord);
			WAGlobal.ReadFromINI(ini, caption, "Copy", Copy);
			WAGlobal.ReadFromINI(ini, caption, "Foot", Foot);

			TitleInCaps = ini.GetValue(caption, "TitleInCaps", false);
			KeepSongsTogether = ini.GetValue(caption, "KeepSongsTogether", true);
			KeepTogetherPage = ini.GetValue(caption, "KeepTogetherPage", true);
			// The last argument of GetValue is the fallback used here, for example two columns
			// when NrColumns is absent.
			NrColumns = ini.GetValue(caption, "NrColumns", 2);
			// Gutter is read as a double with a fallback of 0.25, then narrowed to float; it is
			// written back through Global.WriteFloat rather than SetValue.
			Gutter = (float)ini.GetValue(caption, "Gutter", 0.25);
			StaggerMargins = ini.GetValue(caption, "StaggerMargins", false);
			IncludeChords = ini.GetValue(caption, "IncludeChords", false);
			IncludeComments = ini.GetValue(caption, "IncludeComments", false);
			IncludeRoadmap = ini.GetValue(caption, "IncludeRoadmap", false);
			SortOrder = ini.GetValue(caption, "SortOrder", 0);
			LyricsFrom = ini.GetValue(caption, "LyricsFrom", 0);
			LineAfterTitle = ini.GetValue(caption, "LineAfterTitle", true);
			PrintCopyright = ini.GetValue(caption, "PrintCopyright", true);
			IncludeNumbers = ini.GetValue(caption, "IncludeNumbers", false);
			ExcludeTitles = ini.GetValue(caption, "ExcludeTitles", false);
			IncludePresent = ini.GetValue(caption, "IncludePresent", false);
			OneSongPerCol = ini.GetValue(caption, "OneSongPerCol", false);
		}

		/// <summary>
		/// Key names must match those used in ReadFromINI, since reading looks each value up by
		/// name within the section.
		/// </summary>
		public void WriteToINI(IniFile ini) {
			const string caption = "SongSheets";
			Margins.WriteToINI(ini, caption);
			WAGlobal.WriteToINI(ini, caption, "Title", Title);
			WAGlobal.WriteToINI(ini, caption, "Lyric", Lyric);
			WAGlobal.WriteToINI(ini, caption, "Chord", Chord);
			WAGlobal.WriteToINI(ini, caption, "Copy", Copy);
			WAGlobal.WriteToINI(ini, caption, "Foot", Foot);

			ini.SetValue(caption, "TitleInCaps", TitleInCaps);
			ini.SetValue(caption, "KeepSongsTogether", KeepSongsTogether);
			ini.SetValue(caption, "KeepTogetherPage", KeepTogetherPage);
			ini.SetValue(caption, "NrColumns", NrColumns);
			Global.WriteFloat(ini, caption, "Gutter", Gutter);
			ini.SetValue(caption, "StaggerMargins", StaggerMargins);
			ini.SetValue(caption, "IncludeChords", IncludeChords);
			ini.SetValue(caption, "IncludeNumbers", IncludeNumbers);
			ini.SetValue(caption, "ExcludeTitles", ExcludeTitles);
			ini.SetValue(caption, "IncludePresent", IncludePresent);
			ini.SetValue(caption, "OneSongPerCol", OneSongPerCol);
			ini.SetValue(caption, "IncludeComments", IncludeComments);
			ini.SetValue(caption, "IncludeRoadmap", IncludeRoadmap);
			ini.SetValue(caption, "SortOrder", SortOrder);
			ini.SetValue(caption, "LyricsFrom", LyricsFrom);
		}
	}
}
