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
            var form = (MainForm)FalconApp.Engine.ResolveView<IMainView>().View;
            try
            {
                Assert.NotNull(form.FindMenuItem("Help", "License Keys"));
                Assert.Null(form.FindMenuItem("File"));
                Assert.Null(form.FindMenuItem("Draw"));

                FalconApp.Perform("New Job");
                var line = new CADLine(new CADPoint(0, 0, 0), new CADPoint(10, 0, 0));
                var page = FalconApp.Resolve<IManageCurrentPage>();
                page.UpdateJob(() => { page.AddItem(line); return new UpdateJobResult(true, true); });
                var drawn = form.DrawingSurface.ViewPort.Entities.Single();

                FalconApp.Perform("Erase");
                DomainEvents.Raise(new EyeshotEntitySelected(drawn, drawn.Vertices[0]));
                Assert.Empty(page.GetEntities());
                Assert.Empty(form.DrawingSurface.ViewPort.Entities);
            }
            finally
            {
                DomainEvents.ClearCallbacks();
                form.Dispose();
            }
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
            op.FinishedCallback(true);

            Assert.Equal("Kitchen wall", FalconApp.Resolve<IProvideJobData>().GetJobData().CurrentPage.Name);
        }
    }
}
