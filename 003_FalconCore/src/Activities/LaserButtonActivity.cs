/*
 * Abstract button base that reports the Laser security resource for every laser button deriving
 * from it.
 */
using Falcon.Core.Entities;
using Falcon.Core.Entities.Activity;
using Falcon.Core.Engine;
using Falcon.Core.Events;
using Falcon.Core.Interfaces;

namespace Falcon.Core.Activities
{
    public abstract class LaserButtonActivity : ButtonActivity
    {
        public override AbstractSecurityResource SecurityResource => AbstractSecurityResource.Common.Laser;
    }
}
