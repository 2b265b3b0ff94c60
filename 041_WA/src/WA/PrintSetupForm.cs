/*
 * Lets the user edit print settings for each kind of printout, using one tab page per report type
 * and the shared setup objects on WAGlobal. Each page has an Init method that copies the stored
 * settings into its controls and a Done method that writes the controls back. When the user
 * switches tabs, the page being left is saved through its Done method, and then the page being
 * entered is loaded through its Init method. DoneMargins is the common path for the margin boxes
 * and orientation group that every page has.
 */
using ALROREN.Shared;
using DevExpress.XtraEditors;
using System;
using System.Windows.Forms;

namespace WA
{
	public partial class PrintSetupForm : XtraForm
	{
        private void InitSongReportPage()
        {
            // "0.00" uses the current culture, so 0.5 shows as "0.50", or as "0,50" where the
            // comma is the decimal mark. DoneMargins parses with the same culture, so an unedited
            // value reads back to what was stored.
            teSongRLMargin.Text = WAGlobal.SongReportSetup.Margins.Left.ToString("0.00");
            teSongRRMargin.Text = WAGlobal.SongReportSetup.Margins.Right.ToString("0.00");
            teSongRTMargin.Text = WAGlobal.SongReportSetup.Margins.Top.ToString("0.00");
            teSongRBMargin.Text = WAGlobal.SongReportSetup.Margins.Bottom.ToString("0.00");
            // Orientation is kept as the radio group's item index, so the order of items in the
            // group sets what each stored number means.
            rgSongROrientation.SelectedIndex = WAGlobal.SongReportSetup.Margins.Orientation;
        }

        private void InitTeamReportPage()
        {
            teTeamLMargin.Text = WAGlobal.TeamReportSetup.Margins.Left.ToString("0.00");
            teTeamRMargin.Text = WAGlobal.TeamReportSetup.Margins.Right.ToString("0.00");
            teTeamTMargin.Text = WAGlobal.TeamReportSetup.Margins.Top.ToString("0.00");
            teTeamBMargin.Text = WAGlobal.TeamReportSetup.Margins.Bottom.ToString("0.00");
            rgTeamOrientation.SelectedIndex = WAGlobal.TeamReportSetup.Margins.Orientation;
        }

        private void InitCCLIReportPage()
        {
            teCCLILMargin.Text = WAGlobal.CCLIReportSetup.Margins.Left.ToString("0.00");
            teCCLIRMargin.Text = WAGlobal.CCLIReportSetup.Margins.Right.ToString("0.00");
            teCCLITMargin.Text = WAGlobal.CCLIReportSetup.Margins.Top.ToString("0.00");
            teCCLIBMargin.Text = WAGlobal.CCLIReportSetup.Margins.Bottom.ToString("0.00");
            rgCCLIOrientation.SelectedIndex = WAGlobal.CCLIReportSetup.Margins.Orientation;
            // The date edits take the stored dates as they are; DoneCCLIReportPage writes them
            // back without checking that the begin date comes before the end date.
            deCCLIBeginDate.DateTime = WAGlobal.CCLIReportSetup.BeginDate;
            deCCLIEndDate.DateTime = WAGlobal.CCLIReportSetup.EndDate;
        }

        /// <summary>
        /// Margins are parsed with the current culture. A margin whose text is not a number keeps
        /// its stored value, and the rest of the page is still saved.
        /// </summary>
        private static void DoneMargins(MarginSetup margins, TextEdit left, TextEdit right, TextEdit top, TextEdit bottom, RadioGroup orientation)
        {
            // One variable is reused for all four parses. Each stored margin changes only when its
            // own parse succeeds, so the zero that a failed TryParse leaves behind is never
            // written.
            float margin;
            if (float.TryParse(left.Text, out margin))
                margins.Left = margin;
            if (float.TryParse(right.Text, out margin))
                margins.Right = margin;
            if (float.TryParse(top.Text, out margin))
                margins.Top = margin;
            if (float.TryParse(bottom.Text, out margin))
                margins.Bottom = margin;
            // Orientation is written with no check, so whatever index the group reports, including
            // -1 when nothing is selected, is stored.
            margins.Orientation = orientation.SelectedIndex;
        }

