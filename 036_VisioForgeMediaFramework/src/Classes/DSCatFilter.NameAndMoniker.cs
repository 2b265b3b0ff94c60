namespace VisioForge.MediaFramework.Classes
{
    using System;

    /// <summary>
    /// The names the capture slave gives a category filter: the filter's name, and its moniker, set either as the
    /// category to look the name up in or as the name itself.
    /// </summary>
    public partial class DSCatFilter
    {
        public string FilterName
        {
            get => this.Name;
            set => this.Name = value;
        }

        public object Moniker
        {
            get => this.FilterCategory;
            set
            {
                if (value is Guid category)
                {
                    this.FilterCategory = category;
                }
                else if (value is string name)
                {
                    this.Name = name;
                }
            }
        }
    }
}
