using CyleNor.Api.AsyncSubsystem;
using System;

#if !LHT
namespace CyleNor.Api.Communication
#else
namespace CyleNor.Api.CommunicationStation
#endif
{
    /// <summary>
    /// Exception of the communication layer.
    /// </summary>
    internal class CExceptionCommunication : ExceptionError
    {
        public CExceptionCommunication(): base((Exception)null)
        {
        }

        public CExceptionCommunication(Exception innerException): base(innerException)
        {
        }
    }
}
