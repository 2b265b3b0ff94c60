/*
 * Lets the user choose parts of the current job, writes the chosen parts to a temporary folder and
 * emails them as attachments. ShowView builds the pick list in this order: the job file, then a
 * DXF, PNG and DWG entry for each page, then ORD, 2020 and Microvellum entries for pages carrying
 * ORD details whose security resource is enabled, then one PNG per job image. When
 * FinishedCallback gets success true, it exports each entry marked Export by raising a domain
 * event. It collects the resulting paths and hands them to the email sender with the addresses,
 * subject and body typed in the view. The outcome is reported through the status provider.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Falcon.Core.Engine;
using Falcon.Core.Entities;
using Falcon.Core.Entities.Security;
using Falcon.Core.Events;
using Falcon.Core.Interfaces;
using Falcon.Core.Interfaces.View;
using Falcon.Core.ORD;

namespace Falcon.Core.Presenters
{
	public class EmailFullJobPresenter : IPresenter<IEmailFullJobView>, IFullScreenUserOperation
	{
		private readonly IPresentHostedView<IEmailFullJobView> _viewHoster;
		private readonly IProvideJobData _jobDataProvider;
		private readonly IManageFileSystem _fileSystemManager;
		private readonly IProvideStatus _statusProvider;
		private readonly IProvideVersionInformation _versionInformation;
		private readonly ISendEmail _emailSender;
		private readonly IUserSettingManager _userSettings;
		private readonly IProvideSecurity _security;

		public IEmailFullJobView View
		{
			get;
			private set;
		}

		public object Parameters
		{
			private get;
			set;
		}

		public EmailFullJobPresenter(IPresentHostedView<IEmailFullJobView> viewHoster, IProvideJobData jobDataProvider, IManageFileSystem fileSystemManager, IProvideStatus statusProvider, IProvideVersionInformation versionInformation, ISendEmail emailSender, IUserSettingManager userSettings, IProvideSecurity security)
		{
			_viewHoster = viewHoster;
			_jobDataProvider = jobDataProvider;
			_fileSystemManager = fileSystemManager;
			_statusProvider = statusProvider;
			_versionInformation = versionInformation;
			_emailSender = emailSender;
			_userSettings = userSettings;
			_security = security;

			// View and _viewHoster.HostedView are the same object from here on, so the code reads
			// and writes through either name.
			View = viewHoster.HostedView;
		}

		public void ShowView()
		{
			List<ViewFile> files = new List<ViewFile>();

			var jobData = _jobDataProvider.GetJobData();
			files.Add(jobData.CreateViewFile());
			files.AddRange(jobData.Pages.Select((jobPage) => jobPage.CreateViewFile(FileType.DXF)));
			files.AddRange(jobData.Pages.Select((jobPage) => jobPage.CreateViewFile(FileType.PNG)));
            files.AddRange(jobData.Pages.Select((jobPage) => jobPage.CreateViewFile(FileType.DWG)));
			files.AddRange(GetORDFiles());
			files.AddRange(Get2020Files());
			files.AddRange(GetMicrovellumFiles());
            // Images are named by their position in jobData.Images; with three images the entries
            // become Image1, Image2 and Image3.
            files.AddRange(jobData.Images.Select(image => image.CreateViewFile("Image" + (jobData.Images.IndexOf(image) + 1), FileType.PNG)));
			
			_viewHoster.HostedView.Files = files;
			_viewHoster.HostedView.JobName = jobData.JobName;

			// Raised only after Files and JobName are set, so handlers of
			// FullScreenUserOperationChanged see a filled view.
			DomainEvents.Raise(new FullScreenUserOperationChanged(this));
		}

		private IEnumerable<ViewFile> GetORDFiles()
		{
			foreach (var viewFile in CreateCabinateFile(AbstractSecurityResource.Common.ORD, FileType.ORD))
				yield return viewFile;
		}

		private IEnumerable<ViewFile> Get2020Files()
		{
			foreach (var viewFile in CreateCabinateFile(AbstractSecurityResource.Common.a2020, FileType.a2020))
				yield return viewFile;
		}

		private IEnumerable<ViewFile> GetMicrovellumFiles()
		{
			foreach (var viewFile in CreateCabinateFile(AbstractSecurityResource.Common.Microvellum, FileType.Microvellum))
				yield return viewFile;
		}

		/// <summary>
		/// Yields one entry of fileType for each page that has ORD details, but only while the
		/// access level for securityResource is Enabled; with any other level nothing is yielded.
		/// The sequence is lazy and fetches job data again, so it is read when AddRange enumerates
		/// it.
		/// </summary>
		private IEnumerable<ViewFile> CreateCabinateFile(AbstractSecurityResource securityResource, FileType fileType)
		{
			foreach (var page in _jobDataProvider.GetJobData().Pages)
			{
				if (page.AdditionalDetailsExist(ORD.ORDDetails.DETAILS_KEY) && _security.GetAccessLevel(securityResource) == AccessLevel.Enabled)
				{
					yield return page.CreateViewFile(fileType);
				}
			}
		}

		/// <summary>
		/// Raises the export event for the entry's type so a handler writes it into the temp
		/// folder, then returns the temp folder plus the entry's FileName as the attachment path.
		/// Page-based types look up the page whose Id equals viewFile.Id, and First throws if none
		/// matches. Job and TemplatePro both export the whole job. The path is returned for every
		/// type, including a PNG whose subtype is neither page nor camera image, where no event is
		/// raised.
		/// </summary>
		private string ExportFile(ViewFile viewFile, JobData jobData)
		{
            var tmpPath = GetTempPath();

			switch (viewFile.FileType)
			{
				case FileType.DXF:
					DomainEvents.Raise(new ExportDXFFile(tmpPath, viewFile.FileName, jobData.Pages.First(x => x.Id == viewFile.Id), jobData, _userSettings.Settings.ExportOptions.RemoveControlPoints));
					break;
				case FileType.PNG:
					if (viewFile.Subtype == FileSubType.PageImage)
					{
						DomainEvents.Raise(new ExportPNGFile(tmpPath, viewFile.FileName, jobData.Pages.First(x => x.Id == viewFile.Id), jobData));
					}
					else if (viewFile.Subtype == FileSubType.CameraImage)
					{
                        DomainEvents.Raise(new ExportPNGFile(tmpPath, viewFile.FileName, jobData.Images.First(x => x.Id == viewFile.Id)));
					}
					break;
                case FileType.DWG:
                    DomainEvents.Raise(new ExportDWGFile(tmpPath, viewFile.FileName, jobData.Pages.First(x => x.Id == viewFile.Id), jobData, _userSettings.Settings.ExportOptions.RemoveControlPoints));
                    break;
				case FileType.Job:
				case FileType.TemplatePro:
					DomainEvents.Raise(new ExportJobFile(tmpPath, viewFile.FileName, jobData));
					break;
				case FileType.ORD:
					DomainEvents.Raise(new ExportORDFile(tmpPath, viewFile.FileName, jobData.Pages.First(x => x.Id == viewFile.Id), jobData));
					break;
				case FileType.a2020:
					DomainEvents.Raise(new Export2020File(tmpPath, viewFile.FileName, jobData.Pages.First(x => x.Id == viewFile.Id), jobData));
					break;
				case FileType.Microvellum:
					DomainEvents.Raise(new ExportMicrovellumFile(tmpPath, viewFile.FileName, jobData.Pages.First(x => x.Id == viewFile.Id), jobData));
					break;
			}
            return Path.Combine(tmpPath, viewFile.FileName);
		}

        private string GetTempPath()
        {
            // Every call gives the same folder under the user data directory, so FinishedCallback
            // and ExportFile agree on where attachments are written.
            string tmpPath = Path.Combine(_versionInformation.UserDataDirectory, "email_temp\\");
            return tmpPath;
        }

		public object GetView()
		{
			return View;
		}

		public bool ShowOkCancel
		{
			get { return true; }
		}

		public bool SkipClearScreen { get; set; }

		public bool ShowBrowseAutoSaveDir
		{
			get { return false; }
		}

		public void FinishedCallback(bool success)
		{
			if (!success)
				return;

			var jobData = _jobDataProvider.GetJobData();
			var files = _viewHoster.HostedView.Files;

			// The folder is created before any export event is raised.
			_fileSystemManager.CreateDirectory(GetTempPath(), true);

			List<string> attachments = new List<string>();
			// Only entries left with Export set become attachments; with none selected the email
			// is still sent, just without attachments.
			foreach (ViewFile viewFile in files.Where(x => x.Export))
			{
				attachments.Add(ExportFile(viewFile, jobData));
			}

			EmailToDetails emailToDetails = new EmailToDetails();
			// The To address is added as typed, even when empty; CC and BCC are added only when
			// non-empty.
			emailToDetails.ToAddresses.Add(View.ToAddress);
			if (!string.IsNullOrEmpty(View.CCAddress))
			{
				emailToDetails.CCAddresses.Add(View.CCAddress);
			}
			if (!string.IsNullOrEmpty(View.BCCAddress))
			{
				emailToDetails.BCCAddresses.Add(View.BCCAddress);
			}

			SendEmail(attachments, emailToDetails);
		}

		private void SendEmail(List<string> emailAttachments, EmailToDetails emailToDetails)
		{
			EmailContents emailContents = new EmailContents();

			emailContents.Subject = View.Subject;
			emailContents.Body = View.Body;
			emailContents.Attachments.AddRange(emailAttachments);

			EmailResult emailResult = _emailSender.SendEmail(_userSettings.Settings.SendEmailSettings, emailToDetails, emailContents);
			
			// On failure the trapped exception is written to the console and its message is
			// appended to the status text.
			if (emailResult.Success == true)
			{
				_statusProvider.UpdateStatus("Job successfully emailed.");
			}
			else
			{
                System.Console.Out.WriteLine("emailResult = {0}", emailResult.TrappedException);
                _statusProvider.UpdateStatus("Emailing job failed. " + emailResult.TrappedException.Message);
			}
		}
	}
}
