/*
 * Supplies user folder locations and reads saved job files, summarising each one for a listing and
 * making the job name stored inside the file match its file name. ParseJobFile and IfJobNameValid
 * both deserialize through a JobTypeBinder that limits which types may be created. When the stored
 * name differs, they rewrite the file using one shared indented serializer that GetSerializer
 * builds on first use. The injected version information is used only to locate the auto-save
 * folder.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.Serialization;
using Falcon.Core.Entities;
using Raven.Abstractions.Extensions;
using Newtonsoft.Json;

namespace Falcon.Core.Interfaces
{
    public class DirectoryPaths : IDirectoryPaths
    {
        private static readonly object SerializerLock = new object();
        private readonly IProvideVersionInformation _provideVersionInformation;
        private static JsonSerializer _serializer;

        /// <summary>
        /// Initializes a new instance of the <see cref="DirectoryPaths"/> class.     
        /// </summary>
        public DirectoryPaths(IProvideVersionInformation provideVersionInformation)
        {
            _provideVersionInformation = provideVersionInformation;
        }

        /// <summary>
        /// Gets the template pro folder.
        /// </summary>
        /// <returns>The template pro folder.</returns>
        public string TemplateProFolder()
        {
            // The trailing backslash marks the result as a folder, so callers can append a file
            // name straight onto it.
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "TemplatePro\\");
        }

        /// <summary>
        /// Gets the auto save folder.
        /// </summary>
        /// <returns>The auto save folder.</returns>
        public string AutoSaveFolder()
        {
            return Path.Combine(_provideVersionInformation.UserDataDirectory, "auto_saved\\");
        }

        /// <summary>
        /// Gets the images.
        /// </summary>
        /// <param name="path">The path.</param>
        public List<JobImage> GetImages(string path)
        {
            var images = new List<JobImage>();
            
            // Only the top level of the folder is searched, and a missing folder throws instead of
            // giving an empty list. Each image is read fully into memory.
            foreach (var file in Directory.GetFiles(path, "*.png"))
            {
             var fi = new FileInfo(file);
                var ji = new JobImage
                {
                    FileName = fi.Name,
                    Description = "",
                    ImageData = File.ReadAllBytes(file)
                };

                images.Add(ji);
            }

            return images;
        }

        /// <summary>
        /// Parses the job file.
        /// </summary>
        /// <param name="path">The path.</param>
        /// /// <param name="autoSave">True for auto-save; resulting objects will not attempt to match their header and the filename.</param>
        public JobNameAndId ParseJobFile(string path, bool autoSave)
        {
            var fi = new FileInfo(path);
            // Each call gets a fresh serializer carrying the JobTypeBinder, so the type names
            // written in the file are checked before any object is created.
            var newJsonSerializer = JsonExtensions.CreateDefaultJsonSerializer();
            newJsonSerializer.TypeNameHandling = TypeNameHandling.Objects;
            newJsonSerializer.Binder = new JobTypeBinder();

            var sr = new StreamReader(path);
            try
            {
                var jd = newJsonSerializer.Deserialize<JobData>(new JsonTextReader(sr));
                // The reader is released here, before the possible rewrite below, so
                // File.WriteAllText is not blocked by this file still being open.
                sr.Dispose();

                var id = fi.Name;
                var jobName = jd.JobName;
                var pages = jd.Pages.Count;
                var lastSaveTime = jd.LastSaveTime;
                // Id and JobId are both the file name with its extension, not a value read from
                // the file.
                var jobId = fi.Name;
                var imageCount = jd.Images.Count;
                var entityCount = 0;

                foreach (var page in jd.Pages)
                {
                    entityCount += page.Entities.Count;
                }

                // When the job holds no embedded images, the count falls back to the .png files
                // beside the job file. For example, three such files give ImageCount 3.
                if (imageCount == 0)
                {
                    imageCount = Directory.GetFiles(fi.DirectoryName, "*.png").Length;
                }

                // Validate that the header's job name and the filename match
                if (!autoSave)
                {
                    var fileNameOnly = Path.GetFileNameWithoutExtension(path);
                    // For example, a file named Kitchen whose header says "Kitchen v2" is
                    // rewritten so the header reads "Kitchen", and the returned JobName is
                    // "Kitchen". lastSaveTime keeps the value read before the rewrite.
                    if (!fileNameOnly.Equals(jd.JobName))
                    {
                        jd.JobName = fileNameOnly;
                        jobName = fileNameOnly;
                        var serializer = GetSerializer();
                        var sb = new System.Text.StringBuilder();
                        var stre = new StringWriter(sb);
                        serializer.Serialize(new JsonTextWriter(stre), jd);
                        stre.Dispose();
                        jd.UpdateLastSaveTime();
                        File.WriteAllText(path, sb.ToString());
                    }
                }

                return new JobNameAndId
                {
                    EntityCount = entityCount,
                    Id = id,
                    ImageCount = imageCount,
                    JobId = jobId,
                    JobName = jobName,
                    LastSaveTime = lastSaveTime,
                    PageCount = pages,
                    Path = path
                };
            }
            catch
            {
                // Every failure ends here: unreadable JSON, a type rejected by the binder, missing
                // Pages or Images, or an error during the rewrite. It returns a placeholder with
                // ids "0", zero counts, a default DateTime and the file name tagged " (Corrupt
                // File)", so the listing still shows an entry.
                Debug.WriteLine("Tried to open corrupt job.");
                return new JobNameAndId
                {
                    EntityCount = 0,
                    Id = "0",
                    ImageCount = 0,
                    JobId = "0",
                    JobName = Path.GetFileNameWithoutExtension(fi.Name) + " (Corrupt File)",
                    LastSaveTime = new DateTime(),
                    PageCount = 0,
                    Path = fi.FullName
                };
            }
            finally
            {
                sr.Dispose();
            }
        }

        /// <summary>
        /// Performs only ParseJobFile's name check. A file that cannot be deserialized is left
        /// untouched and the method returns silently, while a mismatched header name is replaced
        /// with the file name and the file is overwritten.
        /// </summary>
        public void IfJobNameValid(string path)
        {
            // Just for older file types with unknown file structure; to double-check that the job name and file name matches
            var newJsonSerializer = JsonExtensions.CreateDefaultJsonSerializer();
            newJsonSerializer.TypeNameHandling = TypeNameHandling.Objects;
            newJsonSerializer.Binder = new JobTypeBinder();
            var file = new StreamReader(path);

            JobData jd;
            try
            {
                jd = newJsonSerializer.Deserialize<JobData>(new JsonTextReader(file));
            }
            catch
            {
                file.Close();
                return;
            }

            var fileNameOnly = Path.GetFileNameWithoutExtension(path);
            file.Close();

            if (fileNameOnly.Equals(jd.JobName))
            {
                return;
            }

            jd.JobName = fileNameOnly;
            var serializer = GetSerializer();
            var sb = new System.Text.StringBuilder();
            var stre = new StringWriter(sb);
            serializer.Serialize(new JsonTextWriter(stre), jd);
            stre.Dispose();
            jd.UpdateLastSaveTime();
            File.WriteAllText(path, sb.ToString());
        }

        /// <summary>
        /// Controls which types a job file may name in its type information, so deserialization can
        /// only create the kinds IsAllowed accepts.
        /// </summary>
        internal sealed class JobTypeBinder : SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                // The true argument makes an unresolvable name throw instead of returning null,
                // which ParseJobFile turns into a corrupt-file entry.
                var type = Type.GetType(typeName + ", " + assemblyName, true);
                if (!IsAllowed(type))
                {
                    throw new JsonSerializationException("Type not allowed in job file: " + typeName);
                }

                return type;
            }

            /// <summary>
            /// Accepts arrays of allowed elements, primitives, string, object and System value
            /// types. Generic types pass when every argument is allowed and the definition is in
            /// System.Collections.Generic or is Nullable&lt;&gt;. Anything else must sit under the
            /// Falcon namespace. For example, a List&lt;T&gt; with T in Falcon.Core passes, while a
            /// Dictionary&lt;string, FileInfo&gt; fails because FileInfo is neither a System value
            /// type nor under Falcon.
            /// </summary>
            private static bool IsAllowed(Type type)
            {
                if (type.IsArray)
                {
                    return IsAllowed(type.GetElementType());
                }

                if (type.IsPrimitive || type == typeof(string) || type == typeof(object) || (type.IsValueType && type.Namespace == "System"))
                {
                    return true;
                }

                if (type.IsGenericType)
                {
                    foreach (var arg in type.GetGenericArguments())
                    {
                        if (!IsAllowed(arg))
                        {
                            return false;
                        }
                    }

                    type = type.GetGenericTypeDefinition();
                    if (type.Namespace == "System.Collections.Generic" || type == typeof(Nullable<>))
                    {
                        return true;
                    }
                }

                var ns = type.Namespace;
                // The ordinal "Falcon." prefix excludes namespaces that merely begin with the same
                // letters, such as FalconX, and a null namespace is rejected.
                return ns != null && (ns == "Falcon" || ns.StartsWith("Falcon.", StringComparison.Ordinal));
            }
        }

        /// <summary>
        /// Creates the serializer on the first call and returns that same instance afterwards. It
        /// writes indented JSON with object type names, which the binder checks when the file is
        /// read again.
        /// </summary>
        private static JsonSerializer GetSerializer()
        {
            lock (SerializerLock)
            {
                if (_serializer == null)
                {
                    _serializer = JsonExtensions.CreateDefaultJsonSerializer();
                    _serializer.Formatting = Formatting.Indented;
                    _serializer.TypeNameHandling = TypeNameHandling.Objects;
                }

                return _serializer;
            }
        }
    }
}
