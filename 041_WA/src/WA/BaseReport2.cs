using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using ALROREN.Shared;
using GrapeCity.ActiveReports;
using GrapeCity.ActiveReports.Document.Section;

namespace WA
{
	/// <summary>
	/// A list report: one column for each chosen field (its width in inches), a header row with the
	/// field names and one line for each row of the view; the title and page numbers on every page.
	/// </summary>
	public class BaseReport2 : SectionReport
	{
		private readonly DataView view;
		private readonly List<ReportField> fields;
		private readonly string title;

		public MarginSetup ReportMargins = new MarginSetup(0.5f);
		public FontSetup HeaderFont = new FontSetup("Arial", 10, FontStyle.Bold);
		public FontSetup ItemFont = new FontSetup("Arial", 9, FontStyle.Regular);
		public readonly List<string> DateFields = new List<string>();

		/// <summary>Raised at the start of Run, where the caller sets margins and fonts.</summary>
		public event EventHandler OnInitializePrint;

		public BaseReport2()
		{
			ReportStart += BaseReport2ReportStart;
		}

		public BaseReport2(DataView view, List<ReportField> fields, string title) : this()
		{
			this.view = view;
			this.fields = fields;
			this.title = title;
			Name = title;
		}

		protected virtual string FormatValue(string fieldName, object value)
		{
			if (value == null || value == DBNull.Value)
				return "";
			if (value is DateTime)
				return DateFields.Contains(fieldName) || ((DateTime)value).TimeOfDay == TimeSpan.Zero
					? ((DateTime)value).ToShortDateString() : value.ToString();
			if (value is bool)
				return (bool)value ? "Yes" : "No";
			return Convert.ToString(value);
		}

		protected virtual IEnumerable<string[]> Rows()
		{
			if (view == null)
				yield break;
			foreach (DataRowView row in view)
			{
				var cells = new string[fields.Count];
				for (int i = 0; i < fields.Count; i++)
					cells[i] = row.Row.Table.Columns.Contains(fields[i].FieldName) ? FormatValue(fields[i].FieldName, row[fields[i].FieldName]) : "";
				yield return cells;
			}
		}

		protected virtual List<ReportField> Columns
		{
			get { return fields ?? new List<ReportField>(); }
		}

		private void BaseReport2ReportStart(object sender, EventArgs e)
		{
			Document.Pages.Clear();
			OnInitializePrint?.Invoke(this, EventArgs.Empty);
			ActiveReportHelper.GlobalPageSettingsToReportPageSettings(this, ReportMargins);
			Font headerFont = HeaderFont.Font;
			Font itemFont = ItemFont.Font;
			float bottom = PageSettings.PaperHeight - PageSettings.Margins.Bottom;
			Page page = null;
			float y = 0;
			int pageNr = 0;
			foreach (string[] cells in Rows())
			{
				if (page == null || y + ActiveReportHelper.GetFontHeight(page, itemFont, "Xg") > bottom - 0.3f)
				{
					if (page != null)
						Document.Pages.Add(page);
					page = StartPage(headerFont, ++pageNr, out y);
				}
				page.Font = itemFont;
				page.ForeColor = ItemFont.Color;
				float lineHeight = DrawCells(page, cells, y);
				y += lineHeight;
			}
			if (page == null)
				page = StartPage(headerFont, ++pageNr, out y);
			Document.Pages.Add(page);
		}

		private Page StartPage(Font headerFont, int pageNr, out float y)
		{
			Page page = ActiveReportHelper.NewPage(this);
			float left = page.Margins.Left;
			y = page.Margins.Top;
			page.Font = new Font(headerFont.FontFamily, headerFont.Size + 4, FontStyle.Bold);
			page.ForeColor = HeaderFont.Color;
			page.TextAlignment = TextAlignment.Center;
			page.DrawText(title ?? Name, left, y, PrintWidth, 0.5f);
			y += page.MeasureText("Xg").Height + 0.1f;
			page.Font = headerFont;
			page.TextAlignment = TextAlignment.Left;
			float x = left;
			foreach (ReportField field in Columns)
			{
				page.DrawText(field.DisplayName, x, y, field.FieldWidth, 0.5f);
				x += field.FieldWidth;
			}
			y += page.MeasureText("Xg").Height;
			page.ForeColor = Color.Black;
			page.DrawLine(left, y, left + PrintWidth, y);
			y += 0.05f;
			page.Font = ItemFont.Font;
			page.TextAlignment = TextAlignment.Right;
			page.DrawText("Page " + pageNr, left, PageSettings.PaperHeight - PageSettings.Margins.Bottom - 0.25f, PrintWidth, 0.25f);
			page.TextAlignment = TextAlignment.Left;
			return page;
		}

		/// <summary>Draws one line of cells, each wrapped to its column; returns the line's height.</summary>
		private float DrawCells(Page page, string[] cells, float y)
		{
			float x = page.Margins.Left;
			float height = page.MeasureText("Xg").Height;
			for (int i = 0; i < cells.Length && i < Columns.Count; i++)
			{
				float width = Columns[i].FieldWidth;
				SizeF size = page.MeasureParagraphHeight(cells[i], width);
				page.DrawText(cells[i], x, y, width, size.Height);
				height = Math.Max(height, size.Height);
				x += width;
			}
			return height;
		}
	}

	/// <summary>The CCLI report: the active songs with their CCLI numbers, authors and use counts.</summary>
	public class CCLIReport2 : BaseReport2
	{
		private const string kQuery = "select Title, Author, CCLINr, TimesUsed, LastUsed from WA5Songs where Active <> 0 order by Title";

		public CCLIReport2() : base(null, new List<ReportField>
			{
				new ReportField { DisplayName = "Title", FieldName = "Title", FieldWidth = 2.5f },
				new ReportField { DisplayName = "Author", FieldName = "Author", FieldWidth = 2f },
				new ReportField { DisplayName = "CCLI #", FieldName = "CCLINr", FieldWidth = 0.9f },
				new ReportField { DisplayName = "Count", FieldName = "TimesUsed", FieldWidth = 0.6f },
				new ReportField { DisplayName = "Last Used", FieldName = "LastUsed", FieldWidth = 1f }
			}, "CCLI Report")
		{
			DateFields.Add("LastUsed");
		}

		protected override IEnumerable<string[]> Rows()
		{
			DataTable table = DatabaseUtils.OpenQueryTable(kQuery);
			foreach (DataRow row in table.Rows)
			{
				var cells = new string[Columns.Count];
				for (int i = 0; i < Columns.Count; i++)
					cells[i] = FormatValue(Columns[i].FieldName, row[Columns[i].FieldName]);
				yield return cells;
			}
		}
	}
}
