namespace VisioForge.Types
{
    using System.Collections.Generic;

    /// <summary>
    /// A detected face: its rectangle, the eyes, mouth and nose rectangles.
    /// </summary>
    public class CVFace
    {
        public VFRect Position { get; set; }

        public List<VFRect> Eyes { get; } = new List<VFRect>();

        public VFRect Mouth { get; set; }

        public VFRect Nose { get; set; }
    }
}
