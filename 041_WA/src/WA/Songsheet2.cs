using System;
using System.Data;
using System.Data.Common;
using System.Drawing;
using System.Collections.Generic;
using GrapeCity.ActiveReports;
using GrapeCity.ActiveReports.Document;
using GrapeCity.ActiveReports.Document.Section;
using GrapeCity.ActiveReports.SectionReportModel;
using WA.Properties;

namespace WA
{
	/// <summary>
	/// Song sheet report that draws titles, chords, lyrics and credits directly onto the report pages.
	/// </summary>
	public class Songsheet2 : SectionReport
    {
        /// <summary>
        /// Single source of every layout option read below, through its SongSheetSetup settings.
        /// </summary>
        private readonly WAGlobal WAGlobal = WAGlobal.Instance;
        private readonly DbDataAdapter dataAdapter;
        /// <summary>
        /// SQL text supplied by the caller; in songbook mode RetrieveData replaces its "order by"
        /// tail before running it.
        /// </summary>
        private string query;
        private readonly bool songbook;
        private readonly DataSet dataSet;
        private DataTable dataTable;
        /// <summary>
        /// Set when titles are excluded, so that the first real lyric line of the song is tagged
        /// "&lt;b&gt;" and stands in for the title; it stays set until a qualifying line consumes
        /// it, even across songs.
        /// </summary>
        private bool needBoldFirstLine;

        /// <summary>
        /// Whole document as tagged lines, in drawing order; the prefix of each entry decides its
        /// font, colour and handling at draw time.
        /// </summary>
        private readonly List<string> Lines = new List<string>();
        /// <summary>
        /// Scratch buffer reused for one song's lyric lines while they are filtered.
        /// </summary>
        private readonly List<string> Lyrics = new List<string>();
        /// <summary>
        /// Chord texts and horizontal offsets for the current chord line, refilled by ExtractChords
        /// and read right after by PrintChordLine.
        /// </summary>
        private readonly List<Chord> chords = new List<Chord>();
        /// <summary>
        /// Only given a font in ExtractChords; released in Dispose.
        /// </summary>
        private readonly Page tempPage = new Page();
        private Font lyricFont;
        private Font boldLyricFont;
        private Font italicLyricFont;
        private Font chordFont;
        private Font titleFont;
        private Font copyFont;
        private Font footerFont;
        private Color lyricColor;
        private Color chordColor;
        private Color titleColor;
        private Color copyColor;
        /// <summary>
        /// Usable column height, 0.25 below the helper's page height; a whole song taller than this
        /// skips straight to a new page rather than a new column.
        /// </summary>
        private float pageHeight;
        /// <summary>
        /// Absolute bottom limit for ypos, e.g. 11 paper - 0.5 margin - 0.25 = 10.25.
        /// </summary>
        private float pageEnd;
        private float pageWidth;
        private float colWidth;
        private int nrCols;
        /// <summary>
        /// Cursor into Lines shared by the ReportStart loop, GetCurrentSongHeight (which scans
        /// forward from it) and PrintChordLine (which reads the line after it).
        /// </summary>
        private int lineIndex;

        // ReSharper disable InconsistentNaming
        private PageHeader pageHeader;
        private Detail detail;
        private PageFooter pageFooter;
        // ReSharper restore InconsistentNaming

        public Songsheet2()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

        /// <summary>
        /// Stores the query and mode and prepares an empty adapter and data set; nothing is fetched
        /// until the report starts and InitializeReport runs.
        /// </summary>
        public Songsheet2(string query, bool songbook)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            // ReSharper disable once DoNotCallOverridableMethodsInConstructor
            Name = "Song Sheet";
            this.query = query;
            this.songbook = songbook;
            //
            // Create data adapter
            //
            dataAdapter = ALROREN.Shared.DatabaseUtils.Provider.CreateDataAdapter();

            // The command is attached only when the provider returned an adapter; RetrieveData
            // later sets its connection and text.
            if (dataAdapter != null)
            {
                dataAdapter.SelectCommand = ALROREN.Shared.DatabaseUtils.Provider.CreateCommand();
            }

            //
            // Create a new DataSet to hold the query results.
            //
            dataSet = new DataSet();
        }

