namespace VisioForge.MediaFramework.Classes
{
    public partial class DSNDISourceFilter
    {
        /// <summary>
        /// Sets the source's address, as <see cref="URL"/>.
        /// </summary>
        public void SetSourceURI(string uri)
        {
            this.URL = uri;
        }
    }
}
