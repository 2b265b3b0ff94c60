using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace ALROREN.Shared
{
	/// <summary>Facts about the machine and the program, and the OS folders the data lives in.</summary>
	internal static class Platform
	{
		public static Version ProgramVersion
		{
			get { return Assembly.GetEntryAssembly()?.GetName().Version ?? typeof(Platform).Assembly.GetName().Version; }
		}

		public static string AppDataPathBase
		{
			get { return Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData); }
		}

		/// <summary>The shared documents folder; where the OS has none, the user's documents.</summary>
		public static string CommonDocumentsFolder
		{
			get
			{
				string path = Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments);
				if (string.IsNullOrEmpty(path))
					path = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
				if (string.IsNullOrEmpty(path))
					path = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
				return path;
			}
		}

		public static string PlatformDescription
		{
			get { return string.Format("{0} ({1}-bit), .NET {2}", Environment.OSVersion, Environment.Is64BitOperatingSystem ? 64 : 32, Environment.Version); }
		}

		public static List<string> HardwareDescription
		{
			get
			{
				var list = new List<string>
				{
					"Processors: " + Environment.ProcessorCount,
					"Machine: " + Environment.MachineName
				};
				foreach (Screen screen in Screen.AllScreens)
					list.Add(string.Format("Screen {0}: {1}x{2}", screen.DeviceName, screen.Bounds.Width, screen.Bounds.Height));
				return list;
			}
		}

		public static void ViewWebsite(string url)
		{
			try
			{
				Process.Start(url);
			}
			catch (Exception ex)
			{
				LogHelper.LogException("ViewWebsite " + url, ex);
			}
		}
	}
}
