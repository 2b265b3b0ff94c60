using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Text;
using Mono.Data.Sqlite;

namespace ALROREN.Shared
{
	/// <summary>
	/// Kind of change recorded in the journal table; the numbers are what TableAction holds
	/// (2 = deleted is what the synchronization looks for).
	/// </summary>
	public enum JournalAction
	{
		Added = 0,
		Modified = 1,
		Deleted = 2
	}

	/// <summary>
	/// One table of the dataset: its display name, its version 5 (SQLite) and version 4 (MySQL)
	/// names and its primary key.
	/// </summary>
	public class TableData
	{
		public readonly string DisplayName;
		public readonly string TableName;
		public readonly string Ver4TableName;
		public readonly string PrimaryKey;
		public readonly string SecondaryKey;

		public TableData(string displayName, string tableName, string ver4TableName, string primaryKey, string secondaryKey)
		{
			DisplayName = displayName;
			TableName = tableName;
			Ver4TableName = ver4TableName;
			PrimaryKey = primaryKey;
			SecondaryKey = secondaryKey;
		}
	}

	/// <summary>
	/// Access to the current dataset's SQLite database (Global.CurrentDataset\WorshipAssistant.sqlite):
	/// one shared connection, queries, query files and the change journal.
	/// </summary>
	public static class DatabaseUtils
	{
		private static DbConnection connection;
		private static string connectionFile;

		public static List<TableData> TableList = new List<TableData>();

		public static DbProviderFactory Provider
		{
			get { return SqliteFactory.Instance; }
		}

		public static string DatabaseFileName
		{
			get { return Path.Combine(Global.CurrentDataset, Global.SQLiteFileName); }
		}

		/// <summary>
		/// The connection to the current dataset, closed between uses as the callers open and close it
		/// themselves; a change of dataset makes a new one.
		/// GUIDs are stored as text, so queries can compare them with quoted strings.
		/// </summary>
		public static DbConnection Connection
		{
			get
			{
				string file = DatabaseFileName;
				if (connection != null && connectionFile != file)
					FreeConnection();
				if (connection == null)
				{
					connection = Provider.CreateConnection();
					connection.ConnectionString = ConnectionString(file);
					connectionFile = file;
				}
				return connection;
			}
		}

		/// <summary>The connection string of a dataset's database file: GUIDs stored as text.</summary>
		public static string ConnectionString(string file)
		{
			return "Data Source=" + file + ";BinaryGUID=False";
		}

		/// <summary>Runs action on the open connection, closing it again if it was closed.</summary>
		private static T WithOpenConnection<T>(Func<T> action)
		{
			bool opened = Connection.State != ConnectionState.Open;
			if (opened)
				connection.Open();
			try
			{
				return action();
			}
			finally
			{
				if (opened)
					connection.Close();
			}
		}

		private static void WithOpenConnection(Action action)
		{
			WithOpenConnection(() => { action(); return 0; });
		}

		public static void FreeConnection()
		{
			if (connection != null)
			{
				connection.Close();
				connection.Dispose();
				connection = null;
				connectionFile = null;
			}
		}

		/// <summary>Version 5.4.3 is 0x050403, as PRAGMA user_version stores it.</summary>
		public static int VersionToDatabaseVersion(Version version)
		{
			return (version.Major << 16) | (Math.Max(0, version.Minor) << 8) | Math.Max(0, version.Build);
		}

		public static int ProgramDatabaseVersion
		{
			get { return VersionToDatabaseVersion(Platform.ProgramVersion); }
		}

		public static bool DatasetExists(string path)
		{
			return !string.IsNullOrEmpty(path) && File.Exists(Path.Combine(path, Global.SQLiteFileName));
		}

		/// <summary>The current UTC time as SQLite computes it, for use inside a query.</summary>
		public static string sqLiteUtcDateStr()
		{
			return "strftime('%Y-%m-%d %H:%M:%S','now')";
		}

		public static bool IsEmptyGuid(object value)
		{
			if (value == null || value == DBNull.Value)
				return true;
			if (value is Guid)
				return (Guid)value == Guid.Empty;
			Guid guid;
			return !Guid.TryParse(Convert.ToString(value), out guid) || guid == Guid.Empty;
		}

		public static string PrimaryKeyForTableName(string tableName)
		{
			foreach (TableData table in TableList)
			{
				if (string.Equals(table.TableName, tableName, StringComparison.OrdinalIgnoreCase) ||
					string.Equals(table.Ver4TableName, tableName, StringComparison.OrdinalIgnoreCase))
					return table.PrimaryKey;
			}
			return null;
		}

