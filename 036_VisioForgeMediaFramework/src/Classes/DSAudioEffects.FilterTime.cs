namespace VisioForge.MediaFramework.Classes
{
    /// <summary>
    /// What the editor adds to the audio effects filter of a stream.
    /// </summary>
    public partial class DSAudioEffects
    {
        /// <summary>
        /// Sets the time window (ms) of the kept effect at index; an index outside the list changes nothing.
        /// </summary>
        public void Filters_SetTime(int index, int startTime, int stopTime)
        {
            if (index < 0 || index >= this.filters.Count)
            {
                return;
            }

            this.filters[index].StartTime = startTime;
            this.filters[index].StopTime = stopTime;
        }
    }
}
