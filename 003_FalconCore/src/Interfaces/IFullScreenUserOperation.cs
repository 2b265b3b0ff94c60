/*
 * Operation shown full screen. GetView returns an untyped view object, and FinishedCallback
 * receives whether the operation succeeded.
 */
namespace Falcon.Core.Interfaces
{
    public interface IFullScreenUserOperation
    {
        object GetView();

        bool ShowOkCancel { get; }

        bool SkipClearScreen { get; set; }

        void FinishedCallback(bool success);

        bool ShowBrowseAutoSaveDir { get; }
    }
}
