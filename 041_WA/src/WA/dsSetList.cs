using System;
using System.Data;

namespace WA
{
	/// <summary>
	/// Typed data set of the set list report: the set (WA5Sets), its items joined with their songs
	/// (WA5SetSng) and its team members joined with their names (WA5SetMem). Columns the queries
	/// bring beyond these are added by Fill.
	/// </summary>
	public class dsSetList : DataSet
	{
		public dsSetList()
		{
			DataSetName = "dsSetList";
			WA5Sets = new WA5SetsDataTable();
			WA5SetSng = new WA5SetSngDataTable();
			WA5SetMem = new WA5SetMemDataTable();
			Tables.Add(WA5Sets);
			Tables.Add(WA5SetSng);
			Tables.Add(WA5SetMem);
		}

		public WA5SetsDataTable WA5Sets { get; private set; }
		public WA5SetSngDataTable WA5SetSng { get; private set; }
		public WA5SetMemDataTable WA5SetMem { get; private set; }

		public abstract class TypedTable<TRow> : DataTable where TRow : DataRow
		{
			protected TypedTable(string name) : base(name) { }
			protected override Type GetRowType() { return typeof(TRow); }
			protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return (DataRow)Activator.CreateInstance(typeof(TRow), builder); }
		}

		public class WA5SetsDataTable : TypedTable<WA5SetsRow>
		{
			public WA5SetsDataTable() : base("WA5Sets")
			{
				Columns.Add("SetID", typeof(Guid));
				Columns.Add("Descr", typeof(string));
				Columns.Add("SetDate", typeof(DateTime));
				Columns.Add("Notes", typeof(string));
				Columns.Add("Leader", typeof(string));
			}
		}

		public class WA5SetSngDataTable : TypedTable<WA5SetSngRow>
		{
			public WA5SetSngDataTable() : base("WA5SetSng")
			{
				Columns.Add("SetSngID", typeof(Guid));
				Columns.Add("SongID", typeof(Guid));
				Columns.Add("Title", typeof(string));
				Columns.Add("TheText", typeof(string));
				Columns.Add("SongNr", typeof(string));
				Columns.Add("PriKey", typeof(string));
				Columns.Add("TimeSig", typeof(string));
				Columns.Add("Roadmap", typeof(string));
				Columns.Add("Comments", typeof(string));
			}
		}

		public class WA5SetMemDataTable : TypedTable<WA5SetMemRow>
		{
			public WA5SetMemDataTable() : base("WA5SetMem")
			{
				Columns.Add("SetMemID", typeof(Guid));
				Columns.Add("FullName", typeof(string));
				Columns.Add("Role", typeof(string));
			}
		}

		public class WA5SetsRow : DataRow
		{
			public WA5SetsRow(DataRowBuilder builder) : base(builder) { }
			public string Descr { get { return (string)this["Descr"]; } set { this["Descr"] = value; } }
			public DateTime SetDate { get { return (DateTime)this["SetDate"]; } set { this["SetDate"] = value; } }
			public string Notes { get { return (string)this["Notes"]; } set { this["Notes"] = value; } }
			public string Leader { get { return (string)this["Leader"]; } set { this["Leader"] = value; } }
			public bool IsDescrNull() { return IsNull("Descr"); }
			public bool IsSetDateNull() { return IsNull("SetDate"); }
			public bool IsNotesNull() { return IsNull("Notes"); }
			public bool IsLeaderNull() { return IsNull("Leader"); }
		}

		public class WA5SetSngRow : DataRow
		{
			public WA5SetSngRow(DataRowBuilder builder) : base(builder) { }
			public Guid SongID { get { return (Guid)this["SongID"]; } set { this["SongID"] = value; } }
			public string Title { get { return (string)this["Title"]; } set { this["Title"] = value; } }
			public string TheText { get { return (string)this["TheText"]; } set { this["TheText"] = value; } }
			public string SongNr { get { return (string)this["SongNr"]; } set { this["SongNr"] = value; } }
			public string PriKey { get { return (string)this["PriKey"]; } set { this["PriKey"] = value; } }
			public string TimeSig { get { return (string)this["TimeSig"]; } set { this["TimeSig"] = value; } }
			public string Roadmap { get { return (string)this["Roadmap"]; } set { this["Roadmap"] = value; } }
			public string Comments { get { return (string)this["Comments"]; } set { this["Comments"] = value; } }
			public bool IsSongIDNull() { return IsNull("SongID"); }
			public bool IsTitleNull() { return IsNull("Title"); }
			public bool IsTheTextNull() { return IsNull("TheText"); }
			public bool IsSongNrNull() { return IsNull("SongNr"); }
			public bool IsPriKeyNull() { return IsNull("PriKey"); }
			public bool IsTimeSigNull() { return IsNull("TimeSig"); }
			public bool IsRoadmapNull() { return IsNull("Roadmap"); }
			public bool IsCommentsNull() { return IsNull("Comments"); }
		}

		public class WA5SetMemRow : DataRow
		{
			public WA5SetMemRow(DataRowBuilder builder) : base(builder) { }
			public string FullName { get { return (string)this["FullName"]; } set { this["FullName"] = value; } }
			public string Role { get { return (string)this["Role"]; } set { this["Role"] = value; } }
			public bool IsFullNameNull() { return IsNull("FullName"); }
			public bool IsRoleNull() { return IsNull("Role"); }
		}
	}
}
