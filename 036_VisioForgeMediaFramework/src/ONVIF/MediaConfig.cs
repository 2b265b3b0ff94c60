namespace VisioForge.MediaFramework.ONVIF
{
    using System.CodeDom.Compiler;
    using System.Diagnostics;
    using System.ServiceModel;
    using System.Xml.Serialization;

    /// <summary>
    /// Class GetLayoutRequest.
    /// </summary>
    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [MessageContractAttribute(WrapperName = "GetLayout", WrapperNamespace = "http://www.onvif.org/ver10/display/wsdl", IsWrapped = true)]
    [DebuggerStepThroughAttribute()]
    public class GetLayoutRequest
    {
        
        /// <summary>
        /// The video output
        /// </summary>
        [MessageBodyMemberAttribute(Namespace = "http://www.onvif.org/ver10/display/wsdl", Order = 0)]
        public string VideoOutput;
        
        /// <summary>
        /// Any.
        /// </summary>
        [XmlAnyElementAttribute()]
        [MessageBodyMemberAttribute(Namespace = "", Order = 1)]
        public System.Xml.XmlElement[] Any;

        /// <summary>
        /// Initializes a new instance of the <see cref="GetLayoutRequest"/> class.
        /// </summary>
        public GetLayoutRequest()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="GetLayoutRequest" /> class.
        /// </summary>
        /// <param name="VideoOutput">The video output.</param>
        /// <param name="Any">Any.</param>
        public GetLayoutRequest(string VideoOutput, System.Xml.XmlElement[] Any)
        {
            this.VideoOutput = VideoOutput;
            this.Any = Any;
        }
    }

    /// <summary>
    /// Class GetLayoutResponse.
    /// </summary>
    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [MessageContractAttribute(WrapperName = "GetLayoutResponse", WrapperNamespace = "http://www.onvif.org/ver10/display/wsdl", IsWrapped = true)]
    [DebuggerStepThroughAttribute()]
    public class GetLayoutResponse
    {
        /// <summary>
        /// The layout
        /// </summary>
        [MessageBodyMemberAttribute(Namespace = "http://www.onvif.org/ver10/display/wsdl", Order = 0)]
        public Layout Layout;

        /// <summary>
        /// Any.
        /// </summary>
        [XmlAnyElementAttribute()]
        [MessageBodyMemberAttribute(Namespace = "", Order = 1)]
        public System.Xml.XmlElement[] Any;

        /// <summary>
        /// Initializes a new instance of the <see cref="GetLayoutResponse"/> class.
        /// </summary>
        public GetLayoutResponse()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="GetLayoutResponse" /> class.
        /// </summary>
        /// <param name="Layout">The layout.</param>
        /// <param name="Any">Any.</param>
        public GetLayoutResponse(Layout Layout, System.Xml.XmlElement[] Any)
        {
            this.Layout = Layout;
            this.Any = Any;
        }
    }

    /// <summary>
    /// Class SetLayoutRequest.
    /// </summary>
    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [MessageContractAttribute(WrapperName = "SetLayout", WrapperNamespace = "http://www.onvif.org/ver10/display/wsdl", IsWrapped = true)]
    [DebuggerStepThroughAttribute()]
    public class SetLayoutRequest
    {
        /// <summary>
        /// The video output
        /// </summary>
        [MessageBodyMemberAttribute(Namespace = "http://www.onvif.org/ver10/display/wsdl", Order = 0)]
        public string VideoOutput;

        /// <summary>
        /// The layout
        /// </summary>
        [MessageBodyMemberAttribute(Namespace = "http://www.onvif.org/ver10/display/wsdl", Order = 1)]
        public Layout Layout;

        /// <summary>
        /// Any.
        /// </summary>
        [XmlAnyElementAttribute()]
        [MessageBodyMemberAttribute(Namespace = "", Order = 2)]
        public System.Xml.XmlElement[] Any;

        /// <summary>
        /// Initializes a new instance of the <see cref="SetLayoutRequest"/> class.
        /// </summary>
        public SetLayoutRequest()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SetLayoutRequest" /> class.
        /// </summary>
        /// <param name="VideoOutput">The video output.</param>
        /// <param name="Layout">The layout.</param>
        /// <param name="Any">Any.</param>
        public SetLayoutRequest(string VideoOutput, Layout Layout, System.Xml.XmlElement[] Any)
        {
            this.VideoOutput = VideoOutput;
            this.Layout = Layout;
            this.Any = Any;
        }
    }
}
