using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using ALROREN.Shared;

namespace WA
{
    public class SetItem
    {
        #region Fields

        private readonly string Author = "";
        private readonly string Copyright = "";
        public readonly List<string> Lyrics = new List<string>();
        /// <summary>
        /// Keeps the lines exactly as split from the row. Lyrics, by contrast, loses trailing
        /// blanks, directive lines and segment headers. ResolveMediaFile tests this list's count.
        /// </summary>
        public readonly List<string> AllLyrics = new List<string>();
        public readonly List<string> Roadmap = new List<string>();
        /// <summary>
        /// A comma-separated list of segment keys taken from the Roadmap column; only songs set it.
        /// </summary>
        private readonly string RoadmapSt = "";
        public readonly List<Segment> Segments = new List<Segment>();
        public readonly string SongID = "";
        public readonly string Title = "";
        public string AuthCopy = "";
        public string BackgroundFile = "";

        #endregion Fields

        #region Public Constructors

        public SetItem(DataRow row)
        {
            if (row["SongID"] != DBNull.Value) SongID = Convert.ToString(row["SongID"]);
            // An empty GUID counts as no song, so the row is read as a text item.
            if (DatabaseUtils.IsEmptyGuid(SongID)) SongID = "";
            if (string.IsNullOrEmpty(SongID))
            {
                if (row["TheText"] != DBNull.Value) Title = (string)row["TheText"];
                if (row["TxtDisplay"] != DBNull.Value)
                {
                    // Splitting on CRLF with StringSplitOptions.None keeps empty lines:
                    // "A\r\n\r\nB" gives ["A", "", "B"]. Trailing blanks are removed later by
                    // RemoveBlankLinesAndAsterisks.
                    var sa = ((string)row["TxtDisplay"]).Split(new[] { "\r\n" }, StringSplitOptions.None);
                    Lyrics.AddRange(sa);
                    AllLyrics.AddRange(sa);
                }
            }
            else
            {
                if (row["Title"] != DBNull.Value) Title = (string)row["Title"];
                if (row["Author"] != DBNull.Value) Author = (string)row["Author"];
                if (row["Copyright"] != DBNull.Value) Copyright = (string)row["Copyright"];
                if (row["Roadmap"] != DBNull.Value) RoadmapSt = (string)row["Roadmap"];
                if (row["Lyrics2"] != DBNull.Value)
                {
                    var sa = ((string)row["Lyrics2"]).Split(new[] { "\r\n" }, StringSplitOptions.None);
                    Lyrics.AddRange(sa);
                    AllLyrics.AddRange(sa);
                }
            }
            // The Bitmap column wins whenever it exists, even if its value is null. Background is
            // consulted only when the table has no Bitmap column.
            if (row.Table.Columns.IndexOf("Bitmap") >= 0)
            {
                if (row["Bitmap"] != DBNull.Value) BackgroundFile = (string) row["Bitmap"];
            }
            else if (row.Table.Columns.IndexOf("Background") >= 0)
            {
                if (row["Background"] != DBNull.Value) BackgroundFile = (string) row["Background"];
            }

            // Must come before the IsPowerPoint test below, because ItemType reads BackgroundFile.
            ResolveMediaFile();

            if (IsPowerPoint)
            {
                // In single-monitor mode a PowerPoint item gets no Presentation, segments or
                // roadmap, and GotoPowerPointSlide then returns without doing anything.
                if (!SetItems.SingleMonitorMode) PreparePowerPoint();
            }
            else
            {
                // The per-item font starts from the global lyric font; row columns may replace its
                // font and colour below.
                ItemFont = PresentSettings.LyricFont.Clone();
                if (row.Table.Columns.IndexOf("FontName") >= 0)
                {
                    if (row["FontName"] != DBNull.Value && !string.IsNullOrEmpty((string) row["FontName"]))
                    {
                        // Only FontName is null-checked. When it is set, FontSize, FontStyle and
                        // FontColor must also be non-null, because Convert.ToInt32 throws on
                        // DBNull.
                        ItemFont.Font = new Font((string) row["FontName"], Convert.ToInt32(row["FontSize"]),
                            (FontStyle) Convert.ToInt32(row["FontStyle"]));
                        ItemFont.Color = WAGlobal.FixColor(Convert.ToInt32(row["FontColor"]), ItemFont.Color);
                    }
                }
                PrepareLyrics();
            }
        }

        #endregion Public Constructors

        #region Public Properties

        public Presentation Presentation { get; private set; }
        public FontSetup ItemFont { get; }

        #endregion Public Properties

        #region Public Methods

        /// <summary>
        /// The first segment whose key matches case-insensitively decides the result. Its exact key
        /// is then looked up in Roadmap. If that key is not in the roadmap, RoadmapIndex becomes -1
        /// and the method returns false. With no matching segment at all, RoadmapIndex is left
        /// unchanged.
        /// </summary>
        public bool SetRoadmapKey(string key)
        {
            foreach (var s in Segments)
            {
                if (s.Key.Equals(key, StringComparison.CurrentCultureIgnoreCase))
                {
                    RoadmapIndex = Roadmap.IndexOf(s.Key);
                    return (RoadmapIndex != -1);
                }
            }
            return false;
        }

