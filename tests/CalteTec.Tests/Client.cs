using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CalteTec.Tests
{
    /// <summary>One MainWindow driven through its own handlers, on the test thread.</summary>
    internal sealed class Client : IDisposable
    {
        public readonly MainWindow W;
        public readonly string User;

        public Client(string user)
        {
            User = user;
            W = new MainWindow();
            W.Show();
            Pump(() => false, 200);
        }

        public static string NewName(string who) => who + Guid.NewGuid().ToString("N").Substring(0, 6);

        public T Get<T>(string name)
        {
            var t = typeof(MainWindow);
            var f = t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
            if (f != null) return (T)f.GetValue(W);
            return (T)t.GetProperty(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(W);
        }

        public void Set(string name, object value) =>
            typeof(MainWindow).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(W, value);

        public object Call(string name, params object[] args) =>
            typeof(MainWindow).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(W, args);

        public string Text(string control) => Get<Control>(control).Text;
        public string Status => Get<object>("cs").ToString();

        public void Login()
        {
            Get<TextBox>("Txserverip").Text = "127.0.0.1";
            Get<TextBox>("TsipServerip").Text = "127.0.0.1";
            Get<TextBox>("TLuser").Text = User;
            Click("Btoken");
        }

        public void Click(string button) => Get<Button>(button).PerformClick();

        public void Press(string textbox, char key) =>
            Call(textbox + "_KeyPress", Get<TextBox>(textbox), new KeyPressEventArgs(key));

        // The chat store: the code names it C:\test\<user>data.db, a plain file name here.
        public string Db => "C:\\test\\" + User + "data.db";

        public static bool Pump(Func<bool> done, int ms)
        {
            var sw = Stopwatch.StartNew();
            while (!done())
            {
                if (sw.ElapsedMilliseconds > ms) return false;
                Application.DoEvents();
                Thread.Sleep(15);
            }
            return true;
        }

        public static CallServer.Server StartServer(int firstport)
        {
            var sw = Stopwatch.StartNew();
            while (true)
            {
                var s = new CallServer.Server(IPAddress.Loopback, firstport) { Log = _ => { } };
                try { s.Start(); return s; }
                catch (SocketException) when (sw.Elapsed < TimeSpan.FromMinutes(4)) { s.Dispose(); Thread.Sleep(500); }
            }
        }

        public void Dispose()
        {
            // NAudio's WaveOut needs winmm, which Mono lacks: its finalizer would throw on the
            // finalizer thread and end the test host.
            var player = Get<object>("waveOutDevice");
            if (player != null) GC.SuppressFinalize(player);
            try { W.Close(); W.Dispose(); } catch (Exception) { }
            try { if (File.Exists(Db)) File.Delete(Db); } catch (Exception) { }
        }
    }
}
