/*
 * Shows available keys and raises CreateKey with CreateKeysEventHandler arguments.
 */
using System;
using System.Collections.Generic;

namespace Falcon.Core.Interfaces.View
{
    public interface ICreateLicenseKeysView
    {
        event EventHandler<CreateKeysEventHandler> CreateKey;
        List<AvailableKey> Keys { set; }
    }
}
