/*
 * Builds a printable overhead songsheet by drawing each page by hand instead of binding report
 * sections. When the report starts, it loads fonts, colours and margins from the overhead setup,
 * runs the stored query and prints every returned row as one song. Each song's lyric lines are
 * reshaped, either by a roadmap of named segments or by dropping chord, comment and marker lines,
 * and are then laid out between the header drawn by AddNewPage and the footer drawn by FinishPage.
 * The fields Lyrics, Segments, pageHeight and currentPage are overwritten for each song.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Drawing;
using ALROREN.Shared;
using GrapeCity.ActiveReports;
using GrapeCity.ActiveReports.Document.Section;

namespace WA
{
	public class OverheadPrint2 : SectionReport
	{
		#region Fields
		/// <summary>
		/// Only the query text is stored here. The command receives its connection and text in
		/// RetrieveData when the report starts.
		/// </summary>
		public OverheadPrint2(string qry)
		{
			InitializeComponent();
			query = qry;
			dataAdapter = DatabaseUtils.Provider.CreateDataAdapter();
			dataAdapter.SelectCommand = DatabaseUtils.Provider.CreateCommand();
			dataSet = new DataSet();
		}

		private readonly WAGlobal WAGlobal = WAGlobal.Instance;
		private readonly DbDataAdapter dataAdapter;
		private readonly DataSet dataSet;
		private readonly string query;
		private DataTable dataTable;
		/// <summary>
		/// Working copy of the current song's lines, rewritten in place by UpdateLyrics,
		/// CreateSegments and ApplyRoadmap before layout.
		/// </summary>
		private List<string> Lyrics = new List<string>();
		private readonly List<Segment> Segments = new List<Segment>();
		private Font lyricFont;
		private Font boldLyricFont;
		private Font italicLyricFont;
		private Font titleFont;
		private Font copyFont;
		private Color lyricColor;
		private Color titleColor;
		private Color copyColor;
		/// <summary>
		/// PrintOneSong tests lyric lines against this limit, and FinishPage starts the footer this
		/// far below Margins.Top. SetPageHeight recomputes it for each song.
		/// </summary>
		private float pageHeight;
		private float pageWidth;
		/// <summary>
		/// Counts the pages of the current song and is reset in PrintOneSong. From page 2 onward
		/// the title gains a page suffix.
		/// </summary>
		private int currentPage;
		private GrapeCity.ActiveReports.SectionReportModel.PageHeader pageHeader;
		private GrapeCity.ActiveReports.SectionReportModel.Detail detail;
		private GrapeCity.ActiveReports.SectionReportModel.PageFooter pageFooter;
		#endregion
		#region Initialisation
		private void InitializeReport()
		{
			lyricFont = (Font) this.WAGlobal.OverheadSetup.Lyric.Font.Clone();
			boldLyricFont = new Font(lyricFont, FontStyle.Bold);
			italicLyricFont = new Font(lyricFont, FontStyle.Italic);
			titleFont = (Font)this.WAGlobal.OverheadSetup.Title.Font.Clone();
			copyFont = (Font)this.WAGlobal.OverheadSetup.Copy.Font.Clone();
			lyricColor = this.WAGlobal.OverheadSetup.Lyric.Color;
			titleColor = this.WAGlobal.OverheadSetup.Title.Color;
			copyColor = this.WAGlobal.OverheadSetup.Copy.Color;
			ActiveReportHelper.GlobalPageSettingsToReportPageSettings(this, this.WAGlobal.OverheadSetup.Margins);
			// Setting the paper height to one quarter inch less than the actual height should avoid blank pages in the print
			pageHeight = ActiveReportHelper.PageHeight - 0.25F;
			pageWidth = ActiveReportHelper.PageWidth;
		}
		#endregion
		#region Retrieve data
		private void RetrieveData()
		{
			dataAdapter.SelectCommand.Connection = DatabaseUtils.Connection;
			dataAdapter.SelectCommand.CommandText = query;
			dataSet.Clear();
			dataAdapter.Fill(dataSet);
			dataTable = dataSet.Tables[0];
			// Now, this is a hack, but a useful one - sets the max length of the author (only) 
			dataTable.Columns["Author"].MaxLength = 100;
		}
		#endregion
		#region Song processing
		private void RemoveChordLinesCommentsMarkers()
		{
			int i = 0;
			// The index advances only when no line is removed, because RemoveAt shifts the next
			// line into position i. Lines starting with [PAGE are kept so they still act as page
			// breaks.
			while (i < Lyrics.Count)
			{
				// strip out the chord lines, comments and markers
				if ((Lyrics[i].StartsWith(".")) || (Lyrics[i].StartsWith(";")) ||(Lyrics[i].StartsWith("[") && !Lyrics[i].StartsWith("[PAGE")))
				{
					Lyrics.RemoveAt(i);
				}
				else
				{
					i++;
				}
			}
		}
		/// <summary>
		/// Splits Lyrics into named ranges. A line such as [C] that has a closing bracket ends the
		/// open segment at the line before it, starts segment C at the next remaining line, and is
		/// itself removed. Example: [V1], a, b, [C], c becomes a, b, c, with V1 covering 0..1 and C
		/// covering 2..2. The unnamed segment is added only when no marker occurs, and then it
		/// spans all lines.
		/// </summary>
		private void CreateSegments()
		{
			int i = 0;
			Segments.Clear();
			Segment s = new Segment { Key = "", BeginLine = 0 };
			while (i < Lyrics.Count)
			{
				if (Lyrics[i].StartsWith(".") || Lyrics[i].StartsWith(";") || Lyrics[i].StartsWith("[PAGE"))
				{
					// Chord, comment and page lines are removed here, so the ranges count only the
					// lines that remain.
					Lyrics.RemoveAt(i);
				}
				else if (Lyrics[i].StartsWith("["))
				{
					int closingBrace = Lyrics[i].IndexOf("]", StringComparison.Ordinal);
					if (closingBrace != -1)
					{
						// Terminate the segment
						if (s.Key != "")
						{
							s.EndLine = i-1;
							Segments.Add(s);
						}	
						// Start a new segment
						s = new Segment { Key = Lyrics[i].Substring(1, closingBrace-1), BeginLine = i};
						// Remove the marker because it creates blank lines
						Lyrics.RemoveAt(i);
					}
					else
						i++;
				}
				else
					i++;
			}
			// Terminate the last segment
			s.EndLine = Lyrics.Count - 1;
			Segments.Add(s);
		}

		/// <summary>
		/// Rebuilds Lyrics from a comma-separated roadmap of segment names, written without
		/// brackets and matched exactly. [PAGE] entries pass through as page breaks, a repeated
		/// name repeats its segment, and an unknown name adds nothing. With V1 = a, b and C = c,
		/// the roadmap V1,C,[PAGE],C gives a, b, blank, c, blank, [PAGE], c, blank.
		/// </summary>
		private void ApplyRoadmap(string overmap)
		{
			List<string> ar = new List<string>();
			string[] sa = overmap.Split(',');
			foreach (string s in sa)
			{
				if (s == "[PAGE]")
				{
					ar.Add(s);
				}
				else
				{
					foreach (Segment segment in Segments)
					{
						if (segment.Key == s)
						{
							for (int i = segment.BeginLine; i <= segment.EndLine; i++)
							{
								ar.Add(Lyrics[i]);
							}
							// A blank line separates copied segments unless the segment already
							// ends with one. An empty range adds nothing.
							if (segment.EndLine >= segment.BeginLine && Lyrics[segment.EndLine] != "")
								ar.Add("");
							break;
						}
					}
				}
			}
			Lyrics.Clear();
			Lyrics.AddRange(ar);
		}
		#endregion
		#region Page printing
		/// <summary>
		/// Lines are split on CR LF only. A song with no Lyrics2 value leaves Lyrics empty, so only
		/// its header and footer are printed.
		/// </summary>
		private void UpdateLyrics(DataRow row)
		{
			SongsheetHelper.ConfigureTitle(row, this.WAGlobal.OverheadSetup.TitleInCaps, this.WAGlobal.OverheadSetup.IncludeNumbers);
			SongsheetHelper.ConfigureAuthor(row);
			SongsheetHelper.ConfigureCopyright(row);

			Lyrics.Clear();
			if (row["Lyrics2"] != DBNull.Value)
			{
				string[] sa = ((string)row["Lyrics2"]).Split(new[] { "\r\n" }, StringSplitOptions.None);
				Lyrics.AddRange(sa);
				SongsheetHelper.RemoveBlankLinesAndAsterisks(Lyrics, false);
				// Apply the roadmap if any
				if ((row["Overmap"] != DBNull.Value) && ((string) row["Overmap"] != ""))
				{
					// CreateSegments must run first, because ApplyRoadmap reads the ranges it
					// builds over the same Lyrics list.
					CreateSegments();
					ApplyRoadmap((string)row["Overmap"]);
				}
				else
				{
					RemoveChordLinesCommentsMarkers();
				}
			}
		}
		
		private void SetPageHeight(Page page, DataRow row)
		{
			float fontHeight = ActiveReportHelper.GetFontHeight(page, copyFont, "blah");
			pageHeight = ActiveReportHelper.PageHeight;
			if (WAGlobal.OverheadSetup.DividerLines)
				pageHeight -= fontHeight;
			if (!WAGlobal.OverheadSetup.AuthorOnTop)
			{
				if (row["Author"] != DBNull.Value)
					pageHeight -= fontHeight;
			}
			if (row["Copyright"] != DBNull.Value)
				pageHeight -= fontHeight;
		}
		/// <summary>
		/// Draws the title (with a page suffix after the first page), the author when it belongs on
		/// top, and the divider, moving y1 down past each. y is then set one lyric line further
		/// down, which leaves a gap before the first lyric.
		/// </summary>
		private Page AddNewPage(DataRow row, ref float y)
		{
			currentPage++;
			Page page = ActiveReportHelper.NewPage(this);
			float y1 = page.Margins.Top;
			string title = "";

			if (row["Title"] != DBNull.Value)
			{
				// Title
				title = (string)row["Title"];
				if (currentPage > 1)
					title += $" (Page {currentPage})";
				page.TextAlignment = WAGlobal.OverheadSetup.LeftJustifyTitle ? TextAlignment.Left : TextAlignment.Center;
				page.Font = titleFont;
				page.ForeColor = titleColor;
				page.DrawText(title, page.Margins.Left, y1, pageWidth, pageHeight);
				y1 += ActiveReportHelper.GetFontHeight(page, title);
			}

			// Author
			if (WAGlobal.OverheadSetup.AuthorOnTop)
			{
				if (row["Author"] != DBNull.Value)
				{
					page.Font = copyFont;
					page.ForeColor = copyColor;
					page.DrawText((string)row["Author"], page.Margins.Left, y1, pageWidth, pageHeight);
					y1 += ActiveReportHelper.GetFontHeight(page, title);
				}
			}

			// Divider line
			if (WAGlobal.OverheadSetup.DividerLines)
			{
				page.ForeColor = Color.Black;
				page.DrawLine(page.Margins.Left, y1, page.Margins.Left + pageWidth, y1);
			}

			// Set lower limit
			y = y1 + ActiveReportHelper.GetFontHeight(page, lyricFont, title);
			return page;
		}
		
		private void FinishPage(Page page, DataRow row)
		{
			float footY = page.Margins.Top + pageHeight;
			page.Font = copyFont;
			if (WAGlobal.OverheadSetup.DividerLines)
			{
				page.ForeColor = Color.Black;
				page.DrawLine(page.Margins.Left, footY, page.Margins.Left + pageWidth, footY);
				footY += page.MeasureText("blah").Height;
			}

			page.ForeColor = copyColor;
			if (!WAGlobal.OverheadSetup.AuthorOnTop)
			{
				if (row["Author"] != DBNull.Value)
				{
					page.TextAlignment = TextAlignment.Center;
					page.DrawText((string)row["Author"], page.Margins.Left, footY, pageWidth, pageHeight);
					footY += page.MeasureText("blah").Height;
				}
			}
			if (row["Copyright"] != DBNull.Value)
			{
				page.TextAlignment = TextAlignment.Center;
				page.DrawText((string) row["Copyright"], page.Margins.Left, footY, pageWidth, pageHeight);
				if (!(string.IsNullOrEmpty(WAGlobal.Instance.CCLINrString)))
				{
					footY += page.MeasureText("blah").Height;
					page.DrawText(WAGlobal.Instance.CCLINrString, page.Margins.Left, footY, pageWidth, pageHeight);
				}
			}
			Document.Pages.Add(page);
		}
		/// <summary>
		/// A &lt;b&gt; or &lt;i&gt; prefix, compared case-insensitively, selects the bold or italic
		/// lyric font, and any other line uses the plain lyric font. The colour is always the lyric
		/// colour.
		/// </summary>
		private void GetLineFont(Page page, string line)
		{
			if (line.StartsWith(";", StringComparison.OrdinalIgnoreCase))
			{
				page.Font = italicLyricFont;
				page.ForeColor = lyricColor;
			}
			if (line.StartsWith("<b>", StringComparison.OrdinalIgnoreCase))
			{
				page.Font = boldLyricFont;
				page.ForeColor = lyricColor;
			}
			else if (line.StartsWith("<i>", StringComparison.OrdinalIgnoreCase))
			{
				page.Font = italicLyricFont;
				page.ForeColor = lyricColor;
			}
			else
			{
				page.Font = lyricFont;
				page.ForeColor = lyricColor;
			}
		}
		/// <summary>
		/// Strips the one-character ; prefix or the three-character &lt;b&gt; or &lt;i&gt; prefix,
		/// so the marker itself is not printed.
		/// </summary>
		private string FixLine(string line)
		{
			if (line.StartsWith(";", StringComparison.OrdinalIgnoreCase))
			{
				return line.Substring(1);
			}
			if (line.StartsWith("<b>", StringComparison.OrdinalIgnoreCase))
			{
				return line.Substring(3);
			}
			if (line.StartsWith("<i>", StringComparison.OrdinalIgnoreCase))
			{
				return line.Substring(3);
			}
			return line;
		}

		private void PrintOneSong(DataRow row)
		{
			currentPage = 0;
			float y = 0;
			UpdateLyrics(row);

			// Generate the first page and setup the page height
			Page page = AddNewPage(row, ref y);
			SetPageHeight(page, row);

			// Layout the lyrics
			foreach (string line in Lyrics)
			{
				if (line.StartsWith("[PAGE]"))
				{
					// finish the page
					FinishPage(page, row);

					// start a new page
					page = AddNewPage(row, ref y);
				}
				else
				{
					// See if this line will fit on this page
					GetLineFont(page, line);
					float fontHeight = page.MeasureText(line).Height;
					// Hack adapted to AR2.2
					if (Global.FEqual(fontHeight, 0f))
						fontHeight = page.MeasureText(" ").Height;
					// Example: with pageHeight 9.4, y at 9.3 and a line height of 0.2, the line
					// moves to a new page. Its font is applied again because AddNewPage leaves the
					// title or copy font selected.
					if (fontHeight > pageHeight - y)
					{
						// finish the present page
						FinishPage(page, row);

						// start a new page
						page = AddNewPage(row, ref y);
						GetLineFont(page, line);
					}
					page.TextAlignment = WAGlobal.OverheadSetup.CenterLyrics ? TextAlignment.Center : TextAlignment.Left;
					string fixLine = FixLine(line);
					page.DrawText(fixLine, page.Margins.Left, y, pageWidth, pageHeight);
					y += fontHeight;
				}
			}

			// Set the footer details
			FinishPage(page, row);
		}
		
		private void OverheadPrint2_ReportStart(object sender, EventArgs e)
		{
			Document.Pages.Clear();

			// Initialise the layout parameters
			InitializeReport();

			// Get all the song information
			RetrieveData();

			// print each page
			foreach (DataRow row in dataTable.Rows)
			{
				PrintOneSong(row);
			}

		}

		private void OverheadPrint2_ReportEnd(object sender, EventArgs e)
		{
			// This removes the blank page added at the end by Active reports - the last one tends to be a duplicate of the previous page
			if (Document.Pages.Count > 0)
				Document.Pages.RemoveAt(Document.Pages.Count-1);
		}
		#endregion
		#region Finalization
		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
		}
		#endregion
		#region ActiveReport Designer generated code
		/// <summary>
		/// Besides the empty sections and the page size, this wires ReportStart and ReportEnd,
		/// which do all the page building and remove the trailing page.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(OverheadPrint2));
			pageHeader = new GrapeCity.ActiveReports.SectionReportModel.PageHeader();
			detail = new GrapeCity.ActiveReports.SectionReportModel.Detail();
			pageFooter = new GrapeCity.ActiveReports.SectionReportModel.PageFooter();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			// 
			// pageHeader
			// 
			pageHeader.Height = 0.25F;
			pageHeader.Name = "pageHeader";
			// 
			// detail
			// 
			detail.ColumnSpacing = 0F;
			detail.Height = 2F;
			detail.Name = "detail";
			// 
			// pageFooter
			// 
			pageFooter.Height = 0.25F;
			pageFooter.Name = "pageFooter";
			// 
			// OverheadPrint2
			// 
			MasterReport = false;
			PageSettings.PaperHeight = 11F;
			PageSettings.PaperWidth = 8.5F;
			Sections.Add(pageHeader);
			Sections.Add(detail);
			Sections.Add(pageFooter);
			StyleSheet.Add(new DDCssLib.StyleSheetRule("font-family: Arial; font-style: normal; text-decoration: none; font-weight: normal; font-size: 10pt; color: Black; ", "Normal"));
			StyleSheet.Add(new DDCssLib.StyleSheetRule("font-size: 16pt; font-weight: bold; ", "Heading1", "Normal"));
			StyleSheet.Add(new DDCssLib.StyleSheetRule("font-family: Times New Roman; font-size: 14pt; font-weight: bold; font-style: italic; ", "Heading2", "Normal"));
			StyleSheet.Add(new DDCssLib.StyleSheetRule("font-size: 13pt; font-weight: bold; ", "Heading3", "Normal"));
			ReportEnd += new EventHandler(OverheadPrint2_ReportEnd);
			ReportStart += new EventHandler(OverheadPrint2_ReportStart);
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
		}
		#endregion
	}
}
