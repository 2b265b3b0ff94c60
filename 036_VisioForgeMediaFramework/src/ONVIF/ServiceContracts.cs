// ONVIF service contracts written from the generated clients beside them (the operations they call on their channel).
namespace VisioForge.MediaFramework.ONVIF
{
    using System.ServiceModel;
    using System.Threading.Tasks;

    [XmlSerializerFormat(SupportFaults = true)]
    [ServiceContract(Namespace = "http://www.onvif.org/ver20/imaging/wsdl")]
    public interface ImagingPort
    {
        [OperationContract]
        Capabilities8 GetServiceCapabilities();

        [OperationContract]
        Task<Capabilities8> GetServiceCapabilitiesAsync();

        [OperationContract]
        ImagingSettings20 GetImagingSettings(string VideoSourceToken);

        [OperationContract]
        Task<ImagingSettings20> GetImagingSettingsAsync(string VideoSourceToken);

        [OperationContract]
        void SetImagingSettings(string VideoSourceToken, ImagingSettings20 ImagingSettings, bool ForcePersistence);

        [OperationContract]
        Task SetImagingSettingsAsync(string VideoSourceToken, ImagingSettings20 ImagingSettings, bool ForcePersistence);

        [OperationContract]
        ImagingOptions20 GetOptions(string VideoSourceToken);

        [OperationContract]
        Task<ImagingOptions20> GetOptionsAsync(string VideoSourceToken);

        [OperationContract]
        void Move(string VideoSourceToken, FocusMove Focus);

        [OperationContract]
        Task MoveAsync(string VideoSourceToken, FocusMove Focus);

        [OperationContract]
        MoveOptions20 GetMoveOptions(string VideoSourceToken);

        [OperationContract]
        Task<MoveOptions20> GetMoveOptionsAsync(string VideoSourceToken);

        [OperationContract]
        void Stop(string VideoSourceToken);

        [OperationContract]
        Task StopAsync(string VideoSourceToken);

        [OperationContract]
        ImagingStatus20 GetStatus(string VideoSourceToken);

        [OperationContract]
        Task<ImagingStatus20> GetStatusAsync(string VideoSourceToken);

        [OperationContract]
        GetPresetsResponse1 GetPresets(GetPresetsRequest1 request);

        [OperationContract]
        Task<GetPresetsResponse1> GetPresetsAsync(GetPresetsRequest1 request);

        [OperationContract]
        ImagingPreset GetCurrentPreset(string VideoSourceToken);

        [OperationContract]
        Task<ImagingPreset> GetCurrentPresetAsync(string VideoSourceToken);

        [OperationContract]
        void SetCurrentPreset(string VideoSourceToken, string PresetToken);

        [OperationContract]
        Task SetCurrentPresetAsync(string VideoSourceToken, string PresetToken);
    }

    [XmlSerializerFormat(SupportFaults = true)]
    [ServiceContract(Namespace = "http://www.onvif.org/ver10/search/wsdl")]
    public interface SearchPort
    {
        [OperationContract]
        Capabilities1 GetServiceCapabilities();

        [OperationContract]
        System.Threading.Tasks.Task<Capabilities1> GetServiceCapabilitiesAsync();

        [OperationContract]
        RecordingSummary GetRecordingSummary();

        [OperationContract]
        System.Threading.Tasks.Task<RecordingSummary> GetRecordingSummaryAsync();

        [OperationContract]
        RecordingInformation GetRecordingInformation(string RecordingToken);

        [OperationContract]
        System.Threading.Tasks.Task<RecordingInformation> GetRecordingInformationAsync(string RecordingToken);

        [OperationContract]
        GetMediaAttributesResponse GetMediaAttributes(GetMediaAttributesRequest request);

        [OperationContract]
        System.Threading.Tasks.Task<GetMediaAttributesResponse> GetMediaAttributesAsync(GetMediaAttributesRequest request);

        [OperationContract]
        FindRecordingsResponse FindRecordings(FindRecordingsRequest request);

        [OperationContract]
        System.Threading.Tasks.Task<FindRecordingsResponse> FindRecordingsAsync(FindRecordingsRequest request);

        [OperationContract]
        GetRecordingSearchResultsResponse GetRecordingSearchResults(GetRecordingSearchResultsRequest request);

        [OperationContract]
        System.Threading.Tasks.Task<GetRecordingSearchResultsResponse> GetRecordingSearchResultsAsync(GetRecordingSearchResultsRequest request);

        [OperationContract]
        FindEventsResponse FindEvents(FindEventsRequest request);

        [OperationContract]
        System.Threading.Tasks.Task<FindEventsResponse> FindEventsAsync(FindEventsRequest request);

