/*
 * Saves a whole job as indented JSON in a .lptp file and writes its images out as separate files.
 * The target path sets the layout. If its last segment has an extension, a folder of the same base
 * name beside it receives the .lptp file and the images. Otherwise the path's folder receives only
 * the .lptp file. LastSaveTime is set before serializing, so the saved file includes it.
 */
using System;
using System.IO;
using Castle.Core.Internal;
using Falcon.Core.Entities;
using Falcon.Core.Events;
using Falcon.Core.Engine;
using Falcon.Core.Interfaces;
using Raven.Abstractions.Extensions;
using Newtonsoft.Json;

namespace Falcon.Core.Actions
{
    public class ExportJobFileAction : Handles<ExportJobFile>
    {
        readonly ITextFileUtility _textFileUtility;

        public ExportJobFileAction(ITextFileUtility textFileUtility)
        {
            _textFileUtility = textFileUtility;
        }

        public void Handle(ExportJobFile args)
        {
            string directory;
            string name;
            var file = new FileInfo(args.Path.Replace('\\', Path.DirectorySeparatorChar)); // the callers join folders with backslashes
            // A path whose file name has no dot is taken as a file inside a folder. The name comes
            // from FileName, or from the folder name when FileName is empty, and no images are written.
            if (file.Name.LastIndexOf(".") < 0)
            {
                if (!args.FileName.IsNullOrEmpty())
                    name = Path.GetFileNameWithoutExtension(args.FileName);
                else
                    name = file.Directory.Name;
                directory = file.DirectoryName;
                Directory.CreateDirectory(directory);
            }
            else
            {
                // For C:\Jobs\Site.lptp the name is Site and the folder is C:\Jobs\Site, so the
                // job goes to C:\Jobs\Site\Site.lptp.
                name = Path.GetFileNameWithoutExtension(file.FullName);
                directory = Path.Combine(file.DirectoryName, name);
                Directory.CreateDirectory(directory);
                SaveImages(directory, args.Job);
            }
            args.Job.LastSaveTime = DateTime.Now;
            var jsonSerializer = JsonExtensions.CreateDefaultJsonSerializer();
            // Auto writes type names only where an object's runtime type differs from its declared
            // type, so derived objects can be read back as the right type.
            jsonSerializer.TypeNameHandling = TypeNameHandling.Auto;
            jsonSerializer.Formatting = Formatting.Indented;
            var sb = new System.Text.StringBuilder();
            jsonSerializer.Serialize(new JsonTextWriter(new StringWriter(sb)), args.Job);
            _textFileUtility.WriteAllText(Path.Combine(directory, name + ".lptp"), sb.ToString());
        }

        public void SaveImages(string path, JobData jobData)
        {
            // The counter advances only for unnamed images, which become Image1.png, Image2.png
            // and so on, while named images keep their own file names.
            int count = 1;
            foreach (var jobImage in jobData.Images)
            {
                if (jobImage.FileName == null)
                {
                    File.WriteAllBytes(Path.Combine(path, "Image" + count + ".png"), jobImage.ImageData);
                    count++;
                }
                else
                    File.WriteAllBytes(Path.Combine(path, jobImage.FileName), jobImage.ImageData);
            }
        }
    }
}
