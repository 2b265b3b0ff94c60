namespace CyleNor.Api.CommandInterface
{
    /// <summary>
    /// Token kinds under the names the command classes test them with.
    /// </summary>
    internal static class ETokenType
    {
        /// <summary>
        /// A single letter that selects a mode, such as the R or S of "im R"; the lexer reads it as
        /// a bare word.
        /// </summary>
        public const ETokenKind ENUM = ETokenKind.cmd;
    }
}
