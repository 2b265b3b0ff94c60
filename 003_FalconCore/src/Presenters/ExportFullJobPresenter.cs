/*
 * Saves the current job and the selected exports into a folder named after the job. ShowView fills
 * the view with the job file, a DXF, PNG and DWG entry per page, and cabinet exports that security
 * allows for pages with ORD details. It also adds job images whose file names do not contain
 * "Page". While the view is open, changes to the job name or path rewrite the output folder so
 * that its last segment is the job name. ValidateView guards against overwriting an existing job.
 * On success, FinishedCallback renames the job, records the export settings, creates the folder
 * and raises one export event per selected entry straight into it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Windows.Forms;
using Falcon.Core.Activities;
using Falcon.Core.Engine;
using Falcon.Core.Entities;
using Falcon.Core.Entities.Security;
using Falcon.Core.Events;
using Falcon.Core.Interfaces;
using Falcon.Core.Interfaces.View;
using Falcon.Core.ORD;

namespace Falcon.Core.Presenters
{
	public class ExportFullJobPresenter : IPresenter<IExportFullJobView>, IFullScreenUserOperation, IValidateFullView
	{
		private readonly IPresentHostedView<IExportFullJobView> _viewHoster;
		private readonly IProvideJobData _jobDataProvider;
		private readonly IManageFileSystem _fileSystemManager;
		private readonly IProvideStatus _statusProvider;
		private readonly IUserSettingManager _settings;
		private readonly IProvideApplicationDisplayAttributes _displayAttributes;
		private readonly IProvideSecurity _security;
		private readonly IDisplayUserMessage _displayUserMessage;
		private readonly IDirectoryPaths _directoryPaths;

		public IExportFullJobView View
		{
			get;
			private set;
		}

		public object Parameters
		{
			get;
			set;
		}

		public ExportFullJobPresenter(IPresentHostedView<IExportFullJobView> viewHoster, IProvideJobData jobDataProvider, IManageFileSystem fileSystemManager, IProvideStatus statusProvider, IUserSettingManager settings, IProvideApplicationDisplayAttributes displayAttributes, IProvideSecurity security, IDisplayUserMessage displayUserMessage, IDirectoryPaths directoryPaths)
		{
			_viewHoster = viewHoster;
			_jobDataProvider = jobDataProvider;
			_fileSystemManager = fileSystemManager;
			_statusProvider = statusProvider;
			_settings = settings;
			_displayAttributes = displayAttributes;
			_security = security;
			_displayUserMessage = displayUserMessage;
			_directoryPaths = directoryPaths;

			View = viewHoster.HostedView;

			// Both handlers rebuild OutputDiectory through SetOutputDirectory from what the view
			// currently holds.
			View.JobNameChanged += ViewOnJobNameChanged;
			View.JobPathChanged += ViewOnJobPathChanged;
		}

		/// <summary>
		/// Swaps the old job-name folder for the new name. Example: OutputDiectory "C:\Jobs\Old\"
		/// with JobName "New": the first Remove cuts at the final backslash to give "C:\Jobs\Old",
		/// the second cut gives "C:\Jobs", and if that folder exists the result is "C:\Jobs\New\".
		/// The first Remove is written back to the view before SetOutputDirectory replaces it.
		/// </summary>
		private void ViewOnJobNameChanged(object sender, EventArgs eventArgs)
		{
			var index = View.OutputDiectory.LastIndexOf("\\");
			if (index >= 0)
			{
				View.OutputDiectory = View.OutputDiectory.Remove(index);

				// With no backslash left after the first removal, what is left is taken as the folder.
				var parent = View.OutputDiectory.LastIndexOf("\\");
				var folder = parent >= 0 ? View.OutputDiectory.Remove(parent) : View.OutputDiectory;
				SetOutputDirectory(folder, View.JobName, View.RemoveExistingFiles);
			}
			else
			{
				SetOutputDirectory(View.OutputDiectory, View.JobName, View.RemoveExistingFiles);
			}
		}

		/// <summary>
		/// A path change treats the folder as typed as the parent and appends the job name to it.
		/// </summary>
		private void ViewOnJobPathChanged(object sender, EventArgs eventArgs)
		{
			SetOutputDirectory(View.OutputDiectory, View.JobName, View.RemoveExistingFiles);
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

			int imgIndex = 1;
            // Images whose names contain "Page" are left out, and the counter numbers only those
            // kept. Example: "Page1.png", null, "photo.png" give Image1 for the null-named image
            // and Image2 for "photo.png". AddRange enumerates the Select once, so each kept image
            // gets one number.
            files.AddRange(jobData.Images.Where(image => image.FileName == null || !image.FileName.Contains("Page")).Select((JobImage image) => image.CreateViewFile("Image" + imgIndex++, FileType.PNG)));

			_viewHoster.HostedView.Files = files;
			_viewHoster.HostedView.JobName = jobData.JobName;

			DomainEvents.Raise(new FullScreenUserOperationChanged(this));			
		}

		/// <summary>
		/// Sets OutputDiectory to the job-name folder under path, or under the TemplatePro folder
		/// when path is not an existing folder, and copies remove into RemoveExistingFiles in both
		/// cases.
		/// </summary>
		private void SetOutputDirectory(string path, string fileName, bool remove)
		{
			if (System.IO.Directory.Exists(path))
			{
				if (string.IsNullOrEmpty(fileName))
					_viewHoster.HostedView.OutputDiectory = System.IO.Path.Combine(path, " \\");
				else
				{
					_viewHoster.HostedView.OutputDiectory = path + "\\" + fileName + "\\";
				}
				_viewHoster.HostedView.RemoveExistingFiles = remove;
			}
			else
			{
				// Here the job name is appended straight to whatever TemplateProFolder() returns,
				// without Path.Combine.
				if (string.IsNullOrEmpty(fileName))
					_viewHoster.HostedView.OutputDiectory = System.IO.Path.Combine(_directoryPaths.TemplateProFolder(), " \\");
				else
				{
					_viewHoster.HostedView.OutputDiectory = _directoryPaths.TemplateProFolder() + fileName + "\\";
				}
				_viewHoster.HostedView.RemoveExistingFiles = remove;
			}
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

		private IEnumerable<ViewFile> CreateCabinateFile(AbstractSecurityResource securityResource, FileType fileType)
		{
			foreach (var page in _jobDataProvider.GetJobData().Pages)
			{
				if (page.AdditionalDetailsExist(ORDDetails.DETAILS_KEY) && _security.GetAccessLevel(securityResource) == AccessLevel.Enabled)
				{
					yield return page.CreateViewFile(fileType);
				}
			}
		}

		/// <summary>
		/// Unlike the email flow, entries are written directly into the chosen output folder and
		/// nothing is returned. Page-based types need a page whose Id matches viewFile.Id, or First
		/// throws.
		/// </summary>
		private void ExportFile(ViewFile viewFile, JobData jobData)
		{
			switch (viewFile.FileType)
			{
				case FileType.DXF:
					DomainEvents.Raise(new ExportDXFFile(_viewHoster.HostedView.OutputDiectory, viewFile.FileName, jobData.Pages.First(x => x.Id == viewFile.Id), jobData, _settings.Settings.ExportOptions.RemoveControlPoints));
					break;
				case FileType.PNG:
					if (viewFile.Subtype == FileSubType.PageImage)
					{
						DomainEvents.Raise(new ExportPNGFile(_viewHoster.HostedView.OutputDiectory, viewFile.FileName, jobData.Pages.First(x => x.Id == viewFile.Id), jobData));
					}
					else if (viewFile.Subtype == FileSubType.CameraImage)
					{
						DomainEvents.Raise(new ExportPNGFile(_viewHoster.HostedView.OutputDiectory, viewFile.FileName, jobData.Images.First(x => x.Id == viewFile.Id)));
					}
					break;
                case FileType.DWG:
                    DomainEvents.Raise(new ExportDWGFile(_viewHoster.HostedView.OutputDiectory, viewFile.FileName, jobData.Pages.First(x => x.Id == viewFile.Id), jobData, _settings.Settings.ExportOptions.RemoveControlPoints));
                    break;
				case FileType.TemplatePro:
					// The entry is renamed to the job name plus its type's extension before
					// export, so the saved job file follows the name typed in the view. This
					// changes the same ViewFile object held in the view's Files list.
					viewFile.FileName = string.Format("{0}.{1}", _viewHoster.HostedView.JobName, viewFile.FileType.FileTypeExtension());
					DomainEvents.Raise(new ExportJobFile(_viewHoster.HostedView.OutputDiectory, viewFile.FileName, jobData));
					break;
				case FileType.ORD:
					DomainEvents.Raise(new ExportORDFile(_viewHoster.HostedView.OutputDiectory, viewFile.FileName, jobData.Pages.First(x => x.Id == viewFile.Id), jobData));
					break;
				case FileType.a2020:
					DomainEvents.Raise(new Export2020File(_viewHoster.HostedView.OutputDiectory, viewFile.FileName, jobData.Pages.First(x => x.Id == viewFile.Id), jobData));
					break;
				case FileType.Microvellum:
					DomainEvents.Raise(new ExportMicrovellumFile(_viewHoster.HostedView.OutputDiectory, viewFile.FileName, jobData.Pages.First(x => x.Id == viewFile.Id), jobData));
					break;
			}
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

		/// <summary>
		/// A folder that does not end in the job name gets it as its last folder first, as on
		/// leaving the folder box, so the export goes where this looks. Prompts only when the
		/// target folder already holds "&lt;JobName&gt;.lptp". Answering No cancels the operation,
		/// and any other answer proceeds.
		/// </summary>
		public bool ValidateView()
		{
			if (!_viewHoster.HostedView.OutputDiectory.EndsWith(_viewHoster.HostedView.JobName + "\\"))
				SetOutputDirectory(_viewHoster.HostedView.OutputDiectory, _viewHoster.HostedView.JobName, _viewHoster.HostedView.RemoveExistingFiles);
			if (System.IO.Directory.Exists(_viewHoster.HostedView.OutputDiectory))
			{
				if (System.IO.Directory.GetFiles(_viewHoster.HostedView.OutputDiectory, _viewHoster.HostedView.JobName + ".lptp").Length > 0)
				{
					var result = _displayUserMessage.DisplayStandardMessage("Alert", "This will overwrite an existing job, are you sure you want to continue?", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
					if (result == DialogResult.No)
					{
						return false;
					}
				}
			}
			return true;			
		}

		public void FinishedCallback(bool success)
		{
			if (!success)
				return;

			var jobData = _jobDataProvider.GetJobData();
			// The job is renamed to the view's name before RefreshAttributes, so the refresh sees
			// the new name.
			_jobDataProvider.GetJobData().JobName = View.JobName;

			_displayAttributes.RefreshAttributes();

			var files = _viewHoster.HostedView.Files;

			jobData.JobName = _viewHoster.HostedView.JobName;
			
			// The settings record the folder as chosen in the view, before the fallback below may
			// replace it.
			jobData.FullExportSettings = new FullExportSettings();
			jobData.FullExportSettings.Directory = _viewHoster.HostedView.OutputDiectory;
			jobData.FullExportSettings.RemoveExisting = _viewHoster.HostedView.RemoveExistingFiles;
			// Fallback for a folder that does not end in the job name and a backslash: the job
			// name under the TemplatePro folder, built with Path.Combine and so without a trailing
			// backslash. Example: JobName "Kitchen" with OutputDiectory "D:\Out\" gives
			// TemplateProFolder() combined with "Kitchen".
			if (!_viewHoster.HostedView.OutputDiectory.EndsWith(jobData.JobName + "\\"))
				_viewHoster.HostedView.OutputDiectory = System.IO.Path.Combine(_directoryPaths.TemplateProFolder(), jobData.JobName);

			// The folder is created before any export event, and the view's RemoveExistingFiles
			// flag is passed to the file system manager.
			_fileSystemManager.CreateDirectory(_viewHoster.HostedView.OutputDiectory, _viewHoster.HostedView.RemoveExistingFiles);

			// Exports run in the order of the Files list, and the success status follows however
			// many entries were selected, including none.
			foreach (ViewFile viewFile in files.Where(x =>x.Export))
			{
				ExportFile(viewFile, jobData);
			}

			_statusProvider.UpdateStatus("Job successfully saved.");
		}
	}
}
