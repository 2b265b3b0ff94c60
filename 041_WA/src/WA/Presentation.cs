/*
 * Drives one PowerPoint presentation through COM automation: it opens the file, keeps a bitmap of
 * every slide, runs the slide show on a chosen monitor and moves between slides. The PowerPoint
 * application is a static field shared by every instance, and only the first constructor call
 * starts it, until ClosePowerPoint clears it. OpenPresentation has to succeed before Run,
 * navigation or image access do anything. Loaded and Running check live PowerPoint state rather
 * than flags, and slide indexes outside the class are 0-based while PowerPoint's are 1-based.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.PowerPoint;

namespace WA
{
	public class Presentation
	{
		#region Variables

		private string fileName;
		/// <summary>
		/// Set before the start attempt, so a failed start leaves ppApplication null and later
		/// constructors do not retry; ClosePowerPoint clears it again.
		/// </summary>
		private static bool attemptedLoad;
		static public Microsoft.Office.Interop.PowerPoint.Application ppApplication;
		public SlideShowWindow ppWindow;
		public Microsoft.Office.Interop.PowerPoint.Presentation ppPresentation;
		/// <summary>
		/// Slide bitmaps in show order, where entry 0 is slide 1; OpenPresentation fills it once
		/// per presentation and ClosePresentation empties it.
		/// </summary>
		private readonly List<Bitmap> SlideList = new List<Bitmap>();
		#endregion

		#region Constructors
		public Presentation()
		{
            if (ppApplication == null && !attemptedLoad)
            {
                OpenPowerPoint();
            }
		}
		#endregion

		#region Open/Close PowerPoint
		private void OpenPowerPoint()
		{
			// Start a Powerpoint application object
			try
			{
				attemptedLoad = true;
                ALROREN.Shared.LogHelper.LogInfo("Opening PowerPoint...");
				ppApplication = new Microsoft.Office.Interop.PowerPoint.Application();
				string v = ppApplication.Version;
                ALROREN.Shared.LogHelper.LogInfo("Opening PowerPoint version " + v + "...");
                // The version string is read as a number, so "16.0" gives 16 and passes, while
                // anything below 10 shuts PowerPoint down again.
                if (Convert.ToDouble(v) < 10)
				{
					ALROREN.Shared.CAMessageBox.DisplayError("You must be using Microsoft PowerPoint XP or later.");
					ppApplication.Quit();
					ppApplication = null;
				}
			}
			catch(Exception e)
			{
				ALROREN.Shared.CAMessageBox.DisplayError("Unable to open Microsoft PowerPoint.\n" + e.Message);
				ALROREN.Shared.LogHelper.LogException("OpenPowerPoint",e);
				ppApplication = null;
			}
		}

		public static void ClosePowerPoint()
		{
			if (ppApplication != null)
			{
				// Shut down the application
				try
				{
				    ALROREN.Shared.LogHelper.LogInfo("Closing PowerPoint...");
                    ppApplication.Quit();
				}
				catch (Exception e)
				{
					ALROREN.Shared.LogHelper.LogException("ClosePowerPoint",e);
				}
            }
            ppApplication = null;
            attemptedLoad = false;

            // Runs whether or not an application was open, and removes matching files only from
            // the top level of the temp folder.
            foreach (string f in Directory.GetFiles(ALROREN.Shared.Global.TempPath, "pptemp*.bmp", SearchOption.TopDirectoryOnly))
			{
				File.Delete(f);
			}
		}
		#endregion

		#region Presentation
        /// <summary>
        /// Only Run reads this value, to pick an entry of Screen.AllScreens.
        /// </summary>
        public int MonitorNr { private get; set; } = 1;

        public void OpenPresentation(string fName)
		{
            if (ppApplication != null)
            {
                try
                {
                    ALROREN.Shared.LogHelper.LogInfo("Opening presentation: " + fName + "...");
                    // Opens the file read-only and without a document window. Marking it Saved
                    // means PowerPoint treats it as unmodified.
                    ppPresentation = ppApplication.Presentations.Open(fName, MsoTriState.msoTrue, MsoTriState.msoFalse, MsoTriState.msoFalse);
                    ppPresentation.SlideShowSettings.ShowPresenterView = MsoTriState.msoFalse;
                    ppPresentation.SlideShowSettings.LoopUntilStopped = MsoTriState.msoTrue;
                    ppPresentation.Saved = MsoTriState.msoTrue;
                }
                catch (Exception e)
                {
                    ALROREN.Shared.LogHelper.LogException("OpenPresentation: " + fName, e);
                    ALROREN.Shared.CAMessageBox.DisplayError("Unable to open PowerPoint presentation: " + fName + ".\n" + e.Message);
                }
                // The name is kept even when opening failed, so a later Run can try to open it
                // again.
                fileName = fName;

                // Slides are rendered only when the cache is empty, which means the first open or
                // after ClosePresentation. SlideCount goes through Loaded, so the loop is skipped
                // when no presentation is open; each slide is exported to a PNG under a random
                // name and copied into memory.
                if (SlideList.Count == 0)
                {
                    Random rd = new Random();
                    for (int i = 1; i <= SlideCount; i++)
                    {
                        int r = rd.Next();
                        string s = Path.Combine(ALROREN.Shared.Global.TempPath, $"pptemp{r}.png");
                        ppPresentation.Slides[i].Export(s, "PNG", 0, 0);
                        FileStream fs = new FileStream(s, FileMode.Open);
                        Bitmap b;
                        using (Bitmap loaded = new Bitmap(fs))
                        {
                            b = new Bitmap(loaded);
                        }
                        SlideList.Add(b);
                        // The stream is closed so the temporary file can be deleted; the Bitmap
                        // is a copy made from it before closing.
                        fs.Close();
                        File.Delete(s);
                    }
                }
            }
		}

		/// <summary>
		/// Does nothing unless the presentation is still open in PowerPoint. Otherwise it drops the
		/// window and the cached bitmaps, so the next OpenPresentation renders them again.
		/// </summary>
		public void ClosePresentation()
		{
		    if (!Loaded)
		    {
                return;
            }
            {
                ALROREN.Shared.LogHelper.LogInfo("Closing Presentation...");
                ppPresentation.Close();
                ppPresentation = null;
                ppWindow = null;
                SlideList.Clear();
            }
        }

		/// <summary>
		/// Reopens from the stored file name if PowerPoint no longer has the presentation. It then
		/// brings an existing show to the front or starts a new one and fits it to the monitor's
		/// bounds.
		/// </summary>
		public void Run()
		{
			if (!Loaded)
			{
				OpenPresentation(fileName);
			}

			if (Loaded)
			{
				if (Running)
				{
					ppWindow.Activate();
				}
				else
				{
					ppWindow = ppPresentation.SlideShowSettings.Run();

                    // set position
                    Rectangle r = System.Windows.Forms.Screen.AllScreens[Math.Min(MonitorNr, System.Windows.Forms.Screen.AllScreens.Length - 1)].Bounds;
					// Moves the show window onto the chosen monitor's bounds. MonitorNr indexes
					// Screen.AllScreens from 0, so the default of 1 means the second screen; the
					// last screen is used when fewer exist.
					ALROREN.Shared.NativeMethods.SetWindowPos(new IntPtr(ppWindow.HWND), 0, r.Left, r.Top, r.Width, r.Height, 68);
				}

			}
		}

		/// <summary>
		/// A non-null ppPresentation is not enough: it counts as loaded only while it is still in
		/// the application's open presentations, so a file closed inside PowerPoint reads as not
		/// loaded.
		/// </summary>
		public bool Loaded
		{
			get 
			{ 
				if (ppPresentation == null)
					return false;

				foreach (Microsoft.Office.Interop.PowerPoint.Presentation p in ppApplication.Presentations)
				{
					if (ppPresentation.Equals(p))
						return true;
				}

				return false;
			}
		}

		/// <summary>
		/// A COM error while the show window is read counts as not running, as does a show window
		/// other than the stored one.
		/// </summary>
		public bool Running
		{
			get
			{
				if (ppWindow == null)
					return false;
				try
				{
					return ppPresentation.SlideShowWindow.Equals(ppWindow);
				}
				catch (System.Runtime.InteropServices.COMException)
				{
					return false;
				}
			}
		}
		#endregion

		#region Navigation

		public void Next()
		{
			if (Running)
			{
				ppWindow.View.Next();
			}
		}

		public void Previous()
		{
			if (Running)
			{
				ppWindow.View.Previous();
			}
		}

        /// <summary>
        /// index is 0-based. A slide without a title placeholder falls back to its slide Name, and
        /// an empty string is returned when nothing is loaded.
        /// </summary>
        public string GetSlideTitle(int index) 
		{
			if (!Loaded)
				return "";

			Microsoft.Office.Interop.PowerPoint.Slide slide = ppPresentation.Slides[index + 1];
            if (slide.Shapes.HasTitle == Microsoft.Office.Core.MsoTriState.msoFalse)
                return slide.Name;
			return slide.Shapes.Title.TextFrame.TextRange.Text;

		}

		/// <summary>
		/// Served from the cached bitmaps rather than PowerPoint; null is returned for an index at
		/// or past the slide count.
		/// </summary>
		public Image GetSlideImage(int index)
		{
		    if (index >= SlideCount)
            {
                return null;
            }

            return SlideList[index];
		}

		#endregion

		#region Properties
		public int SlideCount
		{
			get
			{
				if (!Loaded)
					return 0;
				else
					return ppPresentation.Slides.Count;
			}
		}

		/// <summary>
		/// Returns -1 when no show is running, and the setter does nothing then. For example,
		/// setting 2 goes to show position 3.
		/// </summary>
		public int SlideIndex
		{
			get
			{
				if (Running)
				    // index is from 1 - starts at 0
				    return ppWindow.View.CurrentShowPosition - 1;
				
				return -1;
			}
			set
			{
				if (Running)
				{
					if ((ppWindow.View.CurrentShowPosition - 1) != value)//don't wanna refresh the slide constantly, this can mess things up
						ppWindow.View.GotoSlide(value + 1, MsoTriState.msoTrue);
				}
			}
		}

		public string SlideTitle
		{
			get
			{
				if (!Running)
					return "";
				return GetSlideTitle(SlideIndex);
			}
		}

		public Bitmap CurrentSlideImage
		{
			get
			{
				if (!Running)
					return null;
                // SlideIndex is the 0-based show position, so it indexes the cache directly.
                int s = SlideIndex;
                return SlideList[s];
			}
		}

		/// <summary>
		/// Compares by name against whatever presentation PowerPoint currently has active.
		/// </summary>
		public bool Active
		{
			get
			{
				return Loaded && ppPresentation.Name == ppApplication.ActivePresentation.Name;
			}
		}
		#endregion

		#region Local testing
		public bool OwnsSlideShowWindow(SlideShowWindow ssWin)
		{
			// When no show window is stored the right side is null, so the comparison is false.
			return ssWin.HWND == ppWindow?.HWND;
		}
		#endregion
	}
}
