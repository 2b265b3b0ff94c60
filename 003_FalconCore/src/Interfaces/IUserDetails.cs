/*
 * Holds a settable list of user profiles.
 */
using System.Collections.Generic;

namespace Falcon.Core.Interfaces
{
    public interface IUserDetails
    {
        List<AbstractUserProfile> Profiles { get; set; }
    }
}
