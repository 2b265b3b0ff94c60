/*
 * Manages one embedded RavenDB document store shared by the whole process through the static
 * Storage property. The store opens at startup or lazily on the first session request. It is
 * disposed on application exit, on domain unload, on a terminating unhandled exception or when the
 * system suspends. OpenStorage makes up to 20 attempts to initialize the store, each on its own
 * thread that is given 8 seconds. If every attempt fails, it runs an esentutl repair on the data
 * folder and exits the application. After a successful open, stored auto-save job records are
 * purged unless the AutoSaveData folder exists.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Falcon.Core.Actions;
using Falcon.Core.Diagnostics;
using Falcon.Core.Engine;
using Falcon.Core.Events;
using Falcon.Core.Interfaces;
using Microsoft.Win32;
using Raven.Client;
using Raven.Client.Document;
using Raven.Client.Embedded;
using System.Diagnostics;
using Falcon.Core.Entities;

namespace Falcon.Core.Persistance
{
  public class FalconDocumentStore : IFalconDocumentStore
  {
    /// <summary>
    /// StorageLock guards lazy opening, DisposeLock guards closing, and OpenStorageLock makes each
    /// attempt thread initialize alone.
    /// </summary>
    public static Object StorageLock = new Object();
    public static Object DisposeLock = new Object();
    public static Object OpenStorageLock = new Object();
    private readonly IDiagnosticsLogger _logger;
    private readonly IProvideVersionInformation _versionInformation;

    /// <summary>
    /// Returns null when the store could not be opened, so callers must check the result.
    /// </summary>
    public IDocumentSession GetSession()
    {
      var myStorage = GetStorage();

      if (myStorage == null)
        return null;

      return myStorage.OpenSession();
    }

    public bool SessionAvailable()
    {
      // Only checks the current static store; unlike GetSession, it never opens one.
      return Storage != null;
    }

    private DocumentStore GetStorage()
    {
      lock(StorageLock)
      {
        if(Storage == null)
        {
          _logger.WriteLog("Storage not open, opening");
          // This also reopens the store after CloseStorage has set it to null, for example after a
          // suspend.
          Storage = OpenStorage(_versionInformation);
        }

        return Storage;
      }
    }

    /// <summary>
    /// The property is static, so every instance and both nested handlers share one store.
    /// </summary>
    protected static DocumentStore Storage { get; set; }

    public FalconDocumentStore(IProvideVersionInformation versionInformation, IDiagnosticsLogger logger)
    {
      _logger = logger;
      _versionInformation = versionInformation;
      // Each construction subscribes to these events again. Repeated closes are harmless, because
      // CloseStorage sets Storage to null.
      SystemEvents.PowerModeChanged += PowerModeChanged;
      AppDomain.CurrentDomain.DomainUnload += OnUnload;
      AppDomain.CurrentDomain.UnhandledException += OnUnhandled;
    }

    private void OnUnhandled(object sender, UnhandledExceptionEventArgs e)
    {
      // Only exceptions that end the process close the store.
      if(e.IsTerminating)
      {
        _logger.WriteLog("Terminating Exception. Closing Application.");
        CloseStorage();
      }
    }

    private void OnUnload(object sender, EventArgs e)
    {
      _logger.WriteLog("App unloading closing storage");
      CloseStorage();
    }

    private void PowerModeChanged(object sender, PowerModeChangedEventArgs e)
    {
      if(e.Mode == PowerModes.Suspend)
      {
        _logger.WriteLog("Windows suspending closing storage");
        CloseStorage();
      }
    }

    private static void CloseStorage()
    {
      lock(DisposeLock)
      {
        // The null check and reset under the lock make a second close a no-op.
        if(Storage != null)
        {
          Storage.Dispose();
          Storage = null;
        }
      }
    }

    private static EmbeddableDocumentStore OpenStorage(IProvideVersionInformation versionInformation)
    {
      var dataDirectory = Path.Combine(versionInformation.UserDataDirectory, "Data");

      if(!Directory.Exists(dataDirectory))
        Directory.CreateDirectory(dataDirectory);

      EmbeddableDocumentStore store = null;
      // Each attempt builds a fresh store, because a failed store is disposed before the next
      // attempt.
      for (var i = 0; i < 20; i++)
      { 
        store = new EmbeddableDocumentStore
                {
                    EnlistInDistributedTransactions = false,
                    DataDirectory = dataDirectory,
                    RunInMemory = false
                };

        // Initialized is a static flag that is reset before each attempt and set only when
        // Initialize returns on the attempt thread.
        Initialized = false;
        var store1 = store;    
        // Initialization runs on a separate thread so that a hang can be bounded by the Join
        // timeout.
        var t = new Thread(() =>
        {
            lock (OpenStorageLock)
            {
                try
                {					
                    store1.Initialize();
                    Initialized = true;
                }
                catch (Exception e)
                {
                    DiagnosticsLogger logger = new DiagnosticsLogger();
                    logger.WriteException(e);
                }
            }
        });

        try
        {						
            t.Start();
            // Join waits at most 8000 ms per attempt, so in the worst case 20 attempts wait 160
            // seconds in total.
            t.Join(8000);     
        }
        catch (Exception e) 
        {
            DiagnosticsLogger logger = new DiagnosticsLogger();
            logger.WriteException(e);
        }

        if (Initialized)
            break;
        // A failed or timed-out attempt has its thread aborted and its store disposed, leaving
        // store null unless a later attempt succeeds.
        t.Abort();
        store.Dispose();  
        store = null;
      }

      if (store == null)      {
          FixDatabase(dataDirectory);
          // After the repair the application is told to exit, and null is returned, so Storage
          // stays unset.
          Application.Exit();
          return null;
      }

      RemoveOldAutoSavedFiles(store, versionInformation);

      return store;
    }

    private static void FixDatabase(string dataDirectory)
    {
        // esentutl /p runs the Windows ESE repair on the "Data" database in the data directory;
        // the call blocks until it finishes.
        var p = new Process {StartInfo = {WorkingDirectory = dataDirectory, FileName = "esentutl.exe", Arguments = "/p Data", CreateNoWindow = true, UseShellExecute = false, RedirectStandardOutput = true}};
        p.Start();
        p.WaitForExit();
    }

    public static bool Initialized { get; set; }

    /// <summary>
    /// Goes through the storage and removes all auto save job data records, unless the auto save folder exists.
    /// If there are very many this will freeze the app.
    /// </summary>
    /// <param name="myStorage"></param>
    /// <param name="versionInformation"></param>
    private static void RemoveOldAutoSavedFiles(EmbeddableDocumentStore myStorage, IProvideVersionInformation versionInformation)
    {
      var jsonFolder = Path.Combine(versionInformation.UserDataDirectory, "AutoSaveData");

      if(Directory.Exists(jsonFolder))
      {
        return;
      }
        
      using (var session = myStorage.OpenSession())
      {
          // Summaries are read first to collect the IDs of the full records. Both kinds of record
          // are then deleted in one SaveChanges.
          var autoSaveJobDataSummary = session.Query<AutoSaveJobDataSummary>().ToList();

          var documentIdList = new List<String>();
          foreach (var t in autoSaveJobDataSummary)
          {
              documentIdList.Add(t.AutoSaveJobDataId);
          }
          var loadedAutoSaveJobData = session.Load<AutoSaveJobData>(documentIdList);
          foreach (var t in autoSaveJobDataSummary)
          {
              session.Delete(t);
          }
          foreach (var t in loadedAutoSaveJobData)
          {
              session.Delete(t);
          }
          session.SaveChanges();
      }
    }

    public class Initialize : Handles<BeforeAplicationStartup>
    {
      private readonly IUpdateSplashScreenStatus _splashScreenStatus;
      private readonly IProvideVersionInformation _versionInformation;

      public Initialize(IUpdateSplashScreenStatus splashScreenStatus, IProvideVersionInformation versionInformation)
      {
        _splashScreenStatus = splashScreenStatus;
        _versionInformation = versionInformation;
      }

      public void Handle(BeforeAplicationStartup args)
      {
        // When the JobData folder exists, the store is not opened at startup, and GetSession opens
        // it later on demand.
        string path = Path.Combine(_versionInformation.UserDataDirectory, "JobData");
        if(Directory.Exists(path))
        {
          return;
        }

        _splashScreenStatus.Update("Initializing Database");
        Storage = OpenStorage(_versionInformation);
      }
    }

    internal class Dispose : Handles<ApplicationExitComplete>
    {
      public void Handle(ApplicationExitComplete args)
      {
        // Closing at application exit disposes the shared store through the same path the system
        // event handlers use.
        CloseStorage();
      }
    }
  }
}
