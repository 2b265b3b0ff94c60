/*
 * Tracks a camera control object given through SetControl: show, close, clear, IsCurrent
 * comparison and IsCameraOpen state.
 */
using System;

namespace Falcon.Core.Presenters
{
    public interface ICameraInstanceManager
    {
        bool IsCameraOpen { get; }

        void ShowControl();

        void CloseControl();
        void SetControl(Object ctrl);
        void ClearControl();

        bool IsCurrent(object ctrl);
    }
}
