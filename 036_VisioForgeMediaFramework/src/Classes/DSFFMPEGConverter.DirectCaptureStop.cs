namespace VisioForge.MediaFramework.Classes
{
    public partial class DSFFMPEGConverter
    {
        /// <summary>Ends the direct capture the converter runs (the capture slave's stop step); 0 when done.</summary>
        public int DirectCaptureStop()
        {
            this.Clear();
            return 0;
        }
    }
}
