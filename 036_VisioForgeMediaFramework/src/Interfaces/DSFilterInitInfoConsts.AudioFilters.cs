namespace VisioForge.MediaFramework.Interfaces
{
    using System;

    using VisioForge.MediaFramework.Classes;

    /// <summary>
    /// The audio source, resampler and mixer filters the capture core adds by CLSID (name-based, as
    /// the other vendor filters here).
    /// </summary>
    public static partial class DSFilterInitInfoConsts
    {
        public static readonly DSFilterInitInfo VFWhatYouHearSourceX86 = new DSFilterInitInfo { Name = "VisioForge What You Hear Source", CLSID = new Guid("38336c07-0d02-3cd5-b548-1d9f7304d7b6") };

        public static readonly DSFilterInitInfo VFWhatYouHearSourceX64 = new DSFilterInitInfo { Name = "VisioForge What You Hear Source", CLSID = new Guid("9f3d4b31-e020-36bc-a129-c705155aa2bb") };

        public static readonly DSFilterInitInfo VFAudioResampler = new DSFilterInitInfo { Name = "VFAudioResampler", CLSID = new Guid("2b39599d-1f35-38c0-872c-f7c89c605109") };

        public static readonly DSFilterInitInfo VFAudioMixerFilter = new DSFilterInitInfo { Name = "VFAudioMixerFilter", CLSID = new Guid("07f1fbfb-a22f-337c-ab6c-a69c1ee1b227") };
    }
}
