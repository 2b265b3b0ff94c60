/*
 * Holds the SMTP settings in one shared instance and reads and writes them in the ini section
 * "Email". It also folds in the legacy "EMail" section and the SSLPort key.
 */
namespace ALROREN.Shared
{
	public class EmailSettings
	{
		public static readonly EmailSettings Instance = new EmailSettings();
		public string SMTPServer = "";
		public int SMTPPort = 25;
		public string FromAddress = "";
		public bool CopyEmailToFrom;
		public bool UseAuthentication;
		public string SMTPUserName;
		public string SMTPPassword;
		public bool SSLRequired;

		/// <summary>
		/// Each key falls back to the field's current value, so a later call over another section
		/// only overwrites keys present there. SSLPort replaces the port only when SSL is required
		/// and that key exists.
		/// </summary>
		void ReadINI(IniFile ini, string section)
		{
			SMTPServer = ini.GetValue(section, "SMTPServer", SMTPServer);
			SMTPPort = ini.GetValue(section, "SMTPPort", SMTPPort);
			FromAddress = ini.GetValue(section, "FromAddress", FromAddress);
			CopyEmailToFrom = ini.GetValue(section, "CopyEmailToFrom", CopyEmailToFrom);
			UseAuthentication = ini.GetValue(section, "UseAuthentication", UseAuthentication);
			SMTPUserName = ini.GetValue(section, "SMTPUsername", SMTPUserName);
			SMTPPassword = ini.GetValue(section, "SMTPPassword", SMTPPassword);
			SSLRequired = ini.GetValue(section, "SSLRequired", SSLRequired);
			if (SSLRequired && ini.KeyExists(section, "SSLPort")) SMTPPort = ini.GetValue(section, "SSLPort", SMTPPort);
		}

		/// <summary>
		/// The legacy section is read first and then removed. "Email" is read after it, so its
		/// values win.
		/// </summary>
		public void ReadINI(IniFile ini)
		{
			ReadINI(ini, "EMail");
			ini.RemoveSection("EMail");
			ReadINI(ini, "Email");
		}

		public void WriteINI(IniFile ini)
		{
			ini.SetValue("Email", "SMTPServer", SMTPServer);
			ini.SetValue("Email", "SMTPPort", SMTPPort);
			ini.SetValue("Email", "FromAddress", FromAddress);
			ini.SetValue("Email", "CopyEmailToFrom", CopyEmailToFrom);
			ini.SetValue("Email", "UseAuthentication", UseAuthentication);
			ini.SetValue("Email", "SMTPUsername", SMTPUserName);
			ini.SetValue("Email", "SMTPPassword", SMTPPassword);
			ini.SetValue("Email", "SSLRequired", SSLRequired);
			//clean up legacy
			ini.RemoveKey("EMail", "SSLPort");
			ini.RemoveKey("Email", "SSLPort");
		}
	}
}
