/*
 * Runs MySQL reads and writes for the rest of the program. Each query method builds its SQL text,
 * opens a new connection from the shared connectstr, runs one command and closes the connection
 * again. Read methods return one column value, a byte array, a sum, a █/▌-delimited row string or
 * a DataTable, and most of them return their default result when the query throws. Writes use
 * builder state: dbinsertbuilder calls add to dbheader and dbvalues (and dbbyte), dbkeybuilder
 * sets DbKey, and doinsertdb or doupdatedb runs the statement and then clears the builder.
 * setconnector fills the connectstr and db values that the queries read.
 */
using System;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using MySql;
using MySql.Data.MySqlClient;
using nifty;
using static nifty.globals;
using System.Data;

namespace nifty
{
    /// <summary>
    /// Holds the pending insert or update in its public fields, so one instance should build one
    /// statement at a time.
    /// </summary>
    public class Dbase
    {

        /// <summary>
        /// Pending column list, each entry written as "column▌typeTag█". insertdb and updatedb read
        /// the typeTag values "DEC", "INT", "D", "TEXT" and "S".
        /// </summary>
        public string dbheader;
        public string dbvalues;
        /// <summary>
        /// Row selector for updatedb. It is either "column▌value", which becomes "column = value",
        /// or a complete WHERE condition.
        /// </summary>
        public string DbKey;
        public byte[] dbbyte;
        public Dbase()
        {
            // Starts as null, so insertdb and updatedb add no @byte parameter until a byte value
            // has been given.
            dbbyte = null;
        }


        #region other Functions

        /// <summary>
        /// Returns one column of the first matching row as a string, or "" when no row matches or
        /// the query throws. With db "shop", key "id▌5" and order "name▌desc", the query is "select
        /// * from shop.items Where id=5 order by name desc limit 1;". The value after ▌ is pasted
        /// in as written, so text values must carry their own quotes.
        /// </summary>
        public object getitemfromdb(string table, string key, string order, string myreturnitem)
            {
                string returnstr;
                string retunvalues = "";
                string s = "select * from " + db + "." + table;
                if (key != "")
                {
                    string[] keyval;
                    // A key with no ▌ splits into one element and is used as the whole WHERE
                    // condition, for example "qty>3 and id<9".
                    keyval = Strings.Split(key, "▌");
                    if (keyval.Length > 1)
                    {
                        s = s + " Where " + keyval[0] + "=" + keyval[1];
                    }
                    else
                    {
                        s = s + " where " + key;
                    }
                }

                if (order != "")
                {
                    string[] orderval;
                    orderval = Strings.Split(order, "▌");
                    // The order string must contain ▌. Otherwise orderval[1] is out of range, and
                    // that exception is thrown before the try block, so it reaches the caller.
                    s = s + " order by " + orderval[0] + " " + orderval[1];
                }

                // "limit 1" means the loop below runs at most once, so the concatenation yields
                // that single value.
                s = s + " limit 1;";

                var connection = new MySqlConnection();
                connection.ConnectionString = Conversions.ToString(connectstr);
                var command = new MySqlCommand();
                try
                {
                    connection.Open();
                    command.Connection = connection;
                    string sql;

                    sql = s;
                    command.CommandText = sql;
                    var reader = command.ExecuteReader();
                    if (reader.HasRows)
                    {
                        while (reader.Read())
                        {
                            // Concatenating the value turns a database NULL into "", so a NULL
                            // column and no row at all give the same result.
                            retunvalues = retunvalues + reader[myreturnitem];
                        }
                    }
                    connection.Close();
                    command.Dispose();
                    connection.Dispose();
                }
                catch (Exception ex)
                {
                    try
                    {
                        connection.Close();
                        command.Dispose();
                        connection.Dispose();
                    }
                    catch (Exception ex2)
                    {
                    }
                }

                returnstr = retunvalues;
                return returnstr;
            }

        /// <summary>
        /// Returns 0 when the DROP succeeds and -1 when anything throws. The table name is wrapped
        /// in backquotes and is not prefixed with db, so it refers to the connection's default
        /// database.
        /// </summary>
        public object droptable(string tablename)
        {
            object returnstr;
            string s;
            s = "DROP TABLE `" + tablename + "`;";
            int returnvalues = 0;