        private void RetrieveData()
        {
            if (songbook)
            {
                // In songbook mode the query must contain lower-case "order by": IndexOf otherwise
                // returns -1 and Remove throws ArgumentOutOfRangeException.
                int sep = query.IndexOf("order by", StringComparison.Ordinal);
                // Cuts everything from "order by" on, so "select * from Songs order by X" becomes
                // "select * from Songs " and keeps its trailing space for the new clause.
                query = query.Remove(sep);

                //Append the modified parameters to the query text.
                if (WAGlobal.SongSheetSetup.SortOrder == 0) // alphabetical
                {
                    // SortOrder 0 sorts by title alone.
                    query += "order by Title";
                }
                else // song number
                {
                    // Any other SortOrder sorts by song number, with title as tie breaker.
                    query += "order by SongNr,Title";
                }
            }

            // Connection and text are set on every call, so the query rewritten above is the one
            // that runs.
            dataAdapter.SelectCommand.Connection = ALROREN.Shared.DatabaseUtils.Connection;
            dataAdapter.SelectCommand.CommandText = query;

            //clear the DataSet.
            dataSet.Clear();

            // fill the data set with data
            dataAdapter.Fill(dataSet);

            // extract the first table from the data set.
            dataTable = dataSet.Tables[0];
            // Gives Author a 100-character limit; ConfigureAuthor later writes the prefixed author
            // text back into this column, so that text must fit.
            dataTable.Columns["Author"].MaxLength = 100;
        }

        /// <summary>
        /// Runs once per report start: copies the fonts and colours from setup, applies the margins
        /// to this report, derives the page metrics and then builds Lines. The margins must be
        /// applied before pageEnd reads PageSettings.
        /// </summary>
        private void InitializeReport()
        {
            lyricFont = (Font) WAGlobal.SongSheetSetup.Lyric.Font.Clone();
            // Bold and italic variants are built from the cloned lyric font and are disposed in
            // Dispose.
            boldLyricFont = new Font(lyricFont, FontStyle.Bold);
            italicLyricFont = new Font(lyricFont, FontStyle.Italic);
            chordFont = (Font) WAGlobal.SongSheetSetup.Chord.Font.Clone();
            titleFont = (Font) WAGlobal.SongSheetSetup.Title.Font.Clone();
            copyFont = (Font) WAGlobal.SongSheetSetup.Copy.Font.Clone();
            footerFont = (Font)WAGlobal.SongSheetSetup.Foot.Font.Clone();
            lyricColor = WAGlobal.SongSheetSetup.Lyric.Color;
            chordColor = WAGlobal.SongSheetSetup.Chord.Color;
            titleColor = WAGlobal.SongSheetSetup.Title.Color;
            copyColor = WAGlobal.SongSheetSetup.Copy.Color;
            ActiveReportHelper.GlobalPageSettingsToReportPageSettings(this, WAGlobal.SongSheetSetup.Margins);
            pageHeight = ActiveReportHelper.PageHeight - 0.25f;
            pageEnd = PageSettings.PaperHeight - PageSettings.Margins.Bottom - 0.25f; // for caps
            nrCols = WAGlobal.SongSheetSetup.NrColumns;
            pageWidth = ActiveReportHelper.PageWidth;
            // Columns split the usable width evenly, e.g. 7.5 / 2 columns = 3.75 each.
            colWidth = pageWidth / nrCols;
            GetAllReportLines();
        }

        /// <summary>
        /// Scans thisS for runs of non-space characters, and each run becomes one chord. Its Pos is
        /// the lyric-font width of the text in nextS before it, so the chord lines up over the
        /// matching lyric. Example: for "  G" the run starts at sep 2, so Pos is the width of
        /// nextS's first character.
        /// </summary>
        private void ExtractChords(string thisS, string nextS)
        {
            tempPage.Font = lyricFont;
            chords.Clear();

            // get rid of all leading spaces
            int sep = 0;

            while (sep < thisS.Length)
            {
                if (thisS[sep] != ' ') //skip leading and whitespaces
                {
                    Chord tempChord = default(Chord);

                    // calc pos; at the beginning of the line the text before the chord is empty
                    string subS = sep == 0 ? "" : nextS.Substring(0, sep - 1);
                    // Width is taken in the lyric font because the offset is measured along the
                    // lyric line, not the chord line.
                    tempChord.Pos = ActiveReportHelper.GetTextWidth2(subS, lyricFont);

                    tempChord.Text = "";

                    // Collects the whole run, e.g. "Am7", and leaves sep on the space after it or
                    // at the end.
                    while (sep < thisS.Length && thisS[sep] != ' ') // not a whitespace
                    {
                        tempChord.Text += thisS[sep];
                        sep++;
                    }

                    chords.Add(tempChord);
                }
                else
                {
                    sep++;
                }
            }
        }

