using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.ServiceModel;
using System.Xml.Serialization;

namespace VisioForge.MediaFramework.ONVIF
{
	/// \cond NODOC
	[GeneratedCode("System.ServiceModel", "4.0.0.0")]
	[MessageContract(WrapperName="GetRecordingJobsResponse", WrapperNamespace="http://www.onvif.org/ver10/recording/wsdl", IsWrapped=true)]
	[DebuggerStepThrough]
	[EditorBrowsable(EditorBrowsableState.Advanced)]
	public class GetRecordingJobsResponse
	{
		[MessageBodyMember(Namespace="http://www.onvif.org/ver10/recording/wsdl", Order=0)]
		[XmlElement("JobItem")]
		public GetRecordingJobsResponseItem[] JobItem;

		public GetRecordingJobsResponse()
		{
		}

		public GetRecordingJobsResponse(GetRecordingJobsResponseItem[] JobItem)
		{
			this.JobItem = JobItem;
		}
	}

	[GeneratedCode("System.ServiceModel", "4.0.0.0")]
	[MessageContract(WrapperName="SetRecordingJobConfiguration", WrapperNamespace="http://www.onvif.org/ver10/recording/wsdl", IsWrapped=true)]
	[DebuggerStepThrough]
	public class SetRecordingJobConfigurationRequest
	{
		[MessageBodyMember(Namespace="http://www.onvif.org/ver10/recording/wsdl", Order=0)]
		public string JobToken;

		[MessageBodyMember(Namespace="http://www.onvif.org/ver10/recording/wsdl", Order=1)]
		public RecordingJobConfiguration JobConfiguration;

		public SetRecordingJobConfigurationRequest()
		{
		}

		public SetRecordingJobConfigurationRequest(string JobToken, RecordingJobConfiguration JobConfiguration)
		{
			this.JobToken = JobToken;
			this.JobConfiguration = JobConfiguration;
		}
	}

	[GeneratedCode("System.ServiceModel", "4.0.0.0")]
	[MessageContract(WrapperName="SetRecordingJobConfigurationResponse", WrapperNamespace="http://www.onvif.org/ver10/recording/wsdl", IsWrapped=true)]
	[DebuggerStepThrough]
	public class SetRecordingJobConfigurationResponse
	{
		[MessageBodyMember(Namespace="http://www.onvif.org/ver10/recording/wsdl", Order=0)]
		public RecordingJobConfiguration JobConfiguration;

		public SetRecordingJobConfigurationResponse()
		{
		}

		public SetRecordingJobConfigurationResponse(RecordingJobConfiguration JobConfiguration)
		{
			this.JobConfiguration = JobConfiguration;
		}
	}

	[GeneratedCode("System.ServiceModel", "4.0.0.0")]
	[MessageContract(WrapperName="ExportRecordedData", WrapperNamespace="http://www.onvif.org/ver10/recording/wsdl", IsWrapped=true)]
	[DebuggerStepThrough]
	public class ExportRecordedDataRequest
	{
		[MessageBodyMember(Namespace="http://www.onvif.org/ver10/recording/wsdl", Order=0)]
		public DateTime StartPoint;

		[MessageBodyMember(Namespace="http://www.onvif.org/ver10/recording/wsdl", Order=1)]
		public DateTime EndPoint;

		[MessageBodyMember(Namespace="http://www.onvif.org/ver10/recording/wsdl", Order=2)]
		public SearchScope SearchScope;

		[MessageBodyMember(Namespace="http://www.onvif.org/ver10/recording/wsdl", Order=3)]
		public string FileFormat;

		[MessageBodyMember(Namespace="http://www.onvif.org/ver10/recording/wsdl", Order=4)]
		public StorageReferencePath StorageDestination;

		public ExportRecordedDataRequest()
		{
		}
	}

	[GeneratedCode("System.ServiceModel", "4.0.0.0")]
	[MessageContract(WrapperName="ExportRecordedDataResponse", WrapperNamespace="http://www.onvif.org/ver10/recording/wsdl", IsWrapped=true)]
	[DebuggerStepThrough]
	public class ExportRecordedDataResponse
	{
		[MessageBodyMember(Namespace="http://www.onvif.org/ver10/recording/wsdl", Order=0)]
		public string OperationToken;