            var connection = new MySqlConnection();
            connection.ConnectionString = Conversions.ToString(connectstr);
            var command = new MySqlCommand();
            try
            {
                connection.Open();
                command.Connection = connection;
                string sql;

                sql = s;
                command.CommandText = sql;
                // The statement returns no rows, and the reader is never read. The connection is
                // closed right after.
                var reader = command.ExecuteReader();
                connection.Close();
                command.Dispose();
                connection.Dispose();
                dbbyte = null;
            }
            catch (Exception ex)
            {
                try
                {
                    connection.Close();
                    command.Dispose();
                    connection.Dispose();
                    dbbyte = null;
                    returnstr = -1;
                    return returnstr;
                }
                catch (Exception ex2)
                {
                    returnstr = -1;
                    return returnstr;
                }

            }

            returnstr = returnvalues;
            return returnstr;
        }

        /// <summary>
        /// Wraps tablestring, which holds the column definitions, in a CREATE TABLE statement using
        /// InnoDB and utf8. For example, ("notes", "id INT PRIMARY KEY, body TEXT") gives "CREATE
        /// TABLE `notes` (id INT PRIMARY KEY, body TEXT) ENGINE=InnoDB DEFAULT CHARSET=utf8;".
        /// Returns 0 on success and -1 on any exception.
        /// </summary>
        public object createtable(string tablename, string tablestring)
        {
            object returnstr;
            string s;
            string thecharset;
            thecharset = "utf8";
            s = "CREATE TABLE `" + tablename + "` (" + tablestring + ") ENGINE=InnoDB DEFAULT CHARSET="+ thecharset+ ";";
            int returnvalues = 0;

            var connection = new MySqlConnection();
            connection.ConnectionString = Conversions.ToString(connectstr);
            var command = new MySqlCommand();
            try
            {
                connection.Open();
                command.Connection = connection;
                string sql;

                sql = s;
                command.CommandText = sql;
                var reader = command.ExecuteReader();
                connection.Close();
                command.Dispose();
                connection.Dispose();
                dbbyte = null;
     }
            catch (Exception ex)
            {
                try
                {
                    connection.Close();
                    command.Dispose();
                    connection.Dispose();
                    dbbyte = null;
                    returnstr = -1;
                    return returnstr;
                }
                catch (Exception ex2)
                {
                    returnstr = -1;
                    return returnstr;
                }

            }

            returnstr = returnvalues;
            return returnstr;
        }


        /// <summary>
        /// Builds the same single-row query as getitemfromdb but casts the chosen column to byte[].
        /// </summary>
        public byte[] GetBytesFromDb(string table, string key, string order, string myreturnitem)
        {
            // This empty array is replaced by retunvalues at the end, so the caller gets null, not
            // an empty array, when no row matches or the query throws.
            byte[] returnstr = new byte[] { };
            byte[] retunvalues = null;
            string s = "select * from " + db + "." + table;
            if (key != "")
            {
                string[] keyval;
                keyval = Strings.Split(key, "▌");
                if (keyval.Length > 1)
                {
                    s = s + " Where " + keyval[0] + "=" + keyval[1];
                }
                else
                {
                    s = s + " where " + key;
                }
            }

            if (order != "")
            {
                string[] orderval;
                orderval = Strings.Split(order, "▌");
                s = s + " order by " + orderval[0] + " " + orderval[1];
            }

            s = s + " limit 1;";

            var connection = new MySqlConnection();
            connection.ConnectionString = Conversions.ToString(connectstr);
            var command = new MySqlCommand();
            try
            {
                connection.Open();
                command.Connection = connection;
                string sql;

                sql = s;
                command.CommandText = sql;
                var reader = command.ExecuteReader();
                if (reader.HasRows)
                {
                    while (reader.Read())
                    {
                        // A NULL column cannot be cast to byte[]. The exception is caught below,
                        // and null is returned.
                        retunvalues = (byte[])reader[myreturnitem];
                    }
                }
                connection.Close();
                command.Dispose();
                connection.Dispose();
            }
            catch (Exception ex)
            {
                try
                {
                    connection.Close();
                    command.Dispose();
                    connection.Dispose();
                }
                catch (Exception ex2)
                {
                }
            }

            returnstr = retunvalues;
            return returnstr;
        }

