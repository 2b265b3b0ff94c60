using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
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

                // The player's check found no DirectShow filter here to render the file, so it opened no video window.
                Assert.Equal("This video cannot be played (UnknownError).", app.Messages.Last().Split('\n')[0]);
                Assert.Empty(Application.OpenForms.OfType<MediaPlayerWin2>());
                app.Menu("View", "Media Player");
                player = Application.OpenForms.OfType<MediaPlayer2>().Single();
                Assert.Equal(new object[] { video }, WAApp.Find<ListBoxControl>(player, "listBoxControl").Items.Cast<object>());
                player.Close();
            }
        }
    }
}
