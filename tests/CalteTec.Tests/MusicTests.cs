using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using MySql.Data.MySqlClient;
using Xunit;

namespace CalteTec.Tests
{
    // Needs the MariaDB that .ci/run starts, with database streamer and table mp3s, reached as
    // root over TCP with the password the code names.
    public class MusicTests
    {
        private const string Admin = "server=127.0.0.1; Port=3306; User ID=root; password=<db-password>; Encrypt=False;";

        [Fact]
        public void TrackFromTheMusicServerGoesIntoThePlayList()
        {
            string title = "Song " + Guid.NewGuid().ToString("N").Substring(0, 6);
            byte[] cover;
            using (var b = new Bitmap(4, 4))
            using (var ms = new MemoryStream()) { b.Save(ms, System.Drawing.Imaging.ImageFormat.Png); cover = ms.ToArray(); }
            using (var db = new MySqlConnection(Admin))
            {
                db.Open();
                new MySqlCommand("DELETE FROM streamer.mp3s", db).ExecuteNonQuery();
                var ins = new MySqlCommand("INSERT INTO streamer.mp3s (artist, title, album, cover, mp3) VALUES ('Band', @t, 'Album', @c, @m)", db);
                ins.Parameters.AddWithValue("@t", title);
                ins.Parameters.AddWithValue("@c", cover);
                ins.Parameters.AddWithValue("@m", new byte[] { 0xFF, 0xFB, 0x90, 0x00 });
                ins.ExecuteNonQuery();
            }

            using (var alice = new Client(Client.NewName("alice")))
            {
                alice.Set("mp3server", "127.0.0.1");
                alice.Call("BGrabRmp3_Click", alice.W, EventArgs.Empty);
                var list = alice.Get<DataGridView>("DGPlayList");
                Assert.Equal(title + " - Album", list[0, 0].Value);
                Assert.True(alice.Get<GroupBox>("GMediaPlayer").Visible);
                Assert.Equal(4, alice.Get<PictureBox>("PImage").Image.Width);
            }
        }

        [Fact]
        public void NoMusicServerLeavesThePlayListEmpty()
        {
            using (var alice = new Client(Client.NewName("alice")))
            {
                alice.Set("mp3server", "127.0.0.2");   // nothing listens there
                alice.Call("BGrabRmp3_Click", alice.W, EventArgs.Empty);
                Assert.Equal("No music server", alice.Text("LServerMode"));
            }
        }
    }
}
