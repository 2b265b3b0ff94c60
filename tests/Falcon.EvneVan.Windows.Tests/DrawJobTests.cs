using System.Linq;
using Falcon.Core.Entities.CAD;
using Falcon.Core.Interfaces;
using Falcon.Core.Providers;
using Falcon.Core.UserOperations;
using Xunit;

namespace Falcon.EvneVan.Windows.Tests
{
    /// <summary>Draw and Edit jobs on a new job, picked on the page as the drawing surface passes picks on.</summary>
    public class DrawJobTests
    {
        private static CADPoint P(double x, double y) => new CADPoint(x, y, 0);

        private static IManageCurrentPage NewJobWith(params CADEntity[] entities)
        {
            FalconApp.Perform("New Job");
            var page = FalconApp.Resolve<IManageCurrentPage>();
            page.UpdateJob(() =>
            {
                foreach (var entity in entities) page.AddItem(entity);
                return new UpdateJobResult(true, true);
            });
            return page;
        }

        private static IUserOperation Current => ((ManageCurrentUserOperation)FalconApp.Resolve<IManageCurrentUserOperation>()).CurrentOperation;

        private static void Pick(CADPoint at) => FalconApp.Pick(at);

        [Fact]
        public void DrawEntityJoinsTwoPickedPointsWithALine()
        {
            var a = P(0, 0);
            var b = P(10, 5);
            var page = NewJobWith(a, b);

            FalconApp.Perform("Draw Entity");
            Assert.IsType<DrawEntityUserOperation>(Current);
            Pick(a);
            Pick(b);

            var line = page.GetEntities().OfType<CADLine>().Single();
            Assert.Equal(10, line.Point1.X + line.Point2.X);
        }

        [Fact]
        public void EraseRemovesThePickedEntityAndUndoRedoReplayIt()
        {
            var a = P(0, 0);
            var b = P(10, 0);
            var page = NewJobWith(a, b);
            FalconApp.Perform("Draw Entity");   // the line drawn takes the history point Undo returns to
            Pick(a);
            Pick(b);

            FalconApp.Perform("Erase");
            Pick(P(5, 0));
            Assert.Empty(page.GetEntities().OfType<CADLine>());

            FalconApp.Perform("Undo");
            Assert.Single(page.GetEntities().OfType<CADLine>());
            FalconApp.Perform("Redo");
            Assert.Empty(page.GetEntities().OfType<CADLine>());
        }
    }
}

namespace Falcon.EvneVan.Windows.Tests
{
    /// <summary>Draw menu jobs that measure and describe what is picked.</summary>
    public class MeasureJobTests
    {
        private static CADPoint P(double x, double y) => new CADPoint(x, y, 0);

        private static void Pick(CADPoint at) => FalconApp.Pick(at);

        private static void NewJobWith(params CADEntity[] entities)
        {
            FalconApp.Perform("New Job");
            var page = FalconApp.Resolve<IManageCurrentPage>();
            page.UpdateJob(() => { foreach (var entity in entities) page.AddItem(entity); return new UpdateJobResult(true, true); });
        }

        [Fact]
        public void DistanceShowsTheLengthBetweenTwoPickedPointsAndAddsNoUndoStep()
        {
            var a = P(0, 0);
            var b = P(0, 12);
            NewJobWith(a, b);

            FalconApp.Perform("Distance");
            var distance = FalconApp.SideBar<System.Windows.Forms.TextBox>("Distance");
            Pick(a);
            Assert.Equal("", distance.Text);
            Pick(b);

            Assert.Equal(FalconApp.Resolve<IDistanceConverter>().GetLinearMesurement(12), distance.Text);
            Assert.Equal(2, FalconApp.Resolve<IManageCurrentPage>().GetEntities().Count);
        }

        [Fact]
        public void ObjectInfoDescribesThePickedEntity()
        {
            var line = new CADLine(P(0, 0), P(3, 4));
            NewJobWith(line);

            FalconApp.Perform("Object Info");
            Pick(P(1.5, 2));

            var info = FalconApp.SideBar<System.Windows.Forms.TextBox>("ObjectInfo").Text;
            Assert.Equal(FalconApp.Resolve<IObjectInfoProvider>().GetInfo(line), info);
            Assert.False(string.IsNullOrEmpty(info));
        }
    }
}
