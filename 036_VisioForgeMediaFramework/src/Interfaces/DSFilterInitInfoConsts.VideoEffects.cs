namespace VisioForge.MediaFramework.Interfaces
{
    using System;

    using VisioForge.MediaFramework.Classes;

    /// <summary>
    /// The video effects filter as the capture core adds it by id (the same name-based CLSID that
    /// DSVideoEffectsPro uses).
    /// </summary>
    public static partial class DSFilterInitInfoConsts
    {
        public static readonly DSFilterInitInfo VFVideoEffectsPro = new DSFilterInitInfo { Name = "VFVideoEffectsPro", CLSID = new Guid("c2415ba7-d08a-3d5f-bf82-3c82e6c98282") };
    }
}
