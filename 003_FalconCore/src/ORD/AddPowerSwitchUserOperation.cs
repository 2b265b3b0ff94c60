/*
 * Adds power switch fixtures by specializing the fixture-adding user operation. The constructor
 * passes all five dependencies unchanged to the base, and the subclass keeps no state of its own.
 */
using Falcon.Core.Activities;
using Falcon.Core.Interfaces;

namespace Falcon.Core.ORD
{
    public class AddPowerSwitchUserOperation : AddFixtureUserOperation, IAddPowerSwitchUserOperation
    {
        public AddPowerSwitchUserOperation(IManageCurrentPage currentPage, IProvideJobData jobData, IProvideFixtureDXFFiles fixtureDxfFiles, IProvideStatus provideStatus, IDisplayUserMessage displayUserMessage) : base(currentPage, jobData, fixtureDxfFiles, provideStatus, displayUserMessage)
        {
        }

        public override string GetEntityTypeString()
        {
            return "Power Switch";
        }

        /// <summary>
        /// Returns the PowerSwitch enum member, which must stay consistent with the "Power Switch"
        /// label returned by the entity type override.
        /// </summary>
        protected override ORDFixtureType GetFixtureType()
        {
            return ORDFixtureType.PowerSwitch;
        }
    }
}
