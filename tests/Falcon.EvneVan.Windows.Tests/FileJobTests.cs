using System.Drawing;
using System.IO;
using System.Linq;
using Falcon.Core.Engine;
using Falcon.Core.Entities.CAD;
using Falcon.Core.Events;
using Falcon.Core.Geometry.EyeshotConversion;
using Falcon.Core.Interfaces;
using Xunit;

namespace Falcon.EvneVan.Windows.Tests
{
    /// <summary>File jobs: export and import through the file dialog, as chosen from the File menu.</summary>
    public class FileJobTests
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

        [Fact]
        public void ExportedDxfImportsBackIntoTheCurrentPage()
        {
            var page = NewJobWith(new CADLine(P(0, 0), P(10, 0)), new CADArc(P(10, 0), P(15, 5), P(20, 0)), new CADCircle(P(0, 5), P(5, 10), P(10, 5)));
            var file = FalconApp.TempFile("page.dxf");

            FalconApp.AnswerFileDialog(file);
            FalconApp.Activity("DXF", "ExportActivity").Perform();
            var text = File.ReadAllText(file);
            Assert.Contains("LINE", text);
            Assert.Contains("ARC", text);
            Assert.Contains("CIRCLE", text);

            NewJobWith();
            FalconApp.AnswerFileDialog(file);
            FalconApp.Activity("DXF", "ImportActivity").Perform();

            var entities = page.GetEntities();
            Assert.Equal(10, entities.OfType<CADLine>().Single().Length(), 6);
            var arc = entities.OfType<CADArc>().Single();
            Assert.Equal(5, arc.MidPoint.Y, 6);
            Assert.Single(entities.OfType<CADCircle>());
        }
    
        [Fact]
        public void ImageExportDrawsThePageIntoAPng()
        {
            NewJobWith(new CADLine(P(0, 0), P(10, 10)));
            var file = FalconApp.TempFile("page.png");

            FalconApp.AnswerFileDialog(file);
            FalconApp.Activity("Image", "ExportActivity").Perform();

            using (var image = new Bitmap(file))
                Assert.Equal(Color.Black.ToArgb(), image.GetPixel(image.Width / 2, image.Height / 2).ToArgb());
        }

        [Fact]
        public void ExportedJobFileImportsAsTheJob()
        {
            NewJobWith(new CADLine(P(0, 0), P(7, 0)));
            var file = FalconApp.TempFile("job.lptp");

            FalconApp.AnswerFileDialog(file);
            FalconApp.Activity("Job File", "ExportActivity").Perform();
            var page = NewJobWith();
            FalconApp.AnswerFileDialog(Path.Combine(Path.GetDirectoryName(file), "job", "job.lptp")); // the export puts the job in a folder of its name
            FalconApp.Perform("Import Job");

            Assert.Equal(7, page.GetEntities().OfType<CADLine>().Single().Length(), 6);
        }
    }
}
