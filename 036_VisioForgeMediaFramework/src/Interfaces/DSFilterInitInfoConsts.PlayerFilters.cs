namespace VisioForge.MediaFramework.Interfaces
{
    using System;

    using VisioForge.MediaFramework.Classes;

    /// <summary>
    /// The filters the player core (032) adds by CLSID: as in DSFilterInitInfoConsts, each CLSID is made from the
    /// filter's name (name-based GUID); the stream source names its module files for the local redist.
    /// </summary>
    public static partial class DSFilterInitInfoConsts
    {
        public static readonly DSFilterInitInfo AsyncEx = new DSFilterInitInfo(new Guid("4cdb4677-67a9-348e-be1f-07d7871ce2a1"), "AsyncEx", "AsyncEx.ax", "AsyncEx64.ax");

        public static readonly DSFilterInitInfo LAVSplitter = new DSFilterInitInfo { Name = "LAVSplitter", CLSID = new Guid("8d5419d8-0b02-3860-abb2-75e3f621db37") };

        public static readonly DSFilterInitInfo VFFFMPEGSource = new DSFilterInitInfo { Name = "VFFFMPEGSource", CLSID = new Guid("9be34dab-be84-3ca5-bfbe-c12bedcc8a6f") };

        public static readonly DSFilterInitInfo VSFilterAuto = new DSFilterInitInfo { Name = "VSFilterAuto", CLSID = new Guid("46185b43-6f37-32c8-98fb-0dfaf54c05b9") };
    }
}
