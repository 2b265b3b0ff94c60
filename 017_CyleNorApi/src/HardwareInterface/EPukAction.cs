#region Using directives


#endregion

namespace CyleNor.Api.HardwareInterface
{
    #region EPukAction enumeration

    /// <summary>
    /// Puk identifiers for different puk related functions.
    /// </summary>
    enum EPukAction : byte
    {
        /// <summary>
        /// GSI:Puk:s.
        /// set plan Puk code
        /// </summary>
        Set = 0x73,

        /// <summary>
        /// GSI:Puk:c.
        /// check Puk code before service operations
        /// </summary>
        Check = 0x63,

        /// <summary>
        /// GSI:Puk:g.
        /// get Puk activation state
        /// </summary>
        Get = 0x67
    }

    #endregion
}
