using Seldavik.Evidas.Utils;
using Xunit;

public class ComHelperTests
{
    [Fact]
    public void ReleaseComObject_ReportsFalseForNullAndManagedObjects()
    {
        Assert.False(ComHelper.ReleaseComObject(null));
        Assert.False(ComHelper.ReleaseComObject(new object()));
    }
}
