using System;
using System.Reflection;
using System.Windows.Forms;
using VisioForge.Controls.UI;
using Xunit;

public class UITests
{
    // Under xvfb-run: Xvfb's one screen, at Windows' 100 % scaling.
    [Fact]
    public void GetDpi_GivesTheScreensEffectiveDpi()
    {
        Screen.PrimaryScreen.GetDpi(DpiType.Effective, out uint dpiX, out uint dpiY);
        Assert.Equal(96u, dpiX);
        Assert.Equal(96u, dpiY);
    }

    [Fact]
    public void HelpLinks_AreWebAddresses()
    {
        foreach (FieldInfo link in typeof(HelpLinks).GetFields())
        {
            var uri = new Uri((string)link.GetValue(null));
            Assert.StartsWith("http", uri.Scheme);
        }
    }
}
