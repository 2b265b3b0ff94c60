using System;
using System.Collections.Generic;
using Falcon.Core.Entities.CAD;

namespace Falcon.Core.ORD
{
    /// <summary>
    /// Ordered set of walls; list order decides wall numbering.
    /// </summary>
    [Serializable]
    public class ORDWallGroup
    {
        public List<ORDWall> Walls { get; set; }

        public ORDWallGroup()
        {
            Walls = new List<ORDWall>();
        }

        /// <summary>
        /// Gets all of the wall entities for this wall group.
        /// </summary>
        /// <returns>A list of all of the wall entities.</returns>
        public IEnumerable<CADEntity> GetEntities()
        {
            var entities = new List<CADEntity>();
            // Walls are renumbered from 1 in list order on every call, so removing or reordering a
            // wall changes the labels of those after it.
            var num = 1;
            foreach (var wall in Walls)
            {
                wall.WallNumber = num;
                entities.AddRange(wall.GetEntities());
                num++;
            }

            return entities;
        }

        /// <summary>
        /// Sets all wall entities to be visible.
        /// </summary>
        /// <param name="visibility">Visibility.</param>
        public void SetVisible(bool visibility)
        {
            foreach (var wall in Walls)
            {
                wall.SetVisible(visibility);
            }
        }
    }
}
