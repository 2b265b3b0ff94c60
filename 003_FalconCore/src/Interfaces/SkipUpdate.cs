/*
 * On a SkipUpdateArgs event, stores the currently available update version through AddSkipUpdate.
 * GetAvailableVersion may contact the update server if no file name is cached yet.
 */
using Falcon.Core.Engine;

namespace Falcon.Core.Interfaces
{
    public class SkipUpdate : Handles<SkipUpdateArgs>
    {
        private readonly IUserSettingManager _userSettingManager;
        private readonly IManageAutoUpdate _autoUpdate;

        public SkipUpdate(IUserSettingManager userSettingManager, IManageAutoUpdate autoUpdate)
        {
            _userSettingManager = userSettingManager;
            _autoUpdate = autoUpdate;
        }

        public void Handle(SkipUpdateArgs args)
        {
            _userSettingManager.Settings.AddSkipUpdate(_autoUpdate.GetAvailableVersion());
        }
    }

    public class SkipUpdateArgs : IDomainEvent
    {
        
    }

}