        /// <summary>
        /// Returns SUM of the given column over the rows the key selects, as a string. An aggregate
        /// always produces one row, so HasRows holds. When nothing matches, SUM is NULL, and the
        /// result is "".
        /// </summary>
        public object getitemsumfromdb(string table, string key, string order, string myreturnitem)
        {
            string returnstr;
            string retunvalues = "";
            string s = "select sum(" + myreturnitem + ") from " + db + "." + table;
            if (key != "")
            {
                string[] keyval;
                keyval = Strings.Split(key, "▌");
                if (keyval.Length > 1)
                {
                    s = s + " Where " + keyval[0] + "=" + keyval[1];
                }
                else
                {
                    s = s + " where " + key;
                }
            }

            if (order != "")
            {
                string[] orderval;
                orderval = Strings.Split(order, "▌");
                s = s + " order by " + orderval[0] + " " + orderval[1];
            }

            s = s + " limit 1;";

            var connection = new MySqlConnection();
            connection.ConnectionString = Conversions.ToString(connectstr);
            var command = new MySqlCommand();
            try
            {
                connection.Open();
                command.Connection = connection;
                string sql;

                sql = s;
                command.CommandText = sql;
                var reader = command.ExecuteReader();
                if (reader.HasRows)
                {
                    reader.Read();
                    // The column is read by index 0 because the result column is named after the
                    // whole sum expression.
                    retunvalues = retunvalues + reader[0];
                }
                connection.Close();
                command.Dispose();
                connection.Dispose();
            }
            catch (Exception ex)
            {
                try
                {
                    connection.Close();
                    command.Dispose();
                    connection.Dispose();
                }
                catch (Exception ex2)
                {
                }
            }

            returnstr = retunvalues;
            return returnstr;
        }


        /// <summary>
        /// Runs caller-supplied SQL and flattens the rows into one string: fields joined by ▌ and
        /// rows joined by █. The query returns rows (1,"a") and (2,"b"), and columns is "id,name",
        /// giving "1▌a█2▌b". The result is "" when the query throws.
        /// </summary>
        public object getrowsfromdb(string sqlstring, string columns)
        {
            string[] mycols;
            // The list is split on █ only when a █ appears after the first character. Otherwise it
            // is split on commas, and any spaces around the names are kept as part of them.
            if (columns.IndexOf("█", 1) > 0)
            {
                mycols = Strings.Split(columns, "█");
            }
            else
            {
                mycols = Strings.Split(columns, ",");
            }
            object returnstr;
            string retunvalues = "";
            string s = sqlstring;

            var connection = new MySqlConnection();
            connection.ConnectionString = Conversions.ToString(connectstr);
            var command = new MySqlCommand();
            try
            {
                connection.Open();
                command.Connection = connection;
                string sql;
                sql = s;
                command.CommandText = sql;
                MySqlDataReader reader;
                reader = command.ExecuteReader();
                if (reader.HasRows)
                {
                    while (reader.Read())
                    {   
                        for(int i = 0; i <= (mycols.Length-1); i++)
                        retunvalues = retunvalues + reader[mycols[i]] + "▌"; // string values separated by ▌ 
                        // Drops the ▌ left after the last field of the row just read.
                        retunvalues = Strings.Mid(retunvalues, 1, retunvalues.Length-1);
                        retunvalues += "█";
                    }
                }
                // Drops the final █. With no rows the string is empty, so the length passed is -1,
                // which Strings.Mid rejects. The catch then closes the connection, and "" is still
                // returned.
                retunvalues = Strings.Mid(retunvalues, 1, retunvalues.Length-1);
                connection.Close();
                command.Dispose();
                connection.Dispose();
            }
            catch (Exception ex)
            {
                try
                {
                    connection.Close();
                    command.Dispose();
                    connection.Dispose();
                }
                catch (Exception ex2)
                {
                }
            }

            returnstr = retunvalues; // string values separated by ▌ and rows separated by █ 
            return returnstr;
        }

