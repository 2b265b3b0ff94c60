using System.Linq;
using System.Windows.Forms;
using Falcon.Core.Activities;
using Falcon.Core.Entities;
using Falcon.Core.Interfaces;
using Falcon.Core.Providers;
using Xunit;

namespace Falcon.EvneVan.Windows.Tests
{
    /// <summary>Edit menu jobs: the settings screens write back on OK, the layers dialog picks the layer to draw on.</summary>
    public class EditMenuTests
    {
        private static UserSettings Settings => FalconApp.Resolve<IUserSettingManager>().Settings;

        [Fact]
        public void OptionsScreenStoresTheChosenLinearUnit()
        {
            var other = UnitOfMeasure.GetAvailableUnits().First(x => x.Id != Settings.Units.LinearUnitOfMeasureId);
            FalconApp.Answer(f =>
            {
                FalconApp.Find<ComboBox>(f, "UnitCB").SelectedItem = other.Name;
                FalconApp.Click(f, "OK");
            });
            FalconApp.Engine.ResolveAllActivities().OfType<OptionsActivity>().Single().Perform();

            Assert.Equal(other.Id, Settings.Units.LinearUnitOfMeasureId);
        }

        [Fact]
        public void UserOptionsWriteTheEditedEmailSettingsOnOk()
        {
            var op = FalconApp.FullScreen(() => FalconApp.Engine.ResolveAllActivities().OfType<UserOptionsActivity>().Single().Perform()).Single();
            var view = (Control)op.GetView();
            FalconApp.Find<TextBox>(view, "EmailAddress").Text = "surveyor@example.test";
            FalconApp.Find<TextBox>(view, "Port").Text = "2525";
            op.FinishedCallback(true);

            Assert.Equal("surveyor@example.test", Settings.SendEmailSettings.EmailAddress);
            Assert.Equal(2525, Settings.SendEmailSettings.Port);
        }

        [Fact]
        public void JobDetailsAreKeptOnOkAndRestoredOnCancel()
        {
            FalconApp.Perform("New Job");
            var job = FalconApp.Resolve<IProvideJobData>().GetJobData();
            var op = FalconApp.FullScreen(() => FalconApp.Perform("Job Details")).Single();
            FalconApp.Find<TextBox>((Control)op.GetView(), "CompanyName").Text = "Stone Works";
            op.FinishedCallback(true);
            Assert.Equal("Stone Works", job.JobDetails.CompanyName);

            op = FalconApp.FullScreen(() => FalconApp.Perform("Job Details")).Single();
            FalconApp.Find<TextBox>((Control)op.GetView(), "CompanyName").Text = "Other";
            op.FinishedCallback(false);
            Assert.Equal("Stone Works", job.JobDetails.CompanyName);
        }

        [Fact]
        public void ChooseLayerMakesThePickedLayerCurrent()
        {
            FalconApp.Perform("New Job");
            var job = FalconApp.Resolve<IProvideJobData>().GetJobData();
            string picked = null;
            FalconApp.Answer(f =>
            {
                var item = FalconApp.Find<ListView>(f, "LayersLV").Items.Cast<ListViewItem>().First(x => ((ViewLayer)x.Tag).Id != job.CurrentLayerId);
                item.Selected = true;
                picked = ((ViewLayer)item.Tag).Id;
                FalconApp.Click(f, "OK");
            });
            FalconApp.Perform("Choose Layer");

            Assert.Equal(picked, job.CurrentLayerId);
        }
    }
}
