// VB imports Microsoft.VisualBasic for the whole project, so the form names its FileIO namespace alone.
global using FileIO = Microsoft.VisualBasic.FileIO;
using System.Runtime.CompilerServices;
using Microsoft.VisualBasic.Devices;

[assembly: InternalsVisibleTo("ShareTool.Tests")]

namespace ShareTool.My
{
    // The VB My.MyProject pieces the form calls.
    internal static class MyProject
    {
        private static readonly Computer computer = new Computer();

        internal static Computer Computer
        {
            get
            {
                return computer;
            }
        }
    }
}
