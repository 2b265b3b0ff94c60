// The obfuscator's runtime helpers that the Slave's PIPAndVideoEffectProxies call (InitializeRuntime, ResolveTypeHandle): its module
// start-up, which has nothing left to prepare in this build, and its lookup of a type by metadata token in this
// assembly. Written from the uses.
namespace ygLWykUR7bKHe2SVgY
{
    internal static class FcE4N5RpbsMycg4ROv
    {
        /// <summary>The obfuscator's start-up call: the types and members it would set up stand in the code itself.</summary>
        internal static void Je957SZzKjJZw()
        {
        }
    }
}

namespace AC9Zq7Vr1BviDO8cKA
{
    internal static class sxDB909sc2OqWSPuPu
    {
        /// <summary>The type a metadata token of this assembly names.</summary>
        internal static System.RuntimeTypeHandle RFS57SvtT4xlk(int token) => typeof(sxDB909sc2OqWSPuPu).Module.ResolveType(token).TypeHandle;
    }
}
