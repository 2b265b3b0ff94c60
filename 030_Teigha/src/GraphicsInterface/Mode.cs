namespace Teigha.GraphicsInterface
{
    /// <summary>
    /// The values are implicit, 0 and 1.
    /// </summary>
    public enum Mode
    {
        Realistic,  // shadows use realistic lights
        Advanced    // shadows use advanced lights
    }
}
