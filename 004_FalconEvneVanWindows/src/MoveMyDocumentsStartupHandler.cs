using System;
using System.IO;
using Falcon.Core.Engine;
using Falcon.Core.Events;
using Falcon.Core.Providers;

namespace Falcon.EvneVan.Windows
{
    public class MoveMyDocumentsStartupHandler : Handles<ApplicationStartup>
    {
        public void Handle(ApplicationStartup args)
        {
            var documentsDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            string newPath = Path.Combine(documentsDirectory, "TemplatePro\\");
            string oldPath = Path.Combine(documentsDirectory, "EvneVan 3D\\Projects\\");

            if (Directory.Exists(oldPath) && !Directory.Exists(newPath))
            {
                var sourceDir = new DirectoryInfo(oldPath);
                DirectoryCopy.CopyTo(sourceDir, newPath);
            }
        }
    }
}
