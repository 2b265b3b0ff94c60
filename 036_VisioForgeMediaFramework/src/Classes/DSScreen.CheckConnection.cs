namespace VisioForge.MediaFramework.Classes
{
    using DirectShowLib;

    public partial class DSScreen
    {
        /// <summary>
        /// Gets a value indicating whether the renderer's input is connected, as the player's Slave checks each
        /// screen after connecting it.
        /// </summary>
        public bool CheckConnection(IFilterGraph2 filterGraph) => this.FilterConnected();
    }
}
