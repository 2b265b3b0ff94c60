/*
 * Sends each log call to two back ends at once: NLog, which writes a main log and an error-only
 * log, and CodeSite, which writes a .csl file and can also feed a live viewer. The static
 * constructor fills in program details from the executing assembly. Initialize replaces those
 * details, sets up both back ends and writes a startup banner. Initialize must run before any Log
 * method, because the NLog logger stays null until InitNLog sets it. Close and Flush both close
 * the CodeSite dispatcher.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Reflection;
using Raize.CodeSiteLogging;
using NLog;
using NLog.Config;
using NLog.Layouts;
using NLog.Targets;
using ConsoleTarget = NLog.Targets.ConsoleTarget;
using FileTarget = NLog.Targets.FileTarget;
using Target = NLog.Targets.Target;

namespace ALROREN.Shared {
  public static class LogHelper {

    private static NLog.Logger logger;
    private static ConsoleTarget consoleTarget;
    private static FileTarget fileTarget;
    private static FileTarget errorFileTarget;
    private static NLogViewerTarget logViewerTarget;
    private static LoggingRule consoleRule;
    private static LoggingRule fileRule;
    private static LoggingRule errorFileRule;
    private static LoggingRule logViewerRule;

    public static string ProgramName { get; set; }
    public static Version ProgramVersion { get; set; }
    public static string PlatformDescription { get; set; }
    public static string HardwareDescription { get; set; }
    public static string[] PlatformDescriptions { get; set; }
    public static string[] HardwareDescriptions { get; set; }
    public static string LogFilePath { get; set; }
    public static string LogFileName { get; set; }

    /// <summary>
    /// These defaults apply until Initialize runs; the description arrays start empty so the banner
    /// loops have nothing to print.
    /// </summary>
    static LogHelper() {
      ProgramName = Assembly.GetExecutingAssembly().GetName().Name;
      ProgramVersion = Assembly.GetExecutingAssembly().GetName().Version;
      PlatformDescription = "";
      HardwareDescription = "";
      PlatformDescriptions = new string[0];
      HardwareDescriptions = new string[0];
    }

    /// <summary>
    /// The path and name are set before the Init calls because both build their file paths from
    /// LogFilePath and LogFileName. Hardware lines come from the HardwareDescriptions array, while
    /// HardwareDescription keeps its earlier value.
    /// </summary>
    public static void Initialize() {
      LogFilePath = Global.AppDataPath;
      LogFileName = "WA5";
      ProgramName = "Worship Assistant";
      ProgramVersion = Platform.ProgramVersion;
      PlatformDescription = Platform.PlatformDescription;
      HardwareDescriptions = Platform.HardwareDescription.ToArray();

      InitNLog();
      InitCodeSite();

      // The banner sits between two separator lines and goes to both back ends.
      AddResetSeparator();
      LogInfo(ProgramName);
      LogInfo("Version " + ProgramVersion);
      if (!string.IsNullOrEmpty(PlatformDescription))
        LogInfo(PlatformDescription);
      foreach (var p in PlatformDescriptions) {
        LogInfo(p);
      }
      if (!string.IsNullOrEmpty(HardwareDescription))
        LogInfo(HardwareDescription);
      foreach (var p in HardwareDescriptions) {
        LogInfo(p);
      }
      AddResetSeparator();
    }

    private static void InitCodeSite() {
      CodeSiteDestination codeSiteDestination = new CodeSiteDestination();
      // The CodeSite file takes its name from LogFileName with a .csl extension and sits in the
      // same folder as the NLog files, and the live viewer starts switched off.
      codeSiteDestination.LogFile.FileName = LogFileName + ".csl";
      codeSiteDestination.LogFile.FilePath = LogFilePath;
      codeSiteDestination.LogFile.MaxParts = 2;
      codeSiteDestination.LogFile.MaxSize = 4000;
      codeSiteDestination.LogFile.Active = true;
      CodeSite.Destination = codeSiteDestination;
      CodeSite.Destination.Viewer.Active = false;    
    }

    private static void InitNLog() {
      var config = new LoggingConfiguration();

      // The level shows as one letter, for example [I] for Info or [E] for Error.
      var layout = @"${longdate} [${level:Format=FirstCharacter}] [${threadid}] ${message}";

      var logfile = new FileTarget() {
        Name = "logFile",
        Layout = layout,
        FileName = Path.Combine(LogFilePath, LogFileName) + ".log",
        ArchiveEvery = FileArchivePeriod.Day,
      };
      var logerrorfile = new FileTarget() {
        Name = "logErrorFile",
        Layout = layout,
        FileName = Path.Combine(LogFilePath, LogFileName) + "-Error.log",
      };

      // The main log takes Debug and above and is archived each day. The -Error.log file gets only
      // Error and Fatal messages, so those appear in both files.
      config.LoggingRules.Add(new LoggingRule("*", LogLevel.Debug, logfile));
      config.LoggingRules.Add(new LoggingRule("*", LogLevel.Error, logerrorfile));

      NLog.LogManager.Configuration = config;

      // Gets the logger with the empty name; every Log method below writes through it.
      logger = NLog.LogManager.GetLogger("");
    }

    public static bool LogViewerActive {
      get { return CodeSite.Destination.Viewer.Active; }
      set {
        var wasActive = CodeSite.Destination.Viewer.Active;
        CodeSite.Destination.Viewer.Active = value;
        // Only when the viewer changes from off to on, the CodeSite file is paused so the start
        // banner and system info reach only the viewer, and then the file is switched on.
        if (!wasActive && value) {
          CodeSite.Destination.LogFile.Active = false;
          CodeSite.AddSeparator();
          CodeSite.SendMsg("Start logging...");
          CodeSite.SendSystemInfo();
          CodeSite.AddSeparator();
          CodeSite.Destination.LogFile.Active = true;
        }
      }
    }

    public static bool LogFileActive {
      get { return CodeSite.Destination.LogFile.Active; }
      set { CodeSite.Destination.LogFile.Active = value; }
    }

    public static void Close() {
      // This should only be called on exit
      LogInfo("Closing " + ProgramName);
      NLog.LogManager.Shutdown();
      CodeSite.CloseDispatcher();
    }

    public static void Flush() {
      // This should only be called just before closing to make sure the data is dumped to the file
      NLog.LogManager.Flush();
      CodeSite.CloseDispatcher();
    }

    /// <summary>
    /// This switches only the CodeSite file; the NLog files keep writing. NLog is flushed before
    /// the CodeSite file is turned off.
    /// </summary>
    public static void EnableLogFile(bool enable) {
      if (!enable)
        NLog.LogManager.Flush();
      CodeSite.Destination.LogFile.Active = enable;
      if (!enable)  // Somehow the file is closed only when the program exits
        CodeSite.CloseDispatcher();
    }

    public static void CloseDispatcher() {
      CodeSite.CloseDispatcher();
    }

    private static void AddResetSeparator() {
      var sepline = new string('=', 40);
      logger.Info(sepline);
      CodeSite.AddResetSeparator();
 
    }
    
    /// <summary>
    /// Trace is below the Debug minimum of both NLog rules, so in practice this reaches only
    /// CodeSite.
    /// </summary>
    public static void LogTrace(string msg) {
      logger.Trace(msg);
      CodeSite.SendMsg(msg);
    }
    public static void LogDebug(string msg) {
      logger.Debug(msg);
      CodeSite.SendMsg(msg);
    }

    public static bool VerboseLogging { get; set; }

    /// <summary>
    /// VerboseLogging is off by default; when it is set, messages go out at Debug level.
    /// </summary>
    public static void LogVerbose(string msg) {
      if (!VerboseLogging) return;
      LogDebug(msg);
    }

    public static void LogInfo(string msg) {
      logger.Info(msg);
      CodeSite.SendMsg(msg);
    }

    public static void LogWarn(string msg) {
      logger.Warn(msg);
      CodeSite.SendWarning(msg);
    }

    public static void LogError(string msg) {
      logger.Error(msg);
      CodeSite.SendError(msg);
    }

    public static void LogFatal(string msg) {
      logger.Fatal(msg);
      CodeSite.SendError("Fatal: " + msg);
    }

    /// <summary>
    /// Joins the messages of the exception and of at most two inner levels with newlines, for
    /// example 'Outer\nInner'. Logs the full exception tagged '(1)' and the joined text tagged
    /// '(2)' to both back ends, then returns the joined text.
    /// </summary>
    public static string LogException(string msg, Exception ex) {
      var s = ex.Message;
      if (ex.InnerException != null) {
        s += "\n" + ex.InnerException.Message;
        if (ex.InnerException.InnerException != null)
          s += "\n" + ex.InnerException.InnerException.Message;
      }
      CodeSite.SendException("(1)" + msg, ex);
      CodeSite.Send(CodeSiteMsgType.Exception, "(2)" + msg, s);
      logger.Error(ex, "(1)" + msg);
      logger.Error("(2)" + msg + " " + s);
      return s;
    }

    /// <summary>
    /// Works like LogException but also appends the stack traces of the same levels, and NLog
    /// records both entries at Fatal level.
    /// </summary>
    public static string LogExceptionWithTrace(string msg, Exception ex) {
      var s = ex.Message;
      var st = ex.StackTrace;
      if (ex.InnerException != null) {
        s += "\n" + ex.InnerException.Message;
        st += "\n" + ex.InnerException.StackTrace;
        if (ex.InnerException.InnerException != null) {
          s += "\n" + ex.InnerException.InnerException.Message;
          st += "\n" + ex.InnerException.InnerException.StackTrace;
        }
      }
      CodeSite.SendException("(1)" + msg, ex);
      CodeSite.Send(CodeSiteMsgType.Exception, "(2)" + msg, s + "\n" + st);
      logger.Fatal(ex, "(1)" + msg);
      logger.Fatal("(2)" + msg + " " + s + "\n" + st);
      return s;
    }

    /// <summary>
    /// NLog gets a warning only when the condition fails.
    /// </summary>
    public static void Assert(bool condition, string msg) {
      CodeSite.Assert(condition, msg);
      if (!condition)
        logger.Warn(msg);
    }

    public static void LogCollection(string msg, object[] col) {
      CodeSite.SendCollection(msg, col);
      logger.Info("{0}={1}", msg, col);
    }

    public static void LogStringList(string msg, List<string> list) {
      CodeSite.SendCollection(msg, list);
      logger.Info("{0}={1}", msg, list);
    }

    public static void LogScreenShot(string msg, IntPtr handle) {
      // given a window handle, it will capture a bitmap of the window at it's current size
      // and send it to the viewer. The CodeSite viewer has controls to allow zooming, save
      // to bitmap, etc.
      CodeSite.SendScreenShot(msg, handle);
      // NLog records only the handle value; the image itself goes to CodeSite.
      logger.Info(string.Format("{0}=(screenshot={1})", msg, handle));
    }

    public static void LogStackTrace(string msg) {
      CodeSite.SendStackTrace(msg);
      // The stack trace itself goes only to CodeSite, and NLog gets just the marker text.
      logger.Info(msg + "=(stacktrace)");
    }

    public static void LogDataRow(string msg, DataRow row) {
      CodeSite.Send(msg, row);
      logger.Info("{0}={1}", msg, row);
    }
  }
}
