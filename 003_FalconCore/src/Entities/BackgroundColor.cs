/*
 * Background colour choices; UserSetting shares the value of None, so the two compare equal.
 */
namespace Falcon.Core.Entities
{
    public enum BackgroundColor
    {
        None, Black, White, Blue,
        UserSetting = None
    }
}
