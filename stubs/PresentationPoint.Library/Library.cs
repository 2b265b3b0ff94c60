// Stand-in for the add-in maker's shared library, PresentationPoint.Library: the program's details, its
// licensing and its log folder. The licensing answers unlicensed: no licence and no demo period.
using System;
using System.IO;
using System.Windows.Forms;

namespace PresentationPoint.Library
{
    public class Application
    {
        public Application()
        {
            Logging = new Logging(this);
        }

        public string Company { get; set; }
        public string ProgramName { get; set; }
        public string Version { get; set; }
        public string OEMProductLongName { get; set; }
        public string OEMProductName { get; set; }
        /// <summary>Picture file for the about box.</summary>
        public string OEMAboutImage { get; set; }
        public Logging Logging { get; }
        public Licensing Licensing { get; } = new Licensing();

        /// <summary>The about box: product, version and company (the stand-in draws no picture).</summary>
        public void ShowAbout()
        {
            MessageBox.Show(OEMProductLongName + Environment.NewLine + "Version " + Version + Environment.NewLine + Company, "About " + OEMProductName);
        }
    }

    public class Licensing
    {
        public string password;
        public string ProductCode { get; set; }
        public string ProductName { get; set; }
        public string ProductVersion { get; set; }
        public string Language { get; set; }

        public bool IsLicensed() { return false; }
        public bool IsDemo() { return false; }
    }

    public class Logging
    {
        private readonly Application application;
        internal Logging(Application application) { this.application = application; }

        /// <summary>Days the library keeps a log; the stand-in deletes none.</summary>
        public int LogDeleteThreshold { get; set; }

        /// <summary>The program's log folder in the user's local application data, made when missing.</summary>
        public string LogFolder()
        {
            string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), application.Company, application.ProgramName, "Logs");
            Directory.CreateDirectory(folder);
            return folder;
        }
    }
}
