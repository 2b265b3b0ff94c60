#region Using directives


#endregion

namespace CyleNor.Api.CommandInterface
{
    #region ETokenKind enumeration

    /// <summary>
    /// Defines the CyleNor protocol token of the response messages from the
    /// device. Alternatively, the token may define a CyleNor protocol command.
    /// </summary>
    public enum ETokenKind
    {
        /// <summary>
        /// This token represent a command in the CyleNor protocol.
        /// </summary>
        cmd,

        /// <summary>
        /// This token indicates the correct processing of the CyleNor command which was given.
        /// The token may bind one or several additional return values.
        /// </summary>
        ok,

        /// <summary>
        /// This token indicates a faulty processing of the CyleNor command which was given.
        /// The token may bind an additional token which provides detailed information 
        /// about the error.
        /// </summary>
        error,

        /// <summary>
        /// This token indicates the end of the messages from the device.
        /// This token must only be given once, at the end of each answer.
        /// </summary>
        trm,

        /// <summary>
        /// This token represents a value of type real.
        /// </summary>
        real,

        /// <summary>
        /// This represents a sequence of character values.
        /// </summary>
        str,

        /// <summary>
        /// This token represents a value of type integer.
        /// </summary>
        integer,

        /// <summary>
        /// This token separates message segments and tokens.
        /// This token must be given between each command and token in the message.
        /// </summary>
        sep,

        /// <summary>
        /// A bare word given as a command parameter, such as the resolution letter of "is N".
        /// </summary>
        String = cmd
    };

    #endregion
}
