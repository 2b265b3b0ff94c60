namespace VisioForge.MediaFramework.Classes
{
    /// <summary>
    /// A processing filter the user adds to the capture graph, by name.
    /// </summary>
    public partial class VFCustomProcessingFilter
    {
        public VFCustomProcessingFilter()
        {
        }

        public VFCustomProcessingFilter(string name)
        {
            this.Name = name;
        }

        public string Name { get; set; }
    }
}
