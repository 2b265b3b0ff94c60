using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ALROREN.Shared;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using VisioForge.Types;
using Xunit;

namespace WA.Tests
{
    public class MediaPlayerJobTests
    {
        [Fact]
        public void TheMediaPlayerKeepsItsPlayListAndSaysWhenAFileCannotPlayHere()
        {
            using (var app = new WAApp())
            {
                string video = ManagerJobTests.MakeFile("Offering.mp4");
                app.Menu("View", "Media Player");
                MediaPlayer2 player = Application.OpenForms.OfType<MediaPlayer2>().Single();
                app.AnswerFile(video);
                WAApp.Tool(player, "Add");
                WAApp.Tool(player, "Play");
                player.Close();

                // The player's check found no source for the file (ffprobe reads no stream in it), so it opened no video window.
                Assert.Equal("This video cannot be played (UnknownError).", app.Messages.Last().Split('\n')[0]);
                Assert.Empty(Application.OpenForms.OfType<MediaPlayerWin2>());
                app.Menu("View", "Media Player");
                player = Application.OpenForms.OfType<MediaPlayer2>().Single();
                Assert.Equal(new object[] { video }, WAApp.Find<ListBoxControl>(player, "listBoxControl").Items.Cast<object>());
                player.Close();
            }
        }

        [Fact]
        public void APlayableVideoOpensTheVideoWindowWithItsLengthAndGoesToThePlayerWhoseLicenceCheckRefusesTheKey()
        {
            using (var app = new WAApp())
            {
                // 3 s of a test picture (H.264 in MP4), made by Debian's ffmpeg.
                string video = Path.Combine(TestHome.Folder, "Welcome.mp4");
                using (var ffmpeg = Process.Start(new ProcessStartInfo("ffmpeg", "-v error -y -f lavfi -i testsrc=size=160x120:rate=10 -t 3 \"" + video + "\"") { UseShellExecute = false }))
                {
                    ffmpeg.WaitForExit();
                }

                string errors = Path.Combine(Global.AppDataPath, "WA5-Error.log");
                int logged = File.Exists(errors) ? File.ReadAllLines(errors).Length : 0;
                app.Menu("View", "Media Player");
                MediaPlayer2 player = Application.OpenForms.OfType<MediaPlayer2>().Single();
                app.AnswerFile(video);
                WAApp.Tool(player, "Add");
                WAApp.Tool(player, "Play");

                Assert.Equal("Video: 00:00:03", WAApp.Get<BarStaticItem>(player, "bsVideoLength").Caption);
                Assert.Equal(VFMediaPlayerStatus.Stop, Application.OpenForms.OfType<MediaPlayerWin2>().Single().vfMediaPlayer.Status);
                Assert.Contains(File.ReadAllLines(errors).Skip(logged), line => line.EndsWith("VFMediaPlayer Error (Debug_Level_Error): Subscription is over or incorrect license key."));
                player.Close();
            }
        }

        [Fact]
        public void RepeatingAFileThatCannotPlaySaysSoOnceAndStops()
        {
            using (var app = new WAApp())
            {
                app.Menu("View", "Media Player");
                MediaPlayer2 player = Application.OpenForms.OfType<MediaPlayer2>().Single();
                WAApp.All(player).OfType<RadioButton>().Single(b => b.Text == "Repeat").Checked = true;
                app.AnswerFile(ManagerJobTests.MakeFile("Offering.mp4"));
                WAApp.Tool(player, "Add");
                int shown = app.Messages.Count;
                WAApp.Tool(player, "Play");

                Assert.Single(app.Messages.Skip(shown));
                Assert.Empty(Application.OpenForms.OfType<MediaPlayerWin2>());
                // The player keeps its action for the next start.
                WAApp.All(player).OfType<RadioButton>().Single(b => b.Text == "Do nothing").Checked = true;
                player.Close();
            }
        }
    }
}
