/*
 * Draws a radio-button control as a 16x16 circle bitmap at the left edge, vertically centred, with
 * the text drawn from x=19 to the right. A click on an unchecked button sets Checked, which calls
 * UncheckOthers when turned on, repaints and raises CheckedChanged. While AutoSize is on,
 * UpdateLocation sizes the control from the measured text; it runs from the constructor, the Text
 * and AutoSize setters and OnResize. Each colour setter invalidates, and every paint builds a
 * fresh circle bitmap from the current colours and state.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;
using Singletons;
#pragma warning disable CS0169
#pragma warning disable CS0649
#pragma warning disable IDE0044
#pragma warning disable CS0067
#pragma warning disable IDE0051
#pragma warning disable CS0108

namespace Guna.UI.WinForms
{
    [ToolboxBitmap(typeof(RadioButton))]
    [DefaultEvent("CheckedChanged")]
    public partial class GunaRadioButton : Control
    {
        private EventHandler CheckedChangedEvent;
        /// <summary>
        /// Not read by any code here.
        /// </summary>
        private int size = 1;
        private bool _checked;
        private DrawingTextRenderingHint textRenderingHint = DrawingTextRenderingHint.SystemDefault;
        /// <summary>
        /// Inner fill of the circle while unchecked; starts as the BackColor at construction.
        /// </summary>
        private Color baseColor;
        /// <summary>
        /// Used for both the circle's fill and its border while checked.
        /// </summary>
        private Color checkedOnColor;
        /// <summary>
        /// Border colour while unchecked.
        /// </summary>
        private Color checkedOffColor;
        /// <summary>
        /// Colour of the inner dot drawn when checked.
        /// </summary>
        private Color fillColor;
        public GunaRadioButton()
        {
            checkedOnColor = GraphicsHelper.Colors.ButtonHoverStateImageColor;
            checkedOffColor = Color.LightGray;
            fillColor = Color.Transparent;
            SetStyle(ControlStyles.UserPaint | ControlStyles.SupportsTransparentBackColor, true);
            DoubleBuffered = true;
            base.AutoSize = true;
            baseColor = BackColor;
            UpdateLocation();
        }

        public event EventHandler CheckedChanged
        {
            add
            {
                // If another thread replaces the delegate between the read and the swap,
                // CompareExchange returns a different value and the loop retries, so no
                // subscription is lost.
                EventHandler eventHandler = CheckedChangedEvent;
                EventHandler eventHandler2;
                do
                {
                    eventHandler2 = eventHandler;
                    EventHandler value2 = (EventHandler)Delegate.Combine(eventHandler2, value);
                    eventHandler = Interlocked.CompareExchange(ref CheckedChangedEvent, value2, eventHandler2);
                }
                while ((object)eventHandler != eventHandler2);
            }
            remove
            {
                EventHandler eventHandler = CheckedChangedEvent;
                EventHandler eventHandler2;
                do
                {
                    eventHandler2 = eventHandler;
                    EventHandler value2 = (EventHandler)Delegate.Remove(eventHandler2, value);
                    eventHandler = Interlocked.CompareExchange(ref CheckedChangedEvent, value2, eventHandler2);
                }
                while ((object)eventHandler != eventHandler2);
            }
        }

        [DefaultValue(DrawingTextRenderingHint.SystemDefault)]
        public DrawingTextRenderingHint TextRenderingHint
        {
            get
            {
                return textRenderingHint;
            }
            set
            {
                textRenderingHint = value;
                Invalidate();
            }
        }

        [DefaultValue(false)]
        public bool Checked
        {
            get
            {
                return _checked;
            }
            set
            {
                // The event fires on every set, even when the value is unchanged, because there is
                // no comparison with the old value.
                _checked = value;
                if (value)
                    UncheckOthers();
                Invalidate();
                if (CheckedChangedEvent != null)
                {
                    EventHandler checkedChangedEvent = CheckedChangedEvent;
                    checkedChangedEvent?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        public Color BaseColor
        {
            get
            {
                return baseColor;
            }
            set
            {
                baseColor = value;
                Invalidate();
            }
        }

        public Color CheckedOnColor
        {
            get
            {
                return checkedOnColor;
            }
            set
            {
                checkedOnColor = value;
                Invalidate();
            }
        }

        public Color CheckedOffColor
        {
            get
            {
                return checkedOffColor;
            }
            set
            {
                checkedOffColor = value;
                Invalidate();
            }
        }

        public Color FillColor
        {
            get
            {
                return fillColor;
            }
            set
            {
                fillColor = value;
                Invalidate();
            }
        }

        [Browsable(true)]
        [DefaultValue(true)]
        public bool AutoSize
        {
            get
            {
                return base.AutoSize;
            }
            // Turning AutoSize off keeps the current size; turning it on resizes to the text at
            // once.
            set
            {
                base.AutoSize = value;
                if (value)
                    UpdateLocation();
            }
        }

        [Category("Options")]
        [Localizable(true)]
        public override string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                base.Text = value;
                UpdateLocation();
                Invalidate();
            }
        }

        protected override void OnClick(EventArgs e)
        {
            // Clicking a checked button leaves it checked, so a radio button cannot be cleared by
            // clicking it.
            if (!Checked)
                Checked = true;
            base.OnClick(e);
        }

        /// <summary>
        /// Example: text measured at 50x15 gives Height max(20, 17) = 20 and Width 50 + 26 = 76.
        /// Empty text measures 0 wide, so Width falls to the 20 minimum and the control stays a
        /// 20x20 box around the circle.
        /// </summary>
        private void UpdateLocation()
        {
            if (AutoSize)
            {
                SizeF sizeF;
                using (Graphics measureGraphics = CreateGraphics())
                    sizeF = measureGraphics.MeasureString(Text, Font);
                // The checked context throws OverflowException rather than wrapping if a rounded
                // size exceeds int range.
                checked
                {
                    Height = (int)Math.Round(Math.Max(20f, sizeF.Height + 2f));
                    Width = (int)Math.Round(Math.Max(20f, (sizeF.Width == 0f) ? 0f : (sizeF.Width + 26f)));
                }
            }
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // Because the size is recomputed from the text here, any outside resize is replaced by
            // the measured size while AutoSize is on.
            UpdateLocation();
        }

        private Image GetRadioButton()
        {
            Bitmap bitmap = new Bitmap(16, 16);
            Graphics graphics = Graphics.FromImage(bitmap);
            graphics.SmoothingMode = SmoothingMode.HighQuality;
            GraphicsPath graphicsPath = new GraphicsPath();
            try
            {
                // The 15x15 ellipse leaves room inside the 16x16 bitmap for the 1-pixel border.
                graphicsPath.AddEllipse(0, 0, 15, 15);
                graphics.FillPath(new SolidBrush(_checked ? checkedOnColor : baseColor), graphicsPath);
                Pen pen = new Pen(_checked ? checkedOnColor : checkedOffColor, 1f);
                try
                {
                    graphics.DrawPath(pen, graphicsPath);
                }
                finally
                {
                    if (pen != null)
                    {
                        pen.Dispose();
                    }
                }
                // The disabled colour is painted over the fill and border, so it needs to be
                // partly transparent for the circle to stay visible.
                if (!Enabled)
                    graphics.FillPath(new SolidBrush(GraphicsHelper.DisabledColor), graphicsPath);
                if (_checked)
                {
                    GraphicsPath graphicsPath2 = new GraphicsPath();
                    try
                    {
                        // A 7x7 ellipse at (4,4) has its centre at 7.5, the same centre as the
                        // outer 15x15 circle.
                        graphicsPath2.AddEllipse(4, 4, 7, 7);
                        graphics.FillPath(new SolidBrush(fillColor), graphicsPath2);
                        if (!Enabled)
                            graphics.FillPath(new SolidBrush(GraphicsHelper.DisabledColor), graphicsPath2);
                        // Returning here still runs both finally blocks, so both paths are
                        // disposed; the bitmap itself goes to the caller, which disposes it.
                        return bitmap;
                    }
                    finally
                    {
                        if (graphicsPath2 != null)
                        {
                            graphicsPath2.Dispose();
                        }
                    }
                }
            }
            finally
            {
                if (graphicsPath != null)
                {
                    graphicsPath.Dispose();
                }
            }
            return bitmap;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics graphics = e.Graphics;
            // Centres the 16-pixel circle vertically: Height 20 gives y = 10 - 8 = 2; heights
            // under 16 clamp y to 0, so the circle is drawn from the top edge.
            Rectangle dstRect = new Rectangle(0, checked((int)Math.Round(Math.Max(0.0, Height / 2.0 - 8.0))), 16, 16);
            graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;
            GraphicsHelper.SetTextRenderingHint(graphics, textRenderingHint);
            StringFormat stringFormat = new StringFormat();
            stringFormat.Alignment = StringAlignment.Near;
            stringFormat.LineAlignment = StringAlignment.Center;
            // Text starts at x=19, three pixels right of the circle; the rectangle is the full
            // control width, so long text is cut off at the right edge.
            graphics.DrawString(Text, Font, new SolidBrush(Enabled ? ForeColor : GraphicsHelper.DisabledColor), new Rectangle(19, 0, Width, Height), stringFormat);
            // The using block disposes the bitmap built by GetRadioButton after each paint.
            using (Image radioImage = GetRadioButton())
                graphics.DrawImage(radioImage, dstRect);
            base.OnPaint(e);
        }
    }
}
