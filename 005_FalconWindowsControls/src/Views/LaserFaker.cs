using System;

namespace Falcon.Windows.Controls.Views
{
    /// <summary>
    /// Made and disposed once at start-up so that this assembly, with its views and its container
    /// installer, is loaded before the container scans the loaded assemblies. It holds nothing.
    /// </summary>
    public class LaserFaker : IDisposable
    {
        public void Dispose()
        {
        }
    }
}
