using System.Drawing;
using Guna.UI.Lib;
using Xunit;

namespace Guna.UI.Tests
{
    public class GraphicsHelperTests
    {
        [Fact]
        public void FlatBorderOfSizeOneLeavesTheMiddleUnpainted()
        {
            using (var bmp = new Bitmap(20, 10))
            using (var g = Graphics.FromImage(bmp))
            {
                GraphicsHelper.DrawFlatBorderWithSize(g, new Rectangle(0, 0, 20, 10), Color.Red, 1);
                Assert.Equal(Color.Red.ToArgb(), bmp.GetPixel(0, 5).ToArgb());
                Assert.Equal(0, bmp.GetPixel(10, 5).ToArgb());
            }
        }
    }
}
