using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BravoTro;
using Mono.Data.Sqlite;
using Xunit;

namespace CalteTec.Tests
{
    public class CallTests
    {
        private static void Connect(Client alice, Client bob)
        {
            alice.Login();
            bob.Login();
            alice.Click("Button4");                             // Contacts brings up the callee box
            var callee = alice.Get<TextBox>("TtoCall");
            Assert.True(callee.Visible && alice.Get<Label>("Lbackground").Visible);
            callee.Text = bob.User;
            alice.Click("BCommand");
            Assert.True(Client.Pump(() => bob.Status == "CALLING" && alice.Status == "CALLING", 15000), "ringing: " + alice.Status + "/" + bob.Status);
            Assert.Equal("ANSWER", bob.Text("BCommand"));
            Assert.Equal(alice.User, bob.Text("Truser"));
            bob.Click("BCommand");
            Assert.True(Client.Pump(() => bob.Status == "ANSWERED" && alice.Status == "ANSWERED", 10000), "answer: " + alice.Status + "/" + bob.Status);
        }

        private static string[] History(Client c)
        {
            using (var db = new SqliteConnection("Data Source=" + c.Db))
            {
                db.Open();
                var cmd = new SqliteCommand("select io from historylog order by rid", db);
                using (var r = cmd.ExecuteReader())
                {
                    var l = new System.Collections.Generic.List<string>();
                    while (r.Read()) l.Add(r.GetString(0));
                    return l.ToArray();
                }
            }
        }

        [Fact]
        public void StartAndSignIn()
        {
            using (var server = Client.StartServer(22000))
            using (var alice = new Client(Client.NewName("alice")))
            {
                Assert.True(alice.W.Visible);
                Assert.Equal("Test tone input", alice.Get<ComboBox>("CBMic").Text);
                alice.Login();
                Assert.Equal("RENVOTEC CLIENT LOGGED IN AS " + alice.User, alice.W.Text);
                Assert.True(alice.Get<Button>("BCommand").Enabled);
                Assert.False(alice.Get<Button>("Btoken").Enabled);
                Assert.True(File.Exists(alice.Db));
                Assert.True(Client.Pump(() => alice.Text("lstatus") == "ONLINE", 15000), "status " + alice.Text("lstatus"));
            }
        }

        [Fact]
        public void CallAnswerSendVideoAndAudioHangUp()
        {
            using (var server = Client.StartServer(22100))
            using (var alice = new Client(Client.NewName("alice")))
            using (var bob = new Client(Client.NewName("bob")))
            {
                Connect(alice, bob);
                int heard = 0;
                bob.Get<PacketFactory>("renvotec").Receive_a_Frame += b => heard++;
                Assert.True(Client.Pump(() => bob.Get<PictureBox>("PReceiveImage").Image != null && alice.Get<PictureBox>("PReceiveImage").Image != null, 10000), "video");
                Assert.Equal(430, bob.Get<PictureBox>("PReceiveImage").Image.Width);
                Assert.True(Client.Pump(() => heard > 5, 5000), "audio frames " + heard);
                Assert.Equal(Color.Green, alice.Get<Label>("LAService").BackColor);

                alice.Click("BCommand");
                Assert.True(Client.Pump(() => bob.Status == "IDLE" && alice.Status == "IDLE", 20000), "hang up: " + alice.Status + "/" + bob.Status);
                Assert.Equal(new[] { "out", "answered" }, History(alice));
                Assert.Equal(new[] { "in", "answered" }, History(bob));
            }
        }

        [Fact]
        public void FileSentOnTheCallWithModemLamps()
        {
            using (var server = Client.StartServer(22200))
            using (var alice = new Client(Client.NewName("alice")))
            using (var bob = new Client(Client.NewName("bob")))
            {
                Connect(alice, bob);
                var path = Path.Combine(Path.GetTempPath(), "calte" + Guid.NewGuid().ToString("N").Substring(0, 6) + ".bin");
                var data = new byte[50000];
                new Random(5).NextBytes(data);
                File.WriteAllBytes(path, data);
                var received = "C:\\test\\" + Path.GetFileName(path);
                bool busy = false;
                alice.Call("sendfile", path);
                Assert.True(Client.Pump(() => { busy |= alice.Get<Label>("LLDBusy").BackColor == Color.Yellow; return File.Exists(received) && bob.Get<ProgressBar>("PFProgress").Value == 100; }, 15000), "file");
                Assert.Equal(data, File.ReadAllBytes(received));
                Assert.True(busy);
                Assert.True(Client.Pump(() => alice.Get<Label>("LLDIdle").BackColor == Color.Green, 5000));
                bob.Click("BFileExplorer");                        // Get File lists what alice sent
                Assert.True(bob.Get<GroupBox>("GFileExplorer").Visible);
                Assert.Equal(new[] { Path.GetFileName(path) }, bob.Get<TreeView>("TVRemote").Nodes.Cast<TreeNode>().Select(n => n.Text));
                File.Delete(received);
                File.Delete(path);
                alice.Call("hangup");
                Client.Pump(() => bob.Status == "IDLE", 20000);
            }
        }

