using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using Parameters;
using Xunit;

public class ConfigTests : IClassFixture<ConfigTests.MissingIniRefused>
{
    static readonly string Ini = Path.Combine(Path.GetDirectoryName(typeof(Config).Assembly.Location), Constants.CONFIG_FILE_NAME);

    // Config.Instance is kept once it opens, so its refusal of a missing INI is checked once, before a test writes one.
    public class MissingIniRefused
    {
        public MissingIniRefused()
        {
            File.Delete(Ini);
            Assert.Throws<IOException>(() => Config.Instance);
        }
    }

    [Fact]
    public void Config_WritesAndReadsBack()
    {
        File.WriteAllText(Ini, "");
        Config.Instance.Write(Constants.MAIN_CONFIG_KEY_SECTION_GENERAL_CONFIG, Constants.CONFIG_COPYRIGHT_USERID, "u1");
        Assert.Equal("u1", Config.Instance.Read(Constants.MAIN_CONFIG_KEY_SECTION_GENERAL_CONFIG, Constants.CONFIG_COPYRIGHT_USERID));
        Assert.Equal("", Config.Instance.Read(Constants.MAIN_CONFIG_KEY_SECTION_GENERAL_CONFIG, "NoSuchKey"));
    }

    [Fact]
    public void GeneralConfig_ReadsItsParameters_AndWritesTheUserBack()
    {
        string main = Path.Combine(Path.GetTempPath(), "tshow" + Guid.NewGuid().ToString("N"));
        string app = Path.Combine(main, "bin");
        string before = Environment.CurrentDirectory;
        Directory.CreateDirectory(app);
        try
        {
            Environment.CurrentDirectory = app;
            File.WriteAllText(Ini, "[GeneralConfig]\r\nSOUND_FLAG=True\r\n");
            Assert.Throws<FormatException>(() => new GeneralConfig()); // PLAY_HIDE_FLAG missing: "" is no boolean

            File.WriteAllText(Ini, "[GeneralConfig]\r\nTEMP_DATA_FILE=\\data.tmp\r\nSOUND_FLAG = true\r\nPLAY_HIDE_FLAG=False\r\n" +
                "UpdateHost=127.0.0.1\r\nUserID=u1\r\nLicenseFile=\\lic.dat\r\n");
            GeneralConfig general = RunningInfo.Instance.GeneralConfig;

            Assert.Equal(main, general.MainAppPath);
            Assert.True(general.SoundRecFlag);
            Assert.False(general.PlayHideFlag);
            Assert.Equal("127.0.0.1", general.UpdateHost);
            Assert.Equal("u1", general.CopyRightUserID);
            Assert.Equal(app + "\\lic.dat", general.LicenseFile);
            Assert.Equal(general.TempPath + "\\data.tmp", general.DataFileName);
            Assert.Equal("", general.AboutUsUrl);

            general.CopyRightUserID = "u2";
            Assert.Equal("u2", Config.Instance.Read("GeneralConfig", "UserID"));
        }
        finally
        {
            Environment.CurrentDirectory = before;
            Directory.Delete(main, true);
        }
    }

    [Fact]
    public void SkinConfig_LoadsNamedImages_AndOneBlankForMissingOnes()
    {
        string png = Path.Combine(Path.GetTempPath(), "skin" + Guid.NewGuid().ToString("N") + ".png");
        using (var bmp = new Bitmap(3, 2)) bmp.Save(png, ImageFormat.Png);
        try
        {
            File.WriteAllText(Ini, "[Skin]\r\nButton_Default=" + png + "\r\nButton_Active=/no/such.png\r\n");
            var skin = new SkinConfig();

            Assert.Equal(new Size(3, 2), skin.ButtonDefault.Size);
            Assert.Equal(new Size(1, 1), skin.ButtonHighlighted.Size);
            Assert.Same(skin.ButtonHighlighted, skin.ButtonActive);
            skin.ButtonDefault.Dispose();
        }
        finally { File.Delete(png); }
    }
}
