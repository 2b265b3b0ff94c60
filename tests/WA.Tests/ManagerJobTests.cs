using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ALROREN.Shared;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using Microsoft.Win32;
using Xunit;

namespace WA.Tests
{
    public class ManagerJobTests
    {
        internal static Guid AddMember(WAApp app, string first, string last, string role, string email)
        {
            var members = app.Manager<TeamMemberManagerForm>("Team Member Manager");
            WAApp.Tool(members, "Add");
            var edits = WAApp.All(members).OfType<TextEdit>().ToList();
            WAApp.Type(edits[0], first + " " + last);
            WAApp.Type(edits[1], first);
            WAApp.Type(edits[2], last);
            WAApp.Type(edits[3], role);
            WAApp.Type(edits[4], email);
            WAApp.Tool(members, "Post");
            return (Guid)DatabaseUtils.ExecuteScalar($"select MemberID from WA5Member where LName = '{last}'");
        }

        /// <summary>Picks an entry in the focused row's cell of that column through the cell's drop-down editor.</summary>
        internal static void Pick(GridControl grid, string caption, string text)
        {
            grid.CurrentCell = grid.CurrentRow.Cells[grid.Columns.Cast<DataGridViewColumn>().Single(c => c.HeaderText == caption).Index];
            grid.BeginEdit(true);
            var combo = (ComboBox)grid.EditingControl;
            combo.SelectedIndex = combo.FindStringExact(text);
        }

        internal static Guid AddTeam(WAApp app, string name, params string[] members)
        {
            var teams = app.Manager<WorshipTeamManagerForm>("Worship Team Manager");
            WAApp.Tool(teams, "Add");
            WAApp.Type(WAApp.Find<TextEdit>(teams, "teTeamName"), name);
            foreach (string member in members)
            {
                WAApp.Click(teams, "Add Member");
                Pick(WAApp.Find<GridControl>(teams, "gridTeamMembers"), "Team Members", member);
            }
            WAApp.Tool(teams, "Post");
            return (Guid)DatabaseUtils.ExecuteScalar($"select TeamID from WA5Team where TeamName = '{name}'");
        }

        /// <summary>This machine's file types as Windows registers them (the program tells videos and pictures by them).</summary>
        internal static void RegisterFileTypes()
        {
            foreach (var type in new[] { (".mp4", "video"), (".jpg", "image") })
                using (RegistryKey key = Registry.ClassesRoot.CreateSubKey(type.Item1))
                    key.SetValue("PerceivedType", type.Item2);
        }

        internal static string MakeFile(string name)
        {
            string path = Path.Combine(TestHome.Folder, name);
            File.WriteAllText(path, "not a real " + Path.GetExtension(name));
            return path;
        }

        [Fact]
        public void TeamMembersAreKeptWithTheirNamesAndFullNames()
        {
            using (var app = new WAApp())
            {
                Guid ada = AddMember(app, "Ada", "Lovelace", "Piano", "ada@example.org");
                DataRow row = DatabaseUtils.OpenQueryTable($"select * from WA5Member where MemberID = '{ada}'").Rows[0];
                Assert.Equal("Ada Lovelace", row["FullName"]);
                Assert.Equal("Piano", row["PriRole"]);
                Assert.Equal("ada@example.org", row["Email"]);
                Assert.True((bool)row["Active"]);
            }
        }

        [Fact]
        public void AMemberAddedWithoutANameGetsTheFullNameOfFirstAndLastName()
        {
            using (var app = new WAApp())
            {
                var members = app.Manager<TeamMemberManagerForm>("Team Member Manager");
                WAApp.Tool(members, "Add");
                var edits = WAApp.All(members).OfType<TextEdit>().ToList();
                WAApp.Type(edits[1], "Grace");
                WAApp.Type(edits[2], "Hopper");
                WAApp.Tool(members, "Post");
                Assert.Equal("Grace Hopper", DatabaseUtils.ExecuteScalar("select FullName from WA5Member where LName = 'Hopper'"));
            }
        }

