namespace VisioForge.MediaFramework.GIFEncoder
{
    using System.Drawing;
    using System.IO;

    /// <summary>
    /// Opening the output file, and the blocks copied from each frame's single-image GIF.
    /// </summary>
    public partial class GIFEncoder
    {
        // GIF layout: 6 signature bytes, 7 logical screen descriptor bytes, then the global color
        // table whose size is given by the low 3 bits of the packed byte at offset 10.
        private const int ColorTableOffset = 13;

        internal partial class FrameInfo
        {
            public FrameInfo(Image image, double frameDelay, int xOffset, int yOffset)
            {
                this.Image = image;
                this.FrameDelay = frameDelay;
                this.XOffset = xOffset;
                this.YOffset = yOffset;
            }
        }

        /// <summary>
        /// Creates (or overwrites) the animated GIF file; it loops forever.
        /// </summary>
        public GIFEncoder(string filename)
        {
            this._outStream = new FileStream(filename, FileMode.Create, FileAccess.Write, FileShare.Read);
            this._writer = new BinaryWriter(this._outStream);
            this.Repeat = 0;
        }

        private static int ColorTableSize(Stream source)
        {
            source.Position = 10;
            int packed = source.ReadByte();
            return (packed & 0x80) != 0 ? 3 * (1 << ((packed & 0x07) + 1)) : 0;
        }

        /// <summary>
        /// Copies the global color table of the frame's GIF.
        /// </summary>
        private void WriteColorTable(Stream source, BinaryWriter dest)
        {
            int size = ColorTableSize(source);
            var table = new byte[size];
            source.Position = ColorTableOffset;
            source.Read(table, 0, size);
            dest.Write(table);
        }

        /// <summary>
        /// Writes the graphic control extension with the frame delay (in 1/100 s), keeping the
        /// transparency of the frame's own extension when it has one.
        /// </summary>
        private void WriteGraphicControlBlock(Stream source, BinaryWriter dest, double frameDelay)
        {
            source.Position = ColorTableOffset + ColorTableSize(source);
            var block = new byte[8];
            source.Read(block, 0, 8);
            bool present = block[0] == 0x21 && block[1] == 0xF9;

            dest.Write((byte)0x21); // extension introducer
            dest.Write((byte)0xF9); // graphic control label
            dest.Write((byte)4); // block size
            dest.Write((byte)(present ? (block[3] & 0x01) | 0x08 : 0x08)); // dispose: restore to background
            dest.Write((short)(frameDelay / 10)); // delay in hundredths of a second
            dest.Write(present ? block[6] : (byte)0); // transparent color index
            dest.Write((byte)0); // terminator
        }

        /// <summary>
        /// Writes the image descriptor at the offsets and the frame's image data; later frames carry
        /// their own palette as a local color table.
        /// </summary>
        private void WriteImageBlock(Stream source, BinaryWriter dest, bool includeColorTable, int x, int y, int width, int height)
        {
            int tableSize = ColorTableSize(source);
            long position = ColorTableOffset + tableSize;
            source.Position = position;
            if (source.ReadByte() == 0x21)
            {
                position += 8; // skip the frame's own graphic control extension
            }

            // The frame's own descriptor may carry a local color table (its palette) in place of
            // or besides the global one.
            source.Position = position + 9;
            int descriptorPacked = source.ReadByte();
            int localSize = (descriptorPacked & 0x80) != 0 ? 3 * (1 << ((descriptorPacked & 0x07) + 1)) : 0;

            dest.Write((byte)0x2C);
            dest.Write((short)x);
            dest.Write((short)y);
            dest.Write((short)width);
            dest.Write((short)height);

            if (localSize > 0)
            {
                dest.Write((byte)(0x80 | (descriptorPacked & 0x07)));
                var table = new byte[localSize];
                source.Position = position + 10;
                source.Read(table, 0, localSize);
                dest.Write(table);
            }
            else if (includeColorTable)
            {
                source.Position = 10;
                int packed = source.ReadByte();
                dest.Write((byte)(0x80 | (packed & 0x07))); // local color table of the same size
                this.WriteColorTable(source, dest);
            }
            else
            {
                dest.Write((byte)0);
            }

            // LZW code size and the data sub-blocks: the rest of the frame's GIF without its trailer.
            source.Position = position + 10 + localSize;
            var data = new byte[source.Length - source.Position - 1];
            source.Read(data, 0, data.Length);
            dest.Write(data);
        }
    }
}