        [Fact]
        public void MessagesAndChatHistory()
        {
            using (var server = Client.StartServer(22300))
            using (var alice = new Client(Client.NewName("alice")))
            using (var bob = new Client(Client.NewName("bob")))
            {
                alice.Login();
                bob.Login();
                Client.Pump(() => false, 500);
                alice.Get<TextBox>("Tto").Text = bob.User;
                alice.Get<TextBox>("Tmessage").Text = "hello bob";
                alice.Press("Tmessage", '\r');
                Assert.Equal("", alice.Text("Tmessage"));
                var grid = bob.Get<DataGridView>("DGMessages");
                Assert.True(Client.Pump(() => grid.RowCount > 0 && Equals(grid[0, 0].Value, alice.User), 5000), "message");
                Assert.IsType<Bitmap>(grid[1, 0].Value);
                Assert.Equal(Color.DarkGreen, bob.Get<Button>("BMessages").BackColor);

                bob.Get<TextBox>("Tto").Text = alice.User;
                bob.Press("Tto", '\r');
                bob.Get<TextBox>("TchatTxt").Text = "hi alice";
                bob.Press("TchatTxt", '\r');
                var chat = bob.Get<DataGridView>("DGChat");
                Assert.Equal(2, chat.RowCount);
                var colours = new[] { chat[0, 0].Style.ForeColor, chat[0, 1].Style.ForeColor };
                Assert.Contains(Color.LightGreen, colours);                    // bob's reply
                Assert.Contains(Color.FromArgb(250, 180, 160), colours);       // alice's message
                var aliceinbox = alice.Get<DataGridView>("DGMessages");
                Assert.True(Client.Pump(() => aliceinbox.RowCount > 0 && Equals(aliceinbox[0, 0].Value, bob.User), 5000), "reply");
            }
        }

        [Fact]
        public void EmojiGoesIntoTheMessageAndIsDrawn()
        {
            using (var alice = new Client(Client.NewName("alice")))
            {
                var box = alice.Get<PictureBox>("EmojiPictureBox3");
                alice.Call("EmojiPictureBox_Click", box, EventArgs.Empty);
                Assert.Equal("{e3}", alice.Text("Tmessage"));
                var drawn = (Bitmap)typeof(MainWindow).Assembly.GetType("CalteTec.DrawMessage")
                    .GetMethod("draw_message").Invoke(null, new object[] { "a{e3}", 1 });
                var emoji = (Bitmap)box.Image;
                var centre = emoji.GetPixel(12, 12);
                bool found = Enumerable.Range(0, 80).Any(x => drawn.GetPixel(x, 13).ToArgb() == centre.ToArgb());
                Assert.True(found);
            }
        }

        [Fact]
        public void RecordAMessageAndReplayIt()
        {
            const string mms = "C:\\test\\Vid.mms";
            if (File.Exists(mms)) File.Delete(mms);
            using (var alice = new Client(Client.NewName("alice")))
            {
                alice.Call("Bmms_Click", alice.W, EventArgs.Empty);   // nothing stored: records
                Assert.True(alice.Get<bool>("videorecording"));
                Client.Pump(() => false, 1500);
                alice.Call("recordstartstop");
                Assert.True(File.Exists(mms));
                Assert.True(new FileInfo(mms).Length > 5000);

                alice.Get<PictureBox>("PReceiveImage").Image = null;
                alice.Call("Bmms_Click", alice.W, EventArgs.Empty);   // stored: replays
                Assert.True(Client.Pump(() => alice.Get<PictureBox>("PReceiveImage").Image != null, 8000), "replay");
                Client.Pump(() => alice.Get<Timer>("IdleTimer").Enabled, 8000);
                File.Delete(mms);
            }
        }
    }
}
