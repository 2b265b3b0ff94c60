using System;
using System.Xml.Serialization;

namespace EveryMetricsAPI.Types
{
    [Serializable]
    public class OSInfo
    {
        [XmlElement]
        public string Name { get; set; }

        [XmlElement]
        public string Version { get; set; }
    }

    [Serializable]
    public class SoftwareInfo
    {
        [XmlElement]
        public string Name { get; set; }

        [XmlElement]
        public string Version { get; set; }
    }
}

namespace EveryMetricsAPI.Containers
{
    [Serializable]
    public class HardwareInfoContainer
    {
        [XmlElement]
        public string CPU { get; set; }

        [XmlElement]
        public long Memory { get; set; }
    }
}
