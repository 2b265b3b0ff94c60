using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Falcon.Core.Engine;
using Falcon.Core.Events;
using Falcon.Core.Interfaces;
using Falcon.Windows.Controls.Views;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Falcon.EvneVan.Windows.Tests
{
    /// <summary>
    /// Starts the program's container as Program.Main does (the controls assembly loaded first, the
    /// program's own installer found by the scan), runs the start-up events, and answers modal windows.
    /// </summary>
    internal static class FalconApp
    {
        private static ICoreEngine _engine;
        private static readonly Queue<Action<Form>> Answers = new Queue<Action<Form>>();
        public static readonly string DataHome = Path.Combine(Path.GetTempPath(), "falcon-tests-" + Guid.NewGuid().ToString("N"));

        public static ICoreEngine Engine
        {
            get
            {
                if (_engine != null) return _engine;
                Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", DataHome);
                new LaserFaker().Dispose();
                GC.KeepAlive(typeof(EvneVanWhiteLabeling));
                _engine = CoreEngine.Instance;
                DomainEvents.Raise(new BeforeAplicationStartup());
                DomainEvents.Raise(new ApplicationStartup());
                Application.Idle += OnIdle;
                return _engine;
            }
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
            var shown = new List<IFullScreenUserOperation>();
            DomainEvents.Register<FullScreenUserOperationChanged>(e => { if (e.CurrentOperation != null) shown.Add(e.CurrentOperation); });
            try
            {
                action();
            }
            finally
            {
                DomainEvents.ClearCallbacks();
            }
            return shown;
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
