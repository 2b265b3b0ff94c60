/*
 * Stores auto-saved jobs on disk and reads them back, lists them and deletes old ones. Each save
 * writes an indented JSON file with an .lptp extension into its own timestamp-named folder,
 * alongside the job's PNG images. SaveAutoSaveJob and OpenAutoSaveJob share one static lock, so
 * saves and opens run one at a time across all instances; listing and expiry do not take that
 * lock. The save serializer is created once and cached in a static field behind its own lock.
 * Listing also picks up .json files under a "data" subfolder, and RemoveExpired deletes both kinds
 * of file once their creation time is more than 14 days old.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Falcon.Core.Diagnostics;
using Falcon.Core.Entities;
using Falcon.Core.Entities.CAD;
using Falcon.Core.Interfaces;
using Raven.Abstractions.Extensions;
using Newtonsoft.Json;
using System;

namespace Falcon.Core.Persistance
{
    public class AccessAutoSaveData : IAccessAutoSaveData
    {
        /// <summary>
        /// The lock is static, so a save and an open never overlap, even when they run on different
        /// instances of this class.
        /// </summary>
        private static readonly object LockObject = new object();
        private readonly IDiagnosticsLogger _logger;
        private readonly IProvideStatus _provideStatus;
        private readonly IDirectoryPaths _directoryPaths;

        /// <summary>
        /// Created lazily by GetSerializer and then reused for every save.
        /// </summary>
        private static JsonSerializer _serializer;
        private static readonly object _serializerLock = new object();

        public AccessAutoSaveData(IDiagnosticsLogger logger, IProvideStatus provideStatus, IDirectoryPaths directoryPaths)
        {
            _logger = logger;
            _provideStatus = provideStatus;
            _directoryPaths = directoryPaths;
        }

        public void SaveAutoSaveJob(JobData jobData)
        {
            lock(LockObject)
            {
                string fileName;
                string folderName;
                DateTime saveTime = DateTime.Now;

                // The fields are not zero-padded, so folder names do not sort as text in time
                // order. For that reason the job list is sorted by LastSaveTime instead of by
                // name.
                fileName = string.Format("{0}-{1}-{2}-{3}-{4}-{5}-{6}", saveTime.Year, saveTime.Month, saveTime.Day, saveTime.Hour, saveTime.Minute, saveTime.Second, saveTime.Millisecond);

                // Despite its name, folderName is the full path of the .lptp file inside the new
                // timestamp folder.
                folderName = Path.Combine(_directoryPaths.AutoSaveFolder(), fileName, fileName + ".lptp");

                var imageFolderName = Path.Combine(_directoryPaths.AutoSaveFolder(), fileName);

                // The folder must exist before WriteAllText runs, because WriteAllText does not
                // create missing directories.
                Directory.CreateDirectory(imageFolderName);

                // A new JobData is filled with selected fields only. Layers, pages and pending
                // points are copied into new lists, so the serialized object does not share list
                // instances with the live job. Images are not copied: they are written as PNG
                // files instead, and OpenAutoSaveJob reloads them from the folder.
                var cleanedJobData = new JobData();
                cleanedJobData.CurrentCaptureMode = jobData.CurrentCaptureMode;
                cleanedJobData.CurrentLayerId = jobData.CurrentLayerId;
                cleanedJobData.CurrentPageId = jobData.CurrentPageId;
                cleanedJobData.FlipZDimension = jobData.FlipZDimension;
                cleanedJobData.JobDetails = jobData.JobDetails;
                cleanedJobData.FullExportSettings = jobData.FullExportSettings;
                cleanedJobData.JobName = jobData.JobName;
                cleanedJobData.Layers = new List<CADLayer>(jobData.Layers);
                cleanedJobData.Pages = new List<JobPage>(jobData.Pages);
                cleanedJobData.PendingPoints = new List<CADPoint>(jobData.PendingPoints);
                cleanedJobData.Id = jobData.Id;
                // The copy and the live job get the same time, so the saved LastSaveTime matches
                // the timestamp in the folder name.
                cleanedJobData.LastSaveTime = jobData.LastSaveTime = saveTime;

                var serializer = GetSerializer();

                var sb = new StringBuilder();
                // The JSON is built in memory first and then written to disk in a single call.
                var writer = new StringWriter(sb);

                // Serialize the data to the StringBuilder object
                serializer.Serialize(new JsonTextWriter(writer), cleanedJobData);

                // close the TextWriter in preparation for writing to a file
                writer.Dispose();

                // Update last saved time to the record
                jobData.UpdateLastSaveTime();

                // Write the serialized data to a file
                File.WriteAllText(folderName, sb.ToString());

                // write the images to files
                SaveImages(imageFolderName, jobData);
            } // Lock
        }

        /// <summary>
        /// Save images as png files for the job data
        /// </summary>
        /// <param name="path">Path to the folder where the images are written</param>
        /// <param name="jobData">The current job data</param>
        public void SaveImages(string path, JobData jobData)
        {
          // Each image is written as its FileName plus ".png" in the given folder, replacing any
          // file with the same name.
          foreach (var t in jobData.Images)
          {
            File.WriteAllBytes(Path.Combine(path, t.FileName + ".png"), t.ImageData);
          }
        }

        private static JsonSerializer GetSerializer()
        {
            // The lock stops two concurrent first calls from each creating and caching a
            // serializer.
            lock (_serializerLock)
            {
                if (_serializer == null)
                {
                    _serializer = JsonExtensions.CreateDefaultJsonSerializer();
                    _serializer.Formatting = Formatting.Indented;
                    // Need to tell the JsonSerializer to **not** omit type names due to the inheritance with UserOperations
                    _serializer.TypeNameHandling = TypeNameHandling.Auto;
                }

                return _serializer;
            }
        }

        public JobData OpenAutoSaveJob(string path)
        {
            lock(LockObject)
            {
                var fi = new FileInfo(path);
                // A fresh serializer is built for each open. TypeNameHandling.Auto must match the
                // saving side so that the type names written for derived types are read back into
                // those types.
                var serializer = JsonExtensions.CreateDefaultJsonSerializer();
                serializer.TypeNameHandling = TypeNameHandling.Auto;
                JobData jobData;
                using (var sr = new StreamReader(path))
                {
                    try
                    {
                        jobData = serializer.Deserialize<JobData>(new JsonTextReader(sr));
                    }
                    catch (Exception)
                    {
                        // Any read error is reported through the status provider and turns into a
                        // null result rather than an exception, so callers must check for null.
                        _provideStatus.UpdateStatus("Job file " + fi.Name + " cannot be opened.", 5000);

                        return null;
                    }
                }

                // Jobs written by SaveAutoSaveJob carry no images in their JSON, so the images are
                // loaded from the folder that holds the job file.
                if (jobData.Images.Count == 0)
                {
                    jobData.Images = _directoryPaths.GetImages(fi.DirectoryName);
                }

                return jobData;
            }
        }

        public List<JobNameAndId> GetExistingAutoSaveJobs()
        {
            List<string> files = new List<string>();

            string autoSaveFolder = _directoryPaths.AutoSaveFolder();

            // The "data" subfolder is searched for .json job files, and it is searched only if it
            // exists.
            string dataFolder = Path.Combine(autoSaveFolder, "data");

            if (Directory.Exists(dataFolder))
            {
                List<string> dataFiles = Directory.EnumerateFiles(dataFolder, "*.*", SearchOption.AllDirectories).ToList();

                for (int i = 0; i < dataFiles.Count; i++)
                {
                    var val = Path.GetExtension(dataFiles[i]);

                    // The test is a case-sensitive substring match on the extension; ".json"
                    // passes and ".JSON" does not.
                    if (val != null && val.Contains("json"))
                    {
                        files.Add(dataFiles[i]);
                    }

                }

            }
            // The search is recursive, so .lptp files in every timestamp folder are found.
            List<string> returnFiles = Directory.EnumerateFiles(autoSaveFolder, "*.*", SearchOption.AllDirectories).ToList();

            for (int i = 0; i < returnFiles.Count; i++)
            {
                var val = Path.GetExtension(returnFiles[i]);

                if (val != null && val.Contains("lptp"))
                {
                    files.Add(returnFiles[i]);
                }

            }

            var autoSaveFiles = new ConcurrentBag<JobNameAndId>();
            // Files are parsed in parallel into a ConcurrentBag, which keeps no order, so the
            // result is sorted newest first afterwards.
            Parallel.ForEach(files, currentFile => autoSaveFiles.Add(_directoryPaths.ParseJobFile(currentFile, true)));

            return autoSaveFiles
                .OrderByDescending(x => x.LastSaveTime)
                .ToList();
        }

        public void RemoveExpired()
        {
            try
            {
                string autoSavePath = _directoryPaths.AutoSaveFolder();
                var dataFolderPath = Path.Combine(autoSavePath, "data");

                // Only direct subfolders of the auto-save folder are scanned, and only for .lptp
                // files.
                foreach (var directory in Directory.GetDirectories(autoSavePath))
                {
                    foreach (var file in Directory.GetFiles(directory, "*.lptp"))
                    {
                        FileInfo fileInfo = new FileInfo(file);
                        // Age is measured by file creation time, not by LastSaveTime. A file
                        // created 15 days ago is deleted; one created 13 days ago stays.
                        if (fileInfo.CreationTime < DateTime.Now.AddDays(-14))
                        {
                            File.Delete(file);

                            // Once the job file is gone, the PNGs in the same folder are removed.
                            // The folder itself is deleted only if no other files remain.
                            foreach (var img in Directory.GetFiles(directory))
                            {
                                if (img.EndsWith(".png"))
                                    File.Delete(img);
                            }

                            if (Directory.GetFiles(directory).Length == 0)
                                Directory.Delete(directory);
                        }
                    }
                }

                if (Directory.Exists(dataFolderPath))
                {
                    // Only .json files directly inside the data folder are checked for age.
                    foreach (var file in Directory.GetFiles(dataFolderPath, "*.json"))
                    {
                        FileInfo fileInfo = new FileInfo(file);
                        if (fileInfo.CreationTime < DateTime.Now.AddDays(-14))
                        {
                            File.Delete(file);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // An error stops the cleanup at the point where it happened and is logged, never
                // rethrown.
                _logger.WriteException(e);
            }
        }
    }
}
