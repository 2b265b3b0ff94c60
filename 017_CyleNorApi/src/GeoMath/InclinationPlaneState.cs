#region Using directives

using System;

#endregion

namespace CyleNor.Api.GeoMath
{
    #region InclinationPlaneState enumeration

    /// <summary>
    /// Describes internal state of hold inclination plane. 
    /// </summary>
    public enum InclinationPlaneState
    {
        /// <summary>
        /// Current measurement is up to date.
        /// </summary>
        UpToDate,

        /// <summary>
        /// Plane has not been changed since previous storage operation.
        /// </summary>
        Identical,

        /// <summary>
        /// Hold plane is obsolete and should not be used any more.
        /// </summary>
        Obsolete,

        /// <summary>
        /// Plane has been changed since last storage operation.
        /// </summary>
        Changed,

        /// <summary>
        /// State of plane is not defined.
        /// </summary>
        Undefined,

        /// <summary>
        /// Plane holding is disabled.
        /// </summary>
        Disabled,

        /// <summary>
        /// A measurement has been excluded from inclination determination.
        /// </summary>
        Unstable  
    };

    #endregion
}
