using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using VisioForge.Shared.MFP;
using VisioForge.Types;
using VisioForge.MediaFramework.Classes;

namespace VisioForge.Controls.MediaPlayer
{
    /// <summary>
    ///     Slave player (used for display of second video).
    /// </summary>
    public sealed partial class MediaPlayerSlave : IDisposable
    {
        #region Events

        /// <summary>
        ///     DVD chapter changed event.
        /// </summary>
        public event EventHandler<EventArgs> OnDVDChapterChanged
        {
            add { this._onDVDChapterChanged += value; }
            remove { this._onDVDChapterChanged -= value; }
        }

        /// <summary>
        ///     Event reports about changing of DVD domain.
        /// </summary>
        public event EventHandler<DVDDomainChangedEventArgs> OnDVDDomainChanged
        {
            add { this._onDVDDomainChanged += value; }
            remove { this._onDVDDomainChanged -= value; }
        }

        /// <summary>
        ///     Event reports about changing of DVD parental level.
        /// </summary>
        public event EventHandler<DVDParentalLevelChangedEventArgs> OnDVDParentalLevelChanged
        {
            add { this._onDVDParentalLevelChanged += value; }
            remove { this._onDVDParentalLevelChanged -= value; }
        }

        /// <summary>
        ///     Event raised when DVD playback error occurred.
        /// </summary>
        public event EventHandler<DVDEventArgs> OnDVDPlaybackError
        {
            add { this._onDVDPlaybackError += value; }
            remove { this._onDVDPlaybackError -= value; }
        }

        /// <summary>
        ///     DVD title changed event.
        /// </summary>
        public event EventHandler<EventArgs> OnDVDTitleChanged
        {
            add { this._onDVDTitleChanged += value; }
            remove { this._onDVDTitleChanged -= value; }
        }

        /// <summary>
        ///     The OnFilterAdded event is raised when a filter is loaded to graph.
        /// </summary>
        public event EventHandler<FilterEventArgs> OnFilterAdded
        {
            add { this._onFilterAdded += value; }
            remove { this._onFilterAdded -= value; }
        }

        /// <summary>
        ///     The OnError event is raised when an error occurred in the player.
        /// </summary>
        public event EventHandler<ErrorsEventArgs> OnError
        {
            add { this._onErrorEvent += value; }
            remove { this._onErrorEvent -= value; }
        }

        /// <summary>
        ///     The OnAudioFrameBuffer event is raised when an audio frame (non zero position) is grabber.
        /// </summary>
        public event EventHandler<AudioFrameBufferEventArgs> OnAudioFrameBuffer
        {
            add { this._onAudioFrameBuffer += value; }
            remove { this._onAudioFrameBuffer -= value; }
        }

        /// <summary>
        ///     The OnVideoFrameBuffer event is raised when a video frame (non zero position) is grabber.
        /// </summary>
        public event EventHandler<VideoFrameBufferEventArgs> OnVideoFrameBuffer
        {
            add { this._onVideoFrameBuffer += value; }
            remove { this._onVideoFrameBuffer -= value; }
        }

        /// <summary>
        ///     The OnVideoFrameBuffer2 event is raised when a video frame (non zero position) is grabber.
        /// </summary>
        public event EventHandler<VideoFrameBufferEventArgs2> OnVideoFrameBuffer2
        {
            add { this._onVideoFrameBuffer2 += value; }
            remove { this._onVideoFrameBuffer2 -= value; }
        }

        /// <summary>
        ///     The OnVideoFrameBuffer32 event is raised when a video frame (non zero position) is grabber.
        /// </summary>
        public event EventHandler<VideoFrameBufferEventArgs> OnVideoFrameBuffer32
        {
            add { this._onVideoFrameBuffer32 += value; }
            remove { this._onVideoFrameBuffer32 -= value; }
        }

        #endregion

