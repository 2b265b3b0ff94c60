namespace VisioForge.Types.Sensoray
{
    /// <summary>
    /// The int flags take 0 or 1 as noted per field. Field order and sizes must match the native
    /// struct.
    /// </summary>
    public struct s2253_osd
    {
        public int osdOn; // state: 0: off, 1: on
        public int osdChan; // channel: 0: record/capute, 1: preview, 2: both
        public int osdBmp; // bitmap selector: 0: from disk, 1: static ram
        /// <summary>
        /// This is an int used as a boolean: nonzero applies the bitmap's transparent color.
        /// </summary>
        public int transparent; // transparency: true=bitmap's transparent color, false=not transparent   
        public int positionTop; // position: 0: top left, 1: bottom right
        public int ddmm; // dd/mm/yy format selection for date display: 0: mm/dd/yy, 1: dd/mm/yy
        public int year2; // 2 digit year display selection: 0: 4 digit year, 1: 2 digit year
        public int fraction; // tenths of seconds decimal point display selection: 0: no display, 1: 1 decimal place display 
        /// <summary>
        /// Fixed 80 bytes: 5 lines of 16 single-byte characters. Writes need unsafe code and must
        /// stay within the 80 bytes.
        /// </summary>
        unsafe public fixed sbyte line[5 * 16]; // raw text: up to 5 lines per 16 characters per line (use \n for newline)
        public int xOffset; // x position offset from either top left or bottom right corner
        public int yOffset; // y position offset from either top left or bottom right corner
    }
}
