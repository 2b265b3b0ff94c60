/*
 * Holds MySQL connection settings in static fields and reads and writes them in the [MySQL]
 * section of an IniFile; a missing key reads as an empty string.
 */
namespace ALROREN.Shared {
  public static class MySQLSettings {
    public static string MySQLHost;
    public static string MySQLUserName;
    public static string MySQLPassword;
    public static string MySQLDatabase;
    public static string LastMySQLUser;

    public static void ReadINI(IniFile ini) {
      MySQLHost = ini.GetValue("MySQL", "Host", "");
      MySQLUserName = ini.GetValue("MySQL", "UserName", "");
      MySQLPassword = ini.GetValue("MySQL", "Password", "");
      MySQLDatabase = ini.GetValue("MySQL", "Database", "");
      LastMySQLUser = ini.GetValue("MySQL", "LastUser", "");
    }

    public static void WriteINI(IniFile ini) {
      ini.SetValue("MySQL", "Host", MySQLHost);
      ini.SetValue("MySQL", "UserName", MySQLUserName);
      ini.SetValue("MySQL", "Password", MySQLPassword);
      ini.SetValue("MySQL", "Database", MySQLDatabase);
      ini.SetValue("MySQL", "LastUser", LastMySQLUser);
      // Writing also deletes three other keys from the section, so they drop out of the file at
      // the next UpdateFile.
      ini.RemoveKey("MySQL", "JournalChanges");
      ini.RemoveKey("MySQL", "StationID");
      ini.RemoveKey("MySQL", "ShowSyncInNavBar");
    }

  }
}
