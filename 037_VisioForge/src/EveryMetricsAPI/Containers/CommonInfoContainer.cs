using System;

using System.Linq;
using System.Xml.Serialization;
using System.Runtime;
using EveryMetricsAPI.Types;

namespace EveryMetricsAPI.Containers 
{
    /// <summary>
    /// EveryMetrics collects detailed info from clients to analyze statistics.
    /// </summary>
    [Serializable]
    public class CommonInfoContainer
    {
        /// <summary>
        /// Hardware specific info
        /// </summary>
        public HardwareInfoContainer HardwareInfoContainer { get; set; }
        /// <summary>
        /// Software / OS specific info
        /// </summary>
        public SoftwareInfoContainer SoftwareInfoContainer { get; set; }
    } // end of CommonInfoContainer

}
