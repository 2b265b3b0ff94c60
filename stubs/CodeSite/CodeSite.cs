// Stand-in for Raize CodeSite logging: messages go to a plain text log file (the destination's
// FilePath/FileName, beside the program's other logs); there is no live viewer here.
using System;
using System.Collections;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Text;

namespace Raize.CodeSiteLogging
{
    public enum CodeSiteMsgType { Msg, Note, Warning, Error, Exception, Separator, ResetSeparator, Collection, ScreenShot, StackTrace, SystemInfo, Assert, Object }

    public class CodeSiteViewerDestination { public bool Active { get; set; } }

    public class CodeSiteLogFileDestination
    {
        public bool Active { get; set; }
        public string FileName { get; set; } = "CodeSite.csl";
        public string FilePath { get; set; } = "";
        public int MaxParts { get; set; } = 1;
        /// <summary>Largest size of one part in KB (0: no limit).</summary>
        public int MaxSize { get; set; }
        internal string FullName { get { return Path.Combine(FilePath ?? "", FileName ?? "CodeSite.csl"); } }
    }

    public class CodeSiteDestination
    {
        public CodeSiteViewerDestination Viewer { get; } = new CodeSiteViewerDestination();
        public CodeSiteLogFileDestination LogFile { get; } = new CodeSiteLogFileDestination();
    }

    public static class CodeSite
    {
        private static readonly object sync = new object();
        public static CodeSiteDestination Destination { get; set; } = new CodeSiteDestination();
        public static bool Enabled { get; set; } = true;

        public static void Send(CodeSiteMsgType type, string msg, object value) { Write(type, msg + " = " + Format(value)); }
        public static void Send(string msg, object value) { Write(CodeSiteMsgType.Object, msg + " = " + Format(value)); }
        public static void Send(string msg) { Write(CodeSiteMsgType.Msg, msg); }
        public static void SendMsg(string msg) { Write(CodeSiteMsgType.Msg, msg); }
        public static void SendNote(string msg) { Write(CodeSiteMsgType.Note, msg); }
        public static void SendWarning(string msg) { Write(CodeSiteMsgType.Warning, msg); }
        public static void SendError(string msg) { Write(CodeSiteMsgType.Error, msg); }
        public static void SendException(string msg, Exception ex) { Write(CodeSiteMsgType.Exception, msg + ": " + ex); }
        public static void SendCollection(string msg, IEnumerable col) { Write(CodeSiteMsgType.Collection, msg + " = " + Format(col)); }
        public static void SendScreenShot(string msg, IntPtr handle) { Write(CodeSiteMsgType.ScreenShot, msg + " (window " + handle + ")"); }
        public static void SendStackTrace(string msg) { Write(CodeSiteMsgType.StackTrace, msg + Environment.NewLine + new StackTrace(1, true)); }
        public static void SendSystemInfo()
        {
            Write(CodeSiteMsgType.SystemInfo, string.Format("OS={0}; CLR={1}; Machine={2}; User={3}; 64-bit={4}",
                Environment.OSVersion, Environment.Version, Environment.MachineName, Environment.UserName, Environment.Is64BitProcess));
        }
        public static void Assert(bool condition, string msg) { Write(CodeSiteMsgType.Assert, (condition ? "Passed: " : "FAILED: ") + msg); }
        public static void AddSeparator() { Write(CodeSiteMsgType.Separator, new string('-', 40)); }
        public static void AddResetSeparator() { Write(CodeSiteMsgType.ResetSeparator, new string('=', 40)); }
        public static void CloseDispatcher() { }

        private static string Format(object value)
        {
            var row = value as DataRow;
            if (row != null)
            {
                var parts = new StringBuilder();
                foreach (DataColumn c in row.Table.Columns) parts.Append(c.ColumnName).Append('=').Append(row.RowState == DataRowState.Deleted ? "(deleted)" : Convert.ToString(row[c])).Append("; ");
                return parts.ToString();
            }
            var seq = value as IEnumerable;
            if (seq != null && !(value is string))
            {
                var parts = new StringBuilder("[");
                foreach (var o in seq) parts.Append(Convert.ToString(o)).Append(", ");
                return parts.Append(']').ToString();
            }
            return Convert.ToString(value);
        }

        /// <summary>Appends a line to the log file while it is active; a full file moves to "name.1" and so on.</summary>
        private static void Write(CodeSiteMsgType type, string msg)
        {
            var file = Destination?.LogFile;
            if (!Enabled || file == null || !file.Active) return;
            lock (sync)
            {
                try
                {
                    string path = file.FullName;
                    if (file.MaxSize > 0 && File.Exists(path) && new FileInfo(path).Length > file.MaxSize * 1024L)
                    {
                        for (int i = Math.Max(1, file.MaxParts) - 1; i >= 1; i--)
                        {
                            string from = i == 1 ? path : path + "." + (i - 1);
                            string to = path + "." + i;
                            if (File.Exists(to)) File.Delete(to);
                            if (File.Exists(from)) File.Move(from, to);
                        }
                        if (File.Exists(path)) File.Delete(path);
                    }
                    File.AppendAllText(path, string.Format("{0:yyyy-MM-dd HH:mm:ss.fff} [{1}] {2}{3}", DateTime.Now, type, msg, Environment.NewLine));
                }
                catch (IOException) { }
                catch (UnauthorizedAccessException) { }
            }
        }
    }
}
