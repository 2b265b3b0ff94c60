/*
 * Unpacks an archive by running 7z.exe from the program's current directory as a hidden child
 * process and waiting for it to finish.
 */
using System;
using System.Diagnostics;
using System.IO;
using Falcon.Core.Diagnostics;

namespace Falcon.Core.Interfaces
{
    public class ZipUtility: IZipUtility
    {
        private readonly IProvideVersionInformation _versionInformation;
        private readonly IDiagnosticsLogger _logger;
        
        public ZipUtility(IProvideVersionInformation versionInformation, IDiagnosticsLogger logger)
        {
            _versionInformation = versionInformation;
            _logger = logger;
        }

        public void UnzipFiles(string zipFile, string outputDirectory)
        {
            var baseUrl = _versionInformation.CurrentDirectory;
            var fileToUnzip = new FileInfo(zipFile);

            var myProcess = new Process();
            // The archive is passed by bare name, so the process must start in the archive's own
            // folder to find it.
            myProcess.StartInfo.WorkingDirectory = fileToUnzip.Directory.FullName;
            myProcess.StartInfo.FileName = baseUrl + "\\7z.exe";
            
            // The x command keeps folder paths from the archive, and -aoa overwrites existing
            // files without asking, so no prompt stalls the hidden process.
            myProcess.StartInfo.Arguments = string.Format("x \"{0}\" -o\"{1}\" -aoa", fileToUnzip.Name, outputDirectory);
            myProcess.StartInfo.CreateNoWindow = true;
            myProcess.StartInfo.UseShellExecute = false;
            myProcess.StartInfo.RedirectStandardOutput = true;
            myProcess.Start();

            // Output is drained before WaitForExit, because a full output buffer could otherwise
            // block the child while this thread waits.
            myProcess.StandardOutput.ReadToEnd();
            myProcess.WaitForExit();

            if(myProcess.ExitCode != 0)
                throw  new Exception("7Zip Exited with exit code "+ myProcess.ExitCode);
          
               
        }
    }
}