        [Fact]
        public void ATeamKeepsItsMembersAndEmailAllMailsThemAskingANewInstallationForSenderAndServer()
        {
            var smtp = new Smtp();
            // A new installation's settings but for the port, which the program does not ask for.
            using (var app = new WAApp("[Email]", "SMTPPort=" + smtp.Port))
            {
                AddMember(app, "Ada", "Lovelace", "Piano", "ada@example.org");
                AddMember(app, "Alan", "Turing", "Bass", "alan@example.org");
                Guid team = AddTeam(app, "Morning Team", "Ada Lovelace", "Alan Turing");
                Assert.Equal(2L, DatabaseUtils.ExecuteScalar($"select count(*) from WA5TemMem where TeamID = '{team}'"));

                app.Answer<EmailForm>(form =>
                {
                    WAApp.Find<TextEdit>(form, "teSubject").Text = "Rehearsal";
                    WAApp.Find<MemoEdit>(form, "meBody").Text = "Thursday at seven.";
                    WAApp.Click(form, "Send");
                });
                foreach (string answer in new[] { "office@gracechapel.example", "127.0.0.1" })
                    app.Answer<InputBoxForm>(form =>
                    {
                        WAApp.Type(WAApp.All(form).OfType<TextEdit>().Single(), answer);
                        WAApp.Click(form, "OK");
                    });
                WAApp.Click(app.Manager<WorshipTeamManagerForm>("Worship Team Manager"), "Email All");

                Assert.Equal(new[]
                {
                    "Cannot send email because a 'From' address has not been entered.", "Cannot send email because a SMTP Server address has not been entered.",
                    "Message was sent successfully!"
                }, app.Messages.Skip(app.Messages.Count - 3));
                Assert.True(smtp.Mail.Wait(20000));
                Assert.Contains("MAIL FROM:<office@gracechapel.example>", smtp.Mail.Result);
                Assert.Contains("RCPT TO:<ada@example.org>", smtp.Mail.Result);
                Assert.Contains("RCPT TO:<alan@example.org>", smtp.Mail.Result);
                Assert.Contains("Subject: Rehearsal", smtp.Mail.Result);
            }
        }

        [Fact]
        public void ASetHoldsSongsTextPowerPointAndVideoItemsAndATeamsMembers()
        {
            using (var app = new WAApp())
            {
                SongJobTests.AddSong(app, "Amazing Grace");
                Guid ada = AddMember(app, "Ada", "Lovelace", "Piano", "ada@example.org");
                AddTeam(app, "Morning Team", "Ada Lovelace");
                string slides = MakeFile("Announcements.pptx"), video = MakeFile("Baptism.mp4");

                var sets = app.Manager<SetManagerForm>("Set Manager");
                WAApp.Tool(sets, "Add");
                WAApp.Type(WAApp.Find<MRUEdit>(sets, "meDescription"), "Easter morning");
                ((GridView)WAApp.Find<GridControl>(sets, "gridAllSongs").MainView).FocusedRowHandle = 0;
                WAApp.Click(sets, "Add Song");
                app.Answer<AddFreeTextForm>(form =>
                {
                    form.cbDescription.Text = "Welcome";
                    WAApp.Click(form, "OK");
                });
                WAApp.Click(sets, "Free Text");
                app.AnswerFile(slides);
                WAApp.Click(sets, "PowerPoint");
                app.AnswerFile(video);
                WAApp.Click(sets, "Add Video");
                WAApp.Tab(sets, "Worship Team");
                app.Answer<SelectWorshipTeam>(form =>
                {
                    WAApp.All(form).OfType<ListBox>().Single().SelectedIndex = 0;
                    WAApp.Click(form, "OK");
                });
                WAApp.Click(sets, "Add Team");
                WAApp.Tool(sets, "Post");

                DataRow set = DatabaseUtils.OpenQueryTable("select * from WA5Sets").Rows.Cast<DataRow>().Single();
                Assert.Equal("Easter morning", set["Descr"]);
                Assert.True((bool)set["CntUsage"]);
                var items = DatabaseUtils.OpenQueryTable($"select * from WA5SetSng where SetID = '{set["SetID"]}' order by ListPos").Rows.Cast<DataRow>().ToList();
                Assert.Equal(new object[] { "Amazing Grace", "Welcome", "Announcements.pptx", "Baptism.mp4" }, items.Select(r => r["TheText"]));
                Assert.Equal(new object[] { 1L, 2L, 3L, 4L }, items.Select(r => r["ListPos"]));
                Assert.Equal(slides, items[2]["Bitmap"]);
                Assert.Equal(video, items[3]["Bitmap"]);
                DataRow member = DatabaseUtils.OpenQueryTable($"select * from WA5SetMem where SetID = '{set["SetID"]}'").Rows.Cast<DataRow>().Single();
                Assert.Equal(ada, member["MemberID"]);
                Assert.Equal("Piano", member["Role"]);
            }
        }

