namespace VisioForge.MediaFramework.ONVIF {
    using System;

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class SearchPortClient : System.ServiceModel.ClientBase<SearchPort>, SearchPort {
        
        public SearchPortClient() {
        }
        
        public SearchPortClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public SearchPortClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public SearchPortClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public SearchPortClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public Capabilities1 GetServiceCapabilities() {
            return base.Channel.GetServiceCapabilities();
        }
        
        public System.Threading.Tasks.Task<Capabilities1> GetServiceCapabilitiesAsync() {
            return base.Channel.GetServiceCapabilitiesAsync();
        }
        
        public RecordingSummary GetRecordingSummary() {
            return base.Channel.GetRecordingSummary();
        }
        
        public System.Threading.Tasks.Task<RecordingSummary> GetRecordingSummaryAsync() {
            return base.Channel.GetRecordingSummaryAsync();
        }
        
        public RecordingInformation GetRecordingInformation(string RecordingToken) {
            return base.Channel.GetRecordingInformation(RecordingToken);
        }
        
        public System.Threading.Tasks.Task<RecordingInformation> GetRecordingInformationAsync(string RecordingToken) {
            return base.Channel.GetRecordingInformationAsync(RecordingToken);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetMediaAttributesResponse SearchPort.GetMediaAttributes(GetMediaAttributesRequest request) {
            return base.Channel.GetMediaAttributes(request);
        }
        
        public MediaAttributes[] GetMediaAttributes(string[] RecordingTokens, System.DateTime Time) {
            GetMediaAttributesRequest inValue = new GetMediaAttributesRequest();
            inValue.RecordingTokens = RecordingTokens;
            inValue.Time = Time;
            GetMediaAttributesResponse retVal = ((SearchPort)(this)).GetMediaAttributes(inValue);
            return retVal.MediaAttributes;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetMediaAttributesResponse> SearchPort.GetMediaAttributesAsync(GetMediaAttributesRequest request) {
            return base.Channel.GetMediaAttributesAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetMediaAttributesResponse> GetMediaAttributesAsync(string[] RecordingTokens, System.DateTime Time) {
            GetMediaAttributesRequest inValue = new GetMediaAttributesRequest();
            inValue.RecordingTokens = RecordingTokens;
            inValue.Time = Time;
            return ((SearchPort)(this)).GetMediaAttributesAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        FindRecordingsResponse SearchPort.FindRecordings(FindRecordingsRequest request) {
            return base.Channel.FindRecordings(request);
        }
        
        public string FindRecordings(SearchScope Scope, int MaxMatches, string KeepAliveTime) {
            FindRecordingsRequest inValue = new FindRecordingsRequest();
            inValue.Scope = Scope;
            inValue.MaxMatches = MaxMatches;
            inValue.KeepAliveTime = KeepAliveTime;
            FindRecordingsResponse retVal = ((SearchPort)(this)).FindRecordings(inValue);
            return retVal.SearchToken;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<FindRecordingsResponse> SearchPort.FindRecordingsAsync(FindRecordingsRequest request) {
            return base.Channel.FindRecordingsAsync(request);
        }
        
        public System.Threading.Tasks.Task<FindRecordingsResponse> FindRecordingsAsync(SearchScope Scope, int MaxMatches, string KeepAliveTime) {
            FindRecordingsRequest inValue = new FindRecordingsRequest();
            inValue.Scope = Scope;
            inValue.MaxMatches = MaxMatches;
            inValue.KeepAliveTime = KeepAliveTime;
            return ((SearchPort)(this)).FindRecordingsAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetRecordingSearchResultsResponse SearchPort.GetRecordingSearchResults(GetRecordingSearchResultsRequest request) {
            return base.Channel.GetRecordingSearchResults(request);
        }
        
        public FindRecordingResultList GetRecordingSearchResults(string SearchToken, int MinResults, int MaxResults, string WaitTime) {
            GetRecordingSearchResultsRequest inValue = new GetRecordingSearchResultsRequest();
            inValue.SearchToken = SearchToken;
            inValue.MinResults = MinResults;
            inValue.MaxResults = MaxResults;
            inValue.WaitTime = WaitTime;
            GetRecordingSearchResultsResponse retVal = ((SearchPort)(this)).GetRecordingSearchResults(inValue);
            return retVal.ResultList;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetRecordingSearchResultsResponse> SearchPort.GetRecordingSearchResultsAsync(GetRecordingSearchResultsRequest request) {
            return base.Channel.GetRecordingSearchResultsAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetRecordingSearchResultsResponse> GetRecordingSearchResultsAsync(string SearchToken, int MinResults, int MaxResults, string WaitTime) {
            GetRecordingSearchResultsRequest inValue = new GetRecordingSearchResultsRequest();
            inValue.SearchToken = SearchToken;
            inValue.MinResults = MinResults;
            inValue.MaxResults = MaxResults;
            inValue.WaitTime = WaitTime;
            return ((SearchPort)(this)).GetRecordingSearchResultsAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        FindEventsResponse SearchPort.FindEvents(FindEventsRequest request) {
            return base.Channel.FindEvents(request);
        }
        
        public string FindEvents(System.DateTime StartPoint, System.DateTime EndPoint, SearchScope Scope, EventFilter SearchFilter, bool IncludeStartState, int MaxMatches, string KeepAliveTime) {
            FindEventsRequest inValue = new FindEventsRequest();
            inValue.StartPoint = StartPoint;
            inValue.EndPoint = EndPoint;
            inValue.Scope = Scope;
            inValue.SearchFilter = SearchFilter;
            inValue.IncludeStartState = IncludeStartState;
            inValue.MaxMatches = MaxMatches;
            inValue.KeepAliveTime = KeepAliveTime;
            FindEventsResponse retVal = ((SearchPort)(this)).FindEvents(inValue);
            return retVal.SearchToken;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<FindEventsResponse> SearchPort.FindEventsAsync(FindEventsRequest request) {
            return base.Channel.FindEventsAsync(request);
        }
        
        public System.Threading.Tasks.Task<FindEventsResponse> FindEventsAsync(System.DateTime StartPoint, System.DateTime EndPoint, SearchScope Scope, EventFilter SearchFilter, bool IncludeStartState, int MaxMatches, string KeepAliveTime) {
            FindEventsRequest inValue = new FindEventsRequest();
            inValue.StartPoint = StartPoint;
            inValue.EndPoint = EndPoint;
            inValue.Scope = Scope;
            inValue.SearchFilter = SearchFilter;
            inValue.IncludeStartState = IncludeStartState;
            inValue.MaxMatches = MaxMatches;
            inValue.KeepAliveTime = KeepAliveTime;
            return ((SearchPort)(this)).FindEventsAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetEventSearchResultsResponse SearchPort.GetEventSearchResults(GetEventSearchResultsRequest request) {
            return base.Channel.GetEventSearchResults(request);
        }
        
        public FindEventResultList GetEventSearchResults(string SearchToken, int MinResults, int MaxResults, string WaitTime) {
            GetEventSearchResultsRequest inValue = new GetEventSearchResultsRequest();
            inValue.SearchToken = SearchToken;
            inValue.MinResults = MinResults;
            inValue.MaxResults = MaxResults;
            inValue.WaitTime = WaitTime;
            GetEventSearchResultsResponse retVal = ((SearchPort)(this)).GetEventSearchResults(inValue);
            return retVal.ResultList;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetEventSearchResultsResponse> SearchPort.GetEventSearchResultsAsync(GetEventSearchResultsRequest request) {
            return base.Channel.GetEventSearchResultsAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetEventSearchResultsResponse> GetEventSearchResultsAsync(string SearchToken, int MinResults, int MaxResults, string WaitTime) {
            GetEventSearchResultsRequest inValue = new GetEventSearchResultsRequest();
            inValue.SearchToken = SearchToken;
            inValue.MinResults = MinResults;
            inValue.MaxResults = MaxResults;
            inValue.WaitTime = WaitTime;
            return ((SearchPort)(this)).GetEventSearchResultsAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        FindPTZPositionResponse SearchPort.FindPTZPosition(FindPTZPositionRequest request) {
            return base.Channel.FindPTZPosition(request);
        }
        
        public string FindPTZPosition(System.DateTime StartPoint, System.DateTime EndPoint, SearchScope Scope, PTZPositionFilter SearchFilter, int MaxMatches, string KeepAliveTime) {
            FindPTZPositionRequest inValue = new FindPTZPositionRequest();
            inValue.StartPoint = StartPoint;
            inValue.EndPoint = EndPoint;
            inValue.Scope = Scope;
            inValue.SearchFilter = SearchFilter;
            inValue.MaxMatches = MaxMatches;
            inValue.KeepAliveTime = KeepAliveTime;
            FindPTZPositionResponse retVal = ((SearchPort)(this)).FindPTZPosition(inValue);
            return retVal.SearchToken;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<FindPTZPositionResponse> SearchPort.FindPTZPositionAsync(FindPTZPositionRequest request) {
            return base.Channel.FindPTZPositionAsync(request);
        }
        
        public System.Threading.Tasks.Task<FindPTZPositionResponse> FindPTZPositionAsync(System.DateTime StartPoint, System.DateTime EndPoint, SearchScope Scope, PTZPositionFilter SearchFilter, int MaxMatches, string KeepAliveTime) {
            FindPTZPositionRequest inValue = new FindPTZPositionRequest();
            inValue.StartPoint = StartPoint;
            inValue.EndPoint = EndPoint;
            inValue.Scope = Scope;
            inValue.SearchFilter = SearchFilter;
            inValue.MaxMatches = MaxMatches;
            inValue.KeepAliveTime = KeepAliveTime;
            return ((SearchPort)(this)).FindPTZPositionAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetPTZPositionSearchResultsResponse SearchPort.GetPTZPositionSearchResults(GetPTZPositionSearchResultsRequest request) {
            return base.Channel.GetPTZPositionSearchResults(request);
        }
        
        public FindPTZPositionResultList GetPTZPositionSearchResults(string SearchToken, int MinResults, int MaxResults, string WaitTime) {
            GetPTZPositionSearchResultsRequest inValue = new GetPTZPositionSearchResultsRequest();
            inValue.SearchToken = SearchToken;
            inValue.MinResults = MinResults;
            inValue.MaxResults = MaxResults;
            inValue.WaitTime = WaitTime;
            GetPTZPositionSearchResultsResponse retVal = ((SearchPort)(this)).GetPTZPositionSearchResults(inValue);
            return retVal.ResultList;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetPTZPositionSearchResultsResponse> SearchPort.GetPTZPositionSearchResultsAsync(GetPTZPositionSearchResultsRequest request) {
            return base.Channel.GetPTZPositionSearchResultsAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetPTZPositionSearchResultsResponse> GetPTZPositionSearchResultsAsync(string SearchToken, int MinResults, int MaxResults, string WaitTime) {
            GetPTZPositionSearchResultsRequest inValue = new GetPTZPositionSearchResultsRequest();
            inValue.SearchToken = SearchToken;
            inValue.MinResults = MinResults;
            inValue.MaxResults = MaxResults;
            inValue.WaitTime = WaitTime;
            return ((SearchPort)(this)).GetPTZPositionSearchResultsAsync(inValue);
        }
        
        public SearchState GetSearchState(string SearchToken) {
            return base.Channel.GetSearchState(SearchToken);
        }
        
        public System.Threading.Tasks.Task<SearchState> GetSearchStateAsync(string SearchToken) {
            return base.Channel.GetSearchStateAsync(SearchToken);
        }
        
        public System.DateTime EndSearch(string SearchToken) {
            return base.Channel.EndSearch(SearchToken);
        }
        
        public System.Threading.Tasks.Task<System.DateTime> EndSearchAsync(string SearchToken) {
            return base.Channel.EndSearchAsync(SearchToken);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        FindMetadataResponse SearchPort.FindMetadata(FindMetadataRequest request) {
            return base.Channel.FindMetadata(request);
        }
        
        public string FindMetadata(System.DateTime StartPoint, System.DateTime EndPoint, SearchScope Scope, MetadataFilter MetadataFilter, int MaxMatches, string KeepAliveTime) {
            FindMetadataRequest inValue = new FindMetadataRequest();
            inValue.StartPoint = StartPoint;
            inValue.EndPoint = EndPoint;
            inValue.Scope = Scope;
            inValue.MetadataFilter = MetadataFilter;
            inValue.MaxMatches = MaxMatches;
            inValue.KeepAliveTime = KeepAliveTime;
            FindMetadataResponse retVal = ((SearchPort)(this)).FindMetadata(inValue);
            return retVal.SearchToken;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<FindMetadataResponse> SearchPort.FindMetadataAsync(FindMetadataRequest request) {
            return base.Channel.FindMetadataAsync(request);
        }
        
        public System.Threading.Tasks.Task<FindMetadataResponse> FindMetadataAsync(System.DateTime StartPoint, System.DateTime EndPoint, SearchScope Scope, MetadataFilter MetadataFilter, int MaxMatches, string KeepAliveTime) {
            FindMetadataRequest inValue = new FindMetadataRequest();
            inValue.StartPoint = StartPoint;
            inValue.EndPoint = EndPoint;
            inValue.Scope = Scope;
            inValue.MetadataFilter = MetadataFilter;
            inValue.MaxMatches = MaxMatches;
            inValue.KeepAliveTime = KeepAliveTime;
            return ((SearchPort)(this)).FindMetadataAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetMetadataSearchResultsResponse SearchPort.GetMetadataSearchResults(GetMetadataSearchResultsRequest request) {
            return base.Channel.GetMetadataSearchResults(request);
        }
        
        public FindMetadataResultList GetMetadataSearchResults(string SearchToken, int MinResults, int MaxResults, string WaitTime) {
            GetMetadataSearchResultsRequest inValue = new GetMetadataSearchResultsRequest();
            inValue.SearchToken = SearchToken;
            inValue.MinResults = MinResults;
            inValue.MaxResults = MaxResults;
            inValue.WaitTime = WaitTime;
            GetMetadataSearchResultsResponse retVal = ((SearchPort)(this)).GetMetadataSearchResults(inValue);
            return retVal.ResultList;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetMetadataSearchResultsResponse> SearchPort.GetMetadataSearchResultsAsync(GetMetadataSearchResultsRequest request) {
            return base.Channel.GetMetadataSearchResultsAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetMetadataSearchResultsResponse> GetMetadataSearchResultsAsync(string SearchToken, int MinResults, int MaxResults, string WaitTime) {
            GetMetadataSearchResultsRequest inValue = new GetMetadataSearchResultsRequest();
            inValue.SearchToken = SearchToken;
            inValue.MinResults = MinResults;
            inValue.MaxResults = MaxResults;
            inValue.WaitTime = WaitTime;
            return ((SearchPort)(this)).GetMetadataSearchResultsAsync(inValue);
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetRecordings", WrapperNamespace="http://www.onvif.org/ver10/recording/wsdl", IsWrapped=true)]
    public class GetRecordingsRequest {
        
        public GetRecordingsRequest() {
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetRecordingsResponse", WrapperNamespace="http://www.onvif.org/ver10/recording/wsdl", IsWrapped=true)]
    public class GetRecordingsResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/recording/wsdl", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("RecordingItem")]
        public GetRecordingsResponseItem[] RecordingItem;
        
        public GetRecordingsResponse() {
        }
        
        public GetRecordingsResponse(GetRecordingsResponseItem[] RecordingItem) {
            this.RecordingItem = RecordingItem;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="CreateRecordingJob", WrapperNamespace="http://www.onvif.org/ver10/recording/wsdl", IsWrapped=true)]
    public class CreateRecordingJobRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/recording/wsdl", Order=0)]
        public RecordingJobConfiguration JobConfiguration;
        
        public CreateRecordingJobRequest() {
        }
        
        public CreateRecordingJobRequest(RecordingJobConfiguration JobConfiguration) {
            this.JobConfiguration = JobConfiguration;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="CreateRecordingJobResponse", WrapperNamespace="http://www.onvif.org/ver10/recording/wsdl", IsWrapped=true)]
    public class CreateRecordingJobResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/recording/wsdl", Order=0)]
        public string JobToken;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/recording/wsdl", Order=1)]
        public RecordingJobConfiguration JobConfiguration;
        
        public CreateRecordingJobResponse() {
        }
        
        public CreateRecordingJobResponse(string JobToken, RecordingJobConfiguration JobConfiguration) {
            this.JobToken = JobToken;
            this.JobConfiguration = JobConfiguration;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetRecordingJobs", WrapperNamespace="http://www.onvif.org/ver10/recording/wsdl", IsWrapped=true)]
    public class GetRecordingJobsRequest {
        
        public GetRecordingJobsRequest() {
        }
    }
}
