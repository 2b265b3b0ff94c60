using System;
using System.Windows.Forms;
using ALROREN.Shared;
using DevExpress.XtraEditors;

namespace WA
{
	/// <summary>
	/// The parts of the print setup form that its designer file lacks: the control fields, the
	/// constructor, and the Init*Page methods that fill a page from WAGlobal (the counterparts of
	/// the Done*Page methods that read it back).
	/// </summary>
	public partial class PrintSetupForm
	{
		private System.ComponentModel.IContainer components = null;
		private readonly WAGlobal WAGlobal = WAGlobal.Instance;

		internal DevExpress.XtraTab.XtraTabControl tabControl;
		internal DevExpress.XtraTab.XtraTabPage tpOverheads;
		internal DevExpress.XtraEditors.GroupControl gcOverFonts;
		internal DevExpress.XtraEditors.ButtonEdit beOverCopy;
		internal DevExpress.XtraEditors.ButtonEdit beOverLyrics;
		internal DevExpress.XtraEditors.ButtonEdit beOverTitle;
		internal DevExpress.XtraEditors.LabelControl labelControl8;
		internal DevExpress.XtraEditors.LabelControl labelControl7;
		internal DevExpress.XtraEditors.LabelControl labelControl6;
		internal DevExpress.XtraEditors.CheckEdit ceOverLeftJustifyTitle;
		internal DevExpress.XtraEditors.CheckEdit ceOverAuthorOnTop;
		internal DevExpress.XtraEditors.CheckEdit ceOverDividerLines;
		internal DevExpress.XtraEditors.CheckEdit ceOverCenterLyrics;
		internal DevExpress.XtraEditors.CheckEdit ceOverIncludeNumbers;
		internal DevExpress.XtraEditors.CheckEdit ceOverTitleInCaps;
		internal DevExpress.XtraEditors.LabelControl labelControl5;
		internal DevExpress.XtraEditors.RadioGroup rgOverOrientation;
		internal DevExpress.XtraEditors.GroupControl gcOverMargins;
		internal DevExpress.XtraEditors.TextEdit teOverBMargin;
		internal DevExpress.XtraEditors.TextEdit teOverTMargin;
		internal DevExpress.XtraEditors.TextEdit teOverRMargin;
		internal DevExpress.XtraEditors.TextEdit teOverLMargin;
		internal DevExpress.XtraEditors.LabelControl labelControl4;
		internal DevExpress.XtraEditors.LabelControl labelControl3;
		internal DevExpress.XtraEditors.LabelControl labelControl2;
		internal DevExpress.XtraEditors.LabelControl labelControl1;
		internal DevExpress.XtraTab.XtraTabPage tpLeadSheets;
		internal DevExpress.XtraEditors.TextEdit teLeadColumns;
		internal DevExpress.XtraEditors.TextEdit teLeadGutter;
		internal DevExpress.XtraEditors.LabelControl labelControl71;
		internal DevExpress.XtraEditors.LabelControl labelControl72;
		internal DevExpress.XtraEditors.CheckEdit ceLeadIncludeChordCharts;
		internal DevExpress.XtraEditors.CheckEdit ceLeadIncludeComments;
		internal DevExpress.XtraEditors.CheckEdit ceLeadIncludeRoadmap;
		internal DevExpress.XtraEditors.GroupControl groupControl1;
		internal DevExpress.XtraEditors.ButtonEdit beLeadCopy;
		internal DevExpress.XtraEditors.ButtonEdit beLeadLyrics;
		internal DevExpress.XtraEditors.ButtonEdit beLeadChords;
		internal DevExpress.XtraEditors.ButtonEdit beLeadTitle;
		internal DevExpress.XtraEditors.LabelControl labelControl64;
		internal DevExpress.XtraEditors.LabelControl labelControl9;
		internal DevExpress.XtraEditors.LabelControl labelControl10;
		internal DevExpress.XtraEditors.LabelControl labelControl11;
		internal DevExpress.XtraEditors.CheckEdit ceLeadLeftJustifyTitle;
		internal DevExpress.XtraEditors.CheckEdit ceLeadAuthorOnTop;
		internal DevExpress.XtraEditors.CheckEdit ceLeadDividerLines;
		internal DevExpress.XtraEditors.CheckEdit ceLeadIncludeNumbers;
		internal DevExpress.XtraEditors.CheckEdit ceLeadIncludeSongNotes;
		internal DevExpress.XtraEditors.CheckEdit ceLeadTitleInCaps;
		internal DevExpress.XtraEditors.LabelControl labelControl12;
		internal DevExpress.XtraEditors.RadioGroup rgLeadOrientation;
		internal DevExpress.XtraEditors.GroupControl groupControl2;
		internal DevExpress.XtraEditors.TextEdit teLeadBMargin;
		internal DevExpress.XtraEditors.TextEdit teLeadTMargin;
		internal DevExpress.XtraEditors.TextEdit teLeadRMargin;
		internal DevExpress.XtraEditors.TextEdit teLeadLMargin;
		internal DevExpress.XtraEditors.LabelControl labelControl13;
		internal DevExpress.XtraEditors.LabelControl labelControl14;
		internal DevExpress.XtraEditors.LabelControl labelControl15;
		internal DevExpress.XtraEditors.LabelControl labelControl16;
		internal DevExpress.XtraTab.XtraTabPage tpSetLists;
		internal DevExpress.XtraEditors.TextEdit teSetCopiesPage;
		internal DevExpress.XtraEditors.LabelControl labelControl57;
		internal DevExpress.XtraEditors.CheckEdit ceSetIncludeNotes;
		internal DevExpress.XtraEditors.CheckEdit ceSetPrintColumnHeaders;
		internal DevExpress.XtraEditors.CheckEdit ceSetIncludeComments;
		internal DevExpress.XtraEditors.GroupControl groupControl3;
		internal DevExpress.XtraEditors.ButtonEdit beSetComments;
		internal DevExpress.XtraEditors.ButtonEdit beSetSongItems;
		internal DevExpress.XtraEditors.ButtonEdit beSetNonSongItems;
		internal DevExpress.XtraEditors.ButtonEdit beSetHeader;
		internal DevExpress.XtraEditors.LabelControl labelControl65;
		internal DevExpress.XtraEditors.LabelControl labelControl66;
		internal DevExpress.XtraEditors.LabelControl labelControl67;
		internal DevExpress.XtraEditors.LabelControl labelControl68;
		internal DevExpress.XtraEditors.CheckEdit ceSetIncludeNumbers;
		internal DevExpress.XtraEditors.CheckEdit ceSetIncludeKey;
		internal DevExpress.XtraEditors.CheckEdit ceSetIncludeTime;
		internal DevExpress.XtraEditors.CheckEdit ceSetIncludeRoadmap;
		internal DevExpress.XtraEditors.CheckEdit ceSetIncludeMembers;
		internal DevExpress.XtraEditors.CheckEdit ceSetIncludeLeader;
		internal DevExpress.XtraEditors.LabelControl labelControl20;
		internal DevExpress.XtraEditors.RadioGroup rgSetOrientation;
		internal DevExpress.XtraEditors.GroupControl groupControl4;
		internal DevExpress.XtraEditors.TextEdit teSetBMargin;
		internal DevExpress.XtraEditors.TextEdit teSetTMargin;
		internal DevExpress.XtraEditors.TextEdit teSetRMargin;
		internal DevExpress.XtraEditors.TextEdit teSetLMargin;
		internal DevExpress.XtraEditors.LabelControl labelControl21;
		internal DevExpress.XtraEditors.LabelControl labelControl22;
		internal DevExpress.XtraEditors.LabelControl labelControl23;
		internal DevExpress.XtraEditors.LabelControl labelControl24;
		internal DevExpress.XtraTab.XtraTabPage tpSongSheets;
		internal DevExpress.XtraEditors.LabelControl labelControl70;
		internal DevExpress.XtraEditors.LabelControl labelControl69;
		internal DevExpress.XtraEditors.TextEdit teSongSColumns;
		internal DevExpress.XtraEditors.TextEdit teSongSGutter;
		internal DevExpress.XtraEditors.LabelControl labelControl40;
		internal DevExpress.XtraEditors.LabelControl labelControl19;
		internal DevExpress.XtraEditors.RadioGroup rgSongSTakeLyricsFrom;
		internal DevExpress.XtraEditors.RadioGroup rgSongSSortOrder;
		internal DevExpress.XtraEditors.CheckEdit ceSongSIncludeMarkers;
		internal DevExpress.XtraEditors.CheckEdit ceSongSOneSongColumn;
		internal DevExpress.XtraEditors.CheckEdit ceSongSIncludeComments;
		internal DevExpress.XtraEditors.CheckEdit ceSongSIncludeRoadmap;
		internal DevExpress.XtraEditors.GroupControl groupControl5;
		internal DevExpress.XtraEditors.ButtonEdit beSongSFooter;
		internal DevExpress.XtraEditors.ButtonEdit beSongSCopy;
		internal DevExpress.XtraEditors.ButtonEdit beSongSLyrics;
		internal DevExpress.XtraEditors.ButtonEdit beSongSChords;
		internal DevExpress.XtraEditors.ButtonEdit beSongSTitle;
		internal DevExpress.XtraEditors.LabelControl labelControl18;
		internal DevExpress.XtraEditors.LabelControl labelControl17;
		internal DevExpress.XtraEditors.LabelControl labelControl28;
		internal DevExpress.XtraEditors.LabelControl labelControl33;
		internal DevExpress.XtraEditors.LabelControl labelControl34;
		internal DevExpress.XtraEditors.CheckEdit ceSongSKeepTogetherPage;
		internal DevExpress.XtraEditors.CheckEdit ceSongSStaggerMargins;
		internal DevExpress.XtraEditors.CheckEdit ceSongSIncludeChords;
		internal DevExpress.XtraEditors.CheckEdit ceSongSIncludeNumbers;
		internal DevExpress.XtraEditors.CheckEdit ceSongSExcludeTitles;
		internal DevExpress.XtraEditors.CheckEdit ceSongSKeepTogetherColumn;
		internal DevExpress.XtraEditors.LabelControl labelControl35;
		internal DevExpress.XtraEditors.RadioGroup rgSongSOrientation;
		internal DevExpress.XtraEditors.GroupControl groupControl6;
		internal DevExpress.XtraEditors.TextEdit teSongSBMargin;
		internal DevExpress.XtraEditors.TextEdit teSongSTMargin;
		internal DevExpress.XtraEditors.TextEdit teSongSRMargin;
		internal DevExpress.XtraEditors.TextEdit teSongSLMargin;
		internal DevExpress.XtraEditors.LabelControl labelControl36;
		internal DevExpress.XtraEditors.LabelControl labelControl37;
		internal DevExpress.XtraEditors.LabelControl labelControl38;
		internal DevExpress.XtraEditors.LabelControl labelControl39;
		internal DevExpress.XtraTab.XtraTabPage tpSongReports;
		internal DevExpress.XtraEditors.GroupControl groupControl7;
		internal DevExpress.XtraEditors.ButtonEdit beSongRCaption;
		internal DevExpress.XtraEditors.ButtonEdit beSongRItems;
		internal DevExpress.XtraEditors.LabelControl labelControl41;
		internal DevExpress.XtraEditors.LabelControl labelControl42;
		internal DevExpress.XtraEditors.LabelControl labelControl43;
		internal DevExpress.XtraEditors.RadioGroup rgSongROrientation;
		internal DevExpress.XtraEditors.GroupControl groupControl8;
		internal DevExpress.XtraEditors.TextEdit teSongRBMargin;
		internal DevExpress.XtraEditors.TextEdit teSongRTMargin;
		internal DevExpress.XtraEditors.TextEdit teSongRRMargin;
		internal DevExpress.XtraEditors.TextEdit teSongRLMargin;
		internal DevExpress.XtraEditors.LabelControl labelControl44;
		internal DevExpress.XtraEditors.LabelControl labelControl45;
		internal DevExpress.XtraEditors.LabelControl labelControl46;
		internal DevExpress.XtraEditors.LabelControl labelControl47;
		internal DevExpress.XtraTab.XtraTabPage tpTeamReports;
		internal DevExpress.XtraEditors.GroupControl groupControl9;
		internal DevExpress.XtraEditors.ButtonEdit beTeamItems;
		internal DevExpress.XtraEditors.ButtonEdit beTeamCaption;
		internal DevExpress.XtraEditors.LabelControl labelControl49;
		internal DevExpress.XtraEditors.LabelControl labelControl50;
		internal DevExpress.XtraEditors.LabelControl labelControl51;
		internal DevExpress.XtraEditors.RadioGroup rgTeamOrientation;
		internal DevExpress.XtraEditors.GroupControl groupControl10;
		internal DevExpress.XtraEditors.TextEdit teTeamBMargin;
		internal DevExpress.XtraEditors.TextEdit teTeamTMargin;
		internal DevExpress.XtraEditors.TextEdit teTeamRMargin;
		internal DevExpress.XtraEditors.TextEdit teTeamLMargin;
		internal DevExpress.XtraEditors.LabelControl labelControl52;
		internal DevExpress.XtraEditors.LabelControl labelControl53;
		internal DevExpress.XtraEditors.LabelControl labelControl54;
		internal DevExpress.XtraEditors.LabelControl labelControl55;
		internal DevExpress.XtraTab.XtraTabPage tpCCLIReports;
		internal DevExpress.XtraEditors.LabelControl labelControl56;
		internal DevExpress.XtraEditors.DateEdit deCCLIEndDate;
		internal DevExpress.XtraEditors.DateEdit deCCLIBeginDate;
		internal DevExpress.XtraEditors.LabelControl labelControl48;
		internal DevExpress.XtraEditors.GroupControl groupControl11;
		internal DevExpress.XtraEditors.ButtonEdit beCCLIItems;
		internal DevExpress.XtraEditors.LabelControl labelControl58;
		internal DevExpress.XtraEditors.LabelControl labelControl59;
		internal DevExpress.XtraEditors.RadioGroup rgCCLIOrientation;
		internal DevExpress.XtraEditors.GroupControl gcCCLIMargins;
		internal DevExpress.XtraEditors.TextEdit teCCLIBMargin;
		internal DevExpress.XtraEditors.TextEdit teCCLITMargin;
		internal DevExpress.XtraEditors.TextEdit teCCLIRMargin;
		internal DevExpress.XtraEditors.TextEdit teCCLILMargin;
		internal DevExpress.XtraEditors.LabelControl labelControl60;
		internal DevExpress.XtraEditors.LabelControl labelControl61;
		internal DevExpress.XtraEditors.LabelControl labelControl62;
		internal DevExpress.XtraEditors.LabelControl labelControl63;
		internal DevExpress.XtraEditors.PanelControl panelControl1;
		internal DevExpress.XtraEditors.SimpleButton btnHelp;
		internal DevExpress.XtraEditors.SimpleButton btnClose;
		internal DevExpress.XtraEditors.LabelControl labelControl25;
		internal DevExpress.XtraEditors.LabelControl labelControl26;
		internal DevExpress.XtraEditors.LabelControl labelControl27;
		internal DevExpress.XtraEditors.TextEdit textEdit18;
		internal DevExpress.XtraEditors.TextEdit textEdit19;
		internal DevExpress.XtraEditors.TextEdit textEdit20;
		internal DevExpress.XtraEditors.TextEdit textEdit21;
		internal DevExpress.XtraEditors.TextEdit textEdit22;
		internal DevExpress.XtraEditors.TextEdit textEdit23;
		internal DevExpress.XtraEditors.TextEdit textEdit24;
		internal DevExpress.XtraEditors.LabelControl labelControl29;
		internal DevExpress.XtraEditors.LabelControl labelControl30;
		internal DevExpress.XtraEditors.LabelControl labelControl31;
		internal DevExpress.XtraEditors.LabelControl labelControl32;
		internal System.Windows.Forms.FontDialog fontDialog;
		internal System.Drawing.SizeF AutoScaleDimensions;
		internal System.Drawing.Size ClientSize;

