namespace VisioForge.MediaFramework
{
    using System;

    using VisioForge.Types;

    /// <summary>
    /// Errors of the library's filters, for the players that listen.
    /// </summary>
    public static class VFErrorProvider
    {
        public static event EventHandler<ErrorsEventArgs> OnError;
    }

    public static class VFAssemblyInfo
    {
        /// <summary>
        /// True when running under Mono.
        /// </summary>
        public static bool IsMono => Type.GetType("Mono.Runtime") != null;
    }
}
