/*
 * Reads, lists and deletes job files on disk, and passes auto-save work to IAccessAutoSaveData.
 * OpenJob deserializes a job file with Json.NET, resolving embedded type names only through
 * JobFileBinder, then fills in missing export settings and images from the job's folder.
 * GetExistingJobs walks the template folder for job-file extensions, parses the matches in
 * parallel and returns them newest first. DeleteJob removes known job file types from a job's
 * folder, then removes the folder when nothing is left in it.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Falcon.Core.Diagnostics;
using Falcon.Core.Entities;
using Falcon.Core.Persistance;
using Raven.Abstractions.Extensions;
using Falcon.Core.Interfaces;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Falcon.Core.Presenters
{
    public class PersistJobData : IPersistJobData
    {
        private readonly IAccessAutoSaveData _autoSaveData;
        private readonly IProvideStatus _provideStatus;
        private readonly IDirectoryPaths _directoryPaths;
        private readonly IDiagnosticsLogger _logger;

        public PersistJobData(IAccessAutoSaveData autoSaveData,
                              IProvideStatus provideStatus,
                              IDirectoryPaths directoryPaths,
                              IDiagnosticsLogger logger)
        {
            _autoSaveData = autoSaveData;
            _provideStatus = provideStatus;
            _directoryPaths = directoryPaths;
            _logger = logger;
        }

        public JobData OpenJob(string path)
        {
            var jsonSerializer = JsonExtensions.CreateDefaultJsonSerializer();
            jsonSerializer.TypeNameHandling = TypeNameHandling.Auto; // need this for full export settings
            jsonSerializer.Binder = new JobFileBinder();
            // The reader is opened before the try block, so a missing or locked file throws out of
            // this method instead of producing the status message.
            var reader = new StreamReader(path);
            var jobFileInfo = new FileInfo(path);
            JobData data;
            try
            {
                data = jsonSerializer.Deserialize<JobData>(new JsonTextReader(reader));
            }
            catch
            {
                // Any deserialization failure, including a type refused by JobFileBinder, is
                // reported in the status bar and turns into a null result.
                _provideStatus.UpdateStatus($"Job file {jobFileInfo.Name} cannot be opened.", 5000);
                return null;
            }
            finally
            {
                // Dispose runs on success and failure alike, so the file is released before any
                // later processing.
                reader.Dispose();
            }
            if (data.FullExportSettings == null)
            {
                data.FullExportSettings = new FullExportSettings();
            }
            // An empty export directory defaults to the job file's folder; for example,
            // C:\Jobs\Kitchen\job.falcon gives C:\Jobs\Kitchen.
            if(string.IsNullOrEmpty(data.FullExportSettings.Directory))
            {
                var jobPath = new FileInfo(path);
                data.FullExportSettings.Directory = jobPath.DirectoryName;
            }
            
            // Images are filled from the job's folder only when the job lists none; a job that has
            // images keeps its own list.
            if (data.Images.Count == 0)
            {
                data.Images.AddRange(_directoryPaths.GetImages(jobFileInfo.DirectoryName));
            }
            return data;
        }

        public List<JobNameAndId> GetExistingJobs()
        {
            var parentPath = _directoryPaths.TemplateProFolder();
            if(!Directory.Exists(parentPath))
            {
                // The folder is created if it is absent, so a first run returns an empty list
                // rather than failing.
                Directory.CreateDirectory(parentPath);
            }
            var files = Directory.EnumerateFiles(parentPath, "*.*",SearchOption.AllDirectories).ToList();
            var linearTimeFilterList = new List<string>();

            for (var i = 0; i < files.Count; i++)
            {
                var extenstion  = Path.GetExtension(files[i]);
                if(extenstion != null)
                {
                    // Contains is checked against the extension, which includes the dot. So
                    // ".json", ".lptp" and ".falcon" match, and so would any longer extension
                    // containing those letters.
                    if(extenstion.Contains("json") || extenstion.Contains("lptp") || extenstion.Contains("falcon"))
                    {
                        linearTimeFilterList.Add(files[i]);
                    }
                }
            }

            _logger.WriteLog(String.Format("GetExistingJobs(): {0} files need to be parsed", linearTimeFilterList.Count));

            var unsortedListJobObjects = new ConcurrentBag<JobNameAndId>();
            // Files are parsed in parallel into a ConcurrentBag, whose order is not defined, so
            // the result is sorted afterwards.
            Parallel.ForEach(linearTimeFilterList , currentFile =>
            {
                unsortedListJobObjects.Add(_directoryPaths.ParseJobFile(currentFile, false));
            });

            // Jobs are ordered by LastSaveTime, newest save first.
            return unsortedListJobObjects.OrderByDescending(x => x.LastSaveTime).ToList();
        }

        public void DeleteJob(string path)
        {
            // The path is kept up to and including its last backslash; for example,
            // C:\Jobs\Kitchen\job.falcon gives C:\Jobs\Kitchen\.
            var jobFileLocationToRemove = path.LastIndexOf("\\");
            var jobDirectory = path.Remove(jobFileLocationToRemove+1);
            foreach (var file in Directory.GetFiles(jobDirectory))
            {
                // Only these endings are deleted, compared case-sensitively; any other file stays,
                // and so does the folder that holds it.
                if ((file.EndsWith(".lptp") ) || (file.EndsWith(".falcon")) || (file.EndsWith(".json")) || (file.EndsWith(".png"))
                    || (file.EndsWith(".dxf")) || (file.EndsWith(".dwg")) || (file.EndsWith(".2020.xml")) || (file.EndsWith(".ord")))
                {
                    File.Delete(file);
                }
            }
            // The folder is removed only when it holds neither files nor subfolders after the
            // deletions.
            if (Directory.GetDirectories(jobDirectory).Length == 0 && Directory.GetFiles(jobDirectory).Length == 0)
            { Directory.Delete(jobDirectory); }


        }

        public void SaveAutoSaveJob(JobData jobData)
        {
            _autoSaveData.SaveAutoSaveJob(jobData);
        }

        public JobData OpenAutoSaveJob(string path)
        {
            return _autoSaveData.OpenAutoSaveJob(path);
        }

        public List<JobNameAndId> GetExistingAutoSaveJobs()
        {
            return _autoSaveData.GetExistingAutoSaveJobs();
        }

        public void RemoveExpiredAutoSavedFiles()
        {
            _autoSaveData.RemoveExpired();
        }

        /// <summary>
        /// Limits the types a $type value in a job file can resolve to. BindToType throws when a
        /// name cannot be resolved or the type fails IsJobType, and OpenJob's catch turns that into
        /// a null job.
        /// </summary>
        private class JobFileBinder : DefaultSerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                var type = base.BindToType(assemblyName, typeName);
                if (type == null || !IsJobType(type))
                {
                    throw new JsonSerializationException($"Type {typeName} is not allowed in a job file.");
                }
                return type;
            }

            private static bool IsJobType(Type type)
            {
                if (type.IsArray)
                {
                    // Arrays are judged by their element type; for example, string[] passes
                    // because string does.
                    return IsJobType(type.GetElementType());
                }
                if (type.IsGenericType)
                {
                    var definition = type.GetGenericTypeDefinition();
                    // A generic type passes when it is defined in the JobData assembly or the core
                    // library and every type argument passes. For example, List<string> is
                    // allowed, while a List of a type from another assembly is not.
                    return (definition.Assembly == typeof(JobData).Assembly || definition.Assembly == typeof(object).Assembly)
                           && type.GetGenericArguments().All(IsJobType);
                }
                // A non-generic type passes if it comes from the JobData assembly or is a
                // primitive, an enum or string.
                return type.Assembly == typeof(JobData).Assembly || type.IsPrimitive || type.IsEnum || type == typeof(string);
            }
        }
    }
}