		public PrintSetupForm()
		{
			InitializeComponent();
			foreach (ButtonEdit fontEdit in new[] { beOverTitle, beOverLyrics, beOverCopy, beLeadTitle, beLeadLyrics, beLeadChords, beLeadCopy,
				beSongSTitle, beSongSLyrics, beSongSChords, beSongSCopy, beSongSFooter, beSetHeader, beSetSongItems, beSetNonSongItems, beSetComments,
				beSongRCaption, beSongRItems, beTeamCaption, beTeamItems, beCCLIItems })
			{
				fontEdit.ButtonClick += FontButtonClick;
			}
			UpdateOnPageChange(null, tabControl.SelectedTabPage);
		}

		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			UpdateOnPageChange(tabControl.SelectedTabPage, null);
			base.OnFormClosing(e);
		}

		/// <summary>The font editor's Tag holds its FontSetup; the dialog changes it in place.</summary>
		private void FontButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
		{
			var edit = (ButtonEdit)sender;
			var fontSetup = edit.Tag as FontSetup;
			if (fontSetup == null)
				return;
			using (var dialog = new FontDialog { Font = fontSetup.Font, Color = fontSetup.Color, ShowColor = true })
			{
				if (dialog.ShowDialog() == DialogResult.OK)
				{
					fontSetup.Font = dialog.Font;
					fontSetup.Color = dialog.Color;
					edit.Text = fontSetup.ToString();
				}
			}
		}

