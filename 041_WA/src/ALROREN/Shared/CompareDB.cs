using System;
using System.Collections.Generic;
using System.Data;
using Mono.Data.Sqlite;
using SQLiteConnection = Mono.Data.Sqlite.SqliteConnection;
using SQLiteDataAdapter = Mono.Data.Sqlite.SqliteDataAdapter;
using System.IO;
using System.Text;
using DevExpress.XtraEditors;

namespace ALROREN.Shared
    {
    /// <summary>
    /// Summary description for CompareDB.
    /// </summary>
    internal class CompareDB : XtraForm
        {
        /// <summary>
        /// Both connections are static and shared, so only one comparison can run at a time.
        /// </summary>
        private static readonly SQLiteConnection connection1 = new SQLiteConnection();
        private static readonly SQLiteConnection connection2 = new SQLiteConnection();
        private System.ComponentModel.IContainer components;
        
        ///<summary>
        /// Constructor
        ///</summary>
        public CompareDB()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Compares the contents of a table in the two databases
        /// </summary>
        /// <param name="tableName">Table to Compare</param>
        private static void CompareTable(string tableName)
        {
            //
            // These tables need to be skipped
            //
            if (tableName.Equals("sqlite_sequence"))
                return;

            // Tables skipped here are expected to differ between two copies, so comparing them
            // would only log noise.
            if (tableName.Equals("WA5Sync"))
                return;
            
            if (tableName.Equals("WA5Journal"))
                return;

            StringBuilder output1 = new StringBuilder();
            StringBuilder output2 = new StringBuilder();

            LogHelper.LogInfo("Comparing " + tableName);
            // Doubling embedded double quotes and wrapping the name lets table names with spaces
            // or quotes be used in the query.
            var quotedName = "\"" + tableName.Replace("\"", "\"\"") + "\"";
            //
            // Create a new Adapter for the first table
            //
            var adapter1 = new SQLiteDataAdapter("select * from " + quotedName, connection1);
            //
            // Create a new Adapter for the second table
            //
            var adapter2 = new SQLiteDataAdapter("select * from " + quotedName, connection2);
            //
            //Create the datasets
            //
            var dataSet1 = new DataSet();
            var dataSet2 = new DataSet();
            //
            //Fill the dataSets with the data from each table
            //
            adapter1.Fill(dataSet1);
            adapter2.Fill(dataSet2);
            //
            // References to the tables
            //
            DataTable table1 = dataSet1.Tables[0];
            DataTable table2 = dataSet2.Tables[0];
            //
            //Use the first uniqueidentifier (Guid) column as the sort key
            //
            string pkColumn = string.Empty;
            //
            //Ensure that the 2 tables have identical schemas
            //
            for (int pos = 0; pos < table1.Columns.Count; ++pos)
                {
                if (pos >= table2.Columns.Count)
                    {
                    LogHelper.LogInfo("column mismatch");
                    break;
                    }
                DataColumn dc1 = table1.Columns[pos];
                DataColumn dc2 = table2.Columns[pos];

                if (string.Compare(dc1.ColumnName, dc2.ColumnName, StringComparison.Ordinal) != 0)
                    LogHelper.LogInfo("column mismatch");
                else if (dc1.DataType != dc2.DataType)
                    LogHelper.LogInfo("column mismatch");

                // The first Guid column becomes the sort key. If there is none, pkColumn stays
                // empty, both views keep their original row order, and rows are paired by
                // position.
                if (dc1.DataType == typeof(Guid) && pkColumn == string.Empty)
                    pkColumn = dc1.ColumnName;
                }

            if (table1.Rows.Count != table2.Rows.Count)
                LogHelper.LogInfo("Row count mismatch: Table1 has " + table1.Rows.Count + " rows and Table2 has " +
                                  table2.Rows.Count + " rows" );
            //
            // Create a dataview on each table
            //
            DataView dv1 = table1.DefaultView;
            dv1.Sort = pkColumn;

            DataView dv2 = table2.DefaultView;
            dv2.Sort = pkColumn;
            //
            //Compare the 2 datasets
            //
            for (int pos = 0; pos < dv1.Count; ++pos)
                {
                // When table2 has fewer rows, the extra rows in table1 are not compared; only the
                // count mismatch above reports them.
                if (pos >= dv2.Count)
                    break;
                DataRowView drv1 = dv1[pos];
                DataRowView drv2 = dv2[pos];

                for (int col = 0; col < table1.Columns.Count && col < table2.Columns.Count; ++col)
                    {
                    DataColumn dc1 = table1.Columns[col];
                    DataColumn dc2 = table2.Columns[col];

                    // Values are compared as strings, so DBNull and an empty string compare as
                    // equal.
                    string value1 = drv1.Row[dc1].ToString();
                    string value2 = drv2.Row[dc2].ToString();

                    if (!value1.Equals(value2))
                        {
                        LogHelper.LogInfo("Row mismatch on column " + dc1.ColumnName);
                        LogHelper.LogInfo("  Table1 data: " + value1);
                        LogHelper.LogInfo("  Table2 data: " + value2);

                        output1.AppendLine(value1);
                        output2.AppendLine(value2);
                        }
                    }
                }

            //
            //The mismatching values are collected and written in one go at the end
            //rather than writing to the output file for each row that does not compare
            //
            if (output1.Length > 0)
                {
                File.WriteAllText(tableName + "1.txt", output1.ToString());
                File.WriteAllText(tableName + "2.txt", output2.ToString());
                }
            }

        /// <summary>
        /// Compare the tables of the two databases
        /// </summary>
        private static void CompareTables()
        {
            // Each connection is opened only long enough to read the table list; the data adapters
            // open and close it themselves during Fill.
            connection1.Open();
            var table1 = connection1.GetSchema("Tables");
            connection1.Close();

            connection2.Open();
            var table2 = connection2.GetSchema("Tables");
            connection2.Close();

            // Table lists are paired by position, so a table present in only one database shifts
            // every later pair into a mismatch. Tables of table1 beyond the end of table2 are reported as mismatches.
            for (int pos = 0; pos < table1.Rows.Count; ++pos)
                {
                if (pos >= table2.Rows.Count || !Equals(table1.Rows[pos]["TABLE_NAME"], table2.Rows[pos]["TABLE_NAME"]))
                    LogHelper.LogInfo("Table mismatch");
                else
                    CompareTable((string)table1.Rows[pos]["TABLE_NAME"]);
                }
            }

        /// <summary>
        /// Create the list containing the schema of a single table.          
        /// </summary>
        /// <param name="tableName">Name of the table to be processed</param>
        /// <param name="table">Containing table schema rows</param>
        /// <param name="list">List to store the table data in</param>
        public static void DumpTableSchemaToList(string tableName, DataTable table, List<string> list)
        {
            //
            // create list of strings (1 per row) from the table passed in
            //
            list.Add(""); 
            list.Add("Table name = " + tableName);
            foreach (DataColumn dc in table.Columns)
                {
                // Each line records the column name in upper case with its type, auto-increment,
                // null, unique, max length and default settings.
                if (dc.ColumnName != null)
                    list.Add(string.Format("Name={0} Type={1} Auto={2}, AllowNull={3} Unique={4} MaxLen={5} Default=[{6}]",
                                           dc.ColumnName.ToUpper(),
                                           dc.DataType,
                                           dc.AutoIncrement,
                                           dc.AllowDBNull,
                                           dc.Unique,
                                           dc.MaxLength,
                                           dc.DefaultValue));
                }
            }

        /// <summary>
        /// Dump the schema of all the SQL Tables to a csv file        
        /// </summary>
        public static void DumpSchema()
        {
            var list = new List<string>();

            DatabaseUtils.Connection.Open();
            DataTable table1 = DatabaseUtils.Connection.GetSchema("Tables");
            DatabaseUtils.Connection.Close();

            foreach (DataRow dr in table1.Rows)
                {
                //
                // Add the table name to the list
                //
                list.Add("");
                list.Add((string)dr["TABLE_NAME"]);
                list.Add("NAME,TYPE,AUTO,NULL,UNIQUE,DEFAULT");
                //
                // Add the columns in the table to the list
                //
                DataTable table = DatabaseUtils.OpenSchemaTable("select * from " + dr["TABLE_NAME"]);
                foreach (DataColumn dc in table.Columns)
                    {
                    list.Add(string.Format("{0},{1},{2},{3},{4},{5}", 
                    dc.ColumnName, 
                    dc.DataType, 
                    dc.AutoIncrement, 
                    dc.AllowDBNull, 
                    dc.Unique,
                    dc.DefaultValue));
                    }
                }

            // The output is always written to a fixed path in the root of drive C.
            File.WriteAllLines(@"c:\Schema.csv", list);
            }
        
        /// <summary>
        /// Compares two databases
        /// </summary>
        /// <param name="db1">Database 1</param>
        /// <param name="db2">Database 2</param>
        public static void CompareDatabase(string db1, string db2)
            {
            //
            //Set up the database "GUIDs are Binary" setting
            //for both databases
            //
            connection1.ConnectionString = "data source=" + db1 + ";BinaryGuid=false";
            connection2.ConnectionString = "data source=" + db2 + ";BinaryGuid=false";
            CompareTables();
            }

        /// <summary>
        /// Clean up any resources being used
        /// </summary>
        protected override void Dispose(bool disposing)
            {
            if (disposing && components != null) 
                components.Dispose();
            base.Dispose(disposing);
            }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // CompareDB
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(480, 264);
            this.Name = "CompareDB";
            this.Text = "CompareDB";
            this.ResumeLayout(false);
        }
        #endregion
        }
    }
