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
            FalconApp.Finish();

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
            FalconApp.Finish();
            Assert.Equal("Stone Works", job.JobDetails.CompanyName);

            op = FalconApp.FullScreen(() => FalconApp.Perform("Job Details")).Single();
            FalconApp.Find<TextBox>((Control)op.GetView(), "CompanyName").Text = "Other";
            FalconApp.Finish(false);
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
        [Fact]
        public void EditDefaultLayersAddsALayerToTheDefaults()
        {
            FalconApp.Answer(f =>
            {
                FalconApp.Answer(g => { FalconApp.Find<TextBox>(g, "NameET").Text = "Plumbing"; FalconApp.Click(g, "OK"); });
                FalconApp.Click(f, "Add");
                FalconApp.Find<ListView>(f, "LayersLV").Items.Cast<ListViewItem>().Single(x => x.Text == "Plumbing").Selected = true;
                FalconApp.Click(f, "OK");
            });
            FalconApp.Perform("Edit Default Layers");

            Assert.Contains(FalconApp.Resolve<IProvideDefaultLayers>().GetDefaultLayers(), x => x.Name == "Plumbing");
        }

        [Fact]
        public void ReviseLayerMovesThePickedEntityToTheChosenLayer()
        {
            FalconApp.Perform("New Job");
            var job = FalconApp.Resolve<IProvideJobData>().GetJobData();
            var line = new Falcon.Core.Entities.CAD.CADLine(new Falcon.Core.Entities.CAD.CADPoint(0, 0, 0), new Falcon.Core.Entities.CAD.CADPoint(5, 0, 0));
            var page = FalconApp.Resolve<IManageCurrentPage>();
            page.UpdateJob(() => { page.AddItem(line); return new UpdateJobResult(true, true); });
            string picked = null;
            FalconApp.Answer(f =>
            {
                var item = FalconApp.Find<ListView>(f, "LayersLV").Items.Cast<ListViewItem>().First(x => ((ViewLayer)x.Tag).Id != line.LayerId);
                item.Selected = true;
                picked = ((ViewLayer)item.Tag).Id;
                FalconApp.Click(f, "OK");
            });

            FalconApp.Perform("Revise Layer");
            FalconApp.Press("Choose Layer");
            Assert.Equal(job.Layers.Single(x => x.Id == picked).Name, FalconApp.SideBar<TextBox>("SelectedLayer").Text);
            FalconApp.Pick(line.Point1);

            Assert.Equal(picked, line.LayerId);
        }
    }
}
