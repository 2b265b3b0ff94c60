/*
 * Lazily creates one shared wrapper around the INI file named by Constants.CONFIG_FILE_NAME in the
 * directory of the assembly containing this code, and passes each section and key read or write
 * straight through to it.
 */
using System.IO;
using System.Reflection;
using Util;

namespace Parameters
{
    public class Config
    {
        private IniFile _iniFile = null;
        private static Config _this = null;

        private Config(string iniFile)
        {
            if (!File.Exists(iniFile))
            {
                throw new IOException("INI文件不存在！");
            }
            
            _iniFile = new IniFile(iniFile);
        }

        public static Config Instance
        {
            get
            {
                if (_this == null)
                {
                    string exeFile = Assembly.GetExecutingAssembly().Location;
                    string dir = Path.GetDirectoryName(exeFile);
                    string iniFile = Path.Combine(dir, Constants.CONFIG_FILE_NAME);
                    // If the constructor throws because the file is missing, _this stays null, so
                    // each later Instance access retries and throws again until the file appears.
                    _this = new Config(iniFile);
                }
                return _this;
            }
        }

        public string Read(string section, string key)
        {
            return this._iniFile.Read(section, key);
        }

        public void Write(string section, string key, string value)
        {
            this._iniFile.Write(section, key, value);
        }
    }
}
