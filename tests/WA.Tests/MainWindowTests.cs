using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ALROREN.Shared;
using DevExpress.XtraEditors;
using Xunit;

namespace WA.Tests
{
    public class MainWindowTests
    {
        [Fact]
        public void FirstStartShowsTheEvaluationAsksForTheChurchAndCreatesTheDataset()
        {
            Form first = null;
            using (var app = new WAApp(a => a.Answer(f =>
            {
                first = f;
                WAApp.All(f).OfType<TextEdit>().First().Text = "Grace Chapel";
                WAApp.Click(f, "OK");
            }), "ChurchName="))
            {
                Assert.IsType<FirstTimeForm>(first);
                Assert.Equal("Grace Chapel", WAGlobal.Instance.ChurchName);
                Assert.True(File.Exists(Path.Combine(app.Dataset, "WorshipAssistant.sqlite")));
                Assert.Equal(16L, DatabaseUtils.ExecuteScalar("select count(*) from WA5Chords"));
                Assert.Equal((long)0x050500, DatabaseUtils.ExecuteScalar("PRAGMA user_version"));
                Assert.Equal("Registered to: Evaluation copy", WAApp.Get<DevExpress.XtraBars.BarStaticItem>(app.Main, "lblProgramStatus").Caption);
            }
        }

        [Fact]
        public void GeneralSetupSavesTheGeneralSettings()
        {
            using (var app = new WAApp())
            {
                app.Answer<GeneralSetupForm>(form =>
                {
                    var edits = WAApp.All(form).OfType<TextEdit>().ToList();
                    WAApp.Type(edits[0], "St. Mary's");
                    WAApp.Type(edits[1], "123456");
                    WAApp.Type(edits[2], "Season");
                    WAApp.Type(edits[7], TestHome.Folder);
                    WAApp.All(form).OfType<CheckEdit>().Single().Checked = false;
                    WAApp.Click(form, "OK");
                });
                app.Menu("Setup", "General Setup");

                Assert.Equal("You may need to close and reopen manager windows for changes to take effect.", app.Messages.Last());
                var ini = new IniFile(Global.IniFileName);
                Assert.Equal("St. Mary's", ini.GetValue("General", "ChurchName", ""));
                Assert.Equal("123456", ini.GetValue("General", "CCLINumber", ""));
                Assert.Equal(TestHome.Folder, ini.GetValue("General", "MediaFolderName", ""));
                Assert.False(ini.GetValue("General", "AutoCaps", true));
                Assert.Equal("Season", WAApp.Find<LabelControl>(app.Manager<SongManagerForm>("Song Manager"), "lblUser1").Text);
            }
        }

        [Fact]
        public void EveryManagerOpensFromTheViewMenuAndReopensWithTheDataset()
        {
            using (var app = new WAApp())
            {
                app.Manager<SongManagerForm>("Song Manager");
                app.Manager<SetManagerForm>("Set Manager");
                app.Manager<TeamMemberManagerForm>("Team Member Manager");
                app.Manager<WorshipTeamManagerForm>("Worship Team Manager");
                app.Manager<ChordManagerForm>("Chord Manager");
                Assert.Equal(5, app.Main.MdiChildren.Length);

                // Choosing a dataset closes the open one with its manager windows, then reopens them by name.
                Form[] before = app.Main.MdiChildren;
                app.AnswerFolder(app.Dataset);
                app.Menu("File", "Open Dataset", "Choose Location");
                Assert.Equal(new[] { "ChordManagerForm", "SetManagerForm", "SongManagerForm", "TeamMemberManagerForm", "WorshipTeamManagerForm" },
                    app.Main.MdiChildren.Select(f => f.GetType().Name).OrderBy(n => n));
                Assert.All(before, f => Assert.True(f.IsDisposed));
            }
        }
    }
}
