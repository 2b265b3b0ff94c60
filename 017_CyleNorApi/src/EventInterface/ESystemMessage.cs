#region Using directives


#endregion

namespace CyleNor.Api.EventInterface
{
    #region ESystemMessage enumeration

    /// <summary>
    /// Indicates the severity of a <see cref="CSystemMessageEvent"/> .
    /// </summary>
    public enum ESystemMessage
    {
        /// <summary>
        /// The message is an error.
        /// </summary>
        Error,

        /// <summary>
        /// The message is a warning.
        /// </summary>
        Warning,
    }

    #endregion
}
