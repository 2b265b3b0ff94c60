/*
 * Supplies the current user's local application data folder path.
 */
using System;

internal static class PathHelper
{
	internal static string ApplicationDataFolder =>
		Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
}
