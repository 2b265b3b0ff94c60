namespace VisioForge.MediaFramework.GIFEncoder
{
    using System;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.IO;

    using VisioForge.Shared.MFP;

    /// <summary>
    /// Animated GIF encoder class
    /// </summary>
    public partial class GIFEncoder : IDisposable
    {
        /// <summary>
        /// Current image to attach
        /// </summary>
        internal partial class FrameInfo
        {
            /// <summary>
            /// Image to handle
            /// </summary>
            public Image Image;

            /// <summary>
            /// Display time of the image
            /// </summary>
            public double FrameDelay;

            /// <summary>
            /// The XOffset
            /// </summary>
            public int XOffset;

            /// <summary>
            /// The YOffset
            /// </summary>
            public int YOffset;
        }

        /// <summary>
        /// I/O writer
        /// </summary>
        private BinaryWriter _writer;

        /// <summary>
        /// Used to define he first frame
        /// </summary>
        private bool _start = true;

        // Output GIF file
        private FileStream _outStream;

        // Default Width. Used for the first frame. Could be replaced by image width if not set
        private int _width;

        // Default Height. Used for the first frame. Could be replaced by image height if not set
        private int _height;

        /// <summary>
        /// Default interval between frames
        /// </summary>
        private int _defaultDelay;

        // Repeat amount. 0 ==> Infinite, value ==> amount of loops
        private int _repeat;

        /// <summary>
        /// Indicates that object has been disposed
        /// </summary>
        private bool disposed;

        /// <summary>
        /// Gets or sets the DefaultWidth.
        /// </summary>
        public int DefaultWidth
        {
            get
            {
                return this._width;
            }

            set
            {
                // 0 means the first frame's width is used. This is read only when the header is
                // written, so set it before the first AddFrame.
                this._width = value;
            }
        }

        /// <summary>
        /// Gets or sets the DefaultHeight.
        /// </summary>
        public int DefaultHeight
        {
            get
            {
                return this._height;
            }

            set
            {
                // 0 means the first frame's height is used. Set it before the first AddFrame.
                this._height = value;
            }
        }

        /// <summary>
        /// Gets or sets the DefaultFrameDelay.
        /// </summary>
        public int DefaultFrameDelay
        {
            get
            {
                return this._defaultDelay;
            }

            set
            {
                // Used when AddFrame gets no delay. It is read on each call, so a change affects
                // later frames only.
                this._defaultDelay = value;
            }
        }

        /// <summary>
        /// Gets or sets Repeat.
        /// </summary>
        public int Repeat
        {
            get
            {
                return this._repeat;
            }

            private set
            {
                this._repeat = value;
            }
        }

        /// <summary>
        /// Adds the frame.
        /// </summary>
        /// <param name="Image">The image.</param>
        /// <param name="frameDelay">The frame delay.</param>
        /// <param name="XOffset">The x offset.</param>
        /// <param name="YOffset">The y offset.</param>
        public void AddFrame(Image Image, double? frameDelay = null, int XOffset = 0, int YOffset = 0)
        {
            // Create current frame container variable
            var frame = new FrameInfo(Image, frameDelay ?? this.DefaultFrameDelay, XOffset, YOffset);

            // Write current frame to memory stream
            using (var mem = new MemoryStream())
            {
                // The frame is first encoded as a GIF in memory, and the header and block writers
                // copy their data from that stream.
                frame.Image.Save(mem, ImageFormat.Gif);

                // Only the first frame writes the header, so its palette becomes the global color
                // table.
                if (this._start)
                {
                    // Is first frame? Add file header. Multiframe GIF implementation
                    this.WriteHeader(mem, this._writer, frame.Image.Width, frame.Image.Height);
                }

                // Add frame
                this.WriteGraphicControlBlock(mem, this._writer, frame.FrameDelay);
                // The flag is false only for the first frame, because _start is cleared after this
                // call.
                this.WriteImageBlock(mem, this._writer, !this._start, frame.XOffset, frame.YOffset, frame.Image.Width, frame.Image.Height);

                if (this._start)
                {
                    // Cleared only after both blocks are written, so the first frame is handled as
                    // first throughout.
                    this._start = false;
                }
            }
        }

        /// <summary>
        /// Adds the frame.
        /// </summary>
        /// <param name="FilePath">The file path.</param>
        /// <param name="frameDelay">The frame delay.</param>
        /// <param name="XOffset">The x offset.</param>
        /// <param name="YOffset">The y offset.</param>
        public void AddFrame(string FilePath, double? frameDelay = null, int XOffset = 0, int YOffset = 0)
        {
            // Any image format Bitmap can load is encoded as GIF by the overload above.
            using (var bitmap = new Bitmap(FilePath))
            {
                this.AddFrame(bitmap, frameDelay, XOffset, YOffset);
            }
        }

        /// <summary>
        /// Adds the frame.
        /// </summary>
        /// <param name="imagePtr">The image PTR.</param>
        /// <param name="width">The width.</param>
        /// <param name="height">The height.</param>
        /// <param name="newWidth">New width.</param>
        /// <param name="newHeight">New height.</param>
        /// <param name="frameDelay">The frame delay.</param>
        public void AddFrame(IntPtr imagePtr, int width, int height, int newWidth = 0, int newHeight = 0, double? frameDelay = null)
        {
            Bitmap bitmap = null;

            // The buffer is read as 24-bit RGB at the given width and height into a new bitmap.
            ImageHelper.IntPtrToBitmap(imagePtr, width, height, PixelFormat.Format24bppRgb, ref bitmap, true);

            // Resize only when both new sizes are non-zero and differ from the source; 640x480
            // with newWidth 320 and newHeight 0 stays 640x480.
            if (newWidth != 0 && newHeight != 0 && (newWidth != width || newHeight != height))
            {
                var resized = ImageHelper.ResizeImage(bitmap, newWidth, newHeight, false);
                if (!ReferenceEquals(resized, bitmap))
                {
                    bitmap.Dispose();
                }

                bitmap = resized;
            }

            // No offsets are passed, so raw frames are placed at 0,0.
            this.AddFrame(bitmap, frameDelay);
            bitmap.Dispose();
        }

        /// <summary>
        /// Attach the finisher GIF file tag
        /// </summary>
        public void Finish()
        {
            // check if exists and close streams
            if (this._writer != null && this._outStream != null)
            {
                // 0x3B is the GIF trailer byte and must be written before the writer is closed.
                this._writer.Write((byte)0x3b); // This is the end of the stream
                this._writer.Dispose();
                // Clearing the fields makes a second Finish or Dispose write no second trailer.
                this._writer = null;
                this._outStream.Dispose();
                this._outStream = null;
            }
        }

        /// <summary>
        /// Writes the image header.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <param name="dest">The dest.</param>
        /// <param name="FirstFrameWidth">Width of the first frame.</param>
        /// <param name="FirstFrameHeight">Height of the first frame.</param>
        private void WriteHeader(Stream source, BinaryWriter dest, int FirstFrameWidth, int FirstFrameHeight)
        {
            dest.Write("GIF".ToCharArray()); // File Type
            dest.Write("89a".ToCharArray()); // File Version

            // Written as two little-endian bytes, so 640 becomes 0x80 0x02. The short cast keeps
            // the low 16 bits, so sizes up to 65535 still produce the right bytes.
            dest.Write((short)(this.DefaultWidth != 0 ? this.DefaultWidth : FirstFrameWidth)); // Initial Logical Width
            dest.Write((short)(this.DefaultHeight != 0 ? this.DefaultHeight : FirstFrameHeight)); // Initial Logical Height
            // Offset 10 is 6 signature bytes plus 2 width and 2 height bytes.
            source.Position = 10; // Position to global color table flag

            var gctPackedField = source.ReadByte(); // Get the global color table packed field
            // Copied so the color table flag and size match the table copied next.
            dest.Write((byte)gctPackedField); // Global Color Table packed field
            dest.Write((byte)0); // Background Color Index
            // 0 means no aspect ratio information.
            dest.Write((byte)0); // Aspect Ratio

            this.WriteColorTable(source, dest); // Pass color table

            //// Application Extension Header for Repeating
            dest.Write((short)-223);

            // The short -223 above is 0xFF21, written as 0x21 0xFF: the extension introducer, then
            // the application label.
            dest.Write((byte)11); // Length of Application Block
            dest.Write("NETSCAPE2.0".ToCharArray()); // Netscape Extension
            // 3 bytes: the sub-block index plus the 16-bit loop count.
            dest.Write((byte)3); // Length of Application Block (we can now write loop count)
            dest.Write((byte)1); // Loop count sub-block index (should always be 1)
            dest.Write((short)this.Repeat); // Loop count (extra iterations, 0=repeat forever)
            dest.Write((byte)0); // Terminator
        }

        /// <summary>
        /// <see cref="M:System.IDisposable.Dispose" />
        /// </summary>
        /// <filterpriority>2</filterpriority>
        public void Dispose()
        {
            this.Dispose(true);
            // Stops the finalizer from running Dispose after an explicit call.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources
        /// </summary>
        /// <param name="disposing"><c>true</c> to release both managed and unmanaged resources; 
        /// <c>false</c> to release only unmanaged resources.</param>
        protected virtual void Dispose(bool disposing)
        {
            // Repeated Dispose calls do nothing.
            if (this.disposed)
            {
                return;
            }

            if (disposing)
            {
                this.Finish();
            }

            this.disposed = true;
        }

        /// <summary>
        /// Destructor
        /// </summary>
        ~GIFEncoder()
        {
            this.Dispose(false);
        }
    }
}
