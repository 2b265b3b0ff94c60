/*
 * Builds a printable set list for one set by drawing text straight onto report pages instead of
 * using bound report controls. When the report starts, it loads the set row, its song entries and
 * its members into a dsSetList and copies fonts, colors and page sizes from the global set-list
 * setup. It then prints the header, the optional members, the songs and the optional notes,
 * repeating that block CopiesPerPage times while one shared y position moves down the page.
 * PrintSongs and PrintNotes can add the filled page to the document and carry on on a new one, so
 * they take the current page by ref. When the report ends, the last page is removed from the
 * document again.
 */
namespace WA
{
  using System;
  using System.ComponentModel;
  using System.Drawing;
  using GrapeCity.ActiveReports;
  using GrapeCity.ActiveReports.Document;
  using System.Data.Common;

  public class SetList2 : SectionReport
  {
    // Members
    private readonly WAGlobal WAGlobal = WAGlobal.Instance;
    /// <summary>
    /// The three adapters and the dataset are created only by the Guid constructor; the
    /// parameterless constructor runs just the designer setup.
    /// </summary>
    private readonly DbDataAdapter daSets;
    private readonly DbDataAdapter daSetSongs;
    private readonly DbDataAdapter daSetMembers;
    private readonly dsSetList dataSet;

    private Font headerFont;
    private Font songFont;
    private Font commentFont;
    private Font freeTextFont;

    private Color headerColor;
    private Color songColor;
    private Color commentColor;
    private Color freeTextColor;

    /// <summary>
    /// Measured once in ReportStart from a space in the song font, so every row, heading and gap
    /// moves y by this same step even while another font is active.
    /// </summary>
    private float songHeight;				// height of a song line
    private float pageHeight;				// height we can use per page = PageHeight
    /// <summary>
    /// Before drawing, each page-break check compares y plus the space still needed against this
    /// value.
    /// </summary>
    private float pageEnd;					// where we end on a page
    private float pageWidth;				// maximum with we can use inclusive margins = PageWidth

    /// <summary>
    /// Put into the WHERE clause of every query in RetrieveData.
    /// </summary>
    private readonly Guid setID;

    public SetList2()
    {
      //
      // Required for Windows Form Designer support
      //
      InitializeComponent();
    }
    public SetList2(Guid setID)
      : this()
    {
      this.setID = setID;
      Name = "Set List";

      this.daSets = ALROREN.Shared.DatabaseUtils.Provider.CreateDataAdapter();
      this.daSets.SelectCommand = ALROREN.Shared.DatabaseUtils.Provider.CreateCommand();
      this.daSetSongs = ALROREN.Shared.DatabaseUtils.Provider.CreateDataAdapter();
      this.daSetSongs.SelectCommand = ALROREN.Shared.DatabaseUtils.Provider.CreateCommand();
      this.daSetMembers = ALROREN.Shared.DatabaseUtils.Provider.CreateDataAdapter();
      this.daSetMembers.SelectCommand = ALROREN.Shared.DatabaseUtils.Provider.CreateCommand();
      this.dataSet = new dsSetList();
    }

