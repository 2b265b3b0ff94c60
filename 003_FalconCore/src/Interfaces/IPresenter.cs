/*
 * Presenter with a read-only view, write-only parameters and a ShowView call.
 */
namespace Falcon.Core.Interfaces
{
    public interface IPresenter<T>
    {
        T View { get;}
        object Parameters { set; }
        void ShowView();
    }
}
