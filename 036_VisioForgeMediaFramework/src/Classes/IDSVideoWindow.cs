namespace VisioForge.MediaFramework.Classes
{
    /// <summary>
    /// Interface for DirectShow player
    /// </summary>
    public interface IDSVideoWindow
    {
        /// <summary>
        ///   Clears video window.
        /// </summary>
        void ClearVideoWindow();
    }
}