    /// <summary>
    /// The three tables are emptied before filling, so running the report again replaces the rows
    /// instead of adding to them.
    /// </summary>
    private void RetrieveData()
    {
      string setsSql = @"select SetID,Descr,SetDate,S.Notes,M.FullName as Leader from WA5Sets S left join WA5Member M on S.LeaderID=M.MemberID where SetID = '{0}'";
      string setSongsSql = @"select * from WA5SetSng SS left outer join WA5Songs S on S.SongID=SS.SongID where SetID = '{0}' order by ListPos";
      string setMembersSql = @"select * from WA5SetMem SM left join WA5Member M on SM.MemberID=M.MemberID where SetID = '{0}' order by ListPos";

      this.daSets.SelectCommand.Connection = ALROREN.Shared.DatabaseUtils.Connection;
      this.daSets.SelectCommand.CommandText = string.Format(setsSql, this.setID);
      this.daSetSongs.SelectCommand.Connection = ALROREN.Shared.DatabaseUtils.Connection;
      this.daSetSongs.SelectCommand.CommandText = string.Format(setSongsSql, this.setID);
      this.daSetMembers.SelectCommand.Connection = ALROREN.Shared.DatabaseUtils.Connection;
      this.daSetMembers.SelectCommand.CommandText = string.Format(setMembersSql, this.setID);

      this.dataSet.WA5Sets.Rows.Clear();
      this.dataSet.WA5SetSng.Rows.Clear();
      this.dataSet.WA5SetMem.Rows.Clear();

      // during fill a song ID can be filled that doesn't exist.
      dataSet.EnforceConstraints = false;
      try
      {
        this.daSets.Fill(dataSet.WA5Sets);
        this.daSetSongs.Fill(dataSet.WA5SetSng);
        this.daSetMembers.Fill(dataSet.WA5SetMem);
      }
      catch (Exception ex)
      {
        // The fills run in order, so the row counts show how far loading got; for example "1-0-0"
        // means the set row loaded and the song fill failed. After the message, the report goes on
        // with whatever rows were loaded.
        ALROREN.Shared.CAMessageBox.DisplayError(string.Format("Failed to retrieve data {0}-{1}-{2}\r\n{3}",
          this.dataSet.WA5Sets.Rows.Count, dataSet.WA5SetSng.Rows.Count, dataSet.WA5SetMem.Rows.Count,
          ex.Message));
      }
      // Entries with a null or empty SongID are free text with no joined song, so their TheText is
      // copied into Title. PrintSongs then draws it in the title column like a song.
      foreach (dsSetList.WA5SetSngRow setSong in this.dataSet.WA5SetSng.Rows)
      {
        if (setSong.IsSongIDNull() || setSong.SongID == Guid.Empty)
        {
          if (!setSong.IsTheTextNull())
          {
            setSong.Title = setSong.TheText;
          }
        }
      }
    }

    /// <summary>
    /// Cloning the fonts gives the report its own Font objects, separate from the shared setup.
    /// pageEnd reads PageSettings only after the helper call, so it reflects what that call
    /// applied. For example, an 11-inch paper with a 0.5-inch bottom margin gives pageEnd = 11 -
    /// 0.5 - 0.25 = 10.25.
    /// </summary>
    private void InitializeReport()
    {
      this.headerFont = (Font)WAGlobal.SetListSetup.Header.Font.Clone();
      this.songFont = (Font)WAGlobal.SetListSetup.Song.Font.Clone();
      this.commentFont = (Font)WAGlobal.SetListSetup.Comments.Font.Clone();
      this.freeTextFont = (Font)WAGlobal.SetListSetup.FreeText.Font.Clone();
      this.headerColor = WAGlobal.SetListSetup.Header.Color;
      this.songColor = WAGlobal.SetListSetup.Song.Color;
      this.commentColor = WAGlobal.SetListSetup.Comments.Color;
      this.freeTextColor = WAGlobal.SetListSetup.FreeText.Color;

      ActiveReportHelper.GlobalPageSettingsToReportPageSettings(this, WAGlobal.SetListSetup.Margins);
      this.pageHeight = ActiveReportHelper.PageHeight - 0.25F;
      this.pageEnd = PageSettings.PaperHeight - PageSettings.Margins.Bottom - 0.25f; // leave some margin with three column headers
      this.pageWidth = ActiveReportHelper.PageWidth;
    }

    /// <summary>
    /// Reads Rows[0], so WA5Sets must hold the set row. Each field that is present gets its own
    /// line, and y moves by the height of a space in the header font. Nothing here checks pageEnd.
    /// </summary>
    private void PrintHeader(GrapeCity.ActiveReports.Document.Section.Page curPage, ref float y)
    {
      curPage.Font = this.headerFont;
      curPage.ForeColor = this.headerColor;
      float left = curPage.Margins.Left;

      dsSetList.WA5SetsRow setRow = (dsSetList.WA5SetsRow)this.dataSet.WA5Sets.Rows[0];
      if (!setRow.IsDescrNull())
      {
        curPage.DrawText("Description: " + setRow.Descr, left, y, this.pageWidth, this.pageHeight);
        y += curPage.MeasureText(" ").Height;
      }
      if (!setRow.IsSetDateNull())
      {
        curPage.DrawText("Date: " + setRow.SetDate.ToLongDateString(), left, y, this.pageWidth, this.pageHeight);
        y += curPage.MeasureText(" ").Height;
      }
      if (WAGlobal.SetListSetup.IncludeLeader && !setRow.IsLeaderNull())
      {
        curPage.DrawText("Leader: " + setRow.Leader, left, y, this.pageWidth, this.pageHeight);
        y += curPage.MeasureText(" ").Height;
      }
    }