        public void GotoPowerPointSlide(int index)
        {
            LogHelper.LogVerbose($@"GotoPowerPointSlide {index}");
            if (Presentation == null) return;
            // The show is run before the slide is chosen, so the slide index is applied to a
            // running presentation.
            Presentation.Run();
            Presentation.SlideIndex = index;
        }

        #endregion Public Methods

        #region Private Methods

        private void BuildAuthorCopyrightLines()
        {
            if (SongID != "")
            {
                AuthCopy = Title;
                if (!string.IsNullOrEmpty(Author))
                {
                    AuthCopy += " * " + WAGlobal.FlipName(Author);
                }

                if (!string.IsNullOrEmpty(Copyright) && !Copyright.ToUpper().StartsWith("PUBLIC DOMAIN") &&
                    !Copyright.ToUpper().StartsWith("UNKNOWN"))
                {
                    AuthCopy += " * Copyright © " + Copyright;
                    if (!string.IsNullOrEmpty(WAGlobal.Instance.CCLINumber))
                    {
                        AuthCopy += " * CCLI #" + WAGlobal.Instance.CCLINumber;
                    }
                }
            }
        }

        /// <summary>
        /// Keeps roadmap entries, trimmed, that match a segment key; unknown entries are dropped
        /// and repeats are kept. For example, "V1, C, V1, X" with segments V1 and C gives [V1, C,
        /// V1]. With no match it falls back to all segment keys, and with no segments to a single "
        /// ", so Roadmap is never left empty.
        /// </summary>
        private void CreateRoadmap()
        {
            Roadmap.Clear();
            foreach (var s in RoadmapSt.Split(','))
            {
                foreach (var seg in Segments)
                {
                    if (s.Trim() == seg.Key.Trim())
                    {
                        Roadmap.Add(s.Trim());
                        break;
                    }
                }
            }
            if (Roadmap.Count == 0)
            {
                foreach (var s in Segments)
                {
                    Roadmap.Add(s.Key);
                }
            }
            if (Roadmap.Count == 0) Roadmap.Add(" ");
        }

        /// <summary>
        /// Strips directive lines (those starting with ".", ";" or "PAGE") and turns "[Key]" lines
        /// into segments, removing the header so BeginLine points at the following line. For
        /// example, [[V1], a, b, [C], c] becomes Lyrics [a, b, c] with V1 = 0..1 and C = 2..2.
        /// Lines before the first header belong to the unnamed starting segment, which is discarded
        /// once a header appears. If no header appears, that segment covers every line.
        /// </summary>
        private void CreateSegments()
        {
            var ln = 0;
            var seg = new Segment
                      {
                          Key = "",
                          BeginLine = 0
                      };
            while (ln < Lyrics.Count)
            {
                if (Lyrics[ln].StartsWith(".") || Lyrics[ln].StartsWith(";")
                                               || Lyrics[ln].StartsWith("PAGE", StringComparison.OrdinalIgnoreCase))
                {
                    // Removing instead of advancing means the same ln is tested again against the
                    // next line.
                    Lyrics.RemoveAt(ln);
                }
                else if (Lyrics[ln].StartsWith("["))
                {
                    // A "[" line with no "]" is kept and treated as ordinary text.
                    var pos = Lyrics[ln].IndexOf("]", StringComparison.Ordinal);
                    if (pos != -1)
                    {
                        if (seg.Key != "")
                        {
                            // Two headers in a row give EndLine = BeginLine - 1, an empty segment
                            // that ScreenLines skips.
                            seg.EndLine = ln - 1;
                            Segments.Add(seg);
                        }
                        seg = new Segment
                              {
                                  Key = Lyrics[ln].Substring(1, pos - 1),
                                  BeginLine = ln
                              };
                        Lyrics.RemoveAt(ln);
                    }
                    else
                    {
                        ln += 1;
                    }
                }
                else
                {
                    ln += 1;
                }
            }
            // The last open segment always runs to the final line, even when it has no header.
            seg.EndLine = Lyrics.Count - 1;
            Segments.Add(seg);
        }

        private void PrepareLyrics()
        {
            RemoveBlankLinesAndAsterisks();
            BuildAuthorCopyrightLines();

            if (IsPowerPoint) return;

            CreateSegments();
            CreateRoadmap();
        }

