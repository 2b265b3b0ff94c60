// Stands in for the vendor's screen capture DirectShow filter (a native filter, not on this machine), which
// DSScreenSource creates by class id and sets through IVFScreenCapture3. One output pin of uncompressed RGB24
// video (the capture's frame processing takes RGB24) of the area set (the primary screen when the area is empty) at the frame rate set; while the graph
// runs, the Screen and Window modes copy that area of the desktop (System.Drawing's CopyFromScreen, which
// works under Xvfb) once a frame and send it on as a bottom-up RGB24 buffer with its start time. The Rectangle
// and Video modes, which the network sources use as their frame clock, send a black frame of that size at that
// rate, which their grabbers paint over; Picture and Color aren't stood in for: they send nothing.
namespace VisioForge.MediaFramework.Classes
{
    using System;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.Runtime.InteropServices;
    using System.Threading;
    using System.Windows.Forms;

    using DirectShowLib;

    using VisioForge.MediaFramework.Interfaces;
    using VisioForge.Types;

    [Guid("1a80fb7d-55e0-3a9d-b3af-06cff4eb4e98")]
    public class ScreenCaptureFilter : StandInFilter, IVFScreenCapture3
    {
        private readonly StandInPin output;

        private Rectangle area;

        private double frameRate = 25;

        private VFScreenCaptureMode mode;

        private Thread worker;

        private volatile bool running;

        public ScreenCaptureFilter()
        {
            this.output = new StandInPin(this, "Output", PinDirection.Output);
            this.Pins.Add(this.output);
            this.set_rect(default(VFRect));
        }

        public int set_rect(VFRect rect)
        {
            this.area = Rectangle.FromLTRB(rect.Left, rect.Top, rect.Right, rect.Bottom);
            if (this.area.Width <= 0 || this.area.Height <= 0)
            {
                this.area = Screen.PrimaryScreen.Bounds;
            }

            this.UpdateMediaType();
            return 0;
        }

        public int set_fps(double fps)
        {
            this.frameRate = fps > 0 ? fps : 25;
            this.UpdateMediaType();
            return 0;
        }

        public int set_mode(VFScreenCaptureMode mode)
        {
            this.mode = mode;
            return 0;
        }

        public override int Run(long tStart)
        {
            if (!this.running && this.mode != VFScreenCaptureMode.Picture && this.mode != VFScreenCaptureMode.Color)
            {
                this.running = true;
                this.worker = new Thread(this.Grab) { IsBackground = true, Name = "Screen capture stand-in" };
                this.worker.Start();
            }

            return base.Run(tStart);
        }

        public override int Pause()
        {
            this.Halt();
            return base.Pause();
        }

        public override int Stop()
        {
            this.Halt();
            return base.Stop();
        }

        private void Halt()
        {
            this.running = false;
            this.worker?.Join();
            this.worker = null;
        }

        /// <summary>
        /// Copies the area once a frame (Screen and Window modes) and sends it on, stamped with the frame's time from the start.
        /// </summary>
        private void Grab()
        {
            int width = this.area.Width, height = this.area.Height, stride = Stride(width);
            long frameTime = (long)(10000000 / this.frameRate);
            IntPtr buffer = Marshal.AllocHGlobal(stride * height);
            Marshal.Copy(new byte[stride * height], 0, buffer, stride * height);
            bool copy = this.mode == VFScreenCaptureMode.Screen || this.mode == VFScreenCaptureMode.Window;
            var row = new byte[stride];
            try
            {
                using (var frame = new Bitmap(width, height, PixelFormat.Format24bppRgb))
                using (var graphics = Graphics.FromImage(frame))
                {
                    var clock = System.Diagnostics.Stopwatch.StartNew();
                    for (long n = 0; this.running; n++)
                    {
                        if (copy)
                        {
                            graphics.CopyFromScreen(this.area.Location, Point.Empty, this.area.Size);
                            var bits = frame.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);
                            for (int y = 0; y < height; y++)
                            {
                                // DirectShow RGB frames are bottom-up.
                                Marshal.Copy(bits.Scan0 + (y * bits.Stride), row, 0, stride);
                                Marshal.Copy(row, 0, buffer + ((height - 1 - y) * stride), stride);
                            }

                            frame.UnlockBits(bits);
                        }

                        this.output.Deliver(buffer, stride * height, n * frameTime);

                        long wait = ((n + 1) * frameTime / 10000) - clock.ElapsedMilliseconds;
                        if (wait > 0)
                        {
                            Thread.Sleep((int)wait);
                        }
                    }
                }
            }
            finally
            {
                Marshal.FreeHGlobal(buffer);
            }
        }

        /// <summary>
        /// Bytes a row of an RGB24 frame takes, rounded up to whole 32-bit words as in a DIB.
        /// </summary>
        private static int Stride(int width) => ((width * 3) + 3) & ~3;

        private void UpdateMediaType()
        {
            var vih = new VideoInfoHeader
            {
                SrcRect = new DsRect(),
                TargetRect = new DsRect(),
                AvgTimePerFrame = (long)(10000000 / this.frameRate),
            };
            vih.BmiHeader.Size = 40;
            vih.BmiHeader.Width = this.area.Width;
            vih.BmiHeader.Height = this.area.Height;
            vih.BmiHeader.Planes = 1;
            vih.BmiHeader.BitCount = 24;
            vih.BmiHeader.ImageSize = Stride(this.area.Width) * this.area.Height;
            var type = new AMMediaType
            {
                majorType = MediaType.Video,
                subType = MediaSubType.RGB24,
                formatType = FormatType.VideoInfo,
                fixedSizeSamples = true,
                sampleSize = vih.BmiHeader.ImageSize,
                formatSize = Marshal.SizeOf(vih),
            };
            type.formatPtr = Marshal.AllocCoTaskMem(type.formatSize);
            Marshal.StructureToPtr(vih, type.formatPtr, false);
            this.output.PreferredType = type;
        }
    }
}
