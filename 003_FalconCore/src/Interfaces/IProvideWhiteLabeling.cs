using System.Drawing;

namespace Falcon.Core.Interfaces
{
    /// <summary>
    /// Branding values, so that one build can ship under different names.
    /// </summary>
    public interface IProvideWhiteLabeling
    {
        Icon ApplicationIcon { get; }

        string ApplicationTitle { get; }

        string SplashScreenTitle { get; }

        Image AboutImage { get; }

        string CompanyName { get; }

        string CopyrightInformation { get; }

        string ProductDescription { get; }

        /// <summary>
        /// Each job is exported to its own directory, based on its name.
        /// </summary>
        string GetJobExportDirectory(string jobName);

        string ManualFileName { get; }

        string OnlineVideosURL { get; }

        Image SplashScreenImage { get; }

        /// <summary>
        /// ChangeLogURL can be set, unlike the other values here.
        /// </summary>
        string ChangeLogURL { get; set; }
    }
}
