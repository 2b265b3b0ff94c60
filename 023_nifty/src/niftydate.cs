/*
 * Converts between dates and strings for database use. Each method catches its own parse or format
 * error and returns a fallback: the current time, or an empty string.
 */
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.Globalization;

namespace nifty
{
    public class niftydate
    {
        public DateTime stringtodate(string datestring)
        {
            // Returned unchanged when the text is not exactly eight digits in yyyyMMdd form.
            DateTime realdate = DateAndTime.Now;
            try
            {
                realdate = DateTime.ParseExact(datestring, "yyyyMMdd", (IFormatProvider)DateTimeFormatInfo.InvariantInfo, DateTimeStyles.None);
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                ProjectData.ClearProjectError();
            }
            return realdate;
        }

        public string datetimetomysql(string mysql)
        {
            string s = "";
            try
            {
                // Parses in the current culture. On success, the output uses a 24-hour clock with
                // seconds. On failure, the result is an empty string.
                DateTime dateTime = DateTime.Parse(mysql);
                s = dateTime.ToString("yyyy-MM-dd HH:mm:ss");
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                ProjectData.ClearProjectError();
            }
            return s;
        }

        public string datetomysql(DateTime mydate)
        {
            try
            {
                // Uses the date part only and drops the time of day.
                return mydate.ToString("yyyy-MM-dd");
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                ProjectData.ClearProjectError();
                return "";
            }
        }
    }
}
