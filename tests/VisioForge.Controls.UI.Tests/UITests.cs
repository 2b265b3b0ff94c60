using System;
using System.Reflection;
using System.Windows.Forms;
using VisioForge.Controls.UI;
using Xunit;

public class UITests
{
    // Under xvfb-run: Xvfb's one screen, 100 DPI by default (the code's fallback gives 96).
    [Fact]
    public void GetDpi_GivesTheScreensRawDpi()
    {
        Screen.PrimaryScreen.GetDpi(DpiType.Raw, out uint dpiX, out uint dpiY);
        Assert.Equal(100u, dpiX);
        Assert.Equal(100u, dpiY);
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
