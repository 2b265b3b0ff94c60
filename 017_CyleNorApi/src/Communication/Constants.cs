namespace CyleNor.Api.Communication
{
    /// <summary>
    /// commnunication specific constants
    /// </summary>
    internal static class Constants
    {
        /// <summary>
        /// carriage return (CR) character
        /// </summary>
        public const char TERM_CR = '\r';

        /// <summary>
        /// line feed (LF) character
        /// </summary>
        public const char TERM_LF = '\n';

        /// <summary>
        /// Holds the two-character carriage return and line feed sequence. It is static but not
        /// readonly or const, so any code can reassign it at runtime.
        /// </summary>
        public static string TERM_CRLF = new string(new char[] { TERM_CR, TERM_LF });

        /// <summary>
        /// IP address of loopback interface which is:
        /// 127.0.0.1
        /// </summary>
        public const string LOOPBACK_INTERFACE = "127.0.0.1";

        /// <summary>
        /// default size of receive buffer
        /// </summary>
        public const int RECV_BUFFER_SIZE      = 512;

        /// <summary>
        /// default size of TCP receive buffer on Socket
        /// </summary>
        public const int TCP_RECV_BUFFER_SIZE  = 65536;
        
        /// <summary>
        /// default size of UCP receive buffer on Socket
        /// </summary>
        public const int UDP_RECV_BUFFER_SIZE  = 65536;
    }
}
