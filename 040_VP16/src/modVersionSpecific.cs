using Microsoft.VisualBasic.CompilerServices;

namespace VP16
{
    /// <summary>
    /// What one build of the add-in is: its names, the PowerPoint version it supports, its product code,
    /// the addresses behind the Miscellaneous buttons, and the shared library object set at startup.
    /// </summary>
    [StandardModule]
    internal sealed class modVersionSpecific
    {
        public const string _ProgramName = "VideoPoint 16";
        public const string _ProgramGroupName = "VideoPoint";
        public const string _ProgramCompany = "PresentationPoint";
        public const string _ProductCode = "PRODUCT_CODE_PLACEHOLDER";
        public const string _Language = "en";

        /// <summary>
        /// The major version PowerPoint reports (16 for 2016 and 365).
        /// </summary>
        public const int _SupportedPowerPointVersion = 16;

        public const string _WebsiteURL = "WEBSITE_URL_PLACEHOLDER";
        public const string _HelpURL = "HELP_URL_PLACEHOLDER";
        public const string _UpdateURL = "UPDATE_URL_PLACEHOLDER";

        public static PresentationPoint.Library.Application PPLIB;
    }
}