        [OperationContract]
        GetEventSearchResultsResponse GetEventSearchResults(GetEventSearchResultsRequest request);

        [OperationContract]
        System.Threading.Tasks.Task<GetEventSearchResultsResponse> GetEventSearchResultsAsync(GetEventSearchResultsRequest request);

        [OperationContract]
        FindPTZPositionResponse FindPTZPosition(FindPTZPositionRequest request);

        [OperationContract]
        System.Threading.Tasks.Task<FindPTZPositionResponse> FindPTZPositionAsync(FindPTZPositionRequest request);

        [OperationContract]
        GetPTZPositionSearchResultsResponse GetPTZPositionSearchResults(GetPTZPositionSearchResultsRequest request);

        [OperationContract]
        System.Threading.Tasks.Task<GetPTZPositionSearchResultsResponse> GetPTZPositionSearchResultsAsync(GetPTZPositionSearchResultsRequest request);

        [OperationContract]
        SearchState GetSearchState(string SearchToken);

        [OperationContract]
        System.Threading.Tasks.Task<SearchState> GetSearchStateAsync(string SearchToken);

        [OperationContract]
        System.DateTime EndSearch(string SearchToken);

        [OperationContract]
        System.Threading.Tasks.Task<System.DateTime> EndSearchAsync(string SearchToken);

        [OperationContract]
        FindMetadataResponse FindMetadata(FindMetadataRequest request);

        [OperationContract]
        System.Threading.Tasks.Task<FindMetadataResponse> FindMetadataAsync(FindMetadataRequest request);

        [OperationContract]
        GetMetadataSearchResultsResponse GetMetadataSearchResults(GetMetadataSearchResultsRequest request);

        [OperationContract]
        System.Threading.Tasks.Task<GetMetadataSearchResultsResponse> GetMetadataSearchResultsAsync(GetMetadataSearchResultsRequest request);
    }

    [XmlSerializerFormat(SupportFaults = true)]
    [ServiceContract(Namespace = "http://www.onvif.org/ver10/receiver/wsdl")]
    public interface ReceiverPort
    {
        [OperationContract]
        VisioForge.MediaFramework.ONVIF.Capabilities5 GetServiceCapabilities();

        [OperationContract]
        System.Threading.Tasks.Task<Capabilities5> GetServiceCapabilitiesAsync();

        [OperationContract]
        GetReceiversResponse GetReceivers(GetReceiversRequest request);

        [OperationContract]
        System.Threading.Tasks.Task<GetReceiversResponse> GetReceiversAsync(GetReceiversRequest request);

        [OperationContract]
        VisioForge.MediaFramework.ONVIF.Receiver GetReceiver(string ReceiverToken);

        [OperationContract]
        System.Threading.Tasks.Task<Receiver> GetReceiverAsync(string ReceiverToken);

        [OperationContract]
        Receiver CreateReceiver(ReceiverConfiguration Configuration);

        [OperationContract]
        System.Threading.Tasks.Task<Receiver> CreateReceiverAsync(ReceiverConfiguration Configuration);

        [OperationContract]
        void DeleteReceiver(string ReceiverToken);

        [OperationContract]
        System.Threading.Tasks.Task DeleteReceiverAsync(string ReceiverToken);

        [OperationContract]
        void ConfigureReceiver(string ReceiverToken, ReceiverConfiguration Configuration);

        [OperationContract]
        System.Threading.Tasks.Task ConfigureReceiverAsync(string ReceiverToken, ReceiverConfiguration Configuration);

        [OperationContract]
        void SetReceiverMode(string ReceiverToken, ReceiverMode Mode);

        [OperationContract]
        System.Threading.Tasks.Task SetReceiverModeAsync(string ReceiverToken, ReceiverMode Mode);

        [OperationContract]
        ReceiverStateInformation GetReceiverState(string ReceiverToken);

        [OperationContract]
        System.Threading.Tasks.Task<ReceiverStateInformation> GetReceiverStateAsync(string ReceiverToken);
    }

    [XmlSerializerFormat(SupportFaults = true)]
    [ServiceContract(Namespace = "http://www.onvif.org/ver20/analytics/wsdl")]
    public interface RuleEnginePort
    {
        [OperationContract]
        SupportedRules GetSupportedRules(string ConfigurationToken);

        [OperationContract]
        Task<SupportedRules> GetSupportedRulesAsync(string ConfigurationToken);

        [OperationContract]
        CreateRulesResponse CreateRules(CreateRulesRequest request);

        [OperationContract]
        Task<CreateRulesResponse> CreateRulesAsync(CreateRulesRequest request);

