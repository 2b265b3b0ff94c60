/*
 * Windows form that moves data between a local database reached through DatabaseUtils and a remote
 * MySQL database named in MySQLSettings, in three modes: full copy local to remote, full copy
 * remote to local, and a two-way synchronize. Each mode first runs TestConnection, then walks
 * tableList in order, building a fresh pair of data adapters per table with InitializeDataSets and
 * releasing them with DestroyDatasets. Synchronize reads the last sync time from the local WA5Sync
 * table, applies deletes recorded in both journals, then merges rows changed since that time by
 * comparing their Updated values. Remote statements go through static helpers that share one
 * lazily built connection and drop it after each call, and per-table counters feed the status text
 * shown when a run ends.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using ICSharpCode.SharpZipLib.Zip;
using MySql.Data;
using MySql.Data.MySqlClient;
using ALROREN.Shared;
using DevExpress.XtraEditors;
using Newtonsoft.Json;

namespace WA
{
    public class Synchronize : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Local table names, processed in this order by every copy and synchronize loop; the
        /// remote name of each is derived by Ver4TableName, so "WA5Songs" is read and written
        /// remotely as "WASongs".
        /// </summary>
        private readonly List<string> tableList = new List<string>();

        // With DbProviderFactory, we don't need to specify the library for a connection or dataadapter
        private static DbConnection connection;
        /// <summary>
        /// Remote adapter, command builder and dataset for the table being processed; rebuilt for
        /// each table by InitializeDataSets and disposed by DestroyDatasets, so they only hold data
        /// between those two calls.
        /// </summary>
        private DbDataAdapter daMySQL;
        private DbCommandBuilder cbMySQL;
        private DataSet dsMySQL;

        /// <summary>
        /// Local counterparts of the remote adapter fields, with the same per-table lifetime.
        /// </summary>
        private DbDataAdapter daLocal;
        private DbCommandBuilder cbLocal;
        private DataSet dsLocal;

        /// <summary>
        /// Lower bound for the synchronize change and delete queries: rows or journal entries newer
        /// than this are treated as changed since the last run.
        /// </summary>
        private DateTime syncTime;
        /// <summary>
        /// Set by SynchronizeTable or CheckForDeletes when a table fails; btnSynchronizeClick
        /// clears it before the loop and checks it afterwards.
        /// </summary>
        private bool syncFailed;
        /// <summary>
        /// Lines of the report shown by ShowSyncStatus; it grows across all tables of one run and
        /// is cleared only by InitSyncStatus.
        /// </summary>
        private readonly List<string> syncStatusList = new List<string>();
        /// <summary>
        /// Per-table counters: local and remote count rows overwritten on that side, the Add and
        /// Delete counters count inserted and removed rows. ClearSyncStatus zeroes them at the
        /// start of each table and UpdateSyncStatus reports the nonzero ones.
        /// </summary>
        private int local = 0;
        private int remote = 0;
        private int localAdd = 0;
        private int remoteAdd = 0;
        private int localDelete = 0;
        private int remoteDelete = 0;

        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.GroupControl gcMySQL;
        private DevExpress.XtraEditors.SimpleButton btnTest;
        private DevExpress.XtraEditors.GroupControl gcSynchronize;
        private DevExpress.XtraEditors.ProgressBarControl progressBarControl;
        private DevExpress.XtraEditors.LabelControl lblProgress;
        private DevExpress.XtraEditors.SimpleButton btnRemoteLocal;
        private DevExpress.XtraEditors.SimpleButton btnSynchronize;
        private DevExpress.XtraEditors.SimpleButton btnLocalRemote;
        private DevExpress.XtraEditors.SimpleButton btnClose;
        private DevExpress.XtraEditors.SimpleButton btnHelp;
        private DevExpress.XtraEditors.LabelControl labelControl7;
        private DevExpress.XtraEditors.LabelControl labelControl6;
        private DevExpress.XtraEditors.LabelControl labelControl5;
        private DevExpress.XtraEditors.LabelControl labelControl4;
        private DevExpress.XtraEditors.TextEdit teDatabase;
        private DevExpress.XtraEditors.TextEdit tePassword;
        private DevExpress.XtraEditors.TextEdit teUserName;
        private DevExpress.XtraEditors.TextEdit teHost;
        private DevExpress.XtraEditors.SimpleButton btnLocalHost;
        private DevExpress.XtraEditors.SimpleButton btnDraleNix;
        private DevExpress.XtraEditors.SimpleButton btnChurchAssist;
        private DevExpress.XtraEditors.SimpleButton btnDralenix2;

        /// <summary>
        /// Set-song and set-member dump queries, used only by DumpTables; the joins add readable
        /// set, song and member columns and the ORDER BY keeps row order stable across dumps.
        /// </summary>
        private readonly string setSongQuery = "select S.SetDate, S.Descr, SSS.Title, SS.* from WASetSng SS left join WASets S on SS.SetID = S.SetID left join WASongs SSS on SS.SongID = SSS.SongID order by S.SetDate, S.Descr, SS.LISTPOS, SSS.Title";
        private readonly string setMemberQuery = "select S.SetDate, S.Descr, M.FullName, SM.* from WASetMem SM left join WASets S on SM.SetID = S.SetID left join WAMember M on SM.MemberID = M.MemberID order by S.SetDate, S.Descr, SM.LISTPOS, M.FullName";

        /// <summary>
        /// Fills the connection fields from the stored MySQLSettings so the user sees the last
        /// values, and fixes the table order for all runs.
        /// </summary>
        public Synchronize()
        {
            InitializeComponent();
            teHost.Text = MySQLSettings.MySQLHost;
            teUserName.Text = MySQLSettings.MySQLUserName;
            tePassword.Text = MySQLSettings.MySQLPassword;
            teDatabase.Text = MySQLSettings.MySQLDatabase;

            tableList.Add("WA5Songs");
            tableList.Add("WA5SngCrd");
            tableList.Add("WA5Sets");
            tableList.Add("WA5SetSng");
            tableList.Add("WA5SetMem");
            tableList.Add("WA5Member");
            tableList.Add("WA5Team");
            tableList.Add("WA5TemMem");
            tableList.Add("WA5Chords");

            // The preset and dump buttons are created hidden in InitializeComponent and appear
            // only in developer mode.
            btnLocalHost.Visible = Global.DeveloperMode;
            btnDraleNix.Visible = Global.DeveloperMode;
            btnDralenix2.Visible = Global.DeveloperMode;
            btnChurchAssist.Visible = Global.DeveloperMode;
        }

        /// <summary>
        /// Builds an SQL expression, not a plain value: the date is formatted as yyyy-MM-dd
        /// HH:mm:ss and wrapped in strftime with the same pattern, so it is spliced into local
        /// queries unquoted, while MySqlDateStr output needs surrounding quotes.
        /// </summary>
        private static string sqLiteDateStr(DateTime dt)
        {
            return "strftime('%Y-%m-%d %H:%M:%S','" + dt.ToString("yyyy-MM-dd HH:mm:ss") + "')";
        }

        private static string MySqlDateStr(DateTime dt)
        {
            return dt.ToString("yyyy-MM-dd HH:mm:ss");
        }

        /// <summary>
        /// Closes and disposes the shared remote connection and nulls it, so the next Connection
        /// read builds a new one from the current MySQLSettings; calling it when no connection
        /// exists does nothing.
        /// </summary>
        public static void ResetConnection()
        {
            if (connection == null)
            {
                return;
            }
            if (connection.State != ConnectionState.Closed)
            {
                connection.Close();
            }
            connection.Dispose();
            connection = null;
        }

        /// <summary>
        /// Lazily creates the single static remote connection shared by every helper and adapter in
        /// this class; it is built from MySQLSettings at creation time only, so settings changes
        /// take effect after ResetConnection.
        /// </summary>
        public static DbConnection Connection
        {
            get 
            {
                if (connection == null)
                {
                    connection = MySqlClientFactory.Instance.CreateConnection();
                    if (connection != null)
                    {
                        // Allow Zero Datetime=true makes the connector return date columns as
                        // MySqlDateTime values, which is why CopyOneRow, GetDateTime and
                        // FixMySQLDate handle that type.
                        connection.ConnectionString = "server=" + MySQLSettings.MySQLHost + ";user id=" + MySQLSettings.MySQLUserName + ";password=" + MySQLSettings.MySQLPassword + ";database=" + MySQLSettings.MySQLDatabase + ";Allow Zero Datetime=true";
                    }
                }
                return connection;
            }
        }

        /// <summary>
        /// Set by TestConnection to true when the remote WAMember table has a column named Password
        /// in any letter case.
        /// </summary>
        public static bool Version2Found { get; set; }

        /// <summary>
        /// Returns an empty DataSet carrying only the column schema of the query result, then drops
        /// the shared connection; the adapter opens and closes the connection itself because it is
        /// closed on entry.
        /// </summary>
        private static DataSet OpenSchema(string query)
        {
            LogHelper.LogInfo("MySQL OpenSchema: " + query);

            DbCommand cmd = MySqlClientFactory.Instance.CreateCommand();
            cmd.Connection = Connection;
            cmd.CommandText = query;

            DbDataAdapter da = MySqlClientFactory.Instance.CreateDataAdapter();
            da.SelectCommand = cmd;

            DataSet ds = new DataSet();
            da.FillSchema(ds, SchemaType.Source);

            cmd.Dispose();
            da.Dispose();
            ResetConnection();

            return ds;
        }

        /// <summary>
        /// Takes the first table of the schema set; a query with no result set would make Tables[0]
        /// throw.
        /// </summary>
        private static DataTable OpenSchemaTable(string query)
        {
            DataSet ds = OpenSchema(query);
            return ds.Tables[0];
        }

        /// <summary>
        /// Runs the query on an explicitly opened connection, logs the returned value, and resets
        /// the connection so later calls start clean.
        /// </summary>
        private static object ExecuteScalar(string query)
        {
            LogHelper.LogInfo("MySQL ExecuteScalar: " + query);

            DbCommand cmd = MySqlClientFactory.Instance.CreateCommand();
            cmd.Connection = Connection;
            cmd.CommandText = query;
            cmd.Connection.Open();
            object result = cmd.ExecuteScalar();
            LogHelper.LogInfo(String.Format("MySQL ExecuteScalar = [{0}]", result));
            cmd.Connection.Close();
            cmd.Dispose();
            ResetConnection();

            return result;
        }

        /// <summary>
        /// Reads the full result of a remote query into a new DataSet; the adapter opens and closes
        /// the closed connection around Fill, and the connection is reset afterwards.
        /// </summary>
        private static DataSet OpenQuery(string query)
        {
            LogHelper.LogInfo("MySQL OpenQuery: " + query);

            DbCommand cmd = MySqlClientFactory.Instance.CreateCommand();
            cmd.Connection = Connection;
            cmd.CommandText = query;

            DbDataAdapter da = MySqlClientFactory.Instance.CreateDataAdapter();
            da.SelectCommand = cmd;

            DataSet ds = new DataSet();
            da.Fill(ds);

            da.Dispose();
            cmd.Dispose();
            ResetConnection();

            return ds;
        }


        private static DataTable OpenQueryTable(string query)
        {
            DataSet ds = OpenQuery(query);
            return ds.Tables[0];
        }

        /// <summary>
        /// Runs one remote non-query statement. With useTransaction the statement is committed on
        /// success and rolled back on any exception, which is then rethrown; in every case the
        /// finally block closes and resets the shared connection.
        /// </summary>
        private static void ExecuteQuery(string query, bool useTransaction = false)
        {
            LogHelper.LogInfo("MySQL ExecuteQuery: " + query);

            DbTransaction transaction = null;
            
            DbCommand cmd = MySqlClientFactory.Instance.CreateCommand();
            cmd.Connection = Connection;
            cmd.Connection.Open();
            if (useTransaction)
            {
                transaction = cmd.Connection.BeginTransaction();
                cmd.Transaction = transaction;
            }
            cmd.CommandText = query;

            try
            {
#pragma warning disable 168
                cmd.ExecuteNonQuery();
#pragma warning restore 168

                if (useTransaction)
                {
                    transaction.Commit();
                }
            }
            catch
            {
                if (useTransaction)
                {
                    transaction.Rollback();
                }
                throw;
            }
            finally
            {
                cmd.Connection.Close();
                cmd.Dispose();
                ResetConnection();
            }
        }

        /// <summary>
        /// Loads an SQL script from the SQL folder under the program path and sends the whole file
        /// as one command text, so all statements in it share the optional transaction.
        /// </summary>
        private static void ExecuteQueryFile(string fileName, bool useTransaction)
        {
            StreamReader sr = File.OpenText(Path.Combine(Global.ProgramPath, "SQL", fileName));
            string query = sr.ReadToEnd();
            sr.Close();

            // HACK - this fixes a problem with quoted strings that have quote characters in them
            query = query.Replace("‘", "\\‘");
            query = query.Replace("’", "\\’");

            ExecuteQuery(query, useTransaction);
        }

        /// <summary>
        /// Copies the four text boxes into MySQLSettings; every later connection is built from
        /// these values, so this must run before ResetConnection when testing new settings.
        /// </summary>
        private void UpdateGlobalMySQLSettings()
        {
            MySQLSettings.MySQLHost = teHost.Text;
            MySQLSettings.MySQLUserName = teUserName.Text;
            MySQLSettings.MySQLPassword = tePassword.Text;
            MySQLSettings.MySQLDatabase = teDatabase.Text;
        }

        /// <summary>
        /// Returns true only when the server answers, its UTC clock is within a minute of this
        /// machine's, and either the remote schema is nearly empty or it has a 36-character SongID;
        /// each failure shows a message and returns false.
        /// </summary>
        private bool TestConnection()
        {
            UpdateGlobalMySQLSettings();

            // Drops any connection built from old settings so the open below uses the values just
            // copied from the form.
            ResetConnection();
            try
            {
                Connection.Open();
            }
            catch (Exception ex)
            {
                CAMessageBox.DisplayError("Unable to connect to MySQL server\r\n" + ex.Message);
                return false;
            }
            Connection.Close();
            ResetConnection();

            // test time
            DateTime serverTime = Convert.ToDateTime(ExecuteScalar("SELECT UTC_TIMESTAMP()"));
            DateTime localTime = DateTime.UtcNow;
            LogHelper.LogInfo(String.Format("Server time: {0} Local time: {1}", serverTime, localTime));
            // Sync decisions compare Updated times written by both machines, so clocks must agree:
            // a 70 second gap gives 1.17 minutes and fails, a 50 second gap gives 0.83 and passes.
            if (Math.Abs((serverTime - localTime).TotalMinutes) > 1.0)
            {
                CAMessageBox.DisplayError("The server time is over a minute different than the time on this computer.\r\nServer time: " + serverTime.ToLongTimeString() + " Local time: " + localTime.ToLongTimeString());
                return false;
            }

            try
            {
                DataSet tables = OpenQuery("SHOW TABLES");
                // Two tables or fewer counts as an empty schema, which is accepted without the
                // version checks so a full copy can create the tables.
                if (tables.Tables[0].Rows.Count > 2)
                {
                    // check the server version
                    DataSet songColumns = OpenQuery("SHOW FULL COLUMNS IN WASongs WHERE FIELD='SongID'");
                    DataRow row = songColumns.Tables[0].Rows[0];
                    string type = (string)row["Type"];
                    // A SongID declared as char(36) is the accepted remote layout; anything else
                    // shows the version error and falls through to return false.
                    if (!type.EndsWith("char(36)"))
                    {
                        CAMessageBox.DisplayError("This version of Worship Assistant requires version 1.1 or later of Worship Assistant Online Edition.");
                    }
                    else
                    {
                        // WA Version 2 Support
                        Version2Found = false;
                        // Version2Found is recomputed on every successful check, starting from
                        // false and set when any WAMember field upper-cases to PASSWORD.
                        DataSet memberColumns = OpenQuery("SHOW FULL COLUMNS IN WAMember");
                        foreach (DataRow memberRow in memberColumns.Tables[0].Rows)
                        {
                            if (((string)memberRow["Field"]).ToUpper() == "PASSWORD")
                            {
                                Version2Found = true;
                            }
                        }

                        return true;
                    }
                }
                else
                {
                    return true;
                }
            }
            catch (Exception ex)
            {
                CAMessageBox.DisplayError("Unable to connect to MySQL server\r\n" + ex.Message);
            }
            return false;
        }

        /// <summary>
        /// Returns the newest local sync time recorded for this host/database pair and adds it to
        /// the report. The key is the host and database joined by a slash, with single quotes
        /// doubled for the SQL literal.
        /// </summary>
        private DateTime LastLocalSync()
        {
            DataSet dataSet = DatabaseUtils.OpenQuery(string.Format("SELECT SYNCTIME FROM WA5Sync WHERE (SYNCHOST = '{0}') ORDER BY SYNCTIME DESC LIMIT 1", (MySQLSettings.MySQLHost + "/" + MySQLSettings.MySQLDatabase).Replace("'", "''")));
            if (dataSet.Tables[0].Rows.Count > 0)
            {
                DateTime dt = (DateTime)dataSet.Tables[0].Rows[0]["SyncTime"];
                this.syncStatusList.Add("Last Sync Time: " + dt);
                return dt;
            }
            else
            {
                // With no earlier sync, MinValue makes every row and journal entry newer than the
                // bound, so the first synchronize treats all records as changed.
                DateTime result = DateTime.MinValue;
                this.syncStatusList.Add("Last Sync Time: Never");
                return result;
            }
        }

        /// <summary>
        /// Records a change of one row in the remote WAJournal with the current UTC time; the
        /// action is stored as its integer value.
        /// </summary>
        private static void PostJournalChanges(string tableName, Guid guid, JournalAction action)
        {
            string query = string.Format(
                "INSERT INTO WAJournal (TableName,TableID,TableAction,TableTime) VALUES ('{0}','{1}',{2},'{3}')",
                tableName, guid, (int)action, MySqlDateStr(DateTime.UtcNow));
            ExecuteQuery(query, false);
        }

        /// <summary>
        /// Adds a new WA5Sync row under a fresh GUID for the current host/database key;
        /// LastLocalSync later picks the newest of these rows.
        /// </summary>
        private void UpdateSyncTable()
        {
            string query = string.Format(
                "INSERT INTO WA5Sync (ID, SYNCHOST,SYNCTIME) VALUES ('{0}','{1}',{2})",
                Guid.NewGuid(), (MySQLSettings.MySQLHost + "/" + MySQLSettings.MySQLDatabase).Replace("'", "''"), DatabaseUtils.sqLiteUtcDateStr());
            DatabaseUtils.ExecuteQuery(query);
        }

        /// <summary>
        /// Run once per operation: empties the report and zeroes the counters, while
        /// ClearSyncStatus alone is used between tables.
        /// </summary>
        private void InitSyncStatus()
        {
            syncStatusList.Clear();
            ClearSyncStatus();
        }

        private void ClearSyncStatus()
        {
            local = 0;
            remote = 0;
            localAdd = 0;
            remoteAdd = 0;
            localDelete = 0;
            remoteDelete = 0;
        }

        /// <summary>
        /// Appends one line per nonzero counter and a blank separator line, so a table with no
        /// changes shows only its heading.
        /// </summary>
        private void UpdateSyncStatus()
        {
            if (local > 0)
                syncStatusList.Add(String.Format("  {0} records changed on local table", local));

            if (remote > 0)
                syncStatusList.Add(String.Format("  {0} records changed on remote table", remote));

            if (localAdd > 0)
                syncStatusList.Add(String.Format("  {0} records added to local table", localAdd));

            if (remoteAdd > 0)
                syncStatusList.Add(String.Format("  {0} records added to remote table", remoteAdd));

            if (localDelete > 0)
                syncStatusList.Add(String.Format("  {0} records deleted from local table", localDelete));

            if (remoteDelete > 0)
                syncStatusList.Add(String.Format("  {0} records deleted from remote table", remoteDelete));

            syncStatusList.Add("");
        }

        /// <summary>
        /// Joins the report lines with line breaks into the SyncStatus dialog and shows it modally.
        /// </summary>
        private void ShowSyncStatus()
        {
            SyncStatus syncStatus = new SyncStatus();
            StringBuilder sb = new StringBuilder();
            foreach (string s in syncStatusList)
            {
                sb.AppendLine(s);
            }
            syncStatus.memoEdit.Text = sb.ToString();
            syncStatus.ShowDialog();
        }

        /// <summary>
        /// Maps a local name to its remote name by removing the 5 from each "WA5"; for example
        /// "WA5SetMem" becomes "WASetMem".
        /// </summary>
        private string Ver4TableName(string tableName)
        {
            return tableName.Replace("WA5", "WA");
        }

        /// <summary>
        /// Builds both adapters for one table with select * queries; attaching each command builder
        /// to its adapter lets GetInsertCommand and adapter Update generate write statements from
        /// that select. The remote select runs on the shared static connection.
        /// </summary>
        private void InitializeDataSets(string tableName)
        {
            daLocal = DatabaseUtils.Provider.CreateDataAdapter();
            cbLocal = DatabaseUtils.Provider.CreateCommandBuilder();
            dsLocal = new DataSet();

            // Local Data Adapter
            daLocal.SelectCommand = DatabaseUtils.Provider.CreateCommand();
            daLocal.SelectCommand.Connection = DatabaseUtils.Connection;
            daLocal.SelectCommand.CommandText = "select * from " + tableName;
            cbLocal.DataAdapter = daLocal;

            daMySQL = MySqlClientFactory.Instance.CreateDataAdapter();
            cbMySQL = MySqlClientFactory.Instance.CreateCommandBuilder();
            dsMySQL = new DataSet();

            // Remote MySQL Data Adapter
            daMySQL.SelectCommand = MySqlClientFactory.Instance.CreateCommand();
            daMySQL.SelectCommand.Connection = Connection;
            daMySQL.SelectCommand.CommandText = "select * from " + Ver4TableName(tableName);
            cbMySQL.DataAdapter = daMySQL;
        }

        /// <summary>
        /// Closes the local connection if open, disposes both adapter sets with their select and
        /// any insert command, and resets the remote connection; it must follow each
        /// InitializeDataSets, including after failures.
        /// </summary>
        private void DestroyDatasets()
        {
            if (DatabaseUtils.Connection.State != ConnectionState.Closed)
            {
                DatabaseUtils.Connection.Close();
            }

            daLocal.SelectCommand.Dispose();
            if (daLocal.InsertCommand != null)
            {
                daLocal.InsertCommand.Dispose();
            }
            cbLocal.Dispose();
            daLocal.Dispose();
            dsLocal.Dispose();

            daMySQL.SelectCommand.Dispose();
            if (daMySQL.InsertCommand != null)
            {
                daMySQL.InsertCommand.Dispose();
            }
            cbMySQL.Dispose();
            daMySQL.Dispose();
            dsMySQL.Dispose();

            ResetConnection();
        }

        /// <summary>
        /// Converts bare LF line breaks to CRLF only when the text has no CR at all, then truncates
        /// to the column limit; -1 is the DataColumn default for no limit. For "a\nb" with limit 3,
        /// the result is "a\r\nb" cut to "a\r\n".
        /// </summary>
        private static string FixupString(string s, int maxLength)
        {
            if (!s.Contains("\r") && s.Contains("\n"))
                s = s.Replace("\n", "\r\n");
            if (maxLength > -1 && s.Length > maxLength)
                s = s.Substring(0, maxLength);
            return s;
        }

        /// <summary>
        /// Writes diagnostic log lines for columns whose types are not both string, and stops at
        /// the first column missing from the target table.
        /// </summary>
        private static void EnumerateColumns(DataTable fromTable, DataTable toTable)
        {
            foreach (DataColumn fromColumn in fromTable.Columns)
            {
                if (!toTable.Columns.Contains(fromColumn.ColumnName))
                {
                    LogHelper.LogInfo(String.Format("From Name={0} Type={1}", fromColumn.ColumnName, fromColumn.DataType));
                    LogHelper.LogInfo("COLUMN NOT FOUND");
                    return;
                }

                DataColumn toColumn = toTable.Columns[fromColumn.ColumnName];
                if (fromColumn.DataType != typeof(string) || toColumn.DataType != typeof(string))
                {
                    LogHelper.LogInfo(String.Format("From Name={0} Type={1}", fromColumn.ColumnName, fromColumn.DataType));
                    LogHelper.LogInfo(String.Format("To Name={0} Type={1}", toColumn.ColumnName, toColumn.DataType));
                }
            }
            LogHelper.LogInfo("");
        }

        /// <summary>
        /// Copies matching column values by name from one row to another across the two databases'
        /// differing types. Columns absent from the target are skipped, and a failure on one column
        /// is logged while the remaining columns are still copied.
        /// </summary>
        private static void CopyOneRow(DataTable fromTable, DataTable toTable, DataRow fromRow, DataRow toRow)
        {
           foreach (DataColumn fromColumn in fromTable.Columns)
            {
                try
                {
                    string fromColumnName = fromColumn.ColumnName;
                    string toColumnName = fromColumnName;

                    if (!toTable.Columns.Contains(toColumnName))
                        continue;

                    // assume all columns are OK
                    DataColumn toColumn = toTable.Columns[toColumnName];
                    // Equal types or a null source go straight across, except that non-null
                    // strings pass through FixupString to fit the target length.
                    if (fromColumn.DataType == toColumn.DataType || fromRow[fromColumnName] == DBNull.Value)
                    {
                        if ((fromRow[fromColumnName] != DBNull.Value) && (toColumn.DataType == typeof(string)))
                        {
                            // the only option here is to truncate the string to the allowed length
                            toRow[toColumnName] = FixupString((string)fromRow[fromColumnName], toColumn.MaxLength);
                        }
                        else
                        {
                            toRow[toColumnName] = fromRow[fromColumnName];
                        }
                    }
                    else
                    {
                        // "Y"/"N" to bool conversion
                        if (toColumn.DataType == typeof(bool))
                        {
                            // Only an exact "Y" becomes true; "y", "N" or any other text becomes
                            // false.
                            toRow[toColumnName] = fromRow[fromColumnName].ToString() == "Y" ? true : false;
                            continue;
                        }
                        if (fromColumn.DataType == typeof(bool))
                        {
                            toRow[toColumnName] = ((bool)fromRow[fromColumnName]) ? "Y" : "N";
                            continue;
                        }

                        // string to guid conversion
                        if (toColumn.DataType == typeof(Guid))
                        {
                            object guidStr = fromRow[fromColumnName];
                            // A null or empty GUID string becomes Guid.Empty; any other text must
                            // parse as a GUID or the column is logged and left unset.
                            if (guidStr == DBNull.Value || string.IsNullOrEmpty((string)guidStr))
                            {
                                toRow[toColumnName] = Guid.Empty;
                            }
                            else
                            {
                                toRow[toColumnName] = new Guid((string)guidStr);
                            }
                            continue;
                        }

                        // guid to string conversion
                        if (fromColumn.DataType == typeof(Guid))
                        {
                            toRow[toColumnName] = Convert.ToString(fromRow[fromColumnName]);
                            continue;
                        }

                        // mysqldate to date conversion
                        if (fromColumn.DataType == typeof(MySql.Data.Types.MySqlDateTime))
                        {
                            // Zero or otherwise invalid MySQL dates, readable because of Allow
                            // Zero Datetime, are stored as null.
                            if (((MySql.Data.Types.MySqlDateTime) fromRow[fromColumn]).IsValidDateTime)
                            {
                                toRow[toColumnName] = fromRow[fromColumnName];
                            }
                            else
                            {
                                toRow[toColumnName] = DBNull.Value;
                            }
                            continue;
                        }

                        // date to mysqldate conversion
                        if (toColumn.DataType == typeof(MySql.Data.Types.MySqlDateTime))
                        {
                            // Any other source type reaching this branch is cast to DateTime, so a
                            // non-date value here throws and is logged by the catch below.
                            toRow[toColumnName] = new MySql.Data.Types.MySqlDateTime((DateTime)fromRow[fromColumnName]);
                            continue;
                        }

                        // JUST SET ANYTHING ELSE
                        toRow[toColumnName] = fromRow[fromColumnName];
                    }
                }
                catch (Exception ex)
                {
                    // Logs the column and its value with the exception instead of rethrowing, so
                    // one bad value does not abort the row or the table.
                    LogHelper.LogException(String.Format("Column={0} Value={1}", fromColumn.ColumnName, fromRow[fromColumn.ColumnName]), ex);
                }
            }
        }

        /// <summary>
        /// Appends a copy of every source row to the target table, moving the progress bar and
        /// pumping messages so the disabled form keeps repainting. An empty source table adds
        /// nothing and leaves the bar unchanged.
        /// </summary>
        private void CopyTable(DataTable fromTable, DataTable toTable)
        {
            int RecordCount = 0;
            int totalRecords = fromTable.Rows.Count;

            foreach (DataRow fromRow in fromTable.Rows)
            {
                RecordCount++;
                // Percentage done: row 3 of 12 gives 3 / 12 * 100 = 25.
                progressBarControl.Position = (int)(RecordCount / (float)totalRecords * 100);
                Application.DoEvents();

                DataRow toRow = toTable.NewRow();
                CopyOneRow(fromTable, toTable, fromRow, toRow);
                // A string-typed first key column counts the row as added remotely, any other key
                // type as added locally.
                if (toTable.PrimaryKey[0].DataType == typeof(string))
                {
                    remoteAdd++;
                }
                else
                {
                    localAdd++;
                }
                toTable.Rows.Add(toRow);
            }
        }

        /// <summary>
        /// Full copy of one local table into the remote table: the local rows are read in full,
        /// only the remote schema is read, every row is added as new, and the generated insert
        /// command writes them all.
        /// </summary>
        private void CopyOneTableToServer(string tableName)
        {
            ClearSyncStatus();

            lblProgress.Text = "Copying " + tableName + "...";
            syncStatusList.Add(lblProgress.Text);
            InitializeDataSets(tableName);

            // get all local tables

            daLocal.Fill(dsLocal);
            // FillSchema gives the remote table its columns, types, lengths and key without
            // reading rows, which CopyOneRow and CopyTable rely on.
            daMySQL.FillSchema(dsMySQL, SchemaType.Source);

            LogHelper.LogVerbose("");
            LogHelper.LogInfo("Copying " + tableName  + "...");

            CopyTable(dsLocal.Tables[0], dsMySQL.Tables[0]);

            // GetInsertCommand needs the schema from the select; Update then inserts each row
            // added by CopyTable.
            daMySQL.InsertCommand = cbMySQL.GetInsertCommand();
            daMySQL.InsertCommand.Connection.Open();
            DbTransaction transaction = daMySQL.InsertCommand.Connection.BeginTransaction();
#pragma warning disable 168
            daMySQL.Update(dsMySQL);
#pragma warning restore 168
            transaction.Commit();
            daMySQL.InsertCommand.Connection.Close();

            UpdateSyncStatus();
            DestroyDatasets();
        }

        /// <summary>
        /// Reverse of CopyOneTableToServer: all remote rows are read, only the local schema is
        /// loaded, and every row is inserted locally.
        /// </summary>
        private void CopyOneTableFromServer(string tableName)
        {
            ClearSyncStatus();

            lblProgress.Text = "Copying " + tableName + "...";
            syncStatusList.Add(lblProgress.Text);
            InitializeDataSets(tableName);

            // get all remote tables

            daMySQL.Fill(dsMySQL);
            daLocal.FillSchema(dsLocal, SchemaType.Source);

            LogHelper.LogVerbose("");
            LogHelper.LogInfo("Copying " + tableName + "...");

            CopyTable(dsMySQL.Tables[0], dsLocal.Tables[0]);

            daLocal.InsertCommand = cbLocal.GetInsertCommand();
            daLocal.InsertCommand.Connection.Open();
            DbTransaction transaction = daLocal.InsertCommand.Connection.BeginTransaction();
#pragma warning disable 168
            daLocal.Update(dsLocal);
#pragma warning restore 168
            transaction.Commit();
            daLocal.InsertCommand.Connection.Close();

            UpdateSyncStatus();
            DestroyDatasets();
        }

        /// <summary>
        /// Applies deletions in both directions using the journals: local delete entries newer than
        /// syncTime are deleted remotely and journaled there, then remote delete entries not
        /// already handled are deleted locally. Errors are logged, mark the run failed, and leave
        /// the rest of the table's synchronize to continue.
        /// </summary>
        private void CheckForDeletes(string tableName, string keyField)
        {
            try
            {
                LogHelper.LogInfo(String.Format("{0}: finding deleted records in local table", tableName));
                // TableAction=2 is the delete action in this query; the date is the unquoted
                // strftime expression from sqLiteDateStr.
                DataSet dataSet = DatabaseUtils.OpenQuery(string.Format("select * from WA5Journal where (TableName='{0}') and (TableAction=2) and (TableTime > {1})", tableName, sqLiteDateStr(syncTime)));
                foreach (DataRow row in dataSet.Tables[0].Rows)
                {
                    Guid guid = (Guid)row["TableID"];
                    string id = guid.ToString();
                    ExecuteQuery(string.Concat(new string[]{"delete from ", Ver4TableName(tableName), " where ", keyField, " = '", id, "'"}), false);
                    PostJournalChanges(Ver4TableName(tableName), (Guid)row["TableID"], JournalAction.Deleted);
                }
                // Counts local journal entries sent to the server, whether or not a remote row was
                // actually found.
                remoteDelete = dataSet.Tables[0].Rows.Count;

                LogHelper.LogInfo(String.Format("{0}: finding deleted records in remote table", tableName));
                // Remote journal rows use the remote table name and a quoted MySQL date string.
                DataSet dataSet2 = OpenQuery(string.Format("select * from WAJournal where (TableName='{0}') and (TableAction=2) and (TableTime > '{1}')", Ver4TableName(tableName), MySqlDateStr(syncTime)));
                foreach (DataRow row2 in dataSet2.Tables[0].Rows)
                {
                    bool flag = false;
                    // Remote entries whose ID matches a local delete entry, compared as text, were
                    // already applied in the first pass and are skipped.
                    foreach (DataRow row3 in dataSet.Tables[0].Rows)
                    {
                        if (Convert.ToString(row2["TableID"]) == Convert.ToString(row3["TableID"]))
                        {
                            flag = true;
                        }
                    }
                    if (!flag)
                    {
                        Guid guid2 = new Guid((string)row2["TableID"]);
                        int num = DatabaseUtils.ExecuteQuery(string.Format("delete from {0} where {1} = '{2}'", tableName, keyField, guid2));
                        // Only a delete that removed exactly one local row is counted, but the
                        // journal entry is written either way.
                        if (num == 1)
                        {
                            localDelete++;
                        }
                        DatabaseUtils.PostJournalChanges(tableName, guid2, JournalAction.Deleted);
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.LogException("Deleting from " + tableName, ex);
                syncFailed = true;
                this.syncStatusList.Add("  ** Unable to delete from " + tableName + ": " + ex.Message);
            }
        }

        /// <summary>
        /// Finds a row by key with DataTable.Select on a quoted text value, for example SongID =
        /// 'the GUID text'; returns the first match or null when none exists.
        /// </summary>
        private DataRow GetMatchingRecord(DataTable table, string keyField, object keyValue)
        {
            string whereClause = Convert.ToString(keyValue);
            DataRow[] rows = table.Select(keyField + " = '" + whereClause + "'");
            if (rows.Length == 0)
                return null;
            else
                return rows[0];
        }

        /// <summary>
        /// Normalises an Updated value from either side to DateTime; anything that is neither
        /// MySqlDateTime nor DateTime throws on the cast.
        /// </summary>
        private DateTime GetDateTime(object dt)
        {
            if (dt is MySql.Data.Types.MySqlDateTime)
            {
                var mt = (MySql.Data.Types.MySqlDateTime) dt;
                return mt.GetDateTime();
            }
            else
            {
                return (DateTime) dt;
            }
        }

        /// <summary>
        /// Merges one side's changed rows into the in-memory tables. Rows missing on the other side
        /// are added; rows on both sides are resolved by Updated, newer wins and equal times leave
        /// both untouched. queryIsLocal tells which counters mean local and which mean remote;
        /// nothing is written to a database here.
        /// </summary>
        private void SynchronizeChanges(DataTable thisChanges, DataTable thisTable, DataTable thatTable, string keyField, bool queryIsLocal)
        {
            foreach (DataRow thisNewOrChangedRow in thisChanges.Rows)
            {
                DataRow thatMatchingRecord = GetMatchingRecord(thatTable, keyField, thisNewOrChangedRow[keyField]);
                // No match means the row is new since the last sync on this side, so it is
                // inserted on the other side.
                if (thatMatchingRecord == null)
                {
                    // this record does not currently exist in that table
                    DataRow newRow = thatTable.NewRow();
                    CopyOneRow(thisChanges, thatTable, thisNewOrChangedRow, newRow);
                    thatTable.Rows.Add(newRow);

                    // add to the count of records
                    if (queryIsLocal)
                    {
                        remoteAdd++;
                    }
                    else
                    {
                        localAdd++;
                    }
                }
                else
                {
                    // this record exists in both tables
                    DateTime thisUpdated = GetDateTime(thisNewOrChangedRow["Updated"]);
                    DateTime thatUpdated = GetDateTime(thatMatchingRecord["Updated"]); // doesn't actually query 'that' table - already queried entire table into thatTable
                    // Example: local Updated 10:05 and remote 10:07 means the local row is older,
                    // so the remote values overwrite the local row and, with queryIsLocal true,
                    // local is counted.
                    if (thisUpdated.CompareTo(thatUpdated) < 0)
                    {
                        // 'this' is older, make 'this' table like 'that'
                        DataRow thatRowToUpdate = GetMatchingRecord(thisTable, keyField, thisNewOrChangedRow[keyField]);
                        // The row to overwrite is taken from thisTable, the full dataset, not from
                        // thisChanges, because only the full dataset's adapter writes back to the
                        // database.
                        CopyOneRow(thatTable, thisTable, thatMatchingRecord, thatRowToUpdate);
                        if (queryIsLocal)
                        {
                            local++;
                        }
                        else
                        {
                            remote++;
                        }
                    }
                    else if (thatUpdated.CompareTo(thisUpdated) < 0)
                    {
                        // 'that' is older, update the other side
                        CopyOneRow(thisChanges, thatTable, thisNewOrChangedRow, thatMatchingRecord);
                        if (queryIsLocal)
                        {
                            remote++;
                        }
                        else
                        {
                            local++;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Uses the first GUID-typed column of the local table as the key for deletes and matching;
        /// returns an empty string when the table has none.
        /// </summary>
        private string GetKeyField(DataTable table)
        {
            foreach (DataColumn column in table.Columns)
            {
                if (column.DataType == typeof(Guid))
                {
                    return column.ColumnName;
                }
            }

            return "";
        }

        /// <summary>
        /// Synchronizes one table: fills both full tables, applies journal deletes, merges local
        /// then remote changes since syncTime in memory, and writes both adapters. Any exception is
        /// logged and marks the run failed, and the finally block always releases the per-table
        /// adapters, including after the early return.
        /// </summary>
        private void SynchronizeTable(string tableName)
        {
            try
            {
                ClearSyncStatus();

                lblProgress.Text = "Synchronizing " + tableName + "...";
                LogHelper.LogInfo("*** " + lblProgress.Text);
                Application.DoEvents();
                syncStatusList.Add(lblProgress.Text);
                InitializeDataSets(tableName);

                // get all tables
                LogHelper.LogInfo(String.Format("{0}: filling local table", tableName));
                daLocal.Fill(dsLocal);
                LogHelper.LogInfo(String.Format("{0}: filling remote table", tableName));
                daMySQL.Fill(dsMySQL);

                // An empty remote table skips all work for this table, deletes included, without
                // marking the run failed.
                if (dsMySQL.Tables[0].Rows.Count == 0)
                {
                    LogHelper.LogError(String.Format("{0}: SKIPPING", tableName));
                    return;
                }

                // The key is read from the local schema, where key columns are GUID-typed, and the
                // same column name is used on the remote side.
                string keyField = GetKeyField(dsLocal.Tables[0]);

                // check for deleted records in either table
                CheckForDeletes(tableName, keyField);

                LogHelper.LogInfo(String.Format("{0}: finding changed/added records in local table", tableName));
                // Local changes are rows whose Updated is after syncTime, read fresh from the
                // database rather than from dsLocal.
                string thisQuery = String.Format("SELECT * FROM {0} WHERE UPDATED > {1}", tableName, sqLiteDateStr(syncTime));
                DataTable thisChanges = DatabaseUtils.OpenQueryTable(thisQuery);
                SynchronizeChanges(thisChanges, dsLocal.Tables[0], dsMySQL.Tables[0], keyField, true);

                LogHelper.LogInfo(String.Format("{0}: finding changed/added records in remote table", tableName));
                string thatQuery = String.Format("SELECT * FROM {0} WHERE UPDATED > '{1}'", Ver4TableName(tableName), MySqlDateStr(syncTime));
                DataTable thatChanges = OpenQueryTable(thatQuery);
                LogHelper.LogInfo(String.Format("{0}: synchronizing changes", tableName));
                // Remote changes are merged with the roles swapped, so a row changed on both sides
                // is compared in both passes.
                SynchronizeChanges(thatChanges, dsMySQL.Tables[0], dsLocal.Tables[0], keyField, false);

                LogHelper.LogInfo(String.Format("{0}: updating local table", tableName));
#pragma warning disable 168
                // Local is written before remote; if the remote update throws, local changes
                // already stored stay and the caller keeps the old sync time.
                daLocal.Update(dsLocal);
#pragma warning restore 168
                LogHelper.LogInfo(String.Format("{0}: updating remote tale", tableName));
                daMySQL.Update(dsMySQL);
#pragma warning restore 168

                UpdateSyncStatus();
            }
            catch (Exception ex)
            {
                LogHelper.LogException("Synchronizing " + tableName, ex);
                syncFailed = true;
                syncStatusList.Add("  ** Unable to synchronize " + tableName + ": " + ex.Message);
            }
            finally
            {
                DestroyDatasets();
            }
        }

        /// <summary>
        /// Replaces all remote data: after the connection check, user validation outside developer
        /// mode and confirmation, the remote tables are dropped and recreated from SQL scripts,
        /// every local table is copied up, and the sync time is recorded. The form is disabled
        /// during the run and re-enabled even if an exception escapes.
        /// </summary>
        private void btnLocalToRemoteClick(object sender, EventArgs e)
        {
            if (TestConnection())
            {
                if (!Global.DeveloperMode && !ValidUser.ValidateUser(true))
                    return;

                if (CAMessageBox.DisplayConfirm("This will completely destroy the data on the MySQL server.\r\nAre you sure you want to do this?"))
                {
                    Cursor = Cursors.WaitCursor;
                    Enabled = false;
                    try
                    {
                        lblProgress.Text = "Creating tables on MySQL server...";
                        // Drop then create, each script in its own transaction, so the copy below
                        // starts from empty remote tables.
                        ExecuteQueryFile("DropMySQLTables.sql", true);
                        ExecuteQueryFile("CreateMySQLTables.sql", true);

                        InitSyncStatus();
                        foreach (string tableName in tableList)
                        {
                            CopyOneTableToServer(tableName);
                        }

                        UpdateSyncTable();

                        lblProgress.Text = "Done!";
                        ShowSyncStatus();
                    }
                    finally
                    {
                        Cursor = Cursors.Default;
                        Enabled = true;
                    }
                }
            }
        }

        /// <summary>
        /// Runs a two-way synchronize after the connection check, user validation and a silent
        /// backup. Each table is handled independently, so one failing table does not stop the
        /// others.
        /// </summary>
        private void btnSynchronizeClick(object sender, EventArgs e)
        {
            if (TestConnection())
            {
                // Unlike the full copy to the server, this validation is not skipped in developer
                // mode.
                if (!ValidUser.ValidateUser(false))
                    return;

                BackupForm.SilentBackup();

                Cursor = Cursors.WaitCursor;
                Enabled = false;
                try
                {
                    lblProgress.Text = "Synchronizing tables...";

                    InitSyncStatus();
                    // syncTime must be set before the loop because every table's change and delete
                    // queries use it.
                    syncTime = LastLocalSync();
                    syncStatusList.Add("Synchronizing records changed since: " + syncTime);
                    syncStatusList.Add("");
                    syncFailed = false;
                    foreach (string tableName in tableList)
                    {
                        SynchronizeTable(tableName);
                    }

                    // The new sync time is recorded only when no table reported an error, so the
                    // changes of a failed table are taken again by the next run.
                    if (!syncFailed)
                        UpdateSyncTable();

                    lblProgress.Text = "Done!";
                    ShowSyncStatus();
                }
                finally
                {
                    Cursor = Cursors.Default;
                    Enabled = true;
                }
            }
        }

        /// <summary>
        /// Replaces all local data: after confirmation and a silent backup, every local table is
        /// dropped and the local schema recreated from the script named by AppGlobal, then each
        /// remote table is copied down and the sync time is recorded.
        /// </summary>
        private void btnRemoteToLocalClick(object sender, EventArgs e)
        {
            if (TestConnection())
            {
                if (!CAMessageBox.DisplayConfirm("This will completely destroy the data in your local dataset.\r\nAre you sure you want to do this?"))
                    return;

                BackupForm.SilentBackup();

                Cursor = Cursors.WaitCursor;
                Enabled = false;
                try
                {
                    lblProgress.Text = "Creating tables in local dataset...";
                    DatabaseUtils.DropAllTables();
                    DatabaseUtils.ExecuteQueryFile(AppGlobal.CreateDatabaseSQLName, false);

                    InitSyncStatus();
                    foreach (string tableName in tableList)
                    {
                        CopyOneTableFromServer(tableName);
                    }

                    UpdateSyncTable();

                    lblProgress.Text = "Done!";
                    ShowSyncStatus();
                }
                finally
                {
                    Cursor = Cursors.Default;
                    Enabled = true;
                }
            }
        }

        private void btnTestClick(object sender, EventArgs e)
        {
            if (TestConnection())
            {
                CAMessageBox.DisplayMessage("Connection was successful!");
            }
        }

        /// <summary>
        /// Stores the edited connection fields in MySQLSettings and passes them to
        /// Global.WriteSettings before closing, whether or not they were tested.
        /// </summary>
        private void btnCloseClick(object sender, EventArgs e)
        {
            UpdateGlobalMySQLSettings();
            Global.WriteSettings(null);
            Close();
        }

        /// <summary>
        /// Opens the WA.chm help file with an empty topic id.
        /// </summary>
        private void btnHelpClick(object sender, EventArgs e)
        {
            Help.ShowHelp(this, "WA.chm", HelpNavigator.TopicId, "");
        }

        /// <summary>
        /// This and the next two developer-only handlers fill all four connection fields with fixed
        /// values; nothing is connected until a test or sync button runs.
        /// </summary>
        private void btnLocalHostClick(object sender, EventArgs e)
        {
            teHost.Text = "localhost";
            teDatabase.Text = "waoe";
            teUserName.Text = "root";
            tePassword.Text = "";
        }

        private void btnDraleNixClick(object sender, EventArgs e)
        {
            teHost.Text = "www.congregation.example";
            teDatabase.Text = "congregation_db";
            teUserName.Text = "congregation_db";
            tePassword.Text = "<password>";
        }

        private void btnDralenix2Click(object sender, EventArgs e)
        {
            teHost.Text = "www.congregation.example";
            teDatabase.Text = "congregation_waoe2";
            teUserName.Text = "congregation_waoe2";
            tePassword.Text = "<password>";
        }

        /// <summary>
        /// Developer-only button that writes JSON dumps of the main tables through DumpTables.
        /// </summary>
        private void btnChurchAssistClick(object sender, EventArgs e)
        {
            DumpTables();
        }

        private void SynchronizeDoubleClick(object sender, EventArgs e)
        {
            if (NativeMethods.ShiftPressed && NativeMethods.ControlPressed)
            {
            }
        }

        /// <summary>
        /// Writes one line per row, each the JSON array of that row's values in column order, to a
        /// file on the desktop; "WASets" becomes "WASets.json", replacing any existing file.
        /// </summary>
        private void DumpTableToJSON(DataTable table, string tableName)
        {
            var items = new List<string>();
            foreach (var row in table.Rows)
            {
                string item = JsonConvert.SerializeObject(((DataRow)row).ItemArray);
                items.Add(item);
            }
            var fileName = Path.ChangeExtension(tableName, "json");
            File.WriteAllLines(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Desktop), fileName), items.ToArray());
        }

        /// <summary>
        /// Replaces a MySqlDateTime column with a DateTime column of the same name and position,
        /// with seconds dropped; a table without the column is returned unchanged. Non-null values
        /// must be MySqlDateTime or the cast throws.
        /// </summary>
        private DataTable FixMySQLDate(DataTable table, string fieldName)
        {
            if (table.Columns[fieldName] == null)
            {
                return table;
            }

            // The old position is kept so the new column can take it; for a column at ordinal 2,
            // TheDate is moved to 2, pushing the old column to 3, then the old one goes to the end
            // and is removed.
            int ordinal = table.Columns[fieldName].Ordinal;
            table.Columns.Add(new DataColumn("TheDate", typeof(DateTime)));

            foreach (DataRow row in table.Rows)
            {
                if (row[fieldName] == DBNull.Value)
                {
                    row["TheDate"] = DBNull.Value;
                }
                else {
                    var dateTime = ((MySql.Data.Types.MySqlDateTime) row[fieldName]).GetDateTime();
                    // Truncation to the minute: 10:15:42 becomes 10:15:00. FixSQLiteDate applies
                    // the same truncation to the local dump.
                    var shortDateTime = new DateTime(dateTime.Year, dateTime.Month, dateTime.Day, dateTime.Hour, dateTime.Minute, 0);
                    row["TheDate"] = shortDateTime;
                }
            }

            // After the reorder and removal, TheDate is renamed so later lookups by the original
            // field name find the converted column.
            table.Columns["TheDate"].SetOrdinal(ordinal);
            table.Columns[fieldName].SetOrdinal(table.Columns.Count - 1);

            DataColumn dc = table.Columns[fieldName];
            table.Columns.Remove(dc);
            dc = table.Columns["TheDate"];
            dc.ColumnName = fieldName;

            return table;
        }

        /// <summary>
        /// Same swap as FixMySQLDate for a text Y/N column: "Y" becomes true, other text false,
        /// null stays null; values must be strings or the cast throws.
        /// </summary>
        private DataTable FixMySQLBool(DataTable table, string fieldName)
        {
            if (table.Columns[fieldName] == null)
            {
                return table;
            }

            int ordinal = table.Columns[fieldName].Ordinal;
            table.Columns.Add(new DataColumn("TheBool", typeof(bool)));

            foreach (DataRow row in table.Rows)
            {
                if (row[fieldName]  == DBNull.Value)
                {
                    row["TheBool"] = DBNull.Value;
                }
                else
                {
                    row["TheBool"] = ((string)row[fieldName] == "Y");
                }
            }

            table.Columns["TheBool"].SetOrdinal(ordinal);
            table.Columns[fieldName].SetOrdinal(table.Columns.Count - 1);

            DataColumn dc = table.Columns[fieldName];
            table.Columns.Remove(dc);
            dc = table.Columns["TheBool"];
            dc.ColumnName = fieldName;

            return table;
        }

        /// <summary>
        /// Truncates a DateTime column to the minute in place, since the local column already has
        /// the DateTime type; nulls and a missing column are left alone.
        /// </summary>
        private void FixSQLiteDate(DataTable table, string fieldName)
        {
            if (table.Columns[fieldName] == null)
            {
                return;
            }

            foreach (DataRow row in table.Rows)
            {
                if (row[fieldName] != DBNull.Value)
                {
                    var dateTime = (DateTime) row[fieldName];
                    var shortDateTime = new DateTime(dateTime.Year, dateTime.Month, dateTime.Day, dateTime.Hour, dateTime.Minute, 0);
                    row[fieldName] = shortDateTime;
                }
            }
        }

        /// <summary>
        /// Dumps a remote query after converting the date and Y/N columns it contains; the Fix
        /// methods skip any of these names the result lacks.
        /// </summary>
        private void DumpMySQL(string query, string tableName)
        {
            var table = OpenQueryTable(query);

            table = FixMySQLDate(table, "SetDate");
            table = FixMySQLDate(table, "BirthDate");
            table = FixMySQLDate(table, "Updated");
            table = FixMySQLDate(table, "Introduced");
            table = FixMySQLDate(table, "LastUsed");
            table = FixMySQLBool(table, "Active");
            table = FixMySQLBool(table, "CntUsage");
            table = FixMySQLBool(table, "IsText");
            table = FixMySQLBool(table, "Songbook");

            DumpTableToJSON(table, tableName);
        }

        /// <summary>
        /// The leading space keeps the replacement to table names after a space, so "from WASets"
        /// becomes "from WA5Sets" while "S.SetID" and "SS.*" stay unchanged.
        /// </summary>
        private void DumpSQLite(string query, string tableName)
        {
            // version 5
            query = query.Replace(" WA", " WA5");

            var table = DatabaseUtils.OpenQueryTable(query);

            FixSQLiteDate(table, "Updated");

            DumpTableToJSON(table, tableName);
        }

        /// <summary>
        /// Writes two files per query, one from each database; the local one gets the WA5 name, for
        /// example WASets.json and WA5Sets.json.
        /// </summary>
        private void DumpTable(string query, string tableName)
        {
            DumpMySQL(query, tableName);
            DumpSQLite(query, tableName.Replace("WA", "WA5"));
        }

        /// <summary>
        /// Dumps sets, set songs, set members, members and songs with fixed orderings so both files
        /// of a pair list rows in the same order.
        /// </summary>
        private void DumpTables()
        {
            DumpTable("select * from WASets order by SetDate, Descr", "WASets");
            DumpTable(setSongQuery, "WASetSng");
            DumpTable(setMemberQuery, "WASetMem");
            DumpTable("select * from WAMember order by FullName", "WAMember");
            DumpTable("select * from WASongs order by lower(Title)", "WASongs");
        }

        /// <summary>
        /// Disposes designer-held components when disposing, then lets the base form release its
        /// own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: the connection group with its test button, the synchronize group with
        /// the three run buttons, progress bar and label, and the bottom row of buttons; the preset
        /// and dump buttons start hidden and the constructor shows them in developer mode.
        /// </summary>
        private void InitializeComponent()
        {
            this.gcMySQL = new DevExpress.XtraEditors.GroupControl();
            this.labelControl7 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl6 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.teDatabase = new DevExpress.XtraEditors.TextEdit();
            this.tePassword = new DevExpress.XtraEditors.TextEdit();
            this.teUserName = new DevExpress.XtraEditors.TextEdit();
            this.teHost = new DevExpress.XtraEditors.TextEdit();
            this.btnTest = new DevExpress.XtraEditors.SimpleButton();
            this.gcSynchronize = new DevExpress.XtraEditors.GroupControl();
            this.progressBarControl = new DevExpress.XtraEditors.ProgressBarControl();
            this.lblProgress = new DevExpress.XtraEditors.LabelControl();
            this.btnRemoteLocal = new DevExpress.XtraEditors.SimpleButton();
            this.btnSynchronize = new DevExpress.XtraEditors.SimpleButton();
            this.btnLocalRemote = new DevExpress.XtraEditors.SimpleButton();
            this.btnClose = new DevExpress.XtraEditors.SimpleButton();
            this.btnHelp = new DevExpress.XtraEditors.SimpleButton();
            this.btnLocalHost = new DevExpress.XtraEditors.SimpleButton();
            this.btnDraleNix = new DevExpress.XtraEditors.SimpleButton();
            this.btnChurchAssist = new DevExpress.XtraEditors.SimpleButton();
            this.btnDralenix2 = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.gcMySQL)).BeginInit();
            this.gcMySQL.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.teDatabase.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tePassword.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.teUserName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.teHost.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcSynchronize)).BeginInit();
            this.gcSynchronize.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.progressBarControl.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // gcMySQL
            // 
            this.gcMySQL.Controls.Add(this.labelControl7);
            this.gcMySQL.Controls.Add(this.labelControl6);
            this.gcMySQL.Controls.Add(this.labelControl5);
            this.gcMySQL.Controls.Add(this.labelControl4);
            this.gcMySQL.Controls.Add(this.teDatabase);
            this.gcMySQL.Controls.Add(this.tePassword);
            this.gcMySQL.Controls.Add(this.teUserName);
            this.gcMySQL.Controls.Add(this.teHost);
            this.gcMySQL.Controls.Add(this.btnTest);
            this.gcMySQL.Location = new System.Drawing.Point(8, 16);
            this.gcMySQL.Name = "gcMySQL";
            this.gcMySQL.Size = new System.Drawing.Size(290, 180);
            this.gcMySQL.TabIndex = 0;
            this.gcMySQL.Text = "MySQL Server";
            // 
            // labelControl7
            // 
            this.labelControl7.Location = new System.Drawing.Point(10, 113);
            this.labelControl7.Name = "labelControl7";
            this.labelControl7.Size = new System.Drawing.Size(46, 13);
            this.labelControl7.TabIndex = 6;
            this.labelControl7.Text = "Database";
            // 
            // labelControl6
            // 
            this.labelControl6.Location = new System.Drawing.Point(10, 87);
            this.labelControl6.Name = "labelControl6";
            this.labelControl6.Size = new System.Drawing.Size(46, 13);
            this.labelControl6.TabIndex = 4;
            this.labelControl6.Text = "Password";
            // 
            // labelControl5
            // 
            this.labelControl5.Location = new System.Drawing.Point(10, 60);
            this.labelControl5.Name = "labelControl5";
            this.labelControl5.Size = new System.Drawing.Size(52, 13);
            this.labelControl5.TabIndex = 2;
            this.labelControl5.Text = "User Name";
            // 
            // labelControl4
            // 
            this.labelControl4.Location = new System.Drawing.Point(10, 36);
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.Size = new System.Drawing.Size(22, 13);
            this.labelControl4.TabIndex = 0;
            this.labelControl4.Text = "Host";
            // 
            // teDatabase
            // 
            this.teDatabase.Location = new System.Drawing.Point(103, 112);
            this.teDatabase.Name = "teDatabase";
            this.teDatabase.Size = new System.Drawing.Size(147, 20);
            this.teDatabase.TabIndex = 7;
            // 
            // tePassword
            // 
            this.tePassword.Location = new System.Drawing.Point(103, 86);
            this.tePassword.Name = "tePassword";
            this.tePassword.Properties.PasswordChar = '*';
            this.tePassword.Size = new System.Drawing.Size(147, 20);
            this.tePassword.TabIndex = 5;
            // 
            // teUserName
            // 
            this.teUserName.Location = new System.Drawing.Point(103, 59);
            this.teUserName.Name = "teUserName";
            this.teUserName.Size = new System.Drawing.Size(147, 20);
            this.teUserName.TabIndex = 3;
            // 
            // teHost
            // 
            this.teHost.Location = new System.Drawing.Point(103, 35);
            this.teHost.Name = "teHost";
            this.teHost.Size = new System.Drawing.Size(147, 20);
            this.teHost.TabIndex = 1;
            // 
            // btnTest
            // 
            this.btnTest.Location = new System.Drawing.Point(95, 152);
            this.btnTest.Name = "btnTest";
            this.btnTest.Size = new System.Drawing.Size(100, 23);
            this.btnTest.TabIndex = 8;
            this.btnTest.Text = "Test Connection";
            this.btnTest.Click += new System.EventHandler(this.btnTestClick);
            // 
            // gcSynchronize
            // 
            this.gcSynchronize.Controls.Add(this.progressBarControl);
            this.gcSynchronize.Controls.Add(this.lblProgress);
            this.gcSynchronize.Controls.Add(this.btnRemoteLocal);
            this.gcSynchronize.Controls.Add(this.btnSynchronize);
            this.gcSynchronize.Controls.Add(this.btnLocalRemote);
            this.gcSynchronize.Location = new System.Drawing.Point(321, 16);
            this.gcSynchronize.Name = "gcSynchronize";
            this.gcSynchronize.Size = new System.Drawing.Size(271, 185);
            this.gcSynchronize.TabIndex = 1;
            this.gcSynchronize.Text = "Synchronize";
            // 
            // progressBarControl
            // 
            this.progressBarControl.Location = new System.Drawing.Point(49, 127);
            this.progressBarControl.Name = "progressBarControl";
            this.progressBarControl.Size = new System.Drawing.Size(173, 18);
            this.progressBarControl.TabIndex = 3;
            // 
            // lblProgress
            // 
            this.lblProgress.Appearance.Options.UseTextOptions = true;
            this.lblProgress.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.lblProgress.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblProgress.Location = new System.Drawing.Point(49, 151);
            this.lblProgress.Name = "lblProgress";
            this.lblProgress.Size = new System.Drawing.Size(173, 15);
            this.lblProgress.TabIndex = 4;
            // 
            // btnRemoteLocal
            // 
            this.btnRemoteLocal.Location = new System.Drawing.Point(55, 93);
            this.btnRemoteLocal.Name = "btnRemoteLocal";
            this.btnRemoteLocal.Size = new System.Drawing.Size(160, 23);
            this.btnRemoteLocal.TabIndex = 2;
            this.btnRemoteLocal.Text = "Full Copy Remote to Local";
            this.btnRemoteLocal.Click += new System.EventHandler(this.btnRemoteToLocalClick);
            // 
            // btnSynchronize
            // 
            this.btnSynchronize.Location = new System.Drawing.Point(55, 64);
            this.btnSynchronize.Name = "btnSynchronize";
            this.btnSynchronize.Size = new System.Drawing.Size(160, 23);
            this.btnSynchronize.TabIndex = 1;
            this.btnSynchronize.Text = "Synchronize";
            this.btnSynchronize.Click += new System.EventHandler(this.btnSynchronizeClick);
            // 
            // btnLocalRemote
            // 
            this.btnLocalRemote.Location = new System.Drawing.Point(55, 35);
            this.btnLocalRemote.Name = "btnLocalRemote";
            this.btnLocalRemote.Size = new System.Drawing.Size(160, 23);
            this.btnLocalRemote.TabIndex = 0;
            this.btnLocalRemote.Text = "Full Copy Local to Remote";
            this.btnLocalRemote.Click += new System.EventHandler(this.btnLocalToRemoteClick);
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(224, 238);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 5;
            this.btnClose.Text = "Close";
            this.btnClose.Click += new System.EventHandler(this.btnCloseClick);
            // 
            // btnHelp
            // 
            this.btnHelp.Location = new System.Drawing.Point(305, 238);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new System.Drawing.Size(75, 23);
            this.btnHelp.TabIndex = 6;
            this.btnHelp.Text = "Help";
            this.btnHelp.Click += new System.EventHandler(this.btnHelpClick);
            // 
            // btnLocalHost
            // 
            this.btnLocalHost.Location = new System.Drawing.Point(8, 238);
            this.btnLocalHost.Name = "btnLocalHost";
            this.btnLocalHost.Size = new System.Drawing.Size(62, 23);
            this.btnLocalHost.TabIndex = 7;
            this.btnLocalHost.Text = "Local";
            this.btnLocalHost.Visible = false;
            this.btnLocalHost.Click += new System.EventHandler(this.btnLocalHostClick);
            // 
            // btnDraleNix
            // 
            this.btnDraleNix.Location = new System.Drawing.Point(76, 238);
            this.btnDraleNix.Name = "btnDraleNix";
            this.btnDraleNix.Size = new System.Drawing.Size(62, 23);
            this.btnDraleNix.TabIndex = 8;
            this.btnDraleNix.Text = "CONG";
            this.btnDraleNix.Visible = false;
            this.btnDraleNix.Click += new System.EventHandler(this.btnDraleNixClick);
            // 
            // btnChurchAssist
            // 
            this.btnChurchAssist.Location = new System.Drawing.Point(12, 209);
            this.btnChurchAssist.Name = "btnChurchAssist";
            this.btnChurchAssist.Size = new System.Drawing.Size(62, 23);
            this.btnChurchAssist.TabIndex = 9;
            this.btnChurchAssist.Text = "Dump";
            this.btnChurchAssist.Visible = false;
            this.btnChurchAssist.Click += new System.EventHandler(this.btnChurchAssistClick);
            // 
            // btnDralenix2
            // 
            this.btnDralenix2.Location = new System.Drawing.Point(144, 238);
            this.btnDralenix2.Name = "btnDralenix2";
            this.btnDralenix2.Size = new System.Drawing.Size(62, 23);
            this.btnDralenix2.TabIndex = 10;
            this.btnDralenix2.Text = "CONG2";
            this.btnDralenix2.Visible = false;
            this.btnDralenix2.Click += new System.EventHandler(this.btnDralenix2Click);
            // 
            // Synchronize
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(604, 273);
            this.Controls.Add(this.btnDralenix2);
            this.Controls.Add(this.btnChurchAssist);
            this.Controls.Add(this.btnDraleNix);
            this.Controls.Add(this.btnLocalHost);
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.gcSynchronize);
            this.Controls.Add(this.gcMySQL);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Synchronize";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Online Synchronization";
            this.DoubleClick += new System.EventHandler(this.SynchronizeDoubleClick);
            ((System.ComponentModel.ISupportInitialize)(this.gcMySQL)).EndInit();
            this.gcMySQL.ResumeLayout(false);
            this.gcMySQL.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.teDatabase.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tePassword.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.teUserName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.teHost.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcSynchronize)).EndInit();
            this.gcSynchronize.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.progressBarControl.Properties)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
