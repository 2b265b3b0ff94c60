// Stand-in for the parts of PowerPoint (Microsoft.Office.Interop.PowerPoint, Microsoft.Office.Core) that the
// add-in 040 calls: a running PowerPoint, as the add-in's host (its example and tests) starts it. Presentations
// hold slides, a slide master, a page size and tags; shapes keep their place, visibility and tags; the document
// window keeps the selection and the slide in view; a slide show raises the application's slide show events.
// Nothing is drawn.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using Microsoft.Office.Core;

namespace Microsoft.Office.Core
{
    public enum MsoShapeType { msoAutoShape = 1, msoGroup = 6, msoPicture = 13 }

    public enum RibbonControlSize { RibbonControlSizeRegular = 0, RibbonControlSizeLarge = 1 }
}

namespace Microsoft.Office.Interop.PowerPoint
{
    public enum PpSelectionType { ppSelectionNone = 0, ppSelectionSlides = 1, ppSelectionShapes = 2, ppSelectionText = 3 }

    public enum PpViewType { ppViewSlide = 1, ppViewSlideMaster = 2, ppViewNormal = 9, ppViewMasterThumbnails = 12 }

    public enum PpSlideShowType { ppShowTypeSpeaker = 1, ppShowTypeWindow = 2, ppShowTypeKiosk = 3 }

    public enum PpSlideLayout { ppLayoutBlank = 12 }

    public partial class Application
    {
        // PowerPoint runs once on a machine: its objects reach it through this.
        internal static Application Running;

        /// <summary>A running PowerPoint of the given version (e.g. "16.0"), as the add-in's host starts it.</summary>
        public Application(string version)
        {
            Version = version;
            Running = this;
        }

        /// <summary>The window of the active presentation; null while none is open.</summary>
        public DocumentWindow ActiveWindow { get; private set; }

        internal void Activate(Presentation pres)
        {
            ActivePresentation = pres;
            ActiveWindow = new DocumentWindow(pres);
        }

        /// <summary>
        /// Runs the presentation's slide show: a window, full screen unless the show type is "browsed in a
        /// window", then SlideShowBegin and SlideShowNextSlide for the first slide.
        /// </summary>
        public SlideShowWindow RunSlideShow(Presentation pres)
        {
            var wn = new SlideShowWindow { Presentation = pres };
            wn.IsFullScreen = pres.SlideShowSettings.ShowType == PpSlideShowType.ppShowTypeWindow ? MsoTriState.msoFalse : MsoTriState.msoTrue;
            pres.SlideShowWindow = wn;
            SlideShowBegin?.Invoke(wn);
            ShowSlide(wn, 1);
            return wn;
        }

        /// <summary>Goes to a slide of the running show: SlideShowNextSlide.</summary>
        public void ShowSlide(SlideShowWindow wn, int index)
        {
            wn.View.CurrentShowPosition = index;
            SlideShowNextSlide?.Invoke(wn);
        }

        /// <summary>Ends the show: SlideShowEnd.</summary>
        public void EndSlideShow(SlideShowWindow wn)
        {
            wn.Presentation.SlideShowWindow = null;
            SlideShowEnd?.Invoke(wn.Presentation);
        }
    }

    public partial class Presentations
    {
        /// <summary>A new, empty presentation; with a window it becomes the active one.</summary>
        public Presentation Add(MsoTriState WithWindow = MsoTriState.msoTrue)
        {
            var pres = new Presentation();
            items.Add(pres);
            if (WithWindow == MsoTriState.msoTrue)
                Application.Running.Activate(pres);
            return pres;
        }
    }

    public partial class Presentation
    {
        public Tags Tags { get; } = new Tags();
        public Master SlideMaster { get; } = new Master();
        public PageSetup PageSetup { get; } = new PageSetup();
    }

    /// <summary>In points; a new presentation is 16:9.</summary>
    public class PageSetup
    {
        public float SlideWidth { get; set; } = 960;
        public float SlideHeight { get; set; } = 540;
    }

    public class Master
    {
        public Shapes Shapes { get; } = new Shapes();
        public CustomLayouts CustomLayouts { get; } = new CustomLayouts();
    }

    /// <summary>A new presentation here has no layouts.</summary>
    public class CustomLayouts : IEnumerable
    {
        private readonly List<CustomLayout> items = new List<CustomLayout>();
        public IEnumerator GetEnumerator() { return items.GetEnumerator(); }
    }

    public class CustomLayout
    {
        public Shapes Shapes { get; } = new Shapes();
    }

    public partial class SlideShowSettings
    {
        public PpSlideShowType ShowType { get; set; } = PpSlideShowType.ppShowTypeSpeaker;
    }

    public partial class SlideShowWindow
    {
        public MsoTriState IsFullScreen { get; set; }
    }

