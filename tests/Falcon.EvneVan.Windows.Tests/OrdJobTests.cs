using System.Linq;
using System.Windows.Forms;
using Falcon.Core.Engine;
using Falcon.Core.Entities.CAD;
using Falcon.Core.Events;
using Falcon.Core.Interfaces;
using Falcon.Core.Interfaces.View;
using Falcon.Core.ORD;
using Falcon.Core.Providers;
using Xunit;

namespace Falcon.EvneVan.Windows.Tests
{
    /// <summary>ORD menu jobs, with the main window open as in the program (the measurement sound needs it).</summary>
    public class OrdJobTests
    {
        [Fact]
        public void EnterOrdModeTakesFloorAndCeilingMeasurementsThenAddsWalls()
        {
            var settings = FalconApp.Resolve<IUserSettingManager>().Settings;
            settings.CurrentInstallDialogRuns = settings.MaxInstallDialogRuns;
            settings.CurrentUpdateDialogRuns = settings.MaxUpdateDialogRuns;
            var main = (Form)FalconApp.Engine.ResolveView<IMainView>().View;
            main.Show();
            try
            {
                FalconApp.Perform("New Job");
                FalconApp.Perform("Enter ORD Mode");
                DomainEvents.Raise(new MeasurementRecieved(new CADPoint(0, 0, 0)));
                DomainEvents.Raise(new MeasurementRecieved(new CADPoint(0, 0, 96)));

                var page = FalconApp.Resolve<IManageCurrentPage>();
                var details = page.GetAdditionalJobDetails<ORDDetails>(ORDDetails.DETAILS_KEY);
                Assert.Equal(96, details.CeilingPoint.Z);
                Assert.IsAssignableFrom<IAddWallsUserOperation>(((ManageCurrentUserOperation)FalconApp.Resolve<IManageCurrentUserOperation>()).CurrentOperation);
            }
            finally
            {
                main.Dispose();
            }
        }
    }
}