		public static DbCommand CreateCommand(string query)
		{
			DbCommand command = Provider.CreateCommand();
			command.Connection = Connection;
			command.CommandText = query;
			return command;
		}

		public static int ExecuteQuery(string query)
		{
			LogHelper.LogVerbose("ExecuteQuery: " + query);
			using (DbCommand command = CreateCommand(query))
			{
				return WithOpenConnection(command.ExecuteNonQuery);
			}
		}

		public static object ExecuteScalar(string query)
		{
			using (DbCommand command = CreateCommand(query))
			{
				return WithOpenConnection(command.ExecuteScalar);
			}
		}

		/// <summary>Opens the connection for the reader; the callers close it.</summary>
		public static DbDataReader OpenReader(string query)
		{
			DbCommand command = CreateCommand(query);
			if (connection.State != ConnectionState.Open)
				connection.Open();
			return command.ExecuteReader();
		}

		public static DataSet OpenQuery(string query)
		{
			return FillDataSet(query);
		}

		public static DataTable OpenQueryTable(string query)
		{
			return OpenQuery(query).Tables[0];
		}

		/// <summary>The columns of the query's first table (no rows), with captions and extended properties set by the callers.</summary>
		public static DataTable OpenSchemaTable(string query)
		{
			DbDataAdapter adapter = CreateDataAdapter(query);
			var table = new DataTable();
			adapter.FillSchema(table, SchemaType.Source);
			foreach (DataColumn column in table.Columns)
				column.ExtendedProperties["Hidden"] = false;
			return table;
		}

		public static DataSet OpenSchema(string query)
		{
			var dataSet = new DataSet();
			dataSet.Tables.Add(OpenSchemaTable(query));
			return dataSet;
		}

		public static DbDataAdapter CreateDataAdapter(string query)
		{
			DbDataAdapter adapter = Provider.CreateDataAdapter();
			adapter.SelectCommand = CreateCommand(query);
			return adapter;
		}

		public static DataSet FillDataSet(string query)
		{
			var dataSet = new DataSet();
			FillDataSet(dataSet, query);
			return dataSet;
		}

		public static void FillDataSet(DataSet dataSet, string query)
		{
			LogHelper.LogVerbose("FillDataSet: " + query);
			CreateDataAdapter(query).Fill(dataSet);
		}

		public static void FillDataSet(DataSet dataSet, DbCommand command)
		{
			DbDataAdapter adapter = Provider.CreateDataAdapter();
			if (command.Connection == null)
				command.Connection = Connection;
			adapter.SelectCommand = command;
			adapter.Fill(dataSet);
		}

		/// <summary>Refills the data set through the adapter with a new select.</summary>
		public static void FillDataSet(DbDataAdapter adapter, DataSet dataSet, string query)
		{
			LogHelper.LogVerbose("FillDataSet: " + query);
			if (adapter.SelectCommand == null)
				adapter.SelectCommand = Provider.CreateCommand();
			adapter.SelectCommand.Connection = Connection;
			adapter.SelectCommand.CommandText = query;
			dataSet.Clear();
			adapter.Fill(dataSet);
		}

		/// <summary>
		/// An adapter whose insert, update and delete commands are built from the select, for saving
		/// a detail table; the data set gets the select's schema.
		/// </summary>
		public static DbDataAdapter CreateDetailDataAdapter(DataSet dataSet, string query)
		{
			DbDataAdapter adapter = CreateDataAdapter(query);
			DbCommandBuilder builder = Provider.CreateCommandBuilder();
			builder.DataAdapter = adapter;
			adapter.InsertCommand = builder.GetInsertCommand();
			adapter.UpdateCommand = builder.GetUpdateCommand();
			adapter.DeleteCommand = builder.GetDeleteCommand();
			adapter.FillSchema(dataSet, SchemaType.Source);
			return adapter;
		}

		/// <summary>Deletes the detail rows whose foreign key holds id, journalling each deletion.</summary>
		public static void DeleteDetailRecords(string tableName, string primaryKey, string foreignKey, object id)
		{
			WithOpenConnection(() => DeleteDetailRows(tableName, primaryKey, foreignKey, id));
		}

