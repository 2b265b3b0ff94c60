// Stands in for Silverlight's System.Windows.Application and the start-up types around it.
using System.Collections.Generic;

namespace System.Windows
{
    public delegate void StartupEventHandler(object sender, StartupEventArgs e);

    public enum InstallState
    {
        NotInstalled,
        Installed
    }

    public sealed class StartupEventArgs : EventArgs
    {
        internal StartupEventArgs(IDictionary<string, string> initParams)
        {
            InitParams = initParams;
        }

        public IDictionary<string, string> InitParams { get; }
    }

    public class Application
    {
        public Application()
        {
            Current = this;
        }

        public static Application Current { get; private set; }

        public event StartupEventHandler Startup;

        public UIElement RootVisual { get; set; }

        public InstallState InstallState { get; internal set; }

        public Window MainWindow { get; internal set; }

        public static void LoadComponent(object component, Uri resourceLocator)
        {
            XamlLoader.Load(component, resourceLocator);
        }

        internal void OnStartup(StartupEventArgs e)
        {
            Startup?.Invoke(this, e);
        }
    }

    public sealed class Window
    {
        internal bool IsClosed { get; private set; }

        public void Close()
        {
            IsClosed = true;
        }
    }
}
