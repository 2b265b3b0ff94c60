namespace VisioForge.MediaFramework.AudioEffects
{
    using System;

    public partial class VFDSPFilter : IDisposable
    {
        public void Dispose()
        {
        }
    
        public VisioForge.MediaFramework.FFMPEGCore.Enums.Channel Channel { get; set; }

        public int kRoFBe59HxX { get; set; }

        public int E8ZFc27VqQY { get; set; }

        public VisioForge.MediaFramework.AudioEffects.DCFilterType FilterType { get; set; }
}
}
