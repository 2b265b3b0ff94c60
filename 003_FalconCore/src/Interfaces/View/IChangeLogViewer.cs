/*
 * Change log viewer with a single ShowView call.
 */
namespace Falcon.Core.Interfaces.View
{
    public interface IChangeLogViewer
    {
        void ShowView();
    }
}
