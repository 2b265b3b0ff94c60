/*
 * Holds the margins and the caption and item fonts for team reports, and reads or writes them in
 * the "TeamReports" INI section, passing margins to MarginSetup and fonts to the WAGlobal helpers.
 */
using ALROREN.Shared;

namespace WA {
	public class TeamReportSetup {
		public readonly MarginSetup Margins = new MarginSetup();
		public FontSetup Caption = new FontSetup("Arial", 12, System.Drawing.FontStyle.Bold);
		public FontSetup Items = new FontSetup("Arial", 10, System.Drawing.FontStyle.Regular);

		public void ReadFromINI(IniFile ini) {
			const string caption = "TeamReports";
			Margins.ReadFromINI(ini, caption);
			WAGlobal.ReadFromINI(ini, caption, "Caption", Caption);
			WAGlobal.ReadFromINI(ini, caption, "Items", Items);
		}

		public void WriteToINI(IniFile ini) {
			const string caption = "TeamReports";
			Margins.WriteToINI(ini, caption);
			WAGlobal.WriteToINI(ini, caption, "Caption", Caption);
			WAGlobal.WriteToINI(ini, caption, "Items", Items);
		}
	}
}
