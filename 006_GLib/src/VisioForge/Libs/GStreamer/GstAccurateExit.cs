/*
 * Keeps a lock-guarded list of GLib main loops so they can be quit when the process or a UI
 * application shuts down. Add registers loops, SafeRemove drops them, and ExitAndClear quits each
 * listed loop and empties the list. The static constructor hooks ExitAndClear to process exit, WPF
 * exit and Windows Forms exit, and every step swallows exceptions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Forms;
using GLib;

namespace VisioForge.Libs.GStreamer
{
    public static class GstAccurateExit
    {
        private static readonly object _lock = new object();
        public static List<MainLoop> _loops = new List<MainLoop>();

        public static void Add(MainLoop loop)
        {
            try
            {
                lock (_lock)
                    _loops.Add(loop);
            }
            catch { }
        }

        public static void SafeRemove(MainLoop loop)
        {
            try
            {
                lock (_lock)
                    if (_loops.Contains(loop))
                        _loops.Remove(loop);
            }
            catch { }
        }

        public static void ExitAndClear()
        {
            try
            {
                lock (_lock)
                {
                    // Holding _lock for the whole pass makes Add and SafeRemove on other threads
                    // wait until every loop is quit and the list is cleared.
                    foreach (var loop in _loops)
                    {
                        try
                        {
                            // A failing Quit is swallowed so the remaining loops are still quit,
                            // and null entries are skipped.
                            loop?.Quit();
                        }
                        catch { }
                    }
                    _loops.Clear();
                }
            }
            catch { }
        }

        /// <summary>
        /// Runs on the first use of any member of the class, so the exit handlers are attached only
        /// from that point on.
        /// </summary>
        static GstAccurateExit()
        {
            try
            {
                AppDomain.CurrentDomain.ProcessExit += CurrentDomain_ProcessExit;
            }
            catch { }

            try
            {
                // With no WPF application running there is nothing to hook here, so only the
                // process and Windows Forms handlers get attached.
                if (System.Windows.Application.Current != null)
                {
                    // BeginInvoke queues the attachment of the Exit handler on the WPF application's
                    // thread without waiting for it.
                    System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        System.Windows.Application.Current.Exit += Current_Exit;
                    }));
                }
            }
            catch { }

            try
            {
                System.Windows.Forms.Application.ApplicationExit += Application_ApplicationExit;
            }
            catch { }
        }

        private static void Application_ApplicationExit(object sender, EventArgs e)
        {
            ExitAndClear();
        }

        private static void Current_Exit(object sender, ExitEventArgs e)
        {
            ExitAndClear();
        }

        private static void CurrentDomain_ProcessExit(object sender, EventArgs e)
        {
            ExitAndClear();
        }
    }
}