        /// <summary>
        /// Fetches the rows and appends each song to Lines in order: a title entry, an optional
        /// blank line, the filtered lyric lines, a blank line and then credit lines. A song whose
        /// lyrics are null contributes only its title entry and optional blank.
        /// </summary>
        private void GetAllReportLines()
        {
            RetrieveData();

            string lyricsStr = "Lyrics";

            // LyricsFrom 1 takes the second lyrics column; any other value uses the first.
            if (WAGlobal.SongSheetSetup.LyricsFrom == 1)
            {
                lyricsStr = "Lyrics2";
            }

            foreach (DataRow r in dataTable.Rows)
            {
                // Rewrites the row's Title in place (caps, number prefix) before it is read below.
                SongsheetHelper.ConfigureTitle(r, WAGlobal.SongSheetSetup.TitleInCaps, WAGlobal.SongSheetSetup.IncludeNumbers);

                if (WAGlobal.SongSheetSetup.ExcludeTitles)
                {
                    needBoldFirstLine = true;
                    // An empty title entry is still emitted, so that drawing still detects the
                    // song start, pads before it and applies the keep-together rules.
                    Lines.Add("<T>");
                }
                else
                {
                    Lines.Add("<T>" + r["Title"]);
                }

                if (WAGlobal.SongSheetSetup.LineAfterTitle)
                {
                    // Blank lines are stored as a single space, like the empty lyric lines added
                    // below.
                    Lines.Add(" ");
                }

                if (r[lyricsStr] != DBNull.Value)
                {
                    // Transposes before splitting, so chord lines are read after any key change.
                    SongsheetHelper.TransposeLyrics(r, lyricsStr);
                    // Splits only on CRLF; a lone LF stays inside a line.
                    string[] lines = ((string)r[lyricsStr]).Split(new [] {"\r\n"}, StringSplitOptions.None);

                    // remove all tabs and replace with spaces
                    for (int i = 0; i < lines.Length; i++)
                    {
                        lines[i] = SongsheetHelper.DeTabify(lines[i]);
                    }

                    Lyrics.Clear();
                    Lyrics.AddRange(lines);
                    // Trims blank lines and replaces asterisks first; the next call then drops
                    // unwanted line kinds, and page markers are always removed.
                    SongsheetHelper.RemoveBlankLinesAndAsterisks(Lyrics, WAGlobal.SongSheetSetup.IncludeChords);
                    SongsheetHelper.RemoveChordsCommentsAndMarkers(Lyrics, !WAGlobal.SongSheetSetup.IncludeChords,
                        !WAGlobal.SongSheetSetup.IncludeComments, !WAGlobal.SongSheetSetup.IncludePresent, true);

                    foreach (var line in Lyrics)
                    {
                        if (needBoldFirstLine && !line.StartsWith(".") && !line.StartsWith("[") && !line.StartsWith(";"))
                        {
                            needBoldFirstLine = false;
                            Lines.Add("<b>" + line);
                        }
                        else
                        {
                            Lines.Add(string.IsNullOrEmpty(line) ? " " : line);
                        }
                    }

                    // Separates the lyrics from the credit lines that follow.
                    Lines.Add(" ");
                    SongsheetHelper.ConfigureAuthor(r);
                    // A null author still adds an empty "<C>" entry, because ConfigureAuthor
                    // leaves nulls unchanged.
                    Lines.Add("<C>" + r["Author"]);

                    if (WAGlobal.SongSheetSetup.PrintCopyright && r["Copyright"] != DBNull.Value)
                    {
                        SongsheetHelper.ConfigureCopyright(r);
                        // ConfigureCopyright can blank the text, which then yields an empty credit
                        // line.
                        Lines.Add("<C>" + r["Copyright"]);
                    }

                    // The licence line is repeated under every song that has lyrics while a number
                    // is configured.
                    if (!String.IsNullOrEmpty(WAGlobal.Instance.CCLINumber))
                    {
                        Lines.Add("<C>" + WAGlobal.Instance.CCLINrString);
                    }

                    if (WAGlobal.SongSheetSetup.IncludeRoadmap && r["Roadmap"] != DBNull.Value)
                    {
                        SongsheetHelper.ConfigureRoadmap(r);
                        Lines.Add("<C>" + r["Roadmap"]);
                    }
                }
            }
        }

