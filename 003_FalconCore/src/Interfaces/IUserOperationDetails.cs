/*
 * Sidebar details: a display flag, instruction text, a multi-select flag and a RefreshDetails
 * event.
 */
using System;

namespace Falcon.Core.Interfaces
{
    public interface IUserOperationDetails
    {
        bool DisplaySideBar { get; }

        string Instructions { get; }

        bool AllowMultiSelect { get; }

        event EventHandler RefreshDetails;
    }
}
