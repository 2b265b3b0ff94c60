// ONVIF data types that the generated clients and messages beside them pass along (XmlSerializer types, no members read by the clients).
namespace VisioForge.MediaFramework.ONVIF
{
    using System;
    using System.Xml.Serialization;

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class AnalyticsEngine
    {
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class AnalyticsEngineInput
    {
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class AnalyticsModuleConfigOptions
    {
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class ArrayOfFileProgress
    {
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class AudioOutputConfiguration
    {
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class AudioSourceConfiguration
    {
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class Capabilities1
    {
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class Capabilities2
    {
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class Capabilities5
    {
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class Capabilities6
    {
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class Capabilities7
    {
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class Capabilities8
    {
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class Capabilities9
    {
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class CodingCapabilities
    {
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class Config
    {
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class ConfigOptions
    {
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class DigitalInput
    {
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class EndpointReferenceType1
    {
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class EventFilter
    {
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class FindEventResultList
    {
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class FindMetadataResultList
    {
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class FindPTZPositionResultList
    {
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class FindRecordingResultList
    {
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class FocusMove
    {
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class GetRecordingJobsResponseItem
    {
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class GetRecordingsResponseItem
    {
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class ImagingOptions20
    {
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class ImagingPreset
    {
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class ImagingSettings20
    {
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class ImagingStatus20
    {
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class Layout
    {
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class LayoutOptions
    {
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class MediaAttributes
    {
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class MetadataFilter
    {
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class MoveOptions20
    {
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class PTZConfiguration
    {
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class PTZNode
    {
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class PTZPositionFilter
    {
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class PTZPreset
    {
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class PaneConfiguration
    {
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class ProbeMatchType
    {
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class Receiver
    {
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class ReceiverConfiguration
    {
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class ReceiverStateInformation
    {
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class RecordingConfiguration
    {
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class RecordingInformation
    {
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class RecordingJobConfiguration
    {
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class RecordingJobStateInformation
    {
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class RecordingOptions
    {
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class RecordingSummary
    {
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class RelayOutputOptions
    {
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class ReplayConfiguration
    {
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class ScopesType
    {
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class SearchScope
    {
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class SerialData
    {
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class SerialPort
    {
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class StorageReferencePath
    {
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class StreamSetup
    {
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class SupportedAnalyticsModules
    {
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class SupportedRules
    {
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class TrackConfiguration
    {
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class VideoOutput
    {
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class VideoOutputConfiguration
    {
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class VideoSourceConfiguration
    {
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/search/wsdl")]
    public enum SearchState
    {
        Queued,
        Searching,
        Completed,
        Unknown,
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public enum ReceiverMode
    {
        AutoConnect,
        AlwaysConnect,
        NeverConnect,
        Unknown,
    }

    [System.ServiceModel.MessageContract(WrapperName = "Hello", WrapperNamespace = "http://schemas.xmlsoap.org/ws/2005/04/discovery", IsWrapped = true)]
    public class HelloRequest
    {
        [System.ServiceModel.MessageBodyMember(Namespace = "http://schemas.xmlsoap.org/ws/2004/08/addressing", Order = 0)]
        public EndpointReferenceType1 EndpointReference;

        [System.ServiceModel.MessageBodyMember(Namespace = "http://schemas.xmlsoap.org/ws/2005/04/discovery", Order = 1)]
        public string Types;

        [System.ServiceModel.MessageBodyMember(Namespace = "http://schemas.xmlsoap.org/ws/2005/04/discovery", Order = 2)]
        public ScopesType Scopes;

        [System.ServiceModel.MessageBodyMember(Namespace = "http://schemas.xmlsoap.org/ws/2005/04/discovery", Order = 3)]
        public string XAddrs;

        [System.ServiceModel.MessageBodyMember(Namespace = "http://schemas.xmlsoap.org/ws/2005/04/discovery", Order = 4)]
        public uint MetadataVersion;

        [XmlAnyElement]
        [System.ServiceModel.MessageBodyMember(Namespace = "", Order = 5)]
        public System.Xml.XmlElement[] Any;

        [XmlAnyAttribute]
        [System.ServiceModel.MessageBodyMember(Namespace = "", Order = 6)]
        public System.Xml.XmlAttribute[] AnyAttr;
    }

    [System.ServiceModel.MessageContract(WrapperName = "HelloResponse", WrapperNamespace = "http://schemas.xmlsoap.org/ws/2005/04/discovery", IsWrapped = true)]
    public class HelloResponse
    {
        [System.ServiceModel.MessageBodyMember(Namespace = "http://schemas.xmlsoap.org/ws/2004/08/addressing", Order = 0)]
        public EndpointReferenceType1 EndpointReference;

        [XmlAnyElement]
        [System.ServiceModel.MessageBodyMember(Namespace = "", Order = 1)]
        public System.Xml.XmlElement[] Any;

        [XmlAnyAttribute]
        [System.ServiceModel.MessageBodyMember(Namespace = "", Order = 2)]
        public System.Xml.XmlAttribute[] AnyAttr;
    }

    [System.ServiceModel.MessageContract(WrapperName = "Bye", WrapperNamespace = "http://schemas.xmlsoap.org/ws/2005/04/discovery", IsWrapped = true)]
    public class ByeRequest
    {
        [System.ServiceModel.MessageBodyMember(Namespace = "http://schemas.xmlsoap.org/ws/2004/08/addressing", Order = 0)]
        public EndpointReferenceType1 EndpointReference;

        [System.ServiceModel.MessageBodyMember(Namespace = "http://schemas.xmlsoap.org/ws/2005/04/discovery", Order = 1)]
        public string Types;

        [System.ServiceModel.MessageBodyMember(Namespace = "http://schemas.xmlsoap.org/ws/2005/04/discovery", Order = 2)]
        public ScopesType Scopes;

        [System.ServiceModel.MessageBodyMember(Namespace = "http://schemas.xmlsoap.org/ws/2005/04/discovery", Order = 3)]
        public string XAddrs;

        [System.ServiceModel.MessageBodyMember(Namespace = "http://schemas.xmlsoap.org/ws/2005/04/discovery", Order = 4)]
        public uint MetadataVersion;

        [XmlAnyElement]
        [System.ServiceModel.MessageBodyMember(Namespace = "", Order = 5)]
        public System.Xml.XmlElement[] Any;

        [XmlAnyAttribute]
        [System.ServiceModel.MessageBodyMember(Namespace = "", Order = 6)]
        public System.Xml.XmlAttribute[] AnyAttr;
    }

    [System.ServiceModel.MessageContract(WrapperName = "ByeResponse", WrapperNamespace = "http://schemas.xmlsoap.org/ws/2005/04/discovery", IsWrapped = true)]
    public class ByeResponse
    {
        [System.ServiceModel.MessageBodyMember(Namespace = "http://schemas.xmlsoap.org/ws/2004/08/addressing", Order = 0)]
        public EndpointReferenceType1 EndpointReference;

        [XmlAnyElement]
        [System.ServiceModel.MessageBodyMember(Namespace = "", Order = 1)]
        public System.Xml.XmlElement[] Any;

        [XmlAnyAttribute]
        [System.ServiceModel.MessageBodyMember(Namespace = "", Order = 2)]
        public System.Xml.XmlAttribute[] AnyAttr;
    }
}
