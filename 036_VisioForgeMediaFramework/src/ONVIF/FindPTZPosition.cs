using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.ServiceModel;
using System.Xml.Serialization;
using System.Xml;

namespace VisioForge.MediaFramework.ONVIF
{
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="FindPTZPosition", WrapperNamespace="http://www.onvif.org/ver10/search/wsdl", IsWrapped=true)]
    public class FindPTZPositionRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/search/wsdl", Order=0)]
        public System.DateTime StartPoint;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/search/wsdl", Order=1)]
        public System.DateTime EndPoint;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/search/wsdl", Order=2)]
        public SearchScope Scope;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/search/wsdl", Order=3)]
        public PTZPositionFilter SearchFilter;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/search/wsdl", Order=4)]
        public int MaxMatches;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/search/wsdl", Order=5)]
        [System.Xml.Serialization.XmlElementAttribute(DataType="duration")]
        public string KeepAliveTime;
        
        public FindPTZPositionRequest() {
        }
        
        public FindPTZPositionRequest(System.DateTime StartPoint, System.DateTime EndPoint, SearchScope Scope, PTZPositionFilter SearchFilter, int MaxMatches, string KeepAliveTime) {
            this.StartPoint = StartPoint;
            this.EndPoint = EndPoint;
            this.Scope = Scope;
            this.SearchFilter = SearchFilter;
            this.MaxMatches = MaxMatches;
            this.KeepAliveTime = KeepAliveTime;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="FindPTZPositionResponse", WrapperNamespace="http://www.onvif.org/ver10/search/wsdl", IsWrapped=true)]
    public class FindPTZPositionResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/search/wsdl", Order=0)]
        public string SearchToken;
        
        public FindPTZPositionResponse() {
        }
        
        public FindPTZPositionResponse(string SearchToken) {
            this.SearchToken = SearchToken;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetPTZPositionSearchResults", WrapperNamespace="http://www.onvif.org/ver10/search/wsdl", IsWrapped=true)]
    public class GetPTZPositionSearchResultsRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/search/wsdl", Order=0)]
        public string SearchToken;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/search/wsdl", Order=1)]
        public int MinResults;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/search/wsdl", Order=2)]
        public int MaxResults;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/search/wsdl", Order=3)]
        [System.Xml.Serialization.XmlElementAttribute(DataType="duration")]
        public string WaitTime;
        
        public GetPTZPositionSearchResultsRequest() {
        }
        
        public GetPTZPositionSearchResultsRequest(string SearchToken, int MinResults, int MaxResults, string WaitTime) {
            this.SearchToken = SearchToken;
            this.MinResults = MinResults;
            this.MaxResults = MaxResults;
            this.WaitTime = WaitTime;
        }
    }
}
