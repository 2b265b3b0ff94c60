using Microsoft.Office.Tools.Ribbon;

namespace VP16
{
    [Microsoft.VisualStudio.Tools.Applications.Runtime.StartupObject(0)]
    public sealed partial class ThisAddIn : Microsoft.Office.Tools.AddInBase
    {
        internal Microsoft.Office.Interop.PowerPoint.Application Application;

        [System.Diagnostics.DebuggerNonUserCode()]
        public ThisAddIn(Microsoft.Office.Tools.Factory factory, System.IServiceProvider serviceProvider) :
                base(factory, serviceProvider)
        {
            Globals.Factory = factory;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void Initialize()
        {
            this.Application = this.GetHostItem<Microsoft.Office.Interop.PowerPoint.Application>(typeof(Microsoft.Office.Interop.PowerPoint.Application), "Application");
            Globals.ThisAddIn = this;
            this.InternalStartup();
        }
    }

    internal sealed partial class Globals
    {
        private Globals()
        {
        }

        internal static ThisAddIn ThisAddIn { get; set; }

        internal static Microsoft.Office.Tools.Factory Factory { get; set; }

        /// <summary>
        /// Read from the factory's ribbons at each call, so an add-in loaded again sees its own.
        /// </summary>
        internal static ThisRibbonCollection Ribbons
        {
            get
            {
                return new ThisRibbonCollection(Factory.GetRibbonFactory());
            }
        }
    }

    internal sealed partial class ThisRibbonCollection : RibbonCollectionBase
    {
        internal ThisRibbonCollection(RibbonFactory factory) :
                base(factory)
        {
        }
    }
}
