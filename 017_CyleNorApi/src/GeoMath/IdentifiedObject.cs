using System;

namespace CyleNor.Api.GeoMath
{
    /// <summary>
    /// Abstract base class <see cref="IdentifiedObject"/>.
    /// </summary>
    public abstract class IdentifiedObject
    {
        /// <summary>
        /// The identification to provide unique identifications for instances of <see cref="IdentifiedObject"/>.
        /// </summary>
        private Guid _Id;

        /// <summary>
        /// Creates a new instance of <see cref="IdentifiedObject"/>.
        /// </summary>
        public IdentifiedObject()
        {
            // Identity comes from a fresh Guid. Two objects with the same field values are never
            // equal, and a MemberwiseClone copy shares its source's id and so is equal to it.
            _Id = Guid.NewGuid();
        }

        /// <summary>
        /// Serves a hash function for this <see cref="IdentifiedObject"/>.
        /// </summary>
        /// <returns>A hash code for the current <see cref="IdentifiedObject"/>.</returns>
        public override int GetHashCode()
        {
            return _Id.GetHashCode();
        }

        /// <summary>
        /// Determines whether the given <see cref="Object"/> is equal to the current <see cref="IdentifiedObject"/>.
        /// </summary>
        /// <param name="p_Obj">The <see cref="Object"/> to compare with the current <see cref="IdentifiedObject"/>.</param>
        /// <returns><c>true</c> if the specified <see cref="Object"/> is equal to the current <see cref="IdentifiedObject"/>; otherwise, <c>false</c>.</returns>
        public override bool Equals(object p_Obj)
        {
            var idObj = p_Obj as IdentifiedObject;
            if (idObj == null)
            {
                return false;
            }

            // This goes to the typed overload, which is virtual, so subclasses that override it
            // also govern Equals(object).
            return Equals(idObj);
        }

        /// <summary>
        /// Determines whether the given <see cref="IdentifiedObject"/> is equal to the current <see cref="IdentifiedObject"/>.
        /// </summary>
        /// <param name="p_IdentifiedObject">The <see cref="IdentifiedObject"/> to compare with the current <see cref="IdentifiedObject"/>.</param>
        /// <returns><c>true</c> if the specified <see cref="IdentifiedObject"/> is equal to the current <see cref="IdentifiedObject"/>; otherwise, <c>false</c>.</returns>
        public virtual bool Equals(IdentifiedObject p_IdentifiedObject)
        {
            return (p_IdentifiedObject != null && _Id.Equals(p_IdentifiedObject._Id));
        }
    }
}
