// Stand-in for the Windows Script Host shell COM class (IWshRuntimeLibrary.WshShell), which exists only
// on Windows: CreateShortcut gives a shortcut object for the path whose Save writes its target, arguments
// and working folder as plain "Name=value" lines, and which reads them back from a file it wrote.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace IWshRuntimeLibrary
{
    public class WshShell
    {
        public object CreateShortcut(string pathLink)
        {
            return new WshShortcut(pathLink);
        }
    }

    public class WshShortcut : IWshShortcut
    {
        public WshShortcut(string fullName)
        {
            FullName = fullName;
            Arguments = Description = IconLocation = TargetPath = WorkingDirectory = string.Empty;
            if (!File.Exists(fullName)) return;
            var values = File.ReadAllLines(fullName).Select(x => x.Split(new[] { '=' }, 2)).Where(x => x.Length == 2).ToDictionary(x => x[0], x => x[1]);
            string value;
            if (values.TryGetValue("TargetPath", out value)) TargetPath = value;
            if (values.TryGetValue("Arguments", out value)) Arguments = value;
            if (values.TryGetValue("Description", out value)) Description = value;
            if (values.TryGetValue("IconLocation", out value)) IconLocation = value;
            if (values.TryGetValue("WorkingDirectory", out value)) WorkingDirectory = value;
            int style;
            if (values.TryGetValue("WindowStyle", out value) && int.TryParse(value, out style)) WindowStyle = style;
        }

        public string FullName { get; private set; }
        public string Arguments { get; set; }
        public string Description { get; set; }
        public string IconLocation { get; set; }
        public string TargetPath { get; set; }
        public int WindowStyle { get; set; }
        public string WorkingDirectory { get; set; }

        public void Save()
        {
            File.WriteAllLines(FullName, new List<string>
            {
                "TargetPath=" + TargetPath, "Arguments=" + Arguments, "Description=" + Description,
                "IconLocation=" + IconLocation, "WorkingDirectory=" + WorkingDirectory, "WindowStyle=" + WindowStyle
            });
        }
    }
}
