namespace VisioForge.MediaFramework
{
    using System;
    using System.Collections.Generic;
    using System.IO;

    /// <summary>
    /// The data files the capture code (032) reads from the SDK's resources: the device profiles, the
    /// WMV profiles it carries (.prx) and the list of Windows Media 8 system profiles. They are
    /// embedded in this assembly under these file names; a resource that is not there gives empty
    /// data, as with no profiles.
    /// </summary>
    public static partial class SharedResources
    {
        /// <summary>
        /// The device profiles file (DeviceProfiles.xml); empty when absent.
        /// </summary>
        public static string DeviceProfiles()
        {
            return ReadText("DeviceProfiles.xml") ?? string.Empty;
        }

        /// <summary>
        /// Adds each embedded WMV profile (*.prx): its file name without extension and its text.
        /// </summary>
        public static void LoadWMInternalProfiles(ref List<string> names, ref List<string> profiles)
        {
            var assembly = typeof(SharedResources).Assembly;
            foreach (var resource in assembly.GetManifestResourceNames())
            {
                if (!resource.EndsWith(".prx", StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }

                string name = Path.GetFileNameWithoutExtension(resource);
                names.Add(name.Substring(name.LastIndexOf('.') + 1));
                profiles.Add(ReadText(resource));
            }
        }

        /// <summary>
        /// The Windows Media 8 system profiles (WMV8Profiles.txt, one "name|description" a line), in
        /// the order of their profile IDs.
        /// </summary>
        public static void WMV8Profiles(out List<string> names, out List<string> descriptions)
        {
            names = new List<string>();
            descriptions = new List<string>();

            string text = ReadText("WMV8Profiles.txt");
            if (text == null)
            {
                return;
            }

            foreach (var line in text.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int separator = line.IndexOf('|');
                names.Add(separator < 0 ? line : line.Substring(0, separator));
                descriptions.Add(separator < 0 ? string.Empty : line.Substring(separator + 1));
            }
        }

        private static string ReadText(string fileName)
        {
            var assembly = typeof(SharedResources).Assembly;
            string resource = Array.Find(assembly.GetManifestResourceNames(), n => n.EndsWith(fileName, StringComparison.OrdinalIgnoreCase));
            if (resource == null)
            {
                return null;
            }

            using (var reader = new StreamReader(assembly.GetManifestResourceStream(resource)))
            {
                return reader.ReadToEnd();
            }
        }
    }
}
