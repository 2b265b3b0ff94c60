/*
 * Maps a security resource to its AccessLevel: Enabled, Disabled or Hidden.
 */
using Falcon.Core.Entities;
using Falcon.Core.Entities.Activity;
using Falcon.Core.Entities.Security;

namespace Falcon.Core.Interfaces
{
    public interface IProvideSecurity
    {
        AccessLevel GetAccessLevel(AbstractSecurityResource resource);
    }
}
