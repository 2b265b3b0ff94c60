namespace VisioForge.MediaFramework.ONVIF
{
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.ServiceModel;
    using System.Threading.Tasks;
    using System.Xml;
    using System.Xml.Serialization;

    /// <summary>
    /// Class RemoteDiscoveryPortClient.
    /// Inherits from <see cref="System.ServiceModel.ClientBase{VisioForge.MediaFramework.ONVIF.RemoteDiscoveryPort}" />
    /// Implements <see cref="VisioForge.MediaFramework.ONVIF.RemoteDiscoveryPort" />
    /// </summary>
    /// <seealso cref="System.ServiceModel.ClientBase{VisioForge.MediaFramework.ONVIF.RemoteDiscoveryPort}" />
    /// <seealso cref="VisioForge.MediaFramework.ONVIF.RemoteDiscoveryPort" />
    [DebuggerStepThroughAttribute]
    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class RemoteDiscoveryPortClient : ClientBase<RemoteDiscoveryPort>, RemoteDiscoveryPort
    {

        /// <summary>
        /// Initializes a new instance of the <see cref="RemoteDiscoveryPortClient"/> class.
        /// </summary>
        public RemoteDiscoveryPortClient()
        {
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="RemoteDiscoveryPortClient" /> class.
        /// </summary>
        /// <param name="endpointConfigurationName">Name of the endpoint configuration.</param>
        public RemoteDiscoveryPortClient(string endpointConfigurationName) : 
                base(endpointConfigurationName)
        {
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="RemoteDiscoveryPortClient" /> class.
        /// </summary>
        /// <param name="endpointConfigurationName">Name of the endpoint configuration.</param>
        /// <param name="remoteAddress">The remote address.</param>
        public RemoteDiscoveryPortClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress)
        {
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="RemoteDiscoveryPortClient" /> class.
        /// </summary>
        /// <param name="endpointConfigurationName">Name of the endpoint configuration.</param>
        /// <param name="remoteAddress">The remote address.</param>
        public RemoteDiscoveryPortClient(string endpointConfigurationName, EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress)
        {
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="RemoteDiscoveryPortClient" /> class.
        /// </summary>
        /// <param name="binding">The binding.</param>
        /// <param name="remoteAddress">The remote address.</param>
        public RemoteDiscoveryPortClient(System.ServiceModel.Channels.Binding binding, EndpointAddress remoteAddress) : 
                base(binding, remoteAddress)
        {
        }

        /// <summary>
        /// Hellos the specified request.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <returns>HelloResponse.</returns>
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        HelloResponse RemoteDiscoveryPort.Hello(HelloRequest request)
        {
            return base.Channel.Hello(request);
        }
        
        /// <summary>
        /// Hellos the specified endpoint reference.
        /// </summary>
        /// <param name="EndpointReference">The endpoint reference.</param>
        /// <param name="Types">The types.</param>
        /// <param name="Scopes">The scopes.</param>
        /// <param name="XAddrs">The x addrs.</param>
        /// <param name="MetadataVersion">The metadata version.</param>
        /// <param name="Any">Any.</param>
        /// <param name="AnyAttr">Any attribute.</param>
        public void Hello(ref EndpointReferenceType1 EndpointReference, string Types, ScopesType Scopes, string XAddrs, uint MetadataVersion, ref System.Xml.XmlElement[] Any, ref System.Xml.XmlAttribute[] AnyAttr)
        {
            HelloRequest inValue = new HelloRequest();
            inValue.EndpointReference = EndpointReference;
            inValue.Types = Types;
            inValue.Scopes = Scopes;
            inValue.XAddrs = XAddrs;
            inValue.MetadataVersion = MetadataVersion;
            inValue.Any = Any;
            inValue.AnyAttr = AnyAttr;
            VisioForge.MediaFramework.ONVIF.HelloResponse retVal = ((VisioForge.MediaFramework.ONVIF.RemoteDiscoveryPort)(this)).Hello(inValue);
            EndpointReference = retVal.EndpointReference;
            Any = retVal.Any;
            AnyAttr = retVal.AnyAttr;
        }
        
        /// <summary>
        /// Hellos the asynchronous.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <returns>Task&lt;HelloResponse&gt;.</returns>
        public System.Threading.Tasks.Task<HelloResponse> HelloAsync(HelloRequest request)
        {
            return base.Channel.HelloAsync(request);
        }
        
        /// <summary>
        /// Byes the specified request.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <returns>ByeResponse.</returns>
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        ByeResponse RemoteDiscoveryPort.Bye(ByeRequest request)
        {
            return base.Channel.Bye(request);
        }
        
        /// <summary>
        /// Byes the specified endpoint reference.
        /// </summary>
        /// <param name="EndpointReference">The endpoint reference.</param>
        /// <param name="Types">The types.</param>
        /// <param name="Scopes">The scopes.</param>
        /// <param name="XAddrs">The x addrs.</param>
        /// <param name="MetadataVersion">The metadata version.</param>
        /// <param name="Any">Any.</param>
        /// <param name="AnyAttr">Any attribute.</param>
        public void Bye(ref EndpointReferenceType1 EndpointReference, string Types, ScopesType Scopes, string XAddrs, uint MetadataVersion, ref System.Xml.XmlElement[] Any, ref System.Xml.XmlAttribute[] AnyAttr)
        {
            ByeRequest inValue = new ByeRequest();
            inValue.EndpointReference = EndpointReference;
            inValue.Types = Types;
            inValue.Scopes = Scopes;
            inValue.XAddrs = XAddrs;
            inValue.MetadataVersion = MetadataVersion;
            inValue.Any = Any;
            inValue.AnyAttr = AnyAttr;
            VisioForge.MediaFramework.ONVIF.ByeResponse retVal = ((VisioForge.MediaFramework.ONVIF.RemoteDiscoveryPort)(this)).Bye(inValue);
            EndpointReference = retVal.EndpointReference;
            Any = retVal.Any;
            AnyAttr = retVal.AnyAttr;
        }
        
        /// <summary>
        /// Byes the asynchronous.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <returns>Task&lt;ByeResponse&gt;.</returns>
        public System.Threading.Tasks.Task<ByeResponse> ByeAsync(ByeRequest request)
        {
            return base.Channel.ByeAsync(request);
        }
    }

    /// <summary>
    /// Class ProbeRequest.
    /// </summary>
    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThroughAttribute()]
    [MessageContractAttribute(WrapperName = "Probe", WrapperNamespace = "http://www.onvif.org/ver10/network/wsdl", IsWrapped = true)]
    public class ProbeRequest
    {
        
        /// <summary>
        /// The types
        /// </summary>
        [XmlElementAttribute(Namespace = "http://schemas.xmlsoap.org/ws/2005/04/discovery")]
        [MessageBodyMemberAttribute(Namespace = "http://schemas.xmlsoap.org/ws/2005/04/discovery", Order = 0)]
        public string Types;
        
        /// <summary>
        /// The scopes
        /// </summary>
        [XmlElementAttribute(Namespace = "http://schemas.xmlsoap.org/ws/2005/04/discovery")]
        [MessageBodyMemberAttribute(Namespace = "http://schemas.xmlsoap.org/ws/2005/04/discovery", Order = 1)]
        public ScopesType Scopes;
        
        /// <summary>
        /// Any.
        /// </summary>
        [XmlAnyElementAttribute()]
        [MessageBodyMemberAttribute(Namespace = "", Order = 2)]
        public System.Xml.XmlElement[] Any;
        
        /// <summary>
        /// Any attribute.
        /// </summary>
        [XmlAnyAttributeAttribute()]
        [MessageBodyMemberAttribute(Namespace = "", Order = 3)]
        public System.Xml.XmlAttribute[] AnyAttr;

        /// <summary>
        /// Initializes a new instance of the <see cref="ProbeRequest"/> class.
        /// </summary>
        public ProbeRequest()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ProbeRequest" /> class.
        /// </summary>
        /// <param name="Types">The types.</param>
        /// <param name="Scopes">The scopes.</param>
        /// <param name="Any">Any.</param>
        /// <param name="AnyAttr">Any attribute.</param>
        public ProbeRequest(string Types, ScopesType Scopes, System.Xml.XmlElement[] Any, System.Xml.XmlAttribute[] AnyAttr)
        {
            this.Types = Types;
            this.Scopes = Scopes;
            this.Any = Any;
            this.AnyAttr = AnyAttr;
        }
    }

    /// <summary>
    /// Class ProbeResponse.
    /// </summary>
    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThroughAttribute()]
    [MessageContractAttribute(WrapperName = "ProbeResponse", WrapperNamespace = "http://www.onvif.org/ver10/network/wsdl", IsWrapped = true)]
    public class ProbeResponse
    {
        
        /// <summary>
        /// The probe match
        /// </summary>
        [XmlElementAttribute("ProbeMatch", Namespace = "http://schemas.xmlsoap.org/ws/2005/04/discovery")]
        [MessageBodyMemberAttribute(Namespace = "http://schemas.xmlsoap.org/ws/2005/04/discovery", Order = 0)]
        public ProbeMatchType[] ProbeMatch;
        
        /// <summary>
        /// Any.
        /// </summary>
        [XmlAnyElementAttribute()]
        [MessageBodyMemberAttribute(Namespace = "", Order = 1)]
        public System.Xml.XmlElement[] Any;
        
        /// <summary>
        /// Any attribute.
        /// </summary>
        [XmlAnyAttributeAttribute()]
        [MessageBodyMemberAttribute(Namespace = "", Order = 2)]
        public System.Xml.XmlAttribute[] AnyAttr;

        /// <summary>
        /// Initializes a new instance of the <see cref="ProbeResponse"/> class.
        /// </summary>
        public ProbeResponse()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ProbeResponse" /> class.
        /// </summary>
        /// <param name="ProbeMatch">The probe match.</param>
        /// <param name="Any">Any.</param>
        /// <param name="AnyAttr">Any attribute.</param>
        public ProbeResponse(ProbeMatchType[] ProbeMatch, System.Xml.XmlElement[] Any, System.Xml.XmlAttribute[] AnyAttr)
        {
            this.ProbeMatch = ProbeMatch;
            this.Any = Any;
            this.AnyAttr = AnyAttr;
        }
    }

    /// <summary>
    /// Class DiscoveryLookupPortClient.
    /// Inherits from <see cref="System.ServiceModel.ClientBase{VisioForge.MediaFramework.ONVIF.DiscoveryLookupPort}" />
    /// Implements <see cref="VisioForge.MediaFramework.ONVIF.DiscoveryLookupPort" />
    /// </summary>
    /// <seealso cref="System.ServiceModel.ClientBase{VisioForge.MediaFramework.ONVIF.DiscoveryLookupPort}" />
    /// <seealso cref="VisioForge.MediaFramework.ONVIF.DiscoveryLookupPort" />
    [DebuggerStepThroughAttribute()]
    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class DiscoveryLookupPortClient : ClientBase<DiscoveryLookupPort>, DiscoveryLookupPort
    {
        
        /// <summary>
        /// Initializes a new instance of the <see cref="DiscoveryLookupPortClient"/> class.
        /// </summary>
        public DiscoveryLookupPortClient()
        {
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="DiscoveryLookupPortClient"/> class.
        /// </summary>
        /// <param name="endpointConfigurationName">Name of the endpoint configuration.</param>
        public DiscoveryLookupPortClient(string endpointConfigurationName) : 
                base(endpointConfigurationName)
        {
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="DiscoveryLookupPortClient"/> class.
        /// </summary>
        /// <param name="endpointConfigurationName">Name of the endpoint configuration.</param>
        /// <param name="remoteAddress">The remote address.</param>
        public DiscoveryLookupPortClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress)
        {
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="DiscoveryLookupPortClient"/> class.
        /// </summary>
        /// <param name="endpointConfigurationName">Name of the endpoint configuration.</param>
        /// <param name="remoteAddress">The remote address.</param>
        public DiscoveryLookupPortClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress)
        {
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="DiscoveryLookupPortClient"/> class.
        /// </summary>
        /// <param name="binding">The binding.</param>
        /// <param name="remoteAddress">The remote address.</param>
        public DiscoveryLookupPortClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress)
        {
        }
        
        /// <summary>
        /// Probes the specified request.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <returns>ProbeResponse.</returns>
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        ProbeResponse DiscoveryLookupPort.Probe(ProbeRequest request)
        {
            return base.Channel.Probe(request);
        }
        
        /// <summary>
        /// Probes the specified types.
        /// </summary>
        /// <param name="Types">The types.</param>
        /// <param name="Scopes">The scopes.</param>
        /// <param name="Any">Any.</param>
        /// <param name="AnyAttr">Any attribute.</param>
        /// <returns>ProbeMatchType[].</returns>
        public ProbeMatchType[] Probe(string Types, ScopesType Scopes, ref System.Xml.XmlElement[] Any, ref System.Xml.XmlAttribute[] AnyAttr)
        {
            ProbeRequest inValue = new ProbeRequest();
            inValue.Types = Types;
            inValue.Scopes = Scopes;
            inValue.Any = Any;
            inValue.AnyAttr = AnyAttr;
            VisioForge.MediaFramework.ONVIF.ProbeResponse retVal = ((VisioForge.MediaFramework.ONVIF.DiscoveryLookupPort)(this)).Probe(inValue);
            Any = retVal.Any;
            AnyAttr = retVal.AnyAttr;
            return retVal.ProbeMatch;
        }
        
        /// <summary>
        /// Probes the asynchronous.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <returns>Task&lt;ProbeResponse&gt;.</returns>
        public System.Threading.Tasks.Task<ProbeResponse> ProbeAsync(ProbeRequest request)
        {
            return base.Channel.ProbeAsync(request);
        }
    }
}
