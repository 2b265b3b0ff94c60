#region Using directives

using System;

#endregion

namespace CyleNor.Api.Communication
{
    #region MessageReceivedHandler

    /// <summary>
    /// Delegate for message reception events.
    /// </summary>
    /// <param name="p_Sender">The receiver instance that has received the message.</param>
    /// <param name="p_Message">The completely assembled and unmarshalled message received.</param>
    delegate void MessageReceivedHandler(object p_Sender,
        Message p_Message);
	
    #endregion
}
