/*
 * Shows the machine key and existing keys, both write-only, and raises KeyEntered.
 */
using System;
using System.Collections.Generic;

namespace Falcon.Core.Interfaces.View
{
    public interface ISetLicenseKeysView
    {
        string MachineKey { set; }

        List<string> ExistingKeys { set; }

        event EventHandler<EnterKeyEventHandler> KeyEntered;
    }
}
