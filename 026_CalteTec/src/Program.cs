using System;
using System.Windows.Forms;

namespace CalteTec
{
    // Start of the program: the VB application framework that ran MainWindow is missing.
    internal static class Program
    {
        [STAThread]
        private static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainWindow());
        }
    }
}
