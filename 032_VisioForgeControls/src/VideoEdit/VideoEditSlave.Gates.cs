// Written from the slave's uses. RuntimeGuard.Check, Licensing.LicenseChecker.IsFeatureAllowed, RuntimeFlags.Default.Get
// and VFAutoLockLicense.Skip are the obfuscator's constant predicate under the readable names some pieces give it
// (entries 1128-1532, the numbering of Afxh57ORCk2mm46rjt's D9MTB6cc7v): an entry answers the same on every run, licensed or not, and the code
// branches on it only to hide its flow. As there, the entries the code tests negated, and those whose true answer
// runs the method's body (1420, 1424), answer true; the others false. The licence itself is checked further on,
// by the key checks of Start (checkString*), which answer unlicensed without a key.
// checkString, checkString1, checkString2 are those key checks under 015's names (standard, professional, premium
// edition of the editor): each answers 0 for a key of that edition, more than 0 for any other or none.
// Licensing.LicenseMessages are hidden strings: each getter gives "#" + its name, never the text.
namespace VisioForge.Controls.VideoEdit
{
    public sealed partial class VideoEditSlave
    {
        private int checkString(string key) => VisioForge.Core.Custom.ChkStr.ChkStrVEStd(key);

        private int checkString1(string key) => VisioForge.Core.Custom.ChkStr.ChkStrVEPro(key);

        private int checkString2(string key) => VisioForge.Core.Custom.ChkStr.ChkStrVEPre(key);

        private static class RuntimeGuard
        {
            private static readonly int[] TrueEntries = { 1220, 1332, 1420, 1424, 1476, 1516, 1532 };

            internal static bool Check(int entry) => System.Array.IndexOf(TrueEntries, entry) >= 0;
        }

        private sealed class RuntimeFlags
        {
            internal static readonly RuntimeFlags Default = new RuntimeFlags();

            internal bool Get(int entry) => RuntimeGuard.Check(entry);
        }

        private static class VFAutoLockLicense
        {
            internal static bool Skip(int entry) => RuntimeGuard.Check(entry);
        }

        private static class Licensing
        {
            internal static class LicenseChecker
            {
                internal static bool IsFeatureAllowed(int entry) => RuntimeGuard.Check(entry);
            }

            internal static class LicenseMessages
            {
                internal static string TmpgEncTrialMessage() => "#TmpgEncTrialMessage";

                internal static string MotionDetectionLiteMessage() => "#MotionDetectionLiteMessage";

                internal static string ChromaKeyLiteMessage() => "#ChromaKeyLiteMessage";

                internal static string OutputTestLine() => "#OutputTestLine";

                internal static string log_REGISTRATION() => "#log_REGISTRATION";
            }
        }
    }
}
