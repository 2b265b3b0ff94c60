/// <summary>
/// Internal class with no fields, whose only constructor does nothing.
/// </summary>
internal class MyResourceNamespace
{
    public MyResourceNamespace()
    {
    }
}
