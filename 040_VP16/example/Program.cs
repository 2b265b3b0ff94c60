// Example host: plays PowerPoint and the Office tools runtime for the add-in VP16. It opens a presentation
// with pictures on two slides and on the slide master, loads the add-in through ThisAddIn, lists its ribbon,
// selects a picture and clicks every button (answering each dialog with OK), runs a slide show through
// PowerPoint's events, and then runs the show's video part that follows a passed licence check, printing
// where the video windows land over the marked shapes.
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Office.Core;
using Microsoft.Office.Tools.Ribbon;
using Microsoft.VisualStudio.Tools.Applications.Runtime;
using PowerPoint = Microsoft.Office.Interop.PowerPoint;

namespace VP16.Example
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            var answer = new Timer { Interval = 100 };
            answer.Tick += (s, e) => Answer();
            answer.Start();

            var ppt = new PowerPoint.Application("16.0");
            PowerPoint.Presentation pres = ppt.Presentations.Add();
            string picture = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "camera.png");
            PowerPoint.Shape first = pres.Slides.Add(1, PowerPoint.PpSlideLayout.ppLayoutBlank).Shapes.AddPicture(picture, MsoTriState.msoFalse, MsoTriState.msoTrue, 100, 80, 320, 180);
            PowerPoint.Shape second = pres.Slides.Add(2, PowerPoint.PpSlideLayout.ppLayoutBlank).Shapes.AddPicture(picture, MsoTriState.msoFalse, MsoTriState.msoTrue, 480, 240, 400, 225);
            PowerPoint.Shape logo = pres.SlideMaster.Shapes.AddPicture(picture, MsoTriState.msoFalse, MsoTriState.msoTrue, 800, 20, 140, 80);

            Console.WriteLine("== the Office tools runtime loads the add-in");
            var addIn = AddInLoader.Load(typeof(ThisAddIn).Assembly, ppt);
            RibbonBase ribbon = addIn.Ribbons.Single();
            PrintRibbon(ribbon);

            Console.WriteLine("== the user selects the first slide's picture and uses each control");
            first.Select();
            foreach (RibbonControl c in ribbon.Tabs.SelectMany(t => t.Groups).SelectMany(g => g.Items))
            {
                if (c is RibbonSeparator)
                    continue;
                Console.WriteLine((c.Enabled ? "use  " : "(off) ") + c.Name);
                if (c is RibbonButton button)
                    button.PerformClick();
                else if (c is RibbonDropDown dropDown && dropDown.Items.Count > 1)
                    dropDown.PerformSelect(1);
                else if (c is RibbonEditBox editBox)
                    editBox.PerformTextChange("http://127.0.0.1:8080/camera.mjpg");
            }
            PrintTags("presentation", pres.Tags);
            PrintTags(first.Name, first.Tags);

            Console.WriteLine("== PowerPoint runs the slide show (the licensing stand-in answers unlicensed: the add-in starts no video)");
            PowerPoint.SlideShowWindow wn = ppt.RunSlideShow(pres);
            ppt.ShowSlide(wn, 2);
            ppt.EndSlideShow(wn);
            PrintWindows();

            Console.WriteLine("== the show's video part, behind the licence check: two pictures marked as cameras");
            new VPShape(pres, second) { Source = VPShape.enumSourceSelection.DirectVideoInput, VideoInputDevice = "Camera" };
            new VPShape(pres, logo) { Source = VPShape.enumSourceSelection.DirectVideoInput, VideoInputDevice = "Camera 2" };
            var show = new VPSlideShow();
            wn = ppt.RunSlideShow(pres);
            show.SlideShowBegin(wn);
            Console.WriteLine("marked pictures hidden: " + (second.Visible == MsoTriState.msoFalse && logo.Visible == MsoTriState.msoFalse));
            for (int slide = 1; slide <= 2; slide++)
            {
                wn.View.CurrentShowPosition = slide;
                show.SlideShowNextSlide(wn);
                Application.DoEvents();
                Console.WriteLine("slide " + slide + ":");
                PrintWindows();
            }
            Console.WriteLine("screen " + Screen.PrimaryScreen.Bounds + "; slide 960 x 540 pt; slide 2's picture at (480, 240) pt, 400 x 225; master's at (800, 20) pt, 140 x 80");
            show.SlideShowEnd();
            Console.WriteLine("after the show: pictures visible again: " + (second.Visible == MsoTriState.msoTrue && logo.Visible == MsoTriState.msoTrue));
            PrintWindows();

            AddInLoader.Unload(addIn);
        }

        static void PrintRibbon(RibbonBase ribbon)
        {
            foreach (RibbonTab tab in ribbon.Tabs)
            {
                Console.WriteLine("tab " + tab.Label);
                foreach (RibbonGroup group in tab.Groups)
                    Console.WriteLine("  " + group.Label + ": " + string.Join(", ", group.Items.Select(c => c.Label + (c.Enabled ? "" : " (off)"))));
            }
        }

        static void PrintTags(string owner, PowerPoint.Tags tags)
        {
            Console.WriteLine("tags of " + owner + ": " + tags.Count);
            for (int i = 1; i <= tags.Count; i++)
                Console.WriteLine("  " + tags.Name(i) + " = " + tags.Value(i));
        }

        static void PrintWindows()
        {
            var windows = Application.OpenForms.OfType<frmVideo>().ToList();
            Console.WriteLine("video windows: " + windows.Count);
            foreach (frmVideo f in windows)
                Console.WriteLine("  " + f.Bounds + (f.Visible ? " shown" : " hidden") + (f.TopMost ? ", on top" : ""));
        }

        // The user's answer to every dialog: the settings dialog picks the first screen; all press OK.
        static void Answer()
        {
            foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
            {
                if (form is frmSettings settings)
                    settings.SlideShowMonitor = Screen.AllScreens[0].DeviceName;
                // Mono's message box keeps its text in a private field.
                FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                Console.WriteLine("  dialog \"" + form.Text + "\"" + (text == null ? "" : ": " + text.GetValue(form)));
                form.DialogResult = DialogResult.OK;
            }
        }
    }
}