        private void DoneOverheadPage()
        {
            DoneMargins(WAGlobal.OverheadSetup.Margins, teOverLMargin, teOverRMargin, teOverTMargin, teOverBMargin, rgOverOrientation);

            // Each font button carries its FontSetup in Tag, and the result of Clone is stored
            // rather than the Tag object itself. A null Tag fails at the Clone call, and a Tag of
            // another type fails at the cast.
            WAGlobal.OverheadSetup.Title = ((FontSetup)beOverTitle.Tag).Clone();
            WAGlobal.OverheadSetup.Lyric = ((FontSetup)beOverLyrics.Tag).Clone();
            WAGlobal.OverheadSetup.Copy = ((FontSetup)beOverCopy.Tag).Clone();

            // Check boxes are written back every time, whether or not the user changed them.
            WAGlobal.OverheadSetup.TitleInCaps = ceOverTitleInCaps.Checked;
            WAGlobal.OverheadSetup.LeftJustifyTitle = ceOverLeftJustifyTitle.Checked;
            WAGlobal.OverheadSetup.AuthorOnTop = ceOverAuthorOnTop.Checked;
            WAGlobal.OverheadSetup.DividerLines = ceOverDividerLines.Checked;
            WAGlobal.OverheadSetup.CenterLyrics = ceOverCenterLyrics.Checked;
            WAGlobal.OverheadSetup.IncludeNumbers = ceOverIncludeNumbers.Checked;
        }

        private void DoneLeadSheetPage()
        {
            DoneMargins(WAGlobal.LeadSheetSetup.Margins, teLeadLMargin, teLeadRMargin, teLeadTMargin, teLeadBMargin, rgLeadOrientation);

            WAGlobal.LeadSheetSetup.TitleInCaps = ceLeadTitleInCaps.Checked;
            WAGlobal.LeadSheetSetup.LeftJustifyTitle = ceLeadLeftJustifyTitle.Checked;
            WAGlobal.LeadSheetSetup.AuthorOnTop = ceLeadAuthorOnTop.Checked;
            WAGlobal.LeadSheetSetup.DividerLines = ceLeadDividerLines.Checked;
            WAGlobal.LeadSheetSetup.IncludeNumbers = ceLeadIncludeNumbers.Checked;
            WAGlobal.LeadSheetSetup.IncludeCharts = ceLeadIncludeChordCharts.Checked;
            WAGlobal.LeadSheetSetup.IncludeNotes = ceLeadIncludeSongNotes.Checked;
            WAGlobal.LeadSheetSetup.IncludeComments = ceLeadIncludeComments.Checked;
            WAGlobal.LeadSheetSetup.IncludeRoadmap = ceLeadIncludeRoadmap.Checked;
            // As with the margins, a gutter whose text is not a float leaves the stored gutter
            // unchanged.
            if (float.TryParse(teLeadGutter.Text, out var gutter))
                WAGlobal.LeadSheetSetup.Gutter = gutter;
            // A column count that is not a whole number, such as "2.5", keeps its stored value.
            if (int.TryParse(teLeadColumns.Text, out var columns))
                WAGlobal.LeadSheetSetup.NrColumns = columns;
        }

        private void DoneSetListPage()
        {
            DoneMargins(WAGlobal.SetListSetup.Margins, teSetLMargin, teSetRMargin, teSetTMargin, teSetBMargin, rgSetOrientation);
            // Copies per page must be a whole number from 0 to 255; any other text keeps the
            // stored value.
            if (byte.TryParse(teSetCopiesPage.Text, out var copies))
                WAGlobal.SetListSetup.CopiesPerPage = copies;
            // These flags are saved even if the copies text failed to parse above; a bad field
            // never stops the rest of the page from saving.
            WAGlobal.SetListSetup.IncludeLeader = ceSetIncludeLeader.Checked;
            WAGlobal.SetListSetup.IncludeNumbers = ceSetIncludeNumbers.Checked;
            WAGlobal.SetListSetup.IncludeKey = ceSetIncludeKey.Checked;
            WAGlobal.SetListSetup.IncludeTime = ceSetIncludeTime.Checked;
            WAGlobal.SetListSetup.IncludeRoadmap = ceSetIncludeRoadmap.Checked;
            WAGlobal.SetListSetup.IncludeMembers = ceSetIncludeMembers.Checked;
            WAGlobal.SetListSetup.IncludeNotes = ceSetIncludeNotes.Checked;
            WAGlobal.SetListSetup.PrintColumnHeaders = ceSetPrintColumnHeaders.Checked;
            WAGlobal.SetListSetup.IncludeComments = ceSetIncludeComments.Checked;
        }

