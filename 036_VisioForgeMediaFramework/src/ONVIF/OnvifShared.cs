#pragma warning disable 1591

namespace VisioForge.MediaFramework.ONVIF
{
    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName = "GetPTZPositionSearchResultsResponse", WrapperNamespace = "http://www.onvif.org/ver10/search/wsdl", IsWrapped = true)]
    public class GetPTZPositionSearchResultsResponse
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://www.onvif.org/ver10/search/wsdl", Order = 0)]
        public FindPTZPositionResultList ResultList;
        
        public GetPTZPositionSearchResultsResponse()
        {
        }
        
        public GetPTZPositionSearchResultsResponse(FindPTZPositionResultList ResultList)
        {
            this.ResultList = ResultList;
        }
    }
    
    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName = "FindMetadata", WrapperNamespace = "http://www.onvif.org/ver10/search/wsdl", IsWrapped = true)]
    public class FindMetadataRequest
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://www.onvif.org/ver10/search/wsdl", Order = 0)]
        public System.DateTime StartPoint;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://www.onvif.org/ver10/search/wsdl", Order = 1)]
        public System.DateTime EndPoint;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://www.onvif.org/ver10/search/wsdl", Order = 2)]
        public SearchScope Scope;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://www.onvif.org/ver10/search/wsdl", Order = 3)]
        public MetadataFilter MetadataFilter;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://www.onvif.org/ver10/search/wsdl", Order = 4)]
        public int MaxMatches;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://www.onvif.org/ver10/search/wsdl", Order = 5)]
        [System.Xml.Serialization.XmlElementAttribute(DataType = "duration")]
        public string KeepAliveTime;
        
        public FindMetadataRequest()
        {
        }
        
        public FindMetadataRequest(System.DateTime StartPoint, System.DateTime EndPoint, SearchScope Scope, MetadataFilter MetadataFilter, int MaxMatches, string KeepAliveTime)
        {
            this.StartPoint = StartPoint;
            this.EndPoint = EndPoint;
            this.Scope = Scope;
            this.MetadataFilter = MetadataFilter;
            this.MaxMatches = MaxMatches;
            this.KeepAliveTime = KeepAliveTime;
        }
    }
    
    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName = "FindMetadataResponse", WrapperNamespace = "http://www.onvif.org/ver10/search/wsdl", IsWrapped = true)]
    public class FindMetadataResponse
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://www.onvif.org/ver10/search/wsdl", Order = 0)]
        public string SearchToken;
        
        public FindMetadataResponse()
        {
        }
        
        public FindMetadataResponse(string SearchToken)
        {
            this.SearchToken = SearchToken;
        }
    }
    
    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName = "GetMetadataSearchResults", WrapperNamespace = "http://www.onvif.org/ver10/search/wsdl", IsWrapped = true)]
    public class GetMetadataSearchResultsRequest
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://www.onvif.org/ver10/search/wsdl", Order = 0)]
        public string SearchToken;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://www.onvif.org/ver10/search/wsdl", Order = 1)]
        public int MinResults;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://www.onvif.org/ver10/search/wsdl", Order = 2)]
        public int MaxResults;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://www.onvif.org/ver10/search/wsdl", Order = 3)]
        [System.Xml.Serialization.XmlElementAttribute(DataType = "duration")]
        public string WaitTime;
        
        public GetMetadataSearchResultsRequest()
        {
        }
        
        public GetMetadataSearchResultsRequest(string SearchToken, int MinResults, int MaxResults, string WaitTime)
        {
            this.SearchToken = SearchToken;
            this.MinResults = MinResults;
            this.MaxResults = MaxResults;
            this.WaitTime = WaitTime;
        }
    }
    
    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName = "GetMetadataSearchResultsResponse", WrapperNamespace = "http://www.onvif.org/ver10/search/wsdl", IsWrapped = true)]
    public class GetMetadataSearchResultsResponse
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://www.onvif.org/ver10/search/wsdl", Order = 0)]
        public FindMetadataResultList ResultList;
        
        public GetMetadataSearchResultsResponse()
        {
        }
        
        public GetMetadataSearchResultsResponse(FindMetadataResultList ResultList)
        {
            this.ResultList = ResultList;
        }
    }
}