    /// <summary>
    /// The columns are enabled by the same setup flags as in PrintSongs, so the headings line up
    /// with the data. x moves only past the columns that are printed, and y moves only when
    /// headings are printed. The roadmap heading takes whatever width is left.
    /// </summary>
    private void PrintSongColumnHeaders(GrapeCity.ActiveReports.Document.Section.Page curPage, ref float y,
      float[] rowWidths, ref float x)
    {
      if (WAGlobal.SetListSetup.PrintColumnHeaders)
      {
        if (WAGlobal.SetListSetup.IncludeNumbers)
        {
          curPage.DrawText("Num", x, y, rowWidths[0], this.songHeight);
          x += rowWidths[0];
        }
        curPage.DrawText("Set Items ", x, y, rowWidths[1], this.songHeight);
        x += rowWidths[1];
        if (WAGlobal.SetListSetup.IncludeKey)
        {
          curPage.DrawText("Key ", x, y, rowWidths[2], this.songHeight);
          x += rowWidths[2];
        }
        if (WAGlobal.SetListSetup.IncludeTime)
        {
          curPage.DrawText("Time ", x, y, rowWidths[3], this.songHeight);
          x += rowWidths[3];
        }
        if (WAGlobal.SetListSetup.IncludeRoadmap)
        {
          curPage.DrawText("Roadmap ", x, y, pageWidth - x, this.songHeight);
        }
        y += this.songHeight;
      }
    }

