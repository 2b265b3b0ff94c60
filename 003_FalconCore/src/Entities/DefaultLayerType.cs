/*
 * Defines a fixed set of three layer types, each pairing a stored type code with a display name
 * and a file name prefix. The static constructor creates the shared instances once, and lookups
 * match on the type code.
 */
using System.Collections.Generic;
using System.Linq;

namespace Falcon.Core.Entities
{
    public class DefaultLayerType
    {
        public static DefaultLayerType Custom { get; protected set; }
        public static DefaultLayerType Boat { get; protected set; }
        public static DefaultLayerType Awning { get; protected set; }

        static DefaultLayerType()
        {
            Custom = new DefaultLayerType {DisplayName = "Custom", LayersType = "CUSTOM",FileNamePrefix = ""};
            Boat = new DefaultLayerType { DisplayName = "Boat", LayersType = "BOAT",FileNamePrefix = "boats_" };
            Awning = new DefaultLayerType { DisplayName = "Awning", LayersType = "AWNING" , FileNamePrefix = "awning_"};
    
        }

        /// <summary>
        /// Builds a new list on each call, in the order Custom, Boat, Awning.
        /// </summary>
        public static List<DefaultLayerType>  GetTypes()
        {
            return new List<DefaultLayerType> { Custom,Boat,Awning };
        }


        /// <summary>
        /// Matches LayersType exactly and case-sensitively, so an unknown name such as "boat" makes
        /// First throw InvalidOperationException.
        /// </summary>
        public static DefaultLayerType GetDefaultLayerType(string defaultLayerTypeName)
        {
            List<DefaultLayerType> types = GetTypes();
            return types.First(x => x.LayersType == defaultLayerTypeName);
        }

        public string LayersType { get; set; }

        public string DisplayName { get; set; }

        public string FileNamePrefix { get; set; }
    }

}
