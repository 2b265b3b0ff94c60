/*
 * Single unit system, Imperial = 0, which is also the enum default.
 */
namespace Falcon.Core.ORD
{
    public enum MicrovellumUnitSystem
    {
        Imperial
    }
}