    private void PrintSongs(ref GrapeCity.ActiveReports.Document.Section.Page curPage, ref float y)
    {
      // Column widths in inches, in the order number, title, key, time. The roadmap column instead
      // gets pageWidth minus the current x.
      float[] rowWidths = new float[] { 0.4f, 3.5f, 0.58f, 0.67f, 1.33f };
      curPage.Font = new Font(this.songFont, FontStyle.Bold);
      curPage.ForeColor = this.songColor;
      float x = curPage.Margins.Left;

      // Leaves one blank line between what came before and the song block.
      y += this.songHeight;
      PrintSongColumnHeaders(curPage, ref y, rowWidths, ref x);

      foreach (dsSetList.WA5SetSngRow setSong in dataSet.WA5SetSng.Rows)
      {
        // A new page is needed when fewer than two lines fit. For example, with songHeight 0.2 and
        // pageEnd 10.25, a y of 9.9 breaks the page because 9.9 + 0.4 = 10.3.
        if (y + this.songHeight * 2 > this.pageEnd)
        {
          // The filled page is added to the document before it is replaced. curPage is a ref
          // parameter, so the caller keeps drawing on the new page.
          Document.Pages.Add(curPage);
          curPage = ActiveReportHelper.NewPage(this);
          y = curPage.Margins.Top;
        }
        // Free-text entries use the free-text font and color; entries linked to a song use the
        // song font and color, which also replaces the bold heading font.
        if (setSong.IsSongIDNull() || setSong.SongID == Guid.Empty)
        {
          curPage.Font = this.freeTextFont;
          curPage.ForeColor = this.freeTextColor;
        }
        else
        {
          curPage.Font = this.songFont;
          curPage.ForeColor = this.songColor;
        }
        x = curPage.Margins.Left;
        // A title of exactly "---" draws a horizontal line halfway down the row, across the full
        // page width, instead of the columns.
        if (!setSong.IsTitleNull() && setSong.Title == "---")
        {
          float height = this.songHeight / 2;
          curPage.DrawLine(x, y + height, x + this.pageWidth, y + height);
        }
        else
        {
          if (WAGlobal.SetListSetup.IncludeNumbers)
          {
            if (!setSong.IsSongNrNull())
            {
              curPage.DrawText(setSong.SongNr, x, y, rowWidths[0], this.songHeight);
            }
            x += rowWidths[0];
          }
          if (!setSong.IsTitleNull())
          {
            curPage.DrawText(setSong.Title, x, y, rowWidths[1], this.songHeight);
          }
          x += rowWidths[1];
          if (WAGlobal.SetListSetup.IncludeKey)
          {
            if (!setSong.IsPriKeyNull())
            {
              curPage.DrawText(setSong.PriKey, x, y, rowWidths[2], this.songHeight);
            }
            x += rowWidths[2];
          }
          if (WAGlobal.SetListSetup.IncludeTime)
          {
            if (!setSong.IsTimeSigNull())
            {
              curPage.DrawText(setSong.TimeSig, x, y, rowWidths[3], this.songHeight);
            }
            x += rowWidths[3];
          }
          if (WAGlobal.SetListSetup.IncludeRoadmap)
          {
            if (!setSong.IsRoadmapNull())
            {
              curPage.DrawText(setSong.Roadmap, x, y, this.pageWidth - x, this.songHeight);
            }
          }
        }
        y += this.songHeight;
        // Comments are indented 0.5 inch and measured at the reduced width. This gives the height
        // of the wrapped text, and y moves by exactly that height.
        if (WAGlobal.SetListSetup.IncludeComments && !setSong.IsCommentsNull())
        {
          curPage.Font = this.commentFont;
          curPage.ForeColor = this.commentColor;
          SizeF size = curPage.MeasureParagraphHeight(setSong.Comments, this.pageWidth - 0.5f);
          curPage.DrawText(setSong.Comments, curPage.Margins.Left + 0.5f, y, size.Width, size.Height);
          y += size.Height;
        }
      }
    }

    /// <summary>
    /// The name column is a fixed 3.5 inches wide and the role column takes the rest of the page
    /// width. Each member takes exactly one line.
    /// </summary>
    private void PrintMembers(GrapeCity.ActiveReports.Document.Section.Page curPage, ref float y)
    {
      curPage.Font = new Font(this.songFont, FontStyle.Bold);
      curPage.ForeColor = this.songColor;
      float x = curPage.Margins.Left;

      // Leaves a blank line before the member block.
      y += this.songHeight;
      if (WAGlobal.SetListSetup.PrintColumnHeaders)
      {
        curPage.DrawText("Name ", x, y, 3.5f, this.pageHeight);
        curPage.DrawText("Role ", x + 3.5f, y, pageWidth - (x + 3.5f), this.pageHeight);
        y += this.songHeight;
      }
      curPage.Font = this.songFont;
      foreach (dsSetList.WA5SetMemRow setMember in dataSet.WA5SetMem.Rows)
      {
        if (!setMember.IsFullNameNull())
        {
          curPage.DrawText(setMember.FullName, x, y, 3.5f, this.songHeight);
        }
        if (!setMember.IsRoleNull())
        {
          curPage.DrawText(setMember.Role, x + 3.5f, y, pageWidth - (x + 3.5f), this.songHeight);
        }
        y += this.songHeight;
      }
    }

    /// <summary>
    /// Measures the wrapped notes at full page width in the song font. For example, songHeight 0.2
    /// and notes 0.6 tall give 1.2. Call it only when Notes is not null, as PrintNotes does.
    /// </summary>
    private float NoteSizeNeeded(GrapeCity.ActiveReports.Document.Section.Page curPage, dsSetList.WA5SetsRow row)
    {
      curPage.Font = this.songFont;
      SizeF size = curPage.MeasureParagraphHeight(row.Notes, this.pageWidth);

      // two blank lines, title, notes
      return this.songHeight * 3 + size.Height;
    }