        [OperationContract]
        DeleteRulesResponse DeleteRules(DeleteRulesRequest request);

        [OperationContract]
        Task<DeleteRulesResponse> DeleteRulesAsync(DeleteRulesRequest request);

        [OperationContract]
        GetRulesResponse GetRules(GetRulesRequest request);

        [OperationContract]
        Task<GetRulesResponse> GetRulesAsync(GetRulesRequest request);

        [OperationContract]
        GetRuleOptionsResponse GetRuleOptions(GetRuleOptionsRequest request);

        [OperationContract]
        Task<GetRuleOptionsResponse> GetRuleOptionsAsync(GetRuleOptionsRequest request);

        [OperationContract]
        ModifyRulesResponse ModifyRules(ModifyRulesRequest request);

        [OperationContract]
        Task<ModifyRulesResponse> ModifyRulesAsync(ModifyRulesRequest request);
    }

    [XmlSerializerFormat(SupportFaults = true)]
    [ServiceContract(Namespace = "http://www.onvif.org/ver10/display/wsdl")]
    public interface DisplayPort
    {
        [OperationContract]
        Capabilities6 GetServiceCapabilities();

        [OperationContract]
        System.Threading.Tasks.Task<Capabilities6> GetServiceCapabilitiesAsync();

        [OperationContract]
        GetLayoutResponse GetLayout(GetLayoutRequest request);

        [OperationContract]
        System.Threading.Tasks.Task<GetLayoutResponse> GetLayoutAsync(GetLayoutRequest request);

        [OperationContract]
        SetLayoutResponse SetLayout(SetLayoutRequest request);

        [OperationContract]
        System.Threading.Tasks.Task<SetLayoutResponse> SetLayoutAsync(SetLayoutRequest request);

        [OperationContract]
        GetDisplayOptionsResponse GetDisplayOptions(GetDisplayOptionsRequest request);

        [OperationContract]
        System.Threading.Tasks.Task<GetDisplayOptionsResponse> GetDisplayOptionsAsync(GetDisplayOptionsRequest request);

        [OperationContract]
        GetPaneConfigurationsResponse GetPaneConfigurations(GetPaneConfigurationsRequest request);

        [OperationContract]
        System.Threading.Tasks.Task<GetPaneConfigurationsResponse> GetPaneConfigurationsAsync(GetPaneConfigurationsRequest request);

        [OperationContract]
        GetPaneConfigurationResponse GetPaneConfiguration(GetPaneConfigurationRequest request);

        [OperationContract]
        System.Threading.Tasks.Task<GetPaneConfigurationResponse> GetPaneConfigurationAsync(GetPaneConfigurationRequest request);

        [OperationContract]
        SetPaneConfigurationsResponse SetPaneConfigurations(SetPaneConfigurationsRequest request);

        [OperationContract]
        System.Threading.Tasks.Task<SetPaneConfigurationsResponse> SetPaneConfigurationsAsync(SetPaneConfigurationsRequest request);

        [OperationContract]
        SetPaneConfigurationResponse SetPaneConfiguration(SetPaneConfigurationRequest request);

        [OperationContract]
        System.Threading.Tasks.Task<SetPaneConfigurationResponse> SetPaneConfigurationAsync(SetPaneConfigurationRequest request);

        [OperationContract]
        CreatePaneConfigurationResponse CreatePaneConfiguration(CreatePaneConfigurationRequest request);

        [OperationContract]
        System.Threading.Tasks.Task<CreatePaneConfigurationResponse> CreatePaneConfigurationAsync(CreatePaneConfigurationRequest request);

        [OperationContract]
        DeletePaneConfigurationResponse DeletePaneConfiguration(DeletePaneConfigurationRequest request);

        [OperationContract]
        System.Threading.Tasks.Task<DeletePaneConfigurationResponse> DeletePaneConfigurationAsync(DeletePaneConfigurationRequest request);
    }

    [XmlSerializerFormat(SupportFaults = true)]
    [ServiceContract(Namespace = "http://www.onvif.org/ver10/replay/wsdl")]
    public interface ReplayPort
    {
        [OperationContract]
        Capabilities7 GetServiceCapabilities();

        [OperationContract]
        System.Threading.Tasks.Task<Capabilities7> GetServiceCapabilitiesAsync();

        [OperationContract]
        GetReplayUriResponse GetReplayUri(GetReplayUriRequest request);

        [OperationContract]
        System.Threading.Tasks.Task<GetReplayUriResponse> GetReplayUriAsync(GetReplayUriRequest request);

        [OperationContract]
        ReplayConfiguration GetReplayConfiguration();

