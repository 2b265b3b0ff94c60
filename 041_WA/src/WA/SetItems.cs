using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using ALROREN.Shared;
using PowerPoint = Microsoft.Office.Interop.PowerPoint;

namespace WA
{
    public class SetItems
    {
        static SetItems instance;
        bool blackScreen;
        bool whiteScreen;
        bool blankScreen;
        public bool WaitForSlideChange;

        public static SetItems Instance
        {
            get { return instance ?? (instance = new SetItems()); }
        }

        public static bool SingleMonitorMode
        {
            // It's not possible to spawn PowerPoint on second monitor
            get
            {
                // Only when PowerPoint is not allowed on a single monitor: true if multiple
                // monitors are off, or if the chosen monitor is the primary one. MonitorNr must be
                // a valid index into Screen.AllScreens.
                return !PresentSettings.AllowPowerPointOnSingleMonitor &&
                    (!PresentSettings.UseMultipleMonitors || Screen.AllScreens[PresentSettings.MonitorNr].Primary);
            }
        }

        public List<SetItem> Items { get; } = new List<SetItem>();
        int itemIndex = -1;

        public SetItem CurrentItem
        {
            // -1 means no item has been selected yet. Members that read CurrentItem without a null
            // check must not be called in that state.
            get { return itemIndex == -1 ? null : Items[itemIndex]; }
        }

        public bool BlackScreen
        {
            get { return blackScreen; }
            set
            {
                if (value != blackScreen)
                {
                    blackScreen = value;
                    ForceRefresh();
                }
            }
        }

        public bool WhiteScreen
        {
            get { return whiteScreen; }
            set
            {
                if (value != whiteScreen)
                {
                    whiteScreen = value;
                    ForceRefresh();
                }
            }
        }

        public bool BlankScreen
        {
            get { return blankScreen; }
            set
            {
                if (value != blankScreen)
                {
                    blankScreen = value;
                    ForceRefresh();
                }
            }
        }

        public bool BlackWhiteBlankScreen
        {
            get { return (BlackScreen || WhiteScreen || BlankScreen); }
        }

        void ClearBlankScreen()
        {
            blackScreen = false;
            whiteScreen = false;
            blankScreen = false;
        }

        public void ToggleBlankScreen()
        {
            BlankScreen = !BlankScreen;
        }

        public delegate void PresentationChangeDelegate(object sender, int newIndex);

        public event PresentationChangeDelegate OnSlideChanged;
        public event PresentationChangeDelegate OnItemChanged;

        void ForceRefresh()
        {
            // Raises OnSlideChanged with the unchanged index so listeners redraw for the new blank
            // state. Nothing happens before an item is selected.
            if (OnSlideChanged != null && CurrentItem != null)
                OnSlideChanged(this, CurrentItem.RoadmapIndex);
        }

        public void Clear()
        {
            Items.Clear();
            itemIndex = -1;
        }

        public void AddSetItem(DataRow row)
        {
            // A set item row can be:
            // 1) A range of slides in a PowerPoint
            // 2) A tagged slide
            // 3) Video
            // 4) Image
            // 5) Web page
            // 6) Text entry

            // Add set item
            var set = new SetItem(row);

            // PowerPoint items are dropped, not added, when PowerPoint is not running, when only
            // the primary screen is available, or when the presentation has no slides. Later item
            // indexes then count only the items that were kept.
            if (set.IsPowerPoint)
            {
                if (Presentation.ppApplication == null) return;
                if (SingleMonitorMode) return;
                if (set.Presentation.SlideCount == 0) return;
            }
            Items.Add(set);
        }


        public bool SetRoadmapKey(string key)
        {
            var result = CurrentItem.SetRoadmapKey(key);

            if (result)
            {
                // A successful key jump always uncovers the screen. The backing fields are cleared
                // directly, so one ForceRefresh replaces up to three.
                ClearBlankScreen();
                ForceRefresh();
            }
            return result;
        }