		private static void ShowFont(ButtonEdit edit, FontSetup fontSetup)
		{
			edit.Tag = fontSetup;
			edit.Text = fontSetup.ToString();
		}

		private static void ShowMargins(MarginSetup margins, TextEdit left, TextEdit right, TextEdit top, TextEdit bottom, RadioGroup orientation)
		{
			left.Text = margins.Left.ToString("0.00");
			right.Text = margins.Right.ToString("0.00");
			top.Text = margins.Top.ToString("0.00");
			bottom.Text = margins.Bottom.ToString("0.00");
			orientation.SelectedIndex = margins.Orientation;
		}

		private void InitOverheadPage()
		{
			ShowMargins(WAGlobal.OverheadSetup.Margins, teOverLMargin, teOverRMargin, teOverTMargin, teOverBMargin, rgOverOrientation);
			// DoneOverheadPage copies these back, so the page edits copies.
			ShowFont(beOverTitle, WAGlobal.OverheadSetup.Title.Clone());
			ShowFont(beOverLyrics, WAGlobal.OverheadSetup.Lyric.Clone());
			ShowFont(beOverCopy, WAGlobal.OverheadSetup.Copy.Clone());
			ceOverTitleInCaps.Checked = WAGlobal.OverheadSetup.TitleInCaps;
			ceOverLeftJustifyTitle.Checked = WAGlobal.OverheadSetup.LeftJustifyTitle;
			ceOverAuthorOnTop.Checked = WAGlobal.OverheadSetup.AuthorOnTop;
			ceOverDividerLines.Checked = WAGlobal.OverheadSetup.DividerLines;
			ceOverCenterLyrics.Checked = WAGlobal.OverheadSetup.CenterLyrics;
			ceOverIncludeNumbers.Checked = WAGlobal.OverheadSetup.IncludeNumbers;
		}

