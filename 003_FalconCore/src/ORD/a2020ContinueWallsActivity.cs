/*
 * 2020 variant of the continue-walls button: it sits in the 2020 category, is guarded by the 2020
 * security resource and names its mode "2020".
 */
namespace Falcon.Core.ORD {
    using Entities;
    using Interfaces;

    public class a2020ContinueWallsActivity : AbstractContinueWallsActivity {
        public a2020ContinueWallsActivity(IManageCurrentPage currentPage)
            : base(currentPage) {
            this.Category = a2020Activities.Common.a2020;
            this.SecurityResource = AbstractSecurityResource.Common.a2020;
        }
        protected override string GetMode() {
            return "2020";
        }
    }
}
