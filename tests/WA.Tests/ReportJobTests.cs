using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using ALROREN.Shared;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using GrapeCity.ActiveReports;
using GrapeCity.ActiveReports.Document.Section;
using Xunit;

namespace WA.Tests
{
    public class ReportJobTests
    {
        /// <summary>The Easter set with two songs, made in the Set Manager.</summary>
        private static SetManagerForm MakeSet(WAApp app)
        {
            SongJobTests.AddSong(app, "Amazing Grace", "G", ".G         C        G\r\nAmazing grace how sweet the sound\r\n");
            SongJobTests.AddSong(app, "How Great Thou Art", "Bb", ".Bb         Eb\r\nO Lord my God when I in awesome wonder\r\n");
            var sets = app.Manager<SetManagerForm>("Set Manager");
            WAApp.Tool(sets, "Add");
            WAApp.Type(WAApp.Find<MRUEdit>(sets, "meDescription"), "Easter morning");
            var songs = (GridView)WAApp.Find<GridControl>(sets, "gridAllSongs").MainView;
            for (int row = 0; row < 2; row++)
            {
                songs.FocusedRowHandle = row;
                WAApp.Click(sets, "Add Song");
            }
            WAApp.Tool(sets, "Post");
            return sets;
        }

        private static ReportViewer Viewer() => Application.OpenForms.OfType<ReportViewer>().Last();

        /// <summary>The texts the report draws, page by page ("|" between the texts, "#" between the pages).</summary>
        private static string Text(ReportViewer viewer) =>
            string.Join("#", WAApp.Get<SectionReport>(viewer, "report").Document.Pages.Select(p => string.Join("|", p.Items.OfType<TextItem>().Select(t => t.Text.Trim()))));

        [Fact]
        public void TheSetsListSongSheetLeadSheetsAndOverheadsShowItsSongs()
        {
            using (var app = new WAApp())
            {
                SetManagerForm sets = MakeSet(app);
                WAApp.Tool(sets, "Print", "Print Set List");
                Assert.Matches(@"^Description: Easter morning\|Date: .*\|Set Items\|Key\|Amazing Grace\|G\|How Great Thou Art\|Bb$", Text(Viewer()));
                WAApp.Tool(sets, "Print", "Print Songsheet");
                Assert.Equal("Amazing Grace||Amazing grace how sweet the sound||Written by: John Newton||How Great Thou Art||O Lord my God when I in awesome wonder||Written by: John Newton||Grace Chapel|Page 1",
                    Text(Viewer()));
                WAApp.Tool(sets, "Print", "Print Lead Sheets");
                Assert.StartsWith("Amazing Grace|Written by: John Newton|G|C|G|Amazing grace how sweet the sound|#How Great Thou Art|Written by: John Newton|Bb|Eb|O Lord my God", Text(Viewer()));
                WAApp.Tool(sets, "Print", "Print Overheads");
                Assert.StartsWith("Amazing Grace|Written by: John Newton|#How Great Thou Art|", Text(Viewer()));
            }
        }

        [Fact]
        public void ColumnReportsListTheChosenFieldsOfTheRowsTheFilterKeeps()
        {
            using (var app = new WAApp())
            {
                MakeSet(app);
                DatabaseUtils.ExecuteQuery("update WA5Songs set Active = 0 where Title = 'How Great Thou Art'");
                app.Answer<SongReportSetupForm>(form =>
                {
                    WAApp.Click(form, "Print");
                    WAApp.Click(form, "Close");
                });
                app.Menu("Reports", "Song Reports");
                Assert.Equal("All Active Songs|Title|Author|Key|CCLI #|Page 1|Amazing Grace|Newton, John|G|", Text(Viewer()));

                ManagerJobTests.AddMember(app, "Ada", "Lovelace", "Piano", "ada@example.org");
                app.Answer<WorshipTeamReportSetup>(form =>
                {
                    WAApp.Click(form, "Print");
                    WAApp.Click(form, "Close");
                });
                app.Menu("Reports", "Worship Team Reports");
                Assert.Equal("Active Team Members|Name|Role|E-mail|Phone|Page 1|Ada Lovelace|Piano|ada@example.org|", Text(Viewer()));
            }
        }