		private void InitLeadSheetPage()
		{
			ShowMargins(WAGlobal.LeadSheetSetup.Margins, teLeadLMargin, teLeadRMargin, teLeadTMargin, teLeadBMargin, rgLeadOrientation);
			ShowFont(beLeadTitle, WAGlobal.LeadSheetSetup.Title);
			ShowFont(beLeadLyrics, WAGlobal.LeadSheetSetup.Lyric);
			ShowFont(beLeadChords, WAGlobal.LeadSheetSetup.Chord);
			ShowFont(beLeadCopy, WAGlobal.LeadSheetSetup.Copy);
			ceLeadTitleInCaps.Checked = WAGlobal.LeadSheetSetup.TitleInCaps;
			ceLeadLeftJustifyTitle.Checked = WAGlobal.LeadSheetSetup.LeftJustifyTitle;
			ceLeadAuthorOnTop.Checked = WAGlobal.LeadSheetSetup.AuthorOnTop;
			ceLeadDividerLines.Checked = WAGlobal.LeadSheetSetup.DividerLines;
			ceLeadIncludeNumbers.Checked = WAGlobal.LeadSheetSetup.IncludeNumbers;
			ceLeadIncludeChordCharts.Checked = WAGlobal.LeadSheetSetup.IncludeCharts;
			ceLeadIncludeSongNotes.Checked = WAGlobal.LeadSheetSetup.IncludeNotes;
			ceLeadIncludeComments.Checked = WAGlobal.LeadSheetSetup.IncludeComments;
			ceLeadIncludeRoadmap.Checked = WAGlobal.LeadSheetSetup.IncludeRoadmap;
			teLeadGutter.Text = WAGlobal.LeadSheetSetup.Gutter.ToString("0.00");
			teLeadColumns.Text = WAGlobal.LeadSheetSetup.NrColumns.ToString();
		}