        /// <summary>
        /// Sums the line heights of the song that starts at lineIndex: title entries at the start
        /// count, and the scan stops at the next title after any other line. Tags are still
        /// attached when heights are measured, and the sum decides the keep-together and
        /// one-song-per-column moves.
        /// </summary>
        private float GetCurrentSongHeight(Page page)
        {
            float songHeight = 0;
            int i = lineIndex;
            bool haveLyrics = false;

            while (i < Lines.Count)
            {
                string curLine = Lines[i];

                // determine title, chord, lyric or copyright
                if (curLine.StartsWith("<T>")) // title
                {
                    // A title after content belongs to the next song, so it ends the sum.
                    if (haveLyrics)
                    {
                        break;
                    }

                    songHeight += ActiveReportHelper.GetFontHeight(curLine, titleFont, page);
                }
                else
                {
                    haveLyrics = true;

                    if (curLine.StartsWith("<C>")) // copyright
                    {
                        songHeight += ActiveReportHelper.GetFontHeight(curLine, copyFont, page);
                    }
                    else if (curLine.StartsWith(".", StringComparison.OrdinalIgnoreCase)) // chord line
                    {
                        songHeight += ActiveReportHelper.GetFontHeight(curLine, chordFont, page);
                    }
                    else if (curLine.StartsWith("<b>", StringComparison.OrdinalIgnoreCase)) // bold lyric line
                    {
                        songHeight += ActiveReportHelper.GetFontHeight(curLine, boldLyricFont, page);
                    }
                    else if (curLine.StartsWith("<i>", StringComparison.OrdinalIgnoreCase)) // italic lyric line
                    {
                        songHeight += ActiveReportHelper.GetFontHeight(curLine, italicLyricFont, page);
                    }
                    else // lyric line
                    {
                        songHeight += ActiveReportHelper.GetFontHeight(curLine, lyricFont, page);
                    }
                }

                i++;
            }

            return songHeight;
        }

        /// <summary>
        /// Draws one chord line at x, y using the font the caller has already set. Each chord is
        /// placed over the lyric line that follows, whose style tag and one leading space are
        /// removed so the offsets match how that lyric is drawn.
        /// </summary>
        private void PrintChordLine(Page curPage, float x, float y)
        {
            string curLine = Lines[lineIndex];
            curLine = curLine.Remove(0, 1); // remove the leading '.'

            // After the dot is removed, a line starting "||" is drawn verbatim across the full
            // page width instead of being split into chords.
            if (curLine.StartsWith("||"))
            {
                //Do not extract chords but just write text manually.
                curPage.DrawText(curLine, x, y, pageWidth, pageHeight);
                return;
            }

            // extract next line from lyrics to get position of chords
            string nextLine = "";

            // The last line has no lyric below it, so nextLine stays empty and is filled by
            // padding.
            if (lineIndex < Lines.Count - 1)
            {
                nextLine = Lines[lineIndex + 1];

                if (nextLine.StartsWith("<b>", StringComparison.OrdinalIgnoreCase) || nextLine.StartsWith("<i>", StringComparison.OrdinalIgnoreCase))
                {
                    // The tag is not drawn, so it must not count toward chord offsets.
                    nextLine = nextLine.Remove(0, 3); // style tag is not drawn
                }

                if (nextLine.StartsWith(" "))
                {
                    // Mirrors the one-space strip the ReportStart loop applies to a lyric line
                    // drawn after a chord line.
                    nextLine = nextLine.Remove(0, 1); // remove the leading ' '
                }
            }
            
            // match length of next line with current line. Problem with all blank
            if (curLine.Length > nextLine.Length)
            {
                // Padding ensures ExtractChords can take any prefix; chords past the lyric's end
                // are spaced with 'G' widths. Example: a 10-character chord line over "Hi" is
                // measured against "HiGGGGGGGG".
                nextLine = nextLine.PadRight(curLine.Length, 'G');
            }

            ExtractChords(curLine, nextLine);

            foreach (Chord curChord in chords)
            {
                // Height comes from the page's current font, the chord font the caller set.
                SizeF chordSize = curPage.MeasureText(curChord.Text);
                float chordPos = ActiveReportHelper.GetTextWidth2(curChord.Text, curPage.Font);
                // Each chord box is exactly as wide as its text, placed at column start plus the
                // measured offset.
                curPage.DrawText(curChord.Text, x + curChord.Pos, y, chordPos, chordSize.Height);
            }
        }