        [Fact]
        public void APreviewIsExportedAsPdfHtmlRtfExcelAndText()
        {
            using (var app = new WAApp())
            {
                MakeSet(app);
                app.Answer<SongReportSetupForm>(form =>
                {
                    WAApp.Click(form, "Print");
                    WAApp.Click(form, "Close");
                });
                app.Menu("Reports", "Song Reports");
                ReportViewer viewer = Viewer();
                string folder = Path.Combine(TestHome.Folder, "export-" + Guid.NewGuid().ToString("N"));
                Directory.CreateDirectory(folder);
                foreach (var (type, file) in new[] { ("PDF Document", "songs.pdf"), ("HTML Document", "songs.html"), ("Rich Text Document", "songs.rtf"), ("Excel Document", "songs.xls"), ("CSV Document", "songs.csv") })
                {
                    app.AnswerFile(Path.Combine(folder, file));
                    WAApp.Tool(viewer, "File", "Export Document", type);
                }
                string Read(string file) => File.ReadAllText(Path.Combine(folder, file));

                Assert.StartsWith("%PDF", Read("songs.pdf"));
                Assert.Contains("How Great Thou Art", Read("songs.html"));
                Assert.StartsWith(@"{\rtf", Read("songs.rtf"));
                Assert.Contains("How Great Thou Art", Read("songs.rtf"));
                Assert.Contains("How Great Thou Art", Read("songs.xls"));
                Assert.Contains("Amazing Grace,\"Newton, John\",G", Read("songs.csv"));
            }
        }

        [Fact]
        public void PrintSetupChangesShowInThePreview()
        {
            using (var app = new WAApp())
            {
                WAApp.Tool(MakeSet(app), "Print", "Print Set List");
                app.Answer<PrintSetupForm>(form =>
                {
                    Assert.Equal("Set Lists", form.tabControl.SelectedTabPage.Text);
                    WAApp.Find<CheckEdit>(form, "ceSetIncludeKey").Checked = false;
                    WAApp.Click(form, "Close");
                });
                WAApp.Tool(Viewer(), "Print Setup");
                Assert.Matches(@"^Description: Easter morning\|Date: .*\|Set Items\|Amazing Grace\|How Great Thou Art$", Text(Viewer()));
            }
        }

        [Fact]
        public void PrintSetupKeepsThePageTheUserLeavesForAnother()
        {
            using (var app = new WAApp())
            {
                WAApp.Tool(MakeSet(app), "Print", "Print Set List");
                app.Answer<PrintSetupForm>(form =>
                {
                    WAApp.Find<CheckEdit>(form, "ceSetIncludeKey").Checked = false;
                    WAApp.Tab(form, "Overheads");
                    WAApp.Click(form, "Close");
                });
                WAApp.Tool(Viewer(), "Print Setup");
                Assert.Matches(@"^Description: Easter morning\|Date: .*\|Set Items\|Amazing Grace\|How Great Thou Art$", Text(Viewer()));
            }
        }

        [Fact]
        public void APreviewIsMailedAsPdf()
        {
            var smtp = new Smtp();
            using (var app = new WAApp(smtp.Settings))
            {
                WAApp.Tool(MakeSet(app), "Print", "Print Set List");
                app.Answer<EmailForm>(form =>
                {
                    WAApp.Find<ButtonEdit>(form, "beRecipients").Text = "band@gracechapel.example";
                    WAApp.Click(form, "Send");
                });
                WAApp.Tool(Viewer(), "File", "Send via Email", "PDF Document");

                Assert.Equal("Message was sent successfully!", app.Messages.Last());
                Assert.True(smtp.Mail.Wait(20000));
                string mail = smtp.Mail.Result;
                Assert.Contains("RCPT TO:<band@gracechapel.example>", mail);
                Assert.Contains("Subject: Worship Assistant Set List", mail);
                Assert.Contains("filename=\"Set List.pdf\"", mail);
                // The attachment's base64 lines follow the blank line after its headers.
                string pdf = System.Text.Encoding.ASCII.GetString(Convert.FromBase64String(string.Concat(mail.Split('\n').Select(l => l.Trim())
                    .SkipWhile(l => !l.Contains("filename=\"Set List.pdf\"")).SkipWhile(l => l.Length > 0).Skip(1).TakeWhile(l => l.Length > 0 && !l.StartsWith("--")))));
                Assert.StartsWith("%PDF", pdf);
            }
        }
    }
}
