namespace VisioForge.MediaFramework.Classes
{
    using System.Collections.Generic;

    /// <summary>
    /// A crossbar output: its index and name, its related output, the input it is routed to and the
    /// inputs that can be routed to it.
    /// </summary>
    public partial class VFCrossBarOutputPin
    {
        public int PinIndex { get; set; }

        public string Name { get; set; }

        public int RelatedPinIndex { get; set; }

        public int RoutedTo { get; set; }

        public List<VFCrossBarInputPin> InputPins { get; } = new List<VFCrossBarInputPin>();
    }
}
