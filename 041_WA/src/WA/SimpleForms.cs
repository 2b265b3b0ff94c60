using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using ALROREN.Shared;
using DevExpress.XtraEditors;

namespace WA
{
	/// <summary>Shared layout of the small dialogs: OK and Cancel at the bottom right.</summary>
	public class SimpleDialog : XtraForm
	{
		protected readonly SimpleButton btnOK = new SimpleButton { Text = "OK", DialogResult = DialogResult.OK };
		protected readonly SimpleButton btnCancel = new SimpleButton { Text = "Cancel", DialogResult = DialogResult.Cancel };

		public SimpleDialog()
		{
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterParent;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			ClientSize = new Size(420, 300);
			var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36 };
			buttons.Controls.Add(btnCancel);
			buttons.Controls.Add(btnOK);
			Controls.Add(buttons);
			AcceptButton = btnOK;
			CancelButton = btnCancel;
		}
	}

	/// <summary>Program name, version and registration.</summary>
	public class AboutForm : XtraForm
	{
		public AboutForm()
		{
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterScreen;
			MaximizeBox = false;
			MinimizeBox = false;
			Text = "About Worship Assistant";
			ClientSize = new Size(420, 200);
			var label = new LabelControl
			{
				AutoSizeMode = LabelAutoSizeMode.None,
				Dock = DockStyle.Fill,
				TextAlign = ContentAlignment.MiddleCenter,
				Text = string.Format("Worship Assistant\nVersion {0}\n\n{1}", Platform.ProgramVersion,
					Registration.Registered ? "Registered to: " + Registration.Name
						: string.Format("Evaluation: day {0} of {1}", Registration.EvaluationDays + 1, Registration.EvaluationPeriod))
			};
			label.Click += (s, e) => Close();
			Controls.Add(label);
		}
	}

	/// <summary>Enter the registration name and code; a code this build cannot check is refused.</summary>
	public class ActivateForm : SimpleDialog
	{
		private readonly TextEdit teName = new TextEdit { Location = new Point(100, 20), Width = 290 };
		private readonly TextEdit teCode = new TextEdit { Location = new Point(100, 56), Width = 290 };

		public ActivateForm()
		{
			Text = "Activate Worship Assistant";
			ClientSize = new Size(420, 140);
			Controls.Add(new LabelControl { Text = "Name", Location = new Point(16, 23) });
			Controls.Add(teName);
			Controls.Add(new LabelControl { Text = "Code", Location = new Point(16, 59) });
			Controls.Add(teCode);
			btnOK.DialogResult = DialogResult.None;
			btnOK.Click += (s, e) =>
			{
				if (Registration.Register(teName.Text.Trim(), teCode.Text.Trim()))
				{
					CAMessageBox.DisplayMessage("Thank you for registering Worship Assistant!");
					DialogResult = DialogResult.OK;
				}
				else
					CAMessageBox.DisplayError("The registration code is not valid.");
			};
		}
	}

	/// <summary>First start: the church's name and CCLI licence number (the reports print them), and where the data is kept.</summary>
	public class FirstTimeForm : SimpleDialog
	{
		private readonly TextEdit teChurchName = new TextEdit { Location = new Point(130, 100), Width = 270 };
		private readonly TextEdit teCCLINumber = new TextEdit { Location = new Point(130, 132), Width = 120 };

		public FirstTimeForm()
		{
			Text = "Welcome to Worship Assistant";
			Controls.Add(new LabelControl
			{
				AutoSizeMode = LabelAutoSizeMode.None,
				Location = new Point(12, 12),
				Size = new Size(396, 80),
				Text = "Welcome to Worship Assistant.\n\nYour songs, sets and teams are kept in the dataset folder:\n" + Global.CurrentDataset
			});
			Controls.Add(new LabelControl { Text = "Church name", Location = new Point(12, 103) });
			Controls.Add(teChurchName);
			Controls.Add(new LabelControl { Text = "CCLI licence #", Location = new Point(12, 135) });
			Controls.Add(teCCLINumber);
			btnCancel.Visible = false;
			btnOK.Click += (s, e) =>
			{
				WAGlobal.Instance.ChurchName = teChurchName.Text.Trim();
				WAGlobal.Instance.CCLINumber = teCCLINumber.Text.Trim();
				Global.WriteSettings();
			};
		}
	}

	/// <summary>The release notes file beside the program, shown when asked or once after an update.</summary>
	public class ReleaseNotesForm : XtraForm
	{
		private const string kIniSection = "General";
		private const string kIniKey = "ReleaseNotesVersion";

		public ReleaseNotesForm(string text)
		{
			Text = "Release Notes";
			ClientSize = new Size(600, 450);
			StartPosition = FormStartPosition.CenterScreen;
			Controls.Add(new TextBox { Dock = DockStyle.Fill, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical, Text = text });
		}

		public static string ReleaseNotesFile
		{
			get { return Path.Combine(Global.ProgramPath, "ReleaseNotes.txt"); }
		}

		/// <summary>With always false the notes show only the first time this version runs.</summary>
		public static void ShowReleaseNotes(bool always)
		{
			if (!File.Exists(ReleaseNotesFile))
				return;
			var ini = new IniFile(Global.IniFileName);
			string version = Platform.ProgramVersion.ToString();
			if (!always && ini.GetValue(kIniSection, kIniKey, "") == version)
				return;
			ini.SetValue(kIniSection, kIniKey, version);
			ini.UpdateFile();
			using (var form = new ReleaseNotesForm(File.ReadAllText(ReleaseNotesFile)))
				form.ShowDialog();
		}
	}

	/// <summary>Search text for a manager: Search starts from the top, Search Next from the current record.</summary>
	public class ManagerSearch : XtraForm
	{
		public readonly TextEdit textBox = new TextEdit { Location = new Point(12, 12), Width = 300 };
		public readonly SimpleButton btnSearch = new SimpleButton { Text = "Search", Location = new Point(12, 44) };
		public readonly SimpleButton btnSearchNext = new SimpleButton { Text = "Search Next", Location = new Point(100, 44) };

		public ManagerSearch()
		{
			Text = "Search";
			FormBorderStyle = FormBorderStyle.FixedToolWindow;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(324, 80);
			TopMost = true;
			Controls.Add(textBox);
			Controls.Add(btnSearch);
			Controls.Add(btnSearchNext);
			AcceptButton = btnSearch;
		}
	}

	/// <summary>Pick a record of a manager by its find column.</summary>
	public class ManagerFind : SimpleDialog
	{
		public readonly LookUpEdit lookUpEdit = new LookUpEdit { Location = new Point(12, 16), Width = 390 };

		public ManagerFind()
		{
			Text = "Find";
			ClientSize = new Size(420, 90);
			lookUpEdit.Properties.Columns.Add(new DevExpress.XtraEditors.Controls.LookUpColumnInfo(""));
			Controls.Add(lookUpEdit);
		}
	}

	/// <summary>A list of the rows of a query; the chosen row's first column is SelectedID.</summary>
	public class SelectFromQuery : SimpleDialog
	{
		private readonly ListBox list = new ListBox { Dock = DockStyle.Fill };
		private readonly string displayColumn;
		private DataTable table;

		public SelectFromQuery(string query, string displayColumn)
		{
			Query = query;
			this.displayColumn = displayColumn;
			Controls.Add(list);
			list.BringToFront();
			list.DoubleClick += (s, e) => { if (list.SelectedIndex >= 0) { DialogResult = DialogResult.OK; } };
		}

		public string Query { get; set; }

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			table = DatabaseUtils.OpenQueryTable(Query);
			list.DisplayMember = displayColumn;
			list.DataSource = table;
		}

		public DataRow SelectedRow
		{
			get { return (list.SelectedItem as DataRowView)?.Row; }
		}

		public Guid SelectedID
		{
			get
			{
				DataRow row = SelectedRow;
				if (row == null)
					return Guid.Empty;
				object id = row[0];
				return id is Guid ? (Guid)id : new Guid(Convert.ToString(id));
			}
		}
	}

	public class SelectSong : SelectFromQuery
	{
		public SelectSong() : base("select * from WA5Songs where Active <> 0 order by Title", "Title")
		{
			Text = "Select Song";
		}
	}

	public class SelectWorshipTeam : SelectFromQuery
	{
		public SelectWorshipTeam() : base("select * from WA5Team order by TeamName", "TeamName")
		{
			Text = "Select Worship Team";
		}
	}

	/// <summary>The text of a free-text set item, chosen from earlier ones or typed.</summary>
	public class AddFreeTextForm : SimpleDialog
	{
		public readonly ComboBoxEdit cbDescription = new ComboBoxEdit { Location = new Point(12, 16), Width = 390 };

		public AddFreeTextForm()
		{
			Text = "Add Text";
			ClientSize = new Size(420, 90);
			Controls.Add(cbDescription);
		}
	}

	/// <summary>Merge the songs of the dataset in another folder (kept as MergeLocation) into the open one.</summary>
	public class MergeSongs : SimpleDialog
	{
		private readonly ButtonEdit beFolder = new ButtonEdit { Location = new Point(12, 16), Width = 390, Text = WAGlobal.Instance.MergeLocation };

		public MergeSongs()
		{
			Text = "Merge Songs";
			ClientSize = new Size(420, 90);
			beFolder.Properties.Buttons.Add(new DevExpress.XtraEditors.Controls.EditorButton());
			beFolder.ButtonClick += (s, e) =>
			{
				using (var dlg = new FolderBrowserDialog { Description = "Select the dataset whose songs should be merged:", SelectedPath = beFolder.Text, ShowNewFolderButton = false })
					if (dlg.ShowDialog() == DialogResult.OK)
						beFolder.Text = dlg.SelectedPath;
			};
			Controls.Add(beFolder);
			btnOK.DialogResult = DialogResult.None;
			btnOK.Click += (s, e) =>
			{
				if (!DatabaseUtils.DatasetExists(beFolder.Text))
				{
					CAMessageBox.DisplayError("There is no dataset in this folder.");
					return;
				}
				WAGlobal.Instance.MergeLocation = beFolder.Text;
				Global.WriteSettings();
				int count = SongFiles.Merge(beFolder.Text);
				CAMessageBox.DisplayMessage(count + " songs merged.");
				DialogResult = DialogResult.OK;
			};
		}
	}

	/// <summary>
	/// Import songs from a tab-separated text file whose first line names the WA5Songs columns. The
	/// file and what is done with songs already in the dataset are kept as ImportFileName and
	/// ImportDuplicates.
	/// </summary>
	public class ImportSongs : SimpleDialog
	{
		private readonly ButtonEdit beFile = new ButtonEdit { Location = new Point(12, 16), Width = 390, Text = WAGlobal.Instance.ImportFileName };
		private readonly RadioGroup rgDuplicates = new RadioGroup { Location = new Point(12, 48), Size = new Size(390, 72) };

		public ImportSongs()
		{
			Text = "Import Songs";
			ClientSize = new Size(420, 170);
			beFile.Properties.Buttons.Add(new DevExpress.XtraEditors.Controls.EditorButton());
			beFile.ButtonClick += (s, e) =>
			{
				using (var dlg = new OpenFileDialog { Filter = "Text files (*.txt)|*.txt|All files (*.*)|*.*" })
					if (dlg.ShowDialog() == DialogResult.OK)
						beFile.Text = dlg.FileName;
			};
			Controls.Add(beFile);
			rgDuplicates.Properties.Items.AddRange(new[] {
				new DevExpress.XtraEditors.Controls.RadioGroupItem(0, "Skip songs already in the dataset"),
				new DevExpress.XtraEditors.Controls.RadioGroupItem(1, "Replace songs already in the dataset"),
				new DevExpress.XtraEditors.Controls.RadioGroupItem(2, "Add songs already in the dataset as new songs") });
			rgDuplicates.Properties.Columns = 1;
			rgDuplicates.SelectedIndex = WAGlobal.Instance.ImportDuplicates;
			Controls.Add(rgDuplicates);
			btnOK.DialogResult = DialogResult.None;
			btnOK.Click += (s, e) =>
			{
				if (beFile.Text.Trim() == "")
				{
					CAMessageBox.DisplayError("Choose the file to import the songs from.");
					return;
				}
				WAGlobal.Instance.ImportFileName = beFile.Text;
				WAGlobal.Instance.ImportDuplicates = rgDuplicates.SelectedIndex;
				Global.WriteSettings();
				int count = SongFiles.Import(beFile.Text, rgDuplicates.SelectedIndex);
				CAMessageBox.DisplayMessage(count + " songs imported.");
				DialogResult = DialogResult.OK;
			};
		}
	}

	/// <summary>
	/// Export the songs to a tab-separated text file (first line: column names). The file is kept as
	/// ExportFileName; ExportFilter is the file dialog's filter.
	/// </summary>
	public class ExportSongs : SimpleDialog
	{
		private readonly ButtonEdit beFile = new ButtonEdit { Location = new Point(12, 16), Width = 390, Text = WAGlobal.Instance.ExportFileName };

		public ExportSongs()
		{
			Text = "Export Songs";
			ClientSize = new Size(420, 90);
			beFile.Properties.Buttons.Add(new DevExpress.XtraEditors.Controls.EditorButton());
			beFile.ButtonClick += (s, e) =>
			{
				string filter = string.IsNullOrEmpty(WAGlobal.Instance.ExportFilter) ? "Text files (*.txt)|*.txt" : WAGlobal.Instance.ExportFilter;
				using (var dlg = new SaveFileDialog { Filter = filter, FileName = "Songs.txt" })
					if (dlg.ShowDialog() == DialogResult.OK)
						beFile.Text = dlg.FileName;
			};
			Controls.Add(beFile);
			btnOK.DialogResult = DialogResult.None;
			btnOK.Click += (s, e) =>
			{
				if (beFile.Text.Trim() == "")
				{
					CAMessageBox.DisplayError("Choose the file to export the songs to.");
					return;
				}
				WAGlobal.Instance.ExportFileName = beFile.Text;
				Global.WriteSettings();
				int count = SongFiles.Export(beFile.Text);
				CAMessageBox.DisplayMessage(count + " songs exported.");
				DialogResult = DialogResult.OK;
			};
		}
	}

	/// <summary>Songs to and from tab-separated text; line breaks inside a value are written as \n.</summary>
	public static class SongFiles
	{
		public static int Export(string fileName)
		{
			DataTable table = DatabaseUtils.OpenQueryTable("select * from WA5Songs order by Title");
			using (var writer = new StreamWriter(fileName))
			{
				var names = new List<string>();
				foreach (DataColumn c in table.Columns)
					names.Add(c.ColumnName);
				writer.WriteLine(string.Join("\t", names));
				foreach (DataRow row in table.Rows)
				{
					var values = new List<string>();
					foreach (DataColumn c in table.Columns)
						values.Add(Convert.ToString(row[c]).Replace("\\", "\\\\").Replace("\r\n", "\\n").Replace("\n", "\\n").Replace("\t", " "));
					writer.WriteLine(string.Join("\t", values));
				}
			}
			return table.Rows.Count;
		}

		/// <summary>
		/// A song whose SongID is already in the dataset is skipped (duplicates 0), replaces that
		/// song (1) or is added as a new song (2).
		/// </summary>
		public static int Import(string fileName, int duplicates)
		{
			string[] lines = File.ReadAllLines(fileName);
			if (lines.Length < 2)
				return 0;
			string[] names = lines[0].Split('\t');
			DataSet dataSet = new DataSet();
			var adapter = DatabaseUtils.CreateDetailDataAdapter(dataSet, "select * from WA5Songs where 1=0");
			DataTable table = dataSet.Tables[0];
			DatabaseUtils.FillDataSet(dataSet, "select * from WA5Songs");
			int count = 0;
			for (int i = 1; i < lines.Length; i++)
			{
				string[] values = lines[i].Split('\t');
				DataRow row = table.NewRow();
				for (int k = 0; k < names.Length && k < values.Length; k++)
				{
					if (!table.Columns.Contains(names[k]) || values[k].Length == 0)
						continue;
					string value = values[k].Replace("\\n", "\r\n").Replace("\\\\", "\\");
					DataColumn column = table.Columns[names[k]];
					row[column] = column.DataType == typeof(Guid) ? new Guid(value) : Convert.ChangeType(value, column.DataType);
				}
				if (table.Columns.Contains("SongID") && row["SongID"] == DBNull.Value)
					row["SongID"] = Guid.NewGuid();
				DataRow song = table.Rows.Find(row["SongID"]);
				if (song != null && duplicates == 0)
					continue;
				if (song != null && duplicates == 1)
					song.ItemArray = row.ItemArray;
				else
				{
					if (song != null)
						row["SongID"] = Guid.NewGuid();
					table.Rows.Add(row);
				}
				count++;
			}
			DataRow[] added = table.Select("", "", DataViewRowState.Added);
			DataRow[] modified = table.Select("", "", DataViewRowState.ModifiedCurrent);
			adapter.Update(dataSet);
			foreach (DataRow row in added)
				DatabaseUtils.PostJournalChanges("WA5Songs", (Guid)row["SongID"], JournalAction.Added);
			foreach (DataRow row in modified)
				DatabaseUtils.PostJournalChanges("WA5Songs", (Guid)row["SongID"], JournalAction.Modified);
			return count;
		}

		/// <summary>Adds the songs of the dataset in that folder that the open dataset lacks (by SongID); returns how many.</summary>
		public static int Merge(string folder)
		{
			var songs = new DataTable();
			using (DbConnection other = DatabaseUtils.Provider.CreateConnection())
			{
				other.ConnectionString = DatabaseUtils.ConnectionString(Path.Combine(folder, Global.SQLiteFileName));
				DbDataAdapter reader = DatabaseUtils.Provider.CreateDataAdapter();
				reader.SelectCommand = other.CreateCommand();
				reader.SelectCommand.CommandText = "select * from WA5Songs";
				reader.Fill(songs);
			}
			DataSet dataSet = new DataSet();
			var adapter = DatabaseUtils.CreateDetailDataAdapter(dataSet, "select * from WA5Songs");
			DataTable table = dataSet.Tables[0];
			DatabaseUtils.FillDataSet(dataSet, "select * from WA5Songs");
			var added = new List<Guid>();
			foreach (DataRow song in songs.Rows)
			{
				if (table.Rows.Find(song["SongID"]) != null)
					continue;
				DataRow row = table.NewRow();
				foreach (DataColumn column in songs.Columns)
					if (table.Columns.Contains(column.ColumnName))
						row[column.ColumnName] = song[column];
				table.Rows.Add(row);
				added.Add((Guid)row["SongID"]);
			}
			adapter.Update(dataSet);
			foreach (Guid id in added)
				DatabaseUtils.PostJournalChanges("WA5Songs", id, JournalAction.Added);
			return added.Count;
		}
	}

	/// <summary>
	/// General settings dialog: the [General] settings (church, CCLI number, the labels of the user
	/// defined song fields, media folder, capitals, the lyrics and notes fonts), saved on OK; below
	/// them the program's folders.
	/// </summary>
	public class GeneralSetupForm : SimpleDialog
	{
		private int top = 12;

		public GeneralSetupForm()
		{
			Text = "General Setup";
			ClientSize = new Size(420, 470);
			WAGlobal settings = WAGlobal.Instance;
			TextEdit teChurchName = Add("Church name", new TextEdit(), settings.ChurchName);
			TextEdit teCCLINumber = Add("CCLI licence #", new TextEdit(), settings.CCLINumber);
			TextEdit[] teUserLabels = {
				Add("User field 1 label", new TextEdit(), settings.UserLabel1),
				Add("User field 2 label", new TextEdit(), settings.UserLabel2),
				Add("User field 3 label", new TextEdit(), settings.UserLabel3),
				Add("User field 4 label", new TextEdit(), settings.UserLabel4),
				Add("User field 5 label", new TextEdit(), settings.UserLabel5) };
			ButtonEdit beMediaFolder = Add("Media folder", new ButtonEdit(), settings.MediaFolderName);
			beMediaFolder.Properties.Buttons.Add(new DevExpress.XtraEditors.Controls.EditorButton());
			beMediaFolder.ButtonClick += (s, e) =>
			{
				using (var dlg = new FolderBrowserDialog { SelectedPath = beMediaFolder.Text })
					if (dlg.ShowDialog() == DialogResult.OK)
						beMediaFolder.Text = dlg.SelectedPath;
			};
			CheckEdit ceAutoCaps = Add("", new CheckEdit(), "Capitalize titles and authors");
			ceAutoCaps.Checked = settings.AutoCaps;
			ButtonEdit beLyricsFont = AddFont("Lyrics font", settings.LyricsFont.Font);
			ButtonEdit beNotesFont = AddFont("Notes font", settings.NotesFont.Font);
			Controls.Add(new LabelControl
			{
				AutoSizeMode = LabelAutoSizeMode.None,
				Location = new Point(12, top + 8),
				Size = new Size(396, 80),
				Text = "Dataset: " + Global.CurrentDataset + "\nSettings: " + Global.IniFileName
			});
			btnOK.Click += (s, e) =>
			{
				settings.ChurchName = teChurchName.Text.Trim();
				settings.CCLINumber = teCCLINumber.Text.Trim();
				settings.UserLabel1 = teUserLabels[0].Text;
				settings.UserLabel2 = teUserLabels[1].Text;
				settings.UserLabel3 = teUserLabels[2].Text;
				settings.UserLabel4 = teUserLabels[3].Text;
				settings.UserLabel5 = teUserLabels[4].Text;
				settings.MediaFolderName = beMediaFolder.Text;
				settings.AutoCaps = ceAutoCaps.Checked;
				settings.LyricsFont.Font = (Font)beLyricsFont.Tag;
				settings.NotesFont.Font = (Font)beNotesFont.Tag;
				Global.WriteSettings();
			};
		}

		/// <summary>A captioned editor on the next line.</summary>
		private T Add<T>(string caption, T editor, string text) where T : Control
		{
			Controls.Add(new LabelControl { Text = caption, Location = new Point(12, top + 3) });
			editor.SetBounds(130, top, 270, 20);
			editor.Text = text;
			Controls.Add(editor);
			top += 28;
			return editor;
		}

		/// <summary>A font editor: its Tag holds the font, its button chooses another.</summary>
		private ButtonEdit AddFont(string caption, Font font)
		{
			ButtonEdit edit = Add(caption, new ButtonEdit(), new FontSetup { Font = font }.ToString());
			edit.Tag = font;
			edit.Properties.Buttons.Add(new DevExpress.XtraEditors.Controls.EditorButton());
			edit.ButtonClick += (s, e) =>
			{
				using (var dialog = new FontDialog { Font = (Font)edit.Tag })
				{
					if (dialog.ShowDialog() == DialogResult.OK)
					{
						edit.Tag = dialog.Font;
						edit.Text = new FontSetup { Font = dialog.Font }.ToString();
					}
				}
			};
			return edit;
		}
	}

	/// <summary>The panel the presentation draws on (PresentForm paints it).</summary>
	public class PresentControl : Panel
	{
		public PresentControl()
		{
			DoubleBuffered = true;
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer, true);
		}
	}
}

namespace WA.Resources
{
	/// <summary>Texts of the dataset confirmations.</summary>
	internal static class Strings
	{
		public const string kNewDatasetConfirm = "This will close the current dataset and create a new, empty one. Do you want to continue?";
		public const string kOverrideExistingConfirm = "There is already a dataset in this folder. Do you want to replace it?";
		public const string kDefaultDatasetConfirm = "This will close the current dataset and open the default dataset. Do you want to continue?";
		public const string kSampleDatasetConfirm = "This will close the current dataset and open the sample dataset. Do you want to continue?";
		public const string kSaveDatasetAsConfirm = "This will save a copy of the current dataset in another folder and open that copy. Do you want to continue?";
		public const string kUpgradeOverrideDatasetConfirm = "{0} will replace the data of the current version {1} dataset. Do you want to continue?";
		public const string kWACopyLyrics = "Are you sure you want to copy the lyrics to the presentation lyrics of every song that has none?";
	}
}

namespace WA.Properties
{
	/// <summary>The program's settings class (no settings are kept in it; the INI file holds them).</summary>
	internal sealed class Settings : System.Configuration.ApplicationSettingsBase
	{
		public static Settings Default { get; } = (Settings)Synchronized(new Settings());
	}
}
