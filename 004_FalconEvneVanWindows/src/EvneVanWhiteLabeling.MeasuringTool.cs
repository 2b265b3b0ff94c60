/*
 * Supplies the EvneVan branding: the constructor sets every text and image property once, and the
 * private setters keep them fixed afterwards. GetJobExportDirectory builds a per-job folder path
 * under the user's Personal folder.
 */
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
            ApplicationIcon = ImageUtility.GetApplicationIcon;
            ApplicationTitle = "EvneVan - LT-3D : Measuring Tool";
            SplashScreenTitle = string.Format("EvneVan - LT-3D{0}Measuring Tool", Environment.NewLine);
            AboutImage = ImageUtility.GetDistoImage;
            CompanyName = "EvneVan";
            // The year is read from the clock when the object is built, so it is the current year
            // at construction rather than a fixed value.
            CopyrightInformation = string.Format("Copyright {0} - EvneVan", DateTime.Now.Year);
            ProductDescription = "Levage the EvneVan LT-3D to create drawings on the job site for a variety of industries";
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
            // The format string ends in a backslash, so the result names a directory, e.g. jobName
            // "Site" gives Personal\EvneVan 3D\Projects\Site\.
            return Path.Combine(
                    Environment.GetFolderPath(Environment.SpecialFolder.Personal),
                    string.Format(@"EvneVan 3D\Projects\{0}\", jobName)
               );
        }
    }
}
