/*
 * Holds the current UserSettings, which are set through Initialize.
 */
using Falcon.Core.Entities;

namespace Falcon.Core.Interfaces
{
    public interface IUserSettingManager
    {
        UserSettings Settings { get; }
        void Initialize(UserSettings settings);
    }
}
