using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using ALROREN.Shared;
using Xunit;

namespace System.Runtime.CompilerServices
{
    [AttributeUsage(AttributeTargets.Method)]
    internal sealed class ModuleInitializerAttribute : Attribute { }
}

namespace WA.Tests
{
    internal static class TestHome
    {
        /// <summary>The tests run as a fresh installation: their own home (settings, registry, default dataset folder).</summary>
        public static readonly string Folder = Path.Combine(Path.GetTempPath(), "wa-tests-" + Guid.NewGuid().ToString("N"));

        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void Use()
        {
            Directory.CreateDirectory(Folder);
            Environment.SetEnvironmentVariable("HOME", Folder);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Folder, ".config"));
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(Folder, ".local"));
            // Mono keeps the home it started with for the documents folder, so the default dataset folder is the user's:
            // the sample dataset an earlier run left there goes, for this start to install the shipped one.
            string sample = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "RalleLin Technologies", "Worship Assistant", "Sample");
            if (Directory.Exists(sample))
                Directory.Delete(sample, true);
        }
    }

    /// <summary>
    /// The program's main window started as Program.Main starts it, on a dataset folder of the test's own; modal
    /// windows (the evaluation nag, message boxes, dialogs) are answered as a user would.
    /// </summary>
    public sealed class WAApp : IDisposable
    {
        public readonly string Dataset = Path.Combine(TestHome.Folder, "data-" + Guid.NewGuid().ToString("N").Substring(0, 8));
        public readonly MainForm Main;
        /// <summary>The text of every message box shown, in order.</summary>
        public readonly List<string> Messages = new List<string>();
        /// <summary>Replies to the next message boxes; Yes (or OK) when empty.</summary>
        public readonly Queue<DialogResult> Replies = new Queue<DialogResult>();
        /// <summary>Exceptions the program's windows let out (Program.Main shows them; with no handler Mono ends the program).</summary>
        public readonly List<Exception> Errors = new List<Exception>();
        private readonly Queue<Action<Form>> answers = new Queue<Action<Form>>();
        private readonly Dictionary<Form, Stopwatch> seen = new Dictionary<Form, Stopwatch>();
        private readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };

        public WAApp(params string[] settings) : this(null, settings) { }

        /// <param name="beforeStart">Queues the answers to the windows the start shows.</param>
        /// <param name="settings">Lines added to the settings file (WA5.ini) before the start, e.g. "[Email]", "SMTPPort=2525".</param>
        public WAApp(Action<WAApp> beforeStart, params string[] settings)
        {
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            Directory.CreateDirectory(Dataset);
            string ini = Path.Combine(Path.GetDirectoryName(Global.IniFileName), "WA5.ini");
            Directory.CreateDirectory(Path.GetDirectoryName(ini));
            // A church name is set unless the test gives one (or none: then the first-start form asks for it).
            var lines = new List<string> { "[General]", "CurrentDataset=" + Dataset };
            if (!settings.Any(s => s.StartsWith("ChurchName=")))
                lines.Add("ChurchName=Grace Chapel");
            File.WriteAllLines(ini, lines.Concat(settings));
            timer.Tick += Answer;
            timer.Start();
            Application.ThreadException += OnThreadException;
            beforeStart?.Invoke(this);
            // Before the program first reads the file types (it keeps them): a new machine's first run goes as later runs.
            ManagerJobTests.RegisterFileTypes();
            // A new process's e-mail settings, which the program reads the settings file over.
            foreach (FieldInfo field in typeof(EmailSettings).GetFields(BindingFlags.Instance | BindingFlags.Public))
                field.SetValue(EmailSettings.Instance, field.GetValue(new EmailSettings()));
            Main = new MainForm();
            Main.Show();
            Pump(() => Get<bool>(Main, "datasetOpen") && !Application.OpenForms.Cast<Form>().Any(f => f.Modal));
        }

        /// <summary>The next modal window that opens is handed to the answer (outside the timer tick), which closes it.</summary>
        public void Answer(Action<Form> answer) => answers.Enqueue(answer);

        public void Answer<T>(Action<T> answer) where T : Form => Answer(f => answer(Assert.IsType<T>(f)));

        /// <summary>Answers the next folder dialog as a user choosing that folder and pressing OK.</summary>
        public void AnswerFolder(string path) => Answer(form =>
        {
            ((FolderBrowserDialog)form.GetType().GetField("owner", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form)).SelectedPath = path;
            Click(form, "OK");
        });

        /// <summary>Answers the next file dialog as a user typing the path and pressing Save or Open.</summary>
        public void AnswerFile(string path) => Answer(form =>
        {
            All(form).OfType<ComboBox>().First(x => x.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
            All(form).OfType<Button>().First(x => x.Text.Replace("&", "") == "Save" || x.Text.Replace("&", "") == "Open").PerformClick();
        });

        /// <summary>Types into an editor as a user does: focus it and enter the text.</summary>
        public static void Type(Control editor, string text)
        {
            editor.FindForm().ActiveControl = editor;
            editor.Text = text;
        }

        /// <summary>Clicks the button of that caption on a window (it must be showing and enabled).</summary>
        public static void Click(Control form, string caption)
        {
            Button button = All(form).OfType<Button>().First(x => x.Text.Replace("&", "") == caption && x.Visible);
            Assert.True(button.CanSelect, caption + " cannot be clicked");
            button.PerformClick();
        }

        /// <summary>Brings a tab page of a window to the front by its caption.</summary>
        public static void Tab(Control form, string caption)
        {
            TabPage page = All(form).OfType<TabPage>().Single(p => p.Text == caption);
            ((TabControl)page.Parent).SelectedTab = page;
        }

        /// <summary>Clicks a main menu item by its caption path, e.g. Menu("File", "Backup"), as a user does.</summary>
        public void Menu(params string[] path) => Click(Main.MainMenuStrip.Items, path);

        /// <summary>Clicks a tool bar or menu item of a form (a manager's Add, Post, ...) by its caption path.</summary>
        public static void Tool(Form form, params string[] path)
        {
            foreach (ToolStrip strip in All(form).OfType<ToolStrip>())
                if (Find(strip.Items, path[0]) != null)
                {
                    Click(strip.Items, path);
                    return;
                }
            throw new ArgumentException("No tool " + path[0] + " on " + form.Text);
        }

        private static void Click(ToolStripItemCollection items, string[] path)
        {
            for (int i = 0; ; i++)
            {
                ToolStripItem item = Find(items, path[i]) ?? throw new ArgumentException("No menu item " + path[i] + " in " + string.Join("|", items.Cast<ToolStripItem>().Select(x => x.Text + x.Available)));
                Assert.True(item.Enabled, path[i] + " is disabled");
                if (i == path.Length - 1)
                {
                    item.PerformClick();
                    return;
                }
                var dropDown = (ToolStripDropDownItem)item;
                if (dropDown is ToolStripSplitButton)
                    dropDown.ShowDropDown();
                items = dropDown.DropDownItems;
            }
        }

        private static ToolStripItem Find(ToolStripItemCollection items, string caption) =>
            items.Cast<ToolStripItem>().FirstOrDefault(x => Clean(x.Text) == caption && x.Available);

        private static string Clean(string text) => (text ?? "").Replace("&", "").TrimEnd('.');

        public static IEnumerable<Control> All(Control root) => root.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(All(x)));

        public static T Find<T>(Control root, string name) where T : Control => (T)All(root).Single(x => x.Name == name);

        /// <summary>The open manager window of that type, opened through the View menu when it isn't open.</summary>
        public T Manager<T>(string caption) where T : Form
        {
            T form = Main.MdiChildren.OfType<T>().FirstOrDefault();
            if (form != null)
                return form;
            Menu("View", caption);
            return Main.MdiChildren.OfType<T>().Single();
        }

        /// <summary>A private field or property of one of the program's objects.</summary>
        public static T Get<T>(object target, string name)
        {
            Type type = target.GetType();
            for (; type != null; type = type.BaseType)
            {
                FieldInfo field = type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly);
                if (field != null)
                    return (T)field.GetValue(target);
                PropertyInfo property = type.GetProperty(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly);
                if (property != null)
                    return (T)property.GetValue(target);
            }
            throw new MissingMemberException(target.GetType().Name, name);
        }

        public static void Pump(Func<bool> done, int timeoutMs = 30000)
        {
            var watch = Stopwatch.StartNew();
            while (!done())
            {
                Application.DoEvents();
                Thread.Sleep(10);
                if (watch.ElapsedMilliseconds > timeoutMs)
                    throw new TimeoutException();
            }
        }

        private void Answer(object sender, EventArgs e)
        {
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
            {
                if (!form.Modal || !form.Visible)
                    continue;
                if (seen.TryGetValue(form, out Stopwatch open))
                {
                    // A window the test left open fails the test instead of hanging it.
                    if (open.ElapsedMilliseconds > 40000)
                    {
                        Errors.Add(new TimeoutException(form.Text + " stayed open"));
                        form.Dispose();
                    }
                    else if (open.ElapsedMilliseconds > 20000)
                        form.DialogResult = DialogResult.Cancel;
                    continue;
                }
                seen[form] = Stopwatch.StartNew();
                // A dialog shown again (the program keeps its file dialogs) is a new question.
                Form asked = form;
                FormClosedEventHandler closed = null;
                closed = (o, a) => { seen.Remove(asked); asked.FormClosed -= closed; };
                form.FormClosed += closed;
                if (form.GetType().Name == "MessageBoxForm")
                {
                    Messages.Add(MessageOf(form));
                    bool yesNo = All(form).OfType<Button>().Any(b => b.Text.Replace("&", "") == "Yes");
                    form.DialogResult = Replies.Count > 0 ? Replies.Dequeue() : yesNo ? DialogResult.Yes : DialogResult.OK;
                }
                else if (form is DemoForm)
                    Find<Button>(form, "btnEvaluate").PerformClick();
                else if (form is ReleaseNotesForm)
                    form.Close();
                else if (answers.Count > 0)
                {
                    Action<Form> answer = answers.Dequeue();
                    // Run outside this tick, so that the timer answers the boxes the answer opens.
                    form.BeginInvoke(new Action(() =>
                    {
                        try
                        {
                            answer(form);
                        }
                        catch (Exception ex)
                        {
                            Errors.Add(ex);
                            form.DialogResult = DialogResult.Cancel;
                        }
                    }));
                }
                else if (form.AcceptButton is Button ok)
                    ok.PerformClick();
            }
        }

        // Mono's message box keeps its text in a private field.
        private static string MessageOf(Form box)
        {
            FieldInfo field = box.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
            return field == null ? box.Text : (string)field.GetValue(box);
        }

        private void OnThreadException(object sender, ThreadExceptionEventArgs e) => Errors.Add(e.Exception);

        public void Dispose()
        {
            Application.ThreadException -= OnThreadException;
            timer.Dispose();
            foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f != Main).ToList())
                form.Dispose();
            // Disposed, not closed: closing the main window stops the program's web server, which lives as long as the
            // process.
            Main.Dispose();
            DatabaseUtils.FreeConnection();
            Assert.Empty(Errors);
        }
    }
}
