namespace VisioForge.MediaFramework.Classes
{
    /// <summary>
    /// What the capture engine adds to the base filter.
    /// </summary>
    public partial class DSBaseFilter
    {
        /// <summary>
        /// Frees the module a locally loaded filter came from, which <c>Clear(null)</c> keeps;
        /// called after Clear, once the filter itself is released.
        /// </summary>
        public void Release()
        {
            this.ClearDLLHandle();
        }
    }
}
