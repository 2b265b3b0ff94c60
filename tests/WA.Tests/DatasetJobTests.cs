using System;
using System.IO;
using System.Linq;
using ALROREN.Shared;
using DevExpress.XtraEditors;
using ICSharpCode.SharpZipLib.Zip;
using Xunit;

namespace WA.Tests
{
    public class DatasetJobTests
    {
        private static void AddSong(string title) =>
            DatabaseUtils.ExecuteQuery($"insert into WA5Songs (SongID, Title, Active) values ('{Guid.NewGuid()}', '{title}', 1)");

        private static string Titles() =>
            string.Join(",", DatabaseUtils.OpenQueryTable("select Title from WA5Songs order by Title").Rows.Cast<System.Data.DataRow>().Select(r => r[0]));

        [Fact]
        public void NewDatasetCreatesTheDatabaseInTheChosenFolderAndOpensIt()
        {
            using (var app = new WAApp())
            {
                string folder = Path.Combine(TestHome.Folder, "new-" + Guid.NewGuid().ToString("N"));
                Directory.CreateDirectory(folder);
                app.AnswerFolder(folder);
                app.Menu("File", "New Dataset");

                Assert.Equal(folder, Global.CurrentDataset);
                Assert.True(File.Exists(Path.Combine(folder, "WorshipAssistant.sqlite")));
                Assert.Equal(16L, DatabaseUtils.ExecuteScalar("select count(*) from WA5Chords"));
                Assert.Equal(folder, WAApp.Get<DevExpress.XtraBars.BarStaticItem>(app.Main, "lblCurrentDataset").Caption);
            }
        }

        [Fact]
        public void SaveAsCopiesTheDatasetAndDefaultAndSampleOpenTheirFolders()
        {
            using (var app = new WAApp())
            {
                AddSong("Amazing Grace");
                string copy = Path.Combine(TestHome.Folder, "copy-" + Guid.NewGuid().ToString("N"));
                Directory.CreateDirectory(copy);
                app.AnswerFolder(copy);
                app.Menu("File", "Save Dataset As");
                Assert.Equal(copy, Global.CurrentDataset);
                Assert.Equal("Amazing Grace", Titles());

                app.Menu("File", "Open Dataset", "Default Dataset");
                Assert.Equal(Global.DefaultDatasetPath, Global.CurrentDataset);
                Assert.Equal("", Titles());

                app.Menu("File", "Open Dataset", "Sample Dataset");
                // The sample dataset the program ships, in the folder Sample of the default dataset folder.
                Assert.Equal(Path.Combine(Global.DefaultDatasetPath, "Sample"), Global.CurrentDataset);
                Assert.Equal("All Creatures of Our God and King,Amazing Grace,Holy, Holy, Holy", Titles());
            }
        }

        [Fact]
        public void AnOlderDatasetIsBackedUpUpgradedAndRebuiltWhenOpened()
        {
            using (var app = new WAApp())
            {
                Guid member = Guid.NewGuid();
                DatabaseUtils.ExecuteQuery($"insert into WA5Member (MemberID, FName, LName, Active) values ('{member}', 'Ada', 'Lovelace', 1)");
                DatabaseUtils.ExecuteQuery($"insert into WA5Sets (SetID, Descr) values ('{Guid.NewGuid()}', 'Easter morning')");
                AddSong("Amazing Grace");
                DatabaseUtils.ExecuteQuery("create table LastIDs (TableName varchar(20))");
                DatabaseUtils.ExecuteQuery("PRAGMA user_version=" + 0x050000);

                app.AnswerFolder(app.Dataset);
                app.Menu("File", "Open Dataset", "Choose Location");

                Assert.Equal((long)0x050500, DatabaseUtils.ExecuteScalar("PRAGMA user_version"));
                Assert.Equal(0L, DatabaseUtils.ExecuteScalar("select count(*) from sqlite_master where name='LastIDs'"));
                Assert.Equal("Ada Lovelace", DatabaseUtils.ExecuteScalar($"select FullName from WA5Member where MemberID='{member}'"));
                Assert.Equal("Easter morning", DatabaseUtils.ExecuteScalar("select Descr from WA5Sets"));
                Assert.Equal("Amazing Grace", Titles());
                string backup = Directory.GetFiles(Path.Combine(app.Dataset, "Backups"), "*.zip").Single();
                using (var zip = new ZipFile(backup))
                    Assert.NotNull(zip.GetEntry("WorshipAssistant.sqlite"));
            }
        }

        [Fact]
        public void BackupThenRestoreBringsTheDataBack()
        {
            using (var app = new WAApp())
            {
                AddSong("Amazing Grace");
                string zip = Path.Combine(TestHome.Folder, "backup-" + Guid.NewGuid().ToString("N") + ".zip");
                app.AnswerFile(zip);
                app.Menu("File", "Backup");
                Assert.Equal("Backup successfully created!", app.Messages.Last());

                AddSong("How Great Thou Art");
                app.Answer<RestoreForm>(form =>
                {
                    form.beBackupName.Text = zip;
                    form.ceRestoreData.Checked = true;
                    WAApp.Click(form, "Restore");
                });
                app.Menu("File", "Restore");

                Assert.Equal("Backup successfully restored!", app.Messages.Last());
                Assert.Equal("Amazing Grace", Titles());
            }
        }

        [Fact]
        public void ZipDataAndLogsPutsTheDatabaseLogsAndSettingsInOneFile()
        {
            using (var app = new WAApp())
            {
                Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory));
                app.Menu("Help", "Support", "Zip Data and Log Files to Desktop");

                string file = app.Messages.Last().Split('\n').Last();
                Assert.Equal(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory), Path.GetDirectoryName(file));
                using (var zip = new ZipFile(file))
                {
                    var names = zip.Cast<ZipEntry>().Select(e => e.Name).ToList();
                    Assert.Contains("WorshipAssistant.sqlite", names);
                    Assert.Contains("WA5.ini", names);
                    Assert.Contains("Logs/WA5.log", names);
                }
            }
        }

        [Fact]
        public void SaveAsIntoTheCurrentFolderKeepsTheDatasetOpen()
        {
            using (var app = new WAApp())
            {
                AddSong("Amazing Grace");
                app.AnswerFolder(app.Dataset);
                app.Menu("File", "Save Dataset As");

                Assert.True(WAApp.Get<bool>(app.Main, "datasetOpen"));
                Assert.Equal(app.Dataset, Global.CurrentDataset);
                Assert.Equal("Amazing Grace", Titles());
            }
        }
    }
}