        /// <summary>
        /// Returns every row and column of the query as a DataTable, with column names taken from
        /// the result set. The table is empty, with no columns, when there are no rows or the query
        /// throws.
        /// </summary>
        public DataTable gettablefromdb(string sqlstring, string columns)
        {
                  string[] mycols;
            if (columns.IndexOf("█", 1) > 0)
            {
                mycols = Strings.Split(columns, "█");
            }
            else
            {
                mycols = Strings.Split(columns, ",");
            }
            DataTable returnstr = new DataTable();
            string retunvalues = "";
            string s = sqlstring;

            var connection = new MySqlConnection();
            connection.ConnectionString = Conversions.ToString(connectstr);
            var command = new MySqlCommand();
            try
            {
                connection.Open();
                command.Connection = connection;
                string sql;
                sql = s;
                command.CommandText = sql;
                MySqlDataReader reader;
                reader = command.ExecuteReader();
                if (reader.HasRows)
                {
                    // Load reads the whole result, adding columns from the reader's schema and
                    // then all rows.
                    returnstr.Load(reader);                
                }
                connection.Close();
                command.Dispose();
                connection.Dispose();
            }
            catch (Exception ex)
            {
                try
                {
                    connection.Close();
                    command.Dispose();
                    connection.Dispose();
                }
                catch (Exception ex2)
                {
                }
            }

            return returnstr;
        }

        /// <summary>
        /// Turns a █/▌ string such as the one getrowsfromdb returns back into a DataTable. Columns
        /// are named "0", "1" and so on. For "1▌a█2▌b" it builds columns "0" and "1" and two rows.
        /// </summary>
        public DataTable gettablefromresults(string results)
        {
            DataTable S = new DataTable();
           string[] dataarray = Strings.Split(results, "█");
           // The first row alone sets the column count. A later row with more fields would index a
           // missing column and throw. An empty input gives one column and one row holding "".
           string[] valarray = Strings.Split(dataarray[0], "▌");
            for (int i = 0; i <= (valarray.Length - 1); i++)
                S.Columns.Add(i.ToString());

            for (int i = 0; i <= (dataarray.Length - 1); i++)
            {
                DataRow r = S.NewRow();
                string[] rowarray = Strings.Split(dataarray[i], "▌");
                for (int ic = 0; ic <= (rowarray.Length - 1); ic++)
                {
                    r[ic] = rowarray[ic];
                }
                S.Rows.Add(r);
            }

            return S;
        }

        #endregion

        #region dbbuilder
        /// <summary>
        /// Same flattening as the other getrowsfromdb, but the query is built from key, order and
        /// limit the same way getitemfromdb does, and columns is always split on █. An empty limit
        /// leaves the query without a limit or a closing semicolon.
        /// </summary>
        public object getrowsfromdb(string table, string key, string order, string limit, string columns)
        {
            string[] mycols;

            mycols = Strings.Split(columns, "█");
            object returnstr;
            string retunvalues = "";
            string s = "select * from " + db + "." + table;
            if (key != "")
            {
                string[] keyval;
                keyval = Strings.Split(key, "▌");
                if (keyval.Length > 1)
                {
                    s = s + " Where " + keyval[0] + "=" + keyval[1];
                }
                else
                {
                    s = s + " where " + key;
                }
            }
            if (order != "")
            {
                string[] orderval;
                orderval = Strings.Split(order, "▌");
                s = s + " order by " + orderval[0] + " " + orderval[1];
            }

            if (limit != "") s = s + " limit " + limit + ";";

            var connection = new MySqlConnection();
            connection.ConnectionString = Conversions.ToString(connectstr);
            var command = new MySqlCommand();
            try
            {
                connection.Open();
                command.Connection = connection;
                string sql;
                sql = s;
                command.CommandText = sql;
                MySqlDataReader reader;
                reader = command.ExecuteReader();
                if (reader.HasRows)
                {
                    while (reader.Read())
                    {
                        for (int i = 0; i <= (mycols.Length - 1); i++)
                            retunvalues = retunvalues + reader[mycols[i]] + "▌"; // string values separated by ▌ 
                        retunvalues = Strings.Mid(retunvalues, 1, retunvalues.Length - 1);
                        retunvalues += "█";
                    }
                }
                retunvalues = Strings.Mid(retunvalues, 1, retunvalues.Length - 1);
                connection.Close();
                command.Dispose();
                connection.Dispose();
            }
            catch (Exception ex)
            {
                try
                {
                    connection.Close();
                    command.Dispose();
                    connection.Dispose();
                }
                catch (Exception ex2)
                {
                }
            }

