/*
 * Starts the Windows application. It sets up visual styles, creates and disposes a LaserFaker, and
 * takes the CoreEngine singleton. It then runs an ApplicationRunner that shows each view as a
 * modal dialog. Handlers for UI-thread and app-domain exceptions are attached before Run and pass
 * exceptions to the runner, which is disposed when Run returns.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using Falcon.Core.Diagnostics;
using Falcon.Core.Engine;
using Falcon.Core.Interfaces.View;
using Falcon.Windows.Controls.Views;

namespace Falcon.EvneVan.Windows
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            // This must come before any window is created; WinForms throws
            // InvalidOperationException otherwise.
            Application.SetCompatibleTextRenderingDefault(false);
            var laserFaker = new LaserFaker();
            laserFaker.Dispose();
            var coreEngine = CoreEngine.Instance;
            // The cast requires every view the runner passes to be a Form; ShowDialog blocks until
            // that form closes.
            using (var theRunner = new ApplicationRunner(coreEngine, v => ((Form)v).ShowDialog()))
            {
                Application.ThreadException += delegate(object sender, ThreadExceptionEventArgs args)
                {
                    theRunner.HandleException(args.Exception);
                };

                AppDomain.CurrentDomain.UnhandledException += delegate(object sender, UnhandledExceptionEventArgs args)
                {
                    var ex = args.ExceptionObject as Exception;
                    // ExceptionObject need not be an Exception; such objects are not passed on.
                    if (ex != null)
                    {
                        theRunner.HandleException(ex);
                    }
                };
                theRunner.Run();
            }           
            
        }
    }
}
