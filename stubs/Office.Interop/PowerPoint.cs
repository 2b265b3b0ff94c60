// Stand-in for the PowerPoint and Office interop assemblies (Microsoft.Office.Interop.PowerPoint,
// Microsoft.Office.Core). PowerPoint, the host program, cannot run here: creating the Application
// fails as COM does when PowerPoint is not installed, so the program's own "Unable to open
// Microsoft PowerPoint" path runs. The other types carry only the members the program calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Microsoft.Office.Core;

namespace Microsoft.Office.Core
{
    public enum MsoTriState { msoTrue = -1, msoFalse = 0, msoCTrue = 1, msoTriStateToggle = -3, msoTriStateMixed = -2 }
}

namespace Microsoft.Office.Interop.PowerPoint
{
    public delegate void EApplication_SlideShowNextSlideEventHandler(SlideShowWindow Wn);
    public delegate void EApplication_SlideShowBeginEventHandler(SlideShowWindow Wn);
    public delegate void EApplication_SlideShowEndEventHandler(Presentation Pres);

    public partial class Application
    {
        /// <summary>No PowerPoint is installed here: fails with the COM error for an unregistered class.</summary>
        public Application()
        {
            throw new COMException("PowerPoint is not installed on this machine (class not registered).", unchecked((int)0x80040154));
        }
        public string Version { get; private set; }
        public Presentations Presentations { get; } = new Presentations();
        public SlideShowWindows SlideShowWindows { get; } = new SlideShowWindows();
        public Presentation ActivePresentation { get; private set; }
        public event EApplication_SlideShowNextSlideEventHandler SlideShowNextSlide;
        public event EApplication_SlideShowBeginEventHandler SlideShowBegin;
        public event EApplication_SlideShowEndEventHandler SlideShowEnd;
        public void Quit() { }
    }

    public partial class Presentations : IEnumerable
    {
        private readonly List<Presentation> items = new List<Presentation>();
        public int Count { get { return items.Count; } }
        public Presentation Open(string FileName, MsoTriState ReadOnly = MsoTriState.msoFalse, MsoTriState Untitled = MsoTriState.msoFalse, MsoTriState WithWindow = MsoTriState.msoTrue)
        {
            throw new COMException("PowerPoint could not open the file: " + FileName);
        }
        public IEnumerator GetEnumerator() { return items.GetEnumerator(); }
    }

    public partial class Presentation
    {
        public string Name { get; set; }
        public string FullName { get; set; }
        public MsoTriState Saved { get; set; }
        public SlideShowSettings SlideShowSettings { get; } = new SlideShowSettings();
        public SlideShowWindow SlideShowWindow { get; set; }
        public Slides Slides { get; } = new Slides();
        public void Close() { }
    }

    public partial class SlideShowSettings
    {
        public MsoTriState ShowPresenterView { get; set; }
        public MsoTriState LoopUntilStopped { get; set; }
        public SlideShowWindow Run() { throw new COMException("PowerPoint is not running."); }
    }

    public class SlideShowWindows
    {
        public int Count { get { return 0; } }
    }

    public partial class SlideShowWindow
    {
        public int HWND { get; set; }
        public SlideShowView View { get; } = new SlideShowView();
        public Presentation Presentation { get; set; }
        public void Activate() { }
    }

    public class SlideShowView
    {
        public int CurrentShowPosition { get; set; }
        public void GotoSlide(int Index, MsoTriState ResetSlide = MsoTriState.msoTrue) { CurrentShowPosition = Index; }
        public void Next() { CurrentShowPosition++; }
        public void Previous() { CurrentShowPosition--; }
    }

    public partial class Slides : IEnumerable
    {
        private readonly List<Slide> items = new List<Slide>();
        public int Count { get { return items.Count; } }
        /// <summary>1-based, as in PowerPoint.</summary>
        public Slide this[int index] { get { return items[index - 1]; } }
        public IEnumerator GetEnumerator() { return items.GetEnumerator(); }
    }

    public partial class Slide
    {
        public string Name { get; set; }
        public Shapes Shapes { get; } = new Shapes();
        public void Export(string FileName, string FilterName, int ScaleWidth = 0, int ScaleHeight = 0) { throw new COMException("PowerPoint is not running."); }
    }

    public partial class Shapes
    {
        public MsoTriState HasTitle { get; set; }
        public Shape Title { get; set; }
    }

    public partial class Shape { public TextFrame TextFrame { get; } = new TextFrame(); }
    public class TextFrame { public TextRange TextRange { get; } = new TextRange(); }
    public class TextRange { public string Text { get; set; } = ""; }
}