        /// <summary>
        /// Draws a rule at the bottom margin, the church name on the left and "Page n"
        /// right-aligned, all in the footer font, which then remains the page font.
        /// </summary>
        private void PrintFooter(Page curPage, int pageNr)
        {
            float xstart = curPage.Margins.Left;

            curPage.Font = footerFont;
            string pageStr = "Page " + pageNr;
            SizeF pageSize = curPage.MeasureText(pageStr);
            // Places the footer's top one text height above the bottom margin.
            float ystart = curPage.Height - curPage.Margins.Bottom - pageSize.Height;
            curPage.DrawLine(xstart, ystart, xstart + pageWidth, ystart);
            curPage.DrawText(WAGlobal.Instance.ChurchName, xstart, ystart, pageWidth, pageSize.Height);
            // Starts the page text at the right edge minus its width, so it ends flush with the
            // usable width.
            curPage.DrawText(pageStr, xstart + pageWidth - pageSize.Width, ystart, pageWidth, pageSize.Height);
        }

        /// <summary>
        /// Builds the whole document here rather than from sections: it clears the pages, builds
        /// Lines, then draws each line, tracking ypos, the current column and the page number. A
        /// page is added to Document.Pages when it fills or, at the end, only if something was
        /// drawn on it.
        /// </summary>
        private void NewActiveReport1_ReportStart(object sender, EventArgs e)
        {
            Document.Pages.Clear();
            InitializeReport();

            // create a page for drawing
            Page curPage = ActiveReportHelper.NewPage(this);
            // ypos equal to the top margin is used below as the test for "nothing drawn in this
            // column yet".
            float ypos = curPage.Margins.Top; // this is changed every new line printed
            int curCol = 1;
            int pageNr = 1;

            //loop through all the lyrics
            while (lineIndex < Lines.Count)
            {
                // get line
                string curLine = Lines[lineIndex];
                bool songStart = false;

                // determine title, chord, lyric or copyright
                Font curFont;
                Color curColor;

                if (curLine.StartsWith("<T>")) // title
                {
                    songStart = true;
                    curFont = titleFont;
                    curColor = titleColor;
                    // Title and credit tags are three characters long and are removed before
                    // drawing.
                    curLine = curLine.Remove(0, 3);
                }
                else if (curLine.StartsWith("<C>")) // copyright
                {
                    curFont = copyFont;
                    curColor = copyColor;
                    curLine = curLine.Remove(0, 3);
                }
                else if (curLine.StartsWith(".")) // chord line
                {
                    // Chord lines keep their dot here; PrintChordLine removes it.
                    curFont = chordFont;
                    curColor = chordColor;
                }
                else if (curLine.StartsWith("<b>", StringComparison.OrdinalIgnoreCase)) // bold lyric line
                {
                    curFont = boldLyricFont;
                    curColor = lyricColor;
                    curLine = curLine.Remove(0, 3);
                }
                else if (curLine.StartsWith("<i>", StringComparison.OrdinalIgnoreCase)) // italic lyric line
                {
                    curFont = italicLyricFont;
                    curColor = lyricColor;
                    curLine = curLine.Remove(0, 3);
                }
                else if (curLine.StartsWith(";", StringComparison.OrdinalIgnoreCase)) // comment line
                {
                    curFont = italicLyricFont;
                    curColor = lyricColor;
                    // Comment lines are drawn in italic lyric style without their ';'.
                    curLine = curLine.Remove(0, 1);
                }
                else // lyric line
                {
                    curFont = lyricFont;
                    curColor = lyricColor;
                }

                // determine if a new page needs to be started
                bool newPage = false;

                // get curren font height. Chord lines and titles reserve an extra line.
                float fontHeight = ActiveReportHelper.GetFontHeight(curLine, curFont, curPage);
                // Space needed before drawing: chord lines reserve their own line plus the lyric
                // line below, and titles add a padding line. Example: height 0.2 gives 0.4 for
                // either, and 0.6 for a title that starts with ".".
                float fontheight2 = fontHeight;

                if (curLine.StartsWith("."))
                {
                    fontheight2 += fontHeight;
                }

                if (songStart)
                {
                    fontheight2 += fontHeight;
                }

                // if the current line does not fit in the print area then start a new column
                if (ypos+fontheight2 >= pageEnd)
                {
                    newPage = true;
                }

                // Song-level rules apply only when the song does not already start at the top of a
                // column.
                if (songStart && ALROREN.Shared.Global.FEqual(ypos, curPage.Margins.Top) == false)
                {
                    // one song per column overrides all other considerations
                    if (WAGlobal.SongSheetSetup.OneSongPerCol)
                    {
                        newPage = true;
                    }

                    // determine entire song height
                    fontheight2 = GetCurrentSongHeight(curPage);

                    if (ypos + fontheight2 > pageEnd)
                    {
                        // KeepSongsTogether moves any song that would overflow; KeepTogetherPage
                        // moves it only from the last column, letting it flow between columns on
                        // one page.
                        if (WAGlobal.SongSheetSetup.KeepSongsTogether ||
                            (WAGlobal.SongSheetSetup.KeepTogetherPage && curCol == nrCols))
                        {
                            newPage = true;
                        }
                    }
                }
                
                // print line in a new column on the new page
                if (newPage)
                {
                    // A new column is used while one remains and the needed height fits a column;
                    // otherwise the page is finished. Example: with 2 columns, a 12-unit song when
                    // pageHeight is 10 goes to a new page even from column 1.
                    if (curCol < nrCols && fontheight2 <= pageHeight) // start new column
                    {
                        curCol++;
                        ypos = curPage.Margins.Top;
                    }
                    else // start new page
                    {
                        // add the finished page with its footer
                        Document.Pages.Add(curPage);
                        // The footer is drawn on the finished page, which is already in the
                        // document.
                        PrintFooter(curPage, pageNr);

                        // start a new page and increment page number
                        curPage = ActiveReportHelper.NewPage(this);
                        curCol = 1;
                        ypos = curPage.Margins.Top;
                        pageNr++;
                    }
                }

                // add padding before title
                if (songStart && ALROREN.Shared.Global.FEqual(ypos, curPage.Margins.Top) == false)
                {
                    ypos += fontHeight;
                }

                // calculate current line print position
                float xpos = curPage.Margins.Left + (colWidth * (curCol - 1));
                
                if (WAGlobal.SongSheetSetup.StaggerMargins)
                {
                    // Staggered margins shift odd pages right and even pages left by half the left
                    // margin.
                    if (pageNr % 2 == 1)
                    {
                        xpos += curPage.Margins.Left / 2;
                    }
                    else
                    {
                        xpos -= curPage.Margins.Left / 2;
                    }
                }

                curPage.Font = curFont;
                curPage.ForeColor = curColor;

                if (curLine.StartsWith(".")) //print chord line with smart function
                {
                    PrintChordLine(curPage, xpos, ypos);
                }
                else // print plain text normally
                {
                    // A lyric under a chord line loses one leading space, the same space
                    // PrintChordLine removed when it measured chord offsets.
                    if (lineIndex != 0 && Lines[lineIndex - 1].StartsWith(".") && curLine.StartsWith(" "))
                    {
                        curLine = curLine.Remove(0, 1);
                    }

                    // Text is clipped to the column width and the line's own height.
                    curPage.DrawText(curLine, xpos, ypos, colWidth, fontHeight);
                }

                //printing buisiness is finished. update ypos
                ypos += fontHeight;

                //increment to next line
                lineIndex++;
            }

            // don't add blank pages
            if (ALROREN.Shared.Global.FEqual(ypos, curPage.Margins.Top) == false)
            {
                // add a footer on the bottom
                PrintFooter(curPage, pageNr);
                // add the last page
                Document.Pages.Add(curPage);
            }
        }

