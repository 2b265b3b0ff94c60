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
    [System.ServiceModel.MessageContractAttribute(WrapperName="FindEvents", WrapperNamespace="http://www.onvif.org/ver10/search/wsdl", IsWrapped=true)]
    public class FindEventsRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/search/wsdl", Order=0)]
        public System.DateTime StartPoint;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/search/wsdl", Order=1)]
        public System.DateTime EndPoint;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/search/wsdl", Order=2)]
        public SearchScope Scope;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/search/wsdl", Order=3)]
        public EventFilter SearchFilter;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/search/wsdl", Order=4)]
        public bool IncludeStartState;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/search/wsdl", Order=5)]
        public int MaxMatches;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/search/wsdl", Order=6)]
        [System.Xml.Serialization.XmlElementAttribute(DataType="duration")]
        public string KeepAliveTime;
        
        public FindEventsRequest() {
        }
        
        public FindEventsRequest(System.DateTime StartPoint, System.DateTime EndPoint, SearchScope Scope, EventFilter SearchFilter, bool IncludeStartState, int MaxMatches, string KeepAliveTime) {
            this.StartPoint = StartPoint;
            this.EndPoint = EndPoint;
            this.Scope = Scope;
            this.SearchFilter = SearchFilter;
            this.IncludeStartState = IncludeStartState;
            this.MaxMatches = MaxMatches;
            this.KeepAliveTime = KeepAliveTime;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="FindEventsResponse", WrapperNamespace="http://www.onvif.org/ver10/search/wsdl", IsWrapped=true)]
    public class FindEventsResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/search/wsdl", Order=0)]
        public string SearchToken;
        
        public FindEventsResponse() {
        }
        
        public FindEventsResponse(string SearchToken) {
            this.SearchToken = SearchToken;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetEventSearchResults", WrapperNamespace="http://www.onvif.org/ver10/search/wsdl", IsWrapped=true)]
    public class GetEventSearchResultsRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/search/wsdl", Order=0)]
        public string SearchToken;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/search/wsdl", Order=1)]
        public int MinResults;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/search/wsdl", Order=2)]
        public int MaxResults;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/search/wsdl", Order=3)]
        [System.Xml.Serialization.XmlElementAttribute(DataType="duration")]
        public string WaitTime;
        
        public GetEventSearchResultsRequest() {
        }
        
        public GetEventSearchResultsRequest(string SearchToken, int MinResults, int MaxResults, string WaitTime) {
            this.SearchToken = SearchToken;
            this.MinResults = MinResults;
            this.MaxResults = MaxResults;
            this.WaitTime = WaitTime;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetEventSearchResultsResponse", WrapperNamespace="http://www.onvif.org/ver10/search/wsdl", IsWrapped=true)]
    public class GetEventSearchResultsResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/search/wsdl", Order=0)]
        public FindEventResultList ResultList;
        
        public GetEventSearchResultsResponse() {
        }
        
        public GetEventSearchResultsResponse(FindEventResultList ResultList) {
            this.ResultList = ResultList;
        }
    }
}
