using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.Windows.Forms;
using ALROREN.Shared;

namespace WA
{
    public class PresentForm : Form
    {
        /// <summary>
        /// Letters and digits typed in quick succession build up here as a marker key; timerTick
        /// empties it once 800 ms pass after the last keystroke, so typing "V" then "1" within that
        /// window offers "V1" to SetRoadmapKey.
        /// </summary>
        private string currentKey = "";
        /// <summary>
        /// Time of the last letter or digit keystroke, which the timer uses to judge whether the
        /// marker key has gone stale.
        /// </summary>
        private DateTime beginTime;
        private IContainer components;
        /// <summary>
        /// Background file of the last item handled; comparing against it lets item changes that
        /// keep the same background skip reopening video and rebuilding the display.
        /// </summary>
        private string lastBackFile = "";
        private Timer timer;
        private VideoControl2 videoControl;
        private PresentControl presentControl;

        internal PresentScreen PresentScreen { get; private set; }

        public PresentForm()
        {
            InitializeComponent();
            BackColor = Color.Black;
            videoControl.BorderStyle = BorderStyle.None;
            presentControl.BorderStyle = BorderStyle.None;
            foreach (Screen screen in Screen.AllScreens)
                LogHelper.LogInfo(
                    $"Screen: {screen.DeviceName} bounds={screen.Bounds} isPrimary:{screen.Primary}");
            // Indexing Screen.AllScreens throws if MonitorNr is not a valid monitor index, so the
            // setting must point at an attached screen.
            Bounds = Screen.AllScreens[PresentSettings.MonitorNr].Bounds;
            LogHelper.LogInfo($"PresentForm: {PresentSettings.MonitorNr} bounds={Bounds}");
            // The static control always covers the whole form; a custom screen rectangle is
            // applied later by PresentScreen.Paint drawing at ScreenLeft/ScreenTop instead.
            presentControl.Bounds = new Rectangle(0, 0, Bounds.Width, Bounds.Height);
            // A ScreenWidth of zero means use the whole monitor; otherwise the video control and
            // text area take the configured rectangle.
            if (PresentSettings.ScreenWidth == 0)
            {
                videoControl.Bounds = new Rectangle(0, 0, Bounds.Width, Bounds.Height);
                LogHelper.LogInfo($"PresentScreen: {Width} x {Height}");
                PresentScreen = new PresentScreen(Width, Height);
            }
            else
            {
                videoControl.Bounds = new Rectangle(PresentSettings.ScreenLeft, PresentSettings.ScreenTop,
                    PresentSettings.ScreenWidth, PresentSettings.ScreenHeight);
                PresentScreen = new PresentScreen(PresentSettings.ScreenWidth, PresentSettings.ScreenHeight);
            }
            // Subscribed last, after PresentScreen exists, because both handlers use it.
            SetItems.Instance.OnItemChanged += SetItemsOnItemChanged;
            SetItems.Instance.OnSlideChanged += SetItemsOnSlideChanged;
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            // Unsubscribing before EndShow keeps the singleton from raising events into a form
            // that is closing.
            videoControl.CloseVideo();
            SetItems.Instance.OnItemChanged -= SetItemsOnItemChanged;
            SetItems.Instance.OnSlideChanged -= SetItemsOnSlideChanged;
            SetItems.Instance.EndShow();
            base.OnClosing(e);
        }

        private void timerTick(object sender, EventArgs e)
        {
            if (DateTime.Now > beginTime.AddMilliseconds(800.0))
                currentKey = "";
        }

        /// <summary>
        /// In video mode the text goes to the video control as a list of lines plus styling,
        /// otherwise the static control is repainted; PowerPoint items get neither.
        /// GetProcessedStringList must run before the font, colour and margin reads, because it
        /// rebuilds the fonts and computes the margins those properties return.
        /// </summary>
        private void SetItemsOnSlideChanged(object sender, int newIndex)
        {
            if (SetItems.Instance.CurrentItem.VideoBackground && videoControl.Visible)
            {
                var theText = PresentScreen.GetProcessedStringList();
                videoControl.ItemFont = PresentScreen.ItemFont;
                videoControl.LyricColor = PresentScreen.LyricColor;
                videoControl.LeftMargin = PresentScreen.LeftMargin;
                videoControl.RightMargin = PresentScreen.RightMargin;
                videoControl.TopMargin = PresentScreen.TopMargin;
                videoControl.UpdateText(theText);
                videoControl.CopyFont = PresentScreen.CopyFont;
                videoControl.CopyColor = PresentScreen.CopyColor;
                // When the screen is blanked the footer is emptied as well as the lyrics.
                videoControl.UpdateCopyright(SetItems.Instance.BlackWhiteBlankScreen
                    ? ""
                    : SetItems.Instance.CurrentItem.AuthCopy);
            }
            else if (!SetItems.Instance.CurrentItem.IsPowerPoint)
            {
                presentControl.Refresh();
            }
            // Moving to another slide abandons any half-typed marker key.
            currentKey = "";
        }