        // remove the last page of the document
        private void Songsheet2_ReportEnd(object sender, EventArgs e)
        {
            // Drops whichever page is last in the document once the report run ends.
            Document.Pages.RemoveAt(Document.Pages.Count - 1);
        }
 
        /// <summary>
        /// Releases tempPage and the bold and italic fonts that this class built with new Font.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if(disposing)
            {
                tempPage.Dispose();

                if (italicLyricFont != null)
                {
                    italicLyricFont.Dispose();
                }

                if (boldLyricFont != null)
                {
                    boldLyricFont.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        #region ActiveReport Designer generated code

		/// <summary>
		/// Designer setup: letter-size paper, three empty sections and default style rules, and it
		/// wires ReportStart and ReportEnd to the handlers that build and trim the hand-drawn
		/// pages.
		/// </summary>
		private void InitializeComponent()
		{
// ReSharper disable once UnusedVariable
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Songsheet2));
            this.pageHeader = new PageHeader();
            this.detail = new Detail();
            this.pageFooter = new PageFooter();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // pageHeader
            // 
            this.pageHeader.Name = "pageHeader";
            // 
            // detail
            // 
            this.detail.Name = "detail";
            // 
            // pageFooter
            // 
            this.pageFooter.Name = "pageFooter";
			// 
			// Songsheet2
			// 
			this.MasterReport = false;
			this.PageSettings.PaperHeight = 11F;
			this.PageSettings.PaperWidth = 8.5F;
            this.Sections.Add(this.pageHeader);
            this.Sections.Add(this.detail);
            this.Sections.Add(this.pageFooter);
			this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-family: Arial; font-style: normal; text-decoration: none; font-weight: normal; font-size" +
                        ": 10pt; color: Black", "Normal"));
			this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-size: 16pt; font-weight: bold", "Heading1", "Normal"));
			this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-family: Times New Roman; font-size: 14pt; font-weight: bold; font-style: italic", "Heading2", "Normal"));
			this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-size: 13pt; font-weight: bold", "Heading3", "Normal"));
			this.ReportStart += new System.EventHandler(this.NewActiveReport1_ReportStart);
			this.ReportEnd += new System.EventHandler(this.Songsheet2_ReportEnd);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
		}
        #endregion
	}

    /// <summary>
    /// Static text and row transformations used while Lines is built; each method changes the list
    /// or DataRow it is given in place, except DeTabify, which returns a new string.
    /// </summary>
    internal static class SongsheetHelper
    {
        #region Subroutines

        //Leading and trailing blank lines are removed and asterisks are replaced.
        public static void RemoveBlankLinesAndAsterisks(List<string> lyrics, bool withSpaces)
        {
            // Whitespace-only lines are removed from both ends, e.g. ["", "a", " ", "b", "  "]
            // becomes ["a", " ", "b"]; blank lines inside are kept.
            int count = lyrics.Count;

            while (count > 0 && lyrics[0].Trim() == string.Empty) //empty string
            {
                lyrics.RemoveAt(0);
                count = lyrics.Count;
            }

            while (count > 0 && lyrics[count - 1].Trim() == string.Empty) //empty string
            {
                lyrics.RemoveAt(count - 1);
                count = lyrics.Count;
            }

            //remove all asterisks
            for (int i = 0; i < lyrics.Count; i++)
            {
                // withSpaces receives IncludeChords from the caller.
                lyrics[i] = WAGlobal.ReplaceAsterisks(lyrics[i], withSpaces);
            }
        }

        //Remove all unpleasant lines.
        public static void RemoveChordsCommentsAndMarkers(List<string> lyrics, bool remChords, bool remComments,
            bool remMarkers, bool remPageMarkers)
        {
            // The index advances only when a line is kept, so the line that slides into a removed
            // slot is checked too.
            int i = 0;

            while (i < lyrics.Count)
            {
                // "[page]" is matched case-insensitively and handled only by remPageMarkers; other
                // "[" lines follow remMarkers.
                if ((remChords && lyrics[i].StartsWith(".")) ||
                    (remComments && lyrics[i].StartsWith(";")) ||
                    (remMarkers && lyrics[i].StartsWith("[") && !lyrics[i].StartsWith("[page]", StringComparison.OrdinalIgnoreCase)) ||
                    (remPageMarkers && lyrics[i].StartsWith("[page]", StringComparison.OrdinalIgnoreCase)))
                {
                    lyrics.RemoveAt(i);
                }
                else
                {
                    i++;
                }
            }
        }

        /// <summary>
        /// Removes a three-character bold or italic tag, matched in either case, from every line
        /// that has one.
        /// </summary>
        public static void FixupBoldAndItalicLines(List<string> lyrics)
        {
            for (int i = 0; i < lyrics.Count; i++)
            {
                if (lyrics[i].StartsWith("<b>", StringComparison.OrdinalIgnoreCase) || lyrics[i].StartsWith("<i>", StringComparison.OrdinalIgnoreCase))
                {
                    lyrics[i] = lyrics[i].Substring(3);
                }
            }
        }

        /// <summary>
        /// Caps are applied before the number prefix, e.g. SongNr 12 and "Amazing" give "12.
        /// AMAZING"; SongNr must hold a long, or the cast throws, and 0 means no prefix.
        /// </summary>
        public static void ConfigureTitle(DataRow row, bool caps, bool includeNumber)
        {
            if (row["Title"] != DBNull.Value)
            {
                if (caps)
                {
                    row["Title"] = row["Title"].ToString().ToUpper();
                }

                if (includeNumber && row["SongNr"] != DBNull.Value && (long) row["SongNr"] != 0) // append song number
                {
                    row["Title"] = row["SongNr"] + ". " + row["Title"];
                }
            }
        }

        /// <summary>
        /// Null authors stay null; other authors are passed through FlipName and prefixed.
        /// </summary>
        public static void ConfigureAuthor(DataRow row)
        {
            if (row["Author"] != DBNull.Value)
            {
                row["Author"] = "Written by: " + WAGlobal.FlipName(row["Author"].ToString());
            }
        }

        public static void ConfigureCopyright(DataRow row)
        {
            if (row["Copyright"] != DBNull.Value)
            {
                string text = row["Copyright"].ToString();

                if (text == string.Empty || text.ToUpper().StartsWith("PUBLIC DOMAIN") || text.ToUpper().StartsWith("UNKNOWN"))
                {
                    row["Copyright"] = string.Empty;
                }
                else
                {
                    row["Copyright"] = "Copyright © " + text;
                }
            }
        }

        /// <summary>
        /// Only non-empty roadmaps are prefixed; empty and null values are left as they are.
        /// </summary>
        public static void ConfigureRoadmap(DataRow row)
        {
            if (row["Roadmap"] != DBNull.Value)
            {
                string text = row["Roadmap"].ToString();

                if (text != string.Empty)
                {
                    row["Roadmap"] = "Roadmap: " + text;
                }
            }
        }

        // replace all tabs with spaces up to the next tab stop of 8
        public static string DeTabify(string s)
        {
            // Each tab is replaced, one at a time, by spaces up to the next multiple of 8.
            // Example: a tab at index 3 gives 8 - 3 = 5 spaces, and a tab at index 8 gives 8
            // spaces, reaching 16.
            bool findNext = s.Contains("\t");

            while (findNext)
            {
                int loc = s.IndexOf("\t", StringComparison.Ordinal);
                int spaces = ((loc / 8) + 1) * 8 - loc;
                string replace = "";

                for (int i = 0; i < spaces; i++)
                {
                    replace += " ";
                }

                s = s.Remove(loc, 1);
                s = s.Insert(loc, replace);
                findNext = s.Contains("\t");
            }

            return s;
        }

        /// <summary>
        /// Transposes only when the table has PriKey and both keys are non-null. When they differ,
        /// the lyrics are rewritten from PriKey to Key, and the result is written back to the same
        /// field.
        /// </summary>
        public static void TransposeLyrics(DataRow row, string fieldName)
        {
            if (row.Table.Columns.Contains("PriKey") && row["PriKey"] != DBNull.Value && row["Key"] != DBNull.Value)
            {
                string newKey = (string)row["Key"];
                string priKey = (string)row["PriKey"];
                string lyrics = (string)row[fieldName];

                // Keys are compared before trimming, so keys that differ only by spaces still go
                // through transposition.
                if (String.Compare(priKey, newKey, StringComparison.Ordinal) != 0)
                {
                    TransposeForm.TransposeSong(priKey.Trim(), lyrics, newKey.Trim(), out lyrics);
                    row[fieldName] = lyrics;
                }
            }
        }
        #endregion
    }
}
