/*
 * Fills a MetroGrid, found from its window handle, with rows that a Dbase query returns as one
 * string. Rows are separated by █ and fields by ▌. setconnector stores the connection settings,
 * and each fill passes them to a new Dbase before querying. A fill then writes row i, field j into
 * cell [j, i].
 */
using MetroFramework.Controls;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace nifty
{
    public class grid
    {
        /// <summary>
        /// Connection settings, held as strings in object fields. They stay empty until
        /// setconnector is called, and each fill converts them back with Conversions.ToString.
        /// </summary>
        private object myserver;
        private object myport;
        private object myuser;
        private object mypassword;
        private object mydb;

        public grid()
        {
            this.myserver = "";
            this.myport = "";
            this.myuser = "";
            this.mypassword = "";
            this.mydb = "";
        }

        /// <summary>
        /// The indexer takes column first, then row. Zero rows or columns skips the loops, and a
        /// size larger than the grid throws.
        /// </summary>
        public void clear(int rows, int cols, ref MetroGrid mygrid)
        {
            int index1 = checked(rows - 1);
            for (int i = 0; i <= index1; i = checked(i + 1))
            {
                int num = checked(cols - 1);
                for (int index3 = 0; index3 <= num; index3 = checked(index3 + 1))
                    mygrid[index3, i].Value = "";
            }
        }

        /// <summary>
        /// Sizes the grid to the number of returned rows, blanks it, then writes each field.
        /// </summary>
        public void fill(string table, string keypair, string order, string limit, IntPtr hwnd, string columns)
        {
            Dbase dbase = new Dbase();
            dbase.setconnector(Conversions.ToString(this.myserver), Conversions.ToString(this.myport), Conversions.ToString(this.myuser), Conversions.ToString(this.mypassword), Conversions.ToString(this.mydb));
            object rowsfromdb = RuntimeHelpers.GetObjectValue(dbase.getrowsfromdb(table, keypair, order, limit, columns));
            // A handle that belongs to a control other than a MetroGrid fails the cast here,
            // outside the try.
            MetroGrid fromHandle = (MetroGrid)Control.FromHandle(hwnd);
            // An empty result leaves the grid exactly as it was.
            if (Operators.ConditionalCompareObjectNotEqual(rowsfromdb, "", false))
            {
                try
                {
                    string[] strArray1 = Strings.Split(Conversions.ToString(rowsfromdb), "█", -1, CompareMethod.Binary);
                    
                    // At least two rows are needed. A result such as "a▌b" splits into one
                    // segment, so nothing is written.
                    if (strArray1.Length > 1)
                    {
                        string[] strArray2 = Strings.Split(strArray1[0], "▌", -1, CompareMethod.Binary);
                        // One grid row for each segment, so the loops below write only to rows
                        // that exist.
                        fromHandle.RowCount = strArray1.Length;
                        int index1 = checked(unchecked(strArray1.Length) - 1);
                        int index2;
                        int index3;
                        int index4;

                        // Blanks only as many columns as the first row has fields.
                        for (index2 = 0; index2 <= index1; index2 = checked(index2 + 1))
                        {
                            index3 = checked(unchecked(strArray2.Length) - 1);
                            for (index4 = 0; index4 <= index3; index4 = checked(index4 + 1))
                                fromHandle[index4, index2].Value = "";
                        }
                        int index5 = checked(unchecked(strArray1.Length) - 1);
                        // "1▌x█2▌y" gives cells [0,0]="1", [1,0]="x", [0,1]="2" and [1,1]="y". A
                        // row with more fields than the grid has columns throws, and the cells
                        // already written stay.
                        for (int index6 = 0; index6 <= index5; index6 = checked(index6 + 1))
                        {
                            strArray2 = Strings.Split(strArray1[index6], "▌", -1, CompareMethod.Binary);
                            int index7 = checked(unchecked(strArray2.Length) - 1);
                            for (int index8 = 0; index8 <= index7; index8 = checked(index8 + 1))
                                fromHandle[index8, index6].Value = strArray2[index8];
                        }
                    }
                }
                catch (Exception ex)
                {
                    ProjectData.SetProjectError(ex);
                    Exception exception = ex;
                    ProjectData.ClearProjectError();
                }
            }
            else
            {

            }
        }
        /// <summary>
        /// Sets the row count to numberows and blanks numberows rows across one column for each
        /// █-separated name in columns, before the query runs.
        /// </summary>
        public void fill(string sqlstring, IntPtr hwnd, string columns, int numberows)
        {
            Dbase dbase = new Dbase();
            dbase.setconnector(Conversions.ToString(this.myserver), Conversions.ToString(this.myport), Conversions.ToString(this.myuser), Conversions.ToString(this.mypassword), Conversions.ToString(this.mydb));
            MetroGrid fromHandle = (MetroGrid)Control.FromHandle(hwnd);
            fromHandle.RowCount = numberows;
            string[] colnames = Strings.Split(columns, "█", -1, CompareMethod.Binary);
            this.clear(numberows, colnames.Length, ref fromHandle);
            object rowsfromdb = RuntimeHelpers.GetObjectValue(dbase.getrowsfromdb(sqlstring, columns));
            if (Operators.ConditionalCompareObjectNotEqual(rowsfromdb, "", false))
            {
                try
                {
                    string[] strArray1 = Strings.Split(Conversions.ToString(rowsfromdb), "█", -1, CompareMethod.Binary);
                    // Unlike the other overload, a single row with no █ is still written.
                    if (strArray1.Length > 0)
                    {
                        string[] strArray2 = Strings.Split(strArray1[0], "▌", -1, CompareMethod.Binary);
                        int index1 = checked(unchecked(strArray1.Length) - 1);
                        int index2;
                        // A result with more rows than numberows throws at the first extra row.
                        // That error is caught, and the rows already written stay.
                        for (index2 = 0; index2 <= index1; index2 = checked(index2 + 1))
                        {
                            strArray2 = Strings.Split(strArray1[index2], "▌", -1, CompareMethod.Binary);
                            int index3 = checked(unchecked(strArray2.Length) - 1);
                            for (int index4 = 0; index4 <= index3; index4 = checked(index4 + 1))
                                fromHandle[index4, index2].Value = strArray2[index4];
                        }
                    }
                }
                catch (Exception ex)
                {
                    ProjectData.SetProjectError(ex);
                    Exception exception = ex;
                    ProjectData.ClearProjectError();
                }
            }
            else
            {
            }
        }
        /// <summary>
        /// Must be called before either fill, or Dbase receives empty strings for every setting.
        /// </summary>
        public void setconnector(string server, string port, string user, string pswd, string odb)
        {
            this.mydb = odb;
            this.myserver = server;
            this.myport = port;
            this.myuser = user;
            this.mypassword = pswd;
        }
    }
}
