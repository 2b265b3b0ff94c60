/*
 * Fixture kinds numbered 1 to 4; the default value 0 names no member.
 */
namespace Falcon.Core.ORD
{
    public enum ORDFixtureType
    {
        PowerOutlet = 1,
        PowerSwitch,
        PhoneLine,
        PipeLine
    }
}
