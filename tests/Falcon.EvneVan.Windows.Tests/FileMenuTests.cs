using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Falcon.Core.Engine;
using Falcon.Core.Entities.CAD;
using Falcon.Core.Geometry.EyeshotConversion;
using Falcon.Core.Events;
using Falcon.Core.Interfaces;
using Falcon.Core.Persistance;
using Xunit;

namespace Falcon.EvneVan.Windows.Tests
{
    /// <summary>File menu jobs on jobs saved into the user's TemplatePro folder (a scratch home under the tests).</summary>
    public class FileMenuTests
    {
        private static IManageCurrentPage NewJobWith(double length)
        {
            FalconApp.Perform("New Job");
            var page = FalconApp.Resolve<IManageCurrentPage>();
            page.UpdateJob(() => { page.AddItem(new CADLine(new CADPoint(0, 0, 0), new CADPoint(length, 0, 0))); return new UpdateJobResult(true, true); });
            return page;
        }

        private static double LineLength(IManageCurrentPage page) => page.GetEntities().OfType<CADLine>().Single().Length();

        /// <summary>Save Job (and Export Full Job, the same screen) writes the job's folder under TemplatePro.</summary>
        private static string SaveAs(string activity, string jobName)
        {
            var op = FalconApp.FullScreen(() => FalconApp.Activity(activity, activity == "Save Job" ? null : "ExportActivity").Perform()).Single();
            FalconApp.Find<TextBox>((Control)op.GetView(), "JobNameET").Text = jobName;
            FalconApp.Finish();
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "TemplatePro", jobName);
        }

        [Fact]
        public void SavedJobIsListedAndOpenedByOpenJob()
        {
            NewJobWith(4);
            var folder = SaveAs("Save Job", "j.doe-" + Guid.NewGuid().ToString("N"));   // a dot in the folder path
            Assert.True(File.Exists(Path.Combine(folder, Path.GetFileName(folder) + ".lptp")));

            var page = NewJobWith(9);
            var op = FalconApp.FullScreen(() => FalconApp.Perform("Open Job")).Single();
            var list = FalconApp.Find<ListView>((Control)op.GetView(), "JobsLV");
            list.Items.Cast<ListViewItem>().Single(x => x.Text == Path.GetFileName(folder)).Selected = true;
            FalconApp.Finish();

            Assert.Equal(4, LineLength(page), 6);
            Assert.Equal(Path.GetFileName(folder), FalconApp.Resolve<IProvideJobData>().GetJobData().JobName);
        }

        [Fact]
        public void ExportFullJobWritesTheJobAndEachPageAsDxfAndPng()
        {
            NewJobWith(3);
            var folder = SaveAs("Export Full Job", "full-" + Guid.NewGuid().ToString("N"));
            var files = Directory.GetFiles(folder).Select(Path.GetExtension).ToList();
            Assert.Contains(".lptp", files);
            Assert.Contains(".dxf", files);
            Assert.Contains(".png", files);
            Assert.Contains("LINE", File.ReadAllText(Directory.GetFiles(folder, "*.dxf").Single()));
        }