    private void PrintNotes(ref GrapeCity.ActiveReports.Document.Section.Page curPage, ref float y)
    {
      curPage.Font = this.songFont;
      curPage.ForeColor = this.songColor;

      dsSetList.WA5SetsRow setRow = (dsSetList.WA5SetsRow)this.dataSet.WA5Sets.Rows[0];
      if (!setRow.IsNotesNull())
      {
        // If the whole notes block does not fit, it starts at the top margin of a new page without
        // the blank lines, so it is never split across pages.
        if (y + NoteSizeNeeded(curPage, setRow) > this.pageEnd)
        {
          Document.Pages.Add(curPage);
          curPage = ActiveReportHelper.NewPage(this);
          y = curPage.Margins.Top;
        }
        else
        {
          y += this.songHeight * 2;
        }
        curPage.Font = new Font(this.songFont, FontStyle.Bold);
        curPage.DrawText("Notes", curPage.Margins.Left, y, this.pageWidth, this.songHeight);
        y += this.songHeight;

        curPage.Font = this.songFont;
        SizeF size = curPage.MeasureParagraphHeight(setRow.Notes, this.pageWidth);
        curPage.DrawText(setRow.Notes, curPage.Margins.Left, y, size.Width, size.Height);
        y += size.Height;
      }
    }

    /// <summary>
    /// The steps run in a fixed order. The songFont used to measure songHeight exists only after
    /// InitializeReport has run, and every print method relies on songHeight. Each copy continues
    /// at the current y, followed by a two-line gap. A CopiesPerPage of zero leaves only one empty
    /// page.
    /// </summary>
    private void SetList2_ReportStart(object sender, EventArgs e)
    {
      Document.Pages.Clear();
      RetrieveData();
      InitializeReport();
      GrapeCity.ActiveReports.Document.Section.Page curPage = ActiveReportHelper.NewPage(this);
      curPage.Font = this.songFont;
      this.songHeight = curPage.MeasureText(" ").Height;
      float y = curPage.Margins.Top;
      for (int i = 1; i <= WAGlobal.SetListSetup.CopiesPerPage; i++)
      {
        PrintHeader(curPage, ref y);
        if (WAGlobal.SetListSetup.IncludeMembers)
        {
          PrintMembers(curPage, ref y);
        }
        PrintSongs(ref curPage, ref y);
        if (WAGlobal.SetListSetup.IncludeNotes)
        {
          PrintNotes(ref curPage, ref y);
        }
        y += this.songHeight * 2;
      }
      // Earlier pages were added by the page breaks in PrintSongs and PrintNotes; the page still
      // being drawn is added here.
      Document.Pages.Add(curPage);
    }

    private void SetList2_ReportEnd(object sender, System.EventArgs e)
    {
      // need to pop off the last inserted page to prevent extra pages from being printed
      Document.Pages.RemoveAt(Document.Pages.Count - 1);
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      base.Dispose(disposing);
    }

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(SetList2));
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
      // SetList2
      // 
      this.MasterReport = false;
      this.PageSettings.PaperHeight = 11F;
      this.PageSettings.PaperWidth = 8.5F;
      this.Sections.Add(this.pageHeader);
      this.Sections.Add(this.detail);
      this.Sections.Add(this.pageFooter);
      this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-family: Arial; font-style: normal; text-decoration: none; font-weigh" +
  "t: normal; font-size: 10pt; color: Black; ", "Normal"));
      this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-size: 16pt; font-weight: bold; ", "Heading1", "Normal"));
      this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-family: Times New Roman; font-size: 14pt; font-weight: bold; font-sty" +
  "le: italic; ", "Heading2", "Normal"));
      this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-size: 13pt; font-weight: bold; ", "Heading3", "Normal"));
      this.ReportEnd += new System.EventHandler(this.SetList2_ReportEnd);
      this.ReportStart += new System.EventHandler(this.SetList2_ReportStart);
      ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
    }
    private GrapeCity.ActiveReports.SectionReportModel.PageHeader pageHeader;
    private GrapeCity.ActiveReports.SectionReportModel.Detail detail;
    private GrapeCity.ActiveReports.SectionReportModel.PageFooter pageFooter;
  }
}
