/*
 * Main window contract covering exit, display and status attributes, write-only menus, sidebar and
 * full-screen operation slots, user settings, view selection, update notices, plane rotation, and
 * viewport and undo/redo refresh.
 */
using System.Collections.Generic;
using Falcon.Core.Entities;
using Falcon.Core.Entities.Activity;
using Falcon.Core.Presenters;

namespace Falcon.Core.Interfaces.View
{
    public interface IMainView
    {
        void Exit();
        ApplicationDisplayAttributes DisplayAttributes { get; set; }
        StatusAttributes StatusAttributes { get; set; }

        IEnumerable<Menu> Menus { set; }
        /// <summary>
        /// Pairs with SetOperationSideBar, just as ClearFullScreenOperation pairs with
        /// SetFullScreenOperation.
        /// </summary>
        void ClearOperationSideBar();
        void SetOperationSideBar(IUserOperationDetails details);
        void SetFullScreenOperation(IFullScreenUserOperation currentOperation);
        void ClearFullScreenOperation();
        void ApplyUserSettings(UserSettings settings);


        void SetView(ViewType viewType);

        void ShowAvailableUpdate(string updateVersionNumber);

        void ShowInstallUpdate(string argsUpdateVersionNumber);

        void LockRoationOnPlane();
        void RotateToPlane();

        void RefreshViewport();
        /// <summary>
        /// Redraws the drawing and fits it into the window.
        /// </summary>
        void ZoomFit();
        void RefreshUndoRedo();
    }
}
