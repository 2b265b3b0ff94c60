namespace CyleNor.Api.HardwareInterface
{
    /// <summary>
    /// Return value of a sensor operation; any value other than NoError is an error code.
    /// </summary>
    public enum EReturnValue
    {
        NoError = 0,
    }
}
