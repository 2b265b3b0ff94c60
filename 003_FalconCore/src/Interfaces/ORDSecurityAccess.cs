/*
 * User profile that gives access to the common ORD resource only.
 */
using Falcon.Core.Entities;
using Falcon.Core.Entities.Security;

namespace Falcon.Core.Interfaces
{
  public class ORDSecurityAccess : AbstractUserProfile
  {
    public ORDSecurityAccess()
    {
      Key = "ORD-USER";
      Name = "ORD User Access";
    }

    public override AccessLevel GetAccessLevel(AbstractSecurityResource resource)
    {
      if (AbstractSecurityResource.Common.ORD == resource)
      {
        return AccessLevel.Enabled;
      }

      // Every resource other than the common ORD one falls through to Hidden.
      return AccessLevel.Hidden;
    }
  }
}
