using Falcon.Core.Entities.Security;
using Falcon.Core.Entities;
using Falcon.Core.Interfaces;

namespace Falcon.Core.Presenters
{
    public class SecurityProvider : IProvideSecurity
    {
        readonly IUserDetails _userDetails;

        public SecurityProvider(IUserDetails userDetails)
        {
            this._userDetails = userDetails;
        }

        /// <summary>
        /// The most permissive level granted by any profile wins. For example, profiles giving
        /// Hidden and Enabled yield Enabled.
        /// </summary>
        public AccessLevel GetAccessLevel(AbstractSecurityResource resource)
        {
            // if resource is not restricted then return enabled
            if (resource == AbstractSecurityResource.Common.Unrestricted)
                return AccessLevel.Enabled;
            

            // get highest access level, where enabled is the lowest score 
            AccessLevel highestAccessLevel = AccessLevel.Hidden;
            foreach (AbstractUserProfile profile in this._userDetails.Profiles)
            {
                // Null entries in the profile list are ignored instead of failing the whole check.
                if (profile == null)
                {
                    continue;
                }
                AccessLevel accessLevel = profile.GetAccessLevel(resource);
                // A lower enum value means more access, so "less than" selects the more permissive
                // level.
                if (accessLevel < highestAccessLevel)
                {
                    highestAccessLevel = accessLevel;
                }
            }


            // if there is no user profile the highest access level will be 'Hidden'
            return highestAccessLevel;
        }
    }
}
