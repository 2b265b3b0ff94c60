using System;
using System.Data;
using System.IO;
using System.Reflection;
using ALROREN.Shared;
using Microsoft.Win32;
using WA;
using Xunit;

// WA's static state (database, registry, INI) is shared; under Mono, test classes running side by side crash the host.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WA.Tests
{
    /// <summary>Each test gets its own dataset folder holding a fresh SQLite database.</summary>
    public sealed class Dataset : IDisposable
    {
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "wa-test-" + Guid.NewGuid().ToString("N"));

        public Dataset()
        {
            Directory.CreateDirectory(Folder);
            Global.CurrentDataset = Folder;
            DatabaseUtils.ExecuteQuery("create table WA5Journal (ID GUID primary key, TableName varchar(20), TableID GUID, TableAction integer, TableTime timestamp)");
        }

        public void Dispose()
        {
            DatabaseUtils.FreeConnection();
            Directory.Delete(Folder, true);
        }
    }

    [Collection("database")]
    public class JournalTests
    {
        [Fact]
        public void DeletingDetailRecordsRemovesThemAndJournalsEachAsDeleted()
        {
            using (new Dataset())
            {
                DatabaseUtils.ExecuteQuery("create table WA5SngCrd (UID GUID primary key, SongID GUID, ChordID GUID)");
                Guid song = Guid.NewGuid(), other = Guid.NewGuid();
                Guid[] rows = { Guid.NewGuid(), Guid.NewGuid() };
                foreach (Guid row in rows)
                    DatabaseUtils.ExecuteQuery($"insert into WA5SngCrd (UID, SongID) values ('{row}', '{song}')");
                DatabaseUtils.ExecuteQuery($"insert into WA5SngCrd (UID, SongID) values ('{Guid.NewGuid()}', '{other}')");

                DatabaseUtils.DeleteDetailRecords("WA5SngCrd", "UID", "SongID", song);

                Assert.Equal(1L, DatabaseUtils.ExecuteScalar("select count(*) from WA5SngCrd"));
                DataTable journal = DatabaseUtils.OpenQueryTable("select * from WA5Journal where TableName='WA5SngCrd' and TableAction=2");
                Assert.Equal(2, journal.Rows.Count);
                foreach (DataRow entry in journal.Rows)
                    Assert.Contains(new Guid(Convert.ToString(entry["TableID"])), rows);
            }
        }

        [Fact]
        public void JournalRecordsTheActionAndAUtcTimeTheSyncQueryFinds()
        {
            using (new Dataset())
            {
                Guid id = Guid.NewGuid();
                DateTime before = DateTime.UtcNow.AddSeconds(-2);
                DatabaseUtils.PostJournalChanges("WA5Songs", id, JournalAction.Modified);
                DatabaseUtils.PostJournalChanges("WA5Songs", id, JournalAction.Deleted);

                // The synchronization's own query for deletions since the last sync.
                string since = "strftime('%Y-%m-%d %H:%M:%S','" + before.ToString("yyyy-MM-dd HH:mm:ss") + "')";
                DataTable deleted = DatabaseUtils.OpenQueryTable($"select * from WA5Journal where (TableName='WA5Songs') and (TableAction=2) and (TableTime > {since})");
                Assert.Single(deleted.Rows);
                Assert.Equal(id, (Guid)deleted.Rows[0]["TableID"]);

                string later = "strftime('%Y-%m-%d %H:%M:%S','" + DateTime.UtcNow.AddMinutes(5).ToString("yyyy-MM-dd HH:mm:ss") + "')";
                Assert.Empty(DatabaseUtils.OpenQueryTable($"select * from WA5Journal where (TableAction=2) and (TableTime > {later})").Rows);
            }
        }
    }

    public class SyncTests
    {
        private static DataTable Table(params object[] rows)
        {
            var t = new DataTable("WA5Songs");
            t.Columns.Add("SongID", typeof(Guid));
            t.Columns.Add("Title", typeof(string));
            t.Columns.Add("Updated", typeof(DateTime));
            for (int i = 0; i < rows.Length; i += 3)
                t.Rows.Add(rows[i], rows[i + 1], rows[i + 2]);
            return t;
        }

        [Fact]
        public void NewerUpdatedWinsOnEitherSideAndMissingRowsAreAdded()
        {
            Guid newerHere = Guid.NewGuid(), newerThere = Guid.NewGuid(), same = Guid.NewGuid(), onlyHere = Guid.NewGuid();
            DateTime t0 = new DateTime(2024, 1, 1), t1 = t0.AddHours(1);
            DataTable here = Table(newerHere, "here new", t1, newerThere, "here old", t0, same, "here same", t0, onlyHere, "only here", t0);
            DataTable there = Table(newerHere, "there old", t0, newerThere, "there new", t1, same, "there same", t0);
            DataTable changes = here.Copy();

            using (var sync = new Synchronize())
            {
                typeof(Synchronize).GetMethod("SynchronizeChanges", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(sync, new object[] { changes, here, there, "SongID", true });
            }

            string TitleOf(DataTable t, Guid id) => (string)t.Select($"SongID = '{id}'")[0]["Title"];
            Assert.Equal("here new", TitleOf(there, newerHere));
            Assert.Equal("there new", TitleOf(here, newerThere));
            Assert.Equal("here same", TitleOf(here, same));
            Assert.Equal("there same", TitleOf(there, same));
            Assert.Equal("only here", TitleOf(there, onlyHere));
        }
    }

    public class TransposeTests
    {
        private const string NL = "\r\n";

        // Input lines are split on CRLF; the result is joined with the platform's line end.
        private static string[] Lines(string text) => text.Replace("\r", "").Split('\n');

        [Fact]
        public void ChordLinesMoveByTheIntervalAndLyricsStay()
        {
            string song = ".C     G    Am   F" + NL + "Amazing grace" + NL;
            Assert.True(TransposeForm.TransposeSong("C", song, "D", out string result));
            string[] lines = Lines(result);
            Assert.Equal(new[] { "D", "A", "Bm", "G" }, lines[0].TrimStart('.').Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries));
            Assert.Equal("Amazing grace", lines[1]);
        }

        [Fact]
        public void FlatKeysSpellWithFlats()
        {
            Assert.True(TransposeForm.TransposeSong("C", ".C  F  G" + NL, "F", out string result));
            Assert.Equal(new[] { "F", "Bb", "C" }, Lines(result)[0].TrimStart('.').Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries));
        }
    }

    public class IniTests
    {
        [Fact]
        public void ValuesRoundTripThroughTheFileAndGenericReadsUseTheTypedRules()
        {
            string file = Path.Combine(Path.GetTempPath(), "wa-test-" + Guid.NewGuid().ToString("N") + ".ini");
            try
            {
                var ini = new IniFile(file);
                ini.SetValue("Report", "TemplateCount", 3);
                ini.SetValue("Report", "Landscape", true);
                ini.SetValue("Report", "Title", "Songs");
                ini.SetValue("Report", "Bad", "x2");
                ini.UpdateFile();

                var read = new IniFile(file);
                Assert.Equal(3, read.GetValue<int>("Report", "TemplateCount", 0));
                Assert.True(read.GetValue<bool>("Report", "Landscape", false));
                Assert.Equal("Songs", read.GetValue<string>("Report", "Title", ""));
                Assert.Equal(-1, read.GetValue<int>("Report", "LastTemplate", -1));
                Assert.Equal(7, read.GetValue<int>("Report", "Bad", 7));
                Assert.Equal(2.5m, read.GetValue<decimal>("Report", "Missing", 2.5m));
            }
            finally
            {
                File.Delete(file);
            }
        }
    }

    [Collection("registry")]
    public class EvaluationTests
    {
        private static void SetStart(string value)
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(Global.RegSubKey))
            {
                if (value == null) key.DeleteValue(Registration.EvalCodeKey, false);
                else key.SetValue(Registration.EvalCodeKey, value);
            }
        }

        [Fact]
        public void EvaluationCountsDaysFromTheFirstRunAndExpiresAfterThirty()
        {
            SetStart(null);
            Registration.InitRegistration();
            Assert.False(Registration.Registered);
            Assert.Equal(0, Registration.EvaluationDays);
            Assert.False(Registration.EvaluationExpired);

            SetStart(DateTime.Today.AddDays(-29).ToString("yyyy-MM-dd"));
            Assert.Equal(29, Registration.EvaluationDays);
            Assert.False(Registration.EvaluationExpired);

            SetStart(DateTime.Today.AddDays(-30).ToString("yyyy-MM-dd"));
            Assert.True(Registration.EvaluationExpired);

            // A clock set back before the start does not restart the evaluation.
            SetStart(DateTime.Today.AddDays(3).ToString("yyyy-MM-dd"));
            Assert.True(Registration.EvaluationExpired);
            SetStart(null);
        }

        [Fact]
        public void AnUnreadableEvaluationStartDoesNotReopenTheReports()
        {
            SetStart("not-a-date");
            try
            {
                using (var app = new WAApp())
                {
                    bool opened = false;
                    app.Answer(form => { opened = true; form.Close(); });
                    app.Menu("Reports", "Song Reports");
                    Assert.False(opened);
                }
            }
            finally
            {
                SetStart(null);
            }
        }

        [Fact]
        public void AnUncheckableCodeIsRefused()
        {
            Assert.False(Registration.Register("Someone", "1234-5678"));
            Registration.InitRegistration();
            Assert.False(Registration.Registered);
        }
    }
}
