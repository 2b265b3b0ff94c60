/*
 * Represents a point fixture on a wall. It stores the measured point and its distances from the
 * wall start and from the floor, along with a type and comment that ORDFileWriter writes out.
 * Create finds the distances by projecting the measured point onto the floor plane. Contains
 * matches a point entity against the measured point within a small tolerance.
 */
using System;
using System.Collections.Generic;
using Falcon.Core.Entities.CAD;
using devDept.Geometry;
using devDept.Eyeshot.Entities;
using Falcon.Core.Entities;
using Falcon.Core.Geometry.EyeshotConversion;

namespace Falcon.Core.ORD
{
    [Serializable]
    public class ORDFixture
    {
        /// <summary>
        /// Wraps PointOnWall in a new CADMeasuredPoint on each call, tagged with CurrentLayerId.
        /// </summary>
        public IEnumerable<CADEntity> GetEntities()
        {
            return new List<CADEntity>() { new CADMeasuredPoint(PointOnWall) { LayerId = CurrentLayerId } };
        }

        public void SetVisible(bool visibility)
        {
            PointOnWall.Visible = visibility;
        }

        public string Comment { get; set; }


        /// <summary>
        /// Uses only the first measured point and leaves FixtureType at its default. For a point at
        /// (300,0,900) over a floor at Z 0, on a wall starting at the origin, the distance from the
        /// floor is 900 and the distance from the left is 300.
        /// </summary>
        public static ORDFixture Create(List<CADPoint> measuredPoints, ORDWall selectedWall, CADPlane getFloorPlane)
        {
            var returnValue = new ORDFixture();
            
            var pointOnFloor = measuredPoints[0].ToEyeshotPoint().ProjectToPlane(getFloorPlane.Points.ToEyeshotPlane()).ToCADPoint();
            var distanceFromLeftWall = pointOnFloor.DistanceFrom(selectedWall.FloorLine.Point1);
            var distanceFromFloor = pointOnFloor.DistanceFrom(measuredPoints[0]);

            returnValue.PointOnWall = measuredPoints[0];
            returnValue.DistanceFromFloor = distanceFromFloor; 
            returnValue.DistanceFromLeft = distanceFromLeftWall;

            return returnValue;
        }

        public CADPoint PointOnWall { get; set; }
        public double DistanceFromFloor { get; set; }
        public double DistanceFromLeft { get; set; }
        public ORDFixtureType FixtureType { get; set; }
        public string CurrentLayerId { get; set; }

        /// <summary>
        /// Only CADPoint entities can match, and only when they lie within 0.0001 of PointOnWall.
        /// </summary>
        public bool Contains(CADEntity entity)
        {
            var castEntity = entity as CADPoint;
            if (castEntity == null)
                return false;

            return Math.Abs(castEntity.DistanceFrom(PointOnWall)) < .0001;
        }
    }
}