		[MessageBodyMember(Namespace="http://www.onvif.org/ver10/recording/wsdl", Order=1)]
		[XmlElement("FileNames")]
		public string[] FileNames;

		[MessageBodyMember(Namespace="http://www.onvif.org/ver10/recording/wsdl", Order=2)]
		public System.Xml.XmlElement Extension;

		public ExportRecordedDataResponse()
		{
		}

		public ExportRecordedDataResponse(string OperationToken, string[] FileNames, System.Xml.XmlElement Extension)
		{
			this.OperationToken = OperationToken;
			this.FileNames = FileNames;
			this.Extension = Extension;
		}
	}

	[GeneratedCode("System.ServiceModel", "4.0.0.0")]
	[MessageContract(WrapperName="StopExportRecordedData", WrapperNamespace="http://www.onvif.org/ver10/recording/wsdl", IsWrapped=true)]
	[DebuggerStepThrough]
	public class StopExportRecordedDataRequest
	{
		[MessageBodyMember(Namespace="http://www.onvif.org/ver10/recording/wsdl", Order=0)]
		public string OperationToken;

		public StopExportRecordedDataRequest()
		{
		}

		public StopExportRecordedDataRequest(string OperationToken)
		{
			this.OperationToken = OperationToken;
		}
	}

	[GeneratedCode("System.ServiceModel", "4.0.0.0")]
	[MessageContract(WrapperName="StopExportRecordedDataResponse", WrapperNamespace="http://www.onvif.org/ver10/recording/wsdl", IsWrapped=true)]
	[DebuggerStepThrough]
	public class StopExportRecordedDataResponse
	{
		[MessageBodyMember(Namespace="http://www.onvif.org/ver10/recording/wsdl", Order=0)]
		public float Progress;

		[MessageBodyMember(Namespace="http://www.onvif.org/ver10/recording/wsdl", Order=1)]
		public ArrayOfFileProgress FileProgressStatus;

		[MessageBodyMember(Namespace="", Order=2)]
		[XmlAnyElement]
		public System.Xml.XmlElement Any;

		public StopExportRecordedDataResponse()
		{
		}

		public StopExportRecordedDataResponse(float Progress, ArrayOfFileProgress FileProgressStatus, System.Xml.XmlElement Any)
		{
			this.Progress = Progress;
			this.FileProgressStatus = FileProgressStatus;
			this.Any = Any;
		}
	}

	[GeneratedCode("System.ServiceModel", "4.0.0.0")]
	[MessageContract(WrapperName="GetExportRecordedDataState", WrapperNamespace="http://www.onvif.org/ver10/recording/wsdl", IsWrapped=true)]
	[DebuggerStepThrough]
	public class GetExportRecordedDataStateRequest
	{
		[MessageBodyMember(Namespace="http://www.onvif.org/ver10/recording/wsdl", Order=0)]
		public string OperationToken;

		public GetExportRecordedDataStateRequest()
		{
		}

		public GetExportRecordedDataStateRequest(string OperationToken)
		{
			this.OperationToken = OperationToken;
		}
	}

	[GeneratedCode("System.ServiceModel", "4.0.0.0")]
	[MessageContract(WrapperName="GetExportRecordedDataStateResponse", WrapperNamespace="http://www.onvif.org/ver10/recording/wsdl", IsWrapped=true)]
	[DebuggerStepThrough]
	public class GetExportRecordedDataStateResponse
	{
		[MessageBodyMember(Namespace="http://www.onvif.org/ver10/recording/wsdl", Order=0)]
		public float Progress;

		[MessageBodyMember(Namespace="http://www.onvif.org/ver10/recording/wsdl", Order=1)]
		public ArrayOfFileProgress FileProgressStatus;

		[MessageBodyMember(Namespace="", Order=2)]
		[XmlAnyElement]
		public System.Xml.XmlElement Any;

		public GetExportRecordedDataStateResponse()
		{
		}

		public GetExportRecordedDataStateResponse(float Progress, ArrayOfFileProgress FileProgressStatus, System.Xml.XmlElement Any)
		{
			this.Progress = Progress;
			this.FileProgressStatus = FileProgressStatus;
			this.Any = Any;
		}
	}
	/// \endcond
}
