using System.Configuration;

namespace ShareTool.My
{
    // The VB My.MySettings of the program, saved per user.
    internal sealed partial class MySettings : ApplicationSettingsBase
    {
        private static MySettings defaultInstance = (MySettings)Synchronized(new MySettings());

        public static MySettings Default
        {
            get
            {
                return defaultInstance;
            }
        }

        // Whether the user signed in; the next start then signs in on its own.
        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool signedIn
        {
            get
            {
                return (bool)this["signedIn"];
            }
            set
            {
                this["signedIn"] = value;
            }
        }

        // The mail server that sends the share links (set in ShareTool.exe.config).
        [ApplicationScopedSetting]
        [DefaultSettingValue("127.0.0.1")]
        public string smtpServer
        {
            get
            {
                return (string)this["smtpServer"];
            }
        }

        [ApplicationScopedSetting]
        [DefaultSettingValue("25")]
        public int smtpPort
        {
            get
            {
                return (int)this["smtpPort"];
            }
        }

        // The sender address of the share mails.
        [ApplicationScopedSetting]
        [DefaultSettingValue("sharetool@localhost")]
        public string mailFrom
        {
            get
            {
                return (string)this["mailFrom"];
            }
        }
    }
}
