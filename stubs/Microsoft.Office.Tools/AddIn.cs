// Stand-in for the Office tools (VSTO) runtime that starts an add-in in its host (Microsoft.Office.Tools,
// Microsoft.VisualStudio.Tools.Applications.Runtime): the loader creates the add-in's startup object with a
// factory and the host's application, lets it initialize, makes one of each of its ribbon classes, then
// raises Startup; unloading raises Shutdown.
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Linq;
using System.Reflection;
using Microsoft.Office.Tools.Ribbon;

namespace Microsoft.Office.Tools
{
    public class Factory
    {
        private readonly RibbonFactory ribbonFactory = new RibbonFactory();
        public RibbonFactory GetRibbonFactory() { return ribbonFactory; }
    }

    public abstract class AddInBase
    {
        private readonly Factory factory;
        private readonly IServiceProvider serviceProvider;

        protected AddInBase(Factory factory, IServiceProvider serviceProvider)
        {
            this.factory = factory;
            this.serviceProvider = serviceProvider;
        }

        public event EventHandler Startup;
        public event EventHandler Shutdown;

        /// <summary>The ribbons the add-in gave its host.</summary>
        public IList<RibbonBase> Ribbons { get { return factory.GetRibbonFactory().Ribbons; } }

        protected abstract void Initialize();
        protected virtual void OnStartup() { Startup?.Invoke(this, EventArgs.Empty); }
        protected virtual void OnShutdown() { Shutdown?.Invoke(this, EventArgs.Empty); }

        protected T GetHostItem<T>(Type type, string name) { return (T)serviceProvider.GetService(type); }

        internal void Load()
        {
            Initialize();
            foreach (Type ribbon in GetType().Assembly.GetTypes().Where(t => typeof(RibbonBase).IsAssignableFrom(t) && !t.IsAbstract))
                Activator.CreateInstance(ribbon);
            OnStartup();
        }

        internal void Unload() { OnShutdown(); }
    }
}

namespace Microsoft.VisualStudio.Tools.Applications.Runtime
{
    /// <summary>Marks the add-in's startup object, the class the runtime creates (ThisAddIn).</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class StartupObjectAttribute : Attribute
    {
        public StartupObjectAttribute(int index) { Index = index; }
        public int Index { get; }
    }

    public static class AddInLoader
    {
        /// <summary>Starts the add-in in the host whose application object is given.</summary>
        public static Microsoft.Office.Tools.AddInBase Load(Assembly addIn, object application)
        {
            Type type = addIn.GetTypes().Single(t => t.IsDefined(typeof(StartupObjectAttribute), false));
            var host = new ServiceContainer();
            host.AddService(application.GetType(), application);
            var startup = (Microsoft.Office.Tools.AddInBase)Activator.CreateInstance(type, new Microsoft.Office.Tools.Factory(), host);
            startup.Load();
            return startup;
        }

        public static void Unload(Microsoft.Office.Tools.AddInBase addIn) { addIn.Unload(); }
    }
}
