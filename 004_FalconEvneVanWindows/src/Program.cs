using System;
using System.Windows.Forms;
using Falcon.Core.Engine;
using Falcon.Core.Events;
using Falcon.Core.Interfaces;
using Falcon.Core.Interfaces.View;
using Falcon.Windows.Controls.Views;

namespace Falcon.EvneVan.Windows
{

    internal static class Program
    {      
        [STAThread]
        static void Main()
        {
            System.Windows.Forms.Application.EnableVisualStyles();
            System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(false);

            // bake in the properties
            var lf = new LaserFaker();
            lf.Dispose();
            ICoreEngine coreEngine = CoreEngine.Instance;
            using (var theRunner = new ApplicationRunner(coreEngine, view => ((Form)view).ShowDialog()))
            {
                Application.ThreadException += (sender, args) => { theRunner.HandleException(args.Exception); };
                AppDomain.CurrentDomain.UnhandledException += (sender, args) =>
                    {
                        try
                        {
                            var ex = args.ExceptionObject as Exception;
                            if (ex != null)
                            {
                                theRunner.HandleException(ex);
                            }
                        }
                        catch (Exception e)
                        {
                            Console.WriteLine(e);
                        }
                    };
                theRunner.Run();
            }
        }

        private static byte[] _buffer;
    }
}
