using System;

using System.Xml.Serialization;
using System.Runtime;
using EveryMetricsAPI.Types;

namespace EveryMetricsAPI.Containers
{
    /// <summary>
    /// Carries the OS and software details for one application, identified by ApplicationId and
    /// Version, for XML serialization.
    /// </summary>
    [Serializable]
    public class SoftwareInfoContainer
    {
        public SoftwareInfoContainer()
        {
            // Both nested objects are created up front so callers can set their fields without
            // null checks, and so both elements are written even when left unfilled.
            OsInfo = new OSInfo();
            SoftwareInfo = new SoftwareInfo();
        }

        /// <summary>
        /// Every VisioForge software got an ID, string[8]
        /// </summary>
        [XmlElement]
        public string ApplicationId { get; set; }

        /// <summary>
        /// Version of selected VisioForge software, string[20]
        /// </summary>
        [XmlElement]
        public string Version { get; set; }

        /// <summary>
        /// OS-Info
        /// </summary>
        [XmlElement]
        public OSInfo OsInfo { get; set; }

        /// <summary>
        /// Software Info
        /// </summary>
        [XmlElement]
        public SoftwareInfo SoftwareInfo { get; set; }
    }
}
