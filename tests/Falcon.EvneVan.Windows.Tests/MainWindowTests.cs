using System.IO;
using System.Linq;
using System.Windows.Forms;
using Falcon.Core.Engine;
using Falcon.Core.Entities.CAD;
using Falcon.Core.Events;
using Falcon.Core.Interfaces;
using Falcon.Core.Interfaces.View;
using Falcon.Windows.Controls.Views;
using Xunit;

namespace Falcon.EvneVan.Windows.Tests
{
    /// <summary>The main window the program shows, as an unlicensed user sees it, and the licence and edit dialogs.</summary>
    public class MainWindowTests
    {
        [Fact]
        public void UnlicensedUserGetsOnlyTheHelpMenuAndPicksOnTheDrawingReachTheOperation()
        {
            var form = FalconApp.Main;
            Assert.NotNull(form.FindMenuItem("Help", "License Keys"));
            Assert.Null(form.FindMenuItem("File"));
            Assert.Null(form.FindMenuItem("Draw"));

            FalconApp.Perform("New Job");
            var line = new CADLine(new CADPoint(0, 0, 0), new CADPoint(10, 0, 0));
            var page = FalconApp.Resolve<IManageCurrentPage>();
            page.UpdateJob(() => { page.AddItem(line); return new UpdateJobResult(true, true); });
            Assert.Single(form.DrawingSurface.ViewPort.Entities);

            FalconApp.Perform("Erase");
            FalconApp.Pick(new CADPoint(4, 0, 0));
            Assert.Empty(page.GetEntities());
            Assert.Empty(form.DrawingSurface.ViewPort.Entities);
        }

        /// <summary>
        /// Once the splash screen closes the program asks the UpdateServer setting (the tests' folder
        /// server) for a newer version and offers it in the status bar: Download Update fetches it and
        /// offers to install it, Skip This Version keeps it from being offered again.
        /// </summary>
        [Fact]
        public void AnOfferedUpdateIsDownloadedThenSkipped()
        {
            var update = (ToolStripDropDownButton)FalconApp.Find<StatusStrip>(FalconApp.Main, "MainStatus").Items["UpdatePB"];
            var until = System.DateTime.Now.AddSeconds(20);
            while (!update.Visible && System.DateTime.Now < until)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(50);
            }
            Assert.Equal("Version " + FalconApp.NewerVersion + " is available.", update.Text);

            update.DropDownItems.Cast<ToolStripItem>().Single(x => x.Text == "Download Update").PerformClick();
            Assert.True(File.Exists(Path.Combine(FalconApp.Resolve<IProvideVersionInformation>().UserDataDirectory, "update.zip")));
            Assert.Equal("Version " + FalconApp.NewerVersion + " is ready to install.", update.Text);
            Assert.NotNull(update.DropDownItems.Cast<ToolStripItem>().SingleOrDefault(x => x.Text == "Install and Restart"));

            update.DropDownItems.Cast<ToolStripItem>().Single(x => x.Text == "Skip This Version").PerformClick();
            Assert.False(update.Visible);
            Assert.True(FalconApp.Resolve<IUserSettingManager>().Settings.ShouldSkipUpdate(FalconApp.NewerVersion));
        }

        [Fact]
        public void AWrongLicenceKeyIsRefused()
        {
            var op = FalconApp.FullScreen(() => FalconApp.Perform("License Keys")).Single();
            var view = (Control)op.GetView();
            string message = null;
            FalconApp.Answer(f => { message = ((UserMessageForm)f).Message; f.Close(); });

            FalconApp.Find<TextBox>(view, "KeyET").Text = "not-a-key";
            FalconApp.Find<Button>(view, "EnterPB").PerformClick();

            Assert.Equal("Invalid Key", message);
            Assert.Empty(FalconApp.Find<ListBox>(view, "ExistingLB").Items);
        }

        [Fact]
        public void PageDetailsRenameTheCurrentPageOnOk()
        {
            FalconApp.Perform("New Job");
            var op = FalconApp.FullScreen(() => FalconApp.Perform("Edit Page Details")).Single();
            FalconApp.Find<TextBox>((Control)op.GetView(), "NameET").Text = "Kitchen wall";
            FalconApp.Finish();

            Assert.Equal("Kitchen wall", FalconApp.Resolve<IProvideJobData>().GetJobData().CurrentPage.Name);
            Assert.Equal("Kitchen wall", FalconApp.Pages.Text);
        }
    }
}
