/*
 * Stores a source and destination plane pair describing a laser move, plus extensions that apply
 * it by rotating between the two planes with an Eyeshot Transformation. Points go through
 * RepositionPoint; entities go through CreateTranformation and RepositionEntity, which round-trips
 * them through Eyeshot entities.
 */
using System;
using devDept.Geometry;
using Falcon.Core.Geometry.EyeshotConversion;

namespace Falcon.Core.Entities.CAD
{ 
    [Serializable]
    public class RepositionLaser
    {
        public RepositionLaser()
        {

        }

        public RepositionLaser(CADPlane sourcePlane, CADPlane destinationPlane)
        {
            SourcePlane = sourcePlane;
            DestinationPlane = destinationPlane;
        }

        public CADPlane SourcePlane { get; set; }

        public CADPlane DestinationPlane { get; set; }
    }

    public static class RepositionLaserExtensions
    {
        public static CADPoint RepositionPoint(this CADPoint source, RepositionLaser repo)
        {
            var sourcePlane = repo.SourcePlane.Points.ToEyeshotPlane();
            var destinationPlane = repo.DestinationPlane.Points.ToEyeshotPlane();

            var transform = new Transformation();
            // Rotates from the destination plane to the source plane, the reverse of the order
            // CreateTranformation uses for entities.
            transform.Rotation(destinationPlane, sourcePlane);

            var point3D = (Point3D)source.ToEyeshotPoint();
            point3D.TransformBy(transform);

            return point3D.ToCADPoint();
        }

        public static CADEntity RepositionEntity(this CADEntity source, RepositionLaser repo)
        {
            var transform = CreateTranformation(repo);
            return RepositionEntity(source, transform);
        }

        public static Transformation CreateTranformation(this RepositionLaser repo)
        {
            var sourcePlane = repo.SourcePlane.Points.ToEyeshotPlane();
            var destinationPlane = repo.DestinationPlane.Points.ToEyeshotPlane();

            var transform = new Transformation();
            // Maps the source plane onto the destination plane; the result can be reused for many
            // entities through the Transformation overload.
            transform.Rotation(sourcePlane, destinationPlane);
            return transform;
        }

        public static CADEntity RepositionEntity(this CADEntity source, Transformation transform)
        {
            var eEntity = source.ToEyeshotEntity();
            eEntity.TransformBy(transform);
            var reposition = eEntity.ToCADEntity();
            
            // The layer id is carried over from the source onto the converted result.
            reposition.LayerId = source.LayerId;
            
            return reposition;
        }
    }
}