        private void DoneSongsheetPage()
        {
            DoneMargins(WAGlobal.SongSheetSetup.Margins, teSongSLMargin, teSongSRMargin, teSongSTMargin, teSongSBMargin, rgSongSOrientation);

            // Control names and property names differ on this page: the per-column check box sets
            // KeepSongsTogether, and the markers check box sets IncludePresent.
            WAGlobal.SongSheetSetup.KeepTogetherPage = ceSongSKeepTogetherPage.Checked;
            WAGlobal.SongSheetSetup.KeepSongsTogether = ceSongSKeepTogetherColumn.Checked;
            WAGlobal.SongSheetSetup.StaggerMargins = ceSongSStaggerMargins.Checked;
            WAGlobal.SongSheetSetup.IncludeChords = ceSongSIncludeChords.Checked;
            WAGlobal.SongSheetSetup.IncludeNumbers = ceSongSIncludeNumbers.Checked;
            WAGlobal.SongSheetSetup.ExcludeTitles = ceSongSExcludeTitles.Checked;
            WAGlobal.SongSheetSetup.IncludePresent = ceSongSIncludeMarkers.Checked;
            WAGlobal.SongSheetSetup.OneSongPerCol = ceSongSOneSongColumn.Checked;
            WAGlobal.SongSheetSetup.IncludeComments = ceSongSIncludeComments.Checked;
            WAGlobal.SongSheetSetup.IncludeRoadmap = ceSongSIncludeRoadmap.Checked;
            if (float.TryParse(teSongSGutter.Text, out var gutter))
                WAGlobal.SongSheetSetup.Gutter = gutter;
            if (int.TryParse(teSongSColumns.Text, out var columns))
                WAGlobal.SongSheetSetup.NrColumns = columns;
            // Sort order and lyric source are stored as raw radio indexes, so reordering the items
            // in either group changes the meaning of the stored values.
            WAGlobal.SongSheetSetup.SortOrder = rgSongSSortOrder.SelectedIndex;
            WAGlobal.SongSheetSetup.LyricsFrom = rgSongSTakeLyricsFrom.SelectedIndex;
        }

        private void DoneSongReportPage()
        {
            // The song, team and CCLI report pages have only margins and orientation in common,
            // and CCLI adds its date range.
            DoneMargins(WAGlobal.SongReportSetup.Margins, teSongRLMargin, teSongRRMargin, teSongRTMargin, teSongRBMargin, rgSongROrientation);
        }

        private void DoneTeamReportPage()
        {
            DoneMargins(WAGlobal.TeamReportSetup.Margins, teTeamLMargin, teTeamRMargin, teTeamTMargin, teTeamBMargin, rgTeamOrientation);
        }

        private void DoneCCLIReportPage()
        {
            DoneMargins(WAGlobal.CCLIReportSetup.Margins, teCCLILMargin, teCCLIRMargin, teCCLITMargin, teCCLIBMargin, rgCCLIOrientation);
            WAGlobal.CCLIReportSetup.BeginDate = deCCLIBeginDate.DateTime;
            WAGlobal.CCLIReportSetup.EndDate = deCCLIEndDate.DateTime;
        }

        /// <summary>
        /// The order is fixed: the page being left is written into WAGlobal before the next page
        /// reads from it. Either page may be null, as when no page was selected before, and then
        /// that half is skipped. A page that matches none of the listed tabs is neither saved nor
        /// loaded.
        /// </summary>
        private void UpdateOnPageChange(DevExpress.XtraTab.XtraTabPage prevPage, DevExpress.XtraTab.XtraTabPage nextPage)
        {
            if (prevPage != null)
            {
                if (prevPage == tpOverheads)
                    DoneOverheadPage();
                else if (prevPage == tpLeadSheets)
                    DoneLeadSheetPage();
                else if (prevPage == tpSongSheets)
                    DoneSongsheetPage();
                else if (prevPage == tpSetLists)
                    DoneSetListPage();
                else if (prevPage == tpSongReports)
                    DoneSongReportPage();
                else if (prevPage == tpTeamReports)
                    DoneTeamReportPage();
                else if (prevPage == tpCCLIReports)
                    DoneCCLIReportPage();
            }
            if (nextPage != null)
            {
                // Each branch reloads the controls from WAGlobal, so values typed on a page and
                // never saved are replaced with the stored ones when the page is entered again.
                if (nextPage == tpOverheads)
                    InitOverheadPage();
                else if (nextPage == tpLeadSheets)
                    InitLeadSheetPage();
                else if (nextPage == tpSongSheets)
                    InitSongsheetPage();
                else if (nextPage == tpSetLists)
                    InitSetListPage();
                else if (nextPage == tpSongReports)
                    InitSongReportPage();
                else if (nextPage == tpTeamReports)
                    InitTeamReportPage();
                else if (nextPage == tpCCLIReports)
                    InitCCLIReportPage();
            }
        }

        /// <summary>
        /// This handler runs on the Changing event, before the switch, so e.PrevPage is still the
        /// page being left and its controls still hold the user's input. The event is never
        /// cancelled, so a switch always goes ahead even when some text did not parse.
        /// </summary>
        private void tabControl_SelectedPageChanging(object sender, DevExpress.XtraTab.TabPageChangingEventArgs e)
        {
            UpdateOnPageChange(e.PrevPage, e.Page);
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            // Opens the compiled help file at a fixed topic id. HelpNavigator.TopicId takes the id
            // as a string, so the number is converted to "322".
            Help.ShowHelp(this, "WA.chm", HelpNavigator.TopicId, Convert.ToString(322));
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            // Close does not call any Done method itself.
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            // The components container is disposed only on an explicit dispose, not when this runs
            // from a finalizer, and the base class then releases the form.
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
