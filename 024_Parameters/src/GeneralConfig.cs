/*
 * Holds general application settings, read once in the constructor from the GeneralConfig section
 * through the inherited ReadStringValue and ReadBooleanValue helpers. It also holds paths built
 * from the working directory and the local application data folder. Most properties are read-only
 * snapshots of those constructor reads. The sound and hide flags change only in memory, while the
 * user ID and activation code setters also write back through WriteStringValue. The temp,
 * update-archive and unzip paths are rebuilt on every get rather than cached.
 */
using System;
using System.IO;

namespace Parameters
{
	/// <summary>
	/// General Configurations
	/// </summary>
	public class GeneralConfig : ConfigBase
	{
		#region variable declarations
		/// <summary>
		/// Captured once from the process working directory, so it reflects whatever directory was
		/// current when this object was built, not later changes.
		/// </summary>
		string m_appPath;
		string m_mainAppPath;
		/// <summary>
		/// Stored exactly as read; DataFileName joins it to TempPath on each get.
		/// </summary>
		string m_dataFileName;
		bool m_soundRecFlag;
		bool m_playHideFlag;
		string m_UpdateRequestHead;
		string m_UpdateHost;
		string m_UpdateUri;
		string m_UpdateContentType;
		string m_UpdateMethod;
		string m_UpdateSCode;
		string m_UpdateVersion;
		string m_AboutUsUrl;
		string m_CopyRightUserID;
		string m_CopyRightActiveCode;
		string m_LicenseFile;
		string m_HelpFile;
		#endregion

		#region configuration properties
		public string AppPath
		{
			get {return m_appPath;}
		}


		public string MainAppPath
		{
			get {return m_mainAppPath;}
		}


		/// <summary>
		/// Temporary path for writing data & using app
		/// Returned path format: C:\Documents and Settings\[User Name]\Local Settings\Application Data\dalveria\Tshow\Temp
		/// </summary>
		public string TempPath
		{
			get
			{
				// Nested Path.Combine calls insert separators between the four parts, so the
				// result ends at the Temp folder with no trailing separator.
				string strDocPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData);
				return Path.Combine((Path.Combine((Path.Combine(strDocPath, "dalveria")), "Tshow")), "Temp");
			}
		}