    public partial class Slides
    {
        public Slide Add(int Index, PpSlideLayout Layout)
        {
            var slide = new Slide { slides = this };
            items.Insert(Index - 1, slide);
            return slide;
        }

        internal int NumberOf(Slide slide) { return items.IndexOf(slide) + 1; }
    }

    public partial class Slide
    {
        internal Slides slides;
        public int SlideNumber { get { return slides.NumberOf(this); } }
    }

    public partial class Shapes : IEnumerable
    {
        private readonly List<Shape> items = new List<Shape>();

        public IEnumerator GetEnumerator() { return items.GetEnumerator(); }

        public Shape AddPicture(string FileName, MsoTriState LinkToFile, MsoTriState SaveWithDocument, float Left, float Top, float Width, float Height)
        {
            if (!File.Exists(FileName))
                throw new COMException("The specified file wasn't found: " + FileName);
            var shape = new Shape { shapes = this, Type = MsoShapeType.msoPicture, Name = "Picture " + (items.Count + 1), Left = Left, Top = Top, Width = Width, Height = Height };
            items.Add(shape);
            return shape;
        }

        internal void Remove(Shape shape) { items.Remove(shape); }
    }

    public partial class Shape
    {
        internal Shapes shapes;
        public string Name { get; set; }
        public MsoShapeType Type { get; internal set; }
        public float Left { get; set; }
        public float Top { get; set; }
        public float Width { get; set; }
        public float Height { get; set; }
        public MsoTriState Visible { get; set; } = MsoTriState.msoTrue;
        public Tags Tags { get; } = new Tags();

        public void Select(MsoTriState Replace = MsoTriState.msoTrue)
        {
            Application.Running.ActiveWindow.Selection.Add(this, Replace == MsoTriState.msoTrue);
        }

        public void Delete()
        {
            shapes.Remove(this);
            Application.Running.ActiveWindow?.Selection.Remove(this);
        }
    }

    /// <summary>Named values; names are kept in capitals, and Name/Value count from 1.</summary>
    public class Tags
    {
        private readonly List<KeyValuePair<string, string>> items = new List<KeyValuePair<string, string>>();

        public int Count { get { return items.Count; } }
        public string Name(int Index) { return items[Index - 1].Key; }
        public string Value(int Index) { return items[Index - 1].Value; }

        /// <summary>Adds the tag, or gives the one of that name (in any case) the new value; null is stored as "".</summary>
        public void Add(string Name, string Value)
        {
            var tag = new KeyValuePair<string, string>(Name.ToUpperInvariant(), Value ?? "");
            int i = IndexOf(Name);
            if (i < 0)
                items.Add(tag);
            else
                items[i] = tag;
        }

        public void Delete(string Name)
        {
            int i = IndexOf(Name);
            if (i >= 0)
                items.RemoveAt(i);
        }

        private int IndexOf(string name) { return items.FindIndex(t => t.Key == name.ToUpperInvariant()); }
    }

    public class DocumentWindow
    {
        internal DocumentWindow(Presentation pres) { View = new View(pres); }
        public Selection Selection { get; } = new Selection();
        public Pane ActivePane { get; } = new Pane();
        public View View { get; }
    }

    public class Pane
    {
        public PpViewType ViewType { get; set; } = PpViewType.ppViewNormal;
    }

    public class View
    {
        private readonly Presentation pres;
        private Slide slide;
        internal View(Presentation pres) { this.pres = pres; }

        /// <summary>The slide in view: the first one until GotoSlide.</summary>
        public object Slide { get { return slide ?? (pres.Slides.Count > 0 ? pres.Slides[1] : null); } }
        public void GotoSlide(int Index) { slide = pres.Slides[Index]; }
    }

    /// <summary>Shapes only: groups and text are not selected here.</summary>
    public class Selection
    {
        private readonly List<Shape> shapes = new List<Shape>();

        public PpSelectionType Type { get { return shapes.Count > 0 ? PpSelectionType.ppSelectionShapes : PpSelectionType.ppSelectionNone; } }

        public ShapeRange ShapeRange
        {
            get
            {
                if (shapes.Count == 0)
                    throw new COMException("Nothing appropriate is currently selected.");
                return new ShapeRange(shapes);
            }
        }

        /// <summary>No group is made here, so no shape inside one is selected.</summary>
        public bool HasChildShapeRange { get { return false; } }
        public ShapeRange ChildShapeRange { get { throw new COMException("No shape inside a group is selected."); } }

        internal void Add(Shape shape, bool replace)
        {
            if (replace)
                shapes.Clear();
            shapes.Add(shape);
        }

        internal void Remove(Shape shape) { shapes.Remove(shape); }
    }

    public class ShapeRange
    {
        private readonly List<Shape> shapes;
        internal ShapeRange(List<Shape> shapes) { this.shapes = new List<Shape>(shapes); }
        public Shape this[int index] { get { return shapes[index - 1]; } }
    }
}
