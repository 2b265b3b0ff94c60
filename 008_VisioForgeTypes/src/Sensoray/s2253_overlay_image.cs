namespace VisioForge.Types.Sensoray
{
    /// <summary>
    /// The four sbyte fields pack into 4 bytes ahead of the int offsets.
    /// </summary>
    public struct s2253_overlay_image
    {
        public sbyte id; // unique id for this image or OSD entry
        public sbyte transparent; // transparency: 1 = bitmap's transparent color, 0 = not transparent
        public sbyte update; // write-only bit, can be used on SetOverlayImage after initial image creation to update the data and visibility of this ovl
        public sbyte reserved;
        public int xOffset; // x position offset from either top left or bottom right corner
        public int yOffset; // y position offset from either top left or bottom right corner
        /// <summary>
        /// Bytes in the ARGB buffer at 4 per pixel. For example, a 100 x 20 image needs 8000.
        /// </summary>
        public uint length; // length of argb data in bytes (used in SetOverlayImage only)
    }
}