		private void InitSongsheetPage()
		{
			ShowMargins(WAGlobal.SongSheetSetup.Margins, teSongSLMargin, teSongSRMargin, teSongSTMargin, teSongSBMargin, rgSongSOrientation);
			ShowFont(beSongSTitle, WAGlobal.SongSheetSetup.Title);
			ShowFont(beSongSLyrics, WAGlobal.SongSheetSetup.Lyric);
			ShowFont(beSongSChords, WAGlobal.SongSheetSetup.Chord);
			ShowFont(beSongSCopy, WAGlobal.SongSheetSetup.Copy);
			ShowFont(beSongSFooter, WAGlobal.SongSheetSetup.Foot);
			ceSongSKeepTogetherPage.Checked = WAGlobal.SongSheetSetup.KeepTogetherPage;
			ceSongSKeepTogetherColumn.Checked = WAGlobal.SongSheetSetup.KeepSongsTogether;
			ceSongSStaggerMargins.Checked = WAGlobal.SongSheetSetup.StaggerMargins;
			ceSongSIncludeChords.Checked = WAGlobal.SongSheetSetup.IncludeChords;
			ceSongSIncludeNumbers.Checked = WAGlobal.SongSheetSetup.IncludeNumbers;
			ceSongSExcludeTitles.Checked = WAGlobal.SongSheetSetup.ExcludeTitles;
			ceSongSIncludeMarkers.Checked = WAGlobal.SongSheetSetup.IncludePresent;
			ceSongSOneSongColumn.Checked = WAGlobal.SongSheetSetup.OneSongPerCol;
			ceSongSIncludeComments.Checked = WAGlobal.SongSheetSetup.IncludeComments;
			ceSongSIncludeRoadmap.Checked = WAGlobal.SongSheetSetup.IncludeRoadmap;
			teSongSGutter.Text = WAGlobal.SongSheetSetup.Gutter.ToString("0.00");
			teSongSColumns.Text = WAGlobal.SongSheetSetup.NrColumns.ToString();
			rgSongSSortOrder.SelectedIndex = WAGlobal.SongSheetSetup.SortOrder;
			rgSongSTakeLyricsFrom.SelectedIndex = WAGlobal.SongSheetSetup.LyricsFrom;
		}

