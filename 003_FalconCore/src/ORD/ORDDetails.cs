/*
 * Holds the measured room for ORD drawing: a floor point, optional raw floor points, a ceiling
 * point and the wall groups drawn in the room. The entity methods walk every group and wall. They
 * flatten the walls' entities, pass visibility down, and either delete or relayer a whole wall
 * when its outline holds the entity, or otherwise hand the request to the wall. Floor and ceiling
 * planes are built on demand as horizontal planes at the stored points' heights, while the raw
 * floor plane keeps the measured points. ORDFileWriter reads an instance from the page under
 * DETAILS_KEY.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Falcon.Core.Entities;
using Falcon.Core.Entities.CAD;
using Falcon.Core.Geometry.EyeshotConversion;

namespace Falcon.Core.ORD
{
    [Serializable]
    public class ORDDetails : PersistableEntity, IContainEntities
    {
        public CADPoint FloorPoint { get; set; }
        /// <summary>
        /// Measured floor points, kept as measured; only the list constructor sets them, so they
        /// are null otherwise.
        /// </summary>
        public List<CADPoint> FloorPoints { get; set; }
        public CADPoint CeilingPoint { get; set; }
        public List<ORDWallGroup> WallGroups { get; set; }

        #region Contructors

        /// <summary>
        /// Leaves every point null, so GetFloorPlane and GetCelingPlane need FloorPoint and
        /// CeilingPoint assigned before they are called.
        /// </summary>
        public ORDDetails()
        {
            WallGroups = new List<ORDWallGroup>();
        }

        public ORDDetails(CADPoint floorPoint, CADPoint ceilingPoint)
        {
            FloorPoint = floorPoint;
            CeilingPoint = ceilingPoint;
            WallGroups = new List<ORDWallGroup>();
        }

        public ORDDetails(List<CADPoint> floorPoints, CADPoint ceilingPoint)
        {
            FloorPoints = floorPoints;

            // Builds a rotation from the plane through the measured floor points to the XY plane,
            // so the stored floor and ceiling points are expressed in a level frame.
            var floorPlane = FloorPoints.ToEyeshotPlane();
            var transform = new devDept.Geometry.Transformation();
            transform.Rotation(floorPlane, devDept.Geometry.Plane.XY);

            // Only the first floor point is carried over, and its rotated Z becomes the floor
            // height. The ceiling point gets the same transform so that the two heights are
            // measured in one frame.
            var newFloorPoint = FloorPoints.First().ToEyeshotPoint();
            newFloorPoint.TransformBy(transform);
            FloorPoint = newFloorPoint.ToCADPoint();


            var newCeilingPoint = ceilingPoint.ToEyeshotPoint();
            newCeilingPoint.TransformBy(transform);
            CeilingPoint = newCeilingPoint.ToCADPoint();

            WallGroups = new List<ORDWallGroup>();
        }

        #endregion

        #region IContainEntities implementation

        /// <summary>
        /// Concatenates each wall group's entities in group order into one new list.
        /// </summary>
        public IEnumerable<CADEntity> GetEntities()
        {
            var entities = new List<CADEntity>();
            foreach (var wallGroup in WallGroups)
            {
                entities.AddRange(wallGroup.GetEntities());
            }
            return entities;
        }

        public void SetVisible(bool visibility)
        {
            foreach (var wallGroup in WallGroups)
            {
                wallGroup.SetVisible(visibility);
            }
        }

        /// <summary>
        /// A wall whose outline holds the entity is removed whole. Every other wall in the group is
        /// asked to remove the entity from its own contents.
        /// </summary>
        public void RemoveEntity(CADEntity entity)
        {
            foreach (var wallGroup in WallGroups)
            {
                ORDWall selectedWall = null;
                foreach (var wall in wallGroup.Walls)
                {
                    if (wall.GetWallOutline().Contains(entity))
                    {
                        selectedWall = wall;
                    }
                    else
                    {
                        wall.RemoveEntity(entity);
                    }

                }

                // Removal waits until the inner loop ends, because changing Walls while it is
                // enumerated would throw. selectedWall is the last wall in the group whose outline
                // matched.
                if (selectedWall != null)
                {
                    wallGroup.Walls.Remove(selectedWall);
                }
            }

            // Groups left with no walls are dropped, so no empty group reaches the export.
            WallGroups.RemoveAll((x => x.Walls.Count == 0));
        }

        /// <summary>
        /// If the entity belongs to a wall's outline, the whole wall takes the layer; otherwise the
        /// wall looks for the entity among its own parts.
        /// </summary>
        public void UpdateEntityLayer(CADEntity entity, string layerId)
        {
            foreach (var wallGroup in WallGroups)
            {
                foreach (var wall in wallGroup.Walls)
                {
                    if (wall.GetWallOutline().Contains(entity))
                    {
                        wall.LayerId = layerId;
                    }
                    else
                    {
                        wall.UpdateEntityLayer(entity, layerId);
                    }
                }
            }
        }

        /// <summary>
        /// Returns null when no raw points were supplied, which is the case for every constructor
        /// except the list one.
        /// </summary>
        public CADPlane GetRawFloorPlane()
        {
            if (FloorPoints == null)
                return null;
            return new CADPlane(FloorPoints, "Floor");
        }

        public CADPlane GetFloorPlane()
        {
            var points = GetPlanePoints(FloorPoint);
            return new CADPlane(points, "Floor");
        }

        public CADPlane GetCelingPlane()
        {
            var points = GetPlanePoints(CeilingPoint);
            return new CADPlane(points, "Ceiling");
        }

        /// <summary>
        /// Three fixed, non-collinear XY positions at the given height define a plane parallel to
        /// XY. For example, a point with Z 2400 yields (0,0,2400), (10,10,2400) and (20,0,2400).
        /// </summary>
        private List<CADPoint> GetPlanePoints(CADPoint point)
        {
            var points = new List<CADPoint>()
            {
                new CADPoint(0,0, point.Z),
                new CADPoint(10, 10, point.Z),
                new CADPoint(20, 0, point.Z)
            };
            return points;
        }
        #endregion

        /// <summary>
        /// Key under which the page stores this object; each export section in ORDFileWriter
        /// fetches the details with it.
        /// </summary>
        public static string DETAILS_KEY = "ORD_DETAILS";


    }
}
