#region Using directives


#endregion

namespace CyleNor.Api.HardwareInterface
{
    #region ERemoteControlKeyAction enumeration

    /// <summary>
    /// Current action of the CyleNor remote control keys.
    /// </summary>
    public enum ERemoteControlKeyAction
    {
	    /// <summary>
	    /// Remote control key has been pressed.
	    /// </summary>
	    Down,

	    /// <summary>
	    /// Remote control key was released.
	    /// </summary>
	    Up
    };

    #endregion
}
