/*
 * Lists the laser connection types a user may pick, keyed by their enum names, minus any the
 * caller has put in ExcludedLasers.
 */
using System;
using System.Collections.Generic;
using Falcon.Core.Entities.Enums;

namespace Falcon.Core.Interfaces
{
    public class ProvideAvailableLasers : IProvideAvailableLasers
    {
        public ProvideAvailableLasers()
        {
            ExcludedLasers = new List<LaserConnectionType>();
        }

        /// <summary>
        /// Built anew on each read, so a change to ExcludedLasers shows at the next read. Entries
        /// keep the order of the list below; for example, excluding None leaves five entries
        /// starting with LT2D3D.
        /// </summary>
        public Dictionary<string, LaserConnectionType> AvailableLaserTypes
        {
            get
            {
                var d = new Dictionary<string, LaserConnectionType>();
                var available = new List<LaserConnectionType>();
                available.Add(LaserConnectionType.None);
                available.Add(LaserConnectionType.LT2D3D);
                available.Add(LaserConnectionType.LeicaDisto3D);
                available.Add(LaserConnectionType.LeicaDisto3DDirect);
                available.Add(LaserConnectionType.LT2D3DLowEnergy);
                available.Add(LaserConnectionType.LeicaS910Direct);

                foreach (var a in available)
                {
                    if(ExcludedLasers.Contains(a))
                        continue;

                    d.Add(a.ToString(), a);
                }

                return d;
            }
        }

        /// <summary>
        /// Only the reference is fixed, so callers add to and remove from the list itself.
        /// </summary>
        public List<LaserConnectionType> ExcludedLasers { get; private set; }
    }

    public interface IProvideAvailableLasers
    {
        Dictionary<string, LaserConnectionType> AvailableLaserTypes { get; }
        List<LaserConnectionType> ExcludedLasers { get; }
    }

}