		private static void DeleteDetailRows(string tableName, string primaryKey, string foreignKey, object id)
		{
			DbCommand select = CreateCommand(string.Format("select {0} from {1} where {2} = @id", primaryKey, tableName, foreignKey));
			AddParameter(select, "@id", Convert.ToString(id));
			var keys = new List<Guid>();
			using (DbDataReader reader = select.ExecuteReader())
			{
				while (reader.Read())
				{
					Guid key;
					if (Guid.TryParse(Convert.ToString(reader[0]), out key))
						keys.Add(key);
				}
			}
			DbCommand delete = CreateCommand(string.Format("delete from {0} where {1} = @id", tableName, foreignKey));
			AddParameter(delete, "@id", Convert.ToString(id));
			delete.ExecuteNonQuery();
			foreach (Guid key in keys)
				PostJournalChanges(tableName, key, JournalAction.Deleted);
		}

		/// <summary>
		/// Records a change of one row in WA5Journal (time in UTC), which the synchronization reads
		/// to find rows deleted since the last sync.
		/// </summary>
		public static void PostJournalChanges(string tableName, Guid rowId, JournalAction action)
		{
			DbCommand command = CreateCommand(
				"INSERT INTO WA5Journal (ID, TableName, TableID, TableAction, TableTime) VALUES (@id, @table, @row, @action, " + sqLiteUtcDateStr() + ")");
			AddParameter(command, "@id", Guid.NewGuid().ToString());
			AddParameter(command, "@table", tableName);
			AddParameter(command, "@row", rowId.ToString());
			AddParameter(command, "@action", (int)action);
			WithOpenConnection(command.ExecuteNonQuery);
		}

		private static void AddParameter(DbCommand command, string name, object value)
		{
			DbParameter parameter = command.CreateParameter();
			parameter.ParameterName = name;
			parameter.Value = value ?? DBNull.Value;
			command.Parameters.Add(parameter);
		}

		/// <summary>Sets a column's caption and whether it is hidden from field lists and filters.</summary>
		public static void UpdateColumn(DataTable table, string columnName, string caption, bool hidden)
		{
			DataColumn column = table.Columns[columnName];
			if (column == null)
				return;
			column.Caption = caption;
			column.ExtendedProperties["Hidden"] = hidden;
		}

		public static string QueryFilePath(string fileName)
		{
			return Path.Combine(Global.ProgramPath, "SQL", fileName);
		}

		public static string ReadQueryFile(string fileName)
		{
			return File.ReadAllText(QueryFilePath(fileName));
		}

		public static void ExecuteQueryFile(string fileName)
		{
			ExecuteQueryFile(fileName, true);
		}

		/// <summary>
		/// Runs the statements of a query file (separated by ';' at a line end) in one transaction;
		/// with stopOnError false a failing statement is logged and the rest still run.
		/// </summary>
		public static void ExecuteQueryFile(string fileName, bool stopOnError)
		{
			string text = ReadQueryFile(fileName);
			WithOpenConnection(() => ExecuteStatements(fileName, text, stopOnError));
		}

		private static void ExecuteStatements(string fileName, string text, bool stopOnError)
		{
			using (DbTransaction transaction = Connection.BeginTransaction())
			{
				foreach (string statement in SplitStatements(text))
				{
					try
					{
						using (DbCommand command = CreateCommand(statement))
						{
							command.Transaction = transaction;
							command.ExecuteNonQuery();
						}
					}
					catch (Exception ex)
					{
						LogHelper.LogException("ExecuteQueryFile " + fileName + ": " + statement, ex);
						if (stopOnError)
							throw;
					}
				}
				transaction.Commit();
			}
		}

		public static List<string> SplitStatements(string text)
		{
			var statements = new List<string>();
			var current = new StringBuilder();
			foreach (string rawLine in text.Replace("\r\n", "\n").Split('\n'))
			{
				string line = rawLine.TrimEnd();
				if (line.TrimStart().StartsWith("--"))
					continue;
				current.AppendLine(line);
				if (line.EndsWith(";"))
				{
					statements.Add(current.ToString().Trim().TrimEnd(';'));
					current.Clear();
				}
			}
			if (current.ToString().Trim().Length > 0)
				statements.Add(current.ToString().Trim());
			return statements;
		}

		public static List<string> TableNames()
		{
			var names = new List<string>();
			DataTable tables = WithOpenConnection(() => connection.GetSchema("Tables"));
			foreach (DataRow row in tables.Rows)
			{
				string name = Convert.ToString(row["TABLE_NAME"]);
				if (!name.StartsWith("sqlite_"))
					names.Add(name);
			}
			return names;
		}

		public static void ReindexAllTables()
		{
			ExecuteQuery("REINDEX");
			ExecuteQuery("VACUUM");
		}

		public static void DropAllTables()
		{
			foreach (string name in TableNames())
				ExecuteQuery("DROP TABLE IF EXISTS [" + name + "]");
		}
	}
}
