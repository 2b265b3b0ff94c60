#region Using directives

using System;

#endregion

namespace CyleNor.Api.AsyncSubsystem
{
    #region ErrorCallbackDelegate

    /// <summary>
    /// Defines the structure of the error callback delegate of an asynchronous method call.
    /// </summary>
    /// <param name="p_Name">The name of the async method call where the error occurred.</param>
    /// <param name="p_Exception">The error exception.</param>
    public delegate void ErrorCallbackDelegate(string p_Name, Exception p_Exception);

    #endregion
}
