/*
 * Reads and writes key values in an INI file through the Windows kernel32 profile-string
 * functions, with one file path fixed per instance. The constructor makes sure the file exists,
 * creating an empty one if needed, so Write and Read can be called right after construction. Both
 * methods throw NullReferenceException on null arguments before calling into the OS.
 */
using System.Text;
using System.Runtime.InteropServices;
using System.IO;

namespace Util {
    /// <summary>
    /// 配置文件
    /// </summary>
    public class IniFile {
        /// <summary>
        /// ini file name
        /// </summary>
        private string _iniFilename;

        /// <summary>
        /// WritePrivateProfileString
        /// </summary>
        /// <param name="section"></param>
        /// <param name="key"></param>
        /// <param name="val"></param>
        /// <param name="filePath"></param>
        /// <returns></returns>
        [DllImport( "kernel32" )]
        private static extern long WritePrivateProfileString( string section, string key, string val, string filePath );

        /// <summary>
        /// GetPrivateProfileString
        /// </summary>
        [DllImport( "kernel32" )]
        private static extern long GetPrivateProfileString( string section, string key, string def, StringBuilder retVal,
         int size, string filePath );

        /// <summary>
        /// 配置文件名称
        /// </summary>
        public IniFile( string iniFilename ) {
            if( iniFilename == null ) {
                throw new System.NullReferenceException();
            }
            if( !File.Exists( iniFilename ) ) {
                try {
                    // File.Create returns an open stream, and closing it at once lets the profile
                    // functions open the file later. An existing file is left untouched.
                    File.Create( iniFilename ).Close();
                } catch {
                    // Any failure to create the file is reported as this one IOException, without
                    // the original exception attached.
                    throw new System.IO.IOException( "无法创建INI文件" );
                }
            }
            _iniFilename = iniFilename;
        }

        /// <summary>
        /// Section Key Value
        /// </summary>
        public void Write( string section, string key, string value ) {
            if( section == null || key == null || value == null ) {
                throw new System.NullReferenceException();
            }
            WritePrivateProfileString( section, key, value, _iniFilename );
        }

        /// <summary>
        /// Read
        /// </summary>
        public string Read( string section, string key ) {
            if( section == null || key == null ) {
                throw new System.NullReferenceException();
            }
            // The 65535-character buffer limits how long a value Read can return. A longer value
            // is cut to fit the buffer.
            StringBuilder retVal = new StringBuilder( 65535 );
            // Passing null as the default makes a missing section or key produce an empty buffer,
            // so Read returns an empty string rather than null.
            GetPrivateProfileString( section, key, null, retVal, retVal.Capacity, _iniFilename );
            return retVal.ToString();
        }
    }
}
