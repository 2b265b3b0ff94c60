using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Falcon.Core.Engine;
using Falcon.Core.Entities.CAD;
using Falcon.Core.Events;
using Falcon.Core.Geometry.EyeshotConversion;
using Falcon.Core.Interfaces;
using Falcon.Core.Interfaces.View;
using Falcon.Windows.Controls.Views;
using UpdateServer;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Falcon.EvneVan.Windows.Tests
{
    /// <summary>
    /// Starts the program as Program.Main does, through its runner (the controls assembly loaded first,
    /// the program's own installer found by the scan): splash screen, start-up events, then the main
    /// window, shown for the whole run. The update server of the App.config serves Updates, which
    /// offers a newer version. Answers modal windows, and drives the main window as a user does.
    /// </summary>
    internal static class FalconApp
    {
        private static ICoreEngine _engine;
        private static MainForm _main;
        private static readonly Announced FullScreenAnnounced = new Announced();
        private static readonly Queue<Action<Form>> Answers = new Queue<Action<Form>>();
        public static readonly string DataHome = Path.Combine(Path.GetTempPath(), "falcon-tests-" + Guid.NewGuid().ToString("N"));
        public static readonly string Updates = Path.Combine(DataHome, "served");
        public const string NewerVersion = "99.0.0.0";

        public static ICoreEngine Engine
        {
            get
            {
                if (_engine != null)
                {
                    if (_main.IsDisposed) new ApplicationRunner(_engine, view => Show((MainForm)view)).Run();   // File, Exit ended it: started again
                    return _engine;
                }
                Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", DataHome);
                Directory.CreateDirectory(Path.Combine(Updates, "updates"));
                File.WriteAllText(Path.Combine(Updates, "updates", "lp_update.txt"), "lp_" + NewerVersion + "_update.zip");
                File.WriteAllBytes(Path.Combine(Updates, "updates", "lp_" + NewerVersion + "_update.zip"), new byte[] { 0x50, 0x4B, 5, 6, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0 });   // an empty zip
                new FolderServer(Updates, "http://" + System.Configuration.ConfigurationManager.AppSettings["UpdateServer"] + "/").Start();
                new LaserFaker().Dispose();
                GC.KeepAlive(typeof(EvneVanWhiteLabeling));
                _engine = CoreEngine.Instance;
                DomainEvents.RegisterPresenter(FullScreenAnnounced);
                Application.Idle += OnIdle;
                new ApplicationRunner(_engine, view => Show((MainForm)view)).Run();
                return _engine;
            }
        }

        public static MainForm Main => Engine == null ? null : _main;

        /// <summary>A returning user: the start-up "Report Issue" note already seen.</summary>
        private static void Show(MainForm main)
        {
            var settings = _engine.Resolve<IUserSettingManager>().Settings;
            settings.CurrentInstallDialogRuns = settings.MaxInstallDialogRuns;
            settings.CurrentUpdateDialogRuns = settings.MaxUpdateDialogRuns;
            _main = main;
            _main.Show();
        }

        public static T Resolve<T>() => Engine.Resolve<T>();

        /// <summary>The activity of a menu entry, by its name and the type name of the entry it sits under.</summary>
        public static IActivity Activity(string name, string parent = null) =>
            Engine.ResolveAllActivities().Single(x => x.Name.Trim() == name && (parent == null ? x.ParentActivity == null : x.ParentActivity?.Name == parent));

        public static void Perform(string name) => Activity(name).Perform();

        /// <summary>The next modal window that opens is handed to the answer, which closes it.</summary>
        public static void Answer(Action<Form> answer) => Answers.Enqueue(answer);

        private static void OnIdle(object sender, EventArgs e)
        {
            if (Answers.Count == 0) return;
            var modal = Application.OpenForms.Cast<Form>().LastOrDefault(x => x.Modal && x.Visible);
            if (modal == null) return;
            Answers.Dequeue()(modal);
        }

        /// <summary>Runs the action and returns the full-screen operations it announced.</summary>
        public static List<IFullScreenUserOperation> FullScreen(Action action)
        {
            GC.KeepAlive(Engine);   // started first: what the start shows is not the action's
            var before = FullScreenAnnounced.Shown.Count;
            action();
            return FullScreenAnnounced.Shown.Skip(before).ToList();
        }

        private sealed class Announced : Handles<FullScreenUserOperationChanged>
        {
            public readonly List<IFullScreenUserOperation> Shown = new List<IFullScreenUserOperation>();
            public void Handle(FullScreenUserOperationChanged args) { if (args.CurrentOperation != null) Shown.Add(args.CurrentOperation); }
        }

        /// <summary>Presses OK (or Cancel) under the full-screen operation the main window shows.</summary>
        public static void Finish(bool ok = true) => Find<Button>(Main, ok ? "OKPB" : "CancelPB").PerformClick();

        /// <summary>The control of that name in the main window's side bar.</summary>
        public static T SideBar<T>(string name) where T : Control => Find<T>(Find<Panel>(Main, "DetailsPL"), name);

        /// <summary>The main window's page selector.</summary>
        public static ToolStripDropDownButton Pages => (ToolStripDropDownButton)Find<ToolStrip>(Main, "MainToolBar").Items["PagesPB"];

        /// <summary>Picks a page in the page selector by its name.</summary>
        public static void SelectPage(string name) => Pages.DropDownItems.Cast<ToolStripItem>().Single(x => x.Text == name).PerformClick();

        /// <summary>Picks a choice in the side bar by its text.</summary>
        public static void Choose(string name, object choice)
        {
            var combo = SideBar<ComboBox>(name);
            combo.SelectedItem = combo.Items.Cast<object>().Single(x => combo.GetItemText(x) == choice.ToString());
        }

        /// <summary>Clicks the side bar's button of that caption.</summary>
        public static void Press(string caption) =>
            Find<Panel>(Main, "DetailsPL").Controls.OfType<Button>().Single(x => x.Text == caption).PerformClick();

        /// <summary>Clicks the drawing where the point is drawn, as a user picks it.</summary>
        public static void Pick(CADPoint at)
        {
            var viewport = Main.DrawingSurface.ViewPort;
            viewport.Refresh();
            var p = Point.Round(viewport.WorldToScreen(at.ToEyeshotPoint()));
            var click = new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0);
            foreach (var handler in new[] { "OnMouseDown", "OnMouseUp" })
                viewport.GetType().GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(viewport, new object[] { click });
        }

        /// <summary>Answers the next file dialog with the given path, as a user typing it and pressing Save or Open.</summary>
        public static void AnswerFileDialog(string path) => Answer(form =>
        {
            var controls = All(form).ToList();
            controls.OfType<ComboBox>().First(x => x.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
            controls.OfType<Button>().First(x => x.Text.Replace("&", "") == "Save" || x.Text.Replace("&", "") == "Open").PerformClick();
        });

        /// <summary>Clicks the button of that text on a modal window (a message box answered).</summary>
        public static void Click(Form form, string text) =>
            All(form).OfType<Button>().First(x => x.Text.Replace("&", "") == text).PerformClick();

        private static IEnumerable<Control> All(Control root) => root.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(All(x)));

        public static T Find<T>(Control root, string name) where T : Control => (T)root.Controls.Find(name, true).Single();

        public static string TempFile(string name)
        {
            Directory.CreateDirectory(DataHome);
            return Path.Combine(DataHome, name);
        }
    }
}
