namespace VisioForge.MediaFramework.Classes
{
    using System;

    public partial class DSCatFilter
    {
        /// <summary>
        /// The filter named <paramref name="name"/> in <paramref name="filterCategory"/>, as the player's Slave creates
        /// its custom decoder.
        /// </summary>
        public DSCatFilter(Guid filterCategory, string name)
            : this()
        {
            this.FilterCategory = filterCategory;
            this.Name = name;
        }
    }
}
