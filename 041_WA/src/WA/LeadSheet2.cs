/*
 * Lays out song lead sheets by drawing directly onto Page objects when the report starts, instead
 * of binding controls to data. ReportStart loads one row per song, turns each song's lyrics into a
 * list of lines, and draws them in columns below a title header. Before the lyrics are drawn,
 * pageEnd is lowered by the room needed for the optional roadmap, notes and chord charts.
 * FinishPage then draws those blocks from pageEnd down on every page of the song, followed by the
 * footer. Lyrics, chords, songPage, colNr and pageEnd are shared state that is rewritten for each
 * song.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Drawing;
using System.Resources;
using GrapeCity.ActiveReports;
using GrapeCity.ActiveReports.Document.Section;

namespace WA
{
	/// <summary>
	/// Summary description for LeadSheet2.
	/// </summary>
	public class LeadSheet2 : SectionReport
	{
		private readonly DbDataAdapter dataAdapter;
		private readonly string query;
		private readonly DataSet dataSet;
		/// <summary>
		/// Set by RetrieveData to the first table the query fills; ReportStart draws one song per
		/// row.
		/// </summary>
		private DataTable dataTable;
		private Font lyricFont;
		private Font boldLyricFont;
		private Font italicLyricFont;
		private Font chordFont;
		private Font titleFont;
		private Font copyFont;
		/// <summary>
		/// Height of a space in the lyric font, measured again for each song in ReportStart; used
		/// as the line step for lyrics and for the bottom blocks.
		/// </summary>
		private float lyricHeight;
		private float chordHeight;
		private Color lyricColor;
		private Color chordColor;
		private Color titleColor;
		private Color copyColor;
		/// <summary>
		/// Printable body height less the 0.25 inch footer band; the footer is drawn starting at
		/// Margins.Top plus this value.
		/// </summary>
		private float pageHeight;
		/// <summary>
		/// Lowest y that lyrics may reach; ReportStart resets it for each song and subtracts the
		/// space reserved for roadmap, notes and charts.
		/// </summary>
		private float pageEnd;
		private float pageWidth;
		/// <summary>
		/// Width of one lyric column, for example 7.5 inches over 2 columns gives 3.75 inches.
		/// </summary>
		private float colWidth;
		private int nrCols;
		/// <summary>
		/// One-based page count within the current song; from 2 on it is appended to the title.
		/// </summary>
		private int songPage;
		/// <summary>
		/// One-based index of the lyric column currently being filled.
		/// </summary>
		private int colNr;
		/// <summary>
		/// Each chord chart takes a 0.75 inch wide cell; charts wrap to a new row when the next
		/// cell would pass the right margin.
		/// </summary>
		private const float chartSize = 3 * 0.25F;
		private const float chartHeight = 4 * 0.25F;
		/// <summary>
		/// Spacing of the chart grid, so a grid of five boxes is 0.5 inch square.
		/// </summary>
		private const float boxSize = 0.1F;
		//
		// This will be the global settings reference
		//
		private readonly WAGlobal WAGlobal = WAGlobal.Instance;
		/// <summary>
		/// Processed lyric lines of the current song, refilled by ConfigureData for each row.
		/// </summary>
		private readonly System.Collections.Generic.List<string> Lyrics = new System.Collections.Generic.List<string>();
		/// <summary>
		/// Chord names and x offsets for one chord line, refilled by ExtractChords.
		/// </summary>
		private readonly System.Collections.Generic.List<Chord> chords = new System.Collections.Generic.List<Chord>();

		public LeadSheet2()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Only this constructor creates the adapter, query text and DataSet that ReportStart
		/// relies on.
		/// </summary>
		public LeadSheet2(string qry)
		{
			InitializeComponent();

			dataAdapter = ALROREN.Shared.DatabaseUtils.Provider.CreateDataAdapter();
			if (dataAdapter != null)
			{
				dataAdapter.SelectCommand = ALROREN.Shared.DatabaseUtils.Provider.CreateCommand();
			}
			Name = "Lead Sheets";

			query = qry;
			dataSet = new DataSet();
		}

		private void RetrieveData()
		{
			dataAdapter.SelectCommand.Connection = ALROREN.Shared.DatabaseUtils.Connection;
			dataAdapter.SelectCommand.CommandText = query;
			// Clearing first stops a second run of the report from appending duplicate song rows.
			dataSet.Clear();
			dataAdapter.Fill(dataSet);
			dataTable = dataSet.Tables[0];

			// The DataColumn rejects any later Author value longer than 100 characters.
			dataTable.Columns["Author"].MaxLength = 100;
		}

		private void InitializeReport()
		{
			// Fonts are cloned so that this report owns its own Font objects rather than the ones
			// held by the global settings.
			lyricFont = (Font)WAGlobal.LeadSheetSetup.Lyric.Font.Clone();
			boldLyricFont = new Font(lyricFont, FontStyle.Bold);
			italicLyricFont = new Font(lyricFont, FontStyle.Italic);
			chordFont = (Font)WAGlobal.LeadSheetSetup.Chord.Font.Clone();
			titleFont = (Font)WAGlobal.LeadSheetSetup.Title.Font.Clone();
			copyFont = (Font)WAGlobal.LeadSheetSetup.Copy.Font.Clone();

			lyricColor = WAGlobal.LeadSheetSetup.Lyric.Color;
			chordColor = WAGlobal.LeadSheetSetup.Chord.Color;
			titleColor = WAGlobal.LeadSheetSetup.Title.Color;
			copyColor = WAGlobal.LeadSheetSetup.Copy.Color;

			ActiveReportHelper.GlobalPageSettingsToReportPageSettings(this, WAGlobal.LeadSheetSetup.Margins);

			pageHeight = ActiveReportHelper.PageHeight - 0.25f; //with 0.25" footer. Header is handled separately
			// This value is replaced for each song in ReportStart before any lyrics are drawn.
			pageEnd = PageSettings.PaperHeight - PageSettings.Margins.Bottom - 0.25f;

			nrCols = WAGlobal.LeadSheetSetup.NrColumns;
			pageWidth = ActiveReportHelper.PageWidth;
			colWidth = pageWidth / nrCols;
		}

		private void ConfigureData(DataRow row)
		{
			SongsheetHelper.ConfigureTitle(row, WAGlobal.LeadSheetSetup.TitleInCaps, WAGlobal.LeadSheetSetup.IncludeNumbers);
			SongsheetHelper.ConfigureAuthor(row);
			SongsheetHelper.ConfigureCopyright(row);

			Lyrics.Clear();
			if (row["Lyrics"] != DBNull.Value)
			{
				SongsheetHelper.TransposeLyrics(row, "Lyrics");
				//Nasty business splitting lyrics using fixed strings ...
				string[] lines = ((string)row["Lyrics"]).Split(new[] { "\r\n" }, StringSplitOptions.None);
				for (int i = 0; i < lines.Length; i++) //unfortunately string arrays are fixed size
				{
					lines[i] = SongsheetHelper.DeTabify(lines[i]);
				}
				Lyrics.AddRange(lines);

				// Cleanup order: blank lines and asterisks first, then bold/italic fixups, then
				// removal of comments and markers, with comments removed only when notes are
				// excluded from the settings.
				SongsheetHelper.RemoveBlankLinesAndAsterisks(Lyrics, true);
				SongsheetHelper.FixupBoldAndItalicLines(Lyrics);
				SongsheetHelper.RemoveChordsCommentsAndMarkers(Lyrics, false, !WAGlobal.LeadSheetSetup.IncludeComments, true, false);
			}
		}

		/// <summary>
		/// Draws the title and, optionally, the author and a divider at y, advancing y past each
		/// item so lyrics start below them.
		/// </summary>
		private void PrintHeader(Page page, DataRow row, ref float y)
		{
			page.Font = titleFont;
			page.ForeColor = titleColor;

			string title = Convert.ToString(row["Title"]);
			if (songPage > 1)
			{
				// For example, the second page of a song gets the title "Title (Page 2)".
				title += $" (Page {songPage})";
			}

			if (WAGlobal.LeadSheetSetup.LeftJustifyTitle == true)
			{
				page.DrawText(title, page.Margins.Left, y, pageWidth, pageHeight);
			}
			else
			{
				// Alignment is page state shared by all later drawing, so it is set back to Left
				// right after the centered text.
				page.TextAlignment = TextAlignment.Center;
				page.DrawText(title, page.Margins.Left, y, pageWidth, pageHeight);
				page.TextAlignment = TextAlignment.Left;
			}


			y += page.MeasureText(title).Height;

			if (WAGlobal.LeadSheetSetup.AuthorOnTop && row["Author"] != DBNull.Value)
			{
				page.Font = copyFont;
				page.ForeColor = copyColor;
				if (WAGlobal.LeadSheetSetup.LeftJustifyTitle == true)
				{
					page.DrawText((string)row["Author"], page.Margins.Left, y, pageWidth, pageHeight);
				}
				else
				{
					page.TextAlignment = TextAlignment.Center;
					page.DrawText((string)row["Author"], page.Margins.Left, y, pageWidth, pageHeight);
					page.TextAlignment = TextAlignment.Left;
				}
				y += page.MeasureText(title).Height;
			}

			if (WAGlobal.LeadSheetSetup.DividerLines)
			{
				page.ForeColor = Color.Black;
				page.DrawLine(page.Margins.Left, y, page.Margins.Left + pageWidth, y);
				// Leaves one lyric-font line of space below the divider.
				y += ActiveReportHelper.GetFontHeight(page, lyricFont, title);
			}
		}

		/// <summary>
		/// Draws in the 0.25 inch band below the body; the author appears here only when it is not
		/// printed in the header, so it shows once per page.
		/// </summary>
		private void PrintFooter(Page page, DataRow row)
		{
			float y = page.Margins.Top + pageHeight;

			page.Font = copyFont;

			if (WAGlobal.LeadSheetSetup.DividerLines)
			{
				page.ForeColor = Color.Black;
				page.DrawLine(page.Margins.Left, y, page.Margins.Left + pageWidth, y);
				// The sample text is used only to measure one line height in the copy font.
				y += page.MeasureText("blah").Height;
			}

			page.ForeColor = copyColor;

			if (!WAGlobal.LeadSheetSetup.AuthorOnTop && row["Author"] != DBNull.Value)
			{
				page.TextAlignment = TextAlignment.Center;
				page.DrawText((string)row["Author"], page.Margins.Left, y, pageWidth, pageHeight);
				page.TextAlignment = TextAlignment.Left;
				y += page.MeasureText("blah").Height;
			}

			if (row["Copyright"] != DBNull.Value)
			{
				page.TextAlignment = TextAlignment.Center;
				page.DrawText((string)row["Copyright"], page.Margins.Left, y, pageWidth, pageHeight);
				if (!string.IsNullOrEmpty(WAGlobal.Instance.CCLINrString))
				{
					y += page.MeasureText("blah").Height;
					page.DrawText(WAGlobal.Instance.CCLINrString, page.Margins.Left, y, pageWidth, pageHeight);
				}
				page.TextAlignment = TextAlignment.Left;
			}
		}

		/// <summary>
		/// Runs a parameterized query joining the song's chord links to chord shapes and returns a
		/// new DataSet; it runs once when space is reserved and again for each page the charts are
		/// printed on.
		/// </summary>
		private DataSet OpenChordQuery(DataRow row)
		{
			DataSet result = new DataSet();
			DbCommand command = ALROREN.Shared.DatabaseUtils.Provider.CreateCommand();
			command.Connection = ALROREN.Shared.DatabaseUtils.Connection;
			command.CommandText = @"select * from WA5SngCrd SC join WA5Chords C on (C.UID=SC.ChordID) where SC.SongID = @SongID";
			DbParameter parameter = command.CreateParameter();
			parameter.ParameterName = "@SongID";
			parameter.Value = Convert.ToString(row["SongID"]);
			command.Parameters.Add(parameter);
			DbDataAdapter adapter = ALROREN.Shared.DatabaseUtils.Provider.CreateDataAdapter();
			adapter.SelectCommand = command;
			adapter.Fill(result);
			return result;
		}

		private float ChartSpaceNeeded(DataRow row)
		{
			if (WAGlobal.LeadSheetSetup.IncludeCharts == false)
			{
				return 0;
			}

			DataSet dataSet2 = OpenChordQuery(row);

			if (dataSet2.Tables[0].Rows.Count == 0) // No chords for this song
			{
				return 0;
			}

			// Worked example: a 7.5 inch width fits 10 charts per row, so 13 chords need 2 rows,
			// which is 2 inches plus six lyric-line heights of extra room.
			int chartsPerLine = (int)(pageWidth / chartSize);
			int lines = dataSet2.Tables[0].Rows.Count / chartsPerLine;
			if (dataSet2.Tables[0].Rows.Count % chartsPerLine != 0) // no exact fit
			{
				lines++;
			}
			return lines * chartHeight + lyricHeight * 6;
		}

		/// <summary>
		/// Draws a five-by-five box grid at xPos, yPos with a thick top line, then the markers held
		/// in ChordPainter.ChordForm.
		/// </summary>
		private void PrintChart(Page page, float xPos, float yPos)
		{
			// Draw staffline
			page.PenWidth = 1;
			for (int i = 0; i < 6; i++)
			{
				page.DrawLine(xPos, yPos + (i * boxSize), xPos + (5 * boxSize), yPos + (i * boxSize));
			}

			// Draw fretlines
			for (int i = 0; i < 6; i++)
			{
				page.DrawLine(xPos + (i * boxSize), yPos, xPos + (i * boxSize), yPos + (5 * boxSize));
			}

			// Draw nutline
			page.PenWidth = 3;
			page.DrawLine(xPos, yPos, xPos + (5 * boxSize), yPos);
			page.PenWidth = 1;

			for (int x = 1; x <= 6; x++)
			{
				for (int y = 0; y < 6; y++)
				{
					if (ChordPainter.ChordForm[y, x - 1] != 0)
					{
						// Column x = 1 maps to 5 boxes right and x = 6 maps to the left edge, so
						// ChordForm column 0 is drawn at the right of the grid.
						float xCenter = xPos + (System.Math.Abs(x - 6) * boxSize);
						if (y == 0)
						{
							// Row 0 markers sit half a box above the grid: an 'o' draws a hollow
							// circle and any other nonzero value draws a cross.
							float yCenter = yPos - (0.5f * boxSize);
							if (ChordPainter.ChordForm[0, x - 1] == 'o')
							{
								page.PenWidth = 1;
								page.DrawEllipse(xCenter - (0.5f * 2 * boxSize) / 3, yCenter - (0.5f * 2 * boxSize) / 3, 2 * boxSize / 3, 2 * boxSize / 3);
							}
							else
							{
								page.PenWidth = 1;
								page.DrawLine(xCenter - boxSize / 4, yCenter - boxSize / 4, xCenter + boxSize / 4, yCenter + boxSize / 4);
								page.DrawLine(xCenter - boxSize / 4, yCenter + boxSize / 4, xCenter + boxSize / 4, yCenter - boxSize / 4);
							}
						}
						else
						{
							// Row y is drawn midway between grid lines y-1 and y, for example y =
							// 2 gives yPos + 0.15; the dot diameter is two thirds of a box.
							float yCenter = yPos + (y * boxSize) - (0.5f * boxSize);
							page.PenWidth = 1;
							page.BackColor = Color.Black;
							page.DrawEllipse(xCenter - (0.5f * 2 * boxSize) / 3, yCenter - (0.5f * 2 * boxSize) / 3, (2 * boxSize) / 3, (2 * boxSize) / 3);
							// Resetting the fill keeps later ellipses, such as the row 0 'o',
							// hollow.
							page.BackColor = Color.Transparent;

						}
					}
				}
			}
		}

		private void PrintCharts(Page page, DataRow row, ref float y)
		{
			if (WAGlobal.LeadSheetSetup.IncludeCharts == false)
			{
				return;
			}

			DataSet dataSet2 = OpenChordQuery(row);

			if (dataSet2.Tables[0].Rows.Count == 0) // No chords for this song
			{
				return;
			}

			y += lyricHeight;
			page.ForeColor = Color.Black;
			page.DrawLine(page.Margins.Left, y - boxSize / 2, page.Margins.Left + pageWidth, y - boxSize / 2);
			page.Font = boldLyricFont;
			page.DrawText("Chords ", page.Margins.Left, y, pageWidth, pageHeight);
			y += 2 * lyricHeight;

			float xPos = page.Margins.Left;
			foreach (DataRow dbrow in dataSet2.Tables[0].Rows)
			{
				// Loads the shape that PrintChart reads from the static ChordForm, so it must run
				// before PrintChart for each chord.
				ChordPainter.Instance.FromDataSet(dbrow);

				page.Font = boldLyricFont;
				page.TextAlignment = TextAlignment.Center;
				// The name is centered over a 0.5 inch width, the same width as the grid.
				page.DrawText((string)dbrow["Chord"], xPos, y, 0.5f, lyricHeight);
				page.Font = lyricFont;
				page.TextAlignment = TextAlignment.Left;
				float yPos = y + lyricHeight + boxSize;
				// A fret number is drawn to the left of the grid unless it is absent or "1".
				if (dbrow["Fret"] != DBNull.Value && string.Compare((string)dbrow["Fret"], "1", StringComparison.Ordinal) != 0)
				{
					page.Font = copyFont;
					page.DrawText((string)dbrow["Fret"], xPos - boxSize, yPos, chartSize, lyricHeight);
				}
				PrintChart(page, xPos, yPos);
				xPos += chartSize;
				// With a 0.5 inch left margin and 7.5 inch width, the tenth chart ends exactly at
				// 8.0 and the next chart wraps, which matches the 10 per row counted in
				// ChartSpaceNeeded.
				if (xPos + chartSize > page.Margins.Left + pageWidth)
				{
					y += chartHeight;
					xPos = page.Margins.Left;
				}
			}
		}

		private float RoadmapSpaceNeeded(Page page, DataRow row)
		{
			if (WAGlobal.LeadSheetSetup.IncludeRoadmap && row["Roadmap"] != DBNull.Value)
			{
				page.Font = lyricFont;
				// Two lines match PrintRoadmap: one gap line and one text line.
				return lyricHeight * 2;
			}
			return 0;
		}

		private void PrintRoadmap(Page page, DataRow row, ref float y)
		{

			if (WAGlobal.LeadSheetSetup.IncludeRoadmap && row["Roadmap"] != DBNull.Value)
			{
				page.ForeColor = Color.Black;
				y += lyricHeight;
				page.DrawLine(page.Margins.Left, y - boxSize / 2, page.Margins.Left + pageWidth, y - boxSize / 2);
				page.Font = boldLyricFont;
				SizeF bwidth = page.MeasureText("Roadmap: ");
				page.DrawText("Roadmap: ", page.Margins.Left, y, pageWidth, pageHeight);
				page.Font = lyricFont;
				page.DrawText((string)row["Roadmap"], page.Margins.Left + bwidth.Width, y, pageWidth, pageHeight);
				y += lyricHeight;
			}
		}

		private float NoteSpaceNeeded(Page page, DataRow row)
		{
			if (WAGlobal.LeadSheetSetup.IncludeNotes && row["Info"] != DBNull.Value)
			{
				page.Font = lyricFont;
				// Wrapped paragraph height at full width plus two lines, matching the gap and
				// heading that PrintNotes adds.
				return page.MeasureParagraphHeight((string)row["Info"], pageWidth).Height + (lyricHeight * 2);
			}
			return 0;
		}

		private void PrintNotes(Page page, DataRow row, ref float y)
		{

			if (WAGlobal.LeadSheetSetup.IncludeNotes && row["Info"] != DBNull.Value)
			{
				page.ForeColor = Color.Black;
				y += lyricHeight;
				page.DrawLine(page.Margins.Left, y - boxSize / 2, page.Margins.Left + pageWidth, y - boxSize / 2);
				page.Font = boldLyricFont;
				page.DrawText("Notes", page.Margins.Left, y, pageWidth, pageHeight);
				y += lyricHeight;
				page.Font = lyricFont;
				SizeF sz = page.MeasureParagraphHeight((string)row["Info"], pageWidth);
				page.DrawText((string)row["Info"], page.Margins.Left, y, sz.Width, sz.Height);
				y += sz.Height;
			}
		}

		/// <summary>
		/// For each run of non-space characters in the chord line, records the chord text and an x
		/// offset equal to the lyric-font width of the lyric text before that column.
		/// </summary>
		private void ExtractChords(Page page, string thisS, string nextS)
		{
			page.Font = lyricFont;  //need to measure lyrics, not chords

			chords.Clear();

			int p = 0;
			while (p < thisS.Length)
			{
				if (thisS[p] == ' ')
				{
					p += 1;
					continue;
				}

				Chord c;
				c.Pos=0;
				c.Text="";
				// Worked example: a chord starting at p = 4 is offset by the width of
				// nextS.Substring(0, 3); a chord at p = 0 gets offset 0.
				string s = (p == 0) ? "" : nextS.Substring(0, p - 1);
				c.Pos = ActiveReportHelper.GetTextWidth2(s, lyricFont);
				while (p < thisS.Length && thisS[p] != ' ')
				{
					c.Text += thisS[p].ToString();
					p += 1;
				}
				chords.Add(c);
			}
		}

		private void PrintChordLine(Page page, float x, float y, int index)
		{
			// Drops the leading '.' that marks a chord line; lines starting with "||" are drawn as
			// plain text without alignment.
			string ch = Lyrics[index].Remove(0, 1);

			page.Font = chordFont;
			page.ForeColor = chordColor;

			if (ch.StartsWith(@"||"))
			{
				page.DrawText(ch, x, y, pageWidth, pageHeight);
				return;
			}

			string nextLine = "";

			if (index < Lyrics.Count - 1)
			{
				// The lyric below supplies the widths; its leading filler space is removed the
				// same way PrintLyrics removes it before drawing.
				nextLine = TrimLine(Lyrics[index + 1]);
				if (nextLine.StartsWith(" "))
				{
					nextLine = nextLine.Remove(0, 1);
				}
			}

			if (ch.Length > nextLine.Length)
			{
				// Padding keeps Substring in range for chords past the end of the lyric, for
				// example a 20-character chord line over a 12-character lyric gets 8 'G'
				// characters added.
				nextLine = nextLine.PadRight(ch.Length, 'G');
			}

			ExtractChords(page, ch, nextLine);

			page.Font = chordFont;
			page.ForeColor = chordColor;

			foreach (Chord c in chords)
			{
				SizeF p = page.MeasureText(c.Text);
				float width = ActiveReportHelper.GetTextWidth2(c.Text, page.Font);
				page.DrawText(c.Text, x + c.Pos, y, width, p.Height);
			}
		}

		/// <summary>
		/// The bottom blocks start at pageEnd, the point reserved in ReportStart, in the same order
		/// as the amounts subtracted there; the footer uses its own fixed y.
		/// </summary>
		private void FinishPage(Page page, DataRow row)
		{
			float y = pageEnd;
			PrintRoadmap(page, row, ref y);
			PrintNotes(page, row, ref y);
			PrintCharts(page, row, ref y);
			PrintFooter(page, row);
			Document.Pages.Add(page);
		}

		private void AddNewPage(ref Page page, DataRow row, out float y)
		{
			FinishPage(page, row);
			page = ActiveReportHelper.NewPage(this);
			y = page.Margins.Top;
			// songPage is incremented before the header is drawn so that the new page's title
			// shows its page number.
			songPage += 1;
			PrintHeader(page, row, ref y);
			colNr = 1;
		}


		/// <summary>
		/// Chooses the style from the line prefix: '.' gives chord style, ';' or "&lt;i&gt;" gives
		/// italic, "&lt;b&gt;" gives bold, and anything else gives plain lyric style; the tag
		/// checks ignore case.
		/// </summary>
		private void GetLineFont(string line, out Font font, out Color color)
		{
			if (line.StartsWith(".", StringComparison.OrdinalIgnoreCase))
			{
				font = chordFont;
				color = chordColor;
				return;
			}
			else if (line.StartsWith(";", StringComparison.OrdinalIgnoreCase))
			{
				font = italicLyricFont;
				color = lyricColor;
				return;
			}
			else if (line.StartsWith("<b>", StringComparison.OrdinalIgnoreCase))
			{
				font = boldLyricFont;
				color = lyricColor;
				return;
			}
			else if (line.StartsWith("<i>", StringComparison.OrdinalIgnoreCase))
			{
				font = italicLyricFont;
				color = lyricColor;
				return;
			}
			font = lyricFont;
			color = lyricColor;
		}

		private string TrimLine(string line)
		{
			if((line.StartsWith("<b>", StringComparison.OrdinalIgnoreCase)) || (line.StartsWith("<i>", StringComparison.OrdinalIgnoreCase)))
			{
				return line.Remove(0, 3).Trim();
			}

			if (line.StartsWith(";", StringComparison.OrdinalIgnoreCase))
			{
				return line.Remove(0, 1).Trim();
			}

			// Plain lines lose only trailing spaces, so their leading indentation is kept.
			return line.TrimEnd(' ');
		}

		private void PrintLyrics(ref Page page, DataRow row, ref float y)
		{
			int lineNr = -1;
			colNr = 1;
			float top = y;

			foreach (string line in Lyrics)
			{
				lineNr++;
				// A "[PAGE]" line forces a page break and is not drawn.
				if (line.StartsWith("[PAGE]"))
				{
					AddNewPage(ref page, row, out y);
					continue;
				}

				Font font;
				Color color;
				GetLineFont(line, out font, out color);

				page.Font = font;
				float lineHeight = page.MeasureText(line).Height;

				if (line.StartsWith("."))
				{
					// Doubling the height for a chord line makes the overflow check reserve room
					// for the lyric under it, so the pair moves to a new column together.
					lineHeight *= 2;
				}

				// On overflow the next column starts at the original top y; once all columns are
				// used, a new page is started in column 1.
				if (y + lineHeight >= pageEnd)
				{
					if (colNr < nrCols)
					{
						colNr += 1;
						y = top;
					}
					else
					{
						AddNewPage(ref page, row, out y);
					}
				}

				// For example, column 2 with a 0.5 inch margin and 3.75 inch columns starts at x =
				// 4.25.
				float x = page.Margins.Left + (colNr - 1) * colWidth;

				if (line.StartsWith("."))
				{
					PrintChordLine(page, x, y, lineNr);
					y += chordHeight;
				}
				else
				{
					string s = line;

					if (lineNr != 0 && Lyrics[lineNr - 1].StartsWith(".") && line.StartsWith(" "))
					{
						// remove first char, because it was used as a filler for the chords
						s = line.Remove(0, 1);
					}

					page.Font = font;
					page.ForeColor = color;
					page.DrawText(TrimLine(s), x, y, pageWidth, pageHeight);
					y += lyricHeight;
				}
			}
		}

		private void LeadSheet2_ReportStart(object sender, EventArgs e)
		{
			// Clearing the pages lets a rerun start from an empty document.
			Document.Pages.Clear();
			InitializeReport();
			RetrieveData();
			foreach (DataRow row in dataTable.Rows)
			{
				songPage = 1;

				ConfigureData(row);

				Page page = ActiveReportHelper.NewPage(this);

				page.Font = chordFont;
				// Heights are measured using a space character in each font on a fresh page for
				// each song.
				chordHeight = page.MeasureText(" ").Height;
				page.Font = lyricFont;
				lyricHeight = page.MeasureText(" ").Height;

				float start = page.Margins.Top;
				// Reset for each song and then lowered by the bottom blocks, so PrintLyrics breaks
				// before reaching them.
				pageEnd = page.Margins.Top + pageHeight;

				pageEnd -= RoadmapSpaceNeeded(page, row);
				pageEnd -= NoteSpaceNeeded(page, row);
				pageEnd -= ChartSpaceNeeded(row);

				PrintHeader(page, row, ref start);
				PrintLyrics(ref page, row, ref start);
				FinishPage(page, row);
			}
		}

		private void LeadSheet2_ReportEnd(object sender, EventArgs e)
		{
			// The last page is a duplicate, so it must be removed.
			// Must be done here, because I can not figure out any other way to do it that works.
			Document.Pages.RemoveAt(Document.Pages.Count - 1);
		}
#pragma warning disable 1591
	/// <summary>
	/// Adds nothing beyond calling the base Dispose.
	/// </summary>
	protected override void Dispose(bool disposing)
	{
		base.Dispose(disposing);
	}

		#region ActiveReports Designer generated code

		/// <summary>
		/// The 0.25 inch header and footer sections are left empty; all content is drawn by hand in
		/// ReportStart.
		/// </summary>
		private GrapeCity.ActiveReports.SectionReportModel.PageHeader pageHeader = null;
		private GrapeCity.ActiveReports.SectionReportModel.Detail detail = null;
		private GrapeCity.ActiveReports.SectionReportModel.PageFooter pageFooter = null;

		/// <summary>
		/// Sets Letter paper and the three sections, and attaches ReportStart and ReportEnd, which
		/// handle all of the page drawing and the final page removal.
		/// </summary>
		private void InitializeComponent()
		{
			ResourceManager resources = new ResourceManager(typeof(LeadSheet2));
			this.pageHeader = new GrapeCity.ActiveReports.SectionReportModel.PageHeader();
			this.detail = new GrapeCity.ActiveReports.SectionReportModel.Detail();
			this.pageFooter = new GrapeCity.ActiveReports.SectionReportModel.PageFooter();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			// 
			// pageHeader
			// 
			this.pageHeader.Height = 0.25F;
			this.pageHeader.Name = "pageHeader";
			// 
			// detail
			// 
			this.detail.ColumnSpacing = 0F;
			this.detail.Height = 2F;
			this.detail.Name = "detail";
			// 
			// pageFooter
			// 
			this.pageFooter.Height = 0.25F;
			this.pageFooter.Name = "pageFooter";
			// 
			// LeadSheet2
			// 
			this.MasterReport = false;
			this.PageSettings.PaperHeight = 11F;
			this.PageSettings.PaperWidth = 8.5F;
			this.Sections.Add(this.pageHeader);
			this.Sections.Add(this.detail);
			this.Sections.Add(this.pageFooter);
			this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-family: Arial; font-style: normal; text-decoration: none; font-weight: normal; font-size: 10pt; color: Black; ", "Normal"));
			this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-size: 16pt; font-weight: bold; ", "Heading1", "Normal"));
			this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-family: Times New Roman; font-size: 14pt; font-weight: bold; font-style: italic; ", "Heading2", "Normal"));
			this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-size: 13pt; font-weight: bold; ", "Heading3", "Normal"));
			this.ReportEnd += new System.EventHandler(this.LeadSheet2_ReportEnd);
			this.ReportStart += new System.EventHandler(this.LeadSheet2_ReportStart);
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
		}

		#endregion
	#pragma warning restore 1591
	}
}
