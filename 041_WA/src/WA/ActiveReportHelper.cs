using System;
using System.Drawing;
using ALROREN.Shared;
using GrapeCity.ActiveReports;
using GrapeCity.ActiveReports.Document.Section;

namespace WA
{
	/// <summary>Page set-up and text measuring shared by the hand-drawn reports (all sizes in inches).</summary>
	public static class ActiveReportHelper
	{
		private static readonly Bitmap measureBitmap = new Bitmap(1, 1);

		/// <summary>Printable height and width of the last page set-up applied.</summary>
		public static float PageHeight { get; private set; }
		public static float PageWidth { get; private set; }

		/// <summary>Letter paper, turned for landscape, with the margins of the set-up.</summary>
		public static void GlobalPageSettingsToReportPageSettings(SectionReport report, MarginSetup margins)
		{
			bool landscape = margins.Orientation == PageOrientation.Landscape;
			report.PageSettings.Orientation = margins.Orientation;
			report.PageSettings.PaperWidth = landscape ? 11f : 8.5f;
			report.PageSettings.PaperHeight = landscape ? 8.5f : 11f;
			report.PageSettings.Margins.Left = margins.Left;
			report.PageSettings.Margins.Right = margins.Right;
			report.PageSettings.Margins.Top = margins.Top;
			report.PageSettings.Margins.Bottom = margins.Bottom;
			report.PrintWidth = report.PageSettings.PaperWidth - margins.Left - margins.Right;
			PageWidth = report.PrintWidth;
			PageHeight = report.PageSettings.PaperHeight - margins.Top - margins.Bottom;
		}

		/// <summary>A blank page of the report's paper size and margins.</summary>
		public static Page NewPage(SectionReport report)
		{
			var page = new Page
			{
				Width = report.PageSettings.PaperWidth,
				Height = report.PageSettings.PaperHeight,
				Margins = new Margins(report.PageSettings.Margins.Left, report.PageSettings.Margins.Top,
					report.PageSettings.Margins.Right, report.PageSettings.Margins.Bottom)
			};
			return page;
		}

		/// <summary>Width in inches of the text in the font, trailing spaces included.</summary>
		public static float GetTextWidth2(string text, Font font)
		{
			if (string.IsNullOrEmpty(text))
				return 0;
			lock (measureBitmap)
			{
				using (Graphics g = Graphics.FromImage(measureBitmap))
				using (var format = new StringFormat(StringFormat.GenericTypographic) { FormatFlags = StringFormatFlags.MeasureTrailingSpaces | StringFormatFlags.NoWrap })
					// (measured in pixels: libgdiplus measures nothing in inches)
					return g.MeasureString(text, font, PointF.Empty, format).Width / g.DpiX;
			}
		}

		/// <summary>Height of one line of the text in the font, measured on the page (whose font is left as it was).</summary>
		public static float GetFontHeight(Page page, Font font, string text)
		{
			Font old = page.Font;
			page.Font = font;
			float height = page.MeasureText(text).Height;
			page.Font = old;
			return height;
		}

		public static float GetFontHeight(Page page, string text)
		{
			return page.MeasureText(text).Height;
		}

		public static float GetFontHeight(string text, Font font, Page page)
		{
			return GetFontHeight(page, font, text);
		}
	}

	/// <summary>Values of MarginSetup.Orientation.</summary>
	public static class PageOrientation
	{
		public const int Portrait = 0;
		public const int Landscape = 1;
	}
}
