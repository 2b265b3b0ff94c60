using System.Drawing;
using CalreRa;
using Xunit;

public class CustomTabTests
{
    [Fact]
    public void SelectedTabIsBoldTallerAndPlain()
    {
        var tab = new CustomTab(100, 20, "Tab");
        var label = tab.Body.Controls[0];

        tab.Selected = true;
        Assert.True(label.Font.Bold);
        Assert.Equal(Constants.COLOR_TAB_ITEM_SELECTED, tab.Body.BackColor);
        Assert.Equal(label.Height + 9, tab.Body.Height);
        Assert.Equal(label.Width + 20, tab.Body.Width);
        Assert.Equal(Constants.CURSOR_DEFAULT, tab.Body.Cursor);

        tab.Selected = false;
        Assert.False(label.Font.Bold);
        Assert.Equal(Constants.COLOR_TAB_ITEM_NOT_SELECTED, tab.Body.BackColor);
        Assert.Equal(label.Height + 7, tab.Body.Height);
        Assert.Equal(Constants.CURSOR_INTERACTIVE, tab.Body.Cursor);
    }

    [Fact]
    public void ChangeLanguageFallsBackToTheTitle()
    {
        var tab = new CustomTab(100, 20, "Tab");
        var label = tab.Body.Controls[0];
        tab.AddTitle("de", "Reiter");

        tab.ChangeLanguage("de");
        Assert.Equal("Reiter", label.Text);
        tab.ChangeLanguage("fr");
        Assert.Equal("Tab", label.Text);
    }
}
