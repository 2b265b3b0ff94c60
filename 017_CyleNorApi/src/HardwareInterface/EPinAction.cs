#region Using directives


#endregion

namespace CyleNor.Api.HardwareInterface
{
    #region EPinAction enumeration

    /// <summary>
    /// Pin identifiers for different pin related functions.
    /// Required by the Pin command.
    /// </summary>
    enum EPinAction : byte
    {
        /// <summary>
        /// GSI:Pin:s.
        /// Used to set or reset the pin code in the device.
        /// </summary>
        Set = 0x73,

        /// <summary>
        /// GSI:Pin:c.
        /// Used to reset the pin errors.
        /// </summary>
        Check = 0x63,

        /// <summary>
        /// GSI:Pin:x.
        /// Used to get the sensors current security state.
        /// </summary>
        Status = 0x78,

        /// <summary>
        /// GSI:Pin:g.
        /// Get security state.
        /// </summary>
        Get = 0x67
    }

    #endregion
}
