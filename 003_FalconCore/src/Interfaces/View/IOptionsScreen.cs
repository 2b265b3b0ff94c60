/*
 * View contract for the options screen: available and current laser connections and linear units,
 * plus a callback for requesting named custom settings.
 */
using System;
using System.Collections.Generic;

namespace Falcon.Core.Interfaces.View
{
    public interface IOptionsScreen
    {
        void ShowView();
        List<string> AvailableLaserConnections { get; set; }
        string CurrentLaserConnection { get; set; }
        List<string> AvailableLinearUnits { get; set; }
        string CurrentLinearUnit { get; set; }
        Action<string> AddCustomSetting { get; set; }
    }
}
