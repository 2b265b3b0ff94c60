// Stands in for the Silverlight out-of-browser launcher: creates the application with its start
// parameters, raises Startup, shows the root visual (Loaded) and runs the UI thread until the main
// window closes or nothing is left to happen.
using System.Collections.Generic;
using System.Windows.Threading;

namespace System.Windows
{
    public static class ApplicationHost
    {
        public static void Run(Func<Application> createApplication, IDictionary<string, string> initParams, InstallState installState)
        {
            var dispatcher = Dispatcher.StartNew();
            var app = createApplication();
            app.InstallState = installState;
            app.MainWindow = new Window();
            app.OnStartup(new StartupEventArgs(new Dictionary<string, string>(initParams ?? new Dictionary<string, string>())));
            var root = app.RootVisual as FrameworkElement;
            if (root != null)
            {
                dispatcher.BeginInvoke(root.OnLoaded);
            }
            dispatcher.Run(() => app.MainWindow.IsClosed);
        }
    }
}
