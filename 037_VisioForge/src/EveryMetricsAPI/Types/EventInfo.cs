using System;

using System.Xml.Serialization;
using System.Runtime;

namespace EveryMetricsAPI.Types
{
    /// <summary>
    /// One application event, tagged with the same ApplicationId and Version as the software
    /// container so events can be grouped with those statistics.
    /// </summary>
    [Serializable]
    public class EventInfo
    {
        /// <summary>
        /// Event Message, string[60]
        /// </summary>
        [XmlElement]
        public string Text { get; set; }
        /// <summary>
        /// Event Category, string[60]
        /// </summary>
        [XmlElement]
        public string Tag { get; set; }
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
    } // end of EventInfo
}
