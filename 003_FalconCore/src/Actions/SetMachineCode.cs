/*
 * Keeps a per-installation machine code in machine_code.txt in the secret data directory. The file
 * is created with a fresh GUID only when it is missing, so the code stays the same across runs.
 * GetMachineCode makes sure the file exists before reading it, and the nested handler creates it
 * at application startup.
 */
using System;
using System.IO;
using Falcon.Core.Engine;
using Falcon.Core.Events;
using Falcon.Core.Interfaces;

namespace Falcon.Core.Actions
{
    public class SetMachineCode : IGetMachineCode
    {
        private readonly ITextFileUtility _textFileUtility;
        private readonly IProvideVersionInformation _versionInformation;

        public SetMachineCode(ITextFileUtility textFileUtility, IProvideVersionInformation versionInformation)
        {
            _textFileUtility = textFileUtility;
            _versionInformation = versionInformation;
        }

        /// <summary>
        /// Does the same as SetInitialMachineCode.
        /// </summary>
        public void Handle(ApplicationStartup args)
        {
            WriteMachineCodeToFile();
        }

        private void WriteMachineCodeToFile()
        {
            var filePath = GetMachineCodePath();
            // An existing file is never overwritten.
            if(!_textFileUtility.Exists(filePath))
                _textFileUtility.WriteAllText(filePath,Guid.NewGuid().ToString());
        }

        private string GetMachineCodePath()
        {
            return Path.Combine(_versionInformation.SecretDataDirectory, "machine_code.txt");
        }

        public string GetMachineCode()
        {
            WriteMachineCodeToFile();
            // Returns the file text as stored, which is a 36-character hyphenated GUID string when
            // this class created the file.
            return _textFileUtility.ReadAllText(GetMachineCodePath());
        }

        public void SetInitialMachineCode()
        {
            WriteMachineCodeToFile();
        }

        public class ApplicationStartupHandler : Handles<ApplicationStartup>
        {
            private readonly IGetMachineCode _machineCode;

            public ApplicationStartupHandler(IGetMachineCode machineCode)
            {
                _machineCode = machineCode;
            }
            public void Handle(ApplicationStartup args)
            {
                _machineCode.SetInitialMachineCode();
            }
        }
    }
}
