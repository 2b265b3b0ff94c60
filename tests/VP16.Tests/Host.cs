using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Office.Core;
using Microsoft.Office.Tools;
using Microsoft.VisualStudio.Tools.Applications.Runtime;
using Xunit;
using PowerPoint = Microsoft.Office.Interop.PowerPoint;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace VP16.Tests
{
    // PowerPoint's stand-in with a presentation (a picture on each of two slides and one on the slide master)
    // and the add-in loaded into it through the Office tools runtime's stand-in; the user answers its dialogs.
    public sealed class Host : IDisposable
    {
        internal readonly string Dir = Path.Combine(Path.GetTempPath(), "vp16-" + Guid.NewGuid().ToString("N"));
        internal readonly PowerPoint.Application PowerPoint;
        internal readonly PowerPoint.Presentation Presentation;
        internal readonly PowerPoint.Shape First, Second, Logo;
        internal readonly AddInBase AddIn;
        // The text of every dialog shown, in order.
        internal readonly List<string> Messages = new List<string>();
        // The user's answer to the next dialogs: OK.
        internal Action<Form> OnDialog = form => form.DialogResult = DialogResult.OK;
        private readonly HashSet<Form> seen = new HashSet<Form>();
        private readonly Timer timer = new Timer { Interval = 50 };

        public Host()
        {
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Dir, "config"));
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(Dir, "data"));
            timer.Tick += Answer;
            timer.Start();
            PowerPoint = new PowerPoint.Application("16.0");
            Presentation = PowerPoint.Presentations.Add();
            string picture = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "camera.png");
            First = Presentation.Slides.Add(1, Microsoft.Office.Interop.PowerPoint.PpSlideLayout.ppLayoutBlank).Shapes.AddPicture(picture, MsoTriState.msoFalse, MsoTriState.msoTrue, 100, 80, 320, 180);
            Second = Presentation.Slides.Add(2, Microsoft.Office.Interop.PowerPoint.PpSlideLayout.ppLayoutBlank).Shapes.AddPicture(picture, MsoTriState.msoFalse, MsoTriState.msoTrue, 480, 240, 400, 225);
            Logo = Presentation.SlideMaster.Shapes.AddPicture(picture, MsoTriState.msoFalse, MsoTriState.msoTrue, 800, 20, 140, 80);
            AddIn = AddInLoader.Load(typeof(ThisAddIn).Assembly, PowerPoint);
        }

        internal VPRibbon Ribbon => Globals.Ribbons.VPRibbon;

        internal static string Tag(PowerPoint.Tags tags, string name)
        {
            for (int i = 1; i <= tags.Count; i++)
                if (tags.Name(i) == name)
                    return tags.Value(i);
            return null;
        }

        private void Answer(object sender, EventArgs e)
        {
            foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal && seen.Add(f)).ToList())
            {
                // Mono's message box keeps its text in a private field.
                FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                Messages.Add(text == null ? form.Text : (string)text.GetValue(form));
                OnDialog(form);
            }
        }

        public void Dispose()
        {
            AddInLoader.Unload(AddIn);
            timer.Dispose();
            try { Directory.Delete(Dir, true); } catch (IOException) { }
        }
    }
}