        [OperationContract]
        System.Threading.Tasks.Task<ReplayConfiguration> GetReplayConfigurationAsync();

        [OperationContract]
        void SetReplayConfiguration(ReplayConfiguration Configuration);

        [OperationContract]
        System.Threading.Tasks.Task SetReplayConfigurationAsync(ReplayConfiguration Configuration);
    }

    [XmlSerializerFormat(SupportFaults = true)]
    [ServiceContract(Namespace = "http://www.onvif.org/ver20/analytics/wsdl")]
    public interface AnalyticsEnginePort
    {
        [OperationContract]
        Capabilities9 GetServiceCapabilities();

        [OperationContract]
        System.Threading.Tasks.Task<Capabilities9> GetServiceCapabilitiesAsync();

        [OperationContract]
        SupportedAnalyticsModules GetSupportedAnalyticsModules(string ConfigurationToken);

        [OperationContract]
        System.Threading.Tasks.Task<SupportedAnalyticsModules> GetSupportedAnalyticsModulesAsync(string ConfigurationToken);

        [OperationContract]
        GetAnalyticsModuleOptionsResponse GetAnalyticsModuleOptions(GetAnalyticsModuleOptionsRequest request);

        [OperationContract]
        System.Threading.Tasks.Task<GetAnalyticsModuleOptionsResponse> GetAnalyticsModuleOptionsAsync(GetAnalyticsModuleOptionsRequest request);

        [OperationContract]
        CreateAnalyticsModulesResponse CreateAnalyticsModules(CreateAnalyticsModulesRequest request);

        [OperationContract]
        System.Threading.Tasks.Task<CreateAnalyticsModulesResponse> CreateAnalyticsModulesAsync(CreateAnalyticsModulesRequest request);

        [OperationContract]
        DeleteAnalyticsModulesResponse DeleteAnalyticsModules(DeleteAnalyticsModulesRequest request);

        [OperationContract]
        System.Threading.Tasks.Task<DeleteAnalyticsModulesResponse> DeleteAnalyticsModulesAsync(DeleteAnalyticsModulesRequest request);

        [OperationContract]
        GetAnalyticsModulesResponse GetAnalyticsModules(GetAnalyticsModulesRequest request);

        [OperationContract]
        System.Threading.Tasks.Task<GetAnalyticsModulesResponse> GetAnalyticsModulesAsync(GetAnalyticsModulesRequest request);

        [OperationContract]
        ModifyAnalyticsModulesResponse ModifyAnalyticsModules(ModifyAnalyticsModulesRequest request);

        [OperationContract]
        System.Threading.Tasks.Task<ModifyAnalyticsModulesResponse> ModifyAnalyticsModulesAsync(ModifyAnalyticsModulesRequest request);
    }

    [XmlSerializerFormat(SupportFaults = true)]
    [ServiceContract(Namespace = "http://www.onvif.org/ver10/recording/wsdl")]
    public interface RecordingPort
    {
        [OperationContract]
        Capabilities2 GetServiceCapabilities();

        [OperationContract]
        System.Threading.Tasks.Task<Capabilities2> GetServiceCapabilitiesAsync();

        [OperationContract]
        string CreateRecording(RecordingConfiguration RecordingConfiguration);

        [OperationContract]
        System.Threading.Tasks.Task<string> CreateRecordingAsync(RecordingConfiguration RecordingConfiguration);

        [OperationContract]
        void DeleteRecording(string RecordingToken);

        [OperationContract]
        System.Threading.Tasks.Task DeleteRecordingAsync(string RecordingToken);

        [OperationContract]
        GetRecordingsResponse GetRecordings(GetRecordingsRequest request);

        [OperationContract]
        System.Threading.Tasks.Task<GetRecordingsResponse> GetRecordingsAsync(GetRecordingsRequest request);

        [OperationContract]
        void SetRecordingConfiguration(string RecordingToken, RecordingConfiguration RecordingConfiguration);

        [OperationContract]
        System.Threading.Tasks.Task SetRecordingConfigurationAsync(string RecordingToken, RecordingConfiguration RecordingConfiguration);

        [OperationContract]
        RecordingConfiguration GetRecordingConfiguration(string RecordingToken);

        [OperationContract]
        System.Threading.Tasks.Task<RecordingConfiguration> GetRecordingConfigurationAsync(string RecordingToken);

        [OperationContract]
        RecordingOptions GetRecordingOptions(string RecordingToken);

        [OperationContract]
        System.Threading.Tasks.Task<RecordingOptions> GetRecordingOptionsAsync(string RecordingToken);

        [OperationContract]
        string CreateTrack(string RecordingToken, TrackConfiguration TrackConfiguration);

