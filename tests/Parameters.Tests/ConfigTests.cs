using System;
using System.IO;
using Parameters;
using Xunit;

public class ConfigTests
{
    // One test, because Config.Instance is cached once it opens: the missing-file check must come first.
    [Fact]
    public void Config_RefusesMissingIni_ThenWritesAndReadsIt()
    {
        string ini = Path.Combine(Path.GetDirectoryName(typeof(Config).Assembly.Location), Constants.CONFIG_FILE_NAME);
        File.Delete(ini);
        Assert.Throws<IOException>(() => Config.Instance);

        File.WriteAllText(ini, "");
        Config config = Config.Instance;

        if (Type.GetType("Mono.Runtime") != null)
        {
            // IniFile reads and writes through kernel32's profile functions, which Mono lacks: the config stops here.
            Assert.Throws<DllNotFoundException>(() => config.Write(Constants.MAIN_CONFIG_KEY_SECTION_GENERAL_CONFIG, Constants.CONFIG_COPYRIGHT_USERID, "u1"));
            Assert.Throws<DllNotFoundException>(() => config.Read(Constants.MAIN_CONFIG_KEY_SECTION_GENERAL_CONFIG, Constants.CONFIG_COPYRIGHT_USERID));
            return;
        }

        config.Write(Constants.MAIN_CONFIG_KEY_SECTION_GENERAL_CONFIG, Constants.CONFIG_COPYRIGHT_USERID, "u1");
        Assert.Equal("u1", config.Read(Constants.MAIN_CONFIG_KEY_SECTION_GENERAL_CONFIG, Constants.CONFIG_COPYRIGHT_USERID));
        Assert.Equal("", config.Read(Constants.MAIN_CONFIG_KEY_SECTION_GENERAL_CONFIG, "NoSuchKey"));
    }
}
