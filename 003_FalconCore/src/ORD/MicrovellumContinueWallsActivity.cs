/*
 * Microvellum variant of the continue-walls button: it sets the Microvellum category and security
 * resource and reports "Microvellum" as its mode name.
 */
namespace Falcon.Core.ORD {
    using Entities;
    using Interfaces;

    public class MicrovellumContinueWallsActivity : AbstractContinueWallsActivity {
        public MicrovellumContinueWallsActivity(IManageCurrentPage currentPage)
            : base(currentPage) {
            this.Category = MicrovellumActivities.Common.Microvellum;
            this.SecurityResource = AbstractSecurityResource.Common.Microvellum;
        }
        protected override string GetMode() {
            return "Microvellum";
        }
    }
}