            returnstr = retunvalues; // string values separated by ▌ and rows separated by █ 
            return returnstr;
        }

        /// <summary>
        /// Resets the text builder fields but leaves dbbyte untouched. doinsertdb and doupdatedb
        /// call it after running, so the next build starts empty.
        /// </summary>
        public void dbbuilderclear()
        {
            dbheader = "";
            dbvalues = "";
            DbKey = "";
        }
        /// <summary>
        /// Adds one column and its value. With ("qty", "INT", "") then ("name", "S", "x"), dbheader
        /// is "qty▌INT█name▌S█" and dbvalues is "█x█".
        /// </summary>
        public void dbinsertbuilder(string col, string coltype, string dbvalue)
        {
                dbheader = dbheader + col + "▌" + coltype + "█";
                dbvalues = dbvalues + dbvalue + "█";
        }
        public void dbinsertbuilder(string col, string coltype, byte[] dbyte)
        {
                dbheader = dbheader + col + "▌" + coltype + "█";
                dbvalues += "@byte█";
                dbbyte = dbyte;
        }
        /// <summary>
        /// Sets the key in "column▌value" form. updatedb turns it into "column = value", with the
        /// value pasted in as written.
        /// </summary>
        public void dbkeybuilder(string keycol, string keyvalue)
        {
            DbKey = "";
            DbKey = keycol + "▌" + keyvalue;
        }
        /// <summary>
        /// Sets the key as a complete WHERE condition. It has no ▌, so updatedb appends it
        /// unchanged.
        /// </summary>
        public void dbkeybuilder(string keystring)
        {
            DbKey = "";
            DbKey = keystring;
        }

        /// <summary>
        /// Trims the trailing █ from both builder strings and runs updatedb with DbKey. At least
        /// one dbinsertbuilder call is needed first: with empty strings the -1 length makes
        /// Strings.Mid throw, outside any try block.
        /// </summary>
        public void doupdatedb(string table)
        {
            dbheader = Strings.Mid(dbheader, 1, dbheader.Length - 1);
            dbvalues = Strings.Mid(dbvalues, 1, dbvalues.Length - 1);
            updatedb(dbheader, dbvalues, table, DbKey);
            dbbuilderclear();
        }

        public void setStringitemindb(string table, string key, string col_name, string col_val)
        {
            var connection = new MySqlConnection();
            connection.ConnectionString = Conversions.ToString(connectstr);
            var command = new MySqlCommand();
            try
            {
                connection.Open();
                command.Connection = connection;
                string sql;
                sql = "Update " + table + " set " + col_name + " = @col_val where " + key + ";";
                command.CommandText = sql;
                command.Parameters.AddWithValue("@col_val", col_val);
                var r = command.ExecuteNonQuery();
                connection.Close();
                command.Dispose();
                connection.Dispose();
            }
            catch (Exception ex)
            {
                try
                {
                    connection.Close();
                    command.Dispose();
                    connection.Dispose();
                }
                catch (Exception ex2)
                {
                }
            }
        }
        /// <summary>
        /// Builds the same statement as setStringitemindb and also binds the value as a string.
        /// </summary>
        public void setDecitemindb(string table, string key, string col_name, string col_val)
        {
            var connection = new MySqlConnection();
            connection.ConnectionString = Conversions.ToString(connectstr);
            var command = new MySqlCommand();
            try
            {
                connection.Open();
                command.Connection = connection;
                string sql;
                sql = "Update " + table + " set " + col_name + " = @col_val where " + key + ";";
                command.CommandText = sql;
                command.Parameters.AddWithValue("@col_val", col_val);
                var r = command.ExecuteNonQuery();
                connection.Close();
                command.Dispose();
                connection.Dispose();
            }
            catch (Exception ex)
            {
                try
                {
                    connection.Close();
                    command.Dispose();
                    connection.Dispose();
                }
                catch (Exception ex2)
                {
                }
            }
        }
        /// <summary>
        /// Deletes every row of the table in the connection's default database and keeps the table
        /// itself. Errors are caught silently.
        /// </summary>
        public void cleardb(string table)
        {
            var connection = new MySqlConnection();
            connection.ConnectionString = Conversions.ToString(connectstr);
            var command = new MySqlCommand();
            try
            {
                connection.Open();
                command.Connection = connection;
                string sql;
                sql = "DELETE FROM " + table + ";";
                command.CommandText = sql;
                var r = command.ExecuteNonQuery();
                connection.Close();
                command.Dispose();
                connection.Dispose();
            }
            catch (Exception ex)
            {
                try
                {
                    connection.Close();
                    command.Dispose();
                    connection.Dispose();
                }
                catch (Exception ex2)
                {
                }
            }
        }

