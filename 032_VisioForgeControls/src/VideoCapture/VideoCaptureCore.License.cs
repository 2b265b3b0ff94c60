using VisioForge.Core.Custom;

namespace VisioForge.Controls.VideoCapture
{
    public partial class VideoCaptureCore
    {
        // The licence key checks Start calls, under 015's names: each answers 0 for a key of that edition.

        private static bool ChkStrDate(string key) => CharUtils.ChkStrDate(key);

        private static int ChkStr(string key) => VisioForge.Core.Custom.ChkStr.ChkStrVCStd(key);

        private static int ChkStrEx(string key) => VisioForge.Core.Custom.ChkStr.ChkStrVCPro(key);

        private static int ChkStrExx(string key) => VisioForge.Core.Custom.ChkStr.ChkStrVCPre(key);
    }
}
