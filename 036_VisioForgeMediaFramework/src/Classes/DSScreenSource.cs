namespace VisioForge.MediaFramework.Classes
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;

    using DirectShowLib;

    using Serilog;

    using VisioForge.MediaFramework.Interfaces;
    using VisioForge.Types;

    /// <summary>
    /// Screen capture source: the screen capture filter, told which area of which display (or
    /// window) to grab, at what rate and in which mode. In Custom mode the filter only produces
    /// frames of the set size, which the caller fills.
    /// </summary>
    public partial class DSScreenSource : DSBaseFilter
    {
        private IVFScreenCapture3 intf;

        private bool disposed;

        public DSScreenSource()
        {
            this.Name = "VisioForge Screen Capture";
        }

        public DSScreenSource(ILogger logger)
            : base(logger)
        {
            this.Name = "VisioForge Screen Capture";
        }

        /// <summary>
        /// Gets a value indicating whether the filter's settings interface was found.
        /// </summary>
        public bool IntfAvailable => this.intf != null;

        public int Left { get; set; }

        public int Top { get; set; }

        public int Right { get; set; }

        public int Bottom { get; set; }

        /// <summary>
        /// Left edge of the area, as <see cref="Left"/>.
        /// </summary>
        public int X
        {
            get => this.Left;
            set => this.Left = value;
        }

        /// <summary>
        /// Top edge of the area, as <see cref="Top"/>.
        /// </summary>
        public int Y
        {
            get => this.Top;
            set => this.Top = value;
        }

        public double FrameRate { get; set; }

        public bool GrabMouseCursor { get; set; }

        public bool AllowDesktopDuplicationEngine { get; set; }

        /// <summary>
        /// Grabs the whole display instead of the Left/Top/Right/Bottom area.
        /// </summary>
        public bool FullScreen { get; set; }

        /// <summary>
        /// Display number, as in the display device name (\\.\DISPLAY1 is 1).
        /// </summary>
        public int DisplayIndex { get; set; }

        /// <summary>
        /// The display, as <see cref="DisplayIndex"/>.
        /// </summary>
        public int DeviceID
        {
            get => this.DisplayIndex;
            set => this.DisplayIndex = value;
        }

        public VFScreenCaptureMode Mode { get; set; }

        /// <summary>
        /// Window grabbed in Window mode.
        /// </summary>
        public IntPtr WindowHandle { get; set; }

        protected override void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                this.Clear(null);
                this.disposed = true;
            }

            base.Dispose(disposing);
        }

        public new void Clear(List<IntPtr> dllCache)
        {
            this.intf = null;
            base.Clear(dllCache);
        }

        /// <summary>
        /// Adds the screen capture filter to the graph and takes its settings interface.
        /// </summary>
        public bool Init(IFilterGraph2 filterGraph)
        {
            if (!this.InitCLSID(filterGraph, DSFilterInitInfoConsts.VFScreenCapture))
            {
                this.Logger?.Error("Unable to create screen capture filter.");
                return false;
            }

            return this.InitIntf();
        }

        public bool InitIntf()
        {
            this.intf = this.Filter as IVFScreenCapture3;
            return this.intf != null;
        }

        /// <summary>
        /// Hands the area, the frame rate and the mode to the filter. A full-screen grab takes the
        /// bounds of the chosen display (the primary one when no display has that number); a
        /// window grab takes the window's area on the screen.
        /// </summary>
        public void Update()
        {
            if (this.intf == null)
            {
                return;
            }

            var rect = default(VFRect);
            rect.Left = this.Left;
            rect.Top = this.Top;
            rect.Right = this.Right;
            rect.Bottom = this.Bottom;

            if (this.Mode == VFScreenCaptureMode.Window && this.WindowHandle != IntPtr.Zero)
            {
                var window = Control.FromHandle(this.WindowHandle);
                if (window != null)
                {
                    var bounds = window.RectangleToScreen(window.ClientRectangle);
                    rect.Left = bounds.Left;
                    rect.Top = bounds.Top;
                    rect.Right = bounds.Right;
                    rect.Bottom = bounds.Bottom;
                }
            }
            else if (this.FullScreen)
            {
                var bounds = GetDisplay(this.DisplayIndex).Bounds;
                rect.Left = bounds.Left;
                rect.Top = bounds.Top;
                rect.Right = bounds.Right;
                rect.Bottom = bounds.Bottom;
            }

            this.intf.set_rect(rect);
            this.intf.set_fps(this.FrameRate);
            this.intf.set_mode(this.Mode);
        }

        private static Screen GetDisplay(int displayIndex)
        {
            foreach (var screen in Screen.AllScreens)
            {
                if (screen.DeviceName == @"\\.\DISPLAY" + displayIndex)
                {
                    return screen;
                }
            }

            return Screen.PrimaryScreen;
        }
    }
}