        public int SlideIndex
        {
            get { return CurrentItem.RoadmapIndex; }

            set
            {
                LogHelper.LogVerbose($"SlideIndex from {CurrentItem.RoadmapIndex} to {value}");

                // Values outside 0 to Roadmap.Count - 1 are ignored without any message, so the
                // blank state is also left as it was.
                if (value >= 0 && value < CurrentItem.Roadmap.Count)
                {
                    // Remembers whether a blanked screen is being dropped, so the form can still
                    // be redrawn when the index stays the same.
                    var refresh = blankScreen || whiteScreen || blackScreen;
                    ClearBlankScreen();

                    if (value != CurrentItem.RoadmapIndex)
                    {
                        CurrentItem.RoadmapIndex = value;

                        if (CurrentItem.IsPowerPoint)
                            CurrentItem.GotoPowerPointSlide(value);

                        OnSlideChanged?.Invoke(this, CurrentItem.RoadmapIndex);
                        refresh = false; // not necessary, already gone through OnSlideChanged -> PresentForm.ShowSlide
                    }

                    // need this to redraw form
                    if (refresh)
                        ForceRefresh();
                }
            }
        }

        public int ItemIndex
        {
            get { return itemIndex; }

            set
            {
                LogHelper.LogVerbose($"ItemIndex from {itemIndex} to {value}");

                if (value != itemIndex)
                {
                    // So we start at the first slide in the item
                    if (CurrentItem != null)
                        CurrentItem.RoadmapIndex = -1;

                    itemIndex = value;
                    OnItemChanged?.Invoke(this, itemIndex);

                    // When the caller will set the slide itself, as GotoPrevSlide does with the
                    // last slide, setting 0 here would first show slide 0.
                    if (!WaitForSlideChange)
                        SlideIndex = 0;
                }
                // WaitForSlideChange covers one item change only. It is reset even when the index
                // does not change, so a stale flag cannot skip the reset on a later change.
                WaitForSlideChange = false;
            }
        }

        static int SlideCount
        {
            get { return Instance.CurrentItem.Roadmap.Count; }
        }

        public static int ItemCount
        {
            get { return Instance.Items.Count; }
        }

        public void GotoPrevSlide()
        {
            if (CurrentItem.IsPowerPoint)
            {
                // PowerPoint items move through the slideshow itself. The index is updated later
                // through the SlideShowNextSlide handler.
                CurrentItem.Presentation.Previous();
            }
            else if (CurrentItem.RoadmapIndex == 0)
            {
                if (itemIndex != 0)
                {
                    // If coming into this item fresh from the end of the previous, wait to set slide index
                    WaitForSlideChange = true;
                    GotoPrevItem();
                    // SlideCount now reads the previous item's roadmap, since GotoPrevItem has
                    // already moved itemIndex. A previous item with 3 roadmap entries lands on
                    // index 2.
                    SlideIndex = SlideCount - 1;
                }
            }
            else
                SlideIndex--;
        }

        public void GotoNextSlide()
        {
            if (CurrentItem == null)
            {
                // The first press after Clear starts the show at item 0 and does not advance a
                // slide.
                GotoFirstItem();
            }

            else if (CurrentItem.IsPowerPoint)
                CurrentItem.Presentation.Next();
            else if (CurrentItem.RoadmapIndex >= CurrentItem.Roadmap.Count - 1)
                GotoNextItem();
            else
                SlideIndex++;
        }

        public void GotoPrevItem()
        {
            if (ItemIndex > 0)
                ItemIndex--;
        }

        public void GotoNextItem()
        {
            if (ItemIndex < Items.Count - 1)
                ItemIndex++;
        }

        public void GotoFirstItem()
        {
            ItemIndex = 0;
        }

        public void GotoLastItem()
        {
            ItemIndex = Items.Count - 1;
        }

        public bool IsFirstItem()
        {
            // Returns true when the current item is the first one.
            return (itemIndex == 0);
        }

