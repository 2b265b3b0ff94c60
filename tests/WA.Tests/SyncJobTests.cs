using System;
using System.Data;
using System.Linq;
using ALROREN.Shared;
using DevExpress.XtraEditors;
using MySql.Data.MySqlClient;
using Xunit;

namespace WA.Tests
{
    /// <summary>The online synchronization against the MariaDB on this machine (database wasync, user wa, made by .ci/run).</summary>
    [Collection("MariaDB")]
    public class SyncJobTests
    {
        private const string Server = "server=127.0.0.1;user id=wa;password=wa;database=wasync";

        private static DataTable Remote(string query)
        {
            var table = new DataTable();
            using (var connection = new MySqlConnection(Server))
                new MySqlDataAdapter(query, connection).Fill(table);
            return table;
        }

        private static void OnRemote(string statement)
        {
            using (var connection = new MySqlConnection(Server))
            {
                connection.Open();
                new MySqlCommand(statement, connection).ExecuteNonQuery();
            }
        }

        private static string Titles(DataTable table) =>
            string.Join(",", table.Rows.Cast<DataRow>().Select(r => Convert.ToString(r["Title"])).OrderBy(t => t));

        /// <summary>Opens File / Synchronize Online, enters this machine's server and presses the button; returns the summary shown.</summary>
        private static string Synchronize(WAApp app, string button)
        {
            string summary = null;
            app.Answer<Synchronize>(form =>
            {
                WAApp.Find<TextEdit>(form, "teHost").Text = "127.0.0.1";
                WAApp.Find<TextEdit>(form, "teUserName").Text = "wa";
                WAApp.Find<TextEdit>(form, "tePassword").Text = "wa";
                WAApp.Find<TextEdit>(form, "teDatabase").Text = "wasync";
                app.Answer<SyncStatus>(status =>
                {
                    summary = status.memoEdit.Text;
                    WAApp.Click(status, "Close");
                });
                WAApp.Click(form, button);
                WAApp.Click(form, "Close");
            });
            app.Menu("File", "Synchronize Online");
            return summary;
        }

        [Fact]
        public void AFullCopyGoesToTheServerAndComesBack()
        {
            using (var app = new WAApp())
            {
                SongJobTests.AddSong(app, "Amazing Grace");
                Assert.Contains("Copying WA5Songs...\r\n  1 records added to remote table", Synchronize(app, "Full Copy Local to Remote"));
                DataRow song = Remote("select * from WASongs").Rows.Cast<DataRow>().Single();
                Assert.Equal("Amazing Grace", song["Title"]);
                Assert.Equal("Y", song["Active"]);
                Assert.Equal(16L, Remote("select count(*) from WAChords").Rows[0][0]);

                OnRemote("update WASongs set Title = 'Amazing Grace!'");
                OnRemote($"insert into WASongs (SongID, Title, Active, Updated) values ('{Guid.NewGuid()}', 'Be Thou My Vision', 'N', UTC_TIMESTAMP())");
                Assert.Contains("Copying WA5Songs...\r\n  2 records added to local table", Synchronize(app, "Full Copy Remote to Local"));
                Assert.Equal("Amazing Grace!,Be Thou My Vision", Titles(DatabaseUtils.OpenQueryTable("select Title from WA5Songs")));
                Assert.Equal(false, DatabaseUtils.ExecuteScalar("select Active from WA5Songs where Title = 'Be Thou My Vision'"));
            }
        }

        [Fact]
        public void SynchronizingMergesTheChangesAndDeletionsOfBothSides()
        {
            using (var app = new WAApp())
            {
                SongJobTests.AddSong(app, "Amazing Grace");
                SongJobTests.AddSong(app, "Holy Holy Holy");
                Synchronize(app, "Full Copy Local to Remote");
                System.Threading.Thread.Sleep(1100);

                // Here: a changed author and a deleted song; there: a new song.
                SongManagerForm songs = app.Manager<SongManagerForm>("Song Manager");
                songs.GotoCurrent((Guid)DatabaseUtils.ExecuteScalar("select SongID from WA5Songs where Title = 'Amazing Grace'"));
                WAApp.Tool(songs, "Change");
                WAApp.Type(WAApp.Find<TextEdit>(songs, "tbAuthor"), "John Newton");
                WAApp.Tool(songs, "Post");
                songs.GotoCurrent((Guid)DatabaseUtils.ExecuteScalar("select SongID from WA5Songs where Title = 'Holy Holy Holy'"));
                WAApp.Tool(songs, "Delete");
                OnRemote($"insert into WASongs (SongID, Title, Active, Updated) values ('{Guid.NewGuid()}', 'Be Thou My Vision', 'Y', UTC_TIMESTAMP())");

                string summary = Synchronize(app, "Synchronize");
                Assert.Contains("Synchronizing WA5Songs...", summary);
                Assert.Equal("Amazing Grace,Be Thou My Vision", Titles(DatabaseUtils.OpenQueryTable("select Title from WA5Songs")));
                Assert.Equal("Amazing Grace,Be Thou My Vision", Titles(Remote("select Title from WASongs")));
                Assert.Equal("John Newton", Remote("select Author from WASongs where Title = 'Amazing Grace'").Rows[0][0]);
                Assert.Equal(2L, DatabaseUtils.ExecuteScalar("select count(*) from WA5Sync where SyncHost = '127.0.0.1/wasync'"));
            }
        }

        [Fact]
        public void ChangesOfATableThatFailedToSynchronizeAreTakenAgainNextTime()
        {
            using (var app = new WAApp())
            {
                SongJobTests.AddSong(app, "Amazing Grace");
                SongJobTests.AddSong(app, "Holy Holy Holy");
                Synchronize(app, "Full Copy Local to Remote");
                System.Threading.Thread.Sleep(1100);

                // The server takes the songs in key order: the first gets a title too long for its column, the second a new author.
                string[] order = Remote("select Title from WASongs").Rows.Cast<DataRow>().Select(r => (string)r["Title"]).ToArray();
                SongManagerForm songs = app.Manager<SongManagerForm>("Song Manager");
                songs.GotoCurrent((Guid)DatabaseUtils.ExecuteScalar($"select SongID from WA5Songs where Title = '{order[0]}'"));
                WAApp.Tool(songs, "Change");
                WAApp.Type(WAApp.Find<TextEdit>(songs, "tbTitle"), order[0] + new string('!', 100));
                WAApp.Tool(songs, "Post");
                songs.GotoCurrent((Guid)DatabaseUtils.ExecuteScalar($"select SongID from WA5Songs where Title = '{order[1]}'"));
                WAApp.Tool(songs, "Change");
                WAApp.Type(WAApp.Find<TextEdit>(songs, "tbAuthor"), "John Newton");
                WAApp.Tool(songs, "Post");
                System.Threading.Thread.Sleep(1100);
                Assert.Contains("Unable to synchronize WA5Songs", Synchronize(app, "Synchronize"));

                // The server's column is widened; the next run takes both changes.
                OnRemote("alter table WASongs modify Title varchar(250)");
                Assert.DoesNotContain("Unable to synchronize", Synchronize(app, "Synchronize"));
                Assert.Equal("John Newton", Remote($"select Author from WASongs where Title = '{order[1]}'").Rows[0][0]);
            }
        }
    }
}
