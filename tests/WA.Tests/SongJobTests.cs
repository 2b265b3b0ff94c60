using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ALROREN.Shared;
using DevExpress.XtraEditors;
using Xunit;

namespace WA.Tests
{
    public class SongJobTests
    {
        private const string Lyrics = ".G         C        G\r\nAmazing grace how sweet the sound\r\n.      D       Em\r\nThat saved a wretch like me\r\n";

        /// <summary>Adds a song through the Song Manager's Add and Post, as a user enters one.</summary>
        internal static SongManagerForm AddSong(WAApp app, string title, string key = "G", string lyrics = Lyrics)
        {
            var songs = app.Manager<SongManagerForm>("Song Manager");
            WAApp.Tool(songs, "Add");
            WAApp.Type(WAApp.Find<TextEdit>(songs, "tbTitle"), title);
            WAApp.Type(WAApp.Find<TextEdit>(songs, "tbAuthor"), "Newton, John");
            WAApp.Type(WAApp.Find<ComboBoxEdit>(songs, "cbKey"), key);
            WAApp.Type(WAApp.Find<MemoEdit>(songs, "meLyrics"), lyrics);
            WAApp.Tool(songs, "Post");
            return songs;
        }

        private static DataRow Song(string title) =>
            DatabaseUtils.OpenQueryTable($"select * from WA5Songs where Title = '{title}'").Rows.Cast<DataRow>().SingleOrDefault();

        private static long Journal(string table, JournalAction action) =>
            (long)DatabaseUtils.ExecuteScalar($"select count(*) from WA5Journal where TableName = '{table}' and TableAction = {(int)action}");

        [Fact]
        public void SongsAreAddedChangedAndDeletedAndEachChangeIsJournalled()
        {
            using (var app = new WAApp())
            {
                SongManagerForm songs = AddSong(app, "Amazing Grace");
                DataRow row = Song("Amazing Grace");
                Assert.Equal("Newton, John", row["Author"]);
                Assert.Equal("G", row["PriKey"]);
                Assert.Equal(Lyrics, row["Lyrics"]);
                Assert.True((bool)row["Active"]);
                Assert.Equal(1L, Journal("WA5Songs", JournalAction.Added));

                WAApp.Tool(songs, "Change");
                WAApp.Type(WAApp.Find<TextEdit>(songs, "tbAuthor"), "John Newton");
                WAApp.Tool(songs, "Post");
                Assert.Equal("John Newton", Song("Amazing Grace")["Author"]);
                Assert.Equal(1L, Journal("WA5Songs", JournalAction.Modified));

                WAApp.Tool(songs, "Delete");
                Assert.Null(Song("Amazing Grace"));
                Assert.Equal(1L, Journal("WA5Songs", JournalAction.Deleted));
            }
        }

        [Fact]
        public void ChordsAreTakenFromTheLyricsAndTransposingMovesThemToTheNewKey()
        {
            using (var app = new WAApp())
            {
                SongManagerForm songs = AddSong(app, "Amazing Grace");
                WAApp.Tool(songs, "Change");
                WAApp.Tab(songs, "Chords");
                WAApp.Click(songs, "Auto Add ->");
                WAApp.Tab(songs, "Lyrics/Chords");
                app.Answer<TransposeForm>(form =>
                {
                    WAApp.Find<ComboBoxEdit>(form, "cbKey").Text = "A";
                    WAApp.Click(form, "OK");
                });
                WAApp.Click(songs, "Transpose");
                WAApp.Tool(songs, "Post");

                DataRow row = Song("Amazing Grace");
                Assert.Equal("A", row["PriKey"]);
                Assert.StartsWith(".A         D        A\r\nAmazing grace", (string)row["Lyrics"]);
                Assert.Contains(".      E       F#m", (string)row["Lyrics"]);
                var chords = DatabaseUtils.OpenQueryTable($"select C.Chord from WA5SngCrd SC join WA5Chords C on C.UID = SC.ChordID where SC.SongID = '{row["SongID"]}'");
                Assert.Equal(new[] { "C", "D", "Em", "G" }, chords.Rows.Cast<DataRow>().Select(r => (string)r[0]).OrderBy(c => c));
            }
        }

