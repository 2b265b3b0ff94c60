/*
 * Supplies laser connection types keyed by string and a list of excluded types, both as read-only
 * properties.
 */
using System.Collections.Generic;
using Falcon.Core.Entities;
using Falcon.Core.Entities.Enums;

namespace Falcon.Core.Interfaces
{
    public interface IProvideAvailableLasers
    {
        Dictionary<string, LaserConnectionType> AvailableLaserTypes { get; }
        List<LaserConnectionType> ExcludedLasers { get;  }
    }
}