        /// <summary>
        ///     Raises the DVD chapter changed event.
        /// </summary>
        /// <param name="e">Event arguments.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void RaiseDVDChapterChanged(EventArgs e)
        {
            // The handler is read once into a local. The null check and the call then act on the
            // same delegate, even if a subscriber is removed in between.
            var handler = this._onDVDChapterChanged;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        ///     Raises the DVD domain changed event.
        /// </summary>
        /// <param name="e">Event arguments.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void RaiseDVDDomainChanged(DVDDomainChangedEventArgs e)
        {
            var handler = this._onDVDDomainChanged;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        ///     Raises the DVD playback error event.
        /// </summary>
        /// <param name="e">Event arguments.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void RaiseDVDPlaybackError(DVDEventArgs e)
        {
            var handler = this._onDVDPlaybackError;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        ///     Raises the DVD title changed event.
        /// </summary>
        /// <param name="e">Event arguments.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void RaiseDVDTitleChanged(EventArgs e)
        {
            var handler = this._onDVDTitleChanged;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        ///     Enables cache for reverse playback.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ReversePlayback_InitCache()
        {
            this.ReversePlayback_FreeCache();

            // If either frame dimension is zero, no queue is created here.
            if (this._videowidth == 0)
            {
                return;
            }

            if (this._videoheight == 0)
            {
                return;
            }

            // The capacity of CacheSize + 1 covers the extra frame that the fill step holds
            // briefly before trimming.
            this._reversePlaybackCache = new Queue<IntPtr>(this.ReversePlayback_CacheSize + 1);
            return;
        }

        /// <summary>
        ///     Reverse playback cache internal use only.
        /// </summary>
        /// <param name="e">Parameter.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ReversePlayback_FillCache(IntPtr e)
        {
            // Each cached frame gets its own copy of width × height × 3 bytes of 24-bit RGB, with
            // no row padding. A 640×480 frame takes 921,600 bytes. The copy keeps the cached frame
            // apart from the memory behind the source pointer.
            IntPtr res = Marshal.AllocCoTaskMem(this._videowidth * this._videoheight * 3);
            ImageHelper.CopyMemory(res, e, this._videowidth * this._videoheight * 3);

            this._reversePlaybackCache.Enqueue(res);

            IntPtr f;

            // The frame is added before the oldest is dropped, so the count briefly reaches
            // CacheSize + 1 and then settles back to at most CacheSize. The queue owns the
            // unmanaged blocks, so a dropped frame must be freed here.
            if (this._reversePlaybackCache.Count > this.ReversePlayback_CacheSize)
            {
                f = this._reversePlaybackCache.Dequeue();
                Marshal.FreeCoTaskMem(f);
            }
        }

        /// <summary>
        ///     Renders (reverse playback) frame to PictureBox.
        /// </summary>
        /// <param name="e">frame index.</param>
        /// <result>Returns false if no more frames.</result>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool ReversePlayback_DisplayCache(int e)
        {
            Bitmap bmp;
            IntPtr buffer;
            VideoFrameBufferEventArgs ex;

            if (this._reversePlaybackCache == null)
            {
                return false;
            }

            // Indexes follow queue order: 0 is the oldest cached frame and Count - 1 is the
            // newest.
            if (e >= this._reversePlaybackCache.Count)
            {
                return false;
            }

            // With no host control the frame goes to the callback instead. Without a callback
            // nothing is shown, but the method still reports success.
            if (this._hostControl == null)
            {
                if (this._onVideoFrameBufferWPF != null)
                {
                    // The frame is copied into the shared managed buffer before the callback sees
                    // it. The callback therefore gets that buffer and never the cached unmanaged
                    // block.
                    buffer = this._reversePlaybackCache.ToArray()[e];
                    var bufsize = this._videowidth * this._videoheight * 3;
                    Marshal.Copy(buffer, this._lastFrameBuffer, 0, bufsize);

                    var pressed = false;

                    ex = new VideoFrameBufferEventArgs(ref this._lastFrameBuffer, this._videowidth, this._videoheight,
                        PixelFormat.Format24bppRgb, 0, 0, ref pressed, string.Empty);
                    this._onVideoFrameBufferWPF(this, ex);
                }

                return true;
            }

            // The picture box is created once and reused for every later frame. Its bitmap is
            // sized to the frame, and Zoom scales it to the host while keeping the aspect ratio.
            if (this._reversePlaybackPictureBox == null)
            {
                this._reversePlaybackPictureBox = new PictureBox();

                this._hostControl.Controls.Add(this._reversePlaybackPictureBox);

                Extensions.ResizeControlPropWidth(this._reversePlaybackPictureBox, this._hostControl);

                this._reversePlaybackPictureBox.Dock = DockStyle.Fill;
                this._reversePlaybackPictureBox.Left = this._reversePlaybackPictureBox.Top = 0;

                this._reversePlaybackPictureBox.Width = this._hostControl.Width;
                this._reversePlaybackPictureBox.Height = this._hostControl.Height;

                this._reversePlaybackPictureBox.Image =
                    new Bitmap(this._videowidth, this._videoheight, PixelFormat.Format24bppRgb);

                this._reversePlaybackPictureBox.SizeMode = PictureBoxSizeMode.Zoom;
                // Bringing the picture box to the front lets the cached frame cover the live video
                // area.
                this._reversePlaybackPictureBox.BringToFront();
            }

            // The existing bitmap is handed over by reference and may be replaced. Assigning Image
            // afterwards makes the picture box show whichever instance comes back.
            bmp = (Bitmap) this._reversePlaybackPictureBox.Image;
            buffer = this._reversePlaybackCache.ToArray()[e];
            ImageHelper.IntPtrToBitmap(buffer, this._videowidth, this._videoheight, PixelFormat.Format24bppRgb,
                ref bmp);
            this._reversePlaybackPictureBox.Image = bmp;

            this._hostControl.BringToFront();

            return true;
        }

        /// <summary>
        ///     Renders specified reverse playback frame if cache is enabled.
        /// </summary>
        /// <param name="number">Frame index.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void ReversePlayback_GoToFrame(int number)
        {
            // Playback is paused before a cached frame is shown. The return value of the display
            // call is ignored, so an index with no frame simply shows nothing new.
            if (this.Status != VFMediaPlayerStatus.Paused)
            {
                this.Pause();
            }

            this.ReversePlayback_DisplayCache(number);
        }
    }
}