        /// <summary>
        /// Each slide becomes a segment keyed "1" to "SlideCount". Non-song items have an empty
        /// RoadmapSt, so CreateRoadmap falls back to those keys in order; three slides give [1, 2,
        /// 3]. The message stays up while the file opens.
        /// </summary>
        private void PreparePowerPoint()
        {
            if (SetItems.SingleMonitorMode) return;

            MessageForm.ShowMessage("Preparing " + Path.GetFileName(BackgroundFile) + "...");
            Presentation = new Presentation
                           {
                               MonitorNr = PresentSettings.MonitorNr
                           };
            Presentation.OpenPresentation(WAGlobal.Instance.ResolveFileName(BackgroundFile));
            for (var i = 0; i < Presentation.SlideCount; i++)
            {
                var seg = new Segment
                          {
                              Key = (i + 1).ToString()
                          };
                Segments.Add(seg);
            }
            CreateRoadmap();
            MessageForm.CloseMessage();

            if (!KeyboardHook.Installed)
            {
                // The keyboard hook is installed at most once, however many PowerPoint items are
                // built.
                KeyboardHook.HookKeyboard();
            }
        }

        private void RemoveBlankLinesAndAsterisks()
        {
            // Count is re-read on each pass, and only trailing empty lines are removed. For
            // example, [a, "", b, "", ""] becomes [a, "", b]; blank lines before and between text
            // stay.
            for (var i = Lyrics.Count; i > 0; i = Lyrics.Count)
            {
                if (!string.IsNullOrEmpty(Lyrics[i - 1])) break;
                Lyrics.RemoveAt(i - 1);
            }
            // Asterisk replacement applies to songs only; text items keep their lines as written.
            if (SongID != "")
            {
                for (var i = 0; i < Lyrics.Count; i++)
                {
                    Lyrics[i] = WAGlobal.ReplaceAsterisks(Lyrics[i]);
                }
            }
        }

        /// <summary>
        /// Resolves the row's file name first; PowerPoint items stop there. For other items, a
        /// missing file is replaced by the global background when that is enabled and the row has
        /// any text. For example, a text item with no file gets PresentSettings.Bitmap. A Bitmap is
        /// loaded only for an existing picture file.
        /// </summary>
        private void ResolveMediaFile()
        {
            BackgroundFile = WAGlobal.Instance.ResolveFileName(BackgroundFile);
            if (IsPowerPoint)
                return;
            if (!File.Exists(BackgroundFile) && PresentSettings.UseBitmap && AllLyrics.Count > 0)
            {
                BackgroundFile = WAGlobal.Instance.ResolveFileName(PresentSettings.Bitmap);
            }
            if (WAGlobal.IsPictureFile(BackgroundFile) && File.Exists(BackgroundFile))
            {
                Bitmap = new Bitmap(BackgroundFile);
            }
        }

        #endregion Private Methods
        public Bitmap Bitmap { get; private set; }
        /// <summary>
        /// -1 means no segment is selected. The value is not range-checked: ScreenLines indexes
        /// Roadmap directly, so an index of Roadmap.Count or higher throws.
        /// </summary>
        public int RoadmapIndex { get; set; } = -1;
        /// <summary>
        /// Builds a new list on every read. It copies the lines of the first segment whose key
        /// equals Roadmap[RoadmapIndex] (ordinal comparison) and trims trailing blank lines. For
        /// example, Roadmap [V1, C] with index 1 and C = 2..2 gives [c]. The list is empty when
        /// nothing is selected or no key matches.
        /// </summary>
        public List<string> ScreenLines
        {
            get
            {
                List<string> lst = new List<string>();
                if (RoadmapIndex != -1)
                {
                    foreach (var seg in Segments)
                    {
                        if (String.Compare(seg.Key, Roadmap[RoadmapIndex], StringComparison.Ordinal) == 0)
                        {
                            if (seg.EndLine >= seg.BeginLine)
                            {
                                for (int i = seg.BeginLine; i <= seg.EndLine; i++)
                                {
                                    lst.Add(Lyrics[i]);
                                }
                                while (lst.Count > 0)
                                {
                                    if (!String.IsNullOrEmpty(lst[lst.Count - 1])) break;
                                    lst.RemoveAt(lst.Count - 1);
                                }
                            }

                            break;
                        }
                    }
                }

                return lst;
            }
        }

        public bool VideoBackground => WAGlobal.IsVideoFile(BackgroundFile);

        public bool IsPowerPoint => ItemType == SetItemType.PowerPoint;

        public bool IsVideo => ItemType == SetItemType.Video;

        public bool IsPhoto => ItemType == SetItemType.Photo;

        /// <summary>
        /// The order of the tests decides the type. A song always wins, and PowerPoint is decided
        /// by the file type alone. Video and photo require no lyric lines, otherwise the item falls
        /// through to Text. Audio is chosen even when there are lyrics.
        /// </summary>
        public SetItemType ItemType
        {
            get
            {
                if (SongID != "")
                    return SetItemType.Song;
                if (WAGlobal.IsPowerPointFile(BackgroundFile))
                    return SetItemType.PowerPoint;
                if (WAGlobal.IsVideoFile(BackgroundFile) && Lyrics.Count == 0)
                    return SetItemType.Video;
                if (WAGlobal.IsPictureFile(BackgroundFile) && Lyrics.Count == 0)
                    return SetItemType.Photo;
                if (WAGlobal.IsAudioFile(BackgroundFile))
                    return SetItemType.Audio;
                return SetItemType.Text;
            }
        }

    }
}
