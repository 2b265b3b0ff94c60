using System;
using System.Drawing;
using System.IO;
using Falcon.Core.Interfaces;

namespace Falcon.EvneVan.Windows
{
    public class EvneVanWhiteLabeling : IProvideWhiteLabeling
    {
        public EvneVanWhiteLabeling()
        {
            ApplicationTitle = "EvneVan - TemplatePro";
            SplashScreenTitle = String.Empty;
            CompanyName = "EvneVan";
            CopyrightInformation = String.Format("Copyright {0} - EvneVan Industries, Inc.", DateTime.Now.Year);
            ProductDescription =
                "Leverage the EvneVan TemplatePro to create drawings on the job site for a variety of industries";
            ApplicationIcon = ImageUtility.GetApplicationIcon;
            AboutImage = ImageUtility.GetDistoImage;
            ManualFileName = "TemplatePro Manual.pdf";
            OnlineVideosURL = "http://www.vendor.example/videos/";
            ChangeLogURL = "http://www.vendor.example/templatepro/changelog-TemplatePro.html";
        }

        public Icon ApplicationIcon { get; private set; }
        public string ApplicationTitle { get; private set; }
        public string SplashScreenTitle { get; private set; }

        public Image AboutImage { get; private set; }

        public string CompanyName { get; private set; }

        public string CopyrightInformation { get; private set; }

        public string ProductDescription { get; private set; }

        public string GetJobExportDirectory(string jobName)
        {
            var jobFolder = String.Format("TemplatePro\\{0}\\", jobName);
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), jobFolder);
        }

        public string ManualFileName { get; private set; }

        public string OnlineVideosURL { get; private set; }

        public Image SplashScreenImage
        {
            get { return Properties.Resources.splash_screen; }
        }

        public string ChangeLogURL { get; set; }
    }
}
