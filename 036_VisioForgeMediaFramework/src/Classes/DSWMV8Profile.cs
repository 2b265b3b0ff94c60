/*
 * Holds a profile's description, name and GUID identifier.
 */
using System;

namespace VisioForge.MediaFramework.Classes
{
    public class DSWMV8Profile
    {
        public string Description { get; set; }

        public Guid ID { get; set; }

        public string Name { get; set; }
    }
}
