// The hidden strings the player's Slave audio effect, source and graph pieces read: each getter gives a reference to its entry ("#" and its
// name), never text.
namespace AkmVLeWZ90mUFU5EBH
{
    internal static partial class NxgUrREAIjIbi6kkmH
    {
        internal static string NHDKQjq1bm() => Entry(nameof(NHDKQjq1bm));

        internal static string W5UfgRF6me() => Entry(nameof(W5UfgRF6me));

        internal static string r9wfoLnY4M() => Entry(nameof(r9wfoLnY4M));

        internal static string ud3fnjhBRI() => Entry(nameof(ud3fnjhBRI));
    }
}
