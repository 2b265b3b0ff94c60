using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Falcon.Core.Engine;
using Falcon.Core.Events;

namespace Falcon.EvneVan.Windows
{
    public class UpdateLauncherFile : Handles<UserSettingsLoaded>
    {
        private UserSettingsLoaded _args;
        public void Handle(UserSettingsLoaded args)
        {
            _args = args;
            var t = new Thread(StartThread);
            t.Start();
        }

        private void StartThread()
        {
            var applicationFullName = Application.ExecutablePath;
            if (!applicationFullName.Contains("Falcon"))
                return;

            var file = new FileInfo(Application.ExecutablePath);
            var launchPath = Path.Combine(file.Directory.FullName, "TemplatePro.Launcher.exe");
            var configPath = Path.Combine(file.Directory.FullName, "TemplatePro.Launcher.exe.config");
            var fileFormat = Path.Combine(file.Directory.FullName, "Falcon.Launcher.exe.config");
            if (File.Exists(launchPath))
                return;
            using (var client = new System.Net.WebClient())
            {
                client.DownloadFile(string.Format("http://{0}/TemplatePro.Launcher.exe", System.Configuration.ConfigurationManager.AppSettings["UpdateServer"] ?? "127.0.0.1"), launchPath);
                File.Copy(fileFormat,configPath, true);
            }
            var desktop = new DirectoryInfo(Environment.GetFolderPath(Environment.SpecialFolder.Desktop));
            foreach (var shortcut in desktop.GetFiles("*.lnk"))
            {
                var currentPath = GetShortcutTargetFile(shortcut.FullName);
                if (currentPath.ToLower() == Application.ExecutablePath.ToLower().Replace("Falcon.EvneVan.Windows.exe".ToLower(),"Falcon.Launcher.exe".ToLower()).ToLower())
                {
                    shortcut.Delete();
                    var shell = new IWshRuntimeLibrary.WshShell();
                    var shortcutFile = shell.CreateShortcut(shortcut.FullName) as IWshRuntimeLibrary.IWshShortcut;
                    shortcutFile.Arguments = "";
                    shortcutFile.TargetPath = launchPath;
                    shortcutFile.WindowStyle = 1;
                    shortcutFile.Description = "TemplatePro"; 
                    shortcutFile.WorkingDirectory = Application.StartupPath;
                    shortcutFile.IconLocation = Application.ExecutablePath;
                    shortcutFile.Save();
                }

                Console.Out.WriteLine("Path = {0}", currentPath);
            }
        }

        public string GetShortcutTargetFile(string shortcutFilename)
        {
            try
            {
                if (System.IO.File.Exists(shortcutFilename))
                {
                    var shell = new IWshRuntimeLibrary.WshShell();
                    dynamic shortcut = shell.CreateShortcut(shortcutFilename);
                    return shortcut.TargetPath;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }
            return string.Empty;
        }

    }
}