		/// <summary>
		/// Temporary path for writing data & using app
		/// Returned path format: C:\Documents and Settings\[User Name]\Local Settings\Application Data\dalveria\Tshow\Update.zip
		/// </summary>
		public string UpdateDownloadFile
		{
			get
			{
				// Same base folders as TempPath, but the last part names the archive file itself
				// rather than a folder.
				string strDocPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData);
				return Path.Combine((Path.Combine((Path.Combine(strDocPath, "dalveria")), "Tshow")), "Update.zip");
			}
		}

		/// <summary>
		/// Temporary path for writing data & using app
		/// Returned path format: C:\Documents and Settings\[User Name]\Local Settings\Application Data\dalveria\Tshow\Update
		/// </summary>
		public string UnZipDownloadPath
		{
			get
			{
				string strDocPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData);
				return Path.Combine((Path.Combine((Path.Combine(strDocPath, "dalveria")), "Tshow")), "Update");
			}
		}

		public string DataFileName
		{
			get
			{
				// Plain concatenation with no separator inserted, and TempPath has none at its
				// end, so the stored name must begin with one; for example a stored "\data.tmp"
				// yields ...\Tshow\Temp\data.tmp.
				return TempPath+ m_dataFileName;
			}
		}

		public bool SoundRecFlag
		{
			get{return m_soundRecFlag;}
			// This setter writes nothing back, so a GeneralConfig built later reads the stored
			// flag again.
			set{m_soundRecFlag = value;}
		}
		

		public bool PlayHideFlag
		{
			get{return m_playHideFlag;}
			set{m_playHideFlag = value;}
		}
		

		public string RequestHead
		{
			get{return m_UpdateRequestHead;}
		}
		

		public string UpdateHost
		{
			get{return m_UpdateHost;}
		}
		

		public string UpdateUri
		{
			get{return m_UpdateUri;}
		}
		

		public string UpdateContentType
		{
			get{return m_UpdateContentType;}
		}
		

		public string UpdateMethod
		{
			get{return m_UpdateMethod;}
		}
		

		public string UpdateSCode
		{
			get{return m_UpdateSCode;}
		}
		

		public string UpdateVersion
		{
			get{return m_UpdateVersion;}
		}


		public string AboutUsUrl
		{
			get{return m_AboutUsUrl;}
		}
		

		public string CopyRightUserID
		{
			set
			{
				// The value is written out before the field changes, so if the write throws, the
				// field keeps its old value; a null value throws at ToString before anything is
				// written.
				WriteStringValue("GeneralConfig", "UserID", value.ToString());
				m_CopyRightUserID = value;
			}
			get{return m_CopyRightUserID;}
		}
		

		public string CopyRightActiveCode
		{
			set
			{
				WriteStringValue("GeneralConfig", "ActiveCode", value.ToString());
				m_CopyRightActiveCode = value;
			}
			get{return m_CopyRightActiveCode;}
		}


		public string LicenseFile
		{
			// Unlike the constructor, the setter stores the value as given without prefixing
			// m_appPath, so callers pass the full path.
			set {m_LicenseFile = value;}
			get {return m_LicenseFile;}
		}


		public string HelpFile
		{
			set {m_HelpFile = value;}
			get {return m_HelpFile;}
		}
		#endregion

		#region constructor
		/// <summary>
		/// read configurations
		/// </summary>
		public GeneralConfig()
		{
			// If the working directory has no separator, LastIndexOf returns -1 and the Substring
			// below throws ArgumentOutOfRangeException; for C:\Apps\Tshow\bin the main path
			// becomes C:\Apps\Tshow.
			m_appPath = System.Environment.CurrentDirectory;
			// The main folder is the working directory's parent.
			m_mainAppPath = m_appPath.Substring(0,m_appPath.LastIndexOf(System.IO.Path.DirectorySeparatorChar));

			m_dataFileName = ReadStringValue("GeneralConfig", "TEMP_DATA_FILE");
			m_soundRecFlag = ReadBooleanValue("GeneralConfig", "SOUND_FLAG");
			m_playHideFlag = ReadBooleanValue("GeneralConfig", "PLAY_HIDE_FLAG");
			m_UpdateRequestHead = ReadStringValue("GeneralConfig", "UpdateRequestHead");
			m_UpdateHost = ReadStringValue("GeneralConfig", "UpdateHost");
			m_UpdateUri = ReadStringValue("GeneralConfig", "UpdateUri");
			m_UpdateContentType = ReadStringValue("GeneralConfig", "UpdateContentType");
			m_UpdateMethod = ReadStringValue("GeneralConfig", "UpdateMethod");
			m_UpdateSCode = ReadStringValue("GeneralConfig", "UpdateScode");
			m_UpdateVersion = ReadStringValue("GeneralConfig", "UpdateVersion");
			m_AboutUsUrl = ReadStringValue("GeneralConfig", "AboutUsUrl");

			m_CopyRightUserID = ReadStringValue("GeneralConfig", "UserID");
			m_CopyRightActiveCode = ReadStringValue("GeneralConfig", "ActiveCode");

			m_LicenseFile = ReadStringValue("GeneralConfig", "LicenseFile");
			// Concatenated, not combined: CurrentDirectory has no trailing separator except at a
			// drive root, so the stored name needs its own leading one.
			m_LicenseFile = m_appPath+m_LicenseFile;

			m_HelpFile = ReadStringValue("GeneralConfig", "HelpFile");
			m_HelpFile = m_appPath+m_HelpFile;
		}
		#endregion
	}
}
