using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Google.Apis.Drive.v3;
using Google.Apis.PeopleService.v1;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ShareTool.Tests
{
    // A Form1 on its own temporary folders (settings, token store, drive, people), with its dialogs answered.
    public sealed class Desk : IDisposable
    {
        internal readonly string Dir = Path.Combine(Path.GetTempPath(), "sharetool-" + Guid.NewGuid().ToString("N"));
        internal readonly Form1 Form;
        // The text of every message box shown, in order.
        internal readonly List<string> Messages = new List<string>();
        // Replies to the next message boxes; OK when empty.
        internal readonly Queue<DialogResult> Replies = new Queue<DialogResult>();
        internal Action<sendEmail> OnMail = mail => mail.Close();
        private readonly Dictionary<Form, Stopwatch> seen = new Dictionary<Form, Stopwatch>();
        private readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };

        public Desk()
        {
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Dir, "config"));
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(Dir, "data"));
            DriveService.LocalFolder = Drive;
            DriveService.QuotaLimit = 15L << 30;
            PeopleServiceService.LocalFolder = Path.Combine(Dir, "people");
            My.MySettings.Default.signedIn = false;
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            Form = new Form1();
            timer.Tick += Answer;
            timer.Start();
        }

        internal string Drive => Path.Combine(Dir, "drive");

        internal string Folder => Path.Combine(Drive, "DorleZa");

        // Runs one of Form1's own private methods or handlers.
        internal object Call(string name, params object[] args)
        {
            MethodInfo method = typeof(Form1).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
            try
            {
                return method.Invoke(Form, args.Length == 0 && method.GetParameters().Length == 2 ? new object[] { Form, EventArgs.Empty } : args);
            }
            catch (TargetInvocationException ex)
            {
                throw ex.InnerException;
            }
        }

        // Signs Ada in through the sign-in stand-in and the form's Sign In button.
        internal void SignIn()
        {
            GoogleSignIn.SignIn.Account("Ada Lovelace", "ada@example.org", GoogleSignIn.SignIn.DefaultTokenFolder);
            Call("btnSignIn_Click");
        }

        internal string MakeFile(string name, int length)
        {
            Directory.CreateDirectory(Path.Combine(Dir, "local"));
            string path = Path.Combine(Dir, "local", name);
            var bytes = new byte[length];
            new Random(length).NextBytes(bytes);
            File.WriteAllBytes(path, bytes);
            return path;
        }

        // Uploads through the Upload button and waits for the background upload to finish.
        internal void Upload(string path)
        {
            bool done = false;
            Form.bgWorker.RunWorkerCompleted += (s, e) => done = true;
            Form.txtFilePath.Text = path;
            Call("btnUpload_Click");
            Pump(() => done);
        }

        internal void Select(string name)
        {
            // The list keeps a selection once it has a window.
            IntPtr handle = Form.ListView1.Handle;
            Form.ListView1.Items.Cast<ListViewItem>().Single(i => i.Text == name).Selected = true;
        }

        internal static void Pump(Func<bool> done)
        {
            var watch = Stopwatch.StartNew();
            while (!done())
            {
                Application.DoEvents();
                Thread.Sleep(10);
                if (watch.ElapsedMilliseconds > 20000)
                    throw new TimeoutException();
            }
        }

        private void Answer(object sender, EventArgs e)
        {
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
            {
                if (!form.Modal)
                    continue;
                if (seen.TryGetValue(form, out Stopwatch open))
                {
                    // A dialog the test left open fails the test instead of hanging it.
                    if (open.ElapsedMilliseconds > 15000)
                        form.DialogResult = DialogResult.Cancel;
                    continue;
                }
                seen[form] = Stopwatch.StartNew();
                if (form is sendEmail mail)
                {
                    // Run outside this tick, so that the timer can answer the boxes the mail form opens.
                    mail.BeginInvoke(new Action(() => OnMail(mail)));
                    continue;
                }
                Messages.Add(MessageOf(form));
                form.DialogResult = Replies.Count > 0 ? Replies.Dequeue() : DialogResult.OK;
            }
        }

        // Mono's message box keeps its text in a private field.
        private static string MessageOf(Form box)
        {
            FieldInfo field = box.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
            return field == null ? box.Text : (string)field.GetValue(box);
        }

        public void Dispose()
        {
            timer.Dispose();
            Form.Dispose();
            My.MySettings.Default.signedIn = false;
            try { Directory.Delete(Dir, true); } catch (IOException) { }
        }
    }
}