        /// <summary>
        /// Trims the trailing █ from both builder strings, runs insertdb and clears the builder. It
        /// returns the new row's id, or 0 when the insert throws. As with doupdatedb, the builder
        /// must not be empty.
        /// </summary>
        public object doinsertdb(string table)
        {
            dbheader = Strings.Mid(dbheader, 1, dbheader.Length - 1);
            dbvalues = Strings.Mid(dbvalues, 1, dbvalues.Length - 1);
            object returnn;
            returnn = insertdb(dbheader, dbvalues, table);
            dbbuilderclear();
            return returnn;
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL literal, turning it's
        /// into it''s.
        /// </summary>
        public  string EscapeQuote(Object msData)
        {
            return Strings.Replace(Conversions.ToString(msData), "'", "''");
        }

        public object insertdb(string colstruct, string dbvalues, string table)
        {
            object returnnstr;
            int returnn =0;
            string s;
            s= "insert into " + db + "." + table + "("; 
            string[] colarray;
            colarray = Strings.Split(colstruct, "█");
            var connection = new MySqlConnection();
            connection.ConnectionString = Conversions.ToString(connectstr);
            var command = new MySqlCommand();
            try
            {
                for (int i = 0; i <= (colarray.Length - 1); i++)
                {
                    string[] colinfo;
                    colinfo = Strings.Split(colarray[i], "▌");
                    s = s + colinfo[0] + ",";
                }
                // Removes the comma after the last column name.
                s = Strings.Mid(Conversions.ToString(s), 1, Conversions.ToInteger(s.Length - 1));
                s = s + ") values (";
                string[] values;
                values = Strings.Split(dbvalues, "█");
                // The loop follows the number of values and reads the column with the same index,
                // so values must not outnumber the columns.
                for (int i = 0; i <= (values.Length - 1); i++)
                {
                    string[] colinfo;
                    colinfo = Strings.Split(colarray[i], "▌");
                    // An empty value for a numeric tag becomes "0", so the bound parameter is
                    // never an empty string for those columns.
                    if ((colinfo[1] == "DEC" | colinfo[1] == "INT" | colinfo[1] == "D" ) & values[i] == "") values[i] = Conversions.ToString(0);
                    // A value is written in as is only when it equals "@byte" and its tag is
                    // neither TEXT nor S. That text then refers to the @byte parameter bound
                    // below. Every other value becomes its own @valN parameter.
                    if (colinfo[1] == "TEXT" | colinfo[1] == "S" | values[i] != "@byte")
                    {
                        string pname = "@val" + i.ToString();
                        s = s + pname;
                        command.Parameters.AddWithValue(pname, values[i]);
                    }
                    else
                    {
                        s = s + values[i];
                    }
                    s = s + ",";
               }
                s = Strings.Mid(Conversions.ToString(s), 1, Conversions.ToInteger(s.Length - 1));
                // The SELECT runs in the same command, so the reader's first row holds the id
                // generated by this insert on this connection.
                s = s + "); SELECT LAST_INSERT_ID()";

                connection.Open();
                command.Connection = connection;
                string sql;
                sql = s;
                command.CommandText = sql;

                // Binds the bytes only when a byte value was built. A placeholder without them
                // fails at the server, and the catch returns 0.
                if (dbbyte != null) command.Parameters.AddWithValue("@byte", dbbyte);

                var reader = command.ExecuteReader();
                reader.Read();
                returnn = Conversions.ToInteger(reader[0]);

                connection.Close();
                command.Dispose();
                connection.Dispose();
                // Clears dbbyte so a later insert does not send the same bytes again.
                dbbyte = null;
            }
            catch (Exception exc)
            {
                try
                {
                    connection.Close();
                    command.Dispose();
                    connection.Dispose();
                    dbbyte = null;
                }
                catch (Exception ex2)
                {
                }
            }
            returnnstr = returnn;
            return returnnstr;
        }