        [Fact]
        public void SaveJobUnderANameTypedAfterClearingTheNameWritesTheJobsFolder()
        {
            NewJobWith(2);
            SaveAs("Save Job", "first-" + Guid.NewGuid().ToString("N"));   // the TemplatePro folder exists

            var op = FalconApp.FullScreen(() => FalconApp.Perform("Save Job")).Single();
            var name = FalconApp.Find<TextBox>((Control)op.GetView(), "JobNameET");
            name.Text = "";
            name.Text = "again-" + Guid.NewGuid().ToString("N");
            FalconApp.Finish();

            var folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "TemplatePro", name.Text);
            Assert.True(File.Exists(Path.Combine(folder, name.Text + ".lptp")));
        }

        [Fact]
        public void SaveJobUnderASavedJobsNameAsksFirstAndNoKeepsTheSavedJob()
        {
            NewJobWith(2);
            var folder = SaveAs("Save Job", "asked-" + Guid.NewGuid().ToString("N"));
            var file = Path.Combine(folder, Path.GetFileName(folder) + ".lptp");
            var before = File.ReadAllBytes(file);

            NewJobWith(7);
            string question = null;
            FalconApp.Answer(f => { question = f.Text; FalconApp.Click(f, "No"); });
            SaveAs("Save Job", Path.GetFileName(folder));

            Assert.Equal("Alert", question);
            Assert.Equal(before, File.ReadAllBytes(file));
            FalconApp.Finish(false);   // the screen stayed open
        }

        [Fact]
        public void SaveJobIntoATypedFolderWithRemoveExistingWritesThereAndLeavesTheSameNamedJobUnderTemplatePro()
        {
            NewJobWith(2);
            var job = Path.GetFileName(SaveAs("Save Job", "kept-" + Guid.NewGuid().ToString("N")));
            var kept = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "TemplatePro", job, job + ".lptp");
            var before = File.ReadAllBytes(kept);
            var picked = Directory.CreateDirectory(Path.Combine(FalconApp.DataHome, "picked-" + Guid.NewGuid().ToString("N"))).FullName;

            NewJobWith(7);
            var op = FalconApp.FullScreen(() => FalconApp.Perform("Save Job")).Single();
            FalconApp.Find<TextBox>((Control)op.GetView(), "JobNameET").Text = job;
            FalconApp.Find<TextBox>((Control)op.GetView(), "OutputET").Text = picked;
            FalconApp.Find<CheckBox>((Control)op.GetView(), "RemoveExistingCB").Checked = true;
            FalconApp.Finish();

            Assert.True(File.Exists(Path.Combine(picked, job, job + ".lptp")));
            Assert.Equal(before, File.ReadAllBytes(kept));
        }

        [Fact]
        public void AutoSavedJobOpensFromOpenAutoSaveJob()
        {
            NewJobWith(6);
            FalconApp.Resolve<IPersistJobData>().SaveAutoSaveJob(FalconApp.Resolve<IProvideJobData>().GetJobData());

            var page = NewJobWith(1);
            var op = FalconApp.FullScreen(() => FalconApp.Perform("Open Auto Save Job")).Single();
            Assert.False(FalconApp.Find<Button>((Control)op.GetView(), "DeletePB").Visible); // auto saves cannot be deleted here
            FalconApp.Finish(); // the newest auto save is selected

            Assert.Equal(6, LineLength(page), 6);
        }

        [Fact]
        public void JobIntoCurrentJobAppendsTheOtherJobsPages()
        {
            NewJobWith(5);
            var file = FalconApp.TempFile("other.lptp");
            FalconApp.AnswerFileDialog(file);
            FalconApp.Activity("Job File", "ExportActivity").Perform();

            NewJobWith(2);
            FalconApp.AnswerFileDialog(Path.Combine(FalconApp.DataHome, "other", "other.lptp"));
            FalconApp.Activity("Job Into Current Job", "ImportActivity").Perform();

            var job = FalconApp.Resolve<IProvideJobData>().GetJobData();
            Assert.Equal(new[] { "Page 1", "Page 2" }, FalconApp.Pages.DropDownItems.Cast<ToolStripItem>().Select(x => x.Text));
            Assert.Equal("Page 2", FalconApp.Pages.Text);
            Assert.Equal(5, LineLength(FalconApp.Resolve<IManageCurrentPage>()), 6);
            FalconApp.SelectPage("Page 1");
            Assert.Equal("0", job.CurrentPageId);
            Assert.Equal(2, FalconApp.Main.DrawingSurface.ViewPort.Entities.OfType<devDept.Eyeshot.Entities.Line>().Single().Length(), 6);
        }

        [Fact]
        public void DwgExportAndImportRoundTripThroughTheCodesDxfWriter()
        {
            NewJobWith(8);
            var file = FalconApp.TempFile("page.dwg");
            FalconApp.AnswerFileDialog(file);
            FalconApp.Activity("DWG", "ExportActivity").Perform();
            Assert.Contains("LINE", File.ReadAllText(file));

            FalconApp.Perform("New Job");
            FalconApp.AnswerFileDialog(file);
            FalconApp.Activity("DWG", "ImportActivity").Perform();
            Assert.Equal(8, LineLength(FalconApp.Resolve<IManageCurrentPage>()), 6);
        }

        [Fact]
        public void ExitOfAChangedJobAsksFirstAndCancelKeepsTheProgramOpen()
        {
            NewJobWith(1).GetJobData().IsDirty = true;
            var main = FalconApp.Main;
            string question = null;
            FalconApp.Answer(f => { question = f.Text; FalconApp.Click(f, "Cancel"); });
            FalconApp.Perform("Exit");
            Assert.Equal("Close", question);
            Assert.False(main.IsDisposed);

            FalconApp.Answer(f => FalconApp.Click(f, "No"));
            FalconApp.Perform("Exit");
            Assert.True(main.IsDisposed);
            DomainEvents.ClearCallbacks();   // the ended program's window goes with its callbacks
        }
    }
}
