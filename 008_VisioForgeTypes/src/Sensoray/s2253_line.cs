namespace VisioForge.Types.Sensoray
{
    /// <summary>
    /// Line from (x1, y1) to (x2, y2). argb packs alpha, red, green and blue into one int.
    /// </summary>
    public struct s2253_line
    {
        public int x1, y1, x2, y2;
        public int width; // thickness of line
        public int argb; // color
    }
}
