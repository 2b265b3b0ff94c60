/*
 * Adds pipe line fixtures by specializing the fixture-adding user operation. Its constructor
 * passes every dependency unchanged to the base, and its two overrides return fixed values.
 */
using Falcon.Core.Activities;
using Falcon.Core.Interfaces;

namespace Falcon.Core.ORD
{
    public class AddPipeLineUserOperation : AddFixtureUserOperation, IAddPipeLineLineUserOperation
    {
        public AddPipeLineUserOperation(IManageCurrentPage currentPage, IProvideJobData jobData, IProvideFixtureDXFFiles fixtureDxfFiles, IProvideStatus provideStatus, IDisplayUserMessage displayUserMessage) : base(currentPage, jobData, fixtureDxfFiles, provideStatus, displayUserMessage)
        {
        }

        public override string GetEntityTypeString()
        {
            return "Pipe Line";
        }

        /// <summary>
        /// Returns the PipeLine fixture type, which pairs with the "Pipe Line" label, so any rename
        /// should keep both values in step.
        /// </summary>
        protected override ORDFixtureType GetFixtureType()
        {
            return ORDFixtureType.PipeLine;
        }
    }
}
