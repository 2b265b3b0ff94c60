/*
 * Access levels with values 1, 100 and 200; default(AccessLevel) is 0, which names no member.
 */
namespace Falcon.Core.Entities.Security
{
    public enum AccessLevel
    {
        Enabled = 1,
        Disabled = 100,
        Hidden = 200
    }
}
