using CyleNor.Api.AsyncSubsystem;

namespace CyleNor.Api.SystemInterface
{
    /// <summary>
    ///  <see cref="ExceptionSensorInterface"/>
    /// </summary>
    public class ExceptionSensorInterface : ExceptionError
    {
    }

    /// <summary>
    /// see <see cref="ExceptionEmptyImageBuffer"/> 
    /// </summary>
    public class ExceptionEmptyImageBuffer : ExceptionError
    {
    }
}