        private void SetItemsOnItemChanged(object sender, int newIndex)
        {
            // Nothing here runs when the new item uses the same background file (compared
            // ordinally), so visibility and video state carry over unchanged.
            if (string.Compare(lastBackFile, SetItems.Instance.CurrentItem.BackgroundFile,
                    StringComparison.Ordinal) != 0)
            {
                videoControl.CloseVideo();
                // Reset drops cached fonts so the next draw rebuilds them for the new item.
                PresentScreen.Reset();
                if (SetItems.Instance.CurrentItem.VideoBackground)
                {
                    videoControl.Visible = true;
                    presentControl.Visible = false;
                    try
                    {
                        if (videoControl.OpenVideo(SetItems.Instance.CurrentItem.BackgroundFile))
                        {
                            // Only songs draw lyrics over the video.
                            videoControl.HasLyrics =
                                SetItems.Instance.CurrentItem.ItemType == SetItemType.Song;
                            // Video items are opened but left stopped, so they start only through
                            // VideoPlay (Ctrl+P); other backgrounds start playing at once.
                            if (SetItems.Instance.CurrentItem.ItemType != SetItemType.Video)
                                videoControl.Run();
                        }
                        else // No video file found
                        {
                            // Falling back to the static control needs a fresh text area, since
                            // setting TextAreaSize allocates a new off-screen bitmap of that size.
                            PresentScreen.TextAreaSize = PresentSettings.ScreenWidth == 0
                                ? new Size(Width, Height)
                                : new Size(PresentSettings.ScreenWidth, PresentSettings.ScreenHeight);
                            presentControl.Visible = true;
                            videoControl.Visible = false;
                        }
                    }
                    catch (Exception e)
                    {
                        // After a failure the video control stays visible and lastBackFile is
                        // still updated below, so the same background is not tried again until the
                        // item's background changes.
                        LogHelper.LogException("Unable to open video", e);
                    }
                }
                else
                {
                    PresentScreen.TextAreaSize = PresentSettings.ScreenWidth == 0
                        ? new Size(Width, Height)
                        : new Size(PresentSettings.ScreenWidth, PresentSettings.ScreenHeight);
                    presentControl.Visible = !SetItems.Instance.CurrentItem.IsPowerPoint;
                    videoControl.Visible = false;
                }
                // The whole form is hidden for PowerPoint items.
                Visible = !SetItems.Instance.CurrentItem.IsPowerPoint;
                lastBackFile = SetItems.Instance.CurrentItem.BackgroundFile;
            }
        }

        private void HandlePresentationMarkerPress(KeyPressEventArgs e)
        {
            currentKey += char.ToUpper(e.KeyChar).ToString();
            beginTime = DateTime.Now;
            // Once SetRoadmapKey accepts the accumulated key the buffer starts over; otherwise
            // later characters keep extending it.
            if (SetItems.Instance.SetRoadmapKey(currentKey))
                currentKey = "";
        }

        /// <summary>
        /// Lets other windows forward their keystrokes so presentation keys work while they have
        /// focus.
        /// </summary>
        public void HandleKeyPress(KeyPressEventArgs e)
        {
            OnKeyPress(e);
        }

