/*
 * Gives the log and serial communication file locations, plus GetScreenShotImage returning a
 * string.
 */
namespace Falcon.Core.Interfaces
{
    public interface IDiagnosticFiles
    {
        string LogFileLocation { get;}

        string SerialCommunicationFileLocation { get; }

        string GetScreenShotImage();
    }
}
