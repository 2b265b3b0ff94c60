/*
 * Lists the DXF files available for a fixture type, looking in a folder for that type under the
 * user data directory taken from the version information. The result suits a selection list: a
 * None entry with a null value comes first, then one entry per file with its name as the display
 * text and its full path as the value. A missing folder is logged and yields only the None entry.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Falcon.Core.Diagnostics;
using Falcon.Core.Entities;
using Falcon.Core.Interfaces;

namespace Falcon.Core.ORD
{
    public class ProvideFixtureDXFFiles : IProvideFixtureDXFFiles
    {
        #region Constructos
        
        public ProvideFixtureDXFFiles(IDiagnosticsLogger logger, IProvideVersionInformation versionInformation)
        {
            _logger = logger;
            _versionInformation = versionInformation;
        }

        #endregion

        #region Interface impementation 
        
        public List<ValueDisplayPair> GetDXFFiles(ORDFixtureType fixtureType)
        {
            List<ValueDisplayPair> returnValue = new List<ValueDisplayPair>();
            // None always comes first, so the list is never empty and a caller can choose no file.
            returnValue.Add(new ValueDisplayPair() { Display = "None", Value = null });

            string folder = GetFolder(fixtureType);
            if (!Directory.Exists(folder))
            {
                _logger.WriteLog(String.Format("Unable to find direcotry {0} for fixture dxf files", folder));
                return returnValue;
            }

            // Only the top folder is searched, and files keep the order the file system returns.
            var files = Directory.GetFiles(folder, "*.dxf");
            foreach (var fileName in files)
            {
                var fileInfo = new FileInfo(fileName);
                returnValue.Add(new ValueDisplayPair() { Display = fileInfo.Name, Value = fileName });
            }

            return returnValue;
        }

        /// <summary>
        /// Appends the enum's name to the fixtures folder; for a type named X under C:\Data\, the
        /// result is C:\Data\fixtures\X.
        /// </summary>
        private string GetFolder(ORDFixtureType fixtureType)
        {
            return String.Format("{0}{1}",
                GetFixtureFolder(),
                fixtureType);
        }

        /// <summary>
        /// Uses plain concatenation, so UserDataDirectory needs a trailing separator. The result
        /// ends in a backslash, ready for GetFolder to append to.
        /// </summary>
        public string GetFixtureFolder()
        {
            return String.Format("{0}{1}\\", _versionInformation.UserDataDirectory, "fixtures");
        }
        #endregion

        #region Private members

        private readonly IDiagnosticsLogger _logger;
        private readonly IProvideVersionInformation _versionInformation;

        #endregion
    }
}