		private void InitSetListPage()
		{
			ShowMargins(WAGlobal.SetListSetup.Margins, teSetLMargin, teSetRMargin, teSetTMargin, teSetBMargin, rgSetOrientation);
			ShowFont(beSetHeader, WAGlobal.SetListSetup.Header);
			ShowFont(beSetSongItems, WAGlobal.SetListSetup.Song);
			ShowFont(beSetNonSongItems, WAGlobal.SetListSetup.FreeText);
			ShowFont(beSetComments, WAGlobal.SetListSetup.Comments);
			teSetCopiesPage.Text = WAGlobal.SetListSetup.CopiesPerPage.ToString();
			ceSetIncludeLeader.Checked = WAGlobal.SetListSetup.IncludeLeader;
			ceSetIncludeNumbers.Checked = WAGlobal.SetListSetup.IncludeNumbers;
			ceSetIncludeKey.Checked = WAGlobal.SetListSetup.IncludeKey;
			ceSetIncludeTime.Checked = WAGlobal.SetListSetup.IncludeTime;
			ceSetIncludeRoadmap.Checked = WAGlobal.SetListSetup.IncludeRoadmap;
			ceSetIncludeMembers.Checked = WAGlobal.SetListSetup.IncludeMembers;
			ceSetIncludeNotes.Checked = WAGlobal.SetListSetup.IncludeNotes;
			ceSetPrintColumnHeaders.Checked = WAGlobal.SetListSetup.PrintColumnHeaders;
			ceSetIncludeComments.Checked = WAGlobal.SetListSetup.IncludeComments;
		}
	}
}
