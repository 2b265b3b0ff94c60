/*
 * Plane example screen with a single ShowView call.
 */
namespace Falcon.Core.Interfaces.View
{
    public interface ISetPlaneExample
    {
        void ShowView();
    }
}
