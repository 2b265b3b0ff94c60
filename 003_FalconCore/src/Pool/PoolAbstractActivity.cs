/*
 * Base type for pool activities; it tags each one with the pool security resource so access checks
 * can apply to it.
 */
using Falcon.Core.Activities;
using Falcon.Core.Entities;

namespace Falcon.Core.Pool
{
    public abstract class PoolAbstractActivity : AbstractActivity
    {
        protected PoolAbstractActivity()
        {
            SecurityResource = AbstractSecurityResource.Common.Pool;
        }
    }
}
