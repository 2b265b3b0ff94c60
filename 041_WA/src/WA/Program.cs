/*
 * Starts the Windows Forms app: it hooks two last-chance exception handlers, registers extra skins
 * and runs the main form's message loop. Each handler logs the exception, gets an error ID back
 * and shows that ID in an error dialog.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using ALROREN.Shared;
using DevExpress.UserSkins;

namespace WA
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        private static void Main()
        {
            try
            {
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                // Both handlers are hooked before Application.Run, so exceptions raised while the
                // main form runs reach them.
                Application.ThreadException += ApplicationThreadException;
                AppDomain.CurrentDomain.UnhandledException += CurrentDomainUnhandledException;
                BonusSkins.Register();
                Application.Run(new MainForm());
            }
            finally
            {
                // The finally block closes the log even when Application.Run throws.
                LogHelper.Close();
            }
        }

        private static void ApplicationThreadException(object sender, ThreadExceptionEventArgs e)
        {
            string errorID = LogHelper.LogExceptionWithTrace("Unhandled Thread Exception", e.Exception);
            CAMessageBox.DisplayError(string.Format("Unhandled Thread Exception: {0}", errorID));
        }

        private static void CurrentDomainUnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            Exception ex = e.ExceptionObject as Exception;

            // ExceptionObject need not be an Exception; any other object returns here without
            // being logged or shown.
            if (ex == null)
                return;

            string errorID = LogHelper.LogExceptionWithTrace("Unhandled UI Exception", ex);
            CAMessageBox.DisplayError(string.Format("Unhandled UI Exception: {0}", errorID));
        }
    }
}