        [Fact]
        public void SpellingListsTheWordsTheDictionaryLacks()
        {
            using (var app = new WAApp())
            {
                SongManagerForm songs = AddSong(app, "Amazing Grace", lyrics: "Amazing grace how sweeet the sound\r\n");
                WAApp.Tool(songs, "Change");
                WAApp.Click(songs, "Spelling");
                Assert.Equal("Not in the dictionary:\nsweeet", app.Messages.Last());
            }
        }

        [Fact]
        public void FindSearchAndBrowseReachTheSongs()
        {
            using (var app = new WAApp())
            {
                AddSong(app, "Amazing Grace");
                SongManagerForm songs = AddSong(app, "How Great Thou Art");
                var title = WAApp.Find<TextEdit>(songs, "tbTitle");

                app.Answer<ManagerFind>(form =>
                {
                    form.lookUpEdit.EditValue = Song("Amazing Grace")["SongID"];
                    WAApp.Click(form, "OK");
                });
                WAApp.Tool(songs, "Find");
                Assert.Equal("Amazing Grace", title.Text);

                WAApp.Tool(songs, "Search");
                ManagerSearch search = Application.OpenForms.OfType<ManagerSearch>().Single();
                search.textBox.Text = "thou";
                search.btnSearch.PerformClick();
                Assert.Equal("How Great Thou Art", title.Text);

                WAApp.Tool(songs, "Browse");
                BrowseForm browse = app.Main.MdiChildren.OfType<BrowseForm>().Single();
                Assert.Equal(2, browse.GridView.RowCount);
            }
        }

        [Fact]
        public void MergingTakesTheOtherSongsEmptyFieldsAndSetsAndRemovesIt()
        {
            using (var app = new WAApp())
            {
                Guid old = Guid.NewGuid();
                DatabaseUtils.ExecuteQuery($"insert into WA5Songs (SongID, Title, Introduced, Active) values ('{old}', 'Amazing Grace (old)', '2020-04-12 00:00:00', 1)");
                DatabaseUtils.ExecuteQuery($"insert into WA5SetSng (SetSngID, SetID, SongID, ListPos) values ('{Guid.NewGuid()}', '{Guid.NewGuid()}', '{old}', 0)");
                SongManagerForm songs = AddSong(app, "Amazing Grace");

                app.Answer<SelectSong>(form =>
                {
                    WAApp.All(form).OfType<ListBox>().Single().SelectedIndex = 1;
                    WAApp.Click(form, "OK");
                });
                WAApp.Tool(songs, "Tasks", "Merge with another song");

                Assert.Null(Song("Amazing Grace (old)"));
                DataRow merged = Song("Amazing Grace");
                Assert.Equal(new DateTime(2020, 4, 12), merged["Introduced"]);
                Assert.Equal("Newton, John", merged["Author"]);
                Assert.Equal(merged["SongID"], DatabaseUtils.OpenQueryTable("select SongID from WA5SetSng").Rows.Cast<DataRow>().Single()[0]);
            }
        }

        [Fact]
        public void MergingASongWithItselfKeepsIt()
        {
            using (var app = new WAApp())
            {
                AddSong(app, "Amazing Grace");
                SongManagerForm songs = AddSong(app, "How Great Thou Art");
                app.Answer<SelectSong>(form =>
                {
                    WAApp.All(form).OfType<ListBox>().Single().SelectedIndex = 1;
                    WAApp.Click(form, "OK");
                });
                WAApp.Tool(songs, "Tasks", "Merge with another song");
                Assert.NotNull(Song("How Great Thou Art"));
            }
        }

        [Fact]
        public void AddingTheChordsAgainReplacesTheSongsChords()
        {
            using (var app = new WAApp())
            {
                SongManagerForm songs = AddSong(app, "Amazing Grace");
                for (int i = 0; i < 2; i++)
                {
                    WAApp.Tool(songs, "Change");
                    WAApp.Tab(songs, "Chords");
                    WAApp.Click(songs, "Auto Add ->");
                    WAApp.Tool(songs, "Post");
                }
                Assert.Equal(4L, DatabaseUtils.ExecuteScalar($"select count(*) from WA5SngCrd where SongID = '{Song("Amazing Grace")["SongID"]}'"));
            }
        }

