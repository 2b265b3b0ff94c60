using System.Runtime.CompilerServices;
using Microsoft.VisualBasic.ApplicationServices;
using Microsoft.VisualBasic.Devices;
using Microsoft.VisualBasic.Logging;

[assembly: InternalsVisibleTo("VP16.Tests")]

namespace VP16.My
{
    // The VB My.MyProject pieces the add-in calls.
    internal static class MyProject
    {
        private static readonly MyApplication application = new MyApplication();
        private static readonly Computer computer = new Computer();

        internal static MyApplication Application
        {
            get
            {
                return application;
            }
        }

        internal static Computer Computer
        {
            get
            {
                return computer;
            }
        }
    }

    // VB's My.Application of a library: the add-in's own assembly details and its log.
    internal sealed class MyApplication
    {
        private readonly AssemblyInfo info = new AssemblyInfo(typeof(MyApplication).Assembly);
        private readonly Log log = new Log();

        internal AssemblyInfo Info
        {
            get
            {
                return info;
            }
        }

        internal Log Log
        {
            get
            {
                return log;
            }
        }
    }
}