        [OperationContract]
        System.Threading.Tasks.Task<string> CreateTrackAsync(string RecordingToken, TrackConfiguration TrackConfiguration);

        [OperationContract]
        void DeleteTrack(string RecordingToken, string TrackToken);

        [OperationContract]
        System.Threading.Tasks.Task DeleteTrackAsync(string RecordingToken, string TrackToken);

        [OperationContract]
        TrackConfiguration GetTrackConfiguration(string RecordingToken, string TrackToken);

        [OperationContract]
        System.Threading.Tasks.Task<TrackConfiguration> GetTrackConfigurationAsync(string RecordingToken, string TrackToken);

        [OperationContract]
        void SetTrackConfiguration(string RecordingToken, string TrackToken, TrackConfiguration TrackConfiguration);

        [OperationContract]
        System.Threading.Tasks.Task SetTrackConfigurationAsync(string RecordingToken, string TrackToken, TrackConfiguration TrackConfiguration);

        [OperationContract]
        CreateRecordingJobResponse CreateRecordingJob(CreateRecordingJobRequest request);

        [OperationContract]
        System.Threading.Tasks.Task<CreateRecordingJobResponse> CreateRecordingJobAsync(CreateRecordingJobRequest request);

        [OperationContract]
        void DeleteRecordingJob(string JobToken);

        [OperationContract]
        System.Threading.Tasks.Task DeleteRecordingJobAsync(string JobToken);

        [OperationContract]
        GetRecordingJobsResponse GetRecordingJobs(GetRecordingJobsRequest request);

        [OperationContract]
        System.Threading.Tasks.Task<GetRecordingJobsResponse> GetRecordingJobsAsync(GetRecordingJobsRequest request);

        [OperationContract]
        SetRecordingJobConfigurationResponse SetRecordingJobConfiguration(SetRecordingJobConfigurationRequest request);

        [OperationContract]
        System.Threading.Tasks.Task<SetRecordingJobConfigurationResponse> SetRecordingJobConfigurationAsync(SetRecordingJobConfigurationRequest request);

        [OperationContract]
        RecordingJobConfiguration GetRecordingJobConfiguration(string JobToken);

        [OperationContract]
        System.Threading.Tasks.Task<RecordingJobConfiguration> GetRecordingJobConfigurationAsync(string JobToken);

        [OperationContract]
        void SetRecordingJobMode(string JobToken, string Mode);

        [OperationContract]
        System.Threading.Tasks.Task SetRecordingJobModeAsync(string JobToken, string Mode);

        [OperationContract]
        RecordingJobStateInformation GetRecordingJobState(string JobToken);

        [OperationContract]
        System.Threading.Tasks.Task<RecordingJobStateInformation> GetRecordingJobStateAsync(string JobToken);

        [OperationContract]
        ExportRecordedDataResponse ExportRecordedData(ExportRecordedDataRequest request);

        [OperationContract]
        System.Threading.Tasks.Task<ExportRecordedDataResponse> ExportRecordedDataAsync(ExportRecordedDataRequest request);

        [OperationContract]
        StopExportRecordedDataResponse StopExportRecordedData(StopExportRecordedDataRequest request);

        [OperationContract]
        System.Threading.Tasks.Task<StopExportRecordedDataResponse> StopExportRecordedDataAsync(StopExportRecordedDataRequest request);

        [OperationContract]
        GetExportRecordedDataStateResponse GetExportRecordedDataState(GetExportRecordedDataStateRequest request);

        [OperationContract]
        System.Threading.Tasks.Task<GetExportRecordedDataStateResponse> GetExportRecordedDataStateAsync(GetExportRecordedDataStateRequest request);
    }

    [XmlSerializerFormat(SupportFaults = true)]
    [ServiceContract]
    public interface RemoteDiscoveryPort
    {
        [OperationContract]
        HelloResponse Hello(HelloRequest request);

        [OperationContract]
        System.Threading.Tasks.Task<HelloResponse> HelloAsync(HelloRequest request);

        [OperationContract]
        ByeResponse Bye(ByeRequest request);

        [OperationContract]
        System.Threading.Tasks.Task<ByeResponse> ByeAsync(ByeRequest request);
    }

    [XmlSerializerFormat(SupportFaults = true)]
    [ServiceContract(Namespace = "http://www.onvif.org/ver10/network/wsdl")]
    public interface DiscoveryLookupPort
    {
        [OperationContract]
        ProbeResponse Probe(ProbeRequest request);

        [OperationContract]
        System.Threading.Tasks.Task<ProbeResponse> ProbeAsync(ProbeRequest request);
    }
}
