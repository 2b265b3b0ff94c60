using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using ALROREN.Shared;
using Newtonsoft.Json.Linq;
using Xunit;

namespace WA.Tests
{
    /// <summary>The sync web server the main window starts on port 9000, and its Zeroconf announcement.</summary>
    public class WebServerJobTests
    {
        /// <summary>Sends a request to the server on this machine; the server answers on the main window's thread, so it is pumped meanwhile.</summary>
        private static string Request(string query, string post = null)
        {
            Task<string> call = Task.Run(() =>
            {
                using (var client = new WebClient { Encoding = System.Text.Encoding.UTF8 })
                    return post == null ? client.DownloadString("http://127.0.0.1:9000/" + query) : client.UploadString("http://127.0.0.1:9000/", post);
            });
            WAApp.Pump(() => call.IsCompleted);
            return call.Result;
        }

        [Fact]
        public void TheJsonApiHandsOutAndTakesInChangedAndDeletedSongs()
        {
            using (var app = new WAApp())
            {
                SongManagerForm songs = SongJobTests.AddSong(app, "Amazing Grace");
                string since = Request("?status=currentTime");
                Assert.Matches(@"^\d{4}-\d\d-\d\d \d\d:\d\d:\d\d$", since);

                JObject changed = JObject.Parse(Request("?tableName=WASongs&status=changed&tableKey=Title&sinceDate=2000-01-01_00:00:00"));
                Assert.Equal("Amazing Grace", (string)changed["records"].Single()["TITLE"]);
                Assert.Equal(1, (int)changed["records"].Single()["ACTIVE"]);

                // A device sends a new song and the deletion of the first; the song manager shows the new one.
                string grace = (string)changed["records"].Single()["SONGID"];
                string vision = Guid.NewGuid().ToString();
                JObject added = JObject.Parse(Request("", $"{{\"tableName\":\"WASongs\",\"tableKey\":\"SongID\",\"status\":\"changed\",\"sinceDate\":\"{since}\"," +
                    $"\"records\":[{{\"SongID\":\"{vision}\",\"Title\":\"Be Thou My Vision\",\"Active\":true,\"Updated\":\"{since}\"}}]}}"));
                Assert.Equal(1, (int)added["RecordsAdded"]);
                Assert.Contains(WAApp.Get<DataTable>(songs, "dataTable").Rows.Cast<DataRow>(), row => Equals(row["Title"], "Be Thou My Vision"));
                JObject deleted = JObject.Parse(Request("", $"{{\"tableName\":\"WASongs\",\"tableKey\":\"SongID\",\"status\":\"deleted\",\"sinceDate\":\"{since}\",\"records\":[\"{grace}\"]}}"));
                Assert.Equal(1, (int)deleted["RecordsDeleted"]);
                Assert.Equal("Be Thou My Vision", DatabaseUtils.ExecuteScalar("select group_concat(Title) from WA5Songs"));

                JObject gone = JObject.Parse(Request($"?tableName=WASongs&status=deleted&sinceDate={since}"));
                Assert.Equal(grace, (string)gone["records"].Single());
            }
        }

        [Fact]
        public void APostThatFailsDoesNotMakeTheServerIgnoreTheNextPost()
        {
            using (var app = new WAApp())
            {
                string since = Request("?status=currentTime");
                // A record with a column the song table lacks fails on the database.
                Assert.Throws<AggregateException>(() => Request("", $"{{\"tableName\":\"WASongs\",\"tableKey\":\"SongID\",\"status\":\"changed\",\"sinceDate\":\"{since}\"," +
                    $"\"records\":[{{\"SongID\":\"{Guid.NewGuid()}\",\"Title\":\"Abide With Me\",\"Capo\":\"2\"}}]}}"));
                JObject added = JObject.Parse(Request("", $"{{\"tableName\":\"WASongs\",\"tableKey\":\"SongID\",\"status\":\"changed\",\"sinceDate\":\"{since}\"," +
                    $"\"records\":[{{\"SongID\":\"{Guid.NewGuid()}\",\"Title\":\"Abide With Me\",\"Active\":true,\"Updated\":\"{since}\"}}]}}"));
                Assert.Equal(1, (int)added["RecordsAdded"]);
            }
        }

        [Fact]
        public void ARequestNamingNoTableIsRefused()
        {
            using (var app = new WAApp())
            {
                for (int i = 0; i < 2; i++)
                {
                    var refused = Assert.IsType<WebException>(Assert.Throws<AggregateException>(() => Request("?status=changed&sinceDate=2000-01-01_00:00:00")).InnerException);
                    Assert.Equal(HttpStatusCode.BadRequest, ((HttpWebResponse)refused.Response).StatusCode);
                }
                Assert.Empty(app.Errors);
            }
        }

        [Fact]
        public void TheServiceIsAnnouncedByZeroconf()
        {
            using (var app = new WAApp())
            using (var client = new UdpClient(0))
            {
                // A one-shot multicast DNS query for the service type, which the announcer answers to the asker.
                var query = new List<byte> { 0, 7, 0, 0, 0, 1, 0, 0, 0, 0, 0, 0 };
                foreach (string label in new[] { "_wasync", "_tcp", "local" })
                {
                    query.Add((byte)label.Length);
                    query.AddRange(System.Text.Encoding.ASCII.GetBytes(label));
                }
                query.AddRange(new byte[] { 0, 0, 12, 0, 1 });
                client.Client.ReceiveTimeout = 5000;
                client.Send(query.ToArray(), query.Count, new IPEndPoint(IPAddress.Parse("224.0.0.251"), 5353));
                IPEndPoint from = null;
                string answer = System.Text.Encoding.GetEncoding("latin1").GetString(client.Receive(ref from));

                Assert.StartsWith("\0\a", answer);
                Assert.Contains((char)Environment.MachineName.Length + Environment.MachineName + "\a_wasync\u0004_tcp\u0005local\0", answer);
                Assert.Contains("\0!\u0080\u0001", answer); // an SRV record...
                Assert.Contains("\0\0\0\0\u00c3\u0050", answer); // ...for port 50000
            }
        }
    }
}
