/*
 * Connects domain events to the main window: each Handle method turns one event into a call on
 * IMainView, such as exiting, showing update notices, switching the view, refreshing undo/redo or
 * rotating to a plane. The constructor fills the view with display attributes, status attributes
 * and menus once. Menus are fetched again when security or user settings change. The operation
 * announced by UserOperationChanged is remembered so HandleInOperation can pass other events on to
 * it. ShowView does nothing, because the view is prepared entirely in the constructor.
 */
using Falcon.Core.Events;
using Falcon.Core.Engine;
using Falcon.Core.Entities;
using Falcon.Core.Interfaces;
using Falcon.Core.Interfaces.View;

namespace Falcon.Core.Presenters
{
    public class MainViewPresenter : IPresenter<IMainView>,
                                     Handles<ApplicationExit>,
                                     Handles<UserOperationChanged>,
                                     Handles<FullScreenUserOperationChanged>,
                                     Handles<SecurityChanged>,
                                     Handles<UserSettingsChanged>,
                                     Handles<UpdateViewArgs>,
                                     Handles<UpdateAvailable>,
                                     Handles<EnablePanning>,
                                     Handles<UserSelectingPlane>,
                                     Handles<RefreshViewport>,
                                     Handles<SelectedPageChanged>,
                                     Handles<AddHistoryPoint>,
                                     Handles<CurrentPageChanged>,
                                     Handles<BestFitDrawing>
    {
        private readonly IProvideMenus _provideMenus;
        /// <summary>
        /// This is the last operation from UserOperationChanged. It is null until the first such
        /// event, and while null HandleInOperation forwards nothing.
        /// </summary>
        private IUserOperation _currentOperation;
        private readonly IManageCurrentPage _manageCurrentPage;

        public MainViewPresenter(IMainView view,
                                 IProvideApplicationDisplayAttributes provideApplicationDisplayAttributes,
                                 IProvideMenus provideMenus,
                                 IProvideStatus statusProvider,
                                 IManageCurrentPage manageCurrentPage) 
        {
            _provideMenus = provideMenus;
            _manageCurrentPage = manageCurrentPage;
            View = view;
            // These three assignments run once, at construction; only Menus is set again later by
            // the handlers.
            View.DisplayAttributes = provideApplicationDisplayAttributes.GetDisplayAttributes();
            View.StatusAttributes = statusProvider.GetStatusAttributes();
            View.Menus = _provideMenus.GetMenus();
        }

        public IMainView View { get; private set; }
        public object Parameters { private get; set; }

        public void ShowView()
        {
        }

        public void Handle(ApplicationExit args)
        {
            View.Exit();
        }

        public void Handle(UserOperationChanged args)
        {
            _currentOperation = args.CurrentOperation;             
            // Unlike the full-screen handler, this one expects a non-null operation with Details,
            // because it reads DisplaySideBar directly.
            if (args.CurrentOperation.Details.DisplaySideBar)
            {
                View.SetOperationSideBar(args.CurrentOperation.Details);
            }
            else
            {
                View.ClearOperationSideBar();
            }
        }

        public void Handle(FullScreenUserOperationChanged args)
        {
            // A null operation means the full-screen operation has ended, so the view is cleared.
            if (args.CurrentOperation != null)
            {
                View.SetFullScreenOperation(args.CurrentOperation);
            }
            else
            {
                View.ClearFullScreenOperation();
            }
        }

        public void Handle(SecurityChanged args)
        {
            // Menus are fetched again so the view shows whatever the menu provider returns under
            // the new security state.
            View.Menus = _provideMenus.GetMenus();
        }

        public void Handle(UserSettingsChanged args)
        {
            View.ApplyUserSettings(args.Settings);
            View.Menus = _provideMenus.GetMenus();
            // After the settings are applied, CurrentPageChanged is raised so the page state is
            // refreshed with them; this class itself handles that event by refreshing undo/redo.
            DomainEvents.Raise(new CurrentPageChanged());
        }

        public void Handle(UpdateViewArgs args)
        {
            View.SetView(args.ViewType);
        }

        public void Handle(UpdateAvailable args)
        {
            // Install chooses between offering to install the given version and only announcing
            // that it is available.
            if (args.Install)
            {
                View.ShowInstallUpdate(args.UpdateVersionNumber);
            }
            else
            {
                View.ShowAvailableUpdate(args.UpdateVersionNumber);
            }
        }

        public void Handle(SelectedPageChanged args)
        {
            View.RefreshUndoRedo();
        }

        public void Handle(AddHistoryPoint args)
        {
            View.RefreshUndoRedo();
        }

        public void Handle(CurrentPageChanged args)
        {
            View.RefreshUndoRedo();
        }

        /// <summary>
        /// Raised from a scan's own thread after each reading: the view redraws the drawing, fitted.
        /// </summary>
        public void Handle(BestFitDrawing args)
        {
            View.ZoomFit();
        }

        public void Handle(EnablePanning args)
        {
            View.LockRoationOnPlane();
        }

        public void Handle(UserSelectingPlane args)
        {
            // Rotation needs both a current page and a plane on that page; if either is missing,
            // the request is ignored.
            if (_manageCurrentPage.GetJobData().CurrentPage != null && _manageCurrentPage.GetJobData().CurrentPage.Plane != null)
            {
                View.RotateToPlane();
            }
        }

        public void Handle(RefreshViewport args)
        {
            View.RefreshViewport();
        }

        public void HandleInOperation<T>(T args)
        {
            // Forwarding happens only when the current operation implements Handles<T>. Otherwise,
            // or when no operation is set, the event is dropped silently.
            if (_currentOperation is Handles<T>)
            {
                ((Handles<T>)_currentOperation).Handle(args);
            }
        }
    }
}
