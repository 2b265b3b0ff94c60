namespace VisioForge.MediaFramework.ONVIF
{
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.ServiceModel;
    using System.Threading.Tasks;
    using System.Xml.Serialization;

    /// <summary>
    /// Class ReceiverPortClient.
    /// Inherits from <see cref="System.ServiceModel.ClientBase{VisioForge.MediaFramework.ONVIF.ReceiverPort}" />
    /// Implements <see cref="VisioForge.MediaFramework.ONVIF.ReceiverPort" />
    /// </summary>
    /// <seealso cref="System.ServiceModel.ClientBase{VisioForge.MediaFramework.ONVIF.ReceiverPort}" />
    /// <seealso cref="VisioForge.MediaFramework.ONVIF.ReceiverPort" />
    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThroughAttribute()]
    public class ReceiverPortClient : ClientBase<ReceiverPort>, ReceiverPort
    {

        /// <summary>
        /// Initializes a new instance of the <see cref="ReceiverPortClient"/> class.
        /// </summary>
        public ReceiverPortClient()
        {
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="ReceiverPortClient"/> class.
        /// </summary>
        /// <param name="endpointConfigurationName">Name of the endpoint configuration.</param>
        public ReceiverPortClient(string endpointConfigurationName) : 
                base(endpointConfigurationName)
        {
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="ReceiverPortClient"/> class.
        /// </summary>
        /// <param name="endpointConfigurationName">Name of the endpoint configuration.</param>
        /// <param name="remoteAddress">The remote address.</param>
        public ReceiverPortClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress)
        {
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="ReceiverPortClient"/> class.
        /// </summary>
        /// <param name="endpointConfigurationName">Name of the endpoint configuration.</param>
        /// <param name="remoteAddress">The remote address.</param>
        public ReceiverPortClient(string endpointConfigurationName, EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress)
        {
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="ReceiverPortClient"/> class.
        /// </summary>
        /// <param name="binding">The binding.</param>
        /// <param name="remoteAddress">The remote address.</param>
        public ReceiverPortClient(System.ServiceModel.Channels.Binding binding, EndpointAddress remoteAddress) : 
                base(binding, remoteAddress)
        {
        }

        /// <summary>
        /// Gets the service capabilities.
        /// </summary>
        /// <returns>Capabilities5.</returns>
        public VisioForge.MediaFramework.ONVIF.Capabilities5 GetServiceCapabilities()
        {
            return base.Channel.GetServiceCapabilities();
        }
        
        /// <summary>
        /// Gets the service capabilities asynchronous.
        /// </summary>
        /// <returns>Task&lt;Capabilities5&gt;.</returns>
        public System.Threading.Tasks.Task<Capabilities5> GetServiceCapabilitiesAsync()
        {
            return base.Channel.GetServiceCapabilitiesAsync();
        }
        
        /// <summary>
        /// Gets the receivers.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <returns>GetReceiversResponse.</returns>
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        GetReceiversResponse ReceiverPort.GetReceivers(GetReceiversRequest request)
        {
            return base.Channel.GetReceivers(request);
        }
        
        /// <summary>
        /// Gets the receivers.
        /// </summary>
        /// <returns>Receiver[].</returns>
        public Receiver[] GetReceivers()
        {
            VisioForge.MediaFramework.ONVIF.GetReceiversRequest inValue = new VisioForge.MediaFramework.ONVIF.GetReceiversRequest();
            VisioForge.MediaFramework.ONVIF.GetReceiversResponse retVal = ((VisioForge.MediaFramework.ONVIF.ReceiverPort)(this)).GetReceivers(inValue);
            return retVal.Receivers;
        }
        
        /// <summary>
        /// Gets the receivers asynchronous.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <returns>Task&lt;GetReceiversResponse&gt;.</returns>
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetReceiversResponse> ReceiverPort.GetReceiversAsync(GetReceiversRequest request)
        {
            return base.Channel.GetReceiversAsync(request);
        }
        
        /// <summary>
        /// Gets the receivers asynchronous.
        /// </summary>
        /// <returns>Task&lt;GetReceiversResponse&gt;.</returns>
        public System.Threading.Tasks.Task<GetReceiversResponse> GetReceiversAsync()
        {
            VisioForge.MediaFramework.ONVIF.GetReceiversRequest inValue = new VisioForge.MediaFramework.ONVIF.GetReceiversRequest();
            return ((VisioForge.MediaFramework.ONVIF.ReceiverPort)(this)).GetReceiversAsync(inValue);
        }
        
        /// <summary>
        /// Gets the receiver.
        /// </summary>
        /// <param name="ReceiverToken">The receiver token.</param>
        /// <returns>Receiver.</returns>
        public VisioForge.MediaFramework.ONVIF.Receiver GetReceiver(string ReceiverToken)
        {
            return base.Channel.GetReceiver(ReceiverToken);
        }
        
        /// <summary>
        /// Gets the receiver asynchronous.
        /// </summary>
        /// <param name="ReceiverToken">The receiver token.</param>
        /// <returns>Task&lt;Receiver&gt;.</returns>
        public System.Threading.Tasks.Task<Receiver> GetReceiverAsync(string ReceiverToken)
        {
            return base.Channel.GetReceiverAsync(ReceiverToken);
        }
        
        /// <summary>
        /// Creates the receiver.
        /// </summary>
        /// <param name="Configuration">The configuration.</param>
        /// <returns>Receiver.</returns>
        public Receiver CreateReceiver(ReceiverConfiguration Configuration)
        {
            return base.Channel.CreateReceiver(Configuration);
        }
        
        /// <summary>
        /// Creates the receiver asynchronous.
        /// </summary>
        /// <param name="Configuration">The configuration.</param>
        /// <returns>Task&lt;Receiver&gt;.</returns>
        public System.Threading.Tasks.Task<Receiver> CreateReceiverAsync(ReceiverConfiguration Configuration)
        {
            return base.Channel.CreateReceiverAsync(Configuration);
        }
        
        /// <summary>
        /// Deletes the receiver.
        /// </summary>
        /// <param name="ReceiverToken">The receiver token.</param>
        public void DeleteReceiver(string ReceiverToken)
        {
            base.Channel.DeleteReceiver(ReceiverToken);
        }
        
        /// <summary>
        /// Deletes the receiver asynchronous.
        /// </summary>
        /// <param name="ReceiverToken">The receiver token.</param>
        /// <returns>Task.</returns>
        public System.Threading.Tasks.Task DeleteReceiverAsync(string ReceiverToken)
        {
            return base.Channel.DeleteReceiverAsync(ReceiverToken);
        }
        
        /// <summary>
        /// Configures the receiver.
        /// </summary>
        /// <param name="ReceiverToken">The receiver token.</param>
        /// <param name="Configuration">The configuration.</param>
        public void ConfigureReceiver(string ReceiverToken, ReceiverConfiguration Configuration)
        {
            base.Channel.ConfigureReceiver(ReceiverToken, Configuration);
        }
        
        /// <summary>
        /// Configures the receiver asynchronous.
        /// </summary>
        /// <param name="ReceiverToken">The receiver token.</param>
        /// <param name="Configuration">The configuration.</param>
        /// <returns>Task.</returns>
        public System.Threading.Tasks.Task ConfigureReceiverAsync(string ReceiverToken, ReceiverConfiguration Configuration)
        {
            return base.Channel.ConfigureReceiverAsync(ReceiverToken, Configuration);
        }
        
        /// <summary>
        /// Sets the receiver mode.
        /// </summary>
        /// <param name="ReceiverToken">The receiver token.</param>
        /// <param name="Mode">The mode.</param>
        public void SetReceiverMode(string ReceiverToken, ReceiverMode Mode)
        {
            base.Channel.SetReceiverMode(ReceiverToken, Mode);
        }
        
        /// <summary>
        /// Sets the receiver mode asynchronous.
        /// </summary>
        /// <param name="ReceiverToken">The receiver token.</param>
        /// <param name="Mode">The mode.</param>
        /// <returns>Task.</returns>
        public System.Threading.Tasks.Task SetReceiverModeAsync(string ReceiverToken, ReceiverMode Mode)
        {
            return base.Channel.SetReceiverModeAsync(ReceiverToken, Mode);
        }
        
        /// <summary>
        /// Gets the state of the receiver.
        /// </summary>
        /// <param name="ReceiverToken">The receiver token.</param>
        /// <returns>ReceiverStateInformation.</returns>
        public ReceiverStateInformation GetReceiverState(string ReceiverToken)
        {
            return base.Channel.GetReceiverState(ReceiverToken);
        }
        
        /// <summary>
        /// Gets the state of the receiver asynchronous.
        /// </summary>
        /// <param name="ReceiverToken">The receiver token.</param>
        /// <returns>Task&lt;ReceiverStateInformation&gt;.</returns>
        public System.Threading.Tasks.Task<ReceiverStateInformation> GetReceiverStateAsync(string ReceiverToken)
        {
            return base.Channel.GetReceiverStateAsync(ReceiverToken);
        }
    }

    /// <summary>
    /// Class GetReceiversRequest.
    /// </summary>
    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThroughAttribute()]
    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName = "GetReceivers", WrapperNamespace = "http://www.onvif.org/ver10/receiver/wsdl", IsWrapped = true)]
    public class GetReceiversRequest
    {

        /// <summary>
        /// Initializes a new instance of the <see cref="GetReceiversRequest"/> class.
        /// </summary>
        public GetReceiversRequest()
        {
        }
    }

    /// <summary>
    /// Class GetReceiversResponse.
    /// </summary>
    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThroughAttribute()]
    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName = "GetReceiversResponse", WrapperNamespace = "http://www.onvif.org/ver10/receiver/wsdl", IsWrapped = true)]
    public class GetReceiversResponse
    {
        
        /// <summary>
        /// The receivers.
        /// </summary>
        [MessageBodyMemberAttribute(Namespace = "http://www.onvif.org/ver10/receiver/wsdl", Order = 0)]
        [XmlElementAttribute("Receivers")]
        public Receiver[] Receivers;

        /// <summary>
        /// Initializes a new instance of the <see cref="GetReceiversResponse"/> class.
        /// </summary>
        public GetReceiversResponse()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="GetReceiversResponse" /> class.
        /// </summary>
        /// <param name="Receivers">The receivers.</param>
        public GetReceiversResponse(Receiver[] Receivers)
        {
            this.Receivers = Receivers;
        }
    }
}