        public bool IsLastItem()
        {
            // Returns true when the current item is the last one.
            return (itemIndex == Items.Count - 1);
        }

        public bool IsVeryLastSlide()
        {
            return (IsLastItem() && (SlideIndex == CurrentItem.Roadmap.Count - 1));
        }

        public bool IsVeryFirstSlide()
        {
            return (IsFirstItem() && SlideIndex == 0);
        }

        private delegate void UpdateUIDelegate(PowerPoint.SlideShowWindow ssWin);
        void UpdateUIOnSlideChange(PowerPoint.SlideShowWindow ssWin)
        {
            if (CurrentItem.Presentation == null)
                return;

            LogHelper.LogVerbose($"SlideShowNextSlide slideIndex={CurrentItem.Presentation.SlideIndex} itemIndex={itemIndex}");
            // Goes through the SlideIndex setter, which clears any black, white or blank screen
            // and raises OnSlideChanged. For PowerPoint items it also calls GotoPowerPointSlide
            // again with the index PowerPoint just reported.
            SetItems.Instance.SlideIndex = Instance.CurrentItem.Presentation.SlideIndex;
        }

        void PPAppSlideShowNextSlide(PowerPoint.SlideShowWindow ssWin)
        {
            // PowerPoint runs its events on a different thread to this app, so if we want
            // to access the UI (i.e. when Slide.View.GotoSlide() is executed) we need to do
            // a manual Invoke onto our UI thread

            LogHelper.Assert(ssWin.Presentation.FullName == Instance.CurrentItem.Presentation.ppPresentation.FullName,
                "SlideShowNextSlide: event presentation does not equal current presentation");
            LogHelper.LogVerbose($"SlideShowNextSlide Pres={ssWin.Presentation.FullName} Index={ssWin.View.CurrentShowPosition}");


            // Ignores events from any slideshow window other than the current item's. Events from
            // another open presentation must not move this item's roadmap.
            if (Instance.CurrentItem.Presentation?.ppWindow?.HWND != ssWin.HWND)
                return;


            LogHelper.Assert(Instance.CurrentItem.Presentation.SlideIndex != -1,
                "NextSlideAssert");


            // Returns when the slide index PowerPoint reports equals the current roadmap index,
            // since the slide has not actually changed.
            if (Instance.CurrentItem.Presentation.SlideIndex == Instance.CurrentItem.RoadmapIndex)
                return;


            if (!SetManagerForm.PresentForm.InvokeRequired)
            {
                // Not on a different thread
                UpdateUIOnSlideChange(ssWin);
            }
            else
            {
                // We can't access the SlideShowWindow as it only stays around on the PowerPoint
                // thread for the duration of this call, so pass it as a parameter
                var d = new UpdateUIDelegate(UpdateUIOnSlideChange);
                // BeginInvoke queues the update and returns at once, so the PowerPoint thread is
                // not blocked waiting on the UI thread.
                SetManagerForm.PresentForm.BeginInvoke(d, new object[] { ssWin });
            }
        }

        /// <summary>
        /// Starts the show at the given item, or with nothing shown yet for -1 (the operator then
        /// picks the first item).
        /// </summary>
        public static void StartShow(int itemIndex)
        {
            LogHelper.LogInfo("Starting presentation...");
            Instance.itemIndex = -1;
            if (itemIndex >= 0 && itemIndex < ItemCount)
                Instance.ItemIndex = itemIndex;
        }

        public void EndShow()
        {
            LogHelper.LogInfo("Ending presentation...");

            if (KeyboardHook.Installed)
                KeyboardHook.UnhookKeyboard();

            foreach (SetItem item in Items)
                item.Presentation?.ClosePresentation();

            // PowerPoint is closed only after every presentation it holds has been closed.
            if (Presentation.ppApplication != null)
                Presentation.ClosePowerPoint();
        }
    }



}
