using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.ServiceModel;
using System.Xml;
using System.Threading.Tasks;

namespace VisioForge.MediaFramework.ONVIF {
    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThroughAttribute()]
    public class RecordingPortClient : System.ServiceModel.ClientBase<RecordingPort>, RecordingPort {
        
        public RecordingPortClient() {
        }
        
        public RecordingPortClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public RecordingPortClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public RecordingPortClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public RecordingPortClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public Capabilities2 GetServiceCapabilities() {
            return base.Channel.GetServiceCapabilities();
        }
        
        public System.Threading.Tasks.Task<Capabilities2> GetServiceCapabilitiesAsync() {
            return base.Channel.GetServiceCapabilitiesAsync();
        }
        
        public string CreateRecording(RecordingConfiguration RecordingConfiguration) {
            return base.Channel.CreateRecording(RecordingConfiguration);
        }
        
        public System.Threading.Tasks.Task<string> CreateRecordingAsync(RecordingConfiguration RecordingConfiguration) {
            return base.Channel.CreateRecordingAsync(RecordingConfiguration);
        }
        
        public void DeleteRecording(string RecordingToken) {
            base.Channel.DeleteRecording(RecordingToken);
        }
        
        public System.Threading.Tasks.Task DeleteRecordingAsync(string RecordingToken) {
            return base.Channel.DeleteRecordingAsync(RecordingToken);
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        GetRecordingsResponse RecordingPort.GetRecordings(GetRecordingsRequest request) {
            return base.Channel.GetRecordings(request);
        }
        
        public GetRecordingsResponseItem[] GetRecordings() {
            GetRecordingsRequest inValue = new GetRecordingsRequest();
            GetRecordingsResponse retVal = ((RecordingPort)(this)).GetRecordings(inValue);
            return retVal.RecordingItem;
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetRecordingsResponse> RecordingPort.GetRecordingsAsync(GetRecordingsRequest request) {
            return base.Channel.GetRecordingsAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetRecordingsResponse> GetRecordingsAsync() {
            GetRecordingsRequest inValue = new GetRecordingsRequest();
            return ((RecordingPort)(this)).GetRecordingsAsync(inValue);
        }
        
        public void SetRecordingConfiguration(string RecordingToken, RecordingConfiguration RecordingConfiguration) {
            base.Channel.SetRecordingConfiguration(RecordingToken, RecordingConfiguration);
        }
        
        public System.Threading.Tasks.Task SetRecordingConfigurationAsync(string RecordingToken, RecordingConfiguration RecordingConfiguration) {
            return base.Channel.SetRecordingConfigurationAsync(RecordingToken, RecordingConfiguration);
        }
        
        public RecordingConfiguration GetRecordingConfiguration(string RecordingToken) {
            return base.Channel.GetRecordingConfiguration(RecordingToken);
        }
        
        public System.Threading.Tasks.Task<RecordingConfiguration> GetRecordingConfigurationAsync(string RecordingToken) {
            return base.Channel.GetRecordingConfigurationAsync(RecordingToken);
        }
        
        public RecordingOptions GetRecordingOptions(string RecordingToken) {
            return base.Channel.GetRecordingOptions(RecordingToken);
        }
        
        public System.Threading.Tasks.Task<RecordingOptions> GetRecordingOptionsAsync(string RecordingToken) {
            return base.Channel.GetRecordingOptionsAsync(RecordingToken);
        }
        
        public string CreateTrack(string RecordingToken, TrackConfiguration TrackConfiguration) {
            return base.Channel.CreateTrack(RecordingToken, TrackConfiguration);
        }
        
        public System.Threading.Tasks.Task<string> CreateTrackAsync(string RecordingToken, TrackConfiguration TrackConfiguration) {
            return base.Channel.CreateTrackAsync(RecordingToken, TrackConfiguration);
        }
        
        public void DeleteTrack(string RecordingToken, string TrackToken) {
            base.Channel.DeleteTrack(RecordingToken, TrackToken);
        }
        
        public System.Threading.Tasks.Task DeleteTrackAsync(string RecordingToken, string TrackToken) {
            return base.Channel.DeleteTrackAsync(RecordingToken, TrackToken);
        }
        
        public TrackConfiguration GetTrackConfiguration(string RecordingToken, string TrackToken) {
            return base.Channel.GetTrackConfiguration(RecordingToken, TrackToken);
        }
        
        public System.Threading.Tasks.Task<TrackConfiguration> GetTrackConfigurationAsync(string RecordingToken, string TrackToken) {
            return base.Channel.GetTrackConfigurationAsync(RecordingToken, TrackToken);
        }
        
        public void SetTrackConfiguration(string RecordingToken, string TrackToken, TrackConfiguration TrackConfiguration) {
            base.Channel.SetTrackConfiguration(RecordingToken, TrackToken, TrackConfiguration);
        }
        
        public System.Threading.Tasks.Task SetTrackConfigurationAsync(string RecordingToken, string TrackToken, TrackConfiguration TrackConfiguration) {
            return base.Channel.SetTrackConfigurationAsync(RecordingToken, TrackToken, TrackConfiguration);
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        CreateRecordingJobResponse RecordingPort.CreateRecordingJob(CreateRecordingJobRequest request) {
            return base.Channel.CreateRecordingJob(request);
        }
        
        public string CreateRecordingJob(ref RecordingJobConfiguration JobConfiguration) {
            CreateRecordingJobRequest inValue = new CreateRecordingJobRequest();
            inValue.JobConfiguration = JobConfiguration;
            CreateRecordingJobResponse retVal = ((RecordingPort)(this)).CreateRecordingJob(inValue);
            JobConfiguration = retVal.JobConfiguration;
            return retVal.JobToken;
        }
        
        public System.Threading.Tasks.Task<CreateRecordingJobResponse> CreateRecordingJobAsync(CreateRecordingJobRequest request) {
            return base.Channel.CreateRecordingJobAsync(request);
        }
        
        public void DeleteRecordingJob(string JobToken) {
            base.Channel.DeleteRecordingJob(JobToken);
        }
        
        public System.Threading.Tasks.Task DeleteRecordingJobAsync(string JobToken) {
            return base.Channel.DeleteRecordingJobAsync(JobToken);
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        GetRecordingJobsResponse RecordingPort.GetRecordingJobs(GetRecordingJobsRequest request) {
            return base.Channel.GetRecordingJobs(request);
        }
        
        public GetRecordingJobsResponseItem[] GetRecordingJobs() {
            GetRecordingJobsRequest inValue = new GetRecordingJobsRequest();
            GetRecordingJobsResponse retVal = ((RecordingPort)(this)).GetRecordingJobs(inValue);
            return retVal.JobItem;
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetRecordingJobsResponse> RecordingPort.GetRecordingJobsAsync(GetRecordingJobsRequest request) {
            return base.Channel.GetRecordingJobsAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetRecordingJobsResponse> GetRecordingJobsAsync() {
            GetRecordingJobsRequest inValue = new GetRecordingJobsRequest();
            return ((RecordingPort)(this)).GetRecordingJobsAsync(inValue);
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        SetRecordingJobConfigurationResponse RecordingPort.SetRecordingJobConfiguration(SetRecordingJobConfigurationRequest request) {
            return base.Channel.SetRecordingJobConfiguration(request);
        }
        
        public void SetRecordingJobConfiguration(string JobToken, ref RecordingJobConfiguration JobConfiguration) {
            SetRecordingJobConfigurationRequest inValue = new SetRecordingJobConfigurationRequest();
            inValue.JobToken = JobToken;
            inValue.JobConfiguration = JobConfiguration;
            SetRecordingJobConfigurationResponse retVal = ((RecordingPort)(this)).SetRecordingJobConfiguration(inValue);
            JobConfiguration = retVal.JobConfiguration;
        }
        
        public System.Threading.Tasks.Task<SetRecordingJobConfigurationResponse> SetRecordingJobConfigurationAsync(SetRecordingJobConfigurationRequest request) {
            return base.Channel.SetRecordingJobConfigurationAsync(request);
        }
        
        public RecordingJobConfiguration GetRecordingJobConfiguration(string JobToken) {
            return base.Channel.GetRecordingJobConfiguration(JobToken);
        }
        
        public System.Threading.Tasks.Task<RecordingJobConfiguration> GetRecordingJobConfigurationAsync(string JobToken) {
            return base.Channel.GetRecordingJobConfigurationAsync(JobToken);
        }
        
        public void SetRecordingJobMode(string JobToken, string Mode) {
            base.Channel.SetRecordingJobMode(JobToken, Mode);
        }
        
        public System.Threading.Tasks.Task SetRecordingJobModeAsync(string JobToken, string Mode) {
            return base.Channel.SetRecordingJobModeAsync(JobToken, Mode);
        }
        
        public RecordingJobStateInformation GetRecordingJobState(string JobToken) {
            return base.Channel.GetRecordingJobState(JobToken);
        }
        
        public System.Threading.Tasks.Task<RecordingJobStateInformation> GetRecordingJobStateAsync(string JobToken) {
            return base.Channel.GetRecordingJobStateAsync(JobToken);
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        ExportRecordedDataResponse RecordingPort.ExportRecordedData(ExportRecordedDataRequest request) {
            return base.Channel.ExportRecordedData(request);
        }
        
        public string ExportRecordedData(System.DateTime StartPoint, System.DateTime EndPoint, SearchScope SearchScope, string FileFormat, StorageReferencePath StorageDestination, out string[] FileNames, out System.Xml.XmlElement Extension) {
            ExportRecordedDataRequest inValue = new ExportRecordedDataRequest();
            inValue.StartPoint = StartPoint;
            inValue.EndPoint = EndPoint;
            inValue.SearchScope = SearchScope;
            inValue.FileFormat = FileFormat;
            inValue.StorageDestination = StorageDestination;
            ExportRecordedDataResponse retVal = ((RecordingPort)(this)).ExportRecordedData(inValue);
            FileNames = retVal.FileNames;
            Extension = retVal.Extension;
            return retVal.OperationToken;
        }
        
        public System.Threading.Tasks.Task<ExportRecordedDataResponse> ExportRecordedDataAsync(ExportRecordedDataRequest request) {
            return base.Channel.ExportRecordedDataAsync(request);
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        StopExportRecordedDataResponse RecordingPort.StopExportRecordedData(StopExportRecordedDataRequest request) {
            return base.Channel.StopExportRecordedData(request);
        }
        
        public float StopExportRecordedData(string OperationToken, out ArrayOfFileProgress FileProgressStatus, out System.Xml.XmlElement Any) {
            StopExportRecordedDataRequest inValue = new StopExportRecordedDataRequest();
            inValue.OperationToken = OperationToken;
            StopExportRecordedDataResponse retVal = ((RecordingPort)(this)).StopExportRecordedData(inValue);
            FileProgressStatus = retVal.FileProgressStatus;
            Any = retVal.Any;
            return retVal.Progress;
        }
        
        public System.Threading.Tasks.Task<StopExportRecordedDataResponse> StopExportRecordedDataAsync(StopExportRecordedDataRequest request) {
            return base.Channel.StopExportRecordedDataAsync(request);
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        GetExportRecordedDataStateResponse RecordingPort.GetExportRecordedDataState(GetExportRecordedDataStateRequest request) {
            return base.Channel.GetExportRecordedDataState(request);
        }
        
        public float GetExportRecordedDataState(string OperationToken, out ArrayOfFileProgress FileProgressStatus, out System.Xml.XmlElement Any) {
            GetExportRecordedDataStateRequest inValue = new GetExportRecordedDataStateRequest();
            inValue.OperationToken = OperationToken;
            GetExportRecordedDataStateResponse retVal = ((RecordingPort)(this)).GetExportRecordedDataState(inValue);
            FileProgressStatus = retVal.FileProgressStatus;
            Any = retVal.Any;
            return retVal.Progress;
        }
        
        public System.Threading.Tasks.Task<GetExportRecordedDataStateResponse> GetExportRecordedDataStateAsync(GetExportRecordedDataStateRequest request) {
            return base.Channel.GetExportRecordedDataStateAsync(request);
        }
    }
}