        public void updatedb(string header, string body, string table, string key)
        {
            string s;
            s = "update " + db + "." + table + " set";
            string[] colarray;
            colarray = Strings.Split(header, "█");
            string[] valarray;
            valarray = Strings.Split(body, "█");
            string[] keyarray;
            keyarray = Strings.Split(key, "▌");
            var connection = new MySqlConnection();
            connection.ConnectionString = Conversions.ToString(connectstr);
            var command = new MySqlCommand();
            try
            {
                for (int i = 0; i <= (colarray.Length - 1); i++)
                {
                    string[] colinfo;
                    colinfo = Strings.Split(colarray[i], "▌");
                    s = s + " " + colinfo[0] + "=";
                    // An empty value for a numeric tag is set to "0" before the same placeholder
                    // test insertdb uses.
                    if ((colinfo[1] == "DEC" | colinfo[1] == "INT" | colinfo[1] == "D") && valarray[i] == "") valarray[i] = Conversions.ToString(0);
                    if (colinfo[1] == "TEXT" | colinfo[1] == "S" | valarray[i] != "@byte")
                    {
                        string pname = "@val" + i.ToString();
                        s = s + pname;
                        command.Parameters.AddWithValue(pname, valarray[i]);
                    }
                    else
                    {
                        s = s + valarray[i];
                    }
                    s = s + ",";
                }
                // Removes the comma after the last assignment before the WHERE clause is added.
                s = Strings.Mid(Conversions.ToString(s), 1, Conversions.ToInteger(s.Length - 1));
                if (dbbyte != null) command.Parameters.AddWithValue("@byte", dbbyte);

                // A key with ▌ becomes "column = value". Anything else is used as the whole
                // condition.
                if (keyarray.Length > 1)
                {
                    s = s + " WHERE " + keyarray[0] + " = " + keyarray[1] + ";";
                }
                else
                {
                    s = s + " WHERE " + key + ";";
                }

                connection.Open();
                command.Connection = connection;
                string sql;
                sql = s;
                command.CommandText = sql;
                command.ExecuteNonQuery();
                connection.Close();
                command.Dispose();
                connection.Dispose();
            }
            catch (Exception ex)
            {
                try
                {
                    connection.Close();
                    command.Dispose();
                    connection.Dispose();
                }
                catch (Exception ex2)
                {
                }
            }
        }

        /// <summary>
        /// Deletes the rows the key selects, using the same "column▌value" or full-condition rule
        /// as updatedb. An empty key produces " WHERE ;", which the server rejects. That error is
        /// caught, and nothing is deleted.
        /// </summary>
        public void deletedb(string table, string key)
        {
            object s;
            s = "delete from " + db + "." + table;
            string[] keyarray;
            keyarray = Strings.Split(key, "▌");
            var connection = new MySqlConnection();
            connection.ConnectionString = Conversions.ToString(connectstr);
            var command = new MySqlCommand();
            try
            {
                if (keyarray.Length > 1)
                {
                    s = s + " WHERE " + keyarray[0] + " = " + keyarray[1] + ";";
                }
                else
                {
                    s = s + " WHERE " + key + ";";
                }

                connection.Open();
                command.Connection = connection;
                string sql;
                sql = (string)s;
                command.CommandText = sql;
                command.ExecuteNonQuery();
                connection.Close();
                command.Dispose();
                connection.Dispose();
            }
            catch (Exception ex)
            {
                try
                {
                    connection.Close();
                    command.Dispose();
                    connection.Dispose();
                }
                catch (Exception ex2)
                {
                }
            }
        }

 
        #endregion
        /// <summary>
        /// Builds the connection string every query method uses, with SSL turned off, and stores
        /// mydb in db, which prefixes the table names in most queries.
        /// </summary>
        public void setconnector(string server, string port, string user, string pswd, string mydb)
        {
            connectstr = "server=" + server + "; Port= " + port + "; User ID= " + user + ";password=" + pswd + "; database= " + mydb + "; SslMode=None;";
            db = mydb;
        }
    }
}
