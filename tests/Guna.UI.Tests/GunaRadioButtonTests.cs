using System.Collections.Generic;
using System.Windows.Forms;
using Guna.UI.WinForms;
using Xunit;

namespace Guna.UI.Tests
{
    public class GunaRadioButtonTests
    {
        [Fact]
        public void CheckingOneUnchecksOnlyItsCheckedSiblings()
        {
            using (var panel = new Panel())
            using (var other = new Panel())
            {
                GunaRadioButton a = new GunaRadioButton { Text = "a" }, b = new GunaRadioButton { Text = "b" }, c = new GunaRadioButton { Text = "c" };
                var elsewhere = new GunaRadioButton { Text = "elsewhere" };
                panel.Controls.AddRange(new Control[] { a, b, c });
                other.Controls.Add(elsewhere);
                a.Checked = true;
                elsewhere.Checked = true;
                var changed = new List<string>();
                foreach (var button in new[] { a, b, c, elsewhere })
                    button.CheckedChanged += (s, e) => changed.Add(((Control)s).Text);

                b.Checked = true;

                Assert.False(a.Checked);
                Assert.True(b.Checked);
                Assert.True(elsewhere.Checked);
                // a changed and b was set; c, already unchecked, was left alone.
                Assert.Equal(new[] { "a", "b" }, changed);
            }
        }
    }
}
