/*
 * Domain event carrying a selected Eyeshot entity together with its closest point and closest
 * mouse point.
 */
using Falcon.Core.Engine;
using devDept.Eyeshot.Entities;
using devDept.Geometry;

namespace Falcon.Core.Events
{
    public class EyeshotEntitySelected:IDomainEvent
    {
        public Entity Entity { get; set; }
        public Point3D ClosestPoint { get; set; }
        public Point3D ClosestMousePoint { get; set; }
        

        /// <summary>
        /// The two-argument form also uses the closest point as the mouse point.
        /// </summary>
        public EyeshotEntitySelected(Entity entity, Point3D closest) : this(entity, closest, closest)
        {
        }

        public EyeshotEntitySelected(Entity entity, Point3D closest, Point3D closestMouse )
        {
            Entity = entity;
            ClosestPoint = closest;
            ClosestMousePoint = closestMouse;
        }
    }

    
}