        [Fact]
        public void ExportedSongsImportIntoAnotherDataset()
        {
            string file = Path.Combine(TestHome.Folder, "songs-" + Guid.NewGuid().ToString("N") + ".txt");
            using (var app = new WAApp())
            {
                AddSong(app, "Amazing Grace");
                app.Answer<ExportSongs>(form =>
                {
                    WAApp.All(form).OfType<ButtonEdit>().Single().Text = file;
                    WAApp.Click(form, "OK");
                });
                app.Menu("File", "Export Songs");
                Assert.Equal("1 songs exported.", app.Messages.Last());
            }
            using (var app = new WAApp())
            {
                app.Answer<ImportSongs>(form =>
                {
                    WAApp.All(form).OfType<ButtonEdit>().Single().Text = file;
                    WAApp.Click(form, "OK");
                });
                app.Menu("File", "Import Songs");
                Assert.Equal("1 songs imported.", app.Messages.Last());
                Assert.Equal(Lyrics, Song("Amazing Grace")["Lyrics"]);
            }
        }

        [Fact]
        public void ExportAndImportAskForTheirFileAndImportReplacesTheSongsAlreadyThere()
        {
            string file = Path.Combine(TestHome.Folder, "songs-" + Guid.NewGuid().ToString("N") + ".txt");
            using (var app = new WAApp())
            {
                SongManagerForm songs = AddSong(app, "Amazing Grace");
                app.Answer<ExportSongs>(form =>
                {
                    WAApp.Click(form, "OK");
                    Assert.Equal("Choose the file to export the songs to.", app.Messages.Last());
                    WAApp.Type(WAApp.All(form).OfType<ButtonEdit>().Single(), file);
                    WAApp.Click(form, "OK");
                });
                app.Menu("File", "Export Songs");
                Assert.Equal("1 songs exported.", app.Messages.Last());

                WAApp.Tool(songs, "Change");
                WAApp.Type(WAApp.Find<TextEdit>(songs, "tbAuthor"), "John Newton");
                WAApp.Tool(songs, "Post");
                app.Answer<ImportSongs>(form =>
                {
                    WAApp.Click(form, "OK");
                    Assert.Equal("Choose the file to import the songs from.", app.Messages.Last());
                    WAApp.Type(WAApp.All(form).OfType<ButtonEdit>().Single(), file);
                    WAApp.All(form).OfType<RadioButton>().Single(b => b.Text == "Replace songs already in the dataset").Checked = true;
                    WAApp.Click(form, "OK");
                });
                app.Menu("File", "Import Songs");
                Assert.Equal("1 songs imported.", app.Messages.Last());
                Assert.Equal("Newton, John", DatabaseUtils.ExecuteScalar("select group_concat(Author) from WA5Songs"));

                // The next export goes to the same file.
                app.Answer<ExportSongs>(form => WAApp.Click(form, "OK"));
                app.Menu("File", "Export Songs");
                Assert.Equal("1 songs exported.", app.Messages.Last());
            }
        }

        [Fact]
        public void MergeSongsAddsTheSongsOfAnotherDataset()
        {
            string other;
            using (var app = new WAApp())
            {
                AddSong(app, "Amazing Grace");
                other = app.Dataset;
            }
            using (var app = new WAApp())
            {
                AddSong(app, "How Great Thou Art");
                app.Answer<MergeSongs>(form =>
                {
                    WAApp.Type(WAApp.All(form).OfType<ButtonEdit>().Single(), other);
                    WAApp.Click(form, "OK");
                });
                app.Menu("File", "Merge Songs");
                Assert.Equal("1 songs merged.", app.Messages.Last());
                Assert.Equal(Lyrics, Song("Amazing Grace")["Lyrics"]);
                Assert.NotNull(Song("How Great Thou Art"));
            }
        }

        [Fact]
        public void CopyLyricsFillsOnlyTheEmptyPresentationLyrics()
        {
            using (var app = new WAApp())
            {
                AddSong(app, "Amazing Grace");
                AddSong(app, "How Great Thou Art");
                DatabaseUtils.ExecuteQuery("update WA5Songs set Lyrics2 = 'own words' where Title = 'How Great Thou Art'");
                app.Menu("File", "Copy Lyrics");
                Assert.Equal(Lyrics, Song("Amazing Grace")["Lyrics2"]);
                Assert.Equal("own words", Song("How Great Thou Art")["Lyrics2"]);
            }
        }
    }
}
