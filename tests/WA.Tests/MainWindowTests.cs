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