        public void HandleKeyDown(KeyEventArgs e)
        {
            OnKeyDown(e);
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            if (SetItems.Instance.CurrentItem == null)
                return;
            switch (e.KeyChar)
            {
                // Both ESC (27) and DEL (127) close the presentation.
                case (char) 27:
                case (char) 127: // ESC
                    Close();
                    e.Handled = true;
                    break;

                case ' ':
                    SetItems.Instance.GotoNextSlide();
                    e.Handled = true;
                    break;

                // Enter toggles the blank screen.
                case '\r':
                    SetItems.Instance.BlankScreen = !SetItems.Instance.BlankScreen;
                    e.Handled = true;
                    break;
            }
            // Runs after the switch, so letters and digits are collected as marker keys; space,
            // Enter and ESC are not letters or digits and never reach this.
            if (char.IsLetterOrDigit(e.KeyChar))
            {
                HandlePresentationMarkerPress(e);
                e.Handled = true;
            }
            base.OnKeyPress(e);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            // The early return also skips base.OnKeyDown, so the first key press only selects the
            // first item.
            if (SetItems.Instance.CurrentItem == null) // If there is nothing - select first item
            {
                SetItems.Instance.GotoFirstItem();
                e.Handled = true;
                return;
            }
            // With Ctrl held, arrows and Page Up/Down move whole items; without it they move
            // slides within the item.
            if (e.Control) // With CTRL
            {
                if (e.KeyCode == Keys.Down || e.KeyCode == Keys.Right || e.KeyCode == Keys.Next)
                {
                    SetItems.Instance.GotoNextItem();
                    e.Handled = true;
                }
                else if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Left || e.KeyCode == Keys.Prior)
                {
                    SetItems.Instance.GotoPrevItem();
                    e.Handled = true;
                }
                else if (e.KeyCode == Keys.B)
                {
                    SetItems.Instance.BlackScreen = !SetItems.Instance.BlackScreen;
                    e.Handled = true;
                }
                else if (e.KeyCode == Keys.W)
                {
                    SetItems.Instance.WhiteScreen = !SetItems.Instance.WhiteScreen;
                    e.Handled = true;
                }
                else if (e.KeyCode == Keys.M)
                {
                    // Do nothing - disables system muting notification
                }
                else if (e.KeyCode == Keys.F)
                {
                    // A song picked in the dialog is added to the set; cancelling leaves the set
                    // unchanged.
                    var songSelector = new SelectSong();
                    if (songSelector.ShowDialog() == DialogResult.OK)
                        SetItems.Instance.AddSetItem(songSelector.SelectedRow);
                    e.Handled = true;
                }
                else if (e.KeyCode == Keys.P)
                {
                    VideoPlay();
                    e.Handled = true;
                }
                else if (e.KeyCode == Keys.R)
                {
                    VideoPause();
                    e.Handled = true;
                }
                else if (e.KeyCode == Keys.S)
                {
                    VideoStop();
                    e.Handled = true;
                }
            }
            else // Without CTRL
            {
                if (e.KeyCode == Keys.Down || e.KeyCode == Keys.Right || e.KeyCode == Keys.Next)
                {
                    SetItems.Instance.GotoNextSlide();
                    e.Handled = true;
                }
                else if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Left || e.KeyCode == Keys.Prior)
                {
                    SetItems.Instance.GotoPrevSlide();
                    e.Handled = true;
                }
            }
            base.OnKeyDown(e);
        }

        /// <summary>
        /// Paints only once an item has been selected; before that ItemIndex is -1 and the control
        /// keeps its black background.
        /// </summary>
        private void presentControlPaint(object sender, PaintEventArgs e)
        {
            if (SetItems.Instance.ItemIndex > -1)
                PresentScreen.Paint(e.Graphics);
        }

        public void VideoPlay()
        {
            videoControl.Run();
        }
        public void VideoPause()
        {
            videoControl.Pause();
        }
        public void VideoStop()
        {
            videoControl.Stop();
        }
        public bool AudioEnabled
        {
            set { videoControl.AudioEnabled = value; }
        }

        /// <summary>
        /// PresentScreen.Reset disposes its cached fonts before the form's own components go.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            PresentScreen.Reset();
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Designer layout; the constructor overrides the borders, bounds and sizes set here, so it
        /// must run first. KeyPreview lets the form see keys before its child controls, and the
        /// timer ticks every 500 ms to expire the marker key.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            timer = new Timer(components);
            presentControl = new PresentControl();
            videoControl = new VideoControl2();
            SuspendLayout();
            timer.Enabled = true;
            timer.Interval = 500;
            timer.Tick += timerTick;
            presentControl.BorderStyle = BorderStyle.FixedSingle;
            presentControl.Location = new Point(69, 76);
            presentControl.Name = "presentControl";
            presentControl.Size = new Size(150, 150);
            presentControl.TabIndex = 3;
            presentControl.Paint += presentControlPaint;
            videoControl.BorderStyle = BorderStyle.FixedSingle;
            videoControl.Location = new Point(299, 128);
            videoControl.Name = "videoControl";
            videoControl.Size = new Size(150, 150);
            videoControl.TabIndex = 1;
            videoControl.Visible = false;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(699, 576);
            Controls.Add(presentControl);
            Controls.Add(videoControl);
            FormBorderStyle = FormBorderStyle.None;
            KeyPreview = true;
            Name = "PresentForm";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            Text = "PresentForm";
            ResumeLayout(false);
        }
        #endregion
    }

    /// <summary>
    /// Renders a set item into an off-screen bitmap sized to the text area, caching GDI fonts
    /// scaled to that area and recomputing layout on every draw.
    /// </summary>
    internal class PresentScreen
    {
        /// <summary>
        /// Working copy of the current item's lines, wrapped in place; GetProcessedStringList
        /// returns this same instance, so later draws change what callers hold.
        /// </summary>
        private readonly List<string> tempList = new List<string>();
        private Bitmap osBitmap;
        /// <summary>
        /// Drawing surface bound to osBitmap; replaced together with it whenever TextAreaSize is
        /// set.
        /// </summary>
        private Graphics graphics;

        private FontSetup itemSetup;
        // ItemFont already defined as public property
        private Font boldFont, italicFont;  // Need Fonts to access style
        /// <summary>
        /// Height is the line advance for lyrics; width becomes an average character width used as
        /// the margin unit.
        /// </summary>
        private SizeF lyricsSize;

        private FontSetup copySetup;
        public Font CopyFont { get; private set; }
        private SizeF copySize;

        private int width;
        /// <summary>
        /// Running vertical pen position: set by CalculateTopMargin, advanced by DrawLyricLines,
        /// then moved to the bottom for the footer.
        /// </summary>
        private float yPos;
        /// <summary>
        /// Ratio of text-area width to monitor width, used to scale font sizes.
        /// </summary>
        private float relativeFontSize = 1.0f;

        private readonly string allChars = "";
        private Size textAreaSize;
        /// <summary>
        /// Font from the last rebuild; null forces the next draw to create fonts again.
        /// </summary>
        private Font lastFont;
        public int LeftMargin { get; private set; }
        public int RightMargin { get; private set; }
        public int TopMargin { get; private set; }

        public Size TextAreaSize
        {
            set
            {
                textAreaSize = value;
                // Every assignment allocates a new bitmap with alpha, which the video overlay
                // needs for its transparent background.
                osBitmap = new Bitmap(value.Width, value.Height, PixelFormat.Format32bppArgb);
                graphics = Graphics.FromImage(osBitmap);
            }
        }

        /// <summary>
        /// When true, DrawOneLine skips shadow, emboss, engrave and outline effects.
        /// </summary>
        public bool SuppressFontStyle { private get; set; }

        public PresentScreen(int width, int height)
        {
            TextAreaSize = new Size(width, height);
            // Builds the sample string measured by GetTextDimensions to get line height and
            // average character width.
            for (var i = 'A'; i <= 'z'; i++)
                allChars += i.ToString();
        }

        public Font ItemFont { get; private set; }

        public void Reset()
        {
            DisposeFonts();
            lastFont = null;
            // Restores the logical text area to the size of the bitmap it already has, without
            // allocating a new one.
            textAreaSize = new Size(osBitmap.Width, osBitmap.Height);
        }

        private void GetCurrentScreenLines()
        {
            tempList.Clear();
            // Copied so wrapping edits the working list and not the item's own lines.
            tempList.AddRange(SetItems.Instance.CurrentItem.ScreenLines);
        }

        public void Paint(Graphics theGraphics)
        {
            DrawBackground();
            if (!SetItems.Instance.BlackWhiteBlankScreen)
                DrawCurrentText();
            // Offset by ScreenLeft/ScreenTop so a configured screen rectangle appears in place on
            // the full-size control.
            theGraphics.DrawImage(osBitmap, PresentSettings.ScreenLeft, PresentSettings.ScreenTop, osBitmap.Width,
                osBitmap.Height);
        }

        public Bitmap GetVideoOverlay()
        {
            // Transparent instead of a background so only text lands over the video.
            graphics.Clear(Color.Transparent);
            if (!SetItems.Instance.BlackWhiteBlankScreen)
                DrawCurrentText();
            return osBitmap;
        }

        public Bitmap GetImage()
        {
            DrawBackground();
            if (!SetItems.Instance.BlackWhiteBlankScreen)
                DrawCurrentText();
            return osBitmap;
        }

        /// <summary>
        /// Runs the same layout as DrawCurrentText without drawing, so the video control can draw
        /// the lines itself using ItemFont, the margins and the colours computed here. A blank
        /// screen yields an empty list.
        /// </summary>
        public List<string> GetProcessedStringList()
        {
            if (SetItems.Instance.BlackWhiteBlankScreen)
                tempList.Clear();
            else
            {
                itemSetup = SetItems.Instance.CurrentItem.ItemFont.Clone();
                if (lastFont == null || !itemSetup.Font.Equals(lastFont))
                {
                    // Need to create a new font
                    if (lastFont != null) // First time?
                        DisposeFonts();
                    CreateGDIFonts();
                    lastFont = ItemFont;
                }
                GetCurrentScreenLines();
                GetTextDimensions();
                CheckForLongLines(width, ItemFont);
                CalculateTopMargin();
            }
            return tempList;
        }

        /// <summary>
        /// Scales by the smaller of the two ratios to keep the aspect and fit inside the target;
        /// 1600x900 into 800x600 gives ratios 0.5 and 0.667, so 0.5 wins and the result is 800x450.
        /// </summary>
        private Size ResizeToFit(Size origSize, Size targetSize)
        {
            var ratioW = (float) targetSize.Width/origSize.Width;
            var ratioH = (float) targetSize.Height/origSize.Height;
            return (ratioW < ratioH)
                ? new Size((int) (origSize.Width*ratioW), (int) (origSize.Height*ratioW))
                : new Size((int) (origSize.Width*ratioH), (int) (origSize.Height*ratioH));
        }

        /// <summary>
        /// Black screen takes precedence over white; otherwise the configured colour is laid down
        /// first, then the item's picture, if any, in the configured placement.
        /// </summary>
        private void DrawBackground()
        {
            if (SetItems.Instance.BlackScreen)
            {
                graphics.Clear(Color.Black);
                return;
            }
            if (SetItems.Instance.WhiteScreen)
            {
                graphics.Clear(Color.White);
                return;
            }
            graphics.Clear(PresentSettings.BackgroundColor);
            var bitmap = SetItems.Instance.CurrentItem.Bitmap;
            var bf = PresentSettings.BitmapPosition;
            // Photos are always fitted, whatever the placement setting.
            if (SetItems.Instance.CurrentItem.ItemType == SetItemType.Photo)
                bf = (int) BitmapPosition.FitTo;
            if (bitmap != null)
            {
                switch (bf)
                {
                    case (int) BitmapPosition.Stretch:
                        graphics.DrawImage(bitmap, 0, 0, osBitmap.Width, osBitmap.Height);
                        break;
                    case (int) BitmapPosition.Center:
                        // A picture larger than the area gets negative offsets and is cropped
                        // evenly on both sides.
                        graphics.DrawImage(bitmap, (osBitmap.Width - bitmap.Width)/2,
                            (osBitmap.Height - bitmap.Height)/2, bitmap.Width, bitmap.Height);
                        break;
                    case (int) BitmapPosition.Tile:
                        // Copies the picture left to right, starting a new row once the x position
                        // passes the right edge.
                        int i = 0, j = 0;
                        while (j < osBitmap.Height)
                        {
                            graphics.DrawImage(bitmap, i, j);
                            i += bitmap.Width;
                            if (i > osBitmap.Width)
                            {
                                j += bitmap.Height;
                                i = 0;
                            }
                        }
                        break;
                    case (int) BitmapPosition.FitTo:
                        var newSize = ResizeToFit(bitmap.Size, osBitmap.Size);
                        // Centred in the leftover space; for 800x450 in 800x600 the top offset is
                        // (600 - 450) / 2 = 75.
                        graphics.DrawImage(bitmap, (osBitmap.Width - newSize.Width)/2,
                            (osBitmap.Height - newSize.Height)/2, newSize.Width, newSize.Height);
                        break;
                }
            }
        }

        private float GetLineWidth(string s, Font font)
        {
            return graphics.MeasureString(s, font).Width;
        }

        private SizeF GetLineSize(string s, Font font)
        {
            return graphics.MeasureString(s, font);
        }

        /// <summary>
        /// Splits each line wider than theWidth into pieces that fit, breaking at the last space
        /// before the overflow where it can. A leading &lt;i&gt; or &lt;b&gt; tag is removed before
        /// measuring and put back on every piece, so wrapped lines keep their style. Example: if
        /// "hello wonderful world" is too wide but "hello wonder" fits, i1 ends after "wonder", i2
        /// steps back to just past the space, "hello " is emitted and "wonderful world" is measured
        /// again.
        /// </summary>
        private void CheckForLongLines(int theWidth, Font font)
        {
            var tempLines = new List<string>();
            foreach (var line in tempList)
            {
                var t = line;
                var wsize = GetLineWidth(t, font);
                if (wsize < theWidth)
                    tempLines.Add(t); // Short line add and carry on
                else
                {
                    var isI = t.StartsWith("<i>", StringComparison.OrdinalIgnoreCase);
                    var isB = t.StartsWith("<b>", StringComparison.OrdinalIgnoreCase);
                    if (isI || isB)
                        t = t.Substring(3); // Remove tags
                    while (wsize >= theWidth)
                    {
						// Split the line over two (or more) lines
						// First split into parts that should fit
                        var i1 = t.Length - 1;
                        wsize = GetLineWidth(t.Substring(0, i1), font);
                        while (wsize >= theWidth)
                        {
                            --i1;
                            wsize = GetLineWidth(t.Substring(0, i1), font);
                        }

						// Second split into words that should fit (save full length for error situation) 
                        var i2 = i1;
                        while (i2 - 1 >= 0 && t[i2 - 1] != ' ')
                            --i2;
                        // No usable space before the fit point, so the word is cut at i1; keeping
                        // at least one character makes each pass consume text and the loop end.
                        if (i2 <= 1) // First word was too long (would result in blank line)
                            i2 = Math.Max(i1, 1); // Start at full length

						// Finally reassemble with lyric tag
                        if (isB) // Need to keep the same style for the sublines
                            tempLines.Add("<B>" + t.Substring(0, i2));
                        else if (isI)
                            tempLines.Add("<I>" + t.Substring(0, i2));
                        else
                            tempLines.Add(t.Substring(0, i2));
                        t = t.Substring(i2);
                        wsize = GetLineWidth(t, font);
                    }
                    if (t != "") // Add remainder of long line
                    {
                        if (isB)
                            tempLines.Add("<B>" + t);
                        else if (isI)
                            tempLines.Add("<I>" + t);
                        else
                            tempLines.Add(t);
                    }
                }
            }
            tempList.Clear();
            tempList.AddRange(tempLines);
        }

        private void DrawString(string s, Font font, Color color, int theXPos, int theYPos)
        {
            graphics.DrawString(s, font, new SolidBrush(color), theXPos, theYPos);
        }

        private void OffsetTextOut(string s, Font font, int x, int y,
            int dx1, int dy1, Color cr1,
            int dx2, int dy2, Color cr2)
        {
            // Each offset copy is drawn only when its offset is non-zero, so a style can use one
            // copy or two; alpha is forced opaque.
            if (dx1 != 0 || dy1 != 0)
                DrawString(s, font, Color.FromArgb(255, cr1), x + dx1, y + dy1);
            if (dx2 != 0 || dy2 != 0)
                DrawString(s, font, Color.FromArgb(255, cr2), x + dx2, y + dy2);
        }

        /// <summary>
        /// Places the line horizontally inside the margins, draws any style copies, then draws the
        /// text on top. For centring with LeftMargin 40, width 800 and a 300-pixel line, xPos is 40
        /// + (800 - 300) / 2 = 290.
        /// </summary>
        private void DrawOneLine(string s, Font font, Color fontColor, int theYPos, bool useFontStyle)
        {
            var w = GetLineWidth(s, font);
            int xPos;
            switch (PresentSettings.TextAlign)
            {
                case WATextAlign.Center:
                    xPos = (int) (LeftMargin + (width - w)/2);
                    break;
                case WATextAlign.Right:
                    xPos = (int) (LeftMargin + width - w);
                    break;
                default:
                    xPos = LeftMargin;
                    break;
            }
            if (!SuppressFontStyle && useFontStyle)
            {
                switch (PresentSettings.FontStyle)
                {
                    // Shadow: one dark copy shifted down-right by OutlineDepth; the second copy
                    // has zero offset and is skipped.
                    case PresentFontStyles.Shadow:
                        OffsetTextOut(s, font, xPos, theYPos,
                            PresentSettings.OutlineDepth, PresentSettings.OutlineDepth, PresentSettings.DarkColor,
                            0, 0, PresentSettings.DarkColor);
                        break;
                    // Emboss puts light up-left and dark down-right; Engrave below swaps the two
                    // colours.
                    case PresentFontStyles.Emboss:
                        OffsetTextOut(s, font, xPos, theYPos,
                            -PresentSettings.OutlineDepth, -PresentSettings.OutlineDepth, PresentSettings.LightColor,
                            PresentSettings.OutlineDepth, PresentSettings.OutlineDepth, PresentSettings.DarkColor);
                        break;
                    case PresentFontStyles.Engrave:
                        OffsetTextOut(s, font, xPos, theYPos,
                            -PresentSettings.OutlineDepth, -PresentSettings.OutlineDepth, PresentSettings.DarkColor,
                            PresentSettings.OutlineDepth, PresentSettings.OutlineDepth, PresentSettings.LightColor);
                        break;
                    case PresentFontStyles.Outline:
                        OffsetTextOut(s, font, xPos, theYPos,
                            -PresentSettings.OutlineDepth, -PresentSettings.OutlineDepth, PresentSettings.DarkColor,
                            PresentSettings.OutlineDepth, PresentSettings.OutlineDepth, PresentSettings.DarkColor);
                        break;
                    case PresentFontStyles.Outline2:
                        OffsetTextOut(s, font, xPos, theYPos,
                            -PresentSettings.OutlineDepth, -PresentSettings.OutlineDepth, Color.Black,
                            PresentSettings.OutlineDepth, PresentSettings.OutlineDepth, Color.Black);
                        break;
                }
            }
            DrawString(s, font, fontColor, xPos, theYPos);
        }

        /// <summary>
        /// Draws lines top-down from the yPos set by CalculateTopMargin, choosing the font by tag
        /// and advancing one line height per line.
        /// </summary>
        private void DrawLyricLines()
        {
            foreach (var line in tempList)
            {
                Font font;
                if (line.StartsWith("<i>", StringComparison.OrdinalIgnoreCase))
                    font = italicFont;
                else if (line.StartsWith("<b>", StringComparison.OrdinalIgnoreCase))
                    font = boldFont;
                else
                    font = ItemFont;
                // Any line beginning with "<" has its first three characters dropped as a tag
                // before drawing.
                DrawOneLine((line.StartsWith("<") ? line.Substring(3) : line), font, itemSetup.Color, (int) yPos,
                    true);
                yPos += lyricsSize.Height;
            }
        }

        private void DrawCopyrightLine(Font font)
        {
            var oldAlign = PresentSettings.TextAlign;
            PresentSettings.TextAlign = WATextAlign.Center;
            var s = SetItems.Instance.CurrentItem.AuthCopy;
            var i = s.IndexOf("Copyright", StringComparison.Ordinal);
            if (GetLineWidth(s, font) > width && i >= 3)
            {
				// Copyright too long, wrap to 2 lines
                yPos = textAreaSize.Height - copySize.Height*2;
                DrawOneLine(s.Substring(0, i - 3), font, copySetup.Color, (int) yPos, false);
                yPos = yPos += copySize.Height;
                DrawOneLine(s.Substring(i), font, copySetup.Color, (int) yPos, false);
                PresentSettings.TextAlign = oldAlign;
            }
            else
            {
                yPos = textAreaSize.Height - copySize.Height*1.25f;
                DrawOneLine(SetItems.Instance.CurrentItem.AuthCopy, font, copySetup.Color, (int) yPos, false);
                PresentSettings.TextAlign = oldAlign;
            }
        }

        /// <summary>
        /// Scales item and footer fonts by text-area width over monitor width; a 960-wide area on a
        /// 1920-wide monitor gives 0.5, so a 40-point font becomes 20 points. Bold and italic
        /// variants add those styles to the scaled font.
        /// </summary>
        private void CreateGDIFonts()
        {
            relativeFontSize = (float) textAreaSize.Width/Screen.AllScreens[PresentSettings.MonitorNr].Bounds.Width;
            ItemFont = new Font(itemSetup.Font.Name, itemSetup.Font.Size*relativeFontSize, itemSetup.Font.Style);
            boldFont = new Font(ItemFont, itemSetup.Font.Style | FontStyle.Bold);
            italicFont = new Font(ItemFont, itemSetup.Font.Style | FontStyle.Italic);
            copySetup = PresentSettings.FooterFont.Clone();
            CopyFont = new Font(copySetup.Font.Name, copySetup.Font.Size*relativeFontSize, copySetup.Font.Style);
        }

        /// <summary>
        /// Centred text starts half the block height above the middle: height 1080, line height 60
        /// and 5 lines give 540 - 150 = 390. Otherwise the TopMargin setting counts line heights,
        /// so 2 gives 120.
        /// </summary>
        private void CalculateTopMargin()
        {
            if (PresentSettings.CenterVertically)
                yPos = textAreaSize.Height/2f - lyricsSize.Height*tempList.Count/2;
            else
                yPos = lyricsSize.Height*PresentSettings.TopMargin;
            TopMargin = (int) yPos;
        }

        /// <summary>
        /// Measures the sample string to get line heights and an average character width; margins
        /// are set in those character widths and width is what remains of the text area between
        /// them.
        /// </summary>
        private void GetTextDimensions()
        {
            lyricsSize = GetLineSize(allChars, ItemFont);
            lyricsSize.Width /= 52f;
            LeftMargin = (int) (lyricsSize.Width*PresentSettings.LeftMargin);
            RightMargin = (int) (lyricsSize.Width*PresentSettings.RightMargin);
            width = textAreaSize.Width - LeftMargin - RightMargin;
            copySize = GetLineSize(allChars, CopyFont);
            copySize.Width /= 52f;
        }

        /// <summary>
        /// CreateGDIFonts sets all four fonts together, so a null ItemFont means none need
        /// disposing.
        /// </summary>
        private void DisposeFonts()
        {
            if (ItemFont == null)
                return;
            ItemFont.Dispose();
            ItemFont = null;
            boldFont.Dispose();
            boldFont = null;
            italicFont.Dispose();
            italicFont = null;
            CopyFont.Dispose();
            CopyFont = null;
        }

        /// <summary>
        /// Full draw of lyrics and footer onto the current bitmap. Fonts are rebuilt only on the
        /// first draw after Reset or when the item's font no longer equals the cached one; any
        /// exception is logged, leaving whatever was already drawn.
        /// </summary>
        private void DrawCurrentText()
        {
            try
            {
                graphics.TextRenderingHint = TextRenderingHint.AntiAlias;
                graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
                graphics.SmoothingMode = SmoothingMode.HighQuality;
                itemSetup = SetItems.Instance.CurrentItem.ItemFont.Clone();
                if (lastFont == null || !itemSetup.Font.Equals(lastFont))
                {
                    // Need to create a new font
                    if (lastFont != null) // First time?
                        DisposeFonts();
                    CreateGDIFonts();
                    lastFont = ItemFont;
                }
                GetCurrentScreenLines();
                GetTextDimensions();
                CheckForLongLines(width, ItemFont);
                CalculateTopMargin();
                DrawLyricLines();
                DrawCopyrightLine(CopyFont);
            }
            catch (Exception e)
            {
                LogHelper.LogException("DrawCurrentText", e);
            }
        }

        /// <summary>
        /// Comes from the font setup prepared by GetProcessedStringList or a draw, which is why
        /// callers read it after one of those.
        /// </summary>
        public Color LyricColor
        {
            get { return itemSetup.Color; }
        }

        public Color CopyColor
        {
            get { return copySetup.Color; }
        }
    }
}