        [Fact]
        public void ASetsWorshipLeaderIsChosenFromTheMembers()
        {
            using (var app = new WAApp())
            {
                Guid ada = AddMember(app, "Ada", "Lovelace", "Piano", "ada@example.org");
                var sets = app.Manager<SetManagerForm>("Set Manager");
                WAApp.Tool(sets, "Add");
                WAApp.Type(WAApp.Find<MRUEdit>(sets, "meDescription"), "Easter morning");
                var leader = WAApp.Find<LookUpEdit>(sets, "leWorshipLeader");
                Assert.True(leader.CanSelect);
                sets.ActiveControl = leader;
                leader.SelectedIndex = leader.FindStringExact("Ada Lovelace");
                WAApp.Tool(sets, "Post");

                Assert.Equal(ada, DatabaseUtils.ExecuteScalar("select LeaderID from WA5Sets where Descr = 'Easter morning'"));
            }
        }

        [Fact]
        public void AChordIsDrawnOnItsGridAsItIsClicked()
        {
            using (var app = new WAApp())
            {
                var chords = app.Manager<ChordManagerForm>("Chord Manager");
                WAApp.Tool(chords, "Add");
                WAApp.Type(WAApp.Find<TextEdit>(chords, "teChordName"), "Asus2");
                var painter = WAApp.Find<ChordPainter>(chords, "chordPainter");
                // The strings from the low E (left) to the high E: muted, open, fret 2, fret 2, open, open.
                var clicks = new[] { (5, 0), (5, 0), (4, 0), (3, 2), (2, 2), (1, 0), (0, 0) };
                MethodInfo mouseDown = typeof(Control).GetMethod("OnMouseDown", BindingFlags.Instance | BindingFlags.NonPublic);
                foreach (var (column, row) in clicks)
                    mouseDown.Invoke(painter, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 20 + (5 - column) * 40, 20 + row * 40, 0) });
                WAApp.Tool(chords, "Post");

                DataRow chord = DatabaseUtils.OpenQueryTable("select * from WA5Chords where Chord = 'Asus2'").Rows[0];
                Assert.Equal("1", chord["Fret"]);
                Assert.Equal(new object[] { "X", "o", "X", "X", "o", "o" }, new[] { "F0S6", "F0S5", "F2S4", "F2S3", "F0S2", "F0S1" }.Select(c => chord[c]));
                Assert.Equal("", chord["F1S4"]);

                using (var bitmap = new Bitmap(painter.Width, painter.Height))
                {
                    painter.DrawToBitmap(bitmap, new Rectangle(0, 0, painter.Width, painter.Height));
                    // A filled dot on the D string's line between the first and second fret lines, none at the first fret.
                    Assert.Equal(Color.Black.ToArgb(), bitmap.GetPixel(20 + 2 * 40 + 6, 40 + 2 * 40 - 20).ToArgb());
                    Assert.Equal(Color.White.ToArgb(), bitmap.GetPixel(20 + 2 * 40 + 6, 40 + 1 * 40 - 20).ToArgb());
                }
            }
        }

        [Fact]
        public void DeletingAChordLeavesTheOtherChordsAsTheyWere()
        {
            using (var app = new WAApp())
            {
                var chords = app.Manager<ChordManagerForm>("Chord Manager");
                string deleted = WAApp.Find<TextEdit>(chords, "teChordName").Text;
                string Others() => string.Join("\n", DatabaseUtils.OpenQueryTable($"select * from WA5Chords where Chord <> '{deleted}' order by Chord").Rows
                    .Cast<DataRow>().Select(r => string.Join(",", r.Table.Columns.Cast<DataColumn>().Where(c => c.ColumnName != "Updated").Select(c => r[c]))));
                string before = Others();
                WAApp.Tool(chords, "Delete");

                Assert.Equal(15L, DatabaseUtils.ExecuteScalar("select count(*) from WA5Chords"));
                Assert.Equal(before, Others());
            }
        }
    }
}
