namespace VisioForge.MediaFramework.Classes
{
    /// <summary>
    /// A crossbar input: its index and name (the connector type, numbered when the crossbar has
    /// several of one type), its related input and, in an output's list, whether it can be routed
    /// there.
    /// </summary>
    public partial class VFCrossBarInputPin
    {
        public int PinIndex { get; set; }

        public string Name { get; set; }

        public int RelatedPinIndex { get; set; }

        public bool CanRoute { get; set; }

        /// <summary>
        /// The input's index on the crossbar, for an entry of an output's input list.
        /// </summary>
        public int RealPinIndex { get; set; }
    }
}
