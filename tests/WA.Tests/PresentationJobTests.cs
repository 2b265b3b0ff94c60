using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ALROREN.Shared;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTreeList;
using Xunit;

namespace WA.Tests
{
    public class PresentationJobTests
    {
        // The presentation's look, as the settings file holds it (the set-up test changes it for the rest of the run).
        private static readonly string[] Look = { "[Presentation]", "LyricName=Arial", "LyricSize=36", "LyricFontStyle=1", "TopMargin=1", "CenterVertically=False" };

        private const string Verses = "[1]\r\nAmazing grace how sweet the sound\r\nThat saved a wretch like me\r\n[2]\r\nTwas grace that taught my heart to fear\r\n";

        /// <summary>A song with two verses whose presentation lyrics are copied from its lyrics page.</summary>
        private static SongManagerForm AddVerses(WAApp app)
        {
            SongManagerForm songs = SongJobTests.AddSong(app, "Amazing Grace", lyrics: Verses);
            WAApp.Tool(songs, "Change");
            WAApp.Tab(songs, "Presentation");
            WAApp.Click(songs, "Copy Lyrics");
            WAApp.Tool(songs, "Post");
            return songs;
        }

        /// <summary>A key pressed while the window has the focus.</summary>
        private static void Press(Control window, Keys key)
        {
            typeof(Control).GetMethod("OnKeyDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(window, new object[] { new KeyEventArgs(key) });
        }

        /// <summary>The share of the presentation's picture that is in the lyrics' white.</summary>
        private static double WhiteShare(PresentForm show)
        {
            Bitmap bitmap = show.PresentScreen.GetImage();
            int white = 0;
            for (int x = 0; x < bitmap.Width; x += 2)
                for (int y = 0; y < bitmap.Height; y += 2)
                    if (bitmap.GetPixel(x, y).GetBrightness() > 0.9f)
                        white++;
            return white / (bitmap.Width / 2.0 * (bitmap.Height / 2.0));
        }

        [Fact]
        public void PresentationSetupKeepsItsChoices()
        {
            using (var app = new WAApp())
            {
                app.Answer<PresentSetupForm>(form =>
                {
                    WAApp.Find<TextEdit>(form, "edTopMargin").Text = "3";
                    WAApp.Find<CheckEdit>(form, "cbUseMultiMonitors").Checked = false;
                    WAApp.Find<CheckEdit>(form, "cbCenterVertically").Checked = true;
                    WAApp.Click(form, "OK");
                });
                app.Menu("Setup", "Presentation Setup");

                Assert.Equal(3, PresentSettings.TopMargin);
                Assert.False(PresentSettings.UseMultipleMonitors);
                var ini = new IniFile(Global.IniFileName);
                Assert.Equal(3, ini.GetValue("Presentation", "TopMargin", 0));
                Assert.True(ini.GetValue("Presentation", "CenterVertically", false));
            }
        }

        [Fact]
        public void PresentationSetupAsksAgainForAMarginThatIsNotANumber()
        {
            using (var app = new WAApp())
            {
                app.Answer<PresentSetupForm>(form =>
                {
                    WAApp.Find<TextEdit>(form, "edTopMargin").Text = "";
                    WAApp.Click(form, "OK");
                    WAApp.Find<TextEdit>(form, "edTopMargin").Text = "2";
                    WAApp.Click(form, "OK");
                });
                app.Menu("Setup", "Presentation Setup");

                Assert.Equal("Please enter whole numbers for the margins and depths.", app.Messages.Single());
                Assert.Equal(2, PresentSettings.TopMargin);
            }
        }

        [Fact]
        public void ASongIsShownFullScreenVerseByVerse()
        {
            using (var app = new WAApp(Look.Concat(new[] { "UseMultiMon=False" }).ToArray()))
            {
                SongManagerForm songs = AddVerses(app);
                WAApp.Tool(songs, "Present");
                PresentForm show = Application.OpenForms.OfType<PresentForm>().Single();
                Assert.Equal(Screen.PrimaryScreen.Bounds, show.Bounds);
                Assert.Equal(new[] { "Amazing grace how sweet the sound", "That saved a wretch like me" }, SetItems.Instance.CurrentItem.ScreenLines);
                Assert.True(WhiteShare(show) > 0.005);

                Press(show, Keys.Down);
                Assert.Equal(new[] { "Twas grace that taught my heart to fear" }, SetItems.Instance.CurrentItem.ScreenLines);
                Press(show, Keys.Control | Keys.B);
                Assert.Equal(0, WhiteShare(show));
                show.Close();
            }
        }

        [Fact]
        public void TheOperatorWindowStepsThroughTheSetAndPowerPointAndVideoItemsReachTheirStandIns()
        {
            using (var app = new WAApp(Look.Concat(new[] { "UseMultiMon=True", "AllowPowerPointOnSingleMonitor=True" }).ToArray()))
            {
                AddVerses(app);
                var sets = app.Manager<SetManagerForm>("Set Manager");
                WAApp.Tool(sets, "Add");
                ((GridView)WAApp.Find<GridControl>(sets, "gridAllSongs").MainView).FocusedRowHandle = 0;
                WAApp.Click(sets, "Add Song");
                app.AnswerFile(ManagerJobTests.MakeFile("Announcements.pptx"));
                WAApp.Click(sets, "PowerPoint");
                app.AnswerFile(ManagerJobTests.MakeFile("Baptism.mp4"));
                WAApp.Click(sets, "Add Video");
                WAApp.Tool(sets, "Post");

                string[] tree = null, steps = null;
                VideoControl2 video = null;
                bool videoShown = true;
                var playerErrors = new List<string>();
                app.Answer<PresentControlForm>(form =>
                {
                    tree = WAApp.Find<TreeList>(form, "treeList").Nodes.Cast<TreeNode>()
                        .SelectMany(n => new[] { n.Text }.Concat(n.Nodes.Cast<TreeNode>().Select(c => "  " + c.Text))).ToArray();
                    steps = Enumerable.Range(0, 3).Select(i =>
                    {
                        WAApp.Tool(form, "Next Slide");
                        return SetItems.Instance.CurrentItem.Title + " " + SetItems.Instance.SlideIndex;
                    }).ToArray();
                    video = WAApp.Get<VideoControl2>(SetManagerForm.PresentForm, "videoControl");
                    videoShown = video.Visible;
                    video.vfMediaPlayer.OnError += (s, e) => playerErrors.Add(e.Message);
                    WAApp.Tool(form, "Play");
                    WAApp.Click(form, "Close");
                });
                WAApp.Tool(sets, "Present");

                // The PowerPoint item reached the PowerPoint stand-in, which cannot start PowerPoint, so it was left out.
                Assert.StartsWith("Unable to open Microsoft PowerPoint.", app.Messages[app.Messages.Count - 2]);
                Assert.Equal(new[]
                {
                    "Amazing Grace", "  1 - Amazing grace how sweet the sound", "  2 - Twas grace that taught my heart to fear",
                    "Baptism.mp4", "  Display Video (click Play to start)"
                }, tree);
                Assert.Equal(new[] { "Amazing Grace 0", "Amazing Grace 1", "Baptism.mp4 0" }, steps);
                Assert.Equal(SetItemType.Video, SetItems.Instance.Items[1].ItemType);
                // The video item reached the video control, whose check found no DirectShow filter here to render the
                // file: the still picture stays. Play then reached the player, whose licence check refused the
                // program's key, so nothing started.
                Assert.Equal("This video cannot be played (UnknownError).", app.Messages.Last().Split('\n')[0]);
                Assert.False(videoShown);
                Assert.Contains(playerErrors, m => m.StartsWith("Subscription is over or incorrect license key."));
                Assert.Equal(VisioForge.Types.VFMediaPlayerStatus.Stop, video.vfMediaPlayer.Status);
                Assert.Empty(Application.OpenForms.OfType<PresentForm>());
            }
        }
    }
}
