namespace VisioForge.MediaFramework
{
    using System;
    using System.IO;

    /// <summary>
    /// What the Windows media platform of this machine offers, read from the system without building
    /// a graph.
    /// </summary>
    public static class WindowsMediaSupport
    {
        /// <summary>
        /// Gets a value indicating whether the NVIDIA CUDA driver (nvcuda.dll) is installed, which the
        /// CUDA H264 encoder needs.
        /// </summary>
        public static bool IsCUDAAvailable
        {
            get
            {
                string system = Environment.SystemDirectory;
                return !string.IsNullOrEmpty(system) && File.Exists(Path.Combine(system, "nvcuda.dll"));
            }
        }
    }
}
