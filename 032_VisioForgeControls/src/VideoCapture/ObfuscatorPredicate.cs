// The obfuscator's constant predicate: D9MTB6cc7v(n) gives the same answer for an entry n on every run, licensed or
// not, and the code branches on it only to hide its flow (each method returns at once on the answer that never comes).
// Written from the uses: the entries the code tests negated (780, 852, 860, 864, 880), and those whose true answer
// runs the method's body (1088, 1092), answer true; the others false.
namespace Afxh57ORCk2mm46rjt
{
    internal static class lb5JcSkILaLw4eC37E
    {
        private static readonly int[] TrueEntries = { 160, 300, 780, 852, 860, 864, 880, 1064, 1088, 1092, 1212, 1336, 1340, 1348, 1352 };

        internal static bool D9MTB6cc7v(int entry) => System.Array.IndexOf(TrueEntries, entry) >= 0;
    }
}
